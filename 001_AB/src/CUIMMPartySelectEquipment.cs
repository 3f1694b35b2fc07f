/*
 * Builds the screen where the player picks an item for one equipment slot of one party member,
 * with a scrollable list on the left and a detail panel on the right. Create first runs Init,
 * which stores the party, member and slot and records the container currently in that slot in
 * initContainerID and selectID. It then filters the owned containers to those that fit the member
 * and slot, adds a REMOVE_ID entry when something is already equipped, and hands the IDs to the
 * base list page. After that, every list tap runs SetupEquipmentInfo, SetupDecideBtn and SetupCost
 * in that order, and all three read the shared selectID. Other command IDs open or close the
 * skill-card, dress-up and property-help overlays, and every overlay shows or clears the shared
 * CUIScreenMask.
 */
using UnityEngine;
using System.Collections.Generic;

// 装備パーティー選択画面
public class CUIMMPartySelectEquipment : CUISelectItemListPage
{
	 /// <summary>
	 /// Holds the three arguments that Create needs. The constructor overwrites the -1 and NUM
	 /// defaults, so every Description built through it carries the caller's values.
	 /// </summary>
	 public class Description
	{
		public int partyID = -1;
		public CPartyData.MEMBER memberID = CPartyData.MEMBER.NUM;
		public CCharacterData.EQUIPMENT equipmentID = CCharacterData.EQUIPMENT.NUM;

		public Description( int party, CPartyData.MEMBER member, CCharacterData.EQUIPMENT equipment )
		{
			partyID = party;
			memberID = member;
			equipmentID = equipment;
		}
	}

	/// <summary>
	/// These values arrive as the userID in OnClick. CUIOnClick components and the decide button
	/// send them because InitSub, SetupEquipmentInfo and the overlay descriptions wire them up.
	/// Each overlay has an open command and a matching return command.
	/// </summary>
	public enum COMMAND
	{
		RETURN = -1,

		DECIDE = -1000,
		SKILL_CARD = -1001,
		RETURN_SKILL_CARD = -1002,
		DRESS_UP = -1003,
		RETURN_DRESS_UP = -1004,
		HELP_PROPERTY = -1005,
		RETURN_HELP_PROPERTY = -1006
	}

	/// <summary>
	/// Each value is used as an index into uiPartsList, so its number must match where that part
	/// sits in the list.
	/// </summary>
	private enum PARTS
	{
		LIST = 0,
		SELECT_LIST,
		SELECT_EQUIPMENT,
		DECIDE_BTN,
		HELP_PROPERTY
	}
	
	/// <summary>
	/// Marks the "unequip" row in the list. SetupListElement also treats the same value as an empty
	/// equipment slot when it checks which characters wear an item.
	/// </summary>
	private const ulong REMOVE_ID = (ulong)ulong.MaxValue;
	/// <summary>
	/// Sets the number of stat rows on the detail panel. SetupEquipmentInfo shows at most this many
	/// of the five computed stats.
	/// </summary>
	private const int NUM_PARAM = 3;
	
	// 引数
	private int partyID = -1;
	private CPartyData.MEMBER memberID = CPartyData.MEMBER.NUM;
	private CCharacterData.EQUIPMENT equipmentID = CCharacterData.EQUIPMENT.NUM;
	
	/// <summary>
	/// Holds the character ID of the member being re-equipped, which Init reads from the party.
	/// Create's filter compares each item's character field against it.
	/// </summary>
	private int mnodifyCharacterID;
	
	// ゲームオブジェクト
	private GameObject goStlEquip;
	private UITexture texStlEquip;
	private GameObject goSprRank;
	private UISprite sprSprRank;
	private GameObject goSprEvo0;
	private UISprite sprSprEvo0;
	private GameObject goSprEvo1;
	private UISprite sprSprEvo1;
	private GameObject goSprEvo2;
	private UISprite sprSprEvo2;
	private GameObject goSprEquipKind;
	private UISprite sprSprEquipKind;
	private GameObject goEquipKind;
	private UILabel lblLblEquipName;
	private UILabel lblLblEquipCostNum;
	private UILabel lblLblLevelNum;
	private UILabel lblLblLevelMax;
	private UILabel lblLblEquipCharaName;
	private UISprite sprSprExpBar;
	private UILabel lblLblExpRemain;

	/// <summary>
	/// Holds three preallocated row holders. InitSub fills them from the children named SprParamN,
	/// LblParamN and LblParamNumN, where N runs from 0 to 2.
	/// </summary>
	private SParam[] sParam = new SParam[ NUM_PARAM ] { new SParam(), new SParam(), new SParam() };

	/// <summary>
	/// Holds the five property-name labels LblProperty0 to LblProperty4. SetupEquipmentInfo packs
	/// valid names from the front of this array.
	/// </summary>
	private UILabel[] lblLblProperty = new UILabel[ 5 ];
	
	private GameObject	goStlSkillCard;
	private UITexture	texStlSkillCard;
	
	private UILabel lblLblMaxSelNum;
	private UILabel lblLblSelectedNum;

	private GameObject	goDressUp;
	private UITexture	texStlDressUp;

	private GameObject goSprEffect;
	private GameObject goTxtEffectBack;
	private GameObject goSprEffectB;

	private GameObject goSprPropertyTitle;
	private GameObject goSprPropertyPartner;

	// UIパーツ
	private CUISkillCardInformation skillCardInfo = null;
	/// <summary>
	/// Holds the skill of the item last shown in the detail panel. OpenSkillCardInfo passes it to
	/// the overlay, and it keeps its old value when the empty panel is shown.
	/// </summary>
	private int skillCardID = -1;

	private CUIDressUpInformation dressUpInfo = null;
	/// <summary>
	/// Set only when the shown item has no valid skill. OpenDressUpInfo passes it to the overlay.
	/// </summary>
	private int costumeID = -1;
	
