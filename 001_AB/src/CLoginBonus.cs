/*
 * Shows the login bonus screen and then a chain of notices before handing over to the main menu.
 * Start picks the entry point from the static CNetMgr values left by the login: a pending bonus,
 * once the tutorial event value is at least 240, sends a LOGIN_BONUS request; otherwise the
 * apology dialog, friend point dialog or news web view opens directly. After the bonus animation
 * and dialog, SetNextState, called from the bonus button and from dialog close handlers, walks
 * through login prize, apology, friend point and web view screens in that priority. Closing the
 * web view sets WAITING, whose update switches to the main menu.
 */
using UnityEngine;

public class CLoginBonus : MonoBehaviour
{
	/// <summary>
	/// Result code from the LOGIN_BONUS request that CB_LOGIN_BONUS_FAILED handles without an error
	/// dialog.
	/// </summary>
	private const int N_ERR_NO_BONUS_THIS_TIME = 7;			// 補填受け取り済み。
	
	public enum E_STATE
	{
		INVALID = -1,

		WAITING_SERVER,			// サーバー処理
		WAITING,				// 待機中
		ANIME,					// ログインボーナスのアニメ
		DIALOG,					// ダイアログ
		TOTAL_DIALOG,
		APOLOGY_DIALOG,
		FP_DIALOG,
		WEB_VIEW,

		NUM,
	}

	private E_STATE _eState = E_STATE.INVALID;
	/// <summary>
	/// Each assignment raises bOnce and resets the server flags; the dialog states use eState only
	/// so that SetNextState knows which screen just ended.
	/// </summary>
	public E_STATE eState
	{
		get { return this._eState; }
		set
		{
			this._eState = value;
			bOnce = true;
			ResetServerParams();
		}
	}

	private bool bServerOnce	= true;
	public bool bOnce;

	public bool IsEndWaitingServer		= false;
	public bool IsSuccessSeverConfirm	= false;

	private E_SERVER_ERROR eServerError = E_SERVER_ERROR.CONNECTING;

	/// <summary>
	/// Replaced by the reply in CB_LOGIN_BONUS_SUCCESS; PRIZE_TABLE_ID and PRIZE_MESSAGE are both
	/// read at index currentPrizeTblID.
	/// </summary>
	private S_RECV_LOGIN_BONUS_DATA RecvLoginBonusData;	// 受け取ったログインボーナスデータ

	private CUILoginBonus uiLoginBonus;

	private CUIUtl.CUIMsgDialogOK serverDialogOK;
	private WebViewManager webViewManager;

	/// <summary>
	/// Index into PRIZE_TABLE_ID of the prize being shown; searches for the next prize start just
	/// after it.
	/// </summary>
	private int currentPrizeTblID	= 0;	// 現在のプレゼントテーブルID
	/// <summary>
	/// Index into CNetMgr.PRIZE_APOLOGY of the message being shown; set to -1 once all of them have
	/// been shown.
	/// </summary>
	private int currentApologyStrID	= 0;	// 現在のアポロジー文字列ID

	public void ResetServerParams()
	{
		IsEndWaitingServer		= false;
		IsSuccessSeverConfirm	= false;

		eServerError			= E_SERVER_ERROR.CONNECTING;
		bServerOnce				= true;
	}

	// 初めだけ呼ばれる
	void Awake()
	{
		// Lets the scene run when the startup sequence has not initialized the shared systems.
		if ( CSystem.IsInitialized() == false )
		{
			CSystem.Initialize();
			CAssetBundleURLManager.Initialize();
			CGameData.Initialize();
		}

		// Starts the black fade with zero duration; later paths start it again with 0.3 seconds.
		CFade.Instance.StartFade( Color.black, false, 0.0f );
	}

	void Start()
	{
		RecvLoginBonusData	= new S_RECV_LOGIN_BONUS_DATA();
		serverDialogOK		= new CUIUtl.CUIMsgDialogOK();
		webViewManager		= new WebViewManager();
		

		uiLoginBonus = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.LOGIN_BONUS ) as CUILoginBonus;

		uiLoginBonus.callbackOnClickFunc = UILoginBonusOnClick;

		int eventdata = CGameData.GetEventData().GetValue(DefsConst.EVENT_VALUE_TUTORIAL_ID);
		// The bonus request is made only when this event value is at least 240; below that, the
		// notice paths are used even if a bonus is pending.
		bool isLoginBonusOpen = eventdata >= 240 ? true : false;

