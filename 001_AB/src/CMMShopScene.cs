/*
 * Runs the main-menu shop as a state machine over STATE. Awake registers one creator per state,
 * and TransitionsStateWithOption applies that state's entry in stateOptionList before switching.
 * Each creator builds a screen part or a dialog whose click callback chooses the next state.
 * Purchases that need the server (LP recovery, container and friend expansion, pot addition,
 * limited packs) send a protocol and set serverState to WAIT; Update then polls
 * UpdateConnectingServer until a success callback sets SUCCESS, which moves on to the matching
 * result state. Failure callbacks share CB_COMMON_FAILURE, which shows an error dialog and then
 * either resends or returns to the title. localReturnState and returnState tell
 * TransitionsTopStateWithOption whether to resume a saved state, go back to the calling scene, or
 * show the shop list.
 */
#pragma warning disable 0168
#pragma warning disable 0219
using UnityEngine;
using System.Collections.Generic;
using System;
using MobageUnity;

/// <summary>
/// ショップメニュー
/// </summary>
public class CMMShopScene : CMainMenuSceneBase
{
	//　ステートオプション構造体
	class StateOption
	{
		/// <summary>
		/// Read by TransitionsStateWithOption on entry to a state: when true and a part is current,
		/// a handler that turns CUIScreenMask off is attached to that outgoing part's destroy
		/// callback.
		/// </summary>
		public bool deactiveScreenMask; // 接続中スクリーンマスクを非アクティブ化するか
		/// <summary>
		/// INVALID means leave serverState as it is on entry; any other value is written into
		/// serverState. Only SHOP carries NONE, so returning to the list resets the server status.
		/// </summary>
		public SERVER_STATE serverState; // サーバの状態

		public StateOption(bool _deactiveScreenMask, SERVER_STATE _serverState)
		{
			deactiveScreenMask = _deactiveScreenMask;
			serverState = _serverState;
		}
	};
	/// <summary>
	/// Indexed by (int)STATE, so the entries must stay in enum order and number STATE.NUM (31);
	/// inserting one out of place would give each later state its neighbour's options. Only SHOP,
	/// PURCHASE_GEM and PURCHASE_PACK_MAIN clear the mask, and these are the three states whose
	/// creators build a screen part rather than a message dialog.
	/// </summary>
	StateOption[] stateOptionList = { // 状態ごとのオプション設定
		new StateOption(true, SERVER_STATE.NONE), /* SHOP */
		new StateOption(true, SERVER_STATE.INVALID), /* PURCHASE_GEM */
		new StateOption(false, SERVER_STATE.INVALID), /* PURCHASE_BEGINNERS_PACK_PREPARE */
		new StateOption(false, SERVER_STATE.INVALID), /* PURCHASE_LIMITED_PACK_PREPARE */
		new StateOption(false, SERVER_STATE.INVALID), /* PURCHASE_PACK_LOAD_BANNER */
		new StateOption(true, SERVER_STATE.INVALID), /* PURCHASE_PACK_MAIN */
		new StateOption(false, SERVER_STATE.INVALID), /* PURCHASE_PACK_CONFIRM */
		new StateOption(false, SERVER_STATE.INVALID), /* PURCHASE_PACK_CONTAINER_MAX */
		new StateOption(false, SERVER_STATE.INVALID), /* PURCHASE_PACK_CONNECTING */
		new StateOption(false, SERVER_STATE.INVALID), /* PURCHASE_PACK_RESULT */
		new StateOption(false, SERVER_STATE.INVALID), /* PURCHASE_PACK_RESULT_CONTAINER */
		new StateOption(false, SERVER_STATE.INVALID), /* PURCHASE_PACK_RESULT_ITEM */
		new StateOption(false, SERVER_STATE.INVALID), /* PURCHASE_PACK_ERROR */
		new StateOption(false, SERVER_STATE.INVALID), /* RECOVER_LP */
		new StateOption(false, SERVER_STATE.INVALID), /* RECOVER_LP_CONNECTING */
		new StateOption(false, SERVER_STATE.INVALID), /* RECOVER_LP_RESULT */
		new StateOption(false, SERVER_STATE.INVALID), /* RECOVER_LP_MAX */
		new StateOption(false, SERVER_STATE.INVALID), /* RECOVER_LP_TICKET */
		new StateOption(false, SERVER_STATE.INVALID), /* EXPAND_CONTAINER */
		new StateOption(false, SERVER_STATE.INVALID), /* EXPAND_CONTAINER_CONNECTING */
		new StateOption(false, SERVER_STATE.INVALID), /* EXPAND_CONTAINER_RESULT */
		new StateOption(false, SERVER_STATE.INVALID), /* EXPAND_CONTAINER_MAX */
		new StateOption(false, SERVER_STATE.INVALID), /* EXPAND_FRIEND */
		new StateOption(false, SERVER_STATE.INVALID), /* EXPAND_FRIEND_CONNECTING */
		new StateOption(false, SERVER_STATE.INVALID), /* EXPAND_FRIEND_RESULT */
		new StateOption(false, SERVER_STATE.INVALID), /* EXPAND_FRIEND_MAX */
		new StateOption(false, SERVER_STATE.INVALID), /* ADD_POT */
		new StateOption(false, SERVER_STATE.INVALID), /* ADD_POT_CONNECTING */
		new StateOption(false, SERVER_STATE.INVALID), /* ADD_POT_RESULT */
		new StateOption(false, SERVER_STATE.INVALID), /* ADD_POT_MAX */
		new StateOption(false, SERVER_STATE.INVALID), /* GEM_SHORTAGE */
	};

	/// <summary>
	/// 実行時ステート
	/// </summary>
	public enum STATE
	{
		SHOP, /// ショップ
		PURCHASE_GEM, /// ジェム課金
		PURCHASE_BEGINNERS_PACK_PREPARE, /// パック課金:ビギナーズ準備
		PURCHASE_LIMITED_PACK_PREPARE, /// パック課金:期間限定準備
		PURCHASE_PACK_LOAD_BANNER, /// バナー読込
		PURCHASE_PACK_MAIN, /// 課金メイン
		PURCHASE_PACK_CONFIRM, /// 課金確認
		PURCHASE_PACK_CONTAINER_MAX, /// 装備数限界
		PURCHASE_PACK_CONNECTING, /// 課金通信中
		PURCHASE_PACK_RESULT, /// 課金結果 
		PURCHASE_PACK_RESULT_CONTAINER, /// 課金結果:装備数増加
		PURCHASE_PACK_RESULT_ITEM, /// 課金結果:パック購入
		PURCHASE_PACK_ERROR, /// 課金エラー
		RECOVER_LP, /// LP回復
		RECOVER_LP_CONNECTING, /// LP回復通信中
		RECOVER_LP_RESULT, /// LP回復結果
		RECOVER_LP_MAX, /// LP回復上限
		RECOVER_LP_TICKET, /// LPチケット回復
		EXPAND_CONTAINER, /// 装備拡張
		EXPAND_CONTAINER_CONNECTING, /// 装備拡張通信中
		EXPAND_CONTAINER_RESULT, /// 装備拡張結果
		EXPAND_CONTAINER_MAX, /// 装備拡張上限
		EXPAND_FRIEND, /// 友達枠拡張
		EXPAND_FRIEND_CONNECTING, /// 友達枠拡張通信中
		EXPAND_FRIEND_RESULT, /// 友達枠拡張結果
		EXPAND_FRIEND_MAX, /// 友達枠拡張上限
		ADD_POT, /// まますぽポット
		ADD_POT_CONNECTING, /// まますぽポット通信中
		ADD_POT_RESULT, /// まますぽポット結果
		ADD_POT_MAX, /// まますぽポット上限
		GEM_SHORTAGE, /// ジェム不足
		/// <summary>
		/// NUM counts the real states and bounds both createStateFuncs and stateOptionList; INVALID
		/// lies past it and marks "no saved state" in localReturnState.
		/// </summary>
		NUM,
		INVALID,
		/// <summary>
		/// TOP aliases SHOP and is what OnClickShop stores in returnState.state before leaving for
		/// another scene.
		/// </summary>
		TOP = SHOP,
	};
	
	/// <summary>
	/// コマンド
	/// </summary>
	enum COMMAND
	{
		/// <summary>
		/// Button ids for the message dialogs. They are negative, so they never equal the 0–12
		/// userIds that the shop list sends to OnClickShop.
		/// </summary>
		OK = -2000,
		YES = -2001,
		NO = -2002,
		ERROR = -2003,
		/// <summary>
		/// TICKET is the id of the middle button in the three-button LP dialog built by
		/// CreateRecoverLP.
		/// </summary>
		TICKET = -2004,
	};
	
	/// <summary>
	/// 構成要素
	/// </summary>
	public enum PARTS
	{
		/// <summary>
		/// Indices into mainParts.uiPartsList; CreateShop reads slot NOAH_BTN (3) to wire the
		/// banner button.
		/// </summary>
		LIST, /// メインパーツ
		BEGINNER, /// パック:ビギナーズずかん
		LIMITED_SHOP, /// パック:期間限定３点セット
		NOAH_BTN, /// Noahボタン
	};

	// 規約
	bool legalOpened = false;

	// オファー
	bool offerOpened = false;
	
	//　サーバの状態
	SERVER_STATE serverState = SERVER_STATE.NONE;
	
	//　サーバの状態
	enum SERVER_STATE
	{
		/// <summary>
		/// INVALID is the first value, so a default SERVER_STATE is INVALID, and in stateOptionList
		/// it means "don't change". UpdateConnectingServer asserts if it sees INVALID or NONE while
		/// a connecting state is polling.
		/// </summary>
		INVALID,
		NONE,
		WAIT, // 待機中
		SUCCESS, // 成功
		ERROR_CONNECTING, // 通信エラー
		ERROR_CRITICAL, // 致命的なエラー
	};

