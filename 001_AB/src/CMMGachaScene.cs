/*
 * Runs the gacha menu scene as a state machine driven from Update. Awake registers one Create hook
 * per STATE, and on each frame the Update method of the current state decides when to move on. On
 * entry the scene works out which gacha IDs are live from fixed data and the current time, asks
 * the server which special gachas are really available, and loads the gacha banners. It then shows
 * a pending event, the tutorial or the top page. A button press passes container and currency
 * checks and a Yes/No confirmation; the request is stored in static fields, the scene waits for
 * the event manager, sends the LOTTERY request, writes the results into static lists and switches
 * to the gacha machine scene, with the shared serverState field gating both connecting states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// currentState, startState, mainParts, mainHeader, returnState, createStateFuncs and
/// TransitionsState are inherited from CMainMenuSceneBase, since this non-partial class reads them
/// without declaring them.
/// </summary>
public class CMMGachaScene : CMainMenuSceneBase
{
	// ==============================================
    //                      定数定義
    // ==============================================

	// SCENE 内部の状態
	public enum STATE
	{
		/// <summary>
		/// Awake adds the Create hooks in exactly this order, one per value, so a new state must be
		/// added here and in Awake at the same position.
		/// </summary>
		INITIALIZE = 0,
		INITIALIZE_CONNECTING,
		LOAD_BANNER,
		GACHA,
		GACHA_DETAIL,
		EVENT_CONNECTING,
		GACHA_CONNECTING,
		DIRECTION,
		LOAD_EVENT,
		EVENT,

		/// <summary>
		/// NUM counts the real states and is checked against the hook count in Awake; TOP is only
		/// an alias for GACHA and has no hook of its own.
		/// </summary>
		NUM,
		TOP = GACHA,
	}

	// 通信ステータス
	private enum SERVER_STATE
	{
		/// <summary>
		/// NONE before any request; WAIT while a request is in flight, which blocks a second send;
		/// SUCCESS from either success callback; ERROR_CONNECTING when a failure callback gets no
		/// payload and the request is resent; ERROR_CRITICAL when the server returned an error
		/// result, which ends at the title screen.
		/// </summary>
		NONE = 0,
		WAIT,
		SUCCESS,
		ERROR_CONNECTING,
		ERROR_CRITICAL,
	}

	//================================================================
	//チュートリアル ガチャ
	//================================================================

	//チュートリアルのタイプ
	private enum TUTORIAL_TYPE
	{
		/// <summary>
		/// The value of each type indexes the start and end step tables in StartTutorial and
		/// NextStepTutorial, so these two must stay 0 and 1 in this order.
		/// </summary>
		TT01_120 = 0,			//ガチャをひこう！
		TT01_121,				//ガチャだけでは強くなれないぞ…
	}

	//チュートリアルのステップ
	private enum TUTORIAL_STEP
	{
		// ガチャをひこう！
		TT01_120_START = 0,
		/// <summary>
		/// NextStepTutorial advances with ++, so the numeric order of the steps is the play order;
		/// MESSAGE_00 shares its value with TT01_120_START.
		/// </summary>
		MESSAGE_00 = TT01_120_START,
		MESSAGE_01,
		MESSAGE_02,
		MESSAGE_03,
		MESSAGE_04,
		MESSAGE_05,
		MESSAGE_06,
		MESSAGE_07,
		MESSAGE_08,
		MESSAGE_09,
		/// <summary>
		/// These two button steps are the only ones IsTutorialControlStep treats as player-driven:
		/// while one is current the event script is not advanced and only a click moves the
		/// tutorial on.
		/// </summary>
		GACHA_BTN_SELECT,
		GACHA_BTN_CONFIRM,
		/// <summary>
		/// Reaching or passing the END value of the running type ends the tutorial; the value after
		/// TT01_120_END is TT01_121_START, so the two sequences never share a step.
		/// </summary>
		TT01_120_END,
		// ガチャだけでは強くなれないぞ
		TT01_121_START,
		MESSAGE_11,
		MESSAGE_12,
		MESSAGE_13,
		MESSAGE_14,
		MESSAGE_15,
		MESSAGE_16,
		MESSAGE_17,
		TT01_121_END,
		
		NUM,
	}

	// ==============================================
    //                      変数定義
    // ==============================================

	// 通信状態
	private int			serverState = (int)SERVER_STATE.NONE;

	// 通称３種
	private int			gpNormalGachaID = 0;		// 1番
	/// <summary>
	/// Each single-slot ID stays 0 when no gacha of its category is live; if several fixed rows of
	/// one category are inside their time window, CreateInitialize keeps the last one it scans,
	/// which has the highest ID.
	/// </summary>
	private int			gpHighGradeGachaID = 0;		// 2番
	private int			rareGachaID = 0;			// 3番
	private int			tutorialGachaID = 0;		// チュートリアル
	/// <summary>
	/// Server-confirmed special gachas in button order, at most 5; enableSpecialGachaDiscount holds
	/// the matching discount flag at the same index, and OnClickGacha relies on the two lists
	/// staying the same length.
	/// </summary>
	private List<int>	specialGachaID = new List<int>();		// スペシャル、ピックアップ
	/// <summary>
	/// Special gacha IDs whose time window contains the current time; this is the request list for
	/// the availability check and its callback reads the response by the same positions, so the
	/// list must not change while that request waits.
	/// </summary>
	private List<int>	specialGachaAvailableOnLocalTime = new List<int>();
	private int			partyGachaID = 0;			// レアメンバー
	/// <summary>
	/// Gacha in today's slot of the daily rotation; dailyGachaScheduleID lists the gachas of the
	/// following days in rotation order, skipping empty slots.
	/// </summary>
	private int			dailyGachaActiveID = 0;		// 日替わり
	private List<int>	dailyGachaScheduleID = new List<int>();

	// ボタン用ガチャ回数
	private int continuityCountGPNormalGacha = 10;
	/// <summary>
	/// Pull counts for the multi-pull buttons of the normal and high-grade gachas; the 10 is only a
	/// default, and CreateGacha reloads both from fixed data on every visit to the top page.
	/// </summary>
	private int continuityCountGPHighGradeGacha = 10;

	//ガチャpt割引キャンペーン中
	private List<bool>	enableSpecialGachaDiscount = new List<bool>();
	//パーティガチャ割引
	private bool		enablePartyGachaDiscount = false;

	//状態遷移での日付変更要求を一度だけ行うためのフラグ
	private bool		dateChangeRequest = false;

	//状態遷移でのフェードイン開始フラグ
	private bool		fadeInStarted = false;

	// イベント発生チェック
	private bool		eventOccurred = false;

	// 初期化済みフラグ
	private bool		initialized = false;

	// 法律文書表示中
	private bool legalOpened;

	// イベント管理
	private CEventManager m_EventManager;

	/// <summary>
	/// WebView for the probability detail page; it is not part of the CUI parts, so this class
	/// hides, shows and ends it itself.
	/// </summary>
	WebViewManager m_WebView;

	// 開始時間
	private float startTime;

	// スクロールバーの表示していた場所
	static	private	float	m_InitScrollbarValue = 0.0f;

	// チュートリアル関連
	private	bool			m_bTutorial = false;
	/// <summary>
	/// Type and current step of the running tutorial; they only mean something while m_bTutorial is
	/// true.
	/// </summary>
	private	TUTORIAL_TYPE	m_TutorialType;
	private	TUTORIAL_STEP	m_TutorialStep;

	/// <summary>
	/// Results of the last successful LOTTERY response, refilled by CB_LOTTERY_SUCCESS; being
	/// static, they stay after this scene object is gone.
	/// </summary>
	static public	List<CGachaItemData>	m_ContainerDataList = new List<CGachaItemData>();
	static public	List<int>				m_UnlockCharacterID = new List<int>();
	static public	List<int>				m_UnlockCustomerID = new List<int>();
	/// <summary>
	/// Last requested gacha ID, set by TransitionsConnecting together with the private count,
	/// discount and ticket fields below, all of which SendServer copies into the request.
	/// </summary>
	static public	int						m_GachaID = 0;
	/// <summary>
	/// Extra text from the last lottery response; it is empty when the response carried none or
	/// carried the string "-1".
	/// </summary>
	static public	string					m_ExtraMessage = string.Empty;
	
	static private	int						m_GachaCount = 1;
	static private	bool					m_GachaDiscount = false;
	// チケットを使用するフラグ
	static private	bool					m_UseGachaTicket = false;

	//状態遷移前の画面で決定されたイベントID
	static private EVENT.ID m_sEventID = EVENT.ID.INVALID;
	// イベントID
	public static EVENT.ID EventID
	{
		// Static, so an event chosen before this scene was created is still set when
		// CreateInitialize runs; it is reset to INVALID when an event or tutorial finishes.
		get { return m_sEventID; }
		set { m_sEventID = value; }
	}

	// 段階的ダイアログクラス
	CUIUtl.CUIMsgDialogOK msgDialogOK = new CUIUtl.CUIMsgDialogOK();
	/// <summary>
	/// Each dialog object is reused for every prompt of its kind; IsOpenDialog checks the OK and
	/// Yes/No ones to hold back clicks while one is showing.
	/// </summary>
	CUIUtl.CUIMsgDialogYesNo msgDialogYesNo = new CUIUtl.CUIMsgDialogYesNo();
	CUIUtl.CUIMsgDialog3 msgDialog3 = new CUIUtl.CUIMsgDialog3();

	// コマンドＩＤ
	private enum COMMAND {
		// 抽選用
		LOTTERY_YES				= -100,
		/// <summary>
		/// Command IDs are negative so they stay apart from the 0 to 28 button IDs of the top page;
		/// OnClickGacha matches OPEN_PROBABILITY by its literal value -92.
		/// </summary>
		LOTTERY_NO				= -99,
		LOTTERY_LEGAL			= -98,
		PURCHASE_VIRTUAL_MONEY_YES = -97,
		PURCHASE_VIRTUAL_MONEY_NO = -96,
		ITEM_MIX				= -95,
		ITEM_ADD				= -94,
		ITEM_CANCEL				= -93,
		// 確率表示
		OPEN_PROBABILITY		= -92,
		CLOSE_PROBABILITY		= -91,
	};


	// ==========================================================================
    // CGameSideから呼ばれるのみ
    // ==========================================================================

	void Awake()
	{
		startTime = UnityEngine.Time.realtimeSinceStartup;

		// 状態フック作成
		createStateFuncs = new List<Action>();
		// Hooks are added in STATE order; the assert below checks only their count, so a hook
		// placed at the wrong position would still pass it.
		createStateFuncs.Add(CreateInitialize);
		createStateFuncs.Add(CreateInitializeConnectiong);
		createStateFuncs.Add(CreateLoadBanner);
		createStateFuncs.Add(CreateGacha);
		createStateFuncs.Add(CreateGachaDetail);
		createStateFuncs.Add(CreateEventConnecting);
		createStateFuncs.Add(CreateGachaConnecting);
		createStateFuncs.Add(CreateDirection);
		createStateFuncs.Add(CreateLoadEvent);
		createStateFuncs.Add(CreateEvent);
		Global.Assert(createStateFuncs.Count == (int)STATE.NUM);

		// EventManager作成
		m_EventManager = new CEventManager();
		// Created once per scene object; CreateInitialize asks it for a pending gacha-triggered
		// event and the event, tutorial and connecting states drive it afterwards.
		m_EventManager.Init();

		// WebView初期化
		m_WebView = new WebViewManager();

		// 基底クラスのメソッドを呼び出し
		base.Awake();
	}
	
	void Update()
	{
		base.Update();

		// Tutorial handling runs every frame before the per-state update, whatever the current
		// state is.
		if( IsTutorial() )
		{
			UpdateTutorial();
		}

		switch( currentState )
		{
		case (int)STATE.INITIALIZE:
			UpdateInitialize();
			break;
		case (int)STATE.INITIALIZE_CONNECTING:
			UpdateInitializeConnecting();
			break;
		case (int)STATE.LOAD_BANNER:
			UpdateLoadBanner();
			break;
		case (int)STATE.GACHA:
			UpdateGacha();
			break;
		case (int)STATE.GACHA_DETAIL:
			UpdateGachaDetail();
			break;
		case (int)STATE.EVENT_CONNECTING:
			UpdateEventConnecting();
			break;
		case (int)STATE.GACHA_CONNECTING:
			UpdateGachaConnecting();
			break;
		case (int)STATE.DIRECTION:
			UpdateDirection();
			break;
		case (int)STATE.LOAD_EVENT:
			UpdateLoadEvent();
			break;
		case (int)STATE.EVENT:
			UpdateEvent();
			break;
		}	
	}

	// ポーズ、復帰処理
	void OnApplicationPause(bool pauseStatus)
	{
		// The WebView is hidden while the app is paused and shown again on resume, because it is
		// drawn apart from the Unity UI.
		if (pauseStatus)
		{
			m_WebView.Hide();
		}
		else
		{
			m_WebView.Show();
		}
	}
	// 破棄
	void OnApplicationQuit()
	{
		m_WebView.Hide();
	}
	
    // ==============================================
    //                  CommonUI関連
    // ==============================================

	public override void Create()
	{
		// MainMenuManagerに情報を通知
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(false);
		// Player info and the main command bar are turned off and extra-locked until CreateGacha
		// turns them back on for the top page; the state machine then starts at INITIALIZE.
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(true);
		CSingleton<CMainMenuManager>.Instance.SetUIBG( CUIBgStlManager.BG.ATELIER );
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG( true );
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GACHA_ONE, FONT_COLOR.NONE, true));
		
		// 状態遷移を始める
		TransitionsState((int)STATE.INITIALIZE);
	}

	public override void Destroy()
	{
		// 基底クラスのメソッドを呼び出し
		base.Destroy();

		//WebView終了
		if( m_WebView != null )
		{
			// The WebView is ended and dropped before the main command lock is lifted and the
			// banner loader terminated; later code checks m_WebView for null before using it.
			m_WebView.EndWebView();
			m_WebView = null;
		}
		
		// MainMenuManagerに情報を通知
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
		// BannerLoader削除
		CBannerStillMLoader.Terminate();
	}

	/// <summary>
	/// Only acts on the top page or the detail page; in the loading, connecting, event and
	/// direction states it returns without doing anything.
	/// </summary>
	public override void ForceTransitionsTop()
	{
		// 現在のページが有効なページであるか
		if( currentState != (int)STATE.GACHA &&
			currentState != (int)STATE.GACHA_DETAIL )
		{
			return;			
		}

		//WebView終了
		if( m_WebView != null )
		{
			// Leaving the detail page this way must end the WebView here, since it is shown
			// outside the CUI page that the transition replaces.
			m_WebView.EndWebView();
		}

		// トップの状態に遷移
		TransitionsState((int)STATE.GACHA);
	}


	// ==============================================
	//                  スペシャルガチャ関連
	// ==============================================

	private void AddSpecialGacha(bool isTutorialEvent, int id, int index)
	{
		// Adds one server-confirmed special gacha and its discount flag; during a tutorial event
		// neither list grows.
		if( isTutorialEvent )
		{
			// チュートリアルイベントではスペシャルガチャに関しての
			// ロート制御は行わない。
			return;
		}

		// At most 5 specials are kept; a sixth asserts and is dropped. The discount flag is bit
		// index of CNetMgr.SPECIAL_GACHA_CAMPAIGN: with index 2 the mask is 1<<2 = 4, so a
		// campaign value of 5 (bits 0 and 2) marks SPECIAL and SPECIAL2 as discounted and SPECIAL1
		// as not.
		if( specialGachaID.Count < 5 )
		{	//５列並べます
			specialGachaID.Add(id);
			// スペシャルの最大５個まで割引キャンペーン制御を行う。
			// 割引キャンペーン中はスペシャル確定枠が１０回目にしか設定されないので。
			enableSpecialGachaDiscount.Add(( CNetMgr.SPECIAL_GACHA_CAMPAIGN & ( 1 <<index ) ) > 0 ? true : false);
		}
		else
		{
			Global.Assert(false, "スペシャルガチャが最大をこえています。gachaID = " + id);
			return;
		}
	}

	// ==============================================
    //                     初期化
    // ==============================================
    
	private void CreateInitialize()
	{
		// Every slot ID and list is reset, so a second pass after a date change rebuilds the
		// lineup from nothing.
		Debug.Log("CreateInitialize");

		gpNormalGachaID			= 0;
		gpHighGradeGachaID		= 0;
		rareGachaID				= 0;
		tutorialGachaID			= 0;
		specialGachaID.Clear();
		specialGachaAvailableOnLocalTime.Clear();
		partyGachaID			= 0;
		dailyGachaActiveID		= 0;
		dailyGachaScheduleID.Clear();
		enableSpecialGachaDiscount.Clear();

		// 状態フラグ
		eventOccurred = false;

		// EventManagerからイベント確認
		bool isTutorialEvent = false;
		// A valid EventID set before this scene takes priority; only when none is set does the
		// manager check for an event triggered by the gacha screen.
		if( !m_EventManager.IsValidEventID(EventID) )
		{
			EventID = (EVENT.ID) m_EventManager.Check(EVENT.TRIGGER_TYPE.GACHA);
		}

		// EventIDかチェック
		if( m_EventManager.IsValidEventID(EventID) )
		{
			// Only the two tutorial events switch the lineup to tutorial mode, but any valid event
			// sets eventOccurred, which makes LOAD_BANNER go on to LOAD_EVENT.
			if( EventID == EVENT.ID.TT01_120 || EventID == EVENT.ID.TT01_121 )
			{
				isTutorialEvent = true;
			}
			// イベント発生
			eventOccurred = true;
		}

		// 日替わりガチャの準備
		// 最大数
		int dailyMax = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.GACHA_DAILY_MAX).intValue;
		// スケジュールのセット
		int[] dailyList = new int[dailyMax];
		// The rotation has dailyMax slots, all 0 (empty) at the start; each live DAILY gacha
		// claims the slot named by its day field.
		for( int i = 0; i < dailyMax; ++i )
		{
			dailyList[i] = 0;
		}
		// Stays -1 until the first live DAILY gacha is seen; it is computed once from that gacha's
		// start date and used for the whole rotation.
		int todayIndex = -1;
		// 現在時刻を取得
		DateTime currentDateTime = CGameData.GetCurrentTime();
		// 定数を取得したので、ループを回す
		for( int cnt = 1; cnt < CGameData.GetFixedGachaDataNum(); ++cnt )
		{
			// Fixed gacha IDs are scanned from 1; an ID is sorted into a slot by category only
			// when the current time lies inside its start and end dates, both ends included.
			CFixedGachaData fixedGachaData = CGameData.GetFixedGachaData(cnt);
			if( fixedGachaData == null )
			{
				continue;
			}
			// 開始時刻の変換
			DateTime startDateTime = STimeStamp.Parse(fixedGachaData.startDate);
			// 終了時刻の変換
			DateTime endDateTime = STimeStamp.Parse(fixedGachaData.endDate);
			
			// 時刻判定
			if( startDateTime <= currentDateTime && currentDateTime <= endDateTime )
			{
				// 時刻の間であれば検索
				if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP )
				{
					// In a tutorial event continue skips just this row, so GP, DAILY, HIGH_GP and
					// PARTY gachas never reach the tutorial lineup.
					if( isTutorialEvent )
					{
						// チュートリアルイベントでは、総合ガチャを表示させない
						continue;
					}
					gpNormalGachaID = cnt;
				}
				else if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GEM )
				{
					rareGachaID = cnt;
				}
				else if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.TUTORIAL )
				{
					tutorialGachaID = cnt;
				}
				else if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL )
				{
					// ロードバナーで必要となるので先に追加しておく
					specialGachaAvailableOnLocalTime.Add(cnt);
				}
				else if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.DAILY )
				{
					// Past this check, todayIndex is the whole days since this gacha started,
					// modulo dailyMax: with dailyMax 7 and a start 10 days and some hours ago,
					// TimeSpan.Days is 10 and todayIndex is 3.
					if( isTutorialEvent )
					{
						// チュートリアルイベントでは、日替わりガチャを表示させない
						continue;
					}
					// 基準日を取得（日替わりガチャ日数で割るので）
					// 判定
					if( todayIndex == -1 )
					{
						// ガチャ開始からの経過日数を算出
						TimeSpan tmp = currentDateTime - startDateTime;
						// 今日の位置を日替わりガチャ日数で割った余りで求める
						todayIndex = tmp.Days % dailyMax;
					}
				
					// 配置場所が固定となるのでそこを取得して穴が開いていないかの確認
					if( fixedGachaData.day < dailyMax )
					{
						// Each day slot holds one gacha: a second gacha for the same day asserts
						// and the first is kept, and a day at or past dailyMax asserts and is
						// dropped.
						if( dailyList[fixedGachaData.day] == 0 )
						{
							dailyList[fixedGachaData.day] = cnt;
						}
						else
						{
							Global.Assert(false, "日替わりガチャ日数が重複しています。gachaID = " + cnt + " day = " + fixedGachaData.day + " dailyMax = " + dailyMax);
						}
					}
					else
					{
						Global.Assert(false, "不正な日替わりガチャ日数が指定されています。gachaID = " + cnt + " day = " + fixedGachaData.day + " dailyMax = " + dailyMax);
					}
				}
				else if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP )
				{
					if( isTutorialEvent )
					{
						// チュートリアルイベントでは、上位ガチャポイントを表示させない
						continue;
					}
					gpHighGradeGachaID = cnt;
				}
				else if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY )
				{
					if( isTutorialEvent )
					{
						// チュートリアルイベントでは、パーティメンバーガチャを表示させない
						continue;
					}
					// パーティガチャ
					partyGachaID = cnt;
				}
					else if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1 )
				{
					// スペシャルガチャ
					specialGachaAvailableOnLocalTime.Add(cnt);
				}
					else if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2 )
				{
					// スペシャルガチャ
					specialGachaAvailableOnLocalTime.Add(cnt);
				}
					else if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3 )
				{
					// スペシャルガチャ
					specialGachaAvailableOnLocalTime.Add(cnt);
				}
					else if( fixedGachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4 )
				{
					// スペシャルガチャ
					specialGachaAvailableOnLocalTime.Add(cnt);
				}
			}
		}
		
		// 日替わりガチャのサーチ
		if( todayIndex != -1 )
		{
			// 運よく引き当てられたので、スケジュールセット
			// 今日
			int index = todayIndex;
			// With dailyMax 7 and todayIndex 3, today's gacha is slot 3 (0 if that slot is empty)
			// and the walk visits 4, 5, 6, 0, 1, 2, adding only filled slots, then stops on coming
			// back to 3.
			dailyGachaActiveID = dailyList[index];
			index = ( index + 1 )%dailyMax;

			// 次の日以降
			while( index != todayIndex )
			{
				int gachaID = dailyList[index];

				if ( 0 < gachaID )
				{
					dailyGachaScheduleID.Add(gachaID);
				}
				index = ( index + 1 )%dailyMax;
			}
		}

		// In a tutorial event the rare slot shows the tutorial gacha, which is the slot pulled by
		// button 4 in OnClickTutorial, and all special candidates are dropped so UpdateInitialize
		// goes straight to LOAD_BANNER.
		if( isTutorialEvent )
		{
			// チュートリアルイベントでは、レアガチャの代わりにチュートリアルガチャを表示させる
			rareGachaID = tutorialGachaID;
			// チュートリアルイベントではスペシャルガチャに関しての
			// ロート制御は行わない。
			specialGachaAvailableOnLocalTime.Clear();
		}
	}
	
	/// <summary>
	/// Runs one frame after CreateInitialize; the server is asked about availability only when at
	/// least one special gacha is inside its local time window.
	/// </summary>
	private void UpdateInitialize()
	{
		// 各種設定情報ができた

		// 特殊ガチャ存在チェック要求
		if( specialGachaAvailableOnLocalTime.Count > 0 )
		{
			// 現在日時を元に存在するガチャをチェック
			TransitionsState((int)STATE.INITIALIZE_CONNECTING);
		}
		else
		{
			//それともロード
			TransitionsState((int)STATE.LOAD_BANNER);
		}
	}
	// ==============================================
    // 初期化接続中
    // ガチャが存在するのかを現在時刻との相関で取得する
    // ==============================================
    
	private void CreateInitializeConnectiong()
	{
		Debug.Log("CreateInitializeConnecting");
		// The availability request is sent when this state is entered; UpdateInitializeConnecting
		// then waits for its result.
		SendServerLotteryCheck();
}

	private void UpdateInitializeConnecting()
	{
		// Waits until the success callback sets SUCCESS; on failure the callback's dialog either
		// resends the request or returns to the title.
		if( serverState != (int)SERVER_STATE.SUCCESS )
			return;
		// 成功したからロードバナーへ
		TransitionsState((int)STATE.LOAD_BANNER);
	}

	// ==============================================
    // バナーロード
    // ==============================================
    
	private void CreateLoadBanner()
	{
		Debug.Log("CreateLoadBanner");

		// 初期化済みフラグを判定
		if( initialized )
		{
			// The top page was built before, so this is a second pass: the old loader is
			// terminated before a new one starts.
			CBannerStillMLoader.Terminate();
		}

		// バナー用イメージのロードを開始
		CBannerStillMLoader.Initialize();
		// Banner IDs are scanned from 0; only valid, existing banners whose link category is GACHA
		// are queued.
		for( int cnt = 0 ; cnt < CGameData.GetFixedBannerDataNum(); ++cnt)
		{
			if( CGameData.IsBannerIDValid(cnt) == false )
			{
				continue;
			}
			CFixedBannerData fixedBannerData = CGameData.GetFixedBannerData(cnt);
			if( fixedBannerData == null )
			{
				continue;
			}
			if( fixedBannerData.linkCategory != CFixedBannerData.LINK_CATEGORY.GACHA )
			{
				continue;
			}
			// ここまでくれば、表示してよいので、
			CBannerStillMLoader.Add(cnt);
		}
	}
	
	private void UpdateLoadBanner()
	{
		// ロード待ち
		if( CBannerStillMLoader.Load() )
		{	// ロードが終わってない
			// Load() returns true while banners are still loading, so this state polls it every
			// frame.
			return;
		}

		// イベントかガチャ表示
		if( eventOccurred )
		{
			// イベント発生中
			m_InitScrollbarValue = 0.0f;
			TransitionsState((int)STATE.LOAD_EVENT);
		}
		else if( startState == -1 )
		{	// 初期起動
			// startState of -1 means no start state was requested, so the top page opens scrolled
			// to the top.
			m_InitScrollbarValue = 0.0f;
			TransitionsState((int)STATE.GACHA);
		}
		else
		{	// 起動指定があるならそっち
			// A requested start state is entered as it is, and the scroll position saved by
			// RegisterScrollbarValue before the last pull attempt is kept for the top page.
			TransitionsState(startState);
		}
	}

    // ==============================================
    //                      TopPage
    // ==============================================
    
	private void CreateGacha()
	{
		Debug.Log("CreateGacha");

		// 関連設定
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
		// During the tutorial the main command bar stays hidden and locked, so only the tutorial's
		// button steps move the flow on.
		if( IsTutorial() )
		{
			// チュートリアル中
			CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);
			CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(true);
		}
		else
		{
			CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
			CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
		}

		// 通常ガチャ用のボタン連打回数の取得
		continuityCountGPNormalGacha = CGameData.GetContinuityButtonCount(DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP);
		// 上位ガチャ用のボタン連打回数の取得
		continuityCountGPHighGradeGacha = CGameData.GetContinuityButtonCount(DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP);

		// パーティガチャ割引中フラグチェック
		enablePartyGachaDiscount = ( CNetMgr.PARTY_GACHA_CAMPAIGN_TIME != 0 ) && ( CGameData.GetPlayerData().GetPartyGachaCampaignTimer() > 0.0f ) ? true : false;

		// GACHAトップページ表示
		CUIMMGacha mmGacha =
			CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_GACHA) as CUIMMGacha;
		// The party discount flag is on only when CNetMgr.PARTY_GACHA_CAMPAIGN_TIME is nonzero and
		// the player's campaign timer is above 0. The description carries all slot IDs, the
		// special list with its parallel discount flags, the saved scroll position and that flag;
		// clicks on the page go to OnClickGacha.
		CUIMMGacha.Description description = new CUIMMGacha.Description(
			gpNormalGachaID,
			gpHighGradeGachaID,
			rareGachaID,
			specialGachaID,
			partyGachaID,
			dailyGachaActiveID,
			dailyGachaScheduleID,
			m_InitScrollbarValue,
			enableSpecialGachaDiscount,
			enablePartyGachaDiscount);

		mmGacha.Create(description);
		mainParts = mmGacha;
		mainParts.callbackOnClickFunc = OnClickGacha;
		
		// Must run after mainParts is assigned, because SetupHeader adds the header object to
		// mainParts.uiPartsList.
		SetupHeader( CUIManager.UI_PARTS_ID.MM_GACHA, "15_caption_00" );

		// Both flags are cleared so UpdateGacha starts a new fade-in and a later date change is
		// handled again from its first step.
		dateChangeRequest = false;
		fadeInStarted = false;

		// From here on CreateLoadBanner knows a loader exists and terminates it before starting
		// another.
		initialized = true;
	}

	/// <summary>
	/// Clicks are dropped while a screen mask is active, while an OK or Yes/No dialog is open or
	/// while the legal document is shown; during the tutorial every click goes to OnClickTutorial
	/// instead.
	/// </summary>
	private void OnClickGacha(int userId)
	{
		if(mainParts == null) return;
		if(CUIScreenMask.IsActive() == true) return;

		if( !IsOpenDialog() && !legalOpened )
		{
			// チュートリアル
			if( IsTutorial() )
			{
				// チュートリアル
				OnClickTutorial(userId);
				return;
			}
		
			// 通常ガチャ
			if(userId == 0)
			{	//ボタン1　抽選！！押し押し
				// Button IDs come in pairs: 0/1 normal single and multi, 2/3 high-grade, 4/5 rare,
				// 16/17 party, 18/19 daily; 20, 26 and 27 are the ticket buttons of rare, party
				// and daily.
				CheckLottery(gpNormalGachaID, 1, false, false);
			}	//ボタン1　抽選！！押し押し
		
			else if(userId == 1)
			{	//ボタン1　抽選！！押し押し
				CheckLottery(gpNormalGachaID, continuityCountGPNormalGacha, false, false);
			}	//ボタン1　抽選！！押し押し

			// 上位ガチャ	
			else if(userId == 2)
			{	//ボタン1　抽選！！押し押し
				CheckLottery(gpHighGradeGachaID, 1, false, false);
			}	//ボタン1　抽選！！押し押し

			else if(userId == 3)
			{	//ボタン1　抽選！！押し押し
				CheckLottery(gpHighGradeGachaID, continuityCountGPHighGradeGacha, false, false);
			}	//ボタン1　抽選！！押し押し
			
			// レアガチャ
			else if(userId == 4)
			{
				CheckLottery(rareGachaID, 1, false, false);
			}
			
			else if(userId == 5)
			{
				// The rare, party and daily multi-pulls are fixed at 10 pulls rather than read
				// from fixed data.
				CheckLottery(rareGachaID, 10, false, false);
			}

			// パーティメンバーガチャ
			else if( userId == 16 )
			{	//ボタン4　特殊キャラガチャ抽選！！押し押し
				CheckLottery( partyGachaID, 1, false, false);
			}
			else if( userId == 17 )
			{	//ボタン4　特殊キャラガチャ抽選！！押し押し
				// Only the party 10-pull can carry the discount flag; the party single pull never
				// does.
				CheckLottery( partyGachaID, 10, enablePartyGachaDiscount, false);
			}

			// 日替わりガチャ
			else if(userId == 18)
			{	//ボタン5　日替わり抽選！！押し押し
				CheckLottery(dailyGachaActiveID, 1, false, false);
			}
			else if(userId == 19)
			{	//ボタン5　日替わり抽選！！押し押し
				CheckLottery(dailyGachaActiveID, 10, false, false);
			}
			
			// レアガチャ
			else if(userId == 20)
			{
				CheckLottery(rareGachaID, 1, false, true);	// ガチャチケット使用
			}
			// パーティメンバーガチャ
			else if( userId == 26 )
			{	//ボタン4　特殊キャラガチャ抽選！！押し押し
				CheckLottery( partyGachaID, 1, false, true);	// ガチャチケット使用
			}
			// 日替わりガチャ
			else if(userId == 27)
			{	//ボタン5　日替わり抽選！！押し押し
				CheckLottery(dailyGachaActiveID, 1, false, true);	// ガチャチケット使用
			}			
			// 法律文書
			else if( userId == 28 )
			{	//ボタン6　法律おしおし
				// legalOpened blocks further clicks until the document's close callback clears it.
				MobageJPService.openDocument(0, delegate{legalOpened = false;});
				legalOpened = true;
			}
			// 確率表示
			else if(userId == -92)
			{	//はじめるよ！
				// WEBViewをはじめっぞ
				TransitionsState((int)STATE.GACHA_DETAIL);
			}

			else
			{
				// スペシャル
				for( int cnt = 0; cnt < specialGachaID.Count; ++cnt)
				{
					// Special buttons are numbered by list position: with cnt from 0 to 4, single
					// pulls are 6 to 10, 10-pulls 11 to 15 and ticket pulls 21 to 25, none of
					// which clash with the fixed IDs above. For example userId 13 is the 10-pull
					// of the third special (cnt 2).
					if( userId == ( 6 + cnt ) )
					{	//ボタン2　ﾋﾟｯｸｱｯﾌ抽選！！押し押し
						CheckLottery( specialGachaID[cnt], 1, false, false);
						break;
					}
					else if( userId == ( 11 + cnt ) )
					{	//ボタン3　ﾋﾟｯｸｱｯﾌ抽選！！押し押し
						// 基本的に１０連するので１０を返す
						CheckLottery( specialGachaID[cnt], 10, enableSpecialGachaDiscount[ cnt ], false);
						break;
					}
					else if( userId == ( 21 + cnt ) )
					{	//ボタン7　ﾋﾟｯｸｱｯﾌ抽選！！押し押し
						CheckLottery( specialGachaID[cnt], 1, false, true);		// ガチャチケット使用
						break;
					}
				}
			}
		}
	}
	
	private void UpdateGacha()
	{
		// On the first frame of the top page a 0.3 s fade is started and nothing else happens;
		// later frames do nothing until that fade has finished.
		if( fadeInStarted )
		{	//フェードがかかっていないと遷移しない
			if( CFade.Instance.IsFade() )
			{	//フェード中
				return;
			}
		}
		else
		{
			CFade.Instance.StartFade(Color.black, true, 0.3f);
			fadeInStarted = true;
			return;
		}
		
		if(mainParts != null)
		{

			// 日付変更要求が来たかのチェック
			CUIMMGacha mmGacha = mainParts as CUIMMGacha;
			if (mmGacha != null )
			{
				// Date changes are held back during the tutorial and while an OK or Yes/No dialog
				// is open. The first frame that sees the request starts a 0.3 s fade and sets
				// dateChangeRequest; once that fade has ended the scene restarts at INITIALIZE to
				// rebuild the lineup for the new date.
				if (mmGacha.IsDateChangeRequest() && !IsTutorial() && !IsOpenDialog() )
				{
					if( dateChangeRequest )
					{
						// ２回目なのでフェードが終わった時に初期化からやり直す
						if(!CFade.Instance.IsFade())
						{	//フェードがおわったのでリトライ
							TransitionsState((int)STATE.INITIALIZE);
						}
					}
					else
					{
						// 初回なので一回だけ
						dateChangeRequest = true;
						// 最後のフェードを作成する
						CFade.Instance.StartFade(Color.black, false, 0.3f);
					}
				}
			}
		}	
	}

	private void CreateGachaDetail()
	{
		// Builds the detail page and its header with a return button, then opens the LOT_DETAIL
		// URL in the WebView with the login ID appended as the LLID query value.
		CUIMMGachaDetail mmGachaDetail =
			CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_GACHA_DETAIL) as CUIMMGachaDetail;
		mainParts = mmGachaDetail;
		mainParts.callbackOnClickFunc = OnClickGachaDetail;

		//ヘッダー作成
		SetupHeader( CUIManager.UI_PARTS_ID.MM_GACHA_DETAIL, "15_caption_00" );
		
		// CUIには、WebViewは反映されないので、WebViewを別で表示する
		CFixedURLData fixedURLData = CGameData.GetFixedURLData((int)URL.LOT_DETAIL);
		if( m_WebView != null )
		{
			m_WebView.StartWebView(fixedURLData.url + "?LLID=" + CConnectionMgr.Instance.LOGIN_ID);
		}
	}

	private void OnClickGachaDetail(int userId)
	{
		if(mainParts == null) return;
		if(CUIScreenMask.IsActive()) return;


		// Only CLOSE_PROBABILITY is handled: it ends the WebView and transitions back to GACHA.
		if( userId == (int)COMMAND.CLOSE_PROBABILITY )
		{
			// WEBView終了
			if( m_WebView != null )
			{
				m_WebView.EndWebView();
			}
			TransitionsState((int)STATE.GACHA);
		}
	}
	
	private void UpdateGachaDetail()
	{
		// Global.IsReturn() reporting true is handled exactly like pressing the header's close
		// button.
		if( Global.IsReturn() )
		{
			OnClickGachaDetail((int)COMMAND.CLOSE_PROBABILITY);
		}
	}

    // ==============================================
    //                      EventConnecting
    // ==============================================
	
	private void CreateEventConnecting()
	{
		// 処理なし
	}

	/// <summary>
	/// The lottery request is sent only after m_EventManager.IsConnecting() turns false.
	/// </summary>
	private void UpdateEventConnecting()
	{
		// 読み終わった
		if( !m_EventManager.IsConnecting() )
		{
			TransitionsState((int)STATE.GACHA_CONNECTING);
		}
	}	

    // ==============================================
    //                      GachaConnecting
    // ==============================================
	
	private void CreateGachaConnecting()
	{
		Debug.Log("CreateGachaConnecting");

		// SendServer does nothing while a request is waiting; otherwise it sets serverState to
		// WAIT, so UpdateGachaConnecting holds until the success callback sets SUCCESS.
		SendServer();
	}

	private void UpdateGachaConnecting()
	{
		if( serverState != (int)SERVER_STATE.SUCCESS )
			return;

		TransitionsState((int)STATE.DIRECTION);
	}	

    // ==============================================
    //                      Direction
    // ==============================================
	
	private void CreateDirection()
	{
		Debug.Log("CreateDirection");
		// Switches to the gacha machine scene without an event check; the DIRECTION state does
		// nothing more.
		CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_GACHA_MACHINE);
	}

	private void UpdateDirection()
	{
		// 処理なし
	}

    // ==============================================
    //                      LoadEvent
    // ==============================================

	private void CreateLoadEvent()
	{
		// イベント実行		
		m_EventManager.Run((int)EventID, true);
		// マスクをはずす
		fadeInStarted = true;
	}

	private void UpdateLoadEvent()
	{
		// Once the event script is active, the two tutorial events start the tutorial on the top
		// page, where UpdateTutorial drives the script from then on; any other event runs in the
		// EVENT state.
		if( m_EventManager.IsActiveScript() )
		{
			// 読み込み完了
			if( EventID == EVENT.ID.TT01_120 )
			{
				// TT01-120
				StartTutorial(TUTORIAL_TYPE.TT01_120);
				// 状態を変更
				TransitionsState((int)STATE.GACHA);
			}
			else if( EventID == EVENT.ID.TT01_121 )
			{
				// TT01-121
				StartTutorial(TUTORIAL_TYPE.TT01_121);
				// 状態を変更
				TransitionsState((int)STATE.GACHA);
			}
			else
			{
				// 状態を変更
				TransitionsState((int)STATE.EVENT);
			}
		}
	}

    // ==============================================
    //                      Event
    // ==============================================

	private void CreateEvent()
	{
		// イベント実行後は特に処理はなし
	}

	/// <summary>
	/// Runs the event script each frame; when Update() reports it finished, the scene goes back to
	/// GACHA and EventID is cleared so CreateInitialize will not pick the event up again.
	/// </summary>
	private void UpdateEvent()
	{
		// イベント実行
		if( !m_EventManager.Update() )
		{
			// 状態を変更
			TransitionsState((int)STATE.GACHA);
			// イベントを終了する
			EventID = EVENT.ID.INVALID;
		}
	}

	/// <summary>
	/// Called every frame while m_bTutorial is set. On the two button steps the script is frozen
	/// and only clicks advance the tutorial. On other steps the script is updated: if it has
	/// finished, the tutorial is turned off and the state goes back to GACHA, and whenever the
	/// current message is no longer active the next step is taken.
	/// </summary>
	private void UpdateTutorial()
	{
		// 操作中はイベント制御を行わない
		if( IsTutorialControlStep() )
		{
			// スキップボタン制御無し
		}
		else
		{
			// ボタン制御無し
			// スキップボタン制御
			if( !m_EventManager.Update() )
			{
				// 状態を変更
				EventID = EVENT.ID.INVALID;
				// チュートリアルを終了する
				m_bTutorial = false;
				// 状態を変更
				TransitionsState((int)STATE.GACHA);
			}

			// メッセージが終了しているか
			if( !m_EventManager.IsActive() )
			{
				// 次のチュートリアルに移行
				NextStepTutorial();
			}
		}
	}

	// ==============================================
	//                      共通処理
	// ==============================================
	
	// 各ページのスクロールバーの表示場所を控えておく	
	private void RegisterScrollbarValue()
	{
		// トップページ以外では何もしない
		if( mainParts != null )
		{
			// Only the top page has a scrollbar to save; on any other page mainParts is not a
			// CUIMMGacha and the saved value is left as it was.
			CUIMMGacha mmGacha = mainParts as CUIMMGacha;
			if( mmGacha != null )
			{
				m_InitScrollbarValue = mmGacha.GetScrollbarValue();
			}
		}
	}

	// 消費を考慮したバーチャルマネーの計算
	private int GetConsumedVirtualMoney(bool discount, int gachaCount, int discountCost, int normalCost, int tenfixCost)
	{
		// Picks one of three prices: the discount price, which is only allowed for 10 pulls; the
		// fixed 10-pull price when gachaCount is 10 and tenfixCost is above 0; otherwise the
		// per-pull cost times the count. With normalCost 5 and tenfixCost 0, 10 pulls cost 50;
		// with tenfixCost 45 the same 10 pulls cost 45.
		int consumeVirtualMoney = 0;
		if( discount )
		{
			// 割引フラグがついている場合、１０連強制
			Global.Assert( gachaCount == 10 );
			consumeVirtualMoney = discountCost;
		}
		else if( gachaCount == 10 && tenfixCost > 0 )
		{
			// １０連スペシャル時は消費が減る
			// TenFixCost == 0の場合、1Costになってしまうので、そのときは通常の
			// いくらが使われるようにする
			// TenFixCost != 0の場合、１０連スペシャル扱い
			consumeVirtualMoney = tenfixCost;
		}
		else
		{
			// 超通常
			consumeVirtualMoney = normalCost * gachaCount;
		}

		return consumeVirtualMoney;
	}

	// バーチャルマネーチェック
	private bool CheckVirtualMoney(bool discount, int gachaCount, int discountCost, int normalCost, int tenfixCost)
	{
		// The balance is read as a long and compared with the price from GetConsumedVirtualMoney;
		// an equal balance counts as enough.
		long virtualMoney = CGameData.GetPlayerData().GetVirtualMoney();
		// バーチャルマネーチェック。
		if( virtualMoney >= GetConsumedVirtualMoney(discount, gachaCount, discountCost, normalCost, tenfixCost) )
		{
			// 十分に持っている判定
			return true;
		}
		return false;
	}

	// ガチャ通貨の有無
	private bool IsEnoughCurrency(int gachaID, int gachaCount, bool discount)
	{
		// A count outside 1 to 10 asserts and returns false, and so does an unknown gacha ID.
		int gachaCountMin = 1;
		int gachaCountMax = 10;

		if ( gachaCount < gachaCountMin || gachaCountMax < gachaCount )
		{
			Global.Assert(false, "想定外のガチャ回数が指定されました。ガチャは" + gachaCountMin + "回以上" + gachaCountMax + "回以下引けます");
			return false;
		}

		CFixedGachaData fixedGachaData = CGameData.GetFixedGachaData(gachaID);
		if( fixedGachaData == null )
		{
			Global.Assert(false);
			return false;
		}
		bool enoughCurrency = false;

		// 指定のガチャの種類によって消費されるバーチャルマネーの計算
		switch( fixedGachaData.category )
		{
		//総合ガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP:
			// GP and HIGH_GP gachas charge gacha points at a flat price per pull with no 10-pull
			// or discount price; every other category is checked against virtual money through
			// CheckVirtualMoney.
			int costGP = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE).costValue * gachaCount;
			if( CGameData.GetPlayerData().GetGachaPoint() >= costGP )
			{	// ガチャpがあるぞ
				enoughCurrency = true;
			}
			break;
		
		//レアガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GEM:
		// チュートリアルガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.TUTORIAL:
		//日替わりガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.DAILY:
			// Rare, tutorial and daily gachas never get a discount here and share the GACHA_PAID
			// row: costValue per pull and effectValue as the 10-pull price.
			enoughCurrency = CheckVirtualMoney(
				false, gachaCount,
				0,// 割引ガチャコストなし
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).effectValue);
			break;
		
		//スペシャルガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL:
			// Each special category has its own discount row and its own price row, whose
			// effectValue is the 10-pull price.
			enoughCurrency = CheckVirtualMoney(
				discount, gachaCount,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_DISCOUNT).costValue,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL).costValue,	// 10回目保障が有効でないときはこの値
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL).effectValue); // 10回目が保障の時にスペシャル用に使われる値。
			break;

		//上位ガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP:
			int costHighGP = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE_HIGH).costValue * gachaCount;
			if( CGameData.GetPlayerData().GetGachaPoint() >= costHighGP )
			{	// ガチャpがあるぞ
				enoughCurrency = true;
			}
			break;
			
		//パーティガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY:
			// The party gacha takes its discount from GACHA_DISCOUNT but its normal and 10-pull
			// prices from the same GACHA_PAID row as the rare gacha.
			enoughCurrency = CheckVirtualMoney(
				discount, gachaCount,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_DISCOUNT).costValue, // 10回割引
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue, // 1回OPEN
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).effectValue); // 10回OPEN
			break;
		//スペシャルガチャ1
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1:
			enoughCurrency = CheckVirtualMoney(
				discount, gachaCount,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1_DISCOUNT).costValue,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1).costValue,	// 10回目保障が有効でないときはこの値
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1).effectValue); // 10回目が保障の時にスペシャル用に使われる値。
			break;
		//スペシャルガチャ2
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2:
			enoughCurrency = CheckVirtualMoney(
				discount, gachaCount,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2_DISCOUNT).costValue,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2).costValue,	// 10回目保障が有効でないときはこの値
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2).effectValue); // 10回目が保障の時にスペシャル用に使われる値。
			break;
		//スペシャルガチャ3
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3:
			enoughCurrency = CheckVirtualMoney(
				discount, gachaCount,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3_DISCOUNT).costValue,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3).costValue,	// 10回目保障が有効でないときはこの値
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3).effectValue); // 10回目が保障の時にスペシャル用に使われる値。
			break;
		//スペシャルガチャ4
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4:
			enoughCurrency = CheckVirtualMoney(
				discount, gachaCount,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4_DISCOUNT).costValue,
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4).costValue,	// 10回目保障が有効でないときはこの値
				CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4).effectValue); // 10回目が保障の時にスペシャル用に使われる値。
			break;

		// An unknown category asserts and the result stays false, so CheckLottery opens the
		// shortage dialog.
		default:
			Global.Assert(false, "不正なガチャＩＤ " + gachaID + " が指定されています");
			break;
		}

		return enoughCurrency;
	}

	// アイテム格納場所に空きがあるか
	private bool IsEnoughContainer(int gachaCount)
	{
		// アイテム格納場所がいっぱいかの判定
		bool result = false;

		// Space for every pull is needed up front: with capacity 100 and 95 items held a 5-pull
		// passes (100) but a 10-pull fails (105).
		if( CGameData.GetPlayerData().GetContainerCapacity() >= CGameData.GetContainerDataNum() + gachaCount )
		{	// 格納可能
			result = true;
		}
		return result;
	}
	
	/// <summary>
	/// Offers three ways out: go to the MIX scene, go to the shop to expand the container, or
	/// cancel. Expanding records a return to this scene's GACHA state and the expansion count from
	/// CalculateRequirementExpandContainerCount, then opens the shop scene with argument 18.
	/// </summary>
	private void OpenContainerMaxDialog( int gachaCount )
	{
		// アイテム格納場所がいっぱいの場合のダイアログ
		msgDialog3.OpenDialogBtn(CMessageManager.GetMessage(MSG_ID.MENU_CONTENAFULL_CH, FONT_COLOR.NONE, true),
								"90_btn_chougou_l_0",
								"90_btn_kakuchou_0",
								"90_btn_return_l_0",
								CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
								(int)COMMAND.ITEM_MIX,
								(int)COMMAND.ITEM_ADD,
								(int)COMMAND.ITEM_CANCEL,
								SE_ID.DECIDE, SE_ID.DECIDE, SE_ID.CANCEL01,
								delegate(int userID)
								{
									msgDialog3.CloseDialog(delegate()
									{
										if( userID == (int)COMMAND.ITEM_CANCEL )
										{
											// キャンセル
										}
										else if( userID == (int)COMMAND.ITEM_MIX )
										{
											// 合成へ
											CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MIX);
										}
										else
										{	// アイテム格納場所拡張へ
											returnState.scene = CSceneManager.SCENE.MM_GACHA;
											returnState.state = (int)STATE.GACHA;
											returnState.parameter = CGameData.CalculateRequirementExpandContainerCount( gachaCount );

											CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SHOP, 18);
										}
									});
								});
	}

	private void OpenCurrencyShortageDialog(int gachaID)
	{
		// GP-based gachas get a plain OK dialog. Virtual-money gachas offer a purchase only when
		// CNetMgr.MONETIZATION is set: Yes records a return to the GACHA state and opens the shop
		// scene with argument 1, while No only closes the dialog.
		CFixedGachaData fixedGachaData = CGameData.GetFixedGachaData(gachaID);
		if( fixedGachaData == null )
		{
			Global.Assert(false);
			return;
		}

		switch( fixedGachaData.category )
		{
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP:		// 総合ガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP:	// 上位ガチャ
			msgDialogOK.OpenDialog(CMessageManager.GetMessage(MSG_ID.MENU_GACHA_GPSHORTAGE, FONT_COLOR.NONE, true),
				CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
				0,
				delegate (int userID) {
					msgDialogOK.CloseDialog(delegate() {}, true);
				});
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GEM:		// レアガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.TUTORIAL:// チュートリアルガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL:	// スペシャルガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.DAILY:	// 日替わり
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY:	// パーティメンバー
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1:	// スペシャルガチャ1
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2:	// スペシャルガチャ2
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3:	// スペシャルガチャ3
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4:	// スペシャルガチャ4
			if ( CNetMgr.MONETIZATION )
			{
				// 課金可能な場合はYes/Noダイアログ
				msgDialogYesNo.OpenDialog(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_VIRTUAL_MONEY_SHORTAGE, FONT_COLOR.NONE, true),
					CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
					(int)COMMAND.PURCHASE_VIRTUAL_MONEY_YES,
					(int)COMMAND.PURCHASE_VIRTUAL_MONEY_NO,
					delegate (int userID) {
						msgDialogYesNo.CloseDialog(delegate() {
							if( userID == (int)COMMAND.PURCHASE_VIRTUAL_MONEY_YES )
							{
								returnState.scene = CSceneManager.SCENE.MM_GACHA;
								returnState.state = (int)STATE.GACHA;
								CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SHOP, 1);
							}
						});
					});
			}
			else
			{
				// 課金不可能な場合は通常ダイアログ
				msgDialogOK.OpenDialog(CMessageManager.GetMessage(MSG_ID.SYSTEM_VIRTUAL_MONEY_SHORTAGE, FONT_COLOR.NONE, true),
					CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
					0,
					delegate (int userID) {
						msgDialogOK.CloseDialog(delegate() {}, true);
					});
			}
			break;

		default:
			Global.Assert(false, "不正なガチャＩＤ " + gachaID + " が指定されています");
			break;
		}
	}
	
	private void OpenConfirmationDialog(int gachaID, int gachaCount, bool discount, bool useGachaTicket)
	{
		// Works in two passes over the category: the first picks the message, the cost (the same
		// formulas as IsEnoughCurrency) and, for categories with ticket buttons, the ticket cost;
		// the second opens the matching Yes/No dialog. Every answer goes to OnClickConfirmation
		// with the original arguments.
		CFixedGachaData fixedGachaData = CGameData.GetFixedGachaData(gachaID);
		if( fixedGachaData == null )
		{
			Global.Assert(false);
			return;
		}

		// 確認文面と消費する通貨を配置
		MSG_ID confirmMsgID = MSG_ID.MENU_GACHA_GPCONFIRM_YN;
		int	consumeCurrency = 0;
		int ticketID = 0;
		
		switch( fixedGachaData.category )
		{
		// GP and HIGH_GP leave ticketID at 0; they are the categories with no ticket button.
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP:
			confirmMsgID = MSG_ID.MENU_GACHA_GPCONFIRM_YN;
			consumeCurrency = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE).costValue * gachaCount;
			// チケット不可
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GEM:
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.TUTORIAL:
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.DAILY:
			confirmMsgID = MSG_ID.MENU_GACHA_GEMCONFIRM_YN;
			consumeCurrency = GetConsumedVirtualMoney(false, gachaCount, 0, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).effectValue);
			ticketID = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID_TICKETCOST).costValue;
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL:
			confirmMsgID = MSG_ID.MENU_GACHA_GEMCONFIRM_YN;
			consumeCurrency = GetConsumedVirtualMoney(discount, gachaCount, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_DISCOUNT).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL).effectValue);
			ticketID = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_TICKETCOST).costValue;
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP:
			confirmMsgID = MSG_ID.MENU_GACHA_GPCONFIRM_YN;
			consumeCurrency = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE_HIGH).costValue * gachaCount;
			// チケット不可
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY:
			confirmMsgID = MSG_ID.MENU_GACHA_GEMCONFIRM_YN;
			consumeCurrency = GetConsumedVirtualMoney(discount, gachaCount, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_DISCOUNT).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).effectValue);
			ticketID = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID_TICKETCOST).costValue;
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1:
			confirmMsgID = MSG_ID.MENU_GACHA_GEMCONFIRM_YN;
			consumeCurrency = GetConsumedVirtualMoney(discount, gachaCount, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1_DISCOUNT).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1).effectValue);
			ticketID = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1_TICKETCOST).costValue;
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2:
			confirmMsgID = MSG_ID.MENU_GACHA_GEMCONFIRM_YN;
			consumeCurrency = GetConsumedVirtualMoney(discount, gachaCount, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2_DISCOUNT).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2).effectValue);
			ticketID = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2_TICKETCOST).costValue;
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3:
			confirmMsgID = MSG_ID.MENU_GACHA_GEMCONFIRM_YN;
			consumeCurrency = GetConsumedVirtualMoney(discount, gachaCount, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3_DISCOUNT).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3).effectValue);
			ticketID = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3_TICKETCOST).costValue;
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4:
			confirmMsgID = MSG_ID.MENU_GACHA_GEMCONFIRM_YN;
			consumeCurrency = GetConsumedVirtualMoney(discount, gachaCount, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4_DISCOUNT).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4).effectValue);
			ticketID = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4_TICKETCOST).costValue;
			break;

		default:
			Global.Assert(false, "不正なガチャＩＤ " + gachaID + " が指定されています");
			break;
		}
		// A dialog opens only when the computed cost is nonzero; this holds on the ticket path
		// too, where the amount shown is ticketID instead.
		if( 0 != consumeCurrency )
		{
			switch( fixedGachaData.category )
			{
			// GP-based gachas must never come with the ticket flag; only buttons 20, 21 to 25, 26
			// and 27 set it, and those target rare, special, party and daily slots.
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP:// 総合ガチャ
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP:// 上位ガチャ
				// チケットを使用するフラグがtrueになっているとダメ
				Global.Assert(useGachaTicket == false);
				
				// 「段階的ダイアログ」を使うように改訂
				msgDialogYesNo.OpenDialog(CMessageManager.GetMessage(confirmMsgID, consumeCurrency,  0, 0, FONT_COLOR.NONE, true),
					CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
					(int)COMMAND.LOTTERY_YES,
					(int)COMMAND.LOTTERY_NO,
					delegate(int userID) {
						OnClickConfirmation(userID, gachaID, gachaCount, discount, useGachaTicket);
					});
				break;
				
			// With a ticket the message shows the ticket cost from the category's TICKETCOST row;
			// without one it shows the virtual money cost.
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GEM:	// レアガチャ
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.TUTORIAL:	// チュートリアルガチャ
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL:	// スペシャルガチャ
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.DAILY:	// 日替わり
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY:	// パーティメンバー
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1:	// スペシャルガチャ1
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2:	// スペシャルガチャ2
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3:	// スペシャルガチャ3
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4:	// スペシャルガチャ4
				// ガチャチケットを使用できるかどうか
				if( useGachaTicket )
				{
					// 配布専用なのでチュートリアルガチャ以外
					Global.Assert( fixedGachaData.category != DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.TUTORIAL );

					// 「段階的ダイアログ」を使うように改訂
					msgDialogYesNo.OpenDialog(CMessageManager.GetMessage(MSG_ID.MENU_GACHA_TICKETCONFIRM_YN, ticketID,  0, 0, FONT_COLOR.NONE, true),
						CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
						(int)COMMAND.LOTTERY_YES,
						(int)COMMAND.LOTTERY_NO,
						delegate(int userID) {
							OnClickConfirmation(userID, gachaID, gachaCount, discount, useGachaTicket);
						});
				}
				else
				{
					// チケットを使用しない場合
					// 「段階的ダイアログ」を使うように改訂
					msgDialogYesNo.OpenDialog(CMessageManager.GetMessage(confirmMsgID, consumeCurrency, 0, 0, FONT_COLOR.NONE, true),
						CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
						(int)COMMAND.LOTTERY_YES,
						(int)COMMAND.LOTTERY_NO, true,
						delegate(int userID) {
							OnClickConfirmation(userID, gachaID, gachaCount, discount, useGachaTicket);
						});
				}
				break;
				
			default:
				Global.Assert(false, "不正なガチャＩＤ " + gachaID + " が指定されています");
				break;
			}
		}
	}
	
	private void OnClickConfirmation(int userID, int gachaID, int gachaCount, bool discount, bool useGachaTicket)
	{
		// In the tutorial only Yes is acted on: the tutorial steps past the confirm step, then the
		// dialog closes and the connecting transition starts. Outside the tutorial an auto-close
		// is ignored, any other answer closes the dialog, and only Yes then starts the lottery.
		if( IsTutorial() )
		{
			if ( userID == (int)COMMAND.LOTTERY_YES )
			{
				// 次のチュートリアルに移行
				NextStepTutorial();

				// 段階的ダイアログにより抽選を続行する場合は、別の場所でLotteryを呼ぶ
				msgDialogYesNo.CloseDialog(delegate() {		// 「抽選します」ダイアログが呼ばれた場所がここであるため、
					TransitionsConnecting(gachaID, gachaCount, discount, useGachaTicket);
				});		// 「抽選します」ダイアログ内のボタンが押されたらここから抜ける
			}
		}
		else
		{
			if( userID != (int)CUIUtl.CUIMsgDialog.COMMAND.MSG_DIALOG_AUTO_CLOSE )
			{
				// 「段階的ダイアログ」を使うように改訂
				msgDialogYesNo.CloseDialog(delegate() {
					if ( userID == (int)COMMAND.LOTTERY_YES )
					{
						// 段階的ダイアログにより抽選を続行する場合は、別の場所でLotteryを呼ぶ
						TransitionsConnecting(gachaID, gachaCount, discount, useGachaTicket);
					}
				});
			}
		}
	}
	/// <summary>
	/// Locks the main command bar, stores the request in the static fields that SendServer reads,
	/// and moves to EVENT_CONNECTING; Destroy lifts the lock.
	/// </summary>
	private void TransitionsConnecting(int gachaID, int gachaCount, bool discount, bool useGachaTicket)
	{
		// お店フリック禁止開始
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(true);
		m_GachaID = gachaID;
		m_GachaCount = gachaCount;
		m_GachaDiscount = discount;
		m_UseGachaTicket = useGachaTicket;
		TransitionsState((int)STATE.EVENT_CONNECTING);
	}

	//課金額のチェック、コンテナのチェックを行い、ガチャ可能であれば確認ダイアログを開く
	private void CheckLottery(int gachaID, int gachaCount, bool discount, bool useGachaTicket)
	{
		// スクロールバーの位置を記憶しておく
		RegisterScrollbarValue();
		
		//利用可能かの検査
		// アイテム格納場所に空きがあるか？
		if (IsEnoughContainer(gachaCount))
		{
			// ガチャチケットを使用する場合は１個しか持てないので残量確認はしない
			if (useGachaTicket)
			{
				//コンテナが入っているし、使用可能ならOK
				OpenConfirmationDialog(gachaID, gachaCount, discount, useGachaTicket);
			}
			else
			{
				// ガチャチケットを使用しない場合は通貨の残量を確認
				if (IsEnoughCurrency(gachaID, gachaCount, discount))
				{
					//コンテナが入っているし、使用可能ならOK
					OpenConfirmationDialog(gachaID, gachaCount, discount, useGachaTicket);
				}
				else
				{
					//不足しているのでダイアログ出して終了
					OpenCurrencyShortageDialog(gachaID);
				}
			}
		}
		else
		{
			// Container space is checked before money, so when both fall short the container
			// dialog is shown; ticket pulls skip the currency check.
			OpenContainerMaxDialog(gachaCount);
		}
	}

	//ヘッダー情報をSetしてヤンプス
	private void	SetupHeader( CUIManager.UI_PARTS_ID partsId, string title )
	{
		//ヘッダー作成
		if( mainHeader == null )
		{
			// The header is built only while mainHeader is null; the top page gets the probability
			// button sending OPEN_PROBABILITY and the detail page a return button sending
			// CLOSE_PROBABILITY.
			GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
			GameObject go = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
			CUIUtl.SetChildUIRoot2D(go);
			
			CUIMainHeader.Description description =
				new CUIMainHeader.Description(title);

			if( partsId == CUIManager.UI_PARTS_ID.MM_GACHA )
			{
				description.SetRightBtn(CUIMainHeader.RIGHT_BTN.PROBABILITY,
					partsId, (int)COMMAND.OPEN_PROBABILITY);
			}
			else if( partsId == CUIManager.UI_PARTS_ID.MM_GACHA_DETAIL )
			{
				description.AddReturn(partsId, (int)COMMAND.CLOSE_PROBABILITY);
			}
			
			
			mainHeader = go.GetComponent<CUIMainHeader>();
			mainHeader.Create(description);

			// The header object is registered in mainParts.uiPartsList, so mainParts must be set
			// before this method runs.
			mainParts.uiPartsList.Add(go);
		}
	}

	//抽選候補リストでヤンスヤンス
	private void	GetCandidateItemList( List<int> itemList, CFixedGachaData gachaData, int itemCategory, int itemRank )
	{
		// Scans item IDs from 1 and collects those with the wanted category and rank; a missing
		// item row asserts and stops the scan, keeping the IDs collected so far.
		for( int itemID = 1; itemID < CGameData.GetFixedItemDataNum(); ++itemID )
		{
			CFixedItemData item = CGameData.GetFixedItemData(itemID);
			if( item == null )
			{
				Global.Assert(false, "アイテムデータ " + itemID + " が取得できませんでした");
				return;
			}
			
			if( item.category == CFixedItemData.ITEM_CATEGORY_TAG.NONE )
			{	// 空欄
				continue;
			}
			
			if( itemCategory != (int)item.category )
			{	// アイテムカテゴリが違う
				continue;
			}
			
			if(itemRank != item.rank)
			{	// ランクが合わない
				continue;
			}
			
			// リストに追加
			bool addItemID = false;
			// Equipment is filtered by character. For a PARTY gacha the item's character must be
			// one of the three members of the player's current party; for other gachas the gacha's
			// arrayCharacterFlag, which must have 64 entries, must be set at the item's character
			// index, and an index outside 0 to 63 never matches. Items that are not equipment are
			// added without this check.
			if( CFixedItemData.IsItemCategoryEquipment(item.category) )
			{	//装備品カテゴリである
				//	キャラクタが装備可能かの確認
				int	characterNum = 64;
				if( gachaData.category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY )
				{	// パーティガチャは今のパーティに登録されているメンバーから選ばれます
					CPartyData partyData = CGameData.GetPartyData( CGameData.GetPlayerData().GetPartyID() );
					if( partyData != null )
					{
						for( int cnt = 0; cnt < 3; ++cnt )
						{
							int memberID = partyData.GetMember((CPartyData.MEMBER)cnt);
							if( CGameData.IsCharacterIDValid(memberID) && memberID == item.character )
							{	// リストに追加できます
								addItemID = true;
								break;
							}
						}
					}
				}
				else
				{
					Global.Assert(characterNum == gachaData.arrayCharacterFlag.Length);
					for(int cntChara = 0; cntChara < characterNum; cntChara++)
					{	//	装備可能な場合は追加してよし
						if( cntChara == item.character )
						{
							if( gachaData.arrayCharacterFlag[cntChara] == true )
							{
								addItemID = true;
							}
							break;
						}
					}
				}
			}
			else
			{	// 装備品以外は問答無用で追加する
				addItemID = true;
			}
			if( addItemID )
			{
				itemList.Add(itemID);
			}
		}
	}

	/// <summary>
	/// True when rankDecisionType is 2, 3 or 4 and itemRank is at least that value; any other type,
	/// such as 255, is never met. For example rank 3 meets types 2 and 3 but not 4.
	/// </summary>
	private bool	IsRankDecisionAndOver( int itemRank, int rankDecisionType )
	{
		// 2: 波帯確定
		// 3: 輝帯確定
		// 4: 澄帯確定

		// 最低保障判定 波帯
		if ( 2 <= itemRank  && rankDecisionType == 2 )
		{
			return true;
		}

		// 最低保障判定 輝帯
		if ( 3 <= itemRank  && rankDecisionType == 3 )
		{
			return true;
		}

		// 最低保障判定 澄帯
		if ( 4 <= itemRank  && rankDecisionType == 4 )
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Raises itemRank to the guaranteed rank when it is lower and returns it unchanged otherwise;
	/// types other than 2, 3 and 4 change nothing. Rank 1 with type 3 becomes 3, and rank 4 with
	/// type 3 stays 4.
	/// </summary>
	private int	RaiseToRankDecision( int itemRank, int rankDecisionType )
	{
		// 最低保障判定 波帯
		if ( itemRank < 2 && rankDecisionType == 2 )
		{
			return 2;
		}

		// 最低保障判定 輝帯
		if ( itemRank < 3 && rankDecisionType == 3 )
		{
			return 3;
		}

		// 最低保障判定 澄帯
		if ( itemRank < 4 && rankDecisionType == 4 )
		{
			return 4;
		}

		return itemRank;
	}

	//１回分の抽選＾＾
	private bool	LotteryOneTime( int gachaID, CContainerData containerData, int rankDecisionType )
	{
		//ガチャの情報を取得
		CFixedGachaData gachaData = CGameData.GetFixedGachaData(gachaID);
		if( gachaData == null )
		{
			Global.Assert(false, "不正なガチャＩＤ " + gachaID + " が指定されました");
			return false;
		}
		
		// First stage: one of the gacha's direct entries is drawn from arrayItemProbability out of
		// 10000. An index from 0 to 7 names an item ID, which is kept only if it is valid and
		// already meets the guaranteed rank; otherwise the category draw below runs.
		bool itemIDDone = false;
		int itemID = 0;
		
		//ガチャランクアイテム数
		int numRankGachaItem = 8;
		
		//超ランクアップテーブル対策
		{
			//アイテムテーブル抽選
			int selectedItemTableIndex = Global.SelectProbabilityTable(gachaData.arrayItemProbability, 10000, true);
			if ( selectedItemTableIndex >= 0 && selectedItemTableIndex < numRankGachaItem)
			{	//アイテムが決定したぜ
				//アイテムID取得
				itemID = gachaData.arrayItemID[selectedItemTableIndex];
				// - - - - - - - - - - - - - - - - -
				//アイテムIDが有効かの検査
				if( CGameData.IsItemIDValid(itemID) )
				{
					//アイテムデータ取得
					CFixedItemData itemData = CGameData.GetFixedItemData(itemID);
					if( itemData == null )
					{
						Global.Assert(false, "不正なアイテムID " + itemID + " が指定されました");
						return false;
					}
					//アイテムIDが有効
					itemIDDone = true;
					

					//ItemのRankが最低保障を満たしているかの判定
					int itemRank = RaiseToRankDecision(itemData.rank, rankDecisionType);
					if ( itemData.rank != itemRank)
					{
						//最低保障が満たされていない
						itemIDDone = false;
					}
				}
			}
		}
		
		//通常のカテゴリ別抽選抽選抽選＾＾
		if( !itemIDDone )
		{
			//アイテムカテゴリ抽選＾＾
			int selectedCategory = 0;
			// Second stage: the category draw must give 0 to 6. The rank row for this gacha and
			// category then gives the rank (the last matching row wins, and rank 0 stays if none
			// match), the rank is raised to the guarantee, and category 4 is looked up among items
			// of category 7.
			selectedCategory = Global.SelectProbabilityTable(gachaData.arrayItemCategoryProbability);
			if( selectedCategory < 0 || 7 <= selectedCategory )
			{
				Global.Assert(false, "不正なアイテムカテゴリ " + selectedCategory + " が指定されました");
				return false;
			}
			
			//アイテムランク抽選
			int selectedRank = 0;	//アイテムランク
			int maxRankIndex = CGameData.GetFixedGachaRankDataNum();
			
			// 絞り込まれたアイテムランクのリストからランクを選択
			for( int cntRankIndex = 1; cntRankIndex < maxRankIndex; ++cntRankIndex )
			{
				CFixedGachaRankData gachaRankData = CGameData.GetFixedGachaRankData(cntRankIndex);
				if( gachaRankData == null )
				{
					Global.Assert(false, "不正なガチャランクインデックス " + cntRankIndex + " が指定されました");
					return false;
				}
				
				// 選抜対象のガチャＩＤであるか
				if( gachaRankData.gachaID == gachaID &&
					(int)gachaRankData.itemCategory == selectedCategory )
				{	//ガチャIDが対象なのでアイテムランクを抽選します
					int totalProbability = Global.CalculateTotalProbability(gachaRankData.arrayItemRankProbability);
					selectedRank = Global.SelectProbabilityTable(gachaRankData.arrayItemRankProbability, totalProbability, true);
				}
			}
			// 最低保障判定
			int itemRank = RaiseToRankDecision(selectedRank, rankDecisionType);
			if ( selectedRank != itemRank)
			{
				// 最低保障のランクに引き上げ
				selectedRank = itemRank;
			}
			if( selectedCategory == 4 )
			{	//カテゴリ4はカテゴリ7のアイテムから取ってくる
				selectedCategory = 7;
			}
			//ここまで抽選
			// アイテムを絞り込む抽選
			// アイテム候補リストの取得、キャラで絞り込む
			List<int> candidateItemList = new List<int>();		//絞り込まれたアイテムIDのリスト
			GetCandidateItemList(candidateItemList, gachaData, selectedCategory, selectedRank);
			
			//選んでもらう
			if( candidateItemList.Count > 0 )
			{
				// One candidate is picked with Global.Rand over the list; the final ID must be
				// valid or the draw fails.
				int indexItemID = Global.Rand(candidateItemList.Count);
				//最終決定抽選ーーーーーーーーーーーー
				itemID = candidateItemList[indexItemID];
			}
			if( !CGameData.IsItemIDValid(itemID) )
			{
				Debug.Log("NormalLottery Failure: itemCategory = " + selectedCategory + " itemRank = " + selectedRank);	//仕様デバッグ用表
				return false;
			}
		}
		
		// The chosen item is written into containerData with zero level and properties, then given
		// its costume for this gacha; if either call fails, the draw fails.
		if( !CGameData.SetItemContainerData(containerData, itemID, 0, 0, 0, 0) )
		{
			return false;
		}

		if( !CGameData.SetCostumeContainerData(containerData, gachaID, itemID) )
		{
			return false;
		}
		
		return true;
	}
									
	//ガチャ制御
	private bool	Lottery(int gachaID, int count, bool discount, bool useGachaTicket, S_RECV_LOTTERY_DATA sRecv)
	{
		//ガチャの情報を取得
		CFixedGachaData gachaData = CGameData.GetFixedGachaData(gachaID);
		// Builds a complete lottery response locally in sRecv, one array slot per pull; any
		// failure sets PROTO_RESULT to 1 and returns false.
		if( gachaData == null )
		{
			sRecv.PROTO_RESULT = 1;
			return false;
		}
		
		//確保
		sRecv.LOT_CONTAINER_ID	= new string[count];
		sRecv.LOT_ITEM_ID 		= new ushort[count];	//本来は、DefsFixEnum.E_FIX_DEFS_ITEM_ID
		sRecv.LOT_LEVEL			= new byte[count];
		sRecv.LOT_PROPERTY_0	= new ushort[count];
		sRecv.LOT_PROPERTY_1	= new ushort[count];
		sRecv.LOT_PROPERTY_2	= new ushort[count];
		sRecv.LOT_PROPERTY_3	= new ushort[count];
		sRecv.LOT_PROPERTY_4	= new ushort[count];
		sRecv.LOT_COSTUME_ID	= new byte[count];
		sRecv.LOT_EXT_EXPERIENCE	= new uint[count];
		sRecv.LOT_EXT_LIMIT_BREAK 	= new byte[count];

		// 最低保障判定用フラグ
		bool itemDoubtCondition = true;
		// The gacha's costumeProbability value is the guaranteed rank type. Only the tenth pull
		// (index 9) gets it, and only if none of the first nine already met it; other pulls pass
		// 255, which IsRankDecisionAndOver and RaiseToRankDecision never treat as a guarantee.
		int rankDecisionType = gachaData.costumeProbability;
		//指定回数だけ抽選を行う
		for( int cntNum = 0; cntNum < count; ++cntNum )
		{	//抽選して結果をsRecvに控えておく
			CContainerData c = new CContainerData();
			int currentRankDecisionType = 255;	// 最低保障なし
			// 10個目は最低保障判定を行う
			if( ( cntNum == 9 ) && itemDoubtCondition )
			{
				currentRankDecisionType = rankDecisionType;
			}
			if( !LotteryOneTime(gachaID, c, currentRankDecisionType) )
			{
				sRecv.PROTO_RESULT = 1;		//抽選が内部で失敗しました
				return false;
			}
			
			sRecv.LOT_CONTAINER_ID[cntNum] = c.GetContainerID().ToString();
			sRecv.LOT_ITEM_ID[cntNum] = c.GetItemID();
			sRecv.LOT_LEVEL[cntNum] = c.GetLevel();
			sRecv.LOT_PROPERTY_0[cntNum] = c.GetProperty(0);
			sRecv.LOT_PROPERTY_1[cntNum] = c.GetProperty(1);
			sRecv.LOT_PROPERTY_2[cntNum] = c.GetProperty(2);
			sRecv.LOT_PROPERTY_3[cntNum] = c.GetProperty(3);
			sRecv.LOT_PROPERTY_4[cntNum] = c.GetProperty(4);
			sRecv.LOT_COSTUME_ID[cntNum] = c.GetCostumeID();
			sRecv.LOT_EXT_EXPERIENCE[cntNum] = c.GetExperience();
			sRecv.LOT_EXT_LIMIT_BREAK[cntNum] = c.GetLimitBreak();

			CFixedItemData fixedItem = CGameData.GetFixedItemData(c.GetItemID());
			if( fixedItem == null)
			{
				sRecv.PROTO_RESULT = 1;
				return false;
			}
			// 最低保障判定
			if ( IsRankDecisionAndOver(fixedItem.rank, rankDecisionType) )
			{
				//最低保障が満たされた
				itemDoubtCondition = false;
			}
		}

		//料金を引いたら、残量を控えておく
		switch( gachaData.category )
		{
		// The remaining balance uses the same price rules as the confirmation dialog; COST_TYPE 1
		// is gacha points, 0 virtual money and 2 tickets, the same codes CB_LOTTERY_SUCCESS
		// switches on.
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP:// 総合ガチャ
			// チケットを使用する場合はここには来ないはず
			Global.Assert(useGachaTicket == false);
			
			uint	costGP = (uint)(CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE).costValue * count);
			sRecv.CURRENT_CURRENCY = (int)(CGameData.GetPlayerData().GetGachaPoint() - costGP);
			sRecv.COST_TYPE = 1;	// ガチャポイント
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GEM:
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.TUTORIAL:
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.DAILY:
			// ガチャチケットを使用するかどうか
			if( useGachaTicket == true )
			{
				// ガチャチケットを使用する場合は１度に１個しか持てないのでガチャチケットを除去
				ushort ticketPiece = (ushort)CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID_TICKETCOST).costValue;
				// With a ticket, the remaining balance is the player's ticket count minus the
				// category's ticket cost row.
				sRecv.CURRENT_CURRENCY = CGameData.GetPlayerData().GetGachaTicket() - ticketPiece;
				sRecv.COST_TYPE = 2;	// ガチャチケット
			}
			else
			{
				// ガチャチケットを使用しない場合は通貨を消費
				uint costVirtual = (uint)GetConsumedVirtualMoney(false,        count, 0,                                                               CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue,   CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).effectValue);
				sRecv.CURRENT_CURRENCY = (int)(CGameData.GetPlayerData().GetVirtualMoney() - costVirtual);
				sRecv.COST_TYPE = 0;	// バーチャルマネー
			}
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL:
			// ガチャチケットを使用するかどうか
			if( useGachaTicket == true )
			{
				// ガチャチケットを使用する場合は１度に１個しか持てないのでガチャチケットを除去
				ushort ticketPiece = (ushort)CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_TICKETCOST).costValue;
				sRecv.CURRENT_CURRENCY = CGameData.GetPlayerData().GetGachaTicket() - ticketPiece;
				sRecv.COST_TYPE = 2;	// ガチャチケット
			}
			else
			{
				// ガチャチケットを使用しない場合は通貨を消費
				uint costVirtual = (uint)GetConsumedVirtualMoney(discount, count, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_DISCOUNT).costValue,   CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL).effectValue);
				sRecv.CURRENT_CURRENCY = (int)(CGameData.GetPlayerData().GetVirtualMoney() - costVirtual);
				sRecv.COST_TYPE = 0;	// バーチャルマネー
			}
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP:// 上位ガチャ
			// チケットを使用する場合はここには来ないはず
			Global.Assert(useGachaTicket == false);
			uint	costHighGP = (uint)(CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE_HIGH).costValue * count);
			sRecv.CURRENT_CURRENCY = (int)(CGameData.GetPlayerData().GetGachaPoint() - costHighGP);
			sRecv.COST_TYPE = 1;	// ガチャポイント
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY:
			// ガチャチケットを使用するかどうか
			if( useGachaTicket == true )
			{
				// ガチャチケットを使用する場合は１度に１個しか持てないのでガチャチケットを除去
				ushort ticketPiece = (ushort)CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID_TICKETCOST).costValue;
				sRecv.CURRENT_CURRENCY = CGameData.GetPlayerData().GetGachaTicket() - ticketPiece;
				sRecv.COST_TYPE = 2;	// ガチャチケット
			}
			else
			{
				// ガチャチケットを使用しない場合は通貨を消費
				uint costVirtual = (uint)GetConsumedVirtualMoney(discount, count, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_DISCOUNT).costValue,   CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).effectValue);
				sRecv.CURRENT_CURRENCY = (int)(CGameData.GetPlayerData().GetVirtualMoney() - costVirtual);
				sRecv.COST_TYPE = 0;	// バーチャルマネー
			}
			break;
		// スペシャルガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1:
			// ガチャチケットを使用するかどうか
			if( useGachaTicket == true )
			{
				// ガチャチケットを使用する場合は１度に１個しか持てないのでガチャチケットを除去
				ushort ticketPiece = (ushort)CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1_TICKETCOST).costValue;
				sRecv.CURRENT_CURRENCY = CGameData.GetPlayerData().GetGachaTicket() - ticketPiece;
				sRecv.COST_TYPE = 2;	// ガチャチケット
			}
			else
			{
				// ガチャチケットを使用しない場合は通貨を消費
				uint costVirtual = (uint)GetConsumedVirtualMoney(discount, count, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1_DISCOUNT).costValue,   CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1).effectValue);
				sRecv.CURRENT_CURRENCY = (int)(CGameData.GetPlayerData().GetVirtualMoney() - costVirtual);
				sRecv.COST_TYPE = 0;	// バーチャルマネー
			}
			break;
		// スペシャルガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2:
			// ガチャチケットを使用するかどうか
			if( useGachaTicket == true )
			{
				// ガチャチケットを使用する場合は１度に１個しか持てないのでガチャチケットを除去
				ushort ticketPiece = (ushort)CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2_TICKETCOST).costValue;
				sRecv.CURRENT_CURRENCY = CGameData.GetPlayerData().GetGachaTicket() - ticketPiece;
				sRecv.COST_TYPE = 2;	// ガチャチケット
			}
			else
			{
				// ガチャチケットを使用しない場合は通貨を消費
				uint costVirtual = (uint)GetConsumedVirtualMoney(discount, count, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2_DISCOUNT).costValue,   CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2).effectValue);
				sRecv.CURRENT_CURRENCY = (int)(CGameData.GetPlayerData().GetVirtualMoney() - costVirtual);
				sRecv.COST_TYPE = 0;	// バーチャルマネー
			}
			break;
		// スペシャルガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3:
			// ガチャチケットを使用するかどうか
			if( useGachaTicket == true )
			{
				// ガチャチケットを使用する場合は１度に１個しか持てないのでガチャチケットを除去
				ushort ticketPiece = (ushort)CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3_TICKETCOST).costValue;
				sRecv.CURRENT_CURRENCY = CGameData.GetPlayerData().GetGachaTicket() - ticketPiece;
				sRecv.COST_TYPE = 2;	// ガチャチケット
			}
			else
			{
				// ガチャチケットを使用しない場合は通貨を消費
				uint costVirtual = (uint)GetConsumedVirtualMoney(discount, count, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3_DISCOUNT).costValue,   CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3).effectValue);
				sRecv.CURRENT_CURRENCY = (int)(CGameData.GetPlayerData().GetVirtualMoney() - costVirtual);
				sRecv.COST_TYPE = 0;	// バーチャルマネー
			}
			break;
		// スペシャルガチャ
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4:
			// ガチャチケットを使用するかどうか
			if( useGachaTicket == true )
			{
				// ガチャチケットを使用する場合は１度に１個しか持てないのでガチャチケットを除去
				ushort ticketPiece = (ushort)CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4_TICKETCOST).costValue;
				sRecv.CURRENT_CURRENCY = CGameData.GetPlayerData().GetGachaTicket() - ticketPiece;
				sRecv.COST_TYPE = 2;	// ガチャチケット
			}
			else
			{
				// ガチャチケットを使用しない場合は通貨を消費
				uint costVirtual = (uint)GetConsumedVirtualMoney(discount, count, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4_DISCOUNT).costValue,   CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4).costValue, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4).effectValue);
				sRecv.CURRENT_CURRENCY = (int)(CGameData.GetPlayerData().GetVirtualMoney() - costVirtual);
				sRecv.COST_TYPE = 0;	// バーチャルマネー
			}
			break;

		default:
			Global.Assert(false, "不正なガチャＩＤ " + gachaID + " が指定されています");
			sRecv.PROTO_RESULT = 1;
			return false;
		}
		// Stamped with the local DateTime.Now text; CB_LOTTERY_SUCCESS uses PROTO_SERVER_TIME for
		// the acquire time and the character unlocks.
		sRecv.PROTO_SERVER_TIME = DateTime.Now.ToString();
		return true;
	}
	
	// 各種OKダイアログ表示判定
	private bool IsOpenDialog()
	{
		// Counts only the OK and Yes/No dialogs.
		return ( msgDialogOK.IsOpenDialog() || msgDialogYesNo.IsOpenDialog() );
	}

    // ==============================================
	//                     サーバー通信
    // ==============================================

	private void SendServer()
	{
		// A request is never sent while one is waiting; the callbacks are registered before Send
		// and serverState becomes WAIT right after it.
		if( serverState == (int)SERVER_STATE.WAIT ) return;

		S_SEND_LOTTERY_DATA src = new S_SEND_LOTTERY_DATA();
		src.LOT_TYPE = m_GachaID;
		src.LOT_COUNT = m_GachaCount;
		src.LOT_DISCOUNT = m_GachaDiscount;
		src.LOT_USE_TICKET = m_UseGachaTicket;

		// 通信コールバック登録
		CProtocolMgr.RegCallBack(E_PROTO.LOTTERY, CB_LOTTERY_SUCCESS, CB_LOTTERY_FAILURE);
		// 通信開始
		CProtocolMgr.Send(E_PROTO.LOTTERY, src);

		serverState = (int)SERVER_STATE.WAIT;
	}

	private bool CB_LOTTERY_SUCCESS(E_PROTO _proto, object _param)
	{
		S_RECV_LOTTERY_DATA sRecv = _param as S_RECV_LOTTERY_DATA;
		// プレゼント数の更新
		CNetMgr.PRESENT_RENEW_COUNT = sRecv.PROTO_PRESENT;
		// 追加メッセージの制御
		m_ExtraMessage = string.Empty;
		// The string "-1" means no extra message; only other non-empty strings are kept.
		if( !string.IsNullOrEmpty(sRecv.EXTRA_MSG) )
		{
			// 有効な文字列
			if( sRecv.EXTRA_MSG != "-1" )
			{
				m_ExtraMessage = sRecv.EXTRA_MSG;
			}
		}

		// アイテムをコンテナにセット。
		m_ContainerDataList.Clear();
		// m_ContainerDataList is cleared and rebuilt with one container per returned container ID,
		// in response order. Every array is read at the same index, so each must be at least as
		// long as LOT_CONTAINER_ID; the two extension arrays may be null and then default to 0.
		for( int containerCnt = 0; containerCnt < sRecv.LOT_CONTAINER_ID.Length; ++containerCnt )
		{
			ushort itemID = sRecv.LOT_ITEM_ID[containerCnt];
			byte lotCostumeID = sRecv.LOT_COSTUME_ID[ containerCnt ];

			CContainerData container = new CContainerData();
			// Container IDs arrive as strings and are parsed as UInt64.
			container.SetContainerID(UInt64.Parse(sRecv.LOT_CONTAINER_ID[containerCnt]));
			container.SetItemID(itemID);
			container.SetLevel(sRecv.LOT_LEVEL[containerCnt]);
			container.SetProperty(sRecv.LOT_PROPERTY_0[containerCnt], 0);
			container.SetProperty(sRecv.LOT_PROPERTY_1[containerCnt], 1);
			container.SetProperty(sRecv.LOT_PROPERTY_2[containerCnt], 2);
			container.SetProperty(sRecv.LOT_PROPERTY_3[containerCnt], 3);
			container.SetProperty(sRecv.LOT_PROPERTY_4[containerCnt], 4);
			container.SetCostumeID(lotCostumeID);
			// 拡張カラムに経験値が入って返ってくるよ
			container.SetExperience( sRecv.LOT_EXT_EXPERIENCE != null ? sRecv.LOT_EXT_EXPERIENCE[containerCnt] :(uint)0);
			// 拡張カラムに限界突破値が入って返ってくるよ
			container.SetLimitBreak( sRecv.LOT_EXT_LIMIT_BREAK != null ? sRecv.LOT_EXT_LIMIT_BREAK[containerCnt]: (byte)0);
			// ConteinerDataテーブルのinsertデータ取得日付が必要だよー
			container.SetAcquireTime(STimeStamp.GetSortKeyTime(sRecv.PROTO_SERVER_TIME));

			// 初めて獲得したアイテム判定
			bool isNewItem = CGameData.GetItemData().GetFlag(itemID) ? false : true;
			// An item or costume seen for the first time is marked new in the result and its flag
			// set at once, so a second copy in the same response is not marked new.
			if (isNewItem)
			{
				// フラグを立てる
				CGameData.GetItemData().SetFlag(itemID, true);
			}
			
			// 初めて獲得したコスチューム判定
			bool isNewCostume = CGameData.GetCostumeGalleryData().GetFlag(lotCostumeID) ? false : true;
			if (isNewCostume)
			{
				// フラグを立てる
				CGameData.GetCostumeGalleryData().SetFlag(lotCostumeID, true);
			}

			// レシピ本の解放
			int unlockRecipeBookID = CGameData.UnlockGachaRecipeBook(itemID);

			// コンテナに格納
			CValiableDataMgr.CONTAINER.LIST.Add(container);

			Debug.Log("ApplyData itemID = " + container.GetItemID() + " containerID = " + container.GetContainerID());
			// コンテナに格納したアイテムを新規フラグと共に保持
			m_ContainerDataList.Add(new CGachaItemData(container, isNewItem, isNewCostume, unlockRecipeBookID));
		}

		//キャラクターガチャ
		m_UnlockCharacterID.Clear();
		// Each returned character is unlocked with the weapon container ID at the same index and
		// the response time, then recorded in m_UnlockCharacterID.
		for( int cntNum = sRecv.CHARACTER_ID.Length, cntIndex = 0; cntIndex < cntNum; ++cntIndex )
		{	
			int characterID = sRecv.CHARACTER_ID[ cntIndex ];
			
			// ガチャで解禁したキャラクターを解禁
			CGameData.UnlockCharacterGacha(
				(DefsFixEnum.E_FIX_DEFS_PERSON_ID)characterID,
				UInt64.Parse( sRecv.WEAPON_CONTAINER_ID[ cntIndex ] ),
				sRecv.PROTO_SERVER_TIME
			);

			// 演出用にここから持ってくる
			m_UnlockCharacterID.Add(characterID);
		}

		//おきゃくさんガチャ
		m_UnlockCustomerID.Clear();
		for( int cntNum = sRecv.CUSTOMER_ID.Length, cntIndex = 0; cntIndex < cntNum; ++cntIndex )
		{	
			byte customerID = sRecv.CUSTOMER_ID[ cntIndex ];
			
			int unlockVerificationID = CGameData.AddCustomerGacha( customerID );
			// Only customers for which AddCustomerGacha returns a positive ID are listed.
			if( unlockVerificationID > 0 )
			{
				// 演出用にここから持ってくる
				m_UnlockCustomerID.Add(unlockVerificationID);
			}
		}

		//リザルトのPとか消費後に反映
		switch( sRecv.COST_TYPE )
		{
		// The balance is overwritten with the value from the response rather than reduced here; an
		// unknown COST_TYPE asserts and leaves every balance unchanged.
		case 1:	// ガチャポイント
			CGameData.GetPlayerData().SetGachaPoint( (uint)sRecv.CURRENT_CURRENCY );
			break;
			
		case 0:	// バーチャルマネー
			CGameData.GetPlayerData().SetVirtualMoney( (uint)sRecv.CURRENT_CURRENCY);
			break;
			
		case 2:	// ガチャチケット
			CGameData.GetPlayerData().SetGachaTicket( (ushort)sRecv.CURRENT_CURRENCY );
			break;
			
		default:
			Global.Assert(false, "不正なガチャコストタイプ " + sRecv.COST_TYPE + " が指定されています" );
			break;
		}

		// SUCCESS is set last, so UpdateGachaConnecting moves on only after all the data above has
		// been applied.
		serverState = (int)SERVER_STATE.SUCCESS;
		Debug.Log("LOTTERY:Success");

		return true;
	}

	private bool CB_LOTTERY_FAILURE(E_PROTO _proto, object _param)
	{
		string errorMessage = string.Empty;
		
		// A null payload counts as a connection problem, and closing the dialog resends the same
		// request; a payload means the server returned an error code, shown through WebUtil, and
		// closing the dialog returns to the title.
		if( _param == null )
		{
			errorMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
			serverState = (int)SERVER_STATE.ERROR_CONNECTING;
		}
		else
		{
			S_RECV_LOTTERY_DATA sRecv = _param as S_RECV_LOTTERY_DATA;
			errorMessage = WebUtil.GetErrorString((int)_proto, sRecv.PROTO_RESULT);
			serverState = (int)SERVER_STATE.ERROR_CRITICAL;
		}
			
		// 段階的ダイアログ
		msgDialogOK.OpenDialog(errorMessage,
			CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
			0,
			delegate(int userID) {
				msgDialogOK.CloseDialog(delegate() {
					if( serverState == (int)SERVER_STATE.ERROR_CONNECTING )
					{
						SendServer();
					}
					else
					{
						CSingleton<CMainMenuManager>.Instance.ReturnTitle();
					}
				}, true);
			});

		Debug.Log("LOTTERY:Failure");

		return true;
	}

	private void SendServerLotteryCheck()
	{
		// Sends every locally live special ID; the success callback reads IS_AVAILABLE by the same
		// positions.
		if( serverState == (int)SERVER_STATE.WAIT ) return;

		S_SEND_CHECK_LOTTERY_AVAILABLE_DATA src = new S_SEND_CHECK_LOTTERY_AVAILABLE_DATA();
		src.LOT_NUM = specialGachaAvailableOnLocalTime.Count;
		src.LOT_TYPE = new int[src.LOT_NUM];

		for( int i = 0; i < src.LOT_NUM; ++i)
		{
			src.LOT_TYPE[i] = specialGachaAvailableOnLocalTime[i];
		}

		// 通信コールバック登録
		CProtocolMgr.RegCallBack(E_PROTO.CHECK_LOTTERY_AVAILABLE,
			CB_CHECK_LOTTERY_AVAILABLE_SUCCESS, CB_CHECK_LOTTERY_AVAILABLE_FAILURE);
		CProtocolMgr.Send(E_PROTO.CHECK_LOTTERY_AVAILABLE, src);

		serverState = (int)SERVER_STATE.WAIT;
	}

	private bool CB_CHECK_LOTTERY_AVAILABLE_SUCCESS(E_PROTO _proto, object _param)
	{
		S_RECV_CHECK_LOTTERY_AVAILABLE_DATA sRecv = _param as S_RECV_CHECK_LOTTERY_AVAILABLE_DATA;

		//  チュートリアル検査
		bool isTutorialEvent = IsTutorial();		
		// 設置
		for( int cntNum = specialGachaAvailableOnLocalTime.Count, cntIndex = 0; cntIndex < cntNum; ++cntIndex )
		{
			// A 0 flag drops that gacha and any other value adds it; the category picks the
			// campaign bit index, 0 for SPECIAL and 1 to 4 for SPECIAL1 to SPECIAL4.
			if( sRecv.IS_AVAILABLE[cntIndex] == 0 )
			{
				continue;
			}

			int gachaID = specialGachaAvailableOnLocalTime[ cntIndex ];

			// GachaIDからカテゴリまで行く
			CFixedGachaData fixedGachaData = CGameData.GetFixedGachaData(gachaID);
			switch( fixedGachaData.category )
			{
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL:
				// スペシャルガチャ
				AddSpecialGacha(isTutorialEvent, gachaID, 0);		// index = 0
				break;

			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1:
				// スペシャルガチャ
				AddSpecialGacha(isTutorialEvent, gachaID, 1);		// index = 1
				break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2:
				// スペシャルガチャ
				AddSpecialGacha(isTutorialEvent, gachaID, 2);		// index = 2
				break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3:
				// スペシャルガチャ
				AddSpecialGacha(isTutorialEvent, gachaID, 3);		// index = 3
				break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4:
				// スペシャルガチャ
				AddSpecialGacha(isTutorialEvent, gachaID, 4);		// index = 4
				break;

			// A category that is not special asserts but is still added, using bit index 0.
			default:
				Global.Assert(false, "ガチャID " + gachaID + " はスペシャルガチャではありません");
				AddSpecialGacha(isTutorialEvent, gachaID, 0);		// index = 0
				break;
			}
		}
		
		serverState = (int)SERVER_STATE.SUCCESS;
		Debug.Log("CHECK_LOTTERY_AVAILABLE:Success");

		return true;
	}

	private bool CB_CHECK_LOTTERY_AVAILABLE_FAILURE(E_PROTO _proto, object _param)
	{
		string errorMessage = string.Empty;
		
		// Handled like a lottery failure, except that a retry resends the availability check.
		if( _param == null )
		{
			errorMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
			serverState = (int)SERVER_STATE.ERROR_CONNECTING;
		}
		else
		{
			S_RECV_CHECK_LOTTERY_AVAILABLE_DATA sRecv = _param as S_RECV_CHECK_LOTTERY_AVAILABLE_DATA;
			errorMessage = WebUtil.GetErrorString((int)_proto, sRecv.PROTO_RESULT);
			serverState = (int)SERVER_STATE.ERROR_CRITICAL;
		}
		
		// 段階的ダイアログ
		msgDialogOK.OpenDialog(errorMessage,
			CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
			0,
			delegate(int userID) {
				msgDialogOK.CloseDialog(delegate() {
					if( serverState == (int)SERVER_STATE.ERROR_CONNECTING )
					{
						SendServerLotteryCheck();
					}
					else
					{
						CSingleton<CMainMenuManager>.Instance.ReturnTitle();
					}
				}, true);
			});

		Debug.Log("CHECK_LOTTERY_AVAILABLE:Failure");
		return true;
	}

	// ==============================================
	//                  チュートリアル関連
	// ==============================================

	// チュートリアル中か?
	private bool IsTutorial()
	{
		return m_bTutorial;
	}
	// チュートリアル開始
	private void StartTutorial(TUTORIAL_TYPE type)
	{
		// Sets the type, jumps to its first step from the table indexed by the type's value and
		// turns the tutorial on; CreateLoadEvent has already started the event script.
		m_TutorialType = type;
		// 開始
		TUTORIAL_STEP[] startStepTable = {
			TUTORIAL_STEP.TT01_120_START,
			TUTORIAL_STEP.TT01_121_START,
		};
		m_TutorialStep = startStepTable[(int)type];
		// 開始
		m_bTutorial = true;
	}
	// チュートリアル終了
	private void EndTutorial()
	{
		// チュートリアルを終了する
		m_bTutorial = false;
		// 自動でスクリプトを終了させる
		m_EventManager.End();
		// EventManagerに記録したEventIDをクリアする
		EventID = EVENT.ID.INVALID;
		// EventManagerに記録したLastEventIDをクリアする
		m_EventManager.ClearLastEventID();

	}
	// チュートリアル制御中か?
	private bool IsTutorialControlStep()
	{
		return IsTutorialControlStep(m_TutorialStep);
	}
	// チュートリアル制御中か?(ステップ指定)
	private bool IsTutorialControlStep(TUTORIAL_STEP step)
	{
		switch( step )
		{
		// ガチャボタン
		case TUTORIAL_STEP.GACHA_BTN_SELECT:
		case TUTORIAL_STEP.GACHA_BTN_CONFIRM:
			// 制御ステップ
			return true;
		default:
			break;
		}
		return false;
	}

	// 次のステップへ
	private void NextStepTutorial()
	{
		// 次のステップ
		++m_TutorialStep;
		
		// On reaching MESSAGE_02 the player is given one GACHA_PAID cost of virtual money, the
		// price of the single rare pull made at the button step. Message steps also advance the
		// event script; the button steps hide the script's non-arrow display instead, and the
		// confirm step hides the arrow as well.
		bool isNextStep = false;
		// チュートリアル用のバーチャルマネーを付与
		if( m_TutorialStep == TUTORIAL_STEP.MESSAGE_02 )
		{
			CGameData.GetPlayerData().AddVirtualMoney((uint)CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue);
		}
		
		if( !IsTutorialControlStep(m_TutorialStep) )
		{
			m_EventManager.NextStep();
			isNextStep = true;
		}

		if( !isNextStep )
		{
			m_EventManager.SetHideNotArrow();
			if( m_TutorialStep == TUTORIAL_STEP.GACHA_BTN_CONFIRM )
			{
				m_EventManager.HideArrow();
			}
		}

		// チュートリアルが終了する場合は最後のステップに到達
		TUTORIAL_STEP[] endStepTable = {
			TUTORIAL_STEP.TT01_120_END,
			TUTORIAL_STEP.TT01_121_END,
		};
		// For TT01_120 the confirm step is followed by TT01_120_END, so the Yes handled in
		// OnClickConfirmation both advances and ends the tutorial.
		if( endStepTable[(int)m_TutorialType] <= m_TutorialStep )
		{
			EndTutorial();
		}
	}
	// クリック時の動作
	private bool OnClickTutorial(int userID)
	{
		// Outside the tutorial every click is allowed. During it, only the rare single button
		// (userId 4) on the select step is taken: it advances to the confirm step and pulls the
		// rare slot once, which holds the tutorial gacha during a tutorial event. Every other
		// input returns false.
		if( !IsTutorial() )
		{
			// チュートリアル中で無いなら普通にタップ出来ます
			return true;
		}



		switch( m_TutorialStep )
		{
		// ガチャボタン選択中
		case TUTORIAL_STEP.GACHA_BTN_SELECT:
			// レアガチャ
			if(userID == 4)
			{
				// 次のチュートリアルに移行
				NextStepTutorial();
				// レアガチャを1回引く
				CheckLottery(rareGachaID, 1, false, false);
				return true;
			}
			break;
		}
		
		// チュートリアル中に代用できないものが入力された場合はアクションさせない
		return false;
	}


	// ==============================================
	//                      構造体
	// ==============================================
	public class CGachaItemData
	{
		/// <summary>
		/// One pulled item for the result display: the container also added to
		/// CValiableDataMgr.CONTAINER.LIST, whether the item and its costume were new, and the
		/// recipe book ID returned by UnlockGachaRecipeBook.
		/// </summary>
		public CContainerData containerData;
		public bool isNewItem;
		public bool isNewCostume;
		public int  unlockRecipeBookID;

		public CGachaItemData(CContainerData _containerData,bool _isNewItem, bool _isNewCostume, int _unlockRecipeBookID)
		{
			containerData = _containerData;
			isNewItem = _isNewItem;
			isNewCostume = _isNewCostume;
			unlockRecipeBookID = _unlockRecipeBookID;
		}
	}
};
