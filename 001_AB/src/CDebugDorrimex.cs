/*
 * Debug driver for a scene. Awake brings up CSystem and then loads CGameData before any other
 * step, and Start prepares the event manager. The on-screen button runs event 0 through that
 * manager. Each frame, Update ticks the item-get panel once SetSItemGet has built it, advances a
 * 0–350 counter, and calls CMessageManager.ResidentOnly.
 */
using UnityEngine;

public class CDebugDorrimex : MonoBehaviour
{
	private CUIListRootV_Panel p;

    private float m_test = 0;
	private CUIItemGet m_UIItemGet = null;

    private CEventManager m_EventManager = new CEventManager();

    /*===========================================================================*/
    /*!
     * @method    Awake
     *
     * @return
     *
     * @brief    初期化
     *
     */
    /*===========================================================================*/
    private void Awake()
    {
        //最優先で行うことは、 まずはライターを立ち上げること
        // 各種クラスの立ち上げと初期化
        CSystem.Initialize();
        // Comes after CSystem.Initialize, so the data load can use systems that are already up.
        CGameData.Initialize();  // スクリプトに定義してあるデータの読み込み
    }

    //------------------------------
    // Start関数
    //------------------------------
    void Start()
    {
        m_EventManager.Init();
    }

    //------------------------------
    // SItemGetのセット
    //------------------------------
	private void SetSItemGet(CUIManager.UI_PARTS_ID partsID, int skillID)
    {
        // If the created part is not a CUIItemGet, the `as` cast gives null and the Create call
        // below throws.
        m_UIItemGet = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.ITEM_GET) as CUIItemGet;
        CUIItemGet.Description desc = new CUIItemGet.Description(207, 3, partsID, 99);
        m_UIItemGet.Create(desc);
    }

    //------------------------------
    // Update関数
    //------------------------------
    void Update()
    {
		// Stays null until SetSItemGet runs, so the panel is only ticked after it has been built.
		if (m_UIItemGet != null)
		{
			m_UIItemGet.Update ();
		}

        // Steps by 10 each frame and wraps at 360. It runs 0, 10, … 350, then 360 resets to 0, so
        // one cycle is 36 frames.
        m_test += 10f;
        if (360.0f <= m_test)
        {
            m_test = 0f;
        }
		
		CMessageManager.ResidentOnly();
    }

    //デバッグコード等で使うUI
    void OnGUI()
    {
		if (GUI.Button(new Rect(0, 00, 100, 50), "イベント"))
		{
			m_EventManager.Run(0, false);
		}
    }
}
