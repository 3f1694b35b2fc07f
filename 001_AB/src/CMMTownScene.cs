/*
 * Runs the town editing menu as a state machine. Awake registers one create function per STATE
 * value. Entry points such as OpenRequest, OpenIntercept, OpenChallenge and OpenHuntRequest choose
 * a state, and each create function builds its UI part and sets a click handler that picks the
 * next state. States named SYNC_SERVER_* send a CProtocolMgr request behind a screen mask. Their
 * success callback moves on; their failure callback opens a dialog that either resends or returns
 * to the title. Fields such as toQuest, customerAvailableDataID, challengeID, the reward container
 * lists and returnInfoState carry data from the state that sets them to later states, so that
 * order of states has to be kept.
 */
using UnityEngine;
using TIFANA;
using System;
using System.Collections.Generic;

/// <summary>
/// Not partial, so currentState, prevState, startState, mainParts, mainHeader, createStateFuncs and
/// TransitionsState come from CMainMenuSceneBase. Every header here is built with AddReturn(...,
/// -1), and every click handler here treats userId -1 as the return action.
/// </summary>
public class CMMTownScene : CMainMenuSceneBase
{
   // UP-009-4161 [SC]討伐依頼システム対応（歴代討伐依頼）

    public enum STATE
    {
        // クライアントサイドのみ

        // 編集タウン
        TOWN_MAIN = 0,

        // 編集タウン納品お願い依頼
        TOWN_REQUEST_DETAILS,
        TOWN_REQUEST_DELIVERY,
        TOWN_REQUEST_RESULT,

        // 編集タウンショートクエ出発
        TOWN_QUEST_DETAILS,
        /// <summary>
        /// From TOWN_QUEST_DETAILS the start path runs SELECT_ASSIST, then START_CONFIRM_LOADING,
        /// then START_CONFIRM. SELECT_ITEM and BONUS_DETAILS are side screens that come back into
        /// this path.
        /// </summary>
        TOWN_QUEST_SELECT_ASSIST,
        /// <summary>
        /// The loading state builds no part. Update moves on to TOWN_QUEST_START_CONFIRM once the
        /// character loader has finished.
        /// </summary>
        TOWN_QUEST_START_CONFIRM_LOADING,
        TOWN_QUEST_START_CONFIRM,
        TOWN_QUEST_SELECT_ITEM,
        TOWN_QUEST_BONUS_DETAILS,

        // 編集タウン討伐
        TOWN_CHALLENGE_LIST,
        TOWN_CHALLENGE_RESULT,
        /// <summary>
        /// TOWN_CHALLENGE_WAIT builds no screen. Its create function only applies a facility
        /// reward, and IsStateTownChallengeWait exposes this state to callers.
        /// </summary>
        TOWN_CHALLENGE_WAIT,

        // 編集タウン交友値
        TOWN_COMPANIONSHIP_LIST,

        // 編集タウンギャラリー
        TOWN_GALLERY_LIST,

        // 編集タウンイベント納品お願い依頼
        TOWN_EVENTREQUEST_LIST,
        TOWN_EVENTREQUEST_DELIVERY,

        // 編集タウン討伐依頼
        TOWN_SUBJUGATE_REQUEST_LIST,
        TOWN_SUBJUGATE_REQUEST_BONUS_LIST,
        /// <summary>
        /// Shows only the loading overlay while monster models load. Update opens
        /// TOWN_SUBJUGATE_REQUEST_MONSTER_INFO_LIST when loading ends.
        /// </summary>
        TOWN_SUBJUGATE_REQUEST_MONSTER_INFO_LIST_LOADING,
        TOWN_SUBJUGATE_REQUEST_MONSTER_INFO_LIST,
        TOWN_SUBJUGATE_REQUEST_RANKING,
        TOWN_SUBJUGATE_REQUEST_CONFIRM_USE_GEM,
        TOWN_SUBJUGATE_REQUEST_RESULT,
        TOWN_SUBJUGATE_REQUEST_TIME_OVER,
        TOWN_SUBJUGATE_REQUEST_HISTORY,
        /// <summary>
        /// The message state may open a dialog first or may pass straight through to TOWN_MAIN or
        /// the subjugate list, as CreateTownSubjugateRequestMessage decides.
        /// </summary>
        TOWN_SUBJUGATE_REQUEST_MESSAGE,

        // サーバーサイド
        SYNC_SERVER_TOWN_REQUEST_RESULT,
        /// <summary>
        /// This state and the other SYNC_SERVER states build no screen. Each create function sends
        /// one request, and its callbacks choose the next state.
        /// </summary>
        SYNC_SERVER_TOWN_CHALLENGE_RESULT,
        SYNC_SERVER_TOWN_QUEST_FRIEND_CANDIDACY,
        SYNC_SERVER_TOWN_QUEST_START,
        SYNC_SERVER_TOWN_CHK_EVENTREQUEST,
        SYNC_SERVER_TOWN_EDIT,
        SYNC_SERVER_TOWN_SUBJUGATE_FREE_CHECK,
        SYNC_SERVER_TOWN_SUBJUGATE_RANKING,
        SYNC_SERVER_TOWN_SUBJUGATE_HISTORY,

        // イベント始まったかのチェック
        EVENT_TOWN_REQUEST_RESULT,
        /// <summary>
        /// The EVENT_ states check for a triggered event after a result has been synced. They
        /// either run that event or move back to a screen.
        /// </summary>
        EVENT_TOWN_CHALLENGE_RESULT,

        /// <summary>
        /// NUM equals the number of real states, 38, and has no create function. TOP is an alias
        /// that shares value 0 with TOWN_MAIN.
        /// </summary>
        NUM,

        TOP = TOWN_MAIN
    };

    //-------------------------------------------------------------------------
    // Member Variables.

    private enum TO_QUEST
    {
        /// <summary>
        /// Selects which flow the shared quest-start states serve. Handlers that branch on it call
        /// Global.Warn when it holds neither value.
        /// </summary>
        INTERCEPT,
        SUBJUGATE,

        NUM
    }
    /// <summary>
    /// Static, so the chosen flow is shared across all instances of this class. OpenIntercept sets
    /// INTERCEPT. The subjugate list's -2 button sets SUBJUGATE. Leaving the subjugate list with -1
    /// resets it to NUM.
    /// </summary>
    private static TO_QUEST toQuest = TO_QUEST.NUM;

    /// <summary>
    /// Set to true just before the challenge-clear event scene is loaded in
    /// OnClickTownChallengeResult.
    /// </summary>
    [NonSerialized]
    public static bool suspendChallengeList;
    [NonSerialized]
    public static bool suspendGalleryList;

    /// <summary>
    /// Slot of the town request being shown. OpenRequest accepts only 0..9, so the initial 10 is
    /// outside that range until OpenRequest stores a real slot.
    /// </summary>
    private int    customerAvailableDataID = 10;
    /// <summary>
    /// Index into CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST. It is set from the event list
    /// click's userId and read by the event delivery screen and the request-result sync. When
    /// isDeliverEvent is true, the result screen uses it instead of customerAvailableDataID.
    /// </summary>
    private int    eventCustomerAvailableDataID = 60;

    // 納品お願い成功で作成される報酬のコンテナID
    ulong rewardContainerID = ulong.MaxValue;

    /// <summary>
    /// Selects town or event delivery for the shared TOWN_REQUEST_RESULT,
    /// SYNC_SERVER_TOWN_REQUEST_RESULT and EVENT_TOWN_REQUEST_RESULT states. Each delivery handler
    /// sets it just before moving to TOWN_REQUEST_RESULT.
    /// </summary>
    bool isDeliverEvent = false;
    /// <summary>
    /// Callbacks stored by SetFunc. The delivery flow calls them directly with Invoke: it disables
    /// balloon touch when item selection opens and enables it again on return or after the result.
    /// SetFunc therefore has to run before OpenRequest.
    /// </summary>
    System.Action enableBalloonTouch;
    System.Action disableBalloonTouch;

    /// <summary>
    /// Also stored by SetFunc. The request-result sync calls town.IsInTutorial directly, while the
    /// public IsInTutorial at the end of the class treats a null town as being in the tutorial.
    /// </summary>
    CTown town;
    /// <summary>
    /// Hook passed to OpenRequest. CreateEventTownRequestResult calls it after the delivery has
    /// synced, both when an event scene follows and when none does. A null hook is skipped.
    /// </summary>
    System.Action deliveredRequestFunc;
    /// <summary>
    /// Container IDs picked on a delivery screen. Both delivery handlers fill it, the
    /// request-result sync sends it, and CreateEventTownRequestResult sets it back to null.
    /// </summary>
    System.Collections.Generic.List<ulong> deliverItemList;

    // 討伐クエストクリア後のフック
    private System.Action clearedChallengeFunc = null;
    /// <summary>
    /// Challenge picked in the list; the list handler stores any userId of 0 or more here. The
    /// achievement sync sends it, and CreateTownChallengeResult reads that challenge's data.
    /// </summary>
    int challengeID = 0;
    /// <summary>
    /// Temporary reward containers. CreateTownChallengeResult clears the list and refills it. The
    /// achievement sync sends the entries it holds at send time, and its success callback writes
    /// server container IDs back by index.
    /// </summary>
    List<CContainerData> challengeRewContainerList = new List<CContainerData>();
    // 拠点クリア報酬
    int rewFacilityID = 0;
    /// <summary>
    /// Facility reward of the last challenge result. CreateTownChallengeResult resets ID and level
    /// to 0 and sets them only for FACILITY rewards. OnClickTownChallengeResult checks the ID, and
    /// CreateTownChallengeWait casts the level to a building state.
    /// </summary>
    uint rewFacilityLv = 0;

    /// <summary>
    /// Passed to CUIDeliverResult.Description. The request-result sync sends its entries as added
    /// rewards, and the success callback writes server container IDs back into it by index.
    /// </summary>
    List<CContainerData> customerRewContainerList = new List<CContainerData>();

    /// <summary>
    /// One OK dialog shared by every failure callback, the time-over notice and the subjugate
    /// message. Each user opens it and closes it through CloseDialog before acting.
    /// </summary>
    CUIUtl.CUIMsgDialogOK serverDialogOK = new CUIUtl.CUIMsgDialogOK();
    /// <summary>
    /// Yes/no dialog used only by the gem confirmation. The shortage prompt reuses it after the
    /// first dialog has closed.
    /// </summary>
    CUIUtl.CUIMsgDialogYesNo dialogYesNo = new CUIUtl.CUIMsgDialogYesNo();

    /// <summary>
    /// True only while CB_REQUEST_DELIVERY_F reruns the request-result sync. It makes the rerun
    /// reuse the saved nEP and nCP and skip writing points a second time.
    /// </summary>
    bool isResendCreateSyncServerTownRequestResult = false;
    /// <summary>
    /// Character event points read before this delivery added any, captured on the first send and
    /// kept for a resend.
    /// </summary>
    int nEP = 0;
    /// <summary>
    /// Character companionship read before this delivery added any, captured on the first send and
    /// kept for a resend.
    /// </summary>
    int nCP = 0;

    /// <summary>
    /// Scroll position restored when the assist list is rebuilt. It is saved when a friend is
    /// picked and reset to 0 when the player backs out.
    /// </summary>
    float selectAssistScrollbarValue = 0.0f;

    /// <summary>
    /// Scroll position of the event request list. It is saved when opening a delivery or
    /// refreshing, and reset to 0 when returning to TOWN_MAIN.
    /// </summary>
    float eventRequestScrollbarValue = 0.0f;

    /// <summary>
    /// Target of -1 on the bonus list, ranking and history screens. Whichever screen first opened
    /// that group sets it: TOWN_MAIN, the subjugate list or the subjugate result. Moving among
    /// those three screens does not change it, so -1 goes back to the original opener.
    /// </summary>
    STATE returnInfoState = STATE.TOWN_MAIN;

    /// <summary>
    /// Set by the monster loading state. Update polls the loader while it is set, then clears it
    /// and moves on.
    /// </summary>
    bool isMonsterStlLoading = false;
    /// <summary>
    /// Set by the character loading state. Update polls CUICharacterStlLoader while it is set, then
    /// clears it and opens the start confirm screen.
    /// </summary>
    bool isCharacterStlLoading = false;
    /// <summary>
    /// Set in Create. Update performs the transition to startState once, after the fade-out has
    /// ended, then clears this flag.
    /// </summary>
    bool doStartState;

    /// <summary>
    /// Created in Awake. Check returns an event ID for a trigger, and the callers here treat 0 or
    /// less as no event. Update polls it while eventWait is set.
    /// </summary>
    CEventManager eventManager;
    /// <summary>
    /// Screen to return to when an event run in this scene by eventManager ends. NONE means no such
    /// event is running.
    /// </summary>
    EVENT_WAIT eventWait = EVENT_WAIT.NONE;

    enum EVENT_WAIT
    {
        NONE,
        CUSTOMER,
        CHALLEMGE_CLEAR
    };

    // 討伐カット
    public static bool isHuntFree = false;
    // UP-009-3926 [SC]編集討伐依頼同期処理修正
    // UP-009-3900 [SC]メッセージ通信修正
    bool isStartStateSubjugateRequestMessage = false;

    // 歴代討伐依頼
    List<CHuntRankingData> huntRankingDataList = new List<CHuntRankingData>();
    /// <summary>
    /// One row of the hunt ranking, built from parallel arrays of the HUNT_RANKING reply. Only rows
    /// with points above 0 are kept.
    /// </summary>
    public class CHuntRankingData
    {
        public ushort rank = 0;
        public int point = 0;
        public ushort order = 0;
        /// <summary>
        /// CB_HUNT_RANKING_S passes true for every row.
        /// </summary>
        public bool isTop = false;
        public string name = "";
        /// <summary>
        /// Fixed length of three. The constructor fills slots 0..2 from member0..member2 in order.
        /// </summary>
        public ushort[] member = new ushort[3];

        public CHuntRankingData(string name, ushort rank, int point, ushort order, bool isTop, ushort member0, ushort member1, ushort member2)
        {
            this.name = name;
            this.rank = rank;
            this.point = point;
            this.order = order;
            this.isTop = isTop;
            this.member[0] = member0;
            this.member[1] = member1;
            this.member[2] = member2;
        }

        public static void CalcOrder(List<CHuntRankingData> list)
        {
            // 正論ではランク降順、ＰＤＴ降順という手段により順序が定まるが、
            // すでにサーバ側で順序決めしてくるので、ここでは何もしない。
        }
    };

    // 続編
    static System.Action aas;
    static System.Action aat;
    //-------------------------------------------------------------------------
    // Member Functions.
    protected void Awake()
    {
        // Positions in this list line up one to one with STATE values, from TOWN_MAIN at 0 to
        // EVENT_TOWN_CHALLENGE_RESULT at 37. A new state needs its create function inserted at the
        // same position as its enum entry, or every later state gets the wrong function.
        createStateFuncs = new List<System.Action>();
        createStateFuncs.Add(CreateTownMain);
        createStateFuncs.Add(CreateTownRequestDetailes);
        createStateFuncs.Add(CreateTownRequestDelivery);
        createStateFuncs.Add(CreateTownRequestResult);
        createStateFuncs.Add(CreateTownQuestDetails);
        createStateFuncs.Add(CreateTownQuestSelectAssist);
        createStateFuncs.Add(CreateTownQuestStartConfirmLoading);
        createStateFuncs.Add(CreateTownQuestStartConfirm);
        createStateFuncs.Add(CreateTownQuestSelectItem);
        createStateFuncs.Add(CreateTownQuestBonusDetails);
        createStateFuncs.Add(CreateTownChallengeList);
        createStateFuncs.Add(CreateTownChallengeResult);
        createStateFuncs.Add(CreateTownChallengeWait);
        createStateFuncs.Add(CreateTownCompanionList);
        createStateFuncs.Add(CreateTownGalleryList);
        createStateFuncs.Add(CreateTownEventRequestList);
        createStateFuncs.Add(CreateTownEventRequestDelivery);
        // 討伐依頼
        createStateFuncs.Add(CreateTownSubjugateRequestList);
        createStateFuncs.Add(CreateTownSubjugateRequestBonusList);
        createStateFuncs.Add(CreateTownSubjugateRequestMonsterInfoListLoading);
        createStateFuncs.Add(CreateTownSubjugateRequestMonsterInfoList);
        createStateFuncs.Add(CreateTownSubjugateRequestRanking);
        createStateFuncs.Add(CreateTownSubjugateRequestConfirmUseGem);
        createStateFuncs.Add(CreateTownSubjugateRequestResult);
        createStateFuncs.Add(CreateTownSubjugateRequestTimeOver);
        createStateFuncs.Add(CreateTownSubjugateRequestHistory);
        createStateFuncs.Add(CreateTownSubjugateRequestMessage);
        // サーバーサイド
        createStateFuncs.Add(CreateSyncServerTownRequestResult);
        createStateFuncs.Add(CreateSyncServerTownChallengeResult);
        createStateFuncs.Add(CreateSyncServerTownQuestFriendCandidacy);
        createStateFuncs.Add(CreateSyncServerTownQuestStart);
        createStateFuncs.Add(CreateSyncServerTownChkEventRequest);
        createStateFuncs.Add(CreateSyncServerTownEdit);
        // 討伐依頼
        createStateFuncs.Add(CreateSyncServerSubjugateFreeCheck);
        createStateFuncs.Add(CreateSyncServerSubjugateRanking);
        createStateFuncs.Add(CreateSyncServerSubjugateHistory);

        // 退避系
        createStateFuncs.Add(CreateEventTownRequestResult);
        createStateFuncs.Add(CreateEventTownChallengeResult);

        // MainMenuManagerの初期化
        CGameData.Initialize();

        // メッセージロード
        CMessageManager.Load(MSG_DATA_TYPE.SYSTEM);

        // Game data and system messages are set up before the main menu manager is started.
        CSingleton<CMainMenuManager>.Instance.StartMainMenuMM();

        // 初回開始以外はカメラ前に寄せる
        if(Global.HasProLicense() == false)
        {
            // Only when HasProLicense returns false: the load scene is set up and a 0.3 second
            // black fade is started.
            CSingleton<CMainMenuManager>.Instance.SetupLoadScene();
            CFade.Instance.StartFade(Color.black, true, 0.3f);
        }

        // Clears the narration text. Create and most screens set it again later.
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand("");

        // Created here, before any state that calls Check or Run can be entered.
        eventManager = new CEventManager();
        eventManager.Init();
        // UP-009-3766 [CL]依頼カットイン表示後のタウンホールタッチ制限忘れ対応
        CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
        // Releases both extra-disable flags on the shared CMainMenuManager. The quest start, the
        // facility reward path and the gem and time-over dialogs set or clear these flags.
        CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo(false);
    }

