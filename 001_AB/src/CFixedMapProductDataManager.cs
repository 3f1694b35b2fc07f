/*
 * Holds a fixed-length array of integers sized at construction and hands out single entries by
 * position. A negative size leaves the array null, after which GetNum returns 0 and GetData
 * returns 0.
 */
using UnityEngine;
using System;



[System.Serializable]
public class CFixedMapProductDataManager
{
	private int[] arrayData;

	//==================================================
	// データを作る
	//==================================================
	public CFixedMapProductDataManager(int num)
	{
		if( num < 0 )
		{
			Global.Assert(false);
			return;
		}
		// Entries start as 0, the same value GetData returns for a rejected position, so a 0
		// result does not tell a stored zero from a bad index.
		arrayData = new int[num];

	}
	
	//==================================================
	// チェック
	//==================================================
	//--------------------------------------------------
	// INDEXは正しいかどうか
	//--------------------------------------------------
	private bool IsIndexValid(int index)
	{
		return index >=0 && index < arrayData.Length;
	}

	//--------------------------------------------------
	// IDは正しいかどうか
	//--------------------------------------------------
	private bool IsIDValid(int id)
	{
		return id > 0 && id <arrayData.Length;
	}
	
	//==================================================
	// Public関数
	//==================================================
	//--------------------------------------------------
	// データ数を取得する
	//--------------------------------------------------
	public int GetNum()
	{
		if( arrayData == null )
		{
			Global.Assert(false);
			return 0;
		}
		return arrayData.Length;
	}
	//--------------------------------------------------
	// IDを渡してデータを取得する
	//--------------------------------------------------
	public int GetData(int index)
	{
		if(arrayData==null)
		{
			Global.Assert(false);
			return 0;
		}
		// Only positions 1 to Length-1 are served. Position 0 is rejected, but the assert is given
		// IsIndexValid, which still accepts 0, so the assert receives false only for positions
		// outside 0 to Length-1.
		if( !IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return 0;
		}
		return arrayData[index];
	}
}
