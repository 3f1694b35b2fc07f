/*
 * Builds and runs a gallery of event stills on the main menu. Awake initializes the systems if
 * needed and sets up the menu. It then creates an event manager and builds a sorted list of stills
 * whose trigger events pass IsValidGallery and IsOccurrence. Update runs a state machine. SELECT
 * creates the list UI once; a click either starts loading a still (LOAD, then VIEW when loading
 * ends) or, with ID 1000, leaves the screen (END). A mouse release in VIEW returns to SELECT.
 * OnDestroy terminates the still loader that Awake initialized.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EVENT;


public class CEventStillGallery : MonoBehaviour
{

    //---------

    CUIEventGalleryList m_UIGalleryList;
    /// <summary>
    /// Each entry pairs an event ID with its still's index in SimpleList, sorted by SortNo; the
    /// list UI's click IDs index into this list.
    /// </summary>
    List<CStillListElement> m_IDList;
    /// <summary>
    /// Set on click and read again when loading finishes, so the opened still matches the one
    /// requested.
    /// </summary>
    int m_SelectStillID;

    STATE m_State = STATE.STILL_SELECT;

    CEventManager m_EventManager;

    //---------------------------------------------------------------------------------------------
    // 初期化.
    //---------------------------------------------------------------------------------------------
    void Awake()
    {
        if (CSystem.IsInitialized() == false)
        {	// システム初期化.
            CSystem.Initialize();
            CAssetBundleURLManager.Initialize();

            // ゲームデータの初期化
            CGameData.Initialize();
        }

        // メインメニュー処理開始.
        CSingleton<CMainMenuManager>.Instance.StartMainMenuMM();
        // プレイヤー情報.
        CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
        // メインメニュー用コマンド.
        CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);

        // BGの設定.
        CSingleton<CMainMenuManager>.Instance.SetUIBG(CUIBgStlManager.BG.LIBRARY);
        // BG表示有効.
        CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);

		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_EVENT_LIST_ONE, FONT_COLOR.NONE, true));

        if (!Global.HasProLicense())
        {
            CSingleton<CMainMenuManager>.Instance.SetupLoadScene();
        }

        // Must be initialized before MakeList, which reads still data and event flags from it.
        m_EventManager = new CEventManager();
        m_EventManager.Init();

        // Must be ready before any click calls Load; OnDestroy pairs it with Terminate.
        CUIEventStillLoader.Initialize();

        MakeList();
    }

	void OnDestroy()
	{
		CUIEventStillLoader.Terminate();
	}

    //---------------------------------------------------------------------------------------------
    // 更新.
    //---------------------------------------------------------------------------------------------
    void Update()
    {
        switch (m_State)
        {
            case STATE.STILL_SELECT:
                Update_StillSelect();
                break;
            case STATE.STILL_LOAD:
                // Polls the loader each frame and opens the still only after it has finished
                // loading.
                if (!CUIEventStillLoader.IsLoading())
                {
                    m_UIGalleryList.OpenStill(m_SelectStillID);
                    m_State = STATE.STILL_VIEW;
                }
                break;
            case STATE.STILL_VIEW:
                Update_StillView();
                break;
            case STATE.END:
                break;
        }
    }

    void Update_StillSelect()
    {
        if (m_UIGalleryList == null)
        {
            if (0 <= m_IDList.Count)
            {
                // Created only while the field is null; after a still is viewed the list is kept,
                // so returning to SELECT does not rebuild it.
                m_UIGalleryList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.EVENT_GALLERY_LIST) as CUIEventGalleryList;
                m_UIGalleryList.callbackOnClickFunc = UIEventGalleryMenuListOnClick;

                // IDs are added in m_IDList order, because the click handler uses the clicked ID
                // as an index into m_IDList.
                List<int> idList = new List<int>();
                foreach( var element in m_IDList)
                {
                    idList.Add(element.EventID);
                }
                CUIEventGalleryList.Description resourceData = new CUIEventGalleryList.Description(m_EventManager, idList, CEventManager.StillGalleryMaxNum, "イラスト");
                m_UIGalleryList.Create(resourceData);
            }
		}
        else
        {
            // The return input takes the same path as clicking the exit entry.
            if( Global.IsReturn() )
            {
                UIEventGalleryMenuListOnClick(1000);
            }
        }
    }

    void UIEventGalleryMenuListOnClick(int userID)
    {
        // Clicks during LOAD or VIEW are dropped, so a second still cannot be requested mid-load.
        if( m_State != STATE.STILL_SELECT )
        {
            return;
        }

        bool destroyEnable = true;
        // 1000 is the exit ID; any other value is treated as an index into m_IDList.
        if (userID == 1000)
        {
            if (m_UIGalleryList != null)
            {
                m_UIGalleryList.DestroyUIParts();
                m_UIGalleryList = null;
            }

            CMMTownScene.suspendGalleryList = true;
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_EDIT);

            m_State = STATE.END;
        }
        else
        {
            m_SelectStillID = m_IDList[ userID ].StillID;
            CUIEventStillLoader.Load( m_SelectStillID );
            m_State = STATE.STILL_LOAD;
            // The list must stay alive because OpenStill and CloseStill are called on it later.
            destroyEnable = false;
        }

        if( destroyEnable && m_UIGalleryList != null)
        {
            m_UIGalleryList.DestroyUIParts();
            m_UIGalleryList = null;
        }
    }

    void Update_StillView()
    {
        // Left-button release closes the still and returns to SELECT with the same list object.
        if( Input.GetMouseButtonUp( 0 ) )
        {
            if( m_UIGalleryList != null )
            {
                m_UIGalleryList.CloseStill();
            }
            m_State = STATE.STILL_SELECT;
        }
    }

    class CStillListElement
    {
        public int EventID;
        public int StillID;

        public CStillListElement( int eventID, int stillID )
        {
            EventID = eventID;
            StillID = stillID;
        }
    }

    void MakeList()
    {
		m_IDList = new List<CStillListElement>();
        CEventFixedStillData stillData = m_EventManager.GetStillData();

        // Starts at 1, so SimpleList entry 0 is never listed; the stored StillID is the loop index
        // i.
        for( int i=1; i<stillData.SimpleList.Count; i++ )
        {
            int eventID = stillData.SimpleList[i].TriggerEventID;
            if( m_EventManager.IsValidGallery( eventID ) && m_EventManager.IsOccurrence( eventID ) )
            {
                CStillListElement listElement = new CStillListElement( eventID, i );
                m_IDList.Add( listElement );
            }
        }

        // Ascending SortNo by subtraction; for example, SortNo 3 and 7 gives -4, so the first
        // still sorts ahead.
        m_IDList.Sort( (CStillListElement a, CStillListElement b ) => {
            return stillData.SimpleList[a.StillID].SortNo - stillData.SimpleList[b.StillID].SortNo;
        } );
    }

    //---------
    private	enum STATE
    {
        STILL_SELECT,
        STILL_LOAD,
        STILL_VIEW,

        END
    }
}
