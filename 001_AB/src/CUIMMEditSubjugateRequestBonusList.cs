/*
 * Builds a two-tab scrolling list of hunt reward tiers: point-threshold rewards and ranking
 * rewards for the player's grade. Tapping an item in a ranking reward opens an item detail panel.
 * InitSub places the fixed parts, uses two fixed parameters to decide which tab buttons exist, and
 * picks the starting tab. Create then fills bonusDataList with valid point rewards followed by
 * matching ranking rewards, builds one prefab row per entry and hands the rows to the base list.
 * FilterType relies on bonusDataList and the base itemList sharing one index, and so do the click
 * ids of the ranking icons, which OnClick decodes back into a row and slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CUIMMEditSubjugateRequestBonusList : CUIListRootV_Panel
{
	// レイアウト関係定義
	private const int LIST_H = // int, Visibility: private
		773;
	// int, Visibility: private
	private const int LIST_Y = // int, Visibility: private
		-252;
	// int, Visibility: private
	private const int LIST_X = // int, Visibility: private
		-18;
	// float, Visibility: private
	private const float SCALE_NUM = // float, Visibility: private
		1.5f;
	// GameObject, Visibility: private
	private GameObject goPoint;
	// GameObject, Visibility: private
	private GameObject goRanking;
	/// <summary>
	/// Item detail panel opened from a ranking icon. Non-null means a panel is showing, which
	/// blocks a second one from opening; INFO_RETURN clears it.
	/// </summary>
	private CUIItemInformation itemInfo;
	/// <summary>
	/// NUM matches neither tab, so no row filter applies until InitSub picks POINT or RANKING.
	/// </summary>
	private TYPE currentType = TYPE.NUM;
	/// <summary>
	/// One entry per list row, in row order. Row i here is itemList[i] in the base list, and
	/// ranking icons encode i in their click ids.
	/// </summary>
	private List<CBonusData> bonusDataList = new List<CBonusData>();
	/// <summary>
	/// Negative values are click ids for this screen. Ids at or below RANKING_REWARD belong to
	/// ranking icons, encoded as RANKING_REWARD - row * RANKING_REWARD_ITEM - slot, so
	/// RANKING_REWARD_ITEM is used here only as that stride.
	/// </summary>
	public enum COMMAND
	{
		RANKING_REWARD = -1000,
		INFO_RETURN = -50,
		BONUS_POINT = -21,
		BONUS_RANKING = -20,
		RANKING = -10,
		HISTORY = -9,
		RETURN = -1,
		RANKING_REWARD_ITEM = 10,
	}
	/// <summary>
	/// Values index uiPartsList directly, so their order must match the order of the parts in that
	/// list.
	/// </summary>
	private enum PARTS
	{
		LIST,
		INFO,
		BTN_BONUS_LIST,
		BTN_RANKING,
		BTN_HISTORY,
		MAIN,
		BTN_BONUS_POINT,
		BTN_BONUS_RANKING,
	}
	/// <summary>
	/// NUM serves as the "no tab chosen" value for currentType and for CBonusData.eType.
	/// </summary>
	private enum TYPE
	{
		POINT,
		RANKING,
		NUM,
	}
	/// <summary>
	/// Per-row data. nID indexes the hunt point reward table or the hunt ranking reward table
	/// depending on eType. The slot arrays are filled only for ranking rows, by CreateRankingList.
	/// </summary>
	private class CBonusData
	{
		// int, Visibility: public
		public const int NUM_RANKING_BONUS =  4;
		public int nID;
		public TYPE eType = TYPE.NUM;
		/// <summary>
		/// Four containers, matching NUM_RANKING_BONUS. A slot index selects the same icon across
		/// cContainerData, isQualityRandom and isPropertyRandom.
		/// </summary>
		public CContainerData[] cContainerData = new CContainerData[] { new CContainerData(), new CContainerData(), new CContainerData(), new CContainerData() };
		public bool[] isQualityRandom = new bool[NUM_RANKING_BONUS];
		public bool[] isPropertyRandom = new bool[NUM_RANKING_BONUS];

		public CBonusData()
		{
		}
	}
	/// <summary>
	/// Carries no fields; Create reads nothing from it.
	/// </summary>
	public class Description
	{
		public Description()
		{
		}
	}

	/// <summary>
	/// Handles tab switches, the detail panel's return button and ranking icon taps. Tab ids do
	/// nothing when that tab is already current, so the list is not refiltered or rescrolled
	/// needlessly.
	/// </summary>
	public override void OnClick(int userId)
	{
		base.OnClick(userId);
		if (userId == (int)COMMAND.BONUS_POINT)
		{
			if (currentType != TYPE.POINT)
			{
				currentType = TYPE.POINT;
				FilterType();
				UpdateTypeButtons();
			}
		}
		else if (userId == (int)COMMAND.BONUS_RANKING)
		{
			if (currentType != TYPE.RANKING)
			{
				currentType = TYPE.RANKING;
				FilterType();
				UpdateTypeButtons();
			}
		}
		else if (userId == (int)COMMAND.INFO_RETURN)
		{
			if (itemInfo != null)
			{
				// The callback is assigned before DestroyUIParts so that it is in place when the
				// panel is torn down and can restore this screen.
				itemInfo.callbackDestroyFunc = () =>
				{
					// Reactivating every part also shows any type button that InitSub hid, so
					// UpdateTypeButtons runs last to hide disabled tabs again. The info buttons
					// are set up again the same way InitSub does it.
					uiPartsList.ForEach(go => go.SetActive(true));
					SubjugateRequestUtility.SetSubjugateRequestInfoBtn(
						uiPartsList[(int)PARTS.BTN_BONUS_LIST], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, 0, true,
						uiPartsList[(int)PARTS.BTN_RANKING], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, (int)COMMAND.RANKING, false,
						uiPartsList[(int)PARTS.BTN_HISTORY], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, (int)COMMAND.HISTORY, false);
					UpdateTypeButtons();
				};
				itemInfo.DestroyUIParts();
				itemInfo = null;
				// Balances the Push done in OpenItemInformation.
				CUIScreenMask.Pop();
			}
		}
		else if (userId <= (int)COMMAND.RANKING_REWARD)
		{
			// Reverses the encoding from CreateRankingList. For row 3, slot 2 the id is -1000 - 30
			// - 2 = -1032, the offset is 32, and 32 / 10 gives row 3 while 32 % 10 gives slot 2.
			int offset = (int)COMMAND.RANKING_REWARD - userId;
			int dataIndex = offset / (int)COMMAND.RANKING_REWARD_ITEM;
			int slot = offset % (int)COMMAND.RANKING_REWARD_ITEM;
			ushort itemId = bonusDataList[dataIndex].cContainerData[slot].GetItemID();
			// Recipe and non-item slots store item ID 0, so they open nothing. The itemInfo check
			// stops a second panel from opening over the first.
			if (itemId > 0 && itemInfo == null)
			{
				OpenItemInformation(bonusDataList[dataIndex].cContainerData[slot], bonusDataList[dataIndex].isQualityRandom[slot], bonusDataList[dataIndex].isPropertyRandom[slot]);
			}
		}
	}
	/// <summary>
	/// Must run before Create, because FilterType reads goPoint and goRanking and the tab choice
	/// made here.
	/// </summary>
	public override void InitSub()
	{
		base.InitSub();
		Transform infoTrans = uiPartsList[(int)PARTS.INFO].transform;
		infoTrans.SetLocalPosXY(18f, 252f);
		SubjugateRequestUtility.SetSubjugateRequestInfoBtn(
			uiPartsList[(int)PARTS.BTN_BONUS_LIST], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, 0, true,
			uiPartsList[(int)PARTS.BTN_RANKING], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, (int)COMMAND.RANKING, false,
			uiPartsList[(int)PARTS.BTN_HISTORY], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, (int)COMMAND.HISTORY, false);
		Transform mainTrans = uiPartsList[(int)PARTS.MAIN].transform;
		mainTrans.SetLocalPosXY(18f, 252f);
		goPoint = mainTrans.FindChild("Point").gameObject;
		goRanking = mainTrans.FindChild("Ranking").gameObject;

		CFixedParameterData pointParam = CGameData.GetFixedParameterData(97);
		CFixedParameterData rankingParam = CGameData.GetFixedParameterData(93);
		// Outside the result state, the float value of the point parameter must equal 1; in the
		// result state, its int value must equal 1. The ranking tab depends only on its own
		// parameter's int value.
		bool isPointEnabled = (!SubjugateRequestUtility.IsSubjugateRequestResult() && pointParam.floatValue == 1f) || (SubjugateRequestUtility.IsSubjugateRequestResult() && pointParam.intValue == 1);
		bool isRankingEnabled = rankingParam.intValue == 1;

		UIAtlas atlasEdit = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMEdit");
		UIAtlas atlasEdit2 = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMEdit2");

		CUIMenuButtonController button = uiPartsList[(int)PARTS.BTN_BONUS_POINT].GetComponent<CUIMenuButtonController>();
		// With both tabs enabled, the point button sits at -230 and the ranking button at 230; a
		// tab whose partner is disabled is centered at 0.
		button.SetPosition(isRankingEnabled ? -230 : 0, 506f);
		button.SetSize(352f, 102f);
		button.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, (int)COMMAND.BONUS_POINT);
		button.SetActiveBaseSprite(true);
		button.SetBaseSprite(atlasEdit, "10_btn_reward_point_0", UISprite.Type.Simple);
		button.SetBatchNum(0);
		button.SetActive(isPointEnabled);

		button = uiPartsList[(int)PARTS.BTN_BONUS_RANKING].GetComponent<CUIMenuButtonController>();
		button.SetPosition(isPointEnabled ? 230 : 0, 506f);
		button.SetSize(352f, 102f);
		button.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, (int)COMMAND.BONUS_RANKING);
		button.SetActiveBaseSprite(true);
		// When the point tab is absent, the ranking button uses a different atlas and sprite.
		button.SetBaseSprite(isPointEnabled ? atlasEdit : atlasEdit2, isPointEnabled ? "10_btn_reward_rank_0" : "10_btn_housyu_0", UISprite.Type.Simple);
		button.SetBatchNum(0);
		button.SetActive(isRankingEnabled);

		// Prefers the point tab; falls back to ranking even if ranking is also disabled.
		currentType = isPointEnabled ? TYPE.POINT : TYPE.RANKING;
	}
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}
	/// <summary>
	/// Point rows are added before ranking rows, so the ranking rows' list indices start after the
	/// last point row.
	/// </summary>
	public void Create(CUIMMEditSubjugateRequestBonusList.Description description)
	{
		for (int id = 0, num = CGameData.GetFixedHuntPointRewardDataNum(); id < num; id++)
		{
			if (!CGameData.IsHuntPointRewardIDValid(id))
			{
				continue;
			}
			CBonusData pointData = new CBonusData();
			pointData.eType = TYPE.POINT;
			pointData.nID = id;
			bonusDataList.Add(pointData);
		}

		// A partition of zero or less is treated as 1 before looking up the grade.
		int partition = CNetMgr.HUNT_PARTITION;
		if (partition <= 0)
		{
			partition = 1;
		}
		int gradeId = (int)CGameData.GetFixedHuntGradeData(partition).gradeID;
		for (int id = 0, num = CGameData.GetFixedHuntRankingRewardDataNum(); id < num; id++)
		{
			if (!CGameData.IsHuntRankingRewardIDValid(id))
			{
				continue;
			}
			CFixedHuntRankingRewardData rankingReward = CGameData.GetFixedHuntRankingRewardData(id);
			if (rankingReward == null)
			{
				continue;
			}
			// Only ranking rewards for the grade of the current partition are listed.
			if (rankingReward.gradeID != gradeId)
			{
				continue;
			}
			CBonusData rankingData = new CBonusData();
			rankingData.eType = TYPE.RANKING;
			rankingData.nID = id;
			bonusDataList.Add(rankingData);
		}

		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Edit/BonusListItem") as GameObject;
		List<GameObject> objList = new List<GameObject>();
		// Rows are built in bonusDataList order and objList keeps that order, so the base itemList
		// lines up index for index with bonusDataList.
		for (int i = 0; i < bonusDataList.Count; i++)
		{
			GameObject obj = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
			CBonusData bonusData = bonusDataList[i];
			if (bonusData.eType == TYPE.POINT)
			{
				CreatePointList(obj, bonusData);
			}
			else
			{
				// Passes the row's index in the full list, not its position among ranking rows,
				// because OnClick decodes this index straight into bonusDataList.
				CreateRankingList(obj, bonusData, i);
			}
			objList.Add(obj);
		}

		// Single column, 6 units of vertical padding between rows, at the fixed position and
		// height from the constants.
		CUIListRootV_Panel.Description listDescription = new CUIListRootV_Panel.Description(objList).Position(LIST_X, LIST_Y).Size(1080f, LIST_H).ItemPadding(0f, 6f).MaxPerLine(1);
		Create(listDescription);

		SubjugateRequestUtility.SetSubjugateRequestInfoNum(uiPartsList[(int)PARTS.INFO]);
		// Must follow the base Create, since FilterType toggles entries of itemList, which that
		// call fills.
		FilterType();
		UpdateTypeButtons();
		SelfClassSetupAnimationIn(typeof(CUIMMEditSubjugateRequestBonusList));
	}
	/// <summary>
	/// Recomputes the same enable rules as InitSub. It then marks the current tab's button SELECTED
	/// and the other NORMAL, and hides any disabled tab.
	/// </summary>
	private void UpdateTypeButtons()
	{
		CFixedParameterData pointParam = CGameData.GetFixedParameterData(97);
		CFixedParameterData rankingParam = CGameData.GetFixedParameterData(93);
		bool isPointEnabled = (!SubjugateRequestUtility.IsSubjugateRequestResult() && pointParam.floatValue == 1f) || (SubjugateRequestUtility.IsSubjugateRequestResult() && pointParam.intValue == 1);
		bool isRankingEnabled = rankingParam.intValue == 1;

		CUIMenuButtonController button = uiPartsList[(int)PARTS.BTN_BONUS_POINT].GetComponent<CUIMenuButtonController>();
		if (currentType == TYPE.POINT)
		{
			button.SetState(CUIMenuButtonController.STATE.SELECTED);
		}
		else
		{
			button.SetState(CUIMenuButtonController.STATE.NORMAL);
		}
		button.SetActive(isPointEnabled);

		button = uiPartsList[(int)PARTS.BTN_BONUS_RANKING].GetComponent<CUIMenuButtonController>();
		if (currentType == TYPE.RANKING)
		{
			button.SetState(CUIMenuButtonController.STATE.SELECTED);
		}
		else
		{
			button.SetState(CUIMenuButtonController.STATE.NORMAL);
		}
		button.SetActive(isRankingEnabled);
	}
	/// <summary>
	/// Shows only rows whose eType matches currentType, repositions the visible rows, scrolls to
	/// the starting position and switches the tab-specific header objects.
	/// </summary>
	private void FilterType()
	{
		for (int i = 0; i < bonusDataList.Count; i++)
		{
			CBonusData bonusData = bonusDataList[i];
			if (currentType == TYPE.POINT)
			{
				itemList[i].SetActive(bonusData.eType == TYPE.POINT);
			}
			else
			{
				itemList[i].SetActive(bonusData.eType == TYPE.RANKING);
			}
		}
		Reposition();
		// The late setter is used right after Reposition; the value comes from
		// GetInitScrollbarValue.
		SetScrollbarValueLate(GetInitScrollbarValue());
		goPoint.SetActive(currentType == TYPE.POINT);
		goRanking.SetActive(currentType == TYPE.RANKING);
	}
	/// <summary>
	/// Fills the Point section of a row. Only one reward is shown, chosen in priority order: a
	/// valid recipe book first, otherwise the first entry of the prize code as an item, or as a
	/// currency or ticket icon with a count.
	/// </summary>
	private void CreatePointList(GameObject obj, CUIMMEditSubjugateRequestBonusList.CBonusData bonusData)
	{
		Transform pointTrans = obj.transform.FindChild("Point");
		pointTrans.gameObject.SetActive(true);
		CFixedHuntPointRewardData rewardData = CGameData.GetFixedHuntPointRewardData(bonusData.nID);
		if (rewardData == null)
		{
			return;
		}
		pointTrans.FindChild("LblPoint").GetComponent<UILabel>().text = rewardData.thresholdPoint + "pt";
		// Achieved when the player's current hunt request point is at or above this tier's
		// threshold.
		pointTrans.FindChild("SprAchieved").gameObject.SetActive(CValiableDataMgr.HUNT_REQUEST.GetHuntRequestPoint() >= rewardData.thresholdPoint);

		// A valid recipe book overrides the prize code entirely; the name falls back to a fixed
		// label when the book data is missing.
		if (CGameData.IsRecipeBookIDValid(rewardData.recipeBookID))
		{
			CFixedRecipeBookData recipeBook = CGameData.GetFixedRecipeBookData(rewardData.recipeBookID);
			Transform otherTrans = pointTrans.FindChild("Other");
			otherTrans.gameObject.SetActive(true);
			otherTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "10_icon_reward_quest";
			otherTrans.FindChild("LblRewardName").GetComponent<UILabel>().text = recipeBook == null ? "レシピ" : recipeBook.name;
			otherTrans.FindChild("LblRewardNum").GetComponent<UILabel>().text = string.Empty;
			return;
		}

		CFixedPrizeCodeData prizeCode = CGameData.GetFixedPrizeCodeData(rewardData.presentCodeID);
		if (prizeCode == null)
		{
			Global.Warn();
			return;
		}

		// Only index 0 of the prize code is read here, unlike the ranking rows, which show several
		// entries.
		if (prizeCode.arrayRewardCategory[0] == CGameData.REWARD_CATEGORY.ITEM)
		{
			CFixedRewardData reward = CGameData.GetFixedRewardData(prizeCode.arrayRewardID[0]);
			if (reward == null)
			{
				Global.Warn();
				return;
			}
			CFixedItemData itemData = CGameData.GetFixedItemData(reward.regularItemID);
			if (itemData == null)
			{
				Global.Warn();
				return;
			}
			Transform itemTrans = pointTrans.FindChild("Item");
			itemTrans.gameObject.SetActive(true);
			itemTrans.FindChild("LblRewardName").GetComponent<UILabel>().text = itemData.name + " x " + prizeCode.arrayRewardNum[0];
			UITexture stlIcon = itemTrans.FindChild("StlIcon").GetComponent<UITexture>();
			CSingleton<CUIItemStlManager>.Instance.SetupTexture(stlIcon, itemData.stillID);
			// The rank is formatted with two digits, so rank 3 selects the sprite ending in "_03".
			itemTrans.FindChild("SprItemRank").GetComponent<UISprite>().spriteName = "90_mrk_rank_item_" + itemData.rank.ToString("00");

			CFixedQualityData qualityData;
			UILabel lblProperty0 = itemTrans.FindChild("LblPropertyName0").GetComponent<UILabel>();
			UILabel lblProperty1 = itemTrans.FindChild("LblPropertyName1").GetComponent<UILabel>();
			lblProperty0.text = "なし";
			lblProperty1.text = string.Empty;
			// With a property set, the quality data decides the labels. If its first probability
			// equals 10000, the first property's name is shown. A second entry at 10000 fills the
			// second label, and a third appends a suffix to it. Any other positive first
			// probability shows the random-property message instead. With no property set, the
			// random message appears only if the item's own first property probability is
			// positive.
			if (reward.property > 0)
			{
				qualityData = CGameData.GetFixedQualityData(reward.property);
				if (qualityData != null)
				{
					if (qualityData.arrayProbability[0] == 10000)
					{
						int propertyId = qualityData.arrayPropertyID[0];
						CFixedPropertyData propertyData = CGameData.GetFixedPropertyData(propertyId);
						if (propertyData != null)
						{
							lblProperty0.text = propertyData.name;
							if (qualityData.arrayProbability[1] == 10000)
							{
								propertyId = qualityData.arrayPropertyID[1];
								propertyData = CGameData.GetFixedPropertyData(propertyId);
								if (propertyData != null)
								{
									lblProperty1.text = propertyData.name;
									if (qualityData.arrayProbability[2] == 10000)
									{
										propertyId = qualityData.arrayPropertyID[2];
										propertyData = CGameData.GetFixedPropertyData(propertyId);
										if (propertyData != null)
										{
											lblProperty1.text += " 等";
										}
									}
								}
							}
						}
						else
						{
							lblProperty0.text = "なし";
						}
					}
					else if (qualityData.arrayProbability[0] > 0)
					{
						lblProperty0.text = CMessageManager.GetMessage(MSG_ID.MENU_DELIVER_PROPERTY_RANDOM, FONT_COLOR.NONE, true);
					}
				}
			}
			else if (itemData.arrayPropertyProbability[0] > 0)
			{
				lblProperty0.text = CMessageManager.GetMessage(MSG_ID.MENU_DELIVER_PROPERTY_RANDOM, FONT_COLOR.NONE, true);
			}

			// -1 means "no level shown". Equipment always gets a level; other items get one only
			// when the quality data or the reward carries a positive quality.
			int level = -1;
			bool isMaxLevel = false;
			qualityData = CGameData.GetFixedQualityData(reward.property);
			if (CFixedItemData.IsItemCategoryEquipment(itemData.category))
			{
				itemTrans.FindChild("SprLv").GetComponent<UISprite>().spriteName = "90_font_lv";
				if (qualityData != null)
				{
					level = qualityData.quality;
				}
				else
				{
					level = reward.quality;
				}
				CFixedItemRankData rankData = CGameData.GetFixedItemRankData(itemData.rank);
				// The max check compares the raw quality before the increment, so the shown number
				// is one above the stored quality. For example, quality 9 is shown as 10 unless 9
				// already reaches the rank's maxLevel, in which case the MAX sprite replaces the
				// digits.
				isMaxLevel = level >= rankData.maxLevel;
				level++;
			}
			else
			{
				itemTrans.FindChild("SprLv").GetComponent<UISprite>().spriteName = "90_font_hinshitsu";
				if (qualityData != null && qualityData.quality > 0)
				{
					level = qualityData.quality;
				}
				else if (reward.quality > 0)
				{
					level = reward.quality;
				}
			}

			// Three display modes: the MAX marker alone, nothing at all when level is -1, or the
			// level sprite followed by up to three digit sprites.
			if (isMaxLevel)
			{
				itemTrans.FindChild("SprLvMax").gameObject.SetActive(true);
				itemTrans.FindChild("SprLv").gameObject.SetActive(false);
				itemTrans.FindChild("SprNum0").gameObject.SetActive(false);
				itemTrans.FindChild("SprNum1").gameObject.SetActive(false);
				itemTrans.FindChild("SprNum2").gameObject.SetActive(false);
			}
			else if (level == -1)
			{
				itemTrans.FindChild("SprLvMax").gameObject.SetActive(false);
				itemTrans.FindChild("SprLv").gameObject.SetActive(false);
				itemTrans.FindChild("SprNum0").gameObject.SetActive(false);
				itemTrans.FindChild("SprNum1").gameObject.SetActive(false);
				itemTrans.FindChild("SprNum2").gameObject.SetActive(false);
			}
			else
			{
				itemTrans.FindChild("SprLvMax").gameObject.SetActive(false);
				itemTrans.FindChild("SprLv").gameObject.SetActive(true);
				itemTrans.FindChild("SprNum0").gameObject.SetActive(true);
				// Digit 0 is the ones place. Level 42 shows two digits: SprNum0 set to 2 and
				// SprNum1 set to 4.
				itemTrans.FindChild("SprNum1").gameObject.SetActive(level >= 10);
				itemTrans.FindChild("SprNum2").gameObject.SetActive(level >= 100);
				itemTrans.FindChild("SprNum0").GetComponent<UISprite>().spriteName = "90_font_lv_num" + (level % 10).ToString();
				itemTrans.FindChild("SprNum1").GetComponent<UISprite>().spriteName = "90_font_lv_num" + (level / 10 % 10).ToString();
				itemTrans.FindChild("SprNum2").GetComponent<UISprite>().spriteName = "90_font_lv_num" + (level / 100).ToString();
				// Shifts the level sprite right as fewer digits show: one digit gives -112, two
				// give -132, three stay at -152.
				int lvPosX = -152;
				if (level < 10)
				{
					lvPosX += 40;
				}
				else if (level < 100)
				{
					lvPosX += 20;
				}
				itemTrans.FindChild("SprLv").SetLocalPosX(lvPosX);
			}
		}
		else
		{
			// Non-item rewards use the Other section with a count; a category not listed below
			// keeps the icon and name the prefab already has.
			Transform otherTrans = pointTrans.FindChild("Other");
			otherTrans.gameObject.SetActive(true);
			otherTrans.FindChild("LblRewardNum").GetComponent<UILabel>().text = prizeCode.arrayRewardNum[0].ToString();
			if (prizeCode.arrayRewardCategory[0] == CGameData.REWARD_CATEGORY.MONEY)
			{
				otherTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "10_icon_reward_money";
				otherTrans.FindChild("LblRewardName").GetComponent<UILabel>().text = "コール";
			}
			else if (prizeCode.arrayRewardCategory[0] == CGameData.REWARD_CATEGORY.GEM)
			{
				otherTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "10_icon_reward_diamond";
				otherTrans.FindChild("LblRewardName").GetComponent<UILabel>().text = "ジェム";
			}
			else if (prizeCode.arrayRewardCategory[0] == CGameData.REWARD_CATEGORY.GP)
			{
				otherTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "10_icon_reward_gp";
				otherTrans.FindChild("LblRewardName").GetComponent<UILabel>().text = "ＧＰ";
			}
			else if (prizeCode.arrayRewardCategory[0] == CGameData.REWARD_CATEGORY.LOTTRY_TICKET)
			{
				otherTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "90_icon_tktgacha_l";
				otherTrans.FindChild("LblRewardName").GetComponent<UILabel>().text = "ガチャチケット";
			}
			else if (prizeCode.arrayRewardCategory[0] == CGameData.REWARD_CATEGORY.LP_TICKET)
			{
				otherTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "90_icon_tktlp_l";
				otherTrans.FindChild("LblRewardName").GetComponent<UILabel>().text = "ＬＰチケット";
			}
		}
	}
	/// <summary>
	/// Fills the Ranking section of a row with a rank label and either a class promotion plate or
	/// up to NUM_RANKING_BONUS reward icons. It also records each icon's item data in bonusData so
	/// OnClick can open the detail panel.
	/// </summary>
	private void CreateRankingList(GameObject obj, CUIMMEditSubjugateRequestBonusList.CBonusData bonusData, int index)
	{
		Transform rankingTrans = obj.transform.FindChild("Ranking");
		rankingTrans.gameObject.SetActive(true);
		CFixedHuntRankingRewardData rewardData = CGameData.GetFixedHuntRankingRewardData(bonusData.nID);
		if (rewardData == null)
		{
			return;
		}

		// A single rank, such as 1 to 1, shows one vertically centered label. A range, such as 4
		// to 10, shows the top and end labels.
		if (rewardData.upperLimit == rewardData.lowerLimit)
		{
			rankingTrans.FindChild("LblOrderTop").transform.SetLocalPosY(0f);
			rankingTrans.FindChild("LblOrderTop").GetComponent<UILabel>().text = rewardData.upperLimit + "位";
			rankingTrans.FindChild("LblOrderEnd").gameObject.SetActive(false);
		}
		else
		{
			rankingTrans.FindChild("LblOrderTop").GetComponent<UILabel>().text = rewardData.upperLimit + "位";
			rankingTrans.FindChild("LblOrderEnd").GetComponent<UILabel>().text = "～" + rewardData.lowerLimit + "位";
		}

		CFixedPrizeCodeData prizeCode = CGameData.GetFixedPrizeCodeData(rewardData.presentCodeID);
		if (prizeCode == null)
		{
			Global.Warn();
			return;
		}

		// A promotion reward shows only the class plate and returns, so the row gets no clickable
		// icons.
		if (prizeCode.arrayRewardCategory[0] == CGameData.REWARD_CATEGORY.UPGRADE)
		{
			int classId = prizeCode.arrayRewardID[0];
			Transform promotionTrans = rankingTrans.FindChild("Promotion");
			promotionTrans.gameObject.SetActive(true);
			promotionTrans.FindChild("SprPlate").GetComponent<UISprite>().spriteName = "10_prt_class_" + classId.ToString();
			return;
		}

		int slot = 0;
		Transform iconTrans;
		// A valid recipe book takes icon slot 0 with a fixed count of 1. Its item ID is 0, so
		// tapping it opens nothing.
		if (CGameData.IsRecipeBookIDValid(rewardData.recipeBookID))
		{
			bonusData.cContainerData[slot].SetItemID(0);
			iconTrans = rankingTrans.FindChild("Icon" + slot);
			iconTrans.gameObject.SetActive(true);
			iconTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "10_icon_reward_quest";
			iconTrans.FindChild("SprIcon").gameObject.SetActive(true);
			iconTrans.FindChild("SprX").gameObject.SetActive(true);
			iconTrans.FindChild("SprNum0").gameObject.SetActive(true);
			iconTrans.FindChild("SprNum1").gameObject.SetActive(false);
			iconTrans.FindChild("SprNum2").gameObject.SetActive(false);
			iconTrans.FindChild("SprNum3").gameObject.SetActive(false);
			iconTrans.FindChild("SprNum4").gameObject.SetActive(false);
			iconTrans.FindChild("SprNum0").GetComponent<UISprite>().spriteName = "90_font_lv_num" + 1;
			iconTrans.FindChild("SprNum1").GetComponent<UISprite>().spriteName = "90_font_lv_num" + 0;
			iconTrans.FindChild("SprNum2").GetComponent<UISprite>().spriteName = "90_font_lv_num" + 0;
			iconTrans.FindChild("SprNum3").GetComponent<UISprite>().spriteName = "90_font_lv_num" + 0;
			iconTrans.FindChild("SprNum4").GetComponent<UISprite>().spriteName = "90_font_lv_num" + 0;
			iconTrans.FindChild("SprX").SetLocalPosX(18f);
			// Same id encoding that OnClick decodes: RANKING_REWARD - index * RANKING_REWARD_ITEM
			// - slot.
			iconTrans.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, (int)COMMAND.RANKING_REWARD - index * (int)COMMAND.RANKING_REWARD_ITEM - slot);
			slot++;
		}

		// Reads at most 8 prize entries and fills at most 4 icons. When the recipe took slot 0,
		// only entries 0 to 2 can be reached.
		for (int i = 0; i < 8 && slot < CBonusData.NUM_RANKING_BONUS; i++, slot++)
		{
			// Skipping a NONE entry still advances slot through the loop header, so that icon
			// keeps the prefab's state.
			if (prizeCode.arrayRewardCategory[i] == CGameData.REWARD_CATEGORY.NONE)
			{
				continue;
			}

			bool isItem = false;
			iconTrans = rankingTrans.FindChild("Icon" + slot);
			iconTrans.gameObject.SetActive(true);
			if (prizeCode.arrayRewardCategory[i] == CGameData.REWARD_CATEGORY.ITEM)
			{
				// The collider is enabled only for item icons; non-item icons turn it off and
				// store item ID 0.
				iconTrans.GetComponent<BoxCollider>().enabled = true;
				isItem = true;
				CFixedRewardData reward = CGameData.GetFixedRewardData(prizeCode.arrayRewardID[i]);
				if (reward == null)
				{
					Global.Warn();
					return;
				}
				CFixedItemData itemData = CGameData.GetFixedItemData(reward.regularItemID);
				if (itemData == null)
				{
					Global.Warn();
					return;
				}
				bonusData.cContainerData[slot].SetItemID((ushort)reward.regularItemID);

				CFixedQualityData qualityData;
				// Starts as random. Any property fixed at 10000 that has valid data clears it, as
				// does a 0 at the first entry that is not 10000. With no property set, it stays
				// random only if the item's own first property probability is positive.
				bool isPropertyRandom = true;
				if (reward.property > 0)
				{
					qualityData = CGameData.GetFixedQualityData(reward.property);
					if (qualityData != null)
					{
						// Copies fixed properties into consecutive property slots until the first
						// probability that is not 10000.
						for (int p = 0; p < 5; p++)
						{
							if (qualityData.arrayProbability[p] == 10000)
							{
								int propertyId = qualityData.arrayPropertyID[p];
								CFixedPropertyData propertyData = CGameData.GetFixedPropertyData(propertyId);
								if (propertyData != null)
								{
									bonusData.cContainerData[slot].SetProperty((ushort)propertyId, p);
									isPropertyRandom = false;
								}
							}
							else
							{
								if (qualityData.arrayProbability[p] == 0)
								{
									isPropertyRandom = false;
								}
								break;
							}
						}
					}
				}
				else if (itemData.arrayPropertyProbability[0] <= 0)
				{
					isPropertyRandom = false;
				}
				bonusData.isPropertyRandom[slot] = isPropertyRandom;

				// Uses the same level rule as CreatePointList, but no increment is applied here.
				int level = -1;
				qualityData = CGameData.GetFixedQualityData(reward.property);
				if (CFixedItemData.IsItemCategoryEquipment(itemData.category))
				{
					if (qualityData != null)
					{
						level = qualityData.quality;
					}
					else
					{
						level = reward.quality;
					}
				}
				else if (qualityData != null && qualityData.quality > 0)
				{
					level = qualityData.quality;
				}
				else if (reward.quality > 0)
				{
					level = reward.quality;
				}

				// No level is stored as level 0 and flagged as random quality for the detail
				// panel.
				if (level == -1)
				{
					bonusData.cContainerData[slot].SetLevel(0);
					bonusData.isQualityRandom[slot] = true;
				}
				else
				{
					bonusData.cContainerData[slot].SetLevel((byte)level);
					bonusData.isQualityRandom[slot] = false;
				}

				UITexture stlIcon = iconTrans.FindChild("StlIcon").GetComponent<UITexture>();
				CSingleton<CUIItemStlManager>.Instance.SetupTexture(stlIcon, itemData.stillID);
				iconTrans.FindChild("StlIcon").gameObject.SetActive(true);
				iconTrans.FindChild("SprItemRank").GetComponent<UISprite>().spriteName = "90_mrk_rank_item_" + itemData.rank.ToString("00");
				iconTrans.FindChild("SprItemRank").gameObject.SetActive(true);
				GameObject goEffect = iconTrans.FindChild("SprEffect").gameObject;
				goEffect.SetActive(itemData.extraFlag);
				GameObject goEffectB = iconTrans.FindChild("SprEffectB").gameObject;
				goEffectB.SetActive(CGameData.IsDerivedItem(reward.regularItemID));
				GameObject goEffectBack = iconTrans.FindChild("TxtEffectBack").gameObject;
				if (CGameData.isItemEffectBack(itemData.GetEquipSpecialCategory()))
				{
					goEffectBack.SetActive(true);
					Texture2D effectBackTexture = CUIItemEffectBackStlLoader.GetTexture(itemData.GetEquipSpecialCategory());
					if (effectBackTexture != null)
					{
						goEffectBack.GetComponent<UITexture>().mainTexture = effectBackTexture;
					}
				}
				else
				{
					goEffectBack.SetActive(false);
				}
			}
			else
			{
				iconTrans.GetComponent<BoxCollider>().enabled = false;
				bonusData.cContainerData[slot].SetItemID(0);
				if (prizeCode.arrayRewardCategory[i] == CGameData.REWARD_CATEGORY.MONEY)
				{
					iconTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "10_icon_reward_money";
				}
				else if (prizeCode.arrayRewardCategory[i] == CGameData.REWARD_CATEGORY.GEM)
				{
					iconTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "10_icon_reward_diamond";
				}
				else if (prizeCode.arrayRewardCategory[i] == CGameData.REWARD_CATEGORY.GP)
				{
					iconTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "10_icon_reward_gp";
				}
				else if (prizeCode.arrayRewardCategory[i] == CGameData.REWARD_CATEGORY.LOTTRY_TICKET)
				{
					iconTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "90_icon_tktgacha_l";
				}
				else if (prizeCode.arrayRewardCategory[i] == CGameData.REWARD_CATEGORY.LP_TICKET)
				{
					iconTrans.FindChild("SprIcon").GetComponent<UISprite>().spriteName = "90_icon_tktlp_l";
				}
				iconTrans.FindChild("SprIcon").gameObject.SetActive(true);
			}

			// Shows up to five digits right to left; a count of 250 uses SprNum0 to SprNum2 with
			// digits 0, 5 and 2.
			int rewardNum = prizeCode.arrayRewardNum[i];
			iconTrans.FindChild("SprX").gameObject.SetActive(true);
			iconTrans.FindChild("SprNum0").gameObject.SetActive(true);
			iconTrans.FindChild("SprNum1").gameObject.SetActive(rewardNum >= 10);
			iconTrans.FindChild("SprNum2").gameObject.SetActive(rewardNum >= 100);
			iconTrans.FindChild("SprNum3").gameObject.SetActive(rewardNum >= 1000);
			iconTrans.FindChild("SprNum4").gameObject.SetActive(rewardNum >= 10000);
			iconTrans.FindChild("SprNum0").GetComponent<UISprite>().spriteName = "90_font_lv_num" + (rewardNum % 10).ToString();
			iconTrans.FindChild("SprNum1").GetComponent<UISprite>().spriteName = "90_font_lv_num" + (rewardNum / 10 % 10).ToString();
			iconTrans.FindChild("SprNum2").GetComponent<UISprite>().spriteName = "90_font_lv_num" + (rewardNum / 100 % 10).ToString();
			iconTrans.FindChild("SprNum3").GetComponent<UISprite>().spriteName = "90_font_lv_num" + (rewardNum / 1000 % 10).ToString();
			iconTrans.FindChild("SprNum4").GetComponent<UISprite>().spriteName = "90_font_lv_num" + (rewardNum / 10000).ToString();

			// Item counts are drawn at 1.5 times scale, other rewards at normal size.
			float scale = isItem ? SCALE_NUM : 1f;
			iconTrans.FindChild("SprX").SetLocalScaleXY(scale, scale);
			iconTrans.FindChild("SprNum0").SetLocalScaleXY(scale, scale);
			iconTrans.FindChild("SprNum1").SetLocalScaleXY(scale, scale);
			iconTrans.FindChild("SprNum2").SetLocalScaleXY(scale, scale);
			iconTrans.FindChild("SprNum3").SetLocalScaleXY(scale, scale);
			iconTrans.FindChild("SprNum4").SetLocalScaleXY(scale, scale);

			// Places the multiplication sign one digit step left of the leading digit. For an item
			// with a count of 250 at scale 1.5, it sits at 66 - 150 + 60 = -24, while SprNum2 sits
			// at 66 - 60 = 6.
			float xPosX = 66f - 100f * scale;
			if (rewardNum < 10)
			{
				xPosX += 80f * scale;
			}
			else if (rewardNum < 100)
			{
				xPosX += 60f * scale;
			}
			else if (rewardNum < 1000)
			{
				xPosX += 40f * scale;
			}
			else if (rewardNum < 10000)
			{
				xPosX += 20f * scale;
			}
			iconTrans.FindChild("SprX").SetLocalPosX(xPosX);
			iconTrans.FindChild("SprNum0").SetLocalPosX(66f - 0f * scale);
			iconTrans.FindChild("SprNum1").SetLocalPosX(66f - 20f * scale);
			iconTrans.FindChild("SprNum2").SetLocalPosX(66f - 40f * scale);
			iconTrans.FindChild("SprNum3").SetLocalPosX(66f - 60f * scale);
			iconTrans.FindChild("SprNum4").SetLocalPosX(66f - 80f * scale);
			iconTrans.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, (int)COMMAND.RANKING_REWARD - index * (int)COMMAND.RANKING_REWARD_ITEM - slot);
		}
	}
	/// <summary>
	/// Masks the screen, hides every part of this list and opens the detail panel. The panel's
	/// return button sends INFO_RETURN back to this screen, which undoes all three steps.
	/// </summary>
	private void OpenItemInformation(CContainerData containerData, bool isQualityRandom, bool isPropertyRandom)
	{
		CUIScreenMask.Push();
		CUIScreenMask.SetActive(false);
		uiPartsList.ForEach(go => go.SetActive(false));
		itemInfo = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.ITEM_INFORMATION) as CUIItemInformation;
		CUIItemInformation.Description infoDescription = new CUIItemInformation.Description(containerData, isQualityRandom, isPropertyRandom).EnableReturn(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, (int)COMMAND.INFO_RETURN).SetHeaderBasePosY(566f);
		itemInfo.Create(infoDescription);
	}
	/// <summary>
	/// On the point tab, scrolls in proportion to how many tiers are achieved. For example, 10
	/// point tiers with 3 achieved give 1 / 6 * 3 = 0.5. The ranking tab always starts at the top.
	/// </summary>
	private float GetInitScrollbarValue()
	{
		if (currentType == TYPE.POINT)
		{
			uint huntPoint = CValiableDataMgr.HUNT_REQUEST.GetHuntRequestPoint();
			int pointNum = 0;
			int achievedNum = 0;
			for (int i = 0; i < bonusDataList.Count; i++)
			{
				CBonusData bonusData = bonusDataList[i];
				if (bonusData.eType == TYPE.POINT)
				{
					CFixedHuntPointRewardData rewardData = CGameData.GetFixedHuntPointRewardData(bonusData.nID);
					if (rewardData == null)
					{
						continue;
					}
					if (huntPoint >= rewardData.thresholdPoint)
					{
						achievedNum++;
					}
					pointNum++;
				}
			}
			// Four or fewer point rows start at 0.
			if (pointNum <= 4)
			{
				return 0f;
			}
			float value = 1f / (pointNum - 4) * achievedNum;
			return value;
		}
		return 0f;
	}
}
