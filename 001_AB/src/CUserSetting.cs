/*
 * Runs the player-name screen as a state machine stepped from Update. Start hides the loading
 * overlay, starts a 0.3-second black fade, enters INPUT_NAME and reads whether this is a first
 * sign-in or a rename. The keyboard callback accepts a name of at most 6 characters and moves on
 * to an NG-word check through CMobageMgr, then to a SIGN_IN or NAME_CHANGE request to the game
 * server. Server callbacks report back through IsEndWaitingServer and IsSuccessSeverConfirm, or
 * through an error dialog whose close handler retries, returns to input or goes back to the title.
 * Each assignment to eState re-arms the once-only setup flags.
 */
using UnityEngine;

public class CUserSetting : MonoBehaviour
{
	public enum COMMAND
	{
		CONFIRMATION		= 1000,
		RETURN				= 1001,
		YES					= 1002,
		NO					= 1003,
	};

	/// <summary>
	/// Cleared when a name-rejection dialog returns to input. UpdateWaitingServer only acts on a
	/// finished request while this is true, and the next eState assignment sets it back to true.
	/// </summary>
	private bool bOnceStateChange = true;
	/// <summary>
	/// Set by every eState assignment. Each state's update clears it on its first frame so its
	/// one-time setup runs once.
	/// </summary>
	public bool bOnce = false;

	public enum E_STATE
	{
		INVALID = -1,
		INPUT_NAME,
		WAITING_SERVER_MOBAGE,
		WAITING_SERVER,
		NEXT_SCENE,
		RETURN_TITLE,
		END,
		NUM,
	};
	public enum E_SERVER_ERROR
	{
		CONNECTING,
		CRITICAL,
		NAME_INVALID,
	};

	/// <summary>
	/// Armed when the server params reset. Each waiting state sends its request once and then
	/// clears the flag, so re-arming it makes the current state send again on its next frame.
	/// </summary>
	private bool bServerOnce = true;

	/// <summary>
	/// Written by the game-server callbacks. IsEndWaitingServer marks that a reply arrived and
	/// IsSuccessSeverConfirm whether it succeeded; failure callbacks set the first to true and the
	/// second to false.
	/// </summary>
	public bool IsEndWaitingServer = false;
	public bool IsSuccessSeverConfirm = false;

	private E_STATE _eState = E_STATE.INVALID;
	private E_SERVER_ERROR eServerError = E_SERVER_ERROR.CONNECTING;

	// 名前閲覧用
	private string inputString = string.Empty;

	// ソフトウェアキーボード関連
	CUIScreenKeyboardInput parts = null;

	// 確認ダイアログ
	private CUIUtl.CUIMsgDialogOK serverDialogOK = new CUIUtl.CUIMsgDialogOK();
	/// <summary>
	/// true takes the sign-in path: a SIGN_IN request, then the SyncPlayer scene. false takes the
	/// rename path: a NAME_CHANGE request, then the main menu rename.
	/// </summary>
	private bool signIn = true;

	//=======================================================================================================
	// 状態
	//=======================================================================================================
	public E_STATE eState
	{
		get
		{
			return _eState;
		}
		set
		{
			// Assigning the same state again also restarts its once-only setup, because bOnce and
			// the server params are reset whatever the old value was.
			_eState = value;
			// 初期化
			bOnce = true;
			ResetServerParams();
		}
	}

	public void ResetServerParams()
	{
		bOnceStateChange = true;
		IsEndWaitingServer = false;
		IsSuccessSeverConfirm = false;
		eServerError = E_SERVER_ERROR.CONNECTING;
		bServerOnce = true;
	}

	void Start()
	{
		// ロード画面を非表示にする
		CUIRoot2DTop.Instance.GetUILoading().SetActive(false);

		// アプリ起動時にフェードアウト
		CFade.Instance.StartFade(Color.black, true, 0.3f);

		eState = E_STATE.INPUT_NAME;
		ResetServerParams();

		// Read once at start. Every later choice between sign-in and rename uses this cached
		// value.
		signIn = CConnectionMgr.Instance.IsSignIn();
	}

