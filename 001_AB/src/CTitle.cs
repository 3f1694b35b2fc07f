/*
 * Runs the title scene as a per-frame state machine. Start sets up the version label, the title
 * UI, the WebView manager and a greeting voice for the time of day. Update then calls UpdateCommon
 * and dispatches on currentState to one handler per STATE. Many transitions happen in dialog and
 * UI callbacks, so several wait states have empty handlers. Assigning currentState through the
 * property also resets the shared server flags, so VERSION_CHECK sends its request once per entry.
 * The usual path is: policy check on the first tap, start animation, fade out, version request,
 * application state check, then authentication in NEXT_SCENE.
 */
using System;
using System.IO;
using UnityEngine;

/*
================================================================================
タイトル
================================================================================
*/
public class CTitle : MonoBehaviour
{
	/*
	============================================================================
	定数
	============================================================================
	*/
	public enum COMMAND
	{
		/// <summary>
		/// Button user ids given to the dialogs this class opens and compared in their click
		/// callbacks.
		/// </summary>
		OK				= 1000,
		YES				= 1001,
		NO				= 1002,
		AGREE			= 1003,
		DISAGREE		= 1004,
		USER_POLICY		= 1005,
		NEWS			= 1006,
	};

	/// <summary>
	/// Update dispatches each state to the handler of the same name. TITLE, the _WAIT states,
	/// APPLICATION_CRITICAL_ERROR and END have empty handlers. They are left only through
	/// callbacks, or never.
	/// </summary>
	private enum STATE
	{
		GSDK_INIT,                          // SDK初期化中
		CHECK_VIA_MYGC,						// VIA-MyGCチェック
		START,                              // タッチ待ち直前
		TITLE,                              // タッチ待ち
		CACHE_CLEAR_CONFIRMATION_START,		// キャッシュクリア確認開始
		CACHE_CLEAR_CONFIRMATION_WAIT,		// キャッシュクリア確認の項目表示
		USER_POLICY_START,					// 利用規約表示開始
		USER_POLICY_WAIT,					// 利用規約表示の確認待ち
		USER_POLICY_CONFIRMATION_START,		// 利用規約承認開始
		USER_POLICY_CONFIRMATION_WAIT,		// 利用規約承認の確認待ち
		USER_POLICY_DISAGREE_START,			// 利用規約不承認開始
		USER_POLICY_DISAGREE_WAIT,			// 利用規約不承認の確認待ち
		WAIT_ANIMATION,                     // アニメーションを見せる待ち時間
		FADE_OUT,                           // フェードアウト中
		VERSION_CHECK,                      // バージョン確認中
		APPLICATION_STATE_CHECK,            // アプリ状態確認中
        APPLICATION_UPDATE,                 // アプリ更新中
		APPLICATION_CRITICAL_ERROR,			// 異常終了
		NEXT_SCENE,                         // 次のシーンに移行する直前
		END,                                // もう処理を行わない
	}

	/// <summary>
	/// Seconds between repeated OpenURL calls, used both by the CHECK_VIA_MYGC retry and by the
	/// store page in APPLICATION_UPDATE.
	/// </summary>
	private const float WAIT_APPLICATION_UPDATE_TIME = 4.0f;
    private const float WAIT_MAINTENANCE_RESEND = 20.0f;
    /*
	============================================================================
	可変値
	============================================================================
	*/
	private STATE _currentState = STATE.GSDK_INIT;
	private GameObject titleObject = null;
	/// <summary>
	/// The "Start" child of titleObject. Its animation is stopped when a dialog opens over the
	/// title and played again when the dialog closes, and GameStart reads the length of its
	/// StartOut clip.
	/// </summary>
	private GameObject touchScreenDisplay = null;
	private CUITitle uiTitle = null;
	/// <summary>
	/// Shared by the policy page and the news page; OnApplicationPause hides it on pause and shows
	/// it again on resume.
	/// </summary>
	private WebViewManager webViewManager = null;
	// UserPolicy
	private CUIUserPolicyNotification uiUserPolicyNotification = null;
	/// <summary>
	/// Dialog helpers are kept for the whole scene and reused; the IsOpenDialog checks before
	/// OpenDialog stop a second copy from opening.
	/// </summary>
	private CUIUtl.CUIMsgDialog dialog = new CUIUtl.CUIMsgDialog();
	private CUIUtl.CUIMsgDialogOK dialogOK = new CUIUtl.CUIMsgDialogOK();
	private CUIUtl.CUIMsgDialogYesNo dialogYesNo = new CUIUtl.CUIMsgDialogYesNo();

	/// <summary>
	/// Non-null only while the maintenance panel exists; VERSION_CHECK will not leave while it is
	/// set.
	/// </summary>
	private CUIMsgDialog_Panel dialogNowMaintenance = null;

	/// <summary>
	/// Non-null only while the cache clear panel exists; OpenCacheClearConfirmation returns early
	/// while it is set.
	/// </summary>
	private CUIMsgDialog_Panel dialogCacheClear = null;

	/// <summary>
	/// Countdown in seconds, shared by CHECK_VIA_MYGC, WAIT_ANIMATION and APPLICATION_UPDATE.
	/// Starting at 0, the first CHECK_VIA_MYGC frame already drops below zero and opens the URL at
	/// once.
	/// </summary>
	private float waitTimer = 0;

