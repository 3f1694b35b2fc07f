/*
 * Runs one story event at a time. Init takes the event components from the EventController object
 * and feeds them data from the shared static bundle loader or from local loads. Check picks an
 * event ID for a trigger, and Run starts its script. Update must then be called every frame: it
 * moves from RUN to FADE_OUT and then to a server update or a local end process. Exit clears the
 * state and ID and may switch scene using a trigger stored in the event work data. A server
 * failure shows a dialog that either retries or returns to the title.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using Mobage;

/// <summary>
/// イベント管理クラス.
/// </summary>
public class CEventManager : CSingleton<CEventManager>
{
	/// <summary>
	/// Set through EndProcess before the event ends; RunProcess branches on it and Exit resets it
	/// to NORMAL, so any other choice lasts for one event only.
	/// </summary>
	public enum END_PROCESS_TYPE
	{
		NORMAL,		//!< 通常サーバーとやり取りした後終了処理を行う
		LOCAL_ONLY,	//!< ローカルで終了処理を行う
		NOT_DONE,	//!< 終了処理なしで終了する
		NUM
	}

	#region 定数
	/// <summary>
	/// Order matters: IsActiveScript treats every value up to FADE_OUT as the script still running.
	/// </summary>
	private enum STATE
	{
		NONE,			//!< なにもない場合
		RUN,			//!< 実行中
		FADE_OUT,		//!< フェードアウトへ
		SEND_PROTOCOL,	//!< プロトコル送信へ
		SERVER_WAIT,	//!< サーバーからの返信待ち
		END,			//!< 終了
		NUM
	};
	public const float		DEFULAT_FADE_TIME = 0.5f;
	/// <summary>
	/// Length of the four process arrays in the update request; Init allocates them and
	/// m_Process.SetSendData fills them.
	/// </summary>
	public const int		PROCESS_DATA_MAX_NUM = 4;
	#endregion // 定数



	#region メンバ変数
	// 中に含まれるクラス
	[SerializeField]
	private EVENT.CEvent			m_Event;
	[SerializeField]
	private EVENT.CEventCheck		m_Check;	//!< ロードして読み込んだイベントの発生契機を管理するデータ
	[SerializeField]
	private EVENT.CEventProcess		m_Process;	//!< ロードして読み込んだイベントの発生終了時に行う追加情報を管理するデータ
	[SerializeField]
	private EVENT.CEventAppear		m_Appear;
	[SerializeField]
	private EVENT.CEventFixed		m_Fixed;
	[SerializeField]
	private EVENT.CEventFixedCheck	m_FixedCheck;

	/// <summary>
	/// Reused for every update request; its arrays exist only after Init has run.
	/// </summary>
	private S_SEND_UPDATE_EVENT_DATA m_SendData = new S_SEND_UPDATE_EVENT_DATA();

	// 状態
	private STATE				m_State;

	// 今回の実行ID
	private int					m_EventID;

	// 終了処理方法（サーバーとの接続の有無を決める）
	private END_PROCESS_TYPE	m_EndProcessType;

	// ダイアログ（サーバー接続エラー用）
	private CUIUtl.CUIMsgDialogOK m_MsgDialogOK	= new CUIUtl.CUIMsgDialogOK();
	#endregion // メンバ変数

	#region プロパティ
	//!< 今回の実行IDを返す
	public int GetEventID()	{ return m_EventID; }

	//!< 終了処理方法（サーバーとの接続の有無を決める）
	public END_PROCESS_TYPE EndProcess	{ get{ return m_EndProcessType; } set{ m_EndProcessType = value; } }
	#endregion // プロパティ

	#region 関数
	public static EVENT.VERSION GetVersionNo()
	{	return EVENT.VERSION.VER_3_0;	}

	/// <summary>
	/// Static, so a bundle load started through StartLoading outlives any instance; Init with
	/// bUseAssetBundle reads its contents, so the load must be finished first.
	/// </summary>
	static CEventAssetBundleLoader	m_Loader = new CEventAssetBundleLoader();
	/// <summary>
	/// Gallery counts cached by Init so the static properties work without an instance; they stay 0
	/// until Init runs.
	/// </summary>
	static int						m_sGalleryNum		= 0;
	static int						m_sGalleryMaxNum	= 0;
	static int						m_sStillGalleryNum	= 0;
	static int						m_sStillGalleryMaxNum = 0;
	//! 閲覧済みイベント数
	public	static int	GalleryNum			{ get { return m_sGalleryNum; } }
	//! ギャラリーに登場するイベント総数
	public	static int	GalleryMaxNum		{ get { return m_sGalleryMaxNum; } }
	//! 閲覧済みCG数
	public 	static int	StillGalleryNum		{ get{ return m_sStillGalleryNum; } }
	//! ギャラリーに登場するCG総数
	public 	static int	StillGalleryMaxNum	{ get { return m_sStillGalleryMaxNum; } }

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		// Both wrappers take data from the asset bundle; only the gallery flag differs.
		Init( true, false );
	}

	/// <summary>
	/// ギャラリー用初期化.
	/// </summary>
	public void InitGallery()
	{
		Init( true, true );
	}

	/// <summary>
	/// 空白のイベント処理用に初期化(EventControllerから各コンポーネントを取得する).
	/// </summary>
	public void Init( bool bUseAssetBundle, bool bGallery )
	{
		// If the object is missing, the method returns before any field is set, so components from
		// an earlier Init remain, or stay null on the first call.
		GameObject obj = GameObject.Find( "EventController" );
		if( obj == null )
		{
			Debug.LogWarning( "EventControllerがありません。Prefubを追加してください。" );
			return;
		}
		m_Event		= obj.GetComponent< EVENT.CEvent >();
		m_Check		= obj.GetComponent< EVENT.CEventCheck >();
		m_Process	= obj.GetComponent< EVENT.CEventProcess >();
		m_Appear	= obj.GetComponent< EVENT.CEventAppear >();
		m_Fixed		= obj.GetComponent< EVENT.CEventFixed >();
		m_FixedCheck = obj.GetComponent< EVENT.CEventFixedCheck >();

		// Fresh arrays on every Init, each PROCESS_DATA_MAX_NUM long.
		m_SendData.EVENT_PROCESS_PROCESS_ID	= new byte[PROCESS_DATA_MAX_NUM];
		m_SendData.EVENT_PROCESS_PARAM_0	= new int[PROCESS_DATA_MAX_NUM];
		m_SendData.EVENT_PROCESS_PARAM_1	= new int[PROCESS_DATA_MAX_NUM];
		m_SendData.EVENT_PROCESS_PARAM_2	= new int[PROCESS_DATA_MAX_NUM];

		// The bundle path hands each component its content by ASSET_TYPE index; the other path has
		// each component load its own data.
		if( bUseAssetBundle == true )
		{
			m_Check.SetAsset(	m_Loader.GetContent( (int)CEventAssetBundleLoader.ASSET_TYPE.CHECK_3 ) );
			m_Appear.SetAsset(	m_Loader.GetContent( (int)CEventAssetBundleLoader.ASSET_TYPE.APPEAR_2 ) );
			m_Fixed.SetAsset(	m_Loader.GetContent( (int)CEventAssetBundleLoader.ASSET_TYPE.FIXED ) );
			m_FixedCheck.SetAsset( m_Loader.GetContent( (int)CEventAssetBundleLoader.ASSET_TYPE.FIXED_CHECK ) );
			m_Process.SetAsset(	m_Loader.GetContent( (int)CEventAssetBundleLoader.ASSET_TYPE.PROCESS ) );
		}
		else
		{
			m_Check.Load();
			m_Process.Load();
			m_Appear.Load();
			m_Fixed.Load();
			m_FixedCheck.Load();
		}

		// ギャラリー用データセット
		CUIEventStillManager.SetFixedData( m_Fixed.m_FixedData );
		m_Event.bGallery = bGallery;
		m_sGalleryNum 			= GetGalleryNum();
		m_sGalleryMaxNum 		= GetGalleryMaxNum();
		m_sStillGalleryNum 		= GetStillGalleryNum();
		m_sStillGalleryMaxNum 	= GetStillGalleryMaxNum();
	}

	/// <summary>
	/// EVENTから各クエストへの参照をセットする.
	/// </summary>
	public void SetQuest( CQuest questScene )
	{
		if( m_Event != null )
		{
			m_Event.SetQuest( questScene );
		}
	}

	/// <summary>
	/// アセットバンドルのロード開始.
	/// </summary>
	public	static void StartLoading()
	{
		m_Loader.StartLoading();
	}

	/// <summary>
	/// ロード待ち.
	/// </summary>
	public	static bool WaitLoading()
	{
		// Passes the loader's result through; callers wait on this before Init reads bundle
		// content.
		return m_Loader.WaitLoading();
	}

	public	static void FinishLoading()
	{
		// とりあえずなにもしない
	}

	/// <summary>
	/// 発生契機ごとにチェックを行う.
	/// 発生契機グループである発生契機で、チェック対象なかった場合
	/// 下位の発生契機（例：QUEST_START_SERIES -> QUEST_START）で
	/// 再度チェックを行う.
	/// </summary>
	/// <param name='checkTrigger'>
	/// 発生契機
	/// </param>
	public int Check( EVENT.TRIGGER_TYPE checkTrigger )
	{
		// Example: for QUEST_START with no match, GetSeriesTrigger gives QUEST_START_SERIES and
		// that check's result is returned as is; for MIX the mapping gives NONE and -1 comes back.
		int eventID = m_Check.Check( checkTrigger );
		if( IsValidEventID( eventID ) == true )
		{
			// イベントが発生したので返す
			return eventID;
		}

		Global.Assert( IsValidEventID( eventID ) == false );

		// 見つからなかったので、発生契機を一つすすめる
		EVENT.TRIGGER_TYPE lowerTrigger = GetSeriesTrigger( checkTrigger );
		if( lowerTrigger != EVENT.TRIGGER_TYPE.NONE )
		{
			// 一つ下の発生契機でチェック
			int subEventID = m_Check.Check( lowerTrigger );
			return subEventID;
		}

		return -1;
	}

	/// <summary>
	/// 指定されたイベント発生条件が満たされているかをチェックする.
	/// </summary>
	/// <param name='eventID'>
	/// チェックする対象のイベントID.
	/// イベント全体数を超えていた場合は失敗とみなす.
	/// </param>
	public bool Check( int eventID ) {
		bool result = m_Check.Check( eventID );
		return result;
	}

	/// <summary>
	/// 指定したイベント番号のイベントの設定を読み込んで再生する.
	/// </summary>
	/// <returns>
	/// 実行の可否
	/// </returns>
	/// <param name='EventID'>
	/// イベント番号
	/// </param>
	public bool Run( int EventID, bool bStep = false )
	{
		if( m_Event == null )
		{
			Debug.Log( "イベントの実態がありません" );
			return false;
		}

		// IDs of 0 or less are refused before any state changes.
		if( EventID <= 0 )
		{
			Debug.Log( "イベントの番号が不正です" );
			return false;
		}
		// 49に関しては、独自処理を行う
		if( EventID == (int)EVENT.ID._49 )
		{
			// This ID leaves the event system: it loads the Monologue scene and returns without
			// setting m_EventID or the state.
			Debug.Log( "モノローグシーンへ" );
			Application.LoadLevel( "Monologue" );
			return true;
		}

		// 最後のイベントID書く込み
		m_EventID = EventID;
		// The ID is written to the work data before loading, so LAST_EVENT_ID is set even if the
		// load below fails.
		CGameData.GetEventData().SetValue( (int)EVENT.WORK_ID.LAST_EVENT_ID, EventID );

		// ビルド用デバッグ
		EVENT.ID temp = (EVENT.ID)(EventID);

		// リプレイ用のフラグを立てる
		CGameData.SetReplyEventFlag( EventID );

		Debug.Log( "イベントを実行します　EventID："+EventID+"【"+temp.ToString()+"】" +" bStep:"+bStep );
		// Appearance flags for this event, merged with the fixed appearance list, go to the loader
		// together with the fixed character table.
		bool[] appear = m_Appear.GetAppearData( m_EventID );
		appear = m_Fixed.GetMergeAppearList( appear );
		// On a failed load the state is left unchanged.
		if( m_Event.Load( EventID, bStep, appear, m_Fixed.GetFixedCharacterIDTbl() ) == false )
		{
			return false;
		}
		// From here Update drives the event until Exit.
		m_State = STATE.RUN;

		return false;
	}

	//!< 発生契機を指定して、チェックと実行を一発で行うバージョン
	public void CheckRun( EVENT.TRIGGER_TYPE checkTrigger, bool bStep = false )
	{
		// Runs only when Check returns an ID that IsValidEventID accepts; -1 or a missing ID does
		// nothing.
		int result = Check( checkTrigger );
		if( IsValidEventID( result ) )
		{
			Run( result, bStep );
		}
	}

	/// <summary>
	/// 更新.
	/// </summary>
	// 戻り値：このinstanceに対する処理を終了するか
	//	danger : 他のコンポーネントから参照しているためinstanceをNULLにせず、falseが戻ったらシーンを終了させること
	public bool Update()
	{
		// 実態がない場合は無視する
		if( m_Event == null )
		{
			return false;
		}

		// Every handled state returns true; NONE reaches the default branch and returns false so
		// the caller can stop.
		switch( m_State )
		{
		case STATE.RUN:
			// イベント情報更新待ち
			if( m_Event.IsEndScript() )
			{
				// カットイン用：フェードアウトをする
				// ギャラリー用：他シーンへ戻る前にBGMを止める
				if( m_Event.bGallery )
				{
					// In gallery mode the world map BGM starts before the black fade.
					CSoundManager.Instance.PlayBGM( BGM_ID.WORLD_MAP, 0.3f, 0.0f );
				}
				// FADE_OUT then waits for CFade to finish before running the end process.
				CFade.Instance.StartFade( Color.black, false, DEFULAT_FADE_TIME );
				m_State = STATE.FADE_OUT;
			}
			break;
		case STATE.FADE_OUT:
			if( CFade.Instance.IsFade() == false )
			{
				// Entered once, since RunProcess moves the state on to SERVER_WAIT or NONE.
				RunProcess();
			}
			break;
		case STATE.SEND_PROTOCOL:
			// Reached when a failure dialog sets SEND_PROTOCOL, so this resends the request for
			// the same event.
			SendProtocol();
			break;
		// Nothing to do here; the protocol callbacks either call Exit or set a retry.
		case STATE.SERVER_WAIT:
			// サーバーから返信が着たら遷移する
			break;
		case STATE.END:
			Exit();
			break;
		default:
			return false;
		}

		return true;
	}

	/// <summary>
	/// STEP式イベント用の次に進めるためのメソッド
	/// </summary>
	public	void NextStep()
	{
		// モーションロード中や最中は次へ進めることが出来ない
		if( !m_Event.bStep )
		{
			// Both step methods ignore the call unless the event runs in step mode.
			return;
		}
		m_Event.NextStep();
	}

	/// <summary>
	/// STEP式イベント用の指定された行へ進めるためのメソッド
	/// </summary>
	public	void SetStep( int lineNo )
	{
		// モーションロード中や最中は次へ進めることが出来ない
		if( !m_Event.bStep )
		{
			return;
		}
		m_Event.SetStep( lineNo );
	}

	//!< すべての表示/非表示の操作
	public	void SetAllDisp( bool bDisp )
	{
		m_Event.SetAllDisp( bDisp );
	}

	/// <summary>
	/// SkipButtonを表示するときに、見えていない物も含めてキャラクターを非表示にする.
	/// </summary>
	public	void	SetHideNotArrow()
	{
		m_Event.SetHideNotArrow();
	}


	/// <summary>
	/// 話者矢印を隠す.
	/// </summary>
	public void HideArrow() {
		m_Event.HideArrow();
	}

	/// <summary>
	/// イベント処理が正常に動作しているかを調べる事が出来る.
	/// </summary>
	/// <returns>アクティブならtrue。</returns>
	public bool IsActive() {
		// A step event waiting for input counts as inactive, and so does the NONE state.
		if( m_Event.bStep && m_Event.IsStepWait() )
		{
			return false;
		}
		if( m_State == STATE.NONE ) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// イベント処理のスクリプトが開始されているかを返す.
	/// </summary>
	/// <returns>アクティブならtrue。</returns>
	public bool IsStartScript() {
		return m_Event.IsStartScript();
	}

	/// <summary>
	/// イベント処理のスクリプトが正常に動作しているかを調べる事が出来る.
	/// </summary>
	/// <returns>アクティブならtrue。</returns>
	public bool IsActiveScript() {
		// True only while the script has started and the state is NONE, RUN or FADE_OUT, by enum
		// order.
		if( IsStartScript() && ( m_State <= STATE.FADE_OUT ) ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// サーバー通信中の場合のみtrue
	/// true時には強制シャットダウンを行わない
	/// これはサーバー通信が完了しないと不整合が起こる為
	/// </summary>
	/// <returns>サーバー通信中ならtrue</returns>
	public bool IsConnecting() {
		if( m_State == STATE.SEND_PROTOCOL || m_State == STATE.SERVER_WAIT ){
			return true;
		}
		return false;
	}

	/// <summary>
	/// イベントの終了予約を出す.
	/// </summary>
	/// <param name='bFadeOut'>
	/// フェードアウトがあるかどうか
	/// </param>
	public void EndReserve( bool bFadeOut ) {
		// Ignored outside RUN, so a second call during the fade or server wait does nothing.
		if( m_State != STATE.RUN ) {
			return;
		}

		// カットイン用：フェードアウトをする
		if( bFadeOut ) {
			// Uses a 0.3 second fade, shorter than the DEFULAT_FADE_TIME used when the script ends
			// on its own.
			CFade.Instance.StartFade( Color.black, false, 0.3f );
			m_State = STATE.FADE_OUT;
		}
		// ギャラリー用：空白のイベント処理を経由させる為の手法
		else {
			// Without a fade the end process starts at once, inside this call.
			RunProcess();
		}
	}

	//!< 強制的に指定の終了処理を実行させる
	public void	RunEndProcess( int eventID )
	{
		// Runs the end process for any ID with no container IDs, without changing the state or
		// contacting the server.
		m_Process.Run( eventID, null );
	}

	/// <summary>
	/// イベントを終了する.
	/// </summary>
	public void End() {
		EndReserve( false );
	}

	/// <summary>
	/// Eventが発生済みかを取得する.
	/// </summary>
	public bool IsOccurrence( int eventID ) {
		return CGameData.GetEventData().GetFlag( eventID );
	}

	//!< 指定されたEventIDが有効な物で、かつ存在するかどうかを調べる
	public	bool	IsValidEventID( int eventID )
	{
		// Negative IDs fail before IsExist is asked.
		if( 0 <= eventID && m_Check.IsExist( eventID ) == true )
		{
			return true;
		}

		return false;
	}

	//!< 指定されたEventIDが有効な物で、かつ存在するかどうかを調べる
	public	bool	IsValidEventID( EVENT.ID eventID )
	{
		if( 0 <= (int)eventID && m_Check.IsExist( (int)eventID ) == true )
		{
			return true;
		}

		return false;
	}

	//!< スチルデータを取得する
	public	EVENT.CEventFixedStillData	GetStillData()
	{
		return m_Fixed.GetStillData();
	}


	//!< 発生契機グループ(Series)から個別発生契機(Atom)を取得する
	public EVENT.TRIGGER_TYPE GetDefaultTrigger( EVENT.TRIGGER_TYPE seriesTrigger )
	{
		// Series triggers map to their single form; every other value comes back unchanged.
		switch( seriesTrigger )
		{
		case EVENT.TRIGGER_TYPE.QUEST_START_SERIES:	return EVENT.TRIGGER_TYPE.QUEST_START;
		case EVENT.TRIGGER_TYPE.MAP_SERIES:			return EVENT.TRIGGER_TYPE.MAP;
		}

		return seriesTrigger;
	}

	//!< 個別発生契機(Atom)から発生契機グループ(Series)を取得する
	public EVENT.TRIGGER_TYPE GetSeriesTrigger( EVENT.TRIGGER_TYPE defaultTrigger )
	{
		// The reverse mapping, except that a trigger with no series gives NONE, which Check uses
		// to stop.
		switch( defaultTrigger )
		{
		case EVENT.TRIGGER_TYPE.QUEST_START:	return EVENT.TRIGGER_TYPE.QUEST_START_SERIES;
		case EVENT.TRIGGER_TYPE.MAP:			return EVENT.TRIGGER_TYPE.MAP_SERIES;
		}

		return EVENT.TRIGGER_TYPE.NONE;
	}

	//!< 指定の発生契機がグループ発生契機かどうか（発生契機グループはAtomに比べ、処理を一つ先送りしておくグループ）
	public bool IsSeriesTrigger( EVENT.TRIGGER_TYPE triggerType )
	{
		switch( triggerType )
		{
		case EVENT.TRIGGER_TYPE.QUEST_START_SERIES:
		case EVENT.TRIGGER_TYPE.MAP_SERIES:
			return true;
		}
		return false;
	}

	//!< 指定の発生契機でシーン遷移時にイベントを発動するかどうか
	public bool IsSceneEvent( EVENT.TRIGGER_TYPE triggerType )
	{
		// Exit calls ChangeNextScene only for the five triggers listed here, which return false.
		switch( triggerType )
		{
		case EVENT.TRIGGER_TYPE.QUEST:
		case EVENT.TRIGGER_TYPE.MIX:
		case EVENT.TRIGGER_TYPE.MIX_COMPLETE:
		case EVENT.TRIGGER_TYPE.PARTY:
		case EVENT.TRIGGER_TYPE.GACHA:
			return false;
		}

		return true;
	}

	//!< 指定のイベントがギャラリーに特別に表示される物かどうかを返す
	public bool IsValidGallery( int eventID )
	{
		return m_Check.IsValidGallery( eventID );
	}


	//!< 発生契機テーブル(すでに発動したイベントIDを含む)
	public	List<EVENT.CEventCheckData.CheckData> GetCheckDataList()
	{
		// A null m_Check, as before Init, asserts and returns null; the two methods below do the
		// same.
		if( m_Check == null )
		{
			Global.Assert( false );
			return null;
		}
		return m_Check.GetCheckDataList();
	}

	//!< 発生契機テーブル(すでに発動したイベントIDを含む)
	public	List<EVENT.CEventCheckData2.CheckData> GetCheckDataList2()
	{
		if( m_Check == null )
		{
			Global.Assert( false );
			return null;
		}
		return m_Check.GetCheckDataList2();
	}

	//!< 発生契機テーブル(すでに発動したイベントIDを含む)
	public	List<EVENT.CEventCheckData3.CheckData> GetCheckDataList3()
	{
		if( m_Check == null )
		{
			Global.Assert( false );
			return null;
		}
		return m_Check.GetCheckDataList3();
	}

	//!< 最終発生IDをクリアする
	public	void	ClearLastEventID()
	{
		CGameData.GetEventData().SetValue( (int)EVENT.WORK_ID.LAST_EVENT_ID, 0 );
	}

	//!< イベントのタイトルを取得する
	public string GetTitle( int eventID )
	{
		return m_Check.GetTitle( eventID );
	}

	/// <summary>
	/// 条件を満たすイベントの総数を返す.
	/// </summary>
	/// <returns>イベントの総数</returns>
	public int GetGalleryNum() {
		return m_Check.GetGalleryNum();
	}

	/// <summary>
	/// ギャラリー表示期間に限ったイベント総数を返す.
	/// </summary>
	public int GetGalleryMaxNum()
	{
		return m_Check.GetGalleryMaxNum();
	}


	/// <summary>
	/// 条件を満たすスチルイベント数を返す.
	/// </summary>
	/// <returns>スチルの総数</returns>
	public int GetStillGalleryNum() {
		// Counts stills whose trigger event shows in the gallery and has occurred. Example: three
		// stills, two gallery-valid and one of those occurred, give 1 here and 2 from
		// GetStillGalleryMaxNum.
		if( m_Fixed == null || m_Fixed.GetStillData() == null )
		{
			Global.Assert( false );
			return 0;
		}

		int num = 0;
		foreach( var item in m_Fixed.GetStillData().SimpleList )
		{
			if( IsValidGallery( item.TriggerEventID ) == false )
			{
				// 非表示の物は無視する
				continue;
			}
			if( IsOccurrence( item.TriggerEventID ) == true )
			{
				num++;
			}
		}

		return num;
	}

	/// <summary>
	/// ギャラリー表示期間に限ったスチル総数を返す.
	/// </summary>
	public int	GetStillGalleryMaxNum()
	{
		// Same filter without the occurrence check, so for the same data it is never below
		// GetStillGalleryNum.
		if( m_Fixed == null || m_Fixed.GetStillData() == null )
		{
			Global.Assert( false );
			return 0;
		}

		int num = 0;
		foreach( var item in m_Fixed.GetStillData().SimpleList )
		{
			if( IsValidGallery( item.TriggerEventID ) == true )
			{
				num++;
			}
		}

		return num;
	}


	/// <summary>
	/// CEventFixedCheckMainStoryDataを返す.
	/// </summary>
	public	EVENT.CEventFixedCheckMainStoryData		GetMainStoryData() {
		return m_FixedCheck.GetMainStoryData();
	}


	/// <summary>
	/// CEventFixedCheckManagementStoryDataを返す.
	/// </summary>
	public	EVENT.CEventFixedCheckManagementStoryData		GetManagementStoryData() {
		return m_FixedCheck.GetManagementStoryData();
	}


	/// <summary>
	/// 指定されたギャラリー表示
	/// </summary>
	/// <param name="galleryType">調べたい分類.</param>
	/// <param name="bCheckOccurrence">発生済みかのチェックを行うかどうか. false=全て</param>
	/// <param name="characterNo">キャラクター. -1=全て</param>
	public	List<int>		GetEventList( EVENT.GALLERY_TYPE galleryType, bool bCheckOccurrence, int characterNo )
	{
		return m_Check.GetEventList( galleryType, bCheckOccurrence, characterNo );
	}

	public List<int> GetEventSecondList( List<int> parentList, int secondListNo )
	{
		return m_Check.GetEventSecondList( parentList, secondListNo );
	}


	/// <summary>
	/// イベント終了やキャンセル後に次のシーンへの遷移を行う
	/// </summary>
	public	void	ChangeNextScene()
	{
		// シーン遷移中の場合は何もしない
		if( CSceneManager.Instance.isLoading() == true )
		{
			// While a scene is loading, the stored trigger is left in place for a later call.
			return;
		}

		// 次シーンへの遷移フラグを取得
		int trigger = CGameData.GetEventData().GetValue( 1 );
		// 遷移したらトリガー無効
		CGameData.GetEventData().SetValue( 1, (int)EVENT.TRIGGER_TYPE.NONE );

		// 有効な物以外は無視する
		// EVENT.CEventCheck.Check 内で指定した EventID ⇒ trigger に 1がセットされているため、とくに定数定義なし
		if( 0 < trigger && trigger < (int)EVENT.TRIGGER_TYPE.NUM )
		{
			// The trigger comes from work slot 1 and is cleared to NONE before this point, so each
			// stored scene change happens once. Only values from 1 to NUM-1 act.
			Debug.Log( "スクリプト内でシーン切り替えが予約されています＞" + trigger );
			switch( (EVENT.TRIGGER_TYPE)trigger )
			{
			// クエストスタートを通ってクエスト確認へ
			case EVENT.TRIGGER_TYPE.QUEST_START:
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_QUEST_START );
				break;
			// 直接クエストへ
			case EVENT.TRIGGER_TYPE.QUEST:
				CSceneManager.Instance.LoadScene( CSceneManager.SCENE.QUEST );
				break;
			// 冒険にいってマップの確認
			case EVENT.TRIGGER_TYPE.MAP:
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_QUEST );
				break;
			// 直接ミックス画面へ
			case EVENT.TRIGGER_TYPE.MIX:
				CSceneManager.Instance.LoadScene( CSceneManager.SCENE.MIX );
				break;
			// パーティへ
			case EVENT.TRIGGER_TYPE.PARTY:
				// PARTY alone uses the NoEventCheck variant.
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_PARTY );
				break;
			// ガチャへ
			case EVENT.TRIGGER_TYPE.GACHA:
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_GACHA );
				break;
			// ショップへ
			case EVENT.TRIGGER_TYPE.SHOP:
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_SHOP );
				break;
			// 登録キャラへ
			case EVENT.TRIGGER_TYPE.FRIEND:
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_FRIEND );
				break;
			// リザルトへ
			case EVENT.TRIGGER_TYPE.RESULT:
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_RESULT );
				break;
			// 街づくり
			case EVENT.TRIGGER_TYPE.TOWN:
				// TOWN and CUSTOMER both open the MM_EDIT scene.
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_EDIT );
				break;
			// 役場へ
			case EVENT.TRIGGER_TYPE.CUSTOMER:
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_EDIT );
				break;
			// メインメニューへ
			case EVENT.TRIGGER_TYPE.MAIN_MENU:
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_MAIN );
				break;
			// 存在しない物
			case EVENT.TRIGGER_TYPE.DUMMY:
			case EVENT.TRIGGER_TYPE.OPENING:
			case EVENT.TRIGGER_TYPE.TUTORIAL:
			case EVENT.TRIGGER_TYPE.CHALLEMGE_CLEAR:
			default:
				// Triggers with no scene, and any value not listed, only assert.
				Global.Assert( false, "Error!! 指定の発生契機へのシーン切り替えは行えません" );
				break;
			}
		}
	}


	#region 状態ごとの処理を分けている関数
	/// <summary>
	/// 終了処理の分岐を行う
	/// </summary>
	private void RunProcess()
	{
		// NORMAL goes to the server and ends in a callback. LOCAL_ONLY runs the end process with
		// no container IDs and exits at once. NOT_DONE and any other value exit without it.
		switch( EndProcess )
		{
		case END_PROCESS_TYPE.NORMAL:
			SendProtocol();
			break;

		case END_PROCESS_TYPE.LOCAL_ONLY:
			m_Process.Run( m_EventID, null );
			Exit();
			break;

		case END_PROCESS_TYPE.NOT_DONE:
		default:
			Exit();
			break;
		}
	}


	/// <summary>
	/// 終了処理を行う.
	/// </summary>
	private void Exit()
	{
		m_Event.Exit();

		// Because of this reset, each event ends through the server unless EndProcess is set
		// again.
		EndProcess = END_PROCESS_TYPE.NORMAL;
		m_State = STATE.NONE;
		// The ID is saved before m_EventID is cleared because the trigger lookup below needs it.
		int eventID = m_EventID;
		m_EventID = 0;	// 閉じたので0でリセット IsActiveで使う

		// シーン遷移を伴うイベントは自分で遷移を行うので、次シーン置き場の初期化を行ってはいけない
		if( IsSceneEvent( m_Check.GetTrigger( eventID ) ) == false )
		{
			ChangeNextScene();
		}
	}


	/// <summary>
	/// サーバーに送る準備と送信を行う.
	/// </summary>
	private void SendProtocol()
	{
		// The event ID is narrowed to ushort for the request; m_Process then fills the process
		// arrays for this ID.
		m_SendData.EVENT_PROCESS_EVENT_ID = (ushort)m_EventID;
		m_Process.SetSendData( m_EventID, ref m_SendData );
		// This event sends the party update request instead of the event update.
		if( m_EventID == (int)EVENT.ID._35 )
		{
			S_SEND_TUTORIAL_UPDATE_PARTY_DATA param = new S_SEND_TUTORIAL_UPDATE_PARTY_DATA();
			param.UPDATE_PARTY_ALL_CURRENT_PARTY_ID	= CGameData.GetPlayerData().GetPartyID();
			param.UPDATE_PARTY_ALL_PARTY_ID			= new byte[ 4 ];
			param.UPDATE_PARTY_ALL_CHARACTER_0		= new byte[ 4 ];
			param.UPDATE_PARTY_ALL_CHARACTER_1		= new byte[ 4 ];
			param.UPDATE_PARTY_ALL_CHARACTER_2 	    = new byte[ 4 ];

			// 必要なフォースパーティのみ埋める
			int i;
			// Fills all four parties from the player's party data.
			for( i = 0; i < 4; i++ )
			{
				param.UPDATE_PARTY_ALL_PARTY_ID[i]		= CGameData.GetPartyData( i ).GetPartyID();
				param.UPDATE_PARTY_ALL_CHARACTER_0[i]	= CGameData.GetPartyData( i ).GetMember( CPartyData.MEMBER.MEMBER_0 );
				param.UPDATE_PARTY_ALL_CHARACTER_1[i]	= CGameData.GetPartyData( i ).GetMember( CPartyData.MEMBER.MEMBER_1 );
				param.UPDATE_PARTY_ALL_CHARACTER_2[i] 	= CGameData.GetPartyData( i ).GetMember( CPartyData.MEMBER.MEMBER_2 );
			}

			// 残りのパーティは強制的に1人目にフレジリア
			for( ; i < 4; i++ )
			{
				param.UPDATE_PARTY_ALL_PARTY_ID[i]		= (byte)i;
				param.UPDATE_PARTY_ALL_CHARACTER_0[i]	= (int)CCharacterData.CHARACTER_ID.BEGINNER;
				param.UPDATE_PARTY_ALL_CHARACTER_1[i]	= (int)CCharacterData.CHARACTER_ID.NONE;
				param.UPDATE_PARTY_ALL_CHARACTER_2[i] 	= (int)CCharacterData.CHARACTER_ID.NONE;
			}

			// 所持しているキャラクターのパーティを送る
			int charaNum = 0;
			// Two passes over the characters: the first counts those with the CHECK flag to size
			// the arrays, and the second fills them in order. Example: five characters flagged at
			// 0, 2 and 3 give charaNum 3, and land in slots 0, 1 and 2.
			for( int charaNo = 0; charaNo < CGameData.GetCharacterDataNum(); charaNo++ )
			{
				if( CGameData.GetCharacterData( charaNo ).GetFlag( CCharacterData.FLAG.CHECK ) == true )
				{
					charaNum++;
				}
			}

			param.UPDATE_PARTY_ALL_CHARACTER_ID		= new byte[ charaNum ];
			param.UPDATE_PARTY_ALL_WEAPON			= new string[ charaNum ];
			param.UPDATE_PARTY_ALL_PROTECTOR		= new string[ charaNum ];
			param.UPDATE_PARTY_ALL_ACCESSORY 		= new string[ charaNum ];

			int charaIndex = 0;
			int pIndex = 0;
			for( ; charaIndex < CGameData.GetCharacterDataNum(); charaIndex++ )
			{
				// 持っていなかったらやめる
				if( CGameData.GetCharacterData( charaIndex ).GetFlag( CCharacterData.FLAG.CHECK ) == false )
				{
					continue;
				}
				param.UPDATE_PARTY_ALL_CHARACTER_ID[pIndex]	= CGameData.GetCharacterData( charaIndex ).GetCharacterID();
				// Equipment container IDs are sent as strings.
				param.UPDATE_PARTY_ALL_WEAPON[pIndex]		= CGameData.GetCharacterData( charaIndex ).GetEquipmentContainerID(
																				CCharacterData.EQUIPMENT.WEAPON ).ToString();
				param.UPDATE_PARTY_ALL_PROTECTOR[pIndex]	= CGameData.GetCharacterData( charaIndex ).GetEquipmentContainerID(
																				CCharacterData.EQUIPMENT.PROTECTOR ).ToString();
				param.UPDATE_PARTY_ALL_ACCESSORY[pIndex]	= CGameData.GetCharacterData( charaIndex ).GetEquipmentContainerID(
																				CCharacterData.EQUIPMENT.ACCESSORY ).ToString();
				pIndex++;
			}


			// Callbacks are registered before Send; the state is set to SERVER_WAIT right after
			// either request.
			CProtocolMgr.RegCallBack( E_PROTO.TUTORIAL_UPDATE_PARTY,
										new CProtocolMgr.CallBackProtocol( CB_TUTORIAL_PARTY_SUCCESS ),
										new CProtocolMgr.CallBackProtocol( CB_TUTORIAL_PARTY_FAILURE ) );
			CProtocolMgr.Send( E_PROTO.TUTORIAL_UPDATE_PARTY, param );
		}
		else
		{
			CProtocolMgr.RegCallBack( E_PROTO.UPDATE_EVENT,
										new CProtocolMgr.CallBackProtocol( CB_EVENT_SUCCESS ),
										new CProtocolMgr.CallBackProtocol( CB_EVENT_FAILURE ) );
			CProtocolMgr.Send( E_PROTO.UPDATE_EVENT, m_SendData );
		}

		m_State = STATE.SERVER_WAIT;
	}
	#endregion // 状態ごとの処理を分けている関数

	#region コールバック関数
	/// <summary>
	/// サーバープロトコルが成功した場合のコールバック.
	/// </summary>
	private bool CB_EVENT_SUCCESS( E_PROTO _proto, object _param )
	{
		Debug.Log( "Event : Success" );

		S_RECV_UPDATE_EVENT_DATA data = _param as S_RECV_UPDATE_EVENT_DATA;

		// コンテナをULONGに切り返る
		ulong[] pContainerID = null;
		// Container IDs arrive as strings and are parsed to ulong. A null or empty list passes
		// null to m_Process.Run, and ulong.Parse throws on text that is not an unsigned number.
		if( data.CONTAINER_ID != null && 0 < data.CONTAINER_ID.Length )
		{
			pContainerID = new ulong[ data.CONTAINER_ID.Length ];
			for( int i = 0; i < data.CONTAINER_ID.Length; i++ )
			{
				pContainerID[ i ] = ulong.Parse( data.CONTAINER_ID[ i ] );
			}
		}


		// The end process runs only after the server accepted the update; Exit then clears the
		// state.
		m_Process.Run( m_EventID, pContainerID );

		// チュートリアルクリアの場合だけ Adjust でイベント発行
		if( m_EventID == (int)EVENT.ID._43 )
		{
			// For this one event the tutorial end action is sent and LOGIN_BONUS is set, before
			// Exit resets m_EventID.
			CAdjustManager.SendEvent( CAdjustManager.ACTION_KEY.TUTORIAL_END );
			CNetMgr.LOGIN_BONUS = true;
		}

		Exit();

		return true;
	}

	private bool CB_TUTORIAL_PARTY_SUCCESS( E_PROTO _proto, object _param )
	{
		Debug.Log( "TutorialParty : Success" );
		// Same ending as a successful event update, with no container IDs.
		m_Process.Run( m_EventID, null );
		Exit();
		return true;
	}

	/// <summary>
	/// サーバープロトコルが失敗した場合のコールバック.
	/// </summary>
	private bool CB_EVENT_FAILURE( E_PROTO _proto, object _param )
	{
		Debug.Log( "Event : Failure" );

		string msg_str = string.Empty;
		bool b_connecting = false;

		// A null parameter counts as a connection error: the generic loading error is shown, and
		// closing the dialog sets SEND_PROTOCOL so the next Update resends. A reply carrying an
		// error shows its message and returns to the title.
		if( _param == null )
		{
			msg_str			= CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR,
															FONT_COLOR.NONE, true );
			b_connecting	= true;
		}
		else
		{
			S_RECV_UPDATE_EVENT_DATA data = _param as S_RECV_UPDATE_EVENT_DATA;
			msg_str = WebUtil.GetErrorString( (int)E_PROTO.UPDATE_EVENT, data.PROTO_RESULT );
		}
		// The close callback captures b_connecting, so the retry or the return to the title
		// happens only when the dialog closes.
		m_MsgDialogOK.OpenDialog( msg_str, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
									(userID) =>
									{
										m_MsgDialogOK.CloseDialog( () =>
										{
											// 通信エラーだった場合は再度通信
											if( b_connecting )
											{
												m_State = STATE.SEND_PROTOCOL;
											}
											// 再度通信でエラーが戻ってきた場合はタイトルまで戻す
											else
											{
												CSingleton<CMainMenuManager>.Instance.ReturnTitle();
											}
										}, true );
									} );
		return true;
	}

	/// <summary>
	/// Same dialog and retry logic as CB_EVENT_FAILURE, but the result is read from the party
	/// update reply.
	/// </summary>
	private bool CB_TUTORIAL_PARTY_FAILURE( E_PROTO _proto, object _param )
	{
		Debug.Log( "Event : Failure" );

		string msg_str = string.Empty;
		bool b_connecting = false;

		if( _param == null )
		{
			msg_str = CMessageManager.GetMessage(	MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true );
			b_connecting	= true;
		}
		else
		{
			S_RECV_TUTORIAL_UPDATE_PARTY_DATA data = _param as S_RECV_TUTORIAL_UPDATE_PARTY_DATA;
			msg_str = WebUtil.GetErrorString( (int)E_PROTO.TUTORIAL_UPDATE_PARTY, data.PROTO_RESULT );
		}
		m_MsgDialogOK.OpenDialog( msg_str, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
									(userID) =>
									{
										m_MsgDialogOK.CloseDialog( () =>
										{
											// 通信エラーだった場合は再度通信
											if( b_connecting )
											{
												m_State = STATE.SEND_PROTOCOL;
											}
											// 再度通信でエラーが戻ってきた場合はタイトルまで戻す
											else
											{
												CSingleton<CMainMenuManager>.Instance.ReturnTitle();
											}
										}, true );
									} );
		return true;
	}
	#endregion // コールバック関数

	#endregion // 関数
}
