/*
 * Describes per-character event limits and keeps a table of them addressed by ID. Each
 * CFixedEventCharacterData carries two parallel arrays of length NUM_SAME_TIME_EVENT: one holds
 * event numbers and the other the matching maximum event points. IsSameTimeEventNoValid accepts
 * exactly the indices of those arrays. The manager allocates its table once, and GetData returns
 * entries for IDs 1 through Length-1 only.
 */
using UnityEngine;
[System.Serializable]
public class CFixedEventCharacterData
{
	public const int NUM_SAME_TIME_EVENT		= 3;	// 同時発生可能イベント数

	public int[]					arraySameTimeEventNo;	// 同時発生可能イベント
	public int[]					arrayMaxEventPoint;		// イベントポイント最大値

	public CFixedEventCharacterData()
	{
		arraySameTimeEventNo = new int[NUM_SAME_TIME_EVENT];
		arrayMaxEventPoint = new int[NUM_SAME_TIME_EVENT];
	}
	// 指定されたイベント番号が有効か？
	public static bool IsSameTimeEventNoValid(int eventNo)
	{
		// With NUM_SAME_TIME_EVENT at 3, this accepts 0, 1 and 2 and rejects -1 and 3, matching
		// both arrays' bounds.
		return ((eventNo >= 0) && (eventNo < NUM_SAME_TIME_EVENT));
	}
}
[System.Serializable]
public class CFixedEventCharacterDataManager
{
	CFixedEventCharacterData[]					arrayData;

	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixedEventCharacterDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		
		arrayData = new CFixedEventCharacterData[num];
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
	public CFixedEventCharacterData GetData(int index)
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
