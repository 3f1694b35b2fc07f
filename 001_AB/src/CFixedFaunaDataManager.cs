/*
 * Defines a fauna record as two parallel arrays, monster IDs and their appearance probabilities,
 * and a manager keeping these records in a fixed table. Both arrays are NUM_MONSTER_KIND long, so
 * position i in one matches position i in the other. The manager allocates the table once. GetData
 * returns records for IDs 1 through Length-1 and null otherwise, asserting only for values outside
 * the array.
 */
using UnityEngine;
[System.Serializable]
public class CFixedFaunaData
{
	public const	int		NUM_MONSTER_KIND			= 6;				// モンスター種類最大数
	public int[]			arrayMonsterID;						// モンスターID
	public int[]			arrayProbability;					// モンスターの出現確率

	public CFixedFaunaData()
	{
		arrayMonsterID			= new int[NUM_MONSTER_KIND];
		arrayProbability		= new int[NUM_MONSTER_KIND];
	}
}
[System.Serializable]
public class CFixedFaunaDataManager
{
	CFixedFaunaData[]				arrayData;
	
	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixedFaunaDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		
		// Only the array is made; each slot stays null.
		arrayData = new CFixedFaunaData[num];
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
	public CFixedFaunaData GetData(int index)
	{
		if (arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		if (!IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
