/*
 * Defines a gacha rank record and a manager holding these records by ID. Each record links a gacha
 * list ID and item category to one probability per item rarity. The probability array has
 * NUM_ITEM_RANK entries, and IsItemRankValid accepts exactly its indices. The manager allocates
 * its table in the constructor, and GetData returns entries for IDs 1 through Length-1.
 */
using UnityEngine;
[System.Serializable]
public class CFixedGachaRankData
{
	public const int		NUM_ITEM_RANK				= 8;	// アイテムレア度数

	public int				gachaID;						// ガチャ抽選リストID
	public DefsFixEnum.E_FIX_DEFS_ITEM_CATEGORY		itemCategory;					// アイテム種別

	public int[]			arrayItemRankProbability;		// アイテムレア度種別
	
	public CFixedGachaRankData()
	{
		arrayItemRankProbability		= new int[NUM_ITEM_RANK];
	}
	// 指定されたレア度が有効か？
	public static bool IsItemRankValid(int rank)
	{
		// With NUM_ITEM_RANK at 8, ranks 0 to 7 pass and 8 fails, so any passing rank is within
		// arrayItemRankProbability's bounds.
		return ((rank >= 0) && (rank < NUM_ITEM_RANK));
	}
}
[System.Serializable]
public class CFixedGachaRankDataManager
{
	CFixedGachaRankData[]				arrayData;
	
	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixedGachaRankDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		
		arrayData = new CFixedGachaRankData[num];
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
	public CFixedGachaRankData GetData(int index)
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
