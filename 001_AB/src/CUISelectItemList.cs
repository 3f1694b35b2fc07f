/*
 * Backs an item selection list whose entries are keyed by container IDs. InitSub fills a
 * stored-count versus capacity readout. Tab filtering and sorting both follow one chain: element →
 * its userId → idList → container data → fixed item data. A missing link makes filtering treat the
 * element as a non-match and makes sorting use a sentinel key. Each sort runs several stable
 * passes, so the key applied last becomes the primary order. The nested Description builder fixes
 * the visible tabs and the row width.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUISelectItemList : CUISelectList<ulong, CUIListElementController>
{
	/// <summary>
	/// Values 0 to 5 are the tab IDs handled in FilterList and IsFilter and the indices into
	/// tabSpriteName. NUM equals 6, the tab count.
	/// </summary>
	public enum TAB_ID
	{
		ALL = 0,
		MATERIAL,
		SUPPLY,
		WEAPON,
		PROTECTOR,
		ACCESSORY,
		NUM,
	};



	/// <summary>
	/// Indexed directly by tab ID, with six entries for tabs 0 to 5. GetTabSpriteName does no
	/// bounds check, so a tab ID of 6 or more throws IndexOutOfRangeException.
	/// </summary>
	private static readonly string[] tabSpriteName =
	{
		"90_btn_list_all_0",
		"90_btn_list_sozai_0",
		"90_btn_list_shiyou_0",
		"90_btn_list_buki_0",
		"90_btn_list_bougu_0",
		"90_btn_list_soushoku_0",
	};

	override public void InitSub()
	{
		base.InitSub();

		// Resets the selection to ulong.MaxValue before the count labels are filled.
		selectID = ulong.MaxValue;
		
		int containerCapacity = CGameData.GetPlayerData().GetContainerCapacity();
		int containerDataNum = CGameData.GetContainerDataNum();
		lblLblNum.text = containerDataNum.ToString();
		lblLblNumMax.text = containerCapacity.ToString();
		
		// The number turns red only when the count exceeds capacity. For example, 101 of 100 is
		// red, while 100 of 100 stays white.
		if ( containerDataNum > containerCapacity )
		{
			lblLblNum.color = FontColor.NormalRed;
		}
		else
		{
			lblLblNum.color = FontColor.NormalWhite;
		}
	}




	override protected string GetTabSpriteName(int tabID)
	{
		return tabSpriteName[ tabID ];
	}


	// タブORソートで使用
	override protected void FilterList(int tabID, CSortFilertDefs.CFilterParam filterParam )
	{
		// Tab 0 activates every element, including ones whose container or item data cannot be
		// resolved.
		if( tabID == 0 )
		{
			listElementObjectList.ForEach( delegate(CUIListElementController ctrl) { ctrl.gameObject.SetActive(true); } );
		}
		else
		{
			// Each tab sets one bit, and an item matches when bit (1 << category) is set. So 32
			// selects category value 5, 16 selects 4, 2 selects 1, 4 selects 2 and 8 selects 3.
			// Any other tab ID leaves the mask at 0, which hides every resolvable element.
			uint targetCateFlag = 0;

			if( tabID == 1 )
			{// 素材
				targetCateFlag |= 32;
			}
			else
			if( tabID == 2 )
			{// 消耗
				targetCateFlag |= 16;
			}
			else
			if( tabID == 3 )
			{// 武器
				targetCateFlag |= 2;
			}
			else
			if( tabID == 4 )
			{// 鎧
				targetCateFlag |= 4;
			}
			else
			if( tabID == 5 )
			{// アクセ
				targetCateFlag |= 8;
			}

			// Each early return skips SetActive, so an element whose lookup chain fails keeps
			// whatever visibility an earlier call gave it.
			listElementObjectList.ForEach( delegate(CUIListElementController ctrl) 
			{
				// The click handler's userId is the element's index into idList, the container IDs
				// the list was built from.
				int userID = ctrl.GetUIButtonClickAnimation().onClick.userId;
				ulong containerID = idList[userID];
				if( !CValiableDataMgr.IsValidContainerID( containerID ) )
				{
					return;
				}
				CContainerData containerData = CGameData.GetContainerData( containerID );
				if( containerData == null )
				{
					return;
				}
				int itemID = containerData.GetItemID();
				if( !CGameData.IsItemIDValid( itemID ) )
				{
					return;
				}
				CFixedItemData fixItemData = CGameData.GetFixedItemData( itemID );
				if( fixItemData == null )
				{
					return;
				}

				// For example, an item of category 1 gives flag 2. On tab 3 (mask 2) it stays
				// active; on tab 1 (mask 32) it is hidden.
				uint currCategoryFlag = (uint)(1<<(int)fixItemData.category);
				ctrl.gameObject.SetActive( (currCategoryFlag & targetCateFlag) != 0 );
			} 
			);
		}

		// Runs once, after every element's visibility has been set.
		Reposition();
	}

	/// <summary>
	/// Reports whether a tab has at least one matching element, using the same tab-to-bit mapping
	/// as FilterList; change both together. Tab 0 returns true even for an empty list.
	/// </summary>
	override protected bool IsFilter(int tabID)
	{
		if( tabID == 0 )
		{
			return true;
		}
		
		uint targetCateFlag = 0;
		if( tabID == 1 )
		{// 素材
			targetCateFlag |= 32;
		}
		else
			if( tabID == 2 )
		{// 消耗
			targetCateFlag |= 16;
		}
		else
			if( tabID == 3 )
		{// 武器
			targetCateFlag |= 2;
		}
		else
			if( tabID == 4 )
		{// 鎧
			targetCateFlag |= 4;
		}
		else
			if( tabID == 5 )
		{// アクセ
			targetCateFlag |= 8;
		}
		
		// Exists stops at the first match, and elements that fail any lookup count as non-matches.
		return listElementObjectList.Exists( delegate(CUIListElementController ctrl) 
			{
				int userID = ctrl.GetUIButtonClickAnimation().onClick.userId;
				ulong containerID = idList[userID];
				if( !CValiableDataMgr.IsValidContainerID( containerID ) )
				{
					return false;
				}
				CContainerData containerData = CGameData.GetContainerData( containerID );
				if( containerData == null )
				{
					return false;
				}
				int itemID = containerData.GetItemID();
				if( !CGameData.IsItemIDValid( itemID ) )
				{
					return false;
				}
				CFixedItemData fixItemData = CGameData.GetFixedItemData( itemID );
				if( fixItemData == null )
				{
					return false;
				}
				
				uint currCategoryFlag = (uint)(1<<(int)fixItemData.category);
				return (currCategoryFlag & targetCateFlag) != 0;
			} 
		);
	}
	
	
	override protected void SortDefault()
	{
		SortFunc( CSortFilertDefs.GetOrderType(), CSortFilertDefs.GetOrderCom(), SORT_OPT.NONE );
	}



	/// <summary>
	/// Dispatches on the sort criterion. Both directions place elements with unresolvable data
	/// first. Ascending passes give them -10000, the smallest key. Descending passes use +10000
	/// with reversed operands, so the largest key comes first.
	/// </summary>
	override protected void SortFunc(CSortFilertDefs.ORDER_TYPE type,CSortFilertDefs.ORDER_COM com, SORT_OPT opt)
	{
		// arSorted starts as the same list object as itemList, and the sorted result is assigned
		// back to itemList before Reposition.
		List<GameObject> arSorted = itemList;

		switch( com )
		{
		case CSortFilertDefs.ORDER_COM.TYPE:
			SortFuncType(ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.QUALITY:
			SortFuncQuality(ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.LV:
			SortFuncLv(ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.GET:
			SortFuncGet(ref arSorted, type);
			break;
			
		case CSortFilertDefs.ORDER_COM.RANK:
			SortFuncRank(ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.EQUIP:
			SortFuncEquip(ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.LOCK:
			SortFuncLock(ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.JAPANESE:
			SortFuncJapanese(ref arSorted, type);
			break;
		case CSortFilertDefs.ORDER_COM.COST:
			SortFuncCost(ref arSorted, type);
			break;
			
		case CSortFilertDefs.ORDER_COM.NUM:
		// NUM and any unknown criterion log the value and assert instead of sorting, though
		// Reposition still runs.
		default:
			Debug.Log("com = " + com);
			Global.Assert(false);
			break;
		}
		
		// ソート
		itemList = arSorted;
		Reposition();
	}
	
	
	/// <summary>
	/// Four stable passes. The last pass, item category, is the primary key; character ID, rank and
	/// item ID break ties in that order.
	/// </summary>
	private void SortFuncType(ref List<GameObject> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING)
		{
			// descend -> ascend
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncItemID(go1, -10000) - SortFuncItemID(go2, -10000);
			});
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncRank(go1, -10000) - SortFuncRank(go2, -10000);
			});
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncCharaID(go1, -10000) - SortFuncCharaID(go2, -10000);
			});
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncItemCategory(go1, -10000) - SortFuncItemCategory(go2, -10000);
			});
		}
		else
		{
			// ascend -> descend
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncItemID(go2, +10000) - SortFuncItemID(go1, +10000);
			});
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncRank(go2, +10000) - SortFuncRank(go1, +10000);
			});
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncCharaID(go2, +10000) - SortFuncCharaID(go1, +10000);
			});
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncItemCategory(go2, +10000) - SortFuncItemCategory(go1, +10000);
			});
		}
	}

	/// <summary>
	/// Returns the raw item ID, or the caller's sentinel when the element has no container data.
	/// </summary>
	private int SortFuncItemID(GameObject obj, int invalidValue)
	{
		CContainerData data = GetContainerDataItemList(obj);
		if (data == null)
		{
			return invalidValue;
		}
		return data.GetItemID();
	}


	/// <summary>
	/// The category pass runs first in descending order, so the quality pass decides the order.
	/// Elements sharing a quality key keep the category order from the first pass.
	/// </summary>
	private void SortFuncQuality(ref List<GameObject> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		CGameData.StableSort(arSorted, (go1, go2) =>
		{
			return SortFuncItemCategory(go2, +10000) - SortFuncItemCategory(go1, +10000);
		});

		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING)
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncQuality(go1, -10000) - SortFuncQuality(go2, -10000);
			});
		}
		else
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncQuality(go2, +10000) - SortFuncQuality(go1, +10000);
			});
		}
	}
	
	
	/// <summary>
	/// Only OTHER and SUPPLY items return their level. Every other category gets the sentinel, so
	/// those items share one key and stay in category order.
	/// </summary>
	private int SortFuncQuality(GameObject obj, int invalidValue)
	{
		CContainerData data = GetContainerDataItemList(obj);
		if (data == null)
		{
			return invalidValue;
		}
		CFixedItemData fixData = CGameData.GetFixedItemData(data.GetItemID());
		if (fixData == null)
		{
			return invalidValue;
		}
		if (fixData.category == CFixedItemData.ITEM_CATEGORY_TAG.OTHER
			|| fixData.category == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY)
		{
			return data.GetLevel();
		}
		return invalidValue;
	}


	/// <summary>
	/// Mirrors the quality sort with the category pass ascending. Here OTHER and SUPPLY items get
	/// the sentinel and equipment-like items sort by level.
	/// </summary>
	private void SortFuncLv(ref List<GameObject> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		CGameData.StableSort(arSorted, (go1, go2) =>
		{
			return SortFuncItemCategory(go1, -10000) - SortFuncItemCategory(go2, -10000);
		});

		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING)
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncLv(go1, -10000) - SortFuncLv(go2, -10000);
			});
		}
		else
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncLv(go2, +10000) - SortFuncLv(go1, +10000);
			});
		}
	}
	
	
	/// <summary>
	/// The complement of the quality key: level for every category except OTHER and SUPPLY.
	/// </summary>
	private int SortFuncLv(GameObject obj, int invalidValue)
	{
		CContainerData data = GetContainerDataItemList(obj);
		if (data == null)
		{
			return invalidValue;
		}
		CFixedItemData fixData = CGameData.GetFixedItemData(data.GetItemID());
		if (fixData == null)
		{
			return invalidValue;
		}
		if (fixData.category == CFixedItemData.ITEM_CATEGORY_TAG.OTHER
			|| fixData.category == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY)
		{
			return invalidValue;
		}
		return data.GetLevel();
	}


	/// <summary>
	/// Acquire times are ulong, so the comparator uses explicit comparisons rather than int
	/// subtraction.
	/// </summary>
	private void SortFuncGet(ref List<GameObject> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING)
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				ulong lhs = SortFuncGetAscending(go1);
				ulong rhs = SortFuncGetAscending(go2);
				return (lhs == rhs) ? 0 : ((lhs < rhs) ? -1 : +1);
			});
		}
		else
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				ulong lhs = SortFuncGetDescending(go2); //符号逆
				ulong rhs = SortFuncGetDescending(go1);
				return (lhs == rhs) ? 0 : ((lhs < rhs) ? -1 : +1);
			});
		}
	}
	
	/// <summary>
	/// Missing data maps to ulong.MinValue, which puts it first in ascending order.
	/// </summary>
	private ulong SortFuncGetAscending(GameObject goItemList)
	{
		CContainerData containerData = GetContainerDataItemList(goItemList);
		if (containerData == null)
		{
			return ulong.MinValue;
		}
		return containerData.GetAcquireTime();
	}
	
	/// <summary>
	/// Missing data maps to ulong.MaxValue; with the reversed operands the largest comes first, so
	/// missing data leads here too.
	/// </summary>
	private ulong SortFuncGetDescending(GameObject goItemList)
	{
		CContainerData containerData = GetContainerDataItemList(goItemList);
		if (containerData == null)
		{
			return ulong.MaxValue;
		}
		return containerData.GetAcquireTime();
	}
	
	private void SortFuncRank(ref List<GameObject> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING)
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncRank(go1, -10000) - SortFuncRank(go2, -10000);
			});
		}
		else
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncRank(go2, +10000) - SortFuncRank(go1, +10000);
			});
		}
	}
	
	/// <summary>
	/// Rank comes from the fixed item data, so it needs both container data and a valid item
	/// definition.
	/// </summary>
	private int SortFuncRank(GameObject goItemList, int invalidValue)
	{
		CFixedItemData fixItemData = GetFixItemDataItemList(goItemList);
		if (fixItemData == null)
		{
			return invalidValue;
		}
		return fixItemData.rank;
	}



	private void SortFuncEquip(ref List<GameObject> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING)
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncEquip(go1, -10000) - SortFuncEquip(go2, -10000);
			});
		}
		else
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncEquip(go2, +10000) - SortFuncEquip(go1, +10000);
			});
		}
	}
	
	/// <summary>
	/// A character value of 0 is treated like missing data and gets the sentinel, grouping those
	/// items with unresolved ones.
	/// </summary>
	private int SortFuncEquip(GameObject goItemList, int invalidValue)
	{
		CFixedItemData fixItemData = GetFixItemDataItemList(goItemList);
		if (fixItemData == null || fixItemData.character == 0)
		{
			return invalidValue;
		}
		return fixItemData.character;
	}
	
	
	
	private void SortFuncLock(ref List<GameObject> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING)
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncLock(go1, -10000) - SortFuncLock(go2, -10000);
			});
		}
		else
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncLock(go2, +10000) - SortFuncLock(go1, +10000);
			});
		}
	}
	
	/// <summary>
	/// Favorites map to 0 and others to 1, so an ascending sort lists favorites before the rest.
	/// Unresolved elements at -10000 precede both.
	/// </summary>
	private int SortFuncLock(GameObject goItemList, int invalidValue)
	{
		CContainerData containerData = GetContainerDataItemList(goItemList);
		if (containerData == null)
		{
			return invalidValue;
		}
		return containerData.IsFavorite() ? 0 : 1;
	}



	private void SortFuncJapanese(ref List<GameObject> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING)
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncJapanese(go1, -10000) - SortFuncJapanese(go2, -10000);
			});
		}
		else
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncJapanese(go2, +10000) - SortFuncJapanese(go1, +10000);
			});
		}
	}

	/// <summary>
	/// Orders by the fixed data's sortNo field rather than by comparing name strings.
	/// </summary>
	private int SortFuncJapanese(GameObject goItemList, int invalidValue)
	{
		CFixedItemData fixItemData = GetFixItemDataItemList(goItemList);
		if (fixItemData == null)
		{
			return invalidValue;
		}
		return fixItemData.sortNo;
	}


	private void SortFuncCost(ref List<GameObject> arSorted, CSortFilertDefs.ORDER_TYPE type)
	{
		if (type == CSortFilertDefs.ORDER_TYPE.ASCENDING)
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncCost(go1, -10000) - SortFuncCost(go2, -10000);
			});
		}
		else
		{
			CGameData.StableSort(arSorted, (go1, go2) =>
			{
				return SortFuncCost(go2, +10000) - SortFuncCost(go1, +10000);
			});
		}
	}

	/// <summary>
	/// A zero equipment cost is treated like missing data and receives the sentinel.
	/// </summary>
	private int SortFuncCost(GameObject goItemList, int invalidValue)
	{
		CFixedItemData fixItemData = GetFixItemDataItemList(goItemList);
		if (fixItemData == null || fixItemData.GetEquipmentCost() == 0)
		{
			return invalidValue;
		}
		return fixItemData.GetEquipmentCost();
	}



	/// <summary>
	/// Asserts that the element carries a CUIListElementController. Its userId indexes idList
	/// directly, so an index outside the list throws.
	/// </summary>
	private ulong GetContainerIDItemList(GameObject goItemList)
	{
		CUIListElementController ctrl = goItemList.GetComponent<CUIListElementController>();
		Global.Assert(ctrl != null);
		int userID = ctrl.GetUserId();
		ulong containerID = idList[userID];

		return containerID;
	}

	/// <summary>
	/// An invalid ID returns null without a lookup. A null from GetContainerData is passed on
	/// unchanged, and every caller checks for it.
	/// </summary>
	private CContainerData GetContainerDataItemList(GameObject goItemList)
	{
		ulong containerID = GetContainerIDItemList(goItemList);
		if (!CValiableDataMgr.IsValidContainerID(containerID))
		{
			return null;
		}
		CContainerData containerData = CGameData.GetContainerData(containerID);
		return containerData;
	}

	/// <summary>
	/// Returns null when either the container data or its item definition is missing.
	/// </summary>
	private CFixedItemData GetFixItemDataItemList(GameObject goItemList)
	{
		CContainerData containerData = GetContainerDataItemList(goItemList);
		if (containerData == null)
		{
			return null;
		}
		CFixedItemData fixItemData = CGameData.GetFixedItemData(containerData.GetItemID());
		return fixItemData;
	}

	/// <summary>
	/// Remaps the category enum value to a display rank.
	/// </summary>
	private int SortFuncItemCategory(GameObject goItemList, int invalidValue)
	{
		CFixedItemData fixItemData = GetFixItemDataItemList(goItemList);
		if (fixItemData == null)
		{
			return invalidValue;
		}
		// Eight entries, one per category value 0 to 7; a category value outside that range
		// throws. For example, category 5 gives 1, category 4 gives 2 and category 1 gives 4.
		int[] itemCategorySortOrder = new int[]
		{
			0,
			4,
			5,
			6,
			2,
			1,
			3,
			7,
		};
		return itemCategorySortOrder[(int)fixItemData.category];
	}

	/// <summary>
	/// Non-equipment items share key 0, while unresolved elements get the sentinel, so the two
	/// groups stay apart.
	/// </summary>
	private int SortFuncCharaID(GameObject goItemList, int invalidValue)
	{
		CFixedItemData fixItemData = GetFixItemDataItemList(goItemList);
		if (fixItemData == null)
		{
			return invalidValue;
		}
		if (!CFixedItemData.IsItemCategoryEquipment(fixItemData.category))
		{
			return 0;
		}
		return fixItemData.character;
	}









	/// <summary>
	/// Builder for this list's setup. Each method hides the base version with new so that call
	/// chains keep returning this Description type.
	/// </summary>
	new public class Description : CUISelectList<ulong, CUIListElementController>.Description
	{
		// パブリック
		//---------------------------------------
		/// 表示するタブは「すべて」「素材」「消耗」「武器」「防具」「アクセサリ」のみ。
		public Description(CUIManager.UI_PARTS_ID id, List<ulong> list)
			: base(id, list)
		{
			// Shows six tabs, IDs 0 to 5, the full TAB_ID range below NUM.
			TabID(new int[] { 0, 1, 2, 3, 4, 5, });
			// Lays elements out five per row.
			MaxPerLine(5);
		}
		
		/// <summary>
		/// This wrapper and every one below call the base setter and return this, which keeps
		/// chained calls typed as this Description.
		/// </summary>
		new public Description Position(float x, float y)
		{
			base.Position(x, y);
			return this;
		}
		
		new public Description Size(float w, float h)
		{
			base.Size(w, h);
			return this;
		}
		
		new public Description SelectedIDList(List<ulong> list)
		{
			base.SelectedIDList(list);
			return this;
		}
		
		new public Description SelectedNum(int num)
		{
			base.SelectedNum(num);
			return this;
		}
		
		new public Description InitTabIndex(int id)
		{
			base.InitTabIndex(id);
			return this;
		}
		
		new public Description DisableSort()
		{
			base.DisableSort();
			return this;
		}
		
		new public Description InitFocusID(int id)
		{
			base.InitFocusID(id);
			return this;
		}
		
		new public Description SetSingleSelect()
		{
			base.SetSingleSelect();
			return this;
		}

		new public Description SetMultiSelect()
		{
			base.SetMultiSelect();
			return this;
		}
		
		new public Description AnimIn(UI.ANIM_IN a)
		{
			base.AnimIn(a);
			return this;
		}
		
		new public Description AnimOut(UI.ANIM_OUT a)
		{
			base.AnimOut(a);
			return this;
		}
	}
}
