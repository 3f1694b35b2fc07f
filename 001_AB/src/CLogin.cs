/*
 * Drives the startup sequence from Update as a state machine: it initializes asset bundle URLs and
 * game data, loads message, sound effect and voice data, checks the user with the server, then
 * logs in and fades into the SyncPlayer scene. Every assignment to eState clears the server flags
 * and re-arms bServerOnce, so each state's update method runs its start step once and then polls
 * IsEndWaitingServer and IsSuccessSeverConfirm each frame. Local loading steps set both flags
 * themselves, while the two server steps wait for the callbacks at the end of the class. A server
 * failure opens a dialog that either re-arms the request or returns to the Title scene.
 */
using UnityEngine;

public class CLogin : MonoBehaviour
{
	/// <summary>
	/// Set by the failure callbacks and read when their dialog closes: CONNECTING retries the
	/// current request, CRITICAL loads the Title scene.
	/// </summary>
	private E_SERVER_ERROR eServerError = E_SERVER_ERROR.CONNECTING;

	public enum E_STATE
	{
		INVALID = -1,

		WAITING_INIT_ASSET_BUNDLE_URL,		// AssetBundleのURL初期化。
		WAITING_INITIALIZE_DATA,		// 各データ初期化。
		WAITING_LOAD_MESSAGE_DATA,		// メッセージデータ読込み。
		WAITING_LOAD_SE_DATA,			// SEデータ読込み。
		WAITING_LOAD_VOICE_DATA,		// ボイスデータ読込み。
		WAITING_SERVER_CHECK_USER,
		WAITING_SERVER_LOGIN,			// サーバーにログイン。
		NEXT_SCENE,
		END,

		NUM,
	}

	private E_STATE _eState = E_STATE.INVALID;
	/// <summary>
	/// Setting the state, even to the same value, raises bOnce and calls ResetServerParams, so the
	/// new state starts its work afresh on its next update.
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

	/// <summary>
	/// True until the current state has run its one-time start step; each update method clears it
	/// and ResetServerParams re-arms it.
	/// </summary>
	private bool	bServerOnce					= true;
	public bool		bOnce;

	/// <summary>
	/// A state advances only when both flags are true, so a failure (end true, success false) holds
	/// it in place.
	/// </summary>
	public bool		IsEndWaitingServer			= false;
	public bool		IsSuccessSeverConfirm		= false;

	private CUIUtl.CUIMsgDialogOK serverDialogOK	= new CUIUtl.CUIMsgDialogOK();

	private void ResetServerParams()
	{
		IsEndWaitingServer		= false;
		IsSuccessSeverConfirm	= false;

		eServerError			= E_SERVER_ERROR.CONNECTING;

		bServerOnce				= true;
	}

	// 初期化。
	void Start()
	{
		// The loading indicator stays in connecting mode through startup; the failure callbacks
		// hide it.
		CUIRoot2DTop.Instance.GetUILoading().SetActive(true);
		CUIRoot2DTop.Instance.GetUILoading().SetType(CUILoadingController.TYPE.CONNECTING);

		eState = E_STATE.WAITING_INIT_ASSET_BUNDLE_URL;
		ResetServerParams();
	}

	// 更新。
	void Update()
	{
		switch ( eState )
		{
			case E_STATE.WAITING_INIT_ASSET_BUNDLE_URL:		UpdateWaitingInitAssetBundleURL();	break;
			case E_STATE.WAITING_INITIALIZE_DATA:		UpdateWaitingInitializeData();		break;
			case E_STATE.WAITING_LOAD_MESSAGE_DATA:		UpdateWaitingLoadMessageData();		break;
			case E_STATE.WAITING_LOAD_SE_DATA:			UpdateWaitingLoadSEData();			break;
			case E_STATE.WAITING_LOAD_VOICE_DATA:		UpdateWaitingLoadVoiceData();		break;
			case E_STATE.WAITING_SERVER_CHECK_USER:		UpdateWaitingServerCheckUser();		break;
			case E_STATE.WAITING_SERVER_LOGIN:			UpdateWaitingServerLogin();			break;
			case E_STATE.NEXT_SCENE:					UpdateNextScene();					break;
			case E_STATE.END:							UpdateEnd();						break;

			default:	Debug.LogError( "エラー" + eState );	break;
		}
	}

