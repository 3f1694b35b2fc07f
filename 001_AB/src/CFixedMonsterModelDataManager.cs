/*
 * Holds a fixed-length array of per-model records, each a height, scale, attack hit frame and
 * asset bundle version, and returns one record by position from 0 to Length-1. Slots start null,
 * so an in-range read may return null. A negative size leaves the array null, and GetNum returns
 * 0.
 */
using UnityEngine;

[System.Serializable]
public class CFixedMonsterModelData
{
	public float height;
	public float scale;
	public int	 attackHitFrame;
	public int	 assetBundleVersion;
}

[System.Serializable]
public class CFixedMonsterModelDataManager
{
	private CFixedMonsterModelData[] arrayData;
	
	//==================================================
	// データを作る
	//==================================================
	public CFixedMonsterModelDataManager(int num)
	{
		if( num < 0 )
		{
			Global.Assert(false);
			return;
		}
		arrayData = new CFixedMonsterModelData[num];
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
	public CFixedMonsterModelData GetData(int index)
	{
		if(arrayData==null)
		{
			Global.Assert(false);
			return null;
		}
		if( !IsIndexValid(index))
		{
			// The assert is given the same check that just failed, so it always receives false
			// here.
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
