/*
 * Event test scene. Awake initializes the systems, creates an event manager and starts preloading.
 * Update waits for loading to finish, initializes the manager, then switches between selecting and
 * running according to the manager's IsActive(). OnGUI draws only while selecting: a list of all
 * events, a text box for a typed ID and a start button. Choosing an event fades to black. For a
 * few tutorial IDs it then sets up starting data and loads another scene; otherwise it runs the
 * event in this scene. When that event ends, Update returns to selection and fades back in.
 */
using UnityEngine;
using System;

namespace EVENT
{
	public class CEventViewer : MonoBehaviour
	{
		/* ======================================== */
		/* メソッド：システム処理                        */
		/* ======================================== */
		
		private CEventManager m_EventManager = null;
		/// <summary>
		/// Index of the last chosen event; stays -1 until one is picked.
		/// </summary>
		private int m_SelectNo = -1;
		private Vector2 m_VecList = Vector2.zero;
		private enum STATE
		{
			EVENT_DATA_LOAD_WAIT,	// イベントデータロード待ち
			SELECT_EVEMT,		    // イベント選択中
			EVENT_RUN,	            // イベント実行中
			NUM
		}
		private string[] m_EventName = new string[(int)ID.NUM];
		private string m_strEventID = "0";
		/// <summary>
		/// Stays NUM until Awake sets the load-wait state; Update's default branch ignores it.
		/// </summary>
		private STATE m_State = STATE.NUM;