		if ( CNetMgr.LOGIN_BONUS && isLoginBonusOpen)
		{
			CUILoginBonus.Description descriptionParam = new CUILoginBonus.Description( "01_caption_00" );
			uiLoginBonus.Create( descriptionParam );

			// Cleared so the bonus request is not repeated when this scene loads again.
			CNetMgr.LOGIN_BONUS			= false;

			// Only this path talks to the server; its fade starts in SetLoginBonus after the
			// reply.
			eState = E_STATE.WAITING_SERVER;
		}
		else if ( CNetMgr.PRIZE_APOLOGY != null )
		{
			// Apology messages from the login take precedence over friend point and news notices.
			CUILoginBonus.Description descriptionParam = new CUILoginBonus.Description( "お知らせ" );
			uiLoginBonus.Create( descriptionParam );

			OpenApologyDialog();
			CFade.Instance.StartFade( Color.black, true, 0.3f );
		}
		else if ( 0 < CNetMgr.FRIEND_INFO_NUM || 0 < CNetMgr.FRIEND_INFO_POINT )
		{
			CUILoginBonus.Description descriptionParam = new CUILoginBonus.Description( "お知らせ" );
			uiLoginBonus.Create( descriptionParam );

			OpenFPDialog();
			CFade.Instance.StartFade( Color.black, true, 0.3f );
		}
		else
		{
			CUILoginBonus.Description descriptionParam = new CUILoginBonus.Description( "お知らせ" );
			uiLoginBonus.Create( descriptionParam );

			// Passes false for the header, unlike the calls made after a dialog chain, which pass
			// true.
			OpenWebView(false);

			CFade.Instance.StartFade( Color.black, true, 0.3f );
		}
	}

	void Update()
	{
		// The dialog and web view states do nothing per frame; they advance only through button
		// and dialog callbacks.
		switch ( eState )
		{
			case E_STATE.WAITING_SERVER:		UpdateWaitingServer();		break;
			case E_STATE.WAITING:				UpdateWaiting();			break;
			case E_STATE.ANIME:					UpdateLoginBonus();			break;
			case E_STATE.DIALOG:												break;
			case E_STATE.TOTAL_DIALOG:											break;
			case E_STATE.APOLOGY_DIALOG:										break;
			case E_STATE.FP_DIALOG:												break;
			case E_STATE.WEB_VIEW:												break;

			default:	Debug.LogError( "エラー" + eState );	break;
		}

		// The bonus UI is updated every frame whatever the state.
		uiLoginBonus.Update();
	}

	//アプリケーションが閉じ始める前、強制終了、シーン遷移時など
	private void OnApplicationQuit()
	{
		webViewManager.Hide();

	}

	//アプリケーション中断時、中断解除時のコール
	void OnApplicationPause( bool pauseStatus )
	{
		// The web view is hidden while the app is paused and shown again on resume.
		if ( pauseStatus )
		{
			webViewManager.Hide();

		}
		else
		{
			webViewManager.Show();

		}
	}

	//*******************************************************

	// 更新
	void UpdateWaitingServer()
	{
		if ( bOnce )
		{
			bOnce = false;
		}

		if ( bServerOnce )
		{
			CProtocolMgr.RegCallBack(E_PROTO.LOGIN_BONUS, CB_LOGIN_BONUS_SUCCESS, CB_LOGIN_BONUS_FAILED);
			JSONPack Send = new JSONPack();
			CProtocolMgr.Send(E_PROTO.LOGIN_BONUS, Send);
			bServerOnce = false;
		}

		// The success callback also moves to ANIME through SetLoginBonus, and that assignment
		// clears both flags.
		if ( IsEndWaitingServer && IsSuccessSeverConfirm )
		{
			eState = E_STATE.WAITING;
		}
		else
		{

		}
	}

	private void UpdateWaiting()
	{
        // Until the main menu is active this starts its title and returns; after that the main
        // menu is asked to change to MM_MAIN on each frame this state lasts.
        if ( CSingleton<CMainMenuManager>.Instance.isMainMenu() == false )
        {
            CSingleton<CMainMenuManager>.Instance.StartMainMenuTitle();
            return;
        }


		CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_MAIN );
	}

	private void UpdateLoginBonus()
	{
		// Waits for the bonus animation to finish before opening the day's bonus dialog.
		if ( uiLoginBonus.IsActiveAnime() == false )
		{
			OpenLoginBonusDialog();
		}
	}

	private void SetLoginBonus()
	{
		eState = E_STATE.ANIME;

		uiLoginBonus.SetLoginBonus( RecvLoginBonusData.LOGIN_BONUS_TODAY_ID );

		// 今回UI画面遷移がないのでフェードアウトを入れておく
		CFade.Instance.StartFade( Color.black, true, 0.3f );
	}

	private void OpenLoginBonusDialog()
	{
		eState = E_STATE.DIALOG;

		int prizeId = RecvLoginBonusData.LOGIN_BONUS_TODAY_ID;
		// The day shown is the zero-based bonus ID plus one, so ID 0 reads as day 1; the text
		// comes from the fixed login bonus data for the same ID.
		uiLoginBonus.OpneLoginBonusDialog( CMessageManager.GetMessage( MSG_ID.SYSTEM_LOGINBONUS_DAYCOUNT, prizeId + 1 ), CGameData.GetFixedLoginBonusData( prizeId ).message );
	}

	// 報酬ダイアログ
	private void SetNextState()
	{
		// Each flag allows one kind of screen depending on the state just finished, and the checks
		// at the end open the first allowed one that has something to show, in the order login
		// prize, apology, friend point, web view.
		bool isTotalDialog		= false;	// トータルダイ
		bool isApologyDialog	= false;	// アポロジー
		bool isFPDialog			= false;	// フレンドポイント
		bool isWebView			= false;	// WEBVIEW

		switch ( eState )
		{
			case E_STATE.DIALOG:
			{
				isTotalDialog	= true;	
				isApologyDialog	= true;
				isFPDialog		= true;
				isWebView		= true;
				currentPrizeTblID = 0;
				break;
			}

			case E_STATE.TOTAL_DIALOG:
			{
				// Looks for another LOGIN prize after the current one; with none left, the apology
				// and later screens become the candidates.
				int nextPrizeTblID = GetNextPrizeTblID( DefsFixEnum.E_FIX_DEFS_PRIZE.LOGIN );
				if ( 0 <= nextPrizeTblID )
				{
					isTotalDialog = true;
					currentPrizeTblID = nextPrizeTblID;
				}
				
				// おわびが異常に遅いので、次のシーンにいくために強制的に実行する
				isApologyDialog = true;

				isFPDialog = true;
				isWebView = true;
				break;
			}

			case E_STATE.APOLOGY_DIALOG:
			{
				// 起動時帰ってきているおわび
				if ( CNetMgr.PRIZE_APOLOGY != null )
				{
					// Moves to the next login apology message; e.g. with two messages, index 0
					// goes to 1 and shows it, and the next click reaches 2, clears PRIZE_APOLOGY
					// and falls through to the table apologies.
					++currentApologyStrID;
					if ( currentApologyStrID < CNetMgr.PRIZE_APOLOGY.Length )
					{
						isApologyDialog = true;
					}
					else
					{
						currentApologyStrID = -1;
						CNetMgr.PRIZE_APOLOGY = null;
						// Stepping back one makes the search below start at the current index
						// rather than after it.
						--currentPrizeTblID;
					}
				}
				
				if ( CNetMgr.PRIZE_APOLOGY == null )
				{
					// 通常のおわび
					int nextPrizeTblID = GetNextPrizeTblID( DefsFixEnum.E_FIX_DEFS_PRIZE.APOLOGY );
					if ( 0 <= nextPrizeTblID )
					{
						isApologyDialog = true;
						currentPrizeTblID = nextPrizeTblID;
					}
				}

				isFPDialog = true;
				isWebView = true;
				break;
			}

			case E_STATE.FP_DIALOG:
			{
				isWebView = true;
				break;
			}

			case E_STATE.WEB_VIEW:
			{
				// Closing the news page ends the chain; WAITING then hands over to the main menu.
				webViewManager.EndWebView();
				eState = E_STATE.WAITING;
				break;
			}

			default:
			break;
		}

		if ( isTotalDialog == true && IsPrize( DefsFixEnum.E_FIX_DEFS_PRIZE.LOGIN ) == true )
		{
			// Coming from another state, the index jumps to the first LOGIN entry; e.g. for a
			// table APOLOGY, LOGIN, LOGIN it becomes 1.
			if ( eState != E_STATE.TOTAL_DIALOG )
			{
				for ( int i = 0; i < RecvLoginBonusData.PRIZE_TABLE_ID.Length; ++i )
				{
					Debug.Log ( "i:" + i + " id:" + RecvLoginBonusData.PRIZE_TABLE_ID[i] );
					if ( RecvLoginBonusData.PRIZE_TABLE_ID[i] == (int)DefsFixEnum.E_FIX_DEFS_PRIZE.LOGIN )
					{
						currentPrizeTblID = i;
						break;
					}
				}
			}

			OpenTotalDialog();
		}
		else if ( isApologyDialog == true && ( IsPrize( DefsFixEnum.E_FIX_DEFS_PRIZE.APOLOGY ) == true || CNetMgr.PRIZE_APOLOGY != null ) )
		{
			// The table search is skipped while already in APOLOGY_DIALOG, so the index chosen in
			// the switch is kept.
			if ( eState != E_STATE.APOLOGY_DIALOG && IsPrize( DefsFixEnum.E_FIX_DEFS_PRIZE.APOLOGY ) == true )
			{
				for ( int i = 0; i < RecvLoginBonusData.PRIZE_TABLE_ID.Length; ++i )
				{
					Debug.Log ( "i:" + i + " id:" + RecvLoginBonusData.PRIZE_TABLE_ID[i] );
					if ( RecvLoginBonusData.PRIZE_TABLE_ID[i] == (int)DefsFixEnum.E_FIX_DEFS_PRIZE.APOLOGY )
					{
						currentPrizeTblID = i;
						break;
					}
				}
			}

			OpenApologyDialog();
		}
		else if ( isFPDialog == true && ( 0 < CNetMgr.FRIEND_INFO_NUM || 0 < CNetMgr.FRIEND_INFO_POINT ) )
		{
			OpenFPDialog();
		}
		else if ( isWebView == true )
		{
			OpenWebView(true);
		}
	}

	private void UILoginBonusOnClick( int userID )
	{
		if ( userID == (int)CUILoginBonus.E_USER_ID.BUTTON )
		{
			SetNextState();
		}
	}

	// 報酬ダイアログ
	//----------------------------------------------------------
	private bool IsPrize( DefsFixEnum.E_FIX_DEFS_PRIZE prizeType )
	{
		// A missing reply or table asserts and reports no prize.
		if ( RecvLoginBonusData == null || RecvLoginBonusData.PRIZE_TABLE_ID == null )
		{
			Global.Assert( false );
			return false;
		}

		foreach ( int data in RecvLoginBonusData.PRIZE_TABLE_ID )
		{
			if ( data == (int)prizeType )
			{
				return true;
			}
		}

		return false;
	}

	private int GetNextPrizeTblID( DefsFixEnum.E_FIX_DEFS_PRIZE prizeType )
	{
		if ( RecvLoginBonusData == null || RecvLoginBonusData.PRIZE_TABLE_ID == null)
		{
			return -1;
		}

		// Searches strictly after currentPrizeTblID; e.g. for a table LOGIN, APOLOGY, LOGIN with
		// current 0, LOGIN gives 2, APOLOGY gives 1, and -1 means none is left.
		for ( int i = currentPrizeTblID + 1; i < RecvLoginBonusData.PRIZE_TABLE_ID.Length; ++i )
		{
			if ( RecvLoginBonusData.PRIZE_TABLE_ID[i] == (int)prizeType )
			{
				return i;
			}
		}

		return -1;
	}

	// トータルダイアログ
	private void OpenTotalDialog()
	{
		eState = E_STATE.TOTAL_DIALOG;

		uiLoginBonus.HideDialog();

		string prizeMes = RecvLoginBonusData.PRIZE_MESSAGE[ currentPrizeTblID ];
		CMessageManager.ReplaceColor( ref prizeMes );

		CSoundManager.Instance.PlaySE( SE_ID.GET_SOMETHING01 );
		serverDialogOK.OpenDialog( prizeMes, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, ( int userID ) =>
		{
			serverDialogOK.CloseDialog( () =>
			{
				SetNextState();
			}, true );
		} );
        CUIScreenMask.SetActive( false );
    }

	// アポロジーダイアログ
	private void OpenApologyDialog()
	{
		eState = E_STATE.APOLOGY_DIALOG;

		uiLoginBonus.HideDialog();

		string prizeMes = string.Empty;
		if ( CNetMgr.PRIZE_APOLOGY != null )
		{
			// While login apology messages remain they are shown in order; otherwise the message
			// of the current prize table entry is used.
			prizeMes = CNetMgr.PRIZE_APOLOGY[ currentApologyStrID ];
		}
		else
		{
			prizeMes = RecvLoginBonusData.PRIZE_MESSAGE[ currentPrizeTblID ];
		}

		CMessageManager.ReplaceColor( ref prizeMes );

		serverDialogOK.OpenDialog( prizeMes, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, ( int userID ) =>
		{
			serverDialogOK.CloseDialog( () =>
			{
				SetNextState();
			}, true );
		} );
        CUIScreenMask.SetActive( false );
    }

	// FPダイアログ
	private void OpenFPDialog()
	{
		eState = E_STATE.FP_DIALOG;

		uiLoginBonus.HideDialog();

		CSoundManager.Instance.PlaySE( SE_ID.GET_SOMETHING01 );
		// The friend count and points fill the message; closing it opens the web view directly
		// instead of going through SetNextState.
		serverDialogOK.OpenDialog( CMessageManager.GetMessage( MSG_ID.SYSTEM_FRIEND_POINT_GET, CNetMgr.FRIEND_INFO_NUM, CNetMgr.FRIEND_INFO_POINT ), CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, ( int userID ) =>
		{
			serverDialogOK.CloseDialog( () =>
			{
				OpenWebView(true);
			}, true );
		} );
        CUIScreenMask.SetActive( false );
    }


	// WEVVIEW
	private void OpenWebView( bool bHeader )
	{
		eState = E_STATE.WEB_VIEW;

		//--LLIDをパラメータに渡すお知らせURL

		CFixedURLData fixedUrlData= CGameData.GetFixedURLData((int)URL.NEWS);
		// The login ID is appended as an LLID query parameter to the fixed NEWS URL.
		webViewManager.StartWebView( fixedUrlData.url + "?LLID=" + CConnectionMgr.Instance.LOGIN_ID , 176.0f, 244.0f, 10.0f, 10.0f );

		uiLoginBonus.SetWebViewNews( bHeader );
	}

	//--------サーバー通信のコールバック------------------------
	protected bool CB_LOGIN_BONUS_SUCCESS( E_PROTO _proto, object _param )
	{
		IsEndWaitingServer		= true;
		IsSuccessSeverConfirm	= true;

		// The reply replaces the empty data object made in Start; its PROTO_PRESENT count goes to
		// CNetMgr for other screens.
		RecvLoginBonusData = _param as S_RECV_LOGIN_BONUS_DATA;

		CNetMgr.PRESENT_RENEW_COUNT = RecvLoginBonusData.PROTO_PRESENT;

		SetLoginBonus();

		return true;
	}


	protected bool CB_LOGIN_BONUS_FAILED( E_PROTO _proto, object _param )
	{
		string errorMsg = string.Empty;

		if ( _param == null )
		{
			errorMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR );
			eServerError = E_SERVER_ERROR.CONNECTING;
		}
		else
		{
			S_RECV_LOGIN_BONUS_DATA Recv = _param as S_RECV_LOGIN_BONUS_DATA;
			// This code means the bonus was already received: no message is set, so no dialog
			// opens, and the main menu title is started instead.
			if ( Recv.PROTO_RESULT == N_ERR_NO_BONUS_THIS_TIME )
			{
				eServerError = E_SERVER_ERROR.NO_BONUS;
                CSingleton<CMainMenuManager>.Instance.StartMainMenuTitle();
			}
			else
			{
				errorMsg = WebUtil.GetErrorString( (int)E_PROTO.LOGIN_BONUS, Recv.PROTO_RESULT );
				eServerError = E_SERVER_ERROR.CRITICAL;
			}
		}

		// Only the connection and critical cases set a message, so only they open the dialog,
		// whose close either re-arms the request or loads Title.
		if ( string.Empty != errorMsg )
		{
			serverDialogOK.OpenDialog( errorMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, ( int userID ) =>
			{
				serverDialogOK.CloseDialog( () =>
				{
					if ( eServerError == E_SERVER_ERROR.CONNECTING )
					{
						ResetServerParams();
					}
					else
					{
						Application.LoadLevel("Title");
					}
				}, true );
			} );
		}

		// End true with success false keeps WAITING_SERVER from advancing or resending until
		// ResetServerParams re-arms it.
		IsEndWaitingServer		= true;
		IsSuccessSeverConfirm	= false;

		Debug.Log ( "LOGINBONUS failure" );
 
		return true;
	}


    private enum E_SERVER_ERROR
    {
        CONNECTING = 0,
        CRITICAL,
        NO_BONUS
    }

}

//=============================================================================
/**
 *	end of file
 */
//=============================================================================
