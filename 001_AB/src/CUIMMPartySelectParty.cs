/*
 * Shows the four parties as a horizontally flicked list that snaps to the centered panel, with
 * arrows and a partner-switch button on a shared header part. It also decodes the click IDs that
 * each party panel gives its member and equipment buttons. InitSub must run before Create, because
 * it finds the arrows and switch button that Create and the index-change callback then toggle.
 * Create fills each panel through its CUISelectPartyPartsController, and CreateAfterLoad later
 * asks the same controllers to load face textures. Paging stores the centered party in the player
 * data, and OnClick here handles only the two dialog commands, keeping at most one message dialog
 * open behind a screen mask.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------------------------------
//! @brief	CUIMMPartySelectParty
//-----------------------------------------------------------
public class CUIMMPartySelectParty : CUIListRootH_Panel
{
	//============================================================
	//! Const Settings
	//============================================================
	private const int NUM_SELECT_PARTY	= 4;	//!< The number of party select

	//============================================================
	//! Enum
	//============================================================
	public enum COMMAND													//!< Command
	{
		/// <summary>
		/// Negative values are fixed commands; the party panels give NOT_HAVE_EQUIPMENT to an empty
		/// slot when no suitable item is owned, and OnClick answers it with a dialog.
		/// </summary>
		NOT_HAVE_EQUIPMENT	= -3,											//!< I don't have any equipment
		DIALOG_OK			= -2,											//!< (Dialog) OK button
		RETURN				= -1,											//!< Return
		SEL_PARTY			= 100,											//!< Party select

		/// <summary>
		/// SEL_MEMBER_0 through SEL_EQUIOMENT_23 mirror the per-party part of a click ID: 0 to 2
		/// pick a member, and 3 + 4 × member + slot picks an equipment slot, so SEL_EQUIPMENT_12 is
		/// 3 + 4 + 2 = 9; the panels add 100 × party on top.
		/// </summary>
		SEL_MEMBER_0		= 0,											//!< Select character
		SEL_MEMBER_1,														//!< Select character
		SEL_MEMBER_2,														//!< Select character

		SEL_EQUIPMENT_00,													//!< Select equipment (0-0)
		SEL_EQUIPMENT_01,													//!< Select equipment (0-1)
		SEL_EQUIPMENT_02,													//!< Select equipment (0-2)
		SEL_EQUIOMENT_03,													//!< Select equipment (0-3)

		SEL_EQUIPMENT_10,													//!< Select equipment (1-0)
		SEL_EQUIPMENT_11,													//!< Select equipment (1-1)
		SEL_EQUIPMENT_12,													//!< Select equipment (1-2)
		SEL_EQUIOMENT_13,													//!< Select equipment (1-3)

		SEL_EQUIPMENT_20,													//!< Select equipment (2-0)
		SEL_EQUIPMENT_21,													//!< Select equipment (2-1)
		SEL_EQUIPMENT_22,													//!< Select equipment (2-2)
		SEL_EQUIOMENT_23,													//!< Select equipment (2-3)

		/// <summary>
		/// Follows SEL_EQUIOMENT_23, so its value is 15; Create assigns it to the partner switch
		/// button.
		/// </summary>
		SWITCH_PARTNER,
	}

	//============================================================
	//! Enum
	//============================================================
	private enum PARTS
	{
		/// <summary>
		/// Indices into uiPartsList; SELECT_PARTY_PARTS is the first of NUM_SELECT_PARTY
		/// consecutive party panels, which sit at indices 2 to 5.
		/// </summary>
		LIST			= 0,												//!< List
		SELECT_PARTY	= 1,												//!< Select party
		SELECT_PARTY_PARTS = 2,												//!< Select party parts
	}

	//============================================================
	//! Member
	//============================================================
	private GameObject			goArrowLeft;								//!< Left arrow
	private GameObject			goArrowRight;								//!< Right arrow
	private GameObject			goPartnerSwicth;							//!< Partner switch button
	/// <summary>
	/// Non-null while a message dialog is open; OnClick checks it so a second dialog is not opened
	/// on top.
	/// </summary>
	private CUIMsgDialog_Panel	msgDialog;									//!< Message dialog

	//============================================================
	//! Process Sub
	//============================================================
	public static int GetPartyIDUserID( int userID )
	{
		Global.Assert( userID >= 0 );

		// Click IDs are 100 × party + an offset within the party, so integer division yields the
		// party: 209 gives 2.
		return userID / 100;
	}

	//--------------------------------------------------
	//! @brief	differentiation of Party ID
	//--------------------------------------------------
	public static bool GetMemberIDEquipmentIDUserID( int userID, out CPartyData.MEMBER memberID, out CCharacterData.EQUIPMENT equipmentID )
	{
		Global.Assert( userID >= 0 );

		// Drops the party part, leaving the offset within one party, so 209 becomes 9.
		userID %= 100;

		// Offsets up to SELECT_PARTY_PARTS (2) are member face buttons; equipmentID is then set to
		// EQUIPMENT.NUM to mean no slot, and the method returns true.
		if( userID <= (int)PARTS.SELECT_PARTY_PARTS )					// Member selected
		{
			memberID	= (CPartyData.MEMBER)userID;
			equipmentID	= CCharacterData.EQUIPMENT.NUM;
			return true;
		}
		else
		{
			// Removes the member-button block, then splits the remainder into member and slot;
			// with three members and four slots as COMMAND lays them out, offset 9 becomes 6,
			// giving member 1 and slot 2, and the method returns false.
			userID		-= (int)CPartyData.MEMBER.NUM;
			memberID	= (CPartyData.MEMBER)( userID / (int)CCharacterData.EQUIPMENT.NUM );
			equipmentID	= (CCharacterData.EQUIPMENT)( userID % (int)CCharacterData.EQUIPMENT.NUM );
			return false;
		}
	}

	//--------------------------------------------------
	//! @brief	initialize
	//--------------------------------------------------
	public class Description
	{
		/// <summary>
		/// Index of the party panel the list opens centered on; Create also derives the initial
		/// arrow state from it.
		/// </summary>
		public int	initPartyID;

		public Description InitPartyID( int id )
		{
			initPartyID =	id;

			// Returning the instance lets the call chain straight onto new Description().
			return this;
		}
	}

	//============================================================
	//! Event
	//============================================================
	public override void OnClick( int userId )
	{
		switch( userId ) {
		// The destroy callback is set before destroying the dialog so the screen mask turns off
		// once the dialog is gone; clearing the field lets a later click open a new dialog.
		case (int)COMMAND.DIALOG_OK:
			if( msgDialog != null ) {
				msgDialog.callbackDestroyFunc = () =>
					{
						CUIScreenMask.SetActive( false );				// mask off
					};
				msgDialog.DestroyUIParts();
				msgDialog = null;
			}
			break;
		case (int)COMMAND.NOT_HAVE_EQUIPMENT:
			// Ignored while a dialog is already open, so repeated taps on a disabled slot don't
			// stack dialogs; it also needs a click callback on this panel. The message says no
			// equippable item is owned.
			if( msgDialog == null ) {
				if( callbackOnClickFunc != null ) {
					OpenDialog("装備できるアイテムを\n持っていません");
				}
			}
			break;
		}
	}

	//--------------------------------------------------
	//! @brief	Initialize
	//--------------------------------------------------
	public override void InitSub()
	{
		base.InitSub();

		// arrow
		GameObject goSelectParty	= uiPartsList[(int)PARTS.SELECT_PARTY];
		// The arrows and switch button live on the SELECT_PARTY header part; caching them here is
		// what lets Create and the index-change callback toggle them.
		goArrowLeft		= goSelectParty.transform.FindChild( "arrowLeft"	).gameObject;
		goArrowRight	= goSelectParty.transform.FindChild( "arrowRight"	).gameObject;

		// Sprite of permission of added panel expansion pair
		if( CGameData.GetFixedParameterData( 86 ).intValue == 1 ) {	// 04パーティー解放条件が解放
			// The two lock sprites are switched on only when fixed parameter 86 holds 1; otherwise
			// this code leaves their active state as it is.
			goSelectParty.transform.FindChild( "SprDeadlockBase"	).gameObject.SetActive( true );
			goSelectParty.transform.FindChild( "SprDeadlock"		).gameObject.SetActive( true );
		}

		goPartnerSwicth = goSelectParty.transform.FindChild( "SprSwitch" ).gameObject;
	}
		
	//--------------------------------------------------
	//! @brief	Destruction
	//--------------------------------------------------
	protected override void DestroySub()
	{
		base.DestroySub();

		// Destruction of parameters that were added
		for( int i = 0; i < NUM_SELECT_PARTY; ++i ) {
			// Removes the UIDragPanelContents components that Create added to each party panel's
			// face and equipment objects, searching children too.
			GameObject selectPartyParts = uiPartsList[(int)PARTS.SELECT_PARTY_PARTS + i];
			UIDragPanelContents[] components = selectPartyParts.GetComponentsInChildren<UIDragPanelContents>();
			if( components.Length > 0 ) {
				foreach(UIDragPanelContents ins in components) {
					GameObject.Destroy( ins );
				}
			}
		}
	}

	//--------------------------------------------------
	//! @brief	Animation enter
	//--------------------------------------------------
	public override void ExecuteAnimIn()
	{
		// The base animates the list; the header part gets its own slide from the right.
		base.ExecuteAnimIn();

		// Slide animation of the Select Party
		SetAnimationSlideRight( true, uiPartsList[(int)PARTS.SELECT_PARTY] );
	}
	
	//--------------------------------------------------
	//! @brief	Produced animation off
	//--------------------------------------------------
	public override void ExecuteAnimOut()
	{
		// Mirrors ExecuteAnimIn: the header part slides out separately from the list.
		base.ExecuteAnimOut();

		// Slide animation of the Select Party
		SetAnimationSlideRight( false, uiPartsList[(int)PARTS.SELECT_PARTY] );
	}
    
	//============================================================
	//! Initialize
	//============================================================
	//--------------------------------------------------
	//! @brief	Create
	//! @param[in]	description	description of structure initialization of party screen
	//--------------------------------------------------
	public virtual void Create( Description description )
	{
		//------------------------------------------------
		// For the panel list
		//------------------------------------------------
		
		// Populate a list of panels
		List<GameObject> gameObjectList = new List<GameObject>( NUM_SELECT_PARTY );
		// Gathers the four party panels in order, so list item i is party i.
		for( int i = 0; i < NUM_SELECT_PARTY; ++i ) {
			gameObjectList.Add( uiPartsList[ (int)PARTS.SELECT_PARTY_PARTS + i ] );
		}

		// Generating a panel list
		CUIListRootH_Panel.Description list = new CUIListRootH_Panel.Description( gameObjectList )
			.Position( 0.0f, -60.0f )
			.Size( 1144.0f, 1344.0f )
			.ItemPadding( 0.0f, 0.0f )
			.EnableFlickScrollMode( new CUIListRootH_Panel.Description.FlickScrollOpt()
											.EnableCenterOnChild()
											.InitItemIndex( description.initPartyID ) )
			.DisableScrollbar()
			.AnimIn( UI.ANIM_IN.SLIDE_FROM_RIGHT );
		
		// InitItemIndex opens the list centered on the requested party, and center-on-child snaps
		// it to one panel after each flick.
		base.Create( list );

		//---
		
		goArrowLeft.SetActive( description.initPartyID > 0 );
		// The left arrow shows when a party lies to the left and the right arrow when one lies to
		// the right: initPartyID 0 hides left and shows right, and 3 shows left and hides right.
		goArrowRight.SetActive( description.initPartyID < ( NUM_SELECT_PARTY-1 ) );

		draggablePanelDragPanel.momentumAmount = 60.0f;
		
		//------------------------------------------------
		// For the parameters of the panel that was added
		//------------------------------------------------
		for( int i = 0; i < NUM_SELECT_PARTY; ++i ) {
			// Each panel fills its header and member rows for party i; the face button and every
			// equipment element are then registered with the list so that dragging on them moves
			// the list.
			GameObject selectPartyParts = uiPartsList[(int)PARTS.SELECT_PARTY_PARTS + i];
			CUISelectPartyPartsController selectPartyPartsController = selectPartyParts.GetComponent< CUISelectPartyPartsController >();
			selectPartyPartsController.Setup( i );

			for( int memberNum = 0; memberNum < (int)CPartyData.MEMBER.NUM; ++memberNum ) {
				// Add the facial
				AddUIDragPanelContents( selectPartyPartsController.sMember[memberNum].goSprCharaBtn );

				// Add the equipment Data
				for( int equipNum = 0; equipNum < (int)CCharacterData.EQUIPMENT.NUM; ++equipNum ) {
					AddUIDragPanelContents( selectPartyPartsController.sMember[memberNum].goListElement[equipNum] );
				}
			}
		}

		//------------------------------------------------
		// Simultaneous transmitter settings
		//------------------------------------------------
		// Simultaneous compatible CUIOnClick Variable setting
		CUIOnClick comp_clickHelper				= goPartnerSwicth.GetComponent<CUIOnClick>();
		// Clicks on the partner switch button report SWITCH_PARTNER under this panel's parts ID.
		comp_clickHelper.uiPartsId				= CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_PARTY;
		comp_clickHelper.userId					= (int)COMMAND.SWITCH_PARTNER;

		// ----- Settings style ButtonClickAnimation -----
		CUIButtonClickAnimation componentBCA	= goPartnerSwicth.GetComponent< CUIButtonClickAnimation >();
		componentBCA.clickAnim					= BUTTON_CLICK_ANIMATION.BIG_TO_NORMAL;
		componentBCA.clickSE					= SE_ID.DECIDE;

		//------------------------------------------------
		// Callback function settings for the panel list
		//------------------------------------------------
		changeItemIndexFunc = ( int index ) => {
			// remember the selected party
			CGameData.GetPlayerData().SetPartyID( (byte)index );

			// Runs whenever the centered item changes: the index is stored as the player's current
			// party (cast to byte, as indices stay 0 to 3), and the arrows follow the same rule as
			// at creation.
			goArrowLeft.SetActive( index > 0 );
			goArrowRight.SetActive( index < ( NUM_SELECT_PARTY-1 ) );
		};

		// Screen transition animation settings
		SelfClassSetupAnimationIn( typeof( CUIMMPartySelectParty ) );
	}


	//--------------------------------------------------
	//! @brief	Setting the data after load
	//--------------------------------------------------
	public void CreateAfterLoad()
	{
		// Kept apart from Create so face textures are filled in a later pass, using the same
		// controllers that Create set up.
		for( int i = 0; i < NUM_SELECT_PARTY; ++i ) {
			GameObject selectPartyParts = uiPartsList[(int)PARTS.SELECT_PARTY_PARTS + i];
			CUISelectPartyPartsController selectPartyPartsController = selectPartyParts.GetComponent< CUISelectPartyPartsController >();
			selectPartyPartsController.SetupAfterLoad( i );
		}
	}

	//--------------------------------------------------
	//! @brief	Dialog open
	//! @param[in]	msg	Message
	//--------------------------------------------------
	private void OpenDialog(string msg)
	{
		// The dialog's OK reports DIALOG_OK back to this panel, whose OnClick destroys the dialog
		// and removes the mask.
		msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL ) as CUIMsgDialog_Panel;
		CUIMsgDialog_Panel.Description description = new CUIMsgDialog_Panel.Description()
			.Position( new Vector2( 0.0f, 0.0f ) )
			.SetupDialogOK( CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_PARTY, (int)COMMAND.DIALOG_OK )
			.Msg( msg )
			.MsgPivot( UIWidget.Pivot.TopLeft )
			.AnimIn( UI.ANIM_IN.OPEN )
			.AnimOut( UI.ANIM_OUT.CLOSE );

		msgDialog.Create( description );

		// mask on!
		CUIScreenMask.SetActive( true );
		// The mask at depth 99 with 50% black dims the screen behind the dialog until the OK
		// handler hides it.
		CUIScreenMask.SetDepth( 99 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
	}

	//--------------------------------------------------
	//! @brief	Switch to partner equipment mode
	//--------------------------------------------------
	public void ChangePartnerEquipMode()
	{
		// Partner mode shows the weapon and partner slots and hides protector and accessory on
		// every party panel; the button sprite is swapped to match.
		for( int i = 0; i < NUM_SELECT_PARTY; ++i ) {
			GameObject selectPartyParts = uiPartsList[(int)PARTS.SELECT_PARTY_PARTS + i];
			CUISelectPartyPartsController selectPartyPartsController = selectPartyParts.GetComponent< CUISelectPartyPartsController >();
			selectPartyPartsController.ChangePartnerEquipMode();
		}

		goPartnerSwicth.GetComponent<UISprite>().spriteName = "05_btn_change_soubi_0";
	}

	//--------------------------------------------------
	//! @brief	装備モードに移行
	//--------------------------------------------------
	public void ChangeEquipMode()
	{
		// Reverse of ChangePartnerEquipMode: protector and accessory become visible, weapon and
		// partner are hidden, and the button sprite changes back.
		for( int i = 0; i < NUM_SELECT_PARTY; ++i ) {
			GameObject selectPartyParts = uiPartsList[(int)PARTS.SELECT_PARTY_PARTS + i];
			CUISelectPartyPartsController selectPartyPartsController = selectPartyParts.GetComponent< CUISelectPartyPartsController >();
			selectPartyPartsController.ChangeEquipMode();
		}

		goPartnerSwicth.GetComponent<UISprite>().spriteName = "05_btn_change_soubi_2";
	}
}
