/*
 * Keeps one persistent login-state holder. The first Instance access finds or creates the
 * component and runs InitInternal, which keeps it alive across scene loads and creates empty
 * callback tables. SetLoginID moves the state to LOGIN and, when IsSignIn holds, saves the login
 * ID and device details through PlayerPrefsManager. LogOut returns the state to LOGOUT and clears
 * the ID. IsConnecting and IsConnect both read that same state field.
 */
using System.Collections.Generic;
using Mobage;
using UnityEngine;

public class CConnectionMgr : MonoBehaviour
{
	/// <summary>
	/// IsConnecting checks for SENDING and IsConnect checks for LOGIN. In the shown class only
	/// SetLoginID and LogOut assign the private state field, and neither assigns SENDING.
	/// </summary>
	public enum E_STATE
	{
		LOGOUT = 0,
		SENDING,
		LOGIN,
	}

	/// <summary>
	/// Signature of the handlers that RegCallBack stores per E_CONNECT key, one for success and one
	/// for error.
	/// </summary>
	public delegate bool CallBackConnection(E_CONNECT _connect, object _param);

	private E_STATE				m_eState;
	protected string			m_szLoginID = string.Empty;
	protected string			m_szLoginTimeStamp = string.Empty;
	protected ulong				m_ulLoginRand;
	protected int				m_iServerRand;
	protected bool				m_bUserCheck;
	protected string			m_szIAID = string.Empty;

	/// <summary>
	/// The two tables always share keys, because RegCallBack adds to both together. They stay null
	/// until InitInternal runs through Instance.
	/// </summary>
	protected Dictionary<E_CONNECT, CallBackConnection>	m_htCallBack;
	protected Dictionary<E_CONNECT, CallBackConnection>	m_htCallBackError;

	//========================================================================
	private static CConnectionMgr instance = null;

	/// <summary>
	/// Lookup order is any loaded component of this type, then a GameObject named
	/// CConnectionMgrController, and otherwise a new GameObject with the component added.
	/// InitInternal runs only when the cached field was still null.
	/// </summary>
	public static CConnectionMgr Instance
	{
		get {
			if( instance == null ) 
			{
				instance = FindObjectOfType(typeof(CConnectionMgr)) as CConnectionMgr;
				if ( instance == null ) {
					GameObject obj = GameObject.Find( "CConnectionMgrController" );
					if(obj)
					{
						instance = obj.GetComponent<CConnectionMgr>();
					}

					if(!instance)
					{
						obj = new GameObject("CConnectionMgr");
						instance = obj.AddComponent<CConnectionMgr>();
					}
				}

				instance.InitInternal();
			}
			return instance;
		}
	}
	// 送られたログインID.
	public string LOGIN_ID
	{
		get{ return m_szLoginID;  }
		set{ m_szLoginID = value; }
	}
	// 送られたログイン時間.
	public string LOGIN_TIME_STAMP
	{
		get{ return m_szLoginTimeStamp; }
	}
	// 送られたランダム値.
	public ulong LOGIN_RAND
	{
		get{ return m_ulLoginRand; }
	}
	// サーバから返ってきたランダム値.
	public int SERVER_RAND
	{
		get{ return m_iServerRand;  }
		set{ m_iServerRand = value; }
	}
	// サーバから返ってきたID.
	public string IAID
	{
		get{ return m_szIAID; }
	}
	// ユーザー確認.
	public bool USER_CHECK
	{
		get{ return m_bUserCheck;  }
		set{ m_bUserCheck = value; }
	}

	void Start()
	{

	}

	void Update()
	{
	}

	/// <summary>
	/// 関数登録
	/// </summary>
	public void RegCallBack( E_CONNECT _connect, CallBackConnection _callback, CallBackConnection _error )
	{
		//既にあったら登録しない
		if( m_htCallBack.ContainsKey( _connect ) )
		{
			// The first registration for a key wins. Later calls with the same key leave both
			// handlers unchanged, where Dictionary.Add would otherwise throw on the duplicate key.
			return;
		}

		// 登録
		m_htCallBack.Add( _connect, _callback );
		m_htCallBackError.Add( _connect, _error );
	}

	/// <summary>
	/// ログインID設定
	/// </summary>
	public void SetLoginID( string szLoginID, string szTimestamp, ulong ulLoginRand )
	{
		Debug.Log( "SetLoginID : " + szLoginID + "," + szTimestamp + "," + szTimestamp );
		m_szLoginID  = szLoginID;

		m_szLoginTimeStamp = szTimestamp;
		m_ulLoginRand      = ulLoginRand;

		// LOGIN is set before the save check, so IsConnect becomes true whether or not anything is
		// persisted.
		m_eState = E_STATE.LOGIN;

		// IsSignIn is the inverse of USER_CHECK, so the ID and device info are saved only while
		// USER_CHECK is false. The key for the ID comes from CNetMgr.GetPPLoginIDString.
		if( IsSignIn() )
		{
			// ログインIDを保存.
			PlayerPrefsManager.SetPPString( CNetMgr.Instance.GetPPLoginIDString(), szLoginID );
			PlayerPrefsManager.SetPPString( "DUID", SystemInfo.deviceUniqueIdentifier );
			PlayerPrefsManager.SetPPString( "DMDL", SystemInfo.deviceModel );
			PlayerPrefsManager.SetPPString( "OSYS", SystemInfo.operatingSystem );
			PlayerPrefsManager.PPSave();
		}
	}

	/// <summary>
	/// サインインしているか
	/// </summary>
	public bool IsSignIn()
	{
		// Returns true whenever USER_CHECK is false, including its default value before anything
		// sets it.
		return !USER_CHECK;
	}

	/// <summary>
	/// ログアウト
	/// </summary>
	public void LogOut()
	{
		Debug.Log( "LogOut" );
		// Only the state and the ID are reset. The timestamp, random values, IAID and registered
		// callbacks keep their values.
		m_eState = E_STATE.LOGOUT;
		m_szLoginID = string.Empty;
	}

	/// <summary>
	/// 通信中（ダイアログ用）
	/// </summary>
	public bool IsConnecting()
	{
		// Only SENDING counts; LOGIN and LOGOUT both give false. CNetMgr.IsConnecting ORs this
		// result with other managers.
		return (m_eState == E_STATE.SENDING);
	}

	/// <summary>
	/// 接続しているか
	/// </summary>
	public bool IsConnect()
	{
		return (m_eState == E_STATE.LOGIN);
	}

	public void SetIAID( string strIAID )
	{
		m_szIAID = strIAID;
	}

	/// <summary>
	/// 内部初期化
	/// </summary>
	protected void InitInternal()
	{
		// シーンを遷移しても破棄しない
		DontDestroyOnLoad( gameObject );

		// Running this again replaces both tables and drops any callbacks registered earlier.
		m_htCallBack      = new Dictionary<E_CONNECT, CallBackConnection>();
		m_htCallBackError = new Dictionary<E_CONNECT, CallBackConnection>();
	}
}
