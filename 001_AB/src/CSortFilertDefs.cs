/*
 * Keeps the sort and filter settings for item and character lists in static fields, so a choice
 * made on one screen is still in place when another screen reads it. The sort key and direction
 * and each filter value are read and written through plain getters and setters. ClearFilter resets
 * the filter values but not the sort values. CFilterParam copies the current filter values into an
 * object, and GetFilterOverlapCategoryList turns a sort list ID into property category IDs taken
 * from the fixed data.
 */
using System.Collections.Generic;

/// <summary>
/// アイテム、キャラのソート、フィルタリングの定義クラス
/// </summary>
public class CSortFilertDefs
{

	public enum ORDER_TYPE
	{
		ASCENDING = 0,	// 昇順
		DESCENDING,		// 降順

		NUM,
	};

	public enum ORDER_COM
	{
		TYPE = 0,	// 種類
		QUALITY,	// レア度
		LV,			// レベル
		GET,		// 入手
		RANK,		// ランク
		EQUIP,		// 装備状況
		LOCK,		// ロック状態
		JAPANESE,	// 50音

		COST,

		NUM,
	};

	/// <summary>
	/// Starts as 0, which is ORDER_COM.TYPE, and keeps its value until SetOrderCom changes it.
	/// </summary>
	static private ORDER_COM	orderCom   = 0;
	static public bool IsSortFilter()
	{
		// ORDER_COM.NUMにはしたいが、そんなことすると交換画面でエラー起こるのでやめる
		return true;
	}
	
	static public ORDER_COM GetOrderCom()
	{
		return orderCom;
	}

	static public void SetOrderCom(ORDER_COM com)
	{
		orderCom = com;
	}

	/// <summary>
	/// Starts as 0, which is ORDER_TYPE.ASCENDING.
	/// </summary>
	static private ORDER_TYPE orderType = 0;

	static public ORDER_TYPE GetOrderType()
	{
		return orderType;
	}
		
	static public void SetOrderType(ORDER_TYPE type)
	{
		orderType = type;
	}


	// フィルターの未設定値(ClearFilterで0に戻る)
	public enum FILTER_KIND		{ NONE = 0, };
	public enum FILTER_CHARNO	{ NONE = 0, };
	public enum FILTER_RANK		{ NONE = 0, };
	public enum FILTER_PROPERTY	{ NONE = 0, };

	// 設定したフィルター属性情報
	static private byte			filterKindFlag	  = 0;
	static private int			filterEquipCharacterID	  = 0;
	static private int			filterItemRank	  = 0;
	static private int			filterPropertyCategory		= 0;
	static private bool			isFilterPropertyCategoryNotFlag		= false;
	
	/// <summary>
	/// Tests the bit whose position is the kind's numeric value, so a kind with value 2 uses the
	/// mask 1 &lt;&lt; 2 = 4. A value of 8 or more gives a mask outside the byte, so the result is
	/// false.
	/// </summary>
	static public bool IsFilterKind(CGameData.COLOR_CHARGE eKind){
		return ((filterKindFlag & (1 << (int)eKind)) != 0);
	}

	static public int GetFilterKind()
	{
		return (int)filterKindFlag;
	}

	static public void SetFilterKind(byte kindFlag)
	{
		filterKindFlag = kindFlag;
	}

	static public void SetFilterKindON(CGameData.COLOR_CHARGE eKind)
	{
		// The mask is cast to byte before the OR, so only kinds with values 0 to 7 can be stored.
		// For value 8, (byte)256 is 0 and the flags stay as they were.
		filterKindFlag |= (byte)(1 << (int)eKind);
	}

	static public void SetFilterKindOFF(CGameData.COLOR_CHARGE eKind)
	{
		// For value 1, ~(1 << 1) casts to 0xFD, so the AND clears bit 1 and keeps the other seven
		// bits.
		filterKindFlag &= (byte)~(1 << (int)eKind);
	}

	static public void ClearFilterKind()
	{
		filterKindFlag = 0;
	}

	static public int GetFilterEquipCharacterID()
	{
		return filterEquipCharacterID;
	}
	
	static public void SetFilterEquipCharacterID(int id)
	{
		filterEquipCharacterID = id;
	}
    	
	static public int GetFilterItemRank()
	{
		return filterItemRank;
	}
	
	static public void SetFilterItemRank( int rank )
	{
		filterItemRank = rank;
	}
	
	static public int GetFilterPropertyCategory()
	{
		return filterPropertyCategory;
	}
	
	static public void SetFilterPropertyCategory( int propertyCategory )
	{
		filterPropertyCategory = propertyCategory;
	}
	
	/// <summary>
	/// The parameter hides the static field of the same name, so the category stored by
	/// SetFilterPropertyCategory is not used here. The result keeps table order and any duplicates,
	/// and is empty when nothing matches. For example, entries (sortListID 3, category 10), (5, 11)
	/// and (3, 12) with argument 3 give [10, 12].
	/// </summary>
	static public List<int> GetFilterOverlapCategoryList( int filterPropertyCategory )
	{
		List<int> categoryList = new List<int>();
		for( int i = 0; i < CGameData.GetFixedSortPropertyDataNum(); ++i )
		{
			CFixedSortPropertyData fixedSortPropertyData = CGameData.GetFixedSortPropertyData( i );
			if( fixedSortPropertyData.sortListID == filterPropertyCategory )
			{
				categoryList.Add( fixedSortPropertyData.propertyCategoryID );
			}
		}
		return categoryList;
	}
	
	static public bool GetFilterPropertyCategoryNotFlag()
	{
		return isFilterPropertyCategoryNotFlag;
	}
	
	static public void SetFilterPropertyCategoryNotFlag( bool flag )
	{
		isFilterPropertyCategoryNotFlag = flag;
	}

	/// <summary>
	/// フィルタークリア
	/// </summary>
	static public void ClearFilter()
	{
		// Only filter fields are reset; orderCom and orderType keep their values.
		filterKindFlag	= 0;
		filterEquipCharacterID	= 0;
		filterItemRank	= 0;
		filterPropertyCategory		= 0;
		isFilterPropertyCategoryNotFlag		= false;
	}
	
	public class CFilterParam
	{
		public byte	filterKindFlag;
		public int filterEquipCharacterID;
		public int filterItemRank;
		public int	filterPropertyCategory;
		public bool isFilterPropertyCategoryNotFlag;
		
		public CFilterParam()
		{
			// All five fields are value types, so later setter calls do not change a snapshot that
			// has already been taken.
			filterKindFlag = CSortFilertDefs.filterKindFlag;
			filterEquipCharacterID = CSortFilertDefs.filterEquipCharacterID;
			filterItemRank = CSortFilertDefs.filterItemRank;
			filterPropertyCategory = CSortFilertDefs.filterPropertyCategory;
			isFilterPropertyCategoryNotFlag = CSortFilertDefs.isFilterPropertyCategoryNotFlag;
		}
	}
	
	
	public const int IVALID_VALUE_ASCENDING   =  10000;
	public const int IVALID_VALUE_DESCENDING  = -10000;
}
