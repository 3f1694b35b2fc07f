/*
 * Runs the main menu's top screen. Awake registers CreateMain as the scene's only state builder.
 * CreateMain builds the MM_MAIN parts, picks the narration line and sets stillLoadCondition to 0.
 * From then on, Update drives a staged load across frames: a loader returning true means work is
 * still pending, so Update returns and resumes on the next frame. Once every stage is done, Update
 * marks loading finished, completes the menu and fades in. OnClickMain turns taps on the menu
 * commands and banners into scene changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CMMMainScene : CMainMenuSceneBase
{
    /// <summary>
    /// MAIN and TOP share the value 0, the state that Create and ForceTransitionsTop enter.
    /// </summary>
    public enum STATE
    {
        MAIN	= 0,	// シーンのトップ

        TOP		= MAIN,
    };

    /// <summary>
    /// Maps a SHOP banner's LinkNo to the shop state to open, so LinkNo 1 opens RECOVER_LP.
    /// OnClickMain rejects numbers outside 0 to 4.
    /// </summary>
    static readonly CMMShopScene.STATE[] arrayLinkedShopState =
    {
        CMMShopScene.STATE.PURCHASE_GEM,
        CMMShopScene.STATE.RECOVER_LP,
        CMMShopScene.STATE.EXPAND_CONTAINER,
        CMMShopScene.STATE.EXPAND_FRIEND,
        CMMShopScene.STATE.ADD_POT,
    };

    /// <summary>
    /// Same mapping for LIMITED_SHOP banners: LinkNo 0 opens the beginners pack and 1 the limited
    /// pack. Any other number is rejected.
    /// </summary>
    static readonly CMMShopScene.STATE[] arrayLinkedLimitedShopState =
    {
        CMMShopScene.STATE.PURCHASE_BEGINNERS_PACK_PREPARE,
        CMMShopScene.STATE.PURCHASE_LIMITED_PACK_PREPARE,
    };

    /// <summary>
    /// Load stage of the main state: -1 until CreateMain has run, 0 while Update is still stepping
    /// through the loaders, and 1 once everything is loaded.
    /// </summary>
    private int stillLoadCondition = -1;

    void Awake()
    {
        // 本当はここでselfStateTabをセットできれば問題ないが、
        // サブステートの情報が設定されていないといけないので不可能。
        // そこで、サブステートを必要とするシーンにおいては、
        // メインステートの初期化と同じフレームタイミングで
        // サブステートの初期化が行われるようにしている。

        createStateFuncs = new List< Action >();
        createStateFuncs.Add( CreateMain );

        // Reset here so Update waits until CreateMain has built the parts.
        stillLoadCondition = -1;

        base.Awake();
    }

    void Update()
    {
        //! 親クラス側の処理を先に更新
        base.Update();

        // Runs every frame, before and independent of the state check below.
        CGameData.CheckCustomer();

        //! カレントの動的更新（メインステート時のみ）
        if( currentState == 0 )
        {
            // Nothing to do until CreateMain has stored the MM_MAIN parts and set the load stage.
            if( mainParts == null ){ return; }

            CUIMMMain mmMain = mainParts as CUIMMMain;
            if( mmMain == null ){ return; }

            if( stillLoadCondition < 0 ){ return; }
            // After loading, only the edit button badge is refreshed each frame.
            if( stillLoadCondition > 0 )
            {
                //ローディング間のメンテナンス処理
                mmMain.UpdateEditBtnBatch();
                return;
            }

            //初期化時のダウンロード特殊処理
            //キャラ表示に必要なスキルカード、キャラクター画像のローディング 

            if( CUICharacterStlLoader.Load() )
            {
                return;
            }

            if( CSkillCardLoader.Load() )
            {
                return;
            }

            if( CUIBannerStlLoader.Load( CNetMgr.TOP_BANNER ) )
            {
                return;
            }
            
            // Queues a banner still only for LIMITED_SHOP banners whose purchase ID is valid and
            // whose bit is set in LIMITED_SHOP_FLAG.
            int num = CGameData.GetFixedBannerDataNum();

            for( int i = 0; i < num; i++ )
            {
                CFixedBannerData bd = CGameData.GetFixedBannerData( i );
                if( bd == null ){ Global.Warn(); continue; }

                if( bd.linkCategory != CFixedBannerData.LINK_CATEGORY.LIMITED_SHOP ){ continue; }

                int linkNo = bd.LinkNo;
                if( !CGameData.IsPurchaseLimitedIDValid( linkNo ) )
                {
                    Global.Warn( "PurchaseLimitedID:" + linkNo + " is Error!" );
                    continue;
                }

                // Bit test on LinkNo: with a flag of 6 (binary 110), LinkNo 1 and 2 pass and
                // LinkNo 0 is skipped.
                if( ( ( CNetMgr.LIMITED_SHOP_FLAG >> linkNo ) & 1 ) == 0 ){ continue; }

                // A true result from Add ends this frame, and the next frame repeats the scan from
                // banner 0.
                if( CUIBannerStlLoader.Add( i ) ){ return; }
            }

            if( CUIItemEffectBackStlLoader.Load() )
            {
                return;
            }

            //コマンド処理

            //マニュアル時の判定がここを通らないため対処
            mmMain.UpdateQuestBtnBatch();

            //ローディングフラグ完了
            stillLoadCondition = 1;
            //全ての読み込み完了時処理
            mmMain.CreateAfterLoad();

            CFade.Instance.StartFade( Color.black, true, 0.3f );
        }
    }


    //**************************************************
    //
    // シーン状態移行メソッド
    //
    //**************************************************

    public override void Create()
    {
        CSingleton< CMainMenuManager >.Instance.SetActiveMainPlayerInfo( true );
        CSingleton< CMainMenuManager >.Instance.SetActiveMainCommand( true );
        CSingleton< CMainMenuManager >.Instance.SetUIBG( CUIBgStlManager.BG.ATELIER );// 背景指定
        CSingleton< CMainMenuManager >.Instance.SetActiveUIBG( true );

        TransitionsState( 0 );
    }

    public override void ForceTransitionsTop()
    {
        TransitionsState( 0 );
    }

    // デバッグメニュー
    private CUIMainMenuDebugMenu debugMenu = null;

    /// <summary>
    /// Builds the main menu parts and picks the narration line for the command bar. When the
    /// SKILL_PASSER_FLAG fixed parameter is 0, isFirstProc is cleared first, so the welcome branch
    /// below is skipped even on the first visit.
    /// </summary>
    private void CreateMain()
    {
        //フリーズ解消の為、待機時間をカットする　本体修正があればWeightKindをBLANKにする
        if ( CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.SKILL_PASSER_FLAG ).intValue == 0 )
        {
            //ジャンプ時にバトル情報を持って来ないと、すごく沢山待ち時間がかかるが、無理やりカット
                CUIMMMain.isFirstProc = false;
        }

        //出していたメインメニューをここで生成するため、失敗したら出さないように修正
        CUIMMMain.Description description = new CUIMMMain.Description();
        CUIMMMain mmMain = CSingleton< CUIManager >.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_MAIN )
                                               as CUIMMMain;
        mmMain.callbackOnClickFunc = OnClickMain;

        mmMain.Create( description );
        mainParts = mmMain;

        // デバッグメニュー（デバッグビルドのみ。ダイアログのボタンはOnClickMainで受ける）
        if( Debug.isDebugBuild ) { debugMenu = new CUIMainMenuDebugMenu(); debugMenu.Create( mmMain.uiParts, CUIManager.UI_PARTS_ID.MM_MAIN ); }

        // Starts the staged load in Update.
        stillLoadCondition = 0;

        //初回のみ「ようこそ」を表示
        if ( CUIMMMain.isFirstProc == true && CUIMMMain.isFriendOrderBtn() == true )
        {
            // Welcome line: the current degree name and the challenge clear count fill the
            // MENU_CHALLENGERANKING_ONE message.
            CMessageManager.SetString( CGameData.GetNowFixedDegreeData().name , ( string )null , ( string )null );
            CMessageManager.SetNumber( CGameData.GetChallengeClearNum() , 0 , 0 );
            CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_CHALLENGERANKING_ONE, FONT_COLOR.NONE, true ) );
        }
        else
        {
            //作れる作戦素材から、表示するものを選ぶ　なければ、「はじめよう」を表示
            List<int> makeadepotlist = new List<int>();
            // Candidates are item IDs of recipes that are not done, can be made now, have fixed
            // data and belong to an unlocked recipe book. A recipe that fails any of these checks
            // is skipped.
            CRecipeData recipeData = CGameData.GetRecipeData();
            int recipeDataNum = CGameData.GetFixedRecipeDataNum();
            for(int i = 0; i < recipeDataNum; i++)
            {
                if(recipeData.GetDoneFlag(i) == true)
                {
                    continue;
                }
                
                if(MIX.CMix.IsEnableMake(i) == false)
                {
                    continue;
                }
                
                CFixedRecipeData recipedata = CGameData.GetFixedRecipeData(i);            
                if(recipedata == null)
                {
                    Global.Warn();
                    continue;
                }
                
                CRecipeBookData recipebookdata = CGameData.GetRecipeBookData(recipedata.bookID);
                if(recipebookdata == null)
                {
                    continue;
                }
                
                if(recipebookdata.GetState() != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED)
                {
                    continue;
                }

                makeadepotlist.Add(recipedata.itemID);
            }

            if(makeadepotlist.Count > 0)
            {
                // Global.Rand with the candidate count picks the index of the item named in
                // MENU_MAINCOMMENT_MIX. An empty list falls through to MENU_START.
                int target = makeadepotlist[Global.Rand(makeadepotlist.Count)];
                CMessageManager.SetItem((ushort)target, (ushort)0, (ushort)0);
                CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_MAINCOMMENT_MIX, FONT_COLOR.NONE, true ) );
            }
            else
            {
                CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_START, FONT_COLOR.NONE, true ) );
            }
        }

        // Cleared after every pass, so the welcome line can only appear on a CreateMain that runs
        // while this static flag is still true.
        CUIMMMain.isFirstProc = false;
    }


    /// <summary>
    /// Taps are ignored during a fade. Banner ids come after BANNER, one per banner entry.
    /// </summary>
    private void OnClickMain( int userId )
    {
        //フェードアウト中は押せないようにする
        if( CFade.Instance.IsFade() || CFade.Instance.IsFadeOut() )
        {
            return;
        }
        // The debug menu, present only in debug builds, sees every tap that passes the fade check
        // before normal routing.
        if( debugMenu != null ) debugMenu.OnClick( userId );
        if( userId == (int)CUIMMMain.COMMAND.QUEST )
        {
            CSingleton< CMainMenuManager >.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_QUEST );
        }
        else if( userId == (int)CUIMMMain.COMMAND.EDIT )
        {
            CGameData.SetQuestID( 2 );
            //町編成遷移 クエストはこれだけ書いとけ！！

            CSingleton< CMainMenuManager >.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_EDIT );
        }
        else if( userId >= (int)CUIMMMain.COMMAND.BANNER &&
                 userId < ( (int)CUIMMMain.COMMAND.BANNER + CGameData.GetFixedBannerDataNum() ) )
        {
            // Banner ids start at COMMAND.BANNER, so BANNER + 3 selects banner entry 3. The range
            // check above keeps the index below the banner count.
            int index = userId - (int)CUIMMMain.COMMAND.BANNER;
            CFixedBannerData fixedBannerData = CGameData.GetFixedBannerData( index );
            if( fixedBannerData == null ){ Global.Warn(); return; }

            CFixedBannerData.LINK_CATEGORY linkCategory = fixedBannerData.linkCategory;
            int no = fixedBannerData.LinkNo;

            // The system, shop, limited shop, exchange, store, QP exchange and URL branches set
            // returnState.scene to MM_MAIN before changing scene. The gacha, quest-type, MIX, TOWN
            // and request branches do not.
            if( linkCategory == CFixedBannerData.LINK_CATEGORY.SYSTEM_MENU )
            {
                CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_MAIN;
                // LinkNo must be a valid CMMSystemScene state and is passed as the initial state
                // of MM_SYSTEM.
                if( no < 0 || no >= (int)CMMSystemScene.STATE.NUM )
                {
                    Global.Warn(); return;
                }
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_SYSTEM, no );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.GACHA )
            {
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_GACHA );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.AREA || 
                     linkCategory == CFixedBannerData.LINK_CATEGORY.GUERRILLA_QUEST || 
                     linkCategory == CFixedBannerData.LINK_CATEGORY.WORLD )
            {
                // AREA, GUERRILLA_QUEST and WORLD banners all enter the quest scene in its
                // SYNC_SERVER_GET_BANNER state. The banner's LinkNo is not passed.
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_QUEST, (int)CMMQuestScene.STATE.SYNC_SERVER_GET_BANNER );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.SHOP )
            {
                CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_MAIN;
                if( no < 0 || no >= arrayLinkedShopState.Length )
                {
                    Global.Warn(); return;
                }
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_SHOP, (int)arrayLinkedShopState[no] );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.LIMITED_SHOP )
            {
                CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_MAIN;
                if( no < 0 || no >= arrayLinkedLimitedShopState.Length )
                {
                    Global.Warn(); return;
                }
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_SHOP, (int)arrayLinkedLimitedShopState[no] );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.EXCHANGE )
            {
                CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_MAIN;
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_MEDAL_EXCHANGE );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.GENERAL_STORE )
            {
                CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_MAIN;
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_TIFANA_STORE );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.PAMELA_STORE )
            {
                CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_MAIN;
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_PAMELA_STORE );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.EXCHANGE_QP )
            {
                CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_MAIN;
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_QP_EXCHANGE );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.MIX )
            {
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MIX );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.TOWN )
            {
                CSingleton< CMainMenuManager >.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_EDIT );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.EVENT_REQUEST )
            {
                // Request banners open the edit scene directly in a CMMTownScene list state.
                CSingleton< CMainMenuManager >.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_EDIT, (int)CMMTownScene.STATE.TOWN_EVENTREQUEST_LIST );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.HUNT_REQUEST )
            {
                CSingleton< CMainMenuManager >.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_EDIT, (int)CMMTownScene.STATE.TOWN_SUBJUGATE_REQUEST_LIST );
            }
            else if( linkCategory == CFixedBannerData.LINK_CATEGORY.URL )
            {
                CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_MAIN;
                // URL banners open the MM_INFO scene without passing the banner's LinkNo.
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_INFO );
            }
            else
            {
                // Unknown categories only warn.
                Global.Warn(); return;
            }
        }
    }
};