    /// <summary>
    /// Order in each frame: return input, base update, customer check, per-screen refresh, deferred
    /// start state, end of an event, then the two loader waits. Each wait block clears its own flag
    /// before moving on, so it fires once.
    /// </summary>
    protected void Update()
    {

        // When Global.IsReturn is true, the current screen's handler gets -1, the same ID as its
        // header return. States not listed, including TOWN_MAIN, results, loaders, dialogs and
        // syncs, ignore it.
        if (Global.IsReturn())
        {
            switch ((STATE)currentState)
            {
                case STATE.TOWN_REQUEST_DETAILS:
                    OnClickTownRequestDetailes(-1);
                    break;
                case STATE.TOWN_REQUEST_DELIVERY:
                    OnClickTownRequestDelivery(-1);
                    break;
                case STATE.TOWN_QUEST_DETAILS:
                    OnClickTownQuestDetails(-1);
                    break;
                case STATE.TOWN_QUEST_SELECT_ASSIST:
                    OnClickTownQuestSelectAssist(-1);
                    break;
                case STATE.TOWN_QUEST_START_CONFIRM:
                    OnClickTownQuestStartConfirm(-1);
                    break;
                case STATE.TOWN_QUEST_SELECT_ITEM:
                    OnClickTownQuestSelectItem(-1);
                    break;
                case STATE.TOWN_QUEST_BONUS_DETAILS:
                    OnClickTownQuestBonusDetails(-1);
                    break;
                case STATE.TOWN_CHALLENGE_LIST:
                    OnClickTownChallengeList(-1);
                    break;
                case STATE.TOWN_COMPANIONSHIP_LIST:
                    OnClickCompanionList(-1);
                    break;
                case STATE.TOWN_GALLERY_LIST:
                    OnClickTownGalleryList(-1);
                    break;
                case STATE.TOWN_EVENTREQUEST_LIST:
                    OnClickTownEventRequestList(-1);
                    break;
                case STATE.TOWN_EVENTREQUEST_DELIVERY:
                    OnClickTownEventRequestDelivery(-1);
                    break;
                // 討伐依頼
                case STATE.TOWN_SUBJUGATE_REQUEST_LIST:
                    OnClickTownSubjugateRequestList(-1);
                    break;
                case STATE.TOWN_SUBJUGATE_REQUEST_BONUS_LIST:
                    OnClickTownSubjugateRequestBonusList(-1);
                    break;
                case STATE.TOWN_SUBJUGATE_REQUEST_MONSTER_INFO_LIST:
                    OnClickTownSubjugateRequestMonsterInfoList(-1);
                    break;
                case STATE.TOWN_SUBJUGATE_REQUEST_RANKING:
                    OnClickTownSubjugateRequestRanking(-1);
                    break;
                case STATE.TOWN_SUBJUGATE_REQUEST_RESULT:
                    OnClickTownSubjugateRequestResult(-1);
                    break;
                case STATE.TOWN_SUBJUGATE_REQUEST_HISTORY:
                    OnClickTownSubjugateRequestHistory(-1);
                    break;
                default:
                    break;
            }
        }

        base.Update();

        // Runs every frame whatever the state.
        CGameData.CheckCustomer();

        // Only screens with a live button or a countdown are refreshed. mainParts is checked for
        // null before it is cast to the part that screen creates.
        if (currentState == (int)STATE.TOWN_MAIN)
        {
            if (mainParts != null)
            {
                (mainParts as CUIMMEditTownMain).UpdateEventRequestBtn();
            }
        }
        else if (currentState == (int)STATE.TOWN_REQUEST_DETAILS)
        {
            if (mainParts != null)
            {
                (mainParts as CUIDeliverRequest).UpdateLimitTime();
            }
        }
        else if (currentState == (int)STATE.TOWN_EVENTREQUEST_LIST)
        {
            if (mainParts != null)
            {
                (mainParts as CUIMMEditEventRequestList).UpdateLimitTime();
            }
        }
        else if (currentState == (int)STATE.TOWN_QUEST_DETAILS)
        {
            // 撃退の場合
            if (toQuest == TO_QUEST.INTERCEPT)
            {
                if (mainParts != null)
                {
                    (mainParts as CUIInterceptRequest).UpdateLimitTime();
                }
            }
        }

        // A startState of -1 means nothing is deferred. While IsFadeOut is true the transition is
        // held back.
        if (doStartState && startState != -1 && ! CFade.Instance.IsFadeOut())
        {
            doStartState = false;

            TransitionsState(startState);
        }

        // Runs on the frame eventManager.Update returns false. eventWait picks the screen, the
        // menu is shown again, a black fade is started with the flag opposite to the one used for
        // darkening in CreateEventTownChallengeResult, and the world map BGM plays.
        if (eventWait != EVENT_WAIT.NONE && ! eventManager.Update())
        {
            if (eventWait == EVENT_WAIT.CUSTOMER)
            {
                TransitionsState((int)STATE.TOWN_MAIN);
            }
            else if (eventWait == EVENT_WAIT.CHALLEMGE_CLEAR)
            {
                TransitionsState((int)STATE.TOWN_CHALLENGE_LIST);
            }

            CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
            CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
            CFade.Instance.StartFade(Color.black, true, 0.3f);
            CSoundManager.Instance.PlayBGM(BGM_ID.WORLD_MAP, 0.3f);

            // Cleared last so this block runs once per event.
            eventWait = EVENT_WAIT.NONE;
        }

        // 討伐時モンスターモデルロード待ち
        if(isMonsterStlLoading && ! CUIMonsterStlLLoader.Load())
        {
            // Load is called every frame while isMonsterStlLoading is set. Once it returns false,
            // the overlay is hidden and the flag is cleared before the transition.
            CUIRoot2DTop.Instance.GetUILoading().SetActive(false);
            isMonsterStlLoading = false;
            // モンスター情報へ行く
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_MONSTER_INFO_LIST);
        }