	void Update()
	{
		switch(eState)
		{
			// ユーザー名入力
			case E_STATE.INPUT_NAME:
				UpdateInputName();
				break;
			// サーバー側（Mobage）：入力された名前の確認

			case E_STATE.WAITING_SERVER_MOBAGE:
				UpdateWaitingServerMobage();
				break;
			// サーバー側（ゲームサーバ）：入力された名前の確認

			case E_STATE.WAITING_SERVER:
				UpdateWaitingServer();
				break;
			// 次のシーンを表示

			case E_STATE.NEXT_SCENE:
				UpdateNextScene();
				break;

			case E_STATE.RETURN_TITLE:
				// 最初の画面に戻る
				UpdateReturnTitle();
				break;

			// 処理終了
			case E_STATE.END:
				UpdateEnd();
				break;

			default:
				Debug.LogError("範囲外です。" + eState);
				break;
		}
	}

	/// <summary>
	/// ユーザー側：名前入力
	/// </summary>
	private void UpdateInputName()
	{
		if(bOnce)
		{
			// 名前入力ウィンドウ表示
			{
				// The keyboard is created only on the first frame after INPUT_NAME is assigned,
				// since only the eState setter sets bOnce.
				parts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SCREEN_KEYBOARD_INPUT) as CUIScreenKeyboardInput;
				parts.callbackOnClickFunc = this.OnClickInputName;
				parts.SetMode(signIn ? CUIScreenKeyboardInput.MODE.NAME : CUIScreenKeyboardInput.MODE.RENAME);
			}
			bOnce = false;
		}
		if(parts != null)
		{
			parts.UpdateButtonState();
		}
	}

	//================
	// コールバック
	//================
	private void OnClickInputName(int userId)
	{
		// Keyboard clicks are ignored while the error dialog is open.
		if(false == serverDialogOK.IsOpenDialog())
		{
			if(userId == (int)COMMAND.YES)
			{
				// ユーザー名入力完了

				string str = parts.GetInputString();

				// Length counts UTF-16 code units. A 6-letter name passes; a 7-letter one opens
				// the over-length dialog, which receives 6 as the limit to show.
				if(str.Length <= 6)
				{
					inputString = str;

					// 入力を終了する
					parts.DestroyUIParts();
					// Cleared so UpdateInputName stops calling into the destroyed keyboard.
					parts = null;

					// サーバー側の確認
					eState = E_STATE.WAITING_SERVER_MOBAGE;
				}
				else
				{
					// NG表示なのでキーボードの確認ボタンを消す
					parts.EnableConfirmation(false);
					serverDialogOK.OpenDialog(CMessageManager.GetMessage(MSG_ID.SYSTEM_INPUT_NAME_OVER, 6, 0, 0, FONT_COLOR.NONE, true), CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate(int _userID)
					{
						// ダイアログを閉じる
						serverDialogOK.CloseDialog(delegate()
						{
						}, true);
					});
				}
			}
			else if(userId == (int)COMMAND.RETURN && Global.Assert(false == signIn))
			{
				// Renameの場合こんなケースもあるのでチェック
				eState = E_STATE.NEXT_SCENE;
			}
		}
	}

	/// <summary>
	/// サーバー側：Mobage＋名前のチェック
	/// </summary>
	private void UpdateWaitingServerMobage()
	{
		if(bOnce == true)
		{
			bOnce = false;
		}

		if(bServerOnce)
		{
			// 入力された名前にNGワードが含まれていないかサーバーに問い合わせる

			string moban = System.Uri.EscapeUriString(inputString);

			// Callbacks are registered before the request is posted, and the name is
			// percent-encoded with EscapeUriString first.
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.CHECK_NGWORD, CB_CHECK_NGWORD_S, CB_CHECK_NGWORD_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.CHECK_NGWORD, moban);

			bServerOnce = false;
		}
		// タイムアウトでエラーだった場合はRETURNされる
		if(CMobageMgr.Instance.IsError())
		{
		}
		else if(CMobageMgr.Instance.IsConnecting() == false)
		{
			// The success callback only logs, so moving on to the game server depends on
			// CMobageMgr being neither in error nor still connecting. While it is in error this
			// state waits, and the dialog's close handler decides what happens next.
			eState = E_STATE.WAITING_SERVER;
		}
	}

	/// <summary>
	/// サーバー側：ゲームサーバへの問い合わせ
	/// </summary>
	private void UpdateWaitingServer()
	{
		if(bOnce == true)
		{
			bOnce = false;
		}

		if(bServerOnce)
		{
			if(signIn)
			{
				CProtocolMgr.RegCallBack(E_PROTO.SIGN_IN, CB_SIGNIN_SUCCESS, CB_SIGNIN_FAILED);
				S_SEND_SIGN_IN_DATA data = new S_SEND_SIGN_IN_DATA();
				data.NAME = inputString;
				data.OS_ID = WebUtil.GetOSID();
				data.DEVICE_UNIQUE = SystemInfo.deviceUniqueIdentifier;
				data.DEVICE_MODEL = SystemInfo.deviceModel;
				data.OPERATING_SYSTEM = SystemInfo.operatingSystem;
				// A one-flag set. The VIA_MYGC bit is turned on when CNetMgr.VIAMYGC_CACHE is not
				// empty, and the byte holding that bit is sent as FLAG.
				SFlag flag = new SFlag(1);
				if(CNetMgr.VIAMYGC_CACHE != "")
				{
					// プレイデータを持っているよ
					flag.Set((int)DefsFixEnum.E_FIX_DEFS_PLAYER_FLAG_ID.VIA_MYGC, true);
				}

				data.FLAG = flag.GetByte((int)DefsFixEnum.E_FIX_DEFS_PLAYER_FLAG_ID.VIA_MYGC);

				data.MBGA_ID = CMobageMgr.Instance.MOBAGE_ID;
				data.SOCIAL_ID = CMobageMgr.GetSocialID();
				CProtocolMgr.Send(E_PROTO.SIGN_IN, data);
			}
			else
			{
				CProtocolMgr.RegCallBack(E_PROTO.NAME_CHANGE, CB_RENAME_SUCCESS, CB_RENAME_FAILED);
				S_SEND_NAME_CHANGE_DATA data = new S_SEND_NAME_CHANGE_DATA();
				data.NAME = inputString;
				CProtocolMgr.Send(E_PROTO.NAME_CHANGE, data);
			}
			bServerOnce = false;
		}

		// タイムアウトでエラーだった場合はRETURNされる
		if(IsEndWaitingServer == true
		   && bOnceStateChange == true)
		{
			// A failure reply also sets IsEndWaitingServer but leaves the success flag false. This
			// branch then does nothing, and the error dialog handles the move.
			if(IsSuccessSeverConfirm)
			{
				//アプリ起動フェードアウト
				CFade.Instance.StartFade(Color.black, false, 0.3f);
				eState = E_STATE.NEXT_SCENE;
			}
		}
	}

	private void UpdateNextScene()
	{
		// Waits for the fade started on success to finish before leaving the scene.
		if(!CFade.Instance.IsFade())
		{
			if(signIn)
			{
				// 同期画面へ
				Application.LoadLevel("SyncPlayer");
			}
			else
			{
				CSingleton<CMainMenuManager>.Instance.StartMainMenuRename();
			}
			// END has an empty update, so the screen stays idle after handing off.
			eState = E_STATE.END;
		}
	}

	// 起動直後からやりなおし
	private void UpdateReturnTitle()
	{
		if(!CFade.Instance.IsFade())
		{
			// タイトルへ
			Application.LoadLevel("Title");
			eState = E_STATE.END;
		}
	}

	private void UpdateEnd()
	{

	}

	// Mobage関連
	protected bool CB_SET_PLAYER_NAME_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log("SET_PLAYER_NAME:Success");
		return true;
	}

	protected bool CB_SET_PLAYER_NAME_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		// A null param, such as a timeout, becomes a CONNECTING error, and closing the dialog only
		// resets the server params. Any non-null code ends as CRITICAL and returns to the title;
		// the bad-request code changes only the message.
		string msg = string.Empty;

		// タイムアウトの時などはnullになる。
		if(_param == null)
		{
			CMobageMgr.Instance.SetError();
			msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
			eServerError = E_SERVER_ERROR.CONNECTING;
		}
		else
		{
			string codeStr = _param as string;
			Debug.Log("SET_PLAYER_NAME:Failure");
			CMobageMgr.Instance.SetError();
			if(codeStr == CMobageMgr.strMobagePlayerNameBadRequest)
			{
				msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_MOBAGE_NAME_NG, FONT_COLOR.NONE, true);
			}
			else
			{
				//相変わらず謎エラー
				msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_MOBAGE_ERROR, ((int)_cmd).ToString(), codeStr, null, FONT_COLOR.NONE, true);
			}
			eServerError = E_SERVER_ERROR.CRITICAL;
		}

		// Dialogで確認
		serverDialogOK.OpenDialog(msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate(int _userID)
		{
			// ダイアログを閉じる
			serverDialogOK.CloseDialog(delegate()
			{
				if(E_SERVER_ERROR.CONNECTING == eServerError)
				{
					ResetServerParams();
				}
				else
				{
					//アプリ起動フェードアウト
					CFade.Instance.StartFade(Color.black, false, 0.3f);
					// 最初の画面へ戻る
					eState = E_STATE.RETURN_TITLE;
				}
			}, true);
		});
		return true;
	}
	protected bool CB_CHECK_NGWORD_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log("CHECK_NGWORD:Success");
		return true;
	}
	protected bool CB_CHECK_NGWORD_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		// Three outcomes: a null param retries, the NG-word code returns to name input, and any
		// other code fades and goes back to the title.
		string msg = string.Empty;

		// タイムアウトの時などはnullになる。
		if(null == _param)
		{
			CMobageMgr.Instance.SetError();
			msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
			eServerError = E_SERVER_ERROR.CONNECTING;
		}
		else
		{
			string codeStr = _param as string;
			Debug.Log("CHECK_NGWORD:Failure");
			CMobageMgr.Instance.SetError();
			if(codeStr == CMobageMgr.strMobagePlayerNameIncludeNGWord)
			{
				msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_MOBAGE_NAME_NG, FONT_COLOR.NONE, true);
				eServerError = E_SERVER_ERROR.NAME_INVALID;
			}
			else
			{
				//相変わらず謎エラー
				msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_MOBAGE_ERROR, ((int)_cmd).ToString(), codeStr, null, FONT_COLOR.NONE, true);
				eServerError = E_SERVER_ERROR.CRITICAL;
			}
		}

		// Dialogで確認
		serverDialogOK.OpenDialog(msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate(int _userID)
		{
			// ダイアログを閉じる
			serverDialogOK.CloseDialog(delegate()
			{
				if(E_SERVER_ERROR.CONNECTING == eServerError)
				{
					ResetServerParams();
				}
				else if(eServerError == E_SERVER_ERROR.NAME_INVALID)
				{
					eState = E_STATE.INPUT_NAME;
					// Must come after the eState assignment, because the setter sets
					// bOnceStateChange back to true.
					bOnceStateChange = false;
				}
				else
				{
					//アプリ起動フェードアウト
					CFade.Instance.StartFade(Color.black, false, 0.3f);
					// 最初の画面へ戻る
					eState = E_STATE.RETURN_TITLE;
				}
			}, true);
		});
		return true;
	}

	//　同期成功
	bool CB_SIGNIN_SUCCESS(E_PROTO _proto, object _param)
	{
		// Copies the server's login ID, friend ID, limited shop flag and, when present, entry time
		// into the client. It then stores two preferences and saves them before flagging success.
		S_RECV_SIGN_IN_DATA data = _param as S_RECV_SIGN_IN_DATA;

		//プレイヤー自身のログインID情報を更新
		CConnectionMgr.Instance.SetLoginID(data.PROTO_LLID, data.LG_TIMESTAMP, data.LG_RAND);

		//フレンドID更新
		CValiableDataMgr.PLAYER.SetFriendID(data.FID);

		//リミテッドショップフラグ更新
		CNetMgr.LIMITED_SHOP_FLAG = data.LIMITED_SHOP_FLAG;

		//登録日時更新
		if(null != data.ENTRY_TIME)
		{
			CNetMgr.ENTRY_TIME = STimeStamp.Parse(data.ENTRY_TIME);
		}

		//MyGC初回起動接続成功
        PlayerPrefsManager.SetPPInt("CHKVIAMYGC", 1);
		PlayerPrefsManager.SetPPInt("QUEST_FAILED_TIMES", 0);
        PlayerPrefsManager.PPSave();

		// サーバー側処理終了
		Debug.Log("SignIn success SocialID : " + data.PROTO_LLID);
		// Setting both flags lets UpdateWaitingServer start the fade and move to NEXT_SCENE on its
		// next frame.
		IsEndWaitingServer = true;
		IsSuccessSeverConfirm = true;
		return true;
	}

	// 失敗
	bool CB_SIGNIN_FAILED(E_PROTO _proto, object _param)
	{
		string msg = string.Empty;

		// タイムアウトの時などはnullになる。
		if(_param == null)
		{
			msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
			eServerError = E_SERVER_ERROR.CONNECTING;
		}
		else
		{
			S_RECV_SIGN_IN_DATA data = _param as S_RECV_SIGN_IN_DATA;
			// 謎エラー
			if(data.PROTO_RESULT == 13)
			{
				// PROTO_RESULT 13 is handled as a rejected name and leads back to input. Any other
				// result becomes a protocol error string and is handled as CRITICAL.
				msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_SIGNIN_NAME_NG, FONT_COLOR.NONE, true);
				eServerError = E_SERVER_ERROR.NAME_INVALID;
			}
			else
			{
				msg = WebUtil.GetErrorString(WebUtil.STR_SPECIAL_ERROR.PROTOCOL, data.PROTO_RESULT);
				eServerError = E_SERVER_ERROR.CRITICAL;
			}
		}

		// Dialogで確認
		serverDialogOK.OpenDialog(msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate(int _userID)
		{
			// ダイアログを閉じる
			serverDialogOK.CloseDialog(delegate()
			{
				if(E_SERVER_ERROR.CONNECTING == eServerError)
				{
					ResetServerParams();
				}
				else if(eServerError == E_SERVER_ERROR.NAME_INVALID)
				{
					eState = E_STATE.INPUT_NAME;
					bOnceStateChange = false;
				}
				else
				{
					//アプリ起動フェードアウト
					CFade.Instance.StartFade(Color.black, false, 0.3f);
					// 最初の画面へ戻る
					eState = E_STATE.RETURN_TITLE;
				}
			}, true);
		});

		// Set after the dialog opens. Because success stays false, UpdateWaitingServer takes no
		// step, and only the dialog's close handler changes state.
		IsEndWaitingServer = true;
		IsSuccessSeverConfirm = false;
		Debug.Log("SignIn failure");
		return true;
	}

	bool CB_RENAME_SUCCESS(E_PROTO _proto, object _param)
	{
		Debug.Log("Rename success");

		// The name stored locally is the one kept in inputString when the keyboard input was
		// confirmed.
		CGameData.GetPlayerData().SetPlayerName(inputString);

		// サーバー側処理終了
		IsEndWaitingServer = true;
		IsSuccessSeverConfirm = true;
		return true;
	}

	// 失敗
	bool CB_RENAME_FAILED(E_PROTO _proto, object _param)
	{
		string msg = string.Empty;

		// タイムアウトの時などはnullになる。
		if(_param == null)
		{
			msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
			eServerError = E_SERVER_ERROR.CONNECTING;
		}
		else
		{
			// Handles results the same way as sign-in failure: 13 counts as a rejected name, and
			// closing the dialog follows the same three routes.
			S_RECV_NAME_CHANGE_DATA data = _param as S_RECV_NAME_CHANGE_DATA;
			// 謎エラー
			if(data.PROTO_RESULT == 13)
			{
				msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_SIGNIN_NAME_NG, FONT_COLOR.NONE, true);
				eServerError = E_SERVER_ERROR.NAME_INVALID;
			}
			else
			{
				msg = WebUtil.GetErrorString(WebUtil.STR_SPECIAL_ERROR.PROTOCOL, data.PROTO_RESULT);
				eServerError = E_SERVER_ERROR.CRITICAL;
			}
		}

		// Dialogで確認
		serverDialogOK.OpenDialog(msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate(int _userID)
		{
			// ダイアログを閉じる
			serverDialogOK.CloseDialog(delegate()
			{
				if(E_SERVER_ERROR.CONNECTING == eServerError)
				{
					ResetServerParams();
				}
				else if(eServerError == E_SERVER_ERROR.NAME_INVALID)
				{
					eState = E_STATE.INPUT_NAME;
					bOnceStateChange = false;
				}
				else
				{
					//アプリ起動フェードアウト
					CFade.Instance.StartFade(Color.black, false, 0.3f);
					// 最初の画面へ戻る
					eState = E_STATE.RETURN_TITLE;
				}
			}, true);
		});

		IsEndWaitingServer = true;
		IsSuccessSeverConfirm = false;
		Debug.Log("SignIn failure");
		return true;
	}
}
