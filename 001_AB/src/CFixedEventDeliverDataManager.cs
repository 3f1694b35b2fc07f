/*
 * Defines the record for a delivery request event and a manager that stores these records by ID.
 * Each record links a customer to a start and end quest and bounds the event points at which it
 * can occur. It also gives the occurrence chance, the days allowed, the requested item with its
 * count, quality and property, and the reward. The manager sizes its array once in the
 * constructor, and GetData returns elements for IDs 1 through Length-1.
 */
using UnityEngine;
[System.Serializable]
public class CFixedEventDeliverData
{
	public int						customerID;			// 顧客ID
	public int						startQuestID;		// 発注クエストID
	public int						endQuestID;			// 注文クエストID
	public int						minEventPoint;		// 最小イベントポイント
	public int						maxEventPoint;		// 最大イベントポイント
	public int						probability;		// 依頼発生確率
	public int						term;				// 依頼猶予日数
	public int						requestedItemID;	// 依頼アイテムID
	public int						requestedNumber;	// 依頼アイテム個数
	public int						requestedQuality;	// 要求品質
	public int						requestedPropertyID;	// 要求特性ID
	public int						rewardEventPoint;	// 報酬イベントポイント
	public CGameData.REWARD_CATEGORY	rewardCategory;	// 報酬カテゴリー
	public int						rewardID;			// 報酬ID＜アイテムID・商品ID＞
	public int						rewardNumber;		// 報酬個数
}
[System.Serializable]
public class CFixedEventDeliverDataManager
{
	CFixedEventDeliverData[]					arrayData;

	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixedEventDeliverDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		
		arrayData = new CFixedEventDeliverData[num];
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
	public CFixedEventDeliverData GetData(int index)
	{
		if (arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		// For an array of length 10, IDs 1 to 9 return the slot, 0 returns null silently and 10
		// asserts before returning null.
		if (!IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
