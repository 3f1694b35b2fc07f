/*
 * Defines a general store product record and a manager that stores products by ID. A product has a
 * normal and an impact price, an item with quality, a purchase limit, and up to NUM_PROPERTY
 * property IDs. It also has two time windows with day limits, one for showing the item and one for
 * the discount. itemNumber packs the shown count and the list order, which GetItemNumber and
 * GetOrder separate with masks. GetData returns products for IDs 1 through Length-1.
 */
using UnityEngine;
[System.Serializable]
public class CFixedGeneralStoreData
{
	public const	int		NUM_PROPERTY			= 5;				// プロパティ数
	public const	int		ITEM_NUMBER_MASK		= 0x000000FF;		// アイテム個数関係マスク
	public const	int		ORDER_MASK				= 0x000FFF00;		// 一覧表示順序マスク

	public int				price;								// 価格
	public int				impactPrice;						// 衝撃割引価格
	public int				itemID;								// アイテムID
	public int				itemQuality;						// 品質
	public int				itemNumber;							// アイテム個数＜下位1バイト：表示個数、残りの3バイト：一覧表示順序＞
	public int				timesLimit;							// 購入制限回数
	public int[]			arrayPropertyID;					// 特性ID配列＋表示順序

	public int				displayDayLimit;					// 本日表示制限日数
	public string			displayStartTime;					// 本日表示開始時間「yyyyMMddHH::mm::ss」で記述し「-」をTIME_SEPARATE文字で置換（詳細は「スキル・アイテム-各街共通・仕様/イベント発生システム仕様.xls」を参照）
	public string			displayEndTime;						// 本日表示終了時間「yyyyMMddHH::mm::ss」で記述し「-」をTIME_SEPARATE文字で置換（詳細は「スキル・アイテム-各街共通・仕様/イベント発生システム仕様.xls」を参照）

	public int				discountDayLimit;					// 割引実施制限日数
	public string			discountStartTime;					// 割引開始時間「yyyyMMddHH::mm::ss」で記述し「-」をTIME_SEPARATE文字で置換（詳細は「スキル・アイテム-各街共通・仕様/イベント発生システム仕様.xls」を参照）
	public string			discountEndTime;					// 割引終了時間「yyyyMMddHH::mm::ss」で記述し「-」をTIME_SEPARATE文字で置換（詳細は「スキル・アイテム-各街共通・仕様/イベント発生システム仕様.xls」を参照）

	public CFixedGeneralStoreData()
	{
		arrayPropertyID = new int[NUM_PROPERTY];
	}
	public int GetItemNumber()
	{
		// Low byte only, giving 0 to 255; itemNumber 0x1203 gives 3.
		return (itemNumber & ITEM_NUMBER_MASK);
	}
	public int GetOrder()
	{
		// Bits 8 to 19 are shifted down, giving 0 to 4095: 0x1203 gives 0x12, that is 18, and
		// anything above bit 19 is dropped.
		return ((itemNumber & ORDER_MASK) >> 8);
	}
}
[System.Serializable]
public class CFixedGeneralStoreDataManager
{
	CFixedGeneralStoreData[]			arrayData;
	
	//***********************************************************
	//	生成と破棄
	//***********************************************************
	// コンストラクタ
	public CFixedGeneralStoreDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		
		arrayData = new CFixedGeneralStoreData[num];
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
	public CFixedGeneralStoreData GetData(int index)
	{
		if (arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		// 0 returns null with no assert; values below 0, or at Length or above, also assert.
		if (!IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
