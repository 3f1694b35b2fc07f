/*
 * Builds and drives the quest screen's command panels: the main commands, the pause menu, the six
 * confirm panels, the bottom tabs and the party-member picker, all held in uiPartsList and indexed
 * by MENU. InitSub tags each button with the QUEST_ROOT part id and a USER_ID value, adds list
 * elements from the shared ListElement prefab, and stores the tab controllers. Create builds the
 * scrolling monster list and then saves every panel's world position, which SetActive(MENU, bool)
 * later restores. The Update* methods refill one confirm panel from game data each time it is
 * opened and play the slide-in sound once their checks pass. InitSub must run before
 * UpdateTabState, DisplayTabEffect and SetMemberValid, and Create must run before SetActive(MENU,
 * bool).
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Relies on uiPartsList, itemList, Create(Description) and the slide helpers inherited from
/// CUIListRootV_Panel, and adds no other state beyond the two arrays below.
/// </summary>
public class CUIQuestCommand : CUIListRootV_Panel
{
	/// <summary>
	/// NUM is 5 here, so InitSub looks for Button0 to Button4 on the SELECT_MAIN panel and
	/// GetButtonNum reports 5 for it, matching the five-wide SELECT_MAIN_TOP range in USER_ID.
	/// </summary>
	public enum MAIN_COMMAND
	{
		MENU = 0,

		DEBUG_CLEAR_FORCIBLY,
		DEBUG_FAIL_FORCIBLY,
		DEBUG_SWITCH_UI,
		DEBUG_AUTOPLAY,

		NUM,
	}

	/// <summary>
	/// Each value is an index into uiPartsList and arrayOriginalPosition. CONFIRM_TOP and
	/// CONFIRM_CONDITION share 3 and CONFIRM_END aliases CONFIRM_ITEM_CARD at 8, so SELECT_TAB is
	/// 9, SELECT_MEMBER is 10 and NUM is 11; uiPartsList therefore needs at least 11 entries in
	/// this order. GetButtonNum tests the CONFIRM_CONDITION to CONFIRM_ITEM_CARD span, so a new
	/// confirm panel must sit inside it.
	/// </summary>
	public enum MENU
	{
		LIST = 0,			// 敵、味方リスト

		SELECT_MAIN,		// キャラ移動・物攻・魔攻・支援・アイテム
		SELECT_MENU,		// メニュー、クエスト中止、戻る
		CONFIRM_TOP,

		CONFIRM_CONDITION = CONFIRM_TOP,	// クリア条件
		CONFIRM_PLAYER,		// プレイヤー情報
		CONFIRM_MONSTER,	// モンスター情報
		CONFIRM_PANEL,		// パネル情報
		CONFIRM_SKILL_CARD,	// スキルカード情報
		CONFIRM_ITEM_CARD,	// アイテムカード情報
		CONFIRM_END = CONFIRM_ITEM_CARD,

		SELECT_TAB,			// タブ
		SELECT_MEMBER,		// 味方選択

		NUM,
	}

	/// <summary>
	/// Value n matches the child "Window/Button" + n on the SELECT_MENU panel, so GIVE_UP is
	/// Button1, the button whose sprite ChangeMenu replaces.
	/// </summary>
	public enum MENU_COMMAND
	{
		CONDITION = 0,	// クリア条件
		GIVE_UP,		// クエスト中止
		RETURN,			// 戻る

		NUM,
	}

	/// <summary>
	/// Values index arrayTabController and the children Tab0 to Tab4. InitSub draws ACCESSORY_SKILL
	/// and PARTNER_CHARA_SKILL in each other's screen slot while keeping them stored under their
	/// own value.
	/// </summary>
	public enum TAB_COMMAND
	{
		MOVE = 0,				// 移動
		WEAPON_SKILL,			// 武器スキル
		ACCESSORY_SKILL,		// アクセサリスキル
		PARTNER_CHARA_SKILL,	// パートナーキャラスキル
		ITEM,					// アイテム

		NUM,
	}

	/// <summary>
	/// Each *_TOP is the first id of a block whose width must equal that block's button count: 5
	/// for MAIN_COMMAND.NUM, 3 for MENU_COMMAND.NUM, one per confirm panel, 5 for TAB_COMMAND.NUM
	/// and 3 party members. Growing any command enum means widening its block and moving every
	/// later TOP, or ids would overlap.
	/// </summary>
	public enum USER_ID
	{
		SELECT_MAIN_TOP = 0,					// [0, 5)
		SELECT_MENU_TOP = SELECT_MAIN_TOP + 5,	// [5, 8)

		CONFIRM_CONDITION_TOP = SELECT_MENU_TOP + 3,	// [8, 9)
		CONFIRM_PLAYER_TOP,								// [9, 10)
		CONFIRM_MONSTER_TOP,							// [10, 11)
		CONFIRM_PANEL_TOP,								// [11, 12)
		CONFIRM_SKILL_CARD_TOP,							// [12, 13)
		CONFIRM_ITEM_CARD_TOP,							// [13, 14)

		SELECT_TAB_TOP,							// [14, 19)
		SELECT_MEMBER_TOP = SELECT_TAB_TOP+5,	// [19, 22)

		NUM = SELECT_MEMBER_TOP+3,
	}

	/// <summary>
	/// Length TAB_COMMAND.NUM once InitSub has run; an entry stays null when its Tab child is
	/// missing, which UpdateTabState and DisplayTabEffect check before use.
	/// </summary>
	private CUIMenuButtonController[] arrayTabController;

	/// <summary>
	/// World positions of every uiPartsList entry, captured at the end of Create, one per MENU
	/// value.
	/// </summary>
	private Vector3[] arrayOriginalPosition;

	/// <summary>
	/// Left empty, so a click routed to this override has no effect on this panel.
	/// </summary>
	public override void OnClick( int userId )
	{
	}

	public override void InitSub()
	{
		// Scale factor for horizontal placement; x positions and widths below are multiplied by it
		// while y values stay fixed.
		float magnification = Global.MagnificationToStandardClamp();

		// リストプレハブ読み込み
		GameObject prefabList = Resources.Load( "UI/Common/ListElement", typeof(GameObject) ) as GameObject;

		// [0] セレクトコマンド
		if( true ){
			// Main command buttons sit directly under the panel as Button0 to Button4, without the
			// Window/ level the other panels use.
			Transform mainMenu = uiPartsList[(int)MENU.SELECT_MAIN].transform;

			Transform buttonTransform = null;
			CUIButtonController buttonController = null;
			for( int i=0; i<(int)MAIN_COMMAND.NUM; i++ ){
				buttonTransform = mainMenu.FindChild( "Button" + i );
				// A missing button trips the assert and is skipped, so the rest of the buttons are
				// still set up.
				if( buttonTransform == null ){
					Global.Assert( false );		// error
					continue;
				}

				// Scales the button's authored x; for example x = 200 with magnification 1.2
				// becomes 240.
				buttonTransform.SetLocalPosX( buttonTransform.localPosition.x * magnification );
				buttonController = (CUIButtonController)buttonTransform.GetComponent( typeof(CUIButtonController) );
				// Assigns ids 0 to 4, one per MAIN_COMMAND value, in loop order.
				buttonController.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.SELECT_MAIN_TOP + i );
				// Label depth is one above the sprite depth so the text draws on top of the button
				// image.
				buttonController.GetSprite().depth = 3;
				buttonController.GetLabel().depth = 4;
			}
		}

		// [1] サブコマンド
		if( true ){
			Transform subMenu = uiPartsList[(int)MENU.SELECT_MENU].transform;
			// Raises every widget under the pause menu by the same depth offset that the confirm
			// panels use.
			CUIUtl.AdjustDepthWidget( subMenu.gameObject, 35 );

			Transform buttonTransform = null;
			CUIButtonController buttonController = null;

			for( int i=0; i<(int)MENU_COMMAND.NUM; i++ ){
				// Pause menu buttons live under Window and take ids 5 to 7 in MENU_COMMAND order.
				buttonTransform = subMenu.FindChild( "Window/Button" + i );
				if( buttonTransform == null ){
					Global.Assert( false );		// error
					continue;
				}
				buttonController = (CUIButtonController)buttonTransform.GetComponent( typeof(CUIButtonController) );
				buttonController.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.SELECT_MENU_TOP + i );
			}
		}

		// [2] クエスト開始確認(条件)
		if( true ){
			// Sections [2] to [7] repeat one pattern: raise the confirm panel's depth and give its
			// single unnumbered "Window/Button" the panel's own id, 8 through 13, which is why
			// GetButtonNum returns 1 for these menus.
			Transform target = uiPartsList[(int)MENU.CONFIRM_CONDITION].transform;
			CUIUtl.AdjustDepthWidget( target.gameObject, 35 );

			Transform explanationTransform = target.FindChild( "Window/Button" );
			CUIButtonController explanationController = (CUIButtonController)explanationTransform.GetComponent( typeof(CUIButtonController) );
			explanationController.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.CONFIRM_CONDITION_TOP );
		}

		// [3] クエスト開始確認(プレイヤー)
		if( true ){
			Transform target = uiPartsList[(int)MENU.CONFIRM_PLAYER].transform;
			CUIUtl.AdjustDepthWidget( target.gameObject, 35 );

			Transform explanationTransform = target.FindChild( "Window/Button" );
			CUIButtonController explanationController = (CUIButtonController)explanationTransform.GetComponent( typeof(CUIButtonController) );
			explanationController.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.CONFIRM_PLAYER_TOP );

			// 装備ボタン
			for( int i=0; i<4; i++ ){
				// The base object is looked up on every pass; each pass adds one copy of the
				// ListElement prefab under it, named Equipment0 to Equipment3, the names
				// UpdateConfirmPlayerInformation later searches for.
				Transform equipmentBase = target.FindChild( "Window/InfoBaseObject" );

				GameObject equipment = NGUITools.AddChild( equipmentBase.gameObject, prefabList );
				equipment.name = "Equipment" + i;

				CUIUtl.AdjustDepthWidget( equipment, 37 );
				// The first SetLocalPos is overridden for every i except 0, giving x = 459 for
				// Equipment0, 791 for Equipment1, 957 for Equipment2 and 625 for Equipment3, so
				// left to right the slots appear in the order 0, 3, 1, 2, all at y = -446.
				equipment.transform.SetLocalPos( 459f + 166f * (float)i, -446f, 0f );
				if( i == 1 ){
					equipment.transform.SetLocalPos( 459f + 166f * (float)(i + 1), -446f, 0f );
				}else if( i == 2 ){
					equipment.transform.SetLocalPos( 459f + 166f * (float)(i + 1), -446f, 0f );
				}else if( i == 3 ){
					equipment.transform.SetLocalPos( 459f + 166f * (float)(i - 2), -446f, 0f );
				}
			}
		}

		// [4] クエスト開始確認(モンスター)
		if( true ){
			Transform target = uiPartsList[(int)MENU.CONFIRM_MONSTER].transform;
			CUIUtl.AdjustDepthWidget( target.gameObject, 35 );

			Transform explanationTransform = target.FindChild( "Window/Button" );
			CUIButtonController explanationController = (CUIButtonController)explanationTransform.GetComponent( typeof(CUIButtonController) );
			explanationController.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.CONFIRM_MONSTER_TOP );
		}

		// [5] クエスト開始確認(パネル)
		if( true ){
			Transform target = uiPartsList[(int)MENU.CONFIRM_PANEL].transform;
			CUIUtl.AdjustDepthWidget( target.gameObject, 35 );

			Transform explanationTransform = target.FindChild( "Window/Button" );
			CUIButtonController explanationController = (CUIButtonController)explanationTransform.GetComponent( typeof(CUIButtonController) );
			explanationController.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.CONFIRM_PANEL_TOP );
		}
		
		// [6] クエスト開始確認(スキルカード)
		if( true ){
			Transform target = uiPartsList[(int)MENU.CONFIRM_SKILL_CARD].transform;
			CUIUtl.AdjustDepthWidget( target.gameObject, 35 );

			Transform explanationTransform = target.FindChild( "Window/Button" );
			CUIButtonController explanationController = (CUIButtonController)explanationTransform.GetComponent( typeof(CUIButtonController) );
			explanationController.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.CONFIRM_SKILL_CARD_TOP );
		}

		// [7] クエスト開始確認(アイテムカード)
		if( true ){
			Transform target = uiPartsList[(int)MENU.CONFIRM_ITEM_CARD].transform;
			CUIUtl.AdjustDepthWidget( target.gameObject, 35 );

			Transform explanationTransform = target.FindChild( "Window/Button" );
			CUIButtonController explanationController = (CUIButtonController)explanationTransform.GetComponent( typeof(CUIButtonController) );
			explanationController.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.CONFIRM_ITEM_CARD_TOP );
		}

		// [8] タブ
		if( true ){
			Transform tabList = uiPartsList[(int)MENU.SELECT_TAB].transform;
			// Puts the tab strip's local x at minus half the scaled screen width; for example a
			// screen width of 1080 with magnification 1 gives -540.
			tabList.SetLocalPosXY( -Global.ScreenSize.x * magnification / 2f, -742f );

			Transform headerSprite = tabList.FindChild( "HeaderSprite" );
			// Header and base widths are scaled by the same factor as the tab x positions so the
			// strip still spans every tab.
			headerSprite.GetComponent<UISprite>().width = (int)( headerSprite.GetComponent<UISprite>().width * magnification );
			headerSprite.GetComponent<UISprite>().depth = 1;

			// Four decoration sprites, HeaderDecorationSprite0 to 3, are expected; a missing one
			// throws here, since the lookup result is used directly.
			for( int i=0; i<4; i++ ){
				Transform headerDecorationSprite = tabList.FindChild( "HeaderDecorationSprite" + i );
				headerDecorationSprite.GetComponent<UISprite>().depth = 2;
			}

			Transform baseSprite = tabList.FindChild( "BaseSprite" );
			baseSprite.GetComponent<UISprite>().width = (int)(baseSprite.GetComponent<UISprite>().width * magnification);
			// The base sits at depth 32, just below the tabs, which AdjustDepthWidget(33) raises
			// further down.
			baseSprite.GetComponent<UISprite>().depth = 32;

			arrayTabController = new CUIMenuButtonController[(int)TAB_COMMAND.NUM];
			for( int i=0; i<(int)TAB_COMMAND.NUM; i++ ){
				Transform tab = tabList.FindChild( "Tab" + i );
				if( tab == null ){
					Global.Assert( false );		// error
					continue;
				}

				CUIMenuButtonController controller = (CUIMenuButtonController)tab.GetComponent( typeof(CUIMenuButtonController) );
				controller.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.SELECT_TAB_TOP + i );

				// The swap exchanges only the screen slot of ACCESSORY_SKILL (2) and
				// PARTNER_CHARA_SKILL (3); MOVE, WEAPON_SKILL and ITEM keep their own index.
				int index = i;
				if( index == (int)TAB_COMMAND.ACCESSORY_SKILL ){
					index = (int)TAB_COMMAND.PARTNER_CHARA_SKILL;
				}else if( index == (int)TAB_COMMAND.PARTNER_CHARA_SKILL ){
					index = (int)TAB_COMMAND.ACCESSORY_SKILL;
				}

				// With magnification 1, slots 0 to 4 land at x = 108, 324, 540, 756 and 972, so
				// ACCESSORY_SKILL is drawn at 756 and PARTNER_CHARA_SKILL at 540. Each tab is 242
				// wide on a 216 step, so neighbours overlap by 26 units.
				controller.SetPosition( ( 108f + 216f * index ) * magnification, -150f );
				controller.SetSizeBase( 242f * magnification, 136f );

				// Swaps index back, so after both exchanges index equals i again; only the
				// position call used the swapped value.
				if( index == (int)TAB_COMMAND.ACCESSORY_SKILL ){
					// 交換
					index = (int)TAB_COMMAND.PARTNER_CHARA_SKILL;
				}else if( index == (int)TAB_COMMAND.PARTNER_CHARA_SKILL ){
					// 交換
					index = (int)TAB_COMMAND.ACCESSORY_SKILL;
				}

				controller.AdjustDepthWidget( 33 );		// ボタンは背景より0.01だけ前、クリックアニメで0.02

				// Stored under its TAB_COMMAND value, the index UpdateTabState and
				// DisplayTabEffect take, whatever screen slot the tab occupies.
				arrayTabController[index] = controller;
			}
		}

		// [9] 味方選択
		if( true ){
			// Builds three ListElement copies under Window, one per party slot, named Member0 to
			// Member2 for SetMemberValid.
			Transform memberSelection = uiPartsList[(int)MENU.SELECT_MEMBER].transform;
			Transform window = memberSelection.FindChild( "Window" );

			UISprite windowSprite = window.GetComponent<UISprite>();
			windowSprite.depth = 1;

			for( int i=0; i<3; i++ ){

				GameObject listElement = NGUITools.AddChild( window.gameObject, prefabList );
				listElement.name = "Member" + i;

				// Places the three members at x = -200, 0 and 200 in the window's local space.
				listElement.transform.SetLocalPos( -200f + 200f * i, 0f, 0f );

				CUIButtonClickAnimation buttonClickAnimation = listElement.GetComponent<CUIButtonClickAnimation>();
				if( buttonClickAnimation == null ){
					Global.Assert( false );		// error
					continue;
				}
				// Member buttons take ids 19 to 21, SELECT_MEMBER_TOP plus the party slot index.
				buttonClickAnimation.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.SELECT_MEMBER_TOP + i );
				
				// 設定初期化
				int characterID = CGameData.GetActivePartyCharacterID( (CPartyData.MEMBER)i );

				// Missing components skip that member without configuring it, after the click id
				// has already been set.
				CUIListElementController listElementController = listElement.GetComponent<CUIListElementController>();
				if( listElementController == null ){
					Global.Assert( false );		// error
					continue;
				}
				// An empty party slot is shown as TYPE.NONE with touch disabled, so it cannot be
				// picked; SetMemberValid can later turn touch back on for a slot.
				if( CGameData.IsCharacterIDValid( characterID ) ){
					// キャラがセットされている
					listElementController.SetType( CUIListElementController.TYPE.CHARACTOR, characterID );
				}else{
					// キャラがセットされていない
					listElementController.SetType( CUIListElementController.TYPE.NONE, 0 );
					listElementController.SetEnableTouch( false );		// クリックを無効に
				}

				// Member elements stay at a low depth because the window sprite underneath was set
				// to depth 1.
				listElementController.AdjustDepthWidget( 3 );
			}
		}

		// ベース初期化
		base.InitSub();
	}

	/// <summary>
	/// Builds one MonsterPoint instance per monster and hands them to the base list builder;
	/// UpdateConfirmRequestConditionMenu later fills these items by position through itemList, so
	/// listMonsterID there must have no more entries than numMonster here.
	/// </summary>
	public virtual void Create( int numMonster )
	{
		// With numMonster 0 or less the loop does not run and the list is built empty.
		List<GameObject> list = new List<GameObject>();
		// The prefab is loaded once and copied numMonster times with Instantiate.
		GameObject source = Resources.Load ("Quest/UI/MonsterPoint") as GameObject;
		for (int i = 0; i < numMonster; i++) {
			GameObject copy = Instantiate (source) as GameObject;
			list.Add (copy);
		}

		// 設定作成
		Description desc = new Description( list ).Position( 0f, -250f )
					.Size( 950f, 840f )
					.ItemPadding( 0f, 6f )
					.MaxPerLine( 1 )
					.AdjustDepthWidget( 37 )		// ボタンは背景より0.01だけ前、クリックアニメで0.02
					.ScrollBarXMargin( 0f )
					.ScrollbarAdjustDepthWidget( 37 )
					.SetScrollbarWhiteBase()
					;

		// 作成
		Create( desc );
		
		// 位置保存
		this.arrayOriginalPosition = new Vector3[(int)MENU.NUM];
		// Runs after Create(desc) so the saved positions are those of the fully built layout;
		// reading uiPartsList[i] requires at least MENU.NUM (11) entries.
		for( int i=0; i<(int)MENU.NUM; i++ ){
			this.arrayOriginalPosition[i] = this.uiPartsList[i].transform.position;
		}
	}

	/// <summary>
	/// Plays the slide-in sound only when showing. The pause menu slides from the right and every
	/// other panel from the left.
	/// </summary>
	public void SetAnimation( MENU menu, bool on )
	{
		if( on ){
			CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );
		}

		if( menu == MENU.SELECT_MENU ){
			SetAnimationSlideRight( on, uiPartsList[(int)menu] );
		}else{
			SetAnimationSlideLeft( on, uiPartsList[(int)menu] );
		}
	}

	/// <summary>
	/// Counts the buttons that SetActive, EnableButton and EnableButtonClicking may address: 5 for
	/// SELECT_MAIN, 3 for SELECT_MENU, 1 for each confirm panel and 0 for LIST, SELECT_TAB and
	/// SELECT_MEMBER.
	/// </summary>
	public int GetButtonNum( MENU menu )
	{
		if( menu == MENU.SELECT_MAIN ) return (int)MAIN_COMMAND.NUM;
		else if( menu == MENU.SELECT_MENU ) return (int)MENU_COMMAND.NUM;
		else if( menu >= MENU.CONFIRM_CONDITION && menu <= MENU.CONFIRM_ITEM_CARD ) return 1;
		else return 0;
	}
	
	/// <summary>
	/// Shows or hides one button. The name is looked up with the same "Window/" prefix that
	/// EnableButton uses for confirm panels and the pause menu.
	/// </summary>
	public void SetActive( MENU menu, int buttonNo, bool on )
	{
		// Menus with no buttons or an out-of-range buttonNo trip an assert and change nothing.
		if( menu >= MENU.NUM ){
			Global.Assert( false );
			return;
		}

		int numButton = GetButtonNum( menu );
		if( numButton == 0 ){
			Global.Assert( false );
			return;
		}
		if( buttonNo < 0 || buttonNo >= numButton ){
			Global.Assert( false );
			return;
		}

		Transform target = uiPartsList[(int)menu].transform;
		if( target == null ){
			Global.Assert( false );
			return;
		}

		// Every menu other than SELECT_MAIN and SELECT_TAB uses the Window/ prefix; the number is
		// appended only when the menu has more than one button, so SELECT_MENU button 2 resolves
		// to "Window/Button2" and a confirm panel's only button to "Window/Button".
		string buttonName = ( menu == MENU.SELECT_MAIN || menu == MENU.SELECT_TAB ) ? "Button" : "Window/Button";
		if( numButton > 1 ){	// ボタンが複数あるならUIButtonにnumberをつけた
			buttonName += buttonNo;
		}
		Transform buttonTransform = target.FindChild( buttonName );
		if( buttonTransform == null ){
			Global.Assert( false );
			return;
		}
		buttonTransform.gameObject.SetActive( on );
	}

	/// <summary>
	/// Shows or hides a whole panel and resets it: the world position goes back to the value saved
	/// by Create, and every UIWidget underneath gets alpha 1. Calling it before Create leaves
	/// arrayOriginalPosition null and fails on the position line.
	/// </summary>
	public void SetActive( MENU menu, bool on )
	{
		if( menu >= MENU.NUM ){
			Global.Assert( false );
			return;
		}

		uiPartsList[(int)menu].gameObject.SetActive( on );

		// 表示をすべて初期化
		uiPartsList[(int)menu].transform.position = this.arrayOriginalPosition[(int)menu];
		// Passing true includes inactive children, so widgets hidden at the moment are reset to
		// full alpha too and appear opaque when later shown.
		UIWidget[] listChildWidget = uiPartsList[(int)menu].GetComponentsInChildren<UIWidget>( true );
		System.Array.ForEach( listChildWidget, delegate( UIWidget member ){
			member.alpha = 1f;
		});
	}

	/// <summary>
	/// Uses activeInHierarchy, so a panel reports false whenever it or any parent is inactive, even
	/// if its own active flag is set.
	/// </summary>
	public bool IsActive( MENU menu )
	{
		if( menu >= MENU.NUM ){
			Global.Assert( false );
			return false;
		}

		return uiPartsList[(int)menu].gameObject.activeInHierarchy;
	}
	
	/// <summary>
	/// Greys out or restores one button and turns its touch on or off. Unlike SetActive, a menu
	/// with no buttons returns quietly without asserting.
	/// </summary>
	public void EnableButton( MENU menu, int buttonNo, bool on )
	{
		if( menu >= MENU.NUM ){
			Global.Assert( false );
			return;
		}

		int numButton = GetButtonNum( menu );
		if( numButton == 0 ) return;	// メニューにボタンがない
		if( buttonNo < 0 || buttonNo >= numButton ){
			Global.Assert( false );
			return;
		}

		Transform target = uiPartsList[(int)menu].transform;
		if( target == null ){
			Global.Assert( false );
			return;
		}

		string buttonName;
		if( menu == MENU.SELECT_MAIN || menu == MENU.SELECT_TAB ){
			buttonName = "Button";
		}else{
			buttonName = "Window/Button";
		}
		if( numButton > 1 ){	// ボタンが複数あるならUIButtonにnumberをつけた
			buttonName += buttonNo;
		}
		// Button names follow the same rule as SetActive: Window/ prefix except for SELECT_MAIN
		// and SELECT_TAB, and a number only when the menu has several buttons.
		Transform buttonTransform = target.FindChild( buttonName );
		if( buttonTransform == null ){
			Global.Assert( false );
			return;
		}
		CUIButtonController buttonController = (CUIButtonController)buttonTransform.GetComponent( typeof(CUIButtonController) );
		if( buttonController == null ){
			Global.Assert( false );
			return;
		}

		// White means enabled and gray disabled; the colour and the touch flag always change
		// together.
		buttonController.SetSpriteColor( on ? Color.white : Color.gray );
		buttonController.enableTouch = on;
	}

	/// <summary>
	/// Applies the single-button overload to every button the menu has, so each one is validated
	/// and coloured in turn.
	/// </summary>
	public void EnableButton( MENU menu, bool on )
	{
		if( menu >= MENU.NUM ){
			Global.Assert( false );
			return;
		}

		int numButton = GetButtonNum( menu );
		if( numButton == 0 ) return;	// メニューにボタンがない

		for( int i=0; i<numButton; i++ ){
			this.EnableButton( menu, i, on );
		}
	}

	/// <summary>
	/// Hides or shows the GameObjects that carry the UIButton, rather than greying them like
	/// EnableButton; an out-of-range menu, or one with no buttons, returns without asserting.
	/// </summary>
	public void EnableButtonClicking( MENU menu, bool on )
	{
		if( menu >= MENU.NUM ) return;

		string buttonName;
		if( menu == MENU.SELECT_MAIN || menu == MENU.SELECT_TAB ){
			buttonName = "Button";
		}else{
			buttonName = "Window/Button";
		}
		
		int numButton = GetButtonNum( menu );
		if( numButton <= 0 ) return;
		// A single-button menu uses the bare name, and a menu with several buttons appends 0 to
		// numButton - 1, the same naming rule as EnableButton.
		if( numButton == 1 ){
			((UIButton)this.uiPartsList[(int)menu].transform.FindChild( buttonName ).GetComponent( "UIButton" )).gameObject.SetActive( on );
		}else{
			for( int i=0; i<numButton; i++ ){
				((UIButton)this.uiPartsList[(int)menu].transform.FindChild( buttonName + i ).GetComponent( "UIButton" )).gameObject.SetActive( on );
			}
		}
	}
	
	// 撤退メニュー変更
	public void ChangeMenu()
	{
		(uiPartsList[(int)MENU.SELECT_MENU].transform.FindChild( "Window/Button1/BtnSprite" ).GetComponent( typeof(UISprite) ) as UISprite).spriteName = "04_btn_menu_end_0";
	}
	
	/// <summary>
	/// Fills the clear-condition panel for the active quest, while the reward rows and cleared
	/// marks come from the first quest's data. The panel is reset field by field on every call, so
	/// it can be reused for another quest without stale rows.
	/// </summary>
	public void UpdateConfirmConditionMenu( int firstQuestID, int activeQuestID, bool isExtendedQuestMode )
	{
		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );

		// Name and condition come from activeQuestID; reward rows, sub conditions and clear state
		// come from firstQuestID.
		CFixedQuestData fixedFirstQuestData = CGameData.GetFixedQuestData( firstQuestID );
		CFixedQuestData fixedActiveQuestData = CGameData.GetFixedQuestData( activeQuestID );
		CQuestData firstQuestData = CGameData.GetQuestData( firstQuestID );

		Transform target = uiPartsList[(int)MENU.CONFIRM_CONDITION].transform;
		Transform transformContent;
		UILabel label;
		UISprite sprite;

		// クエスト名
		transformContent = target.FindChild( "Window/NameBaseSprite/NameLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.text = fixedActiveQuestData.name;
		// In extended mode the quest name gets a suffix marker appended after the name.
		if( isExtendedQuestMode ){
			label.text += "(裏)";
		}
		label.color = FontColor.NormalWhite;
		
		// クリア条件テキスト
		transformContent = target.FindChild( "Window/ConditionBaseSprite/TargetTexture" );
		UITexture conditionTargetTexture = (UITexture)transformContent.GetComponent( typeof(UITexture) );
		transformContent = target.FindChild( "Window/ConditionBaseSprite/TargetSprite" );
		UISprite conditionTargetSprite = (UISprite)transformContent.GetComponent( typeof(UISprite) );
		// The last argument is passed as false, per the comment, so the extended-mode variant of
		// the target still is not requested.
		CQuest.SetQuestConditionTargetStill( fixedActiveQuestData, conditionTargetTexture, conditionTargetSprite, false );	// EXモードは表示しない
		
		transformContent = target.FindChild( "Window/ConditionBaseSprite/ColorChargeSprite" );
		sprite = (UISprite)transformContent.GetComponent( typeof(UISprite) );
		// The colour charge sprite is always hidden on this panel, in both modes.
		sprite.gameObject.SetActive( false );	// EXモードはクリア条件に属性表示があってはいけない

		transformContent = target.FindChild( "Window/ConditionBaseSprite/ConditionLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		// Each clear condition picks its own message id. For DEFEAT, GATHER, FLAG, FLAG2 and HUNT,
		// the needed CMessageManager Set calls are made right before the matching GetMessage call;
		// an unlisted condition trips the assert and leaves the label text from the previous call.
		if( fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.DEFEAT ){
			CMessageManager.SetMonster( (ushort)fixedActiveQuestData.GetConditionTargetID( isExtendedQuestMode ),(ushort)0,(ushort)0 );
			CMessageManager.SetNumber( fixedActiveQuestData.conditionTargetNumber,0,0 );
			label.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_QUEST_PURPOSE_HUNT,FONT_COLOR.NONE,true);
		}else if( fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.GATHER ){
			CMessageManager.SetItem( (ushort)fixedActiveQuestData.GetConditionTargetID( isExtendedQuestMode ),(ushort)0,(ushort)0 );
			CMessageManager.SetNumber( fixedActiveQuestData.conditionTargetNumber,0,0 );
			label.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_START,FONT_COLOR.NONE,true);
		}else if( fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.REACH ){
			label.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_QUEST_PURPOSE_REACH,FONT_COLOR.NONE,true);
		}else if( fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.CIRCULATE ){
			label.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_QUEST_PURPOSE_RUN,FONT_COLOR.NONE,true);
		}else if( fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.FLAG || fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.FLAG2){
			CMessageManager.SetNumber( fixedActiveQuestData.conditionTargetNumber,0,0 );
			label.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_QUEST_PURPOSE_FLUG,FONT_COLOR.NONE,true);
		}else if( fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.OCCUPY ){
			label.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_QUEST_PURPOSE_BASE,FONT_COLOR.NONE,true);
		}else if( fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.ANNIHILATE ){
			label.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_QUEST_PURPOSE_ALL_HUNT,FONT_COLOR.NONE,true);
		}else if( fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.HUNT ){
			CMessageManager.SetNumber( fixedActiveQuestData.conditionTargetNumber,0,0 );
			label.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_QUEST_PURPOSE_MANY_HUNT,FONT_COLOR.NONE,true);
		}else if( fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.REQUEST || fixedActiveQuestData.condition == CFixedQuestData.CLEAR_CONDITION.REQUEST2) {
			label.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_QUEST_PURPOSE_HUNT_REQUEST,FONT_COLOR.NONE,true);
		}else{
			Global.Assert( false );		// error
		}
		label.color = FontColor.Normal;
		
		// Chooses which clear state is read for the first-clear mark and the sub-condition marks:
		// the reply variants when the first quest is a reply quest.
		bool isReply = firstQuestData.IsReplyQuest();

		// 確認型
		for( int i=0; i<4; i++ ){

			// コンテナ
			transformContent = target.FindChild( "Window/RewardBaseSprite/RewardContentRoot" + i );

			// 条件
			Transform condition = transformContent.FindChild( "ConditionLabel" );
			// Each of the four reward rows starts by hiding its condition label, the five
			// RewardItemBase0Sprite to RewardItemBase4Sprite icons, the generic item sprite, the
			// count labels and the cleared mark, so only what this call sets is visible.
			label = (UILabel)condition.GetComponent( typeof(UILabel) );
			label.color = FontColor.Normal;
			condition.gameObject.SetActive( false );

			// 道具
			for( int j=0; j<5; j++ ){
				Transform item = transformContent.FindChild( "RewardItemBase" + j + "Sprite" );
				item.gameObject.SetActive( false );
			}
			Transform itemSprite = transformContent.FindChild( "RewardItemBaseSprite" );
			itemSprite.gameObject.SetActive( false );

			// 個数(数値の前に表記)
			Transform xSymbol = transformContent.FindChild( "XLabel" );
			label = (UILabel)xSymbol.GetComponent( typeof(UILabel) );
			label.color = FontColor.Normal;
			xSymbol.gameObject.SetActive( false );

			// 個数(テキスト)
			Transform number = transformContent.FindChild( "NumberLabel" );
			label = (UILabel)number.GetComponent( typeof(UILabel) );
			label.color = FontColor.Normal;
			number.gameObject.SetActive( false );

			// クリア済みスプライト
			Transform clearedSprite = transformContent.FindChild( "ClearedSprite" );
			clearedSprite.gameObject.SetActive( false );

			// Row 0 is always the first-clear reward; rows 1 to 3 map to sub conditions 0 to 2.
			if( i == 0 ){
				// 初回クリア報酬

				// 条件
				condition = transformContent.FindChild( "ConditionLabel" );
				condition.gameObject.SetActive( true );
				label = (UILabel)condition.GetComponent( typeof(UILabel) );
				label.text = "初めてクリア";

				// クリア済みスプライト表示
				DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK rank = isReply ? firstQuestData.GetReplyClearRank() : firstQuestData.GetClearRank();
				// Extended mode needs a rank of at least HARD_CLEARED for the mark and normal mode
				// at least CLEARED, so any higher rank also shows it.
				if( ( isExtendedQuestMode && rank >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED ) ||
					( !isExtendedQuestMode && rank >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED ) ){	// 3勲が星3。SSSもクリアなので含む
					clearedSprite = transformContent.FindChild( "ClearedSprite" );
					clearedSprite.gameObject.SetActive( true );
				}
			}else{
				// サブクリア報酬

				int index = i - 1;	// arraySubCondition, arraySubConditionTargetNumber用

				// index = i - 1, so row 2 reads arraySubCondition[1]. An invalid sub condition
				// leaves the row fully hidden, reward included.
				CFixedQuestData.SUB_CLEAR_CONDITION subCondition = fixedFirstQuestData.arraySubCondition[index];
				if( !CFixedQuestData.IsSubClearConditionValid( subCondition ) ){
					continue;
				}

				// EXモードで拠点ナンバーなしのサブ条件はやらない
				CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() );
				bool isEpisodeCategorySpecial = fixedAreaData.IsEpisodeCategorySpecial();
				// The row is also left hidden when its reward value is 0, extended mode is on in
				// CGameData and the active area's episode category is special; this check reads
				// CGameData.IsExtendedQuestMode() rather than the parameter.
				if( fixedFirstQuestData.GetClearRewardValue(i,CGameData.IsExtendedQuestMode()) == 0 && CGameData.IsExtendedQuestMode() && isEpisodeCategorySpecial ){
					continue;
				}

				int targetNumber = fixedFirstQuestData.arraySubConditionTargetNumber[index];

				// 条件
				condition = transformContent.FindChild( "ConditionLabel" );
				condition.gameObject.SetActive( true );
				label = (UILabel)condition.GetComponent( typeof(UILabel) );

				int messageID = 0;
				// Message ids run in three blocks keyed by the enum ranges. A sub condition k
				// steps past DEFEAT_ALL_MONSTER maps to QUEST_SUBQUEST_CLEAR01 + k with
				// targetNumber as a number; the next block starts at CLEAR14 and passes
				// targetNumber as a character id; the remainder starts at CLEAR16, again with a
				// number.
				if( subCondition < CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_VICTIM_SPECIFIED_CHARACTER ){
					messageID = (int)MSG_ID.QUEST_SUBQUEST_CLEAR01 + ((int)subCondition-(int)CFixedQuestData.SUB_CLEAR_CONDITION.DEFEAT_ALL_MONSTER);
					CMessageManager.SetNumber( targetNumber,0,0 );
				}else if( subCondition < CFixedQuestData.SUB_CLEAR_CONDITION.CHOOSE_ABOVE_ADJUSTLEVEL_N ){
					messageID = (int)MSG_ID.QUEST_SUBQUEST_CLEAR14 + ((int)subCondition-(int)CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_VICTIM_SPECIFIED_CHARACTER);
					CMessageManager.SetCharacter( (byte)targetNumber,0,0 );
				}else{
					messageID = (int)MSG_ID.QUEST_SUBQUEST_CLEAR16 + ((int)subCondition-(int)CFixedQuestData.SUB_CLEAR_CONDITION.CHOOSE_ABOVE_ADJUSTLEVEL_N);
					CMessageManager.SetNumber( targetNumber,0,0 );
				}
				label.text = CMessageManager.GetMessage((MSG_ID)messageID,FONT_COLOR.NONE,true);

				// クリア済みスプライト表示
				if( isReply ){	// リプレイクエストの場合
					// Cleared state is read per sub-condition index and mode, from the reply
					// record or the normal record as chosen by isReply.
					if( firstQuestData.IsReplySubQuestCleared( index, isExtendedQuestMode ) ){
						clearedSprite = transformContent.FindChild( "ClearedSprite" );
						clearedSprite.gameObject.SetActive( true );
					}
				}else{			// クールタイムのクリアか確認
					if( firstQuestData.IsSubQuestCleared( index, isExtendedQuestMode ) ){
						clearedSprite = transformContent.FindChild( "ClearedSprite" );
						clearedSprite.gameObject.SetActive( true );
					}
				}
			}

			// 報酬
			CGameData.REWARD_CATEGORY rewardType = fixedFirstQuestData.GetClearRewardType(i,isExtendedQuestMode);
			if( !CGameData.IsRewardCategoryValid( rewardType ) ){
				Global.Assert( false );
				continue;
			}

			// Item rewards resolve in four steps, reward id to reward data to regular item id to
			// item data; any failure skips the row's icon, and an invalid reward id does so
			// without asserting.
			if( rewardType == CGameData.REWARD_CATEGORY.ITEM ){
				int rewardID = fixedFirstQuestData.GetClearRewardValue( i,isExtendedQuestMode );
				if( !CGameData.IsRewardIDValid( rewardID ) ){
					continue;
				}

				CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData( rewardID );
				if( fixedRewardData == null ){
					Global.Assert( false );		// error
					continue;
				}

 				int itemID = fixedRewardData.regularItemID;
				if( !CGameData.IsItemIDValid( itemID ) ){
					Global.Assert( false );
					continue;
				}

				CFixedItemData fixedItemData = CGameData.GetFixedItemData( itemID );
				if( fixedItemData == null ){
					Global.Assert( false );		// error
					continue;
				}

				// 道具アイコン作成
				itemSprite = transformContent.FindChild( "RewardItemBase0Sprite" );
				itemSprite.gameObject.SetActive( true );

				// The item icon is moved to x = 315 in the row, and the XLabel and NumberLabel
				// stay hidden for item rewards.
				itemSprite.SetLocalPosX( 315f );

				UISprite rankSprite = (UISprite)itemSprite.FindChild( "RewardItemRankSprite" ).GetComponent( typeof(UISprite) );
				// The rank sprite name is the fixed prefix with the item rank appended, so rank 3
				// selects the name ending in "03".
				rankSprite.spriteName = "90_mrk_rank_item_0" + fixedItemData.rank;

				UITexture itemTexture = (UITexture)itemSprite.FindChild( "RewardItemTexture" ).GetComponent( typeof(UITexture) );
				CSingleton<CUIItemStlManager>.Instance.SetupTexture( itemTexture, fixedItemData.stillID );
			}else{
				// Every other category shows the generic sprite with a category icon, then an x
				// mark and the reward value as a count; an unknown category asserts but still
				// shows the count.
				itemSprite = transformContent.FindChild( "RewardItemBaseSprite" );
				itemSprite.gameObject.SetActive( true );

				if( rewardType == CGameData.REWARD_CATEGORY.MONEY ){
					UISprite typeSprite = (UISprite)itemSprite.FindChild( "RewardItemSprite" ).GetComponent( typeof(UISprite) );
					typeSprite.spriteName = "04_icon_bonus_money";
				}else if( rewardType == CGameData.REWARD_CATEGORY.GEM ){
					UISprite typeSprite = (UISprite)itemSprite.FindChild( "RewardItemSprite" ).GetComponent( typeof(UISprite) );
					typeSprite.spriteName = "04_icon_bonus_diamond";
				}else if( rewardType == CGameData.REWARD_CATEGORY.GP ){
					UISprite typeSprite = (UISprite)itemSprite.FindChild( "RewardItemSprite" ).GetComponent( typeof(UISprite) );
					typeSprite.spriteName = "04_icon_bonus_gp";
				}else if( rewardType == CGameData.REWARD_CATEGORY.LOTTRY_TICKET ){
					UISprite typeSprite = (UISprite)itemSprite.FindChild( "RewardItemSprite" ).GetComponent( typeof(UISprite) );
					typeSprite.spriteName = "03_icon_treasure_tktgacha";
				}else if( rewardType == CGameData.REWARD_CATEGORY.LP_TICKET ){
					UISprite typeSprite = (UISprite)itemSprite.FindChild( "RewardItemSprite" ).GetComponent( typeof(UISprite) );
					typeSprite.spriteName = "03_icon_treasure_tktlp";
				}else if( rewardType == CGameData.REWARD_CATEGORY.QP ){
					UISprite typeSprite = (UISprite)itemSprite.FindChild( "RewardItemSprite" ).GetComponent( typeof(UISprite) );
					typeSprite.spriteName = "90_icon_qp";
				}else{
					Global.Assert( false );
				}

				xSymbol = transformContent.FindChild( "XLabel" );
				xSymbol.gameObject.SetActive( true );

				number = transformContent.FindChild( "NumberLabel" );
				number.gameObject.SetActive( true );
				label = (UILabel)number.GetComponent( typeof(UILabel) );
				// The count is the raw reward value for this row and mode, read again from the
				// fixed quest data.
				label.text = fixedFirstQuestData.GetClearRewardValue( i,isExtendedQuestMode ).ToString();
			}
		}
	}

	/// <summary>
	/// Reuses the clear-condition panel to list the monsters to hunt and their point values. Unlike
	/// UpdateConfirmConditionMenu, it rewrites the ConditionSprite and RewardSprite names and hides
	/// the four reward rows and three dividers; UpdateConfirmConditionMenu sets neither those
	/// sprite names nor the row containers' active state.
	/// </summary>
	public void UpdateConfirmRequestConditionMenu( int firstQuestID, int activeQuestID, bool isExtendedQuestMode, List<int> listMonsterID, int bossGeneration )
	{
		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );

		CFixedQuestData fixedFirstQuestData = CGameData.GetFixedQuestData( firstQuestID );
		CFixedQuestData fixedActiveQuestData = CGameData.GetFixedQuestData( activeQuestID );
		CQuestData firstQuestData = CGameData.GetQuestData( firstQuestID );

		Transform target = uiPartsList[(int)MENU.CONFIRM_CONDITION].transform;
		Transform transformContent;
		UILabel label;
		UISprite sprite;

		// クエスト名
		transformContent = target.FindChild( "Window/NameBaseSprite/NameLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.text = fixedActiveQuestData.name;
		if( isExtendedQuestMode ){
			label.text += "(裏)";
		}
		label.color = FontColor.NormalWhite;
		
		// クリア条件
		transformContent = target.FindChild( "Window/ConditionBaseSprite/ConditionSprite" );
		sprite = (UISprite)transformContent.GetComponent( typeof(UISprite) );
		sprite.spriteName = "04_font_header_questtarget";
		
		// クリア条件テキスト
		transformContent = target.FindChild( "Window/ConditionBaseSprite/TargetTexture" );
		UITexture conditionTargetTexture = (UITexture)transformContent.GetComponent( typeof(UITexture) );
		transformContent = target.FindChild( "Window/ConditionBaseSprite/TargetSprite" );
		UISprite conditionTargetSprite = (UISprite)transformContent.GetComponent( typeof(UISprite) );
		CQuest.SetQuestConditionTargetStill( fixedActiveQuestData, conditionTargetTexture, conditionTargetSprite, false );	// EXモードは表示しない
		
		transformContent = target.FindChild( "Window/ConditionBaseSprite/ColorChargeSprite" );
		sprite = (UISprite)transformContent.GetComponent( typeof(UISprite) );
		// The colour charge sprite is always hidden here as well.
		sprite.gameObject.SetActive( false );	// クエスト関連では属性を表示しない

		transformContent = target.FindChild( "Window/ConditionBaseSprite/ConditionLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_QUEST_PURPOSE_HUNT_REQUEST,FONT_COLOR.NONE,true);
		label.color = FontColor.Normal;

		// 報酬
		transformContent = target.FindChild( "Window/RewardBaseSprite/RewardSprite" );
		sprite = (UISprite)transformContent.GetComponent( typeof(UISprite) );
		sprite.spriteName = "04_font_header_gekihapoint";

		// The reward rows and dividers are hidden so that only the monster list items built by
		// Create show in the reward area.
		for( int i=0; i<4; i++ ){
			transformContent = target.FindChild( "Window/RewardBaseSprite/RewardContentRoot" + i );
			transformContent.gameObject.SetActive( false );
		}

		for( int i=0; i<3; i++ ){
			transformContent = target.FindChild( "Window/RewardBaseSprite/Line" + i + "Sprite" );
			transformContent.gameObject.SetActive( false );
		}

		// 討伐モンスター
		for( int index=0; index<listMonsterID.Count; index++ ){
			// An unknown monster id trips the assert and leaves that item's earlier contents in
			// place.
			CFixedMonsterData fixedMonsterData = CGameData.GetFixedMonsterData( listMonsterID[index] );
			if( fixedMonsterData == null ){
				Global.Assert( false );
				continue;
			}

			// Items are matched to monsters by position, so listMonsterID[index] fills
			// itemList[index].
			GameObject displayBaseObject = itemList[index];
			if( displayBaseObject == null ){
				Global.Assert( false );
				continue;
			}

			Transform transformMonsterName = displayBaseObject.transform.FindChild( "MonsterNameLabel" );
			label = (UILabel)transformMonsterName.GetComponent( typeof(UILabel) );
			label.text = fixedMonsterData.name + "を討伐";
			label.color = FontColor.Normal;

			Transform transformMonsterTexture = displayBaseObject.transform.FindChild( "MonsterTexture" );
			UITexture monsterTexture = (UITexture)transformMonsterTexture.GetComponent( typeof(UITexture) );
			CSingleton<CUIMonsterStlManager>.Instance.SetupTexture( monsterTexture, fixedMonsterData.modelID );

			Transform transformPointLavel = displayBaseObject.transform.FindChild( "PointLabel" );
			label = (UILabel)transformPointLavel.GetComponent( typeof(UILabel) );
			// Boss monsters add the third drop entry's level times bossGeneration; for example
			// base 100, level 3 and generation 2 give 106, shown as "106pt".
			int value = fixedMonsterData.GetGeneralParameter();
			if( fixedMonsterData.bossFlag ){
				value += fixedMonsterData.arrayDropItem[2].level * bossGeneration;
			}

			label.text = value + "pt";
			// Red only when that boss bonus is positive, so a boss with generation 0 keeps the
			// normal colour.
			if( fixedMonsterData.arrayDropItem[2].level * bossGeneration > 0 && fixedMonsterData.bossFlag ){
				label.color = FontColor.NormalRed;
			}else{
				label.color = FontColor.Normal;
			}
		}
	}

	/// <summary>
	/// Fills the player confirm panel for one party member: name, portrait, colour charge, HP,
	/// attack, defense, gather and move, the four equipment slots, and up to five characteristic
	/// rows. A null player or unknown character asserts and returns before the sound plays.
	/// </summary>
	public void UpdateConfirmPlayerInformation( CQuestPlayer player, int memberIndex, bool isBossQuest )
	{
		if( player == null ){
			Global.Assert( false );
			return;
		}

		// memberIndex is the party slot; every player getter below takes it, except GetStatus.
		int characterID = player.GetCharacterID( memberIndex );

		CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData( characterID );
		if( fixedCharacterData == null ){
			Global.Assert( false );
			return;
		}

		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );

		Transform target = uiPartsList[(int)MENU.CONFIRM_PLAYER].transform;
		Transform transformContent;
		UILabel label;

		// キャラ名
		transformContent = target.FindChild( "Window/NameBaseSprite/NameLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.NormalWhite;
		label.text = fixedCharacterData.name;

		// キャラ情報

		Transform mainContent = target.FindChild( "Window/InfoBaseObject" );

		// 立ち絵
		Transform still = mainContent.FindChild( "StillTexture" );
		UITexture tex = still.GetComponent<UITexture>();
		CSingleton<CUICharaStlManager>.Instance.SetupTexture( tex, CUICharaStlManager.CALL_TYPE.FACE_440x540, characterID );

		// 属性
		CGameData.COLOR_CHARGE colorCharge = player.GetColorCharge( memberIndex );
		Transform transformColor = mainContent.FindChild( "ColorChargeSprite" );
		// Colour charge NONE hides the icon; otherwise the sprite name is the fixed prefix plus
		// the enum's integer value.
		if( colorCharge == CGameData.COLOR_CHARGE.NONE ){
			transformColor.gameObject.SetActive( false );
		}else{
			transformColor.gameObject.SetActive( true );

			UISprite spriteColor = (UISprite)transformColor.GetComponent( typeof(UISprite) );
			spriteColor.spriteName = "90_icon_attribute_" + (int)colorCharge;
		}

		// HP
		transformContent = mainContent.FindChild( "HPLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = mainContent.FindChild( "HPValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		// HP shows as current over maximum, with HPSlashLabel between the two values.
		label.text = player.GetHitPoint( memberIndex ).ToString();

		transformContent = mainContent.FindChild( "HPSlashLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = mainContent.FindChild( "MaxHPValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		label.text = player.GetMaxHitPoint( memberIndex ).ToString();

		UISprite maxHPDifferenceSprite = (UISprite)mainContent.FindChild( "MaxHPDifferenceSprite" ).GetComponent( typeof(UISprite) );
		// label still refers to MaxHPValueLabel here, so a positive max-HP difference turns that
		// value blue and shows the up icon; a zero or negative difference keeps the normal colour
		// and hides the icon.
		int differenceMaxHitPoint = player.GetDifferenceMaxHitPoint( memberIndex );
		if( differenceMaxHitPoint > 0 ){
			label.color = FontColor.NormalBlue;
			maxHPDifferenceSprite.spriteName = "04_icon_param_def_0";
			maxHPDifferenceSprite.gameObject.SetActive( true );
		}else{
			label.color = FontColor.Normal;
			maxHPDifferenceSprite.gameObject.SetActive( false );
		}

		// 攻撃
		transformContent = mainContent.FindChild( "AttackLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = mainContent.FindChild( "AttackValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		// Attack, defense and gather share one pattern: show the current value, and compare it
		// with the original value, blue with one icon when higher, red with another when lower,
		// and normal with the icon hidden when equal. For example current 120 against original 100
		// gives +20, shown in blue.
		int currentAttack = player.GetAttack( memberIndex );
		int originalAttack = player.GetOriginalAttack( memberIndex );
		int difference = currentAttack - originalAttack;
		label.text = currentAttack.ToString();

		UISprite attackDifferenceSprite = (UISprite)mainContent.FindChild( "AttackDifferenceSprite" ).GetComponent( typeof(UISprite) );
		if( difference > 0 ){
			label.color = FontColor.NormalBlue;
			attackDifferenceSprite.spriteName = "04_icon_param_def_0";
			attackDifferenceSprite.gameObject.SetActive( true );
		}else if( difference < 0 ){
			label.color = FontColor.NormalRed;
			attackDifferenceSprite.spriteName = "04_icon_param_atk_1";
			attackDifferenceSprite.gameObject.SetActive( true );
		}else{
			label.color = FontColor.Normal;
			attackDifferenceSprite.gameObject.SetActive( false );
		}

		// 防御
		transformContent = mainContent.FindChild( "DefenseLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = mainContent.FindChild( "DefenseValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		// The attack variables are reused for defense and then for gather.
		currentAttack = player.GetDefense( memberIndex );
		originalAttack = player.GetOriginalDefense( memberIndex );
		difference = currentAttack - originalAttack;
		label.text = currentAttack.ToString();

		attackDifferenceSprite = (UISprite)mainContent.FindChild( "DefenseDifferenceSprite" ).GetComponent( typeof(UISprite) );
		if( difference > 0 ){
			label.color = FontColor.NormalBlue;
			attackDifferenceSprite.spriteName = "04_icon_param_def_0";
			attackDifferenceSprite.gameObject.SetActive( true );
		}else if( difference < 0 ){
			label.color = FontColor.NormalRed;
			attackDifferenceSprite.spriteName = "04_icon_param_atk_1";
			attackDifferenceSprite.gameObject.SetActive( true );
		}else{
			label.color = FontColor.Normal;
			attackDifferenceSprite.gameObject.SetActive( false );
		}

		// 獲得
		transformContent = mainContent.FindChild( "GatherLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = mainContent.FindChild( "GatherValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		currentAttack = player.GetGather( memberIndex );
		originalAttack = player.GetOriginalGather( memberIndex );
		difference = currentAttack - originalAttack;
		label.text = currentAttack.ToString();

		attackDifferenceSprite = (UISprite)mainContent.FindChild( "GatherDifferenceSprite" ).GetComponent( typeof(UISprite) );
		if( difference > 0 ){
			label.color = FontColor.NormalBlue;
			attackDifferenceSprite.spriteName = "04_icon_param_def_0";
			attackDifferenceSprite.gameObject.SetActive( true );
		}else if( difference < 0 ){
			label.color = FontColor.NormalRed;
			attackDifferenceSprite.spriteName = "04_icon_param_atk_1";
			attackDifferenceSprite.gameObject.SetActive( true );
		}else{
			label.color = FontColor.Normal;
			attackDifferenceSprite.gameObject.SetActive( false );
		}

		// 移動
		transformContent = mainContent.FindChild( "MoveLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = mainContent.FindChild( "MoveValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		// When GetStatus() reports SLOW, the move value is shown in red and divided by 2 through
		// Global.DivRoundUp; otherwise the character's full move value shows.
		if( player.GetStatus() == CGameData.STATUS.SLOW ){
			label.color = FontColor.NormalRed;
			label.text = Global.DivRoundUp( CGameData.GetCharacterMove( characterID ), 2 ).ToString();	// 減速の場合は半分
		}else{
			label.color = FontColor.Normal;
			label.text = CGameData.GetCharacterMove( characterID ).ToString();
		}

		// 装備
		for( int i=0; i<4; i++ ){
			// Reads the Equipment0 to Equipment3 objects added in InitSub; i is cast to
			// CCharacterData.EQUIPMENT, so slot i here is that equipment kind, whatever its screen
			// position.
			Transform equipment = mainContent.FindChild( "Equipment" + i );
			if( equipment == null ){
				Global.Assert( false );
				continue;
			}
			CUIButtonClickAnimation equipmentButton = (CUIButtonClickAnimation)equipment.GetComponent( typeof(CUIButtonClickAnimation) );
			if( equipmentButton == null ){
				Global.Assert( false );
				continue;
			}
			// Each slot's click id is reset on every call, to SELECT_MEMBER_TOP + i.
			equipmentButton.SetPartsUserId( CUIManager.UI_PARTS_ID.QUEST_ROOT, (int)USER_ID.SELECT_MEMBER_TOP + i );

			CUIListElementController equipmentListElementController = equipment.GetComponent<CUIListElementController>();
			if( equipmentListElementController == null ){
				Global.Assert( false );
				continue;
			}
			// Equipment elements are display only, so touch is switched off before they are
			// filled.
			equipmentListElementController.SetEnableTouch( false );

			// セット
			ulong activeEquipment = CGameData.GetActivePartyEquipmentContainerIndex( (CPartyData.MEMBER)memberIndex, (CCharacterData.EQUIPMENT)i );
			// An empty slot is cleared field by field (type NONE, rank -1, no level, no effects,
			// kind 0), so a previous member's item does not linger.
			if( !CValiableDataMgr.IsValidContainerID( activeEquipment ) ){	// 無効なコンテナID
				equipmentListElementController.SetType( CUIListElementController.TYPE.NONE, 0 );
				equipmentListElementController.SetRank( -1 );	// ランクなし
				equipmentListElementController.SetLevel( CUIListElementController.SLevelParam.none );
				equipmentListElementController.SetEffect( false );
				equipmentListElementController.SetEffectB( false );
				equipmentListElementController.SetEquipKind( 0 );
				continue;
			}

			CContainerData containerData = CGameData.GetContainerData( activeEquipment );
			if( containerData == null ){
				Global.Assert( false );
				continue;
			}

			int itemID = containerData.GetItemID();
			if( !CGameData.IsItemIDValid( itemID ) ){	// 無効なアイテムID
				Global.Assert( false );
				continue;
			}

			CFixedItemData fixedItemData = CGameData.GetFixedItemData( itemID );
			if( fixedItemData == null ){
				Global.Assert( false );		// error
				continue;
			}

			// The rank data is only checked for existence; the displayed rank is still
			// fixedItemData.rank.
			CFixedItemRankData fixedItemRankData = CGameData.GetFixedItemRankData( fixedItemData.rank );
			if( fixedItemRankData == null ){
				Global.Assert( false );
				continue;
			}

			// 外装は属性を表示しない
			equipmentListElementController.SetType( CUIListElementController.TYPE.ITEM, fixedItemData.stillID );
			equipmentListElementController.SetRank( fixedItemData.rank );
			equipmentListElementController.SetEffect( fixedItemData.extraFlag );
			equipmentListElementController.SetEffectBack( fixedItemData.GetEquipSpecialCategory() );
			equipmentListElementController.SetEffectB( CGameData.IsDerivedItem( itemID ) );
			int itemLevel = containerData.GetLevel();
			// The level shows as stored level + 1 and is flagged as maxed when the stored level
			// reaches the item's max level; for example stored 9 with max 9 shows 10 as maxed.
			equipmentListElementController.SetLevel( new CUIListElementController.SLevelParam( true, (itemLevel + 1), (itemLevel >= CGameData.GetItemMaxLevel( containerData.GetContainerID() )) ) );
			// The item's colour charge, cast to int, is passed as the equip kind.
			equipmentListElementController.SetEquipKind( (int)fixedItemData.GetColorCharge() );
		}

		// 性格特性
		target = uiPartsList[(int)MENU.CONFIRM_PLAYER].transform;
		mainContent = target.FindChild( "Window/PropertyBaseSprite" );

		// 表示
		int setCount = 0;
		// The first three characteristic rows always show the character's three priority ids in
		// order; setCount counts only those that resolve to data.
		CFixedCharacteristicDataManager.CHARACTERISTIC_ID[] arrayPriorityID = fixedCharacterData.arrayCharacteristicID;

		// 必殺技持ち性格を上から順に表示
		for( int i=0; i<3; i++ ){
			// Reads arrayCharacteristicID[0] to [2], so the array needs at least three entries.
			CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID = arrayPriorityID[i];

			CFixedCharacteristicData fixedCharacteristicData = CGameData.GetFixedCharacteristicData( (int)characteristicID );
			if( fixedCharacteristicData != null ){
				++setCount;
			}

			// ○ or --（なしの表示）
			Transform transformActive = mainContent.FindChild( "Active" + i + "Sprite" );
			UISprite spriteActive = (UISprite)transformActive.GetComponent( typeof(UISprite) );

			if( characteristicID == CFixedCharacteristicDataManager.CHARACTERISTIC_ID.KKD ){
				// The KKD mark shows when HP is at or below arrayParameter[0] percent of max HP;
				// for example HP 30 of 100 with parameter 30 compares 3000 <= 3000 and shows it.
				transformActive.gameObject.SetActive( player.GetHitPoint( memberIndex ) * 100 <= player.GetMaxHitPoint( memberIndex ) * fixedCharacteristicData.arrayParameter[0] );
			}else if( characteristicID == CFixedCharacteristicDataManager.CHARACTERISTIC_ID.BOLDNESS ){
				// BOLDNESS shows its mark only in boss quests, PRETENTIOUSNESS follows
				// player.IsPretentious, and any other id shows the mark whenever its data exists.
				transformActive.gameObject.SetActive( isBossQuest );
			}else if( characteristicID == CFixedCharacteristicDataManager.CHARACTERISTIC_ID.PRETENTIOUSNESS ){
				transformActive.gameObject.SetActive( player.IsPretentious( memberIndex ) );
			}else{
				transformActive.gameObject.SetActive( fixedCharacteristicData == null ? false : true );
			}

			// 性格名
			Transform transformPropertyLabel = mainContent.FindChild( "Property" + i + "Label" );
			label = (UILabel)transformPropertyLabel.GetComponent( typeof(UILabel) );
			label.color = FontColor.Normal;
			// A missing characteristic leaves the name and explanation empty, while the row itself
			// stays in place.
			label.text = fixedCharacteristicData == null ? string.Empty : fixedCharacteristicData.name;

			// 説明
			Transform transformExplanation = mainContent.FindChild( "PropertyExplanation" + i + "Label" );
			label = (UILabel)transformExplanation.GetComponent( typeof(UILabel) );
			label.color = FontColor.Normal;
			label.text = fixedCharacteristicData == null ? string.Empty : fixedCharacteristicData.explanation;
		}

		// 必殺技を持たない性格を持ち上から順に表示
		for( int characteristicID=1; characteristicID<45; characteristicID++ ){
			// Scans characteristic ids 1 to 44 for ones supplied by a partner, writing each into
			// row setCount, and stops once setCount passes 4, so the panel never goes beyond rows
			// 0 to 4.
			if( setCount > 4 ){
				break;
			}
			if( !player.HasCharacteristicPartner( memberIndex, (CFixedCharacteristicDataManager.CHARACTERISTIC_ID)characteristicID ) ){
				continue;
			}

			CFixedCharacteristicData fixedCharacteristicData = CGameData.GetFixedCharacteristicData( (int)characteristicID );

			// ○ or --（なしの表示）
			Transform transformActive = mainContent.FindChild( "Active" + setCount + "Sprite" );
			UISprite spriteActive = (UISprite)transformActive.GetComponent( typeof(UISprite) );

			if( characteristicID == (int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.KKD ){
				transformActive.gameObject.SetActive( player.GetHitPoint( memberIndex ) * 100 <= player.GetMaxHitPoint( memberIndex ) * fixedCharacteristicData.arrayParameter[0] );
			}else if( characteristicID == (int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.BOLDNESS ){
				transformActive.gameObject.SetActive( isBossQuest );
			}else if( characteristicID == (int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.PRETENTIOUSNESS ){
				transformActive.gameObject.SetActive( player.IsPretentious( memberIndex ) );
			}else{
				transformActive.gameObject.SetActive( fixedCharacteristicData == null ? false : true );
			}

			// 性格名
			Transform transformPropertyLabel = mainContent.FindChild( "Property" + setCount + "Label" );
			label = (UILabel)transformPropertyLabel.GetComponent( typeof(UILabel) );
			label.color = FontColor.Normal;
			CFixedPropertyData partnerPropertyData = CGameData.GetFixedPropertyData( player.PropertyCharacteristicPartner( memberIndex, (CFixedCharacteristicDataManager.CHARACTERISTIC_ID)characteristicID ) );
			// The name comes from the partner's property when that lookup returns data, otherwise
			// from the characteristic itself; the explanation always comes from the
			// characteristic.
			label.text = partnerPropertyData == null ? fixedCharacteristicData.name : partnerPropertyData.name;

			// 説明
			Transform transformExplanation = mainContent.FindChild( "PropertyExplanation" + setCount + "Label" );
			label = (UILabel)transformExplanation.GetComponent( typeof(UILabel) );
			label.color = FontColor.Normal;
			label.text = fixedCharacteristicData.explanation;

			++setCount;
		}

		// 余りを初期化
		for( ; setCount<5; setCount++ ){
			// ○ or --（なしの表示）
			Transform transformActive = mainContent.FindChild( "Active" + setCount + "Sprite" );
			UISprite spriteActive = (UISprite)transformActive.GetComponent( typeof(UISprite) );
			// Rows from setCount up to 4 are blanked, with the mark hidden and both labels
			// emptied, so rows from an earlier member do not remain.
			spriteActive.gameObject.SetActive( false );

			// 性格名
			Transform transformPropertyLabel = mainContent.FindChild( "Property" + setCount + "Label" );
			label = (UILabel)transformPropertyLabel.GetComponent( typeof(UILabel) );
			label.color = FontColor.Normal;
			label.text = string.Empty;

			// 説明
			Transform transformExplanation = mainContent.FindChild( "PropertyExplanation" + setCount + "Label" );
			label = (UILabel)transformExplanation.GetComponent( typeof(UILabel) );
			label.color = FontColor.Normal;
			label.text = string.Empty;
		}
	}

	/// <summary>
	/// Fills the monster confirm panel with the monster's stats and skill plus the terrain it
	/// stands on. The gameObject parameter hides this component's own gameObject property inside
	/// the method, so gameObject.renderer below reads the passed map object's material.
	/// </summary>
	public void UpdateConfirmMonsterInformation( CQuestMonster monster, GameObject gameObject, CFixedMapData.MAP_PART_TYPE mapPartType, bool isExceptional, bool isNight )
	{
		if( monster == null ){
			Global.Assert( false );
			return;
		}

		CFixedMonsterData fixedMonsterData = monster.GetMonsterData();
		if( fixedMonsterData == null ){
			Global.Assert( false );
			return;
		}

		// NO_ENTRY and an unknown panel both assert and return before the sound plays, leaving the
		// panel as the previous call left it.
		if( mapPartType == CFixedMapData.MAP_PART_TYPE.NO_ENTRY ){
			Global.Assert( false );	// 見つからなかった
			return;
		}
		CFixedPanelData fixedPanelData = CGameData.GetFixedPanelData( (ushort)mapPartType );
		if( fixedPanelData == null ){
			Global.Assert( false );
			return;
		}

		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );

		Transform target = uiPartsList[(int)MENU.CONFIRM_MONSTER].transform;
		Transform transformContent;
		UILabel label;

		// モンスター名
		transformContent = target.FindChild( "Window/NameBaseSprite/NameLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.NormalWhite;
		// Extended monsters get the same suffix marker as extended quests.
		label.text = fixedMonsterData.name + ( monster.IsExtended() ? "(裏)" : string.Empty );
		
		// モンスター情報
		Transform mainContent = target.FindChild( "Window/InfoBaseObject" );

		// 立ち絵
		Transform still = mainContent.FindChild( "StillBaseSprite/StillTexture" );
		UITexture stillTexture = still.GetComponent<UITexture>();
		CSingleton<CUIMonsterStlManager>.Instance.SetupTexture( stillTexture, fixedMonsterData.modelID );
		
		// 属性
		CGameData.COLOR_CHARGE colorCharge = fixedMonsterData.GetColorCharge();
		Transform transformColor = mainContent.FindChild( "StillBaseSprite/ColorChargeSprite" );
		// A monster with no colour charge raises a warning and hides the icon, where the player
		// panel simply hides it.
		if( colorCharge == CGameData.COLOR_CHARGE.NONE ){
			Global.Warn();
			transformColor.gameObject.SetActive( false );
		}else{
			transformColor.gameObject.SetActive( true );

			UISprite spriteColor = (UISprite)transformColor.GetComponent( typeof(UISprite) );
			spriteColor.spriteName = "90_icon_attribute_" + (int)colorCharge;
		}

		// レベル
		transformContent = mainContent.FindChild( "LevelLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = mainContent.FindChild( "LevelValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		// The level is stored from 0 and shown from 1, so stored 0 displays as 1.
		label.text = ( monster.GetLevel() + 1 ).ToString();
		
		// HP
		transformContent = mainContent.FindChild( "HPLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = mainContent.FindChild( "HPValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		label.text = monster.GetHitPoint().ToString();

		transformContent = mainContent.FindChild( "HPSlashLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		
		transformContent = mainContent.FindChild( "MaxHPValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		label.text = monster.GetMaxHitPoint().ToString();
		
		// 攻撃
		transformContent = mainContent.FindChild( "AttackLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = mainContent.FindChild( "AttackValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		
		// Attack, defense and move take isNight, so the day and night values can differ; the
		// comparison colouring matches the player panel.
		int currentAttack = monster.GetAttack( isNight );
		int originalAttack = monster.GetOriginalAttack( isNight );
		int difference = currentAttack - originalAttack;
		label.text = currentAttack.ToString();
		
		UISprite attackDifferenceSprite = (UISprite)mainContent.FindChild( "AttackDifferenceSprite" ).GetComponent( typeof(UISprite) );
		if( difference > 0 ){
			label.color = FontColor.NormalBlue;
			attackDifferenceSprite.spriteName = "04_icon_param_def_0";
			attackDifferenceSprite.gameObject.SetActive( true );
		}else if( difference < 0 ){
			label.color = FontColor.NormalRed;
			attackDifferenceSprite.spriteName = "04_icon_param_atk_1";
			attackDifferenceSprite.gameObject.SetActive( true );
		}else{
			label.color = FontColor.Normal;
			attackDifferenceSprite.gameObject.SetActive( false );
		}

		// 防御
		transformContent = mainContent.FindChild( "DefenseLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		
		transformContent = mainContent.FindChild( "DefenseValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		
		currentAttack = monster.GetDefense( isNight );
		originalAttack = monster.GetOriginalDefense( isNight );
		difference = currentAttack - originalAttack;
		label.text = currentAttack.ToString();
		
		attackDifferenceSprite = (UISprite)mainContent.FindChild( "DefenseDifferenceSprite" ).GetComponent( typeof(UISprite) );
		if( difference > 0 ){
			label.color = FontColor.NormalBlue;
			attackDifferenceSprite.spriteName = "04_icon_param_def_0";
			attackDifferenceSprite.gameObject.SetActive( true );
		}else if( difference < 0 ){
			label.color = FontColor.NormalRed;
			attackDifferenceSprite.spriteName = "04_icon_param_atk_1";
			attackDifferenceSprite.gameObject.SetActive( true );
		}else{
			label.color = FontColor.Normal;
			attackDifferenceSprite.gameObject.SetActive( false );
		}

		// 移動
		transformContent = mainContent.FindChild( "MoveLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		
		transformContent = mainContent.FindChild( "MoveValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		label.text = monster.GetMove( isNight ).ToString();
		
		// スキル
		target = uiPartsList[(int)MENU.CONFIRM_MONSTER].transform;
		mainContent = target.FindChild( "Window/SkillBaseSprite" );
		CFixedSkillData skillData = CGameData.GetFixedSkillData( fixedMonsterData.skillID );

		// 名前
		Transform transformSkillLabel = mainContent.FindChild( "SkillLabel" );
		label = (UILabel)transformSkillLabel.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		// A monster without skill data shows the dash placeholder and an empty explanation.
		label.text = skillData == null ? "------" : skillData.name;

		// 説明
		Transform transformSkillEffectLabel = mainContent.FindChild( "SkillEffectBaseSprite/SkillEffectLabel" );
		label = (UILabel)transformSkillEffectLabel.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		label.text = skillData == null ? string.Empty : skillData.explanation;

		// 地形
		bool isMaskedPanel = ( fixedPanelData.stillID != 1 ) && isExceptional;

		// 地形名
		mainContent = target.FindChild( "Window/PanelBaseSprite/PanelLabel" );
		// The terrain name is replaced by the mask text only when isExceptional is set and the
		// panel is not a pop-up (stillID != 1); pop-up panels keep their name.
		label = (UILabel)mainContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		label.text = isMaskedPanel ? "？？？" : fixedPanelData.name;


		// 地形画像
		if( fixedPanelData.stillID == 1 ){
			// ポップアップ

			// 通常画像を無効
			mainContent = target.FindChild( "Window/PanelBaseSprite/PanelTexture" );
			mainContent.gameObject.SetActive( false );

			// ポップアップ表示
			mainContent = target.FindChild( "Window/PanelBaseSprite/PopUpTexture" );
			mainContent.gameObject.SetActive( true );

			UITexture popUpTexture = (UITexture)mainContent.GetComponent( typeof(UITexture) );
			// Both branches reuse the map object's material texture and choose a region of it
			// through uvRect instead of loading a separate image.
			popUpTexture.mainTexture = gameObject.renderer.material.mainTexture;
			// An exceptional pop-up panel uses pop-up id 5 in place of the panel's own popUpID.
			int popUpID = isExceptional ? 5 : fixedPanelData.popUpID;
			popUpTexture.uvRect = CQuestMap.GetPopUpRect( popUpID );
		}else{
			// 通常画像

			// 通常画像
			mainContent = target.FindChild( "Window/PanelBaseSprite/PanelTexture" );
			mainContent.gameObject.SetActive( true );

			UITexture panelTexture = (UITexture)mainContent.GetComponent( typeof(UITexture) );
			panelTexture.mainTexture = gameObject.renderer.material.mainTexture;
			if( isExceptional ){
				// 不明パネル
				panelTexture.uvRect = CQuestMap.GetMaskedPanelRect();
			}else{
				// Per the comment, stillID is 1-origin for GetPanelRect.
				panelTexture.uvRect = CQuestMap.GetPanelRect( fixedPanelData.stillID );	// 1オリジン
				if( mapPartType == CFixedMapData.MAP_PART_TYPE.CLOSED_GOAL ){
					// CLOSED_GOAL is tinted with the colour (128, 192, 255)/255; every other
					// normal panel is reset to white, and only the exceptional branch leaves the
					// tint unset.
					panelTexture.color = new Color( 128f/255f, 192f/255f, 255f/255f );
				}else{
					panelTexture.color = Color.white;
				}
			}

			// ポップアップ非表示
			mainContent = target.FindChild( "Window/PanelBaseSprite/PopUpTexture" );
			mainContent.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Fills the terrain confirm panel by the same rules as the terrain part of
	/// UpdateConfirmMonsterInformation, adding the explanation; the gameObject parameter again
	/// hides the component's own property.
	/// </summary>
	public void UpdateConfirmPanelInformation( GameObject gameObject, CFixedMapData.MAP_PART_TYPE mapPartType, bool isExceptional )
	{
		if( mapPartType == CFixedMapData.MAP_PART_TYPE.NO_ENTRY ){
			Global.Assert( false );	// 見つからなかった
			return;
		}

		// A NO_ENTRY type or unknown panel asserts and returns before any sound or display change.
		CFixedPanelData fixedPanelData = CGameData.GetFixedPanelData( (ushort)mapPartType );
		if( fixedPanelData == null ){
			Global.Assert( false );
			return;
		}

		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );
		
		// 地形
		bool isMaskedPanel = ( fixedPanelData.stillID != 1 ) && isExceptional;

		Transform target = uiPartsList[(int)MENU.CONFIRM_PANEL].transform;
		Transform transformContent;
		UILabel label;

		// 地形名
		transformContent = target.FindChild( "Window/NameBaseSprite/NameLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.NormalWhite;
		// The panel name is masked only for exceptional non-pop-up panels, the same test used for
		// the explanation below.
		label.text = isMaskedPanel ? "？？？" : fixedPanelData.name;

		// 地形画像
		if( fixedPanelData.stillID == 1 ){
			// ポップアップ

			// 通常画像を無効
			transformContent = target.FindChild( "Window/PanelBaseSprite/PanelTexture" );
			transformContent.gameObject.SetActive( false );

			// ポップアップ表示
			transformContent = target.FindChild( "Window/PanelBaseSprite/PopUpTexture" );
			transformContent.gameObject.SetActive( true );

			UITexture popUpTexture = (UITexture)transformContent.GetComponent( typeof(UITexture) );
			// The pop-up branch shows PopUpTexture and hides PanelTexture; the other branch does
			// the reverse, so exactly one of the two is visible after every successful call.
			popUpTexture.mainTexture = gameObject.renderer.material.mainTexture;

			int popUpID = isExceptional ? 5 : fixedPanelData.popUpID;
			popUpTexture.uvRect = CQuestMap.GetPopUpRect( popUpID );
		}else{
			// 通常画像

			// 通常画像
			transformContent = target.FindChild( "Window/PanelBaseSprite/PanelTexture" );
			transformContent.gameObject.SetActive( true );

			UITexture panelTexture = (UITexture)transformContent.GetComponent( typeof(UITexture) );
			panelTexture.mainTexture = gameObject.renderer.material.mainTexture;
			if( isExceptional ){
				// 不明パネル
				panelTexture.uvRect = CQuestMap.GetMaskedPanelRect();
			}else{
				panelTexture.uvRect = CQuestMap.GetPanelRect( fixedPanelData.stillID );	// 1オリジン
				if( mapPartType == CFixedMapData.MAP_PART_TYPE.CLOSED_GOAL ){
					panelTexture.color = new Color( 128f/255f, 192f/255f, 255f/255f );
				}else{
					panelTexture.color = Color.white;
				}
			}

			// ポップアップ非表示
			transformContent = target.FindChild( "Window/PanelBaseSprite/PopUpTexture" );
			transformContent.gameObject.SetActive( false );
		}

		// 地形説明
		transformContent = target.FindChild( "Window/InformationBaseSprite/ExplanationLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		// Masked panels show a fixed message from CMessageManager instead of the panel's own
		// explanation.
		label.text = isMaskedPanel ? CMessageManager.GetMessage((MSG_ID)MSG_ID.QUEST_MASKMASS_EXP,FONT_COLOR.NONE,true) : fixedPanelData.explanation;
	}

	public void UpdateConfirmSkillCardInformation( CQuestCard questCard )
	{
		// The skill comes from the card's container item, so a card without container data asserts
		// and returns.
		CContainerData containerData = questCard.GetContainerData();
		if( containerData == null ){
			Global.Assert( false );
			return;
		}

		// スキルカードのデータ取得
		CFixedItemData fixedItemData = CGameData.GetFixedItemData( containerData.GetItemID() );
		if( fixedItemData == null ){
			Global.Assert( false );
			return;
		}
		CFixedSkillData fixedSkillData = CGameData.GetFixedSkillData( fixedItemData.skill );
		if( fixedSkillData == null ){
			Global.Assert( false );
			return;
		}

		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );

		Transform target = uiPartsList[(int)MENU.CONFIRM_SKILL_CARD].transform;
		Transform transformContent;
		UILabel label;

		// カード情報

		transformContent = target.FindChild( "Window/SkillCardTexture" );
		transformContent.GetComponent<UITexture>().mainTexture = questCard.GetBaseUITexture().mainTexture;
		// Shows the left 738/1024 of the card texture, about 72% of its width, at full height.
		transformContent.GetComponent<UITexture>().uvRect = new Rect( 0, 0, 738f/1024f, 1 );
		
		// MP
		transformContent = target.FindChild( "Window/MPBaseSprite" );
		// Five star slots, MP0 to MP4 over MPBase0 to MPBase4, show the skill cost, with star slot
		// 3 repositioned according to the cost case below.
		for( int i = 0; i < 5; ++i )
		{
			UISprite blueStar = transformContent.FindChild( "MP" + i + "Sprite" ).GetComponent<UISprite>();

			// In the plain case, stars 0 to cost - 1 are blue and all five bases stay visible; for
			// example cost 3 lights stars 0, 1 and 2.
			blueStar.gameObject.SetActive( i < fixedSkillData.cost );

			UISprite whiteStar = transformContent.FindChild( "MPBase" + i + "Sprite" ).GetComponent<UISprite>();
			whiteStar.gameObject.SetActive( true );

			// A cost above 10 shows only star 3 with its base at x = 550, and the MPLabel is
			// turned on below.
			if( fixedSkillData.cost > 10 )
			{
				blueStar.gameObject.SetActive( i == 3 );
				whiteStar.gameObject.SetActive( i == 3 );
				if( i == 3 )
				{
					blueStar.transform.SetLocalPosX( 550f );
					whiteStar.transform.SetLocalPosX( 550f );
				}
			}
			else if( fixedSkillData.cost < 0 )
			{
				// A negative cost hides all stars, and MPONCELabel takes their place.
				blueStar.gameObject.SetActive( false );
				whiteStar.gameObject.SetActive( false );
			}
			else if( i == 3 )
			{
				// In the plain case star 3 moves back to x = 560, undoing the 550 a previous
				// high-cost card may have left.
				blueStar.transform.SetLocalPosX( 560f );
				whiteStar.transform.SetLocalPosX( 560f );	
			}
		}

		UILabel mpLabel = transformContent.FindChild( "MPLabel" ).GetComponent<UILabel>();
		// MPLabel is shown only when cost is above 10 and MPONCELabel only when cost is negative,
		// so at most one of them is visible at a time.
		mpLabel.gameObject.SetActive( fixedSkillData.cost > 10 );

		UILabel onceLabel = transformContent.FindChild( "MPONCELabel" ).GetComponent<UILabel>();
		onceLabel.text = CMessageManager.GetMessage((MSG_ID)MSG_ID.SYSTEM_PARTNER_MP,FONT_COLOR.NONE,true);
		onceLabel.gameObject.SetActive( fixedSkillData.cost < 0 );

		// スキル説明
		transformContent = target.FindChild( "Window/SkillBaseSprite/SkillLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		label.text = fixedSkillData.explanation;
	}

	public void UpdateConfirmItemCardInformation( CQuestCard questCard )
	{
		CContainerData containerData = questCard.GetContainerData();
		// A card can carry a fixed item id, which takes priority over container data; only when
		// both are missing does the method assert and return, so containerData may be null
		// whenever GetFixItemID() is nonzero.
		if( containerData == null && questCard.GetFixItemID() == 0 ){
			Global.Assert( false );
			return;
		}

		// アイテムカードのデータ取得
		CFixedItemData fixedItemData = CGameData.GetFixedItemData( questCard.GetFixItemID() == 0 ? containerData.GetItemID() : questCard.GetFixItemID() );
		if( fixedItemData == null ){
			Global.Assert( false );
			return;
		}

		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );

		Transform target = uiPartsList[(int)MENU.CONFIRM_ITEM_CARD].transform;
		Transform transformContent;
		UILabel label;

		// アイテム名
		transformContent = target.FindChild( "Window/NameBaseSprite/NameLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.NormalWhite;
		label.text = fixedItemData.name;

		// アイテム情報
		transformContent = target.FindChild( "Window/InformationBase/ItemBaseSprite" );
		UISprite rankSprite = (UISprite)transformContent.FindChild( "RankSprite" ).GetComponent( typeof(UISprite) );
		// Same rank sprite naming as the reward rows: the fixed prefix plus the item rank.
		rankSprite.spriteName = "90_mrk_rank_item_0" + fixedItemData.rank;

		UITexture itemTexture = (UITexture)transformContent.FindChild( "ItemTexture" ).GetComponent( typeof(UITexture) );
		CSingleton<CUIItemStlManager>.Instance.SetupTexture( itemTexture, fixedItemData.stillID );

		transformContent = target.FindChild( "Window/InformationBase/QualityLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = target.FindChild( "Window/InformationBase/QualityValueLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		// A container item shows its stored level without adding 1; a fixed-id item always shows
		// the text "60".
		label.text = questCard.GetFixItemID() == 0 ? containerData.GetLevel().ToString() : "60";

		transformContent = target.FindChild( "Window/InformationBase/EffectLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;

		transformContent = target.FindChild( "Window/InformationBase/EffectContentLabel" );
		label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
		label.color = FontColor.Normal;
		label.text = fixedItemData.explanation;

		// プロパティ情報
		for( int i=0; i<5; i++ ){
			transformContent = target.FindChild( "Window/PropertyBaseSprite/Property" + i + "Label" );
			label = (UILabel)transformContent.GetComponent( typeof(UILabel) );
			label.color = FontColor.Normal;

			CFixedPropertyData propertyData = null;
			// Properties are read only from container data, so fixed-id cards hide all five
			// property labels; any property id that resolves to no data hides its label too.
			if( questCard.GetFixItemID() == 0 ){
				propertyData = CGameData.GetFixedPropertyData( containerData.GetProperty( i ) );
			}
			if( propertyData == null ){
				label.gameObject.SetActive( false );
			}else{
				label.gameObject.SetActive( true );
				label.text = propertyData.name;
			}
		}
	}

	/// <summary>
	/// tabIndex is a TAB_COMMAND value, matching how InitSub stored the controllers, not the tab's
	/// screen slot.
	/// </summary>
	public void UpdateTabState( int tabIndex, CUIMenuButtonController.STATE state )
	{
		if( tabIndex < 0 || tabIndex >= (int)TAB_COMMAND.NUM ){
			Global.Assert( false );
			return;
		}

		// A null entry means the tab child was missing in InitSub, or InitSub has not run; the
		// array itself is null before InitSub, and this line then fails.
		if( arrayTabController[tabIndex] == null ){
			Global.Assert( false );
			return;
		}
		
		arrayTabController[tabIndex].SetState( state );
	}

	public void DisplayTabEffect( int tabIndex )
	{
		if( tabIndex < 0 || tabIndex >= (int)TAB_COMMAND.NUM ){
			Global.Assert( false );
			return;
		}

		if( arrayTabController[tabIndex] == null ){
			Global.Assert( false );
			return;
		}
		
		// Plays the effect at the tab's current world position, found through the same TAB_COMMAND
		// index as UpdateTabState.
		CSingleton<CEffectManager>.Instance.CreateEffectUI3D( EFFECT_ID.UI_SKILL_ICON_ON_C_00, arrayTabController[tabIndex].transform.position, false );
	}

	/// <summary>
	/// Turns touch on or off for one Member element from InitSub and sets its visual state to
	/// NORMAL or DISABLE to match, which can override the touch-off InitSub gave an empty party
	/// slot.
	/// </summary>
	public void SetMemberValid( int memberIndex, bool valid )
	{
		// The index must pass CPartyData's member check before Window/Member + memberIndex is
		// looked up.
		if( !CPartyData.IsMemberIndexValid( (CPartyData.MEMBER)memberIndex ) ){
			Global.Assert( false );
			return;
		}

		Transform target = uiPartsList[(int)MENU.SELECT_MEMBER].transform;

		Transform buttonTransform = target.FindChild( "Window/Member" + memberIndex );
		if( buttonTransform == null ){
			Global.Assert( false );		// error
			return;
		}
		CUIListElementController controller = (CUIListElementController)buttonTransform.GetComponent( typeof(CUIListElementController) );
		if( controller == null ){
			Global.Assert( false );		// error
			return;
		}
		
		controller.SetEnableTouch( valid );
		controller.SetState( valid ? CUIListElementControllerBase.STATE.NORMAL : CUIListElementControllerBase.STATE.DISABLE );
	}

	/// <summary>
	/// Uses activeInHierarchy, so it reports false while any parent of the member picker is
	/// inactive.
	/// </summary>
	public bool IsSelectingMember()
	{
		return uiPartsList[(int)MENU.SELECT_MEMBER].activeInHierarchy;
	}
}
