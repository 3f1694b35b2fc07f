/*
 * A Unity test component that starts the MobagePlatform SDK, reacts to its login callbacks, and
 * sends a series of server requests through CMobageMgr. The OnGUI buttons only assign CMD, and
 * Update then dispatches on CMD each frame to one Update* handler. On the first frame after CMD
 * changes, each handler registers a success/failure callback pair with CMobageMgr.RegCallBack and
 * calls PostRequest once. The auth chain moves TEMP_CREDENTIAL to VERIFICATION to TOKEN_CREDENTIAL
 * to GET_MOBAGE_USER_ID by polling the error, connecting and verifying flags on
 * CMobageMgr.Instance, and it drops to NONE on error. Callbacks parse JSON replies and either
 * store credentials or call SetError.
 */
using UnityEngine;
using LitJson;
using Ionic.Zlib;
using System.Collections.Generic;


public class MobageTest :MonoBehaviour 
{
	/// <summary>
	/// Last user id seen by onLoginComplete. It is null until the first login and lets a repeat
	/// completion for the same user skip gameStart.
	/// </summary>
	private string mLoginUserId;
	
	/// <summary>
	/// Current command read by Update every frame. Values with no case in the switch, such as NONE,
	/// make Update do nothing.
	/// </summary>
	private DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd;

	public DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID CMD
	{
		get{return _cmd; }
		// Every write, even of the value CMD already holds, re-arms both flags, so the matching
		// handler posts its request on the next Update. Apart from bServerOnce's initial value,
		// this setter is the only place either flag becomes true.
		set
		{
			_cmd = value;
			bOnce = true;
			bServerOnce = true;
		}
	}
	/// <summary>
	/// Response callbacks compare the JSON statusCode against these values. The create/post
	/// handlers accept PROC_SUCCESS + 1, and the delete/put handlers accept PROC_SUCCESS + 2.
	/// </summary>
	public enum E_RESPONSE_CODE
	{
		PROC_SUCCESS 	= 200,
		TOKEN_INVALID	= 401,
		NOT_FOUND		= 404,
	}
	
	void Start () 
	{
		print("MobageTest:Start");
	}
	
	void Awake () 
	{		
		print("MobageTest:Awake");
		MobagePlatform.Initialize(1, 0, "sdk_app_id:YOUR_APP_ID", "YOUR_CONSUMER_SECRET", "YOUR_APP_ID" );
		// The listeners are registered before checkLoginStatus so its outcome can reach
		// onLoginComplete, onLoginRequired, onLoginCancel or onLoginError.
		MobagePlatform.addLoginListener(onLoginComplete, onLoginRequired, onLoginCancel, onLoginError);
		MobageManager.checkLoginStatus();
	}
	
