/*
 * Runs the startup loading sequence as a per-frame state machine. Update dispatches on eState, and
 * each stage either sends one server request and waits for its callback, or starts a local loader
 * and polls it until it reports done. Server stages and their callbacks share two flags,
 * IsEndWaitingServer and IsSuccessSeverConfirm, and a stage advances only when both are true;
 * assigning eState clears them and re-arms a one-shot send guard. The loading gauge adds up
 * per-stage weights from arrayAssetBundleSize, indexed by the ordinal of the stage that has just
 * finished. Failure callbacks show a dialog whose close either retries the current request or
 * reloads the "Title" scene, and the last stage moves on to the "LoginBonus" scene or the main
 * menu.
 */
using UnityEngine;


using static DefsFixEnum;

/// <summary>
/// Start, Update, OnDestroy and OnApplicationQuit are Unity messages, so the whole sequence runs
/// only while this component sits on an active GameObject in the loading scene.
/// </summary>
public class CSyncPlayer : MonoBehaviour
{
    //
    // member variables.

    public bool		bOnce;



    /// <summary>
    /// Gauge weight of each stage, indexed by the stage's E_STATE ordinal (WAITING_SERVER_MOBAGE is
    /// 0, WAITING_LOAD_SCENE is 16), so the 17 entries must stay aligned with the enum. Start adds
    /// them up: 5+400+150+3000+350+900+1000+20+200+200 gives 6225. The six server stages weigh 0,
    /// so the gauge does not move until event data has loaded, and the last entry is never added.
    /// </summary>
    private static readonly int[] arrayAssetBundleSize = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        5,		// イベントデータ
        400,	// キャラアイコン:128x128
        150,	// キャラアイコン:192x156
        3000,	// アイテムアイコン:64x64
        350,	// スキルアイコン:48x48
        900,	// コスチュームアイコン:64x64
        1000,	// キャラモデル
        20,		// 武器モデル
        200,	// 移動カード
        200,	// スキルカード
        0,
    };		// 仮数値


    /// <summary>
    /// Decides what closing an error dialog does. CONNECTING re-arms the same request for another
    /// try, and CRITICAL reloads the "Title" scene. The E_PROTO failure callbacks pick CONNECTING
    /// when their parameter is null and CRITICAL when the server sent back a result.
    /// </summary>
    private enum E_SERVER_ERROR
    {
        CONNECTING,
        CRITICAL,
    };


    /// <summary>
    /// Stages run in declaration order, and each handler assigns the next one. A stage's ordinal is
    /// also its index into arrayAssetBundleSize. INVALID is the value before Start runs, and NUM is
    /// a count that is never assigned; either one would reach the default branch of Update and log
    /// an error every frame.
    /// </summary>
    public enum E_STATE
    {
        INVALID = -1,

        WAITING_SERVER_MOBAGE,		// モバゲー
        WAITING_SERVER_DATA,		// プレイヤー
        WAITING_SERVER_FRIEND,		// フレンド
        WAITING_SERVER_PRESENT,		// プレゼント
        WAITING_SERVER_CHK_EVENTREQUEST,	// イベントリクエスト発生チェック
        WAITING_SERVER_TOWN,		// 街づくり

        WAITING_LOAD_EVENT_DATA,		// イベントデータ
        WAITING_LOAD_CHARACTER_STILL0,	// キャラ絵 128x128
        WAITING_LOAD_CHARACTER_STILL1,	// キャラ絵 192x156
        WAITING_LOAD_ITEM_STILL,		// アイテム絵 64x64
        WAITING_LOAD_SKILL_STILL,		// スキル絵 48x48
        WAITING_LOAD_COSTUME_STILL,		// コスチューム絵 64x64

        WAITING_CACHE_CHARACTER_MODEL,	// キャラモデル
        WAITING_CACHE_WEAPON_MODEL,		// 武器モデル
        WAITING_CACHE_MOVE_CARD,		// 移動カード
        WAITING_CACHE_SKILL_CARD,		// スキルカード

        WAITING_LOAD_SCENE,				// 次のシーン読込中

        NUM,
    };


    /// <summary>
    /// Every assignment re-arms the stage, even one to the current value. bOnce becomes true and
    /// ResetServerParams clears the completion flags, so the next handler sends its request or
    /// starts its loader afresh on its first frame.
    /// </summary>
    public E_STATE eState
    {
        get { return _eState; }
        set
        {
            _eState = value;
            bOnce = true;

            ResetServerParams();
        }
    }

    /// <summary>
    /// Puts the wait back to its start: not finished, not confirmed, error kind CONNECTING, and a
    /// request due. Besides the eState setter, the error dialogs' close handlers call this directly
    /// to retry the current stage without changing eState, so the stage handler resends on the next
    /// frame.
    /// </summary>
    public void ResetServerParams()
    {
        IsEndWaitingServer = false;
        IsSuccessSeverConfirm = false;
        eServerError = E_SERVER_ERROR.CONNECTING;
        bServerOnce = true;
    }


    private E_STATE _eState = E_STATE.INVALID;
    /// <summary>
    /// Set once a reply has arrived, whether it succeeded or failed; local loading stages set it
    /// themselves at once.
    /// </summary>
    public bool IsEndWaitingServer;
    /// <summary>
    /// A stage needs both this and IsEndWaitingServer to advance. A failure leaves this false,
    /// which holds the stage in place until the error dialog is closed.
    /// </summary>
    public bool IsSuccessSeverConfirm;

    /// <summary>
    /// One-shot guard. The first frame of a stage sees true, sends its request or starts its
    /// loader, and clears it, so later frames only poll.
    /// </summary>
    private bool bServerOnce = true;
    /// <summary>
    /// Read only by the error dialog close handlers, after a failure callback has set it.
    /// </summary>
    private E_SERVER_ERROR eServerError = E_SERVER_ERROR.CONNECTING;

    /// <summary>
    /// A single dialog object shared by all the failure callbacks and the name lookup callbacks.
    /// </summary>
    private CUIUtl.CUIMsgDialogOK serverDialogOK = new CUIUtl.CUIMsgDialogOK();


    private bool IsApplicationQuit;
    /// <summary>
    /// Sum of the weights of finished stages. While a loader runs, the gauge shows this plus the
    /// running stage's weight times its progress, out of assetBundleTotalSize.
    /// </summary>
    private int assetBundleReadSize;
    private int assetBundleTotalSize;
    /// <summary>
    /// Stays false unless CB_GET_PLAYER_NAME_S finds no name entry; it is sent as
    /// MOBAGE_DELETE_NAME in the SYNC_PLAYER request.
    /// </summary>
    private bool bMobageDeleteName;



    /// <summary>
    /// Shows the gauge, enters the first stage and sums the weight table once; the total is not
    /// recomputed afterwards.
    /// </summary>
    void Start()
    {
        CUIRoot2DTop.Instance.GetUILoading().SetActive(true);
        CUIRoot2DTop.Instance.GetUILoading().SetType(CUILoadingController.TYPE.GAUGE_LOADING);

        this.ResetServerParams();

        eState = E_STATE.WAITING_SERVER_MOBAGE;

        assetBundleReadSize = 0;
        assetBundleTotalSize = 0;
        foreach( int num in arrayAssetBundleSize )
        {
            assetBundleTotalSize += num;
        }
    }


    void Update()
    {
        // Shows the gauge again on any frame where something has hidden it, so the loading screen
        // stays up for the whole sequence.
        if( CUIRoot2DTop.Instance.GetUILoading().IsActive() == false ){
        	CUIRoot2DTop.Instance.GetUILoading().SetActive(true);
        	CUIRoot2DTop.Instance.GetUILoading().SetType(CUILoadingController.TYPE.GAUGE_LOADING);
        }

        switch (eState)
        {
        case E_STATE.WAITING_SERVER_MOBAGE:
            this.UpdateWaitingServerMobage();
            break;

        case E_STATE.WAITING_SERVER_DATA:
            this.UpdateWaitingServerData();
            break;

        case E_STATE.WAITING_SERVER_FRIEND:
            this.UpdateWaitingServerFriend();
            break;

        case E_STATE.WAITING_SERVER_PRESENT:
            this.UpdateWaitingServerPresent();
            break;

        case E_STATE.WAITING_SERVER_CHK_EVENTREQUEST:
            this.UpdateWaitingServerChkEventRequest();
            break;

        case E_STATE.WAITING_SERVER_TOWN:
            this.UpdateWaitingServerTown();
            break;

        case E_STATE.WAITING_LOAD_EVENT_DATA:
            this.UpdateWaitingLoadEventData();
            break;

        case E_STATE.WAITING_LOAD_CHARACTER_STILL0:
            this.UpdateWaitingLoadCharacterStill0();
            break;

        case E_STATE.WAITING_LOAD_CHARACTER_STILL1:
            this.UpdateWaitingLoadCharacterStill1();
            break;

        case E_STATE.WAITING_LOAD_ITEM_STILL:
            this.UpdateWaitingLoadItemStill();
            break;

        case E_STATE.WAITING_LOAD_SKILL_STILL:
            this.UpdateWaitingLoadSkillStill();
            break;

        case E_STATE.WAITING_LOAD_COSTUME_STILL:
            this.UpdateWaitingLoadCostumeStill();
            break;

        case E_STATE.WAITING_CACHE_CHARACTER_MODEL:
            this.UpdateWaitingCacheCharacterModel();
            break;

        case E_STATE.WAITING_CACHE_WEAPON_MODEL:
            this.UpdateWaitingCacheWeaponModel();
            break;

        case E_STATE.WAITING_CACHE_MOVE_CARD:
            this.UpdateWaitingCacheMoveCard();
            break;

        case E_STATE.WAITING_CACHE_SKILL_CARD:
            this.UpdateWaitingCacheSkillCard();
            break;

        // The final stage does nothing here; the scene load or main menu start happens in
        // UpdateWaitingCacheSkillCard.
        case E_STATE.WAITING_LOAD_SCENE:
            break;

        // Reached for INVALID, NUM or any value outside the enum, and logs once per frame for as
        // long as the state stays there.
        default:
            Debug.LogError("エラー" + this.eState);
            break;
        }
    }


    // モバゲー

    private void UpdateWaitingServerMobage()
    {
        // Advances at once, without a server call. Index 0 weighs 0, so the gauge total does not
        // change.
        this.eState = E_STATE.WAITING_SERVER_DATA;

        this.assetBundleReadSize += arrayAssetBundleSize[0];
    }


    // プレイヤー

    private void UpdateWaitingServerData()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        // Sends SYNC_PLAYER once per stage entry, after registering the callbacks that will set
        // the wait flags. SYNC_LEVEL is 0, and the delete-name flag carries the outcome of the
        // name lookup.
        if( this.bServerOnce )
        {
            // 処理再開側.
            CProtocolMgr.RegCallBack(E_PROTO.SYNC_PLAYER, this.CB_PLAYERSYNC_SUCCESS, this.CB_PLAYERSYNC_FAILED);
            S_SEND_SYNC_PLAYER_DATA param = new S_SEND_SYNC_PLAYER_DATA();
            param.SYNC_LEVEL = 0;

            param.MOBAGE_DELETE_NAME = this.bMobageDeleteName;

            CProtocolMgr.Send(E_PROTO.SYNC_PLAYER, param);

            this.bServerOnce = false;
        }

        // Only a successful reply opens this gate. After a failure the handler does nothing on
        // each frame until the dialog's close handler calls ResetServerParams, and then the block
        // above resends.
        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            // リソース開放とガベージコレクトの実行
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            // Changing state here clears both flags through the setter, so the next stage never
            // mistakes this reply for its own.
            this.eState = E_STATE.WAITING_SERVER_FRIEND;

            this.assetBundleReadSize += arrayAssetBundleSize[1];
            // Server stages weigh 0, so this call reports the unchanged value, for example 0 of
            // 6225 after this stage.
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize, this.assetBundleTotalSize);
        }
        else{

        }
    }


    // フレンド

    private void UpdateWaitingServerFriend()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        // FRIEND_LIST is sent with an empty JSONPack body, and its callbacks drive the same two
        // flags as the other server stages.
        if( this.bServerOnce )
        {
            // 処理再開側.
            CProtocolMgr.RegCallBack(E_PROTO.FRIEND_LIST, this.CB_FRIEND_LIST_SUCCESS, this.CB_FRIEND_LIST_FAILED);
            JSONPack param = new JSONPack();

            CProtocolMgr.Send(E_PROTO.FRIEND_LIST, param);

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            // リソース開放とガベージコレクトの実行
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            this.eState = E_STATE.WAITING_SERVER_PRESENT;

            this.assetBundleReadSize += arrayAssetBundleSize[2];
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize, this.assetBundleTotalSize);
        }
        else{

        }
    }


    // プレゼント

    private void UpdateWaitingServerPresent()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        // PRESENT_LIST follows the same send-once, wait-for-both-flags pattern, again with an
        // empty body.
        if( this.bServerOnce )
        {
            // 処理再開側.
            CProtocolMgr.RegCallBack(E_PROTO.PRESENT_LIST, this.CB_PRESENT_LIST_SUCCESS, this.CB_PRESENT_LIST_FAILED);
            JSONPack param = new JSONPack();

            CProtocolMgr.Send(E_PROTO.PRESENT_LIST, param);

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            // リソース開放とガベージコレクトの実行
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            this.eState = E_STATE.WAITING_SERVER_CHK_EVENTREQUEST;

            this.assetBundleReadSize += arrayAssetBundleSize[3];
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize, this.assetBundleTotalSize);
        }
        else{

        }
    }


    // 発生チェック

    private void UpdateWaitingServerChkEventRequest()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        // CHECK_EVENTREQUEST uses the same pattern; on success its callback rebuilds the event
        // request links before the gate opens.
        if( this.bServerOnce )
        {
            // 処理再開側.
            CProtocolMgr.RegCallBack(E_PROTO.CHECK_EVENTREQUEST, this.CB_CHECK_EVENTREQUEST_SUCCESS, this.CB_CHECK_EVENTREQUEST_FAILED);
            JSONPack param = new JSONPack();

            CProtocolMgr.Send(E_PROTO.CHECK_EVENTREQUEST, param);

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            // リソース開放とガベージコレクトの実行
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            this.eState = E_STATE.WAITING_SERVER_TOWN;

            this.assetBundleReadSize += arrayAssetBundleSize[4];
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize, this.assetBundleTotalSize);
        }
        else{

        }
    }


    // 街づくり

    private void UpdateWaitingServerTown()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        if( this.bServerOnce )
        {
            // Runs only on the stage's first frame, just before SetupSendUpdateEditData fills the
            // UPDATE_EDIT payload.
            CGameData.UpdateCustomer(false);

            // 処理再開側.
            CProtocolMgr.RegCallBack(E_PROTO.UPDATE_EDIT, this.CB_UPDATE_EDIT_SUCCESS, this.CB_UPDATE_EDIT_FAILED);
            S_SEND_UPDATE_EDIT_DATA param = new S_SEND_UPDATE_EDIT_DATA();

            CGameData.SetupSendUpdateEditData( param, false );

            CProtocolMgr.Send(E_PROTO.UPDATE_EDIT, param);

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            // リソース開放とガベージコレクトの実行
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            this.eState = E_STATE.WAITING_LOAD_EVENT_DATA;

            this.assetBundleReadSize += arrayAssetBundleSize[5];
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize, this.assetBundleTotalSize);
        }
        else{

        }
    }


    // イベントデータ

    private void UpdateWaitingLoadEventData()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        if( this.bServerOnce )
        {
            // A local stage has no reply to wait for, so both flags are set together with the
            // loader start, which opens the gate below on the same frame.
            CEventManager.StartLoading();
            this.IsEndWaitingServer = this.IsSuccessSeverConfirm = true;

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            // WaitLoading is polled every frame, and the stage ends on the first frame it returns
            // false; FinishLoading runs only then.
            if( CEventManager.WaitLoading() == false )
            {
                CEventManager.FinishLoading();

                // リソース開放とガベージコレクトの実行
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                this.eState = E_STATE.WAITING_LOAD_CHARACTER_STILL0;

                this.assetBundleReadSize += arrayAssetBundleSize[6];
                CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize, this.assetBundleTotalSize);
            }
        }
        else{

        }
    }


    // キャラ絵 128x128

    private void UpdateWaitingLoadCharacterStill0()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        if( this.bServerOnce )
        {
            // Initialize is called once, with the same face type that GetProgress is later asked
            // about.
            CUICharacterStlLoader.Initialize( CUICharaStlManager.TYPE.FACE_128x128 );
            this.IsEndWaitingServer = this.IsSuccessSeverConfirm = true;

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            // Example: on entering this stage the read size is 5, since only index 6 has been
            // added. With the loader at progress 0.5 the gauge shows 5 + (int)(400 × 0.5) = 205 of
            // 6225. The int cast drops any fraction.
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize + (int)(arrayAssetBundleSize[7] * CUICharacterStlLoader.GetProgress( CUICharaStlManager.TYPE.FACE_128x128 )), this.assetBundleTotalSize);
            // LoadAll0 is called once per frame until it returns false. The weight is added to
            // assetBundleReadSize only then, so the gauge goes on from where the partial value
            // left off.
            if( CUICharacterStlLoader.LoadAll0() == false )
            {
                // リソース開放とガベージコレクトの実行
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                this.eState = E_STATE.WAITING_LOAD_CHARACTER_STILL1;

                this.assetBundleReadSize += arrayAssetBundleSize[7];
            }
        }
        else{

        }
    }

    // キャラ絵 192x156

    private void UpdateWaitingLoadCharacterStill1()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        if( this.bServerOnce )
        {
            // Same flow for the 192x156 set, weighted by index 8 (150).
            CUICharacterStlLoader.Initialize( CUICharaStlManager.TYPE.FACE_192x156 );
            this.IsEndWaitingServer = this.IsSuccessSeverConfirm = true;

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize + (int)(arrayAssetBundleSize[8] * CUICharacterStlLoader.GetProgress( CUICharaStlManager.TYPE.FACE_192x156 )), this.assetBundleTotalSize);
            if( CUICharacterStlLoader.LoadAll1() == false )
            {
                // リソース開放とガベージコレクトの実行
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                this.eState = E_STATE.WAITING_LOAD_ITEM_STILL;

                this.assetBundleReadSize += arrayAssetBundleSize[8];
            }
        }
        else{

        }
    }


    // アイテム絵 64x64

    private void UpdateWaitingLoadItemStill()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        if( this.bServerOnce )
        {
            CUIItemStlSLoader.Initialize();
            this.IsEndWaitingServer = this.IsSuccessSeverConfirm = true;

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            // Index 9 weighs 3000, about 48% of 6225, so item images cover the widest stretch of
            // the gauge.
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize + (int)(arrayAssetBundleSize[9] * CUIItemStlSLoader.GetProgress()), this.assetBundleTotalSize);
            if( CUIItemStlSLoader.LoadAll() == false )
            {
                // リソース開放とガベージコレクトの実行
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                this.eState = E_STATE.WAITING_LOAD_SKILL_STILL;

                this.assetBundleReadSize += arrayAssetBundleSize[9];
            }
        }
        else{

        }
    }


    // スキル絵 48x48

    private void UpdateWaitingLoadSkillStill()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        if( this.bServerOnce )
        {
            // Same flow for skill images, weighted by index 10.
            CUISkillStlSLoader.Initialize();
            this.IsEndWaitingServer = this.IsSuccessSeverConfirm = true;

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize + (int)(arrayAssetBundleSize[10] * CUISkillStlSLoader.GetProgress()), this.assetBundleTotalSize);
            if( CUISkillStlSLoader.LoadAll() == false )
            {
                // リソース開放とガベージコレクトの実行
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                this.eState = E_STATE.WAITING_LOAD_COSTUME_STILL;

                this.assetBundleReadSize += arrayAssetBundleSize[10];
            }
        }
        else{

        }
    }


    // コスチューム絵 64x64

    private void UpdateWaitingLoadCostumeStill()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        if( this.bServerOnce )
        {
            // Same flow for costume images, weighted by index 11.
            CUICostumeStlSLoader.Initialize();
            this.IsEndWaitingServer = this.IsSuccessSeverConfirm = true;

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize + (int)(arrayAssetBundleSize[11] * CUICostumeStlSLoader.GetProgress()), this.assetBundleTotalSize);
            if( CUICostumeStlSLoader.LoadAll() == false )
            {
                // リソース開放とガベージコレクトの実行
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                this.eState = E_STATE.WAITING_CACHE_CHARACTER_MODEL;

                this.assetBundleReadSize += arrayAssetBundleSize[11];
            }
        }
        else{

        }
    }


    // キャラモデル

    private void UpdateWaitingCacheCharacterModel()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        if( this.bServerOnce )
        {
            // Initialize runs before the Add calls that queue model IDs, and Cache is then polled
            // each frame below.
            CCharacterModelLoader.Initialize();

            for (int i = 0; i < (int)CPartyData.MEMBER.NUM; i++)
            {
                int cid = CGameData.GetActivePartyCharacterID((CPartyData.MEMBER)i);
                // An invalid character in one of the first three party slots is replaced, so each
                // of those slots still queues a model. Slot 0 logs a warning and uses ID 1, and
                // slots 1 and 2 use fixed IDs from CCharacterData.CID. Any further slot, if
                // MEMBER.NUM is larger, keeps its invalid ID.
                if (!CGameData.IsCharacterIDValid(cid))
                {
                    if (i == (int)CPartyData.MEMBER.MEMBER_0)
                    {
                        Global.Warn();
                        cid = 1;
                    }
                    else if (i == (int)CPartyData.MEMBER.MEMBER_1)
                    {
                        cid = ((int)CCharacterData.CID.CACTUART);
                    }
                    else if (i == (int)CPartyData.MEMBER.MEMBER_2)
                    {
                        cid = ((int)CCharacterData.CID.POMVOLGER);
                    }
                }

                CCharacterModelLoader.Add(CGameData.GetCharaModelID(cid));
                // This character queues two more model IDs besides its own, so it adds three
                // models in total.
                if (cid == ((int)CCharacterData.CID.BAEL))
                {
                    CCharacterModelLoader.Add(9800);		// デフォルト
                    CCharacterModelLoader.Add(9900);		// 閻魔モード
                }
            }

            this.IsEndWaitingServer = this.IsSuccessSeverConfirm = true;

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize + (int)(arrayAssetBundleSize[12] * CCharacterModelLoader.GetProgress()), this.assetBundleTotalSize);
            // Once Cache returns false, Terminate runs before the state changes.
            if( CCharacterModelLoader.Cache() == false )
            {
                CCharacterModelLoader.Terminate();

                // リソース開放とガベージコレクトの実行
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                this.eState = E_STATE.WAITING_CACHE_WEAPON_MODEL;

                this.assetBundleReadSize += arrayAssetBundleSize[12];
            }
        }
        else{

        }
    }


    // 武器モデル

    private void UpdateWaitingCacheWeaponModel()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        if( this.bServerOnce )
        {
            CWeaponModelLoader.Initialize();

            // Unlike the character model stage, invalid party slots are skipped here rather than
            // replaced, so an empty slot queues no weapon.
            for (int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i)
            {
                int cid = CGameData.GetActivePartyCharacterID((CPartyData.MEMBER)i);
                if (!CGameData.IsCharacterIDValid(cid)) continue;

                // Each weapon model is queued together with the character ID it belongs to.
                CWeaponModelLoader.Add(cid, CGameData.GetWeaponModelID(cid));
            }

            this.IsEndWaitingServer = this.IsSuccessSeverConfirm = true;

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize + (int)(arrayAssetBundleSize[13] * CCharacterModelLoader.GetProgress()), this.assetBundleTotalSize);
            if( CWeaponModelLoader.Cache() == false )
            {
                CWeaponModelLoader.Terminate();

                // リソース開放とガベージコレクトの実行
                Resources.UnloadUnusedAssets();

                this.eState = E_STATE.WAITING_CACHE_MOVE_CARD;

                this.assetBundleReadSize += arrayAssetBundleSize[13];
            }
        }
        else{

        }
    }


    // 移動カード

    private void UpdateWaitingCacheMoveCard()
    {
        if( this.bOnce ){
            this.bOnce = false;
        }

        if( this.bServerOnce )
        {
            // No per-member queueing happens in this stage; Initialize(false) is all the setup it
            // gets.
            CMoveCardLoader.Initialize(false);

            this.IsEndWaitingServer = this.IsSuccessSeverConfirm = true;

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize + (int)(arrayAssetBundleSize[14] * CMoveCardLoader.GetProgress()), this.assetBundleTotalSize);
            if( CMoveCardLoader.Cache() == false )
            {
                CMoveCardLoader.Terminate();

                // リソース開放とガベージコレクトの実行
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                this.eState = E_STATE.WAITING_CACHE_SKILL_CARD;

                this.assetBundleReadSize += arrayAssetBundleSize[14];
            }
        }
        else{

        }
    }


    // スキルカード

    private void UpdateWaitingCacheSkillCard()
    {
        if (this.bOnce)
        {
            this.bOnce = false;
        }

        if (this.bServerOnce)
        {
            CSkillCardLoader.Initialize();

            // Queues one skill card for each skill found on the active party's equipment. A slot
            // is skipped when the character ID, the container index, the item ID or the skill ID
            // is invalid.
            for (int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i)
            {
                int cid = CGameData.GetActivePartyCharacterID((CPartyData.MEMBER)i);

                if (!CGameData.IsCharacterIDValid(cid)) continue;

                for (int j = 0; j < (int)CCharacterData.EQUIPMENT.NUM; ++j)
                {
                    ulong cidx = CGameData.GetActivePartyEquipmentContainerIndex((CPartyData.MEMBER)i, (CCharacterData.EQUIPMENT)j);
                    if (!CValiableDataMgr.IsValidContainerID(cidx)) continue;

                    CContainerData data = CGameData.GetContainerData(cidx);
                    // A valid container index with no container data calls Global.Assert(false),
                    // and the slot is then skipped.
                    if (data == null)
                    {
                        Global.Assert(false);
                        continue;
                    }

                    int iid = data.GetItemID();
                    if (!CGameData.IsItemIDValid(iid)) continue;

                    int sid = CGameData.GetFixedItemData(iid).skill;
                    // The assertion checks that a slot without a skill is the WEAPON slot; either
                    // way the slot is skipped.
                    if (!CGameData.IsSkillIDValid(sid))
                    {
                        Global.Assert(j == (int)CCharacterData.EQUIPMENT.WEAPON);
                        continue;
                    }

                    CSkillCardLoader.Add(sid);
                }
            }

            this.IsEndWaitingServer = this.IsSuccessSeverConfirm = true;

            this.bServerOnce = false;
        }

        if( this.IsEndWaitingServer && this.IsSuccessSeverConfirm )
        {
            CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( this.assetBundleReadSize + (int)(arrayAssetBundleSize[15] * CSkillCardLoader.GetProgress()), this.assetBundleTotalSize);
            if( CSkillCardLoader.Cache() == false )
            {
                CSkillCardLoader.Terminate();
            	
            	// Fills the gauge. This stage's weight is never added to assetBundleReadSize, so
            	// before this line the gauge last showed 6025 plus this stage's partial share, out
            	// of 6225.
            	CUIRoot2DTop.Instance.GetUILoading().UpdateLoading( 1.0f );

                // リソース開放とガベージコレクトの実行
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                // From here on Update does nothing in the WAITING_LOAD_SCENE case, so the scene
                // switch below runs only once.
                this.eState = E_STATE.WAITING_LOAD_SCENE;

                // データダウンロード、次のシーンに向けてのリソース開放処理などが終わり、
                // 次のシーンの読込完了待ちに入る直前のタイミング

                if( (CNetMgr.LOGIN_BONUS == true) || (CNetMgr.FRIEND_INFO_NUM > 0) || (CNetMgr.PRIZE_APOLOGY != null)	)
                {
                    // ログインボーナスシーンへ
                    Application.LoadLevel( "LoginBonus" );
                }
                else{
            	    // Reached only when there is no login bonus, the friend info count is 0 and
            	    // there is no apology prize; any one of these sends the player to the
            	    // "LoginBonus" scene instead.
            	    CSingleton<CMainMenuManager>.Instance.StartMainMenuTitle();

                }
            }
        }
        else{

        }
    }


    // *****************************************************************************
    //
    // コールバック処理
    //
    // *****************************************************************************

	// プレイヤー

    protected bool CB_PLAYERSYNC_SUCCESS( E_PROTO _proto, object _param )
    {
        // The flags are set before the payload is unpacked. recvParam comes from an as cast and is
        // used without a null check, so this callback expects an S_RECV_SYNC_PLAYER_DATA payload.
        this.IsEndWaitingServer = true;
        this.IsSuccessSeverConfirm = true;

        S_RECV_SYNC_PLAYER_DATA recvParam = _param as S_RECV_SYNC_PLAYER_DATA;

        Debug.Log("PlayerDataSync success SocialID : " + recvParam.PROTO_LLID);

        // Each data manager is set up from its own section of the reply; PLAYER and DEVELOPMENT
        // each take two sections, a base or core part and a fluctuating part.
        CValiableDataMgr.PLAYER.Init(
            recvParam.GET_PLAYER_BASE(),
            recvParam.GET_PLAYER_FLUCTUATE()
        );

        CValiableDataMgr.PARTY.Init(
            recvParam.GET_PARTY_CORE()
        );

        CValiableDataMgr.CONTAINER.Init(
            recvParam.GET_CONTAINER_CORE()
        );
        CValiableDataMgr.BASKET.Init(
            recvParam.GET_BASKET_CORE()
        );

        CValiableDataMgr.CHARACTER.Init(
            recvParam.GET_CHARACTER_CORE()
        );

        CValiableDataMgr.RECIPE.Init(
            recvParam.GET_RECIPE_CORE()
        );

        CValiableDataMgr.RECIPE_BOOK.Init(
            recvParam.GET_RECIPE_BOOK_CORE()
        );

        CValiableDataMgr.QUEST.Init(
            recvParam.GET_QUEST_CORE()
        );

        CValiableDataMgr.MIX.Init(
            recvParam.GET_MIX_CORE()
        );

        CValiableDataMgr.EVENT.Init(
            recvParam.GET_EVENT_CORE()
        );

        CValiableDataMgr.AREA.Init(
            recvParam.GET_AREA_CORE()
        );

        CValiableDataMgr.WORLD.Init(
            recvParam.GET_WORLD_CORE()
        );
        CValiableDataMgr.CUSTOMER.Init(
            recvParam.GET_CUSTOMER_CORE()
        );
        CValiableDataMgr.CUSTOMER_AVAILABLE.Init(
            recvParam.GET_CUSTOMER_AVAILABLE_CORE()
        );
        CValiableDataMgr.COSTUME_GALLERY.Init(
            recvParam.GET_COSTUME_GALLERY_CORE()
        );
        CValiableDataMgr.ITEM.Init(
            recvParam.GET_ITEM_CORE()
        );
        CValiableDataMgr.MONSTER.Init(
            recvParam.GET_MONSTER_CORE()
        );
        CValiableDataMgr.BUILDING.Init(
            recvParam.GET_BUILDING_CORE()
        );
        CValiableDataMgr.CHALLENGE.Init(
            recvParam.GET_CHALLENGE_CORE()
        );
        CValiableDataMgr.DEVELOPMENT.Init(
            recvParam.GET_DEVELOPMENT_CORE(),
            recvParam.GET_DEVELOPMENT_FLUCTUATE()
        );
        CValiableDataMgr.EVENT_CUSTOMER.Init(
            recvParam.GET_E_CUSTOMER_CORE()
        );
        CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.Init(
            recvParam.GET_E_CUSTOMER_AVAILABLE_CORE()
        );

        CValiableDataMgr.TIFANAS.Init(
            recvParam.GET_TIFANAS_CORE()
        );

        CValiableDataMgr.QPEXCHANGE.Init(
            recvParam.GET_QPEXCHANGE_CORE()
        );

        //ハント
        CValiableDataMgr.HUNT_REQUEST.Init(
            recvParam.GET_HUNT_REQUEST_CORE()
        );
        // Hunt rank, points, partition and the playing request ID are copied straight into CNetMgr
        // statics.
        CNetMgr.HUNT_RANK = recvParam.HUNT_RANK;
        CNetMgr.HUNT_POINT = recvParam.HUNT_POINT;
        CNetMgr.HUNT_PARTITION = recvParam.HUNT_PARTITION;
        CNetMgr.PLAYING_REQUEST_ID = recvParam.PLAYING_ID;
        // The banner list is cleared before it is refilled, so a repeated sync replaces banners
        // rather than appending to them.
        CNetMgr.TOP_BANNER.Clear();
        if(recvParam.TOP_BANNER.Length >0)
        {
            for(int i = 0;i < recvParam.TOP_BANNER.Length;i ++)
            {
                CNetMgr.TOP_BANNER.Add(recvParam.TOP_BANNER[i]);
            }
        }

		CNoahMgr.NoahSetGUID();

        return true;
    }


    /// <summary>
    /// Separates a transport failure from a server error. A null payload gives the generic
    /// loading-error message and the retryable CONNECTING kind. A non-null one turns its result
    /// code into a message through WebUtil.GetErrorString and is CRITICAL. Closing the dialog then
    /// either re-arms SYNC_PLAYER through ResetServerParams or reloads "Title".
    /// </summary>
    protected bool CB_PLAYERSYNC_FAILED( E_PROTO _proto, object _param )
    {
        string msg = string.Empty;

        if (_param == null) {
            msg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true );
            this.eServerError = E_SERVER_ERROR.CONNECTING;
        } else {
            S_RECV_SYNC_PLAYER_DATA recvParam = _param as S_RECV_SYNC_PLAYER_DATA;
            msg = WebUtil.GetErrorString( (int)E_PROTO.SYNC_PLAYER, recvParam.PROTO_RESULT );

            this.eServerError = E_SERVER_ERROR.CRITICAL;
        }

        // メッセージ表示
        this.serverDialogOK.OpenDialog( msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            (userID) =>
            {
                this.serverDialogOK.CloseDialog(
                    () =>{
                       if (this.eServerError == E_SERVER_ERROR.CONNECTING ){
                        this.ResetServerParams();
                       }
                       else{
                        // リトライ不可は起動からやり直しになるようにタイトルに戻す.(通信済となってしまっている物がある為）
                        Application.LoadLevel( "Title" );
                       }
                });
            });

        // Marks the wait as finished but unsuccessful, so UpdateWaitingServerData waits without
        // resending until the dialog is closed.
        this.IsEndWaitingServer =  true;
        this.IsSuccessSeverConfirm = false;

        Debug.Log( "PLAYERSYNC failure" );

        return true;
    }	


    /// <summary>
    /// Handles the name lookup reply. A 404 status or an empty entries list counts as a deleted
    /// name: it sets bMobageDeleteName and confirms only after the player closes the notice dialog.
    /// Otherwise the first entry's "data" string becomes the player name and confirmation is
    /// immediate. Only IsSuccessSeverConfirm is set here; IsEndWaitingServer is left as it is.
    /// </summary>
    protected bool CB_GET_PLAYER_NAME_S( E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param )
    {
        Debug.Log( "GET_PLAYER_NAME:Success" );

        LitJson.JsonData jsonData = _param as LitJson.JsonData;

        int statusCode = (int)jsonData["statusCode"];
        // Either condition alone is enough; when the status is 404, the entries count is not read.
        if( 404 == statusCode || jsonData["entries"].Count == 0)
        {
            Debug.Log( "GET_PLAYER_NAME:Name Not Found:" );

            this.bMobageDeleteName = true;

            string msg = CMessageManager.GetMessage( MSG_ID.SYSTEM_MOBAGE_NAME_DELETED, FONT_COLOR.NONE, true );
            this.serverDialogOK.OpenDialog( msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            (userID) =>
            {
                this.serverDialogOK.CloseDialog( 
                    () =>{
                        this.IsSuccessSeverConfirm = true;
                });
            });
        }
        else{
            string name = (string)jsonData["entries"][0]["data"];
            Debug.Log( "GET_PLAYER_NAME:name:" + name );

            // 名前セット
            CValiableDataMgr.PLAYER.SetPlayerName(name);

            this.IsSuccessSeverConfirm = true;
        }

        return true;
    }


    /// <summary>
    /// Follows the same retry-or-title choice as the other failure callbacks and also calls
    /// CMobageMgr.Instance.SetError in both branches. For a non-null parameter the message includes
    /// the command number and the description string. Unlike the others, it sets
    /// IsSuccessSeverConfirm to true straight away and never touches IsEndWaitingServer.
    /// </summary>
    protected bool CB_GET_PLAYER_NAME_F( E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param )
    {
        string msg = string.Empty;

        if (_param == null) {

            CMobageMgr.Instance.SetError();
            msg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true );
            this.eServerError = E_SERVER_ERROR.CONNECTING;

        } else {

            string description = _param as string;

            Debug.Log( "GET_PLAYER_NAME:Failure" );

            CMobageMgr.Instance.SetError();
            msg = CMessageManager.GetMessage( 
                MSG_ID.SYSTEM_MOBAGE_ERROR, 
                ((int)_cmd).ToString(),
                description );
            this.eServerError = E_SERVER_ERROR.CRITICAL;

        }


        // メッセージ表示
        this.serverDialogOK.OpenDialog( msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            (userID) =>
            {
                this.serverDialogOK.CloseDialog(
                () =>{
                    if (this.eServerError == E_SERVER_ERROR.CONNECTING ){
                        this.ResetServerParams();
                    }
                    else{
	                	// リトライ不可は起動からやり直しになるようにタイトルに戻す.(通信済となってしまっている物がある為）
	                    Application.LoadLevel( "Title" );
	                }

                });
            });

        this.IsSuccessSeverConfirm = true;

        return true;
    }


    // フレンド

    protected bool CB_FRIEND_LIST_SUCCESS( E_PROTO _proto, object _param )
    {
        // FRIEND is set up only when the reply lists at least one friend ID; with an empty list,
        // whatever FRIEND held before is left untouched.
        S_RECV_FRIEND_LIST_DATA recvParam = _param as S_RECV_FRIEND_LIST_DATA;

        if( 0 < recvParam.FRIEND_LIST_FRIEND_ID.Length ){
            CValiableDataMgr.FRIEND.Init( recvParam );
        }

        this.IsEndWaitingServer = true;
        this.IsSuccessSeverConfirm = true;

        Debug.Log( "FRIEND_LIST success" );

        return true;
    }


    /// <summary>
    /// Same error handling as CB_PLAYERSYNC_FAILED, for FRIEND_LIST; after a retryable failure,
    /// closing the dialog makes UpdateWaitingServerFriend resend.
    /// </summary>
    protected bool CB_FRIEND_LIST_FAILED( E_PROTO _proto, object _param )
    {
        string msg = string.Empty;

        if (_param == null) {
            msg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true );
            this.eServerError = E_SERVER_ERROR.CONNECTING;
        } else {
            S_RECV_FRIEND_LIST_DATA recvParam = _param as S_RECV_FRIEND_LIST_DATA;
            msg = WebUtil.GetErrorString( (int)E_PROTO.FRIEND_LIST, recvParam.PROTO_RESULT );

            this.eServerError = E_SERVER_ERROR.CRITICAL;
        }

        // メッセージ表示
        this.serverDialogOK.OpenDialog( msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            (userID) =>
            {
                this.serverDialogOK.CloseDialog(
                    () =>{
                       if (this.eServerError == E_SERVER_ERROR.CONNECTING ){
                        this.ResetServerParams();
                       }
                       else{
                        // リトライ不可は起動からやり直しになるようにタイトルに戻す.(通信済となってしまっている物がある為）
                        Application.LoadLevel( "Title" );
                       }
                });
            });

        this.IsEndWaitingServer =  true;
        this.IsSuccessSeverConfirm = false;

        Debug.Log( "FRIEND_LIST failed" );

        return true;
    }		


    // プレゼント

    protected bool CB_PRESENT_LIST_SUCCESS( E_PROTO _proto, object _param )
    {
        // PRESENT is set up only for a non-empty PRESENT_TIME array, while the renew count is
        // stored every time.
        S_RECV_PRESENT_LIST_DATA recvParam = _param as S_RECV_PRESENT_LIST_DATA;

        if( 0 < recvParam.PRESENT_TIME.Length ){
            CValiableDataMgr.PRESENT.Init( recvParam );
        }
        
        CNetMgr.PRESENT_RENEW_COUNT = recvParam.PROTO_PRESENT;//本日の忘れ物取得可能回数
        
        this.IsEndWaitingServer = true;
        this.IsSuccessSeverConfirm = true;

        Debug.Log( "PRESENT_LIST success" );

        return true;
    }


    /// <summary>
    /// Same error handling as the other failure callbacks, for PRESENT_LIST; a retry resends from
    /// UpdateWaitingServerPresent.
    /// </summary>
    protected bool CB_PRESENT_LIST_FAILED( E_PROTO _proto, object _param )
    {
        string msg = string.Empty;

        if (_param == null) {
            msg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true );
            this.eServerError = E_SERVER_ERROR.CONNECTING;
        } else {
            S_RECV_PRESENT_LIST_DATA recvParam = _param as S_RECV_PRESENT_LIST_DATA;
            msg = WebUtil.GetErrorString( (int)E_PROTO.PRESENT_LIST, recvParam.PROTO_RESULT );

            this.eServerError = E_SERVER_ERROR.CRITICAL;
        }

        // メッセージ表示
        this.serverDialogOK.OpenDialog( msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            (userID) =>
            {
                this.serverDialogOK.CloseDialog(
                    () =>{
                       if (this.eServerError == E_SERVER_ERROR.CONNECTING ){
                        this.ResetServerParams();
                       }
                       else{
                        // リトライ不可は起動からやり直しになるようにタイトルに戻す.(通信済となってしまっている物がある為）
                        Application.LoadLevel( "Title" );
                       }
                });
            });

        this.IsEndWaitingServer =  true;
        this.IsSuccessSeverConfirm = false;

        Debug.Log( "PRESENT_LIST failed" );

        return true;
    }


    // 発生チェック

    protected bool CB_CHECK_EVENTREQUEST_SUCCESS( E_PROTO _proto, object _param )
    {
        // Rebuilds the event request links from scratch. The list is cleared and each party slot's
        // last delivered event ID is set to 0xFF before the reply is applied.
        S_RECV_CHECK_EVENTREQUEST_DATA recvParam = _param as S_RECV_CHECK_EVENTREQUEST_DATA;

        CGameData.eventRequestIDLinkList.Clear();
        for ( int i = 0; i < (int)CPartyData.MEMBER.NUM; i++ ){
            CGameData.GetPlayerData().SetLastDeliverEventID( (byte)0xFF, i );
        }

        // Pairs ID[i] with LINK[i], so LINK must be at least as long as ID. LINK[i] is also used
        // as the party slot index passed to SetLastDeliverEventID.
        for( int i = 0; i < recvParam.EVENT_REQUEST_ID_ID.Length; i++ ){
            CGameData.eventRequestIDLinkList.Add( new CGameData.CEventRequestIDLink( recvParam.EVENT_REQUEST_ID_ID[ i ], recvParam.EVENT_REQUEST_ID_LINK[ i ] ) );
            CGameData.GetPlayerData().SetLastDeliverEventID( (byte)recvParam.EVENT_REQUEST_ID_ID[ i ], recvParam.EVENT_REQUEST_ID_LINK[ i ] );
        }


        // For each entry whose type is DIVE, event point i is set to 0 on every character, where i
        // is the entry's position in the EP array. For example, EP = {other, DIVE} zeroes index 1
        // only. A null array skips this step.
        if( recvParam.EVENT_REQUEST_ID_EP != null ){
            for( int i = 0; i < recvParam.EVENT_REQUEST_ID_EP.Length; i++ ){
                if( recvParam.EVENT_REQUEST_ID_EP[ i ] == (int)CCharacterData.EVENT_POINT_TYPE.DIVE ){
                    for( int j = 0; j < CGameData.GetCharacterDataNum(); j++ ){
                        CGameData.GetCharacterData( j ).SetEventPoint( 0, i );
                    }
                }
            }
        }


        this.IsEndWaitingServer = true;
        this.IsSuccessSeverConfirm = true;

        Debug.Log( "CHECK_EVENTREQUEST success" );

        return true;
    }


    /// <summary>
    /// Same error handling as the other failure callbacks, for CHECK_EVENTREQUEST; a retry resends
    /// from UpdateWaitingServerChkEventRequest.
    /// </summary>
    protected bool CB_CHECK_EVENTREQUEST_FAILED( E_PROTO _proto, object _param )
    {
        string msg = string.Empty;

        if( _param == null ){
            msg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true );
            this.eServerError = E_SERVER_ERROR.CONNECTING;
        } else {
            S_RECV_CHECK_EVENTREQUEST_DATA recvParam = _param as S_RECV_CHECK_EVENTREQUEST_DATA;
            msg = WebUtil.GetErrorString( (int)E_PROTO.CHECK_EVENTREQUEST, recvParam.PROTO_RESULT );

            this.eServerError = E_SERVER_ERROR.CRITICAL;
        }

        // メッセージ表示
        this.serverDialogOK.OpenDialog( msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            (userID) =>
            {
                this.serverDialogOK.CloseDialog(
                    () =>{
                       if (this.eServerError == E_SERVER_ERROR.CONNECTING ){
                        this.ResetServerParams();
                       }
                       else{
                        // リトライ不可は起動からやり直しになるようにタイトルに戻す.(通信済となってしまっている物がある為）
                        Application.LoadLevel( "Title" );
                       }
                });
            });

        this.IsEndWaitingServer =  true;
        this.IsSuccessSeverConfirm = false;

        Debug.Log( "CHECK_EVENTREQUEST failed" );

        return true;
    }


    // 街づくり

    protected bool CB_UPDATE_EDIT_SUCCESS( E_PROTO _proto, object _param )
    {
        // Success only opens the gate; nothing is read from the reply.
        this.IsEndWaitingServer = true;
        this.IsSuccessSeverConfirm = true;

        Debug.Log( "TOWN success" );

        return true;
    }


    /// <summary>
    /// Same error handling as the other failure callbacks, for UPDATE_EDIT. A retry rebuilds and
    /// resends the payload, because the whole first-frame block of UpdateWaitingServerTown runs
    /// again.
    /// </summary>
    protected bool CB_UPDATE_EDIT_FAILED( E_PROTO _proto, object _param )
    {
        string msg = string.Empty;

        if (_param == null) {
            msg = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true );
            this.eServerError = E_SERVER_ERROR.CONNECTING;
        } else {
            S_RECV_UPDATE_EDIT_DATA recvParam = _param as S_RECV_UPDATE_EDIT_DATA;
            msg = WebUtil.GetErrorString( (int)E_PROTO.UPDATE_EDIT, recvParam.PROTO_RESULT );

            this.eServerError = E_SERVER_ERROR.CRITICAL;
        }

        // メッセージ表示
        this.serverDialogOK.OpenDialog( msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            (userID) =>
            {
                this.serverDialogOK.CloseDialog(
                    () =>{
                    	if (this.eServerError == E_SERVER_ERROR.CONNECTING ){
                            this.ResetServerParams();
	                    }
                        else{
                            // リトライ不可は起動からやり直しになるようにタイトルに戻す.(通信済となってしまっている物がある為）
                            Application.LoadLevel( "Title" );
                        }

				});
			});

        this.IsEndWaitingServer =  true;
        this.IsSuccessSeverConfirm = false;

        Debug.Log( "TOWN failed" );

        return true;
    }		


    /// <summary>
    /// Hides the loading gauge when this component is destroyed during play, so the gauge does not
    /// stay on screen. The step is skipped during application shutdown.
    /// </summary>
    void OnDestroy()
    {
        if( this.IsApplicationQuit == false ){
            // イベントで、このクラスが破棄されたら、ローディングを停止する.
            CUIRoot2DTop.Instance.GetUILoading().SetActive( false );
        }
    }


    /// <summary>
    /// Unity sends OnApplicationQuit before it destroys objects on quit, so the flag is already set
    /// when OnDestroy runs at that point.
    /// </summary>
    void OnApplicationQuit()
    {
        this.IsApplicationQuit = true;
    }
};