	// 初期値
	private ulong initContainerID = (ulong)ulong.MaxValue;
	private int[] initParam = new int[ 5 ];

#region EVENT
	/// <summary>
	/// base.OnClick runs first for every ID. Here, RETURN and DECIDE only lock touch input, and
	/// taps on list elements refresh the right panel.
	/// </summary>
	public override void OnClick( int userID )
	{
		base.OnClick( userID );

		// 戻るボタン
		if ( userID == (int)COMMAND.RETURN )
		{
			#region ANALYSIS
			// An active screen mask means an overlay is open, so taps behind it are ignored.
			if ( CUIScreenMask.IsActive() )
			{
				return;
			}
			
			// Goes through the enableTouch setter, which also disables the help icon collider and
			// the decide button collider.
			enableTouch = false;
			#endregion
		}
		// 決定ボタン
		else if ( userID == (int)COMMAND.DECIDE )
		{
			#region ANALYSIS
			if ( CUIScreenMask.IsActive() )
			{
				return;
			}
			
			enableTouch = false;
			#endregion
		}
		// UIListElementController
		// selectIDがセットされる
		else if ( IsIDUserID( userID ) == true )
		{
			#region ANALYSIS
			if ( CUIScreenMask.IsActive() )
			{
				return;
			}
			
			// Order matters: the detail panel, the decide button state and the cost total are all
			// rebuilt from the selectID the list just set.
			SetupEquipmentInfo();	// 装備情報
			SetupDecideBtn();		// 装備変更ボタン有効無効切り替え
			SetupCost();
			#endregion
		}
		// スキルカード詳細・戻る
		else if( userID == ( int )COMMAND.RETURN_SKILL_CARD )
		{
			#region ANALYSIS
			// スキルカード詳細表示中でない場合は何もしない
			if( skillCardInfo != null )
			{
				// 以下、CUISkillCardInformation.OnClick内のチェックにより、早抜けする可能性のあり、
				// CUIScreenMask.SetActive(false)しない事象が起きるためコールバックを使用している
				skillCardInfo.callbackDestroyFunc = () =>
				{
	            	CUIScreenMask.SetActive( false );
				};
				
				// The callback is assigned before DestroyUIParts so that the mask is cleared once
				// the overlay is destroyed.
				skillCardInfo.DestroyUIParts();
				// Clearing the reference lets the next SKILL_CARD tap open a new overlay. The null
				// check above makes a second return tap do nothing.
				skillCardInfo = null;
				CSoundManager.Instance.PlaySE( SE_ID.CANCEL01 );
			}
			#endregion
		}
		// スキルカード詳細・表示
		else if( userID == ( int )COMMAND.SKILL_CARD )
		{
			#region ANALYSIS
			if ( CUIScreenMask.IsActive() )
			{
				return;
			}
			
			// スキルカード無し判定
			if( skillCardInfo == null )
			{
				// The null check keeps repeated taps from stacking a second skill-card overlay.
				OpenSkillCardInfo();
			}
			#endregion
		}
		// ドレスアップ情報・戻る
		else if( userID == ( int )COMMAND.RETURN_DRESS_UP )
		{
			#region ANALYSIS
			// ドレスアップ情報表示中でない場合は何もしない
			if( dressUpInfo != null )
			{
				// 以下、CUIDressUpInformation.OnClick内のチェックにより、早抜けする可能性のあり、
				// CUIScreenMask.SetActive(false)しない事象が起きるためコールバックを使用している
				dressUpInfo.callbackDestroyFunc = () =>
				{
	            	CUIScreenMask.SetActive( false );
				};
				
				dressUpInfo.DestroyUIParts();
				// Clearing the reference allows the next DRESS_UP tap to reopen the overlay.
				dressUpInfo = null;
				CSoundManager.Instance.PlaySE( SE_ID.CANCEL01 );
			}
			#endregion
		}
		// ドレスアップ情報・表示
		else if( userID == ( int )COMMAND.DRESS_UP )
		{
			#region ANALYSIS
			if ( CUIScreenMask.IsActive() )
			{
				return;
			}
			
			// ドレスアップ情報無し判定
			if( dressUpInfo == null )
			{
				// Like the skill card, the dress-up overlay opens only when none is showing.
				OpenDressUpInfo();
			}
			#endregion
		}
		// 装備パラメータヘルプ・表示
		else if( userID == ( int )COMMAND.HELP_PROPERTY )
		{
			#region ANALYSIS
			if ( CUIScreenMask.IsActive() )
			{
				return;
			}
			
			// The panel is shown before its rows are filled. If a property ID has no fixed data,
			// the code asserts, hides the panel and returns before the mask is set.
			uiPartsList[ ( int )PARTS.HELP_PROPERTY ].SetActive( true );
			
			// containerIDから特性をセットアップ
			bool bFlag = false;
			// After the first loop, j holds one past the highest row that got a valid fixed
			// property. The second loop starts writing container properties at that row.
			int j = 0;
			for( int i = 0; i < CContainerData.NUM_CONTAINER_PROPERTY; ++i )
			{
				GameObject ppv = uiPartsList[ ( int )PARTS.HELP_PROPERTY ].transform.FindChild( "font_table_" + i.ToString() ).gameObject;
				UILabel lName = ppv.transform.FindChild( "Name" ).GetComponent< UILabel >();
				UILabel lComment = ppv.transform.FindChild( "Comment" ).GetComponent< UILabel >();
				
				// An unequip or invalid selection writes the "なし" placeholder into every row in
				// both loops.
				if( selectID == REMOVE_ID || CValiableDataMgr.IsValidContainerID( selectID ) == false )
				{
					lName.text = "なし";
					FontColor.SetUILabel( lName, FontColor.NormalWhite );
					lComment.text = string.Empty;
				}
				else
				{
					CContainerData containerData = CGameData.GetContainerData( selectID );
					ushort itemID = containerData.GetItemID();
					CFixedItemData itemfixedData = CGameData.GetFixedItemData( itemID );
					
					// 強化アイテム
					bFlag = itemfixedData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
					// For non-partner items this loop leaves the rows untouched and j stays 0, so
					// the second loop fills every row from the container's own properties.
					if( bFlag == false )
					{
						continue;
					}
					
					UISprite spr = uiPartsList[ ( int )PARTS.HELP_PROPERTY ].transform.FindChild( "tokusei_setsumei" ).GetComponent< UISprite >();
					spr.spriteName = ( bFlag == true ) ? "05_font_tokusei_setsumei" : "06_font_tokusei_setsumei";
					spr.width = ( bFlag == true ) ? 362 : 262;
					
					ushort propertyID = 0;
					if ( bFlag == true )
					{
						// Only rows 0 to 3 map to the fixed item's four property getters. Any
						// higher row keeps ID 0.
						switch( i )
						{
							case 0:	propertyID = ( ushort )itemfixedData.GetEquipmentProperty1();	break;
							case 1:	propertyID = ( ushort )itemfixedData.GetEquipmentProperty2();	break;
							case 2:	propertyID = ( ushort )itemfixedData.GetEquipmentProperty3();	break;
							case 3:	propertyID = ( ushort )itemfixedData.GetEquipmentProperty4();	break;
						}
					}
					
					if( CGameData.IsPropertyIDValid( propertyID ) == true )
					{
						// For example, if the fixed properties in rows 0 and 1 are valid and rows
						// 2 and 3 are not, j ends at 2. The second loop then overwrites rows 2
						// onward with container properties 0, 1, and so on.
						j = i + 1;
						
						CFixedPropertyData propertyFixedData = CGameData.GetFixedPropertyData( propertyID );
						if( propertyFixedData == null )
						{
							Global.Assert( false );
							uiPartsList[ ( int )PARTS.HELP_PROPERTY ].SetActive( false );
                            return;
						}
						
						lName.text = propertyFixedData.name;
						FontColor.SetUILabel( lName, FontColor.NormalWhite );
							
						string strText = propertyFixedData.explanation;
						CMessageManager.ReplaceColor( ref strText );
						lComment.text = strText;
						FontColor.SetUILabel( lComment, FontColor.Normal );
					}
					else
					{
						lName.text = "なし";
						FontColor.SetUILabel( lName, FontColor.NormalWhite );
						lComment.text = string.Empty;
					}
				}
			}
			
			// 取替で付与される特性
			for( int i = 0; i < CContainerData.NUM_CONTAINER_PROPERTY - j; ++i )
			{
				// Row i+j receives container property i, so the partner item's fixed properties
				// stay in the rows before j.
				GameObject ppv = uiPartsList[ ( int )PARTS.HELP_PROPERTY ].transform.FindChild( "font_table_" + (i+j).ToString() ).gameObject;
				UILabel lName = ppv.transform.FindChild( "Name" ).GetComponent< UILabel >();
				UILabel lComment = ppv.transform.FindChild( "Comment" ).GetComponent< UILabel >();
				
				if( selectID == REMOVE_ID || CValiableDataMgr.IsValidContainerID( selectID ) == false )
				{
					lName.text = "なし";
					FontColor.SetUILabel( lName, FontColor.NormalWhite );
					lComment.text = string.Empty;
				}
				else
				{
					CContainerData containerData = CGameData.GetContainerData( selectID );
					ushort itemID = containerData.GetItemID();
					CFixedItemData itemfixedData = CGameData.GetFixedItemData( itemID );
		
					// 強化アイテム
					bFlag = itemfixedData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
					
					UISprite spr = uiPartsList[ ( int )PARTS.HELP_PROPERTY ].transform.FindChild( "tokusei_setsumei" ).GetComponent< UISprite >();
					spr.spriteName = ( bFlag == true ) ? "05_font_tokusei_setsumei" : "06_font_tokusei_setsumei";
					spr.width = ( bFlag == true ) ? 362 : 262;
					
					// Indexes the array that GetProperty returns with i, counted from 0 no matter
					// what j is.
					ushort propertyID = containerData.GetProperty()[ i ];
					
					if( CGameData.IsPropertyIDValid( propertyID ) == true )
					{
						CFixedPropertyData propertyFixedData = CGameData.GetFixedPropertyData( propertyID );
						if( propertyFixedData == null )
						{
							Global.Assert( false );
							uiPartsList[ ( int )PARTS.HELP_PROPERTY ].SetActive( false );
                            return;
						}
						
						lName.text = propertyFixedData.name;
						FontColor.SetUILabel( lName, FontColor.NormalWhite );
							
						string strText = propertyFixedData.explanation;
						CMessageManager.ReplaceColor( ref strText );
						lComment.text = strText;
						FontColor.SetUILabel( lComment, FontColor.Normal );
					}
					else
					{
						lName.text = "なし";
						FontColor.SetUILabel( lName, FontColor.NormalWhite );
						lComment.text = string.Empty;
					}
				}
			}
			
			// The mask sits at depth 139, just under the help panel, which InitSub placed at depth
			// 140. The decide button is locked while help is open.
			CUIScreenMask.SetActive( true );
			CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
			CUIScreenMask.SetDepth( 139 );
			uiPartsList[ ( int )PARTS.DECIDE_BTN ].GetComponent< CUIMenuButtonController >().SetEnableTouch( false );
			#endregion
		}
		// 装備パラメータヘルプ・戻る
		else if( userID == ( int )COMMAND.RETURN_HELP_PROPERTY )
		{
			#region ANALYSIS
			uiPartsList[ ( int )PARTS.HELP_PROPERTY ].SetActive( false );
			CUIScreenMask.SetActive( false );
			// Uses SetupDecideBtn instead of re-enabling the button outright, so it stays disabled
			// when nothing is selected.
			SetupDecideBtn();
			#endregion
		}
	}
#endregion

#region OVERRIDE
	//-------------------------------------------------------------
	// 初期化(継承先で実装してください)
	//-------------------------------------------------------------
	public override void InitSub()
	{
		// Looks up the right-panel children by name and caches them. Each name must exist under
		// SELECT_EQUIPMENT, because a missing child makes the chained .gameObject or GetComponent
		// call throw.
		base.InitSub();
		
		// 画面右
		{
			Transform tf = uiPartsList[ ( int )PARTS.SELECT_EQUIPMENT ].transform;
			
			goStlEquip = tf.FindChild( "StlEquip" ).gameObject;
			texStlEquip = goStlEquip.GetComponent< UITexture >();
			
			goSprRank = tf.FindChild( "SprEquipRank" ).gameObject;
			sprSprRank = goSprRank.GetComponent< UISprite >();
			
			goSprEvo0 = tf.FindChild( "SprEvo0" ).gameObject;
			sprSprEvo0 = goSprEvo0.GetComponent< UISprite >();
			
			goSprEvo1 = tf.FindChild( "SprEvo1" ).gameObject;
			sprSprEvo1 = goSprEvo1.GetComponent< UISprite >();
			
			goSprEvo2 = tf.FindChild( "SprEvo2" ).gameObject;
			sprSprEvo2 = goSprEvo2.GetComponent< UISprite >();
			
			goSprEquipKind = tf.FindChild( "SprEquipKind" ).gameObject;
			sprSprEquipKind = goSprEquipKind.GetComponent< UISprite >();
			
			goEquipKind = tf.FindChild( "EquipKind" ).gameObject;
			
			lblLblEquipName = tf.FindChild( "LblEquipName" ).GetComponent< UILabel >();
			
			lblLblEquipCostNum = tf.FindChild( "LblEquipCostNum" ).GetComponent< UILabel >();
			
			lblLblLevelNum = tf.FindChild( "LblLevelNum" ).GetComponent< UILabel >();
			lblLblLevelMax = tf.FindChild( "LblLevelMax" ).GetComponent< UILabel >();
			lblLblEquipCharaName = tf.FindChild( "LblEquipCharaName" ).GetComponent< UILabel >();
			
			sprSprExpBar = tf.FindChild( "SprExpBar" ).GetComponent< UISprite >();
			lblLblExpRemain = tf.FindChild( "LblExpRemain" ).GetComponent< UILabel >();

			// Each row's objects follow the naming SprParam0, LblParam0, LblParamNum0 and so on,
			// up to index 2.
			for( int i = 0; i < NUM_PARAM; ++i )
			{
				SParam param = sParam[ i ];
				param.goSprParam = tf.FindChild( "SprParam" + i ).gameObject;
				param.sprSprParam = param.goSprParam.GetComponent< UISprite >();
				
				param.goLblParam = tf.FindChild( "LblParam" + i ).gameObject;
				param.lblLblParam = param.goLblParam.GetComponent< UILabel >();
				
				param.goLblParamNum = tf.FindChild( "LblParamNum" + i ).gameObject;
				param.lblLblParamNum = param.goLblParamNum.GetComponent< UILabel >();
			}
			
			for( int i = 0; i < 5; ++i )
			{
				lblLblProperty[ i ] = tf.FindChild( "LblProperty" + i ).GetComponent< UILabel >();
			}
			
			goStlSkillCard = tf.FindChild( "StlSkillCard" ).gameObject;
			texStlSkillCard = goStlSkillCard.GetComponent< UITexture >();
			
			GameObject sel = tf.FindChild ( "SelNum" ).gameObject;
			lblLblMaxSelNum = sel.transform.FindChild( "LblMaxSelNum" ).GetComponent< UILabel >();
			lblLblSelectedNum = sel.transform.FindChild( "LblSelectedNum" ).GetComponent< UILabel >();
			
			goDressUp = tf.FindChild ( "DressUp" ).gameObject;
			GameObject	goBtnDressUp = goDressUp.transform.FindChild( "BtnDressUp" ).gameObject;
			texStlDressUp = goBtnDressUp.transform.FindChild ( "StlDressUp" ).GetComponent< UITexture >();
			
			// The dress-up button sends DRESS_UP to this page, which is handled in OnClick.
			CUIOnClick	onClickDressUpInfo = goBtnDressUp.GetComponent< CUIOnClick >();
			onClickDressUpInfo.uiPartsId = CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT;
			onClickDressUpInfo.userId = ( int )COMMAND.DRESS_UP;
			
			goSprEffect = tf.FindChild( "SprEffect" ).gameObject;
			
			goTxtEffectBack = tf.FindChild( "TxtEffectBack" ).gameObject;
			
			goSprEffectB = tf.FindChild( "SprEffectB" ).gameObject;

			goSprPropertyTitle = tf.FindChild( "SprPropertyTitle" ).gameObject;
			goSprPropertyPartner = tf.FindChild( "SprPropertyPartner" ).gameObject;
		}
		
		// 装備パラメータヘルプ
		uiPartsList[ ( int )PARTS.HELP_PROPERTY ].SetActive( false );
		// The help panel starts hidden at depth 140, and its OK button is wired to
		// RETURN_HELP_PROPERTY.
		CUIUtl.AdjustDepthWidget( uiPartsList[ ( int )PARTS.HELP_PROPERTY ], 140 );
		( uiPartsList[ ( int )PARTS.HELP_PROPERTY ].transform.FindChild( "ButtonOK" ) ).GetComponent< CUIOnClick >().uiPartsId = CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT;
		( uiPartsList[ ( int )PARTS.HELP_PROPERTY ].transform.FindChild( "ButtonOK" ) ).GetComponent< CUIOnClick >().userId = ( int )COMMAND.RETURN_HELP_PROPERTY;
		
		// 決定ボタン
		CUIMenuButtonController controller = uiPartsList[ ( int )PARTS.DECIDE_BTN ].GetComponent< CUIMenuButtonController >();
		// The decide button gets a fixed position, size and sprite, and it sends DECIDE to this
		// page when clicked.
		controller.SetPosition( 359.0f, -848.0f );
		controller.SetSize( 300.0f, 144.0f );
		controller.SetBaseSprite( CSingleton< CUIAtlasManager >.Instance.GetAtlas( "UI/Atlas/MainMenu/atlasMainMenu" ), "90_btn_kettei_0", UISprite.Type.Simple );
		controller.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT, ( int )COMMAND.DECIDE );
		controller.AdjustDepthWidget( 1 );
		controller.clickSE = SE_ID.DECIDE;
	}
	
	//-----------------------------------------------------------
	// 破棄（継承先で実装してください）
	//-----------------------------------------------------------
	protected override void DestroySub()
	{
		// Closes any overlay still open when the page is destroyed. Each close uses the same
		// destroy callback, so the shared mask does not stay active.
		base.DestroySub();

		// スキルカード詳細
		if( skillCardInfo != null )
		{
			// 以下、CUISkillCardInformation.OnClick内のチェックにより、早抜けする可能性のあり、
			// CUIScreenMask.SetActive(false)しない事象が起きるためコールバックを使用している
			skillCardInfo.callbackDestroyFunc = () =>
			{
            	CUIScreenMask.SetActive( false );
			};
			
			skillCardInfo.DestroyUIParts();
			skillCardInfo = null;
		}

		// ドレスアップ情報
		if( dressUpInfo != null )
		{
			// 以下、CUIDressUpInformation.OnClick内のチェックにより、早抜けする可能性のあり、
			// CUIScreenMask.SetActive(false)しない事象が起きるためコールバックを使用している
			dressUpInfo.callbackDestroyFunc = () =>
			{
            	CUIScreenMask.SetActive( false );
			};
			
			dressUpInfo.DestroyUIParts();
			dressUpInfo = null;
		}
	}
	//-----------------------------------------------------------
	// アニメーションイン(継承先で実装してください)
	//-----------------------------------------------------------
	public override void ExecuteAnimIn()
	{
		// Only the right-hand equipment panel slides in. The base class handles the rest.
		base.ExecuteAnimIn();
		SetAnimationSlideRight( true , new GameObject[] { uiPartsList[ ( int )PARTS.SELECT_EQUIPMENT ] } );
	}
	//-----------------------------------------------------------
	// アニメーションアウト(継承先で実装してください)
	//-----------------------------------------------------------
	public override void ExecuteAnimOut()
	{
		// Slides the same right-hand panel back out.
		base.ExecuteAnimOut();
		SetAnimationSlideRight( false , new GameObject[] { uiPartsList[ ( int )PARTS.SELECT_EQUIPMENT ] } );
	}

	//-----------------------------------------------------------
	// タッチ有効・無効
	//-----------------------------------------------------------
	public override bool enableTouch
	{
		// Also toggles the collider on the help icon. Enabling goes through SetupDecideBtn so the
		// decide button stays locked when no item is selected, while disabling turns off its
		// collider directly.
		set
		{
			base.enableTouch = value;
			
			( ( uiPartsList[ ( int )PARTS.SELECT_EQUIPMENT ].transform.FindChild( "SprHelp" ) ).GetComponent< BoxCollider >() as Collider ).enabled = value;
			
			if( value == true )
			{
				SetupDecideBtn();
			}
			else
			{
				( uiPartsList[ ( int )PARTS.DECIDE_BTN ].GetComponent< BoxCollider >() as Collider ).enabled = value;
			}
		}
	}
