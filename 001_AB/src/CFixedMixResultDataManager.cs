/*
 * Holds a fixed-length array of CFixedMixResultData records, each a name, a probability and a
 * ratio, and returns one record by position. Unlike the ID-checked managers, GetData here accepts
 * every position from 0 to Length-1. Slots start null, so an in-range read can still return null.
 * A negative size leaves the array null, and GetNum returns 0.
 */
using UnityEngine;


[System.Serializable]
public class CFixedMixResultData
{
	public string		name;					// 結果名前
	public int			probability;			// 出現率
	public int			ratio;					// 属性比率
	//--------------------------------------------------
	// 初期化
	//--------------------------------------------------
	public CFixedMixResultData()
	{
	}
}

[System.Serializable]
public class CFixedMixResultDataManager 
{
	private CFixedMixResultData[] arrayData;
	
	//==================================================
	// データを作る
	//==================================================
	public CFixedMixResultDataManager(int num)
	{
		if( num < 0 )
		{
			Global.Assert(false);
			return;
		}
		arrayData = new CFixedMixResultData[num];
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
	public CFixedMixResultData GetData(int index)
	{
		if(arrayData==null)
		{
			Global.Assert(false);
			return null;
		}
		// Out-of-range positions such as -1 or Length call Global.Assert(false) and return null.
		if( !IsIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}
		return arrayData[index];
	}
}
