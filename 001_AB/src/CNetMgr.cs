/*
 * Holds app-wide network settings and session flags on a persistent component, and exposes most
 * fields as static properties that go through Instance. The first Instance access locates or
 * creates the component and runs InitInternal once, which reads key=value lines from the NetConfig
 * text resource into URL, SSL and VIAMYGC. Each frame, once the manager is initialized and
 * SetAppEntry(true) has been called, Update combines the busy state of CProtocolMgr,
 * CConnectionMgr and CMobageMgr through IsConnecting. It then shows or hides the loading view in
 * CONNECTING mode, keeping it up for a countdown of frames after traffic stops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mobage;
using UnityEngine;

public class CNetMgr : MonoBehaviour
{
	/// <summary>
	/// IsAppState treats only VALID as usable; any other value passed to SetAppState makes it
	/// return false.
	/// </summary>
	public enum E_APP_STATE
	{
		VALID = 0,
		APP_UPDATE,
		DATA_UPDATE,
		MAINTENANCE,
	}

	/// <summary>
	/// Lets InitInternal read the config only once, and makes Update do nothing until that has
	/// happened.
	/// </summary>
	protected bool m_bInitialized;			// 初期化済みか.
	protected bool m_bInitAppEntry;			// エントリー処理.

	/// <summary>
	/// m_bPutConnecting records that this class showed the loading view. m_iKeepConnectingFrame is
	/// the number of idle frames the view still stays up after that.
	/// </summary>
	protected bool m_bPutConnecting;		// 通信中表記.
	protected int m_iKeepConnectingFrame;	// 通信中表記.

	// プレゼント.
	protected int m_iPresentRenewCount;		// 最新のプレゼント数.
	protected int m_iPresentLatestCount;	// プレゼント数.

	// ログインボーナス.
	protected bool	m_bLoginBounus;					// 表示をしたか.

	// ガチャリニューアル.
	protected int	m_iSpecialGachaCampaign;		// 超性最ガチャプレイ回数.
	protected int	m_iPartyGachaCampaignTime;		// 仲間ガチャ再開.

	protected bool m_bAppResume;

	protected bool m_bApple;

	protected string m_strURL = string.Empty;
	protected string m_strSSL = string.Empty;
	protected string m_strVIAMYGC = string.Empty;
	protected string m_strClientIP = string.Empty;

	// フレンド.
	protected int m_iFriendInfoNum = -1;
	/// <summary>
	/// A value of -1 means friend info has not been received. IsFriendInfo needs a count above
	/// zero, and FriendInfoClear resets the count to 0 rather than -1.
	/// </summary>
	protected int m_iFriendInfoPoint = -1;

	// 日替わりガチャ.
	protected List<int> m_iDayGacha = new List<int>();

	protected List<int> m_iTopBanner = new List<int>();

	protected bool m_bMonetization = true;

	// アプリ状態.
	protected E_APP_STATE		m_eAppState;			// アプリ状態.
	protected string[]			m_astrPrizeApology;
	protected byte				m_byLimitedShopFlag;
	protected int				m_nHuntRank;
	protected int				m_nHuntPoint;
	protected byte				m_nHuntPartition;
	protected ushort            m_nPlayingRequestID;		// プレイ中のリクエストID.
	// プレイログ用のViaMyGCキャッシュ.
	protected string m_strViaMyGCCache = string.Empty;

	// 設定画面.
	protected DateTime m_dtEntryTime = STimeStamp.INVALID_DATE_TIME;
	protected bool m_bNoVoice = true;

	//========================================================================
	private static CNetMgr instance = null;

	/// <summary>
	/// Same lookup order as the connection manager: a loaded component, then an object named
	/// CNetMgrController, and otherwise a new object. The m_bInitialized guard in InitInternal
	/// stops repeat calls from rereading the config.
	/// </summary>
	public static CNetMgr Instance
	{
		get {
			if( instance == null ) 
			{
				instance = FindObjectOfType(typeof(CNetMgr)) as CNetMgr;
				if ( instance == null ) {
					GameObject obj = GameObject.Find( "CNetMgrController" );
					if(obj)
					{
						instance = obj.GetComponent<CNetMgr>();
					}

					if(!instance)
					{
						obj = new GameObject("CNetMgr");
						instance = obj.AddComponent<CNetMgr>();
					}
				}

				instance.InitInternal();
			}
			return instance;
		}
	}

	/// <summary>
	/// Every static property below goes through Instance, so the first read or write of any of them
	/// creates and initializes the manager.
	/// </summary>
	static public bool APP_ENTRY
	{
		get{ return Instance.m_bInitAppEntry; }
	}

	static public string URL
	{
		get{ return Instance.m_strURL; }
	}

	static public string SSL
	{
		get{ return Instance.m_strSSL; }
	}

	static public string VIAMYGC
	{
		get{ return Instance.m_strVIAMYGC; }
	}

	static public string CLIENT_IP
	{
		get{ return Instance.m_strClientIP; }
	}

	static public int PRESENT_RENEW_COUNT
	{
		get{ return Instance.m_iPresentRenewCount; }
		set{ Instance.m_iPresentRenewCount = value; }
	}
	static public int PRESENT_LATEST_COUNT
	{
		get{ return Instance.m_iPresentLatestCount; }
		set{ Instance.m_iPresentLatestCount = value; }
	}

	static public int FRIEND_INFO_NUM
	{
		get{ return Instance.m_iFriendInfoNum; }
		set{ Instance.m_iFriendInfoNum = value; }
	}

	static public int FRIEND_INFO_POINT
	{
		get{ return Instance.m_iFriendInfoPoint; }
		set{ Instance.m_iFriendInfoPoint = value; }
	}

	static public List<int> TOP_BANNER
	{
		get{ return Instance.m_iTopBanner; }
		set{ Instance.m_iTopBanner = value; }
	}

	static public bool LOGIN_BONUS
	{
		get{ return Instance.m_bLoginBounus; }
		set{ Instance.m_bLoginBounus = value; }
	}

	static public int SPECIAL_GACHA_CAMPAIGN
	{
		get{ return Instance.m_iSpecialGachaCampaign; }
		set{ Instance.m_iSpecialGachaCampaign = value; }
	}

	static public int PARTY_GACHA_CAMPAIGN_TIME
	{
		get{ return Instance.m_iPartyGachaCampaignTime; }
		set{ Instance.m_iPartyGachaCampaignTime = value; }
	}

	public static bool MONETIZATION
	{
		get{ return Instance.m_bMonetization; }
		set{ Instance.m_bMonetization = value; }
	}

	public static bool APP_RESUME
	{
		get{ return Instance.m_bAppResume; }
		set{ Instance.m_bAppResume = value; }
	}

	public static bool IS_APPLE
	{
		get{ return Instance.m_bApple; }
	}

	//------------------------------------------------
	// プレイログ用の ViaMyGC.

	public static string VIAMYGC_CACHE
	{
		get{ return Instance.m_strViaMyGCCache; }
		set{ Instance.m_strViaMyGCCache = value; }
	}

	//------------------------------------------------
	// アプリ状態.

	public static E_APP_STATE APP_STATE
	{
		get{ return Instance.m_eAppState; }
	}

	public static string[] PRIZE_APOLOGY
	{
		set{ Instance.m_astrPrizeApology = value; }
		get{ return Instance.m_astrPrizeApology; }
	}

	public static byte LIMITED_SHOP_FLAG
	{
		set{ Instance.m_byLimitedShopFlag = value; }
		get{ return Instance.m_byLimitedShopFlag; }
	}

	//------------------------------------------------
	// 設定.

	public static DateTime ENTRY_TIME
	{
		get{ return Instance.m_dtEntryTime; }
		set{ Instance.m_dtEntryTime = value; }
	}

	public static bool NO_VOICE
	{
		get{ return Instance.m_bNoVoice; }
		set{ Instance.m_bNoVoice = value; }
	}

	//------------------------------------------------
	// ハント.

	public static int HUNT_RANK
	{
		set{ Instance.m_nHuntRank = value; }
		get{ return Instance.m_nHuntRank; }
	}

	public static int HUNT_POINT
	{
		set{ Instance.m_nHuntPoint = value; }
		get{ return Instance.m_nHuntPoint; }
	}

	public static byte HUNT_PARTITION
	{
		set{ Instance.m_nHuntPartition = value; }
		get{ return Instance.m_nHuntPartition; }
	}

	//------------------------------------------------
	// プレイ中のリクエストID.
	public static ushort PLAYING_REQUEST_ID
	{
		set { Instance.m_nPlayingRequestID = value; }
		get { return Instance.m_nPlayingRequestID; }
	}

	public void Start()
	{

	}

	/// <summary>
	/// Update
	/// </summary>
	public void Update()
	{
		// Nothing runs until InitInternal has set the flag.
		if ( ! m_bInitialized ) {
			return;
		}

		// Until SetAppEntry(true) is called, the loading view is never touched from here.
		if ( IsAppEntry() ) // 時間制御から仕切りたくない処理.
		{
			if ( IsConnecting() )
			{
				// On the first busy frame the view is switched to CONNECTING and shown. The flag
				// is recorded only if the view exists, so a missing view is tried again on the
				// next frame.
				if ( ! m_bPutConnecting )
				{
					CUILoadingController loading = CUIRoot2DTop.Instance.GetUILoading();
					if (loading)
					{
						loading.SetType( CUILoadingController.TYPE.CONNECTING );
						loading.SetActive( true );
						m_bPutConnecting = true;
					}
				}
				else
				{
					// 途中で消えないように通信をキープする.
					SetKeepConnecting();
				}
			}
			else if ( m_bPutConnecting )
			{
				// While traffic continues, each frame resets the count to 20, so after the last
				// busy frame the view hides on the 21st idle frame (20 decrements, then the hide).
				// If traffic lasted a single frame, no count was set, so the view hides on the
				// next idle frame unless an earlier count is left over.
				if ( m_iKeepConnectingFrame > 0 ){
					m_iKeepConnectingFrame--;
				} else {
					// The view is hidden and reset only if it is still in CONNECTING mode, so a
					// different mode set elsewhere in the meantime stays up. The flag clears
					// either way.
					if ( CUIRoot2DTop.Instance.GetUILoading().currentType == CUILoadingController.TYPE.CONNECTING )
					{
						CUIRoot2DTop.Instance.GetUILoading().SetActive( false );
						CUIRoot2DTop.Instance.GetUILoading().SetType( CUILoadingController.TYPE.NONE );
					}
					m_bPutConnecting = false;
				}
			}
		}

	}

	/// <summary>
	/// バックグランド
	/// </summary>
	private void OnApplicationPause( bool pauseStatus )
	{
		// バックグラウンドからフォアグランドに戻る過程のみ必要.
		if( !pauseStatus )
		{
	        // This handler only sets the flag on return to the foreground; nothing in this class
	        // clears it.
	        APP_RESUME = true;
		}
	}

	public void Init()
	{
	}

	public bool IsAppEntry()
	{
		return m_bInitAppEntry;
	}
	
	public void SetAppEntry( bool bFlag )
	{
		m_bInitAppEntry = bFlag;
	}

	/// <summary>
	/// サーバ状態
	/// </summary>
	public bool IsAppState()
	{
		// True only for VALID; APP_UPDATE, DATA_UPDATE and MAINTENANCE all give false.
		bool bJudge = true;
		if( m_eAppState != E_APP_STATE.VALID )
		{
			bJudge = false;
		}

		return bJudge;
	}

	public void SetAppState( E_APP_STATE eState)
	{
		m_eAppState = eState;
	}
	
	/// <summary>
	/// 情報を保存
	/// </summary>
	public void SetInfo( S_RECV_CHECK_STATUS_DATA rRecv )
	{
		// Only the client IP is taken from the status data.
		m_strClientIP = rRecv.IP;
	}

	/// <summary>
	/// 通信中.
	/// </summary>
	public bool IsConnecting()
	{
		// All four managers are queried on every call before the OR, and the result is true if any
		// one reports busy.
		bool bIsNetConnecting		= CProtocolMgr.Instance.IsConnecting();
		bool bIsConnectionConnecting= CConnectionMgr.Instance.IsConnecting();
		bool bIsMobageConnecting	= CMobageMgr.Instance.IsConnecting();
		bool bIsFunctionConnecting	= CMobageMgr.Instance.IsFunctionConnecting();

		if( bIsNetConnecting ||
			bIsConnectionConnecting ||
			bIsMobageConnecting ||
			bIsFunctionConnecting ){
			return true;
		}

		return false;
	}

	/// <summary>
	/// プレゼント数
	/// </summary>
	public bool IsPresentCount()
	{
		// True when the two counts differ in either direction, so renew 3 and latest 5 gives true,
		// while equal counts give false.
		return ( Instance.m_iPresentRenewCount == Instance.m_iPresentLatestCount ) ? false : true;
	}

	/// <summary>
	/// プロフィール情報.
	/// </summary>
	public bool IsFriendInfo()
	{
		// Needs a positive count, so both the initial -1 and the 0 from FriendInfoClear mean no
		// info.
		return ( m_iFriendInfoNum > 0 );
	}

	public void FriendInfoClear()
	{
		m_iFriendInfoNum = 0;
	}

	/// <summary>
	/// 通信しているように見せる.
	/// </summary>
	// 次の通信まで消えないようにキープ.
	public void SetKeepConnecting()
	{
		// Update counts this number down once traffic stops. Because Update calls this on every
		// busy frame, the countdown starts from 20 at the last busy frame.
		m_iKeepConnectingFrame = ( 20 );
	}

	public void ClearKeepConnecting()
	{
		// With the count at 0, the next idle Update hides the view straight away.
		m_iKeepConnectingFrame = 0;
	}

	public void SetApple( bool bFlag )
	{
		m_bApple = bFlag;
	}

	//========================================================================
	/// <summary>
	/// 内部初期化
	/// </summary>
	protected void InitInternal()
	{
		// Later Instance lookups that call this again return here without rereading the config or
		// calling DontDestroyOnLoad again.
		if( m_bInitialized )
		{
			return;
		}

		// シーンを遷移しても破棄しない
		DontDestroyOnLoad( gameObject );

		// 設定ファイル読み込み.
		TextAsset tx = Resources.Load( "Net/External/NetConfig" ) as TextAsset;
		// If the resource is missing, URL, SSL and VIAMYGC stay empty strings, but the manager is
		// still marked initialized.
		if ( tx != null )
		{
			ReadConfig( tx );
		}

		m_bInitialized = true;
	}

	/// <summary>
	/// 設定ファイルを読む
	/// </summary>
	protected void ReadConfig( TextAsset rAsset )
	{
		StringReader err = new StringReader ( rAsset.text );
	    string text = string.Empty;

		// Each line is split on every '=' and only split[1] is kept, so "URL=a=b" stores "a".
		// Lines without '=' are skipped. Keys must match exactly, so "URL " with a trailing space
		// is logged as invalid and ignored. A repeated key keeps its last value.
		while ( ( text = err.ReadLine() ) != null ) {
	        string[] split = text.Split('=');
			
			//読み飛ばす
			if( split.Length < 2 )
			{
				continue;
			}
			
			switch ( split[0] ) {
			case "URL":
				m_strURL = split[1];
				break;

			case "SSL":
				m_strSSL = split[1];
			break;

			case "VIAMYGC":
				m_strVIAMYGC = split[1];
				break;
				
			default:
				Debug.LogError( "No Valid Config : " + split[0] );
				break;
			}
	    }
	}

	//------------------------------------------------

	// ログインIDを識別する文字を取得する.
	public string GetPPLoginIDString()
	{
		// Returns the fixed PlayerPrefs key that CConnectionMgr.SetLoginID uses to save the login
		// ID.
		string str;
		str = "LoginID";
		return str;
	}
}
