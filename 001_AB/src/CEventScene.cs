/*
 * Runs story events when the event scene starts, then sends the game on to the next scene. Other
 * code sets the static Trigger, NextScene and ReserveEventID before loading the scene, because
 * static values survive the load. Awake creates the CEventManager. Start either runs the reserved
 * event ID, or looks up an event for Trigger and derives NextScene from the trigger. Update polls
 * the manager each frame, and once no event is running and m_bActive is set it chains more opening
 * events, honours a scene change reserved in event data slot 1, or calls Clear and switches to
 * NextScene.
 */
using UnityEngine;

/// <summary>
/// イベントシーンクラス（ひとまず、最低限のゲームメインシステムとして使用します） 
/// </summary>
public class CEventScene : MonoBehaviour
{	
    /// <summary>イベント管理クラス</summary>
    private CEventManager m_EventManager;

    /// <summary>
    /// 発生契機(シーン切り替えが行われた契機や挙動、画面遷移の理由を表す)
    /// </summary>
    private static EVENT.TRIGGER_TYPE m_sTrigger = EVENT.TRIGGER_TYPE.NONE;
    /// <summary>
    /// Static, so it keeps its value across scene loads until Clear runs. Start only plays
    /// trigger-based events when its int value is below 20.
    /// </summary>
    public static EVENT.TRIGGER_TYPE Trigger
    {
        get{ return m_sTrigger; }
        set{ m_sTrigger = value; }
    }

    /// <summary>イベント終了後のシーンを指定</summary>
    private static NEXT_SCENE m_sNextScene;
    /// <summary>
    /// Read by Update after the event ends. Start asserts that it is set when a reserved event ID
    /// is run, and SetNextScene overwrites it for trigger-based runs.
    /// </summary>
    public static NEXT_SCENE NextScene
    {
        set { m_sNextScene = value; }
        get { return m_sNextScene; }
    }

    /// <summary>発生させるイベントの番号を指定(ゲーム内から直接イベント番号を指定して実行する場合)</summary>
    private static EVENT.ID m_sReserveEventID;
    /// <summary>
    /// Start runs this ID directly, ahead of Trigger, only when its int value is above zero.
    /// </summary>
    public static EVENT.ID ReserveEventID
    {
        set { m_sReserveEventID = value; }
        get { return m_sReserveEventID; }
    }

    /// <summary>イベント発生を許可する</summary>
    private static bool m_bActive;

    /// <summary>モノローグ有効化フラグ(更新の停止に使用)</summary>
    private bool m_bMonologue;

    /// <summary>
    /// ワーククリア処理
    /// </summary>
    public static void Clear()
    {
        // Resets every static field so the next load starts with no reserved event or destination.
        // Update calls this just before it switches scenes.
        NextScene = NEXT_SCENE.NONE;
        Trigger = EVENT.TRIGGER_TYPE.NONE;
        ReserveEventID = EVENT.ID.MA01_000;
        m_bActive = false;
    }

    /// <summary>
    /// イベントシーン初期化
    /// </summary>
    private void Awake()
    {
        //スクリプトイベント切り替え予約が未設定なら初期化
        if (CGameData.GetEventData().GetValue(1) == 0)
        {
            // Seeds slot 1 with 20 when it is zero. Update treats only values below 20 as a
            // reserved trigger, so 20 makes no reservation.
            CGameData.GetEventData().SetValue(1, 20); 
        }

        // Init must run before Start calls Check or Run.
        m_EventManager = new CEventManager();
        m_EventManager.Init();
    }

    /// <summary>
    /// イベントの発生条件をチェックして実行する
    /// </summary>
    void Start () 
	{
        // If the reserved ID's int value is 0 or less, control falls to the Trigger check. If
        // Trigger is also 20 or above, no event is started here.
        if(0 < (int)ReserveEventID)
        {
            //番号を指定してイベントを発生させる
            m_EventManager.Run((int)ReserveEventID, false);
            Global.Assert(NextScene != NEXT_SCENE.NONE, "番号を指定してイベントを実行する場合はイベント終了後のシーンを設定してください");
        }
        else if((int)Trigger < 20)
        {
            //発生契機からイベントを再生
            CheckRun();

            //シーン遷移先を設定
            SetNextScene();
        }

        // Set after either branch, so Update can reach the scene switch even when CheckRun found
        // no event and cleared the flag.
        m_bActive = true;
	}

