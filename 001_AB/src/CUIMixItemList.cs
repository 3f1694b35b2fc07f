/*
 * Builds and drives one item list page of the mix screens. A scene type picks what the page does:
 * browse items and toggle their lock, pick recipe materials, pick items to sell, or pick a base or
 * materials for quality-up. Create must run first. It fills m_ItemList through MakeItemList, hands
 * the list to the base page as single or multi select, and sets up the header, the decide or lock
 * button and the info panel. OnClick drops clicks unless MIX.CMix is in the matching state and no
 * second window is open; on decide it copies the checked container IDs into MIX.CMix. The row
 * setup and select callbacks use IsEnableCheck, so rows that are not allowed are drawn disabled
 * and never stay checked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//-------------------------------------------------------------
// アイテムリストシーン処理
//-------------------------------------------------------------
public class CUIMixItemList : CUISelectItemListPage
{
    //-------------------------------------------------------------
    // 内部変数
    //-------------------------------------------------------------
    private enum PARTS
    {
        /// <summary>
        /// Indices into uiPartsList. Each value picks one UI part: the list, the selection list,
        /// the header, the item info panel, the property help window or the OK button.
        /// </summary>
        LIST,
        SELECT_LIST,
        HEADER,
        ITEM_INFO,
        HELP_PROPERTY,
        OK,
    }

    /// <summary>
    /// The caller chooses this through Description, and Create stores it in m_SceneType. It selects
    /// the title, the selection limit, the list filter, the info subpanels and the decide action,
    /// and GetState maps it to the MIX.CMix state this page answers to.
    /// </summary>
    public enum TYPE
    {
        //武器、アクセサリ
        ITEM,
        //素材選択
        MATERIAL,
        //売却
        SALE,
        //品質上昇ベース選択
        QUALITY_UP_BASE,
        //品質上昇素材選択
        QUALITY_UP_MATERIAL,
    }

    // ボタンのuserId
    enum BUTTON_ID
    {
        /// <summary>
        /// These IDs reuse MIX.USER_ID values, so the header and the buttons report IDs that
        /// MIX.CMix also uses.
        /// </summary>
        BUTTON_BACK = (int)MIX.USER_ID.RETURN,               // 戻る(ヘッダー)
        BUTTON_NEXT = (int)MIX.USER_ID.YES,                  // 決定
        /// <summary>
        /// BUTTON_LOCK and BUTTON_NEXT share the YES value. OnClick tells them apart only by
        /// m_SceneType and treats the value as lock in TYPE.ITEM alone.
        /// </summary>
        BUTTON_LOCK = (int)MIX.USER_ID.YES,                  // ロック(アイテム一覧の決定ボタン)
        BUTTON_MIX = (int)MIX.USER_ID.MIX,                   // 錬成TOP(ヘッダー)
        OPEN_SKILLCARD = (int)MIX.USER_ID.SKILL_CARD,        // スキルカード・着せ替え
        CLOSE_SKILLCARD = (int)MIX.USER_ID.SKILL_CARD_RETURN,// スキルカードを閉じる
        CLOSE_HELP_PROPERTY = (int)MIX.USER_ID.CLOSE,        // 特性の説明を閉じる
        /// <summary>
        /// Members from here count up from QUEST_4 + 1, so BUTTON_REPRODUCTION, SELECT_DECIDE and
        /// SELECT_DECIDE_ENABLE take the next three values in turn.
        /// </summary>
        BUTTON_GROW = (int)MIX.USER_ID.QUEST_4 + 1,          // 頑張る(未実装)
        BUTTON_REPRODUCTION,                            // 再生可能リスト(未実装)
        SELECT_DECIDE,
        SELECT_DECIDE_ENABLE,
    }

    // タブの並び(tabIDの添字)
    enum TABTYPE
    {
        /// <summary>
        /// Positions in the base page's tabID array. Create writes values at these positions only
        /// for the quality-up base scene.
        /// </summary>
        ALL,
        WEAPON,
        ARMOUR,
        ACCESSORY,
        SKILLCARD,
    }

    // CMixに届く入力
    public class LIST_INPUT
    {
        public const int BACK = (int)BUTTON_ID.BUTTON_BACK;
        public const int NEXT = (int)BUTTON_ID.BUTTON_NEXT;
        public const int TOP_MENU = (int)BUTTON_ID.BUTTON_MIX;
        public const int SHOW_SKILL_CARD = (int)BUTTON_ID.OPEN_SKILLCARD;
        public const int CLOSE_SKILL_CARD = (int)BUTTON_ID.CLOSE_SKILLCARD;
        public const int PROPERTY_HELP = (int)MIX.USER_ID.HELP;     // 特性の説明
        /// <summary>
        /// RANK takes the first value after the last BUTTON_ID member, SELECT_DECIDE_ENABLE.
        /// </summary>
        public const int RANK = (int)BUTTON_ID.SELECT_DECIDE_ENABLE + 1;
        public const int YES = (int)MIX.USER_ID.YES2;               // メッセージ はい
        public const int NO = (int)MIX.USER_ID.NO;                  // メッセージ いいえ
    }

    /// <summary>
    /// Carries only the scene type into Create.
    /// </summary>
    public class Description
    {
        public TYPE m_SceneType;
        public Description( TYPE type )
        {
            m_SceneType = type;
        }
    }

    /// <summary>
    /// Set once at the start of Create. MakeItemList, the callbacks, IsEnableCheck and GetState all
    /// branch on it.
    /// </summary>
    TYPE m_SceneType;                     // シーンタイプ
    /// <summary>
    /// Container IDs built by MakeItemList, sorted at its end, then passed to the base page as the
    /// rows to show.
    /// </summary>
    List<ulong> m_ItemList = new List<ulong>();     // 表示するアイテムリスト
    /// <summary>
    /// True while the skill card view is open. OnClick ignores list clicks while it is set, and
    /// IsOpenSecondWindow counts it as an open window.
    /// </summary>
    bool m_bSkillCard = false;                 // スキルカードの上に表示があるか
    /// <summary>
    /// Container IDs whose items are partner items or partner wildcards. The first pass of
    /// MakeItemList collects them so the quality-up base filter can look for a pairing.
    /// </summary>
    List<ulong> m_PartnerList = new List<ulong>();

	//-------------------------------------------------------------
	// クリック
	//-------------------------------------------------------------
	public override void OnClick( int userID )
    {
        // Clicks count only while MIX.CMix is in the state GetState gives for m_SceneType, so this
        // page reacts only during its own step.
        if(MIX.CMix.State != GetState())
        {
            return;
        }
        //ポップアップ出ているまたはOK待機中はボタンを無効化する
        //頑張る機能と再生可能リストは未実装なので出していないボタンを弾いておく
        if (userID == (int)BUTTON_ID.BUTTON_GROW || userID == (int)BUTTON_ID.BUTTON_REPRODUCTION || (int)BUTTON_ID.SELECT_DECIDE_ENABLE == userID)
        {
            return;
        }

        // SELECT_DECIDE does nothing here; it returns like the buttons above.
        if (userID == (int)BUTTON_ID.SELECT_DECIDE)
        {
            return;
        }
        // The message dialog's yes and no (the sale's confirmation) are CMix's to answer, not a list element.
        if (userID == LIST_INPUT.YES || userID == LIST_INPUT.NO)
        {
            return;
        }
        // Create gives the help window's close button this ID. It is handled before the
        // open-window check below, because OpenHelpProperty sets bOpenSecondWindow and that check
        // would otherwise swallow the close click.
        if( userID == (int)BUTTON_ID.CLOSE_HELP_PROPERTY )
        {
            CloseHelpProperty();
            return;
        }
        if( userID== (int)BUTTON_ID.OPEN_SKILLCARD )
        {
            // The skill card view opens only if no help window, no skill card view and no sort,
            // filter or select dialog is showing.
            if( !IsOpenSecondWindow() )
            {
                m_bSkillCard = true;
            }
            return;
        }
        // Closing is also handled before the block below, because m_bSkillCard itself would
        // otherwise drop this click.
        if( userID == (int)BUTTON_ID.CLOSE_SKILLCARD )
        {
            m_bSkillCard = false;
            return;
        }
        // From here on, every click is ignored while the skill card view or a second window is
        // open.
        if( m_bSkillCard || MIX.CMix.bOpenSecondWindow )
        {
            return;
        }
        // The back button or a global return press does nothing on this page; it returns before
        // the per-type handling.
        if( userID == (int)BUTTON_ID.BUTTON_BACK || Global.IsReturn() )
        {
            return;
        }
        // Each case treats the decide ID (the lock ID in ITEM) as its own action. Every other ID
        // goes first to the base page's selection handling, and the info panel is refreshed
        // afterwards.
        switch( m_SceneType )
        {
        //-------------------------------------------------------------
        // ロック、遷移
        //-------------------------------------------------------------
        case TYPE.ITEM:
            if( userID == (int)BUTTON_ID.BUTTON_LOCK )
            {
                //ロックボタン
                CContainerData data = CGameData.GetContainerData( selectID );
                data.SetFavorite( !data.IsFavorite() );
                // num is the number of rows on one page, and index is the container's position in
                // the full list. The row is redrawn only when that position falls on the page
                // starting at topPage. Example: a 4×3 grid gives num 12; with topPage 12 and index
                // 15, the row is element 15 % 12 = 3.
                int num = itemWH.x*itemWH.y;
                int index = idListCopy.IndexOf( selectID );
                if( topPage <= index && index < topPage + num )
                {
                    int listElementIndex = index%num;
                    listElementObjectList[listElementIndex].SetLock(data.IsFavorite());
                }
                SetLockIcon( data.IsFavorite() );
                SetInfo( true, selectID );
            }
            else
            {
                //選択
                base.OnClick(userID);
                // The info panel follows the focus only for clicks that the base page reports as
                // item IDs.
                if( IsIDUserID(userID) )
                {
                    SetInfo( true, selectID );
                }
            }
            break;
        //-------------------------------------------------------------
        // 素材選択
        //-------------------------------------------------------------
        case TYPE.MATERIAL:
            if( userID == (int)BUTTON_ID.BUTTON_NEXT )
            {
                // Replaces the current material slot with the checked IDs, in the order they sit
                // in selectedIDList.
                List<ulong> selectIDList = GetCheckList();
                int index = MIX.CMix.GetSelectMaterialDataNo();
                MIX.CMix.ClearMaterial( index );
                foreach( ulong id in selectIDList )
                {
                    MIX.CMix.AddMaterial( index, id );
                }
            }
            else
            {
                base.OnClick(userID);
                // A clear action empties the item info. An item click shows that item along with
                // the new material count.
                if( IsClearUserID(userID) )
                {
                    SetInfo(false,0);
                }
                else
                if( IsIDUserID(userID) )
                {
                    SetInfo( true, selectID );
                }
            }
            break;
        //-------------------------------------------------------------
        // 品質上昇ベース選択
        //-------------------------------------------------------------
        case TYPE.QUALITY_UP_BASE:
            // During the tutorial, any click sets the base to the focused item, skips the base
            // page's handling and returns.
            if( MIX.CMix.IsTutorial() )
            {
                MIX.CMix.BaseContainerID = selectID;
                break;
            }
            if( userID == (int)BUTTON_ID.BUTTON_NEXT )
            {
                MIX.CMix.BaseContainerID = selectID;
                // The assert trips when fixed parameter 88 is zero and the chosen base is at its
                // max level. MakeItemList leaves out items at max level whenever that parameter is
                // zero or below.
                Global.Assert( !(CGameData.GetFixedParameterData(88).intValue == 0 && CGameData.IsItemMaxLevel(selectID)), "LvMax強化可能フラグがOFFですが、LvMaxのアイテムがベースに選ばれています" );
            }
            else
            {
                base.OnClick(userID);
                if (IsIDUserID(userID))
                {
                    SetInfo(true, selectID);
                }
            }
            break;
        //-------------------------------------------------------------
        // 品質上昇素材選択
        //-------------------------------------------------------------
        case TYPE.QUALITY_UP_MATERIAL:
            if( userID == (int)BUTTON_ID.BUTTON_NEXT )
            {
                // Materials are cleared first, then each is stored with its position in the
                // checked list as the slot index, so the first checked item goes to slot 0.
                MIX.CMix.ClearQUMaterial();
                List<ulong> selectIDList = GetCheckList();
                for( int i = 0; i < selectIDList.Count; i++ )
                {
                    MIX.CMix.SetQualityUpMaterial( selectIDList[i], i );
                }
            }
            else
            {
                base.OnClick(userID);
                if( IsClearUserID(userID ) )
                {
                    SetInfo( false, 0 );
                }
                else
                if( IsIDUserID(userID) )
                {
                    // The base page may have checked an item that IsEnableCheck refuses. That item
                    // is taken back out of selectedIDList and the buttons are redrawn, so it can
                    // be looked at but never stays checked.
                    if( !IsEnableCheck(selectID) )
                    {
                        selectedIDList.Remove(selectID);
                        UpdateButtons();
                    }
                    SetInfo( true, selectID );
                }
            }
            break;
        //-------------------------------------------------------------
        // 売却表示
        //-------------------------------------------------------------
        case TYPE.SALE:
            if( userID == (int)BUTTON_ID.BUTTON_NEXT )
            {
                // The sale list in MIX.CMix is rebuilt from scratch from the checked items.
                MIX.CMix.ClearSaleItem();
                List<ulong>  selectIDList = GetCheckList();
                foreach( ulong id in selectIDList)
                {
                    MIX.CMix.AddSaleItem( id );
                }
            }
            else
            {
                base.OnClick(userID);
                if( IsClearUserID(userID) )
                {
                    SetInfo( false, 0 );
                    // After a clear, decide is disabled outright. After an item click it follows
                    // IsValidOK, which for SALE needs at least one check.
                    SetEnableOK(false);
                }
                else
                if( IsIDUserID(userID) )
                {
                    if( !IsEnableCheck(selectID) )
                    {
                        selectedIDList.Remove(selectID);
                        UpdateButtons();
                    }
                    SetInfo( true, selectID );
                    SetEnableOK(IsValidOK(m_SceneType));
                }
            }
            break;

        default:
            break;
        };
    }

    //-------------------------------------------------------------
    // 表示開始演出
    //-------------------------------------------------------------
    public override void ExecuteAnimIn()
    {
        base.ExecuteAnimIn();
    }

    //-------------------------------------------------------------
    // 非表示演出
    //-------------------------------------------------------------
    public override void ExecuteAnimOut()
    {
        // The header and the item info panel are animated out first; then the base page runs its
        // own out animation.
        CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
        header.ExecuteAnimOut();
        SetAnimationSlideRight( false, uiPartsList[(int)PARTS.ITEM_INFO] );        
        base.ExecuteAnimOut();
    }

    //----------------------------------------------------
    // 初期化
    //----------------------------------------------------
    public override void InitSub()
    {
        base.InitSub();
    }

    //----------------------------------------------------
    // 作成
    //----------------------------------------------------
    public void Create( Description description )
    {
        // The type must be stored before MakeItemList runs, because that method filters by it.
        m_SceneType = description.m_SceneType;
        // These defaults stand for ITEM and QUALITY_UP_BASE: one selectable item and the OK button
        // on.
        int maxSelectNum = 1;    //最大選択数
        string title = "06_caption_03";
        bool bActiveButtonOK = true; //OK有効
        List<ulong> checkList = null;       // チェックリスト
        bool bAutoSelect = false;

        MakeItemList();
        // An empty list asserts and returns before the base page, header or buttons are built, so
        // selectID and the UI stay unset.
        if( m_ItemList.Count <= 0 )
        {
            Global.Assert(false, "Error!! アイテムリストが空です　アイテムリストタイプ："+m_SceneType );
            return;
        }
        switch( m_SceneType )
        {
        case TYPE.ITEM:
            title = "06_caption_03";
            bActiveButtonOK = false;
            checkList = new List<ulong>();
            break;
        case TYPE.MATERIAL:
            title = "06_caption_01";
            int index = MIX.CMix.GetSelectMaterialDataNo();
            CFixedRecipeData recipeData = CGameData.GetFixedRecipeData(MIX.CMix.RecipeID);
            // The limit is the recipe's count for this material slot times the craft count.
            // Example: a slot needing 2 with CreateNum 3 allows 6 checks.
            maxSelectNum = recipeData.arrayNumMaterial[index];
            maxSelectNum *= MIX.CMix.CreateNum;
            // The slot's current materials are copied in as the starting checks, so reopening the
            // slot keeps the earlier picks.
            checkList = new List<ulong>( MIX.CMix.GetMaterialList(index) );
            bAutoSelect = true;
            CSoundManager.Instance.PlayVoice( VOICE_ID.RESIDENT_01 );
            break;
        case TYPE.SALE:
            title = "06_caption_06";
            // MIX.CMix gives the sale limit. The selection counter in InitInfo and SetInfo shows
            // the count out of 20.
            maxSelectNum = MIX.CMix.GetSaleSelectMaxNum();
            bAutoSelect = true;
            checkList = new List<ulong>();
            break;
        case TYPE.QUALITY_UP_BASE:
            title = "06_caption_04";
            checkList = new List<ulong>();
            break;
        case TYPE.QUALITY_UP_MATERIAL:
            title = "06_caption_01";
            // The limit of 10 matches the 10 used by the quality-up selection counter in InitInfo
            // and SetInfo.
            maxSelectNum = 10;
            checkList = new List<ulong>( MIX.CMix.GetQUValidMaterialList() );
            bAutoSelect = true;
            CSoundManager.Instance.PlayVoice( VOICE_ID.RESIDENT_01 );
            bStoneSort = true;
            break;
        default:
            break;
        }
        // Types that set bAutoSelect (MATERIAL, SALE, QUALITY_UP_MATERIAL) get multi select with
        // maxSelectNum as the limit. ITEM and QUALITY_UP_BASE get single select with no limit
        // passed.
        if( bAutoSelect )
        {
            CUISelectItemListPage.Description desc = new CUISelectItemListPage.Description(
                                                    CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, m_ItemList)
                                                    .Position(0,-9).Size(1008,863).SelectedIDList(checkList).SelectedNum(maxSelectNum)
                                                    .InitFocusID(CGameData.GetInitForcusIDDefault(m_ItemList))
                                                    .SetMultiSelect();
            Create( desc );
        }
        else
        {
            if (m_SceneType == TYPE.QUALITY_UP_BASE)
            {
                // Only the quality-up base list gets these tab values, with -1 written at the
                // skill card position.
                tabID[(int)TABTYPE.ALL] = 0;
                tabID[(int)TABTYPE.WEAPON] = 3;
                tabID[(int)TABTYPE.ARMOUR] = 4;
                tabID[(int)TABTYPE.ACCESSORY] = 5;
                tabID[(int)TABTYPE.SKILLCARD] = -1;
            }
            CUISelectItemListPage.Description desc = new CUISelectItemListPage.Description(
                                                    CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, m_ItemList)
                                                    .Position(0,-9).Size(1008,863).SelectedIDList(checkList)
                                                    .InitFocusID(CGameData.GetInitForcusIDDefault(m_ItemList))
                                                    .SetSingleSelect();
            Create( desc );
        }
        // The first entry of the base page's ids becomes the focused item, shown later by SetInfo.
        selectID = ids[0];

        // リターンボタン付きのメインヘッダ表示
        CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
        CUIMainHeader.Description param = null;
        // In the tutorial the header gets only the return button. Elsewhere it also gets the
        // right-hand button that reports BUTTON_MIX.
        if( MIX.CMix.IsTutorial() )
        {
            param = new CUIMainHeader.Description( title )
            .AddReturn(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST,(int)BUTTON_ID.BUTTON_BACK)
            .SetPosition(new Vector3(0,750,0));
        }
        else
        {
            param = new CUIMainHeader.Description( title )
            .AddReturn(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST,(int)BUTTON_ID.BUTTON_BACK)
            .SetRightBtn(CUIMainHeader.RIGHT_BTN.MIX,CUIManager.UI_PARTS_ID.MIX_ITEM_LIST,(int)BUTTON_ID.BUTTON_MIX)
            .SetPosition(new Vector3(0,750,0));
        }
        
        header.Create( param );
        // In ITEM the OK part becomes the lock button, with the lock sprite and BUTTON_LOCK. In
        // every other type it is the decide button, with BUTTON_NEXT and a click sound. Both are
        // parented to the item info panel at the same spot.
        if( m_SceneType == TYPE.ITEM )
        {
            //ロックボタン
            CUIMenuButtonController ctrlMenuButton = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
            ctrlMenuButton.SetPartsUserId( CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, (int)BUTTON_ID.BUTTON_LOCK );
            ctrlMenuButton.SetSize( 300, 144 );
            ctrlMenuButton.AdjustDepthWidget( 2 );
            ctrlMenuButton.SetBaseSprite( "06_btn_lock_0", UISprite.Type.Simple );
            ctrlMenuButton.SetActive( true );
            ctrlMenuButton.SetParent( uiPartsList[(int)PARTS.ITEM_INFO] );
            ctrlMenuButton.SetPosition( 359, -848 );
        }
        else
        {
            CUIMenuButtonController ctrlMenuButton = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
            ctrlMenuButton.SetPartsUserId( CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, (int)BUTTON_ID.BUTTON_NEXT );
            ctrlMenuButton.SetSize( 300, 144 );
            ctrlMenuButton.AdjustDepthWidget( 2 );
            ctrlMenuButton.SetBaseSprite( "90_btn_kettei_0", UISprite.Type.Simple );
            ctrlMenuButton.SetActive( bActiveButtonOK );
            ctrlMenuButton.SetActive( true );
            ctrlMenuButton.SetParent( uiPartsList[(int)PARTS.ITEM_INFO] );
            ctrlMenuButton.SetPosition( 359, -848 );
            ctrlMenuButton.clickSE = SE_ID.DECIDE;
        }

        //開いたオブジェクトが閉じないまま操作できてしまう
        GameObject closeButton = uiPartsList[(int)PARTS.HELP_PROPERTY].transform.FindChild("ButtonOK").gameObject;
        // The close button now reports CLOSE_HELP_PROPERTY, which OnClick handles before its
        // open-window check. The window then stays hidden until OpenHelpProperty.
        closeButton.GetComponent<CUIOnClick>().userId = (int)BUTTON_ID.CLOSE_HELP_PROPERTY;
        uiPartsList[(int)PARTS.HELP_PROPERTY].SetActive( false );

        // The panel is filled for the focused item before InitInfo picks the subpanels for the
        // type, and the decide state is then set from the starting checks.
        SetInfo( true, selectID );
        InitInfo();
        SetEnableOK(IsValidOK(m_SceneType));

        // The list, selection list and info panel slide in together.
        SetAnimationSlideRight( true, uiPartsList[(int)PARTS.LIST]);
        SetAnimationSlideRight( true, uiPartsList[(int)PARTS.SELECT_LIST]);
        SetAnimationSlideRight( true, uiPartsList[(int)PARTS.ITEM_INFO]);
    }

    //-------------------------------------------------------------
    // アイテムリストを作成
    //-------------------------------------------------------------
    void MakeItemList()
    {
        // Both lists are emptied so that a rebuild keeps no old entries.
        m_ItemList.Clear();
        m_PartnerList.Clear();
        if( m_SceneType == TYPE.MATERIAL )
        {
            // MATERIAL takes the category's list from MIX.CMix as it is and skips the container
            // scan; it is still sorted at the end.
            m_ItemList = MIX.CMix.GetCategorItemList( MIX.CMix.SelectCategoryNo );
        }
        else
        {
            // The first pass over all containers collects the partner items, so the second pass
            // can check pairings no matter where a partner sits in the order.
            for( int i = 0, max = CGameData.GetContainerDataNum(); i < max; i++ )
            {
                CContainerData data = CGameData.GetContainerDataFromListIndex( i );
                if( data == null )
                {
                    Global.Assert(false, "Error!! コンテナデータがありません" );
                    continue;
                }
                ushort itemID = data.GetItemID();
                if( !CGameData.IsItemIDValid( itemID ) )
                {
                    Global.Assert(false, "Error!! アイテム番号が不正です ItemID:"+itemID );
                    continue;
                }

                if(MIX.CMix.IsPartnerItem(itemID) || MIX.CMix.IsPartnerWildCard(itemID))
                {
                    m_PartnerList.Add(data.GetContainerID());
                }
            }
            // In the second pass each valid container is tested by scene type: continue drops it,
            // and break in the switch keeps it.
            for( int i = 0, max = CGameData.GetContainerDataNum(); i < max; i++ )
            {
                CContainerData containerData = CGameData.GetContainerDataFromListIndex( i );
                if( containerData == null )
                {
                    Global.Assert(false, "Error!! コンテナデータがありません" );
                    continue;
                }

                //アイテムID取得
                ushort itemID = containerData.GetItemID();
                if( !CGameData.IsItemIDValid( itemID ) )
                {
                    Global.Assert(false, "Error!! アイテム番号が不正です ItemID:"+itemID );
                    continue;
                }

                //アイテム固定情報取得
                CFixedItemData itemData = CGameData.GetFixedItemData( itemID );
                if( itemData == null )
                {
                    Global.Assert(false, "Error!! アイテム固定データがありません" );
                    continue;
                }

                switch( m_SceneType )
                {
                case TYPE.QUALITY_UP_BASE:
                    // 装備アイテム以外はベースにできない
                    if (!MIX.CMix.IsEquipItem(itemID) )
                    {
                        continue;
                    }

                    // Lv最大で、LV最大でも品質限界突破しないときは除外
                    int code = 88;
                    // When fixed parameter 88 is zero or below and the container's level has
                    // reached its item's max level, the container is left out.
                    if( CGameData.GetFixedParameterData(code).intValue <= 0 && CGameData.GetItemMaxLevel(containerData.GetContainerID()) <= containerData.GetLevel() )
                    {
                        continue;
                    }

                    //無限品質用の素材が成功が無いときは除外
                    if( MIX.CMix.IsPartnerItem(itemID) )
                    {
                        //同じ無限時限用素材が存在しているかフラグ
                        //素材にできるのは一つでも含まれているときだけ
                        bool isPaired = false;
                        // A partner item stays as a possible base only if some other container in
                        // m_PartnerList has the same item ID or forms a wildcard pair with it. Its
                        // own entry is skipped by container ID. Example: two containers of the
                        // same partner item keep each other; a lone one is dropped.
                        for (int j = 0, jMax = m_PartnerList.Count; j < jMax; j++)
                        {
                            CContainerData containerParent = CGameData.GetContainerData(m_PartnerList[j]);
                            
                            if (containerData.GetContainerID() != m_PartnerList[j])
                            {
                                //アイテムIDが同じか無限で作る装備品の材料に使える組み合わせの場合は抽出
                                if (itemID == containerParent.GetItemID() || MIX.CMix.IsPartnerWildCardItem(containerParent.GetItemID(), itemID))
                                {
                                    isPaired = true;
                                }
                            }
                        }
                        if (!isPaired)
                        {
                            //ベースアイテムになる無限品質上昇素材に対して他のアイテムが無ければ除外
                            continue;
                        }
                    }
                    break;

                // The chosen base container is dropped. When the base is a partner item, only
                // containers with the base's item ID or a wildcard match to it are kept.
                case TYPE.QUALITY_UP_MATERIAL:
                    // ベース・素材は選べない
                    if (MIX.CMix.BaseContainerID == CGameData.GetContainerDataFromListIndex(i).GetContainerID() )
                    {
                        continue;
                    }

                    //無限品質上昇素材をベースアイテムに選んでいたら対応するアイテムのみ選択可能
                    if (MIX.CMix.IsPartnerItem(MIX.CMix.GetQUBaseItemID())
                        && MIX.CMix.GetQUBaseItemID() != CGameData.GetContainerDataFromListIndex(i).GetItemID()
                        && !MIX.CMix.IsPartnerWildCardItem(CGameData.GetContainerDataFromListIndex(i).GetItemID(), MIX.CMix.GetQUBaseItemID()))
                    {
                        continue;
                    }
                    break;

                // SALE and ITEM keep every valid container. Sale eligibility is checked in
                // IsEnableCheck, which disables rows rather than hiding them.
                case TYPE.SALE:
                    break;

                //-------------------------------------------------------------
                // アイテム一覧は問題無し
                //-------------------------------------------------------------
                default://TYPE.ITEM:
                    break;
                };

                m_ItemList.Add( containerData.GetContainerID() );
            }
        }

        // Sorting returns a list that replaces m_ItemList.
        m_ItemList = CGameData.SortConteinerIDDefault( m_ItemList );
    }
    
	//-------------------------------------------------------------
	// OKボタン配置
	//-------------------------------------------------------------
	public void SetButtonOK()
    {
        // Only shows the OK part; its state and touch setting are left as they were.
        CUIMenuButtonController ctrlMenuButton = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
        ctrlMenuButton.SetActive( true );
    }


    //----------------------------------------------------
    // リストエレメントのセットアップ コールバック
    //----------------------------------------------------
    protected override void SetupListElement( ulong containerID, CUIListElementController ctrlListElement )
    {
        // アイテム情報を表示
        CContainerData containerData = CGameData.GetContainerData( containerID );
        // A missing container logs its ID and asserts, and the row is left as it was.
        if( containerData == null )
        {
            Debug.Log( "containerID = " + containerID );
            Global.Assert( false );
            return;
        }
        int itemID = containerData.GetItemID();
        if( !CGameData.IsItemIDValid( itemID ) )
        {
            Global.Assert( false );
            return;
        }
        CFixedItemData itemData = CGameData.GetFixedItemData( itemID );
        ctrlListElement.SetType( CUIListElementController.TYPE.ITEM, itemData.stillID );
        if( m_SceneType == TYPE.QUALITY_UP_MATERIAL )
        {
            // Quality-up material rows show the exp value from MIX.CMix in place of the level.
            ctrlListElement.SetExp( (int)MIX.CMix.GetQUExp(containerID) );
        }
        else
        {
           ctrlListElement.SetLevel( CLevelParamExtention.GetLevelParam( containerData ) );
        }
        ctrlListElement.SetRank( itemData.rank );
        ctrlListElement.SetEquip( MIX.CMix.IsCharacterEquip( containerID ) );
        ctrlListElement.SetLock( containerData.IsFavorite() );
        ctrlListElement.SetEffect( itemData.extraFlag  );
        ctrlListElement.SetEffectBack( itemData.GetEquipSpecialCategory() );

        //ベースとは違うアイテムは画紙Bで表示
        bool effectB = false;
        // effectB is set for equipment that has a valid base item ID different from its own item
        // ID.
        if (CGameData.IsItemIDValid(itemData.GetBaseItemID()) && CFixedItemData.IsItemCategoryEquipment(itemData.category) && itemData.GetBaseItemID() != itemID)
        {
            effectB = true;
        }
        ctrlListElement.SetEffectB(effectB);

        //バスケットに入っていたら画像のアイコン表示
        for (int i = 0; i < CGameData.GetBasketDataNum(); i++)
        {
            // A row whose container is in the basket gets the basket icon; the scan stops at the
            // first match.
            if (CGameData.GetBasketData(i).GetContainerID() == containerID)
            {
                ctrlListElement.SetBasket(true);
                break;
            }
        }

        // A DISABLE state is first reset to NORMAL, so every setup checks the row again. It goes
        // back to DISABLE only if IsEnableCheck refuses the container, and SetState is called only
        // when the result differs.
        CUIListElementControllerBase.STATE state = ctrlListElement.GetState();
        if( state == CUIListElementControllerBase.STATE.DISABLE )
        {
            state = CUIListElementControllerBase.STATE.NORMAL;
        }

        //選択できないアイテムは無効化
        if( !IsEnableCheck( containerID ) )
        {
            state = CUIListElementControllerBase.STATE.DISABLE;
        }

        if( ctrlListElement.GetState() != state )
        {
            ctrlListElement.SetState( state );
        }
    }

    //----------------------------------------------------
    // リストエレメント選択の追加処理
    //----------------------------------------------------
    protected override void SelectListElement( ulong containerID, CUIListElementController ctrlListElement )
    {
        //選択不能は選択エフェクト表示しない
        if( m_SceneType == TYPE.MATERIAL || m_SceneType == TYPE.SALE || m_SceneType  == TYPE.QUALITY_UP_MATERIAL )
        {
            // In the multi-select types, a selected row gets its check mark only if it is not
            // disabled.
            if( ctrlListElement.GetState() != CUIListElementControllerBase.STATE.DISABLE )
            {
                ctrlListElement.SetCheck( true );
            }
        }
        if( m_SceneType == TYPE.ITEM )
        {
            CContainerData data = CGameData.GetContainerData( containerID );
            // In ITEM the lock sprite follows the focused item, and lock is turned off for basket
            // items through SetEnableLock.
            SetLockIcon( data.IsFavorite() );
            //バスケットロックが掛けられているときは外せない
            SetEnableLock( !ctrlListElement.IsBasket() );
        }
    }

    //----------------------------------------------------
    // リストエレメント選択解除の追加処理
    //----------------------------------------------------
    protected override void UnselectListElement( ulong containerID, CUIListElementController ctrlListElement )
    {
        // Unselecting removes the check mark in the multi-select types, whatever the row's state.
        if( m_SceneType == TYPE.MATERIAL || m_SceneType == TYPE.SALE  || m_SceneType == TYPE.QUALITY_UP_MATERIAL )
        {
            ctrlListElement.SetCheck( false );
        }
    }

	//-------------------------------------------------------------
	// アイテム情報初期化
	//-------------------------------------------------------------
	void InitInfo()
    {
        // All four subpanels are hidden first, then the ones for the type are shown. ITEM and
        // QUALITY_UP_BASE show none of them.
        GameObject InfoNormal           = uiPartsList[(int)PARTS.ITEM_INFO].transform.FindChild("MaterialInfo").gameObject;
        GameObject InfoSale             = uiPartsList[(int)PARTS.ITEM_INFO].transform.FindChild("SaleInfo").gameObject;
        GameObject InfoQualityUp        = uiPartsList[(int)PARTS.ITEM_INFO].transform.FindChild("QualityUpInfo").gameObject;
        GameObject FractionNum          = uiPartsList[(int)PARTS.ITEM_INFO].transform.FindChild("SelectInfo").gameObject;
        InfoNormal.SetActive( false );
        InfoSale.SetActive( false );
        InfoQualityUp.SetActive( false );
        FractionNum.SetActive( false );

        switch( m_SceneType )
        {
        case TYPE.MATERIAL:
            InfoNormal.SetActive( true );
            MIX.CMix.SetMaterialInfo( InfoNormal, GetCheckCnt() );
            break;
        case TYPE.SALE:
            FractionNum.SetActive( true );
            InfoSale.SetActive( true );
            // The counter shows the number checked against 20; the sale info is computed from a
            // copy of the checks.
            MIX.CMix.SetFractionNum( FractionNum, GetCheckList().Count, 20, FontColor.NormalWhite, FontColor.NormalWhite );
            MIX.CMix.SetSaleInfo( uiPartsList[(int)PARTS.ITEM_INFO], GetCheckList() );
            break;
        case TYPE.QUALITY_UP_MATERIAL:
            InfoQualityUp.SetActive( true );
            FractionNum.SetActive( true );
            // QUALITY_UP_MATERIAL shows the total info and the count checked against 10.
            MIX.CMix.SetQualityUpTotalInfo( InfoQualityUp, false );
            MIX.CMix.SetFractionNum( FractionNum, selectedIDList.Count, 10, FontColor.NormalWhite, FontColor.NormalWhite );
            break;
        default:
           break;
        };
    }

	//-------------------------------------------------------------
	// アイテム情報更新
	//-------------------------------------------------------------
	void SetInfo( bool bUpdateItem, ulong containerID )
    {
        // When bUpdateItem is false (after a clear), the item panel is left alone and only the
        // type's totals and counters are refreshed.
        if( bUpdateItem )
        {
            MIX.CMix.SetItemInfo_New(uiPartsList[(int)PARTS.ITEM_INFO], containerID);
        }
        switch( m_SceneType )
        {
        case TYPE.MATERIAL:
            GameObject tmpInfo = uiPartsList[(int)PARTS.ITEM_INFO].transform.FindChild("MaterialInfo").gameObject;
            MIX.CMix.SetMaterialInfo( tmpInfo, GetCheckCnt() );
            break;
        case TYPE.QUALITY_UP_MATERIAL:
            GameObject infoQualityUp        = uiPartsList[(int)PARTS.ITEM_INFO].transform.FindChild("QualityUpInfo").gameObject;
            GameObject FractionNum          = uiPartsList[(int)PARTS.ITEM_INFO].transform.FindChild("SelectInfo").gameObject;
            MIX.CMix.SetQualityUpTotalInfo( infoQualityUp, GetCheckList() );
            MIX.CMix.SetFractionNum( FractionNum, selectedIDList.Count, 10, FontColor.NormalWhite, FontColor.NormalWhite );
            break;
        case TYPE.SALE:
            MIX.CMix.SetSaleInfo( uiPartsList[(int)PARTS.ITEM_INFO], GetCheckList() );
            GameObject FractionNumSale = uiPartsList[(int)PARTS.ITEM_INFO].transform.FindChild("SelectInfo").gameObject;
            MIX.CMix.SetFractionNum( FractionNumSale, GetCheckList().Count, 20, FontColor.NormalWhite, FontColor.NormalWhite );
            break;
        default:
           break;
        };
    }

    //-------------------------------------------------------------
    // チェック数を取得
    //-------------------------------------------------------------
    public int GetCheckCnt()
    {
        // Reads the base page's live selection, so the count already includes the latest click.
        return selectedIDList.Count;
    }

    //-------------------------------------------------------------
    // Sランク素材チェックが有るか？
    //-------------------------------------------------------------
    public bool IsCheckRankS()
    {
        // Passes the live selection to MIX.CMix for the check.
        return MIX.CMix.IsCheckRankS(selectedIDList);
    }

    //-------------------------------------------------------------
    // パメラの特性MAX素材チェックが有るか？
    //-------------------------------------------------------------
    public bool IsCheckPamelaPointMax()
    {
        return MIX.CMix.IsCheckPamelaPointMax(selectedIDList);
    }

    //-------------------------------------------------------------
    // チェックリストを取得
    //-------------------------------------------------------------
    public List<ulong> GetCheckList()
    {
        // Returns a new list, so callers can change it without touching selectedIDList.
        List<ulong> checkList = new List<ulong>( selectedIDList );
        return checkList;
    }
    //-------------------------------------------------------------
    // OK有効かどうか
    //-------------------------------------------------------------
    bool IsValidOK( TYPE sceneType )
    {
        // Only SALE ties decide to the count. Every other type returns true.
        switch( sceneType )
        {
        //-------------------------------------------------------------
        // 売却表示だけ数のチェック
        //-------------------------------------------------------------
        case TYPE.SALE:
            if( GetCheckCnt() <= 0 )
            {
                return false;
            }
            break;

        //-------------------------------------------------------------
        // アイテム一覧は問題無し
        //-------------------------------------------------------------
        default:
            break;
        };
        return true;
    }

    //-------------------------------------------------------------
    // OK有効設定
    //-------------------------------------------------------------
    void SetEnableOK( bool bEnable )
    {
        CUIMenuButtonController ctrlMenuButton = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
        // DISABLE changes only the look. Touch is turned off separately, so both calls are
        // needed.
        ctrlMenuButton.SetState( (bEnable) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE );
        ctrlMenuButton.SetEnableTouch(bEnable);
    }

    //-------------------------------------------------------------
    // ロック有効設定
    //-------------------------------------------------------------
    void SetEnableLock( bool bEnable )
    {
        // In ITEM the OK part is the lock button, so enabling lock goes through SetEnableOK.
        SetEnableOK(bEnable);
    }

    //-------------------------------------------------------------
    // ロックアイコン設定
    //-------------------------------------------------------------
    void SetLockIcon( bool bLock )
    {
        // A locked item shows the release sprite; an unlocked one shows the lock sprite.
        string baseSpriteName = (bLock) ? "06_btn_lock_release_0" : "06_btn_lock_0";
        CUIMenuButtonController ctrlMenuButton = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
        ctrlMenuButton.SetBaseSprite( baseSpriteName, UISprite.Type.Simple );
    }

    //-------------------------------------------------------------
    // 選択できるかどうか
    //-------------------------------------------------------------
    bool IsEnableCheck( ulong containerID  )
    {
        // A container that cannot be found is never selectable.
        CContainerData containerData = CGameData.GetContainerData( containerID );
        if( containerData == null )
        {
            return false;
        }

        switch( m_SceneType )
        {
        //-------------------------------------------------------------
        // ロック、装備、遷移
        //-------------------------------------------------------------
        case TYPE.QUALITY_UP_MATERIAL:
            //装備中は表示しない
            if (MIX.CMix.IsCharacterEquip(containerID))
            {
                return false;
            }

            //ロック中は表示しない
            if (containerData.IsFavorite())
            {
                return false;
            }

            //バスケットに入っていたら素材に出来ない
            for (int i = 0; i < CGameData.GetBasketDataNum(); i++)
            {
                if (CGameData.GetBasketData(i).GetContainerID() == containerID)
                {
                    return false;
                }
            }
            // 継承衣装品質上昇素材判定
            if (MIX.CMix.GetInheritanceCostumeItemID() == containerData.GetItemID())
            {
                // 品質上昇素材が継承衣装のとき、品質上昇素材に選ぶにはベースアイテムが防具である必要がある
                CFixedItemData fid = CGameData.GetFixedItemData(MIX.CMix.GetQUBaseItemID());
                if (fid.category != CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR)
                {
                    return false;
                }
            }

            // 特性追加品質上昇素材判定
            if (MIX.CMix.IsQUPropertyBonusItem(containerData.GetItemID()) &&
                MIX.CMix.IsQUInheritBaseItem(containerID) == false)
            {
                // ベースアイテムが上昇品質限界に達していないと使用不能
                return false;
            }

            break;

        case TYPE.SALE:
            //装備中は売却時に外れてしまうので表示しない
            if( MIX.CMix.IsCharacterEquip( containerData.GetContainerID() ) )
            {
                return false;
            }

            //ロック中は表示しない
            if( containerData.IsFavorite() )
            {
                return false;
            }

            //バスケットに入っていたら素材に出来ない
            for( int i = 0; i < CGameData.GetBasketDataNum(); i++ )
            {
                if( CGameData.GetBasketData(i).GetContainerID() == containerID )
                {
                    return false;
                }
            }
            break;

        //-------------------------------------------------------------
        // その他は問題無し
        //-------------------------------------------------------------
        default:
           // ITEM, MATERIAL and QUALITY_UP_BASE allow every container that exists.
           break;
        };
        return true;
    }

    //-------------------------------------------------------------
    // 素材・売却の説明文表示中か
    //-------------------------------------------------------------
    private bool IsOpenSecondWindow()
    {
        // Any one of the three makes the page count a second window as open, which blocks the
        // skill card view from opening.
        if( MIX.CMix.bOpenSecondWindow || m_bSkillCard || IsDispListDialog() )
        {
            return true;
        }
        return false;
    }

    //-------------------------------------------------------------
    // 並び替えダイアログ表示中か
    //-------------------------------------------------------------
    public bool IsDispListDialog()
    {
        // True while any of the base page's sort, filter or select dialogs exists.
        return (sortDialog!=null || sortFilterDialog!=null || selectPage != null)? true : false ;
    }

    //-------------------------------------------------------------
    // 説明文を表示
    //-------------------------------------------------------------
    public void OpenHelpProperty()
    {
        // Shows the properties of the focused container.
        OpenHelpProperty(selectID);
    }
    public void OpenHelpProperty(ulong containerID)
    {
        CContainerData containerData = CGameData.GetContainerData( containerID );
        if( containerData == null )
        {
            Global.Assert(false);
            return;
        }
        int itemID = containerData.GetItemID();
        CFixedItemData itemData = CGameData.GetFixedItemData( itemID );
        if( itemData == null )
        {
            Global.Assert(false);
            return;
        }
        // The window is shown before it is filled. If property data is missing, it is hidden again
        // and the method returns before the mask and bOpenSecondWindow are set.
        uiPartsList[(int)PARTS.HELP_PROPERTY].SetActive( true );

        //特性を表示する数
        int index = 0;
        //RL4アイテムは先に表示し他の特性を穴埋めして表示する
        bool isRL4 = itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
        {
            //RL4アイテムならタイトル調整する
            UISprite gameobject = uiPartsList[(int)PARTS.HELP_PROPERTY].transform.FindChild("tokusei_setsumei").GetComponent<UISprite>();
            // PARTNER_CHARA items get their own title sprite and a width of 362 instead of 262.
            gameobject.spriteName = isRL4 ? "05_font_tokusei_setsumei" : "06_font_tokusei_setsumei";
            gameobject.width = isRL4 ? 362 : 262;
        }
        // The first loop fills tables 0 to 3 from the item's four equipment properties, for RL4
        // items only; for other items propertyID stays 0. index ends one past the last slot with a
        // valid property. Example: valid properties in slots 0 and 2 give index 3, and table 1
        // shows the empty label.
        for( int i = 0, max = 4; i < max; i++ )
        {
            GameObject FontTable = uiPartsList[(int)PARTS.HELP_PROPERTY].transform.FindChild("font_table_"+i).gameObject;
            UILabel fontName = FontTable.transform.FindChild("Name").GetComponent<UILabel>();
            UILabel fontExplain = FontTable.transform.FindChild("Comment").GetComponent<UILabel>();
            
            ushort propertyID = 0;
            if(isRL4)
            {
                switch (i)
                {
                case 0:
                    propertyID = (ushort)itemData.GetEquipmentProperty1();
                    break;
                case 1:
                    propertyID = (ushort)itemData.GetEquipmentProperty2();
                    break;
                case 2:
                    propertyID = (ushort)itemData.GetEquipmentProperty3();
                    break;
                case 3:
                    propertyID = (ushort)itemData.GetEquipmentProperty4();
                    break;
                }
            }

            if( CGameData.IsPropertyIDValid( propertyID ) )
            {
                index = i + 1;
                CFixedPropertyData propertyData = CGameData.GetFixedPropertyData( propertyID );
                if( propertyData == null )
                {
                    Global.Assert(false);
                    uiPartsList[(int)PARTS.HELP_PROPERTY].SetActive( false );
                    return;
                }
                fontName.text = propertyData.name;
                FontColor.SetUILabel( fontName, FontColor.NormalWhite );
                string explanation = propertyData.explanation;
                CMessageManager.ReplaceColor( ref explanation );
                fontExplain.text = explanation;
                FontColor.SetUILabel( fontExplain, FontColor.Normal );
            }
            else
            {
                // An empty or invalid slot shows the none label with no explanation.
                fontName.text = "なし";
                FontColor.SetUILabel( fontName, FontColor.NormalWhite );
                fontExplain.text = string.Empty;
            }
        }

        //特性部分を開けてRL4で埋めた後は左を開けて後で埋める
        for (int i = 0, max = 5 - index; i < max; i++)
        {
            // The second loop fills tables index to 4 with the container's own properties,
            // starting from position 0. With index 2, properties 0 to 2 go into tables 2 to 4;
            // with index 0, all five tables take properties 0 to 4.
            GameObject FontTable = uiPartsList[(int)PARTS.HELP_PROPERTY].transform.FindChild("font_table_" + (i + index)).gameObject;
            UILabel fontName = FontTable.transform.FindChild("Name").GetComponent<UILabel>();
            UILabel fontExplain = FontTable.transform.FindChild("Comment").GetComponent<UILabel>();
            ushort propertyID = containerData.GetProperty()[i];
            if (CGameData.IsPropertyIDValid(propertyID))
            {
                CFixedPropertyData propertyData = CGameData.GetFixedPropertyData(propertyID);
                if (propertyData == null)
                {
                    Global.Assert(false);
                    uiPartsList[(int)PARTS.HELP_PROPERTY].SetActive(false);
                    return;
                }
                fontName.text = propertyData.name;
                FontColor.SetUILabel(fontName, FontColor.NormalWhite);
                string explanation = propertyData.explanation;
                CMessageManager.ReplaceColor(ref explanation);
                fontExplain.text = explanation;
                FontColor.SetUILabel(fontExplain, FontColor.Normal);
            }
            else
            {
                fontName.text = "なし";
                FontColor.SetUILabel(fontName, FontColor.NormalWhite);
                fontExplain.text = string.Empty;
            }
        }
        // The window is raised to depth 25 and a half-transparent black mask is put at depth 34.
        // The flag set last makes OnClick ignore list clicks until CloseHelpProperty.
        CUIUtl.AdjustDepthWidget( uiPartsList[(int)PARTS.HELP_PROPERTY], 25 );
        CUIScreenMask.SetActive( true );
        CUIScreenMask.SetActiveColorMask( true );
        CUIScreenMask.SetColorColorMask( new Color(0,0,0,0.5f) );
        CUIScreenMask.SetDepth( 34 );
        MIX.CMix.bOpenSecondWindow = true;
    }

	//-------------------------------------------------------------
	// 説明文を閉じる
	//-------------------------------------------------------------
	public void CloseHelpProperty()
    {
        // Undoes OpenHelpProperty: hides the window, clears the flag and hides the mask.
        uiPartsList[(int)PARTS.HELP_PROPERTY].SetActive( false );
        MIX.CMix.bOpenSecondWindow = false;
        CUIScreenMask.SetActive( false );
    }

    //-------------------------------------------------------------
    // ステートの取得
    //-------------------------------------------------------------
    MIX.CMix.STATE GetState()
    {
        // Maps each scene type to its MIX.CMix state. Any value outside TYPE falls back to
        // ITEM_LIST.
        switch( m_SceneType )
        {
        case TYPE.ITEM:             return MIX.CMix.STATE.ITEM_LIST;
        case TYPE.MATERIAL:         return MIX.CMix.STATE.MATERIAL_SELECT;
        case TYPE.SALE:             return MIX.CMix.STATE.SALE;
        case TYPE.QUALITY_UP_BASE:     return MIX.CMix.STATE.QUALITY_UP_BASE;
        case TYPE.QUALITY_UP_MATERIAL: return MIX.CMix.STATE.QUALITY_UP_MATERIAL;
        }
        return MIX.CMix.STATE.ITEM_LIST;
    }

}