	/// <summary>
	/// Each handler clears bOnce on its first frame. bServerOnce gates the network call so that one
	/// CMD assignment produces exactly one PostRequest, while later frames only poll status.
	/// </summary>
	protected bool bOnce = false;
	protected bool bServerOnce = true;
	void Update () 
	{
		// Runs every frame. After a handler clears bServerOnce, further frames for the same
		// command only check CMobageMgr state or do nothing.
		switch( CMD )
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
			UpdateGetMobageUser();
			break;
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.SET_PLAYER_NAME:
			UpdateSetPlayerName();
			break;
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_PLAYER_NAME:
			UpdateGetPlayerName();
			break;
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_CREATE_TEXTDATA_GROUP:
			UpdateDebugCreateTextDataGroup();
			break;
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_DELETE_TEXTDATA_GROUP:
			UpdateDebugDeleteTextDataGroup();
			break;
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_GET_TEXTDATA:
			UpdateDebugGetTextData();
			break;
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_POST_TEXTDATA:
			UpdateDebugPostTextData();
			break;
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_PUT_TEXTDATA:
			UpdateDebugPutTextData();
			break;
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.INVITE_MOBAGE_FRIEND:
			TestFriendInvite();
			break;
		default:
			break;
		}

	}
	
	void OnGUI () 
	{
		// Buttons are 150x50 and stacked every 60 pixels from y=10 to y=370. A click only sets
		// CMD, and the request goes out from the next Update.
		if(GUI.Button(new Rect(10, 10, 150, 50), "StartAuth"))
			StartAuth();
		
		if(GUI.Button(new Rect(10, 70, 150, 50), "CreateTextDataGroup"))
			CreateTextDataGroup();
		
		if(GUI.Button(new Rect(10, 130, 150, 50), "DeleteTextDataGroup"))
			DeleteTextDataGroup();
		
		if(GUI.Button(new Rect(10, 190, 150, 50), "GetTextData"))
			GetTextData();
		
		if(GUI.Button(new Rect(10, 250, 150, 50), "PostTextData"))
			PostTextData();
		
		if(GUI.Button(new Rect(10, 310, 150, 50), "PutTextData"))
			PutTextData();
		
		if(GUI.Button(new Rect(10, 370, 150, 50), "FriendPickerTest"))
			TestFriendPick();
		
		GUI.enabled = true;
	}
	
	
	private void onLoginComplete(string userId)
	{
		print("onLoginCompleteTest");
		
		// A second completion with the same userId does nothing. A different id replaces the
		// stored one and fetches that user's profile again.
		if(mLoginUserId == null || mLoginUserId != userId)
		{
			mLoginUserId = userId;
			gameStart();
		}
	}
	
	public void onLoginRequired()
	{
		print("onLoginRequiredTest");
		
		MobagePlatform.showLoginDialog();
	}
	
	public void onLoginCancel()
	{
		print("onLoginCancelTest");
	}
	
	public void onLoginError(MobageError error)
	{
		print("onLoginErrorTest : " + error.description );
	}
	
	private void gameStart(){
		List<string> m_fieldsForCurrentUsers = new List<string>();
		m_fieldsForCurrentUsers.Add("id");
		m_fieldsForCurrentUsers.Add("age");
		m_fieldsForCurrentUsers.Add("displayName");
		m_fieldsForCurrentUsers.Add("thumbnailUrl");
		m_fieldsForCurrentUsers.Add("hasApp");
		
		// Requests the five listed fields for the signed-in user. Both outcomes only print: the
		// nickname on success, the error description on failure.
		MobagePeople.getCurrentUser(m_fieldsForCurrentUsers, (MobageUser user)=>{
			print("getCurrentUser onSuccess : " + user.nickname);
		}, (MobageError error) =>{
			print("getCurrentUser onError : " + error.description );
		});
		
	}
	
	protected void StartAuth()
	{
		CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TEMP_CREDENTIAL;
	}
	
	protected void CreateTextDataGroup()
	{
		CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_CREATE_TEXTDATA_GROUP;
	}

	protected void DeleteTextDataGroup()
	{
		CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_DELETE_TEXTDATA_GROUP;
	}

	protected void GetTextData()
	{
		CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_GET_TEXTDATA;
	}

	protected void PostTextData()
	{
		CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_POST_TEXTDATA;
	}

	protected void PutTextData()
	{
		CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_PUT_TEXTDATA;
	}
	
	protected void TestFriendPick()
	{
		CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.INVITE_MOBAGE_FRIEND;
	}
	
	
	/// <summary>
	/// First auth step. Once CMobageMgr reports no error and no connection in progress, CMD moves
	/// to VERIFICATION, and the setter re-arms the flags for that step.
	/// </summary>
	protected void UpdateTempCredential()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TEMP_CREDENTIAL, CB_TEMP_CREDENTIAL_S, CB_TEMP_CREDENTIAL_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TEMP_CREDENTIAL, string.Empty);

			bServerOnce = false;
		}
			
		// The error check runs before the connecting check, so an error set by either callback
		// ends the chain at NONE even when the connection has finished.
		if( CMobageMgr.Instance.IsError() )
		{
			CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.NONE;
		}
		else if( ! CMobageMgr.Instance.IsConnecting() )
		{
			CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.VERIFICATION;
		}
	}
	/// <summary>
	/// _param is used directly as JsonData, and the explicit int cast expects statusCode to hold an
	/// integer. Only 200 counts as success.
	/// </summary>
	protected bool CB_TEMP_CREDENTIAL_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		JsonData mJsonData = _param as JsonData;
		
		
		int nStatusCode = (int)mJsonData["statusCode"];
		if( nStatusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS )
		{
			Debug.Log ("TEMP_CREDENTIAL:Success:");
			string strTempCredential = (string)mJsonData["oauth_token"];
			CMobageMgr.Instance.TEMPORARY_CREDENTIAL = strTempCredential;
			
			// The token is split on ':' and the second piece becomes SESSION_ID; for example
			// "a:b:c" gives "b". The token must contain at least one ':' for index 1 to exist.
			string[] keyTexts = strTempCredential.Split( new char[] {':'} );
			CMobageMgr.Instance.SESSION_ID = keyTexts[1];
			Debug.Log ("TemporaryCredential and sessionID received");
		}
		else
		{
			Debug.Log ("TEMP_CREDENTIAL:ERROR:"+nStatusCode);
			CMobageMgr.Instance.SetError();
		}
		return true;
	}
	/// <summary>
	/// A transport-level failure has the same effect as a non-200 status: the error flag is set,
	/// and UpdateTempCredential switches CMD to NONE.
	/// </summary>
	protected bool CB_TEMP_CREDENTIAL_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("TEMP_CREDENTIAL:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}
	/// <summary>
	/// Second auth step. It passes the stored temporary credential to MobageAuth.authorizeToken
	/// instead of going through CMobageMgr.PostRequest.
	/// </summary>
	protected void UpdateVerification()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{
			Debug.Log("Verification : start");
			// Verificating is set to true before the asynchronous call, and both callbacks set it
			// back to false. Update stays on this step until that happens.
			CMobageMgr.Instance.SetVerificating(true);
			MobageAuth.authorizeToken( CMobageMgr.Instance.TEMPORARY_CREDENTIAL,
				(string verifier)=>{
					Debug.Log("VERIFICATION:Success");
					CMobageMgr.Instance.VERIFIER_CODE = verifier;
					CMobageMgr.Instance.SetVerificating(false);
				},
				(MobageError err)=>{
					Debug.Log ("VERIFICATION:Error:" + err.code + ":" + err.description);
					CMobageMgr.Instance.SetVerificating(false);
				}
				);
			bServerOnce = false;
		}
			
		if( CMobageMgr.Instance.IsError() )
		{
			CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.NONE;
		}
		else if( ! CMobageMgr.Instance.IsVerificating() )
		{
			CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TOKEN_CREDENTIAL;
		}
	}
	
	/// <summary>
	/// Third auth step. It has the same shape as UpdateTempCredential, and on completion without
	/// error it advances to GET_MOBAGE_USER_ID.
	/// </summary>
	protected void UpdateTokenCredential()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{
	
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TOKEN_CREDENTIAL, CB_TOKEN_CREDENTIAL_S, CB_TOKEN_CREDENTIAL_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TOKEN_CREDENTIAL, string.Empty);
		

			
			bServerOnce = false;
		}
			
		if( CMobageMgr.Instance.IsError() )
		{
			CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.NONE;
		}
		else if( ! CMobageMgr.Instance.IsConnecting() )
		{
			CMD = DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_MOBAGE_USER_ID;
		}
	}
	protected bool CB_TOKEN_CREDENTIAL_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		JsonData mJsonData = _param as JsonData;
		
		
		int nStatusCode = (int)mJsonData["statusCode"];
		if( nStatusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS )
		{
			Debug.Log ("TOKEN_CREDENTIAL:Success:" );
			// This replaces the SESSION_ID that was cut from the temporary token with the mbgaSid
			// field of this reply.
			string strSessionID = (string)mJsonData["mbgaSid"];
			CMobageMgr.Instance.SESSION_ID = strSessionID;
		}
		else
		{
			Debug.Log ("TOKEN_CREDENTIAL:ERROR:"+nStatusCode);
			CMobageMgr.Instance.SetError();
		}
		return true;
	}
	protected bool CB_TOKEN_CREDENTIAL_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("TOKEN_CREDENTIAL:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}
	
	/// <summary>
	/// Final auth step. It has no transition, so CMD stays GET_MOBAGE_USER_ID and later frames do
	/// nothing until another command is assigned.
	/// </summary>
	protected void UpdateGetMobageUser()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{
		
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_MOBAGE_USER_ID, CB_GET_MOBAGE_USER_ID_S, CB_GET_MOBAGE_USER_ID_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_MOBAGE_USER_ID, string.Empty);

			bServerOnce = false;
		}
	}
	/// <summary>
	/// A 200 reply is accepted with no further handling. A non-200 reply is only logged and, unlike
	/// the failure callback, does not set the error flag.
	/// </summary>
	protected bool CB_GET_MOBAGE_USER_ID_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("GET_MOBAGE_USER_ID:Success");
		JsonData mJsonData = _param as JsonData;

		int nStatusCode = (int)mJsonData["statusCode"];
		if( nStatusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS )
		{
		}
		else
		{
			Debug.Log ("GET_MOBAGE_USER_ID:ERROR:"+nStatusCode);
		}
		return true;
	}
	protected bool CB_GET_MOBAGE_USER_ID_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("GET_MOBAGE_USER_ID:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}
	/// <summary>
	/// The request posts an empty payload, so whatever name is sent is decided inside CMobageMgr.
	/// </summary>
	protected void UpdateSetPlayerName()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{
		
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.SET_PLAYER_NAME, CB_SET_PLAYER_NAME_S, CB_SET_PLAYER_NAME_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.SET_PLAYER_NAME, string.Empty);

			bServerOnce = false;
		}
	}
	/// <summary>
	/// The reply in _param is not read; reaching this callback alone counts as success.
	/// </summary>
	protected bool CB_SET_PLAYER_NAME_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("SET_PLAYER_NAME:Success");
		return true;
	}
	protected bool CB_SET_PLAYER_NAME_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("SET_PLAYER_NAME:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}
	protected void UpdateGetPlayerName()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{
		
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_PLAYER_NAME, CB_GET_PLAYER_NAME_S, CB_GET_PLAYER_NAME_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_PLAYER_NAME, string.Empty);

			bServerOnce = false;
		}
	}
	protected bool CB_GET_PLAYER_NAME_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("GET_PLAYER_NAME:Success");
		return true;
	}
	protected bool CB_GET_PLAYER_NAME_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("GET_PLAYER_NAME:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}
	
	/// <summary>
	/// The debug text-data handlers post once and never change CMD. The outcome shows only in the
	/// log and in CMobageMgr's error flag.
	/// </summary>
	protected void UpdateDebugCreateTextDataGroup()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{
		
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_CREATE_TEXTDATA_GROUP, CB_DEBUG_CREATE_TEXTDATA_GROUP_S, CB_DEBUG_CREATE_TEXTDATA_GROUP_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_CREATE_TEXTDATA_GROUP, string.Empty);

			bServerOnce = false;
		}
	}
	/// <summary>
	/// Unlike the auth callbacks, the debug callbacks receive the raw response text and parse it
	/// with JsonMapper.ToObject. A null or non-JSON _param therefore fails inside the parser.
	/// </summary>
	protected bool CB_DEBUG_CREATE_TEXTDATA_GROUP_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("DEBUG_CREATE_TEXTDATA_GROUP:Success");
		
		string strRes = _param as string;
		JsonData mJsonData = JsonMapper.ToObject(strRes);
		
		int nStatusCode = (int)mJsonData["statusCode"];
		if( nStatusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS + 1 /* 201 */ )
		{
			Debug.Log ("DEBUG_CREATE_TEXTDATA_GROUP:Success:" + strRes );
		}
		else
		{
			Debug.Log ("DEBUG_CREATE_TEXTDATA_GROUP:ERROR:"+nStatusCode);
			CMobageMgr.Instance.SetError();
		}
		return true;
	}
	/// <summary>
	/// An empty string is logged as a communication error, and anything else, including a
	/// non-string _param that "as" turns into null, is logged as a generic failure. Both branches
	/// set the error flag and return true.
	/// </summary>
	protected bool CB_DEBUG_CREATE_TEXTDATA_GROUP_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		string strRes = _param as string;
		if( strRes == string.Empty  )
		{
			Debug.Log ("DEBUG_CREATE_TEXTDATA_GROUP:Communication Error");
			CMobageMgr.Instance.SetError();
			
			return true;
		}
		
		Debug.Log ("DEBUG_CREATE_TEXTDATA_GROUP:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}
	
	protected void UpdateDebugDeleteTextDataGroup()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{
		
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_DELETE_TEXTDATA_GROUP, CB_DEBUG_DELETE_TEXTDATA_GROUP_S, CB_DEBUG_DELETE_TEXTDATA_GROUP_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_DELETE_TEXTDATA_GROUP, string.Empty);

			bServerOnce = false;
		}
	}
	/// <summary>
	/// The same pattern as the create-group callback, but only 202 is accepted as success.
	/// </summary>
	protected bool CB_DEBUG_DELETE_TEXTDATA_GROUP_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("DEBUG_DELETE_TEXTDATA_GROUP:Success");
		
		string strRes = _param as string;
		JsonData mJsonData = JsonMapper.ToObject(strRes);
		
		int nStatusCode = (int)mJsonData["statusCode"];
		if( nStatusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS + 2 /* 202 */ )
		{
			Debug.Log ("DEBUG_DELETE_TEXTDATA_GROUP:Success:" + strRes);
		}
		else
		{
			Debug.Log ("DEBUG_DELETE_TEXTDATA_GROUP:ERROR:"+nStatusCode);
			CMobageMgr.Instance.SetError();
		}
		return true;
	}
	protected bool CB_DEBUG_DELETE_TEXTDATA_GROUP_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		string strRes = _param as string;
		if( strRes == string.Empty  )
		{
			Debug.Log ("DEBUG_DELETE_TEXTDATA_GROUP:Communication Error");
			CMobageMgr.Instance.SetError();
			return true;
		}
		
		Debug.Log ("DEBUG_DELETE_TEXTDATA_GROUP:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}
	
	
	protected void UpdateDebugGetTextData()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{	
			
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_GET_TEXTDATA, CB_DEBUG_GET_TEXTDATA_S, CB_DEBUG_GET_TEXTDATA_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_GET_TEXTDATA, string.Empty);

			bServerOnce = false;
		}
	}
	/// <summary>
	/// Reading text data accepts only 200, unlike the create, delete, post and put callbacks.
	/// </summary>
	protected bool CB_DEBUG_GET_TEXTDATA_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("DEBUG_GET_TEXTDATA:Success");
		
		string strRes = _param as string;
		JsonData mJsonData = JsonMapper.ToObject(strRes);
		
		int nStatusCode = (int)mJsonData["statusCode"];
		if( nStatusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS )
		{
			Debug.Log ("DEBUG_GET_TEXTDATA:Success:" + strRes);
		}
		else
		{
			Debug.Log ("DEBUG_GET_TEXTDATA:ERROR:"+nStatusCode);
			CMobageMgr.Instance.SetError();
		}
		return true;
	}
	protected bool CB_DEBUG_GET_TEXTDATA_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		string strRes = _param as string;
		if( strRes == string.Empty  )
		{
			Debug.Log ("DEBUG_GET_TEXTDATA:Communication Error");
			CMobageMgr.Instance.SetError();
			return true;
		}
		
		Debug.Log ("DEBUG_GET_TEXTDATA:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}
	
	protected void UpdateDebugPostTextData()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{	
			
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_POST_TEXTDATA, CB_DEBUG_POST_TEXTDATA_S, CB_DEBUG_POST_TEXTDATA_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_POST_TEXTDATA, string.Empty);

			bServerOnce = false;
		}
	}
	/// <summary>
	/// Posting text data accepts only 201, matching group creation.
	/// </summary>
	protected bool CB_DEBUG_POST_TEXTDATA_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("DEBUG_POST_TEXTDATA:Success");
		
		string strRes = _param as string;
		JsonData mJsonData = JsonMapper.ToObject(strRes);
		
		int nStatusCode = (int)mJsonData["statusCode"];
		if( nStatusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS + 1 /* 201 */ )
		{
			Debug.Log ("DEBUG_POST_TEXTDATA:Success:" + strRes);
		}
		else
		{
			Debug.Log ("DEBUG_POST_TEXTDATA:ERROR:"+nStatusCode);
			CMobageMgr.Instance.SetError();
		}
		return true;
	}
	protected bool CB_DEBUG_POST_TEXTDATA_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		string strRes = _param as string;
		if( strRes == string.Empty  )
		{
			Debug.Log ("DEBUG_POST_TEXTDATA:Communication Error");
			CMobageMgr.Instance.SetError();
			return true;
		}
		
		Debug.Log ("DEBUG_POST_TEXTDATA:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}

	protected void UpdateDebugPutTextData()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{	
			CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_PUT_TEXTDATA, CB_DEBUG_PUT_TEXTDATA_S, CB_DEBUG_PUT_TEXTDATA_F);
			CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_PUT_TEXTDATA, string.Empty);

			bServerOnce = false;
		}
	}
	/// <summary>
	/// Putting text data accepts only 202, matching group deletion. Its log lines carry the
	/// callback's own name as a prefix.
	/// </summary>
	protected bool CB_DEBUG_PUT_TEXTDATA_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("DEBUG_PUT_TEXTDATA:Success");
		
		string strRes = _param as string;
		JsonData mJsonData = JsonMapper.ToObject(strRes);
		
		int nStatusCode = (int)mJsonData["statusCode"];
		if( nStatusCode == (int)E_RESPONSE_CODE.PROC_SUCCESS + 2 /* 202 */ )
		{
			Debug.Log ("CB_DEBUG_PUT_TEXTDATA_S:Success:" + strRes);
		}
		else
		{
			Debug.Log ("CB_DEBUG_PUT_TEXTDATA_S:ERROR:"+nStatusCode);
			CMobageMgr.Instance.SetError();
		}
		return true;
	}
	protected bool CB_DEBUG_PUT_TEXTDATA_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		string strRes = _param as string;
		if( strRes == string.Empty  )
		{
			Debug.Log ("CB_DEBUG_PUT_TEXTDATA_S:Communication Error");
			CMobageMgr.Instance.SetError();
			return true;
		}
		
		Debug.Log ("DEBUG_PUT_TEXTDATA:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}
	/// <summary>
	/// Only clears the flags and posts nothing. The invite request is sent by PrintInvitedLog
	/// instead.
	/// </summary>
	protected void TestFriendInvite()
	{
		if( bOnce )
		{
			bOnce = false;
		}
		if( bServerOnce )
		{	
			bServerOnce = false;
		}
	}
	protected void PrintPickedLog(List<string> pickedUserIds)
	{
		print("UserPickedOnSuccess");
	}
	
	/// <summary>
	/// Joins the ids with a trailing comma each, so ["a","b"] gives "a,b,", and it prints the
	/// partial string on every pass. An empty list leaves INVITED_ID as an empty string.
	/// </summary>
	protected void PrintInvitedLog(List<string> userIds)
	{
		string ids = string.Empty;
		for(int i = 0; i < userIds.Count; i++)
		{


			ids = ids +  userIds[i] +",";
			print("UserInvitedOnSuccess:" + ids );

		}
		
		// LOGIN_ID and INVITED_ID are set before PostRequest, presumably because the
		// INVITE_MOBAGE_FRIEND request reads them from the managers.
		CConnectionMgr.Instance.LOGIN_ID = "debug_fuser00";
		CMobageMgr.Instance.INVITED_ID = ids;
		
		CMobageMgr.RegCallBack(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.INVITE_MOBAGE_FRIEND, CB_TEST_FRIEND_PICK_S, CB_TEST_FRIEND_PICK_F);
		CMobageMgr.PostRequest(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.INVITE_MOBAGE_FRIEND, string.Empty);
		

	}
	
	protected void PrintDismissLog()
	{
		print("EndFriendPicker");
	}

	/// <summary>
	/// The reply is judged by its "error" field rather than statusCode. Only the value 30000 counts
	/// as success, and any other value sets the error flag.
	/// </summary>
	protected bool CB_TEST_FRIEND_PICK_S(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		Debug.Log ("DEBUG_PUT_FRIEND_PICK:Success");
		
		string strRes = _param as string;
		JsonData mJsonData = JsonMapper.ToObject(strRes);
		
		int nRes = (int)mJsonData["error"];
		if( nRes == 30000 )
		{
			Debug.Log ("CB_DEBUG_PUT_FRIEND_PICK_S:Success:" + strRes);
		}
		else
		{
			Debug.Log ("CB_DEBUG_PUT_FRIEND_PICK_S:ERROR:"+nRes);
			CMobageMgr.Instance.SetError();
		}
		return true;
	}
	
	/// <summary>
	/// The same empty-versus-other split as the debug failure callbacks. Every path calls SetError
	/// and returns true.
	/// </summary>
	protected bool CB_TEST_FRIEND_PICK_F(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param)
	{
		string strRes = _param as string;
		if( strRes == string.Empty  )
		{
			Debug.Log ("CB_DEBUG_PUT_FRIEND_PICK_S:Communication Error");
			CMobageMgr.Instance.SetError();
			return true;
		}
		
		Debug.Log ("DEBUG_PUT_FRIEND_PICK:Failure");
		CMobageMgr.Instance.SetError();
		return true;
	}
}
