using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

/// <summary>
/// モバゲーマネージャ
/// </summary>
public class CMobageMgr : MonoBehaviour
{
	public static string strMobagePlayerNameBadRequest = "10109";
	public static string strMobagePlayerNameIncludeNGWord = "10116";
	private static CMobageMgr		instance;
	protected string				_cookie;
	protected string				m_strURL_AUTH			= string.Empty;
	protected string				m_strURL_PLAYER_NAME	= string.Empty;
	protected string				m_strURL_BANK			= string.Empty;
	protected string				m_strURL_DEBUG			= string.Empty;
	protected string				m_strURL_INVITE			= string.Empty;

	protected string				m_strSessionId			= string.Empty;
	protected string				m_strTemporaryCredential = string.Empty;
	protected string				m_strVerifierCode		= string.Empty;
	protected string				m_strMobageID;
	protected string				m_strTransactionID		= string.Empty;
	protected string				m_strInvitedID			= string.Empty;
	protected int					m_itemIndex;

	/// <summary>
	/// モバゲー通信状態
	/// </summary>
	public enum E_STATE
	{
		NONE = 0,
		SENDING = 1,
		ERROR = 2,
	}

	/// <summary>
	/// モバゲー通信状態
	/// </summary>
	private E_STATE					m_eState;
	private bool					m_bVarificating;
	private bool					m_bFunctionConnecting;

	/// <summary>
	/// コールバック
	/// </summary>
	public delegate bool
	CallBackProtocol( DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _cmd, object _param );

	protected Dictionary
		<DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID, CallBackProtocol>	m_htCallBack;
	protected Dictionary
		<DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID, CallBackProtocol>	m_htCallBackError;

	//サンプル実装
	private static RemoteNotificationSendCallBackLib.OnSuccess sendPushNoticeOnSuccess;
	private static RemoteNotificationSendCallBackLib.OnError sendPushNoticeOnError;
	private static Dictionary<string, int> sendPlayerIdList;