	// アセットバンドルURL初期化更新。
	void UpdateWaitingInitAssetBundleURL()
	{
		CAssetBundleURLManager.Initialize();
		eState = E_STATE.WAITING_INITIALIZE_DATA;
	}

	// データ初期化更新。
	void UpdateWaitingInitializeData()
	{
		if ( bOnce )
		{
			bOnce = false;
		}

		// No server request is needed here, so both flags are set directly and the check below
		// passes on the first call.
		if ( bServerOnce )
		{
			IsEndWaitingServer		= IsSuccessSeverConfirm					= true;

			bServerOnce				= false;
		}

		if ( IsEndWaitingServer		&& IsSuccessSeverConfirm )
		{
			// A false return keeps the state, so SyncInitialize is tried again on the next frame.
			if ( CGameData.SyncInitialize() == true )
			{
				eState = E_STATE.WAITING_LOAD_MESSAGE_DATA;
			}
		}
		else
		{
			
		}
	}

	// メッセージデータ読込み更新。
	void UpdateWaitingLoadMessageData()
	{
		if ( bOnce )
		{
			bOnce = false;
		}

		if ( bServerOnce )
		{
			CMessageManager.StartLoading();

			IsEndWaitingServer		= IsSuccessSeverConfirm							= true;

			bServerOnce				= false;
		}

		if ( IsEndWaitingServer		&& IsSuccessSeverConfirm )
		{
			// WaitLoading returning false is taken as finished; FinishLoading runs before the
			// state moves on.
			if ( CMessageManager.WaitLoading() == false )
			{
				CMessageManager.FinishLoading();
				eState = E_STATE.WAITING_LOAD_SE_DATA;
			}
		}
		else
		{
			
		}
	}

	// SEデータ読込み更新。
	void UpdateWaitingLoadSEData()
	{
		if ( bOnce )
		{
			bOnce = false;
		}

		if ( bServerOnce )
		{
			CSoundManager.StartLoading();

			IsEndWaitingServer		= IsSuccessSeverConfirm							= true;

			bServerOnce				= false;
		}

		if ( IsEndWaitingServer		&& IsSuccessSeverConfirm )
		{
			if ( CSoundManager.WaitLoading() == false )
			{
				CSoundManager.FinishLoading();
				eState = E_STATE.WAITING_LOAD_VOICE_DATA;
			}
		}
		else
		{
			
		}
	}

	// ボイスデータ読込み更新。
	void UpdateWaitingLoadVoiceData()
	{
		if ( bOnce )
		{
			bOnce = false;
		}

		if ( bServerOnce )
		{
			CSoundManager.StartLoadingVoice((int)CSoundManager.E_VOICE_TABLE.ID_0);

			IsEndWaitingServer		= IsSuccessSeverConfirm							= true;

			bServerOnce				= false;
		}

		if ( IsEndWaitingServer		&& IsSuccessSeverConfirm )
		{
			if ( CSoundManager.WaitLoadingVoice() == false )
			{
				CSoundManager.FinishLoadingVoice();
				eState = E_STATE.WAITING_SERVER_CHECK_USER;
			}
		}
		else
		{
			
		}
	}