	/// <summary>
	/// Set by the NEWS button on the maintenance panel and cleared in OpenNews; while true it holds
	/// VERSION_CHECK in place.
	/// </summary>
	private bool m_IsWaitOpenNews = false;

	/*
	============================================================================
	プロパティ
	============================================================================
	*/
	private STATE currentState
	{
		get
		{
			return _currentState;
		}

		// Every assignment, even to the same state, resets the server flags. UpdateInitGSDK writes
		// _currentState directly, so it skips this reset.
		set
		{
			_currentState = value;
			ResetServerParams();
		}
	}

	/// <summary>
	/// True means VERSION_CHECK has not yet sent its request since the state was last assigned.
	/// </summary>
	private bool m_bServerOnce = true;

	void ResetServerParams()
	{
		m_bServerOnce = true;
		m_IsEndWaitingServer = false;
		m_IsSuccessSeverConfirm = false;
	}

	/// <summary>
	/// Set by both version callbacks; m_IsSuccessSeverConfirm is set to true only by
	/// CB_VERSION_SUCCESS.
	/// </summary>
	private bool m_IsEndWaitingServer = false;
	private bool m_IsSuccessSeverConfirm = false;

	/*
	============================================================================
	イベント
	============================================================================
	*/
	void Start()
	{
		// ゲームシステム開始
		CSystem.Initialize();
		
		CGameData.Terminate();

		titleObject = GameObject.Find("TitleObject");

		// Builds the label text. With minor 49 and hotfix 0 it reads "Ver.1.49"; a hotfix of 3
		// would give "Ver.1.49.3".
		string version = "Ver." + 1 + ".";
		int versionMinor = 49;
		version += versionMinor.ToString();
		int versionHotfix = 0;
		if (versionHotfix > 0)
		{
			version = version + "." + versionHotfix;
		}
		titleObject.transform.FindChild("Version").GetComponent<UILabel>().text = version;

		touchScreenDisplay = titleObject.transform.FindChild("Start").gameObject;

		// タイトルUI
		uiTitle = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.TITLE) as CUITitle;
		// Routes the title UI ids. The cache clear id goes to OnClickCacheClear, which accepts it
		// only in TITLE, and the news OK id closes the news view.
		uiTitle.callbackOnClickFunc = (userId) =>
		{
			if (userId == (int)CUITitle.COMMAND.CACHE_CLEAR)
			{
				OnClickCacheClear(userId);
			}
			else if (userId == (int)CUITitle.COMMAND.OK)
			{
				CloseNews();
			}
		};
		
		// デバッグメニュー（デバッグビルドのみ）
		if( Debug.isDebugBuild ) new CUITitleDebugMenu().Create( titleObject );

		// WebView生成
		webViewManager = new WebViewManager();

		// BGMストップ

		CSoundManager.Instance.StopBGM(0.3f);

		// 音声再生
		DateTime dt = System.DateTime.Now;
		// The weekend check comes before the hour checks, so Saturday 09:00 plays a weekend voice.
		// On weekdays 04–10 is morning, 11–17 is daytime, and 0–3 and 18–23 are night, so every
		// hour plays one voice.
		if (dt.DayOfWeek == DayOfWeek.Saturday ||
			dt.DayOfWeek == DayOfWeek.Sunday)
		{
			PlayRandomVoice(WEEKENDS_VOICE);
		}
		else if (dt.Hour >= 4 && dt.Hour < 11)
		{
			PlayRandomVoice(MORNING_VOICE);
		}
		else if (dt.Hour >= 11 && dt.Hour < 18)
		{
			PlayRandomVoice(DAYTIME_VOICE);
		}
		else if ((dt.Hour >= 0 && dt.Hour < 4) ||
				 (dt.Hour >= 18 && dt.Hour <= 23))
		{
			PlayRandomVoice(NIGHT_VOICE);
		}

