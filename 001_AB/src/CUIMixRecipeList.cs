/*
 * Shows the mix recipe list in either SELECT mode, where the player picks a recipe to make, or
 * VIEW mode, where the player only browses. The list is paged, and tabs filter it by item
 * category. Create builds m_RecipeList from the fixed recipe data, sets up the base page list, the
 * header and the OK button, and writes the first recipe into CMix.RecipeID. Selection, the count
 * dialog (the slider plus the minus and plus buttons) and the material help window all read or
 * write shared CMix state: RecipeID, CreateNum, MaxCreateNum, State and bOpenSecondWindow. While
 * CMix is in NUM_SELECT, Update keeps CreateNum in step with the slider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MIX;

/// <summary>
/// 合成レシピ一覧.
/// </summary>
public class CUIMixRecipeList : CUISelectListPage<int, CUIListElementController> {
	/// <summary>
	/// Carries the mode chosen by the caller; Create copies it into m_Type.
	/// </summary>
	public class Description {
		public TYPE m_Type;

		public Description(TYPE type) {
			m_Type = type;
		}
	}
	
	/// <summary>
	/// Each value is used as an index into uiPartsList, so the order must match that list.
	/// </summary>
	private enum PARTS{
		LIST,
		SELECT_LIST,
		HEADER,
		RECIPE_INFO,
		NUM_SELECT,
		HELP_WINDOW,
		OK,
	}
	
	/// <summary>
	/// Values serve as tab IDs and index tabSpriteName, and FilterList and IsFilter map each one to
	/// a category bit.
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

	/// <summary>
	/// In SELECT mode the OK button is shown and rows that cannot be made are disabled. In VIEW
	/// mode the OK button is hidden and row states are left as they are.
	/// </summary>
	public enum TYPE {
		SELECT,
		VIEW,
	}

	// CMixに届く入力
	public class LIST_INPUT {
		public const int BACK = (int)USER_ID.RETURN;			// 戻る
		public const int NEXT = (int)USER_ID.MIX;				// 錬成TOP
		public const int MAKE = (int)USER_ID.YES;				// 決定
		public const int SKILLCARD = CUITrigger.TRIGGER.MIX_OPEN_EQUIP_DETAIL_INFO_WINDOW;	// 装備品詳細
		public const int SKILLCARD_CLOSE = (int)USER_ID.SKILL_CARD_RETURN;					// スキルカードをしまう
		public const int MATERIAL_HELP_MIN = CUITrigger.TRIGGER.MIX_HELP_01;					// 材料の詳細
		/// <summary>
		/// The material help IDs run from MIN to MAX inclusive, one ID for each of the NUM_MATERIAL
		/// material slots.
		/// </summary>
		public const int MATERIAL_HELP_MAX = MATERIAL_HELP_MIN + CFixedRecipeData.NUM_MATERIAL - 1;
		public const int QUESTION_01 = (int)USER_ID.QUEST_0;	// ?ボタン
		public const int QUESTION_05 = (int)USER_ID.QUEST_4;
	}

	/// <summary>
	/// Stays SELECT until Create copies the caller's mode.
	/// </summary>
	private TYPE m_Type = TYPE.SELECT;
	/// <summary>
	/// Holds the slider value seen on the last Update, so the count is only recomputed when the bar
	/// has moved.
	/// </summary>
	private float m_LastBarValue;

	private static readonly string[] tabSpriteName = new string[] {
		"90_btn_list_all_0",
		"90_btn_list_shiyou_0",
		"90_btn_list_buki_0",
		"90_btn_list_bougu_0",
		"90_btn_list_soushoku_0",
		"90_btn_list_tokusyu_0",
	};

	/// <summary>
	/// Holds the fixed recipe indices passed to the base list; Create fills it.
	/// </summary>
	private List<int> m_RecipeList = new List<int>();
	
	/// <summary>
	/// 合成レシピ一覧の種別を取得します.
	/// </summary>
	public TYPE GetRecipeType()
	{
		return m_Type;
	}

	/// <summary>
	/// Returns the field itself, so changes by the caller affect this list.
	/// </summary>
	public List<int> GetRecipeList()
	{
		return m_RecipeList;
	}

	public override void OnClick(int userID) {
		if(CMix.IsTutorial()) {
			return;
		}

		// These IDs and the two ranges below do nothing here. Create gives 1000, 1001 and 1002 to
		// the header return button, the OK button and the header right button.
		if(userID == 1001 ||
			userID == 1000 ||
			userID == 1002 ||
			userID == 1003 ||
			userID == 1004) {
		}
		else if(	(1006<=userID && userID<=1009) ||
			(1029<=userID && userID<=1032)) {
		}
		else if(userID == 1016) {
			// 1016 is the close button that OpenItemHelpWindow wires up.
			CloseItemHelpWindow();
		}
		else if(userID == 1012) {
			// OpenNumSelectDialog gives 1012 to the make button and 1013 to the quit button, and
			// both only close the dialog here.
			CloseNumSelectDialog();
		}
		else if(userID == 1013) {
			CloseNumSelectDialog();
		}
		else if(userID == 1014) {
			// 1014 is the minus button, and the count never goes below 1. For example, a CreateNum
			// of 2 becomes 1 and the text and slider are refreshed, while a CreateNum of 1 is left
			// unchanged.
			if (1 < CMix.CreateNum)
			{
				CMix.CreateNum--;
				CMix.SetRecipeNumSelectInfo(uiPartsList[(int)PARTS.NUM_SELECT]);
				SetSlider(1, CMix.MaxCreateNum, CMix.CreateNum);
			}
		}
		else if(userID == 1015) {
			// 1015 is the plus button, and the count stops at CMix.MaxCreateNum.
			if (CMix.CreateNum < CMix.MaxCreateNum)
			{
				CMix.CreateNum++;
				CMix.SetRecipeNumSelectInfo(uiPartsList[(int)PARTS.NUM_SELECT]);
				SetSlider(1, CMix.MaxCreateNum, CMix.CreateNum);
			}
		}
		else {
			// Any other click is dropped unless CMix is in the state that matches this list's mode
			// (see GetState).
			if (CMix.State != GetState()) {
				return;
			}
			// While the screen mask is active, clicks on list elements are dropped, but other IDs
			// still reach base.OnClick.
			if (CUIScreenMask.IsActive() && IsIDUserID(userID)) {
				// 見かけ上は#ソートダイアログオープン中としたいが、#
				// １Ｆレイヤー出力問題回避のため、ボタンは暗転処理を入れる.
			}
			else {
				base.OnClick(userID);
			}
		}
	}
	
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();

		{
			CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
			header.ExecuteAnimOut();
			SetAnimationSlideRight(false, new GameObject[]{uiPartsList[(int)PARTS.RECIPE_INFO]});
		}
	}

	public override void InitSub() {
		base.InitSub();
	}

	protected override string GetTabSpriteName(int tabID)
	{
		return tabSpriteName[tabID];
	}
	
	/// <summary>
	/// Rebuilds idListCopy from ids for the chosen tab, then runs ResetPage, Reposition, ChangePage
	/// and ChangeFilter in that order.
	/// </summary>
	protected override void FilterList(int tabID, CSortFilertDefs.CFilterParam filterParam) {
		if(tabID == (int)TAB_ID.ALL) {
			// ALL copies every id back from ids, with no validity checks, before the page is
			// rebuilt.
			idListCopy.Clear();
			for(int i=0; i<ids.Count; i++) {
				int pointID = ids[i];
				idListCopy.Add(pointID);
			}
			
			ResetPage();
			Reposition();
			ChangePage();
			ChangeFilter();
			return;
		}

		// Each tab sets one bit. A tab ID that is not listed leaves 0, so no recipe passes.
		uint target_category = 0;
		if(tabID == (int)TAB_ID.SUPPLY) {
			target_category |= 16u;
		}
		else
		if(tabID == (int)TAB_ID.WEAPON) {
			target_category |= 2u;
		}
		else
		if(tabID == (int)TAB_ID.PROTECTOR) {
			target_category |= 4u;
		}
		else
		if(tabID == (int)TAB_ID.ACCESSORY) {
			target_category |= 8u;
		}
		else
		if(tabID == (int)TAB_ID.SPECIAL) {
			target_category |= 32u;
		}

		// リストのフィルタ前処理.
		idListCopy.Clear();
		for(int i=0; i<ids.Count; i++) {
			int pointID = ids[i];

			// A recipe is skipped if its ID is invalid, its data is missing, or its item ID or
			// item data is invalid.
			if(CGameData.IsRecipeIDValid(pointID) == false) {
				continue;
			}

			CFixedRecipeData recipeData = CGameData.GetFixedRecipeData(pointID);
			if(recipeData == null) {
				continue;
			}
			
			if(CGameData.IsItemIDValid(recipeData.itemID) == false) {
				continue;
			}
			
			CFixedItemData fixedData = CGameData.GetFixedItemData(recipeData.itemID);
			if(fixedData == null) {
				continue;
			}

			// The item category becomes the bit 1 shifted by its ordinal. For example, ordinal 4
			// gives 16u, which only the SUPPLY tab matches. PARTNER_CHARA is shifted by two less,
			// so it shares the bit of the category two ordinals below it.
			uint compare_category = (1u << (int)fixedData.category);
			if(fixedData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA) {
				// パートナーデータには含まれない.
				compare_category = (1u << ((int)fixedData.category-2));
			}

			if((compare_category & target_category) != 0) {
				idListCopy.Add(pointID);
			}
		}
		
		ResetPage();
		Reposition();
		ChangePage();
		ChangeFilter();
	}
	
	/// <summary>
	/// Uses the same test as FilterList but stops at the first match. A tab with no matching recipe
	/// returns false.
	/// </summary>
	protected override bool IsFilter(int tabID) {
		if(tabID == (int)TAB_ID.ALL) {
			return true;
		}

		uint target_category = 0;
		if(tabID == (int)TAB_ID.SUPPLY) {
			target_category |= 16u;
		}
		else
		if(tabID == (int)TAB_ID.WEAPON) {
			target_category |= 2u;
		}
		else
		if(tabID == (int)TAB_ID.PROTECTOR) {
			target_category |= 4u;
		}
		else
		if(tabID == (int)TAB_ID.ACCESSORY) {
			target_category |= 8u;
		}
		else
		if(tabID == (int)TAB_ID.SPECIAL) {
			target_category |= 32u;
		}

		// リストのフィルタ前処理.
		for(int i=0; i<ids.Count; i++) {
			int pointID = ids[i];
			
			if(CGameData.IsRecipeIDValid(pointID) == false) {
				continue;
			}
			
			CFixedRecipeData recipeData = CGameData.GetFixedRecipeData(pointID);
			if(recipeData == null) {
				continue;
			}
			
			if(CGameData.IsItemIDValid(recipeData.itemID) == false) {
				continue;
			}
			
			CFixedItemData fixedData = CGameData.GetFixedItemData(recipeData.itemID);
			if(fixedData == null) {
				continue;
			}

			uint compare_category = (1u << (int)fixedData.category);
			if(fixedData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA) {
				// パートナーデータには含まれない.
				compare_category = (1u << ((int)fixedData.category-2));
			}

			if((compare_category & target_category) != 0) {
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// Fills one tile from the recipe's item. A missing recipe or an invalid item ID asserts, and
	/// the tile is left unset.
	/// </summary>
	protected override void SetupListElement(int recipeID, CUIListElementController ctrlListElement) {
		CFixedRecipeData recipeData = CGameData.GetFixedRecipeData(recipeID);
		if(recipeData == null) {
			Debug.Log("recipe id = "+recipeID);
			Global.Assert(false);
			return;
		}
		
		if(CGameData.IsItemIDValid(recipeData.itemID) == false) {
			Global.Assert(false);
			return;
		}
		
		CFixedItemData itemData = CGameData.GetFixedItemData(recipeData.itemID);
		
		ctrlListElement.SetType(CUIListElementController.TYPE.ITEM, itemData.stillID);
		ctrlListElement.SetRank(itemData.rank);
		ctrlListElement.SetCheck(false);
		ctrlListElement.SetEffectBack(itemData.GetEquipSpecialCategory());
		{
			// The B effect is shown only for equipment whose valid base item differs from the item
			// the recipe makes.
			bool effectB = false;
			if( CGameData.IsItemIDValid(itemData.GetBaseItemID()) && // 比較ベースアイテム存在している
				CFixedItemData.IsItemCategoryEquipment(itemData.category) && // 装備品である
				itemData.GetBaseItemID() != recipeData.itemID) { // しかし、ベースアイテムと同じでない
				effectB = true;
			}
			ctrlListElement.SetEffectB(effectB);
		}

		// A recipe counts as new when it has never been done and no OCCUPIED mix slot holds it.
		// One matching slot clears the flag.
		bool newflag = !CGameData.GetRecipeData().GetDoneFlag(recipeID);
		if(newflag)
		{
			for(int i=0; i<CGameData.GetMixDataPossessionNum(); i++)
			{
				CMixData md = CGameData.GetMixData(i);
				if(md.GetState() == DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED &&
				   md.GetRecipeID() == recipeID)
				{
					newflag = false;
				}
			}
		}
		ctrlListElement.SetNotMix(newflag);

		// In SELECT mode a tile is usable when the recipe can be made or only lacks equipment
		// level; otherwise it is disabled. A tile already SELECTED keeps that state.
		if(m_Type == TYPE.SELECT) {
			if(CMix.IsEnableMake(recipeID) == true || CMix.isLvShortageEquipment(recipeID) == true) {
				if(ctrlListElement.GetState() != CUIListElementController.STATE.SELECTED) {
					ctrlListElement.SetState(CUIListElementController.STATE.NORMAL);
				}
			}
			else {
				ctrlListElement.SetState(CUIListElementController.STATE.DISABLE);
			}
		}
	}
	
	protected override void SelectListElement(int recipeID, CUIListElementController ctrlListElement)
	{
		// CMix.RecipeID is written before the state change and before the info panel refresh
		// below.
		CMix.RecipeID = recipeID;

		if(m_Type == TYPE.SELECT) {
			if(CMix.IsEnableMake(recipeID) == true || CMix.isLvShortageEquipment(recipeID) == true)
			{
				ctrlListElement.SetState(CUIListElementController.STATE.SELECTED);
			}
			else {
				ctrlListElement.SetState(CUIListElementController.STATE.DISABLE);
			}
		}
		// In VIEW mode the tile state is left alone and only the info panel is refreshed, with
		// false as its flag.
		CMix.SetRecipeInfo(uiPartsList[(int)PARTS.RECIPE_INFO], m_Type == TYPE.SELECT ? true : false);
	}
	
	/// <summary>
	/// Restores NORMAL or DISABLE using the same rule as SetupListElement; in VIEW mode it does
	/// nothing.
	/// </summary>
	protected override void UnselectListElement(int recipeID, CUIListElementController ctrlListElement) {
		if(m_Type == TYPE.SELECT) {
			if(CMix.IsEnableMake(recipeID) == true || CMix.isLvShortageEquipment(recipeID) == true) {
				ctrlListElement.SetState(CUIListElementController.STATE.NORMAL);
			}
			else {
				ctrlListElement.SetState(CUIListElementController.STATE.DISABLE);
			}
		}
	}

	/// <summary>
	/// UIを生成する前のセットアップ処理
	/// </summary>
	public void Create(Description description) {
		// Sets the mode first, because the tile setup and the header below depend on it.
		m_Type = description.m_Type;

		// レシピ一覧を抽出
		for(int i=0;i<CGameData.GetFixedRecipeDataNum(); i++){
			CFixedRecipeData recipeData = CGameData.GetFixedRecipeData(i);
			
			Global.Assert(recipeData != null, "レシピデータが不正です");
			
			// Recipes whose first material type is NONE are taken to be empty and left out.
			if(recipeData.arrayMaterialType[0] != CFixedRecipeData.MATERIAL_TYPE.NONE) {
				if(!CGameData.IsItemIDValid(recipeData.itemID)) {
					// このレシピは作成不可能
					continue;
				}
			
				CFixedItemData itemData = CGameData.GetFixedItemData(recipeData.itemID);
				Global.Assert(itemData != null, "アイテムデータが不正です");
				
				// アイテムが入手可能か.
				CFixedRecipeBookData fixedRecipeBookData = CGameData.GetFixedRecipeBookData(recipeData.bookID);
				CRecipeBookData rd = CGameData.GetRecipeBookData(recipeData.bookID);
				if(0 < fixedRecipeBookData.price && rd.GetState() != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED) {
					continue;
				}

				m_RecipeList.Add(i);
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
		// Preselects ID 0 in the base list, while InitFocusID below moves the focus to position 2
		// in the tutorial.
		selectedIDList.Add(0);

		CUISelectListPage<int, CUIListElementController>.Description des = new CUISelectListPage<int, CUIListElementController>.Description(CUIManager.UI_PARTS_ID.MIX_RECIPE_LIST, m_RecipeList) //
			.Position(0f, -9).Size(1008, 863).SelectedNum(1) //
			.InitFocusID(CMix.IsTutorial() == true ? 2 : 0) //
			.TabID(tabIDList) //
			.SelectedIDList(selectedIDList) //
			.SetSingleSelect() //
			.HiddenContainerNum() //
			.DisableSort() //
			.ItemWH(5, 3);

		Create(des);

		// The tutorial starts at list position 2 and normal play at 0; both need at least that
		// many recipes in ids.
		selectID = ids[CMix.IsTutorial() == true ? 2 : 0];
		{
			CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
			CUIMainHeader.Description headerDescription = new CUIMainHeader.Description(m_Type == TYPE.SELECT ? "06_caption_00" : "06_caption_09").//
				AddReturn(CUIManager.UI_PARTS_ID.MIX_RECIPE_LIST, 1000) //
				.SetRightBtn(CUIMainHeader.RIGHT_BTN.MIX, CUIManager.UI_PARTS_ID.MIX_RECIPE_LIST, 1002) //
				.SetPosition(new Vector3(0, 750, 0));
			header.Create(headerDescription);
			
			CUIMenuButtonController okButton = uiPartsList [(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
			okButton.SetPartsUserId(CUIManager.UI_PARTS_ID.MIX_RECIPE_LIST, 1001);
			okButton.SetSize(300f, 144f);
			okButton.AdjustDepthWidget(2);
			okButton.SetBaseSprite("90_btn_kettei_0", UISprite.Type.Simple);
			okButton.SetParent(uiPartsList[(int)PARTS.RECIPE_INFO]);
			okButton.SetPosition(359, -848);
			okButton.clickSE = SE_ID.DECIDE;
			
			SetEnableOK(true);

			// The OK button is shown only in SELECT mode, even though SetEnableOK has enabled it
			// above.
			okButton.SetActive(m_Type == TYPE.SELECT ? true : false);
		}
		
		// Uses the same list position as selectID, so the info panel starts on the focused recipe.
		CMix.RecipeID = ids[CMix.IsTutorial() == true ? 2 : 0];

		// Both dialogs start hidden until OpenNumSelectDialog or OpenItemHelpWindow shows them.
		uiPartsList [(int)PARTS.NUM_SELECT].SetActive(false);
		uiPartsList [(int)PARTS.HELP_WINDOW].SetActive(false);

		CMix.SetRecipeInfo(uiPartsList[(int)PARTS.RECIPE_INFO], m_Type == TYPE.SELECT ? true : false);

		SetAnimationSlideRight(true, new GameObject[]{uiPartsList[(int)PARTS.LIST]});
		SetAnimationSlideRight(true, new GameObject[]{uiPartsList[(int)PARTS.SELECT_LIST]});
		SetAnimationSlideRight(true, new GameObject[]{uiPartsList[(int)PARTS.RECIPE_INFO]});
	}
	
	/// <summary>
	/// 合成数選択ダイアログを開く
	/// </summary>
	public void OpenNumSelectDialog() {
		// Shows the count dialog and wires its buttons to the IDs that OnClick handles: quit 1013,
		// make 1012, minus 1014 and plus 1015.
		uiPartsList[(int)PARTS.NUM_SELECT].SetActive(true);

		Transform backTrans = uiPartsList [(int)PARTS.NUM_SELECT].transform.FindChild("ButtonQuit");
		backTrans.GetComponent<CUIOnClick>().userId = 1013;
		backTrans.GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.CANCEL01;
		Transform makeTrans = uiPartsList [(int)PARTS.NUM_SELECT].transform.FindChild("ButtonMake");
		makeTrans.GetComponent<CUIOnClick>().userId = 1012;
		makeTrans.GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.DECIDE;
		CUIOnClick numMinusButton = uiPartsList [(int)PARTS.NUM_SELECT].transform.FindChild("ButtonL").GetComponent<CUIOnClick>();
		numMinusButton.userId = 1014;
		CUIOnClick numPlusButton = uiPartsList [(int)PARTS.NUM_SELECT].transform.FindChild("ButtonR").GetComponent<CUIOnClick>();
		numPlusButton.userId = 1015;
		UISlider slider = uiPartsList [(int)PARTS.NUM_SELECT].transform.FindChild("Slider").GetComponent<UISlider>();
		// Resets the slider to 0, with one step per possible count, so the bar starts at a count
		// of 1.
		slider.value = 0;
		slider.numberOfSteps = CMix.MaxCreateNum;
		CUIUtl.AdjustDepthWidget(uiPartsList[(int)PARTS.NUM_SELECT], 30);
		CMix.SetRecipeNumSelectInfo(uiPartsList[(int)PARTS.NUM_SELECT]);

		// スクリーンマスク生成
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetActiveColorMask(true);
		CUIScreenMask.SetColorColorMask(new Color(0f, 0f, 0f, 0.5f));
		// Gives the mask depth 35, five above the dialog's depth adjustment of 30.
		CUIScreenMask.SetDepth(35);
	}
	
	/// <summary>
	/// 合成数選択ダイアログを閉じる
	/// </summary>
	public void CloseNumSelectDialog() {
		// Hides the dialog and removes the screen mask, which also lets OnClick pass list element
		// clicks again.
		uiPartsList[(int)PARTS.NUM_SELECT].SetActive(false);

		// スクリーンマスク破棄
		CUIScreenMask.SetActive(false);
	}

	public void OpenItemHelpWindow(int selectMaterialNo) {
		// Only slots 0 to 3 are accepted. Any higher slot asserts and returns without showing the
		// window.
		Global.Assert((selectMaterialNo<4));
		if(4 <= selectMaterialNo) {
			return;
		}
		
		uiPartsList [(int)PARTS.HELP_WINDOW].SetActive (true);
		GameObject target = uiPartsList [(int)PARTS.HELP_WINDOW];
		// Reads the recipe that CMix currently holds, so CMix.RecipeID must already be set.
		CFixedRecipeData recipe = CMix.GetRecipeData();
		
		GameObject itemStill = target.transform.FindChild("ItemStill").gameObject;
		GameObject itemCategoryStill = target.transform.FindChild("ItemCategory").gameObject;
		
		// An ITEM material shows the item's own picture, name and message. Any other type treats
		// the material ID as a category and shows the category name, message and icon.
		if(recipe.arrayMaterialType[selectMaterialNo] == CFixedRecipeData.MATERIAL_TYPE.ITEM)
		{
			itemStill.SetActive(true);
			itemCategoryStill.SetActive(false);
			ushort itemId = (ushort)recipe.arrayMaterialID[selectMaterialNo];			
			CMix.SetItemName(target, itemId);
			CMix.SetItemStill_ItemID(itemStill, itemId);
			target.transform.FindChild ("Label").GetComponent<UILabel> ().text = CGameData.GetFixedItemData (itemId).message;
		}
		else
		{
			itemStill.SetActive(false);
			itemCategoryStill.SetActive(true);
			int materialCategoryId = recipe.arrayMaterialID[selectMaterialNo];
			target.transform.FindChild("Name").GetComponent<UILabel>().text = CFixedItemData.MaterialCategoryName[materialCategoryId];
			// The message ID is 5000 plus the category ID.
			target.transform.FindChild("Label").GetComponent<UILabel>().text = CMessageManager.GetMessage((MSG_ID)(5000+materialCategoryId), FONT_COLOR.NONE, true);
			UISprite sprite = itemCategoryStill.transform.FindChild("CategoryIcon").GetComponent<UISprite>();
			int stillNo = CMix.GetCategoryStillNo(materialCategoryId);
			// Pads the still number to two digits; for example, 3 gives "06_icon_category_03".
			sprite.spriteName = "06_icon_category_"+stillNo.ToString("00");

			Transform EffectBack = itemCategoryStill.transform.FindChild("EffectBack");
			if (EffectBack != null)
			{
				EffectBack.gameObject.SetActive(false);
			}
		}

		CUIOnClick closeButton = uiPartsList [(int)PARTS.HELP_WINDOW].transform.FindChild("ButtonOK").GetComponent<CUIOnClick>();
		closeButton.userId = 1016;
		
		// The window gets a depth adjustment of 25, and the mask below is set to depth 34.
		CUIUtl.AdjustDepthWidget(uiPartsList[(int)PARTS.HELP_WINDOW], 25);
		
		// スクリーンマスク生成
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetActiveColorMask(true);
		CUIScreenMask.SetColorColorMask(new Color(0f, 0f, 0f, 0.5f));
		CUIScreenMask.SetDepth(34);
		
		// Stays true until CloseItemHelpWindow clears it.
		CMix.bOpenSecondWindow = true;
	}
	
	public void CloseItemHelpWindow() {
		uiPartsList[(int)PARTS.HELP_WINDOW].SetActive(false);
		CMix.bOpenSecondWindow = false;
		
		// スクリーンマスク破棄
		CUIScreenMask.SetActive(false);
	}
	
	/// <summary>
	/// Sets the state and touch together, so the button's look and its input agree.
	/// </summary>
	private void SetEnableOK(bool bEnable) {
		CUIMenuButtonController okButton = uiPartsList [(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
		okButton.SetState((bEnable == true) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
		okButton.SetEnableTouch(bEnable);
	}
	
	private void SetEnableQuestButton(int questNo, bool bEnable) {
		// Finds the child named MixQuestList_ followed by the number, so questNo must match an
		// existing child.
		Transform target = uiPartsList [(int)PARTS.HELP_WINDOW].transform.FindChild("MixQuestList_"+questNo.ToString());
		
		UISprite sprite = target.FindChild("btn_list").GetComponent<UISprite>();
		string spriteName = sprite.spriteName;
		// Replaces the last character of the sprite name with "0" when enabled or "3" when
		// disabled. For example, a name ending "_0" becomes "_3".
		spriteName = spriteName.Remove(spriteName.Length-1);
		spriteName += ((bEnable == true) ? "0" : "3");
		sprite.spriteName = spriteName;

		target.GetComponent<CUIOnClick>().enabled = bEnable;
		target.GetComponent<CUIButton>().enabled = bEnable;
	}
	
	/// <summary>
	/// Maps a count to the slider's 0 to 1 range as (now - min) / (max - 1). For example, with min
	/// 1, max 5 and now 3, this gives 2 × 0.25 = 0.5.
	/// </summary>
	private void SetSlider(int mimValue, int maxValue, int nowValue) {
		//マイナス値がMINと切り替えは面倒なので基準値を０にしてます
		UISlider slider = uiPartsList[(int)PARTS.NUM_SELECT].transform.FindChild("Slider").GetComponent<UISlider>();
		float buff = 1.0f/(maxValue-1) * (nowValue-mimValue);
		slider.value = buff;
	}

	public override void Update()
	{
		base.Update();

		// Reverses SetSlider. With MaxCreateNum 5, the step is 0.25, so a bar at 0.55 rounds to
		// step 2 and gives a CreateNum of 3.
		if(CMix.State == CMix.STATE.NUM_SELECT) {
			UISlider slider = uiPartsList[(int)PARTS.NUM_SELECT].transform.FindChild("Slider").GetComponent<UISlider>();
			if(m_LastBarValue != slider.value) {
				float delta = 1.0f/(CMix.MaxCreateNum-1);
				float t = Mathf.Round(slider.value/delta);
				CMix.CreateNum = (int)t+1;
				CMix.SetRecipeNumSelectInfo(uiPartsList[(int)PARTS.NUM_SELECT]);
			}
			m_LastBarValue = slider.value;
		}
	}

	public bool IsDispListDialog()
	{
		// Returns true while either the sort dialog or the page selector exists.
		return (sortDialog == null && selectPage == null) ? false : true;
	}
	
	/// <summary>
	/// Gives the CMix state in which this list accepts input; any mode not listed falls back to
	/// RECIPE_SELECT.
	/// </summary>
	private CMix.STATE GetState() {
		switch(m_Type) {
		case TYPE.SELECT: return CMix.STATE.RECIPE_SELECT;
		case TYPE.VIEW:   return CMix.STATE.RECIPE;
		}

		return CMix.STATE.RECIPE_SELECT;
	}
}
