/*
 * Shows the player's item containers as a paged, tabbed, selectable list. Items can be filtered by
 * tab category, colour charge, equipping character, rank and properties, and sorted by one of ten
 * criteria. The static FilterFuncMain and SortFuncMain take container-ID lists, and the page
 * drives them through FilterList and SortFunc on its own ids and idListCopy. List element
 * GameObjects sit in a static pool of 15 that outlives scene loads. GetPrefabListElement fills the
 * pool, GetObjectListElement hands elements out by index, and DestroyListElement resets and
 * detaches them so a later page can reuse them. The page also shows how many items are held
 * against the container capacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CUISelectItemListPage : CUISelectListPage<UInt64, CUIListElementController>
{
	/// <summary>
	/// Tab identifiers double as indexes into tabSpriteName and select the category flag in
	/// IsCheckFilterContainerID and IsFilter. NUM counts the tabs and has no sprite entry.
	/// </summary>
	public enum TAB_ID
	{
		ALL = 0,
		MATERIAL,
		SUPPLY,						// 回復アイテム
		WEAPON,
		PROTECTOR,
		ACCESSORY,
		NUM
	};

	/// <summary>
	/// Sprite names indexed by TAB_ID value, so entry 0 belongs to ALL and entry 5 to ACCESSORY.
	/// </summary>
	static readonly string[] tabSpriteName = new string[6]{
		"90_btn_list_all_0",
		"90_btn_list_sozai_0",
		"90_btn_list_shiyou_0",
		"90_btn_list_buki_0",
		"90_btn_list_bougu_0",
		"90_btn_list_soushoku_0",
	};

	// 仕様書に記載の順に並ぶように配列の順番変えた
	static int[] transCategory = new int[]{
		0,
		4,
		5,
		6,
		2,
		1,
		3,
		7
	};

	/// <summary>
	/// Static pool of list element objects shared by every instance of this page. It is kept across
	/// scene loads by DontDestroyOnLoad and is filled only by GetPrefabListElement.
	/// </summary>
	protected static List<GameObject> goListElement = new List<GameObject>();

	// ★改修指示No86 ソート基準の拡張
	protected static bool	bStoneSort = false;

	public CUISelectItemListPage() : base()
	{
	}

	/// <summary>
	/// Builder for opening this page. Each chain method calls the base setter and returns this
	/// derived type, so a chain can keep calling these overloads without a cast.
	/// </summary>
	public class Description : CUISelectListPage<UInt64, CUIListElementController>.Description
	{
		public Description(CUIManager.UI_PARTS_ID id, List<UInt64> list) : base(id, list)
		{
			// Registers all six tabs in TAB_ID order, so a tab index equals its TAB_ID value.
			int[] tabIdList = new int[]{
				(int)TAB_ID.ALL,
				(int)TAB_ID.MATERIAL,
				(int)TAB_ID.SUPPLY,
				(int)TAB_ID.WEAPON,
				(int)TAB_ID.PROTECTOR,
				(int)TAB_ID.ACCESSORY
			};
			TabID (tabIdList);
			// A 5 by 3 grid shows 15 elements per page, which matches the 15 objects
			// GetPrefabListElement pools.
			ItemWH (5,3);

			base.DisableSetupListElement ();
		}

		public CUISelectItemListPage.Description Position(float x, float y)
		{
			base.Position (x, y);

			return this;
		}

		public CUISelectItemListPage.Description Size(float w, float h)
		{
			base.Size (w, h);

			return this;
		}

		public CUISelectItemListPage.Description SelectedIDList(List<UInt64> list)
		{
			base.SelectedIDList (list);

			return this;
		}

		public CUISelectItemListPage.Description SelectedNum(int num)
		{
			base.SelectedNum (num);

			return this;
		}

		public CUISelectItemListPage.Description InitTabIndex(int id)
		{
			base.InitTabIndex (id);

			return this;
		}

		public CUISelectItemListPage.Description DisableSort()
		{
			base.DisableSort ();

			return this;
		}

		public CUISelectItemListPage.Description InitFocusID(int id)
		{
			base.InitFocusID (id);

			return this;
		}

		public CUISelectItemListPage.Description SetSingleSelect()
		{
			base.SetSingleSelect ();

			return this;
		}

		public CUISelectItemListPage.Description SetMultiSelect()
		{
			base.SetMultiSelect ();

			return this;
		}

		public CUISelectItemListPage.Description AnimIn(UI.ANIM_IN a)
		{
			base.AnimIn (a);

			return this;
		}

		public CUISelectItemListPage.Description AnimOut(UI.ANIM_OUT a)
		{
			base.AnimOut (a);

			return this;
		}

		public CUISelectItemListPage.Description DisableSetupListElement()
		{
			base.DisableSetupListElement ();

			return this;
		}

	}

	/// <summary>
	/// Runs base setup, clears the selection, fills the held/capacity labels and hooks pool cleanup
	/// into the surrogate's destroy callback.
	/// </summary>
	public override void InitSub ()
	{
		base.InitSub ();

		// UInt64.MaxValue is used as the starting selection value before anything is picked.
		selectID = UInt64.MaxValue;

		// アイテム所持数セット
		int playerItemMax = CGameData.GetPlayerData().GetContainerCapacity();
		int playerItemNum = CGameData.GetContainerDataNum();
		lblLblNum.text = playerItemNum.ToString();
		lblLblNumMax.text = playerItemMax.ToString();

		// アイテム所持数オーバー時は表示を赤にする
		if( playerItemNum > playerItemMax )
			lblLblNum.color = FontColor.NormalRed;
		else
			lblLblNum.color = FontColor.NormalWhite;

		// Lets the pooled elements be reset even when the page is torn down through the surrogate
		// rather than through DestroySub.
		surrogate.callbackOnDestroy = DestroyListElement;
	}

	/// <summary>
	/// Returns pooled elements and clears the stone-first flag, so the next page using the type
	/// sort starts without stone priority.
	/// </summary>
	protected override void DestroySub ()
	{
		base.DestroySub ();

		DestroyListElement ();

		// ★改修指示No86 ソート基準の拡張
		bStoneSort = false;
	}

	/// <summary>
	/// Pooled elements are not destroyed here. Each one gets widget alpha restored to 1, its
	/// display reset through InitDisp, and is deactivated and unparented so it survives and can be
	/// handed out again by GetObjectListElement.
	/// </summary>
	protected void DestroyListElement()
	{
		// キャッシュしたリストのエレメントを消す
		if (goListElement.Count > 0) {

			foreach( GameObject go in goListElement )
			{
				UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(false);
				foreach( UIWidget widget in widgets )
				{
					widget.alpha = 1.0f;
				}
				CUIListElementController elemCon = go.GetComponent<CUIListElementController>();
				Global.Assert( elemCon != null );

				// Only elements still active when returned get their depth adjustment raised by 2.
				if (go.activeSelf) {
					elemCon.adjustDepthWidget += 2;
				}
				elemCon.InitDisp();
				go.SetActive(false);
				go.transform.parent = null;
			}
		}
	}

	/// <summary>
	/// tabID must be 0 to 5; NUM or anything larger is outside the array.
	/// </summary>
	protected override string GetTabSpriteName(int tabID)
	{
		return tabSpriteName [tabID];
	}

	/// <summary>
	/// Rebuilds idListCopy from the full ids list for the chosen tab and filter, then resets paging
	/// and layout so the view matches the new subset.
	/// </summary>
	protected override void FilterList(int tabID, CSortFilertDefs.CFilterParam filterParam)
	{
		FilterFuncMain (ids, idListCopy, tabID, filterParam);

		ResetPage ();
		Reposition ();
		ChangePage ();
		ChangeFilter ();
	}

	/// <summary>
	/// Clears arFiltered and appends, in arList order, each ID that passes
	/// IsCheckFilterContainerID. arList itself is not changed, and an empty arList leaves
	/// arFiltered empty.
	/// </summary>
	static public void FilterFuncMain(List<UInt64> arList, List<UInt64> arFiltered, int tabID, CSortFilertDefs.CFilterParam filterParam)
	{
		// 種別
		arFiltered.Clear ();
		for( int i = 0; i < arList.Count; ++i )
		{
			UInt64 id = arList[i];

			if( IsCheckFilterContainerID(id, tabID, filterParam)) {
				arFiltered.Add (id);
			}
		}

	}

	/// <summary>
	/// Applies the tab category first, then colour charge, equipping character, rank and property
	/// filters, and rejects on the first test that fails. IDs that CValiableDataMgr rejects as
	/// container IDs pass immediately, while valid IDs with no container, item or fixed data are
	/// rejected.
	/// </summary>
	static private bool IsCheckFilterContainerID(UInt64 containerID, int tabID, CSortFilertDefs.CFilterParam filterParam)
	{
		if (CValiableDataMgr.IsValidContainerID (containerID) == false) {
			return true;
		}

		CContainerData containerData = CGameData.GetContainerData (containerID);
		if (containerData == null) {
			return false;
		}

		int itemID = containerData.GetItemID ();
		if (CGameData.IsItemIDValid (itemID) == false) {
			return false;
		}
		CFixedItemData fixedItemData = CGameData.GetFixedItemData (itemID);
		if (fixedItemData == null) {
			return false;
		}


		// タブで絞込み(表示するカテゴリーを指定)
		// ※　fixedItemData.category と tabIDでは定義順が違うので、使用タイミングで入れ替えるか
		//    又は、ソート用データ・フィルター用データで違う定義を使うので見送り
		if (tabID != (int)TAB_ID.ALL) {
			// A recognised tab sets exactly one category flag. Any other non-ALL tab leaves the
			// mask at 0, so every valid item is rejected by the AND below.
			uint dispCategoryFlag = 0x00;
			if (tabID == (int)TAB_ID.MATERIAL)			dispCategoryFlag |= (int)CFixedItemData.ITEM_CATEGORY_FLAG.OTHER_FLAG;
			else if (tabID == (int)TAB_ID.SUPPLY) {
				dispCategoryFlag |= (int)CFixedItemData.ITEM_CATEGORY_FLAG.SUPPLY_FLAG;
			}
			else if (tabID == (int)TAB_ID.WEAPON)			dispCategoryFlag |= (int)CFixedItemData.ITEM_CATEGORY_FLAG.EQUIPMENT_ARMS_FLAG;
			else if (tabID == (int)TAB_ID.PROTECTOR)		dispCategoryFlag |= (int)CFixedItemData.ITEM_CATEGORY_FLAG.EQUIPMENT_SHIELD_FLAG;
			else if (tabID == (int)TAB_ID.ACCESSORY)		dispCategoryFlag |= (int)CFixedItemData.ITEM_CATEGORY_FLAG.EQUIPMENT_ARMOR_FLAG;

			// The item's category becomes a one-bit mask; category 3 gives 0x8, which passes only
			// if the tab's flag includes bit 3.
			uint itemCategoryFlag = (uint)(0x0001L << (int)fixedItemData.category);
			if ( (itemCategoryFlag & dispCategoryFlag) == 0 ) {
				return false;
			}
		}


		// 属性の絞り込み
		if (filterParam.filterKindFlag != (int)CSortFilertDefs.FILTER_KIND.NONE)
		{
			// filterKindFlag is a bit set indexed by colour charge; an item with charge 2 needs
			// bit 0x4 set to stay.
			if ((filterParam.filterKindFlag & (1<<(int)fixedItemData.GetColorCharge() )) == 0 ) {
				return false;
			}
		}

		// 装備キャラの絞り込み
		if (filterParam.filterEquipCharacterID != (int)CSortFilertDefs.FILTER_CHARNO.NONE)
		{
			// A set character filter keeps only items whose fixed data names that exact character.
			if (filterParam.filterEquipCharacterID != fixedItemData.character )
			{
				return false;
			}
		}

		// ランクの絞り込み
		if (filterParam.filterItemRank != (int)CSortFilertDefs.FILTER_RANK.NONE)
		{
			// Filter rank values run one above the item's rank field, so a filterItemRank of 3
			// keeps items whose rank is 2.
			if (filterParam.filterItemRank-1 != fixedItemData.rank )
			{
				return false;
			}
		}

		// 特性の絞り込み
		// ごっちゃり以外で来るはず
		if (filterParam.filterPropertyCategory != (int)CSortFilertDefs.FILTER_PROPERTY.NONE) {
			// ★改修指示No115 アイテム効果アイコン未修正対応
			// 特性無しは複製の方式に変更
			// 特性無し固定値による処理を無くす
			CFixedSortListData fixedSortList = CGameData.GetFixedSortListData(filterParam.filterPropertyCategory);

			// 特性なし時の処理
			if (fixedSortList.name == "特性なし") {
				// The entry whose name equals this literal is treated as the "no property" filter.
				// An item counts as having properties if any of its 5 slots holds a valid property
				// ID.
				bool bPropertyValid = false;
				for (int i = 0; i < 5; ++i) {
					if (CGameData.IsPropertyIDValid (containerData.GetProperty (i))) {
						bPropertyValid = true;
						break;
					}
				}

				// 特性無しがあれば表示
				if (filterParam.isFilterPropertyCategoryNotFlag) {
					// With the not flag set, the result is inverted and only items that have at
					// least one valid property are kept.
					if(! bPropertyValid)
					{
						return false;
					}
				}
				// 特性無しが無ければ表示
				else {
					// Without the not flag, only items with no valid property in any of the 5
					// slots are kept.
					if(bPropertyValid)
					{
						return false;
					}
				}
			}
				// ★改修指示No115 アイテム効果アイコン未修正対応
			else {
				// Searches the 5 property slots for a property whose exclusive category is in the
				// overlap list for the chosen filter category. Invalid IDs and missing fixed data
				// are skipped.
				bool bPropertyValid = false;

				for (int i = 0; i < 5; ++i) {
					int propertyID = containerData.GetProperty (i);
					if (CGameData.IsPropertyIDValid (propertyID) == false) {
						continue;
					}
					CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData (propertyID);
					if (fixedPropertyData == null) {
						continue;
					}

					List<int> filterOverlapCategoryList = CSortFilertDefs.GetFilterOverlapCategoryList(filterParam.filterPropertyCategory);
					if(filterOverlapCategoryList.Contains(fixedPropertyData.exclusiveCategory))
					{
						bPropertyValid = true;
						break;
					}
				}

				// 対象特性があれば表示
				if (filterParam.isFilterPropertyCategoryNotFlag) {
					if(bPropertyValid)
					{
						return false;
					}
				}
				// 対象無しが無ければ表示
				else {
					if(! bPropertyValid)
					{
						return false;
					}
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Reports whether the tab would show anything. ALL always reports true; any other tab reports
	/// true only if at least one item in ids falls in its category. Unlike the filter, entries with
	/// invalid IDs or missing data are skipped here and never count.
	/// </summary>
	override protected bool IsFilter(int tabID)
	{
		if (tabID == (int)TAB_ID.ALL) {
			return true;
		}

		uint dispCategoryFlag = 0x00;

		if (tabID == (int)TAB_ID.MATERIAL)	dispCategoryFlag |= (int)CFixedItemData.ITEM_CATEGORY_FLAG.OTHER_FLAG;
		else if (tabID == (int)TAB_ID.SUPPLY) {
				dispCategoryFlag |= (int)CFixedItemData.ITEM_CATEGORY_FLAG.SUPPLY_FLAG;
		}
		else if (tabID == (int)TAB_ID.WEAPON)	dispCategoryFlag |= (int)CFixedItemData.ITEM_CATEGORY_FLAG.EQUIPMENT_ARMS_FLAG;
		else if (tabID == (int)TAB_ID.PROTECTOR)dispCategoryFlag |= (int)CFixedItemData.ITEM_CATEGORY_FLAG.EQUIPMENT_SHIELD_FLAG;
		else if (tabID == (int)TAB_ID.ACCESSORY)dispCategoryFlag |= (int)CFixedItemData.ITEM_CATEGORY_FLAG.EQUIPMENT_ARMOR_FLAG;

		for (int i = 0; i < ids.Count; ++i) {
			UInt64 id = ids [i];
			if (CValiableDataMgr.IsValidContainerID (id) == false) {
				continue;
			}

			CContainerData containerData = CGameData.GetContainerData (id);
			if (containerData == null) {
				continue;
			}
			int itemID = containerData.GetItemID ();
			if (CGameData.IsItemIDValid (itemID) == false) {
				continue;
			}
			CFixedItemData fixedItemData = CGameData.GetFixedItemData (itemID);
			if (fixedItemData == null) {
				continue;
			}

			uint itemCategoryFlag = (uint)(0x0001L << (int)fixedItemData.category);
			// Uses the same one-bit category test as IsCheckFilterContainerID, but stops at the
			// first hit.
			if ((itemCategoryFlag & dispCategoryFlag) != 0)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Sorts by the order type and criterion stored in CSortFilertDefs. Because NONE lacks the
	/// DEFAULT bit, this also re-filters the current tab.
	/// </summary>
	override protected void SortDefault()
	{
		SortFunc (CSortFilertDefs.GetOrderType(), CSortFilertDefs.GetOrderCom(), SORT_OPT.NONE);
	}

	override protected void SortFunc (CSortFilertDefs.ORDER_TYPE type, CSortFilertDefs.ORDER_COM com, SORT_OPT opt)
	{
		// list refers to the same List as ids, so SortFuncMain reorders ids in place and the
		// assignment below keeps the same reference.
		var list = this.ids;
		SortFuncMain (list, type, com);

		// Unless the DEFAULT option bit is set, the current tab is re-filtered with a newly
		// constructed CFilterParam rather than the filter last passed to FilterList.
		if( (int)(opt & SORT_OPT.DEFAULT ) == 0 ) {
			ids = list;
		
			// ソート形式が変わったのでフィルターも同時に念のため変更しておく
			FilterList (tabID[currentTabIndex], new CSortFilertDefs.CFilterParam ());
		}
		ChangeSort ();
	}

	/// <summary>
	/// Dispatches to one comparison per criterion, and each reorders arSorted in place. The NUM
	/// criterion orders by raw container ID and ignores the ascending or descending type, and an
	/// unknown criterion is logged and asserted.
	/// </summary>
	static public void SortFuncMain(List<UInt64> arSorted, CSortFilertDefs.ORDER_TYPE type, CSortFilertDefs.ORDER_COM com)
	{
		// 任意のソート処理を呼び出す
		switch (com) {
		case CSortFilertDefs.ORDER_COM.TYPE:
			SortFuncType (ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.QUALITY:
			SortFuncQuality (ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.LV:
			SortFuncLv (ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.GET:
			SortFuncGet (ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.RANK:
			SortFuncRank (ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.EQUIP:
			SortFuncEquip (ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.LOCK:
			SortFuncLock (ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.JAPANESE:
			SortFuncJapanese (ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.COST:
			SortFuncCost (ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.NUM:
			// ★改修指示No83 所持数順への書く
			OrderContainerID(ref arSorted);
			break;
		default:
			Debug.Log ("com = " + com);
			Global.Assert (false);
			break;
		}
	}

	// パーティションキャラ作成からの制限強化
	const int NUM_LIST_ELEMENT = 15;

	/// <summary>
	/// The 15 elements are built only while the pool holds fewer than 15. They are kept across
	/// scene loads and start inactive, and later instances of the page reuse them instead of
	/// building new ones.
	/// </summary>
	protected override void GetPrefabListElement()
	{
		// ★改修指示No50 パーティションキャラ作成からの制限強化
		if (goListElement.Count < NUM_LIST_ELEMENT)
		{
		
		// ★改修指示
		base.GetPrefabListElement ();

		for (int i = 0; i < NUM_LIST_ELEMENT; ++i) {

			GameObject listElement = base.GetObjectListElement (i);
			DontDestroyOnLoad( listElement );

			listElement.SetActive(false);

			goListElement.Add(listElement);
		}
		}
	}

	/// <summary>
	/// Serves elements from the static pool, so index must stay below the pool count, which is 15
	/// after GetPrefabListElement.
	/// </summary>
	protected override GameObject GetObjectListElement(int index)
	{
		return goListElement [index];
	}

	/// <summary>
	/// In both directions, entries with missing data compare as smaller than the other item.
	/// Ascending passes -10000 with the arguments in order; descending swaps them and passes
	/// +10000, so missing entries lead the list in both directions.
	/// </summary>
	static void SortFuncType (ref List<UInt64> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		// ★改修指示No86 ソート基準の拡張
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING) {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncItemIDRankCharaIDCategory( go1, go2, -10000 ); }
			);
		}
		else {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncItemIDRankCharaIDCategory( go2, go1, 10000  ); }
			);
		}
	}

	// ★改修指示No86 ソート基準の拡張
	static int SortFuncItemIDRankCharaIDCategory(UInt64 obj1, UInt64 obj2, int invalidValue)
	{
		CContainerData container1 = GetContainerDataItemList( obj1 );
		if (container1 == null) {
			return invalidValue;
		}

		CContainerData container2 = GetContainerDataItemList( obj2 );
		if (container2 == null) {
			return -invalidValue;
		}

		CFixedItemData fixedData1 = CGameData.GetFixedItemData(container1.GetItemID ());
		if (fixedData1 == null) {
			return invalidValue * 100;
		}

		CFixedItemData fixedData2 = CGameData.GetFixedItemData(container2.GetItemID ());
		if(fixedData2 == null) {
			return -invalidValue * 100;
		}

		// ★改修指示No86 ソート基準の拡張
		// 石を上位にもってくる。両方とも石なら数値順、片方だけ石なら石が上位
		if(bStoneSort)
		{
			// With stone priority on, items whose IDs are in this list sort ahead of all others,
			// and two such items are ordered by item ID.
			ushort[] stoneIDs = {
				58,
				59,
				60,
				61
			};
			bool isStone1 = false;
			bool isStone2 = false;
			foreach(ushort stoneID in stoneIDs)
			{
				if( container1.GetItemID() == stoneID)
				{
					isStone1 = true;
				}
				if( container2.GetItemID() == stoneID)
				{
					isStone2 = true;
				}

			}
			
			if( isStone1 && isStone2 ) {
				return (container1.GetItemID() < container2.GetItemID())? -1: 1;
			}
			else {
				if(isStone1) {
					return -1;
				}
				if(isStone2) {
					return 1;
				}
			}
		}



		// transCategory maps a fixed category to its display order. Category 5 maps to 1 and
		// category 1 to 4, so category 5 sorts ahead of category 1.
		if( transCategory[(int)fixedData1.category] != transCategory[(int)fixedData2.category] ) {
			return (transCategory[(int)fixedData1.category] < transCategory[(int)fixedData2.category])? -1: 1;
		}

		int categoryID1Chara;
		// Only equipment categories compare by character; other categories all use 0, so they fall
		// straight through to rank.
		if(CFixedItemData.IsItemCategoryEquipment(fixedData1.category)) {
			categoryID1Chara = fixedData1.character;
		}
		else {
			categoryID1Chara = 0;
		}
		int categoryID2Chara;
		if(CFixedItemData.IsItemCategoryEquipment(fixedData2.category)) {
			categoryID2Chara = fixedData2.character;
		}
		else {
			categoryID2Chara = 0;
		}

		if( categoryID1Chara != categoryID2Chara ) {
			return (categoryID1Chara < categoryID2Chara)? -1: 1;			
		}
		
		if( fixedData1.rank != fixedData2.rank ) {
			return (fixedData1.rank < fixedData2.rank)? -1: 1;
		}

		if( container1.GetItemID() != container2.GetItemID() ) {
			return (container1.GetItemID() < container2.GetItemID())? -1: 1;
		}

		
		return 0;
	}

	
	/// <summary>
	/// Ascending passes +10000 and descending swaps the arguments and passes -10000. Either way,
	/// entries with missing data sort to the end.
	/// </summary>
	static void SortFuncQuality (ref List<UInt64> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING) {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncQuality( go1, go2, 10000 ); }
			);
		}
		else {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncQuality( go2, go1, -10000  ); }
			);
		}
	}

	/// <summary>
	/// Only OTHER, SUPPLY and QUICK_SUPPLY items use their level. Every other category gets
	/// invalidValue as its value, so those items sink to the end in both directions while levels
	/// stay within ±10000; ties fall back to category display order.
	/// </summary>
	static int SortFuncQuality(UInt64 obj1, UInt64 obj2, int invalidValue)
	{
		CContainerData container1 = GetContainerDataItemList( obj1 );
		if (container1 == null) {
			return invalidValue;
		}
		
		CContainerData container2 = GetContainerDataItemList( obj2 );
		if (container2 == null) {
			return -invalidValue;
		}
		
		CFixedItemData fixedData1 = CGameData.GetFixedItemData(container1.GetItemID ());
		if (fixedData1 == null) {
			return invalidValue;
		}
		
		CFixedItemData fixedData2 = CGameData.GetFixedItemData(container2.GetItemID ());
		if(fixedData2 == null) {
			return -invalidValue;
		}
		
		int qualityID1;
		if(fixedData1.category == CFixedItemData.ITEM_CATEGORY_TAG.OTHER ||
		   fixedData1.category == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY ||
		   fixedData1.category == CFixedItemData.ITEM_CATEGORY_TAG.QUICK_SUPPLY)
		{
			qualityID1 = container1.GetLevel ();
		}
		else {
			// In a descending sort, an equipment item gets -10000 here while a supply item at
			// level 5 keeps 5. Since the arguments are swapped, the comparison returns 1 and the
			// equipment item moves after the supply item.
			qualityID1 = invalidValue;
		}
		
		int qualityID2;
		if(fixedData2.category == CFixedItemData.ITEM_CATEGORY_TAG.OTHER ||
		   fixedData2.category == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY ||
		   fixedData2.category == CFixedItemData.ITEM_CATEGORY_TAG.QUICK_SUPPLY)
		{
			qualityID2 = container2.GetLevel ();
		}
		else {
			qualityID2 = invalidValue;
		}
		
		if( qualityID1 != qualityID2 ) {
			return (qualityID1 < qualityID2)? -1: 1;
		}
		
		if( transCategory[(int)fixedData1.category] != transCategory[(int)fixedData2.category] ) {
			return (transCategory[(int)fixedData1.category] < transCategory[(int)fixedData2.category])? -1: 1;
		}
		return 0;
	}

	
	static void SortFuncLv (ref List<UInt64> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING) {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncLv( go1, go2, 10000 ); }
			);
		}
		else {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncLv( go2, go1, -10000  ); }
			);
		}
	}

	/// <summary>
	/// This is the mirror of SortFuncQuality: equipment-type items use their level, and OTHER,
	/// SUPPLY and QUICK_SUPPLY get invalidValue, so those sink to the end instead.
	/// </summary>
	static int SortFuncLv(UInt64 obj1, UInt64 obj2, int invalidValue)
	{
		CContainerData container1 = GetContainerDataItemList( obj1 );
		if (container1 == null) {
			return invalidValue;
		}

		CContainerData container2 = GetContainerDataItemList( obj2 );
		if (container2 == null) {
			return -invalidValue;
		}
		
		CFixedItemData fixedData1 = CGameData.GetFixedItemData(container1.GetItemID ());
		if (fixedData1 == null) {
			return invalidValue;
		}
		
		CFixedItemData fixedData2 = CGameData.GetFixedItemData(container2.GetItemID ());
		if(fixedData2 == null) {
			return -invalidValue;
		}

		
		int qualityID1;
		if(fixedData1.category == CFixedItemData.ITEM_CATEGORY_TAG.OTHER ||
		   fixedData1.category == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY ||
		   fixedData1.category == CFixedItemData.ITEM_CATEGORY_TAG.QUICK_SUPPLY)
		{
			qualityID1 = invalidValue;
		}
		else {
			qualityID1 = container1.GetLevel();
		}
		
		int qualityID2;
		if(fixedData2.category == CFixedItemData.ITEM_CATEGORY_TAG.OTHER ||
		   fixedData2.category == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY ||
		   fixedData2.category == CFixedItemData.ITEM_CATEGORY_TAG.QUICK_SUPPLY)
		{
			qualityID2 = invalidValue;
		}
		else {
			qualityID2 = container2.GetLevel();
		}
		
		if( qualityID1 != qualityID2 ) {
			return (qualityID1 < qualityID2)? -1: 1;
		}
		
		if( transCategory[(int)fixedData1.category] != transCategory[(int)fixedData2.category] ) {
			return (transCategory[(int)fixedData1.category] < transCategory[(int)fixedData2.category])? -1: 1;
		}
		return 0;
	}
	
	static void SortFuncGet (ref List<UInt64> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING) {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncGet( go1, go2, 10000 ); }
			);
		}
		else {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncGet( go2, go1, -10000  ); }
			);
		}
	}

	/// <summary>
	/// Orders by acquisition time, so the ascending order lists the oldest acquisitions first.
	/// Entries with missing containers go to the end in both directions, and equal times return 0.
	/// </summary>
	static int SortFuncGet(UInt64 obj1, UInt64 obj2, int invalidValue)
	{
		CContainerData container1 = GetContainerDataItemList( obj1 );
		if (container1 == null) {
			return invalidValue;
		}

		CContainerData container2 = GetContainerDataItemList( obj2 );
		if (container2 == null) {
			return -invalidValue;
		}
	
		// ★改修指示No32 ID順をアイテム取得順に変更
		if( container1.GetAcquireTime () != container2.GetAcquireTime () ) {
			return (container1.GetAcquireTime () < container2.GetAcquireTime ())? -1: 1;
		}
		
		return 0;
	}
	
	static void SortFuncRank (ref List<UInt64> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING) {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncRank( go1, go2, -10000 ); }
			);
		}
		else {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncRank( go2, go1, 10000  ); }
			);
		}
	}

	
	/// <summary>
	/// Compares fixed-item rank only. Missing data uses -10000 ascending and +10000 descending with
	/// swapped arguments, so such entries lead in both directions.
	/// </summary>
	static int SortFuncRank(UInt64 obj1, UInt64 obj2, int invalidValue)
	{
		CFixedItemData fixedData1 = GetFixItemDataItemList( obj1 );
		if (fixedData1 == null) {
			return invalidValue;
		}

		CFixedItemData fixedData2 = GetFixItemDataItemList( obj2 );
		if (fixedData2 == null) {
			return -invalidValue;
		}
		
		if( fixedData1.rank != fixedData2.rank ) {
			return (fixedData1.rank < fixedData2.rank)? -1: 1;
		}
		
		return 0;
	}

	
	static void SortFuncEquip (ref List<UInt64> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING) {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncEquip( go1, go2, -10000 ); }
			);
		}
		else {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncEquip( go2, go1, 10000  ); }
			);
		}
	}

	
	/// <summary>
	/// Groups items by the character in their fixed data, with lower character values first when
	/// ascending.
	/// </summary>
	static int SortFuncEquip(UInt64 obj1, UInt64 obj2, int invalidValue)
	{
		CFixedItemData fixedData1 = GetFixItemDataItemList( obj1 );
		if (fixedData1 == null) {
			return invalidValue;
		}

		CFixedItemData fixedData2 = GetFixItemDataItemList( obj2 );
		if (fixedData2 == null) {
			return -invalidValue;
		}
		
		if( fixedData1.character != fixedData2.character ) {
			return (fixedData1.character < fixedData2.character )? -1: 1;
		}
		
		return 0;
	}

	
	static void SortFuncLock (ref List<UInt64> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING) {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncLock( go1, go2, -10000 ); }
			);
		}
		else {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncLock( go2, go1, 10000  ); }
			);
		}
	}

	
	/// <summary>
	/// Favourites map to 0 and others to 1, so favourites come first in an ascending sort and last
	/// in a descending one.
	/// </summary>
	static int SortFuncLock(UInt64 obj1, UInt64 obj2, int invalidValue)
	{
		CContainerData container1 = GetContainerDataItemList( obj1 );
		if (container1 == null) {
			return invalidValue;
		}

		CContainerData container2 = GetContainerDataItemList( obj2 );
		if (container2 == null) {
			return -invalidValue;
		}
		
		int lock1 = (container1.IsFavorite())? 0: 1;
		int lock2 = (container2.IsFavorite())? 0: 1;
		if( lock1 != lock2 ) {
			return (lock1 < lock2)? -1: 1;
		}
		
		return 0;
	}

	
	static void SortFuncJapanese (ref List<UInt64> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING) {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncJapanese( go1, go2, -10000 ); }
			);
		}
		else {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncJapanese( go2, go1, 10000  ); }
			);
		}
	}
	
	/// <summary>
	/// Orders by the fixed data's sortNo field; equal sortNo values return 0.
	/// </summary>
	static int SortFuncJapanese(UInt64 obj1, UInt64 obj2, int invalidValue)
	{
		CFixedItemData fixedData1 = GetFixItemDataItemList( obj1 );
		if (fixedData1 == null) {
			return invalidValue;
		}

		CFixedItemData fixedData2 = GetFixItemDataItemList( obj2 );
		if (fixedData2 == null) {
			return -invalidValue;
		}
		
		if( fixedData1.sortNo != fixedData2.sortNo ) {
			return (fixedData1.sortNo < fixedData2.sortNo )? -1: 1;
		}
		
		return 0;
	}

	
	static void SortFuncCost (ref List<UInt64> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING) {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncCost( go1, go2, -10000 ); }
			);
		}
		else {
			arSorted.StableSort ((go1, go2) => {
				return SortFuncCost( go2, go1, 10000  ); }
			);
		}
	}
	
	/// <summary>
	/// Orders by equipment cost from the fixed item data, with the lowest cost first when
	/// ascending.
	/// </summary>
	static int SortFuncCost(UInt64 obj1, UInt64 obj2, int invalidValue)
	{
		CFixedItemData fixedData1 = GetFixItemDataItemList( obj1 );
		if (fixedData1 == null) {
			return invalidValue;
		}
		
		CFixedItemData fixedData2 = GetFixItemDataItemList( obj2 );
		if (fixedData2 == null) {
			return -invalidValue;
		}
		
		if( fixedData1.GetEquipmentCost() != fixedData2.GetEquipmentCost() ) {
			return (fixedData1.GetEquipmentCost() < fixedData2.GetEquipmentCost() )? -1: 1;
		}
		
		return 0;
	}

	/// <summary>
	/// Returns null for IDs that CValiableDataMgr rejects. For valid IDs it returns whatever
	/// CGameData holds, which the comparisons still check for null.
	/// </summary>
	static CContainerData GetContainerDataItemList(UInt64 goItemList)
	{
		if( CValiableDataMgr.IsValidContainerID (goItemList) == false ) {
			return null;
		}

		CContainerData containerData = CGameData.GetContainerData (goItemList);

		return containerData;
	}

	/// <summary>
	/// Chains the container lookup into the fixed item lookup. It returns null if either step
	/// fails, and the comparisons treat both failures alike.
	/// </summary>
	static CFixedItemData GetFixItemDataItemList(UInt64 goItemList)
	{
		CContainerData containerData = GetContainerDataItemList (goItemList);
		if (containerData == null) {
			return null;
		}

		CFixedItemData fixedData = CGameData.GetFixedItemData(containerData.GetItemID ());

		return fixedData;
	}

	// ★改修指示No83 RPG的ID順への戻し
	static void OrderContainerID(ref List<UInt64> arSorted)
	{
		arSorted.StableSort ((go1, go2) => {
			return OrderContainerID( go1, go2 ); }
		);
	}
	
	/// <summary>
	/// Orders by the numeric container ID alone, lowest first, and is used for the NUM criterion
	/// whatever order type was asked for.
	/// </summary>
	static int OrderContainerID(UInt64 obj1, UInt64 obj2)
	{
		return (obj1 < obj2)? -1: 1;
	}
}
