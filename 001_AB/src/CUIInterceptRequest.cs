/*
 * Fills and runs a main-menu panel for the current intercept quest. Create looks up the quest and
 * its target monster, then shows the monster image, name, level and count, the LP cost, the first
 * clear reward and the time left. A click on the intercept button goes through OnClick to
 * ExecuteCheck. ExecuteCheck may stop the request with an LP dialog or a container dialog;
 * otherwise it raises CHECK_OK through the UI manager. InitSub must run before Create or
 * UpdateLimitTime, because it caches the time label they write to.
 */
using UnityEngine;

public class CUIInterceptRequest : CUIParts {
	/// <summary>
	/// Only INTERCEPT is handled here; any other ID, including HELP (10), is ignored.
	/// </summary>
	public override void OnClick(int userId) {
		switch(userId) {
			case (int)COMMAND.INTERCEPT:
				ExecuteCheck();
				break;
		}
	}

	/// <summary>
	/// The base setup runs first, and then the time label is found under uiParts.
	/// </summary>
	public override void InitSub() {
		base.InitSub();

		//timer用
		lblLblLimitTime = uiParts.transform.FindChild("LblLimitTime").GetComponent<UILabel>();
	}
	
	public override void ExecuteAnimIn() {
		SetAnimationSlideRight(true, uiParts);
	}
	
	public override void ExecuteAnimOut() {
		SetAnimationSlideRight(false, uiParts);
	}
	//---------------------------
	public override bool enableTouch{
		// There is only a setter, and it switches both buttons together. The buttons are found by
		// PARTS index, so uiPartsList must follow the enum order.
		set{
			//依頼ボタン
			CUIMenuButtonController buttonScript_Enter = uiPartsList[(int)PARTS.INTERCEPT_BUTTON].GetComponent<CUIMenuButtonController>();
			buttonScript_Enter.SetEnableTouch(value);
			//ヘルプボタン
			buttonScript_Enter = uiPartsList[(int)PARTS.HELP_BUTTON].GetComponent<CUIMenuButtonController>();
			buttonScript_Enter.SetEnableTouch(value);
		}
	}

	//---------------

