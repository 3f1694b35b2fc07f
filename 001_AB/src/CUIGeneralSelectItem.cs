/*
 * Runs an item selection page on top of the generic list page. Create copies the mode flags (info,
 * basket, deliver, ever-decide) from a fluent Description and passes the item IDs and selection
 * settings to the base list. The base class calls SetupListElement, SelectListElement and
 * UnselectListElement for each row. OnClick answers list taps, clears and popup buttons by
 * refreshing the detail panel, the decide button and the count label, using the selectID and
 * selectedIDList kept in the base class. InitSub must run before Create, because Init and the
 * Setup methods use the child objects that InitSub looks up. The skill-card, dress-up and
 * property-help popups share CUIScreenMask, which is raised to depth 139 while one is open and
 * lowered by each closing path.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIGeneralSelectItem : CUISelectItemListPage
{
	/// <summary>
	/// Mode flags copied from Description in Init. isBasket and isDeliver change which row markers
	/// and locking rules the list callbacks and OnClick apply.
	/// </summary>
	private bool isInfo;
	private bool isBasket;
	private bool isDeliver;
	/// <summary>
	/// When set, SetupDecideBtn keeps the decide button enabled whatever the selection count.
	/// </summary>
	private bool isEverDecide;
	/// <summary>
	/// Children of uiPartsList[2] (the detail panel), looked up once in InitSub.
	/// </summary>
	private GameObject goStlEquip;
	private UITexture texStlEquip;
	private GameObject goSprRank;
	private UISprite sprSprRank;
	private UILabel lblLblEquipName;
	private GameObject goSelNum;
	private UILabel lblLblMaxSelNum;
	private UILabel lblLblSelectedNum;
	private GameObject goSprLine1;
	private GameObject goSprEffect;
	private GameObject goSprEffectB;
	private GameObject goEquipment;
	private GameObject goOther;
	/// <summary>
	/// Container last shown in the detail panel, set by SetupItemInfo and read by the property-help
	/// and dress-up handlers. SetupItemInfoEmpty leaves it unchanged.
	/// </summary>
	private CContainerData targetContainerData;
	private CFixedItemData targetFixItemData;
	/// <summary>
	/// Non-null only while the popup is open, which also stops a second popup from being opened.
	/// </summary>
	private CUISkillCardInformation skillCardInfo;
	private CUIDressUpInformation dressUpInfo;
	/// <summary>
	/// Container IDs whose rows get the new flag. When null, the flag is not touched.
	/// </summary>
	private List<ulong> newItem;
	/// <summary>
	/// Fill the Equipment and Other subtrees of the detail panel. SetupItemInfo keeps exactly one
	/// of the two active.
	/// </summary>
	private CGSIEquipmentData equipData = new CGSIEquipmentData();
	private CGSIOtherData otherData = new CGSIOtherData();

	/// <summary>
	/// userId values sent back by buttons and popups. OnClick compares against the raw numbers.
	/// </summary>
	public enum COMMAND
	{
		DECIDE = -1000, 
		SKILL_CARD = -1001, 
		RETURN_SKILL_CARD = -1002, 
		DRESS_UP = -1003, 
		RETURN_DRESS_UP = -1004, 
		HELP_PROPERTY = -1005, 
		RETURN_HELP_PROPERTY = -1006
	}

	/// <summary>
	/// Ordinals match the uiPartsList indexes used as raw numbers: 2 is the detail panel, 3 the
	/// decide button, 4 the property-help panel.
	/// </summary>
	private enum PARTS
	{
		LIST, 
		SELECT_LIST, 
		SELECT_ITEM_BASE, 
		DECIDE_BTN, 
		HELP_PROPERTY
	}

	/// <summary>
	/// Fluent builder in which every setter returns this so calls chain. It defaults to single
	/// select, an empty selection and numSelected 1.
	/// </summary>
	public class Description
	{
		public List<ulong> item;

		public bool isInfo;

		public bool isMultiSelect;

		public bool isEverDecide;

		public List<ulong> newItem;

		public bool isBasket;

		public bool isDeliver;

		public List<ulong> selectedItem = new List<ulong>();

		public int numSelected = 1;

		public Description(List<ulong> _item)
		{
			item = _item;
		}

		/// <summary>
		/// Stores the list reference as given.
		/// </summary>
		public Description SelectedItem(List<ulong> selected)
		{
			selectedItem = selected;
			return this;
		}

		public Description NumSelected(int num)
		{
			numSelected = num;
			return this;
		}

		public Description IsInfo()
		{
			isInfo = true;
			return this;
		}

		public Description SetSingleSelect()
		{
			isMultiSelect = false;
			return this;
		}

		public Description SetMultiSelect()
		{
			isMultiSelect = true;
			return this;
		}

		public Description SetEverDecide()
		{
			isEverDecide = true;
			return this;
		}

		public Description NewItem(List<ulong> _newItem)
		{
			newItem = _newItem;
			return this;
		}

		public Description IsBasket()
		{
			isBasket = true;
			return this;
		}

		public Description IsDeliver()
		{
			isDeliver = true;
			return this;
		}
	}

	/// <summary>
	/// The base handler runs first. Most branches then return while CUIScreenMask is active, so
	/// taps under an open popup are ignored. The return branches (-1002, -1004, -1006) skip that
	/// check because they are the paths that lower the mask.
	/// </summary>
	public override void OnClick(int userID)
	{
		base.OnClick(userID);
		// Decide (-1000) and -1 only lock touch on this page, and only when no popup is open.
		if (userID == -1000)
		{
			if (CUIScreenMask.IsActive())
			{
				return;
			}
			enableTouch = false;
		}
		else if (userID == -1)
		{
			if (CUIScreenMask.IsActive())
			{
				return;
			}
			enableTouch = false;
		}
		else if (IsIDUserID(userID))
		{
			if (CUIScreenMask.IsActive())
			{
				return;
			}
			// In basket mode a favorite that was just selected is removed from selectedIDList
			// again, so favorites never stay selected. A missing container asserts and stops.
			if (isBasket)
			{
				CContainerData containerData = CGameData.GetContainerData(selectID);
				if (containerData == null)
				{
					Debug.Log("containerID = " + selectID);
					Global.Assert(false);
					return;
				}
				if (containerData.IsFavorite())
				{
					selectedIDList.Remove(selectID);
				}
			}
			// In deliver mode, containers already in a basket are dropped from the selection the
			// same way.
			if (isDeliver && CValiableDataMgr.BASKET.LIST.Exists((CBasketData basket) => basket.GetContainerID() == selectID))
			{
				selectedIDList.Remove(selectID);
			}
			// Detail panel, decide button and count label are refreshed from the updated
			// selection.
			SetupItemInfo();
			SetupDecideBtn();
			SetupSelNum();
		}
		else if (IsClearUserID(userID))
		{
			if (CUIScreenMask.IsActive())
			{
				return;
			}
			SetupDecideBtn();
			SetupSelNum();
		}
		else if (userID == -1002)
		{
			// The destroy callback lowers the mask once the popup is gone. Clearing the field lets
			// -1001 open a new popup.
			if (skillCardInfo != null)
			{
				skillCardInfo.callbackDestroyFunc = delegate
				{
					CUIScreenMask.SetActive(false);
				};
				skillCardInfo.DestroyUIParts();
				skillCardInfo = null;
				CSoundManager.Instance.PlaySE(SE_ID.CANCEL01);
			}
		}
		else if (userID == -1001)
		{
			if (CUIScreenMask.IsActive())
			{
				return;
			}
			if (skillCardInfo == null)
			{
				OpenSkillCardInfo();
			}
		}
		else if (userID == -1004)
		{
			if (dressUpInfo != null)
			{
				dressUpInfo.callbackDestroyFunc = delegate
				{
					CUIScreenMask.SetActive(false);
				};
				dressUpInfo.DestroyUIParts();
				dressUpInfo = null;
				CSoundManager.Instance.PlaySE(SE_ID.CANCEL01);
			}
		}
		else if (userID == -1003)
		{
			if (CUIScreenMask.IsActive())
			{
				return;
			}
			if (dressUpInfo == null)
			{
				OpenDressUpInfo();
			}
		}
		else if (userID == -1005)
		{
			if (CUIScreenMask.IsActive())
			{
				return;
			}
			// Fills up to 5 rows of the help panel: first with the fixed item's equipment
			// properties, then with the container's own properties.
			uiPartsList[4].SetActive(true);
			int num = 0;
			CFixedItemData fixedItemData = CGameData.GetFixedItemData(targetContainerData.GetItemID());
			// Partner-character items choose the other heading sprite and a width of 362 instead
			// of 262.
			bool flag = fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
			UISprite component = uiPartsList[4].transform.FindChild("tokusei_setsumei").GetComponent<UISprite>();
			component.spriteName = ((!flag) ? "06_font_tokusei_setsumei" : "05_font_tokusei_setsumei");
			component.width = ((!flag) ? 262 : 362);
			for (int i = 0; i < 5; i++)
			{
				GameObject gameObject = uiPartsList[4].transform.FindChild("font_table_" + i).gameObject;
				UILabel component2 = gameObject.transform.FindChild("Name").GetComponent<UILabel>();
				UILabel component3 = gameObject.transform.FindChild("Comment").GetComponent<UILabel>();
				ushort num2 = 0;
				// Only partner-character items read fixed properties, and row 4 never does.
				// Otherwise num2 stays 0, and the row is filled only if IsPropertyIDValid accepts
				// 0.
				if (flag)
				{
					switch (i)
					{
					case 0:
						num2 = (ushort)fixedItemData.GetEquipmentProperty1();
						break;
					case 1:
						num2 = (ushort)fixedItemData.GetEquipmentProperty2();
						break;
					case 2:
						num2 = (ushort)fixedItemData.GetEquipmentProperty3();
						break;
					case 3:
						num2 = (ushort)fixedItemData.GetEquipmentProperty4();
						break;
					}
				}
				if (!CGameData.IsPropertyIDValid(num2))
				{
					continue;
				}
				CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(num2);
				// The mask has not been raised yet at this point, so hiding the panel is enough to
				// back out.
				if (fixedPropertyData == null)
				{
					Global.Assert(false);
					uiPartsList[4].SetActive(false);
					return;
				}
				component2.text = fixedPropertyData.name;
				FontColor.SetUILabel(component2, FontColor.NormalWhite);
				string text = fixedPropertyData.explanation;
				CMessageManager.ReplaceColor(ref text);
				component3.text = text;
				FontColor.SetUILabel(component3, FontColor.Normal);
				// num counts the filled fixed rows. Example: a partner whose first two properties
				// are valid gives num 2, and the next loop fills rows 2 to 4.
				num++;
			}
			// Fills the remaining 5 - num rows, starting at row num, from the container's
			// properties in order (index 0 upward). GetProperty() therefore needs at least 5 - num
			// entries. Invalid IDs show a placeholder name and an empty comment.
			for (ushort num3 = 0; num3 < 5 - num; num3++)
			{
				GameObject gameObject2 = uiPartsList[4].transform.FindChild("font_table_" + (num3 + num)).gameObject;
				UILabel component4 = gameObject2.transform.FindChild("Name").GetComponent<UILabel>();
				UILabel component5 = gameObject2.transform.FindChild("Comment").GetComponent<UILabel>();
				ushort num4 = targetContainerData.GetProperty()[num3];
				if (CGameData.IsPropertyIDValid(num4))
				{
					CFixedPropertyData fixedPropertyData2 = CGameData.GetFixedPropertyData(num4);
					if (fixedPropertyData2 == null)
					{
						Global.Assert(false);
						uiPartsList[4].SetActive(false);
						return;
					}
					component4.text = fixedPropertyData2.name;
					FontColor.SetUILabel(component4, FontColor.NormalWhite);
					string text2 = fixedPropertyData2.explanation;
					CMessageManager.ReplaceColor(ref text2);
					component5.text = text2;
					FontColor.SetUILabel(component5, FontColor.Normal);
				}
				else
				{
					component4.text = "なし";
					FontColor.SetUILabel(component4, FontColor.NormalWhite);
					component5.text = string.Empty;
				}
			}
			// Mask depth 139 sits just below the help panel's depth of 140 set in InitSub. The
			// decide button stays untouchable until -1006 closes the panel.
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetColorColorMask(new Color(0f, 0f, 0f, 0.5f));
			CUIScreenMask.SetDepth(139);
			uiPartsList[3].GetComponent<CUIMenuButtonController>().SetEnableTouch(false);
		}
		else if (userID == -1006)
		{
			uiPartsList[4].SetActive(false);
			CUIScreenMask.SetActive(false);
			// The decide button is restored through SetupDecideBtn rather than simply re-enabled,
			// so the selection-count rule still holds.
			SetupDecideBtn();
		}
	}

	/// <summary>
	/// Looks up the detail-panel children and hides both the Equipment and Other subtrees. It also
	/// hides the help panel, lifts it to depth 140 and wires its OK button back to this page as
	/// -1006. Finally it positions the decide button and sets it to send -1000.
	/// </summary>
	public override void InitSub()
	{
		base.InitSub();
		Transform transform = uiPartsList[2].transform;
		goStlEquip = transform.FindChild("StlEquip").gameObject;
		texStlEquip = goStlEquip.GetComponent<UITexture>();
		goSprRank = transform.FindChild("SprEquipRank").gameObject;
		sprSprRank = goSprRank.GetComponent<UISprite>();
		lblLblEquipName = transform.FindChild("LblEquipName").GetComponent<UILabel>();
		goSelNum = transform.FindChild("SelNum").gameObject;
		lblLblMaxSelNum = goSelNum.transform.FindChild("LblMaxSelNum").GetComponent<UILabel>();
		lblLblSelectedNum = goSelNum.transform.FindChild("LblSelectedNum").GetComponent<UILabel>();
		goSprLine1 = transform.FindChild("SprLine1").gameObject;
		goEquipment = transform.FindChild("Equipment").gameObject;
		goEquipment.SetActive(false);
		equipData.Init(goEquipment.transform, goSprLine1);
		goOther = transform.FindChild("Other").gameObject;
		goOther.SetActive(false);
		otherData.Init(goOther.transform, goSprLine1);
		goSprEffect = transform.FindChild("SprEffect").gameObject;
		goSprEffectB = transform.FindChild("SprEffectB").gameObject;
		uiPartsList[4].SetActive(false);
		CUIUtl.AdjustDepthWidget(uiPartsList[4], 140);
		uiPartsList[4].transform.FindChild("ButtonOK").GetComponent<CUIOnClick>().uiPartsId = CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM;
		uiPartsList[4].transform.FindChild("ButtonOK").GetComponent<CUIOnClick>().userId = -1006;
		transform.FindChild("SprHelp").GetComponent<CUIButtonClickAnimation>().callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;
		CUIMenuButtonController component = uiPartsList[3].GetComponent<CUIMenuButtonController>();
		component.SetPosition(359f, -848f);
		component.SetSize(300f, 144f);
		component.SetBaseSprite(CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMainMenu"), "90_btn_kettei_0", UISprite.Type.Simple);
		component.SetPartsUserId(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1000);
		component.AdjustDepthWidget(1);
		component.clickSE = SE_ID.DECIDE;
		component.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;
	}

	/// <summary>
	/// Closes any open popup the same way the return handlers do, without the cancel sound.
	/// </summary>
	protected override void DestroySub()
	{
		base.DestroySub();
		if (skillCardInfo != null)
		{
			skillCardInfo.callbackDestroyFunc = delegate
			{
				CUIScreenMask.SetActive(false);
			};
			skillCardInfo.DestroyUIParts();
			skillCardInfo = null;
		}
		if (dressUpInfo != null)
		{
			dressUpInfo.callbackDestroyFunc = delegate
			{
				CUIScreenMask.SetActive(false);
			};
			dressUpInfo.DestroyUIParts();
			dressUpInfo = null;
		}
	}

	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
		// Slides the detail panel along with the base animation.
		SetAnimationSlideRight(true, uiPartsList[2]);
	}

	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
		SetAnimationSlideRight(false, uiPartsList[2]);
	}

	/// <summary>
	/// Besides the base behaviour, this toggles the help sprite's collider. Enabling recomputes the
	/// decide button through SetupDecideBtn, so it stays disabled if the selection rule fails.
	/// Disabling switches its collider off directly.
	/// </summary>
	public override bool enableTouch
	{
		set
		{
			base.enableTouch = value;
			uiPartsList[2].transform.FindChild("SprHelp").GetComponent<BoxCollider>().enabled = value;
			if (value)
			{
				SetupDecideBtn();
			}
			else
			{
				uiPartsList[3].GetComponent<BoxCollider>().enabled = value;
			}
		}
	}

	/// <summary>
	/// Order matters. Init sets the flags first, then the base list is built with position, size,
	/// preselection, required count and initial focus. The focused ID, if the base reports one,
	/// becomes selectID before the three refreshes.
	/// </summary>
	public void Create(Description description)
	{
		Init(description);
		CUISelectItemListPage.Description description2 = new CUISelectItemListPage.Description(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, description.item).Position(0f, -9f).Size(1008f, 863f).SelectedIDList(description.selectedItem)
			.SelectedNum(description.numSelected)
			.InitFocusID(CGameData.GetInitForcusIDDefault(description.item));
		if (description.isMultiSelect)
		{
			description2.SetMultiSelect();
		}
		else
		{
			description2.SetSingleSelect();
		}
		Create(description2);
		// ulong.MaxValue is the "nothing selected" value, also set in Init. SetupItemInfo treats
		// an invalid ID as empty.
		ulong ulLongId = ulong.MaxValue;
		if (GetIDInitForcusID(ref ulLongId))
		{
			selectID = ulLongId;
		}
		SetupItemInfo();
		SetupDecideBtn();
		SetupSelNum();
		SelfClassSetupAnimationIn(typeof(CUIGeneralSelectItem));
	}

	/// <summary>
	/// Returns the base class's live list, not a copy.
	/// </summary>
	public List<ulong> GetSelectedIDList()
	{
		return selectedIDList;
	}

	/// <summary>
	/// Called by the base list for each row. It fills the icon, level, rank and effect markers,
	/// then applies the mode rules. A missing container or invalid item ID asserts and leaves the
	/// row unfilled.
	/// </summary>
	protected override void SetupListElement(ulong containerID, CUIListElementController ctrlListElement)
	{
		CContainerData containerData = CGameData.GetContainerData(containerID);
		if (containerData == null)
		{
			Debug.Log("containerID = " + containerID);
			Global.Assert(false);
			return;
		}
		int itemID = containerData.GetItemID();
		if (!CGameData.IsItemIDValid(itemID))
		{
			Global.Assert(false);
			return;
		}
		CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
		ctrlListElement.SetType(CUIListElementController.TYPE.ITEM, fixedItemData.stillID);
		ctrlListElement.SetLevel(containerData.GetLevelParam());
		ctrlListElement.SetRank(fixedItemData.rank);
		ctrlListElement.SetEffect(fixedItemData.extraFlag);
		ctrlListElement.SetEffectBack(fixedItemData.GetEquipSpecialCategory());
		ctrlListElement.SetEffectB(CGameData.IsDerivedItem(itemID));
		if (newItem != null)
		{
			// Linear search of newItem for each row.
			ctrlListElement.SetNew(newItem.Exists((ulong id) => id == containerID));
		}
		if (isBasket)
		{
			// Basket mode locks and disables favorites. Unselected non-favorites are unlocked and
			// set back to NORMAL unless the row already shows SELECTED.
			if (containerData.IsFavorite())
			{
				ctrlListElement.SetLock(true);
				ctrlListElement.SetState(CUIListElementControllerBase.STATE.DISABLE);
			}
			else if (!selectedIDList.Exists((ulong id) => id == containerID))
			{
				ctrlListElement.SetLock(false);
				if (ctrlListElement.GetState() != CUIListElementControllerBase.STATE.SELECTED)
				{
					ctrlListElement.SetState(CUIListElementControllerBase.STATE.NORMAL);
				}
			}
		}
		else if (isDeliver)
		{
			// Deliver mode marks and disables rows already in a basket. Other non-favorites are
			// reset the same way, and favorites are left as they are.
			if (CValiableDataMgr.BASKET.LIST.Exists((CBasketData basket) => basket.GetContainerID() == containerID))
			{
				ctrlListElement.SetBasket(true);
				ctrlListElement.SetState(CUIListElementControllerBase.STATE.DISABLE);
			}
			else if (!containerData.IsFavorite())
			{
				ctrlListElement.SetBasket(false);
				if (ctrlListElement.GetState() != CUIListElementControllerBase.STATE.SELECTED)
				{
					ctrlListElement.SetState(CUIListElementControllerBase.STATE.NORMAL);
				}
			}
		}
	}

	/// <summary>
	/// Chooses the selection marker. Basket mode shows the basket marker on non-favorites, deliver
	/// mode shows a check unless the row is already in a basket, other modes show a check, and info
	/// mode shows nothing.
	/// </summary>
	protected override void SelectListElement(ulong containerID, CUIListElementController ctrlListElement)
	{
		if (isBasket)
		{
			CContainerData containerData = CGameData.GetContainerData(containerID);
			if (containerData == null)
			{
				Debug.Log("containerID = " + containerID);
				Global.Assert(false);
			}
			else if (!containerData.IsFavorite())
			{
				ctrlListElement.SetBasket(true);
			}
		}
		else if (isDeliver)
		{
			if (!CValiableDataMgr.BASKET.LIST.Exists((CBasketData basket) => basket.GetContainerID() == containerID))
			{
				ctrlListElement.SetCheck(true);
			}
		}
		else if (!isInfo)
		{
			ctrlListElement.SetCheck(true);
		}
	}

	/// <summary>
	/// Mirrors SelectListElement. In basket mode the marker is removed only from rows that are
	/// neither favorite nor locked.
	/// </summary>
	protected override void UnselectListElement(ulong containerID, CUIListElementController ctrlListElement)
	{
		if (isBasket)
		{
			CContainerData containerData = CGameData.GetContainerData(containerID);
			if (containerData == null)
			{
				Debug.Log("containerID = " + containerID);
				Global.Assert(false);
			}
			else if (!containerData.IsFavorite() && !ctrlListElement.IsLock())
			{
				ctrlListElement.SetBasket(false);
			}
		}
		else if (isDeliver)
		{
			if (!CValiableDataMgr.BASKET.LIST.Exists((CBasketData basket) => basket.GetContainerID() == containerID))
			{
				ctrlListElement.SetCheck(false);
			}
		}
		else if (!isInfo)
		{
			ctrlListElement.SetCheck(false);
		}
	}

	private void Init(Description description)
	{
		isInfo = description.isInfo;
		isBasket = description.isBasket;
		isDeliver = description.isDeliver;
		isEverDecide = description.isEverDecide;
		// The selection count label is shown only for multi-select outside info mode.
		if (isInfo)
		{
			goSelNum.SetActive(false);
		}
		else if (description.isMultiSelect)
		{
			goSelNum.SetActive(true);
		}
		else
		{
			goSelNum.SetActive(false);
		}
		// Clears the focus so the panel stays empty until Create applies the initial focus.
		selectID = ulong.MaxValue;
		newItem = description.newItem;
	}

	/// <summary>
	/// Validates selectID, the container and the item ID in turn. Any failure falls back to the
	/// empty panel.
	/// </summary>
	private void SetupItemInfo()
	{
		if (!CValiableDataMgr.IsValidContainerID(selectID))
		{
			SetupItemInfoEmpty();
			return;
		}
		targetContainerData = CGameData.GetContainerData(selectID);
		if (targetContainerData == null)
		{
			Debug.Log("targetContainerData = " + selectID);
			Global.Assert(false);
			SetupItemInfoEmpty();
			return;
		}
		int itemID = targetContainerData.GetItemID();
		if (!CGameData.IsItemIDValid(itemID))
		{
			Global.Assert(false);
			SetupItemInfoEmpty();
			return;
		}
		targetFixItemData = CGameData.GetFixedItemData(itemID);
		goStlEquip.SetActive(true);
		CSingleton<CUIItemStlManager>.Instance.SetupTexture(texStlEquip, targetFixItemData.stillID);
		goSprRank.SetActive(true);
		// Rank is zero-padded to two digits, e.g. rank 5 gives the suffix "05".
		sprSprRank.spriteName = "90_mrk_rank_item_" + targetFixItemData.rank.ToString("00");
		lblLblEquipName.text = targetFixItemData.name;
		goSprEffect.SetActive(targetFixItemData.extraFlag);
		goSprEffectB.SetActive(CGameData.IsDerivedItem(itemID));
		// Categories 1 to 3, or a partner character, use the Equipment subtree. Example: category
		// 2 shows Equipment, and category 4 shows Other unless it is the partner category.
		bool flag = 1 <= (int)targetFixItemData.category && (int)targetFixItemData.category <= 3 || targetFixItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
		if (flag)
		{
			goEquipment.SetActive(true);
			goOther.SetActive(false);
			equipData.Setup(targetContainerData, targetFixItemData);
		}
		else
		{
			goEquipment.SetActive(false);
			goOther.SetActive(true);
			otherData.Setup(targetContainerData, targetFixItemData);
		}
	}

	/// <summary>
	/// Shows a placeholder name and an empty Other subtree, so the panel never shows a blank
	/// Equipment section.
	/// </summary>
	private void SetupItemInfoEmpty()
	{
		goStlEquip.SetActive(false);
		goSprRank.SetActive(false);
		lblLblEquipName.text = "－－－";
		goSprEffect.SetActive(false);
		goSprEffectB.SetActive(false);
		goEquipment.SetActive(false);
		goOther.SetActive(true);
		otherData.SetupEmpty();
	}

	/// <summary>
	/// Info and ever-decide modes always enable the button. Multi-select needs selectedIDList.Count
	/// &gt;= selectedNum: with selectedNum 3, two picks leave it disabled and three enable it.
	/// Single select needs at least one pick. State and touch are always set together.
	/// </summary>
	private void SetupDecideBtn()
	{
		CUIMenuButtonController component = uiPartsList[3].GetComponent<CUIMenuButtonController>();
		if (isInfo || isEverDecide)
		{
			component.SetState(CUIMenuButtonController.STATE.NORMAL);
			component.SetEnableTouch(true);
		}
		else if (IsMultiSelect())
		{
			if (selectedIDList.Count >= selectedNum)
			{
				component.SetState(CUIMenuButtonController.STATE.NORMAL);
				component.SetEnableTouch(true);
			}
			else
			{
				component.SetState(CUIMenuButtonController.STATE.DISABLE);
				component.SetEnableTouch(false);
			}
		}
		else if (selectedIDList.Count > 0)
		{
			component.SetState(CUIMenuButtonController.STATE.NORMAL);
			component.SetEnableTouch(true);
		}
		else
		{
			component.SetState(CUIMenuButtonController.STATE.DISABLE);
			component.SetEnableTouch(false);
		}
	}

	/// <summary>
	/// Updates the max and current count labels. They are only visible in multi-select mode.
	/// </summary>
	private void SetupSelNum()
	{
		if (IsMultiSelect())
		{
			lblLblMaxSelNum.text = selectedNum.ToString();
			lblLblSelectedNum.text = selectedIDList.Count.ToString();
		}
	}

	/// <summary>
	/// Uses the skill from the targetFixItemData set by the latest SetupItemInfo. The popup replies
	/// with -1002, which OnClick uses to close it.
	/// </summary>
	private void OpenSkillCardInfo()
	{
		skillCardInfo = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SKILL_CARD_INFORMATION) as CUISkillCardInformation;
		CUISkillCardInformation.Description description = new CUISkillCardInformation.Description(targetFixItemData.skill, CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1002);
		skillCardInfo.Create(description);
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetDepth(139);
		CUIScreenMask.SetColorColorMask(new Color(0f, 0f, 0f, 0.5f));
	}

	/// <summary>
	/// Uses the costume of targetContainerData. The popup replies with -1004.
	/// </summary>
	private void OpenDressUpInfo()
	{
		int costumeID = targetContainerData.GetCostumeID();
		dressUpInfo = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.DRESS_UP_INFORMATION) as CUIDressUpInformation;
		CUIDressUpInformation.Description description = new CUIDressUpInformation.Description(costumeID, CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1004);
		dressUpInfo.Create(description);
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetDepth(139);
		CUIScreenMask.SetColorColorMask(new Color(0f, 0f, 0f, 0.5f));
	}
}
