/*
 * Shows the pre-start confirmation for the selected quest: one horizontally flicked page per
 * party, the supply basket, the LP cost and a start button. InitSub caches the child widgets of
 * each party page and of the basket, so it must run before Create fills them. For each party,
 * Create works out whether the equipment cost exceeds the rank's limit or the member limits fail,
 * then sets the start button's state and click id from those flags. The page-change callback
 * repeats this for the new page and stores that page as the player's party ID. OnClick turns
 * warning ids into a single message dialog, and its OK closes the dialog and hides the screen
 * mask.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIMMQuestStartConfirm : CUIListRootH_Panel
{
	/// <summary>
	/// Indices into uiPartsList; party pages fill consecutive slots starting at
	/// START_CONFIRM_PARTY, one per party.
	/// </summary>
	enum PARTS
	{
		LIST = 0,
	    START_CONFIRM = 1		,
		BTN_START = 2			,
		START_CONFIRM_PARTY = 3,
	}
	
	/// <summary>
	/// OnClick here reacts only to DIALOG_OK and the five warning ids; CANCEL, ITEM and START pass
	/// through it without effect.
	/// </summary>
	public enum COMMAND
	{
		NOT_HAVE_TUTORIAL = -4,
		NOT_HAVE_ITEM = -3,
		DIALOG_OK = -2,
	    CANCEL = -1,
	    ITEM = 0,
	    START = 1,
	    NOT_START_LIMITED = 2,
	    NOT_START_COSTOVER = 3,
	    FIX_ITEM = 4,
	}
	
	/// <summary>
	/// Fluent options. initPartyID is the page shown first and must lie in 0..MAX_PARTY_DATA-1, since
	/// it indexes cPartys directly.
	/// </summary>
	public class Description
	{
	    public int initPartyID;
	    /// <summary>
	    /// Makes Create take the hunt LP cost path instead of the quest's own LP cost.
	    /// </summary>
	    public bool isHunt;         // 狩猟イベント
	    /// <summary>
	    /// When false, the basket button sends NOT_HAVE_TUTORIAL and no basket slot counts as
	    /// unlocked.
	    /// </summary>
	    public bool enableSelectItem = true;   // アイテム選択をできるかどうか
	    
	    /// <summary>
	    /// Each setter returns this so options can be chained, as in new
	    /// Description().InitPartyID(0).SetHunt(true).
	    /// </summary>
	    public Description InitPartyID( int id )
	    {
	        initPartyID = id;
	        return this;
	    }
	    
	    public Description EnableSelectItem( bool value )
	    {
	        enableSelectItem = value;
	        return this;
	    }
	    
	    public Description SetHunt( bool value )
	    {
	        isHunt = value;
	        return this;
	    }
	};

// member ===========================================================================
    private class CParty
    {
    	public Transform transParty;
    	public UILabel lblLblParty;
    	/// <summary>
    	/// The member slots include one extra slot for the friend support character, which Create
    	/// reads from the friend data rather than from the party.
    	/// </summary>
    	public GameObject[] goStlMem = new GameObject[(int)CPartyData.MEMBER.NUM_VIRTUAL];
        public UITexture[] texStlMem = new UITexture[ (int)CPartyData.MEMBER.NUM_VIRTUAL ];
    	public GameObject goSprAssist;
    	public GameObject goSprCostOver;
    	public GameObject goSprLimited;
    	/// <summary>
    	/// Cached results from Create that decide the start button's state and click id while this
    	/// page is shown.
    	/// </summary>
    	public bool isCostOver;
    	public bool isLimited;
		/// <summary>
		/// Filled by isLimitedMemberParty together with limitedCharaID; OnClick passes the three
		/// character ids to the message manager before fetching this message.
		/// </summary>
		public MSG_ID limitedMsgID = MSG_ID.NUM;
    	public byte[] limitedCharaID = new byte[ 3 ];
    	public GameObject[] goSprEquipKind = new GameObject[ (int)CPartyData.MEMBER.NUM_VIRTUAL ];
    	public UISprite[] sprSprEquipKind = new UISprite[ (int)CPartyData.MEMBER.NUM_VIRTUAL ];
    };
    
    /// <summary>
    /// Equals MAX_PARTY_DATA, so every party gets a page.
    /// </summary>
    private const int NUM_CONFIRM_PARTY = DefsConst.MAX_PARTY_DATA;
    // 開始前表示
    private GameObject goStartConfirm;
    private UILabel lblLblQuestName;
    private GameObject goSprArrowL;
    private GameObject goSprArrowR;
    /// <summary>
    /// Filled in InitSub; entries stay null until then, and Create skips any null entry.
    /// </summary>
    private CParty[] cPartys = new CParty[ NUM_CONFIRM_PARTY ];
    
     // 所持アイテム
    private GameObject goBtnSelItem;
    /// <summary>
    /// Basket slot widgets, one of each per slot for MAX_BASKET_DATA slots; Create chooses which of
    /// them show in each slot.
    /// </summary>
    private GameObject[] goStlSelItem = new GameObject[ DefsConst.MAX_BASKET_DATA ];
    private UITexture[] texStlSelItem = new UITexture[ DefsConst.MAX_BASKET_DATA ];
    private GameObject[] goSprSelItemLock = new GameObject[ DefsConst.MAX_BASKET_DATA ];
    private GameObject[] goSprSelItemPlus = new GameObject[ DefsConst.MAX_BASKET_DATA ];
    private GameObject[] goSprSelFixItemLock = new GameObject[ DefsConst.MAX_BASKET_DATA ];

    private UILabel lblLblLPNum;

	/// <summary>
	/// Only one warning dialog at a time: OnClick opens a new one only while this is null, and
	/// DIALOG_OK clears it.
	/// </summary>
	private CUIMsgDialog_Panel		msgDialog		= null;

// function =========================================================================
	
	public CUIMMQuestStartConfirm()
	{
	    for( int i = 0 ; i < NUM_CONFIRM_PARTY ; i++ )
	    {
	        cPartys[i] = null;
	    }


	}

	public override void OnClick( int userId )
	{
	    // The OK reply: the destroy callback hides the screen mask once the dialog is gone, and
	    // clearing the field lets the next warning open.
	    if( userId == (int)COMMAND.DIALOG_OK )
	    {
			if( null != msgDialog )
			{
	            msgDialog.callbackDestroyFunc =
	                delegate(){ CUIScreenMask.SetActive( false ); };
				msgDialog.DestroyUIParts();
	            msgDialog = null;
	        }
	    }
        else if( userId == (int)COMMAND.NOT_HAVE_ITEM ) {
            // アイテムを選択していないと警告
			if( null == msgDialog ) {
				OpenDialog( CMessageManager.GetMessage( MSG_ID.MENU_BASKETCHOOSE_NOITEM ) );
	        }
        }
        else if( userId == (int)COMMAND.NOT_HAVE_TUTORIAL ) {
			if( null == msgDialog ) {
				OpenDialog( CMessageManager.GetMessage( MSG_ID.MENU_BASKETCHOOSE_TUTORIAL ) );
	        }
        }
	    else if( userId == (int)COMMAND.NOT_START_LIMITED )
	    {
			if( null == msgDialog )
			{
		        // The shown page's party is read back from the player data, which the page-change
		        // callback set in Create updates.
		        int partyID = CGameData.GetPlayerData().GetPartyID();
		        CParty party = cPartys[ partyID ];
		        
				// Set before GetMessage, using the ids recorded when the party was checked in
				// Create.
				CMessageManager.SetCharacter( party.limitedCharaID[0], party.limitedCharaID[1], party.limitedCharaID[2] ); 
				OpenDialog( CMessageManager.GetMessage( party.limitedMsgID,FONT_COLOR.NONE,true ) );
			}
	    }
	    else if( userId == (int)COMMAND.NOT_START_COSTOVER )
	    {
			if( null == msgDialog ) {
				OpenDialog( "装備コストが\nオーバーしています" );
	        }
	    }
        else if( userId == (int)COMMAND.FIX_ITEM ) {
			if( null == msgDialog ) {
				OpenDialog( CMessageManager.GetMessage( MSG_ID.MENU_BASKETCHOOSE_FIXED_ITEM ) );
	        }
        }
	}
	
// override functio =================================================================
	
	public override void InitSub()
	{
	    base.InitSub();
	    
	    // Caches the widgets once; Create only fills them, so InitSub must run first.
	    goStartConfirm = uiPartsList[ (int)PARTS.START_CONFIRM ];
	    lblLblQuestName = goStartConfirm.transform.FindChild("LblQuestName").GetComponent<UILabel>();
	    goSprArrowL = goStartConfirm.transform.FindChild("SprArrowL").gameObject;
	    goSprArrowR = goStartConfirm.transform.FindChild("SprArrowR").gameObject;
		for( int i = 0 ; i < NUM_CONFIRM_PARTY ; i++ )
		{
		    cPartys[i] = new CParty();
			// Party i's page is uiPartsList slot START_CONFIRM_PARTY + i, so party 1 is at slot 4.
			cPartys[i].transParty = uiPartsList[ (int)PARTS.START_CONFIRM_PARTY + i ].transform;
		    cPartys[i].lblLblParty = cPartys[i].transParty.FindChild("LblParty").GetComponent<UILabel>();
		    for( int j = 0 ; j < (int)CPartyData.MEMBER.NUM_VIRTUAL ; j++ )
		    {
		        // Children are found by name with the slot index appended, so the prefab needs
		        // StlMem0 up to one less than NUM_VIRTUAL.
		        cPartys[i].goStlMem[j] = cPartys[i].transParty.FindChild("StlMem" + j).gameObject;
		        cPartys[i].texStlMem[j] = cPartys[i].goStlMem[j].GetComponent<UITexture>();
		    }
		    cPartys[i].goSprAssist = cPartys[i].transParty.FindChild("SprAssist").gameObject;
		    cPartys[i].goSprCostOver = cPartys[i].transParty.FindChild("SprCostOver").gameObject;
		    cPartys[i].goSprLimited = cPartys[i].transParty.FindChild("SprLimited").gameObject;
		    for( int j = 0 ; j < (int)CPartyData.MEMBER.NUM_VIRTUAL ; j++ )
		    {
		        cPartys[i].goSprEquipKind[j] = cPartys[i].transParty.FindChild("SprEquipKind" + j ).gameObject;
		        cPartys[i].sprSprEquipKind[j] = cPartys[i].goSprEquipKind[j].GetComponent<UISprite>();
		    }
		    // The flags start false, so a party whose data is missing in Create counts as
		    // startable.
		    cPartys[i].isCostOver = false;
		    cPartys[i].isLimited = false;
		}
		for( int i = NUM_CONFIRM_PARTY ; i < DefsConst.MAX_PARTY_DATA ; i++ )
		{
		    uiPartsList[ (int)PARTS.START_CONFIRM_PARTY + i ].SetActive(false);
		}
        goBtnSelItem = goStartConfirm.transform.FindChild("BtnSelItem").gameObject;

        // 色法のようアイテム使用中かつ、エリアの戦場にいるか、色法が配置されているならば
        // 初期値をずらす
        if( ( CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE ).intValue == 1 )&&
            ( CGameData.IsAreaIDValid( CGameData.GetActiveAreaID() ) )&&
            ( CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsColorChargeValid() ) ) {
            // When color charge is in use and the active area supports it, the basket button sits
            // 50 units lower, at -348 instead of -298; Create applies the same test to the list
            // and panel positions.
            goBtnSelItem.transform.SetLocalPosY( -348 );
        } else {
            goBtnSelItem.transform.SetLocalPosY( -298 );
        }
		
		for( int i = 0 ; i < DefsConst.MAX_BASKET_DATA ; i++ )
		{
		    // Slot i uses children named with suffix i, such as StlSelItemItem0 and
		    // SprSelItemLock0.
		    goStlSelItem[i] = goBtnSelItem.transform.FindChild("StlSelItemItem" + i).gameObject;
            texStlSelItem[i] = goStlSelItem[i].GetComponent<UITexture>();
		    goSprSelItemLock[i] = goBtnSelItem.transform.FindChild("SprSelItemLock" + i).gameObject;
		    goSprSelItemPlus[i] = goBtnSelItem.transform.FindChild("SprSelItemPlus" + i).gameObject;
		    goSprSelFixItemLock[i] = goBtnSelItem.transform.FindChild("SprSelFixItemLock" + i).gameObject;
		}
		
        lblLblLPNum = goStartConfirm.transform.FindChild("LblLPNum").GetComponent<UILabel>();
		UILabel lblAdjQuestLevel = goStartConfirm.transform.FindChild( "LblLvNum" ).GetComponent<UILabel>();
		UILabel lblLv = goStartConfirm.transform.FindChild( "LblLv" ).GetComponent<UILabel>();
		// The level number and its caption are shown only for adjusted-level quests and are hidden
		// otherwise.
		if( CGameData.IsAdjustQuestLevel() ){
			lblAdjQuestLevel.text = CGameData.GetAdjustQuestLevel().ToString();
			lblAdjQuestLevel.gameObject.SetActive( true );
			lblLv.text = CMessageManager.GetMessage( MSG_ID.MENU_LVUPQUEST_Lv );
			lblLv.gameObject.SetActive( true );
		}
		else {
	        lblAdjQuestLevel.gameObject.SetActive( false );
			lblLv.gameObject.SetActive( false );
		}
	}
	
	protected override void DestroySub()
	{
	    base.DestroySub();
	}
	
	public override void ExecuteAnimIn()
	{
	    base.ExecuteAnimIn();
	}
	   
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}
	
	public virtual void Create( Description description )
	{
	    // Without quest data nothing is built: the assert fires and Create returns before the base
	    // list exists.
	    CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData( CGameData.GetSelectedQuestID() );
		if( fixedQuestData == null )
		{
		    Global.Assert(false);
		    return;
		}
		        
	    // リストの作成
	    List<GameObject> itemList = new List<GameObject>( NUM_CONFIRM_PARTY );
		// The party pages become the list items in party order, so an item index equals a party
		// ID.
		for( int i = 0 ; i < NUM_CONFIRM_PARTY ; i++ )
		{
		    itemList.Add( uiPartsList[ (int)PARTS.START_CONFIRM_PARTY + i ] );
		}
		
		// The list Y is 139, or 169 when color charge applies; the panel below moves to -169 or
		// -139 under the same test.
		int itemY = 139;
		// 色法のようアイテム使用中かつ、エリアの戦場にいるか、色法が配置されているならば
		// 初期値をずらす
        if( ( CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE ).intValue == 1 )&&
            ( CGameData.IsAreaIDValid( CGameData.GetActiveAreaID() ) )&&
            ( CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsColorChargeValid() ) ) {
		    itemY = 169;
        }

	    // Shows one page at a time: flicking snaps to the nearest page and starts on initPartyID,
	    // with no scrollbar and no list animation.
	    CUIListRootH_Panel.Description listDescription = new CUIListRootH_Panel.Description( itemList )
					                                                .Position(0,itemY)
					                                                .Size(1144,456)
					                                                .ItemPadding(0,0)
					                                                .EnableFlickScrollMode(     // フリック
					                                                    new CUIListRootH_Panel.Description.FlickScrollOpt()
					                                                        .EnableCenterOnChild()                  // 子への吸着
					                                                        .InitItemIndex(description.initPartyID) //  初期位置
					                                                )
					                                                .DisableScrollbar()                         // スクロールバー無効
					                                                .AnimIn(UI.ANIM_IN.NONE)
					                                                .AnimOut(UI.ANIM_OUT.NONE);
	    base.Create(listDescription);
	    
	    
	    // アローの表示の更新
	    goSprArrowL.SetActive( description.initPartyID > 0 );
	    // The right arrow hides on the last page, MAX_PARTY_DATA-1, just as the left arrow hides
	    // on page 0.
	    goSprArrowR.SetActive( description.initPartyID < DefsConst.MAX_PARTY_DATA-1 );
	    
	    
	    // コスト上限を取得しておく
	    int rank = CGameData.GetPlayerData().GetRank();
	    CFixedGrowthCurveData curveData = CGameData.GetFixedGrowthCurveData(18);
	    Global.Assert( curveData != null );
	    // Rank is used 1-based, so rank 1 reads element 0 of the curve; rank must be at least 1.
	    int maxCost = curveData.arrayExperience[rank-1];
    
        // 色法のようアイテム使用中かつ、エリアの戦場にいるか、色法が配置されているならば
        // 初期値をずらす
		if( ( CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE ).intValue == 1 )&&
			( CGameData.IsAreaIDValid( CGameData.GetActiveAreaID() ) )&&
			( CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsColorChargeValid() ) ) {
			goStartConfirm.transform.SetLocalPosY( -169 );
		} else {
			goStartConfirm.transform.SetLocalPosY( -139 );
		}
        
	    // クエスト名
	    lblLblQuestName.text = fixedQuestData.name + ( ( CGameData.IsExtendedQuestMode() )? "(裏)" : string.Empty );
	    
	    // パーティーたち
	    for( int i = 0 ; i < NUM_CONFIRM_PARTY ; i++ )
	    {
	        CParty party = cPartys[i];
	        if( party == null ) continue;

	        // Pages are numbered from 1, so index 0 is labelled パーティー1.
	        cPartys[i].lblLblParty.text = "パーティー" + ( 1 + i );
	        
	        CPartyData partyData = CGameData.GetPartyData(i);
			// A missing party asserts and leaves that page's widgets and flags as they were.
			if( partyData == null )
			{
			    Global.Assert(false);
			    
			}
			else
			{
			    // コストオーバーかどうか
			    int equipmentCost = CGameData.GetEquipmentCostParty(i);
			    // Cost over means the equipment cost is strictly above the rank limit; an equal
			    // cost still passes, for example 40 against 40.
			    party.isCostOver = ( equipmentCost > maxCost );
        		party.goSprCostOver.SetActive( party.isCostOver );
                
			    // 人数制限
			    int limitY = fixedQuestData.GetCharacterLimit( (int)CPartyData.MEMBER.MEMBER_0 );
			    int limitZ = fixedQuestData.GetCharacterLimit( (int)CPartyData.MEMBER.MEMBER_1 );
			    int limitX = fixedQuestData.GetCharacterLimit( (int)CPartyData.MEMBER.MEMBER_2 );
			    // The quest's per-slot limits are passed in, and the party is limited when the
			    // check returns false; that call also fills the message id and the three character
			    // ids that OnClick uses.
			    party.isLimited = !CGameData.isLimitedMemberParty
                (
			    	i,
			    	limitY,
			    	limitZ,
			    	limitX,
					ref party.limitedMsgID,
			    	ref party.limitedCharaID
                );
			    party.goSprLimited.SetActive( party.isLimited );
			    
			    for( int j = 0 ; j < (int)CPartyData.MEMBER.NUM_VIRTUAL ; j++ )
			    {
			        // キャラIDを取得
			        int characterID = 0;
			        // Slots before the last come from the party; the last slot is always the
			        // friend character.
			        if( j < (int)CPartyData.MEMBER.NUM_VIRTUAL-1 )
			        {
                        characterID = partyData.GetMember( (CPartyData.MEMBER)j );
			        }
			        else
			        {
                        characterID = CGameData.GetFriendCharacterData().GetCharacterID();
			        }
			        
			        // An invalid id hides the portrait and the equipment icon, and for the last
			        // slot also the support marker.
			        if( CGameData.IsCharacterIDValid( characterID ) )
			        {
                        // キャラが存在する場合
                        // --- 立ち絵
        		        party.goStlMem[j].SetActive( true );
    		            CSingleton<CUICharaStlManager>.Instance.SetupTexture( party.texStlMem[j] , CUICharaStlManager.CALL_TYPE.FACE_440x540 , characterID );
    		            
    		            // 最後のメンバーはサポートキャラの表示
    		            if( j == (int)CPartyData.MEMBER.NUM_VIRTUAL-1 ){
    		                // A negative width mirrors the face horizontally, sampling u from
    		                // 0.90625 down to 0.08984375.
    		                party.texStlMem[j].uvRect = new Rect( 0.90625f, 0f, -0.81640625f, 1f );
    		                party.goSprAssist.SetActive( true );
    		            }
    		            
    		            // --- 色法属性
    		            // 色法属性を使っていない場合には処理を飛ばす
                        if( ( CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE ).intValue == 1 )&&
                            ( CGameData.IsAreaIDValid( CGameData.GetActiveAreaID() ) )&&
                            ( CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsColorChargeValid() ) ) {
    		                // その他キャラの場合には、色法属性はキャラと装備から算出
    		                int[] itemID = new int[(int)CCharacterData.EQUIPMENT.NUM];
    		                // Party members' equipment is looked up by character id. The friend's
    		                // equipment comes from its own containers, and a missing container
    		                // leaves that item id at 0.
    		                if( j < (int)CPartyData.MEMBER.NUM_VIRTUAL-1 ){
            		            int charaID = partyData.GetMember((CPartyData.MEMBER)(j));
        		                itemID[(int)CCharacterData.EQUIPMENT.WEAPON] = CGameData.GetEquipmentItemID( charaID , CCharacterData.EQUIPMENT.WEAPON );
        		                itemID[(int)CCharacterData.EQUIPMENT.PROTECTOR] = CGameData.GetEquipmentItemID( charaID , CCharacterData.EQUIPMENT.PROTECTOR );
        		                itemID[(int)CCharacterData.EQUIPMENT.ACCESSORY] = CGameData.GetEquipmentItemID( charaID , CCharacterData.EQUIPMENT.ACCESSORY );
    		                }else{
    		                    // フレンドは特殊
    		                    CContainerData container = null;
    		                    
    		                    container = CGameData.GetFriendCharacterData().GetEquipmentItem( CCharacterData.EQUIPMENT.WEAPON );
    		                    if( container != null ){
        		                    itemID[(int)CCharacterData.EQUIPMENT.WEAPON] = container.GetItemID();
    		                    }
    		                    container = CGameData.GetFriendCharacterData().GetEquipmentItem( CCharacterData.EQUIPMENT.PROTECTOR );
    		                    if( container != null ){
        		                    itemID[(int)CCharacterData.EQUIPMENT.PROTECTOR] = container.GetItemID();
    		                    }
    		                    container = CGameData.GetFriendCharacterData().GetEquipmentItem( CCharacterData.EQUIPMENT.ACCESSORY );
    		                    if( container != null ){
        		                    itemID[(int)CCharacterData.EQUIPMENT.ACCESSORY] = container.GetItemID();
    		                    }
    		                }
        		                
            		            // 色属性と色法装備数を調べる
            		            CGameData.COLOR_CHARGE colorChargeKind = CGameData.GetEquipmentKind( itemID[(int)CCharacterData.EQUIPMENT.WEAPON] , itemID[(int)CCharacterData.EQUIPMENT.PROTECTOR] , itemID[(int)CCharacterData.EQUIPMENT.ACCESSORY] );
            		            
            		            // 色法表示
            		            party.goSprEquipKind[j].SetActive( colorChargeKind != 0 );
            		            // Kind 0 means no color charge and hides the icon; any other kind
            		            // shows its icon.
            		            if( colorChargeKind != 0 ) {
                    		        party.sprSprEquipKind[j].spriteName = CGameData.GetEquipmentKindIconSName( colorChargeKind );
            		            }
                        }
			        }
			        else
			        {
			            party.goStlMem[j].SetActive( false );
			            if( j == (int)CPartyData.MEMBER.NUM_VIRTUAL-1 ) {
			                // サポートだったら左上の忍者アイコンoff
    		                party.goSprAssist.SetActive( false );
			            }
			            party.goSprEquipKind[j].SetActive( false );
			        }
			    }
			}
		}

		// 色属性表示
        if( ( CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE ).intValue == 1 )&&
            ( CGameData.IsAreaIDValid( CGameData.GetActiveAreaID() ) )&&
            ( CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsColorChargeValid() ) ) {
            // Built only when color charge applies; the flag comes from the selected quest.
            GameObject goEquipKind = goStartConfirm.transform.FindChild("EquipKind").gameObject;
            goEquipKind.SetActive( true );
            int equipKindFlag = CGameData.GetEquipmentKindFlag( CGameData.GetSelectedQuestID() );
            // Kinds 1 up to NUM-1 map to icon SprEquipKind(kind-1) and to flag bit (1 <<
            // kind). Example: kind 2 tests bit value 4 and drives SprEquipKind1. Unset bits show
            // the NONE icon.
            for( int colorChargeKind = 1 ; colorChargeKind < ( (int)CGameData.COLOR_CHARGE.NUM ) ; ++colorChargeKind ) {
                GameObject goEquipKindIcon = goEquipKind.transform.FindChild("SprBase/SprEquipKind" + ( colorChargeKind-1 ) ).gameObject;
                goEquipKindIcon.SetActive(true);
                bool active = ( ( equipKindFlag & ( 1 << colorChargeKind ) ) != 0 );
                if( active ) {
                    goEquipKindIcon.GetComponent<UISprite>().spriteName = CGameData.GetEquipmentKindIconSName( (CGameData.COLOR_CHARGE)colorChargeKind );
                } else {
                    goEquipKindIcon.GetComponent<UISprite>().spriteName = CGameData.GetEquipmentKindIconSName( CGameData.COLOR_CHARGE.NONE );
                }
            }
		}

        // アイテム選択ボタン
        bool hasSupply = description.enableSelectItem && CValiableDataMgr.CONTAINER.LIST.Exists( ( container ) => {
            // hasSupply is true when any owned container holds a valid item of category SUPPLY;
            // the search is skipped when selection is disabled.
            int itemID = container.GetItemID();
            if( !CGameData.IsItemIDValid( itemID ) ) {
                return false;
            }
            CFixedItemData data = CGameData.GetFixedItemData( itemID );
            if( data == null ) {
                return false;
            }
            return ( data.category == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY );
        } );
        // Click id priority: disabled selection gives NOT_HAVE_TUTORIAL, then a fixed instant
        // table gives FIX_ITEM, then ITEM if a supply exists, otherwise NOT_HAVE_ITEM.
        goBtnSelItem.GetComponent<CUIButtonClickAnimation>().SetPartsUserId( CUIManager.UI_PARTS_ID.MM_QUEST_START_CONFIRM,
			( !description.enableSelectItem ) ? (int)COMMAND.NOT_HAVE_TUTORIAL :
			( fixedQuestData.GetFixedInstantTableID() != 0 ) ? (int)COMMAND.FIX_ITEM :
			hasSupply ? (int)COMMAND.ITEM : (int)COMMAND.NOT_HAVE_ITEM );
        
        // With selection disabled no slot counts as unlocked, so in a quest without a fixed table
        // every slot shows its lock.
        int maxSelItemNum = 0;
        if( description.enableSelectItem ) {
            maxSelItemNum = CGameData.GetUnlockedBasketNum();
        }
        // Fetched once up front, but only read when the quest has a fixed instant table.
        CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData( fixedQuestData.GetFixedInstantTableID() );
	    for( int i = 0 ; i < DefsConst.MAX_BASKET_DATA ; i++ )
	    {
            // Free selection: unlocked slots show the chosen item, or a plus when empty, and the
            // rest show a lock. With two unlocked slots, slot 0 holding an item shows its image,
            // an empty slot 1 shows the plus, and slot 2 shows the lock.
            if( fixedQuestData.GetFixedInstantTableID() == 0 ) {
                if( i < maxSelItemNum ) {
                    ulong containerID = CGameData.GetBasketData(i).GetContainerID();
                    if( CValiableDataMgr.IsValidContainerID( containerID ) ) {
                        goStlSelItem[i].SetActive(true);
                        goSprSelItemPlus[i].SetActive(false);

                        CContainerData containerData  = CGameData.GetContainerData( containerID );
                        if( containerData == null ) {
							// A missing container or item logs, asserts and moves on to the next
							// slot after the item image was already turned on, so this slot's lock
							// icons keep their earlier state.
							Debug.Log( "containerID = " + containerID );
							Global.Assert(false);
                            continue;
                        }
                        
                        int itemID = containerData.GetItemID();
                        if( CGameData.IsItemIDValid( itemID ) == false ) {
							Debug.Log( "itemID = " + itemID );
							Global.Assert(false);
							continue;
                        }

                        // アイテムデータ
                        CFixedItemData fixedItemData = CGameData.GetFixedItemData( itemID );
                        if( fixedItemData == null ) {
							Debug.Log( "itemID = " + itemID );
							Global.Assert(false);
							continue;
                        }
                        
                        // アイテム画像貼り付け
                        CSingleton<CUIItemStlManager>.Instance.SetupTexture( texStlSelItem[i] , fixedItemData.stillID );
                    } else {
                        goStlSelItem[i].SetActive(false);
                        goSprSelItemPlus[i].SetActive(true);
                    }
                    goSprSelItemLock[i].SetActive(false);
                    goSprSelFixItemLock[i].SetActive(false);
                } else {
	                goStlSelItem[i].SetActive(false);
	                goSprSelItemLock[i].SetActive(true);
                    goSprSelItemPlus[i].SetActive(false);
                    goSprSelFixItemLock[i].SetActive(false);
                }
            } else {
                // 固定アイテム
                int itemID = fixedRewardData.arrayItemID[i];
                if( CGameData.IsItemIDValid( itemID ) ) {
                    goStlSelItem[i].SetActive(true);
	                goSprSelItemPlus[i].SetActive(false);
	                goSprSelItemLock[i].SetActive(false);
                    goSprSelFixItemLock[i].SetActive(true);

                    CFixedItemData fixedItemData = CGameData.GetFixedItemData( itemID );
                    if( fixedItemData == null ) {
						Debug.Log( "itemID = " + itemID );
						Global.Assert(false);
                        continue;
                    }
                    
                    // アイテム画像貼り付け
                    CSingleton<CUIItemStlManager>.Instance.SetupTexture( texStlSelItem[i] , fixedItemData.stillID );
                } else {
	                goStlSelItem[i].SetActive(false);
	                goSprSelItemLock[i].SetActive(true);
                    goSprSelItemPlus[i].SetActive(false);
                    goSprSelFixItemLock[i].SetActive(false);
                }
            }
	    }
	    
        // LPの値
		if( description.isHunt ) {
			// 狩猟LP消費は行動力軽減獲得中なら数値を変更しておく
			int itemLP = 0;
			// Hunt LP: the cost applies only when costType is 0; otherwise the label shows 0.
			CFixedHuntData huntData = CGameData.GetFixedHuntData( CGameData.GetActiveHuntRequestID() );
            Global.Assert( huntData != null );
			if( huntData.costType == 0 ) {
				itemLP = huntData.cost;
				if( CGameData.GetLPSavingTimeRemain().Ticks > 0 ) {
					int lpRate = CGameData.GetLPSavingValue();
					// A zero saving rate falls back to the fixed LP_DECREMENT parameter.
					if( lpRate == 0 ) {
					        // 念のため
					        lpRate = CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LP_DECREMENT ).intValue;
                    }
					// While LP saving is active, the cost is scaled by a percentage, rounded down
					// and kept at least 1. Cost 15 at rate 50 gives 7, and cost 1 at rate 50 gives
					// 0, which is raised to 1.
					itemLP = ( itemLP * lpRate ) / 100;
					itemLP = Mathf.Max( 1,itemLP );
				}
        	}
			lblLblLPNum.text = itemLP.ToString();
		}
		else {
			// Normal quests use the quest's adjusted cost, which depends on extended mode.
			int itemLP = fixedQuestData.GetLPCostAdjusted( CGameData.IsExtendedQuestMode() );
        	lblLblLPNum.text = itemLP.ToString();
		}
	    
	    // スタートボタン
	    CUIMenuButtonController ctrlMenuBtn = uiPartsList[ (int)PARTS.BTN_START ].GetComponent<CUIMenuButtonController>();
		ctrlMenuBtn.SetPosition( 299,-578 );
		ctrlMenuBtn.SetSize( 410,144 );
		ctrlMenuBtn.SetBaseSprite( CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/MainMenu/atlasMMQuest" ) , "03_btn_start_0" , UISprite.Type.Simple );
	    // This START id is overwritten below once the shown party's flags are known.
	    ctrlMenuBtn.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_QUEST_START_CONFIRM , (int)COMMAND.START );
		ctrlMenuBtn.AdjustDepthWidget(1);
		ctrlMenuBtn.clickSE = SE_ID.DECIDE;
        
        // 自身の持つパーティで、スタートできるかどうか
        int selPartyID = description.initPartyID;
        // The local names are crossed with the fields: the limited flag selects NOT_START_LIMITED
        // and the cost-over flag selects NOT_START_COSTOVER, with limited checked first.
        bool isLimitedTmp = cPartys[selPartyID].isCostOver;
        bool isCostOverTmp = cPartys[selPartyID].isLimited;
		ctrlMenuBtn.SetState( ( isCostOverTmp || isLimitedTmp )? CUIMenuButtonController.STATE.DISABLE : CUIMenuButtonController.STATE.NORMAL );
		// Touch stays on even in the disabled state, so a tap still sends the warning id to
		// OnClick.
		ctrlMenuBtn.SetEnableTouch(true);
        ctrlMenuBtn.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_QUEST_START_CONFIRM ,
			( isCostOverTmp )	? (int)COMMAND.NOT_START_LIMITED :
			( isLimitedTmp )	? (int)COMMAND.NOT_START_COSTOVER :
								  (int)COMMAND.START );
        
        // 移動するスピードを上げる
        draggablePanelDragPanel.momentumAmount = 60;
		
		
		// Runs when the shown page changes. It stores the page as the player's party ID, which
		// OnClick reads, and redoes the start button and arrows for that party.
		changeItemIndexFunc = delegate( int index )
		{
			CGameData.GetPlayerData().SetPartyID((byte)index);
			
            bool isLimitedTmpTmp = cPartys[index].isCostOver;
            bool isCostOverTmpTmp = cPartys[index].isLimited;
			ctrlMenuBtn.SetState( ( isCostOverTmpTmp || isLimitedTmpTmp )? CUIMenuButtonController.STATE.DISABLE : CUIMenuButtonController.STATE.NORMAL );
			ctrlMenuBtn.SetEnableTouch(true);
            ctrlMenuBtn.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_QUEST_START_CONFIRM ,
				( isCostOverTmpTmp )	? (int)COMMAND.NOT_START_LIMITED :
				( isLimitedTmpTmp )		? (int)COMMAND.NOT_START_COSTOVER :
										  (int)COMMAND.START );
					
			goSprArrowL.SetActive( index > 0 );
    		goSprArrowR.SetActive( index < DefsConst.MAX_PARTY_DATA-1 );
		};

		// アニメーションスタイルを決定する
		SelfClassSetupAnimationIn(typeof(CUIMMQuestStartConfirm));
	}
	
	private void OpenDialog( string msg )
	{
		// Creates a dialog whose OK sends DIALOG_OK back to this panel, then shows a
		// half-transparent black screen mask at depth 99, which DIALOG_OK hides again.
		msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
		CUIMsgDialog_Panel.Description desc = new CUIMsgDialog_Panel.Description()
											.Position(new Vector2( 0.0f , 0.0f ))
											.SetupDialogOK(CUIManager.UI_PARTS_ID.MM_QUEST_START_CONFIRM,(int)COMMAND.DIALOG_OK)
											.Msg( msg )
											.MsgPivot( UIWidget.Pivot.TopLeft )
											.AnimIn(UI.ANIM_IN.OPEN)
											.AnimOut(UI.ANIM_OUT.CLOSE);
		msgDialog.Create( desc );
		
	    CUIScreenMask.SetActive(true);
	    CUIScreenMask.SetDepth( 99 );
	    CUIScreenMask.SetColorColorMask( new Color( 0 , 0 , 0 , 0.5f ) );
	}
}