	public void Create(Description description) {
		//--monster---------------------
		int questID = CGameData.GetDevelopmentData().GetInterceptQuestID();
		CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(questID);
		// If the quest is missing, the ID is logged, an assert fires and the panel is left
		// unfilled; a missing monster is handled the same way below.
		if(fixedQuestData == null) {
			Debug.Log("questID "+ questID);
			Global.Assert(false);
			return;
		}
		int monsterID = fixedQuestData.conditionTargetID;
		CFixedMonsterData fixedMonsterData = CGameData.GetFixedMonsterData(monsterID);
		if(fixedMonsterData == null) {
			Debug.Log("monsterID " + monsterID);
			Global.Assert(false);
			return;
		}

		UITexture textureMonster = uiParts.transform.FindChild("StlMonster").GetComponent<UITexture>();
		CSingleton<CUIMonsterStlManager>.Instance.SetupTexture(textureMonster, fixedMonsterData.modelID);

		UILabel lblMonsterName = uiParts.transform.FindChild("LblMonsterNameNum").GetComponent<UILabel>();
		// The rank counts from zero, so a rank of 2 shows as "Lv3". The text after " x" is the
		// current intercept progress.
		lblMonsterName.text = fixedMonsterData.name + " Lv" + (fixedQuestData.GetMonsterRank(CGameData.IsExtendedQuestMode())+1)
							 + " x" + CGameData.GetDevelopmentData().GetInterceptProgress();

		//--LPcost---------------------
		int lpCost = fixedQuestData.GetLPCostAdjusted(CGameData.IsExtendedQuestMode());

		UILabel lblLpNum = uiParts.transform.FindChild("LblLPNum").GetComponent<UILabel>();
		lblLpNum.text = lpCost.ToString();
		//--reward---------------------
		CGameData.REWARD_CATEGORY rewardType = fixedQuestData.GetClearRewardType(0, CGameData.IsExtendedQuestMode());
		GameObject goRewardMoney = uiParts.transform.FindChild("RewardMoney").gameObject;
		GameObject goRewardItem = uiParts.transform.FindChild("RewardItem").gameObject;
		// Only reward slot 0 is read, and it decides which of the two reward groups is visible.
		if(rewardType == CGameData.REWARD_CATEGORY.ITEM) {
			goRewardMoney.SetActive(false);
			goRewardItem.SetActive(true);
			//現状は１アイテムのみ対応
			int rewardID = fixedQuestData.GetClearRewardValue(0, CGameData.IsExtendedQuestMode());
			CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData(rewardID);
			int itemID = fixedRewardData.regularItemID;
			CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);

			UITexture stlItem = goRewardItem.transform.FindChild("StlItem").GetComponent<UITexture>();
			CSingleton<CUIItemStlManager>.Instance.SetupTexture(stlItem, fixedItemData.stillID);
			
			UISprite sprItemRank = goRewardItem.transform.FindChild("SprItemRank").GetComponent<UISprite>();
			// The rank is padded to two digits, so rank 3 picks the sprite ending "_03".
			sprItemRank.spriteName = "90_mrk_rank_item_" + fixedItemData.rank.ToString("00");
			
			UILabel lblItemName = goRewardItem.transform.FindChild("LblItemName").GetComponent<UILabel>();
			lblItemName.text = fixedItemData.name;

			UILabel lblPropertyName = goRewardItem.transform.FindChild("LblPropertyName").GetComponent<UILabel>();
			// "なし" stays on the label unless the reward has a property above zero and both the
			// quality and property lookups succeed. Only the first property ID of the quality is
			// shown.
			lblPropertyName.text = "なし";

			if(fixedRewardData.property > 0) {
				CFixedQualityData fixedQualityData = CGameData.GetFixedQualityData(fixedRewardData.property);
				if(fixedQualityData != null) {
					int propertyDataID = fixedQualityData.arrayPropertyID[0];
					CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(propertyDataID);
					if(fixedPropertyData != null) {
						lblPropertyName.text = fixedPropertyData.name;
					}
				}
			}
			
		} else {//Money
			// Every category except ITEM comes here and shows the raw slot-0 reward value as a
			// number. Both ticket types use the same icon.
			goRewardMoney.SetActive(true);
			goRewardItem.SetActive(false);
			UISprite sprtIcon =  goRewardMoney.transform.FindChild("SprIcon").GetComponent<UISprite>();
			UILabel lblMoneyNum = goRewardMoney.transform.FindChild("LblMoneyNum").GetComponent<UILabel>();

			if(rewardType == CGameData.REWARD_CATEGORY.MONEY) {
				sprtIcon.spriteName = "10_icon_reward_money";
			} else if(rewardType == CGameData.REWARD_CATEGORY.GEM) {
				sprtIcon.spriteName = "10_icon_reward_diamond";
			} else if(rewardType == CGameData.REWARD_CATEGORY.GP) {
				sprtIcon.spriteName = "10_icon_reward_gp";
			} else if(rewardType == CGameData.REWARD_CATEGORY.LOTTRY_TICKET) {
				sprtIcon.spriteName = "90_icon_tktgacha_l";
			} else if(rewardType == CGameData.REWARD_CATEGORY.LP_TICKET) {
				sprtIcon.spriteName = "90_icon_tktgacha_l";
			} else {
				//おまけ枠？
				Global.Warn();
			}

			lblMoneyNum.text = fixedQuestData.GetClearRewardValue(0, CGameData.IsExtendedQuestMode()).ToString();
		}
		//-------------------
		UpdateLimitTime();

		// This one atlas supplies the base sprites for both buttons.
		UIAtlas uiAtlasMMEdit     = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMEdit");