	// ローカルリターンステート
	STATE localReturnState = STATE.INVALID;

	// バナー
	int packId = -1;

	// LPチケット使用
	bool isUseLPTicket = false;

	// 増築した足したコンテナの数
	int packExpandContainerNum = 0;

	//========================================================================================
	
	//　OK付きメッセージ担当
	CUIUtl.CUIMsgDialogOK msgDialogOK = new CUIUtl.CUIMsgDialogOK();

	//　OK/NG付きメッセージ担当
	CUIUtl.CUIMsgDialogYesNo msgDialogYesNo = new CUIUtl.CUIMsgDialogYesNo();

	//========================================================================================

	/// <summary>
	/// 初期化します
	/// </summary>
	void Awake()
	{
		// The Add calls must follow STATE order, because a creator's position in the list equals
		// its state number. For example, position 17 (RECOVER_LP_TICKET) gets
		// CreateRecoverLPTicketConnecting, which sends the ticket request as soon as that state is
		// entered.
		createStateFuncs = new List<System.Action>();
		createStateFuncs.Add(CreateShop);
		createStateFuncs.Add(CreatePurchaseGem);
		createStateFuncs.Add(CreatePurchaseBeginnersPackPrepare);
		createStateFuncs.Add(CreatePurchaseLimitedPackPrepare);
		createStateFuncs.Add(CreatePurchasePackLoadBanner);
		createStateFuncs.Add(CreatePurchasePackMain);
		createStateFuncs.Add(CreatePurchasePackConfirm);
		createStateFuncs.Add(CreatePurchasePackContainerMax);
		createStateFuncs.Add(CreatePurchasePackConnecting);
		createStateFuncs.Add(CreatePurchasePackResult);
		createStateFuncs.Add(CreatePurchasePackResultContainer);
		createStateFuncs.Add(CreatePurchasePackResultItem);
		createStateFuncs.Add(CreatePurchasePackError);
		createStateFuncs.Add(CreateRecoverLP);
		createStateFuncs.Add(CreateRecoverLPConnecting);
		createStateFuncs.Add(CreateRecoverLPResult);
		createStateFuncs.Add(CreateRecoverLPMax);
		createStateFuncs.Add(CreateRecoverLPTicketConnecting);
		createStateFuncs.Add(CreateExpandContainer);
		createStateFuncs.Add(CreateExpandContainerConnecting);
		createStateFuncs.Add(CreateExpandContainerResult);
		createStateFuncs.Add(CreateExpandContainerMax);
		createStateFuncs.Add(CreateExpandFriend);
		createStateFuncs.Add(CreateExpandFriendConnecting);
		createStateFuncs.Add(CreateExpandFriendResult);
		createStateFuncs.Add(CreateExpandFriendMax);
		createStateFuncs.Add(CreateAddPot);
		createStateFuncs.Add(CreateAddPotConnecting);
		createStateFuncs.Add(CreateAddPotResult);
		createStateFuncs.Add(CreateAddPotMax);
		createStateFuncs.Add(CreateGemShortage);
		// Guards the one-creator-per-state rule: adding a STATE value without adding its creator
		// trips this assert.
		Global.Assert(createStateFuncs.Count == (int)STATE.NUM);
		base.Awake();
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// The base update runs first, and the shop logic below runs after it on every frame.
		base.Update();

		// オファーが閉じられた
		if(offerOpened && CNoahSingleton<CNoahMgr>.instance.OFFER_CLOSE == true)
		{
			// The reward is queried once per close: offerOpened is cleared at the end of this
			// block, so an OFFER_CLOSE flag that stays true has no effect until the banner opens
			// another offer.
			bool rewardFlag = NoahUnity.Noah.Instance.GetRewardFlag();
			if(rewardFlag == true)
			{
				int rewardNum = NoahUnity.Noah.Instance.GetRewardNum();
				if(rewardNum > 0)
				{
					// VisitReward通信を行う
					SendShopNoah();
					// Centres the reward view horizontally at the top of the screen; with
					// Screen.width 1080 and a reward width of 400, x = (1080 - 400) / 2 = 340 and
					// y = 0.
					Vector2 rewardSize = NoahUnity.Noah.Instance.GetRewardSize();
					CNoahMgr.NoahShowRewardView(NoahUnity.Noah.RewardEffect.REWARD_EFFECT_NORMAL, (Screen.width - rewardSize.x)/2, 0);
				}
			}
			offerOpened = false;
		}


		// ダイアログ操作中でなければ抜ける
		if(msgDialogOK.IsOpenDialog() == false && msgDialogYesNo.IsOpenDialog() == false)
		{
			// The state switch runs only while neither message dialog is open. An error dialog
			// opened by CB_COMMON_FAILURE therefore stops the polling until the player closes it
			// and a resend sets WAIT again.
			switch(currentState)
			{
			// ジェム課金パーツの終了
			case (int)STATE.PURCHASE_GEM:
				// The gem part finishes on its own. Once it reports IsEnd and no scene load is
				// running, its destroy callback is set to re-enable the main command and player
				// info. This assignment must come before the transition, because
				// TransitionsStateWithOption may append a mask handler with +=, and assigning
				// afterwards would drop that handler.
				if (mainParts != null && !CSceneManager.Instance.isLoading() && mainParts.IsEnd())
				{
					mainParts.callbackDestroyFunc = () =>
					{
						CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
						CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo(false);
					};
					TransitionsTopStateWithOption();
				}
				break;

			case (int)STATE.PURCHASE_PACK_LOAD_BANNER:
				// The banner load is polled every frame until CBannerStillLLoader reports it has
				// finished.
				UpdatePurchasePackLoadBanner();
				break;

			case (int)STATE.PURCHASE_PACK_CONNECTING:
				// Each connecting state waits on serverState and names the result state to enter
				// when the success callback has set SUCCESS.
				UpdateConnectingServer(STATE.PURCHASE_PACK_RESULT);
				break;

			case (int)STATE.RECOVER_LP_CONNECTING:
			// RECOVER_LP_TICKET has no separate connecting state: its creator sends the ticket
			// request, and the same state then waits here.
			case (int)STATE.RECOVER_LP_TICKET:
				UpdateConnectingServer(STATE.RECOVER_LP_RESULT);
				break;

			case (int)STATE.EXPAND_CONTAINER_CONNECTING:
				UpdateConnectingServer(STATE.EXPAND_CONTAINER_RESULT);
				break;

			case (int)STATE.EXPAND_FRIEND_CONNECTING:
				UpdateConnectingServer(STATE.EXPAND_FRIEND_RESULT);
				break;

			case (int)STATE.ADD_POT_CONNECTING:
				UpdateConnectingServer(STATE.ADD_POT_RESULT);
				break;
			}
		}
	}

