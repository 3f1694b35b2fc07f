/*
 * Drives the event gallery screen as a state machine. Awake counts events into two-column tables
 * for each story type, character, episode and campaign: all events in one column, and those listed
 * with the occurrence check on in the other. Each frame, the handler for m_State builds a menu
 * list or an event list if none exists. Their click callbacks change m_State and destroy the list,
 * so the next frame builds the screen for the new state. Picking an event hands it to
 * CEventManager.Run, and when the manager goes inactive the list for the same state is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;

public class CEventGallery : MonoBehaviour
{
#region ENUM
	/// <summary>
	/// STORY_SELECT is the top menu. The next three states are second-level menus for episodes,
	/// characters and campaigns, and the *_EVENT_SELECT states list events. END is set when leaving
	/// the scene; it matches no handler case in Update, so nothing more is built.
	/// </summary>
	enum STATE
	{
		STORY_SELECT,
		EPISODE_SELECT,
		CHARACTER_SELECT,
		CAMPAIGN_SELECT,
		EVENT_SELECT,
		CHARACTER_EVENT_SELECT,
		EPISODE_EVENT_SELECT,
		CAMPAIGN_EVENT_SELECT,
		END,
	};
#endregion

#region CONST
	const int STORY_NUM = 3;
	const int CHARACTER_NUM = 18;
	const int CHARACTER_ALL = -1;
#endregion

	/// <summary>
	/// True while the gallery menus are driven. False while an event started from the list is
	/// playing, during which Update only waits for CEventManager to go inactive.
	/// </summary>
	[SerializeField] private bool				m_bStateList = true;	//	VISUAL_TEST

#region MemberVariable
	CEventManager				m_EventManager;
	CUIEventGalleryList			m_UIGalleryList;
	CUIEventGalleryMenuList		m_UIMenuList;
	List<int>					m_EventIDList;

	int							m_CurrentCharacterNo;		//	キャラクター番号
	int							m_SelectNo;					//	主要ヒロイン番号
	STATE						m_State;					//	現在の状態
	/// <summary>
	/// Gallery type passed to GetEventList when the event list is built; set by the choice in the
	/// top menu.
	/// </summary>
	EVENT.GALLERY_TYPE			m_CurrentGalleryType = EVENT.GALLERY_TYPE.MAIN;

	/// <summary>
	/// Per story type, column 0 holds the count of all events and column 1 the count with the
	/// occurrence check on; the menu list shows column 1 over column 0.
	/// </summary>
	int[,]						m_StoryNumTbl = new int[STORY_NUM, 2];
	int[,]						m_CharacterNumTbl = new int[CHARACTER_NUM, 2];
	/// <summary>
	/// Sized in Awake from the episode and campaign name lists; row 0 is left at zero and is never
	/// shown by the menu list.
	/// </summary>
	int[,]						m_MainStoryNumTbl = null;
	int[,]						m_CampaignNumTbl = null;
	/// <summary>
	/// Total shown as the denominator in the event list, taken from column 0 of the row chosen in
	/// the menus.
	/// </summary>
	int							m_CurrentMaxNum;
	bool[]						m_bValidCharacterTbl = new bool[CHARACTER_NUM];		//	表示すべきキャラクター
#endregion

#region MonoBehaviour
	void Awake()
	{
		if( false == CSystem.IsInitialized() )
		{
			//	検索画面からの直接起動対策
			CSystem.Initialize();
			CAssetBundleURLManager.Initialize();
			CGameData.Initialize();
		}

		CSingleton<CMainMenuManager>.Instance.StartMainMenuMM();
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo( true );
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand( true );
		CSingleton<CMainMenuManager>.Instance.SetUIBG( CUIBgStlManager.BG.LIBRARY );
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG( true );
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_GALLERY_EVENT_MAIN_ONE ) );

		if( false == Global.HasProLicense() )
		{
			CSingleton<CMainMenuManager>.Instance.SetupLoadScene();
		}

		// The manager must exist before the count loops below, which all go through it.
		m_EventManager = new CEventManager();
		m_EventManager.InitGallery();

		//	各種カウント格納
		for( int i = (int)EVENT.GALLERY_TYPE.MAIN; i < (int)EVENT.GALLERY_TYPE.MAIN + STORY_NUM; ++ i )
		{
			// Row index is the gallery type minus one; the top menu later reads row 0 for MAIN and
			// row 2 for MANAGE.
			int nID = i - 1;
			// Both calls use characterNo -1; only the second has bCheckOccurrence set, which gives
			// the column 1 count.
			List<int> allEventList		= GetEventList( (EVENT.GALLERY_TYPE)(byte)i, false, -1 );
			List<int> CheckEventList	= GetEventList( (EVENT.GALLERY_TYPE)(byte)i, true, -1 );

			m_StoryNumTbl[nID, 0] = allEventList.Count;
			m_StoryNumTbl[nID, 1] = CheckEventList.Count;

			if( i == (int)EVENT.GALLERY_TYPE.MAIN )
			{
				// The table is built once, on the MAIN pass of this loop.
				Global.Assert( m_MainStoryNumTbl == null );
				int nNum = m_EventManager.GetMainStoryData().EpisodeNameList.Count;
				m_MainStoryNumTbl = new int[nNum,2];
				m_MainStoryNumTbl[0,0] = 0;
				m_MainStoryNumTbl[0,1] = 0;
				// Row j counts what GetEventSecondList selects for episode j from each full list.
				// Starting at 1 leaves row 0 as zero, and the menu list never shows row 0.
				for( int j = 1; j < nNum; ++ j )
				{
					m_MainStoryNumTbl[j,0] = m_EventManager.GetEventSecondList( allEventList, j ).Count;
					m_MainStoryNumTbl[j,1] = m_EventManager.GetEventSecondList( CheckEventList, j ).Count;
				}
			}
			else if( i == (int)EVENT.GALLERY_TYPE.MANAGE )
			{
				Global.Assert( m_CampaignNumTbl == null );
				int nNum = m_EventManager.GetManagementStoryData().CampaignNameList.Count;
				m_CampaignNumTbl = new int[nNum,2];
				m_CampaignNumTbl[0,0] = 0;
				m_CampaignNumTbl[0,1] = 0;
				// Same per-campaign counting as the episodes above.
				for( int j = 1; j < nNum; ++ j )
				{
					m_CampaignNumTbl[j,0] = m_EventManager.GetEventSecondList( allEventList, j ).Count;
					m_CampaignNumTbl[j,1] = m_EventManager.GetEventSecondList( CheckEventList, j ).Count;
				}
			}
		}

		//	キャラクタカウント格納
		for( int i = 0; i < CHARACTER_NUM; ++ i )
		{
			m_CharacterNumTbl[i,0] = GetEventList( EVENT.GALLERY_TYPE.CHARACTER, false, i ).Count;
			m_CharacterNumTbl[i,1] = GetEventList( EVENT.GALLERY_TYPE.CHARACTER, true,  i ).Count;
			// A character is listed in the menu only when it has any event at all; its button is
			// enabled only when column 1 is above zero.
			m_bValidCharacterTbl[i] = (0 < m_CharacterNumTbl[i,0]) ? true : false;
		}
	}

	void Update()
	{
		if( m_EventManager != null )
		{
			m_EventManager.Update();
		}

		// While an event plays, wait for the manager to finish, then restore the main menu parts
		// and fade back in. With m_bStateList true again, the next frame's handler rebuilds the
		// event list, which was destroyed when the event started.
		if( false == m_bStateList )
		{
			if( m_EventManager.IsActive() == false )
			{
				m_bStateList = true;
				CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo( true );
				CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand( true );
				CFade.Instance.StartFade( Color.black, true, 0.3f );
			}
		}
		else
		{
			// Menu states share one handler and event-list states share another; each handler
			// reads m_State itself to pick what to build.
			switch( m_State )
			{
			case STATE.STORY_SELECT:			Update_MenuSelect();			break;
			case STATE.CHARACTER_SELECT:		Update_MenuSelect();			break;
			case STATE.EVENT_SELECT:			Update_EventSelect();			break;
			case STATE.CHARACTER_EVENT_SELECT:	Update_EventSelect();			break;
			case STATE.EPISODE_SELECT:			Update_MenuSelect();			break;
			case STATE.CAMPAIGN_SELECT:			Update_MenuSelect();			break;
			case STATE.EPISODE_EVENT_SELECT:	Update_EventSelect();			break;
			case STATE.CAMPAIGN_EVENT_SELECT:	Update_EventSelect();			break;
			default:															break;
			}
			if( m_EventManager.IsActive() == true )
			{
				m_bStateList = false;
			}
		}
	}
#endregion

#region UIへのコールバック
	void Update_MenuSelect()
	{
		// The menu is built once per state. A click callback destroys it and nulls this field, so
		// the next frame builds the list for the new state.
		if( m_UIMenuList == null )
		{
			m_UIMenuList = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.EVENT_GALLERY_MENU_LIST ) as CUIEventGalleryMenuList;
			m_UIMenuList.callbackOnClickFunc = UIEventGalleryMenuListOnClick;

			CUIEventGalleryMenuList.TYPE eType = CUIEventGalleryMenuList.TYPE.STORY;
			int[,] numTbl = m_StoryNumTbl;
			bool[] bValidTbl = null;
			// The character menu passes the valid table so characters without events are hidden;
			// the story menu passes null, which the menu list does not read for STORY.
			if( m_State == STATE.CHARACTER_SELECT )
			{
				eType = CUIEventGalleryMenuList.TYPE.CHARACTER;
				numTbl = m_CharacterNumTbl;
				bValidTbl = m_bValidCharacterTbl;
				CUIEventGalleryMenuList.Description description = new CUIEventGalleryMenuList.Description( eType, numTbl, bValidTbl );
				m_UIMenuList.Create( description );
			}
			else if( m_State == STATE.EPISODE_SELECT )
			{
				// Episode and campaign menus pass their name lists as button titles together with
				// their count tables.
				CUIEventGalleryMenuList.Description description = new CUIEventGalleryMenuList.Description( CUIEventGalleryMenuList.TYPE.MAIN_STORY, m_EventManager.GetMainStoryData().EpisodeNameList.ToArray(), m_MainStoryNumTbl );
				m_UIMenuList.Create( description );
			}
			else if( m_State == STATE.CAMPAIGN_SELECT )
			{
				CUIEventGalleryMenuList.Description description = new CUIEventGalleryMenuList.Description( CUIEventGalleryMenuList.TYPE.CAMPAIGN, m_EventManager.GetManagementStoryData().CampaignNameList.ToArray(), m_CampaignNumTbl );
				m_UIMenuList.Create( description );
			}
			else
			{
				CUIEventGalleryMenuList.Description description = new CUIEventGalleryMenuList.Description( eType, numTbl, bValidTbl );
				m_UIMenuList.Create( description );
			}
		}
		else
		{
			// Return input is handled the same as the header's return button.
			if( Global.IsReturn() )
			{
				UIEventGalleryMenuListOnClick( (int)CUIEventGalleryMenuList.INPUT.RETURN );
			}
		}
	}

	void Update_EventSelect()
	{
		if( m_UIGalleryList == null )
		{
			// Starts from the events listed with the occurrence check on; the episode and campaign
			// states then narrow them to m_SelectNo. The order of this list gives each row's
			// index, which the click callback uses to look up the event id.
			m_EventIDList = GetEventList( m_CurrentGalleryType, true, m_CurrentCharacterNo );
			if( m_State == STATE.EPISODE_EVENT_SELECT || m_State == STATE.CAMPAIGN_EVENT_SELECT )
			{
				m_EventIDList = m_EventManager.GetEventSecondList( m_EventIDList, m_SelectNo );
			}
			if( 0 <= m_EventIDList.Count )
			{
				m_UIGalleryList = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.EVENT_GALLERY_LIST ) as CUIEventGalleryList;
				m_UIGalleryList.callbackOnClickFunc = UIEventGalleryListOnClick;
				string strCaption = null;
				// Header caption: the episode or campaign name at m_SelectNo, or a fixed string
				// for each character number, with a fallback string for numbers above 16.
				switch( m_CurrentGalleryType )
				{
				case EVENT.GALLERY_TYPE.MAIN:
					strCaption = m_EventManager.GetMainStoryData().EpisodeNameList[m_SelectNo];
					break;
				case EVENT.GALLERY_TYPE.CHARACTER:
					switch( m_CurrentCharacterNo )
					{
					case 0:  strCaption = "クーデリア";	break;
					case 1:  strCaption = "イクセル";	break;
					case 2:  strCaption = "ハゲル";	break;
					case 3:  strCaption = "ティファナ";	break;
					case 4:  strCaption = "ステルク";	break;
					case 5:  strCaption = "リオネラ";	break;
					case 6:  strCaption = "ジオ";	break;
					case 7:  strCaption = "コオル";	break;
					case 8:  strCaption = "エスティ";	break;
					case 9:  strCaption = "アストリッド";	break;
					case 10: strCaption = "タントリス";	break;
					case 11: strCaption = "ホム";	break;
					case 12: strCaption = "パメラ";	break;
					case 13: strCaption = "トトリ";	break;
					case 14: strCaption = "メルル";	break;
					case 15: strCaption = "アーシャ";	break;
					case 16: strCaption = "ソフィー";	break;
					default: strCaption = "キャラストーリー";	break;
					}
					break;
				case EVENT.GALLERY_TYPE.MANAGE:
					strCaption = m_EventManager.GetManagementStoryData().CampaignNameListS[m_SelectNo];
					break;
				}
				// The row count over m_CurrentMaxNum is shown as a fraction; for example, 4 listed
				// events with a total of 10 show as 4 over 10.
				CUIEventGalleryList.Description description = new CUIEventGalleryList.Description( m_EventManager, m_EventIDList, m_CurrentMaxNum, strCaption );
				m_UIGalleryList.Create( description );
			}
			else
			{
				m_State = STATE.STORY_SELECT;
			}
		}
		// Checked every frame, including the frame that built the list. Return destroys the list
		// and steps m_State back one level.
		if( Global.IsReturn() )
		{
			UIEventGalleryListOnClick( (int)CUIEventGalleryList.INPUT.RETURN );
		}
	}
#endregion

#region Method
	/// <summary>
	/// クリック時のコールバック.
	/// </summary>
	/// <param name="userID"> データユーザ入力值. </param>
	void UIEventGalleryMenuListOnClick( int userID )
	{
		bool bDestroy = true;
		if( userID == (int)CUIEventGalleryMenuList.INPUT.RETURN )
		{
			// Return from a second-level menu goes back to the story menu. Return from the story
			// menu leaves for the MM_EDIT scene and sets END.
			if( m_State == STATE.EPISODE_SELECT || m_State == STATE.CHARACTER_SELECT || m_State == STATE.CAMPAIGN_SELECT )
			{
				m_State = STATE.STORY_SELECT;
			}
			else
			{
				if( m_UIMenuList != null )
				{
					m_UIMenuList.DestroyUIParts();
					m_UIMenuList = null;
				}
				CMMTownScene.suspendGalleryList = true;
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_EDIT );
				m_State = STATE.END;
			}
		}
		else
		{
			// In the story menu, userID is the row index 0 to 2. The character row leaves
			// m_CurrentMaxNum unset because it is taken from the character chosen next.
			if( m_State == STATE.STORY_SELECT )
			{
				switch( userID )
				{
				case 0:	//	メインストーリー
					m_CurrentMaxNum = m_StoryNumTbl[0,0];
					m_CurrentGalleryType = EVENT.GALLERY_TYPE.MAIN;
					m_State = STATE.EPISODE_SELECT;
					break;
				case 1:	//	キャラストーリー
					m_CurrentGalleryType = EVENT.GALLERY_TYPE.CHARACTER;
					m_State = STATE.CHARACTER_SELECT;
					break;
				case 2:	//	運営ストーリー
					m_CurrentMaxNum = m_StoryNumTbl[2,0];
					m_CurrentGalleryType = EVENT.GALLERY_TYPE.MANAGE;
					m_State = STATE.CAMPAIGN_SELECT;
					break;
				}
			}
			else if( m_State == STATE.CHARACTER_SELECT )
			{
				// userID is the table row, not the visible position, since hidden characters keep
				// their index.
				m_CurrentCharacterNo = userID;
				m_CurrentMaxNum = m_CharacterNumTbl[m_CurrentCharacterNo,0];
				m_State = STATE.CHARACTER_EVENT_SELECT;
			}
			else if( m_State == STATE.EPISODE_SELECT )
			{
				// Hidden episodes keep their index. If episode 2 is hidden, the second visible
				// button still sends 3, which reads m_MainStoryNumTbl[3,0].
				m_SelectNo = userID;
				m_CurrentMaxNum = m_MainStoryNumTbl[m_SelectNo,0];
				m_State = STATE.EPISODE_EVENT_SELECT;
			}
			else if( m_State == STATE.CAMPAIGN_SELECT )
			{
				m_SelectNo = userID;
				m_CurrentMaxNum = m_CampaignNumTbl[m_SelectNo,0];
				m_State = STATE.CAMPAIGN_EVENT_SELECT;
			}
			else
			{
				m_State = STATE.EVENT_SELECT;
			}
		}
		// Destroying the menu here makes the matching handler build the next screen on the
		// following frame.
		if( bDestroy == true )
		{
			if( m_UIMenuList != null )
			{
				m_UIMenuList.DestroyUIParts();
				m_UIMenuList = null;
			}
		}
	}

	/// <summary>
	/// クリック時のコールバック.
	/// </summary>
	/// <param name="userID"> データユーザ入力值. </param>
	void UIEventGalleryListOnClick( int userID )
	{
		// Return steps each event list back to the menu it came from; the default case covers
		// EVENT_SELECT.
		if( userID == (int)CUIEventGalleryList.INPUT.RETURN )
		{
			switch( m_State )
			{
			case STATE.CHARACTER_EVENT_SELECT:
				m_State = STATE.CHARACTER_SELECT;
				break;
			case STATE.EPISODE_EVENT_SELECT:
				m_State = STATE.EPISODE_SELECT;
				break;
			case STATE.CAMPAIGN_EVENT_SELECT:
				m_State = STATE.CAMPAIGN_SELECT;
				break;
			default:
				m_State = STATE.STORY_SELECT;
				break;
			}
		}
		else
		{
			// Any other userID is the row index into m_EventIDList. The screen fades to black at
			// once, the main menu parts hide, and the event runs; clearing m_bStateList makes
			// Update wait for the event to end.
			if( m_bStateList == true )
			{
				CFade.Instance.StartFade( Color.black, false, 0.0f );
				CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo( false );
				CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand( false );
				m_EventManager.EndProcess = CEventManager.END_PROCESS_TYPE.NOT_DONE;
				m_EventManager.Run( m_EventIDList[userID], false );
				m_bStateList = false;
			}
		}
		// The list is destroyed on both paths, so it is rebuilt for the current state when the
		// handlers next run.
		if( m_UIGalleryList != null )
		{
			m_UIGalleryList.DestroyUIParts();
			m_UIGalleryList = null;
		}
	}

	/// <summary>
	/// Pass-through to the event manager; the story counts in Awake pass -1 as characterNo.
	/// </summary>
	List<int> GetEventList( EVENT.GALLERY_TYPE galleryType, bool bCheckOccurrence, int characterNo )
	{
		return m_EventManager.GetEventList( galleryType, bCheckOccurrence, characterNo );
	}
#endregion
};