        // クエスト開始時キャラクターロード待ち
        if(isCharacterStlLoading && ! CUICharacterStlLoader.Load())
        {
            // Same pattern for character faces. The flag is cleared before the transition so the
            // confirm screen is created once.
            CUIRoot2DTop.Instance.GetUILoading().SetActive(false);
            isCharacterStlLoading = false;
            // クエスト開始へ行く
            TransitionsState((int)STATE.TOWN_QUEST_START_CONFIRM);
        }
    }

    /// <summary>
    /// Loads developer messages and shows the menu. It then makes sure a deferred start state is
    /// always set. Example: after a subjugate quest with a request still active, startState becomes
    /// the message state and the flag stays false, so the message continues to the subjugate list.
    /// With no request, or when startState was already -1, the message state is used with the flag
    /// true and continues to TOWN_MAIN.
    /// </summary>
    public override void Create()
    {
        // ここから先はスプラッシュを抜けてからしかダメ
        CMessageManager.Load(MSG_DATA_TYPE.DEVELOP);

        //----

        // メインメニュー有効化
        CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
        CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfo(true);
        CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
        // トップメニュー非表示化(BG)
        CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(false);

        // オープニングの会話が始まると、真ん中の吹き出しに移る
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_ONE, FONT_COLOR.NONE, true));


        // UP-009-3910 [SC]討伐依頼会話途中のイベントトリガーアクションの抜け防止
        if(CGameData.IsSubjugateQuest())
        {
            // Cleared first, so a later Create does not repeat this branch.
            CGameData.SetSubjugateQuest(false);

            // 依頼を受けているかどうかで、即時遷移先を変更する
            if (SubjugateRequestUtility.IsSubjugateRequest())
            {
                // An active request overrides any startState set before this point.
                startState = (int)STATE.TOWN_SUBJUGATE_REQUEST_MESSAGE;
            }
            else
            {
                // -1 hands the decision to the block below.
                startState = -1;
            }
        }


        // 編集トップのシーン遷移はこっちに任せる
        if (startState == -1)
        {
            // Marks that the message was chosen as the start screen, so
            // CreateTownSubjugateRequestMessage continues to TOWN_MAIN and not to the subjugate
            // list.
            isStartStateSubjugateRequestMessage = true;

            doStartState = true;
            startState = (int)STATE.TOWN_SUBJUGATE_REQUEST_MESSAGE;
        }
        else
        {
            // Any other startState is kept and run by Update once the fade ends.
            doStartState = true;
        }
    }

    /// <summary>
    /// Goes straight to TOWN_MAIN. No mask or field of this class is reset here.
    /// </summary>
    public override void ForceTransitionsTop()
    {
        TransitionsState((int) STATE.TOWN_MAIN);
    }

    //-------------------------------------------------------------------------

    public void SetFunc(System.Action enableBalloonTouch, System.Action disableBalloonTouch, CTown town)
    {
        // Must be called before OpenRequest or any event delivery, since those flows invoke these
        // callbacks and call town.IsInTutorial without checking for null.
        this.enableBalloonTouch = enableBalloonTouch;
        this.disableBalloonTouch = disableBalloonTouch;
        this.town = town;
    }

    /// <summary>
    /// Opens a town delivery request for slot 0..9. Out of range asserts and returns false with no
    /// state change. Example: 10 fails; 3 is stored, the details screen opens and the slide-in
    /// sound plays.
    /// </summary>
    public bool OpenRequest(int customerAvailableDataID, System.Action deliveredRequestFunc)
    {
        if (customerAvailableDataID < 0
            || 10 <= customerAvailableDataID)
        {
            Global.Assert(false);
            return false;
        }

        // Only when details for a different slot are open. Setting currentState to -1 makes the
        // transition build a new details screen. Reopening the same slot leaves currentState as it
        // is.
        if (currentState == (int)STATE.TOWN_REQUEST_DETAILS
            && this.customerAvailableDataID != customerAvailableDataID)
        {
            // ステート構造が分からないので、ステートを無くして新規画面にする。
            currentState = -1;
        }

        // Both values are stored before the transition, so CreateTownRequestDetailes reads the new
        // slot.
        this.customerAvailableDataID = customerAvailableDataID;
        this.deliveredRequestFunc = deliveredRequestFunc;

        TransitionsState((int)STATE.TOWN_REQUEST_DETAILS);

        CSoundManager.Instance.PlaySE(SE_ID.SLIDE_IN);

        return true;
    }

    /// <summary>
    /// With cached reserve friends it opens the intercept details. Otherwise it fetches candidates
    /// first, and CB_FRIEND_CANDIDACY_S then goes to assist selection, not to the details screen.
    /// Returns true in every case.
    /// </summary>
    public bool OpenIntercept()
    {
        toQuest = TO_QUEST.INTERCEPT;

        if (CGameData.GetReserveFriendList().Count() > 0)
        {
            TransitionsState((int)STATE.TOWN_QUEST_DETAILS);
        }
        else
        {
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_QUEST_FRIEND_CANDIDACY);
        }
        

        CSoundManager.Instance.PlaySE(SE_ID.SLIDE_IN);

        return true;
    }

    // 討伐依頼クエストへ
    public bool OpenHuntRequest()
    {
        // 編集 討伐依頼画面遷移
        if (SubjugateRequestUtility.IsSubjugateRequest())
        {
            // Active request: the message screen. Finished request with a result: the result
            // screen. Neither: no transition, though the method still returns true.
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_MESSAGE);
        }
        // 成功後ドロップアイテムなど表示モードへ
        // 拠点解放などもこっちで表示
        else if (SubjugateRequestUtility.IsSubjugateRequestResult())
        {
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_RESULT);
        }

        return true;
    }

    /// <summary>
    /// The hook is stored for OnClickTownChallengeResult, which calls it after a reward dialog is
    /// clicked. A null hook is skipped.
    /// </summary>
    public bool OpenChallenge(System.Action clearedChallengeFunc)
    {
        this.clearedChallengeFunc = clearedChallengeFunc;

        TransitionsState((int)STATE.TOWN_CHALLENGE_LIST);

        CSoundManager.Instance.PlaySE(SE_ID.SLIDE_IN);

        return true;
    }

    /// <summary>
    /// Opens the companionship list and plays the slide-in sound; it always returns true.
    /// </summary>
    public bool OpenCompanionship()
    {
        TransitionsState((int)STATE.TOWN_COMPANIONSHIP_LIST);

        CSoundManager.Instance.PlaySE(SE_ID.SLIDE_IN);

        return true;
    }

    /// <summary>
    /// Opens the gallery list and plays the slide-in sound; it always returns true.
    /// </summary>
    public bool OpenGalleryList()
    {
        TransitionsState((int)STATE.TOWN_GALLERY_LIST);

        CSoundManager.Instance.PlaySE(SE_ID.SLIDE_IN);

        return true;
    }

    /// <summary>
    /// The four store openers share one pattern: check availability, record MM_EDIT in
    /// returnState.scene so the store can come back here, then change scene without the event
    /// check. An unavailable store only asserts, and every opener returns true either way.
    /// </summary>
    public bool OpenGMedal()
    {
        if(TIFANA.CTifana.IsStoreAvailable(CTifana.STORE_TYPE.MEDAL_EXCHANGE))
        {
            // Ｇメダルストア
            CSceneManager.SCENE nextScene = CSceneManager.SCENE.MM_MEDAL_EXCHANGE;
            CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_EDIT;
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(nextScene);
        }
        else
        {
            Global.Assert(false);
        }

        return true;
    }

    /// <summary>
    /// Same pattern as OpenGMedal, for the TIFANA store type.
    /// </summary>
    public bool OpenTifanaStore()
    {
        if(TIFANA.CTifana.IsStoreAvailable(CTifana.STORE_TYPE.TIFANA))
        {
            // ティファ石ストア
            CSceneManager.SCENE nextScene = CSceneManager.SCENE.MM_TIFANA_STORE;
            CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_EDIT;
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(nextScene);
        }
        else
        {
            Global.Assert(false);
        }

        return true;
    }

    /// <summary>
    /// Same pattern as OpenGMedal, for the PAMELA store type.
    /// </summary>
    public bool OpenPamelaStore()
    {
        if(TIFANA.CTifana.IsStoreAvailable(CTifana.STORE_TYPE.PAMELA))
        {
            // パメラコインストア
            CSceneManager.SCENE nextScene = CSceneManager.SCENE.MM_PAMELA_STORE;
            CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_EDIT;
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(nextScene);
        }
        else
        {
            Global.Assert(false);
        }

        return true;
    }

    /// <summary>
    /// Same pattern as OpenGMedal, for the QP_EXCHANGE store type.
    /// </summary>
    public bool OpenQpExchange()
    {
        if(TIFANA.CTifana.IsStoreAvailable(CTifana.STORE_TYPE.QP_EXCHANGE))
        {
            // ＱＰ交換
            CSceneManager.SCENE nextScene = CSceneManager.SCENE.MM_QP_EXCHANGE;
            CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_EDIT;
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(nextScene);
        }
        else
        {
            Global.Assert(false);
        }

        return true;
    }

    //---

    public bool IsStateTownMain()
    {
        return currentState == (int)STATE.TOWN_MAIN;
    }

    /// <summary>
    /// Lets callers detect the facility reward state, which builds no screen.
    /// </summary>
    public bool IsStateTownChallengeWait()
    {
        return currentState == (int)STATE.TOWN_CHALLENGE_WAIT;
    }

    //---

    private void CreateTownMain()
    {
        // The flag passed to the main screen is true only when event flag 21 is set and event flag
        // 54 is not.
        CUIMMEditTownMain.Description desc = new CUIMMEditTownMain.Description(
            CGameData.GetEventData().GetFlag(21)
            && !CGameData.GetEventData().GetFlag(54));

        CUIMMEditTownMain parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_EDIT_TOWNMAIN) as CUIMMEditTownMain;
        parts.Create(desc);

        //

        mainParts = parts;

        // OnClickTownMain receives this screen's IDs. Update also refreshes its event request
        // button every frame while TOWN_MAIN is current.
        mainParts.callbackOnClickFunc = OnClickTownMain;

        //-----

        // オープニングの会話が始まると、真ん中の吹き出しに移る
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// Does nothing while a fade runs. -1 goes to the main menu scene, 0 to companionship, 1 to the
    /// quest scene, 2 to the event request check. 100 (bonus list) and 101 (ranking) first record
    /// TOWN_MAIN as the return state. Other IDs do nothing.
    /// </summary>
    private void OnClickTownMain(int userId)
    {
        if (CFade.Instance.IsFade() || CFade.Instance.IsFadeOut())
        {
            return;
        }

        if (userId == -1)
        {
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_MAIN);
        }
        else if (userId == 0)
        {
            OpenCompanionship();
        }
        else if (userId == 2)
        {
            // イベント納品
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_CHK_EVENTREQUEST);
        }
        else if (userId == 1)
        {
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_QUEST);
        }
        else if (userId == 100)
        {
            returnInfoState = STATE.TOWN_MAIN;
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_BONUS_LIST);
        }
        else if (userId == 101)
        {
            // 討伐依頼ランキング
            returnInfoState = STATE.TOWN_MAIN;
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_SUBJUGATE_RANKING);
        }
    }

    //---

    private void CreateTownRequestDetailes()
    {
        // Shows player info with its animation and the command bar for this overlay panel.
        CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(true);
        CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);

        // Built for customerAvailableDataID, which OpenRequest has already range-checked.
        CUIDeliverRequest parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.DELIVER_REQUEST) as CUIDeliverRequest;
        CUIDeliverRequest.Description desc
            = new CUIDeliverRequest.Description().DeriverId(customerAvailableDataID);
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownRequestDetailes;

        // Resolves the customer's character. An ID that IsCharacterIDValid rejects marks a
        // stranger, falls back to character 10 and gets a fixed title instead of the character
        // message.
        CCustomerAvailableData customerAvailableData = CGameData.GetCustomerAvailableData(customerAvailableDataID);
		CFixedCustomerData fixedCustomerData = CGameData.GetFixedCustomerData(customerAvailableData.GetCustomerID());
        int characterID = fixedCustomerData.characterID;
        bool isStranger = !CGameData.IsCharacterIDValid(characterID);
        if (isStranger)
        {
            characterID = 10; // アリス
        }

        // Standard header built from the shared prefab and parented to the 2D root. AddReturn
        // sends -1 to the DELIVER_REQUEST part. Adding it to uiPartsList lists it with this
        // screen's parts.
        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        string title = "";
        if (isStranger)
        {
            title = "街の人の依頼";
        }
        else
        {
            // The character is set first so the title message built next uses it.
            CMessageManager.SetCharacter((byte)characterID, 0, 0);
            title = CMessageManager.GetMessage(MSG_ID.MENU_DELIVER_DETAIL_TITLE, FONT_COLOR.NONE, true);
        }
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description(title).
            AddReturn(CUIManager.UI_PARTS_ID.DELIVER_REQUEST, -1).SetType(CUIMainHeader.TYPE.QUEST).
            SetPosition(new Vector3(0, 596, 0));
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);

        //-----

        CUIScreenMask.SetActive(true);
        // Depth -1 with 50% black dims the town behind the panel. The sync states instead use
        // depth 200 to block input while they wait.
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// -1 hides the mask and returns to TOWN_MAIN. 1 hides the mask and disables balloon touch only
    /// if the transition to the delivery screen succeeded.
    /// </summary>
    private void OnClickTownRequestDetailes(int userId)
    {
        if (userId == -1)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int) STATE.TOWN_MAIN);
        }
        else if (userId == 1)
        {
            CUIScreenMask.SetActive(false);
            if (TransitionsState((int)STATE.TOWN_REQUEST_DELIVERY))
            {
                disableBalloonTouch.Invoke();
            }
        }
    }

    //---

    private void CreateTownRequestDelivery()
    {
        // Hides player info and the command bar for full-screen item selection, and clears sort
        // filters so the list opens unfiltered.
        CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(false);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);

		CSortFilertDefs.ClearFilter();

        CCustomerAvailableData customerAvailableData = CGameData.GetCustomerAvailableData(customerAvailableDataID);
        CFixedDeliverData fixedDeliverData = CGameData.GetFixedDeliverData(customerAvailableData.GetDeliverID());
        // requestedNumber is how many items the player must pick. Only containers that qualify for
        // this request are listed.
        int requestedNumber = fixedDeliverData.RequestedNumber;

        List<ulong> containerIDList = CGameData.GetQualifiedContainerIDListCustomerAvailableData(customerAvailableData);

        CUIGeneralSelectItem parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM) as CUIGeneralSelectItem;
        CUIGeneralSelectItem.Description desc = new CUIGeneralSelectItem.Description(containerIDList)
            .NumSelected(requestedNumber)
            .SetMultiSelect()
            .IsDeliver();
        // mainParts and its callback are set before Create here, unlike on the details screen.
        mainParts = parts;
        mainParts.callbackOnClickFunc = OnClickTownRequestDelivery;
        parts.Create(desc);

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("納品アイテム選択").
            AddReturn(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1).
            SetPosition(new Vector3(0, 746, 0));
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// Ignored while the mask is active. -1 returns to details and enables balloon touch again.
    /// -1000 is the decide action: it marks a town delivery, stores the picked IDs and opens the
    /// result.
    /// </summary>
    private void OnClickTownRequestDelivery(int userId)
    {
        if (CUIScreenMask.IsActive())
        {
            return;
        }

        if (userId == -1)
        {
            TransitionsState((int)STATE.TOWN_REQUEST_DETAILS);

            enableBalloonTouch.Invoke();
        }
        else if (userId == -1000)
        {
            isDeliverEvent = false;
            deliverItemList = (mainParts as CUIGeneralSelectItem).GetSelectedIDList();

            TransitionsState((int)STATE.TOWN_REQUEST_RESULT);
        }
    }

    //---

    private void CreateTownRequestResult()
    {
        // Shows player info and the command bar again after full-screen selection.
        CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(true);
        CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);

        CUIDeliverResult parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.DELIVER_RESULT) as CUIDeliverResult;

        // Town or event slot is chosen by isDeliverEvent. customerRewContainerList is passed
        // along, and the request-result sync reads it next.
        CUIDeliverResult.Description desc
            = new CUIDeliverResult.Description(
                isDeliverEvent, isDeliverEvent ? eventCustomerAvailableDataID : customerAvailableDataID,
                deliverItemList,
                customerRewContainerList);
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownRequestResult;
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// Any click starts the delivery sync; userId is not examined.
    /// </summary>
    private void OnClickTownRequestResult(int userId)
    {
        TransitionsState((int)STATE.SYNC_SERVER_TOWN_REQUEST_RESULT);
    }

    /// <summary>
    /// Runs after the delivery sync has succeeded. With no customer event (ID 0 or less): run the
    /// hook, release the extra-disable flags, then go to the event request check for event
    /// deliveries or back to TOWN_MAIN for town ones. With an event: load the EVENT scene and do
    /// the hook, cleanup and balloon touch in its load callback, with no transition.
    /// </summary>
    private void CreateEventTownRequestResult()
    {
        // UP-009-3765 [CL]依頼カットイン表示不備対応
        int eventID = eventManager.Check(EVENT.TRIGGER_TYPE.CUSTOMER);

        if (eventID <= 0)
        {
            // The picked IDs are not needed after the successful sync.
            deliverItemList = null;
            if (deliveredRequestFunc != null)
            {
                deliveredRequestFunc();

                // UP-009-3766 [CL]依頼カットイン表示後のタウンホールタッチ制限忘れ対応
                CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
                CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo(false);
            }

            if (isDeliverEvent)
            {
                // イベント納品の確認へ遷移する
                TransitionsState((int)STATE.SYNC_SERVER_TOWN_CHK_EVENTREQUEST);
            }
            else
            {
                enableBalloonTouch.Invoke();

                TransitionsState((int)STATE.TOWN_MAIN);
            }
        }
        else
        {
            // The trigger is stored before the EVENT scene loads. The callback also restores
            // balloon touch and cleans up the load scene.
            CEventScene.Trigger = EVENT.TRIGGER_TYPE.CUSTOMER;
            CSceneManager.Instance.LoadScene(
                CSceneManager.SCENE.EVENT, ()=>
			{
				deliverItemList = null;
				if (deliveredRequestFunc != null)
				{
					deliveredRequestFunc();

					// UP-009-3766 [CL]依頼カットイン表示後のタウンホールタッチ制限忘れ対応
					CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
					CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo(false);
				}
				enableBalloonTouch.Invoke();

				CSingleton<CMainMenuManager>.Instance.CleanupLoadScene();
			}, null, false);
        }
    }

    //---

    private void CreateTownQuestDetails()
    {
        // Builds the intercept panel or the subjugate quest details from toQuest. Any other value
        // only warns and builds no part, yet the LP flag and mask below still run.
        if (toQuest == TO_QUEST.INTERCEPT)
        {
            CUIInterceptRequest parts = CSingleton<CUIManager>.Instance.CreateUIParts(
                CUIManager.UI_PARTS_ID.MM_INTERCEPT_REQUEST) as CUIInterceptRequest;
            CUIInterceptRequest.Description desc
                = new CUIInterceptRequest.Description();
            parts.Create(desc);

            //

            mainParts = parts;

            mainParts.callbackOnClickFunc = OnClickTownQuestDetails;

            //

            GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
            GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
            CUIUtl.SetChildUIRoot2D(mainHeaderObj);
            CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("撃退内容").
                AddReturn(CUIManager.UI_PARTS_ID.MM_INTERCEPT_REQUEST, -1);
            mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
            mainHeader.Create(mainHeaderDesc);
            mainParts.uiPartsList.Add(mainHeaderObj);
        }
        else if (toQuest == TO_QUEST.SUBJUGATE)
        {
            CUIMMQuestDetails parts = CSingleton<CUIManager>.Instance.CreateUIParts(
                CUIManager.UI_PARTS_ID.MM_QUEST_DETAILS) as CUIMMQuestDetails;
            CUIMMQuestDetails.Description desc
                = new CUIMMQuestDetails.Description(CGameData.GetActiveAreaID(), CGameData.GetSelectedQuestID());
            parts.Create(desc);

            //

            mainParts = parts;

            mainParts.callbackOnClickFunc = OnClickTownQuestDetails;

            //

            GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
            GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
            CUIUtl.SetChildUIRoot2D(mainHeaderObj);
            CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("03_caption_00").
                AddReturn(CUIManager.UI_PARTS_ID.MM_QUEST_DETAILS, -1);
            mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
            mainHeader.Create(mainHeaderDesc);
            mainParts.uiPartsList.Add(mainHeaderObj);
        }
        else
        {
            Global.Warn();
        }

        // True while LP saving time remains (Ticks above 0). CB_START_QUEST_F reads it to choose a
        // fixed message for result 1000.
        CMMQuestScene.isLPSaving = (CGameData.GetLPSavingTimeRemain().Ticks > 0);

        //

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// -1 always hides the mask and returns to TOWN_MAIN. Intercept: 1 goes to assist selection
    /// and, only if that transition succeeds, sets the intercept quest ID and disables balloon
    /// touch; 10 only hides the mask. Subjugate: 1 goes to assist selection, 5 to bonus details.
    /// </summary>
    private void OnClickTownQuestDetails(int userId)
    {
        if (userId == -1)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.TOWN_MAIN);
        }
        // 「撃退」（短縮クエスト）
        else if (toQuest == TO_QUEST.INTERCEPT)
        {
            if (userId == 1)
            {
                CUIScreenMask.SetActive(false);
                if (TransitionsState((int)STATE.TOWN_QUEST_SELECT_ASSIST))
                {
                    CGameData.SetQuestID(CGameData.GetDevelopmentData().GetInterceptQuestID());

                    disableBalloonTouch.Invoke();
                }
                
            }
            else if (userId == 10)
            {
                CUIScreenMask.SetActive(false);
            }
        }
        // 討伐依頼（ボルテージ）
        else if (toQuest == TO_QUEST.SUBJUGATE)
        {
            if (userId == 1)
            {
                CUIScreenMask.SetActive(false);
                TransitionsState((int)STATE.TOWN_QUEST_SELECT_ASSIST);
            }
            else if (userId == 5)
            {
                CUIScreenMask.SetActive(false);
                TransitionsState((int)STATE.TOWN_QUEST_BONUS_DETAILS);
            }
        }
        else
        {
            Global.Warn();
        }
    }

    //---

    private void CreateTownQuestSelectAssist()
    {
        // Lists friends from the reserve list at its current ID and restores the saved scroll
        // position.
        CUIMMQuestSelectAssist parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_ASSIST) as CUIMMQuestSelectAssist;
        CUIMMQuestSelectAssist.Description desc
            = new CUIMMQuestSelectAssist.Description(
                CGameData.GetReserveFriendListID()).InitScrollbarValue(selectAssistScrollbarValue);
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownQuestSelectAssist;

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("03_caption_01").
            AddReturn(CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_ASSIST, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);

        //-----

        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_ASIST_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// Ignored while the mask is active. -1 resets the scroll and backs out to the intercept
    /// details, or to the subjugate list for any other flow. IDs below 100 index the shown friend
    /// list. IDs of 100 and above do nothing.
    /// </summary>
    private void OnClickTownQuestSelectAssist(int userId)
    {
        if (CUIScreenMask.IsActive())
        {
            return;
        }

        if (userId == -1)
        {
            selectAssistScrollbarValue = 0.0f;

            // Any toQuest other than INTERCEPT, NUM included, returns to the subjugate list.
            TransitionsState(toQuest == TO_QUEST.INTERCEPT ? (int)STATE.TOWN_QUEST_DETAILS : (int)STATE.TOWN_SUBJUGATE_REQUEST_LIST);
            return;
        }

        // フレンドのインデックス（100未満）
        if (userId < 100)
        {
            // Saved before leaving, so coming back from the confirm screen reopens the list at the
            // same position.
            selectAssistScrollbarValue = (mainParts as CUIMMQuestSelectAssist).GetScrollbarValue();

            // Nulling the callback stops a second tap from picking another friend while the
            // loading state starts.
            mainParts.callbackOnClickFunc = null;

            //
            int index = userId;

            //-----

            CFriendData friendData = (mainParts as CUIMMQuestSelectAssist).GetFriendList().LIST[index];
            // The friend is set up as character data and stored as the assist. The start syncs
            // send its ID and DoStartQuest reads it.
            CGameData.GetFriendCharacterData().SetupFriendData(friendData);
            CGameData.SetAssistFriendData(friendData);
            TransitionsState((int) STATE.TOWN_QUEST_START_CONFIRM_LOADING);
        }
    }

    //---

    private void CreateTownQuestStartConfirmLoading()
    {
        // Queues the face image of every playable character for IDs 1 up to the count minus one;
        // ID 0 is never queued. Then the overlay is shown and Update opens the confirm screen when
        // loading ends. Missing character data warns and is skipped.
        CUICharacterStlLoader.Initialize(CUICharaStlManager.TYPE.FACE_256x256);
        for (int characterID = 1; characterID < CGameData.GetFixedCharacterDataNum(); characterID++)
        {
            CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(characterID);
            if (fixedCharacterData == null)
            {
                Global.Warn();
                continue;
            }
            if (!fixedCharacterData.playable)
            {
                continue;
            }

            CUICharacterStlLoader.Add(CUICharaStlManager.TYPE.FACE_256x256, characterID);
        }

        CUIRoot2DTop.Instance.GetUILoading().SetActive(true);
        CUIRoot2DTop.Instance.GetUILoading().SetType(CUILoadingController.TYPE.LOADING);

        isCharacterStlLoading = true;
    }

    private void CreateTownQuestStartConfirm()
    {
        // Shows player info and the command bar around the confirm panel.
        CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(true);
        CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);

        CUIMMQuestStartConfirm parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_QUEST_START_CONFIRM) as CUIMMQuestStartConfirm;
        // SetHunt is true only in the subjugate flow.
        CUIMMQuestStartConfirm.Description desc 
            = new CUIMMQuestStartConfirm.Description()
            .InitPartyID(CGameData.GetPlayerData().GetPartyID()).SetHunt(toQuest == TO_QUEST.SUBJUGATE);
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownQuestStartConfirm;

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("03_caption_02").
            AddReturn(CUIManager.UI_PARTS_ID.MM_QUEST_START_CONFIRM, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEPARTURE_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// Ignored while the mask is active. -1 frees the faces and returns to assist selection. 0
    /// opens item selection and keeps the faces for the return. 1 starts: clicks are cut off,
    /// player info and command bar are locked, the effect plays and faces are freed. Intercept
    /// syncs the start directly; subjugate first asks the server whether the hunt is free.
    /// </summary>
    private void OnClickTownQuestStartConfirm(int userId)
    {
        if (CUIScreenMask.IsActive())
        {
            return;
        }

        if (userId == -1)
        {
            CUICharacterStlLoader.Terminate(CUICharaStlManager.TYPE.FACE_256x256);

            TransitionsState((int)STATE.TOWN_QUEST_SELECT_ASSIST);
        }
        else if (userId == 0)
        {
            TransitionsState((int)STATE.TOWN_QUEST_SELECT_ITEM);
        }
        else if (userId == 1)
        {
            mainParts.callbackOnClickFunc = null;

            CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(true);
            CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo(true);

            //---

            CSingleton<CEffectManager>.Instance.CreateEffectUI(
                     EFFECT_ID.UI_QUEST_START_A_00, new Vector2(299, -578), false);

            CUICharacterStlLoader.Terminate(CUICharaStlManager.TYPE.FACE_256x256);

            if (toQuest == TO_QUEST.INTERCEPT)
            {
                TransitionsState((int)STATE.SYNC_SERVER_TOWN_QUEST_START);
            }
            else if (toQuest == TO_QUEST.SUBJUGATE)
            {
                TransitionsState((int)STATE.SYNC_SERVER_TOWN_SUBJUGATE_FREE_CHECK);
            }
            else
            {
                Global.Warn();
            }
        }
    }
    
    //---

    private void CreateTownQuestSelectItem()
    {
        // Full-screen selection, so player info and the command bar are hidden.
        CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(false);
        CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);

        //-----

        CSortFilertDefs.ClearFilter();

        CUIGeneralSelectItem parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM) as CUIGeneralSelectItem;
        // Lists supply items with the current basket preselected. The pick count comes from
        // GetUnlockedBasketNum.
        CUIGeneralSelectItem.Description desc = new CUIGeneralSelectItem.Description(
            CGameData.GetContainerIDListSupplyItem())
            .SelectedItem(CGameData.GetContainerIDListItemInBasket())
            .NumSelected(CGameData.GetUnlockedBasketNum())
            .SetMultiSelect()
            .SetEverDecide()
            .IsBasket();
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownQuestSelectItem;

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("アイテム選択").
            SetPosition(new Vector3(0, 746, 0)).
            AddReturn(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEPARTURE_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// Ignored while the mask is active. -1 returns to the confirm screen without saving. -1000
    /// sends the selection to the server, and only its success stores the basket locally.
    /// </summary>
    private void OnClickTownQuestSelectItem(int userId)
    {
        if (CUIScreenMask.IsActive())
        {
            return;
        }
        
        if (userId == -1)
        {
            TransitionsState((int)STATE.TOWN_QUEST_START_CONFIRM);
        }
        else if (userId == -1000)
        {
            StartSyncServerSelectItem();
        }
    }

    /// <summary>
    /// Called only from CB_UPDATE_BASKET_S. It reads the selection from the selection part still in
    /// mainParts, stores it as the basket and returns to the confirm screen.
    /// </summary>
    private void DoSelectItem()
    {
        var parts = mainParts as CUIGeneralSelectItem;
        CGameData.SetBasketContainerID(parts.GetSelectedIDList());

        TransitionsState((int)STATE.TOWN_QUEST_START_CONFIRM);
    }

    /// <summary>
    /// Sends the picked IDs as UPDATE_BASKET. Callbacks are registered before Send. The clear
    /// depth-200 mask blocks input until a callback hides it. A retry calls this again and reads
    /// the selection again.
    /// </summary>
    private void StartSyncServerSelectItem()
    {
        var parts = mainParts as CUIGeneralSelectItem;
        S_SEND_UPDATE_BASKET_DATA proto = CGameData.CreateUpdateBasketData(parts.GetSelectedIDList());
        CProtocolMgr.RegCallBack(E_PROTO.UPDATE_BASKET, CB_UPDATE_BASKET_S, CB_UPDATE_BASKET_F);
        CProtocolMgr.Send(E_PROTO.UPDATE_BASKET, proto);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0));
    }

    /// <summary>
    /// Hides the mask before DoSelectItem changes state.
    /// </summary>
    protected bool CB_UPDATE_BASKET_S(E_PROTO _proto, object _param)
    {
        Debug.Log("UPDATE_BASKET:Success");
        CUIScreenMask.SetActive(false);

        DoSelectItem();
        return true;
    }

    /// <summary>
    /// Shape shared by every failure callback here. A null _param shows a loading error whose OK
    /// resends the same request. A reply with PROTO_RESULT shows the server message and its OK
    /// returns to the title. Example: null means retry; a reply with an error code means
    /// ReturnTitle.
    /// </summary>
    protected bool CB_UPDATE_BASKET_F(E_PROTO _proto, object _param)
    {
        Debug.Log("UPDATE_BASKET:Failure");
        CUIScreenMask.SetActive(false);

        CI_MSG_DIALOG_OK_PARAM param = new CI_MSG_DIALOG_OK_PARAM();
        bool isCritical = false;

        string strMsg = "";
        if (_param == null)
        {  
            strMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_UPDATE_BASKET_DATA ret = _param as S_RECV_UPDATE_BASKET_DATA;
            strMsg = WebUtil.GetErrorString((int)E_PROTO.UPDATE_BASKET, (int) ret.PROTO_RESULT);
            isCritical = true;
        }

        param.callbackOK0 = (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                if (isCritical)
                {
                        CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                }
                else
                {
                    StartSyncServerSelectItem();
                }
            });
        };

        serverDialogOK.OpenDialog(strMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, param.callbackOK0);
        return true;
    }

    //---

    private void CreateTownQuestBonusDetails()
    {
        // Shows bonus details for the selected quest.
        CUIMMQuestBonusDetails parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_QUEST_BONUS_DETAILS) as CUIMMQuestBonusDetails;
        CUIMMQuestBonusDetails.Description desc
            = new CUIMMQuestBonusDetails.Description(CGameData.GetSelectedQuestID());

        mainParts = parts;
        // Callback set before Create, as on the delivery screen.
        mainParts.callbackOnClickFunc = OnClickTownQuestBonusDetails;

        parts.Create(desc);

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("03_caption_08").
            AddReturn(CUIManager.UI_PARTS_ID.MM_QUEST_BONUS_DETAILS, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_QUESTDETAIL_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// Any userId returns to quest details, unless the mask is active.
    /// </summary>
    private void OnClickTownQuestBonusDetails(int userId)
    {
        if (CUIScreenMask.IsActive())
        {
            return;
        }

        TransitionsState((int)STATE.TOWN_QUEST_DETAILS);
    }

    //---


    private void CreateTownChallengeList()
    {
        // Shows the challenge list. Its header has an empty title and the TROPHY type.
        CUIChallengeList parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_EDIT_CHALLENGE_LIST) as CUIChallengeList;
        CUIChallengeList.Description desc
            = new CUIChallengeList.Description();
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownChallengeList;

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("").
            AddReturn(CUIManager.UI_PARTS_ID.MM_EDIT_CHALLENGE_LIST, -1).SetType(CUIMainHeader.TYPE.TROPHY);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);
        
        //

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGE_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// -1 hides the mask and returns to TOWN_MAIN. Any userId of 0 or more is taken as the
    /// challenge ID and goes to the achievement sync. Other negative IDs do nothing.
    /// </summary>
    private void OnClickTownChallengeList(int userId)
    {
        if (userId == -1)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.TOWN_MAIN);
        }
        else if (userId >= 0)
        {
            challengeID = userId;

            CUIScreenMask.SetActive(false);
            TransitionsState((int) STATE.SYNC_SERVER_TOWN_CHALLENGE_RESULT);
        }
    }

    // like CIndexScene.endChallenge
    private void CreateTownChallengeResult()
    {
        // Builds the reward message by category, shows it and then applies the reward locally. The
        // asserting returns inside the category branches come before any dialog or data change.
        // The ones after the quest and recipe-book lookups come after the dialog and earlier
        // changes.
        CChallengeData challengeData = CGameData.GetChallengeData(challengeID);
        CFixedChallengeData fixedChallengeData = CGameData.GetFixedChallengeData(challengeID);

        List<int> itemIDs = new List<int>();
        // Every amount starts at 0, so the Add calls below change only the value of the matching
        // category.
        uint money = 0;
        uint vMoney = 0;
        uint gp = 0;
        ushort gt = 0;
        ushort lp = 0;
        rewFacilityID = 0;
        rewFacilityLv = 0;
        int challengeQuestID = 0;
        int challengeRecipeBookID = 0;
        int challengeCharacterID = 0;
        int upExperience = 0;

        string strMessage = string.Empty;
        if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.ITEM)
        {
            CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData(fixedChallengeData.rewardID);
            // rewardValue sets how many copies of one item are granted. Example: rewardValue 3
            // gives three entries here and three containers later.
            int itemID = fixedRewardData.regularItemID;
            // 同じ報酬IDで複数のアイテムがもらえるデータ構成なのでfor文が入っている、今回は同じアイテム何個もらえるアイテムと仮定する。
            for (int i = 0; i < fixedChallengeData.rewardValue; i++)
            {
                itemIDs.Add(itemID);
            }

            CMessageManager.SetItem((ushort)itemID);
            strMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_ITEMGET, FONT_COLOR.NONE, true);
        }
        else if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.MONEY)
        {
            CMessageManager.SetNumber(fixedChallengeData.rewardValue);
            strMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_GAMEMONEYGET, FONT_COLOR.NONE, true);
            money = (uint)fixedChallengeData.rewardValue;
        }
        else if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.GEM)
        {
            CMessageManager.SetNumber(fixedChallengeData.rewardValue);
            strMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_VIRTUALMONEYGET, FONT_COLOR.NONE, true);
            vMoney = (uint)fixedChallengeData.rewardValue;
        }
        else if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.GP)
        {
            CMessageManager.SetNumber(fixedChallengeData.rewardValue);
            strMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOTTERYPOINTGET, FONT_COLOR.NONE, true);
            gp = (uint)fixedChallengeData.rewardValue;
        }
        else if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.FACILITY)
        {
            CFixedFacilityData fixedFacilityData = CGameData.GetFixedFacilityData(fixedChallengeData.rewardID);
            if (fixedFacilityData == null)
            {
                Global.Assert(false);
                return;
            }
            CMessageManager.SetString(fixedFacilityData.name);
            // Value 1 uses the building-set message and 2 or more the level-up message. 0 leaves
            // the message empty but still records the facility.
            if (fixedChallengeData.rewardValue == 1)
            {
                strMessage = CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGECLEAR_BUILDINGSET, FONT_COLOR.NONE, true);
            }
            else if (fixedChallengeData.rewardValue >= 2)
            {
                strMessage = CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGECLEAR_BUILDINGLVUP, FONT_COLOR.NONE, true);
            }
            rewFacilityID = fixedChallengeData.rewardID;
            rewFacilityLv = (uint)fixedChallengeData.rewardValue;
        }
        else if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.QUEST)
        {
            CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(fixedChallengeData.rewardID);
            if (fixedQuestData == null)
            {
                Global.Assert(false);
                return;
            }
            CMessageManager.SetString(fixedQuestData.name);
            strMessage = CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGECLEAR_CHARQUEST, FONT_COLOR.NONE, true);
            challengeQuestID = fixedChallengeData.rewardID;
        }
        // UP-009-3830 [SC]蘇生草開放不備デバッグ対応
        else if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.RECIPE_BOOK)
        {
            CFixedRecipeBookData fixedRecipeBookData = CGameData.GetFixedRecipeBookData(fixedChallengeData.rewardID);
            if (fixedRecipeBookData == null)
            {
                Global.Assert(false);
                return;
            }
            CMessageManager.SetString(fixedRecipeBookData.name);
            strMessage = CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGECLEAR_RECIPEBOOK, FONT_COLOR.NONE, true);
            challengeRecipeBookID = fixedChallengeData.rewardID;
        }
        else if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.CHARACTER_LEVEL)
        {
            // rewardID is the character and rewardValue is stored in upExperience; levels are
            // treated as 0..249 by AssertRange. Both levels go through LimSub(x, 1, 249, 0) before
            // indexing arrayExperience. Example: level 10 and value 15 read entries 9 and 14.
            challengeCharacterID = (int)fixedChallengeData.rewardID;
            upExperience = fixedChallengeData.rewardValue;

            if (!CGameData.IsCharacterIDValid(challengeCharacterID))
            {
                Global.Assert(false);
                return;
            }
            CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(challengeCharacterID);
            int upNumber = 0;
            string upString = string.Empty;
            int currentLv = Global.AssertRange((int)(CGameData.GetCharacterData(challengeCharacterID).GetLevel()), 0, 249);
            currentLv = Global.LimSub(currentLv, 1, 249, 0);
            int nextLv = Global.AssertRange((int)(upExperience), 0, 249);
            nextLv = Global.LimSub(nextLv, 1, 249, 0);
            // Tries curves growthType, +1 and +2 in order. The first with a positive gain supplies
            // the number and label; if none is positive, the message gets 0 and an empty label.
            CFixedGrowthCurveData fixedGrowthCurveData1 = CGameData.GetFixedGrowthCurveData((int)(fixedCharacterData.growthType));
            if (fixedGrowthCurveData1 != null)
            {
                int up = (int)(fixedGrowthCurveData1.arrayExperience[nextLv] - fixedGrowthCurveData1.arrayExperience[currentLv]);
                if (up > 0)
                {
                    upNumber = up;
                    upString = "攻撃力";
                }
            }
            if (upNumber == 0)
            {
                CFixedGrowthCurveData fixedGrowthCurveData = CGameData.GetFixedGrowthCurveData((int)(fixedCharacterData.growthType + 1));
                if (fixedGrowthCurveData != null)
                {
                    int up = (int)(fixedGrowthCurveData.arrayExperience[nextLv] - fixedGrowthCurveData.arrayExperience[currentLv]);
                    if (up > 0)
                    {
                        upNumber = up;
                        upString = "防御力";
                    }
                }
            }
            if (upNumber == 0)
            {
                CFixedGrowthCurveData fixedGrowthCurveData = CGameData.GetFixedGrowthCurveData((int)(fixedCharacterData.growthType + 2));
                if (fixedGrowthCurveData != null)
                {
                    int up = (int)(fixedGrowthCurveData.arrayExperience[nextLv] - fixedGrowthCurveData.arrayExperience[currentLv]);
                    if (up > 0)
                    {
                        upNumber = up;
                        upString = "ＨＰ";
                    }
                }
            }

            // Character, label and number are all set before the message is built from them.
            CMessageManager.SetCharacter((byte)challengeCharacterID);
            CMessageManager.SetString(upString);
            CMessageManager.SetNumber(upNumber);
            strMessage = CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGECLEAR_CHARUP, FONT_COLOR.NONE, true);
        }
        else if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.GACHA_TICKET)
        {
            CMessageManager.SetNumber(fixedChallengeData.rewardValue);
            strMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_GACHATICKETGET, FONT_COLOR.NONE, true);
            gt = (ushort)fixedChallengeData.rewardValue;
        }
        else if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.LP_TICKET)
        {
            CMessageManager.SetNumber(fixedChallengeData.rewardValue);
            strMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_LPTICKETGET, FONT_COLOR.NONE, true);
            lp = (ushort)fixedChallengeData.rewardValue;
        }

        CUIMsgDialog_Panel parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;

        // OK dialog sliding in from the right. Its click goes to OnClickTownChallengeResult.
        CUIMsgDialog_Panel.Description desc = new CUIMsgDialog_Panel.Description()
            .Position(new Vector2(0.0f, 0.0f))
            .SetupDialogOK(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0)
            .Msg(strMessage)
            .MsgPivot(UIWidget.Pivot.TopLeft)
            .AnimIn(UI.ANIM_IN.SLIDE_FROM_RIGHT)
            .AnimOut(UI.ANIM_OUT.SLIDE_TO_RIGHT);

        parts.Create(desc);

        mainParts = parts;
        mainParts.callbackOnClickFunc = OnClickTownChallengeResult;

        //

        CUIScreenMask.SetActive(true);
        // Depth 99 here, against -1 on list screens and 200 during syncs.
        CUIScreenMask.SetDepth(99);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGE_ONE, FONT_COLOR.NONE, true));

        // Marked CLEARED first, then UnlockChallenge runs.
        challengeData.SetState(DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED);

        // 解放
        CGameData.UnlockChallenge();

        // クリア報酬の実データをゲームデータに反映
        challengeRewContainerList.Clear();
        // One temporary container per itemIDs entry, filled from the reward data, stamped with the
        // current time and added to challengeRewContainerList. Its item's guide flag is set, and
        // its costume's photo-book flag too when the costume ID is above 0.
        if (itemIDs.Count > 0)
        {
            CItemData itemData = CGameData.GetItemData();
            CCostumeGalleryData costumeData = CGameData.GetCostumeGalleryData();
            //-----
            for (int i = 0; i < itemIDs.Count; i++)
            {
                CContainerData containerData = new CContainerData();
                CGameData.SetRewardContainerData(containerData, fixedChallengeData.rewardID, false);
                ulong containerID = CGameData.AddTemporaryContainerData(containerData);

                containerData = CGameData.GetContainerData(containerID);
                containerData.SetAcquireTime(STimeStamp.GetSortKeyTime(CGameData.GetCurrentTime().ToString()));
                challengeRewContainerList.Add(containerData);
                // 攻略ガイド見た～フラグ
                if (!itemData.GetFlag(containerData.GetItemID()))
                {
                    itemData.SetFlag(containerData.GetItemID(), true);
                }
                // 写真集見た～フラグ
                if (containerData.GetCostumeID() > 0 && !costumeData.GetFlag(containerData.GetCostumeID()))
                {
                    costumeData.SetFlag(containerData.GetCostumeID(), true);
                }
            }
        }
        // All five calls run, but at most one amount is non-zero.
        CGameData.GetPlayerData().AddGameMoney(money);
        CGameData.GetPlayerData().AddVirtualMoney(vMoney);
        CGameData.GetPlayerData().AddGachaPoint(gp);
        CGameData.GetPlayerData().AddGachaTicket(gt);
        CGameData.GetPlayerData().AddLPTicket(lp);

        // A still LOCKED reward quest becomes UNLOCKED and its area moves from INVALID to LOCKED.
        // The reply clear rank is unlocked separately from that check.
        if (CGameData.IsQuestIDValid(challengeQuestID))
        {
            CQuestData questData = CValiableDataMgr.QUEST.LIST[challengeQuestID];
            if (questData == null)
            {
                Global.Assert(false);
                return;
            }
            // 未解放ならクエスト解放
            if (questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED)
            {
                questData.SetClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED);

                CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(challengeQuestID);
                if (CGameData.IsAreaIDValid(fixedQuestData.areaID))
                {
                    CAreaData areaData = CGameData.GetAreaData(fixedQuestData.areaID);
                    // エリアも解放
                    if (areaData != null && areaData.GetState() == DefsFixEnum.E_FIX_DEFS_AREA_STATE.INVALID)
                    {
                        areaData.SetState(DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED);
                    }
                }
            }

            // UP-009-4111 [SC]メイン不備デバッグ対応
            if (questData.GetReplyClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED)
            {
                questData.SetReplyClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED);
            }
        }
        // UP-009-3830 [SC]蘇生草開放不備デバッグ対応
        if (CGameData.IsRecipeBookIDValid(challengeRecipeBookID))
        {
            // A recipe book still in INVALID becomes LOCKED; other states are left as they are.
            CRecipeBookData recipeBookData = CValiableDataMgr.RECIPE_BOOK.LIST[challengeRecipeBookID];
            if (recipeBookData == null)
            {
                Global.Assert(false);
                return;
            }

            if (recipeBookData.GetState() == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.INVALID)
            {
                recipeBookData.SetState(DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.LOCKED);
            }
        }
        // 経験値
        if (upExperience > 0)
        {
            // upExperience holds the value from rewardValue and is set directly as the level
            // through a byte cast. 0 leaves the level unchanged.
            CGameData.GetCharacterData(challengeCharacterID).SetLevel((byte)upExperience);
        }

        CSoundManager.Instance.PlaySE(SE_ID.GET_SOMETHING01);
    }

    /// <summary>
    /// Hides the mask and runs the hook. A valid facility reward locks player info and the command
    /// bar and goes to TOWN_CHALLENGE_WAIT. Otherwise a CHALLEMGE_CLEAR event loads the EVENT scene
    /// with suspendChallengeList set, and with no event the list is shown again.
    /// </summary>
    private void OnClickTownChallengeResult(int userId)
    {
        CUIScreenMask.SetActive(false);

        // フック
        if (clearedChallengeFunc != null)
        {
            clearedChallengeFunc();
        }

        // 拠点解放報酬がある場合
        if (CGameData.IsFacilityIDValid(rewFacilityID))
        {
            CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(true);
            CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo(true);

            TransitionsState((int)STATE.TOWN_CHALLENGE_WAIT);
        }
        else
        {
            int eventID = eventManager.Check(EVENT.TRIGGER_TYPE.CHALLEMGE_CLEAR);
            if (eventID <= 0)
            {
                TransitionsState((int)STATE.TOWN_CHALLENGE_LIST);
            }
            else
            {
                suspendChallengeList = true;
                CEventScene.Trigger = EVENT.TRIGGER_TYPE.CHALLEMGE_CLEAR;
                CSceneManager.Instance.LoadScene(
                    CSceneManager.SCENE.EVENT, ()=>
				{
					CSingleton<CMainMenuManager>.Instance.CleanupLoadScene();
				}, null, false);
            }
        }
    }

    /// <summary>
    /// Same event check, but the event runs in this scene: the menu is hidden, the screen fades out
    /// quickly and eventManager runs the event. eventWait then makes Update return to the challenge
    /// list.
    /// </summary>
    private void CreateEventTownChallengeResult()
    {
        int eventID = eventManager.Check(EVENT.TRIGGER_TYPE.CHALLEMGE_CLEAR);
        if (eventID <= 0)
        {
            TransitionsState((int)STATE.TOWN_CHALLENGE_LIST);
        }
        else
        {
            CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(false);
            CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);

            // 暗転
            CFade.Instance.StartFade(Color.black, false, 0.05f);
            // BGM は変わらないので何もしない
            eventManager.Run(eventID, false);
            eventWait = EVENT_WAIT.CHALLEMGE_CLEAR;
        }
    }

    /// <summary>
    /// Casts the reward level straight to a building state, e.g. rewFacilityLv 2 becomes building
    /// state value 2. Missing building data asserts and changes nothing.
    /// </summary>
    private void CreateTownChallengeWait()
    {
        if (CGameData.IsFacilityIDValid(rewFacilityID))
        {
            CBuildingData buildingData = CGameData.GetBuildingData(rewFacilityID);
            if (buildingData == null)
            {
                Global.Assert(false);
                return;
            }

            buildingData.SetState((DefsFixEnum.E_FIX_DEFS_BUILDING_STATE)rewFacilityLv);
        }
    }


    //---


    // 討伐依頼

    private void CreateTownSubjugateRequestList()
    {
        // Lists the hunt requests.
        CUIMMEditSubjugateRequestList parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_LIST) as CUIMMEditSubjugateRequestList;

        CUIMMEditSubjugateRequestList.Description desc
            = new CUIMMEditSubjugateRequestList.Description();
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownSubjugateRequestList;

        // Default title, replaced by explanationAfter of hunt 1's area when both lookups succeed.
        string title = "討伐依頼一覧";
        CFixedHuntData fixedHuntData1 = CGameData.GetFixedHuntData(1);
        if (fixedHuntData1 != null)
        {
            CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(fixedHuntData1.areaID);
            if (fixedAreaData != null)
            {
                title = fixedAreaData.explanationAfter;
            }
        }

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);

        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description(title).
            AddReturn(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_LIST, -1);
            
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_HUNT_REQUEST_ONE, FONT_COLOR.NONE, true));

        // UP-009-3889 [CL]タウンSE違い対応
        if(prevState != (int)STATE.TOWN_SUBJUGATE_REQUEST_BONUS_LIST)
        {
            // The slide-in sound is skipped only when coming back from the bonus list.
            CSoundManager.Instance.PlaySE(SE_ID.SLIDE_IN);
        }
    }

    /// <summary>
    /// -1 clears toQuest and returns to TOWN_MAIN. -11 opens the bonus list, -10 ranking and -12
    /// history, each with this list as return state. -2 starts the active hunt. A userId of -1000
    /// or below carries a hunt request ID and opens its monster info.
    /// </summary>
    private void OnClickTownSubjugateRequestList(int userId)
    {
        if (userId == -1)
        {
            // 討伐依頼の時は解除
            toQuest = TO_QUEST.NUM;
            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.TOWN_MAIN);
        }
        else if (userId == -11)
        {
            CUIScreenMask.SetActive(false);
            returnInfoState = STATE.TOWN_SUBJUGATE_REQUEST_LIST;
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_BONUS_LIST);
        }
        else if (userId == -10)
        {
            CUIScreenMask.SetActive(false);
            returnInfoState = STATE.TOWN_SUBJUGATE_REQUEST_LIST;
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_SUBJUGATE_RANKING);
        }
        else if (userId <= -1000)
        {
            // Decodes -userId - 1000. Example: -1003 gives request 3 and -1000 gives 0.
            int hunrtRequestID = (-userId) + (-1000);
            // 討伐依頼ID記録
            CGameData.SetActiveHuntRequestID(hunrtRequestID);
            // エリアIDを取得
            int areaID = 1;
            CFixedHuntData fixedHuntData = CGameData.GetFixedHuntData(hunrtRequestID);
            Global.Assert(fixedHuntData != null);
            areaID = fixedHuntData.areaID;
            // The active area is set before loading, since the loading state reads GetActiveAreaID
            // for its monster list.
            CGameData.SetActiveAreaID(areaID);

            CUIScreenMask.SetActive(false);

            // 先にモデルロード待ち
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_MONSTER_INFO_LIST_LOADING);
        }
        else if (userId == -2)
        {
            // Cuts off further clicks, takes the area from the active hunt request and picks a
            // random quest of that area.
            mainParts.callbackOnClickFunc = null;

            // 見つかった討伐依頼に含まれているエリアIDを取得
            int areaID = 1;
            CFixedHuntData fixedHuntData = CGameData.GetFixedHuntData(CGameData.GetActiveHuntRequestID());
            Global.Assert(fixedHuntData != null);
            areaID = fixedHuntData.areaID;
            CGameData.SetActiveAreaID(areaID);

            // 該当エリア内のランダムクエストを取得
            List<int> questIDList = new List<int>();
            // Scans quest IDs from 1. An areaID of -1 would accept every quest. Example: quests 4,
            // 7 and 9 in the area make a list of three, and Global.Rand(3) picks the index.
            for (int i = 1, max = CGameData.GetFixedQuestDataNum(); i < max; i++)
            {
                CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(i);
                if(fixedQuestData.areaID != areaID && areaID != -1)
                {
                    continue;
                }
                else
                {
                    questIDList.Add(i);
                }
            }
            int questID = questIDList[Global.Rand(questIDList.Count)];

            CGameData.SetQuestID(questID);

            //-----

            toQuest = TO_QUEST.SUBJUGATE;

            CUIScreenMask.SetActive(false);

            // UP-009-3916 [SC]討伐依頼後のサポート、脱出表記の不備対応
            if (CGameData.GetReserveFriendList().Count() > 0)
            {
                // With cached friends it goes straight to assist selection. Otherwise candidates
                // are fetched first, and that success also lands there.
                TransitionsState((int)STATE.TOWN_QUEST_SELECT_ASSIST);
            }
            else
            {
                TransitionsState((int)STATE.SYNC_SERVER_TOWN_QUEST_FRIEND_CANDIDACY);
            }
        }
        else if (userId == -12)
        {
            CUIScreenMask.SetActive(false);
            returnInfoState = STATE.TOWN_SUBJUGATE_REQUEST_LIST;
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_SUBJUGATE_HISTORY);
        }
    }

    /// <summary>
    /// Shows the hunt rewards.
    /// </summary>
    private void CreateTownSubjugateRequestBonusList()
    {
        CUIMMEditSubjugateRequestBonusList parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST) as CUIMMEditSubjugateRequestBonusList;
        CUIMMEditSubjugateRequestBonusList.Description desc
            = new CUIMMEditSubjugateRequestBonusList.Description();
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownSubjugateRequestBonusList;

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("報酬一覧").
            AddReturn(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);

        //-----

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_HUNT_REQUEST_REWARD_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// -1 returns to returnInfoState. -10 opens ranking and -9 history, and both keep
    /// returnInfoState, so a later -1 still reaches the original opener.
    /// </summary>
    private void OnClickTownSubjugateRequestBonusList(int userId)
    {
        if (userId == -1)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)returnInfoState);
        }
        else if (userId == -10)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_SUBJUGATE_RANKING);
        }
        else if (userId == -9)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_SUBJUGATE_HISTORY);
        }
    }

    // STATE.TOWN_SUBJUGATE_REQUEST_MONSTER_INFO_LIST
    private void CreateTownSubjugateRequestMonsterInfoListLoading()
    {
        // Queues the model of each monster of the active area (monster ID to modelID) and shows
        // the overlay. Update opens the info list when loading ends, and the info screen frees the
        // models on -1.
        CUIMonsterStlLLoader.Initialize();

        List<int> monsterIDList = CUIMMEditSubjugateRequestMonsterInfoList.GetMonsterIDList(CGameData.GetActiveAreaID());
        for (int i = 0; i < monsterIDList.Count; i++)
        {
            // モンスターIDからモデルID
            CFixedMonsterData fixedMonsterData = CGameData.GetFixedMonsterData(monsterIDList[i]);
            CUIMonsterStlLLoader.Add(fixedMonsterData.modelID);
        }

        CUIRoot2DTop.Instance.GetUILoading().SetActive(true);
        CUIRoot2DTop.Instance.GetUILoading().SetType(CUILoadingController.TYPE.LOADING);

        isMonsterStlLoading = true;
    }

    /// <summary>
    /// Shows the loaded monsters.
    /// </summary>
    private void CreateTownSubjugateRequestMonsterInfoList()
    {
        CUIMMEditSubjugateRequestMonsterInfoList parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_MONSTER_INFO_LIST) as CUIMMEditSubjugateRequestMonsterInfoList;
        CUIMMEditSubjugateRequestMonsterInfoList.Description desc
            = new CUIMMEditSubjugateRequestMonsterInfoList.Description();
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownSubjugateRequestMonsterInfoList;

        // The header shows the area name, or a fixed title when area data is missing.
        CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(CGameData.GetActiveAreaID());

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description(fixedAreaData == null ? "モンスター情報" : fixedAreaData.name).
            AddReturn(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_MONSTER_INFO_LIST, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);

        //-----

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_HUNT_REQUEST_MONSTER_INFO_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// Only -1 is handled: the models are freed before returning to the subjugate list.
    /// </summary>
    private void OnClickTownSubjugateRequestMonsterInfoList(int userId)
    {
        if (userId == -1)
        {
            CUIMonsterStlLLoader.Terminate();

            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_LIST);
        }
    }

    // Ranking

    private void CreateTownSubjugateRequestRanking()
    {
        // Shows huntRankingDataList as just filled by CB_HUNT_RANKING_S.
        CUIMMEditSubjugateRequestRanking parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RANKING) as CUIMMEditSubjugateRequestRanking;
        CUIMMEditSubjugateRequestRanking.Description desc
            = new CUIMMEditSubjugateRequestRanking.Description(huntRankingDataList);
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownSubjugateRequestRanking;

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("ランキング").
            AddReturn(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RANKING, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);

        //-----

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_HUNT_REQUEST_RANKING_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// -1 returns to returnInfoState. -11 opens the bonus list and -12 history without changing it.
    /// </summary>
    private void OnClickTownSubjugateRequestRanking(int userId)
    {
        if (userId == -1)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)returnInfoState);
        }
        else if (userId == -11)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_BONUS_LIST);
        }
        else if (userId == -12)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_SUBJUGATE_HISTORY);
        }
    }

    // ジェム消費で再度挑戦する依頼
    private void CreateTownSubjugateRequestConfirmUseGem()
    {
        // Dialog-only state with no part. The cost comes from the active hunt, with costType
        // asserted to be 1, and fills the message.
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand("");
        // UP-009-3827 [CL]編集画面デバッグ対応
        int useGem = 0;
        CFixedHuntData fixedHuntData = CGameData.GetFixedHuntData(CGameData.GetActiveHuntRequestID());
        Global.Assert(fixedHuntData != null);
        Global.Assert(fixedHuntData.costType == 1);
        useGem = fixedHuntData.cost;
        CMessageManager.SetNumber(useGem);

        string strMsg = CMessageManager.DoMessage(MSG_ID.SYSTEM_HUNT_REQUEST_MONEY_CHALLENGE,null,null,null,null,null,null,FONT_COLOR.NONE,true);
        // Yes (0) compares cost with gems after the dialog closes. Example: cost 30 with 20 gems
        // opens the shortage prompt; with 30 gems the hunt start sync runs. In the prompt, 0 opens
        // the shop with this state as return point and 1 rebuilds this dialog. No (1) releases the
        // command bar.
        dialogYesNo.OpenDialog(strMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, 1, true, (int userId) =>
        {
            if (userId == 0)
            {
                dialogYesNo.CloseDialog(() =>
                {
                    // 数値判定
                    if (useGem > (long)(CGameData.GetPlayerData().GetVirtualMoney()))
                    {
                        dialogYesNo.OpenDialog(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_VIRTUAL_MONEY_SHORTAGE, FONT_COLOR.NONE, true),
                            CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, 1, (int buyUserId) =>
                            {
                                dialogYesNo.CloseDialog(() =>
                                {
                                    if (buyUserId == 0)
                                    {
                                        CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_EDIT;
                                        CMainMenuSceneBase.returnState.state = (int)CMMTownScene.STATE.TOWN_SUBJUGATE_REQUEST_CONFIRM_USE_GEM;
                                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SHOP, 1);
                                    }
                                    else if (buyUserId == 1)
                                    {
                                        // Calls the create function directly to reopen the confirm
                                        // dialog.
                                        CreateTownSubjugateRequestConfirmUseGem();
                                    }
                                });
                            });
                    }
                    else
                    {
                        TransitionsState((int)STATE.SYNC_SERVER_TOWN_QUEST_START);
                    }

                });
            }
            else if (userId == 1)
            {
                dialogYesNo.CloseDialog(() =>
                {
                    CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);

                    // Returns through the loading state because the faces were freed when the
                    // start was confirmed.
                    TransitionsState((int)STATE.TOWN_QUEST_START_CONFIRM_LOADING);
                });
            }
        });

    }

    // 結果
    private void CreateTownSubjugateRequestResult()
    {
        // Shows the finished hunt's result.
        CUIMMEditSubjugateRequestResult parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RESULT) as CUIMMEditSubjugateRequestResult;
        CUIMMEditSubjugateRequestResult.Description desc
            = new CUIMMEditSubjugateRequestResult.Description();
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownSubjugateRequestResult;

        //

        string title = "討伐結果";
        // Same title lookup as the request list.
        CFixedHuntData fixedHuntData1 = CGameData.GetFixedHuntData(1);
        if (fixedHuntData1 != null)
        {
            CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(fixedHuntData1.areaID);
            if (fixedAreaData != null)
            {
                title = fixedAreaData.explanationAfter;
            }
        }

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description(title).
            AddReturn(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RESULT, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);

        //-----

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_HUNT_REQUEST_RESULT_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// -1 returns to TOWN_MAIN. 100 opens the bonus list, 101 ranking and 102 history, each with
    /// this screen as return state.
    /// </summary>
    private void OnClickTownSubjugateRequestResult(int userId)
    {
        if (userId == -1)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.TOWN_MAIN);
        }
        else if (userId == 100)
        {
            CUIScreenMask.SetActive(false);
            returnInfoState = STATE.TOWN_SUBJUGATE_REQUEST_RESULT;
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_BONUS_LIST);
        }
        else if (userId == 101)
        {
            CUIScreenMask.SetActive(false);
            returnInfoState = STATE.TOWN_SUBJUGATE_REQUEST_RESULT;
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_SUBJUGATE_RANKING);
        }
        else if (userId == 102)
        {
            CUIScreenMask.SetActive(false);
            returnInfoState = STATE.TOWN_SUBJUGATE_REQUEST_RESULT;
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_SUBJUGATE_HISTORY);
        }
    }

    /// <summary>
    /// Dialog-only state. After OK it releases the command bar and returns to TOWN_MAIN.
    /// </summary>
    private void CreateTownSubjugateRequestTimeOver()
    {
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand("");
        string msg = CMessageManager.DoMessage(MSG_ID.SYSTEM_HUNT_REQUEST_TIME_OVER, null, null, null, null, null, null, FONT_COLOR.NONE, true);
        serverDialogOK.OpenDialog(msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);

                TransitionsState((int)STATE.TOWN_MAIN);
            });
        });
    }
    // 履歴
    private void CreateTownSubjugateRequestHistory()
    {
        // Shows the history list cached in CGameData, which CB_HUNT_REQUEST_HISTORY_S fills.
        CUIMMEditSubjugateRequestHistory parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_HISTOY) as CUIMMEditSubjugateRequestHistory;
        CUIMMEditSubjugateRequestHistory.Description desc
            = new CUIMMEditSubjugateRequestHistory.Description(CGameData.GetHuntRequestHistoryList());
        parts.Create(desc);

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownSubjugateRequestHistory;

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("履歴").
            AddReturn(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_HISTOY, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);

        //-----

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_HUNT_REQUEST_HISTORY_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// -1 returns to returnInfoState. 11 opens the bonus list, a positive ID here while other
    /// screens use -11.
    /// </summary>
    private void OnClickTownSubjugateRequestHistory(int userId)
    {
        if (userId == -1)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)returnInfoState);
        }
        else if (userId == 11)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_BONUS_LIST);
        }
    }

    private void CreateTownSubjugateRequestMessage()
    {
        // UP-009-3926 [SC]編集討伐依頼同期処理修正
        int nextState = isStartStateSubjugateRequestMessage ? (int)STATE.TOWN_MAIN : (int)STATE.TOWN_SUBJUGATE_REQUEST_LIST;
        isStartStateSubjugateRequestMessage = false;

        // チュートリアル中は見せない
        if(CGameData.GetEventData().GetValue( 3 ) < 240)
        {
            // Passes straight on while event value 3 is below 240.
            TransitionsState((int)nextState);
            return;
        }

        // 依頼を受けていなければ、表示しない
        if (!SubjugateRequestUtility.IsSubjugateRequest())
        {
            TransitionsState((int)nextState);
            return;
        }

        // Missing and new messages both use this same ID. If a message exists and is not new, the
        // state passes straight on.
        MSG_ID msgID = MSG_ID.SYSTEM_HUNT_REQUEST_GRADE_TELL_FIRST;

        if (!CGameData.IsExistLocalHuntRequestMessage())
        {
            // 初回メッセージ
            msgID = MSG_ID.SYSTEM_HUNT_REQUEST_GRADE_TELL_FIRST;
        }
        else if (CGameData.IsNewLocalHuntRequestMessage())
        {
            // 変動したメッセージ
            msgID = MSG_ID.SYSTEM_HUNT_REQUEST_GRADE_TELL_FIRST;
        }
        else
        {
            TransitionsState((int)nextState);

            return;
        }

        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand("");

        // Partition from CNetMgr.HUNT_PARTITION, raised to 1 when it is 0 or less. Its grade data
        // gives gradeID, and HuntGradeName[gradeID] fills the message. Example: partition 0 uses
        // partition 1's grade.
        int huntPartition = 1;
        huntPartition = CNetMgr.HUNT_PARTITION;

        if (huntPartition <= 0)
        {
            huntPartition = 1;
        }

        int gradeID = 0; // Gグレード
        gradeID = (int)CGameData.GetFixedHuntGradeData(huntPartition).gradeID;
        CMessageManager.SetString(CGameData.HuntGradeName[gradeID]);

        string msg = CMessageManager.DoMessage(msgID, null, null, null, null, null, null, FONT_COLOR.NONE, true);
        // The message is saved as seen only after OK and the dialog close.
        serverDialogOK.OpenDialog6Line(msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, (int userID) =>
        {
                serverDialogOK.CloseDialog(() =>
                {
                    CGameData.SaveLocalHuntRequestMessage();
                    TransitionsState((int)nextState);
                });
        });
    }


    //--------------------------------------------------

    
    private void CreateSyncServerTownRequestResult()
    {
        //-----

        // チュートリアル設定
        if (town.IsInTutorial())
        {
            // In the tutorial, event value 3 is set to 200 before sending; 200 is still below the
            // 240 that other checks compare against.
            CEventData eventData = CGameData.GetEventData();
            if (eventData != null)
            {
                eventData.SetValue(3, 200);
            }
        }

        //-----

        // データ生成

        byte cusAvaID = 0;
        ushort cp = 0;
        int deliverID = 0;

        // Event branch: the added points are the delivery reward capped at the room left under the
        // character's maximum for this event's slot. Example: max 100, current 90, reward 25 adds
        // 10 and stores 100.
        if (isDeliverEvent)
        {
            CEventCustomerAvailableData eventCustomerAvailableData = CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST[eventCustomerAvailableDataID];
            CFixedEventDeliverData fixedEventDeliver = CGameData.GetFixedEventDeliverData(eventCustomerAvailableData.GetDeliverID());
            CFixedEventCustomerData fixedEventCustomerData = CGameData.GetFixedEventCustomerData(eventCustomerAvailableData.GetEventCustomerID());
            CFixedEventRequestData fixedEventRequestData = CGameData.GetFixedEventRequestData(fixedEventCustomerData.eventID);
            CFixedEventCharacterData fixedEventCharacterData = CGameData.GetFixedEventCharacterData(fixedEventCustomerData.characterID);
            CCharacterData characterData = CGameData.GetCharacterData(fixedEventCustomerData.characterID);

            int maxEventPoint = 0;
            // Finds which of the character's three same-time event slots holds this event and
            // takes its maximum.
            for (int i = 0; i < 3; i++)
            {
                // スキップ
                if (fixedEventCustomerData.eventID != fixedEventCharacterData.arraySameTimeEventNo[i])
                {
                    continue;
                }
                maxEventPoint = fixedEventCharacterData.arrayMaxEventPoint[i];
                break;
            }

            // A resend keeps the first read. Example: the first attempt read 90 and wrote 100;
            // reading again would give 100 and add 0, while reusing 90 sends the same 10.
            if (!isResendCreateSyncServerTownRequestResult)
            {
                nEP = characterData.GetEventPoint(fixedEventRequestData.sameTimeEventNo);
            }

            int addEventPoint = fixedEventDeliver.rewardEventPoint;

            addEventPoint = Mathf.Min(addEventPoint, maxEventPoint - nEP);


            if (!isResendCreateSyncServerTownRequestResult)
            {
                characterData.SetEventPoint((ushort)(nEP + addEventPoint), (int)fixedEventRequestData.sameTimeEventNo);
            }

            //-----

            cusAvaID = (byte)(eventCustomerAvailableDataID);
            cp = (ushort)(addEventPoint);
            // The deliver ID comes from the event customer data and the points held before this
            // delivery.
            deliverID = CGameData.GetRewardEventDeliverIDEventCustomerAvailableData(
                eventCustomerAvailableData, nEP);
        }
        else
        {
            // Town branch, same pattern with companionship. Strangers fall back to character 10
            // and always add 0. Example: max 50, current 45, computed gain 8 sends 5.
            CCustomerAvailableData customerAvailableData = CGameData.GetCustomerAvailableData(customerAvailableDataID);
            CFixedCustomerData fixedCustomerData = CGameData.GetFixedCustomerData(customerAvailableData.GetCustomerID());
            int characterID = fixedCustomerData.characterID;
            bool isStranger = !CGameData.IsCharacterIDValid(characterID);
            if (isStranger)
            {
                characterID = 10; // アリス
            }

            CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(characterID);
            CCharacterData characterData = CGameData.GetCharacterData(characterID);
            CFixedDeliverData fixedDeliverData = CGameData.GetFixedDeliverData(customerAvailableData.GetDeliverID());

            if (!isResendCreateSyncServerTownRequestResult)
            {
                nCP = characterData.GetCompanionship();
            }

            int addCP = CGameData.nGetUpCompanionship(fixedDeliverData.rewardCompanionship, nCP);

            addCP = Mathf.Min(addCP, fixedCharacterData.maxFriendship - nCP);
            addCP = isStranger ? 0 : addCP;

            if (!isResendCreateSyncServerTownRequestResult)
            {
                characterData.SetCompanionship((ushort)(nCP + addCP));
            }

            //-----

            cusAvaID = (byte)(customerAvailableDataID);
            cp = (ushort)(addCP);
            deliverID = customerAvailableData.GetDeliverID();
        }

        //-----

        // サーバーサイド同期

        S_SEND_REQUEST_DELIVERY_DATA proto = new S_SEND_REQUEST_DELIVERY_DATA();
        // Delivered container IDs are sent as decimal strings.
        int containIDCount = deliverItemList.Count;
        proto.CONTAINER_ID = new string[containIDCount];
        for (int i = 0; i < containIDCount; i++)
        {
            proto.CONTAINER_ID[i] = deliverItemList[i].ToString();
        }

        proto.CUSTOMER_AVAILABLE_ID = cusAvaID;
        proto.COMPANIONSHIP = cp;
        proto.DELIVER_ID = deliverID;

        proto.IS_TUTORIAL = town.IsInTutorial();
        proto.IS_EVENT = isDeliverEvent;

        //---

        // 追加報酬だけ送る

        int num = customerRewContainerList.Count;

        // One array per container field, read in parallel by index. Every entry sends container ID
        // "0" and an empty acquired string.
        proto.CONTAINER_CORE_CONTAINER_ID = new string[num];
        proto.CONTAINER_CORE_ITEM_ID = new ushort[num];
        proto.CONTAINER_CORE_LEVEL = new byte[num];
        proto.CONTAINER_CORE_EXPERIENCE = new uint[num];
        proto.CONTAINER_CORE_LIMIT_BREAK = new byte[num];
        proto.CONTAINER_CORE_PROPERTY_0 = new ushort[num];
        proto.CONTAINER_CORE_PROPERTY_1 = new ushort[num];
        proto.CONTAINER_CORE_PROPERTY_2 = new ushort[num];
        proto.CONTAINER_CORE_PROPERTY_3 = new ushort[num];
        proto.CONTAINER_CORE_PROPERTY_4 = new ushort[num];
        proto.CONTAINER_CORE_ACQUIRED = new string[num];
        proto.CONTAINER_CORE_FAVORITE_FLAG = new byte[num];
        proto.CONTAINER_CORE_COSTUME_ID = new byte[num];

        for (int i = 0; i < num; i++)
        {
            proto.CONTAINER_CORE_CONTAINER_ID[i] = "0"; // SaveAppendDataContainerで后で決定する

            proto.CONTAINER_CORE_ITEM_ID[i] = customerRewContainerList[i].GetItemID();
            proto.CONTAINER_CORE_LEVEL[i] = customerRewContainerList[i].GetLevel();
            proto.CONTAINER_CORE_EXPERIENCE[i] = customerRewContainerList[i].GetExperience();

            proto.CONTAINER_CORE_LIMIT_BREAK[i] = customerRewContainerList[i].GetLimitBreak();
            proto.CONTAINER_CORE_PROPERTY_0[i] = customerRewContainerList[i].GetProperty(0);
            proto.CONTAINER_CORE_PROPERTY_1[i] = customerRewContainerList[i].GetProperty(1);
            proto.CONTAINER_CORE_PROPERTY_2[i] = customerRewContainerList[i].GetProperty(2);
            proto.CONTAINER_CORE_PROPERTY_3[i] = customerRewContainerList[i].GetProperty(3);
            proto.CONTAINER_CORE_PROPERTY_4[i] = customerRewContainerList[i].GetProperty(4);
            proto.CONTAINER_CORE_ACQUIRED[i] = "";
            proto.CONTAINER_CORE_FAVORITE_FLAG[i] = (byte)(customerRewContainerList[i].IsFavorite() ? (byte)1 : (byte)0);
            proto.CONTAINER_CORE_COSTUME_ID[i] = customerRewContainerList[i].GetCostumeID();
        }

        // Callbacks are registered before Send. The half-black depth-200 mask blocks input until
        // one of them hides it.
        CProtocolMgr.RegCallBack(E_PROTO.REQUEST_DELIVERY, CB_REQUEST_DELIVERY_S, CB_REQUEST_DELIVERY_F);
        CProtocolMgr.Send(E_PROTO.REQUEST_DELIVERY, proto);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
    }

    /// <summary>
    /// Copies server container IDs into customerRewContainerList by index when the old and new IDs
    /// are both valid. The reply's array length sets the loop count. Then the customer event check
    /// runs.
    /// </summary>
    protected bool CB_REQUEST_DELIVERY_S(E_PROTO _proto, object _param)
    {
        Debug.Log("REQUEST_DELIVERY:Success");
        CUIScreenMask.SetActive(false);

        S_RECV_REQUEST_DELIVERY_DATA proto = _param as S_RECV_REQUEST_DELIVERY_DATA;

        for (int i = 0; i < proto.CONTAINER_ID.Length; i++)
        {
            ulong id = UInt64.Parse(proto.CONTAINER_ID[i]);
            ulong oldId = customerRewContainerList[i].GetContainerID();
            if (CValiableDataMgr.IsValidContainerID(oldId) &&
                CValiableDataMgr.IsValidContainerID(id))
            {
                customerRewContainerList[i].SetContainerID(id);
            }
        }
        TransitionsState((int)STATE.EVENT_TOWN_REQUEST_RESULT);
        return true;
    }

    /// <summary>
    /// Same failure pattern. The retry runs with isResendCreateSyncServerTownRequestResult true, so
    /// nEP and nCP are reused. The flag is reset once the synchronous call returns.
    /// </summary>
    protected bool CB_REQUEST_DELIVERY_F(E_PROTO _proto, object _param)
    {
        Debug.Log("REQUEST_DELIVERY:Failure");
        CUIScreenMask.SetActive(false);

        CI_MSG_DIALOG_OK_PARAM param = new CI_MSG_DIALOG_OK_PARAM();
        bool isCritical = false;

        string strMsg = "";
        if (_param == null)
        {
            strMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_REQUEST_DELIVERY_DATA proto = _param as S_RECV_REQUEST_DELIVERY_DATA;
            strMsg = WebUtil.GetErrorString((int)E_PROTO.REQUEST_DELIVERY, (int)proto.PROTO_RESULT);
            isCritical = true;
        }

        param.callbackOK0 = (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                if (isCritical)
                {
                    CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                }
                else
                {
                    isResendCreateSyncServerTownRequestResult = true;
                    CreateSyncServerTownRequestResult();
                    isResendCreateSyncServerTownRequestResult = false;
                }
            });
        };

        serverDialogOK.OpenDialog(strMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, param.callbackOK0);

        return true;
    }

    //---

    private void CreateSyncServerTownChallengeResult()
    {
        // Sends challengeID and the entries held in challengeRewContainerList at this moment, in
        // the same parallel-array layout as the delivery sync.
        S_SEND_CHALLENGE_ACHIEVEMENT_DATA proto = new S_SEND_CHALLENGE_ACHIEVEMENT_DATA();

        proto.CHALLENGE_ID = (ushort)challengeID;

        //---

        // 追加報酬だけ送る

        int num = challengeRewContainerList.Count;

        proto.CONTAINER_CORE_CONTAINER_ID = new string[num];
        proto.CONTAINER_CORE_ITEM_ID = new ushort[num];
        proto.CONTAINER_CORE_LEVEL = new byte[num];
        proto.CONTAINER_CORE_EXPERIENCE = new uint[num];
        proto.CONTAINER_CORE_LIMIT_BREAK = new byte[num];
        proto.CONTAINER_CORE_PROPERTY_0 = new ushort[num];
        proto.CONTAINER_CORE_PROPERTY_1 = new ushort[num];
        proto.CONTAINER_CORE_PROPERTY_2 = new ushort[num];
        proto.CONTAINER_CORE_PROPERTY_3 = new ushort[num];
        proto.CONTAINER_CORE_PROPERTY_4 = new ushort[num];
        proto.CONTAINER_CORE_ACQUIRED = new string[num];
        proto.CONTAINER_CORE_FAVORITE_FLAG = new byte[num];
        proto.CONTAINER_CORE_COSTUME_ID = new byte[num];

        for (int i = 0; i < num; i++)
        {
            proto.CONTAINER_CORE_CONTAINER_ID[i] = "0"; // SaveAppendDataContainerで后で決定する

            proto.CONTAINER_CORE_ITEM_ID[i] = challengeRewContainerList[i].GetItemID();
            proto.CONTAINER_CORE_LEVEL[i] = challengeRewContainerList[i].GetLevel();
            proto.CONTAINER_CORE_EXPERIENCE[i] = challengeRewContainerList[i].GetExperience();

            proto.CONTAINER_CORE_LIMIT_BREAK[i] = challengeRewContainerList[i].GetLimitBreak();
            proto.CONTAINER_CORE_PROPERTY_0[i] = challengeRewContainerList[i].GetProperty(0);
            proto.CONTAINER_CORE_PROPERTY_1[i] = challengeRewContainerList[i].GetProperty(1);
            proto.CONTAINER_CORE_PROPERTY_2[i] = challengeRewContainerList[i].GetProperty(2);
            proto.CONTAINER_CORE_PROPERTY_3[i] = challengeRewContainerList[i].GetProperty(3);
            proto.CONTAINER_CORE_PROPERTY_4[i] = challengeRewContainerList[i].GetProperty(4);
            proto.CONTAINER_CORE_ACQUIRED[i] = "";
            proto.CONTAINER_CORE_FAVORITE_FLAG[i] = (byte)(challengeRewContainerList[i].IsFavorite() ? (byte)1 : (byte)0);
            proto.CONTAINER_CORE_COSTUME_ID[i] = challengeRewContainerList[i].GetCostumeID();
        }

        CProtocolMgr.RegCallBack(E_PROTO.CHALLENGE_ACHIEVEMENT, CB_CHALLENGE_ACHIEVEMENT_S, CB_CHALLENGE_ACHIEVEMENT_F);
        CProtocolMgr.Send(E_PROTO.CHALLENGE_ACHIEVEMENT, proto);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
    }

    /// <summary>
    /// Copies server IDs into challengeRewContainerList by index when both are valid, then opens
    /// the result screen.
    /// </summary>
    protected bool CB_CHALLENGE_ACHIEVEMENT_S(E_PROTO _proto, object _param)
    {
        Debug.Log("CHALLENGE_ACHIEVEMENT:Success");
        CUIScreenMask.SetActive(false);

        S_RECV_CHALLENGE_ACHIEVEMENT_DATA proto = _param as S_RECV_CHALLENGE_ACHIEVEMENT_DATA;
        for (int i = 0; i < proto.CONTAINER_ID.Length; i++)
        {
            ulong id = ulong.Parse(proto.CONTAINER_ID[i]);
            var containerId = challengeRewContainerList[i].GetContainerID();
            if (CValiableDataMgr.IsValidContainerID(containerId) &&
                CValiableDataMgr.IsValidContainerID(id))
            {
                challengeRewContainerList[i].SetContainerID(id);
            }
        }
        TransitionsState((int)STATE.TOWN_CHALLENGE_RESULT);
        return true;
    }

    /// <summary>
    /// Same failure pattern; the retry resends the achievement.
    /// </summary>
    protected bool CB_CHALLENGE_ACHIEVEMENT_F(E_PROTO _proto, object _param)
    {
        Debug.Log("CHALLENGE_ACHIEVEMENT:Failure");
        CUIScreenMask.SetActive(false);

        CI_MSG_DIALOG_OK_PARAM param = new CI_MSG_DIALOG_OK_PARAM();
        bool isCritical = false;

        string strMsg = "";
        if (_param == null)
        {
            strMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_CHALLENGE_ACHIEVEMENT_DATA ret = _param as S_RECV_CHALLENGE_ACHIEVEMENT_DATA;
            strMsg = WebUtil.GetErrorString((int)E_PROTO.CHALLENGE_ACHIEVEMENT, (int)ret.PROTO_RESULT);
            isCritical = true;
        }

        param.callbackOK0 = (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                if (isCritical)
                {
                    CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                }
                else
                {
                    CreateSyncServerTownChallengeResult();
                }
            });
        };

        serverDialogOK.OpenDialog(strMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, param.callbackOK0);
        return true;
    }

    private void CreateSyncServerTownQuestFriendCandidacy()
    {
        // FRIEND_CANDIDACY is sent with an empty pack and a clear depth-200 mask.
        JSONPack proto = new JSONPack();
        CProtocolMgr.RegCallBack(E_PROTO.FRIEND_CANDIDACY, CB_FRIEND_CANDIDACY_S, CB_FRIEND_CANDIDACY_F);
        CProtocolMgr.Send(E_PROTO.FRIEND_CANDIDACY, proto);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0));
    }

    /// <summary>
    /// The reply replaces the reserve friend list before assist selection is built from it.
    /// </summary>
    protected bool CB_FRIEND_CANDIDACY_S(E_PROTO _proto, object _param)
    {
        Debug.Log("FRIEND_CANDIDACY:Success");
        CUIScreenMask.SetActive(false);

        S_RECV_FRIEND_CANDIDACY_DATA proto = _param as S_RECV_FRIEND_CANDIDACY_DATA;
        CGameData.SetupReserveFriendList(proto);

        // サポート選択へ
        TransitionsState((int)STATE.TOWN_QUEST_SELECT_ASSIST);

        return true;
    }

    /// <summary>
    /// Same failure pattern; the retry fetches candidates again.
    /// </summary>
    protected bool CB_FRIEND_CANDIDACY_F(E_PROTO _proto, object _param)
    {
        Debug.Log("FRIEND_CANDIDACY:Failure");
        CUIScreenMask.SetActive(false);

        CI_MSG_DIALOG_OK_PARAM param = new CI_MSG_DIALOG_OK_PARAM();
        bool isCritical = false;
        string strMsg = "";
        if (_param == null)
        {
            strMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_FRIEND_CANDIDACY_DATA ret = _param as S_RECV_FRIEND_CANDIDACY_DATA;
            strMsg = WebUtil.GetErrorString((int)E_PROTO.FRIEND_CANDIDACY, (int)ret.PROTO_RESULT);
            isCritical = true;
        }

        param.callbackOK0 = (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                if (isCritical)
                {
                    CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                }
                else
                {
                    CreateSyncServerTownQuestFriendCandidacy();
                }
            });
        };

        serverDialogOK.OpenDialog(strMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, param.callbackOK0);
        return true;
    }
    
    /// <summary>
    /// Intercept sends quest, party, assist friend ("0" when none) and the extended-mode flag.
    /// Subjugate sends hunt request, quest, party, friend and the isHuntFree value from the free
    /// check. Both register the same callbacks, which branch on toQuest.
    /// </summary>
    private void CreateSyncServerTownQuestStart()
    {
        if (toQuest == TO_QUEST.INTERCEPT)
        {
            S_SEND_START_INTERCEPT_DATA proto = new S_SEND_START_INTERCEPT_DATA();

            proto.QUEST_ID = (ushort)CGameData.GetSelectedQuestID();
            proto.PARTY_ID = CGameData.GetPlayerData().GetPartyID();
            CFriendData assistFriendData = CGameData.GetAssistFriendData();
            proto.FRIEND_ID = assistFriendData == null ? "0" : assistFriendData.GetFriendID();
            proto.IS_REVERSE = CGameData.IsExtendedQuestMode();

            CProtocolMgr.RegCallBack(E_PROTO.START_INTERCEPT, CB_START_QUEST_S, CB_START_QUEST_F);
            CProtocolMgr.Send(E_PROTO.START_INTERCEPT, proto);

        }
        else if (toQuest == TO_QUEST.SUBJUGATE)
        {
            S_SEND_HUNT_START_DATA proto = new S_SEND_HUNT_START_DATA();

            proto.HUNT_REQUEST_ID = (ushort)CGameData.GetActiveHuntRequestID();
            proto.QUEST_ID = (ushort)CGameData.GetSelectedQuestID();
            proto.PARTY_ID = CGameData.GetPlayerData().GetPartyID();
            CFriendData assistFriendData = CGameData.GetAssistFriendData();
            proto.FRIEND_ID = assistFriendData == null ? "0" : assistFriendData.GetFriendID();
            proto.IS_HUNT_FREE = isHuntFree;

            CProtocolMgr.RegCallBack(E_PROTO.HUNT_START, CB_START_QUEST_S, CB_START_QUEST_F);
            CProtocolMgr.Send(E_PROTO.HUNT_START, proto);
        }

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0));
    }

    /// <summary>
    /// Logs for the current flow and applies the start with DoStartQuest.
    /// </summary>
    protected bool CB_START_QUEST_S(E_PROTO _proto, object _param)
    {
        if (toQuest == TO_QUEST.INTERCEPT)
        {
            Debug.Log("START_INTERCEPT:Success");
        }
        else if (toQuest == TO_QUEST.SUBJUGATE)
        {
            Debug.Log("HUNT_START:Success");
        }

        CUIScreenMask.SetActive(false);

        DoStartQuest();
        return true;
    }

    /// <summary>
    /// Same failure pattern. For intercept, result 1000 while LP saving was active gets a fixed
    /// message instead of the server string, and its OK still returns to the title.
    /// </summary>
    protected bool CB_START_QUEST_F(E_PROTO _proto, object _param)
    {
        if (toQuest == TO_QUEST.INTERCEPT)
        {
            Debug.Log("START_INTERCEPT:Failure");
        }
        else if (toQuest == TO_QUEST.SUBJUGATE)
        {
            Debug.Log("HUNT_START:Failure");
        }

        CUIScreenMask.SetActive(false);

        CI_MSG_DIALOG_OK_PARAM param = new CI_MSG_DIALOG_OK_PARAM();
        bool isCritical = false;

        string msg = "";
        if (_param == null)
        {
            msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            if (toQuest == TO_QUEST.INTERCEPT)
            {
                S_RECV_START_INTERCEPT_DATA ret = _param as S_RECV_START_INTERCEPT_DATA;
                if (CMMQuestScene.isLPSaving && ret.PROTO_RESULT == 1000)
                {
                    msg = "元気が出る薬が切れたので\nLPが足りません\nタイトル画面に戻ります";
                }
                else
                {
                    msg = WebUtil.GetErrorString((int)E_PROTO.START_INTERCEPT, (int)ret.PROTO_RESULT);
                }
            }
            else if (toQuest == TO_QUEST.SUBJUGATE)
            {
                S_RECV_HUNT_START_DATA ret = _param as S_RECV_HUNT_START_DATA;
                msg = WebUtil.GetErrorString((int)E_PROTO.HUNT_START, (int)ret.PROTO_RESULT);
            }

            isCritical = true;
        }

        param.callbackOK0 = (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                if (isCritical)
                {
                    CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                }
                else
                {
                    CreateSyncServerTownQuestStart();
                }
            });
        };

        serverDialogOK.OpenDialog(msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, param.callbackOK0);
        return true;
    }

    private void CreateSyncServerTownChkEventRequest()
    {
        // Sends an empty CHECK_EVENTREQUEST pack.
        JSONPack proto = new JSONPack();
        CProtocolMgr.RegCallBack(E_PROTO.CHECK_EVENTREQUEST, CB_CHECK_EVENTREQUEST_S, CB_CHECK_EVENTREQUEST_F);
        CProtocolMgr.Send(E_PROTO.CHECK_EVENTREQUEST, proto);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0));
    }

    /// <summary>
    /// Clears the link list, sets all three last-deliver IDs to 255, then for each reply entry adds
    /// a link and writes its ID into the slot named by its LINK value. Where EVENT_REQUEST_ID_EP[i]
    /// is 1, every character's event points for slot i are reset to 0. The edit sync follows.
    /// </summary>
    protected bool CB_CHECK_EVENTREQUEST_S(E_PROTO _proto, object _param)
    {
        Debug.Log("CHECK_EVENTREQUEST:Success");

        // When Active EventId is changed
        S_RECV_CHECK_EVENTREQUEST_DATA proto = _param as S_RECV_CHECK_EVENTREQUEST_DATA;
        CGameData.eventRequestIDLinkList.Clear();
        for (int i = 0; i < 3; i++)
        {
            CGameData.GetPlayerData().SetLastDeliverEventID((byte)255, i);
        }
        for (int i = 0; i < proto.EVENT_REQUEST_ID_ID.Length; i++)
        {
            CGameData.eventRequestIDLinkList.Add(new CGameData.CEventRequestIDLink(proto.EVENT_REQUEST_ID_ID[i], proto.EVENT_REQUEST_ID_LINK[i]));
            CGameData.GetPlayerData().SetLastDeliverEventID((byte)proto.EVENT_REQUEST_ID_ID[i], proto.EVENT_REQUEST_ID_LINK[i]);
        }
        if(proto.EVENT_REQUEST_ID_EP != null)
        {
            for (int i = 0; i < proto.EVENT_REQUEST_ID_EP.Length; i++)
            {
                if (proto.EVENT_REQUEST_ID_EP[i] == 1)
                {
                    for (int j = 0; j < CGameData.GetCharacterDataNum(); j++)
                    {
                        CGameData.GetCharacterData(j).SetEventPoint( 0 , i);
                    }
                }
            }
        }
        
        
        CUIScreenMask.SetActive(false);

        TransitionsState((int)STATE.SYNC_SERVER_TOWN_EDIT);

        return true;
    }

    /// <summary>
    /// Same failure pattern, and it also starts a 0.3 second black fade before the dialog.
    /// </summary>
    protected bool CB_CHECK_EVENTREQUEST_F(E_PROTO _proto, object _param)
    {
        Debug.Log("CHECK_EVENTREQUEST:Failure");

        CFade.Instance.StartFade(Color.black, true, 0.3f);

        CI_MSG_DIALOG_OK_PARAM param = new CI_MSG_DIALOG_OK_PARAM();
        bool isCritical = false;

        string strMsg = "";
        if (_param == null)
        {
            strMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_CHECK_EVENTREQUEST_DATA ret = _param as S_RECV_CHECK_EVENTREQUEST_DATA;
            strMsg = WebUtil.GetErrorString((int)E_PROTO.CHECK_EVENTREQUEST, (int)ret.PROTO_RESULT);
            isCritical = true;
        }

        param.callbackOK0 = (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                if (isCritical)
                {
                    CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                }
                else
                {
                    CreateSyncServerTownChkEventRequest();
                }
            });
        };

        serverDialogOK.OpenDialog(strMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, param.callbackOK0);
        return true;
    }

    /// <summary>
    /// Refreshes customers, fills UPDATE_EDIT from game data and sends it behind a clear mask.
    /// </summary>
    private void CreateSyncServerTownEdit()
    {
        CGameData.UpdateCustomer(true);

        S_SEND_UPDATE_EDIT_DATA proto = new S_SEND_UPDATE_EDIT_DATA();

        CGameData.SetupSendUpdateEditData(proto, true);

        CProtocolMgr.RegCallBack(E_PROTO.UPDATE_EDIT, CB_UPDATE_EDIT_S, CB_UPDATE_EDIT_F);
        CProtocolMgr.Send(E_PROTO.UPDATE_EDIT, proto);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0));
    }

    /// <summary>
    /// Opens the event request list when an event customer is enabled or when a last-deliver ID
    /// names a request whose start..end window contains now, both ends inclusive. Otherwise
    /// TOWN_MAIN. Example: start before now and end after now opens the list.
    /// </summary>
    protected bool CB_UPDATE_EDIT_S(E_PROTO _proto, object _param)
    {
        Debug.Log("UPDATE_EDIT:Success");
        CUIScreenMask.SetActive(false);

        DateTime now = CGameData.GetCurrentTime();
        bool isEventrequestActive = false;
        for (int i = 0; i < 3; i++)
        {
            int eventrequestId = CGameData.GetPlayerData().GetLastDeliverEventID(i);
            if (!CGameData.IsEventRequestIDValid(eventrequestId))
            {
                continue;
            }
            CFixedEventRequestData fixedEventRequestData = CGameData.GetFixedEventRequestData(eventrequestId);
            if (fixedEventRequestData == null)
            {
                continue;
            }
            if (STimeStamp.Parse(fixedEventRequestData.startTime) <= now &&
                now <= STimeStamp.Parse(fixedEventRequestData.endTime))
            {
                isEventrequestActive = true;
                break;
            }
        }
        if (CGameData.GetNumEnableEventCustomerAvailableData() > 0 || isEventrequestActive)
        {
            TransitionsState((int)STATE.TOWN_EVENTREQUEST_LIST);
            CSoundManager.Instance.PlaySE(SE_ID.SLIDE_IN);
        }
        else
        {
            TransitionsState((int)STATE.TOWN_MAIN);
        }

        return true;
    }

    /// <summary>
    /// Same failure pattern; the retry repeats the customer update and the send.
    /// </summary>
    protected bool CB_UPDATE_EDIT_F(E_PROTO _proto, object _param)
    {
        Debug.Log("UPDATE_EDIT:Failure");
        CUIScreenMask.SetActive(false);

        CI_MSG_DIALOG_OK_PARAM param = new CI_MSG_DIALOG_OK_PARAM();
        bool isCritical = false;

        string strMsg = "";
        if (_param == null)
        {
            strMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_UPDATE_EDIT_DATA ret = _param as S_RECV_UPDATE_EDIT_DATA;
            strMsg = WebUtil.GetErrorString((int)E_PROTO.UPDATE_EDIT, (int)ret.PROTO_RESULT);
            isCritical = true;
        }

        param.callbackOK0 = (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                if (isCritical)
                {
                    CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                }
                else
                {
                    CreateSyncServerTownEdit();
                }
            });
        };

        serverDialogOK.OpenDialog(strMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, param.callbackOK0);
        return true;
    }

    // 討伐依頼

    private void CreateSyncServerSubjugateFreeCheck()
    {
        // UP-009-4077 [SC]依頼討伐中断しクエスト・キャラ入れ替える不備対応
        S_SEND_HUNT_FREE_CHECK_DATA proto = new S_SEND_HUNT_FREE_CHECK_DATA();
        // Asks the server about the active hunt request behind a clear depth-200 mask.
        proto.HUNT_REQUEST_ID = (ushort)CGameData.GetActiveHuntRequestID();
        CProtocolMgr.RegCallBack(E_PROTO.HUNT_FREE_CHECK, CB_HUNT_FREE_CHECK_S, CB_HUNT_FREE_CHECK_F);
        CProtocolMgr.Send(E_PROTO.HUNT_FREE_CHECK, proto);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0));
    }

    /// <summary>
    /// isHuntFree is kept in the static field for the start sync and DoStartQuest. Time over is
    /// checked first, so a timed-out free hunt still shows the notice. Free goes to the start sync;
    /// otherwise the gem confirmation opens.
    /// </summary>
    protected bool CB_HUNT_FREE_CHECK_S(E_PROTO _proto, object _param)
    {
        Debug.Log("HUNT_FREE_CHECK:Success");
        CUIScreenMask.SetActive(false);

        S_RECV_HUNT_FREE_CHECK_DATA proto = _param as S_RECV_HUNT_FREE_CHECK_DATA;
        isHuntFree = proto.IS_HUNT_FREE;
        bool isTimeOver = proto.IS_HUNT_TIME_OVER;

        if (isTimeOver)
        {
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_TIME_OVER);
        }
        else if (isHuntFree)
        {
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_QUEST_START);
        }
        else
        {
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_CONFIRM_USE_GEM);
        }

        return true;
    }

    /// <summary>
    /// Same failure pattern; the retry repeats the free check.
    /// </summary>
    protected bool CB_HUNT_FREE_CHECK_F(E_PROTO _proto, object _param)
    {
        Debug.Log("HUNT_FREE_CHECK:Failure");
        CUIScreenMask.SetActive(false);

        CI_MSG_DIALOG_OK_PARAM param = new CI_MSG_DIALOG_OK_PARAM();
        bool isCritical = false;

        string strMsg = "";
        if (_param == null)
        {
            strMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_HUNT_FREE_CHECK_DATA ret = _param as S_RECV_HUNT_FREE_CHECK_DATA;
            strMsg = WebUtil.GetErrorString((int)E_PROTO.HUNT_FREE_CHECK, (int)ret.PROTO_RESULT);
            isCritical = true;
        }

        param.callbackOK0 = (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                if (isCritical)
                {
                    CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                }
                else
                {
                    CreateSyncServerSubjugateFreeCheck();
                }
            });
        };

        serverDialogOK.OpenDialog(strMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, param.callbackOK0);
        return true;
    }

    // ranking
    private void CreateSyncServerSubjugateRanking()
    {
        // Sends an empty HUNT_RANKING pack behind a clear mask.
        JSONPack proto = new JSONPack();
        CProtocolMgr.RegCallBack(E_PROTO.HUNT_RANKING, CB_HUNT_RANKING_S, CB_HUNT_RANKING_F);
        CProtocolMgr.Send(E_PROTO.HUNT_RANKING, proto);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0));
    }

    /// <summary>
    /// Clears the list, stores MY_RANKING in CNetMgr.HUNT_RANK and keeps rows whose HUNT_POINT is
    /// above 0, reading every reply array at the same index. Example: points 120, 0 and 45 give two
    /// rows.
    /// </summary>
    protected bool CB_HUNT_RANKING_S(E_PROTO _proto, object _param)
    {
        Debug.Log("HUNT_RANKING:Success");
        CUIScreenMask.SetActive(false);
        huntRankingDataList.Clear();

        S_RECV_HUNT_RANKING_DATA proto = _param as S_RECV_HUNT_RANKING_DATA;

        CNetMgr.HUNT_RANK = proto.MY_RANKING;

        for (int i = 0; i < proto.NAME.Length; i++)
        {
            // ポイントが0以下のものは除外
            if(proto.HUNT_POINT[i] > 0)
            {
                huntRankingDataList.Add(new CHuntRankingData(proto.NAME[i], proto.RANK[i], proto.HUNT_POINT[i], proto.RANKING[i], true, proto.PARTY_MEMBER0[i], proto.PARTY_MEMBER1[i], proto.PARTY_MEMBER2[i]));
            }
        }
        // サーバ順序通り
        CHuntRankingData.CalcOrder(huntRankingDataList);

        TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_RANKING);
        return true;
    }

    /// <summary>
    /// Same failure pattern; the retry fetches the ranking again.
    /// </summary>
    protected bool CB_HUNT_RANKING_F(E_PROTO _proto, object _param)
    {
        Debug.Log("HUNT_RANKING:Failure");
        CUIScreenMask.SetActive(false);

        CI_MSG_DIALOG_OK_PARAM param = new CI_MSG_DIALOG_OK_PARAM();
        bool isCritical = false;

        string strMsg = "";
        if (_param == null)
        {
            strMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_HUNT_RANKING_DATA ret = _param as S_RECV_HUNT_RANKING_DATA;
            strMsg = WebUtil.GetErrorString((int)E_PROTO.HUNT_RANKING, (int)ret.PROTO_RESULT);
            isCritical = true;
        }

        param.callbackOK0 = (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                if (isCritical)
                {
                    CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                }
                else
                {
                    CreateSyncServerSubjugateRanking();
                }
            });
        };

        serverDialogOK.OpenDialog(strMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, param.callbackOK0);
        return true;
    }

    // 履歴取得
    private void CreateSyncServerSubjugateHistory()
    {
        // 取得済みなら通信しない
        // UP-009-4202 [SC]履歴・遷移不備対応
        if (CGameData.IsSubjugateQuestHistory())
        {
            // Once a success has set the history flag, later visits open the screen without a
            // request.
            TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_HISTORY);
            return;
        }

        Debug.Log("Load History Data [CreateSyncServerSubjugateHistory]" + CGameData.IsSubjugateQuestHistory());

        JSONPack proto = new JSONPack();
        CProtocolMgr.RegCallBack(E_PROTO.HUNT_HISTORY, CB_HUNT_REQUEST_HISTORY_S, CB_HUNT_REQUEST_HISTORY_F);
        CProtocolMgr.Send(E_PROTO.HUNT_HISTORY, proto);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0));
    }

    /// <summary>
    /// Fills the cached history from the reply and sets the flag that lets later visits skip the
    /// request.
    /// </summary>
    protected bool CB_HUNT_REQUEST_HISTORY_S(E_PROTO _proto, object _param)
    {
        Debug.Log("HUNT_REQUEST_HISTORY:Success");
        CUIScreenMask.SetActive(false);

        S_RECV_HUNT_HISTORY_DATA proto = _param as S_RECV_HUNT_HISTORY_DATA;
        CGameData.GetHuntRequestHistoryList().Init(proto);
        CGameData.SetSubjugateQuestHistory(true);

        TransitionsState((int)STATE.TOWN_SUBJUGATE_REQUEST_HISTORY);

        return true;
    }

    /// <summary>
    /// Same failure pattern; the retry requests the history again.
    /// </summary>
    protected bool CB_HUNT_REQUEST_HISTORY_F(E_PROTO _proto, object _param)
    {
        Debug.Log("HUNT_REQUEST_HISTORY:Failure");
        CUIScreenMask.SetActive(false);

        CI_MSG_DIALOG_OK_PARAM param = new CI_MSG_DIALOG_OK_PARAM();
        bool isCritical = false;

        string strMsg = "";
        if (_param == null)
        {
            strMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_HUNT_HISTORY_DATA ret = _param as S_RECV_HUNT_HISTORY_DATA;
            strMsg = WebUtil.GetErrorString((int)E_PROTO.HUNT_HISTORY, (int)ret.PROTO_RESULT);
            isCritical = true;
        }

        param.callbackOK0 = (int userID) =>
        {
            serverDialogOK.CloseDialog(() =>
            {
                if (isCritical)
                {
                    CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                }
                else
                {
                    CreateSyncServerSubjugateHistory();
                }
            });
        };

        serverDialogOK.OpenDialog(strMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, param.callbackOK0);
        return true;
    }

    /// <summary>
    /// Applies the start cost locally after the server accepted. A non-free hunt takes the gem
    /// cost. Other flows take LP only outside the tutorial and when INTERCEPT_CHALLENGE is already
    /// set, then move the quest's clear rank from UNLOCKED to UNCLEARED or from CLEARED to
    /// HARD_UNCLEARED.
    /// </summary>
    private void DoStartQuest()
    {

        if (toQuest == TO_QUEST.SUBJUGATE)
        {
            if (!isHuntFree)
            {
                int useGem = 0;
                CFixedHuntData fixedHuntData = CGameData.GetFixedHuntData(CGameData.GetActiveHuntRequestID());
                Global.Assert(fixedHuntData != null);
                Global.Assert(fixedHuntData.costType == 1);
                useGem = fixedHuntData.cost;

                uint gem = CGameData.GetPlayerData().GetVirtualMoney();
                // Subtracts with a floor at 0. Example: 50 gems and cost 30 leave 20; 10 gems and
                // cost 30 leave 0.
                gem = Global.LimSub(gem, (uint)useGem, uint.MaxValue);
                CGameData.GetPlayerData().SetVirtualMoney(gem);
            }
        }
        else
        {
            if (CGameData.GetEventData().GetValue( 3 ) < 240)
            {
                // チュートリアル中は疲労を消費しない
            }
            else if(CGameData.GetDevelopmentData().GetFlag(CDevelopmentData.FLAG.INTERCEPT_CHALLENGE))
            {
                CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(CGameData.GetSelectedQuestID());
                int lpCost = fixedQuestData.GetLPCostAdjusted( CGameData.IsExtendedQuestMode() );
                // Example: LP 5 and cost 8 give -3, stored as 0, so the byte cast only sees 0 or
                // more.
                int newLp = CGameData.GetPlayerData().GetLP()- lpCost;
                if( newLp < 0 ){
                    newLp = 0;
                }
                CGameData.GetPlayerData().SetLP( (byte)newLp );
            }

            CQuestData questData = CGameData.GetQuestData(CGameData.GetSelectedQuestID());
            if (questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED)
            {
                questData.SetClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNCLEARED);
            }
            else if (questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED)
            {
                questData.SetClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_UNCLEARED);
            }
        }

        // サポートでＧＰ加算する
        CFriendData assistFriendData = CGameData.GetAssistFriendData();
        if (assistFriendData != null)
        {
            // Parameter 14 for a friend, 13 otherwise; its intValue is added as gacha points. The
            // friend is then added to the invalid friend list.
            int intParamID = (assistFriendData.GetState(CFriendData.E_STATUS_FLAG.FRIEND) ? 14 : 13);
            CGameData.GetPlayerData().AddGachaPoint((uint)CGameData.GetFixedParameterData(intParamID).intValue);

            CGameData.AddInvalidFriend(assistFriendData.GetFriendID());
        }

        // Invoke calls DoNextScene by name after 0.5 seconds, so renaming that method needs this
        // string changed too.
        Invoke("DoNextScene", 0.5f);
    }

    /// <summary>
    /// Advances the reserve friend list ID and sets the flow flags. SetSubjugateQuest(true) is what
    /// Create checks when this scene runs again. Then it loads the EVENT scene with the QUEST_START
    /// trigger and ends the main menu in the load callback.
    /// </summary>
    private void DoNextScene()
    {
        CGameData.NextReserveFriendListID();

        if (toQuest == TO_QUEST.INTERCEPT)
        {
            CGameData.SetInterceptQuest(true);

            // フラグ設定（再訪問開始時の位置を変える）
            CGameData.GetDevelopmentData().SetFlag(CDevelopmentData.FLAG.INTERCEPT_CHALLENGE, true);
        }
        else if (toQuest == TO_QUEST.SUBJUGATE)
        {
            // 討伐依頼クエストフラグ設定
            CGameData.SetSubjugateQuest(true);
        }

        CEventScene.Trigger = EVENT.TRIGGER_TYPE.QUEST_START;
        CSceneManager.Instance.LoadScene(CSceneManager.SCENE.EVENT, () =>
        {
            CSingleton<CMainMenuManager>.Instance.EndMainMenu();
        }, null, false);
    }

    private void CreateTownCompanionList()
    {
        // Lists companionship values; this part is created without a description.
        CUICompanionshipList parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_COMPANIONSHIP_LIST) as CUICompanionshipList;
        parts.Create();

        //

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickCompanionList;

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("みんなの交友値").
            AddReturn(CUIManager.UI_PARTS_ID.MM_COMPANIONSHIP_LIST, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);

        //-----

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
    }

    /// <summary>
    /// Only -1 is handled; it hides the mask and returns to TOWN_MAIN.
    /// </summary>
    private void OnClickCompanionList(int userId)
    {
        switch (userId)
        {
            case -1:
                CUIScreenMask.SetActive(false);
                TransitionsState((int)STATE.TOWN_MAIN);
                break;
        }
    }

    //---

    private void CreateTownGalleryList()
    {
        // Shows the gallery categories.
        CUIGalleryList parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_GALLERY_LIST) as CUIGalleryList;
        CUIGalleryList.Description desc
            = new CUIGalleryList.Description();

        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownGalleryList;

        parts.Create(desc);

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("ギャラリー").
            AddReturn(CUIManager.UI_PARTS_ID.MM_GALLERY_LIST, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);

        //-----

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_MAIN_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// -1 returns to TOWN_MAIN. 0 to 4 open the item, skill card, event, event still and costume
    /// galleries as separate scenes.
    /// </summary>
    private void OnClickTownGalleryList(int userId)
    {
        if (userId == -1)
        {
            CUIScreenMask.SetActive(false);
            TransitionsState((int)STATE.TOWN_MAIN);
        }
        else if (userId == 0)
        {
            CUIScreenMask.SetActive(false);
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.GALLERY_ITEM);
        }
        else if (userId == 1)
        {
            CUIScreenMask.SetActive(false);
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.GALLERY_SKILL_CARD);
        }
        else if (userId == 2)
        {
            CUIScreenMask.SetActive(false);
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.GALLERY_EVENT);
        }
        else if (userId == 3)
        {
            CUIScreenMask.SetActive(false);
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.GALLERY_EVENT_STILL);
        }
        else if (userId == 4)
        {
            CUIScreenMask.SetActive(false);
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.GALLERY_COSTUME);
        }
    }

    //---

    private void CreateTownEventRequestList()
    {
        // Shows player info and the command bar around the list.
        CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(true);
        CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);

        // The header is built before the list part because the list description takes the header.
        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("イベント納品").
            AddReturn(CUIManager.UI_PARTS_ID.MM_EDIT_EVENTREQUEST_LIST, -1);
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);

        CUIMMEditEventRequestList parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.MM_EDIT_EVENTREQUEST_LIST) as CUIMMEditEventRequestList;
        CUIMMEditEventRequestList.Description desc
            = new CUIMMEditEventRequestList.Description(mainHeader).InitScrollbarValue(eventRequestScrollbarValue);
        
        mainParts = parts;

        mainParts.callbackOnClickFunc = OnClickTownEventRequestList;

        parts.Create(desc);

        //

        mainParts.uiPartsList.Add(mainHeaderObj);
        
        //

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(-1);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_MAIN_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// -1 resets the scroll and returns to TOWN_MAIN. -2 saves the scroll and reruns the event
    /// request check, which rebuilds this list after its syncs. An ID of 0 or more is the event
    /// customer index: it is stored along with the scroll before the delivery screen opens.
    /// </summary>
    private void OnClickTownEventRequestList(int userId)
    {
        if (userId == -1)
        {
            CUIScreenMask.SetActive(false);
            eventRequestScrollbarValue = 0.0f;
            TransitionsState((int)STATE.TOWN_MAIN);
        }
        else if (userId == -2)
        {
            CUIScreenMask.SetActive(false);
            if (mainParts != null)
            {
                if ((mainParts as CUIMMEditEventRequestList) != null)
                {
                    eventRequestScrollbarValue = (mainParts as CUIMMEditEventRequestList).GetScrollbarValue();
                }
            }
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_CHK_EVENTREQUEST);
        }
        else if (userId >= 0)
        {
            CUIScreenMask.SetActive(false);
            eventCustomerAvailableDataID = userId;
            eventRequestScrollbarValue = (mainParts as CUIMMEditEventRequestList).GetScrollbarValue();
            TransitionsState((int)STATE.TOWN_EVENTREQUEST_DELIVERY);
        }
    }

    private void CreateTownEventRequestDelivery()
    {
        // Full-screen selection, as on the town delivery screen.
        CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(false);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);

		CSortFilertDefs.ClearFilter();

        // Uses the event customer slot stored from the list click. requestedNumber comes from the
        // event delivery data and is cast to int.
        CEventCustomerAvailableData eventCustomerAvailableData = CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST[eventCustomerAvailableDataID];
        CFixedEventDeliverData fixedEventDeliver = CGameData.GetFixedEventDeliverData(eventCustomerAvailableData.GetDeliverID());
        int requestedNumber = (int)fixedEventDeliver.requestedNumber;

        List<ulong> containerIDList = CGameData.GetQualifiedContainerIDListEventCustomerAvailableData(eventCustomerAvailableData);

        CUIGeneralSelectItem parts = CSingleton<CUIManager>.Instance.CreateUIParts(
            CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM) as CUIGeneralSelectItem;
        CUIGeneralSelectItem.Description desc = new CUIGeneralSelectItem.Description(containerIDList)
            .NumSelected(requestedNumber)
            .SetMultiSelect()
            .IsDeliver();
        mainParts = parts;
        mainParts.callbackOnClickFunc = OnClickTownEventRequestDelivery;
        parts.Create(desc);

        //

        GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject mainHeaderObj = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(mainHeaderObj);
        CUIMainHeader.Description mainHeaderDesc = new CUIMainHeader.Description("納品アイテム選択").
            AddReturn(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1).
            SetPosition(new Vector3(0, 746, 0));
        mainHeader = mainHeaderObj.GetComponent<CUIMainHeader>();
        mainHeader.Create(mainHeaderDesc);
        mainParts.uiPartsList.Add(mainHeaderObj);
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_ONE, FONT_COLOR.NONE, true));
    }

    /// <summary>
    /// Ignored while the mask is active. -1 goes back through the event check sync, so the list is
    /// rebuilt from fresh data. -1000 marks an event delivery and opens the shared result screen.
    /// </summary>
    private void OnClickTownEventRequestDelivery(int userId)
    {
        if (CUIScreenMask.IsActive())
        {
            return;
        }

        if (userId == -1)
        {
            TransitionsState((int)STATE.SYNC_SERVER_TOWN_CHK_EVENTREQUEST);
        }
        else if (userId == -1000)
        {
            isDeliverEvent = true;
            deliverItemList = (mainParts as CUIGeneralSelectItem).GetSelectedIDList();

            TransitionsState((int)STATE.TOWN_REQUEST_RESULT);
        }
    }

    /// <summary>
    /// With no town from SetFunc this reports true.
    /// </summary>
    public bool IsInTutorial()
    {
        return town != null ? town.IsInTutorial() : true;
    }
}
