/*
 * Sends one protocol request at a time through a lazily created component that survives scene
 * loads, then passes the server's reply to callbacks registered per protocol. Send stores the
 * protocol and its parameter and switches the state to SENDING. Update ticks the WebProtocol every
 * frame and starts CoSending once the state's coroutine name differs from the one running.
 * CoSending waits for the web task, returns the state to NONE, and lets the version, data version
 * and maintenance fields of the reply overwrite the result code. It then applies player and game
 * values and invokes the success or error callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CProtocolMgr : MonoBehaviour
{
	private static CProtocolMgr instance = null;

	/// <summary>
	/// CoSending discards the returned bool, so it has no effect on reply handling here.
	/// </summary>
	public delegate bool CallBackProtocol( E_PROTO _proto, object _param );

	private WebProtocol m_Web;

	/// <summary>
	/// The order must match STR_COROUTINE, which is indexed by (int)E_STATE.
	/// </summary>
	public enum E_STATE
	{
		NONE,
		SENDING,
	};
	/// <summary>
	/// An empty entry means that state runs no coroutine, so NONE starts nothing in Update.
	/// </summary>
	public static string[] STR_COROUTINE = new string[]{
		string.Empty,
		"CoSending",
	};

	private E_STATE m_eState;
	/// <summary>
	/// Holds the name of the coroutine Update last started; ChangeState clears it so the next
	/// state's coroutine starts again.
	/// </summary>
	private string m_strCoroutine;

	/// <summary>
	/// Only one protocol is held at a time, because SendInternal rejects new sends while SENDING.
	/// </summary>
	private E_PROTO m_eProtcol;
	private object m_objParam;

	/// <summary>
	/// Both maps are keyed by protocol and filled together by RegCallBackInternal.
	/// </summary>
	protected Dictionary<E_PROTO, CallBackProtocol> m_htCallBack;
	protected Dictionary<E_PROTO, CallBackProtocol> m_htCallBackError;

	/// <summary>
	/// Set true after a successful reply while the app is entered; nothing in this class resets it.
	/// </summary>
	public static bool isUpdateLP = false;

	/// <summary>
	/// 初期化
	/// </summary>
	public static CProtocolMgr Instance
	{
		get {
			// Lookup order is any component in the scene, then an object named
			// CProtocolMgrController, then a new GameObject.
			if( instance == null ){
				instance = FindObjectOfType(typeof(CProtocolMgr)) as CProtocolMgr;

				if( instance == null ){
					GameObject tmp = GameObject.Find( "CProtocolMgrController" );
					if(tmp != null){
						instance = tmp.GetComponent<CProtocolMgr>();
					}
					if( instance == null ){
						tmp = new GameObject("CProtocolMgr");
						instance = tmp.AddComponent<CProtocolMgr>().GetComponent<CProtocolMgr>();
					}
				}
				// Runs whenever the cache was empty, so the dictionaries and m_Web exist before
				// any RegCallBack, Send or Update uses them.
				instance.InitInternal();
			}
			return instance;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		m_strCoroutine = null;
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update ()
	{
		// タスク更新
        m_Web.Update();

		// ステート監視し、変更があればタスクにつなげる
		string strNextCoroutine = STR_COROUTINE[(int)m_eState];
		// After Send, the state is SENDING, so "CoSending" differs from the cleared name and
		// starts once; on later frames the names match and it is not restarted.
		if(strNextCoroutine != string.Empty && strNextCoroutine != m_strCoroutine ){
			StopCoroutine( m_strCoroutine );
			StartCoroutine( strNextCoroutine );
			m_strCoroutine = strNextCoroutine;
		}
	}
	
	/// <summary>
	/// 各種コールバックを登録する
	/// </summary>
	/// <param name="_proto">プロトコル種別</param>
	/// <param name="_callback">correct時実行されるコールバック</param>
	/// <param name="_error">error時実行されるコールバック</param>
	public static void RegCallBack( E_PROTO _proto, CallBackProtocol _callback, CallBackProtocol _error )
	{
		Instance.RegCallBackInternal( _proto, _callback, _error );
	}

	/// <summary>
	/// プロトコルを送る
	/// </summary>
	/// <param name="_proto">プロトコル種別</param>
	/// <param name="_param">プロトコル引数</param>
	public static void Send( E_PROTO _proto, object _param )
	{
		Instance.SendInternal( _proto, _param );
	}

	/// <returns>真:Sending中</returns>
	public bool IsConnecting()
	{
		return m_eState == E_STATE.SENDING;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected void InitInternal()
	{
		// DontDestroy処理
		Object.DontDestroyOnLoad( this.gameObject );
		// 内部参照の初期化
		m_Web = new WebProtocol();
        m_htCallBack = new Dictionary<E_PROTO,CallBackProtocol>();
        m_htCallBackError = new Dictionary<E_PROTO, CallBackProtocol>();
	}

	/// <summary>
	/// 各種コールバックを登録する
	/// </summary>
	/// <param name="_proto">プロトコル種別</param>
	/// <param name="_callback">correct時実行されるコールバック</param>
	/// <param name="_error">error時実行されるコールバック</param>
	public void RegCallBackInternal( E_PROTO _proto, CallBackProtocol _callback, CallBackProtocol _error )
	{
		// Re-registering replaces both the success and the error callback for that protocol.
		if( m_htCallBack.ContainsKey( _proto ) ){
			m_htCallBack.Remove( _proto );
			m_htCallBackError.Remove( _proto );
			Debug.Log("Over write callback ... done. " + _proto.ToString());
		}
		m_htCallBack.Add( _proto, _callback );
		m_htCallBackError.Add( _proto, _error );
	}

	/// <summary>
	/// プロトコルを送る
	/// </summary>
	/// <param name="_proto">プロトコル種別</param>
	/// <param name="_param">プロトコル引数</param>
	public void SendInternal( E_PROTO _proto, object _param )
	{
		// パケット送信中チェック
		if( m_eState == E_STATE.SENDING ){
			// A second send during SENDING is dropped and not queued.
			Debug.LogError( "送信中です、プロトコルが破棄されました：" + _proto );
			return;
		}

		m_eProtcol = _proto;
		m_objParam = _param;
		// ChangeState clears the coroutine name so the next Update starts CoSending.
		ChangeState( E_STATE.SENDING );
	}
	
	/// <summary>
	/// ステート遷移
	/// </summary>
	/// <param name="_state">次のステート</param>
	protected void ChangeState( E_STATE _state )
	{
		m_eState = _state;
		if( m_strCoroutine != string.Empty ){
			StopCoroutine( m_strCoroutine );
		}
		m_strCoroutine = string.Empty;
	}

	/// <summary>
	/// プロトコルを送る
	/// </summary>
	/// <returns>yieldへのコール</returns>
	IEnumerator CoSending()
	{
		// プロトコルを送る
		m_Web.Send( m_eProtcol, m_objParam );

		// Polls once per frame until the web task reports done.
		while (!m_Web.IsDone())
		{
			yield return null;
		}

		// ステートを解除する
		ChangeState( E_STATE.NONE );
		// The state is already NONE here, so a callback can call Send again.
		Debug.Log( "done protocol. => " + m_eProtcol );

		// A null reply skips all checks and calls the error callback with a null parameter.
		JSONPack pack = m_Web.GetJSONPack();
		if( pack != null )
		{
			// Taken from every non-null reply, including failed ones.
			CConnectionMgr.Instance.SERVER_RAND = pack.PROTO_SRAND;

			// アプリ起動時の例外処理
			if( pack.PROTO_APPLE == 2 )
			{
				// バージョンチェック中フラグを立てる
				CSystem.SetCheckingVersion(true);
			}

			// When the reply's version differs from major 1, minor 490, an app update is
			// requested. For the protocols in IsRebootForUpdateTarget, the result is also forced
			// non-zero, so the error callback runs instead.
			if( pack.PROTO_APPLE == 0 )
			{
				// アップデートチェック
				if( pack.PROTO_APP_MAJOR_VER != 1 ||
					pack.PROTO_APP_MINOR_VER != 490)
				{
					// 最新version適用要請中はアップデートチェックをスキップ
					if(true == IsRebootForUpdateTarget()){
						pack.PROTO_RESULT = 17;
					}

					// アプリケーションアップデート要請
					CNetMgr.Instance.SetAppState( CNetMgr.E_APP_STATE.APP_UPDATE );
				}
				else if(true == IsABCheckTarget())
				{
					// Data version is compared only when the app version matched and the protocol
					// is not VERSION.
					if( CVersionData.GetDataVersion() != pack.PROTO_AB_PREFAB_VER){
						// データバージョン適用要請中はデータバージョンチェックをスキップ
						if(true == IsRebootForUpdateTarget()){
							pack.PROTO_RESULT = 18;
						}

						// データのダウンロード要請
						CNetMgr.Instance.SetAppState( CNetMgr.E_APP_STATE.DATA_UPDATE );
					}
				}
			}

			// メンテナンス通知チェック
			if( pack.PROTO_MAINTENANCE > 0 ){
				// Maintenance overrides any earlier result, whatever the protocol.
				pack.PROTO_RESULT = 19;
				CNetMgr.Instance.SetAppState( CNetMgr.E_APP_STATE.MAINTENANCE );
			}

			// 正常動作判定
			if( pack.PROTO_RESULT == 0 )
			{
				// Player and boost values are applied only while the app is entered.
				if( CNetMgr.Instance.IsAppEntry() ){
					// LPを更新する
					if( CValiableDataMgr.PLAYER.GetLP() != pack.PROTO_LP ) {
						// The byte cast keeps only the low 8 bits, e.g. 300 becomes 44.
						CValiableDataMgr.PLAYER.SetLP( (byte)pack.PROTO_LP );
					}

					// LP回復に掛かった時間から残り時間を指定する
					CFixedParameterData fixedData = CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LP_RECOVER_TIME );
					// The remaining timer is the full recovery time minus the time already spent,
					// e.g. 300 and 120 give 180.
					int lpRecoverTime = fixedData.intValue;
					CValiableDataMgr.PLAYER.SetLPRecoverTimer( (lpRecoverTime-pack.PROTO_SUB_RECOVER_TIME) );

					// 冒険者たちのルーレットガチャキャンペーンを更新する
					CValiableDataMgr.PLAYER.SetPartyGachaCampaignTimer( pack.PROTO_PARTY_GACHA_CAMPAIGN );

					// EXPブースト
					CGameData.SetExpBoostTime( pack.PROTO_EXP_BOOST_TIME );

					// LP回復スピードブースト
					CGameData.SetLPSavingTime( pack.PROTO_LP_SAVING_TIME );

					// 高品質率上昇ブースト
					CGameData.SetItemQualityBoostTime( pack.PROTO_ITEM_QUALITY_BOOST_TIME );
					CGameData.SetItemQualityBoostValue( pack.PROTO_ITEM_QUALITY_BOOST_VALUE );

					// ハント依頼
					CGameData.SetHuntRequestTime( 0, pack.PROTO_HUNT_REQUEST_TIME0 );
					// Slots 0 to 3 each receive their own time from the reply.
					CGameData.SetHuntRequestTime( 1, pack.PROTO_HUNT_REQUEST_TIME1 );
					CGameData.SetHuntRequestTime( 2, pack.PROTO_HUNT_REQUEST_TIME2 );
					CGameData.SetHuntRequestTime( 3, pack.PROTO_HUNT_REQUEST_TIME3 );

					CGameData.SetExpBoostValue(pack.PROTO_EXP_BOOST_VALUE);
					CGameData.SetLPSavingValue(pack.PROTO_LP_SAVING_VALUE);

					isUpdateLP = true;
				}

				// プレゼント受け取り件数を更新する
				CNetMgr.PRESENT_LATEST_COUNT = pack.PROTO_PRESENT;

				// appleID
				bool bApple = ( pack.PROTO_APPLE > 0 ) ? true : false;

				// サーバー時間を更新
				CGameData.SetCurrentTime(STimeStamp.Parse(pack.PROTO_SERVER_TIME));

				// 各メニューのキャンペーンを更新
				CNetMgr.SPECIAL_GACHA_CAMPAIGN = pack.PROTO_SPECIAL_GACHA_CAMPAIGN;
				CNetMgr.PARTY_GACHA_CAMPAIGN_TIME = pack.PROTO_PARTY_GACHA_CAMPAIGN;

				// 登録したcallbackを実行する
				CNetMgr.MONETIZATION = ( pack.PROTO_NO_MONETIZATION > 0 ) ? false : true;
				CNetMgr.Instance.SetApple( bApple );
				// A missing success callback only logs an error; the reply is otherwise dropped.
				if( m_htCallBack.ContainsKey( m_eProtcol ) ){
					m_htCallBack[m_eProtcol].Invoke( m_eProtcol, pack );
				}
				else{
					Debug.LogError( "コールバックが登録されていません" );
				}
			}
			else
			{
				// The cast to E_PROTO_RESULT only makes the log show the result by name.
				Debug.LogError( "Protocol Error => PROTO[" + m_eProtcol + "] RESULT[" + (E_PROTO_RESULT)pack.PROTO_RESULT +"]" );
				// 登録したcallbackを実行する
				if( m_htCallBackError.ContainsKey( m_eProtcol ) ){
					m_htCallBackError[m_eProtcol].Invoke( m_eProtcol, pack );
				}
				else{
					Debug.LogError( "コールバックが登録されていません" );
				}
			}
		}
		else
		{
			Debug.LogError( "Protocol Error => PROTO" + m_eProtcol );
			// 登録したcallbackを実行する
			if( m_htCallBackError.ContainsKey( m_eProtcol ) ){
				// Error callbacks must accept a null parameter, because this path has no reply.
				m_htCallBackError[m_eProtcol].Invoke( m_eProtcol, null );
			}
			else{
				Debug.LogError( "コールバックが登録されていません" );
			}
		}
		yield return null;
	}

	/// <summary>
	/// 最新version適用要求プロトコルか？
	/// </summary>
	/// <returns>真:要求プロトコル</returns>
	bool IsRebootForUpdateTarget(){
		// These protocols get their result overwritten when an app or data update is pending.
		if( ( m_eProtcol == E_PROTO.AREA_OPEN )
		   || ( m_eProtcol == E_PROTO.UPDATE_PARTY )
		   || ( m_eProtcol == E_PROTO.REQUEST_DELIVERY )
		   || ( m_eProtcol == E_PROTO.MIX )
		   || ( m_eProtcol == E_PROTO.LOTTERY )
		   || ( m_eProtcol == E_PROTO.SHOP_COMMAND )
		   || ( m_eProtcol == E_PROTO.FRIEND_COMMAND )
		   || ( m_eProtcol == E_PROTO.UPDATE_EDIT )
		   || ( m_eProtcol == E_PROTO.START_CAMPAIGN ) )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// アセットチェック初期化プロトコルか？
	/// </summary>
	/// <returns>真:アセットチェック初期化プロトコル</returns>
	bool IsABCheckTarget(){
		// Every protocol except VERSION takes part in the data version check.
		if( m_eProtcol == E_PROTO.VERSION )
		{
			return false;
		}

		return true;
	}
}
