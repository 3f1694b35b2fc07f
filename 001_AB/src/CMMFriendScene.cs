/*
 * Runs the friend screens of the main menu: the main panel, three friend lists, ID search, friend
 * details, ranking and a friend's equipment, with one UI part set built at a time by a create
 * function per STATE value. Start asks the server for the friend list, and its success callback
 * picks the first screen. Button callbacks decode the tapped IDs into m_SelectFriendIndex and
 * related fields, and UIOnClickControl filters taps while a request, dialog or skill card is open.
 * Friend commands and searches go through CProtocolMgr, and their callbacks update the shared
 * friend data and open result dialogs. m_ServerState tracks each request, deciding when input is
 * allowed and whether a failure retries or returns to the title.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// メインメニューフレンド画面制御.
/// </summary>
public class CMMFriendScene : CMainMenuSceneBase
{
    //-----------------------------
    // 列挙.
    //-----------------------------

    /// <summary>
    /// メニュータイプ.
    /// </summary>
    private enum MENU_TYPE
    {
        LIST,
        APPROVAL,
        APP_CONFIRM,
        SEARCH,
        RANKING,
    }

    /// <summary>
    /// Screen states held in currentState. Awake adds one create function per value in this same
    /// order, so a create function's index equals its state's number, and NUM is one past the last
    /// screen.
    /// </summary>
    public enum STATE
    {
        MAIN_MENU,
        FRIEND_LIST,
        APPROVAL_LIST,
        APPLICATION_LIST,
        SEARCH,
        FRIEND_INFO,
        RANKING_LIST,
        EQUIP_INFO,
        NUM
    }

    /// <summary>
    /// ユーザーID.
    /// </summary>
    public enum USER_ID
    {
        /// <summary>
        /// Button IDs shared by the UI parts and the dialogs. The list callbacks test these values
        /// before decoding any other ID as a row, so a row ID equal to one of them would be handled
        /// as the button. Update's back-button call passes the literal 1000, which is RETURN.
        /// </summary>
        RETURN = 1000,
        OK,
        YES,
        NO,
        SEARCH,
        SKILL_CARD_RETURN,
        SELF_INFO = 10000,
    }

    /// <summary>
    /// サーバー状態.
    /// </summary>
    private enum SERVER_STATE
    {
        /// <summary>
        /// NONE and SUCCESS let Update pass the device back button through. WAIT makes IsConnecting
        /// true, so UIOnClickControl drops every tap. The two error states last until the failure
        /// dialog is closed and decide whether that close retries or returns to the title.
        /// </summary>
        NONE,           // 無.
        WAIT,           // 問合せ中.
        SUCCESS,        // 成功.
        ERROR_CONNECTING,// 接続失敗.
        ERROR_CRITICAL, // 致命的な失敗( リスト再読み込みではどうにもならない. ).
    }

    //-------------------------------------------------------
    // メンバ.
    //-------------------------------------------------------
    private CUIUtl.CUIMsgDialogOK m_MsgDialogOK = new CUIUtl.CUIMsgDialogOK();
    /// <summary>
    /// One OK dialog and one Yes/No dialog are reused for every message. UIOnClickControl checks
    /// whether each is open, which limits input to their buttons.
    /// </summary>
    private CUIUtl.CUIMsgDialogYesNo m_MsgDialogYesNo = new CUIUtl.CUIMsgDialogYesNo();
    /// <summary>
    /// Set to WAIT by each SendProtocol method and replaced by whichever success or failure
    /// callback runs next.
    /// </summary>
    private SERVER_STATE m_ServerState = SERVER_STATE.NONE;

    /// <summary>
    /// Kept as a field so that COMMAND still holds the sent command when the success callback
    /// branches on it, and when the failure callback resends it on retry.
    /// </summary>
    private S_SEND_FRIEND_COMMAND_DATA m_SendFriendCommandData = new S_SEND_FRIEND_COMMAND_DATA();

    // Search用.
    private CFriendData m_SearchFriendData = new CFriendData();

    // 一時保存情報.
    private STATE m_LastListState = STATE.FRIEND_LIST;

    /// <summary>
    /// Friend index decoded from the last row tapped in a list or the ranking. The info and
    /// equipment screens and every command except REQUEST use it.
    /// </summary>
    private int m_SelectFriendIndex = 0;
    /// <summary>
    /// Party member and equipment category chosen on the info screen, decoded as userID / 3 and
    /// userID % 3. Leaving the info screen through RETURN sets both to 0; returning from the
    /// equipment screen keeps them for the rebuilt info screen.
    /// </summary>
    private int m_EquipCharaMemberIndex = 0;
    private int m_EquipCategoryIndex = 0;

    /// <summary>
    /// Icon loading progress: -1 until Create has queued the icons, 0 while Update polls the
    /// loader, 1 once loading has finished and the fade has started.
    /// </summary>
    private int stillLoadCondition = -1;

    //-------------------------------------------------------
    // [CMainMenuSceneBase] 継承.
    //-------------------------------------------------------
    private CUISkillCardInformation m_UISkiiCardInfomation;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // Entries follow STATE: MAIN_MENU gets the main panel, the three list states all use
        // CreateFriendList, and the rest each get their own screen.
        createStateFuncs = new List<Action>();
        createStateFuncs.Add(CreateFriendMain);
        createStateFuncs.Add(CreateFriendList);
        createStateFuncs.Add(CreateFriendList);
        createStateFuncs.Add(CreateFriendList);
        createStateFuncs.Add(CreateFriendSearch);
        createStateFuncs.Add(CreateFriendInfo);
        createStateFuncs.Add(CreateFriendRanking);
        createStateFuncs.Add(CreateFriendEquipInfo);
        stillLoadCondition = -1;

        // The create-function list is complete before the base Awake runs.
        base.Awake();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        //--------------------------------
        // フレンド一覧取得.
        //--------------------------------
        SendProtocolList();
    }

    /// <summary>
    /// 生成
    /// </summary>
    public override void Create()
    {
        //--------------------------------
        // CSingleton<CMainMenuManager> 設定
        //--------------------------------
        CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
        CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);

        // 背景.
        CSingleton<CMainMenuManager>.Instance.SetUIBG(CUIBgStlManager.BG.ATELIER);
        CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);

        // キャラリスト取得.
        CUICharacterStlLoader.Initialize(CUICharaStlManager.TYPE.FACE_256x256);

        //  キャラアイコン.
        for (int fixId = 1; fixId < CGameData.GetFixedCharacterDataNum(); ++fixId)
        {
            // fixId starts at 1, so entry 0 is never queued. The loop queues 256x256 face icons
            // for each playable character.
            CFixedCharacterData fixedCharaData = CGameData.GetFixedCharacterData(fixId);
            if (fixedCharaData == null)
            {
                // A missing entry only logs a warning and is skipped, so one bad row does not stop
                // the others from loading.
                Global.Warn();
                continue;
            }

            if (!fixedCharaData.playable)
            {
                continue;
            }
            CUICharacterStlLoader.Add(CUICharaStlManager.TYPE.FACE_256x256, fixId);
        }

        // Switches Update into its polling phase. Before this, stillLoadCondition is -1 and Update
        // never calls the loader.
        stillLoadCondition = 0;
    }

    public override void Destroy()
    {
        // Releases the face icons queued in Create before the base teardown runs.
        CUICharacterStlLoader.Terminate(CUICharaStlManager.TYPE.FACE_256x256);
        base.Destroy();
    }

    //-------------------------------------------------------
    // Unityフレーム関連.
    //-------------------------------------------------------

    /// <summary>
    /// Setups the header.
    /// </summary>
    /// <param name="partsId">Parts identifier.</param>
    /// <param name="title">Title.</param>
    /// <param name="addReturn">If set to <c>true</c> add return.</param>
    private void SetupHeader(CUIManager.UI_PARTS_ID partsId, string title, bool addReturn, float addCaptionY)
    {
        // The header is built only while mainHeader is null; once one exists, later titles and
        // return flags passed here are ignored.
        if (mainHeader == null)
        {
            GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
            GameObject gameObj = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
            CUIUtl.SetChildUIRoot2D(gameObj);

            // addCaptionY shifts the caption vertically. The search screen passes -180; the other
            // screens pass 0.
            CUIMainHeader.Description desc = new CUIMainHeader.Description(title).AddCaptionY(addCaptionY);

            // With addReturn the header sends USER_ID.RETURN through the given parts ID. The main
            // panel passes false, so it has no header return button.
            if (addReturn)
            {
                desc.AddReturn(partsId, (int)USER_ID.RETURN);
            }

            mainHeader = gameObj.GetComponent<CUIMainHeader>();
            mainHeader.Create(desc);
            // The header is appended to the current mainParts' uiPartsList, so mainParts must
            // already be assigned when this is called. Every create function assigns it first.
            mainParts.uiPartsList.Add(gameObj);
        }
    }

    /// <summary>
    /// フレンドメイン
    /// </summary>
    private void CreateFriendMain()
    {
        // Each create function first tears down the previous screen's parts, so only one part set
        // exists at a time. The null check that follows then always builds the new one.
        if (mainParts != null)
        {
            mainParts.DestroyUIParts();
            mainParts = null;
        }

        if (mainParts == null)
        {
            CUIMMFriendMain mmFriendMain = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_FRIEND_MAIN) as CUIMMFriendMain;
            mainParts = mmFriendMain;
            // Main panel taps are not filtered by UIOnClickControl; OnClickFriendMain acts on IDs
            // 0 to 4 directly.
            mainParts.callbackOnClickFunc = OnClickFriendMain;

            SetupHeader(CUIManager.UI_PARTS_ID.MM_FRIEND_MAIN, "09_caption_00", false, 0);
        }
    }

    /// <summary>
    /// フレンド一覧
    /// </summary>
    private void CreateFriendList()
    {
        // One builder serves three states and reads currentState to choose between them, so
        // currentState must already hold the list state being built.
        if (mainParts != null)
        {
            mainParts.DestroyUIParts();
            mainParts = null;
        }

        if (mainParts == null)
        {
            string label_f = "09_caption_01";
            CUIMMFriendList.TYPE useType = CUIMMFriendList.TYPE.FRIEND;

            // Example: APPROVAL_LIST gives caption 09_caption_02 and type APPROVAL. Any state
            // other than the two tested here falls back to the friend list caption and type.
            if (currentState == (int)STATE.APPROVAL_LIST)
            {
                label_f = "09_caption_02";
                useType = CUIMMFriendList.TYPE.APPROVAL;
            }
            else if (currentState == (int)STATE.APPLICATION_LIST)
            {
                label_f = "09_caption_03";
                useType = CUIMMFriendList.TYPE.APPLICATION;
            }

            CUIMMFriendList uiFriendList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_FRIEND_LIST) as CUIMMFriendList;
            CUIMMFriendList.Description desc = new CUIMMFriendList.Description(useType);
            uiFriendList.Create(desc);
            mainParts = uiFriendList;
            // All three list types report taps to OnClickFriendList, which uses currentState to
            // tell them apart.
            mainParts.callbackOnClickFunc = OnClickFriendList;

            SetupHeader(CUIManager.UI_PARTS_ID.MM_FRIEND_LIST, label_f, true, 0);
        }
    }

    /// <summary>
    /// フレンド検索
    /// </summary>
    private void CreateFriendSearch()
    {
        if (mainParts != null)
        {
            mainParts.DestroyUIParts();
            mainParts = null;
        }

        if (mainParts == null)
        {
            CUIMMFriendSearch uiFriendSearch = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_FRIEND_SEARCH) as CUIMMFriendSearch;
            mainParts = uiFriendSearch;
            mainParts.callbackOnClickFunc = OnClickFriendSearch;

            // Uses the same header as the other screens, with the caption moved up by 180.
            SetupHeader(CUIManager.UI_PARTS_ID.MM_FRIEND_SEARCH, "09_caption_04", true, -180);
        }
    }

    /// <summary>
    /// フレンド情報
    /// </summary>
    private void CreateFriendInfo()
    {
        if (mainParts != null)
        {
            mainParts.DestroyUIParts();
            mainParts = null;
        }

        if (mainParts == null)
        {
            // The info screen opens on the friend selected in the list and on the party member
            // kept from the last equipment view.
            CUIMMFriendInfo.Description desc = new CUIMMFriendInfo.Description().InitFriendDataID(m_SelectFriendIndex, m_EquipCharaMemberIndex);

            CUIMMFriendInfo uiFriendInfo = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_FRIEND_INFO) as CUIMMFriendInfo;
            uiFriendInfo.Create(desc);
            mainParts = uiFriendInfo;
            mainParts.callbackOnClickFunc = OnClickFriendInfo;

            SetupHeader(CUIManager.UI_PARTS_ID.MM_FRIEND_INFO, "09_caption_05", true, 0);
        }
    }

    private void CreateFriendRanking()
    {
        if (mainParts != null)
        {
            mainParts.DestroyUIParts();
            mainParts = null;
        }

        if (mainParts == null)
        {
            CUIMMFriendRanking uiFriendRanking = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_FRIEND_RANKING) as CUIMMFriendRanking;
            CUIMMFriendRanking.Description desc = new CUIMMFriendRanking.Description();
            uiFriendRanking.Create(desc);
            mainParts = uiFriendRanking;
            // Ranking taps go to OnClickFriendRanking, which uses a two-slot row encoding instead
            // of the lists' four.
            mainParts.callbackOnClickFunc = OnClickFriendRanking;

            SetupHeader(CUIManager.UI_PARTS_ID.MM_FRIEND_RANKING, "09_caption_08", true, 0);
        }
    }

    private void CreateFriendEquipInfo()
    {
        if (mainParts != null)
        {
            mainParts.DestroyUIParts();
            mainParts = null;
        }

        if (mainParts == null)
        {
            CUIMMFriendEquipInfo uiFriendEquipInfo = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_FRIEND_EQUIP_INFO) as CUIMMFriendEquipInfo;
            // The stored member and category indices are cast straight to CPartyData.MEMBER and
            // CCharacterData.EQUIPMENT, so they must fall inside those enums. This screen gets its
            // return button from EnableReturn, not from SetupHeader.
            CUIMMFriendEquipInfo.Description desc = new CUIMMFriendEquipInfo.Description(
                                                        m_SelectFriendIndex,
                                                        (CPartyData.MEMBER)m_EquipCharaMemberIndex,
                                                        (CCharacterData.EQUIPMENT)m_EquipCategoryIndex)
                                                        .EnableReturn(CUIManager.UI_PARTS_ID.MM_FRIEND_EQUIP_INFO, (int)USER_ID.RETURN)
                                                        .SetHeaderBasePosY(594);
            uiFriendEquipInfo.Create(desc);
            mainParts = uiFriendEquipInfo;
            mainParts.callbackOnClickFunc = OnClickFriendEquipInfo;
        }
    }

    /// <summary>
    /// 周期処理.
    /// </summary>
    void Update()
    {
        // base.Update runs first each frame, before the back-button check and the icon polling.
        base.Update();

        if (mainParts != null)
        {
            // The back button is ignored while a request is pending or a failure dialog is
            // deciding between retry and title.
            if (m_ServerState == SERVER_STATE.NONE ||
                m_ServerState == SERVER_STATE.SUCCESS )
            {
                //--------------------------------
                // デバイスのバックボタン処理.
                //--------------------------------
                if (Global.IsReturn())
                {
                    // The back button acts like a tap on the current screen's RETURN button, so it
                    // passes through the same callback and filter.
                    mainParts.callbackOnClickFunc(1000);
                }
            }
        }

        // Polling starts only after Create has set stillLoadCondition to 0, and stops once it
        // becomes 1.
        if (stillLoadCondition != 0)
        {
            return;
        }

        // Load returning true means icons are still loading, so the fade waits for a later frame.
        if (CUICharacterStlLoader.Load())
        {
            return;
        }

        // Setting 1 first makes the fade start only once: every later frame returns at the check
        // above.
        stillLoadCondition = 1;
        CFade.Instance.StartFade(UnityEngine.Color.black, true, 0.3f);
    }

    /// <summary>
    /// UIのクリック判定制御
    /// </summary>
    /// <param name="state"></param>
    /// <param name="bAppDialog"></param>
    private bool UIOnClickControl(int userID, STATE state, bool bAppDialog)
    {
        // Checks run in order and the first match decides. Taps are dropped for the wrong screen,
        // a pending transition, or a request in progress. An OK dialog allows only OK. A Yes/No
        // dialog, or bAppDialog, allows only YES and NO. An open skill card allows only its
        // return. Anything else passes.
        if (currentState != (int)state)
        {
            return false;
        }
        else if (this.requestState != -1)
        {
            return false;
        }
        else if (IsConnecting())
        {
            return false;
        }
        else if (m_MsgDialogOK.IsOpenDialog())
        {
            // Example: with the OK dialog open, a tap on RETURN (1000) is dropped and only OK
            // (1001) gets through.
            return (userID == (int)USER_ID.OK) ? true : false;
        }
        else if (m_MsgDialogYesNo.IsOpenDialog() ||
                bAppDialog)
        {
            // bAppDialog lets a dialog owned by the UI part, such as the search request dialog,
            // get the same YES/NO-only filtering as the scene's own Yes/No dialog.
            if (userID == (int)USER_ID.YES ||
                userID == (int)USER_ID.NO)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (IsDispSkillCardInfo())
        {
            if (userID == (int)CMMFriendScene.USER_ID.SKILL_CARD_RETURN)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// フレンド - コールバック.
    /// </summary>
    /// <param name="userID">User identifier.</param>
    private void OnClickFriendMain(int userID)
    {
        //------------------------------------------------------
        // フレンドリストを押下.
        //------------------------------------------------------
        if (userID == 0)
        {
            // Each list choice also stores its state in m_LastListState. The list and ranking
            // callbacks use it as the expected screen, and the info screen uses it as the screen
            // to return to.
            TransitionsState((int)STATE.FRIEND_LIST);
            m_LastListState = STATE.FRIEND_LIST;
        }
        //------------------------------------------------------
        // リクエスト一覧を押下.
        //------------------------------------------------------
        else if (userID == 1)
        {
            TransitionsState((int)STATE.APPROVAL_LIST);
            m_LastListState = STATE.APPROVAL_LIST;
        }
        //------------------------------------------------------
        // 申請パネルを押下.
        //------------------------------------------------------
        else if (userID == 2)
        {
            TransitionsState((int)STATE.APPLICATION_LIST);
            m_LastListState = STATE.APPLICATION_LIST;
        }
        //------------------------------------------------------
        // ID検索を押下.
        //------------------------------------------------------
        else if (userID == 3)
        {
            // Search leaves m_LastListState as it was, because OnClickFriendSearch filters against
            // STATE.SEARCH directly.
            TransitionsState((int)STATE.SEARCH);
        }
        //------------------------------------------------------
        // ランキングを押下.
        //------------------------------------------------------
        else if (userID == 4)
        {
            TransitionsState((int)STATE.RANKING_LIST);
            m_LastListState = STATE.RANKING_LIST;
        }
    }

    private void OnClickFriendList(int userID)
    {
        // The expected state is m_LastListState, which OnClickFriendMain set to the list now
        // shown.
        if (!UIOnClickControl(userID, m_LastListState, false))
        {
            return;
        }

        if (userID == (int)USER_ID.RETURN)
        {
            // RETURN reloads the friend list from the server. The next screen is chosen in
            // CB_FRIEND_LIST_SUCCESS once the reply arrives.
            SendProtocolList();
        }
        else if (userID == (int)USER_ID.OK ||
            userID == (int)USER_ID.YES ||
            userID == (int)USER_ID.NO)
        {
            // 何もしない.
        }
        else if (userID == (int)CMMFriendScene.USER_ID.SKILL_CARD_RETURN)
        {
            // Reached only while the skill card is open, because UIOnClickControl then lets
            // nothing else through.
            CloseSkillCardInfo();
        }
        else
        {
            // Each list row sends index * 4 + slot. Example: userID 9 gives friend 2, slot 1,
            // which opens the skill card of friend 2's first item. Slot 0 opens details, slot 2
            // opens the remove/refuse/cancel dialog for the current list, and slot 3 opens
            // approval.
            m_SelectFriendIndex = (userID / 4);
            int partsID = (userID % 4);
            if (partsID == 0)
            {
                // Remembers the list being left so that RETURN on the info screen comes back to
                // it.
                m_LastListState = (STATE)currentState;
                TransitionsState((int)STATE.FRIEND_INFO);
            }
            else if (partsID == 1)
            {
                // Only the first entry of the friend's item IDs is checked; the card opens only if
                // that ID is valid and has fixed item data.
                int itemID = CGameData.GetFriendData(m_SelectFriendIndex).GetItemID()[0];
                if (CGameData.IsItemIDValid(itemID))
                {
                    CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
                    if (fixedItemData != null)
                    {
                        OpenSkillCardInfo(CUIManager.UI_PARTS_ID.MM_FRIEND_LIST, fixedItemData.skill);
                    }
                }
            }
            else if (partsID == 2)
            {
                // The same slot means different actions depending on the list shown; the three
                // dialogs send LIFTING, REJECT or CANCEL on YES.
                switch ((STATE)currentState)
                {
                    case STATE.FRIEND_LIST:
                        SetFriendReleaseDialog();
                        break;
                    case STATE.APPROVAL_LIST:
                        SetDenialDialog();
                        break;
                    case STATE.APPLICATION_LIST:
                        SetCancelDialog();
                        break;
                    default:
                        break;
                }
            }
            else if (partsID == 3)
            {
                // Slot 3 acts only in the approval list; in the other lists it does nothing.
                if ((STATE)currentState == STATE.APPROVAL_LIST)
                {
                    SetApprovalDialog();
                    return;
                }
            }
        }
    }

    private void OnClickFriendInfo(int userID)
    {
        // Clearing both indices makes the next info screen start on member 0. This callback has no
        // UIOnClickControl filter.
        if (userID == (int)USER_ID.RETURN)
        {
            m_EquipCharaMemberIndex = 0;
            m_EquipCategoryIndex = 0;
            TransitionsState((int)m_LastListState);
        }
        else
        {
            // Each info tap sends member * 3 + category. Example: userID 5 gives member 1,
            // category 2.
            m_EquipCharaMemberIndex = (userID / 3);
            m_EquipCategoryIndex = (userID % 3);
            TransitionsState((int)STATE.EQUIP_INFO);
        }
    }

    private void OnClickFriendSearch(int userID)
    {
        // Taps arriving after the search part has been replaced are ignored.
        CUIMMFriendSearch uiFriendSearch = mainParts as CUIMMFriendSearch;
        if (uiFriendSearch == null)
        {
            return;
        }

        // bAppDialog comes from the search part, so while its request dialog shows, only YES and
        // NO are accepted.
        if (!UIOnClickControl(userID, STATE.SEARCH, uiFriendSearch.IsDispAppDialog()))
        {
            return;
        }

        if (userID == (int)USER_ID.RETURN)
        {
            SendProtocolList();
        }
        else if (userID == (int)USER_ID.SEARCH)
        {
            // Sends the ID typed into the search part. The search success callback fills
            // m_SearchFriendData and opens the request dialog.
            SendProtocolSearch();
        }
        else if (userID == (int)USER_ID.YES)
        {
            // The dialog closes before REQUEST is sent; SendProtocolCommand takes the target from
            // m_SearchFriendData, which holds the last search result.
            uiFriendSearch.CloseAppDialog();
            SendProtocolCommand(DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.REQUEST);
        }
        else if (userID == (int)USER_ID.NO)
        {
            uiFriendSearch.CloseAppDialog();
        }
    }

    private void OnClickFriendRanking(int userID)
    {
        Debug.Log(userID);
        // Like the lists, ranking taps are filtered against m_LastListState, which
        // OnClickFriendMain set to RANKING_LIST.
        if (!UIOnClickControl(userID, m_LastListState, false))
        {
            return;
        }

        if (userID == (int)USER_ID.RETURN)
        {
            SendProtocolList();
        }
        else if (userID == (int)USER_ID.OK ||
            userID == (int)USER_ID.YES ||
            userID == (int)USER_ID.NO)
        {
            // 何もしない.
        }
        else
        {
            // Each ranking row sends index * 2 + slot. Example: userID 7 gives friend 3, slot 1,
            // which does nothing here; only slot 0 opens details.
            m_SelectFriendIndex = (userID / 2);
            int partsID = userID % 2;

            if (partsID == 0)
            {
                m_LastListState = (STATE)currentState;
                TransitionsState((int)STATE.FRIEND_INFO);
            }
        }
    }

    private void OnClickFriendEquipInfo(int userID)
    {
        // Goes back to the info screen. m_SelectFriendIndex and m_EquipCharaMemberIndex are kept,
        // so it reopens on the same friend and member.
        if (userID == (int)USER_ID.RETURN)
        {
            TransitionsState((int)STATE.FRIEND_INFO);
        }
    }

    // UI破棄.
    private void DestroyUIFriend()
    {
        // Same teardown that each create function runs before building a new screen.
        if (mainParts != null)
        {
            mainParts.DestroyUIParts();
            mainParts = null;
        }
    }

    //スキルカード情報を開く
    private void OpenSkillCardInfo(CUIManager.UI_PARTS_ID partsID, int skillID)
    {
        // A half-transparent black mask at depth 139 covers the screen behind the card while it is
        // open.
        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(139);
        CUIScreenMask.SetColorColorMask(new UnityEngine.Color( 0.0f, 0.0f, 0.0f, 0.5f ));
        // The card reports its close as SKILL_CARD_RETURN through partsID, so the calling screen's
        // callback must handle that ID. OnClickFriendList does.
        m_UISkiiCardInfomation = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SKILL_CARD_INFORMATION) as CUISkillCardInformation;
        CUISkillCardInformation.Description cardInfoDesc = new CUISkillCardInformation.Description(
            skillID, partsID, (int)CMMFriendScene.USER_ID.SKILL_CARD_RETURN);
        m_UISkiiCardInfomation.Create( cardInfoDesc );
    }

    //スキルカード情報を閉じる
    private void CloseSkillCardInfo()
    {
        // Clearing the field ends the skill-card filter in UIOnClickControl. The mask is turned
        // off even when no card was open.
        if( m_UISkiiCardInfomation != null )
        {
            m_UISkiiCardInfomation.DestroyUIParts();
            m_UISkiiCardInfomation = null;
        }

        CUIScreenMask.SetActive(false);
    }

    //スキルカード情報を表示しているか
    private bool IsDispSkillCardInfo()
    {
        // True from OpenSkillCardInfo until CloseSkillCardInfo.
        return ( m_UISkiiCardInfomation != null ) ? true : false;
    }

    /// <summary>
    /// ダイアログを表示しているのか
    /// </summary>
    /// <returns></returns>
    private bool IsDispDialog()
    {
        // True when either scene-owned dialog is open; dialogs inside UI parts are not included.
        if (m_MsgDialogOK.IsOpenDialog() || m_MsgDialogYesNo.IsOpenDialog())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// ダイアログ - OK.
    /// </summary>
    private void SetDialogOK(MSG_ID msgID)
    {
        // OK dialog that only closes itself, with no follow-up action.
        m_MsgDialogOK.OpenDialog(
                CMessageManager.GetMessage( msgID, FONT_COLOR.NONE, true),
                CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                (int)USER_ID.OK, (int userID_OK) =>
                {
                    m_MsgDialogOK.CloseDialog(() => { }, true);
                });
    }
    private void SetRecreateListDialogOK(MSG_ID msgID)
    {
        // After a command that changes the lists, closing this dialog rebuilds the current list if
        // it still has rows, or goes back to the main menu if it is now empty.
        m_MsgDialogOK.OpenDialog(
                CMessageManager.GetMessage(msgID, FONT_COLOR.NONE, true),
                CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                (int)USER_ID.OK, (int userID_OK) =>
                {
                    m_MsgDialogOK.CloseDialog(() =>
                    {
                        // Example: refusing the last request leaves APPROVAL_LIST with 0 entries,
                        // so the dialog returns to MAIN_MENU instead of showing an empty list.
                        if (0 < GetListElementNum((STATE)currentState))
                        {
                            int recreatState = currentState;
                            // currentState is cleared just before the call, so the transition is
                            // requested to a state that differs from the current value even though
                            // it is the same screen.
                            currentState = -1;
                            TransitionsState(recreatState);
                        }
                        else
                        {
                            TransitionsState((int)STATE.MAIN_MENU);
                        }
                    }, true);
                });
    }

    /// <summary>
    /// フレンド解除ダイアログ.
    /// </summary>
	private void SetFriendReleaseDialog()
    {
        // The command is sent from inside the close callback, after the dialog has closed, and
        // only on YES. The target is the friend at m_SelectFriendIndex.
        m_MsgDialogYesNo.OpenDialog(
                CMessageManager.GetMessage( MSG_ID.SYSTEM_FRIEND_RELEACE_CHECK_YN, FONT_COLOR.NONE, true),
                CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                (int)USER_ID.YES, (int)USER_ID.NO, (int userID) =>
                {
                    m_MsgDialogYesNo.CloseDialog(() =>
                    {
                        if (userID == (int)USER_ID.YES)
                        {
                            SendProtocolCommand(DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.LIFTING);
                        }
                    });
            });
    }

    /// <summary>
    /// フレンド承認ダイアログ.
    /// </summary>
    private void SetApprovalDialog()
    {
        // Same close-then-send pattern. On success APPROVE clears BE_REQUESTED and sets FRIEND on
        // the selected entry.
        m_MsgDialogYesNo.OpenDialog(
                CMessageManager.GetMessage( MSG_ID.SYSTEM_FRIEND_APPROVE_CHECK_YN, FONT_COLOR.NONE, true),
                CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                (int)USER_ID.YES, (int)USER_ID.NO, (int userID) =>
                {
                    m_MsgDialogYesNo.CloseDialog(() =>
                    {
                        if (userID == (int)USER_ID.YES)
                        {
                            SendProtocolCommand(DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.APPROVE);
                        }
                    });
            });
    }

    /// <summary>
    /// フレンド拒否ダイアログ.
    /// </summary>
    private void SetDenialDialog()
    {
        // REJECT on YES. On success the selected entry is removed from the friend list and the
        // list is rebuilt.
        m_MsgDialogYesNo.OpenDialog(
                CMessageManager.GetMessage( MSG_ID.SYSTEM_FRIEND_REFUSE_CHECK_YN, FONT_COLOR.NONE, true),
                CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                (int)USER_ID.YES, (int)USER_ID.NO, (int userID) =>
                {
                    m_MsgDialogYesNo.CloseDialog(() =>
                    {
                        if (userID == (int)USER_ID.YES)
                        {
                            SendProtocolCommand(DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.REJECT);
                        }
                    });
            });
    }

    /// <summary>
    /// フレンド申請取り消しダイアログ.
    /// </summary>
    private void SetCancelDialog()
    {
        // CANCEL on YES, handled on success the same way as REJECT.
        m_MsgDialogYesNo.OpenDialog(
            CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIEND_CANCELL_CHECK_YN, FONT_COLOR.NONE, true),
                    CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                    (int)USER_ID.YES, (int)USER_ID.NO, (int userID) =>
                    {
                        m_MsgDialogYesNo.CloseDialog(() =>
                        {
                            if (userID == (int)USER_ID.YES)
                            {
                                SendProtocolCommand(DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.CANCEL);
                            }
                        });
                    });
    }

    private int GetListElementNum(STATE state)
    {
        // Counts the friend entries whose status flag fits the given list. RANKING_LIST counts
        // FRIEND like FRIEND_LIST does; any other state gives 0.
        int num = 0;
        for (int fix_id = 0; fix_id < CGameData.GetFriendDataNum(); ++fix_id)
        {
            CFriendData frined_data = CGameData.GetFriendData(fix_id);
            switch (state)
            {
                case STATE.FRIEND_LIST:
                    if (frined_data.GetState(CFriendData.E_STATUS_FLAG.FRIEND))
                    {
                        ++num;
                    }
                    break;
                case STATE.APPROVAL_LIST:
                    if (frined_data.GetState(CFriendData.E_STATUS_FLAG.BE_REQUESTED))
                    {
                        ++num;
                    }
                    break;
                case STATE.APPLICATION_LIST:
                    if (frined_data.GetState(CFriendData.E_STATUS_FLAG.REQUEST))
                    {
                        ++num;
                    }
                    break;
                case STATE.RANKING_LIST:
                    if (frined_data.GetState(CFriendData.E_STATUS_FLAG.FRIEND))
                    {
                        ++num;
                    }
                    break;
                default:
                    break;
            }
        }
        return num;
    }

    //--------------------------------
    // 通信制御.
    //--------------------------------

    /// <summary>
    /// 通信中かどうか.
    /// </summary>
    private bool IsConnecting()
    {
        // Only WAIT counts as connecting; the error states do not.
        if (m_ServerState == SERVER_STATE.WAIT)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 【通信】 一覧.
    /// </summary>
    private void SendProtocolList()
    {
        // Registers both callbacks and sends an empty request. The reply fills the friend data and
        // chooses the next screen, so this runs at Start and on every RETURN from a list, search
        // or ranking.
        JSONPack pack = new JSONPack();
        CProtocolMgr.RegCallBack(E_PROTO.FRIEND_LIST, CB_FRIEND_LIST_SUCCESS, CB_FRIEND_LIST_FAILURE);
        CProtocolMgr.Send(E_PROTO.FRIEND_LIST, pack);

        m_ServerState = SERVER_STATE.WAIT;
    }

    /// <summary>
    /// 【通信】 コマンド.
    /// </summary>
    private void SendProtocolCommand(DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND cmdType)
    {
        // The command is stored before sending so that the success branch and the retry on failure
        // know what was sent.
        m_SendFriendCommandData.COMMAND = (int)cmdType;
        // REQUEST targets the last searched player, who is not yet in the friend data. Every other
        // command targets the friend at m_SelectFriendIndex.
        if (cmdType == DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.REQUEST)
        {
            m_SendFriendCommandData.FRIEND_ID = m_SearchFriendData.GetFriendID();
        }
        else
        {
            m_SendFriendCommandData.FRIEND_ID = CGameData.GetFriendData(m_SelectFriendIndex).GetFriendID();
        }

        CProtocolMgr.RegCallBack(E_PROTO.FRIEND_COMMAND, CB_FRIEND_COMMAND_SUCCESS, CB_FRIEND_COMMAND_FAILURE);
        CProtocolMgr.Send(E_PROTO.FRIEND_COMMAND, m_SendFriendCommandData);

        m_ServerState = SERVER_STATE.WAIT;
    }

    /// <summary>
    /// 【通信】 検索.
    /// </summary>
    private void SendProtocolSearch()
    {
        // Reads the typed ID from the current search part, so this must run while the search
        // screen is shown, including when a failed search is retried.
        CUIMMFriendSearch uiFriendSearch = mainParts as CUIMMFriendSearch;
        S_SEND_FRIEND_SEARCH_DATA searchInfo = new S_SEND_FRIEND_SEARCH_DATA();
        searchInfo.FRIEND_ID = uiFriendSearch.GetInputID();

        CProtocolMgr.RegCallBack(E_PROTO.FRIEND_SEARCH, CB_FRIEND_SEARCH_SUCCESS, CB_FRIEND_SEARCH_FAILURE);
        CProtocolMgr.Send(E_PROTO.FRIEND_SEARCH, searchInfo);

        m_ServerState = SERVER_STATE.WAIT;
    }

    /// <summary>
    /// 【成功】 フレンド一覧結果.
    /// </summary>
    /// <param name="_proto">Proto.</param>
    /// <param name="_param">Parameter.</param>
    private bool CB_FRIEND_LIST_SUCCESS(E_PROTO _proto, object _param)
    {
        Debug.Log("FRIEND_LIST : success");
        // The received friend data replaces what was stored; an empty FRIEND_LIST_TIME array
        // clears it instead.
        S_RECV_FRIEND_LIST_DATA _recvData = _param as S_RECV_FRIEND_LIST_DATA;

        if (0 < _recvData.FRIEND_LIST_TIME.Length)
        {
            CValiableDataMgr.FRIEND.Init(_recvData);
        }
        else
        {
            CValiableDataMgr.FRIEND.Clear();
        }
        // SUCCESS is set before the transition, so the new screen accepts input and the back
        // button at once.
        m_ServerState = SERVER_STATE.SUCCESS;

        //====================================
        // ステート遷移.
        //====================================
        if (startState != -1)
        {
            // A start state taken over from the base class wins once. It also becomes
            // m_LastListState, and is then cleared so later reloads fall through to the other
            // branches.
            this.TransitionsState(startState);
            m_LastListState = (STATE)startState;
            startState = -1;
        }
        else if( CMainMenuSceneBase.returnState.IsValid() )
        {
            // 復帰ステート.
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CMainMenuSceneBase.returnState.scene, CMainMenuSceneBase.returnState.state);
            // When the base class holds a return target, control moves to that scene and state,
            // and the target is cleared after the call.
            CMainMenuSceneBase.returnState.Clear();
        }
        else
        {
            // With no start or return target, every list reload, including RETURN from a list,
            // lands on the friend main panel.
            this.TransitionsState((int)STATE.MAIN_MENU);
        }

        return true;
    }

    /// <summary>
    /// 【成功】 フレンド申請結果.
    /// </summary>
    /// <param name="_proto">Proto.</param>
    /// <param name="_param">Parameter.</param>
    private bool CB_FRIEND_COMMAND_SUCCESS(E_PROTO _proto, object _param)
    {
        Debug.Log("FRIEND_COMMAND : success");

        m_ServerState = SERVER_STATE.SUCCESS;

        S_RECV_FRIEND_COMMAND_DATA recvData = _param as S_RECV_FRIEND_COMMAND_DATA;

        // Server time is parsed with STimeStamp.Parse here, but the search callback uses
        // System.DateTime.Parse.
        System.DateTime currentTime = STimeStamp.Parse(recvData.PROTO_SERVER_TIME);

        switch ((DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND)m_SendFriendCommandData.COMMAND)
        {
            case DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.REQUEST:
                {
                    // The registration date is built from the server time's year, month and day,
                    // with month and day cast to byte.
                    m_SearchFriendData.SetRegistTime(currentTime.Year, (byte)currentTime.Month, (byte)currentTime.Day);
                    m_SearchFriendData.SetState(CFriendData.E_STATUS_FLAG.REQUEST, true);
                    // Adds the searched player to the friend data with the REQUEST flag, so the
                    // player is counted in APPLICATION_LIST without a reload.
                    CValiableDataMgr.FRIEND.Add(m_SearchFriendData);
                    m_MsgDialogOK.OpenDialog(
                            CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIEND_SEARCH_CHECK_NAR, FONT_COLOR.NONE, true),
                            CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                            (int)USER_ID.OK, (int userID_OK) =>
                            {
                                m_MsgDialogOK.CloseDialog(() => { }, true);
                            });
                }
                break;

            case DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.LIFTING:
                {
                    // Removes the entry at the selected index from CValiableDataMgr.FRIEND.LIST,
                    // then opens the dialog that rebuilds or leaves the list.
                    CValiableDataMgr.FRIEND.LIST.RemoveAt(m_SelectFriendIndex);
                    SetRecreateListDialogOK(MSG_ID.SYSTEM_FRIEND_RELEACE_CHECK_NAR);
                }
                break;

            case DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.APPROVE:
                {
                    // Approval keeps the entry and flips its flags, so it leaves the approval
                    // count and joins the friend count.
                    CFriendData friendData = CGameData.GetFriendData(m_SelectFriendIndex);
                    friendData.SetState(CFriendData.E_STATUS_FLAG.BE_REQUESTED, false);
                    friendData.SetState(CFriendData.E_STATUS_FLAG.FRIEND, true);
                    SetRecreateListDialogOK(MSG_ID.SYSTEM_FRIEND_APPROVE_CHECK_NAR);
                }
                break;

            case DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.REJECT:
                {
                    // Removal happens before the dialog opens, so GetListElementNum already sees
                    // the smaller list when the dialog closes.
                    CValiableDataMgr.FRIEND.LIST.RemoveAt(m_SelectFriendIndex);
                    SetRecreateListDialogOK(MSG_ID.SYSTEM_FRIEND_REFUSE_CHECK_NAR);
                }
                break;

            case DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.CANCEL:
                {
                    CValiableDataMgr.FRIEND.LIST.RemoveAt(m_SelectFriendIndex);
                    SetRecreateListDialogOK(MSG_ID.SYSTEM_FRIEND_CANCELL_CHECK_NAR);
                }
                break;

            default:
                break;
        }

        return true;
    }

    /// <summary>
    /// 【成功】 フレンド検索結果.
    /// </summary>
    /// <param name="_proto">Proto.</param>
    /// <param name="_param">Parameter.</param>
    private bool CB_FRIEND_SEARCH_SUCCESS(E_PROTO _proto, object _param)
    {
        Debug.Log("FRIEND_SEARCH : success");
        m_ServerState = SERVER_STATE.SUCCESS;

        S_RECV_FRIEND_SEARCH_DATA recvData = _param as S_RECV_FRIEND_SEARCH_DATA;
        // Only element 0 of each received array is read; the search result is treated as a single
        // player.
        m_SearchFriendData.SetUserName(recvData.FRIEND_LIST_NAME[0]);
        m_SearchFriendData.SetFriendID(recvData.FRIEND_LIST_FRIEND_ID[0]);
        m_SearchFriendData.SetPlayerRank(recvData.FRIEND_LIST_RANK[0]);
        m_SearchFriendData.SetCharacterID(recvData.FRIEND_CHARACTER_CHARACTER_ID[0]);
        m_SearchFriendData.SetItemID(recvData.FRIEND_CHARACTER_CONTAINER_ITEM_ID_W[0], CCharacterData.EQUIPMENT.WEAPON);
        m_SearchFriendData.SetItemID(recvData.FRIEND_CHARACTER_CONTAINER_ITEM_ID_P[0], CCharacterData.EQUIPMENT.PROTECTOR);
        m_SearchFriendData.SetItemID(recvData.FRIEND_CHARACTER_CONTAINER_ITEM_ID_A[0], CCharacterData.EQUIPMENT.ACCESSORY);
        m_SearchFriendData.SetItemLevel(recvData.FRIEND_CHARACTER_CONTAINER_LEVEL_W[0], CCharacterData.EQUIPMENT.WEAPON);
        m_SearchFriendData.SetItemLevel(recvData.FRIEND_CHARACTER_CONTAINER_LEVEL_P[0], CCharacterData.EQUIPMENT.PROTECTOR);
        m_SearchFriendData.SetItemLevel(recvData.FRIEND_CHARACTER_CONTAINER_LEVEL_A[0], CCharacterData.EQUIPMENT.ACCESSORY);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_W0[0], CCharacterData.EQUIPMENT.WEAPON, 0);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_P0[0], CCharacterData.EQUIPMENT.PROTECTOR, 0);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_A0[0], CCharacterData.EQUIPMENT.ACCESSORY, 0);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_W1[0], CCharacterData.EQUIPMENT.WEAPON, 1);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_P1[0], CCharacterData.EQUIPMENT.PROTECTOR, 1);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_A1[0], CCharacterData.EQUIPMENT.ACCESSORY, 1);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_W2[0], CCharacterData.EQUIPMENT.WEAPON, 2);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_P2[0], CCharacterData.EQUIPMENT.PROTECTOR, 2);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_A2[0], CCharacterData.EQUIPMENT.ACCESSORY, 2);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_W3[0], CCharacterData.EQUIPMENT.WEAPON, 3);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_P3[0], CCharacterData.EQUIPMENT.PROTECTOR, 3);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_A3[0], CCharacterData.EQUIPMENT.ACCESSORY, 3);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_W4[0], CCharacterData.EQUIPMENT.WEAPON, 4);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_P4[0], CCharacterData.EQUIPMENT.PROTECTOR, 4);
        m_SearchFriendData.SetItemProperty(recvData.FRIEND_CHARACTER_CONTAINER_PROPERTY_A4[0], CCharacterData.EQUIPMENT.ACCESSORY, 4);
        m_SearchFriendData.SetCostumeID(recvData.FRIEND_CHARACTER_COSTUME_ID[0]);
        // Seconds since the player's last login, measured against server time and capped at
        // GetFriendLoginLimitTime.
        System.DateTime currentTime = System.DateTime.Parse(recvData.PROTO_SERVER_TIME);
        System.DateTime loginime = System.DateTime.Parse(recvData.FRIEND_LIST_LOGIN_TIME[0]);
        TimeSpan difTime = currentTime.Subtract(loginime);
        int viewTime = CGameData.GetFriendLoginLimitTime();
        // Example: with a limit of 3600 and 1200 seconds elapsed, 1200 is stored; with 5000
        // elapsed, 3600 is stored.
        if (difTime.TotalSeconds < viewTime)
        {
            viewTime = (int)difTime.TotalSeconds;
        }
        m_SearchFriendData.SetLoginTime(viewTime);

        m_SearchFriendData.SetfFriendCount(recvData.FRIEND_LIST_COUNT[0]);
        m_SearchFriendData.SetfFriendCapacity(recvData.FRIEND_LIST_CAPACITY[0]);

        // The request dialog opens on the search part with the filled data; YES then runs
        // SendProtocolCommand with REQUEST.
        CUIMMFriendSearch uiFriendSearch = mainParts as CUIMMFriendSearch;
        uiFriendSearch.OpenAppDialog(m_SearchFriendData);
        return true;
    }

    /// <summary>
    /// 【失敗】 フレンド一覧結果.
    /// </summary>
    /// <param name="_proto">Proto.</param>
    /// <param name="_param">Parameter.</param>
    private bool CB_FRIEND_LIST_FAILURE(E_PROTO _proto, object _param)
    {
        // A null _param means no reply arrived, and a retry is offered. A reply with an error
        // result is treated as critical, and closing its dialog returns to the title.
        string errorMessage = string.Empty;

        //------------------------------
        // タイムアウト系.
        //------------------------------
        if (_param == null)
        {
            errorMessage = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true );
            // ERROR_CONNECTING makes closing the dialog resend the list request.
            m_ServerState = SERVER_STATE.ERROR_CONNECTING;
        }
        //------------------------------
        // エラー系.
        //------------------------------
        else
        {
            S_RECV_FRIEND_LIST_DATA recvData = _param as S_RECV_FRIEND_LIST_DATA;
            // The message text comes from WebUtil with 21 and the server's result code.
            errorMessage = WebUtil.GetErrorString(21, recvData.PROTO_RESULT);

            m_ServerState = SERVER_STATE.ERROR_CRITICAL;
        }

        // The dialog is opened with button ID 0. Its handler closes the dialog, and the close
        // callback checks m_ServerState to choose between retry and title.
        m_MsgDialogOK.OpenDialog(
            errorMessage,
            CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
            0, (int userID) =>
            {
                m_MsgDialogOK.CloseDialog(() =>
                {
                    if (m_ServerState == SERVER_STATE.ERROR_CONNECTING)
                    {
                        SendProtocolList();
                    }
                    else
                    {
                        // Any error other than a connection failure leaves the friend screens for
                        // the title.
                        CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                    }
                }, true);
            });
        Debug.Log("Friend List : Failure");


        return true;
    }

    private bool CB_FRIEND_COMMAND_FAILURE(E_PROTO _proto, object _param)
    {
        string errorMessage = string.Empty;

        //------------------------------
        // タイムアウト系.
        //------------------------------
        if (_param == null)
        {
            errorMessage = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true );
            m_ServerState = SERVER_STATE.ERROR_CONNECTING;
        }
        //------------------------------
        // エラー系.
        //------------------------------
        else
        {
            S_RECV_FRIEND_COMMAND_DATA recvData = _param as S_RECV_FRIEND_COMMAND_DATA;
            // Result codes 10, 11, 14 and 15 each get their own message and set NONE, so the
            // dialog only closes and the screen stays usable. Any other code is critical.
            if (recvData.PROTO_RESULT == 10)
            {
                errorMessage = CMessageManager.GetMessage( MSG_ID.SYSTEM_FRIENDREQUEST_IMMAX, FONT_COLOR.NONE, true );
                m_ServerState = SERVER_STATE.NONE;
            }
            else if (recvData.PROTO_RESULT == 11)
            {
                errorMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIENDREQUEST_URMAX, FONT_COLOR.NONE, true);
                m_ServerState = SERVER_STATE.NONE;
            }
            else if (recvData.PROTO_RESULT == 14)
            {
                errorMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIEND_ALREADY_REQUESTED_NAR, FONT_COLOR.NONE, true);
                m_ServerState = SERVER_STATE.NONE;
            }
            else if (recvData.PROTO_RESULT == 15)
            {
                // For code 15 the message depends on whether the command came from the search
                // screen.
                if (currentState == (int)STATE.SEARCH)
                {
                    errorMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIEND_ALREADY_APPROVED_NAR2, FONT_COLOR.NONE, true);
                }
                else
                {
                    errorMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIEND_ALREADY_APPROVED_NAR, FONT_COLOR.NONE, true);
                }
                m_ServerState = SERVER_STATE.NONE;
            }
            else
            {
                // The message text comes from WebUtil with 22 and the result code.
                errorMessage = WebUtil.GetErrorString(22, recvData.PROTO_RESULT);
                m_ServerState = SERVER_STATE.ERROR_CRITICAL;
            }
        }

        m_MsgDialogOK.OpenDialog(
                errorMessage,
                CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                0, (int userID) =>
                {
                    m_MsgDialogOK.CloseDialog(() =>
                    {
                        if (m_ServerState == SERVER_STATE.ERROR_CONNECTING)
                        {
                            // Resends the same command from the stored COMMAND; the target index
                            // and search data are still the ones used before.
                            SendProtocolCommand((DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND)m_SendFriendCommandData.COMMAND);
                        }
                        else if (m_ServerState == SERVER_STATE.NONE)
                        {
                            // 何もしない.
                        }
                        else
                        {
                            CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                        }
                    }, true);
                });
        Debug.Log("Friend Command : Failure");

        return true;
    }

    private bool CB_FRIEND_SEARCH_FAILURE(E_PROTO _proto, object _param)
    {
        string errorMessage = string.Empty;

        //------------------------------
        // タイムアウト系.
        //------------------------------
        if (_param == null)
        {
            errorMessage = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true );
            m_ServerState = SERVER_STATE.ERROR_CONNECTING;
        }
        //------------------------------
        // エラー系.
        //------------------------------
        else
        {
            S_RECV_FRIEND_SEARCH_DATA recvData = _param as S_RECV_FRIEND_SEARCH_DATA;
            // Only code 13 gets its own not-found message and leaves the search usable; any other
            // code sends the user to the title.
            if (recvData.PROTO_RESULT == 13)
            {
                errorMessage = CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIEND_SEARCH_NOT_FOUND_NAR, FONT_COLOR.NONE, true);
                m_ServerState = SERVER_STATE.NONE;
            }
            else
            {
                errorMessage = WebUtil.GetErrorString(27, recvData.PROTO_RESULT);
                m_ServerState = SERVER_STATE.ERROR_CRITICAL;
            }
        }

        m_MsgDialogOK.OpenDialog(
                errorMessage,
                CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                0, (int userID) =>
                {
                    m_MsgDialogOK.CloseDialog(() =>
                   {
                       // Retrying a search rereads the typed ID from the search part, so a changed
                       // input is what gets sent.
                       if (m_ServerState == SERVER_STATE.ERROR_CONNECTING)
                       {
                           // リトライさせる.
                           SendProtocolSearch();
                       }
                       else
                       {
                           if (m_ServerState == SERVER_STATE.NONE)
                           {
                            // 何もしない.
                        }
                           else
                           {
                               // A critical search error leaves for the title, as the list and
                               // command failures do.
                               CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                           }
                       }
                   }, true);
                });
        Debug.Log("Friend Search : Failure");

        return true;
    }

}