        // フェードイン
        CUIMMMain.isFirstProc = true;
        CFade.Instance.isFadeIned = false;
		// UpdateStart waits for this fade to finish before it enters TITLE.
		CFade.Instance.StartBlackFade(Color.black, true, 0.3f);
    }

	void Update()
	{
		// False only after the return key has requested quit; state handling is then skipped for
		// that frame.
		if (!UpdateCommon())
		{
			return;
		}

		switch (currentState)
		{
			case STATE.GSDK_INIT:
				UpdateInitGSDK();
				break;
			case STATE.CHECK_VIA_MYGC:
				UpdateCheckViaMyGC();
				break;
			case STATE.START:
				UpdateStart();
				break;
			case STATE.TITLE:
				UpdateTitle();
				break;
			case STATE.CACHE_CLEAR_CONFIRMATION_START:
				UpdateCacheClearConfirmationStart();
				break;
			case STATE.CACHE_CLEAR_CONFIRMATION_WAIT:
				UpdateCacheClearConfirmationWait();
				break;
			case STATE.USER_POLICY_START:
				UpdateUserPolicyStart();
				break;
			case STATE.USER_POLICY_WAIT:
				UpdateUserPolicyWait();
				break;
			case STATE.USER_POLICY_CONFIRMATION_START:
				UpdateUserPolicyConfirmationStart();
				break;
			case STATE.USER_POLICY_CONFIRMATION_WAIT:
				UpdateUserPolicyConfirmationWait();
				break;
			case STATE.USER_POLICY_DISAGREE_START:
				UpdateUserPolicyDisagreeStart();
				break;
			case STATE.USER_POLICY_DISAGREE_WAIT:
				UpdateUserPolicyDisagreeWait();
				break;
			case STATE.WAIT_ANIMATION:
				UpdateWaitAnimation();
				break;
			case STATE.FADE_OUT:
				UpdateFadeOut();
				break;
			case STATE.VERSION_CHECK:
				UpdateVersionCheck();
				break;
			case STATE.APPLICATION_STATE_CHECK:
				UpdateApplicationStateCheck();
				break;
			case STATE.APPLICATION_UPDATE:
				UpdateApplicationUpdate();
				break;
			case STATE.APPLICATION_CRITICAL_ERROR:
				UpdateApplicationCriticalError();
				break;
			case STATE.NEXT_SCENE:
				UpdateNextScene();
				break;
			case STATE.END:
				UpdateEnd();
				break;
		}
	}

	void OnDestroy()
	{
		if( uiTitle != null )
		{
			uiTitle.DestroyUIParts();
			uiTitle = null;
		}
	}

    // 非アクティブ
    void OnApplicationPause(bool pauseStatus)
	{
        // WebView content sits outside the UI, so it is hidden while the app is paused and shown
        // again on resume.
        if (pauseStatus)
		{
			webViewManager.Hide();
		}
		else
		{
			webViewManager.Show();
		}
	}

	// 終了
	void OnApplicationQuit()
	{
		// WebView削除
		webViewManager.Hide();
	}

	// クリック
	public void OnClick()
	{
		// タッチ待ちの時のみ受け付ける
		if (currentState != STATE.TITLE)
		{
			// Taps in any state other than TITLE are ignored. In TITLE, an existing USER_POLICY
			// key (written after the Yes confirmation) starts the game at once. Without the key,
			// the policy notice opens first.
			return;
		}

		//== 利用規約を通っていない場合は、開いて止める

		// 既に通過している場合は、判定せず開始
		if (PlayerPrefsManager.IsPPExist("USER_POLICY"))
		{
			// ゲームスタート
			GameStart();

			// 決定音再生
			CSoundManager.Instance.PlaySE(SE_ID.DECIDE);

			// アニメーション待ち開始
			currentState = STATE.WAIT_ANIMATION;
		}
		// 利用規約に通っていない場合は、開く
		else
		{
			// 決定音再生
			CSoundManager.Instance.PlaySE(SE_ID.DECIDE);

			// アニメーション停止
			touchScreenDisplay.animation.Stop();

			// 利用規約開始
			currentState = STATE.USER_POLICY_START;
		}
	}

	// キャッシュクリアクリック
	public void OnClickCacheClear(int userId)
	{
		// タッチ待ちの時のみ受け付ける
		if (currentState == STATE.TITLE)
		{
			// The title UI callback already checks for this id, so this check only matters for
			// other callers.
			if (userId == (int)CUITitle.COMMAND.CACHE_CLEAR)
			{
				// アニメーション停止
				touchScreenDisplay.animation.Stop();

				// キャッシュクリア確認開始
				currentState = STATE.CACHE_CLEAR_CONFIRMATION_START;
			}
		}
	}

	/*
	============================================================================
	プライベート関数
	============================================================================
	*/
	// シーンの共通処理
	private bool UpdateCommon()
	{
		// 終了キーが押されたら終了
		if (Global.IsReturn())
		{
			// Quit is requested and false is returned, so no state handler runs this frame.
			Application.Quit();
			return false;
		}

		// タッチ待ち
		if( uiTitle != null )
		{
			// Title taps register only in TITLE, so they are blocked behind dialogs and in every
			// later state.
			uiTitle.enableTouch = (currentState == STATE.TITLE)? true : false;
		}

		return true;
	}

	// GSDK_INIT
	private void UpdateInitGSDK()
	{
		// Moves on without the property, so ResetServerParams is not called and the flags keep
		// their initial values.
		_currentState = STATE.CHECK_VIA_MYGC;
	}

	// CHECK_VIA_MYGC
	private void UpdateCheckViaMyGC()
	{
		// A stored CHKVIAMYGC key skips the check. Otherwise PlayerPrefs is polled each frame
		// until a VIAMYGC key appears. Meanwhile CNetMgr.VIAMYGC is opened, first at once and then
		// every WAIT_APPLICATION_UPDATE_TIME seconds.
		if( !PlayerPrefsManager.IsPPExist("CHKVIAMYGC") )
		{
			if( !PlayerPrefs.HasKey("VIAMYGC") )
			{
				waitTimer -= Time.deltaTime;
				if (waitTimer < 0)
				{
					Application.OpenURL(CNetMgr.VIAMYGC);
					waitTimer = WAIT_APPLICATION_UPDATE_TIME;
				}
			}
			else
			{
				Debug.Log("UpdateCheckViaMyGC: " + PlayerPrefs.GetString("VIAMYGC"));
				// The received value is copied to CNetMgr.VIAMYGC_CACHE before the title is shown.
				CNetMgr.VIAMYGC_CACHE = PlayerPrefs.GetString("VIAMYGC");
				currentState = STATE.START;
			}
		}
		else
		{
			currentState = STATE.START;
		}
	}

	// START
	private void UpdateStart()
	{
		// TITLE is entered as soon as the fade-in ends. The banner countdown below runs only while
		// the state is START.
		if (!CFade.Instance.IsFade())
		{
			currentState = STATE.TITLE;
		}

		if(CNoahSingleton<CNoahMgr>.instance.IsReady())
		{
			if (!m_IsOpenNoahBanner)
			{
				// The 0.2 s delay counts down only on frames where the manager reports ready.
				m_fNoahBannerCreate -= Time.deltaTime;
				if(m_fNoahBannerCreate <= 0.0f)
				{
					Debug.Log("CreateBanner");

					NoahUnity.Noah.BannerSize bannerSize = NoahUnity.Noah.BannerSize.kSizeSP;
					Vector2 pos = NoahUnity.Noah.Instance.GetBannerSize(bannerSize);

					CNoahMgr.NoahSetBannerSlideIn(NoahUnity.Noah.BannerEffect.kNone);
					// The x position centres the banner. For example, a 1080-wide screen and a
					// 640-wide banner give (1080 − 640) / 2 = 220, and y is the screen height
					// minus the banner height.
					CNoahMgr.NoahShowBannerView(bannerSize, (Screen.width - pos.x)/2.0f, Screen.height - pos.y);
					// If the manager does not report the banner open, the timer stays at or below
					// zero and the banner is requested again next frame.
					m_IsOpenNoahBanner = CNoahSingleton<CNoahMgr>.instance.GetBannerOpened();
				}
			}
		}
	}
	private float m_fNoahBannerCreate = 0.2f;	// Noahバナー表示までの時間
	private bool m_IsOpenNoahBanner = false;	// Noahバナー表示してるかどうか

	// TITLE
	private void UpdateTitle()
	{
	}

	// CACHE_CLEAR_CONFIRMATION_START
	private void UpdateCacheClearConfirmationStart()
	{
		// Runs once per entry; the YES and NO callbacks return the state to TITLE when the panel
		// is destroyed.
		OpenCacheClearConfirmation();
		currentState = STATE.CACHE_CLEAR_CONFIRMATION_WAIT;
	}

	// CACHE_CLEAR_CONFIRMATION_WAIT
	private void UpdateCacheClearConfirmationWait()
	{
	}

	// USER_POLICY_START
	private void UpdateUserPolicyStart()
	{
		OpenUserPolicyNotification();
		currentState = STATE.USER_POLICY_WAIT;
	}

	// USER_POLICY_WAIT
	private void UpdateUserPolicyWait()
	{
	}

	// USER_POLICY_CONFIRMATION_START
	private void UpdateUserPolicyConfirmationStart()
	{
		// The dialog is opened only once. The answer callback chooses the next state after
		// CloseDialog finishes, so the wait state is left only from there.
		if( !dialogYesNo.IsOpenDialog() )
		{
			dialogYesNo.OpenDialog(
				"利用規約を確認されましたか？"
				, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL
				, (int)COMMAND.YES
				, (int)COMMAND.NO
				, SE_ID.DECIDE, SE_ID.DECIDE, 
				(userId) =>
				{
					// はい
					if (userId == (int)COMMAND.YES)
					{
						// On Yes, the policy key is saved before GameStart, so later sessions skip
						// the policy flow in OnClick.
						dialogYesNo.CloseDialog(() =>
						{
							// 利用規約に同意したかどうかをPlayerprefsに保持
							PlayerPrefsManager.SetPPInt("USER_POLICY", 1);
							PlayerPrefsManager.PPSave();
							
							// アニメーション再生
							touchScreenDisplay.animation.Play();

							// ゲームスタート
							GameStart();

							// アニメーション待ち開始
							currentState = STATE.WAIT_ANIMATION;
						});
					}
					// 「いいえ」が押された場合、利用規約不承認へ
					else if (userId == (int)COMMAND.NO)
					{
						dialogYesNo.CloseDialog(() =>
						{
							currentState = STATE.USER_POLICY_DISAGREE_START;
						});
					}
				}
			);
			currentState = STATE.USER_POLICY_CONFIRMATION_WAIT;
		}
	}

	// USER_POLICY_CONFIRMATION_WAIT
	private void UpdateUserPolicyConfirmationWait()
	{
	}

	// USER_POLICY_DISAGREE_START
	private void UpdateUserPolicyDisagreeStart()
	{
		if( !dialogOK.IsOpenDialog() )
		{
			dialogOK.OpenDialog(
				"利用規約に同意されない場合\nゲームを開始できません"
				, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL
				, (int)COMMAND.OK
				, (userId) =>
				{
					// OKが押された場合、OK処理
					if (userId == (int)COMMAND.OK)
					{
						// After OK, the title animation resumes and the state goes back to TITLE,
						// so the next tap shows the policy notice again.
						dialogOK.CloseDialog(() =>
						{
							touchScreenDisplay.animation.Play();
							currentState = STATE.TITLE;
						}, true );
					}
				}
			);

			currentState = STATE.USER_POLICY_DISAGREE_WAIT;

		}
	}

	// USER_POLICY_DISAGREE_WAIT
	private void UpdateUserPolicyDisagreeWait()
	{
	}

	// WAIT_ANIMATION
	private void UpdateWaitAnimation()
	{
		// waitTimer holds the StartOut clip length set by GameStart. A 1.5 s clip starts the
		// fade-out about 1.5 s after the tap.
		waitTimer -= Time.deltaTime;
		if (waitTimer < 0)
		{
			waitTimer = 0;
			CFade.Instance.StartFade(Color.black, false, 0.3f);
			currentState = STATE.FADE_OUT;
		}
	}

	// FADE_OUT
	private void UpdateFadeOut()
	{
		// FADE_OUT is reached both after the start animation and after a failed version check.
		// Both paths lead to VERSION_CHECK, so a failure ends in a new request.
		if (CFade.Instance.IsFade())
		{
			return;
		}
		// On a retry the title object is already inactive, so this call changes nothing.
		titleObject.SetActive(false);

		currentState = STATE.VERSION_CHECK;
	}

	// VERSION_CHECK
	private void UpdateVersionCheck()
	{
		// サーバ通信を行う
		if (m_bServerOnce == true)
		{
			// Load画面を表示する。
			CUIRoot2DTop.Instance.GetUILoading().SetActive(true);
			CUIRoot2DTop.Instance.GetUILoading().SetType(CUILoadingController.TYPE.CONNECTING);

			//-----------------------------------------------------
			// サーバへのバージョンチェックのリクエストを送る。
			//-----------------------------------------------------
			// 通信タイプの登録。
			CProtocolMgr.RegCallBack(E_PROTO.VERSION,
				new CProtocolMgr.CallBackProtocol(CB_VERSION_SUCCESS),
				new CProtocolMgr.CallBackProtocol(CB_VERSION_FAILED));

			// ログインID(UserID)
			CConnectionMgr.Instance.LOGIN_ID = PlayerPrefsManager.GetPPString(CNetMgr.Instance.GetPPLoginIDString());

			// OS_ID comes from WebUtil.GetOSID; per the comment below, 1 is iOS and 2 is Android.
			S_SEND_VERSION_DATA sendVersionData = new S_SEND_VERSION_DATA();

			// OSの種類： (1：iOS 2:android)
			sendVersionData.OS_ID = WebUtil.GetOSID();
			
			// バージョンチェックのリクエストを送る。
			CProtocolMgr.Send(E_PROTO.VERSION, sendVersionData);

			// The request is sent again only after the state is reassigned, for example when
			// FADE_OUT returns here after a failure.
			m_bServerOnce = false;
		}

		// The state is left only after a callback has finished and nothing is still on screen.
		// After a maintenance NEWS press, m_IsWaitOpenNews holds it until OpenNews runs.
		// isNewsOpen then holds it until the news OK button is pressed.
		if(m_IsEndWaitingServer)
		{
            if (dialogOK.IsOpenDialog() == false
            && dialogNowMaintenance == null
            && uiTitle.isNewsOpen == false
			&& m_IsWaitOpenNews == false
            )
            {
                if (m_IsSuccessSeverConfirm)
                {
                    currentState = STATE.APPLICATION_STATE_CHECK;
                }
                else
                {
                    // After a failure, FADE_OUT returns to VERSION_CHECK, and the property reset
                    // causes a new request.
                    CFade.Instance.StartFade(Color.black, false, 0.3f);
                    currentState = STATE.FADE_OUT;
                }
			}
		}

		// Runs every frame here so the title parts are restored once the fade after CloseNews
		// ends.
		uiTitle.Update();
	}

	// APPLICATION_STATE_CHECK
	private void UpdateApplicationStateCheck()
	{
		// アプリ状態を判定
		if( !CNetMgr.Instance.IsAppState() )
		{
			// アップデート促進の場合は、強制アプリアップデートを行う
			if( CNetMgr.APP_STATE == CNetMgr.E_APP_STATE.APP_UPDATE )
			{
				// 描画
                string msg = "最新のアプリがあります\nストアでアップデートを\n行ってください";
                // The button id is 0 and the callback is empty, so this dialog gives no way
                // forward; the store page is opened by the timer instead.
                dialog.OpenDialog(
					msg
					, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL
					, 0
					, (userID) => {});

				CFade.Instance.StartFade(Color.black, true, 0.3f);
				CUIRoot2DTop.Instance.GetUILoading().SetActive(false);

				// With 4 s, the store page opens about 4 s after this and then again every 4 s.
				waitTimer = WAIT_APPLICATION_UPDATE_TIME;
				currentState = STATE.APPLICATION_UPDATE;
			}
			// アップデート促進でない場合は、アプリケーション異常終了に処理を移す
			else
            {
                // DATA_UPDATE still continues to NEXT_SCENE. Every other non-valid state except
                // APP_UPDATE ends in the error dialog.
                if (CNetMgr.APP_STATE == CNetMgr.E_APP_STATE.DATA_UPDATE)
                {
                    currentState = STATE.NEXT_SCENE;
                }
                else
                {
                    string msg = "通信エラーが発生しました\nアプリを一旦終了し、\n再起動してください";
                    dialog.OpenDialog(
                        msg
                        , CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL
                        , 0
                        , (userID) => { });

                    CFade.Instance.StartFade(Color.black, true, 0.3f);
                    CUIRoot2DTop.Instance.GetUILoading().SetActive(false);
                    // The critical error handler is empty, so the scene stays in this state.
                    currentState = STATE.APPLICATION_CRITICAL_ERROR;
                }
            }
		}
		else
		{
			currentState = STATE.NEXT_SCENE;
		}
	}

	// APPLICATION_UPDATE
	private void UpdateApplicationUpdate()
	{
		waitTimer -= Time.deltaTime;
		if (waitTimer < 0)
		{
			// アプリストアを開く
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.titleapp");

			// The timer is restarted, so the store page reopens every WAIT_APPLICATION_UPDATE_TIME
			// seconds for as long as this state lasts.
			waitTimer = WAIT_APPLICATION_UPDATE_TIME;
		}
	}

	// APPLICATION_CRITICAL_ERROR
	private void UpdateApplicationCriticalError()
	{
	}

	// NEXT_SCENE
	private void UpdateNextScene()
	{
		// Noahバナー破棄
		CNoahMgr.NoahCloseBannerView();

		// プレイヤー認証
		CMobageAuth.Instance.StartAuth();

		// END has an empty handler, so banner closing and authentication run only once.
		currentState = STATE.END;
	}

	// END
	private void UpdateEnd()
	{
	}

	/// <summary>
	/// Starts the StartOut animation and stores its length in waitTimer, which UpdateWaitAnimation
	/// counts down.
	/// </summary>
	private void GameStart()
	{
		touchScreenDisplay.animation.CrossFade("StartOut");
		
		// アニメーション待ち時間を取得
		waitTimer = touchScreenDisplay.animation["StartOut"].length;
	}

	// キャッシュクリア確認開始
	private void OpenCacheClearConfirmation()
	{
		// Only one panel exists at a time; a repeat call while it is shown does nothing.
		if( dialogCacheClear != null )
		{
			return;
		}

		// ダイアログ作成
		dialogCacheClear = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;

		// The layout is a 1060×1148 panel with a 900×920 left-pivoted message area 70 units above
		// centre, plus two 300×144 buttons in slots 0 and 1.
		CUIMsgDialog_Panel.Description desc = new CUIMsgDialog_Panel.Description();
		desc.Position(
				new Vector2()
		);
		desc.Size(
				new Vector2(1060, 1148)
		);
		desc.MsgPosition(
				new Vector2(0, 70)
		);
		desc.MsgSize(
				new Vector2(900, 920)
		);
		desc.MsgFontSize(60);
		desc.AddBtn(
				0,
				CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
				(int)COMMAND.YES,
				"90_btn_yes_0",
				SE_ID.DECIDE
		);
		desc.AddBtn(
				1,
				CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
				(int)COMMAND.NO,
				"90_btn_no_0",
				SE_ID.DECIDE
		);
		desc.BtnSize(
				new Vector2(300, 144)
		);
		desc.BtnFontSize(60);
		desc.Msg(
				"ゲームが進行しなくなった場合\n" +
				"キャッシュをクリアすることで\n" +
				"問題が改善する場合があります。\n\n" +
				
				"※ゲーム進行に問題がない場合は\n" +
				"実行の必要はありません。\n\n" +

				"キャッシュをクリアします。\n" +
				"よろしいですか？");
		desc.MsgPivot(UIWidget.Pivot.Left);
		desc.AnimIn(UI.ANIM_IN.OPEN);
		desc.AnimOut(UI.ANIM_OUT.CLOSE);

		dialogCacheClear.Create(desc);
		dialogCacheClear.callbackOnClickFunc = (userId) =>
		{
			if (userId == (int)COMMAND.YES)
			{
				// キャッシュクリア
				while (!Caching.ready)
				{
				}
				Caching.CleanCache();

				// Besides the Unity cache, the AssetBundle folder under the temporary cache path
				// is deleted recursively.
				String path = Application.temporaryCachePath + "/AssetBundle";
				if (Directory.Exists(path))
				{
					Directory.Delete(path, true);
				}

				// アセットバンドル完全再DLのためのローカルセーブデータ削除
				CGameData.DeleteLocalHistoryList();

				// The panel is closed before the time check; its destroy callback restores the
				// animation and TITLE.
				CloseCacheClearConfirmation();

				AB.CManager.AssetBundleClear();

				// 1分以内にもう一度実行されたらアセットバンドルキャッシュ削除以外も実施
				string cacheClearTimeString = CGameData.LoadGameData<string>(CGameData.SAVE_DATA_TYPE.CACHE_CLEAR);
				DateTime cacheClearTime;
				DateTime current = System.DateTime.Now;
				if (DateTime.TryParse(cacheClearTimeString, out cacheClearTime))
				{
					// One minute before current is used only for this comparison, so the real time
					// is saved; two YES presses at 12:00:30 and
					// 12:01:00 compare 12:00:30 > 12:00:00 and trigger the full wipe.
					if (cacheClearTime > current.AddMinutes(-1))
					{
						// パーティ衣装情報削除
						for (int i = 0; i < 64; i++)
						{
							// Deletes party equipment entries 0 through 63.
							CGameData.DeleteGameData(CGameData.SAVE_DATA_TYPE.PARTY_EQUIPMENT, i);
						}

						// バナー情報削除
						for (int i = 0; i < CGameData.GetFixedBannerDataNum(); i++)
						{
							CGameData.DeleteGameData(CGameData.SAVE_DATA_TYPE.REPLY_BANNER, i);
						}

						// お知らせフラグ削除
						CGameData.DeleteGameData(CGameData.SAVE_DATA_TYPE.REPLY_EVENT_FLAG);

						// クエスト冒険ランク初期化
						CGameData.DeleteGameData(CGameData.SAVE_DATA_TYPE.ADJUST_QUEST_LEVEL);
					}
				}

				// 次回のため時刻を保存
				CGameData.SaveGameData<string>(current.ToString("yyyy/MM/dd HH:mm:ss"), CGameData.SAVE_DATA_TYPE.CACHE_CLEAR);
			}
			else if (userId == (int)COMMAND.NO)
			{
				// Deleting the stored time means the next YES after a NO never counts as a second
				// press.
				CloseCacheClearConfirmation();
				// 削除
				CGameData.DeleteGameData(CGameData.SAVE_DATA_TYPE.CACHE_CLEAR);
			}
		};

		// ダイアログ後背面のタッチを遮断する
		CUIScreenMask.SetActive(true);
		// The mask at depth 99 with half-alpha black blocks touches behind the panel until the
		// destroy callback turns it off.
		CUIScreenMask.SetDepth(99);
		CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
	}

	// キャッシュクリア確認終了
	private void CloseCacheClearConfirmation()
	{
		if( dialogCacheClear == null )
		{
			return;
		}

		// The callback is set before DestroyUIParts so it runs when the panel is destroyed. The
		// field is nulled so a later open builds a new panel.
		dialogCacheClear.callbackDestroyFunc = () =>
		{
			CUIScreenMask.SetActive(false);
			
			// アニメーション再生
			touchScreenDisplay.animation.Play();

			// タイトルに戻る
			currentState = STATE.TITLE;
		};

		dialogCacheClear.DestroyUIParts();
		dialogCacheClear = null;
	}
							  
	// 利用規約表示開始
	private void OpenUserPolicyNotification()
	{
		// Only one notice exists at a time; repeat calls do nothing.
		if( uiUserPolicyNotification != null )
		{
			return;
		}

		//== 利用規約表示

		// 利用規約タイトルUI
		uiUserPolicyNotification = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.USER_POLICY_NOTIFICATION) as CUIUserPolicyNotification;
		uiUserPolicyNotification.callbackOnClickFunc = (userId) =>
		{
			// 利用規約を開く
			if( userId == (int)COMMAND.USER_POLICY )
			{
				string url = String.Empty;
				url = "http://game-server.example/webview/license.php";
				webViewManager.StartWebView(url, 400, 650, 80, 80 );
			}
			// 同意する
			else if( userId == (int)COMMAND.AGREE )
			{
				// AGREE leads to the Yes/No confirmation and DISAGREE leads to the notice that the
				// game cannot start. In both cases the state changes only after the notice is
				// destroyed.
				CloseUserPolicyNotification(STATE.USER_POLICY_CONFIRMATION_START);
			}
			// 同意しない
			else if( userId == (int)COMMAND.DISAGREE )
			{
				CloseUserPolicyNotification(STATE.USER_POLICY_DISAGREE_START);
			}
		};
	}

	// 利用規約表示終了
	private void CloseUserPolicyNotification(STATE nextState)
	{
		if( uiUserPolicyNotification == null )
		{
			return;
		}

		// WebView削除
		webViewManager.EndWebView();

		// 終了後処理登録
		uiUserPolicyNotification.callbackDestroyFunc = () =>
		{
			// The state changes only once the notice UI is gone, so the next dialog never overlaps
			// it.
			currentState = nextState;
		};

		// 利用規約UI破棄
		uiUserPolicyNotification.DestroyUIParts();
		uiUserPolicyNotification = null;
	}

	// サーバからバージョン情報取得正常応答受信
	bool CB_VERSION_SUCCESS(E_PROTO _proto, object _param)
	{
        // メンテ情報の確認
        S_RECV_VERSION_DATA VersionData = _param as S_RECV_VERSION_DATA;
        // If the client is in MAINTENANCE and the server reports PROTO_MAINTENANCE 0, the state
        // returns to VALID.
        if ((CNetMgr.APP_STATE == CNetMgr.E_APP_STATE.MAINTENANCE) && (VersionData.PROTO_MAINTENANCE == 0))
        {
            CNetMgr.Instance.SetAppState(CNetMgr.E_APP_STATE.VALID);
        }
        // 通信が有効になったので以降の通信は正常終了できます。
        CNetMgr.Instance.SetAppEntry(true);

		Debug.Log("VERSION success");

		// サーバからの復号キーを、DataCryptに設定する
		CGameData.SetCodeKey(VersionData.CODE_KEY);

		// サーバからの初期化ベクトルを、DataCryptに設定する。
		CGameData.SetInitializationVector(VersionData.INITIALIZATION_VECTOR);
        
        // ここでサーバに入れました。

        m_IsEndWaitingServer = true;
        // With both flags set, VERSION_CHECK moves to APPLICATION_STATE_CHECK once nothing is on
        // screen.
        m_IsSuccessSeverConfirm = true;

        return true;
	}

	// サーバからバージョン情報取得失敗
	bool CB_VERSION_FAILED(E_PROTO _proto, object _param)
	{
        // このまま継続不可
        string MSG_FAILED = "通信エラーが発生しました\n電波の良い所で\n再度試してください";
        string strDisp = string.Empty;
        bool isMaintenance = false;
		// A null payload or a PROTO_MAINTENANCE of 0 or less shows the generic OK dialog. A value
		// above 0 opens the maintenance panel instead.
		if (_param == null) {
			strDisp = MSG_FAILED;
		} else {
			S_RECV_VERSION_DATA recv = _param as S_RECV_VERSION_DATA;
			if (recv.PROTO_MAINTENANCE > 0) {
                strDisp = "ただいまメンテナンス中です";
				isMaintenance = true;
			} else {
				strDisp = MSG_FAILED;
			}
		}

        if (isMaintenance) {
            OpenMaintenanceNotification();
        } else {
            dialogOK.OpenDialog(
                strDisp
                , CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL
                , 0
                , (userID) => {
                    dialogOK.CloseDialog(() =>
                        {
                        }, true);
                });
        }

        // Marked as finished but failed, so VERSION_CHECK fades out and retries once the dialogs
        // close.
        m_IsEndWaitingServer = true;
        m_IsSuccessSeverConfirm = false;

        // Fades back in and hides the loading view so the dialog is visible.
        CFade.Instance.StartFade(Color.black, true, 0.3f);
        CUIRoot2DTop.Instance.GetUILoading().SetActive(false);

		Debug.Log("VERSION failed");

		return true;
	}


    // メンテナンス通知表示開始
    private void OpenMaintenanceNotification()
    {
        // Only one panel exists at a time, which also keeps VERSION_CHECK waiting while it is
        // shown.
        if (dialogNowMaintenance != null) { return; }

        // ダイアログ作成
        dialogNowMaintenance = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;

        // The panel is 1060×628 with a 900×400 top-left-pivoted message area and two 300×144
        // buttons, OK in slot 0 and NEWS in slot 1.
        CUIMsgDialog_Panel.Description desc = new CUIMsgDialog_Panel.Description()
            .Position(new Vector2())
            .Msg("ただいまメンテナンス中です")
            .MsgPivot(UIWidget.Pivot.TopLeft)
            .AnimIn(UI.ANIM_IN.OPEN).AnimOut(UI.ANIM_OUT.CLOSE)
            .Size(new Vector2(1060f, 628f))
            .MsgPosition(new Vector2(0, 70))
            .MsgSize(new Vector2(900, 400))
            .MsgFontSize(60)
            .AddBtn(
                0,
                CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                (int)COMMAND.OK,
                "90_btn_kettei_0",
                SE_ID.DECIDE
            )
            .AddBtn(
                1,
                CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
                (int)COMMAND.NEWS,
                "90_btn_oshirase_0",
                SE_ID.DECIDE
            )
            .BtnSize(new Vector2(300, 144))
            .BtnFontSize(60);
        dialogNowMaintenance.Create(desc);
        dialogNowMaintenance.callbackOnClickFunc = (userId) =>
        {
            if (userId == (int)COMMAND.OK)
            {
                CloseMaintenanceNotification();

            }
            else
            {
                if (userId == (int)COMMAND.NEWS)
                {
	                CloseMaintenanceNotification();

	                // Set after CloseMaintenanceNotification, but the destroy callback reads it
	                // later, so OpenNews still runs.
	                m_IsWaitOpenNews = true;
                }
            }
        };

        // ダイアログ後背面のタッチを遮断する
        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(99);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
    }

    // メンテナンス通知終了
    private void CloseMaintenanceNotification()
	{
		if( dialogNowMaintenance == null )
		{
			return;
		}

		dialogNowMaintenance.callbackDestroyFunc = () =>
		{
			CUIScreenMask.SetActive(false);
			
			// アニメーション再生
			touchScreenDisplay.animation.Play();

			// Only the NEWS button has set the flag, so OK alone just returns to waiting in
			// VERSION_CHECK and retrying.
			if (m_IsWaitOpenNews)
			{
				OpenNews();
			}
		};

		dialogNowMaintenance.DestroyUIParts();
		dialogNowMaintenance = null;
	}

	/// <summary>
	/// Shows the news parts and their WebView, and clears m_IsWaitOpenNews. From then on,
	/// VERSION_CHECK waits on uiTitle.isNewsOpen.
	/// </summary>
	void OpenNews()
	{
		// ニュース画像
		uiTitle.OpenNews();

		// WebView生成
		string url = String.Empty;
		url = "http://game-server.example/webview/information.php";
		webViewManager.StartWebView(url, 176, 244, 10, 10);

		CFade.Instance.StartFade(Color.black, true, 0.3f);

		m_IsWaitOpenNews = false;
	}

	/// <summary>
	/// The title parts are swapped back later by uiTitle.Update, once no fade is running.
	/// </summary>
	void CloseNews()
	{
		uiTitle.CloseNews();

		webViewManager.EndWebView();
	}

	/// <summary>
	/// Voice pools for PlayRandomVoice, chosen in Start by weekday and hour.
	/// </summary>
	private readonly VOICE_ID[] MORNING_VOICE = { VOICE_ID.RESIDENT_10, VOICE_ID.RESIDENT_11 };
	private readonly VOICE_ID[] DAYTIME_VOICE = { VOICE_ID.RESIDENT_12, VOICE_ID.RESIDENT_13, VOICE_ID.RESIDENT_14 };
	private readonly VOICE_ID[] NIGHT_VOICE = { VOICE_ID.RESIDENT_08, VOICE_ID.RESIDENT_15 };
	private readonly VOICE_ID[] WEEKENDS_VOICE = { VOICE_ID.RESIDENT_07, VOICE_ID.RESIDENT_08, VOICE_ID.RESIDENT_09 };

	private void PlayRandomVoice(VOICE_ID[] voiceIdList)
	{
		// Only an index below the length plays. For the three weekend ids, 0–2 play a voice and
		// any other value plays nothing.
		int idx = Global.Rand(voiceIdList.Length);
		if (idx < voiceIdList.Length)
		{
			CSoundManager.Instance.PlayVoice(voiceIdList[idx]);
		}
	}
}