		// 起動直後の１回目のみ呼ばれるイベント関数
		void Awake ()
        {
            // システムの初期化
            CSystem.Initialize();

            // アセットURL初期化
            CAssetBundleURLManager.Initialize();

			// 自作共通データ：システムの初期化
			CGameData.Initialize();
			// イベントマネージャーを作ります
			m_EventManager = new CEventManager();
			// プリロードリスタート
			CEventManager.StartLoading();
			// ステート移行：イベントデータロード待ち
			m_State = STATE.EVENT_DATA_LOAD_WAIT;

		}
		// Use this for initialization
		void Start ()
		{
			// すべてのイベント名をつくっておこう
			for(int i=0;i<(int)ID.NUM;i++) {
				ID id = (ID)i;
				// Two-line row label: the zero-padded number and enum name, then the display name
				// from CEvent on the next line.
				m_EventName[i] = "No." + i.ToString("000") + "     " + id.ToString() + "\n" + CEvent.GetEventName( id );
			}

			
		}
	
		
		void OnGUI()
		{
			// Nothing is drawn or accepted while loading or while an event runs.
			if(m_State != STATE.SELECT_EVEMT) {
				return;
			}
			int w = Screen.width;
			int h = Screen.height;
			GUI.Box(new Rect(5,       45, w - 10,  h - 50), "確認したいイベントを選択してください");
			GUILayout.BeginArea(new Rect(5, 65, w - 10, h - 70));
			m_VecList = GUILayout.BeginScrollView(m_VecList);
			int sel = GUILayout.SelectionGrid(-1, m_EventName, 1);
			GUILayout.EndScrollView();
			GUILayout.EndArea();

			//SELECTIONGRIDはView領域内でしか効かないらしく動作しないのでこの形を取る
			GUILayout.BeginArea(new Rect(20, 10, 60, 100));
			m_strEventID = GUILayout.TextArea(m_strEventID);
			GUILayout.EndArea();
			
			if(GUI.Button(new Rect(90, 6, 100, 26), "イベント開始"))
			{
				// A typed ID replaces the grid selection. Values at or beyond ID.NUM become -1, so
				// nothing starts.
				sel = UInt16.Parse(m_strEventID, System.Globalization.NumberStyles.Currency);
				if( (int)ID.NUM <= sel ) {
					sel = -1;
				}
			}
			
			UInt16 result = 0;
			// A preview label follows the typed text whenever it parses as a UInt16. IDs outside
			// the enum range show "None".
			if( UInt16.TryParse(m_strEventID, out result ) ) {
				UInt16 tmp = UInt16.Parse(m_strEventID, System.Globalization.NumberStyles.Currency);
				ID id = (ID)tmp;
				GUIStyle st = new GUIStyle();
				GUIStyleState sst = new GUIStyleState();
				sst.textColor = Color.white;
				st.normal = sst;
				if(tmp < (int)ID.NUM ) {
					GUI.Label(new Rect(200, 12 , 300, 26), id.ToString() + " " + CEvent.GetEventName( id ), st );
				}else{
					GUI.Label(new Rect(200, 12 , 300, 26), "None" );
				}
			}

			if ( 0 <= sel) {
				m_SelectNo = sel;
				// The fade to black is immediate (duration 0) and happens before the branch, so it
				// covers both scene loads and in-scene runs.
				CFade.Instance.StartFade( Color.black, false, 0.0f );

				// イベントテストシーンのニューゲーム用イベントのみ
				// 別のシーンへ遷移させる
				if( m_SelectNo == (int)ID.TT01_070 ) {
					// 初期データ
					CGameData.GetPlayerData().AddGameMoney( 150 );
					// The weapon entry is built field by field (item, level 100, evolution
					// properties) before it is added. Fifty HP_L items are then added as well.
					CContainerData wepon = new CContainerData();
					wepon.SetItemID( (int)ITEM.ID.MIER );				// 武器の作成
					wepon.SetLevel( 100 );
					wepon.SetProperty( (int)ITEM.TYPE.EVOLUTION_COUNT,   0x1 );
					wepon.SetProperty( (int)ITEM.TYPE.EVOLUTION_LIMIT,   2 );
					wepon.SetProperty( (int)ITEM.TYPE.EXTEND_SKILL_COUNT,0 );
					CGameData.AddContainerData( wepon );
					CGameData.AddContainerData( (int)ITEM.ID.HP_L, 50, false );
					
					// The chosen ID reaches the Mix scene through this static field, so it must be
					// set before LoadLevel.
					MIX.CMix.EventID = ID.TT01_070;
					// シーン移行:MIX
					Application.LoadLevel( "Mix" );
				}else if( m_SelectNo == (int)ID.TT01_071 ) {
					// シーン移行:MIX
					MIX.CMix.EventID = ID.TT01_071;
					Application.LoadLevel( "Mix" );
				}else if( m_SelectNo == (int)ID.TT01_110 ) {
					// 初期データ
					CGameData.GetPlayerData().AddGameMoney( 150 );
					// This branch seeds money, MP_L items and a level 0 weapon before handing its
					// ID to Mix.
					CGameData.AddContainerData( (int)ITEM.ID.MP_L, 50, false );
					
					CContainerData wepon = new CContainerData();
					wepon.SetItemID( (int)ITEM.ID.NUFUDA00 );				// 武器の作成
					wepon.SetLevel( 0 );
					CGameData.AddContainerData( wepon );
					MIX.CMix.EventID = ID.TT01_110;
					// シーン移行:MIX
					Application.LoadLevel( "Mix" );
				}else if( m_SelectNo == (int)ID.TT01_120 ) {
					// シーン移行：ガチャシーン
					CMMGachaScene.EventID = ID.TT01_120;
					Application.LoadLevel( "MMGachaScene" );
				}else if( m_SelectNo == (int)ID.TT01_121 ) {
					// シーン移行：ガチャシーン
					CMMGachaScene.EventID = ID.TT01_121;
					Application.LoadLevel( "MMGachaScene" );
				}else if( m_SelectNo == (int)ID.TT01_230 ) {
					// シーン移行：パーティシーン
					MIX.CMix.EventID = ID.TT01_230;
					Application.LoadLevel( "MMPartyScene" );
					m_State = STATE.SELECT_EVEMT;
				}else{
					// All other IDs run in this scene. CEvent gets the ID, the end-process type is
					// set, and the manager starts. Update then sees IsActive and moves to
					// EVENT_RUN.
					CEvent.EventID = m_SelectNo;
					// 終了処理のタイプ
					m_EventManager.EndProcess = CEventManager.END_PROCESS_TYPE.NOT_DONE;
					m_EventManager.Run( m_SelectNo, false );
				}
			}
		}
		// 毎フレーム更新イベント関数
		void Update ()
		{
			// The manager is updated every frame in every state, before the state check.
			m_EventManager.Update();
			switch(m_State)
			{
			// ステート終了：イベントデータロード待ち
			case STATE.EVENT_DATA_LOAD_WAIT:
				{
					// ロード中なら待つ
					if( CEventManager.WaitLoading() ) {
						break;
					}
					// プリロード終了
					CEventManager.FinishLoading();
					// マネージャのイニシャライズ
					m_EventManager.Init( true ,false);
				
					// ステート移行：イベント選択
					m_State = STATE.SELECT_EVEMT;
				}
				break;
			
			// ステート：イベント選択中
			case STATE.SELECT_EVEMT:
				{
					// イベントが開始されたら実行中へ
					if(m_EventManager.IsActive())
					{
						m_State = STATE.EVENT_RUN;
					}
				}
				break;
			case STATE.EVENT_RUN:
				{
				
					// When the manager goes inactive, selection reopens and the screen fades in
					// over 0.3 seconds, undoing the black fade started in OnGUI.
					if( !m_EventManager.IsActive() )
					{
						m_State = STATE.SELECT_EVEMT;
						CFade.Instance.StartFade( Color.black, true, 0.3f );
					}
				}
				break;
			// スルー
			default:
			break;
			}
		}
	}
}