	/// <summary>
	/// 生成時の処理
	/// </summary>
	public override void Create()
	{
		// Shows the shared player info, command bar and shop background, sets the narration, and
		// then enters the first state.
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
		
		CSingleton<CMainMenuManager>.Instance.SetUIBG(CUIBgStlManager.BG.SHOP);
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);

		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_ONE));

		// A startState of -1 means the shop was opened normally. Any other value means another
		// scene jumped straight into a state such as RECOVER_LP, and in that case
		// TransitionsTopStateWithOption sends the player back to that scene instead of the shop
		// list.
		if (startState == -1)
		{
			TransitionsStateWithOption(STATE.SHOP);
		}
		else
		{
			TransitionsStateWithOption((STATE)startState);
		}
	}
	
	/// <summary>
	/// 停止時の処理
	/// </summary>
	public override void Destroy()
	{
		// Re-enables the main command and player info that CreatePurchaseGem disables, so leaving
		// the scene during a gem purchase does not leave them disabled.
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo(false);

		base.Destroy();
	}
	
	/// <summary>
	/// 強制なステート遷移、戻ります
	/// </summary>
	public override void ForceTransitionsTop()
	{
		// Goes straight to SHOP and ignores both localReturnState and returnState.
		TransitionsStateWithOption(STATE.SHOP);
	}

	/// <summary>
	/// サーバの状態による処理
	/// </summary>
	void UpdateConnectingServer(STATE success)
	{
		// Called every frame by Update while a connecting state is current. It moves on only on
		// SUCCESS; every other value keeps the state as it is.
		switch(serverState)
		{
		case SERVER_STATE.INVALID:
		case SERVER_STATE.NONE:
			Global.Assert(false);
			break;
			
		case SERVER_STATE.WAIT:
			break;
			
		case SERVER_STATE.SUCCESS:
			TransitionsStateWithOption(success);
			break;
			
		case SERVER_STATE.ERROR_CONNECTING:
		// Errors keep the current state. The error dialog from CB_COMMON_FAILURE decides what
		// follows: a resend sets WAIT again, and a critical error returns to the title.
		case SERVER_STATE.ERROR_CRITICAL:
			break;
			
		default:
			Global.Assert(false);
			break;
		}
	}

	// ショップ
	void CreateShop()
	{
		// Builds the shop list and routes its button clicks to OnClickShop.
		CUIMMShop uiparts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SHOP) as CUIMMShop;
		mainParts = uiparts;
		mainParts.callbackOnClickFunc = OnClickShop;

		// The header is added to mainParts.uiPartsList, so mainParts has to be assigned first;
		// SetupHeader asserts otherwise.
		SetupHeader();

		try
		{
			if(mainParts.uiPartsList[(int)PARTS.NOAH_BTN] != null)
			{
				// The scene object is found by name after removing the "(Clone)" suffix that Unity
				// adds to instantiated objects. Its SprBase child's CUIOnClick then gets userId
				// 12, so a click on the banner takes the Noah branch of OnClickShop.
				GameObject choice = GameObject.Find(mainParts.uiPartsList[(int)PARTS.NOAH_BTN].name.Replace("(Clone)", string.Empty));
				if(choice != null)
				{
					choice.transform.FindChild("SprBase").GetComponent<CUIOnClick>().userId = 12; 
				}
			}
		}
		catch(System.NullReferenceException e)
		{
			// A null anywhere in this lookup chain (for example a missing SprBase child) is caught
			// here and reported through an assert instead of stopping CreateShop.
			if(e.Message != null)
			{
				Global.Assert(false, e.Message);
			}
		}	
	}
	
	void OnClickShop(int userId)
	{
		if (mainParts == null)
		{
			return;
		}

		// The dialogs turn on the screen mask through SetupMask, and clicks that arrive while it
		// is active are dropped.
		if (CUIScreenMask.IsActive())
		{
			return;
		}

		// 規約・オファーが開いていない
		if(legalOpened == false && offerOpened == false)
		{
			// ゲーム内通貨ボタン
			if (userId == 0)
			{
				// The gem button opens the gem shop only when CNetMgr.MONETIZATION is on.
				// Otherwise it shows a closed message, and that dialog's finish callback does
				// nothing.
				if(CNetMgr.MONETIZATION == true)
				{
					TransitionsStateWithOption(STATE.PURCHASE_GEM);
				}
				else
				{
					this.msgDialogOK.OpenDialog(
						CMessageManager.GetMessage(MSG_ID.SYSTEM_GEMSHOP_CLOSE),
						 CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
						 (int)COMMAND.ERROR,
						 ((int dialogUserId) => // ok registered by OpenDialog
							{
								this.msgDialogOK.CloseDialog(
									((Action)(() => // finish registered by CloseDialog
										{
											/* nop */
										}))
								, true);
							}));
				}
			}
			// ビギナーズずかう
			else if (userId == 1)
			{
				// Both pack buttons go through a prepare state that picks packId before the banner
				// is loaded.
				TransitionsStateWithOption(STATE.PURCHASE_BEGINNERS_PACK_PREPARE);
			}
			// 期間限定3点セット
			else if (userId == 2)
			{
				TransitionsStateWithOption(STATE.PURCHASE_LIMITED_PACK_PREPARE);
			}
			// ティファナのお店
			else if (userId == 3)
			{
				// Before switching to another main-menu scene, returnState records this scene and
				// its TOP state.
				CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_SHOP;
				CMainMenuSceneBase.returnState.state = (int)STATE.TOP;
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_TIFANA_STORE);
			}
			// 勲章交換所
			else if (userId == 4)
			{
				CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_SHOP;
				CMainMenuSceneBase.returnState.state = (int)STATE.TOP;
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_MEDAL_EXCHANGE);
			}
			// LPを回復する
			else if (userId == 5)
			{
				TransitionsStateWithOption(STATE.RECOVER_LP);
			}
			// 装備数を増やす
			else if (userId == 6)
			{
				TransitionsStateWithOption(STATE.EXPAND_CONTAINER);
			}
			// 友達枠を増やす
			else if (userId == 7)
			{
				TransitionsStateWithOption(STATE.EXPAND_FRIEND);
			}
			// ヴァルハラ増築
			else if (userId == 8)
			{
				TransitionsStateWithOption(STATE.ADD_POT);
			}
			// パメラのお店
			else if (userId == 9)
			{
				CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_SHOP;
				CMainMenuSceneBase.returnState.state = (int)STATE.TOP;
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_PAMELA_STORE);
			}

			// QP_EXCHANGE
			else if(userId == 11)
			{
				CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_SHOP;
				CMainMenuSceneBase.returnState.state = (int)STATE.TOP;
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_QP_EXCHANGE);
			}
			
			// 利用規約
			else if (userId == 10)
			{
				// While legalOpened is true, every shop button is ignored; the close delegate
				// passed to openDocument resets it.
				MobageJPService.openDocument(
					0, 
					delegate() {
						legalOpened = false;
					});
				legalOpened = true; // "規約を開く
			}
			// noahバナー
			else if(userId == 12)
			{
				// An offer is shown only when the manager is ready and an offer is flagged.
				// OFFER_CLOSE is reset first, so the check in Update reacts only to this offer
				// closing.
				if(CNoahSingleton<CNoahMgr>.instance.IsReady() && CNoahMgr.NoahGetOfferFlag()){
					CNoahSingleton<CNoahMgr>.instance.OFFER_CLOSE = false;

					offerOpened = true;
					CNoahMgr.NoahOffer();
				}
				Debug.Log("Noah Offer Clicked.");
			}
			else
			{
				// Any userId not handled above trips an assert and changes nothing.
				Global.Assert(false);
			}
		}
	}
	
	// ダイアグラム課金
	void CreatePurchaseGem()
	{
		// While the gem part is open, the main command and player info are disabled. They are
		// turned back on by the destroy callback set in Update, or by Destroy.
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(true);
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo(true);

		CUIMMShopPurchaseGem uiparts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_GEM) as CUIMMShopPurchaseGem;
		mainParts = uiparts;
		mainParts.callbackOnClickFunc = OnClickPurchaseGem;
	}
	
	void OnClickPurchaseGem(int userId)
	{
		// The gem part is not driven by clicks here; Update polls its IsEnd instead.
		if (mainParts == null)
		{
			return;
		}
	}

	// ビギナーズパック
	void CreatePurchaseBeginnersPackPrepare()
	{
		// The chosen packId stays set through LOAD_BANNER, MAIN and CONFIRM, and it is also read
		// by PackCost, SendPurchasePack and the success callback.
		packId = GetBeginnersPackID();
		Global.Assert(CGameData.IsPurchaseLimitedIDValid(packId));
		TransitionsStateWithOption(STATE.PURCHASE_PACK_LOAD_BANNER);
	}

	// 期間限定パック
	void CreatePurchaseLimitedPackPrepare()
	{
		// Same flow as the beginners pack, but the id comes from the dated limited-sale search.
		packId = GetLimitedPackID();
		Global.Assert(CGameData.IsPurchaseLimitedIDValid(packId));
		TransitionsStateWithOption(STATE.PURCHASE_PACK_LOAD_BANNER);
	}

	// バナー:ロード開始
	void CreatePurchasePackLoadBanner()
	{
		// An invalid id (for example -1 when no pack matched) asserts and then shows the pack
		// error dialog instead of loading a banner.
		if ( ! CGameData.IsPurchaseLimitedIDValid(packId))
		{
			Global.Assert(CGameData.IsPurchaseLimitedIDValid(packId));
			TransitionsStateWithOption(STATE.PURCHASE_PACK_ERROR);
			return;
		}
		
		// The loader is reset and only this pack's banner is queued. UpdatePurchasePackLoadBanner
		// then calls Load until it returns false.
		CBannerStillLLoader.Initialize();
		if (CGameData.IsPurchaseLimitedIDValid(packId))
		{
			CBannerStillLLoader.Add(packId);
		}
	}

	// バナー:ロード待機
	void UpdatePurchasePackLoadBanner()
	{
		if ( ! CBannerStillLLoader.Load())
		{
			// Load returning false means loading has ended, and the purchase screen is opened.
			TransitionsStateWithOption(STATE.PURCHASE_PACK_MAIN);
		}
	}

	// パック:課金画面
	void CreatePurchasePackMain()
	{
		CUIMMShopPurchasePack uiparts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_PACK) as CUIMMShopPurchasePack;
		// The purchase part is given the pack id and its gem cost, both read from the fixed
		// limited-shop data.
		uiparts.Create(new CUIMMShopPurchasePack.Description(packId, PackCost()));
		mainParts = uiparts;
		mainParts.callbackOnClickFunc = OnClickPurchasePackMain;
	}

	// パック:課金画面
	void OnClickPurchasePackMain(int userId)
	{
		if (mainParts == null)
		{
			return;
		}

		// ゲーム内通貨を買い物
		if (userId == 0)
		{
			// ジェムが足りない
			if (CGameData.GetPlayerData().GetVirtualMoney() < PackCost())
			{
				// Saved so that when the player buys gems from GEM_SHORTAGE, the flow comes back
				// to this pack screen afterwards.
				localReturnState = STATE.PURCHASE_PACK_MAIN;
				TransitionsStateWithOption(STATE.GEM_SHORTAGE);
			}
			// ジェムが足りている
			else
			{	
				// 購入可能か確認
				bool canBuy = true;
				// The sale window is checked again at the moment of purchase. Missing data asserts
				// and counts as not buyable.
				CFixedPurchaseLimitedData data = CGameData.GetFixedPurchaseLimitedData(packId);
				if (data == null)
				{
					Global.Assert(false);
					canBuy = false;
				}
				else
				{
					DateTime limited = CGameData.GetCurrentTime();
					// For category 0 the deadline is the player's ENTRY_TIME plus term days; for
					// example, with term 7 the pack can be bought only until seven days after
					// entry. Other categories use their parsed endTime, and the pack must still be
					// strictly before that moment.
					if (data.category == 0)
					{
						limited = CNetMgr.ENTRY_TIME.AddDays(data.term); // AddDaysは元のデータを書き換えているわけではありませんので大丈夫です
					}
					else
					{
						limited = STimeStamp.Parse(data.endTime);
					}
					canBuy = limited > CGameData.GetCurrentTime();
				}

				if (canBuy)
				{
					TransitionsStateWithOption(STATE.PURCHASE_PACK_CONFIRM);
				}
				else
				{
					TransitionsStateWithOption(STATE.PURCHASE_PACK_ERROR);
				}
			}
		}
		// 課金をキャンセルしてトップへ
		else if (userId == 1)
		{
			// Cancelling releases the banner loader before leaving the pack screen.
			CBannerStillLLoader.Terminate();
			TransitionsTopStateWithOption();
		}
	}
	
	// パック:課金確認
	void CreatePurchasePackConfirm()
	{
		// The confirmation shows the pack cost and includes the legal link; clicks are ignored
		// while that link is open.
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_LIMITEDSHOP_YN, PackCost());
		CUIMsgDialog_Panel parts = OpenYesNoDialog(msg, true);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickPurchasePackConfirm;
	}
	
	// パック:課金確認
	void OnClickPurchasePackConfirm(int userId)
	{
		if (mainParts == null)
		{
			return;
		}

		CUIMsgDialog_Panel dialog = mainParts as CUIMsgDialog_Panel;
		if (dialog.IsOpenLegal())
		{
			return;
		}

		// はい
		if (userId == (int)COMMAND.YES)
		{
			// Example: with a maximum of 200, a current capacity of 195 and a pack that adds 10,
			// the total is 205 > 200, so the purchase stops at CONTAINER_MAX. Packs that add no
			// containers skip this check.
			int containerCapacityMax = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_CONTAINER_CAPACITY).intValue;
			int containerNum = CGameData.GetPlayerData().GetContainerCapacity() + PackContainerEffect();
			if (0 < PackContainerEffect() && containerCapacityMax < containerNum)
			{
				TransitionsStateWithOption(STATE.PURCHASE_PACK_CONTAINER_MAX);
			}
			else
			{
				TransitionsStateWithOption(STATE.PURCHASE_PACK_CONNECTING);
			}
		}
		// いいえ
		else if (userId == (int)COMMAND.NO)
		{
			// Declining returns to the pack screen rather than the top, so the player can choose
			// again.
			TransitionsStateWithOption(STATE.PURCHASE_PACK_MAIN);
		}
	}

	// パック:限界装備
	void CreatePurchasePackContainerMax()
	{
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_LIMITEDSHOP_MAX_CONTANINER_CAPACITY);
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickPurchasePackContainerMax;
	}

	// パック:限界装備
	void OnClickPurchasePackContainerMax(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		// The OK button returns to the pack screen, where the player can cancel.
		CUIMsgDialog_Panel dialog = mainParts as CUIMsgDialog_Panel;
		if (dialog.IsOpenLegal())
		{
			return;
		}
		
		if (userId == (int)COMMAND.OK)
		{
			TransitionsStateWithOption(STATE.PURCHASE_PACK_MAIN);
		}
	}
		
	// パック:課金通信
	void CreatePurchasePackConnecting()
	{
		// Sends the purchase request; Update then polls in PURCHASE_PACK_CONNECTING until the
		// success callback sets SUCCESS.
		SendPurchasePack();
	}
	
	// パック:課金結果
	void CreatePurchasePackResult()
	{
		// packExpandContainerNum is set by CB_PURCHASE_PACK_SUCCESS. If it is above zero, the
		// capacity dialog is shown before the item dialog; otherwise only the item dialog is
		// shown.
		if (0 < packExpandContainerNum)
		{
			TransitionsStateWithOption(STATE.PURCHASE_PACK_RESULT_CONTAINER);
		}
		else
		{
			TransitionsStateWithOption(STATE.PURCHASE_PACK_RESULT_ITEM);
		}
	}

	// パック:課金結果:装備増加
	void CreatePurchasePackResultContainer()
	{
		// The "before" value is rebuilt by subtracting the gain from the updated capacity; for
		// example, 110 - 10 shows a change from 100 to 110.
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_BUY_CONTAINER_CAPACITY_DONE, (CGameData.GetPlayerData().GetContainerCapacity() - packExpandContainerNum), CGameData.GetPlayerData().GetContainerCapacity());
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickPurchasePackResultContainer;
	}

	// パック:課金結果:装備増加
	void OnClickPurchasePackResultContainer(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		if (userId == (int)COMMAND.OK)
		{
			TransitionsStateWithOption(STATE.PURCHASE_PACK_RESULT_ITEM);
		}
	}
	
	// パック:課金結果:パック購入
	void CreatePurchasePackResultItem()
	{
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_LIMITEDSHOP_BUY);
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickPurchasePackResultItem;
	}
	
	// パック:課金結果
	void OnClickPurchasePackResultItem(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		if (userId == (int)COMMAND.OK)
		{
			// TransitionsTopStateWithOption chooses between a saved state, the calling scene and
			// the shop list.
			TransitionsTopStateWithOption();
		}
	}

	// パック:課金エラー
	void CreatePurchasePackError()
	{	
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_LIMITEDSHOP_CANNNOTBUY);
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickPurchasePackError;
	}
	
	// パック:課金結果
	void OnClickPurchasePackError(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		if (userId == (int)COMMAND.OK)
		{
			TransitionsTopStateWithOption();
		}
	}
	
	// 回復
	
	// LP回復
	void CreateRecoverLP()
	{
		// Players holding at least one ticket get a three-button dialog (gems, ticket, return);
		// everyone else gets a yes/no gem dialog. The ticket message receives the gem cost, a use
		// of 1 ticket, and the number of tickets held.
		if (0 < CGameData.GetPlayerData().GetLPTicket())
		{
			string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_LP_TICKET_RECOVER, RecoverLPCost(), 1, CGameData.GetPlayerData().GetLPTicket());
			CUIMsgDialog_Panel parts = Open3ButtonDialog(msg, "90_btn_gem_0", "90_btn_ticket_0", "90_btn_return_l_0", (int)COMMAND.YES, (int)COMMAND.TICKET, (int)COMMAND.NO, true);
			mainParts = parts;
			mainParts.callbackOnClickFunc = OnClickRecoverLP;
		}
		else
		{
			string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_LP_RECOVER, RecoverLPCost());
			CUIMsgDialog_Panel parts = OpenYesNoDialog(msg, true);
			mainParts = parts;
			mainParts.callbackOnClickFunc = OnClickRecoverLP;
		}
	}
	
	// LP回復:課金確認
	void OnClickRecoverLP(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		CUIMsgDialog_Panel dialog = mainParts as CUIMsgDialog_Panel;
		if (dialog.IsOpenLegal())
		{
			return;
		}
		
		// はい
		if (userId == (int)COMMAND.YES)
		{
			// Full LP is checked before the gem balance, so a player at maximum LP sees the limit
			// message even if short of gems.
			if (CGameData.IsMaxLP())
			{
				TransitionsStateWithOption(STATE.RECOVER_LP_MAX);
			}
			else if (CGameData.GetPlayerData().GetVirtualMoney() < RecoverLPCost())
			{
				// The LP dialog is saved as the state to resume after the gem shop.
				localReturnState = STATE.RECOVER_LP;
				TransitionsStateWithOption(STATE.GEM_SHORTAGE);
			}
			else
			{
				TransitionsStateWithOption(STATE.RECOVER_LP_CONNECTING);
			}

		}
		// いいえ
		else if (userId == (int)COMMAND.NO)
		{
			TransitionsTopStateWithOption();
		}
		// チケット
		else if (userId == (int)COMMAND.TICKET)
		{
			// The ticket route checks only the LP limit and not the gem balance.
			if (CGameData.IsMaxLP())
			{
				TransitionsStateWithOption(STATE.RECOVER_LP_MAX);
			}
			else
			{
				TransitionsStateWithOption(STATE.RECOVER_LP_TICKET);
			}
		}
	}
	
	// LP回復:課金通信
	void CreateRecoverLPConnecting()
	{
		// Sends the gem-paid recovery and marks the result as a non-ticket one.
		SendRecoverLP();
	}


	// LP回復:チケット:課金通信
	void CreateRecoverLPTicketConnecting()
	{
		// Entered as RECOVER_LP_TICKET, a state that both sends here and is polled by Update.
		SendRecoverLPUseTicket();
	}
	
	// LP回復:課金結果
	void CreateRecoverLPResult()
	{
		// isUseLPTicket was set by whichever send function ran, and it picks the message: one
		// ticket used, or the gem cost.
		string msg = isUseLPTicket ? CMessageManager.GetMessage(MSG_ID.MENU_SHOP_LP_TICKET_RECOVER_DONE, 1) : CMessageManager.GetMessage(MSG_ID.MENU_SHOP_LP_RECOVER_DONE, RecoverLPCost());
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickRecoverLPResult;
	}
	
	// LP回復:課金結果
	void OnClickRecoverLPResult(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		// This OK dialog has only one button, so any click returns toward the top.
		TransitionsTopStateWithOption();
	}
	
	// LP回復:上限
	void CreateRecoverLPMax()
	{
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_MAX_LP_ALERT);
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickRecoverLPMax;
	}
	
	// LP回復:上限
	void OnClickRecoverLPMax(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		TransitionsTopStateWithOption();
	}
	
	// 装備拡張:コンテナ
	void CreateExpandContainer()
	{
		// Cost and gain are both multiplied by ShopCount, so a count passed in through
		// returnState.parameter scales the offer.
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_BUY_CONTAINER_CAPACITY, ExpandContainerCost(), ExpandContainerEffect(), CGameData.GetPlayerData().GetContainerCapacity());
		CUIMsgDialog_Panel parts = OpenYesNoDialog(msg, true);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickExpandContainer;
	}

	// 装備拡張:コンテナ
	void OnClickExpandContainer(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		CUIMsgDialog_Panel dialog = mainParts as CUIMsgDialog_Panel;
		if (dialog.IsOpenLegal())
		{
			return;
		}
		
		// はい
		if (userId == (int)COMMAND.YES)
		{
			// The capacity limit is checked before the gem balance. Example: maximum 200, capacity
			// 195, gain 10 gives 205 > 200, so the player goes to EXPAND_CONTAINER_MAX.
			if (CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_CONTAINER_CAPACITY).intValue < (CGameData.GetPlayerData().GetContainerCapacity() + ExpandContainerEffect()))
			{
				TransitionsStateWithOption(STATE.EXPAND_CONTAINER_MAX);
			}
			else if (CGameData.GetPlayerData().GetVirtualMoney() < ExpandContainerCost())
			{
				localReturnState = STATE.EXPAND_CONTAINER;
				TransitionsStateWithOption(STATE.GEM_SHORTAGE);
			}
			else
			{
				TransitionsStateWithOption(STATE.EXPAND_CONTAINER_CONNECTING);
			}
		}
		// いいえ
		else if (userId == (int)COMMAND.NO)
		{
			TransitionsTopStateWithOption();
		}
	}
	
	// 装備拡張:コンテナ:課金通信
	void CreateExpandContainerConnecting()
	{
		SendExpandContainer();
	}
	
	// 装備拡張:コンテナ:課金結果
	void CreateExpandContainerResult()
	{
		// The "before" value subtracts ExpandContainerEffect, which reads ShopCount again.
		// returnState is cleared only later in TransitionsTopStateWithOption, so this uses the
		// same count that was sent.
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_BUY_CONTAINER_CAPACITY_DONE, (CGameData.GetPlayerData().GetContainerCapacity() - ExpandContainerEffect()), CGameData.GetPlayerData().GetContainerCapacity());
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickExpandContainerResult;
	}
	
	// 装備拡張:コンテナ:課金結果
	void OnClickExpandContainerResult(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		TransitionsTopStateWithOption();
	}
	
	// 装備拡張:コンテナ:上限
	void CreateExpandContainerMax()
	{
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_MAX_CONTANINER_CAPACITY);
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickExpandContainerMax;
	}
	
	// 装備拡張:コンテナ:上限
	void OnClickExpandContainerMax(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		TransitionsTopStateWithOption();
	}
	
	// 装備拡張:フレンド
	void CreateExpandFriend()
	{
		// The message shows the total friend capacity, while the limit check in
		// OnClickExpandFriend uses only the added part.
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_BUY_FRIEND_CAPACITY, ExpandFriendCost(), ExpandFriendEffect(), CGameData.GetFriendCapacity());
		CUIMsgDialog_Panel parts = OpenYesNoDialog(msg, true);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickExpandFriend;
	}

	// 装備拡張:フレンド
	void OnClickExpandFriend(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		CUIMsgDialog_Panel dialog = mainParts as CUIMsgDialog_Panel; 
		if (dialog.IsOpenLegal())
		{
			return;
		}
		
		// はい
		if (userId == (int)COMMAND.YES)
		{
			// The added capacity plus the new gain must not exceed MAX_FRIEND_CAPACITY_ADD; the
			// total friend capacity is not part of this check.
			if (CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_FRIEND_CAPACITY_ADD).intValue < (CGameData.GetAddFriendCapacity() + ExpandFriendEffect()))
			{
				TransitionsStateWithOption(STATE.EXPAND_FRIEND_MAX);
			}
			else if (CGameData.GetPlayerData().GetVirtualMoney() < ExpandFriendCost())
			{
				localReturnState = STATE.EXPAND_FRIEND;
				TransitionsStateWithOption(STATE.GEM_SHORTAGE);
			}
			else
			{
				TransitionsStateWithOption(STATE.EXPAND_FRIEND_CONNECTING);
			}
		}
		// いいえ
		else if (userId == (int)COMMAND.NO)
		{
			TransitionsTopStateWithOption();
		}
	}
	
	// 装備拡張:フレンド:課金通信
	void CreateExpandFriendConnecting()
	{
		SendExpandFriend();
	}
	
	// 装備拡張:フレンド:課金結果
	void CreateExpandFriendResult()
	{
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_BUY_FRIEND_DONE, (CGameData.GetFriendCapacity() - ExpandFriendEffect()), CGameData.GetFriendCapacity());
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickExpandFriendResult;
	}
	
	// 装備拡張:フレンド:課金結果
	void OnClickExpandFriendResult(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		TransitionsTopStateWithOption();
	}
	
	// 装備拡張:フレンド:上限
	void CreateExpandFriendMax()
	{
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_MAX_FRIEND_CAPACITY);
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickExpandFriendMax;
	}
	
	// 装備拡張:フレンド:上限
	void OnClickExpandFriendMax(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		TransitionsTopStateWithOption();
	}

	// ヴァルハラ増築
	void CreateAddPot()
	{
		// 上限に達している
		if (CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MIXPOT_MAX).intValue < (CGameData.GetMixDataPossessionNum() + AddPotEffect()))
		{
			// The pot limit is checked on entry, before any dialog. For example, with MIXPOT_MAX 5
			// and 5 pots held, 5 + 1 = 6 > 5, so the limit message is shown directly.
			TransitionsStateWithOption(STATE.ADD_POT_MAX);
		}
		// 上限に達していない
		else
		{
			string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_KAMA_YN, AddPotCost());
			CUIMsgDialog_Panel parts = OpenYesNoDialog(msg, true);
			mainParts = parts;
			mainParts.callbackOnClickFunc = OnClickAddPot;
		}
	}

	// ヴァルハラ増築
	void OnClickAddPot(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		CUIMsgDialog_Panel dialog = mainParts as CUIMsgDialog_Panel; 
		if (dialog.IsOpenLegal())
		{
			return;
		}
		
		// はい
		if (userId == (int)COMMAND.YES)
		{
			// Only gems are checked here, because CreateAddPot has already checked the limit.
			if (CGameData.GetPlayerData().GetVirtualMoney() < AddPotCost())
			{
				localReturnState = STATE.ADD_POT;
				TransitionsStateWithOption(STATE.GEM_SHORTAGE);
			}
			else
			{
				TransitionsStateWithOption(STATE.ADD_POT_CONNECTING);
			}
		}
		// いいえ
		else if (userId == (int)COMMAND.NO)
		{
			TransitionsTopStateWithOption();
		}
	}

	// ヴァルハラ増築
	void CreateAddPotConnecting()
	{
		SendAddPot();
	}
	
	// ヴァルハラ増築:課金結果
	void CreateAddPotResult()
	{
		// The message shows one less than the updated count as the "before" value, for example 3
		// to 4.
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_KAMA_FIN_NAR, (CGameData.GetMixDataPossessionNum() - AddPotEffect()), CGameData.GetMixDataPossessionNum());
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickAddPotResult;
	}
	
	// ヴァルハラ増築:課金結果
	void OnClickAddPotResult(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		TransitionsTopStateWithOption();
	}
	
	// ヴァルハラ増築:上限
	void CreateAddPotMax()
	{
		string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_KAMA_MAX_NAR);
		CUIMsgDialog_Panel parts = OpenOKDialog(msg);
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickAddPotMax;
	}
	
	// ヴァルハラ増築:上限
	void OnClickAddPotMax(int userId)
	{
		if (mainParts == null)
		{
			return;
		}
		
		TransitionsTopStateWithOption();
	}
	
	// ジェム不足
	void CreateGemShortage()
	{
		CUIMsgDialog_Panel parts = null;
		// With monetization on, the shortage dialog asks whether to buy gems and has no legal
		// link. Otherwise a plain OK notice is shown.
		if(CNetMgr.MONETIZATION == true)
		{
			string msg = CMessageManager.GetMessage(MSG_ID.MENU_SHOP_VIRTUAL_MONEY_SHORTAGE);
			parts = OpenYesNoDialog(msg, false);
		}
		else
		{
			string msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_VIRTUAL_MONEY_SHORTAGE);
			parts=OpenOKDialog(msg);
		}
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickGemShortage;
	}
	
	// ジェム不足
	void OnClickGemShortage(int userId)
	{
		if (mainParts == null)
		{
			return;
		}

		if(CNetMgr.MONETIZATION == true)
		{
			// ジェム買いに行く
			if (userId == (int)COMMAND.YES)
			{
				// localReturnState is kept, so when the gem part ends, Update's call to
				// TransitionsTopStateWithOption resumes the saved state, such as RECOVER_LP.
				TransitionsStateWithOption(STATE.PURCHASE_GEM);
			}
			else if (userId == (int)COMMAND.NO)
			{
				// Declining drops the saved state, so the top transition goes to the calling scene
				// or to the shop list.
				localReturnState = STATE.INVALID;
				TransitionsTopStateWithOption();
			}
		}
		else
		{
			// Without monetization there is no gem shop to go to, so the saved state is dropped on
			// OK.
			localReturnState = STATE.INVALID;
			TransitionsTopStateWithOption();
		}
	}
	
	// 状態遷移
	void TransitionsStateWithOption(STATE state)
	{
		// Values at or above NUM (NUM, INVALID) assert and do nothing, which keeps the index
		// within stateOptionList.
		if (state < STATE.NUM)
		{
			// 設定によってはスクリーンマスクを解除
			StateOption option = stateOptionList[(int)state];
			if (option.deactiveScreenMask && mainParts != null)
			{
				if (mainParts.callbackDestroyFunc != null)
				{
					// += keeps any handler that is already set, such as the one Update sets when
					// the gem part ends, so both handlers run on destroy.
					mainParts.callbackDestroyFunc += () => { CUIScreenMask.SetActive(false); };
				}
				else
				{
					mainParts.callbackDestroyFunc = () => { CUIScreenMask.SetActive(false); };
				}
			}
			
			// サーバの待機設定
			if (option.serverState != SERVER_STATE.INVALID)
			{
				// Only SHOP writes here (NONE); the send functions set WAIT themselves.
				serverState = option.serverState;
			}
			
			// ステートを切り替えます
			TransitionsState((int)state);
		}
		else
		{
			Global.Assert(false);
		}
	}
	
	// トップに遷移
	void TransitionsTopStateWithOption()
	{
		// ローカルステートがあれば
		if (localReturnState != STATE.INVALID)
		{
			// A saved state wins over every other choice and is used once: it is cleared right
			// after the transition.
			Global.Assert(localReturnState < STATE.NUM); // 変なのが渡ってきたかもしれません
			TransitionsStateWithOption(localReturnState);
			localReturnState = STATE.INVALID;
		}
		// ローカルステートがないなら、他の画面からきたなら戻る
		else if (
			startState == (int)STATE.PURCHASE_GEM || // ジェム課金から
			startState == (int)STATE.PURCHASE_BEGINNERS_PACK_PREPARE || // ビギナーズロトパック準備から
			startState == (int)STATE.PURCHASE_LIMITED_PACK_PREPARE || // 限定ロトパック準備から
			startState == (int)STATE.RECOVER_LP || // LP回復から
			startState == (int)STATE.EXPAND_CONTAINER || // 装備スロット拡張から
			startState == (int)STATE.EXPAND_FRIEND || // フレンド拡張から
			startState == (int)STATE.ADD_POT // まますぽポットから
			)
		{
			// The shop was entered directly into a purchase state from another scene, so the
			// player goes back to the recorded scene and state and returnState is cleared. If no
			// valid record exists, it asserts and stays where it is.
			if (CMainMenuSceneBase.returnState.IsValid())
			{
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CMainMenuSceneBase.returnState.scene, CMainMenuSceneBase.returnState.state);
				CMainMenuSceneBase.returnState.Clear();	
			}
			else
			{
				Global.Assert(false);
			}
		}

		// その他からならショップに戻る
		else
		{
			// Every other route, including a normal visit, ends on the shop list.
			TransitionsStateWithOption(STATE.SHOP);
		}
	}
	
	// 購入数
	int ShopCount()
	{
		// The returnState parameter, when it is valid and not -1, sets the purchase count;
		// otherwise the count is 1. For example, a parameter of 3 with a costValue of 50 makes
		// ExpandContainerCost return 150.
		return (CMainMenuSceneBase.returnState.IsValid() && (CMainMenuSceneBase.returnState.parameter != -1)) ? (CMainMenuSceneBase.returnState.parameter) : 1;
	}

	// LP回復データ
	CFixedPurchaseServiceData RecoverLPData()
	{
		// The fixed price and effect entry for LP recovery; the cost is not scaled by ShopCount.
		return CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.RECOVER_LP);
	}
	
	// LP回復:ジェム消費量
	int RecoverLPCost()
	{
		return RecoverLPData().costValue;
	}

	// LP回復:効果値
	int RecoverLPEffect()
	{
		return RecoverLPData().effectValue;
	}
	
	// 装備拡張:コンテナ:データ
	CFixedPurchaseServiceData ExpandContainerData()
	{
		return CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.EXPAND_CONTAINER);
	}
	
	// 装備拡張:コンテナ:ジェム消費量
	int ExpandContainerCost()
	{
		// Scaled cost: costValue × ShopCount.
		return ExpandContainerData().costValue * ShopCount();
	}

	// 装備拡張:コンテナ:効果値
	int ExpandContainerEffect()
	{
		// Scaled gain: effectValue × ShopCount, which is used both in the limit checks and in the
		// before/after messages.
		return ExpandContainerData().effectValue * ShopCount();
	}
	
	// 装備拡張:フレンドデータ
	CFixedPurchaseServiceData ExpandFriendData()
	{
		return CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.EXPAND_FRIEND);
	}
	
	// 装備拡張:フレンド:ジェム消費量
	int ExpandFriendCost()
	{
		return ExpandFriendData().costValue * ShopCount();
	}

	// 装備拡張:フレンド:効果値
	int ExpandFriendEffect()
	{
		return ExpandFriendData().effectValue * ShopCount();
	}

	// ヴァルハラ増築:データ
	CFixedPotData AddPotData()
	{
		// Holding 3 pots looks up the data for pot 4, which is the one being bought.
		int data_num = CGameData.GetMixDataPossessionNum() + 1; // たされるものであり、所持数に1を足したものが次の増築数
		return CGameData.GetFixedPotData(data_num);
	}
	
	// ヴァルハラ増築:ジェム消費量
	int AddPotCost()
	{
		return AddPotData().gemPrice;
	}

	// ヴァルハラ増築:効果値
	int AddPotEffect()
	{
		// ヴァルハラは1から増えない
		return 1;
	}

	// ビギナーズパックIDを取得
	static int GetBeginnersPackID()
	{
		// Returns the first index that is present, flagged visible and still inside its per-player
		// term, or -1 if there is none.
		for (int i = 0; i < CGameData.GetFixedPurchaseLimitedDataNum(); ++i)
		{
			CFixedPurchaseLimitedData data = CGameData.GetFixedPurchaseLimitedData(i);
			if (data == null)
			{
				continue;
			}
			// Bit i of LIMITED_SHOP_FLAG controls pack i; for example, a flag of 0b101 makes packs
			// 0 and 2 visible and hides pack 1.
			if (((CNetMgr.LIMITED_SHOP_FLAG >> i) & 0x1) != 1) // 見えていないフラグ
			{
				continue;
			}
			// Only category 0 counts as a beginners pack; its deadline is ENTRY_TIME plus term
			// days, and the current time must be strictly before it.
			if (data.category == 0)
			{
				DateTime current = CGameData.GetCurrentTime();
				DateTime limited = CNetMgr.ENTRY_TIME.AddDays(data.term);
				if (current < limited)
				{
					return i;
				}
			}
		}

		// Returning -1 makes IsPurchaseLimitedIDValid fail, so CreatePurchasePackLoadBanner sends
		// the player to PURCHASE_PACK_ERROR.
		Global.Assert(false); // ここに来たらおかしい
		return -1; // -1を返す
	}

	// 期間限定パックIDを取得
	static int GetLimitedPackID()
	{
		for (int i = 0; i < CGameData.GetFixedPurchaseLimitedDataNum(); ++i)
		{
			CFixedPurchaseLimitedData data = CGameData.GetFixedPurchaseLimitedData(i);
			if (data == null)
			{
				continue;
			}
			// Category 0 packs are skipped here, and the visibility flag is not consulted.
			if (data.category == 0)
			{
				continue;
			}
			DateTime start = STimeStamp.Parse(data.startTime);
			DateTime limited = STimeStamp.Parse(data.endTime);
			DateTime current = CGameData.GetCurrentTime();
			// The window includes both ends, so a pack is found from its start time up to and
			// including its end time.
			if (start <= current && current <= limited)
			{
				return i;
			}
		}

		Global.Assert(false); // ここに来たらおかしい
		return -1; // -1を返す
	}
	
	// 支払うジェムの数を取得
	int PackCost()
	{
		// For an invalid packId this asserts and returns 0.
		if (CGameData.IsPurchaseLimitedIDValid(packId))
		{
			CFixedPurchaseLimitedData data = CGameData.GetFixedPurchaseLimitedData(packId);
			return data.cost;
		}
		Global.Assert(CGameData.IsPurchaseLimitedIDValid(packId));
		Global.Assert(false);
		return 0;
	}

	// 増加する収納数を取得
	int PackContainerEffect()
	{
		// The number of container slots the pack adds, used in the capacity check in
		// OnClickPurchasePackConfirm; 0 for an invalid packId.
		if (CGameData.IsPurchaseLimitedIDValid(packId))
		{
			CFixedPurchaseLimitedData data = CGameData.GetFixedPurchaseLimitedData(packId);
			return data.container;
		}
		Global.Assert(false);
		return 0;
	}

	// ヘッダ
	void SetupHeader()
	{
		// The shared header prefab is instantiated under the 2D UI root with this scene's caption
		// sprite and then recorded in mainParts.uiPartsList.
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject obj = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(obj);
		CUIMainHeader.Description desc = new CUIMainHeader.Description("08_caption_00");//各パーツで使うスプライト名を渡す
		mainHeader = obj.GetComponent<CUIMainHeader>();
		mainHeader.Create(desc);

		if (mainParts != null)
		{
			mainParts.uiPartsList.Add(obj);
		}
		else
		{
			Global.Assert(false, "mainPartsが作られていないのにヘッダの指定が行われています");
		}
	}
	
	/// <summary>
	/// はい/いいえのメッセージを開きます。
	/// </summary>
	CUIMsgDialog_Panel OpenYesNoDialog(string msg, bool isLegal)
	{
		// A yes/no panel at the centre. The legal variant adds a legal link, and the click
		// handlers ignore presses while IsOpenLegal is true.
		CUIMsgDialog_Panel parts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
		CUIMsgDialog_Panel.Description desc
			= new CUIMsgDialog_Panel.Description()
			.Position(new Vector2(0, 0))
				.SetupDialogYesNo(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)COMMAND.YES, (int)COMMAND.NO)
				.Msg(msg)
				.MsgPivot(UIWidget.Pivot.TopLeft)
				.AnimIn(UI.ANIM_IN.OPEN)
				.AnimOut(UI.ANIM_OUT.CLOSE);
		if (isLegal)
		{
			desc.SetupLegalDialog(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL);
		}
		parts.Create(desc);
		// Every dialog opener turns on the mask after creating its panel.
		SetupMask();
		return parts;
	}

	/// <summary>
	/// OKのメッセージを開きます
	/// </summary>
	CUIMsgDialog_Panel OpenOKDialog(string msg)
	{
		// A single-OK panel that always reports COMMAND.OK.
		CUIMsgDialog_Panel parts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
		CUIMsgDialog_Panel.Description desc
			= new CUIMsgDialog_Panel.Description()
			.Position(new Vector2(0, 0))
				.SetupDialogOK(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)COMMAND.OK)
				.Msg(msg)
				.MsgPivot(UIWidget.Pivot.TopLeft)
				.AnimIn(UI.ANIM_IN.OPEN)
				.AnimOut(UI.ANIM_OUT.CLOSE);
		parts.Create(desc);
		SetupMask();
		return parts;
	}

	/// <summary>
	/// ３ボタンのダイアログを開く
	/// </summary>
	CUIMsgDialog_Panel Open3ButtonDialog(string msg, string btnSprite0, string btnSprite1, string btnSprite2, int btnId0, int btnId1, int btnId2, bool isLegal)
	{
		// ボタンごとの効果音の指定
		SE_ID se0 = (btnId0 == (int)COMMAND.NO) ? SE_ID.CANCEL01 : SE_ID.DECIDE;
		// Each button plays the cancel sound if its id is COMMAND.NO and the decide sound
		// otherwise; in the LP dialog that gives decide, decide and cancel.
		SE_ID se1 = (btnId1 == (int)COMMAND.NO) ? SE_ID.CANCEL01 : SE_ID.DECIDE;
		SE_ID se2 = (btnId2 == (int)COMMAND.NO) ? SE_ID.CANCEL01 : SE_ID.DECIDE;

		// ダイアログの指定
		CUIMsgDialog_Panel parts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
		CUIMsgDialog_Panel.Description desc
			= new CUIMsgDialog_Panel.Description()
			.Position(new Vector2(0, 0))
				.SetupDialogSel3Btn(btnSprite0, btnSprite1, btnSprite2, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, btnId0, btnId1, btnId2, se0, se1, se2)
				.Msg(msg)
				.MsgPivot(UIWidget.Pivot.TopLeft)
				.AnimIn(UI.ANIM_IN.OPEN)
				.AnimOut(UI.ANIM_OUT.CLOSE);
		if (isLegal)
		{
			desc.SetupLegalDialog(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL);
		}
		parts.Create(desc);
		SetupMask();
		return parts;
	}

	/// <summary>
	/// 画面のタッチ無効化
	/// </summary>
	void SetupMask()
	{
		// A half-transparent black mask at depth 99 blocks touches behind the dialog and makes
		// OnClickShop drop clicks. It is removed only by the destroy handler added for states
		// whose deactiveScreenMask is true.
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetDepth(99);
		CUIScreenMask.SetColorColorMask(new Color(0.0f, 0.0f, 0.0f, 0.5f));
	}

	//　ショップをプロトコルを送る
	void SendShopProtocol(int commandId, int count, bool isTicket, CProtocolMgr.CallBackProtocol success, CProtocolMgr.CallBackProtocol failure)
	{
		// The shared shop request carries the service id, a count and the ticket flag; every shop
		// service other than limited packs goes through here.
		S_SEND_SHOP_COMMAND_DATA protocol = new S_SEND_SHOP_COMMAND_DATA();
		protocol.COMMAND_ID = commandId;
		protocol.COUNT = count;
		protocol.USE_TICKET = isTicket;

		// The callbacks are registered before Send, so the reply finds its handlers.
		CProtocolMgr.RegCallBack(E_PROTO.SHOP_COMMAND, success, failure);
		CProtocolMgr.Send(E_PROTO.SHOP_COMMAND, protocol);
		
		// WAIT makes UpdateConnectingServer hold until a callback sets SUCCESS or an error value.
		serverState = SERVER_STATE.WAIT;
	}
	
	// LP回復に送る
	void SendRecoverLP()
	{
		// The flag is recorded before sending so that CreateRecoverLPResult can choose its
		// message.
		isUseLPTicket = false;
		SendShopProtocol((int)DefsFixEnum.E_FIX_DEFS_SHOP.RECOVER_LP, 1, false, CB_RECOVER_LP_SUCCESS, CB_RECOVER_LP_FAILURE);
	}
	
	// LP回復:チケットで送る
	void SendRecoverLPUseTicket()
	{
		isUseLPTicket = true;
		SendShopProtocol((int)DefsFixEnum.E_FIX_DEFS_SHOP.RECOVER_LP, 1, true, CB_RECOVER_LP_TICKET_SUCCESS, CB_RECOVER_LP_TICKET_FAILURE);
	}
	
	// 装鹿拡張:コンテナに送る
	void SendExpandContainer()
	{
		// ドブは購入数も指定できるので指定する
		SendShopProtocol((int)DefsFixEnum.E_FIX_DEFS_SHOP.EXPAND_CONTAINER, ShopCount(), false, CB_EXPAND_CONTAINER_SUCCESS, CB_EXPAND_CONTAINER_FAILURE);
	}

	// 装備拡張:フレンドに送る
	void SendExpandFriend()
	{
		// ドブは購入数も指定できるので指定する
		SendShopProtocol((int)DefsFixEnum.E_FIX_DEFS_SHOP.EXPAND_FRIEND, ShopCount(), false, CB_EXPAND_FRIEND_SUCCESS, CB_EXPAND_FRIEND_FAILURE);
	}
	
	// ヴァルハラ増築
	void SendAddPot()
	{
		// ヴァルハラは1から増えない
		SendShopProtocol((int)DefsFixEnum.E_FIX_DEFS_SHOP.ADD_POT, 1, false, CB_ADD_POT_SUCCESS, CB_ADD_POT_FAILURE);
	}
	
	// 課金パックの送信
	void SendPurchasePack()
	{
		S_SEND_LIMITED_SHOP_DATA protocol = new S_SEND_LIMITED_SHOP_DATA();
		// The pack id is sent as a byte.
		protocol.LIMITED_SHOP_ID = (byte)packId;
		
		CProtocolMgr.RegCallBack(E_PROTO.LIMITED_SHOP, CB_PURCHASE_PACK_SUCCESS, CB_PURCHASE_PACK_FAILURE);
		CProtocolMgr.Send(E_PROTO.LIMITED_SHOP, protocol);
		serverState = SERVER_STATE.WAIT;
	}
	
	/// <summary>
	/// Noahサーバへ送る
	/// </summary>
	void SendShopNoah()
	{
		// The Noah visit request carries an empty JSON body.
		JSONPack protocol = new JSONPack();

		CProtocolMgr.RegCallBack(E_PROTO.SHOP_NOAH, CB_SHOP_NOAH_SUCCESS, CB_SHOP_NOAH_FAILURE);
		CProtocolMgr.Send(E_PROTO.SHOP_NOAH, protocol);
		serverState = SERVER_STATE.WAIT;
	}

	// 共通処理:失敗
	bool CB_COMMON_FAILURE(E_PROTO _proto, object _param, System.Action _protocolSender)
	{
		// Every failure callback forwards here with its own send function, which is used as the
		// retry action.
		string msg = string.Empty;
		
		// _paramがない:通信に失敗
		if (_param == null)
		{
			// A null reply means no response arrived. The error is marked ERROR_CONNECTING, so
			// closing the dialog resends the request.
			msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR);
			serverState = SERVER_STATE.ERROR_CONNECTING;
		}
		// _paramがある:結果エラー
		else
		{
			// The type of the reply is chosen by protocol, and its result code is turned into the
			// message shown.
			if(_proto == E_PROTO.LIMITED_SHOP)
			{	
				S_RECV_LIMITED_SHOP_DATA recv = _param as S_RECV_LIMITED_SHOP_DATA;
				msg = WebUtil.GetErrorString((int)_proto, recv.PROTO_RESULT);
			}
			else if(_proto == E_PROTO.SHOP_NOAH)
			{
				JSONPack recv = _param as JSONPack;
				msg = WebUtil.GetErrorString((int)_proto, recv.PROTO_RESULT);
			}
			else
			{
				S_RECV_SHOP_COMMAND_DATA recv = _param as S_RECV_SHOP_COMMAND_DATA;
				msg = WebUtil.GetErrorString((int)_proto, recv.PROTO_RESULT);
			}

			// A reply that carries an error result is treated as critical, and closing the dialog
			// returns to the title screen.
			serverState = SERVER_STATE.ERROR_CRITICAL;
		}
		
		msgDialogOK.OpenDialog(
			msg,
			CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
			(int)COMMAND.ERROR,
			((int userId) => // ok registered by OpenDialog
				{
					msgDialogOK.CloseDialog(
						((Action)(() => // finish registered by CloseDialog
							{
								// serverState is read when the dialog closes, not when it opens.
								if (serverState == SERVER_STATE.ERROR_CONNECTING) // リトライ
								{
									if (_protocolSender != null)
									{
										// The resend sets serverState back to WAIT, so the
										// connecting state keeps polling as if the request were
										// new.
										_protocolSender();
									}
									else
									{
										Global.Assert(false, "プロトコル" + _proto + "の送信関数が指定されていません");
									}
								}
								else // トップにリターン
								{
									CSingleton<CMainMenuManager>.Instance.ReturnTitle();
								}
							}))
					, true);
				}));
		
		// Always reports the failure as handled.
		return true;
	}
	//===========================================
	// RECOVER_LP
	//===========================================
	
	// RECOVERY_LP:成功
	bool CB_RECOVER_LP_SUCCESS(E_PROTO _proto, object _param)
	{
		// On success LP is set to the maximum and the gem balance is taken from the server reply;
		// setting SUCCESS moves Update on to RECOVER_LP_RESULT.
		S_RECV_SHOP_COMMAND_DATA recv = _param as S_RECV_SHOP_COMMAND_DATA;

		// LPを最大にセット
		CGameData.GetPlayerData().SetLP((byte)CGameData.GetMaxLP());

		// 仮想通貨のセット
		CGameData.GetPlayerData().SetVirtualMoney((uint)(recv.CURRENT_VIRTUAL_MONEY));

		serverState = SERVER_STATE.SUCCESS;
		Debug.Log ( "RECOVER_LP:Success");

		return true;
	}
	
	// RECOVERY_LP:失敗
	bool CB_RECOVER_LP_FAILURE(E_PROTO _proto, object _param)
	{
		CB_COMMON_FAILURE(_proto, _param, SendRecoverLP);
		Debug.Log ( "RECOVER_LP:Failure");
		return true;
	}

	//===========================================
	// RECOVER_LP_TICKET
	//===========================================

	// RECOVERY_LP_TICKET:成功
	bool CB_RECOVER_LP_TICKET_SUCCESS(E_PROTO _proto, object _param)
	{
		S_RECV_SHOP_COMMAND_DATA recv = _param as S_RECV_SHOP_COMMAND_DATA;
		
		// LPを最大にセット
		CGameData.GetPlayerData().SetLP((byte)CGameData.GetMaxLP());

		// チケット数をセット
		CGameData.GetPlayerData().SetLPTicket((ushort)recv.CURRENT_VIRTUAL_MONEY);

		serverState = SERVER_STATE.SUCCESS;
		Debug.Log ( "RECOVER_LP:Success");
		
		return true;
	}
	
	// RECOVERY_LP_TICKET:失敗
	bool CB_RECOVER_LP_TICKET_FAILURE(E_PROTO _proto, object _param)
	{
		CB_COMMON_FAILURE(_proto, _param, SendRecoverLPUseTicket);
		Debug.Log ( "RECOVER_LP:Failure");
		return true;
	}
	
	//===========================================
	// EXPAND_CONTAINER
	//===========================================
	
	// EXPAND_CONTAINER:成功
	bool CB_EXPAND_CONTAINER_SUCCESS(E_PROTO _proto, object _param)
	{
		// The new capacity comes from the server's CURRENT_NUM instead of being added locally, and
		// the gem balance is also replaced from the reply.
		S_RECV_SHOP_COMMAND_DATA recv = _param as S_RECV_SHOP_COMMAND_DATA;
		
		// コンテナ拡張
		CGameData.GetPlayerData().SetContainerCapacity((ushort)recv.CURRENT_NUM);

		// 仮想通貨のセット
		CGameData.GetPlayerData().SetVirtualMoney((uint)(recv.CURRENT_VIRTUAL_MONEY));

		serverState = SERVER_STATE.SUCCESS;
		Debug.Log ( "EXPAND_CONTAINER:Success");
		
		return true;
	}
	
	// EXPAND_CONTAINER:失敗
	bool CB_EXPAND_CONTAINER_FAILURE(E_PROTO _proto, object _param)
	{
		CB_COMMON_FAILURE(_proto, _param, SendExpandContainer);
		Debug.Log ( "EXPAND_CONTAINER:Failure");
		return true;
	}
	
	//===========================================
	// EXPAND_FRIEND
	//===========================================
	
	// EXPAND_FRIEND:成功
	bool CB_EXPAND_FRIEND_SUCCESS(E_PROTO _proto, object _param)
	{
		// Stores the server's count of extra friend slots and the new gem balance.
		S_RECV_SHOP_COMMAND_DATA recv = _param as S_RECV_SHOP_COMMAND_DATA;

		// フレンド拡張(実)
		CGameData.GetPlayerData().SetFriendCapacityExt((ushort)recv.CURRENT_NUM);

		// 仮想通貨のセット
		CGameData.GetPlayerData().SetVirtualMoney((uint)(recv.CURRENT_VIRTUAL_MONEY));

		serverState = SERVER_STATE.SUCCESS;
		Debug.Log ( "EXPAND_FRIEND:Success");
		
		return true;
	}
	
	// EXPAND_FRIEND:失敗
	bool CB_EXPAND_FRIEND_FAILURE(E_PROTO _proto, object _param)
	{
		CB_COMMON_FAILURE(_proto, _param, SendExpandFriend);
		Debug.Log ( "EXPAND_FRIEND:Failure");
		return true;
	}

	//===========================================
	// ADD_POT
	//===========================================
	
	// ADD_POT:成功
	bool CB_ADD_POT_SUCCESS(E_PROTO _proto, object _param)
	{
		// The server counts pots from 1, so CURRENT_NUM 4 marks client slot 3 as VACANT.
		S_RECV_SHOP_COMMAND_DATA recv = _param as S_RECV_SHOP_COMMAND_DATA;
		// ヴァルハラの増加
		CGameData.GetMixData(recv.CURRENT_NUM - 1).SetState(DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT); // サーバから来るのは 1..n だがClientの配列は 0..n-1

		// 仮想通貨のセット
		CGameData.GetPlayerData().SetVirtualMoney((uint)(recv.CURRENT_VIRTUAL_MONEY));

		serverState = SERVER_STATE.SUCCESS;
		Debug.Log ( "ADD_POT:Success");
		
		return true;
	}
	
	// ADD_POT:失敗
	bool CB_ADD_POT_FAILURE(E_PROTO _proto, object _param)
	{
		CB_COMMON_FAILURE(_proto, _param, SendAddPot);
		Debug.Log ( "ADD_POT:Failure");
		return true;
	}

	//===========================================
	// PURCHASE_PACK
	//===========================================
	
	/// <summary>
	///  PURCHASE_PACK:成功
	/// </summary>
	bool CB_PURCHASE_PACK_SUCCESS(E_PROTO _proto, object _param)
	{
		S_RECV_LIMITED_SHOP_DATA recv = _param as S_RECV_LIMITED_SHOP_DATA;
		
		// The gem cost is subtracted locally using the still-set packId, because only the
		// container capacity comes back in the reply.
		CGameData.GetPlayerData().SubVirtualMoney((uint)PackCost());
		int currentContainer = recv.CONTAINER_CAPACITY;
		// The gain is the server capacity minus the local one, for example 110 - 100 = 10;
		// CreatePurchasePackResult uses it to decide whether to show the capacity dialog.
		packExpandContainerNum = currentContainer - CGameData.GetPlayerData().GetContainerCapacity();
		CGameData.GetPlayerData().SetContainerCapacity((ushort)currentContainer);

		// GetBeginnersPackID reads this mask on the next beginners-pack prepare.
		CNetMgr.LIMITED_SHOP_FLAG = recv.LIMITED_SHOP_FLAG; // 完了通知後にビットが変わる場合がある

		// The present list is rebuilt from the reply fields, and PRESENT_RENEW_COUNT is set to the
		// number of entries in PRESENT_TIME.
		if(recv.PRESENT_AMOUNT != null)
		{
			// 書き換え
			S_RECV_PRESENT_LIST_DATA presentData = new S_RECV_PRESENT_LIST_DATA();
			
			presentData.PRESENT_AMOUNT = recv.PRESENT_AMOUNT;
			presentData.PRESENT_COMMENT = recv.PRESENT_COMMENT;
			presentData.PRESENT_NAME = recv.PRESENT_NAME;
			presentData.PRESENT_PARAM0 = recv.PRESENT_PARAM0;
			presentData.PRESENT_SERVER_TIME = recv.PRESENT_SERVER_TIME;
			presentData.PRESENT_SLOT_ID = recv.PRESENT_SLOT_ID;
			presentData.PRESENT_TABLE_ID = recv.PRESENT_TABLE_ID;
			presentData.PRESENT_TIME = recv.PRESENT_TIME;
			presentData.PRESENT_TYPE = recv.PRESENT_TYPE;
			
			CValiableDataMgr.PRESENT.Init(presentData);
			CNetMgr.PRESENT_RENEW_COUNT = recv.PRESENT_TIME.Length;
		}
		else
		{
			Global.Assert(false);
			Debug.Log ( "パック購入後のプレゼントボックスの更新に失敗しました");
		}

		// SUCCESS is set even when the present data is missing, so the purchase result dialogs
		// still follow.
		serverState = SERVER_STATE.SUCCESS;
		Debug.Log ( "PURCHASE_PACK:Success");

		return true;
	}

	/// <summary>
	/// PURCHASE_PACK:失敗
	/// </summary>
	bool CB_PURCHASE_PACK_FAILURE(E_PROTO _proto, object _param)
	{
		// A retry resends the same packId.
		CB_COMMON_FAILURE(_proto, _param, SendPurchasePack);
		Debug.Log ( "PURCHASE_PACK:Failure");

		return true;
	}

	//===========================================
	// SEND_SHOP_NOAH
	//===========================================

	/// <summary>
	///  SHOP_NOAH:成功
	/// </summary>
	bool CB_SHOP_NOAH_SUCCESS(E_PROTO _proto, object _param)
	{
		JSONPack recv = _param as JSONPack;

		// The present renew count comes from the reply. SUCCESS is set, but the shop list state is
		// not polled by Update.
		CNetMgr.PRESENT_RENEW_COUNT = recv.PROTO_PRESENT;

		serverState = SERVER_STATE.SUCCESS;
		Debug.Log ( "SHOP_NOAH:Success");
		
		return true;
	}
	
	/// <summary>
	/// SHOP_NOAH:失敗
	/// </summary>
	bool CB_SHOP_NOAH_FAILURE(E_PROTO _proto, object _param)
	{
		// A retry resends the Noah visit request.
		CB_COMMON_FAILURE(_proto, _param, SendShopNoah);
		Debug.Log ( "SHOP_NOAH:Failure");
		
		return true;
	}
};
