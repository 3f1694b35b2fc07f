/*
 * Wraps a fixed-length array of CFixedPamelaShopData, a subclass of CFixedExchangeData that adds
 * no members, and returns one entry by position from 0 to Length-1. Slots start null until entries
 * are stored. A negative size leaves the array null, and GetNum returns 0.
 */
using UnityEngine;
using System;

[Serializable]
public class CFixedPamelaShopData : CFixedExchangeData
{
	//--------------------------------------------------
	// 初期化
	//--------------------------------------------------
	public CFixedPamelaShopData()
	{
	}
};

[System.Serializable]
public class CFixedPamelaShopDataManager
{
	private CFixedPamelaShopData[] arrayData;
	
	//==================================================
	// データを作る
	//==================================================
	public CFixedPamelaShopDataManager(int num)
	{
		if( num < 0 )
		{
			Global.Assert(false);
			return;
		}
		arrayData = new CFixedPamelaShopData[num];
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
	public CFixedPamelaShopData GetData(int index)
	{
		if(arrayData==null)
		{
			Global.Assert(false);
			return null;
		}
		// Out-of-range positions such as -1 or Length pass a false check to the assert and return
		// null.
		if( !IsIndexValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
