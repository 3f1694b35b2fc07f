/*
 * Shows a single-select list of recipe books that can be filtered by category tabs, with a header,
 * a book info panel and an OK button attached to that panel. Create runs once: it collects the
 * listable book IDs into m_BookList, sorts them into per-tab lists, hands m_BookList to the base
 * list and shows the first book. Clicks on list elements go through OnClick, which refreshes the
 * info panel and the OK state for selectID. Tab changes go through FilterList, which shows or
 * hides the existing rows using the per-tab lists. Create must run before anything else, because
 * the tab lists and the header and OK setup are only filled there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MIX;

/// <summary>
/// 合成レシピブック一覧.
/// </summary>
public class CUIMixRecipeBookList : CUISelectList<int, CUIRecipeBookListElementController>
{
	public class Description {
	}
	
	/// <summary>
	/// Each value is used as an index into uiPartsList, so the order here must match the order of
	/// parts in that list.
	/// </summary>
	private enum PARTS {
		LIST,
		SELECT_LIST,
		HEADER,
		BOOK_INFO,
		OK,

		NUM,
	}

	/// <summary>
	/// Values are passed to the base list as tab IDs and also index tabSpriteName, so both must
	/// keep this order.
	/// </summary>
	public enum TAB_ID {
		ALL,
		SUPPLY,		// 消費 
		WEAPON,		// 武器 
		PROTECTOR,	// 防具 
		ACCESSORY,	// アクセサリ 
		SPECIAL,	// アミュレット 

		NUM,
	}

	// チュートリアルで待つボタン
	public enum EVENT_ID {
		/// <summary>
		/// Both entries have the value of USER_ID.YES, so they cannot be told apart by value.
		/// </summary>
		BUY_ALL = (int)USER_ID.YES,			// 購入
		SELECT_RECIPE = (int)USER_ID.YES,	// レシピ一覧の決定
	}

	/// <summary>
	/// Holds one sprite per TAB_ID below NUM, in TAB_ID order, and GetTabSpriteName reads it by tab
	/// ID.
	/// </summary>
	private static readonly string[] tabSpriteName = new string[] {
		"90_btn_list_all_0",
		"90_btn_list_shiyou_0",
		"90_btn_list_buki_0",
		"90_btn_list_bougu_0",
		"90_btn_list_soushoku_0",
		"90_btn_list_tokusyu_0",
	};

	/// <summary>
	/// Holds the book IDs given to the base list. The ALL tab uses it, and its entry at index 0
	/// becomes the initial selection.
	/// </summary>
	private List<int> m_BookList = new List<int>();
	/// <summary>
	/// Holds the book IDs for one tab, with no duplicates. A book can appear in several tabs if its
	/// recipes make items of different categories.
	/// </summary>
	private List<int> m_TabSupply = new List<int>();
	private List<int> m_TabWeapon = new List<int>();
	private List<int> m_TabProtector = new List<int>();
	private List<int> m_TabAccessory = new List<int>();
	private List<int> m_TabSpecial = new List<int>();
	
	public int GetRecipeBookID()
	{
		return selectID;
	}
	
	/// <summary>
	/// All input is ignored during the tutorial.
	/// </summary>
	public override void OnClick(int userID) {
		if(CMix.IsTutorial()) {
			return;
		}

		// These IDs are not handled here. Create gives 1000 to the header return button, 1001 to
		// the OK button and 1002 to the header right button.
		if(userID != 1001 &&
			userID != 1012 &&
			userID != 1013 &&
			userID != 1000 &&
			userID != 1002) {

			base.OnClick(userID);

			// Only clicks on list elements refresh the info panel and the OK button. They read
			// selectID after base.OnClick has run.
			if(IsIDUserID(userID) == true) {
				CMix.SetRecipeBookInfo(uiPartsList[(int)PARTS.BOOK_INFO], selectID);

				bool isEnable = CMix.IsBuyRecipeBook(selectID);
				SetEnableOK(isEnable);
			}
		}
	}
	
	/// <summary>
	/// UIを生成する前のセットアップ処理
	/// </summary>
	public void Create(Description description) {
		// The loop starts at 1, so book 0 is never listed.
		for(int i=1; i<CGameData.GetFixedRecipeBookDataNum(); i++) {
			CFixedRecipeBookData book_data = CGameData.GetFixedRecipeBookData(i);
			CRecipeBookData book_possession_data = CGameData.GetRecipeBookData(i);
			// A book with an unlock condition stays hidden while its state is UNKNOWN. For
			// example, condition 5 with state UNKNOWN is skipped, but a book with condition 0 is
			// listed even when UNKNOWN.
			if(book_data.arrayUnlockCondition[0] != 0 &&
				book_possession_data.GetState() == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNKNOWN) {
				continue;
			}
			
			// Unlocked books are also left out, so the list holds only books that are not yet
			// unlocked.
			if(book_possession_data.GetState() == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED) {
				continue;
			}

			m_BookList.Add(i);
		}

		// Every fixed recipe is checked, and a book is placed into a tab by the item categories of
		// its recipes.
		for(int i=0; i<CGameData.GetFixedRecipeDataNum(); i++) {
			var data = CGameData.GetFixedRecipeData(i);
			// リストに含まれていない
			if(m_BookList.IndexOf(data.bookID) < 0) {
				continue;
			}

			var item = CGameData.GetFixedItemData(data.itemID);
			// Items of any other category leave this null, so their book appears only under ALL.
			List<int> targetTabList = null;
			if(item.category == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY) {
				targetTabList = m_TabSupply;
			}
			else
			if(item.category == CFixedItemData.ITEM_CATEGORY_TAG.EQUIPMENT_TOP) {
				targetTabList = m_TabWeapon;
			}
			else
			if(item.category == CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR) {
				targetTabList = m_TabProtector;
			}
			else
			if(item.category == CFixedItemData.ITEM_CATEGORY_TAG.ACCESSORY) {
				targetTabList = m_TabAccessory;
			}
			else
			if(item.category == CFixedItemData.ITEM_CATEGORY_TAG.OTHER ||
				item.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA) {
				targetTabList = m_TabSpecial;
			}

			if(targetTabList != null) {
				if(targetTabList.IndexOf(data.bookID) < 0) {
					targetTabList.Add(data.bookID);
				}
			}
		}

		int[] tabIDList = { //
			( int )TAB_ID.ALL, //
			( int )TAB_ID.SUPPLY, //
			( int )TAB_ID.WEAPON, //
			( int )TAB_ID.PROTECTOR, //
			( int )TAB_ID.ACCESSORY, //
			( int )TAB_ID.SPECIAL, //
		};
		
		List<int> selectedIDList = new List<int>();
		// This needs at least one listed book; with an empty m_BookList the index throws.
		selectedIDList.Add(m_BookList[0]);
		
		CUISelectList<int, CUIRecipeBookListElementController>.Description des = new CUISelectList<int, CUIRecipeBookListElementController>.Description(CUIManager.UI_PARTS_ID.MIX_RECIPEBOOK_LIST, m_BookList) //
			.Position(0, 220) //
			.Size(1080, 1074) //
			.DisableSort() //
			.TabID(tabIDList) //
			.SetSingleSelect() //
			.MaxPerLine(1) //
			.HiddenContainerNum() //
			.InitFocusID(0) //
			.SelectedIDList(selectedIDList) //
			.SelectedNum(1);
		// This call resolves to the base Create overload that takes the list description, not to
		// this method.
		Create(des);
		
		{
			CUIMainHeader header = uiPartsList [(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
			CUIMainHeader.Description headerDescription = new CUIMainHeader.Description("06_caption_07").//
				AddReturn(CUIManager.UI_PARTS_ID.MIX_RECIPEBOOK_LIST, 1000) //
					.SetRightBtn(CUIMainHeader.RIGHT_BTN.MIX, CUIManager.UI_PARTS_ID.MIX_RECIPEBOOK_LIST, 1002) //
					.SetPosition(new Vector3(0, 750, 0));
			header.Create(headerDescription);
			
			UIAtlas atlasMix = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMix");
			CUIMenuButtonController okButton = uiPartsList [(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
			// The OK button is a child of the book info panel, so it moves with that panel when
			// the panel slides.
			okButton.SetParent(uiPartsList[(int)PARTS.BOOK_INFO]);
			okButton.SetPartsUserId(CUIManager.UI_PARTS_ID.MIX_RECIPEBOOK_LIST, 1001);
			okButton.SetSize(300f, 144f);
			okButton.AdjustDepthWidget(2);
			okButton.SetActive(true);
			okButton.SetBaseSprite(atlasMix, "06_btn_kounyuu__0", UISprite.Type.Simple);
			okButton.SetPosition(359, -848);
			okButton.clickSE = SE_ID.DECIDE;
			
			// The first book is selected to match selectedIDList. The OK button is enabled only
			// when CMix.IsBuyRecipeBook allows that book.
			selectID = m_BookList[0];
			CMix.SetRecipeBookInfo(uiPartsList[(int)PARTS.BOOK_INFO], selectID);

			bool isEnable = CMix.IsBuyRecipeBook(selectID);
			SetEnableOK(isEnable);

			CUIUtl.SetAnimationSlideRight(true, null, new GameObject[]{uiPartsList[(int)PARTS.LIST]});
			CUIUtl.SetAnimationSlideRight(true, null, new GameObject[]{uiPartsList[(int)PARTS.SELECT_LIST]});
			CUIUtl.SetAnimationSlideRight(true, null, new GameObject[]{uiPartsList[(int)PARTS.BOOK_INFO]});
		}
	}
	
	public override void ExecuteAnimIn() {
		base.ExecuteAnimIn();
	}
	
	public override void ExecuteAnimOut() {
		base.ExecuteAnimOut();

		{
			CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
			header.ExecuteAnimOut();
			// Slides the header and the book info panel out after the base animation has started.
			SetAnimationSlideRight(false, new GameObject[]{uiPartsList[(int)PARTS.BOOK_INFO]});
		}
	}
	
	/// <summary>
	/// Fills one row from the fixed book data. An unknown ID is logged and asserted, and the row is
	/// left unset.
	/// </summary>
	protected override void SetupListElement(int bookID, CUIRecipeBookListElementController ctrlListElement)
	{
		CFixedRecipeBookData bookData = CGameData.GetFixedRecipeBookData(bookID);
		if(bookData == null) {
			Debug.Log("recipe book id = "+bookID);
			Global.Assert(false);
			return;
		}
		
		ctrlListElement.SetRecipeBookID(bookID);
		ctrlListElement.SetState(CUIListElementControllerBase.STATE.NORMAL);
		ctrlListElement.SetBookName(bookData.name);
		ctrlListElement.SetPrice((uint)bookData.price);
	}
	
	protected override void SelectListElement(int recuoeID, CUIRecipeBookListElementController ctrlListElement)
	{
	}
	
	protected override void UnselectListElement(int recuoeID, CUIRecipeBookListElementController ctrlListElement)
	{
	}
	
	/// <summary>
	/// The ALL tab shows every row. Other tabs pick their list, and any tab ID not listed here
	/// falls back to m_BookList.
	/// </summary>
	protected override void FilterList(int tabID, CSortFilertDefs.CFilterParam filterParam) {
		if(tabID == (int)TAB_ID.ALL) {
			listElementObjectList.ForEach(ctrl=>{
				ctrl.gameObject.SetActive(true);
			});
			Reposition();
			return;
		}

		List<int> current_tab_list = m_BookList;
		if(tabID == (int)TAB_ID.SUPPLY) {
			current_tab_list = m_TabSupply;
		}
		else
		if(tabID == (int)TAB_ID.WEAPON) {
			current_tab_list = m_TabWeapon;
		}
		else
		if(tabID == (int)TAB_ID.PROTECTOR) {
			current_tab_list = m_TabProtector;
		}
		else
		if(tabID == (int)TAB_ID.ACCESSORY) {
			current_tab_list = m_TabAccessory;
		}
		else
		if(tabID == (int)TAB_ID.SPECIAL) {
			current_tab_list = m_TabSpecial;
		}

		listElementObjectList.ForEach(ctrl=>{
			// The row's click user ID is used as an index into idList to get its book ID, so user
			// IDs must match positions in idList.
			int userID = ctrl.GetUIButtonClickAnimation().onClick.userId;
			int bookID = idList[userID];

			if(0 <= current_tab_list.IndexOf(bookID)) {
				ctrl.gameObject.SetActive(true);
			}
			else {
				ctrl.gameObject.SetActive(false);
			}
		});

		Reposition();
	}
	
	/// <summary>
	/// For a tab other than ALL, this returns true when that tab's book list is non-empty and at
	/// least one row exists. The lambda never looks at the row itself.
	/// </summary>
	protected override bool IsFilter(int tabID) {
		if(tabID == (int)TAB_ID.ALL) {
			return true;
		}

		List<int> current_tab_list = m_BookList;
		if(tabID == (int)TAB_ID.SUPPLY) {
			current_tab_list = m_TabSupply;
		}
		else
		if(tabID == (int)TAB_ID.WEAPON) {
			current_tab_list = m_TabWeapon;
		}
		else
		if(tabID == (int)TAB_ID.PROTECTOR) {
			current_tab_list = m_TabProtector;
		}
		else
		if(tabID == (int)TAB_ID.ACCESSORY) {
			current_tab_list = m_TabAccessory;
		}
		else
		if(tabID == (int)TAB_ID.SPECIAL) {
			current_tab_list = m_TabSpecial;
		}

		return listElementObjectList.Exists(ctrl=>{
			// 対象アイテムは含まれているか.
			return 0 < current_tab_list.Count;
		});
	}
	
	/// <summary>
	/// There is no range check, so a tab ID outside 0 to 5 throws.
	/// </summary>
	protected override string GetTabSpriteName(int tabID) {
		return tabSpriteName[tabID];
	}

	/// <summary>
	/// Sets the state and touch together, so a button that looks disabled also ignores taps.
	/// </summary>
	private void SetEnableOK(bool bEnable)
	{
		CUIMenuButtonController okButton = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
		okButton.SetState((bEnable == true) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
		okButton.SetEnableTouch(bEnable);
	}
}