	// ユーザー確認更新。
	void UpdateWaitingServerCheckUser()
	{
		if ( bOnce )
		{
			bOnce = false;
		}

		if ( bServerOnce )
		{
			// Callbacks are registered before sending so this request's reply reaches
			// CB_CHECK_USER_SUCCESS or CB_CHECK_USER_FAILED; the body sent is an empty JSONPack.
			CProtocolMgr.RegCallBack( E_PROTO.CHECK_USER, CB_CHECK_USER_SUCCESS, CB_CHECK_USER_FAILED );
			JSONPack Send = new JSONPack();
			CProtocolMgr.Send( E_PROTO.CHECK_USER, Send );
			bServerOnce				= false;
		}

		if ( IsEndWaitingServer && IsSuccessSeverConfirm )
		{
			eState = E_STATE.WAITING_SERVER_LOGIN;
		}
	}


	void UpdateWaitingServerLogin()
	{
		if ( bOnce )
		{
			bOnce = false;
		}

		if ( bServerOnce )
		{
			// An already signed-in connection skips the login request and loads the UserSetting
			// scene; the flags stay false, so this state does not reach NEXT_SCENE itself.
			bool isSignIn = CConnectionMgr.Instance.IsSignIn();
			if ( isSignIn)
			{
				ResetServerParams();

				Application.LoadLevel( "UserSetting" );

				bServerOnce = false;
				return;
			}
			else
			{

				CUIRoot2DTop.Instance.GetUILoading().SetActive(true);
				CUIRoot2DTop.Instance.GetUILoading().SetType(CUILoadingController.TYPE.CONNECTING);

				CProtocolMgr.RegCallBack(E_PROTO.LOG_IN, CB_LOGIN_SUCCESS, CB_LOGIN_FAILED);
				S_SEND_LOG_IN_DATA Send = new S_SEND_LOG_IN_DATA();

				Send.OS_ID = WebUtil.GetOSID();
				Send.DEVICE_UNIQUE = SystemInfo.deviceUniqueIdentifier;
				Send.DEVICE_MODEL = SystemInfo.deviceModel;
				Send.OPERATING_SYSTEM = SystemInfo.operatingSystem;

                // Reads back the ID that CB_CHECK_USER_SUCCESS stored when the check result was
                // nonzero.
                CConnectionMgr.Instance.LOGIN_ID = PlayerPrefsManager.GetPPString(CNetMgr.Instance.GetPPLoginIDString());
                
				CProtocolMgr.Send(E_PROTO.LOG_IN, Send);
				bServerOnce = false;

			}
		}

		if ( IsEndWaitingServer && IsSuccessSeverConfirm )
		{
			// UpdateNextScene waits for this fade to end before loading SyncPlayer.
			CFade.Instance.StartFade( Color.black, false, 0.3f );
			eState = E_STATE.NEXT_SCENE;
		}
	}

	void UpdateNextScene()
	{
		if ( CFade.Instance.IsFade() == false )
		{
            Application.LoadLevel( "SyncPlayer" );
			// END has an empty update, so the object idles until the scene change takes effect.
			eState = E_STATE.END;
		}
	}

	void UpdateEnd()
	{
	}

	//--------サーバー通信のコールバック------------------------
	protected bool CB_CHECK_USER_SUCCESS( E_PROTO _proto, object _param )
	{
		S_RECV_CHECK_USER_DATA Recv = _param as S_RECV_CHECK_USER_DATA;
		Debug.Log ( "CHECK_USER : " + Recv.RESULT );

		
		// Any nonzero RESULT counts as a known user, and only then is the returned PROTO_LLID
		// saved under the login ID key.
		CConnectionMgr.Instance.USER_CHECK = ( Recv.RESULT != 0 ) ? true : false;

		// LLIDを保存
		if (Recv.RESULT != 0 )
		{
			PlayerPrefsManager.SetPPString(CNetMgr.Instance.GetPPLoginIDString(),Recv.PROTO_LLID);
		}

 
		IsEndWaitingServer = true;
		IsSuccessSeverConfirm = true;

		return true;
	}

