/*
 * Runs a Mobage sign-in and a server credential exchange from Unity's per-frame Update. Awake sets
 * up the platform and registers login listeners, and a login with a new user id fetches the user
 * profile and turns on push notifications. StartAuth sets CMD to the first step. Each frame,
 * Update runs the handler for the current CMD: get a temporary credential, have it authorized for
 * a verifier, exchange it for a session, fetch the Mobage user id, then load the Login scene.
 * Assigning CMD re-arms the once-per-step flags, so each step sends its request on its first frame
 * and then polls CMobageMgr until that work ends; failures go through Retry, whose dialog restarts
 * from the first step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using LitJson;

public class CMobageAuth : MonoBehaviour
{

	#region private instances

	/// <summary>
	/// Cached singleton, filled lazily by the Instance getter below.
	/// </summary>
	private static CMobageAuth instance = null;

	#endregion

	#region public instances

	/// <summary>
	/// Resolves in order: any CMobageAuth already in the scene, then the component on a GameObject
	/// named "CMobageAuthController", and finally a new GameObject with the component added.
	/// </summary>
	public static CMobageAuth Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(CMobageAuth)) as CMobageAuth;
				if (instance == null)
				{
					GameObject obj = GameObject.Find("CMobageAuthController");
					if (obj != null)
					{
						instance = obj.GetComponent<CMobageAuth>();
					}

					if (instance == null)
					{
						obj = new GameObject("CMobageAuth");
						instance = obj.AddComponent<CMobageAuth>();
					}
				}
				
				// Runs only when the getter fills an empty cache, so the resolved object is kept
				// across scene loads from then on.
				instance.InitInternal();
			}

			return instance;
		}
	}

	#endregion

	#region

	/// <summary>
	/// Stays null until onLoginComplete first stores a user id.
	/// </summary>
	private string mLoginUserId;

	#endregion

	#region public accessor
	
	public string LoginUserId { get { return mLoginUserId; } }

	/// <summary>
	/// Every assignment, even of the current value, sets bOnce and bServerOnce to true, so the step
	/// handler in Update starts its request afresh on the next frame.
	/// </summary>
	public DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID CMD { 
		get { return _cmd; }
		set
		{
			_cmd = value;
			bOnce = true;
			bServerOnce = true;
		}
	}

	#endregion
	
	
	
	#region

	//======================================================================
	// Enum
	//======================================================================
	public enum E_RESPONSE_CODE
	{
		/// <summary>
		/// Compared with the integer "statusCode" field of each server response; any other value is
		/// treated as an error.
		/// </summary>
		PROC_SUCCESS		= 200,
	};

	#endregion
	
	#region

    void Start()
    {
        Debug.Log("CMobageAuth:Start");
    }

    void Awake()
    {
		Debug.Log("CMobageAuth:Awake");
        // Logs the message of each received remote notification and does nothing else with it.
        MobageSocialRemoteNotification.Instance.Receive += delegate(object sender, MobageRemoteNotificationPayload payload) {
            Debug.Log("Remote Notification = " + payload.message);
        };

		// Initializes the platform for the STAGE environment with native-only login.
		MobagePlatform.Initialize(
			MobageEnvironmentType.STAGE, MobagePlatformType.NATIVE_ONLY,
			// Get these values from your Mobage app page
			"sdk_app_id:YOUR_APP_ID",
			"YOUR_CONSUMER_SECRET",
			"YOUR_APP_ID");

		// Listeners are passed in the order complete, required, cancel, error.
		MobagePlatform.addLoginListener(onLoginComplete,
		                                onLoginRequired,
		                                onLoginCancel,
		                                onLoginError);

		// Called after the listeners are registered, so whatever login outcome it produces is
		// delivered to them.
		MobageManager.checkLoginStatus();
    }

    void Update()
    {
        // NONE and any value without a case fall to default, and NUM runs the empty UpdateNone, so
        // in both states the component idles.
        switch (CMD)
        {
            case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TEMP_CREDENTIAL:
                UpdateTempCredential();
                break;
            case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.VERIFICATION:
                UpdateVerification();
                break;
            case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TOKEN_CREDENTIAL:
                UpdateTokenCredential();
                break;
            case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_MOBAGE_USER_ID:
                UpdateSetMobageUser();
                break;
            case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.NUM:
                UpdateNone();
                break;
            default:
                break;
        }
    }

	private void onLoginComplete(string userId) {
		Debug.Log("onLoginComplete");
		
		// The body runs only for a first login or a different user; for example, a second
		// completion with the same id as mLoginUserId does nothing.
		if (mLoginUserId == null || mLoginUserId != userId) {
			
			mLoginUserId = userId;
			
			gameStart();
			
			// When the login completes in any scene other than "Title" or "Start", the game is
			// sent back to the title.
			if( Application.loadedLevelName != "Title" && Application.loadedLevelName != "Start" )
			{
				CMainMenuManager.Instance.ReturnTitle();
			}
		} 
	}
	
	public void onLoginRequired() {
		Debug.Log("onLoginRequired");
		// Asks the platform to show its login dialog; the result comes back through the other
		// listeners.
		MobagePlatform.showLoginDialog();
	}
	
	public void onLoginCancel() {
		Debug.Log("onLoginCancel");
		// Retry opens the error dialog only while CMD is neither NONE nor NUM, so a cancel outside
		// an active auth step is ignored.
		Retry();
	}
	
	public void onLoginError(MobageError error) {
		Debug.Log("onLoginError : " + error.description);
		Retry();
	}

    public void StartAuth()
    {
        Debug.Log("CMobageAuth:StartAuth");

        // The setter re-arms both flags, so the next Update posts the temporary-credential
        // request.
        CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TEMP_CREDENTIAL;
    }

    protected void InitInternal()
    {
        // Keeps this GameObject alive when GoToNextScene loads another scene.
        DontDestroyOnLoad(gameObject);
    }

	//----------------------------------------------------------------------
	//
	//----------------------------------------------------------------------
	private void gameStart(){

		// Profile fields requested for the current user; the success callback only logs some of
		// them.
		List<string> getFields = new List<string> { "id" ,"age" ,"displayName" ,"thumbnailUrl" ,"hasApp"};
		
		//ユーザー情報取得
		MobagePeople.getCurrentUser(getFields, delegate (MobageUser user) {
			Debug.Log("getCurrentUser onSuccess :  nickname = " + user.nickname + " id = " + user.id + " age = " + user.age 
			          );
		},delegate (MobageError error) {
			Debug.Log("getCurrentUser onError : " + error.description);
			
		});
		
		//プッシュ通知設定
		MobageSocialRemoteNotification.setRemoteNotificationsEnabled(true, delegate () {
			Debug.Log("MobageSocialRemoteNotification.setRemoteNotificationsEnabled Success");
			

		},delegate (MobageError error) {
			Debug.Log("MobageSocialRemoteNotification.setRemoteNotificationsEnabled Failure" + error.ToString());
			
		});
	}
	#endregion


	
	#region
    /// <summary>
    /// Backing field for CMD; Update switches on it every frame.
    /// </summary>
    private DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd;

    // 一度のみ実行は各コマンドの最初にセットする #.
    protected bool bOnce;
    // サーバー用の一度のみ実行は各コマンドの最初にセットする #.
    protected bool bServerOnce = true;
    /// <summary>
    /// A single dialog object shared by every Retry call.
    /// </summary>
    private    CUIUtl.CUIMsgDialogOK serverDialogOK = new CUIUtl.CUIMsgDialogOK();


    /// <summary>
    /// The callbacks are registered before the request is posted so the response has a handler. On
    /// later frames the step waits: with an error set it does nothing, because the failure
    /// callbacks have already called Retry, and once connecting ends without error it moves on.
    /// </summary>
    protected void UpdateTempCredential()
    {
        //=====================================================
        // 一度だけの処理
        //=====================================================
        if (bOnce == true)
        {
            bOnce = false;
        }

        //=====================================================
        // サーバー通信開始
        //=====================================================
        if (bServerOnce == true)
        {
            //-----------------------------------------------
            // レスポンスハンドラ登録
            //-----------------------------------------------
            CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TEMP_CREDENTIAL, CB_TEMP_CREDENTIAL_S, CB_TEMP_CREDENTIAL_F);

            //-----------------------------------------------
            // リクエスト送信
            //-----------------------------------------------
            CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TEMP_CREDENTIAL, string.Empty);

            bServerOnce = false;
        }

        //=====================================================
        // エラー処理
        //=====================================================
        if ( CMobageMgr.Instance.IsError() == true )
        {

        }

        //=====================================================
        // 終了
        //=====================================================
        else if( CMobageMgr.Instance.IsConnecting() == false )
        {
            // The setter re-arms the flags, so verification starts on the next frame.
            CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.VERIFICATION;
        }
    }

    //========================================================================================
    // サーバー取得に成功.
    // @param _cmd	:コマンドID
    // @param _param:レスポンスJSONオブジェクト.
    //========================================================================================
    protected bool CB_TEMP_CREDENTIAL_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, System.Object _param)
    {
        //-----------------------------------------------
        // ハッシュ取得
        //-----------------------------------------------
        LitJson.JsonData res = _param as LitJson.JsonData;

        // Casting to int requires "statusCode" to be a JSON integer in the response.
        int statusCode = (int)res["statusCode"];

        if( statusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS )
        {
            Debug.Log("TEMP_CREDENTIAL:Success");

            string temporaryCredential = (string)res["oauth_token"];
            CMobageMgr.Instance.TEMPORARY_CREDENTIAL = temporaryCredential;

            // For an oauth_token such as "abc:xyz", delStr[1] is "xyz", which becomes SESSION_ID,
            // while the full string stays in TEMPORARY_CREDENTIAL.
            string[] delStr = temporaryCredential.Split(':');
            CMobageMgr.Instance.SESSION_ID = delStr[1];

            Debug.Log("TemporaryCredential and sessionID received");
        }else
        {
            Debug.Log("TEMP_CREDENTIAL:ERROR:" + statusCode );
            // SetError comes before Retry so that the polling step stays in its error branch
            // instead of moving to VERIFICATION.
            CMobageMgr.Instance.SetError();
            Retry ();
        }

        return true;
    }

    //========================================================================================
    // サーバー取得に失敗.
    // @param _cmd	:コマンドID
    // @param _param:ステータスコード
    //========================================================================================
    protected bool CB_TEMP_CREDENTIAL_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, System.Object _param)
    {
        Debug.Log("TEMP_CREDENTIAL:Failure");

        CMobageMgr.Instance.SetError();
		Retry ();
        return true;
    }

    /// <summary>
    /// Unlike the other steps, this one calls the SDK's authorizeToken directly instead of
    /// CMobageMgr.PostRequest. It tracks completion through the verifying flag rather than the
    /// connecting flag.
    /// </summary>
    protected void UpdateVerification()
    {
        //=====================================================
        // 一度だけの処理
        //=====================================================
        if( bOnce == true )
        {
            bOnce = false;
        }

        //=====================================================
        // サーバー通信開始
        //=====================================================
        if( bServerOnce == true )
        {
            Debug.Log("Verification : TemporaryCredential");
            // Set before the call, so the poll below sees verification as pending until one of the
            // callbacks clears it.
            CMobageMgr.Instance.SetVerificating( true );
            MobageAuth.authorizeToken(
                CMobageMgr.Instance.TEMPORARY_CREDENTIAL
                , delegate (string verifier) {                
				    Debug.Log("VERIFICATION:Success");
                    CMobageMgr.Instance.VERIFIER_CODE = verifier;
                    CMobageMgr.Instance.SetVerificating( false );
			    }
			    , delegate (MobageError err) {  
                    
                    Debug.Log("VERIFICATION:Error:" + err.code + ":" + err.description );
                    CMobageMgr.Instance.SetError();
                    CMobageMgr.Instance.SetVerificating( false );
			    }
            );

            bServerOnce = false;
        }

        //=====================================================
        // エラー処理
        //=====================================================
        if( CMobageMgr.Instance.IsError() == true )
        {
			// The error callback here only sets the error flag, so Retry is called from the
			// polling code instead.
			Retry ();
			// Idle until the dialog's OK restarts the exchange, so Retry is not repeated each frame.
			CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.NONE;
        }
        //=====================================================
        // 終了
        //=====================================================
        else if ( CMobageMgr.Instance.IsVerificating() == false )
        {
            // Reached when the success callback has stored VERIFIER_CODE and cleared the verifying
            // flag.
            CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TOKEN_CREDENTIAL;
        }
    }

    /// <summary>
    /// Same request-and-poll pattern as UpdateTempCredential, here for the token exchange that
    /// follows verification.
    /// </summary>
    protected void UpdateTokenCredential()
    {
        //=====================================================
        // 一度だけの処理
        //=====================================================
        if (bOnce == true)
        {
            bOnce = false;
        }

        //=====================================================
        // サーバー通信開始
        //=====================================================
        if (bServerOnce == true)
        {
            //-----------------------------------------------
            // レスポンスハンドラ登録
            //-----------------------------------------------
            CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TOKEN_CREDENTIAL, CB_TOKEN_CREDENTIAL_S, CB_TOKEN_CREDENTIAL_F);

            //-----------------------------------------------
            // リクエスト送信
            //-----------------------------------------------
            CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TOKEN_CREDENTIAL, string.Empty);

            bServerOnce = false;
        }

        //=====================================================
        // エラー処理
        //=====================================================
        if (CMobageMgr.Instance.IsError() == true)
        {

        }

        //=====================================================
        // 終了
        //=====================================================
        else if( CMobageMgr.Instance.IsConnecting() == false )
        {
            // Moves on to fetching the Mobage user id once the token request has finished without
            // error.
            CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_MOBAGE_USER_ID;
        }
    }

    //========================================================================================
    // サーバー取得に成功.
    // @param _cmd	:コマンドID
    // @param _param:レスポンスJSONオブジェクト.
    //========================================================================================
    protected bool CB_TOKEN_CREDENTIAL_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, System.Object _param)
    {
        //-----------------------------------------------
        // ハッシュ取得
        //-----------------------------------------------
        LitJson.JsonData res = _param as LitJson.JsonData;

        int statusCode = (int)res["statusCode"];

        if (statusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS)
        {
            Debug.Log("TOKEN_CREDENTIAL:Success:" );
            // Replaces the SESSION_ID taken from the temporary credential with the "mbgaSid" value
            // from this response.
            CMobageMgr.Instance.SESSION_ID = (string)res["mbgaSid"];
        }
        else
        {
            Debug.Log("TOKEN_CREDENTIAL:ERROR:" + statusCode);
            CMobageMgr.Instance.SetError();
            Retry ();
        }

        return true;
    }

    //========================================================================================
    // サーバー取得に失敗.
    // @param _cmd	:コマンドID
    // @param _param:ステータスコード
    //========================================================================================
    protected bool CB_TOKEN_CREDENTIAL_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, System.Object _param)
    {
        Debug.Log("TOKEN_CREDENTIAL:Failure");
        CMobageMgr.Instance.SetError();
		Retry ();
        return true;
    }

    /// <summary>
    /// Last server step; once its request finishes without error, it ends the flow and leaves the
    /// scene.
    /// </summary>
    protected void UpdateSetMobageUser()
    {
        //=====================================================
        // 一度だけの処理
        //=====================================================
        if (bOnce == true)
        {
            bOnce = false;
        }

        //=====================================================
        // サーバー通信開始
        //=====================================================
        if (bServerOnce == true)
        {
            //-----------------------------------------------
            // レスポンスハンドラ登録
            //-----------------------------------------------
            CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_MOBAGE_USER_ID, CB_GET_MOBAGE_USER_ID_S, CB_GET_MOBAGE_USER_ID_F);

            //-----------------------------------------------
            // リクエスト送信
            //-----------------------------------------------
            CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_MOBAGE_USER_ID, string.Empty);

            bServerOnce = false;
        }

        //=====================================================
        // エラー処理
        //=====================================================
        if (CMobageMgr.Instance.IsError() == true)
        {

        }

        //=====================================================
        // 終了
        //=====================================================
        else if( CMobageMgr.Instance.IsConnecting() == false )
        {
            // Setting NUM before the scene load makes Update idle from now on and makes Retry
            // ignore any later failures.
            CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.NUM;

            // 次のシーンへ.
            GoToNextScene();
        }
    }

    //========================================================================================
    // サーバー取得に成功.
    // @param _cmd	:コマンドID
    // @param _param:レスポンスJSONオブジェクト.
    //========================================================================================
    protected bool CB_GET_MOBAGE_USER_ID_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, System.Object _param)
    {
        //-----------------------------------------------
        // ハッシュ取得
        //-----------------------------------------------
        LitJson.JsonData res = _param as LitJson.JsonData;

        int statusCode = (int)res["statusCode"];

        if (statusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS)
        {
            // Requires "mobage_user_id" in the response to be a JSON string.
            CMobageMgr.Instance.MOBAGE_ID = (string)res ["mobage_user_id"];
            Debug.Log("GET_MOBAGE_USER_ID:Success:" +  CMobageMgr.Instance.MOBAGE_ID);
        }
        else
        {
            Debug.Log("GET_MOBAGE_USER_ID:ERROR:" + statusCode);
            CMobageMgr.Instance.SetError();
            Retry ();
        }

        return true;
    }

    //========================================================================================
    // サーバー取得に失敗.
    // @param _cmd	:コマンドID
    // @param _param:ステータスコード
    //========================================================================================
    protected bool CB_GET_MOBAGE_USER_ID_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, System.Object _param)
    {
        Debug.Log("GET_MOBAGE_USER_ID:Failure");
        CMobageMgr.Instance.SetError();
		Retry ();
        return true;
    }

    /// <summary>
    /// Runs every frame while CMD is NUM, after the flow has finished.
    /// </summary>
    protected void UpdateNone()
    {

    }
    
    /// <summary>
    /// Loads the "Login" scene; this object survives the load because of InitInternal.
    /// </summary>
    protected void GoToNextScene()
    {

		Application.LoadLevel("Login");
    }

	#region サーバー通信失敗時のダイアログ
    /// <summary>
    /// Opens the error dialog, and its OK button restarts authentication from the first step.
    /// </summary>
    protected void Retry()
    {
		if( CMD == DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.NONE || CMD == DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.NUM )
			return;
        string _errorNo = string.Empty;
        // The text means "A communication error occurred", a newline, then "Error code number", an
        // ideographic space, "M" and the integer value of the step that failed.
        _errorNo = "通信エラーが発生しました\u000a" + "エラーコード番号\u3000M" + ((int)CMD).ToString();
        // When OK is pressed, the dialog closes and StartAuth runs in the close callback, which
        // sets CMD back to TEMP_CREDENTIAL and re-arms both flags.
        serverDialogOK.OpenDialog( _errorNo, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate(int userID) {
            serverDialogOK.CloseDialog( delegate() {
                StartAuth();
            }, true);
        });
    }

	#endregion
	#endregion
}