		CUIMenuButtonController buttonScript_Enter = uiPartsList[(int)PARTS.INTERCEPT_BUTTON].GetComponent<CUIMenuButtonController>();
		buttonScript_Enter.SetPosition( 360f, 120f );
		buttonScript_Enter.SetSize( 300f, 144f );
		// Clicks from this button reach OnClick under MM_INTERCEPT_REQUEST with the INTERCEPT ID.
		buttonScript_Enter.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_INTERCEPT_REQUEST, (int)COMMAND.INTERCEPT);
		buttonScript_Enter.SetActiveBaseSprite( true );
		buttonScript_Enter.SetBaseSprite(uiAtlasMMEdit, "10_btn_gekitai_0", UISprite.Type.Simple);
		buttonScript_Enter.SetBatchNum(0); //set deptd
		buttonScript_Enter.SetState( CUIMenuButtonController.STATE.NORMAL );
		buttonScript_Enter.SetEnableTouch( true );
		buttonScript_Enter.AdjustDepthWidget( 2 );

		//--Help
		buttonScript_Enter = uiPartsList[(int)PARTS.HELP_BUTTON].GetComponent<CUIMenuButtonController>();
		buttonScript_Enter.SetPosition( 360f, 240f );
		buttonScript_Enter.SetSize( 300f, 96f );
		buttonScript_Enter.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_INTERCEPT_REQUEST, (int)COMMAND.HELP);
		buttonScript_Enter.SetActiveBaseSprite( true );
		buttonScript_Enter.SetBaseSprite(uiAtlasMMEdit, "10_btn_yousei_0", UISprite.Type.Simple);
		buttonScript_Enter.SetBatchNum(0); //set deptd
		buttonScript_Enter.SetState( CUIMenuButtonController.STATE.NORMAL );
		buttonScript_Enter.SetEnableTouch( true );
		buttonScript_Enter.AdjustDepthWidget( 2 );
		// The help button is fully set up but then hidden, and OnClick has no case for HELP.
		buttonScript_Enter.SetActive(false);//現状非表示
	}

	public void UpdateLimitTime() {
		System.TimeSpan timeSpan = CGameData.GetRemainTimeSpanInterceptData();
		// A negative time span means no time is left, so dashes are shown.
		if(timeSpan.Ticks < 0) {
			lblLblLimitTime.text = "ーー";
			return;
		}
		
		string msg = "残り";
		// TimeSpan.Hours is only the 0–23 hour part, so whole days are not shown. For example,
		// 1h5m shows "残り1時間05分", and 45 minutes shows "残り45分".
		if(timeSpan.Hours > 0) {
			msg += timeSpan.Hours + "時間";
		}
		msg += timeSpan.Minutes.ToString("00") + "分";

		lblLblLimitTime.text = msg;
	}

	
	private void ExecuteCheck() {
		//入手判定
		int questID = CGameData.GetDevelopmentData().GetInterceptQuestID();
		CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(questID);
		if(fixedQuestData == null) {
			Global.Assert(false);
			return;
		}
		// The LP check runs only when the intercept-challenge flag is set. It compares current LP
		// with the adjusted cost for the current quest mode. If neither the LP check nor the
		// container check stops the request, CHECK_OK is sent back through the UI manager.
		if(CGameData.GetDevelopmentData().GetFlag(CDevelopmentData.FLAG.INTERCEPT_CHALLENGE)
			&& CGameData.GetPlayerData().GetLP() < fixedQuestData.GetLPCostAdjusted(CGameData.IsExtendedQuestMode())) {
			//強制討伐＆LPが足りない
			msgDialogYesNo.OpenDialog( CMessageManager.GetMessage( MSG_ID.MENU_LPNOTENOUGH_CH, FONT_COLOR.NONE, true),
									   CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)COMMAND.LP_RECOVER, (int)COMMAND.LP_CANCEL,
										(userID)=>{
												// The dialog closes first, and the choice is acted
												// on in the close callback. For recovery, the return
												// target is set to the town main state of MM_EDIT
												// before moving to the shop's LP recovery state.
												// Cancel does nothing.
												msgDialogYesNo.CloseDialog(()=>{
												   if(userID == (int)COMMAND.LP_RECOVER) {
														CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_EDIT;
														CMainMenuSceneBase.returnState.state = (int)CMMTownScene.STATE.TOWN_MAIN;
														CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SHOP, (int)CMMShopScene.STATE.RECOVER_LP);
													}
												});
											}
									   );
		} else if(CGameData.GetPlayerData().GetContainerCapacity() < CValiableDataMgr.CONTAINER.LIST.Count) {
			//コンテナがMAX! // 素材も含めて
			msgDialog3.OpenDialogBtn(CMessageManager.GetMessage( MSG_ID.MENU_CONTENAFULL_CH, FONT_COLOR.NONE, true),
									   "90_btn_chougou_l_0", "90_btn_kakuchou_0", "90_btn_return_l_0",
									   CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)COMMAND.ITEM_MIX, 
									   (int)COMMAND.ITEM_ADD, (int)COMMAND.ITEM_CANCEL,
									   SE_ID.DECIDE, SE_ID.DECIDE, SE_ID.CANCEL01,
										(userID)=>{
												// This container dialog opens when the container
												// capacity is below the count of CONTAINER.LIST.
												// Like the LP dialog, it acts only after it has
												// closed.
												msgDialog3.CloseDialog(()=>{
													if(userID == (int)COMMAND.ITEM_CANCEL) {
														//何もしない
													} else if(userID == (int)COMMAND.ITEM_MIX) {
														// Mixing moves to the MIX scene without setting a
														// return state.
														CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MIX);//早期補完
													} else {
														CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_EDIT;
														CMainMenuSceneBase.returnState.state = (int)CMMTownScene.STATE.TOWN_MAIN;
														// The shop gets the count needed for a container
														// expansion as its parameter, and it returns to the
														// town main state afterwards.
														CMainMenuSceneBase.returnState.parameter = CGameData.CalculateRequirementExpandContainerCount(0);
														CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SHOP, (int)CMMShopScene.STATE.EXPAND_CONTAINER);
													}
												});
											}
										);
		} else {
			//クリア
			CSingleton<CUIManager>.Instance.CallOnClick(CUIManager.UI_PARTS_ID.MM_INTERCEPT_REQUEST, (int)COMMAND.CHECK_OK);
		}
	}
	//---------------------------

	public class Description {
	}

	/// <summary>
	/// Several values overlap, for example INTERCEPT and LP_CANCEL are both 0. Each value is
	/// compared only in its own context: OnClick, the LP dialog callback or the container dialog
	/// callback.
	/// </summary>
	public enum COMMAND {
		CANCEL				= -1,
		INTERCEPT			= 0,
		CHECK_OK			= 1,
		HELP				= 10,
		LP_CANCEL			= 0,
		LP_RECOVER			= 1,
		ITEM_CANCEL			= 0,
		ITEM_MIX			= 1,
		ITEM_ADD			= 2,
		EQUIPCOST_NO		= 0,
		EQUIPCOST_YES		= 1,
	}

	/// <summary>
	/// These are indices into uiPartsList; the button parts are at 1 and 2.
	/// </summary>
	private enum PARTS {
		INTERCEPT_MAIN,
		INTERCEPT_BUTTON,
		HELP_BUTTON,
	}

	/// <summary>
	/// Set in InitSub and written by UpdateLimitTime.
	/// </summary>
	private UILabel lblLblLimitTime;
	/// <summary>
	/// Dialog helpers are created with the panel and reused for every check.
	/// </summary>
	private CUIUtl.CUIMsgDialogYesNo msgDialogYesNo = new CUIUtl.CUIMsgDialogYesNo();
	private CUIUtl.CUIMsgDialog3 msgDialog3 = new CUIUtl.CUIMsgDialog3();
}
