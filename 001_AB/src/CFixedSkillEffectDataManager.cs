/*
 * Defines the effect record, a single file name, which this manager and the 3D, card and UI effect
 * managers store. It also defines a skill effect manager that holds such records by skill ID. The
 * constructor sizes the array once or, for a negative size, asserts and leaves it null. GetData
 * then returns entries for IDs 1 through Length-1 only.
 */
using UnityEngine;
[System.Serializable]
public class CFixedEffectData
{
    public string fileName;		// エフェクトファイル名
}
[System.Serializable]
public class CFixedSkillEffectDataManager
{
	//***********************************************************
	// アトリビュート
	//***********************************************************
	CFixedEffectData[]						arrayData;			// データ配列
	
	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixedSkillEffectDataManager(int num)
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
	// 指定されたスキルIDが有効か？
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
		if (!IsIDValid(index))
		{
			// ID 0 passes this assert as a valid index, so it returns null silently.
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