	/// <summary>
	/// インスタンスの取得
	/// </summary>
	/// <value>
	/// The instance.
	/// </value>
	public static CMobageMgr	Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType( typeof( CMobageMgr ) ) as CMobageMgr;
				if(instance == null)
				{
					GameObject mobageSingleton = GameObject.Find("CMobageMgrController");
					
					if (mobageSingleton != null)
					{
						instance = mobageSingleton.GetComponent<CMobageMgr>();
					}
					
					if(instance == null)
					{
						mobageSingleton = new GameObject( "CMobageMgr" );
						instance = mobageSingleton.AddComponent<CMobageMgr>();
					}
				}
				instance.InitInternal();
			}
			return instance;
		}
	}

	/// <summary>
	/// TEMPORARY_CREDENTIAL コード
	/// </summary>
	/// <value>
	/// The T emporar y_ CREDENTIAL.
	/// </value>
	public string				TEMPORARY_CREDENTIAL
	{
		get{ return m_strTemporaryCredential;}
		set{ m_strTemporaryCredential = value;}
	}

	/// <summary>
	/// VERIFIER コード
	/// </summary>
	/// <value>
	/// The VERIFIE r_ COD.
	/// </value>
	public string				VERIFIER_CODE
	{
		get{ return m_strVerifierCode;}
		set{ m_strVerifierCode = value;}
	}

	/// <summary>
	/// セッション ID
	/// </summary>
	/// <value>
	/// The SESSIO.
	/// </value>
	public string				SESSION_ID
	{
		get{ return m_strSessionId;}
		set{ m_strSessionId = value;}
	}

	/// <summary>
	/// モバゲー ID
	/// </summary>
	/// <value>
	/// The MOBAG.
	/// </value>
	public string				MOBAGE_ID
	{
		get{ return m_strMobageID;}
		set{ m_strMobageID = value;}
	}

	/// <summary>
	/// トランザクション ID (課金用)
	/// </summary>
	/// <value>
	/// The TRANSACTIO.
	/// </value>
	public string				TRANSACTION_ID
	{
		get{ return m_strTransactionID;}
		set{ m_strTransactionID = value;}
	}

	/// <summary>
	/// 被招待者 の ID
	/// </summary>
	/// <value>
	/// The INVITE.
	/// </value>
	public string				INVITED_ID
	{
		get{ return m_strInvitedID;}
		set{ m_strInvitedID = value;}
	}

	/// <summary>
	/// 課金アイテム インデックス
	/// </summary>
	/// <value>
	/// The ITE.
	/// </value>
	public int					ITEM_INDEX
	{
		get{ return m_itemIndex;}
		set{ m_itemIndex = value;}
	}


	/// <summary>
	/// インスタンス化されたら
	/// </summary>
	void Start ()
	{
	}

	//サンプル実装
	public void SendRemoteNotification(string message)
	{

		MobageRemoteNotificationPayload payload = new MobageRemoteNotificationPayload();
		Dictionary<string, string> extras = new Dictionary<string, string>();
		string toPlayerId = CMobageAuth.Instance.LoginUserId;
		payload.message = message;
		payload.collapseKey = string.Empty;
		payload.style = string.Empty;
		payload.iconUrl = string.Empty;
		payload.extras = extras;

		MobageSocialRemoteNotification.send(
				toPlayerId,
				payload,
				(MobageRemoteNotificationResponse response) =>
				{
					Debug.Log(
						"MobageSocialRemoteNotification.send Succes" +
						response.ToString());
				},
				(MobageError err) =>
				{
					Debug.Log("MobageSocialRemoteNotification.send Failure" + err.ToString());
				});
	}

	/// <summary>
	/// Udpate
	/// </summary>
	void Update ()
	{
	
	}

	/// <summary>
	/// ポーズ機能
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	void OnApplicationPause(bool pauseStatus) {
		
		Debug.Log( "CMobageMgr:OnApplicationPause" );

	}

	/// <summary>
	/// 通信状態の取得
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is connecting; otherwise, <c>false</c>.
	/// </returns>
	public bool	IsConnecting()
	{
		return m_eState == E_STATE.SENDING;
	}

	/// <summary>
	/// エラーのチェック
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is error; otherwise, <c>false</c>.
	/// </returns>
	public bool IsError()
	{
		return m_eState == E_STATE.ERROR;
	}

	/// <summary>
	/// エラーフラグの設定
	/// </summary>
	public void	SetError()
	{
		ChangeState( E_STATE.ERROR );
	}

	public static void RegCallBack(
		DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID	_eCmd
		,CallBackProtocol						_callback
		,CallBackProtocol						_error )
	{
		CMobageMgr.Instance.RegCallBackInternal( _eCmd, _callback, _error );
	}

	/// <summary>
	/// リクエストをポストする
	/// </summary>
	public static void	PostRequest( DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _eCmd , string str_param = "")
	{
		CMobageMgr.Instance.PostRequestInternal( _eCmd , str_param);
	}

	/// <summary>
	/// 通信用URLを作成する
	/// </summary>
	public static void	MakeBaseSSLRequest(
	     ref string url
		, ref Dictionary<string, string> parameters
		, DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID eCmd
		, string str_param = ""
		)
	{
		switch( eCmd )
		{
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TEMP_CREDENTIAL:
		{
			url						= CMobageMgr.Instance.m_strURL_AUTH + "?cmd=" + (int)eCmd;
		}
			break;

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.VERIFICATION:
		{
			break;
		}

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TOKEN_CREDENTIAL:
		{
			url						= CMobageMgr.Instance.m_strURL_AUTH + "?cmd=" + (int)eCmd
									+ "&verifier=" + CMobageMgr.Instance.VERIFIER_CODE
									+ "&mbga_sid=" + CMobageMgr.Instance.SESSION_ID;
		}
			break;

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_MOBAGE_USER_ID:
		{
			url						= CMobageMgr.Instance.m_strURL_AUTH
									+ "?cmd=" + (int)eCmd
									+ "&mbg_sid=" + CMobageMgr.Instance.SESSION_ID
									+ "&sid=" + CConnectionMgr.Instance.LOGIN_ID;
		}
			break;

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.SET_PLAYER_NAME:
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_PLAYER_NAME:
		{
			url						= CMobageMgr.Instance.m_strURL_PLAYER_NAME
									+ "?cmd=" + (int)eCmd
									+ "&mbg_sid=" + CMobageMgr.Instance.SESSION_ID
									+ "&name=" + WWW.EscapeURL( str_param );
		}
			break;

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.BANK_GET_ITEMS:
		{
			url						= CMobageMgr.Instance.m_strURL_BANK;
			parameters["cmd"]		= ((int)eCmd).ToString();
			parameters["sid"]		= CConnectionMgr.Instance.LOGIN_ID;
		}
			break;

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.BANK_CREATE_TRANSACTION:
		{
			url						= CMobageMgr.Instance.m_strURL_BANK;
			parameters["cmd"]		= ((int)eCmd).ToString();
			parameters["sid"]		= CConnectionMgr.Instance.LOGIN_ID;
			parameters["item_index"]= CMobageMgr.Instance.ITEM_INDEX.ToString();
			parameters["mbg_sid"]	= CMobageMgr.Instance.SESSION_ID;
		}
			break;

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.BANK_CLOSE_TRANSACTION:
		{
			DefsFixEnum.E_FIX_DEFS_OS_TYPE eOsType	= DefsFixEnum.E_FIX_DEFS_OS_TYPE.ANDROID;
#if UNITY_IOS
			eOsType					= DefsFixEnum.E_FIX_DEFS_OS_TYPE.IPHONE;
#endif

			url						= CMobageMgr.Instance.m_strURL_BANK;
			parameters["cmd"]		= ((int)eCmd).ToString();
			parameters["sid"]		= CConnectionMgr.Instance.LOGIN_ID;
			parameters["tran_id"]	= CMobageMgr.Instance.TRANSACTION_ID;
			parameters["platform"]	= ((int)eOsType).ToString();
			parameters["mbg_sid"]	= CMobageMgr.Instance.SESSION_ID;
		}
			break;

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.BANK_FORCE_PURCHASE:
		{
			url						= CMobageMgr.Instance.m_strURL_BANK;
			parameters["cmd"]		= ((int)eCmd).ToString();
			parameters["sid"]		= CConnectionMgr.Instance.LOGIN_ID;
			parameters["item_index"] = CMobageMgr.Instance.ITEM_INDEX.ToString();
		}
			break;

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_CREATE_TEXTDATA_GROUP:
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_DELETE_TEXTDATA_GROUP:
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_GET_TEXTDATA:
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_POST_TEXTDATA:
		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.DEBUG_PUT_TEXTDATA:
		{
			url						= CMobageMgr.Instance.m_strURL_DEBUG + "?cmd=" + (int)eCmd;
		}
			break;

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.INVITE_MOBAGE_FRIEND:
		{
			url						= CMobageMgr.Instance.m_strURL_INVITE;
			parameters["cmd"]		= ((int)eCmd).ToString();
			parameters["sid"]		= CConnectionMgr.Instance.LOGIN_ID;
			parameters["invited_id"]= CMobageMgr.Instance.INVITED_ID;
		}
			break;

		case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.CHECK_NGWORD:
		{
			url						= CMobageMgr.Instance.m_strURL_PLAYER_NAME
									+ "?cmd=" + (int)eCmd
									+ "&mbg_sid=" + CMobageMgr.Instance.SESSION_ID
									+ "&name=" + str_param;
		}
			break;

		default:
			Global.Assert( false );
			break;
		}
	}
	
	/// <summary>
	/// ベリファイチェック
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is varificating; otherwise, <c>false</c>.
	/// </returns>
	public bool IsVerificating()
	{
		return m_bVarificating;
	}

	/// <summary>
	/// ベリファイセット
	/// </summary>
	public void	SetVerificating( bool b)
	{
		m_bVarificating = b;
	}
	
	/// <summary>
	/// ファンクションコネクト中
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is function connecting; otherwise, <c>false</c>.
	/// </returns>
	public bool IsFunctionConnecting()
	{
		return m_bFunctionConnecting;
	}

	/// <summary>
	/// ファンクションコネクトの設定
	/// </summary>
	public void	SetFunctionConnecting( bool b )
	{
		m_bFunctionConnecting = b;
	}

	/// <summary>
	/// ソーシャルID の取得
	/// </summary>
	/// <returns>
	/// The socia l_I.
	/// </returns>
	public static string	GetSocialID()
	{
		string str = string.Empty;
		string word = CMobageMgr.Instance.MOBAGE_ID;
		
		// SHA-1ハッシュ値に変換
		System.Security.Cryptography.SHA1 sha1
			= new System.Security.Cryptography.SHA1CryptoServiceProvider();
		
		// バイト配列に変換
		System.Text.UTF8Encoding u8
			= new System.Text.UTF8Encoding();
		byte[] byteArray = u8.GetBytes(word);
		
		// ハッシュ値を求める
		byte[] hash = sha1.ComputeHash(byteArray);
		
		foreach(byte h in hash)
		{
			str += string.Format("{0,0:x2}", h);
		}
		
		return str;
	}

	// --------------------------------------------------------
	// Protected
	// --------------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	protected void			InitInternal()
	{
		DontDestroyOnLoad(gameObject);
		m_htCallBack			= new Dictionary<DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID, CallBackProtocol>();
		m_htCallBackError		= new Dictionary<DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID, CallBackProtocol>();

		TextAsset rAsset		= Resources.Load( "Net/External/MobageConfig" ) as TextAsset;
		if( rAsset != null )
		{
			ReadConfig( rAsset );
		}
	}

	public void RegCallBackInternal(
		 DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID	_cmd
		,CallBackProtocol						_callback
		,CallBackProtocol						_error )
	{
		if(m_htCallBack.ContainsKey(_cmd))
		{
			m_htCallBack.Remove(_cmd);
			m_htCallBackError.Remove(_cmd);
			Debug.Log("Over write callback ... done. "+ _cmd );
		}
		m_htCallBack.Add(_cmd, _callback);
		m_htCallBackError.Add(_cmd, _error);
	}

	/// <summary>
	/// ステートの変更
	/// </summary>
	protected void			ChangeState( E_STATE _state )
	{
		m_eState				= _state;
	}

	/// <summary>
	/// リクエストをポストする
	/// </summary>
	public void	PostRequestInternal(
		DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID _eCmd,
		string str_param=""
	)
	{
		if( m_eState == E_STATE.SENDING )
		{
			Debug.LogError( "送信中です、リクエストが破棄されました："+_eCmd );
			return;
		}
		ChangeState( E_STATE.SENDING );

		string url = string.Empty;
		Dictionary<string, string>	parameters
									= new Dictionary<string, string>();

		MakeBaseSSLRequest( ref url, ref parameters, _eCmd, str_param );
		Debug.Log("Mobage Request:" + url );
		foreach ( KeyValuePair<string , string> entries in parameters ) {
			Debug.Log ("Post " + entries.Key + " " + entries.Value);
		}

		StartCoroutine(
			sendAsynchronousRequest(
				url,
				parameters,
				( WWW www) =>
				{
					ChangeState( E_STATE.NONE );
					Debug.Log( "done request. => " + _eCmd);
					Debug.Log( www.text );
					bool bErrorFlag = false;


					if( www.error != null )
					{
						Debug.Log(	"request Error：" + www.error );
						bErrorFlag	= true;
					}

					string strJsonText = www.text;
					strJsonText = strJsonText.Trim();
					int nIndex	= strJsonText.IndexOf( "{" );
					if( nIndex >= 0 )
					{
						strJsonText	= strJsonText.Substring( nIndex );
					}

					if ( strJsonText == string.Empty )
					{
						Debug.Log ("Communication Error");
						bErrorFlag = true;
					}


					string strError	= string.Empty;
					LitJson.JsonData rJson = null;

					if ( !bErrorFlag )
					{
						try
						{
							rJson = LitJson.JsonMapper.ToObject( strJsonText );
							strError = (string)rJson[ "error" ];
						}
						catch( Exception e )
						{
							Debug.Log( "Response Parse Error :" + e.Message );
							strError = string.Empty;
							bErrorFlag = true;
						}
						if ( !bErrorFlag && strError != "0" )
						{
							Debug.Log("Error Code :"+strError );
							bErrorFlag = true;
						}
					}

					if ( !bErrorFlag )
					{
						Debug.Log( "Success:" + strJsonText );
						if( m_htCallBack.ContainsKey( _eCmd ) )
						{
							m_htCallBack[ _eCmd ]( _eCmd, rJson );
						}
					}
					else
					{
						Debug.LogError( "Request Error => Cmd : " + _eCmd );
						if( m_htCallBackError.ContainsKey( _eCmd ) )
						{
							m_htCallBackError[ _eCmd ]( _eCmd, strError == string.Empty ? null : strError );
						}
					}
				}
			)
		);
	}

	protected IEnumerator	sendAsynchronousRequest(
		string					url,
		Dictionary
		<string,string>			parameters,
		Action<WWW>				hander )
	{
		WWWForm form			= new WWWForm();

		if ( parameters != null )
		foreach ( KeyValuePair<string , string> entries in parameters ) {
			form.AddField(WWW.EscapeURL( entries.Key ), WWW.EscapeURL( entries.Value ));
		}

		Hashtable headers		= setCookie( form );

		byte[] rawData			= form.data;

		WWW www					= null;

		if (rawData.Length > 0)
		{
			// The response is in w.text
			www					= new WWW( url , rawData, headers );
		}
		else
		{
			// The response is in w.text
			www					= new WWW( url );
		}

		yield return www;
		
		getCookie( www );
		
		hander( www );
	}

	private Hashtable		setCookie( WWWForm form )
	{
		Hashtable headers		= form.headers;

		if ( _cookie != null && _cookie.Length > 0 )
		{
			headers[ "COOKIE" ] = _cookie;
		}
		
		return headers;
	}
	
	private void			getCookie( WWW www )
	{
		if ( www.responseHeaders.ContainsKey( "SET-COOKIE" ) )
		{
			string cookie		= www.responseHeaders[ "SET-COOKIE" ];
			_cookie				= cookie;
		}
	}

	protected void ReadConfig( TextAsset rAsset )
	{

		StringReader	rStringReader	= new StringReader( rAsset.text );

		string strLine			= string.Empty;
		
		while( ( strLine = rStringReader.ReadLine() ) != null )
		{

			string[] sSplit			= strLine.Split( new char[]{ '=' } );
			if( sSplit.Length < 2 )
			{
				continue;
			}

			string key				= sSplit[0];
			string value			= sSplit[1];
			switch( key )
			{
			case "URL":
				m_strURL_AUTH		= value + "mobage_api.php";
				m_strURL_PLAYER_NAME= value + "player_name.php";
				m_strURL_BANK		= value + "mobage_purchase_sv.php";
				m_strURL_DEBUG		= value + "mobage_api_debug.php";
				m_strURL_INVITE		= value + "mobage_invite_friends.php";
				break;

			default:
				Debug.LogError( "No Valid Config : " + key );
				break;
			}
		}
	}
}
