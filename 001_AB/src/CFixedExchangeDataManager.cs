/*
 * Defines an exchange offer record and a manager that stores offers in a fixed array. Each offer
 * packs two values into itemNumber, which GetItemNumber and GetOrder pull out with masks, and has
 * room for NUM_PROPERTY property IDs. Unlike the other managers here, GetData checks only the
 * index, so slot 0 is returned like any other.
 */
using UnityEngine;
[System.Serializable]
public class CFixedExchangeData
{
	public const	int		NUM_PROPERTY			= 5;				// プロパティ数
	public const	int		ITEM_NUMBER_MASK		= 0x000000FF;		// アイテム個数関係マスク
	public const	int		ORDER_MASK				= 0x000FFF00;		// 一覧表示順序マスク

	public int				price;								// 価格
	public int				recipeID;							// 製法ID
	public int				itemID;								// アイテムID
	public int				itemQuality;						// 品質
	public int				itemNumber;							// アイテム個数＜下位1バイト：表示個数、残りの3バイト：一覧表示順序＞
	public int[]			arrayPropertyID;					// 特性ID配列＋表示順序
	public string			startTime;							// 開始時間「yyyyMMddHH::mm::ss」で記述し「-」をTIME_SEPARATE文字で置換（詳細は「スキル・アイテム-各街共通・仕様/イベント発生システム仕様.xls」を参照）
	public string			endTime;							// 終了時間「yyyyMMddHH::mm::ss」で記述し「-」をTIME_SEPARATE文字で置換（詳細は「スキル・アイテム-各街共通・仕様/イベント発生システム仕様.xls」を参照）

	public CFixedExchangeData()
	{
		arrayPropertyID = new int[NUM_PROPERTY];
	}
	public int GetItemNumber()
	{
		// Keeps the low 8 bits, so the count is 0 to 255; for itemNumber 0x0305 it yields 5.
		return (itemNumber & ITEM_NUMBER_MASK);
	}
	public int GetOrder()
	{
		// The mask keeps bits 8 to 19 and the shift drops the count byte, giving 0 to 4095; 0x0305
		// yields 3, and bits above 19 are ignored.
		return ((itemNumber & ORDER_MASK) >> 8);
	}
}
[System.Serializable]
public class CFixedExchangeDataManager
{
	CFixedExchangeData[]				arrayData;
	
	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixedExchangeDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		
		arrayData = new CFixedExchangeData[num];
	}
	//***********************************************************
	//	内部処理
	//***********************************************************
	// 指定されたINDEXが有効か？
	bool IsIndexValid(int index)
	{
		return ((index >= 0) && (index < arrayData.Length));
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
	public CFixedExchangeData GetData(int index)
	{
		if (arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		if (!IsIndexValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
