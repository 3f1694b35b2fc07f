/*
 * Builds the scrolling list of events for one gallery selection. Create turns a Description into
 * one row per event id, a found-of-total fraction, and a header with a caption and a return
 * button, then slides the parts in. Row clicks carry the row index and the return button carries
 * INPUT.RETURN, both reported under this list's parts id. OpenStill and CloseStill toggle a
 * still-image window over the list with a dimming screen mask.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MIX;

public class CUIEventGalleryList : CUIListRootV_Panel
{
#region ENUM
	/// <summary>
	/// RETURN starts at 1000 so it stays apart from row indices, which run from 0 to the event
	/// count minus one.
	/// </summary>
	public enum INPUT
	{
		RETURN = 1000,
		OK = 1001,
	}
	/// <summary>
	/// Each value indexes the matching entry of uiPartsList.
	/// </summary>
	private enum PARTS
	{
		LIST = 0,
		HEADER,
		EVENT_SELECT,
		STILL_WIN,

		NUM,
	}
#endregion

	/// <summary>
	/// クリック時のコールバック.
	/// </summary>
	/// <param name="userId"> データユーザ入力值. </param>
	public override void OnClick(int userId)
	{
	}

	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();

		// Besides the base out animation, the header and the event-select panel are animated out
		// here.
		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		header.ExecuteAnimOut();

		SetAnimationSlideRight( false, new GameObject[]{ uiPartsList[(int)PARTS.EVENT_SELECT] } );
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void InitSub()
	{
		base.InitSub();
	}

#region Method
	/// <summary>
	/// データを作成（形を整える）.
	/// </summary>
	/// <param name="description"> テーブル記述. </param>
	public void Create( Description description )
	{
		// UIパーツリスト作成.
		List<GameObject> itemList = new List<GameObject>();
		GameObject prefab;
		prefab = Resources.Load( "UI/Event/EventGalleryList" ) as GameObject;
	
		for( int i = 0; i < description.event_list.Count; ++ i ) {
			GameObject go = Instantiate(prefab) as GameObject;
			CUIUtl.ChangeLayerAllChildren( go, "UINormal" );
			string strTitle = description.event_manager.GetTitle( description.event_list[i] );
			CUIUtl.SetUILabel( go.transform, "Label", strTitle, FontColor.NormalWhite );
			// The row's userId is its position in event_list, which the owner uses to look up the
			// event id.
			go.GetComponent<CUIOnClick>().userId = i;
			// 行のクリックはこのリストへ届く（行のプレハブが持つつながり）
			CUIOnClick onClick = go.GetComponent<CUIOnClick>();
			CUIButton button = go.GetComponent<CUIButton>();
			// A handler is added only to buttons that have none, so a prefab that already routes
			// its click is not given a second one.
			if( button != null && button.onClick.Count == 0 )
			{
				onClick.uiPartsId = uiPartsId;
				button.onClick.Add( new EventDelegate( onClick, "UIOnClick" ) );
			}
			itemList.Add( go );
		}
		
		CUIListRootV_Panel.Description listRootDescription =
			new CUIListRootV_Panel.Description(itemList)
				.Position( -20.0f, -70.0f ).Size( 1080.0f, 1030.0f ).ItemPadding( 0.0f, 5.0f ).MaxPerLine( 1 );
		
		Create(listRootDescription);

		CUIUtl.AdjustDepthWidget( scrollbar, 3 );

		//	数
		CMix.SetFractionNum( uiPartsList[(int)PARTS.EVENT_SELECT].gameObject.transform.FindChild( "Num" ).gameObject, description.event_list.Count, description.max_num, FontColor.NormalWhite, FontColor.NormalWhite );

		// The header's return button reports INPUT.RETURN under EVENT_GALLERY_LIST, the value the
		// owner's callback checks.
		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		CUIMainHeader.Description headerDescription = new CUIMainHeader.Description( description.str_caption ).AddReturn( CUIManager.UI_PARTS_ID.EVENT_GALLERY_LIST, (int)INPUT.RETURN );
		header.Create( headerDescription );

		//	スチル表示ウィンドウ off
		uiPartsList[(int)PARTS.STILL_WIN].SetActive( false );

		//	in
		SetAnimationSlideRight( true, new GameObject[]{ uiPartsList[(int)PARTS.LIST] } );
		// The event-select panel slides in apart from the list, just as ExecuteAnimOut slides it
		// out on its own.
		SetAnimationSlideRight( true, new GameObject[]{ uiPartsList[(int)PARTS.EVENT_SELECT] } );

		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_GALLERY_EVENT_LIST_ONE ) );
	}

	public void OpenStill( int stillID )
	{
		// Shows the still window, loads the texture for stillID, raises a half-transparent black
		// mask at depth 100 and hides the header; CloseStill reverses these steps.
		uiPartsList[(int)PARTS.STILL_WIN].SetActive(true);

		Transform stillTransform = uiPartsList[(int)PARTS.STILL_WIN].gameObject.transform.FindChild( "EventStill" );
		UITexture uiStillTexture = stillTransform.GetComponent<UITexture>();  

		CSingleton<CUIEventStillManager>.Instance.SetupTexture( uiStillTexture, stillID );

		{
			CUIScreenMask.SetActive( true );
			CUIScreenMask.SetActiveColorMask( true );
			CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
			CUIScreenMask.SetDepth( 100 );
		}

		uiPartsList[(int)PARTS.HEADER].SetActive(false);
		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );
	}

	public void CloseStill()
	{
		uiPartsList[(int)PARTS.STILL_WIN].SetActive(false);
		uiPartsList[(int)PARTS.HEADER].SetActive(true);

		{
			// Only the mask is switched off; its color and depth stay as OpenStill set them.
			CUIScreenMask.SetActive( false );
		}

		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );
	}
#endregion

#region ClassDefinition
	/// <summary>
	/// Input for Create: the manager supplies row titles, event_list the ids in row order, max_num
	/// the total in the fraction, and str_caption the header text.
	/// </summary>
	public class Description
	{
		public CEventManager event_manager;
		public List<int> event_list;
		public int max_num;
		public string str_caption;

		public Description( CEventManager eventManager, List<int> eventList, int maxNum, string strCaption )
		{
			event_manager		= eventManager;
			event_list			= eventList;
			max_num				= maxNum;
			str_caption			= strCaption;
		}
	};
#endregion
};
