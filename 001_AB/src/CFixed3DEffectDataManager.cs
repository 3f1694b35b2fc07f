/*
 * Holds a fixed-size table of effect records and hands them out by ID. The constructor sizes the
 * array once, and GetNum and GetData then read it. If construction was refused, both assert and
 * return 0 or null. GetData treats slot 0 as unusable, so only 1 through Length-1 return an
 * element.
 */
using UnityEngine;
[System.Serializable]
public class CFixed3DEffectDataManager
{
	//***********************************************************
	// アトリビュート
	//***********************************************************
	CFixedEffectData[]					arrayData;			// データ配列
	
	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixed3DEffectDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		arrayData = new CFixedEffectData[num];
	}
	//***********************************************************
	//	内部処理
	//***********************************************************
	// 指定されたINDEXが有効か？
	bool IsIndexValid(int index)
	{
		return ((index >= 0) && (index < arrayData.Length));
	}
	// 指定されたIDが有効か？
	bool IsIDValid(int id)
	{
		return ((id > 0) && (id < arrayData.Length));
	}
	
	//***********************************************************
	//	アクセッサ
	//***********************************************************
	// データ数を得る
	public int GetNum()
	{
		if (arrayData == null)
		{
			Global.Assert(false);
			return 0;
		}
		return arrayData.Length;
	}
	// 指定されたINDEXのデータを得る
	public CFixedEffectData GetData(int index)
	{
		if (arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		// Index 0 fails the ID check but passes the index assert, so it returns null quietly; -1
		// or Length fail both and assert.
		if (!IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