	protected bool CB_CHECK_USER_FAILED( E_PROTO _proto, object _param )
	{
		string errorMsg = string.Empty;

		// A null parameter is treated as a connection problem that can be retried; a returned
		// reply is treated as a server error that sends the user back to Title.
		if ( _param == null )
		{
			errorMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR );
			eServerError = E_SERVER_ERROR.CONNECTING;
		}
		else
		{
			S_RECV_LOG_IN_DATA Recv = _param as S_RECV_LOG_IN_DATA;
			errorMsg = WebUtil.GetErrorString( (int)E_PROTO.CHECK_USER, Recv.PROTO_RESULT );
			eServerError = E_SERVER_ERROR.CRITICAL;
		}

		// The retry or Title choice is made only when the player closes the dialog; until then the
		// flags hold the state in place.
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

		// With bServerOnce already false, the state waits here without resending until the
		// dialog's ResetServerParams re-arms it.
		IsEndWaitingServer		= true;
		IsSuccessSeverConfirm	= false;

		CFade.Instance.StartFade( Color.black, true, 0.3f );
		// Hides the loading indicator while the error dialog is shown.
		CUIRoot2DTop.Instance.GetUILoading().SetActive(false);
		
		Debug.Log ( "CHECK_USER failure" );
		
		return true;
	}

	protected bool CB_LOGIN_SUCCESS( E_PROTO _proto, object _param )
	{
		S_RECV_LOG_IN_DATA Recv = _param as S_RECV_LOG_IN_DATA;
		Debug.Log ( "LOGIN success SocialID : " + Recv.PROTO_LLID );
        
        // Stores the login ID with the returned timestamp and random value; the rest of the reply
        // goes into static CNetMgr fields that CLoginBonus reads.
        CConnectionMgr.Instance.SetLoginID( Recv.PROTO_LLID, Recv.LG_TIMESTAMP, Recv.LG_RAND );
		CValiableDataMgr.PLAYER.SetFriendID( Recv.FID );

		CNetMgr.FRIEND_INFO_NUM   = Recv.FRIEND_POINT_INFO_NUM;
		CNetMgr.FRIEND_INFO_POINT = Recv.FRIEND_POINT_INFO_POINT;
		CNetMgr.LOGIN_BONUS       = Recv.IS_LOGINBONUS;
		// An empty PRIZE_APOLOGY array leaves the earlier value in place; CLoginBonus treats a
		// non-null value as messages to show.
		if ( Recv.PRIZE_APOLOGY.Length > 0 )
		{
			CNetMgr.PRIZE_APOLOGY = Recv.PRIZE_APOLOGY;
		}
		CNetMgr.LIMITED_SHOP_FLAG = Recv.LIMITED_SHOP_FLAG;
		if ( Recv.ENTRY_TIME == null )
		{
		}
		else
		{
			CNetMgr.ENTRY_TIME = STimeStamp.Parse( Recv.ENTRY_TIME );
		}

		IsEndWaitingServer = true;
		IsSuccessSeverConfirm = true;

		return true;
	}

	protected bool CB_LOGIN_FAILED( E_PROTO _proto, object _param )
	{
		string errorMsg = string.Empty;

		// Same handling as CB_CHECK_USER_FAILED, with LOG_IN used to look up the error text.
		if ( _param == null )
		{
			errorMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR );
			eServerError = E_SERVER_ERROR.CONNECTING;
		}
		else
		{
			S_RECV_LOG_IN_DATA Recv = _param as S_RECV_LOG_IN_DATA;
			errorMsg = WebUtil.GetErrorString( (int)E_PROTO.LOG_IN, Recv.PROTO_RESULT );
			eServerError = E_SERVER_ERROR.CRITICAL;
		}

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

		IsEndWaitingServer = true;
		IsSuccessSeverConfirm = false;

		CFade.Instance.StartFade( Color.black, true, 0.3f );
		CUIRoot2DTop.Instance.GetUILoading().SetActive(false);

		Debug.Log ( "LOGIN failure" );

		return true;
	}


    private enum E_SERVER_ERROR
    {
        CONNECTING = 0,
        CRITICAL
    }

}

//=============================================================================
/**
*	end of file
*/
//=============================================================================