    /// <summary>
    /// イベントを更新しながら、終了したら設定されたシーンに移行する
    /// </summary>
    void Update()
    {
        // A false return from the manager's Update is taken to mean no event is running. The
        // static m_bActive keeps this block idle until Start has run.
        if (false == m_EventManager.Update() && m_bActive) 
		{
			//イベント切り替え予約の確認
			int trigger  = CGameData.GetEventData().GetValue(3);
			// Slot 3 must be at least 240 for further opening events to be chained. For example,
			// 239 goes straight on to the scene switch.
			bool bEnableTrigger = (240 <= trigger) ? true : false;
			if(EVENT.TRIGGER_TYPE.OPENING == Trigger && bEnableTrigger) 
			{
				int eventID = m_EventManager.Check(EVENT.TRIGGER_TYPE.OPENING);
				if(m_EventManager.IsValidEventID(eventID))
				{
					Debug.Log ("オープニングの発生契機のイベントを続けて実行します >>> " + eventID);
					// Returns without calling Clear, so Trigger stays OPENING and this check
					// repeats when the event finishes, until Check yields no valid ID.
					m_EventManager.Run(eventID, false);
					return;
				}
            }

            // Waits while a scene load is in progress or while a monologue started by CheckRun is
            // active.
            if (CSceneManager.Instance.isLoading() == false && !m_bMonologue)
            {
                //シーン遷移管理へ移行
                if (CGameData.GetEventData().GetValue(1) < 20)
                {
                    //シーン切り替えの予約がある場合
                    Debug.Log("スクリプト内でシーン切り替えが予約されています＞"
                        + CGameData.GetEventData().GetValue(1));

	                // The slot value is cast straight to a trigger type. If ChangeScene started an
	                // event it returns true, this frame ends, and the block runs again after that
	                // event. Otherwise the NextScene that ChangeScene just set is used below.
	                if(ChangeScene((EVENT.TRIGGER_TYPE)CGameData.GetEventData().GetValue(1)))
	                {
                        return;
	                }
                }

                // Copied first, because Clear resets NextScene to NONE.
                NEXT_SCENE next = NextScene;
                Clear();

                // Most destinations go through the main menu manager's change without an event
                // check. QUEST loads its start scene directly, TOWN maps to MM_EDIT, and NONE or
                // any unlisted value branches to the main menu top.
                switch (next)
                {
                    case NEXT_SCENE.MAIN_MENU:
                      CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_MAIN);
                        break;
                    case NEXT_SCENE.QUEST:
                        CSceneManager.Instance.LoadScene(CSceneManager.SCENE.MM_QUEST_START);
                        break;
                    case NEXT_SCENE.MAP:
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_QUEST);
                        break;
                    case NEXT_SCENE.PARTY:
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_PARTY);
                        break;
                    case NEXT_SCENE.MIX:
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MIX);
                        break;
                    case NEXT_SCENE.GACHA:
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_GACHA);
                        break;
                    case NEXT_SCENE.SHOP:
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SHOP);
                        break;
                    case NEXT_SCENE.FRIEND:
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_FRIEND);
                        break;
                    case NEXT_SCENE.RESULT:
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_RESULT);
                        break;
                    case NEXT_SCENE.TOWN:
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_EDIT);
						break;
                    case NEXT_SCENE.LOGIN_BONUS:
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.LOGIN_BONUS);
                        break;

                    default:
                        CSingleton<CMainMenuManager>.Instance.BranchMainMenuTopNoEventCheck();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Asks the manager for the event that matches Trigger. With a valid ID it runs the event,
    /// stores Run's result as the monologue flag and sets m_bActive; otherwise it clears m_bActive.
    /// </summary>
    private void CheckRun()
    {
        //発生契機でイベント番号を取り出す
        int id = m_EventManager.Check(Trigger);

        if (m_EventManager.IsValidEventID(id))
        {
            m_bMonologue = m_EventManager.Run(id, false);
            m_bActive = true;
        }
        else
        {
            m_bActive = false;
            Debug.Log("実行できるイベントはありませんでした。発生契機：" + Trigger.ToString());
        }
    }

    /// <summary>
    /// Maps Trigger to NextScene. A NONE trigger leaves NextScene unchanged, and any unlisted
    /// trigger gives MAIN_MENU.
    /// </summary>
    private void SetNextScene()
    {
        //指定がない場合はMainScene
        if(Trigger != EVENT.TRIGGER_TYPE.NONE)
        {
             switch (Trigger)
            {
                case EVENT.TRIGGER_TYPE.OPENING:
                    NextScene = NEXT_SCENE.MAIN_MENU;
                    break;
                case EVENT.TRIGGER_TYPE.QUEST_START:
                    NextScene = NEXT_SCENE.QUEST;
                    break;
                case EVENT.TRIGGER_TYPE.QUEST_CLEAR:
                    int quest = CGameData.GetActiveQuestID();
                    // The range is inclusive: quest 100 or 104 returns to the main menu, while 99
                    // or 105 goes to the map.
                    if(100 <= quest && quest <= 104)
                    {
                        NextScene = NEXT_SCENE.MAIN_MENU;
                    }
                     else
                    {
                        NextScene = NEXT_SCENE.MAP;
                    }
                    break;
                case  EVENT.TRIGGER_TYPE.MAP:
                    NextScene = NEXT_SCENE.MAP;
                    break;
                case  EVENT.TRIGGER_TYPE.PARTY:
                    NextScene = NEXT_SCENE.PARTY;
                    break;
                case  EVENT.TRIGGER_TYPE.MIX:
                    NextScene = NEXT_SCENE.MIX;
                    break;
                case  EVENT.TRIGGER_TYPE.GACHA:
                    NextScene = NEXT_SCENE.GACHA;
                    break;
                case  EVENT.TRIGGER_TYPE.SHOP: 
                    NextScene = NEXT_SCENE.SHOP;
                    break;
                case  EVENT.TRIGGER_TYPE.FRIEND:
                    NextScene = NEXT_SCENE.FRIEND;
                    break;
                case EVENT.TRIGGER_TYPE.RESULT:
                    NextScene = NEXT_SCENE.RESULT;
                    break;
                case EVENT.TRIGGER_TYPE.TOWN:
                    NextScene = NEXT_SCENE.TOWN;
                    break;
                // TOWN, CUSTOMER and CHALLEMGE_CLEAR all lead to the town destination.
                case EVENT.TRIGGER_TYPE.CUSTOMER:
                    NextScene = NEXT_SCENE.TOWN;
                    break;
                case EVENT.TRIGGER_TYPE.MAIN_MENU:
                    NextScene = NEXT_SCENE.MAIN_MENU;
                    break;
                case EVENT.TRIGGER_TYPE.CHALLEMGE_CLEAR:
                    NextScene = NEXT_SCENE.TOWN;
                    break;

                default:
                    NextScene = NEXT_SCENE.MAIN_MENU;
                    break;
            }
        }

        // Checked after the switch, so it also applies when Trigger is NONE and overrides any
        // destination chosen above.
        if(m_EventManager.GetEventID() == 43)
        {
            Debug.Log("次の発生契機をログインボーナスに設定");
            NextScene = NEXT_SCENE.LOGIN_BONUS;
        }
    }

    /// <summary>
    /// Replays a trigger that an event script reserved. It sets Trigger, runs a matching event only
    /// when the manager reports a scene event, and recomputes NextScene.
    /// </summary>
    private bool ChangeScene(EVENT.TRIGGER_TYPE triggerType)
    {
        //スクリプトによるシーン切り替え
        Trigger = triggerType;
        if(m_EventManager.IsSceneEvent(triggerType))
        {
            CheckRun();
        }

        //シーン遷移先を設定
        SetNextScene();

        //ここに来るのはスクリプトイベントによるシーン切り替えしかない為、無条件で初期化する。
        CGameData.GetEventData().SetValue(1, 31);
        
        // Slot 1 now holds 31, which is not below 20, so Update will not replay this reservation
        // again.
        Debug.Log("シーン予約のワークをクリアしました");

        // When IsSceneEvent is false, m_bActive keeps whatever value it already had.
        return m_bActive;
    }
}
