/*
 * Builds a vertically scrolling list of event delivery requests that shows one event per page, and
 * the player moves between pages by swiping sideways. Create groups the characters eligible for
 * each of the three same-time event slots using the player's last delivered events. For each slot
 * it then adds one item per non-empty available event-customer entry, plus a complete item for
 * each eligible character left without one. List items, eventCustomerAvailableDataList and idList
 * are appended together, so one index refers to the same entry in all three. FilterID shows only
 * the items whose event ID sits at currentIndex in idHash. Touch callbacks turn a quick horizontal
 * drag into a page change, and UpdateAnim advances the swipe timer and the arrow animation every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUIMMEditEventRequestList : CUIListRootV_Panel
{
	/// <summary>
	/// Settings passed to Create: the header whose title follows the shown event, and the starting
	/// scrollbar value handed on to the base list.
	/// </summary>
	public class Description
	{
		public float initScrollbarValue;
		public CUIMainHeader uiMainHeader;
		public Description( CUIMainHeader _uiMainHeader )
		{
			uiMainHeader = _uiMainHeader;
		}
		/// <summary>
		/// Returns the same instance so the call can be chained straight after the constructor.
		/// </summary>
		public Description InitScrollbarValue( float f ){
			initScrollbarValue = f;
			return this;
		}
	}
	
	/// <summary>
	/// Indices into uiPartsList; MAIN is the part holding the left and right arrow sprites.
	/// </summary>
	private enum PARTS {
		LIST,
		MAIN,
	}
	
	/// <summary>
	/// RELOAD is passed to callbackOnClickFunc by UpdateLimitTime when an entry has become empty.
	/// </summary>
	public enum COMMAND {
		RETURN	= -1,
		RELOAD	= -2,
		EVENTREQUEST_ID,
	}
	
	// 定数定義
	private const int NUM_ID = 3;
	/// <summary>
	/// The arrows bob NUM_ARROW_ANIM_MOVE units per second over a one-second cycle; the half-cycle
	/// value also serves as the longest touch that still counts as a swipe.
	/// </summary>
	private const float NUM_ARROW_ANIM_MOVE = 40.0f;
	private const float TIME_ARROW_ANIM_CNT = 1.0f;
	private const float TIME_ARROW_ANIM_CNT_H = TIME_ARROW_ANIM_CNT / 2.0f;

	protected GameObject goSprLeft;					// 矢印表示アニメ処理をかける為の左矢印スプライト用ゲームオブジェクト 
	protected GameObject goSprRight;				// 矢印表示アニメ処理をかける為の右矢印スプライト用ゲームオブジェクト 

	protected CUIMainHeader	uiMainHeader;						// メインメニューで使われる画面上部のグローバルメニュー

	/// <summary>
	/// idList has one event ID per list item in item order, so it may repeat; idHash holds each
	/// distinct event ID once, and its count is the number of pages.
	/// </summary>
	protected HashSet<int>	idHash = new HashSet<int>();
	protected List<int>		idList = new List<int>();
	
	/// <summary>
	/// Complete items get an empty placeholder here so that this list stays index-aligned with
	/// itemList and idList.
	/// </summary>
	protected List<CEventCustomerAvailableData>		eventCustomerAvailableDataList = new List<CEventCustomerAvailableData>();		// リスト表示に使われるイベントキャラクターのデータのリスト
	/// <summary>
	/// bSwipeStart is set only when a touch begins inside rectOutline; bEnableSwipe also controls
	/// whether the arrows are shown.
	/// </summary>
	protected bool bSwipeStart     = false;
	protected bool bEnableSwipe    = true;					// 鞍替え可能か
	protected Vector2 swipeMove	   = Vector2.zero;
	protected CTouchEvent touch;
	
	/// <summary>
	/// Bounds of the scroll area in UI units, centred on the screen, used to decide whether a touch
	/// may start a swipe.
	/// </summary>
	protected Rect rectOutline = new Rect();
	
	protected UIRoot root;
	/// <summary>
	/// Seconds since the current touch began, advanced by UpdateAnim and reset by touchBegan.
	/// </summary>
	protected float swipeTime;
	/// <summary>
	/// Position within the one-second arrow cycle, kept in the range 0 to TIME_ARROW_ANIM_CNT.
	/// </summary>
	private float arrowAnimCntTime = 0.0f;
	/// <summary>
	/// Static, so the page shown survives the panel being rebuilt; Create resets it to 0 when it no
	/// longer fits the number of pages.
	/// </summary>
	static protected int currentIndex = 0;		// 画面上に表示するイベントのインデックス
	
	/// <summary>
	/// Empty override, so this panel itself does nothing with clicks routed to OnClick.
	/// </summary>
	public override void OnClick( int userId ){}

	// 初期化処理
	public override void InitSub()
	{
		// The base initialisation runs first because the arrow lookup below reads uiPartsList.
		base.InitSub();
		
		// 画面上に表示されている左右の矢印を取り出している
		var sprites = uiPartsList[(int)PARTS.MAIN];		//: 画面上に表示されている矢印を取り出している
		// Both children must exist under the MAIN part, or .gameObject is read from a null
		// Transform.
		goSprLeft  = sprites.transform.FindChild("SprLeft").gameObject;		//: 左矢印ゲームオブジェクト
		goSprRight = sprites.transform.FindChild("SprRight").gameObject;	//: 右矢印ゲームオブジェクト
	}

	// イン表示時の初期化処理
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	// アウト表示時の初期化処理
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}

	// 作成処理
	public void Create( Description description )
	{
		uiMainHeader = description.uiMainHeader;				// メインメニューで使われる画面上部のグローバルメニューの初期化

		// One list of character IDs per same-time event slot; the number of entries matches
		// NUM_ID.
		List<int>[] listArray = new List<int>[]
		{
			new List<int>(),
			new List<int>(),
			new List<int>()
		};
		
		// Each entry is an event ID; 255 marks an unused entry and is skipped here and in the
		// lookup further down.
		byte[] lastDeliverEventIDArray = CGameData.GetPlayerData().GetLastDeliverEventID();
		
		for( int i = 0; i < lastDeliverEventIDArray.Length; ++ i )
		{
			if( lastDeliverEventIDArray[ i ] == 255 )
			{
				continue;
			}
			
			int lastDeliverEventID = lastDeliverEventIDArray[ i ];
			
			CFixedEventRequestData fedrd = CGameData.GetFixedEventRequestData( lastDeliverEventID );
			// The slot is chosen by the event's sameTimeEventNo, which must be 0, 1 or 2 to index
			// listArray.
			List<int> eventCharactericList = listArray[ fedrd.sameTimeEventNo ];						//: イベントに出てくるキャラクターデータリスト
			
			// Collects every valid, flagged event customer of this event whose unlock condition is
			// met.
			for( int j = 0; j < CGameData.GetFixedEventCustomerDataNum(); ++ j )
			{
				if( !CGameData.IsEventCustomerIDValid( j ) )
				{
					continue;
				}
				
				CFixedEventCustomerData fecd = CGameData.GetFixedEventCustomerData( j );
				Global.Assert( fecd != null );
				
				if( !fecd.flag )
				{
					continue;
				}
				
				if( fecd.eventID != lastDeliverEventID )
				{
					continue;
				}
				
				// NONE needs no check; QUEST needs the target quest cleared at CLEARED rank or
				// better; any other condition trips the assert.
				if( fecd.unlockCondition == CGameData.UNLOCK_CONDITION.NONE )
				{
				}
				else if( fecd.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST )
				{
					CQuestData quest = CGameData.GetQuestData( fecd.unlockConditionTargetValue );
					
					if( quest == null || quest.GetClearRank() < DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED )
					{
						continue;
					}
				}
				else
				{
					Global.Assert( false );
				}
				
				// A character can be added more than once if several customer records match.
				eventCharactericList.Add( fecd.characterID );
			}
		}
		
		List<GameObject> objList = new List<GameObject>();
		
		// Slots are processed in order 0 to NUM_ID-1, so slot 0's items come first in the list,
		// each slot's active requests before its complete items.
		for( int i = 0; i < NUM_ID; ++ i )
		{
			for( int j = 0; j < CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST.Count; ++ j )
			{
				CEventCustomerAvailableData eventCustomerAvailableData = CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.LIST[ j ];
				
				Global.Assert( eventCustomerAvailableData != null );
				
				// Empty entries in the shared available list are skipped, so they get no item.
				if( CGameData.IsEmptyEventCustomerAvailableData( eventCustomerAvailableData ) )
				{
					continue;
				}
				
				CFixedEventCustomerData fixedEventCustData = CGameData.GetFixedEventCustomerData( eventCustomerAvailableData.GetEventCustomerID() );
				
				Global.Assert( fixedEventCustData != null );
				
				CFixedEventRequestData fixedEventReqData = CGameData.GetFixedEventRequestData( fixedEventCustData.eventID );
				
				Global.Assert( fixedEventReqData != null );
				
				// Only entries whose event belongs to the current slot are taken on this pass; the
				// other entries are picked up on their own slot's pass.
				if( fixedEventReqData.sameTimeEventNo != i )
				{
					continue;
				}
				
				// j is the entry's index in EVENT_CUSTOMER_AVAILABLE.LIST and becomes the button's
				// user ID, not the index within this list.
				GameObject obj = CreateEventRequestListItem( eventCustomerAvailableData, j );
				
				objList.Add( obj );
				eventCustomerAvailableDataList.Add( eventCustomerAvailableData );
				
				int id = fixedEventCustData.eventID;
				
				idList.Add( id );
				idHash.Add( id );
				
				// Removes one occurrence of this character, leaving in listArray[i] only eligible
				// characters with no active request for the slot.
				listArray[ i ].Remove( fixedEventCustData.characterID );
			}
			
			// Each character still left gets a complete item tied to the slot's last delivered
			// event.
			List<int> remainCharacteriscList = listArray[ i ];
			
			for( int j = 0; j < remainCharacteriscList.Count; ++ j )
			{
				int lastDeliverEventID = -1;
				
				// Finds the first last-delivered event belonging to slot i; the assert expects one
				// because these characters were gathered from such an event.
				for( int k = 0; k < lastDeliverEventIDArray.Length; ++ k )
				{
					if( lastDeliverEventIDArray[ k ] == 255 )
					{
						continue;
					}
					
					CFixedEventRequestData fedrd = CGameData.GetFixedEventRequestData( lastDeliverEventIDArray[ k ] );
				
					if( fedrd.sameTimeEventNo == i )
					{
						lastDeliverEventID = lastDeliverEventIDArray[ k ];
						break;
					}
				}
				Global.Assert( lastDeliverEventID != -1 );
				
				// The slot number i is what the first parameter receives.
				GameObject obj = CreateEventRequestCompleteListItem( i, remainCharacteriscList[ j ], lastDeliverEventID );
				
				objList.Add( obj );
				// Placeholder so indices keep lining up; UpdateLimitTime never reads it, since
				// complete items have no LblLimitTime.
				eventCustomerAvailableDataList.Add( new CEventCustomerAvailableData( ) );
				
				int id = lastDeliverEventID;
				
				idList.Add( id );
				idHash.Add( id );
			}
		}
		
		// One item per line with variable height, so hidden items can be skipped when the list is
		// laid out again.
		CUIListRootV_Panel.Description listDescription = new CUIListRootV_Panel.Description( objList )
		.Position( -3, -60 )
		.Size( 1080, 1180 )
		.ItemPadding( 0, 10 )
		.MaxPerLine( 1 )
		.InitScrollbarValue( description.initScrollbarValue )
		.VariableVSize( true );
		
		Create( listDescription );
		
		// Guards against a stale static index, e.g. index 2 kept from a previous screen when only
		// two pages now exist resets to 0.
		if( currentIndex >= idHash.Count )
		{
			currentIndex = 0;
		}
		
		// FilterID needs idHash and the items built above, and it sets the header title as well as
		// the visible page.
		FilterID();
		
		UpdateLimitTime();
		
		// From here on UpdateAnim runs every frame through the surrogate's update callback.
		surrogate.callbackUpdateFunc += UpdateAnim;
		
		// With one event there is nothing to swipe to, so the arrows stay hidden.
		bEnableSwipe = idHash.Count > 1;
		
		touch = uiParts.AddComponent<CTouchEvent>();
		touch.touchBeganFunction = touchBegan;
		touch.touchEndedFunction = touchEnded;
		
		// The UI root is looked up by name; its pixelSizeAdjustment converts screen pixels to UI
		// units in the touch handlers.
		root = GameObject.Find( "UI Root (2D)" ).GetComponent<UIRoot>();
		
		// Assuming scr holds the position and size set above, pos (-3,-60) and size (1080,1180)
		// give x from -543 to 537 and y from -650 to 530.
		rectOutline.xMin = listDescription.scr.pos.x - listDescription.scr.size.x / 2.0f;
		rectOutline.xMax = listDescription.scr.pos.x + listDescription.scr.size.x / 2.0f;
		rectOutline.yMin = listDescription.scr.pos.y - listDescription.scr.size.y / 2.0f;
		rectOutline.yMax = listDescription.scr.pos.y + listDescription.scr.size.y / 2.0f;
		
		SelfClassSetupAnimationIn( typeof( CUIMMEditEventRequestList ) );
	}
	
	/// <summary>
	/// Refreshes each request item's remaining-time label; it reads eventCustomerAvailableDataList
	/// with the item index, so the two lists must stay aligned.
	/// </summary>
	public void UpdateLimitTime()
	{
		for( int i = 0; i < itemList.Count; ++ i )
		{
			// Complete items have no LblLimitTime and are skipped.
			Transform labelLimitTimeTransform = itemList[ i ].transform.FindChild("LblLimitTime");
			
			if( labelLimitTimeTransform == null )
			{
				continue;
			}

			UILabel limitTimeLabel = labelLimitTimeTransform.GetComponent<UILabel>();
			
			CEventCustomerAvailableData eventCustomerAvailableData = eventCustomerAvailableDataList[ i ];
			
			// When an entry has become empty, for example after a delivery or expiry, a RELOAD
			// command is sent so the owner can rebuild the list. The placeholder behind each
			// complete entry never gets here: its item has no LblLimitTime.
			if( CGameData.IsEmptyEventCustomerAvailableData( eventCustomerAvailableData ) )
			{
				limitTimeLabel.text = "ーー";
				
				if( callbackOnClickFunc != null )
				{
					callbackOnClickFunc( (int)COMMAND.RELOAD );
				}
			}
			else
			{
				// Shows only the largest non-zero unit: 1 day 5 hours gives 1日, 3 hours 20 minutes
				// gives 3時間, and 45 seconds gives 45秒; a negative span shows dashes.
				System.TimeSpan timeSpan = CGameData.GetRemainTimeSpanEventCustomerAvailableData( eventCustomerAvailableData );

				if( timeSpan.Ticks < 0 )
				{
					limitTimeLabel.text = "ーー";
				}
				else if( timeSpan.Days > 0 )
				{
					limitTimeLabel.text = "残り" + timeSpan.Days + "日";
				}
				else if( timeSpan.Hours > 0 )
				{
					limitTimeLabel.text = "残り" + timeSpan.Hours + "時間";
				}
				else if( timeSpan.Minutes > 0 )
				{
					limitTimeLabel.text = "残り" + timeSpan.Minutes + "分";
				}
				else
				{
					limitTimeLabel.text = "残り" + timeSpan.Seconds + "秒";
				}
			}
		}
	}
	
	/// <summary>
	/// Per-frame callback: advances the swipe timer used by touchEnded and moves the arrows.
	/// </summary>
	void UpdateAnim()
	{
		swipeTime += Time.deltaTime;
		
		UpdateArrowAnim ();
	}

	/// <summary>
	/// Starts a swipe only when the touch lands inside the list area.
	/// </summary>
	void touchBegan()
	{
		// A single page cannot be swiped, so no swipe starts.
		if( idHash.Count == 1 )
		{
			return;
		}
		
		// Shifts the origin to the screen centre and scales to UI units so the point can be
		// compared with rectOutline.
		Vector2 move = touch.touchPosition - new Vector2( Screen.width / 2.0f, Screen.height / 2.0f );
		move = move * root.pixelSizeAdjustment;
		
		if( rectOutline.Contains( move ) )
		{
			bSwipeStart = true;
			
			swipeMove = move;
			
			swipeTime = 0.0f;
		}
	}
	
	/// <summary>
	/// Decides on touch release whether the drag was a swipe and turns the page.
	/// </summary>
	void touchEnded()
	{
		if( !bSwipeStart )
		{
			return;
		}
		
		Vector2 ended = touch.touchPosition - new Vector2( Screen.width / 2.0f, Screen.height / 2.0f );
		ended = ended * root.pixelSizeAdjustment;
		
		bSwipeStart = false;
		
		// A swipe must end within half a second and drift less than 200 units vertically, so slow
		// drags and vertical scrolling do not turn pages.
		if( swipeTime <= TIME_ARROW_ANIM_CNT_H
			&& -200.0f < swipeMove.y - ended.y && swipeMove.y - ended.y < 200.0f )
		{
			// A negative start-minus-end x means the finger moved right; e.g. start 0, end 150
			// gives -150, so the previous page is shown, wrapping from the first page to the last.
			if( swipeMove.x - ended.x < -100.0f )
			{
				currentIndex --;
				
				if( currentIndex < 0 )
				{
					currentIndex = idHash.Count - 1;
				}
				
				FilterID();
				
				CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );
			}
			else if( swipeMove.x - ended.x > 100.0f )
			{
				// The finger moved left by more than 100 units, so the next page is shown,
				// wrapping from the last page to the first.
				currentIndex ++;
				
				if( currentIndex >= idHash.Count )
				{
					currentIndex = 0;
				}
				
				FilterID();
				
				CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );
			}
		}
		
		// The start point is cleared whether or not the page changed.
		swipeMove = Vector2.zero;
	}

	// 矢印の動き計算
	void UpdateArrowAnim()
	{
		// Triangle wave: moveNum rises from 0 to 20 over the first half second and falls back to 0
		// over the second; at 0.25 s or 0.75 s it is 10.
		arrowAnimCntTime += Time.deltaTime;
		
		if( arrowAnimCntTime > TIME_ARROW_ANIM_CNT )
		{
			// The modulo keeps the leftover time so the motion does not jump after a long frame.
			arrowAnimCntTime %= TIME_ARROW_ANIM_CNT;
		}
		
		float moveNum = 0;

		if( arrowAnimCntTime < TIME_ARROW_ANIM_CNT_H )
		{
			moveNum = arrowAnimCntTime * NUM_ARROW_ANIM_MOVE;
		}
		else
		{
			moveNum = NUM_ARROW_ANIM_MOVE - arrowAnimCntTime * NUM_ARROW_ANIM_MOVE;
		}
		
		// Both arrows move inward by moveNum from x = ±520.
		goSprLeft.SetActive(bEnableSwipe);
		goSprLeft.transform.SetLocalPosX(-520.0f + moveNum);
		
		goSprRight.SetActive(bEnableSwipe);
		goSprRight.transform.SetLocalPosX(520.0f - moveNum);
	}

	// イベントリストを、表示する際の設定
	void FilterID()
	{
		// Shows the page for currentIndex: each item is active only when its event ID matches.
		int id = GetCurrentID();
		
		for( int i = 0; i < idList.Count; ++ i )
		{
			itemList[ i ].SetActive( id == idList[ i ] );
		}

		// The layout, drag position and scrollbar are reset after the visibility change so the new
		// page starts at the top.
		Reposition();

		ResetPositionDraggablePanel();
		
		SetScrollbarValue( 0 );

		// The header title shows the name of the event on the current page.
		if( uiMainHeader != null )
		{
			CFixedEventRequestData fixedEventReqData = CGameData.GetFixedEventRequestData( id );
			
			uiMainHeader.SetTitle( fixedEventReqData.eventName );
		}
	}
	
	/// <summary>
	/// Returns the event ID at position currentIndex in idHash's enumeration; e.g. with three IDs
	/// and index 1 it returns the second one yielded.
	/// </summary>
	int GetCurrentID()
	{
		int cur = currentIndex;
	
		foreach( int id in idHash )
		{
			if( cur == 0 )
			{
				return( id );
			}
			
			cur --;
		}
		
		// Only reached when currentIndex is not below the number of distinct IDs.
		return -1;
	}
	
	// イベントリストのアイテム
	GameObject CreateEventRequestListItem( CEventCustomerAvailableData eventCustomerAvailableData , int dataIndex )
	{
		// Builds one item for an active request: portrait, event points, requested item and
		// conditions, reward, mix marker and delivery button.
		UIAtlas atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/MainMenu/atlasMMEdit" );
		
		GameObject goPrefab   = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/MainMenu/Edit/EventRequestListItem" ) as GameObject;
		GameObject goPrefab_2 = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/MainMenu/MenuButton" ) as GameObject;
		
		CFixedEventCustomerData fixedEventCustData = CGameData.GetFixedEventCustomerData( eventCustomerAvailableData.GetEventCustomerID() );
		
		Global.Assert( fixedEventCustData != null );
		
		CFixedEventDeliverData fixedEvntDlvrData = CGameData.GetFixedEventDeliverData( eventCustomerAvailableData.GetDeliverID() );
		
		Global.Assert( fixedEvntDlvrData != null );
		
		CFixedEventRequestData fixedEvntReqData = CGameData.GetFixedEventRequestData( fixedEventCustData.eventID );
		
		Global.Assert( fixedEvntReqData != null );
		
		CFixedItemData fixedItemData = CGameData.GetFixedItemData( fixedEvntDlvrData.requestedItemID );

		Global.Assert( fixedItemData != null );

		CFixedCharacterData fixedCharaData = CGameData.GetFixedCharacterData( fixedEventCustData.characterID );
		
		Global.Assert( fixedCharaData != null );
		
		CCharacterData characterData = CGameData.GetCharacterData( fixedEventCustData.characterID );
		
		Global.Assert( characterData != null );
		
		CFixedEventCharacterData fixedEvntCharaData = CGameData.GetFixedEventCharacterData( fixedEventCustData.characterID );
		
		Global.Assert( fixedEvntCharaData != null );
		
		GameObject obj = CSingleton<CInstanceManager>.Instance.Instantiate( goPrefab ) as GameObject;
		
		int characterID = fixedEventCustData.characterID;
		
		// Either of these two IDs is swapped by the player's chosen sex, for the portrait only;
		// the name below still comes from the unswapped ID.
		if( characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.HOM
		 || characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.DUMMY_1 )
		{
			if( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.MALE )
			{
				characterID = (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.HOM;
			}
			else if( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.FEMALE )
			{
				characterID = (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.DUMMY_1;
			}
			else
			{
				Global.Warn();
			}
		}
		
		UILabel labelCharaName = obj.transform.FindChild("LblCharaName").GetComponent<UILabel>();
		labelCharaName.text = fixedCharaData.name;
		
		GameObject objStlChara = obj.transform.FindChild("StlChara").gameObject;
		objStlChara.SetActive(true);		
		UITexture stlCharaTexture = objStlChara.GetComponent<UITexture>();
		CSingleton<CUICharaStlManager>.Instance.SetupTexture( stlCharaTexture, CUICharaStlManager.CALL_TYPE.FACE_352x334, characterID );
		// Crops the face texture to v from 0.0375 to 0.965625, trimming 3.75% off the bottom and
		// 3.4375% off the top.
		stlCharaTexture.uvRect = new Rect( 0.0f, 0.0375f, 1.0f, 0.928125f );
		
		int maxEventPoint = 0;
		
		// The max is taken from the first of three slots whose stored value equals this event ID;
		// if none matches it stays 0.
		for( int i = 0; i < 3; ++ i )
		{
			if( fixedEventCustData.eventID == fixedEvntCharaData.arraySameTimeEventNo[ i ] )
			{
				maxEventPoint = fixedEvntCharaData.arrayMaxEventPoint[ i ];
				break;
			}
		}

		// A zero max hides the event-point display entirely.
		if( maxEventPoint == 0 )
		{
			obj.transform.FindChild("SprEPBase").gameObject.SetActive(false);
			UILabel labelEP = obj.transform.FindChild("LblEP").GetComponent<UILabel>();
			labelEP.text = string.Empty;
			UILabel labelEPNum = obj.transform.FindChild("LblEPNum").GetComponent<UILabel>();
			labelEPNum.text = string.Empty;
		}
		else
		{
			UILabel labelEPNum = obj.transform.FindChild("LblEPNum").GetComponent<UILabel>();
			// Shows current and max points, e.g. 12/30, using the points stored for the event's
			// same-time slot.
			labelEPNum.text = characterData.GetEventPoint( fixedEvntReqData.sameTimeEventNo ) + "/" + maxEventPoint;
		}
		
		UITexture stlItemTexture = obj.transform.FindChild ( "StlItem" ).GetComponent<UITexture>();
		CSingleton<CUIItemStlManager>.Instance.SetupTexture( stlItemTexture, fixedItemData.stillID );
		
		GameObject goSprEffect = obj.transform.FindChild( "SprEffect" ).gameObject;
		goSprEffect.SetActive( fixedItemData.extraFlag );
		
		GameObject goSprEffectB = obj.transform.FindChild( "SprEffectB" ).gameObject;
		goSprEffectB.SetActive( CGameData.IsDerivedItem( fixedEvntDlvrData.requestedItemID ) );
		
		GameObject goTextEffectBack = obj.transform.FindChild ( "TxtEffectBack" ).gameObject;
		
		// The effect-back texture is replaced only when the loader returns one; otherwise the
		// prefab's texture stays.
		if( CGameData.isItemEffectBack( fixedItemData.GetEquipSpecialCategory( ) ) )
		{
			goTextEffectBack.SetActive( true );
			
			Texture2D texture = CUIItemEffectBackStlLoader.GetTexture( fixedItemData.GetEquipSpecialCategory( ) );
			if( texture != null )
			{
				goTextEffectBack.GetComponent< UITexture >( ).mainTexture = texture;
			}
		}
		else
		{
			goTextEffectBack.SetActive( false );
		}
	   
		UILabel labelItemNameNum = obj.transform.FindChild("LblItemNameNum").GetComponent<UILabel>();
		// Example: item name followed by x3 when three are requested.
		labelItemNameNum.text = fixedItemData.name + "x" + fixedEvntDlvrData.requestedNumber;
		
		UILabel lblPropertyEffect = obj.transform.FindChild("LblPropertyEffect").GetComponent<UILabel>();
		// A property ID of 0 or less means no property is required.
		if( fixedEvntDlvrData.requestedPropertyID > 0 )
		{
			CFixedPropertyData fixedPropData = CGameData.GetFixedPropertyData( fixedEvntDlvrData.requestedPropertyID );

			lblPropertyEffect.text = fixedPropData.name;
		}
		else
		{
			lblPropertyEffect.text = "なし";
		}

		UILabel labelQualityNum = obj.transform.FindChild("LblQualityNum").GetComponent<UILabel>();
		// A quality of 0 or less means no quality condition.
		if( fixedEvntDlvrData.requestedQuality > 0 )
		{
			labelQualityNum.text = fixedEvntDlvrData.requestedQuality + "以上";
		}
		else
		{
			labelQualityNum.text = "条件なし";
		}
		
		// The reward shown depends on the character's current event points for this slot.
		int dID = CGameData.GetRewardEventDeliverIDEventCustomerAvailableData( eventCustomerAvailableData, characterData.GetEventPoint( fixedEvntReqData.sameTimeEventNo ) );
		
		CFixedEventDeliverData fixedEvntDlvrData_2 = CGameData.GetFixedEventDeliverData( dID );
		
		Global.Assert( fixedEvntDlvrData_2 != null );

		GameObject goRewardMoney  = obj.transform.FindChild("RewardMoney").gameObject;
		GameObject goRewardItem   = obj.transform.FindChild("RewardItem").gameObject;
		GameObject goRewardTicket = obj.transform.FindChild("RewardTicket").gameObject;
		
		// Exactly one of the three reward panels is left active in each branch.
		if( fixedEvntDlvrData_2.rewardCategory == CGameData.REWARD_CATEGORY.ITEM )
		{
			goRewardMoney.SetActive(false);
			goRewardItem.SetActive(true);
			goRewardTicket.SetActive(false);

			CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData( fixedEvntDlvrData_2.rewardID );
		
			int itemDataID = fixedRewardData.regularItemID;
			
			CFixedItemData fItemData = CGameData.GetFixedItemData( itemDataID );
			
			UITexture itemStalTex = goRewardItem.transform.FindChild("StlItem").GetComponent<UITexture>();
			CSingleton<CUIItemStlManager>.Instance.SetupTexture( itemStalTex, fItemData.stillID );
			
			GameObject sprEffect = goRewardItem.transform.FindChild("SprEffect").gameObject;	
			sprEffect.SetActive( fItemData.extraFlag );
			GameObject sprEffectB = goRewardItem.transform.FindChild("SprEffectB").gameObject;
			sprEffectB.SetActive( CGameData.IsDerivedItem( itemDataID ) );
			GameObject txtEffectBack = goRewardItem.transform.FindChild("TxtEffectBack").gameObject;
			txtEffectBack.SetActive( CGameData.IsDerivedItem( itemDataID ) );
			
			if( CGameData.isItemEffectBack( fItemData.GetEquipSpecialCategory( ) ) )
			{
				txtEffectBack.SetActive( true );
				
				Texture2D texture = CUIItemEffectBackStlLoader.GetTexture( fItemData.GetEquipSpecialCategory( ) );
				if( texture != null )
				{
					txtEffectBack.GetComponent< UITexture >( ).mainTexture = texture;
				}
			}
			else
			{
				txtEffectBack.SetActive( false );
			}
			
			UISprite itemRank = goRewardItem.transform.FindChild("SprItemRank").GetComponent<UISprite>();
			// Rank is zero-padded to two digits, so rank 3 selects the sprite ending in 03.
			itemRank.spriteName = "90_mrk_rank_item_" + (fItemData.rank).ToString("00"); 

			UILabel labelName = goRewardItem.transform.FindChild("LblItemName").GetComponent<UILabel>();
			labelName.text = fItemData.name;

			UILabel labelPrope0 = goRewardItem.transform.FindChild("LblPropertyName0").GetComponent<UILabel>();
			UILabel labelPrope1 = goRewardItem.transform.FindChild("LblPropertyName1").GetComponent<UILabel>();
			
			// Defaults: the first label shows なし and the second is blank, unless the reward's
			// quality data says otherwise below.
			labelPrope0.text = "なし";
			labelPrope1.text = string.Empty;
			
			// Partner characters show no property text, and the property heading is hidden.
			bool isPartner = fItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
			if( isPartner )
			{
				labelPrope0.text = string.Empty;
			}
			
			goRewardItem.transform.FindChild("LblProperty0").gameObject.SetActive( !isPartner );
			
			// When the reward has quality data, a property is named only when its probability
			// equals 10000; a smaller positive value shows the random-property message instead.
			if( fixedRewardData.property > 0 )
			{
				CFixedQualityData fixedQualityData = CGameData.GetFixedQualityData( fixedRewardData.property );
				
				if( fixedQualityData != null )
				{
					if( fixedQualityData.arrayProbability[ 0 ] == 10000 )
					{
						int propertyID = fixedQualityData.arrayPropertyID[ 0 ];
						
						CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData( propertyID );
						
						if( fixedPropertyData != null )
						{
							labelPrope0.text = fixedPropertyData.name;
							
							// The second property is named only when the first one was found and
							// also has probability 10000.
							if( fixedQualityData.arrayProbability[ 1 ] == 10000 )
							{
								propertyID = fixedQualityData.arrayPropertyID[ 1 ];
								
								fixedPropertyData = CGameData.GetFixedPropertyData( propertyID );
								
								if( fixedPropertyData != null )
								{
									labelPrope1.text = fixedPropertyData.name;
								}
							}
						}
						else
						{
							labelPrope0.text = "なし";
						}
					}
					else if( fixedQualityData.arrayProbability[ 0 ] > 0 )
					{
						labelPrope0.text = CMessageManager.GetMessage( MSG_ID.MENU_DELIVER_PROPERTY_RANDOM, FONT_COLOR.NONE, true );
					}
				}
			}
			else if( fItemData.arrayPropertyProbability[ 0 ] > 0 )
			{
				// Without reward quality data, the item's own property probabilities decide
				// whether the random message is shown.
				labelPrope0.text = CMessageManager.GetMessage( MSG_ID.MENU_DELIVER_PROPERTY_RANDOM, FONT_COLOR.NONE, true );
			}

			// Equipment and partner characters show a level, which is the stored quality plus one,
			// so a quality of 4 displays 5.
			if( CFixedItemData.ITEM_CATEGORY_TAG.EQUIPMENT_TOP <= fItemData.category && fItemData.category <= CFixedItemData.ITEM_CATEGORY_TAG.EQUIPMENT_END
			 || fItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA )
			{
				goRewardItem.transform.FindChild("LblQuality").GetComponent<UILabel>().text = "Lv";
				
				CFixedQualityData fixedQualityData = CGameData.GetFixedQualityData( fixedRewardData.property );
				
				if( fixedQualityData != null )
				{
					goRewardItem.transform.FindChild("LblQualityNum").GetComponent<UILabel>().text = ( 1 + fixedQualityData.quality ).ToString();
				}
				else
				{
					goRewardItem.transform.FindChild("LblQualityNum").GetComponent<UILabel>().text = ( 1 + fixedRewardData.quality ).ToString();
				}
			}
			else
			{
				// Other items show quality, defaulting to the random message unless the quality
				// data or reward gives a positive value.
				goRewardItem.transform.FindChild("LblQuality").GetComponent<UILabel>().text = "品質";
				goRewardItem.transform.FindChild("LblQualityNum").GetComponent<UILabel>().text = CMessageManager.GetMessage( MSG_ID.MENU_DELIVER_PROPERTY_RANDOM, FONT_COLOR.NONE, true );
				
				CFixedQualityData fixedQualityData = CGameData.GetFixedQualityData( fixedRewardData.property );
				
				if( fixedQualityData != null && fixedQualityData.quality > 0 )
				{
					goRewardItem.transform.FindChild("LblQualityNum").GetComponent<UILabel>().text = fixedQualityData.quality.ToString();
				}
				else if( fixedRewardData.quality > 0 )
				{
					goRewardItem.transform.FindChild("LblQualityNum").GetComponent<UILabel>().text = fixedRewardData.quality.ToString();
				}
			}
		}
		else if( fixedEvntDlvrData_2.rewardCategory == CGameData.REWARD_CATEGORY.LOTTRY_TICKET
		      || fixedEvntDlvrData_2.rewardCategory == CGameData.REWARD_CATEGORY.LP_TICKET )
		{
			// Both ticket kinds share one panel that differs only in icon and name.
			goRewardMoney.SetActive(false);
			goRewardItem.SetActive(false);
			goRewardTicket.SetActive(true);
			
			UISprite ticketSprite = goRewardTicket.transform.FindChild("SprIcon").GetComponent<UISprite>();
			UILabel lblTicketNum = goRewardTicket.transform.FindChild("LblTicketNum").GetComponent<UILabel>();
			UILabel lblTicketName = goRewardTicket.transform.FindChild("TicketName").GetComponent<UILabel>();
			
			if( fixedEvntDlvrData_2.rewardCategory == CGameData.REWARD_CATEGORY.LOTTRY_TICKET )
			{
				ticketSprite.spriteName = "90_icon_tktgacha_l";
				lblTicketName.text = "ガチャチケット";
			}
			else if( fixedEvntDlvrData_2.rewardCategory == CGameData.REWARD_CATEGORY.LP_TICKET )
			{
				ticketSprite.spriteName = "90_icon_tktlp_l";
				lblTicketName.text = "ＬＰチケット";
			}
			else
			{
				Global.Warn();
			}
			
			lblTicketNum.text = fixedEvntDlvrData_2.rewardNumber.ToString();
		}
		else
		{
			// The money-style panel covers money, gems, GP and quest rewards; any other category
			// keeps the prefab icon and still shows the number.
			goRewardMoney.SetActive(true);
			goRewardItem.SetActive(false);
			goRewardTicket.SetActive(false);
			
			UISprite moneyIcon   = goRewardMoney.transform.FindChild("SprIcon").GetComponent<UISprite>();
			UILabel lblMoneyNum = goRewardMoney.transform.FindChild("LblMoneyNum").GetComponent<UILabel>();

			if( fixedEvntDlvrData_2.rewardCategory == CGameData.REWARD_CATEGORY.MONEY )
			{
				moneyIcon.spriteName = "10_icon_reward_money";
			}
			else if( fixedEvntDlvrData_2.rewardCategory == CGameData.REWARD_CATEGORY.GEM )
			{
				moneyIcon.spriteName = "10_icon_reward_diamond";
			}
			else if( fixedEvntDlvrData_2.rewardCategory == CGameData.REWARD_CATEGORY.GP )
			{
				moneyIcon.spriteName = "10_icon_reward_gp";
			}
			else if( fixedEvntDlvrData_2.rewardCategory == CGameData.REWARD_CATEGORY.QUEST )
			{
				moneyIcon.gameObject.SetActive( false );
			}
			else
			{
				Global.Warn();
			}
			
			// A quest reward shows text instead of a number and widens the label to fit it.
			if( fixedEvntDlvrData_2.rewardCategory == CGameData.REWARD_CATEGORY.QUEST )
			{
				lblMoneyNum.text = "クエストの開放";
				lblMoneyNum.width = 280;
			}
			else
			{
				lblMoneyNum.text = fixedEvntDlvrData_2.rewardNumber.ToString();
			}
		}

		// Decides both the delivery button state and whether the mix marker is looked for.
		bool isAchievableEventCustomerData = CGameData.IsAchievableEventCustomerAvailableData( eventCustomerAvailableData );
		
		// 究極アイテム・錬金アイテムが作成できるか
		GameObject goSprEnableMix = obj.transform.FindChild( "SprEnableMix" ).gameObject;
		UISprite uispriteEnableMix = goSprEnableMix.GetComponent<UISprite>();
		// The marker starts hidden and is shown only when the player cannot deliver yet but a
		// recipe for the requested item can be made or is in progress.
		goSprEnableMix.SetActive( false );
		
		if( !isAchievableEventCustomerData )
		{
			int requestID = fixedEvntDlvrData.requestedItemID;
			
			int RecipeNum = CGameData.GetFixedRecipeDataNum();
			// Only the first recipe that produces the requested item is checked; the break
			// statements end the search whether or not a marker is shown.
			for( int i = 0; i < RecipeNum; ++i )
			{
				CFixedRecipeData crec = CGameData.GetFixedRecipeData( i );
				// A missing recipe record only warns and the scan continues.
				if( crec == null )
				{
					Global.Warn();
				}
				else
				{
					if( crec.itemID != requestID )
					{
						continue;
					}
					
					CRecipeBookData cbook = CGameData.GetRecipeBookData( crec.bookID );
					if( cbook == null )
					{
						Global.Warn();
						break;
					}
					
					// アンロック状態のとき以外は無効
					if( cbook.GetState() != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED ){
						// A recipe book that is not unlocked stops the search without showing a
						// marker.
						break;
					}
					
					
					// Being able to make the item takes priority over having it in the pot.
					if( MIX.CMix.IsEnableMake( i ) ){
						uispriteEnableMix.spriteName = "10_mrk_chougou";
						goSprEnableMix.SetActive(true);
					}else if( MIX.CMix.IsInPot( i ) ){
						uispriteEnableMix.spriteName = "10_mrk_chougouchuu";
						goSprEnableMix.SetActive(true);
					}
					break;
				}
			}
		}
		
		// The delivery button is a separate prefab attached to the item.
		GameObject goButton = CSingleton<CInstanceManager>.Instance.Instantiate( goPrefab_2 ) as GameObject;

		CUIMenuButtonController button = goButton.GetComponent<CUIMenuButtonController>();
		
		button.SetParent( obj );
		button.SetPosition( 351f, -184f );
		button.SetSize( 280f, 134f );
		button.SetActiveBaseSprite( true );
		button.SetBaseSprite( atlas, "10_btn_nouhin_0", UISprite.Type.Simple );
		button.SetBatchNum( 0 );
		button.AdjustDepthWidget( 1 );
		// Clicks report this panel's parts ID with the entry's index in the shared available list.
		button.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_EDIT_EVENTREQUEST_LIST, dataIndex );
		// The button is touchable only when the request can be fulfilled.
		button.SetState( isAchievableEventCustomerData ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE );
		button.SetEnableTouch( isAchievableEventCustomerData );

		return obj;
	}
	
	/// <summary>
	/// Builds an item for a character whose request on this slot is finished; it has no time label
	/// and no button. Create passes the slot number as eventID.
	/// </summary>
	GameObject CreateEventRequestCompleteListItem( int eventID, int characterID, int lastDeliverEventID )
	{
		GameObject goPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/MainMenu/Edit/EventRequestCompleteListItem" ) as GameObject;
		
		CFixedCharacterData fixedCharaData = CGameData.GetFixedCharacterData( characterID );
		
		Global.Assert( fixedCharaData != null );
		
		CCharacterData characterData = CGameData.GetCharacterData( characterID );
		
		Global.Assert( characterData != null );
		
		CFixedEventCharacterData fixedEvntCharaData = CGameData.GetFixedEventCharacterData( characterID );
		
		Global.Assert( fixedEvntCharaData != null );
		
		GameObject obj = CSingleton<CInstanceManager>.Instance.Instantiate( goPrefab ) as GameObject;

		// The same sex-based ID swap as for request items, used only for the portrait.
		int cID = characterID;
		if( cID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.HOM
		 || cID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.DUMMY_1)
		{
			if( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.MALE )
			{
				cID = (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.HOM;
			}
			else if( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.FEMALE )
			{
				cID = (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.DUMMY_1;
			}
			else
			{
				Global.Warn();
			}
		}
		
		UILabel labelCharaName = obj.transform.FindChild("LblCharaName").GetComponent<UILabel>();
		labelCharaName.text = fixedCharaData.name;
		
		GameObject objCharaStalMask = obj.transform.FindChild("StlChara").gameObject;
		objCharaStalMask.SetActive(true);
		UITexture charaStalTexture = objCharaStalMask.GetComponent<UITexture>();
		
		CSingleton<CUICharaStlManager>.Instance.SetupTexture( charaStalTexture, CUICharaStlManager.CALL_TYPE.FACE_352x334, cID );
		charaStalTexture.uvRect = new Rect( 0.0f, 0.0375f, 1.0f, 0.928125f );
		
		int maxEventPoint = 0;
		
		// The max comes from the first slot whose stored value equals lastDeliverEventID.
		for( int i = 0; i < 3; ++i )
		{
			if( lastDeliverEventID == fixedEvntCharaData.arraySameTimeEventNo[ i ] )
			{
				maxEventPoint = fixedEvntCharaData.arrayMaxEventPoint[ i ];
				break;
			}
		}

		if( maxEventPoint == 0 )
		{
			obj.transform.FindChild("SprEPBase").gameObject.SetActive(false);
			
			UILabel labelEP = obj.transform.FindChild("LblEP").GetComponent<UILabel>();
			labelEP.text = string.Empty;
			
			UILabel labelEPNum = obj.transform.FindChild("LblEPNum").GetComponent<UILabel>();
			labelEPNum.text = string.Empty;
		}
		else
		{
			UILabel labelEPNum = obj.transform.FindChild("LblEPNum").GetComponent<UILabel>();
			// Current points are read with the eventID parameter, which holds the slot number.
			labelEPNum.text = characterData.GetEventPoint( eventID ) + "/" + maxEventPoint;
		}
		
		// The assert expects a complete item's points to equal the max found above.
		Global.Assert( characterData.GetEventPoint( eventID ) == maxEventPoint );
		
		return obj;
	}
}
