/*
 * Debug screen that lists every event flag in the game data with its ON/OFF state and flips a flag
 * when its row is clicked. Start initializes the system and game data, then builds all row labels
 * once. OnGUI draws a back-to-menu button and a scrollable list, and writes each toggle back
 * through the event data.
 */
using UnityEngine;

public class CDebugEvent : MonoBehaviour
{
    /// <summary>
    /// Scroll position of the flag list, kept between OnGUI calls so the list does not jump back to
    /// the top.
    /// </summary>
    private Vector2 m_VecList = Vector2.zero;
    private string[] m_EventFlagName = new string[EVENT.DEFINE.EVENT_NUM];

    // ========================================================
	// コールバック関数：メインモジュール
	// ========================================================

	// 起動直後の１回目のみ呼ばれるイベント関数
	void Start ()
	{
        // システムの初期化
        CSystem.Initialize();

        // アセットプリロード
        CGameData.Initialize();

        for (int i = 0; i < EVENT.DEFINE.EVENT_NUM; i++)
        {
            bool isFlag = CGameData.GetEventData().GetFlag(i);
            EVENT.ID id = (EVENT.ID)i;
            // Label format is a zero-padded index, the enum name and the state, so flag 7 when set
            // reads "007   " plus its name plus "：ON".
            m_EventFlagName[i] = i.ToString("000") + "   " + id.ToString() + "：" + (isFlag ? "ON" : "OFF");
        }

	}
    void OnGUI()
    {

        if (GUI.Button(new Rect(5, 0, 150, 50), "メニューに戻る"))
        {
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_MAIN);
        }
        int w = Screen.width;
        int h = Screen.height;
        GUI.Box(new Rect(5, 55, w - 10, h - 60), "イベントフラグ");
        GUILayout.BeginArea(new Rect(5, 75, w - 10, h - 80));
        m_VecList = GUILayout.BeginScrollView(m_VecList);
        // Passing -1 each frame keeps any row from staying highlighted; the call returns -1 unless
        // a row was clicked in this pass, so one click gives exactly one toggle.
        int selectNo = GUILayout.SelectionGrid(-1, m_EventFlagName, 1);
        GUILayout.EndScrollView();
        GUILayout.EndArea();

        if (0 <= selectNo)
        {
            bool isFlag = CGameData.GetEventData().GetFlag(selectNo);
            isFlag = !isFlag;
            CGameData.GetEventData().SetFlag(selectNo, isFlag);
            EVENT.ID id = (EVENT.ID)selectNo;
            // Only the clicked row's label is rebuilt, in the same format as in Start.
            m_EventFlagName[selectNo] = selectNo.ToString("000") + "   " + id.ToString() + "：" + (isFlag ? "ON" : "OFF");

        }
    }
}