#endregion

	// 作成
	public void Create( Description description )
	{
		// Init must run first, because the filter below reads equipmentID and mnodifyCharacterID,
		// and the panels read selectID.
		Init( description );
		
		// 装備タグ
		CFixedItemData.ITEM_CATEGORY_TAG equipTag = ( equipmentID == CCharacterData.EQUIPMENT.PARTNER_CHARA ) ? CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA : ( CFixedItemData.ITEM_CATEGORY_TAG )( 1 + ( int )equipmentID );
		
		// 装備可能なアイテム
		List< CContainerData > cantEquipmentList = CValiableDataMgr.CONTAINER.LIST.FindAll(
			( data ) =>
			{
				ushort itemID = data.GetItemID();
				if( CGameData.IsItemIDValid( itemID ) == false )
				{
					return false;
				}
				CFixedItemData itemData = CGameData.GetFixedItemData( itemID );
				
				return ( itemData.category == equipTag && itemData.character == mnodifyCharacterID )
					|| ( equipTag == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA && itemData.character == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.ANYONE ) ;
			}
		);
		
		// データ
		List< ulong > containerIDList = new List< ulong >();
		
		// 装備を外すID
		if( CValiableDataMgr.IsValidContainerID( initContainerID ) == true )
		{
			// The remove row is added first, and only when the member currently has a valid
			// container in this slot.
			containerIDList.Add( REMOVE_ID );
		}
		
		containerIDList.AddRange( cantEquipmentList.ConvertAll< ulong >(
			( data ) =>
			{
				return data.GetContainerID();
			}
		) );

		List< ulong > equipSelectedIDList = new List< ulong >();
		int focusIdx = -1;

		// Only when something is equipped is the current item preselected and the list sorted. The
		// focus index is looked up in the filtered order, and it stays -1 when the item is missing
		// from that order or nothing is equipped.
		if( CValiableDataMgr.IsValidContainerID( initContainerID ) == true )
		{
			equipSelectedIDList.Add( initContainerID );
			containerIDList = CGameData.SortConteinerIDDefault( containerIDList );
			List<ulong> filterList = CGameData.FilterConteinerIDDefault( containerIDList );
			focusIdx = filterList.IndexOf( initContainerID );
		}

		// Places and sizes the list, passes the preselected IDs, and sets the initial focus for
		// the base list page.
		CUISelectItemListPage.Description	description2 = new CUISelectItemListPage.Description( CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT, containerIDList )
				.Position( 0.0f, -9.0f )
				.Size( 1008.0f, 863.0f )
				.SelectedIDList( equipSelectedIDList )
				.InitFocusID( focusIdx );
		
		// Calls the base class's Create overload with the list description. The panels are then
		// built from the selectID that Init stored.
		Create( description2 );

		SetupEquipmentInfo();	// 装備情報
		SetupDecideBtn();		// 決定ボタン有効無効切り替え
		SetupCost();
		
		SelfClassSetupAnimationIn( typeof( CUIMMPartySelectEquipment ) );		// アニメーションイン	
	}
	
	// 作成
	protected override void SetupListElement( ulong containerID, CUIListElementController ctrlListElement )
	{
		// 現在のステートを保持
		CUIListElementControllerBase.STATE stateOld = ctrlListElement.GetState();
		bool bCursor = ctrlListElement.IsCursor();
		bool bCheck = ctrlListElement.IsCheck();
		
		// 初期化
		ctrlListElement.InitDisp();
		ctrlListElement.AdjustDepthWidget( 30 );

		// 復元
		ctrlListElement.SetState( stateOld );
		ctrlListElement.SetCursor( bCursor );
		ctrlListElement.SetCheck( bCheck );
		
		// 外す
		if( containerID == REMOVE_ID )
		{
			ctrlListElement.SetBaseType( CUIListElementController.BASE_TYPE.REMOVE );
			ctrlListElement.SetType( CUIListElementController.TYPE.NONE, 0 );
			ctrlListElement.SetLevel( CUIListElementController.SLevelParam.none );
			ctrlListElement.SetRank( -1 );
			// The remove row is always shown unchecked, even if a check was just restored.
			ctrlListElement.SetCheck( false );
			ctrlListElement.SetEffect( false );
			ctrlListElement.SetEffectB( false );
			ctrlListElement.SetEquipKind( 0 );
			ctrlListElement.DisableEquipChara();
		}
		// アイテム
		else
		{
			ctrlListElement.SetBaseType( CUIListElementController.BASE_TYPE.NORMAL );

			CContainerData containerData = CGameData.GetContainerData( containerID );
			// When data is missing, the method asserts and returns after the reset, leaving a
			// NORMAL element with an empty display.
			if( containerData == null )
			{
				Debug.Log("containerID = " + containerID);
				Global.Assert( false );
				return;
			}
			ushort itemID = containerData.GetItemID();
			if( CGameData.IsItemIDValid( itemID ) == false )
			{
				Global.Assert( false );
				return;
			}
			CFixedItemData itemData = CGameData.GetFixedItemData( itemID );

			ctrlListElement.SetType( CUIListElementController.TYPE.ITEM, itemData.stillID );
			ctrlListElement.SetLevel( containerData.GetLevelParam() );
			ctrlListElement.SetRank( itemData.rank );
			ctrlListElement.SetEffect( itemData.extraFlag );
			ctrlListElement.SetEffectBack( itemData.GetEquipSpecialCategory () );
			ctrlListElement.SetEffectB( CGameData.IsDerivedItem( itemID ) );
			ctrlListElement.SetEquipKind( ( int )( itemData.GetColorCharge() ) );
			ctrlListElement.DisableEquipChara();
			
			// 装備者
			CCharacterData.EQUIPMENT equipment = CCharacterData.EQUIPMENT.NUM;
			// Only partner items set an equipment slot here. For every other category equipment
			// stays NUM, so the wearer search below runs only for partner items.
			switch( itemData.category )
			{
				case CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA:		equipment = CCharacterData.EQUIPMENT.PARTNER_CHARA;		break;
				case CFixedItemData.ITEM_CATEGORY_TAG.EQUIPMENT_TOP:
				case CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR:
				case CFixedItemData.ITEM_CATEGORY_TAG.ACCESSORY:
				case CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY:
				case CFixedItemData.ITEM_CATEGORY_TAG.OTHER:
				case CFixedItemData.ITEM_CATEGORY_TAG.QUICK_SUPPLY:
				default:
				break;
			}
			
			if( equipment != CCharacterData.EQUIPMENT.NUM )
			{
				int num = CGameData.GetCharacterDataNum();
				// Scans every joined character and marks this element with a character whose
				// partner slot holds this container. Slots holding REMOVE_ID are skipped.
				for( int i = 0; i < num; ++i )
				{
					CCharacterData dataTmp = CGameData.GetCharacterData( i );
					
					if( dataTmp.GetFlag( (int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED ) == false ){continue;}
					
					ulong containerIDTmp = dataTmp.GetEquipmentContainerID( equipment );
					if( containerIDTmp == REMOVE_ID ) {continue;}
					
					if( containerID == containerIDTmp )
					{
						ctrlListElement.SetEquipChara( dataTmp.GetCharacterID() );
					}
				}
			}
		}
	}
	
	// 選択状態へ
	protected override void SelectListElement( ulong containerID, CUIListElementController ctrlListElement )
	{
		// Selection is shown only as the element's check mark.
		ctrlListElement.SetCheck( true );
	}
	
	// 未選択状態へ
	protected override void UnselectListElement( ulong containerID, CUIListElementController ctrlListElement )
	{
		ctrlListElement.SetCheck( false );
	}
	
#region INIT
	// 初期化
	private void Init( Description description )
	{
		// 引数
		partyID = description.partyID;
		memberID = description.memberID;
		equipmentID = description.equipmentID;
		
		CPartyData partyData = CGameData.GetPartyData( partyID );
		if( partyData == null )
		{
			Global.Assert( false );
			return;
		}
		
		mnodifyCharacterID = partyData.GetMember( memberID );
		
		if( CGameData.IsCharacterIDValid( mnodifyCharacterID ) == false )
		{
			Global.Assert( false );
			return;
		}
		
		// 装備変更するキャラクター
		CCharacterData characterData = CGameData.GetCharacterData( mnodifyCharacterID );
		if( characterData == null )
		{
			Global.Assert( false );
			return;
		}
		
		initContainerID = characterData.GetEquipmentContainerID( equipmentID );
		
		// The list and panels start on the currently equipped container, or on whatever value the
		// slot reports when it is empty.
		selectID = initContainerID;
		
		// param
		for( int i = 0; i < initParam.Length; ++i )
		{
			initParam[ i ] = 0;
		}
		
		if( selectID == REMOVE_ID || CValiableDataMgr.IsValidContainerID( selectID ) == false )
		{
			return;
		}
		
		// ContainerIDから装備情報をセットアップ
		CContainerData containerData = CGameData.GetContainerData( selectID );
		if( containerData == null )
		{
			return;
		}
		
		if( CGameData.IsItemIDValid( containerData.GetItemID() ) == false )
		{
			return;
		}
		
		// 現在の装備パラメーター
		CFixedItemData itemFixedData = CGameData.GetFixedItemData( containerData.GetItemID() );
		// Uses the same four stat getters as SetupEquipmentInfo, and the fifth value is fixed at
		// 0.
		initParam[ 0 ] = CGameData.GetEquipmentAttack( containerData );
		initParam[ 1 ] = CGameData.GetEquipmentDefense( containerData );
		initParam[ 2 ] = CGameData.GetEquipmentHP( containerData );
		initParam[ 3 ] = CGameData.GetEquipmentGather( containerData );
		initParam[ 4 ] = 0;
	}

	// 装備情報をセットアップ
	private void SetupEquipmentInfo()
	{
		#region ANALYSIS
		// はずす
		if( selectID == REMOVE_ID )
		{
			SetupEquipmentInfoEmpty();
			return;
		}
		
		if( CValiableDataMgr.IsValidContainerID( selectID ) == false )
		{
			SetupEquipmentInfoEmpty();
			return;
		}

		// ContainerIDから装備情報をセットアップ
		CContainerData containerData = CGameData.GetContainerData( selectID );
		if( containerData == null )
		{
			// ここにはこないはず
			Debug.Log( "containerID = " + selectID );
			Global.Assert( false );
			SetupEquipmentInfoEmpty();
			return;
		}

		ushort itemID = containerData.GetItemID();
		if( CGameData.IsItemIDValid( itemID ) == false )
		{
			Global.Assert( false );
			SetupEquipmentInfoEmpty();
			return;
		}
		
		CFixedItemData itemData = CGameData.GetFixedItemData( itemID );

		goStlEquip.SetActive( true );

		CSingleton< CUIItemStlManager >.Instance.SetupTexture( texStlEquip, itemData.stillID );
		
		if (CGameData.isItemEffectBack(itemData.GetEquipSpecialCategory())) {
			Texture2D tex = CUIItemEffectBackStlLoader.GetTexture(itemData.GetEquipSpecialCategory ());
			goTxtEffectBack.SetActive(true);
			if (null != tex) {
				goTxtEffectBack.GetComponent<UITexture>().mainTexture = tex;
			}
		} else {
			goTxtEffectBack.SetActive(false);
		}
		
		goSprRank.SetActive( true );
		// Formats the rank as two digits, so rank 3 selects the sprite ending in "_03".
		sprSprRank.spriteName = "90_mrk_rank_item_" + itemData.rank.ToString( "00" );
		
		goSprEvo0.SetActive( true );
		// Lights one icon per evolution step. With evolutionStep 2, the first two icons are lit
		// and the third shows the base icon.
		sprSprEvo0.spriteName = ( itemData.evolutionStep > 0 ) ? "90_icon_shinka" : "90_icon_shinka_base";

		goSprEvo1.SetActive( true );
		sprSprEvo1.spriteName = ( itemData.evolutionStep > 1 ) ? "90_icon_shinka" : "90_icon_shinka_base";

		goSprEvo2.SetActive( true );
		sprSprEvo2.spriteName = ( itemData.evolutionStep > 2 ) ? "90_icon_shinka" : "90_icon_shinka_base";
		
		lblLblEquipName.text = itemData.name;
		
		lblLblEquipCostNum.text = itemData.GetEquipmentCost().ToString();

		CFixedItemRankData rankData = CGameData.GetFixedItemRankData( itemData.rank );

		int level = containerData.GetLevel();
		int maxlevel = CGameData.GetItemMaxLevel( containerData.GetContainerID () );
		// Levels are stored starting at 0 and shown starting at 1, so stored level 0 displays as
		// "1".
		lblLblLevelNum.text = ( 1 + level ).ToString();
		lblLblLevelMax.text = ( 1 + maxlevel ).ToString();
		if( CGameData.IsCharacterIDValid( itemData.character ) == true )
		{
			lblLblEquipCharaName.text = CGameData.GetFixedCharacterData( itemData.character ).name;
		}
		else
		{
			lblLblEquipCharaName.text = string.Empty;
		}
		
		// At max level the bar is full and the remaining label shows dashes, so the growth table
		// is not read past the last level.
		if( level >= maxlevel )
		{
			// 最大レベルの時
			sprSprExpBar.fillAmount = 1.0f;
			lblLblExpRemain.text = "---";
		}
		else
		{
			CFixedGrowthCurveData growthCurveData = CGameData.GetFixedGrowthCurveData( itemData.levelGrowthType );
			if( growthCurveData == null )
			{
				Global.Assert( false );
				SetupEquipmentInfoEmpty();
				return;
			}
			
			// Shows the bar as progress within the current level. For example, with thresholds 100
			// and 300 and experience 250, diff is 200, remain is 50 and the fill is 1 - 50/200 =
			// 0.75.
			uint diffExperience = ( uint )growthCurveData.arrayExperience[ level + 1 ] - ( uint )growthCurveData.arrayExperience[ level ];
			uint remainExperience = ( uint )growthCurveData.arrayExperience[ level + 1 ] - containerData.GetExperience();
			
	        sprSprExpBar.fillAmount = 1.0f - ( ( float )remainExperience / ( float )diffExperience );
			lblLblExpRemain.text = remainExperience.ToString();
		}
		
		// パラメータ
		int[] t_param = new int[ 5 ]
		{
			CGameData.GetEquipmentAttack( containerData ),
			CGameData.GetEquipmentDefense( containerData ),
			CGameData.GetEquipmentHP( containerData ),
			CGameData.GetEquipmentGather( containerData ),
			0
		};
		
		string[] paramKeyWord = { "ATK", "DEF", "HP", "GATHER", "MOVE" };
		string[] str = { "攻撃", "防御", "ＨＰ", "採取", "移動" };
		int cnt = 0;
		// Fills rows with only the stats above zero, in the order ATK, DEF, HP, GATHER and MOVE,
		// and stops after three rows. For example, with attack 0, defense 20, HP 50 and gather 5,
		// the rows show DEF, HP and GATHER. MOVE is always 0, so it never appears.
		for( int i = 0; i < t_param.Length; ++i )
		{
			if( t_param[ i ] > 0 )
			{
				SParam param = sParam[ cnt ];
				param.goSprParam.SetActive( true );
				param.goLblParam.SetActive( true );
				param.goLblParamNum.SetActive( true );

				param.sprSprParam.spriteName = "90_icon_status_" + paramKeyWord[ i ];
				param.lblLblParam.text = str [ i ];
				param.lblLblParamNum.text = t_param[ i ].ToString();

				++cnt;
				if( cnt >= NUM_PARAM )
				{
					break;
				}
			}
		}
		// Hides any rows that no positive stat filled.
		for( ; cnt < NUM_PARAM; ++cnt )
		{
			SParam param = sParam[ cnt ];
			param.goSprParam.SetActive( false );
			param.goLblParam.SetActive( false );
			param.goLblParamNum.SetActive( false );
		}

		// The kind block shows only for a nonzero color charge. Its value also serves as the index
		// into ColorChargeName.
		goEquipKind.SetActive( ( int )( itemData.GetColorCharge() ) > 0 );
		if( ( int )( itemData.GetColorCharge() ) > 0 )
		{
			goEquipKind.transform.FindChild( "SprEquipKind" ).GetComponent< UISprite >().spriteName = CGameData.GetEquipmentKindIconSName( itemData.GetColorCharge() );
			goEquipKind.transform.FindChild( "LblEquipKind" ).GetComponent< UILabel >().text = CGameData.ColorChargeName[ ( int )( itemData.GetColorCharge() ) ];
			goEquipKind.transform.SetLocalPosX( 114.0f );
		}

		// 特性
		int j = 0;
		int index = 0;

		// 強化アイテム
		bool bFlag = false;
		// Partner items show a different property title and list their fixed properties before the
		// container's own.
		bFlag = itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
		goSprPropertyTitle.SetActive( !bFlag );
		goSprPropertyPartner.SetActive( bFlag );

		// index counts the valid fixed properties, and j is the next free label.
		for( int i = 0; i < 5; ++i )
		{
			int propertyID = 0;
			
			if ( bFlag == true )
			{
				switch( i )
				{
					case 0:	propertyID = itemData.GetEquipmentProperty1();	break;
					case 1:	propertyID = itemData.GetEquipmentProperty2();	break;
					case 2:	propertyID = itemData.GetEquipmentProperty3();	break;
					case 3:	propertyID = itemData.GetEquipmentProperty4();	break;
					default:
					break;
				}
			}
			
			if( CGameData.IsPropertyIDValid( propertyID ) == true )
			{
				lblLblProperty[ j ].text = CGameData.GetFixedPropertyData( propertyID ).name;
				++j;
				++index;
			}
		}
		
		// Reads at most 5 - index container properties, so j never goes past the five labels.
		for( int i = 0; i < 5 - index; ++i )
		{
			int propertyID = containerData.GetProperty( i );
			
			if( CGameData.IsPropertyIDValid( propertyID ) == true )
			{
				lblLblProperty[ j ].text = CGameData.GetFixedPropertyData( propertyID ).name;
				++j;
			}
		}
		
		// Clears any labels left unused so that names from the previous item do not remain.
		for( ; j < 5; ++j )
		{
			lblLblProperty[ j ].text = string.Empty;
		}

		// スキルカード
		skillCardID = itemData.skill;
		// A valid skill shows the skill card and hides dress-up. Otherwise the costume image is
		// shown when the container's costume ID is valid.
		if( CGameData.IsSkillIDValid( skillCardID ) == true )
		{
			goStlSkillCard.SetActive( true );
			CSingleton< CUISkillCardStlManager >.Instance.SetupTexture( texStlSkillCard, skillCardID );

			// スキルカード詳細表示
			CUIOnClick	t_onClick = goStlSkillCard.GetComponent< CUIOnClick >();
			t_onClick.uiPartsId = CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT;
			t_onClick.userId = ( int )COMMAND.SKILL_CARD;
			
			goDressUp.SetActive( false );
		}
		else
		{
			//　衣装表示
			goDressUp.SetActive( false );
			
			costumeID = containerData.GetCostumeID();
			if( CGameData.IsCostumeIDValid( costumeID ) == true )
			{
				goDressUp.SetActive( true );
				
				// 衣装更新
				CSingleton< CUICostumeStlManager >.Instance.SetupTexture( texStlDressUp, costumeID );
			}
			
			// クリア
			goStlSkillCard.SetActive( false );
		}

		goSprEffect.SetActive( itemData.extraFlag );

		goSprEffectB.SetActive( CGameData.IsDerivedItem( itemID ) );
		#endregion
	}
	
	// はずす
	private void SetupEquipmentInfoEmpty()
	{
		// Resets the right panel for the remove row or invalid data: images are hidden, text shows
		// dashes, and the bar is empty.
		goStlEquip.SetActive( false );
		goTxtEffectBack.SetActive ( false );
		goSprRank.SetActive( false );
		goSprEvo0.SetActive( false );
		goSprEvo1.SetActive( false );
		goSprEvo2.SetActive( false );
		goSprEquipKind.SetActive( false );
		
		lblLblEquipName.text = "－－－";
		lblLblEquipCostNum.text = "--";
		lblLblLevelNum.text = "---";
		lblLblLevelMax.text = "---";
		lblLblEquipCharaName.text = string.Empty;
		
		sprSprExpBar.fillAmount = 0.0f;
		lblLblExpRemain.text = "---";

		for( int i = 0; i < NUM_PARAM; ++i )
		{
			SParam param = sParam[ i ];
			param.goSprParam.SetActive( false );
			param.goLblParam.SetActive( false );
			param.goLblParamNum.SetActive( false );
		}

		for( int i = 0; i < 5; ++i )
		{
			lblLblProperty[ i ].text = string.Empty;
		}

		// Disables the card's scale tween, if one exists, before the card is hidden.
		TweenScale ts = goStlSkillCard.GetComponent< TweenScale >();
		if( ts != null )
		{
			ts.enabled = false;
		}
		goStlSkillCard.SetActive( false );
		
		goDressUp.SetActive( false );

		goSprEffect.SetActive( false );
		goSprEffectB.SetActive( false );
	}

	// 決定処理
	private void SetupDecideBtn()
	{
		// The decide button is enabled exactly when the base list holds at least one selected ID.
		CUIMenuButtonController ctrlMenu = uiPartsList[ ( int )PARTS.DECIDE_BTN ].GetComponent< CUIMenuButtonController >();
		
		if( selectedIDList.Count > 0 )
		{
			ctrlMenu.SetState( CUIMenuButtonController.STATE.NORMAL );
			ctrlMenu.SetEnableTouch( true );
		}
		else
		{
			ctrlMenu.SetState( CUIMenuButtonController.STATE.DISABLE );
			ctrlMenu.SetEnableTouch( false );
		}
	}

	// コスト表示
	private void SetupCost()
	{
		// The cost limit is the player-rank growth value at index rank - 1, so rank must be at
		// least 1.
		int rank = CGameData.GetPlayerData().GetRank();
		CFixedGrowthCurveData growthCurveData = CGameData.GetFixedGrowthCurveData( ( int )DefsFixEnum.E_FIX_DEFS_GROWTHCURVE_ID.PLAYER_RANK );
		Global.Assert( growthCurveData != null );
		int maxCost = growthCurveData.arrayExperience[ rank - 1 ];
		
		// Starts from the party's total cost, removes the cost of the item equipped at open, and
		// adds the cost of the selected item. For example, a total of 40 minus 10 plus 15 gives
		// 45, which turns red if the limit is 42.
		int t_cost = CGameData.GetEquipmentCostParty( partyID );

		if( CValiableDataMgr.IsValidContainerID( initContainerID ) == true )
		{
			CContainerData cd = CGameData.GetContainerData( initContainerID );
			if( cd != null )
			{
				CFixedItemData fd = CGameData.GetFixedItemData( cd.GetItemID() );
				if( fd != null )
				{
					t_cost -= fd.GetEquipmentCost();
				}
			}
		}
		// When selectID is not a valid container, nothing is added back, so the total is the party
		// cost without the current item.
		if( CValiableDataMgr.IsValidContainerID( selectID ) == true )
		{
			CContainerData cd = CGameData.GetContainerData( selectID );
			if( cd != null )
			{
				CFixedItemData fd = CGameData.GetFixedItemData( cd.GetItemID() );
				if( fd != null )
				{
					t_cost += fd.GetEquipmentCost();
				}
			}
		}
		
		lblLblMaxSelNum.text = maxCost.ToString();
		lblLblSelectedNum.text = t_cost.ToString();

		if( t_cost > maxCost )
		{
			lblLblSelectedNum.color = FontColor.NormalRed;
		}
		else
		{
			lblLblSelectedNum.color = FontColor.Normal;
		}
	}
#endregion

#region UI PARTS
	// スキルカード詳細
	private void OpenSkillCardInfo()
	{
		#region ANALYSIS
		// Creates the skill-card overlay for the panel's current skillCardID, with
		// RETURN_SKILL_CARD as its close command. The mask is then raised to depth 139 behind it.
		if ( CUIScreenMask.IsActive() )
		{
			return;
		}

		skillCardInfo = CSingleton< CUIManager >.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.SKILL_CARD_INFORMATION ) as CUISkillCardInformation;
		CUISkillCardInformation.Description description = new CUISkillCardInformation.Description(
			skillCardID,
			CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT,
			( int )COMMAND.RETURN_SKILL_CARD
		);
		skillCardInfo.Create( description );
		
		CUIScreenMask.SetActive( true );
		CUIScreenMask.SetDepth( 139 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
		#endregion
	}

	// ドレスアップ情報
	private void OpenDressUpInfo()
	{
		#region ANALYSIS
		// Creates the dress-up overlay for costumeID, with RETURN_DRESS_UP as its close command,
		// using the same mask setup as the skill card.
		if ( CUIScreenMask.IsActive() )
		{
			return;
		}

		dressUpInfo = CSingleton< CUIManager >.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.DRESS_UP_INFORMATION ) as CUIDressUpInformation;
		CUIDressUpInformation.Description description = new CUIDressUpInformation.Description(
			costumeID,
			CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT,
			( int )COMMAND.RETURN_DRESS_UP
		);
		dressUpInfo.Create( description );
		
		CUIScreenMask.SetActive( true );
		CUIScreenMask.SetDepth( 139 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
		#endregion
	}
#endregion
	
	/// <summary>
	/// Holds the objects for one stat row: the icon, the name label and the value label, each with
	/// its GameObject so the row can be shown or hidden.
	/// </summary>
	[System.Serializable]
	private class SParam
	{
		public GameObject goSprParam = null;
		public UISprite sprSprParam = null;

		public GameObject goLblParam = null;
		public UILabel lblLblParam = null;

		public GameObject goLblParamNum = null;
		public UILabel lblLblParamNum = null;
	}
}
