/*
 * Sets up the news screen of the main menu. Awake registers SetupHeader as the only function this
 * scene puts in createStateFuncs, and Create shows the shared player info, command bar and
 * background before entering state 0. SetupHeader creates the MM_INFO_URL parts and attaches a
 * header whose return button sends the player back to the main scene. It then opens a web view on
 * the NEWS fixed URL. Destroy lifts the extra-disable flags on the command bar and player info
 * before the base teardown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CMMInfoScene : CMainMenuSceneBase
{
    private WebViewManager m_WebView;


    void Awake()
    {
        // 本当はここでselfStateTabをセットできれば問題ないが、
        // サブステートの情報が設定されていないといけないので不可能。
        // そこで、サブステートを必要とするシーンにおいては、
        // メインステートの初期化と同じフレームタイミングで
        // サブステートの初期化が行われるようにしている。

        createStateFuncs = new List< Action >();
        createStateFuncs.Add( SetupHeader );

        base.Awake();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void Create()
    {
        CSingleton< CMainMenuManager >.Instance.SetActiveMainPlayerInfo( true );
        CSingleton< CMainMenuManager >.Instance.ChangeMainPlayerInfo( false );

		CSingleton< CMainMenuManager >.Instance.SetActiveMainCommand( true );

        CSingleton< CMainMenuManager >.Instance.SetActiveUIBG( true );

        TransitionsState( 0 );
    }

    public override void Destroy()
    {
        CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand( false );

		CSingleton< CMainMenuManager >.Instance.SetExtraDisableMainPlayerInfo( false );

        base.Destroy();
    }

    private void SetupHeader()
    {
        CUIMMInfoSceneBtn parts = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_INFO_URL ) as CUIMMInfoSceneBtn;
        mainParts = parts;
        // The id argument is ignored, so any click these parts report goes back to MM_MAIN. That
        // includes the header's return button, which is registered with id -1.
        mainParts.callbackOnClickFunc = delegate( int id )
        {
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_MAIN );
        };


        GameObject headerPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
        GameObject instance = CSingleton<CInstanceManager>.Instance.Instantiate( headerPrefab ) as GameObject;

        CUIUtl.SetChildUIRoot2D( instance );

        CUIMainHeader.Description description = new CUIMainHeader.Description( "お知らせ" )
                                                            .AddReturn( CUIManager.UI_PARTS_ID.MM_INFO_URL, -1 );
        mainHeader = instance.GetComponent< CUIMainHeader >();
        mainHeader.Create( description );



        // The header instance is kept in the info parts' uiPartsList alongside the parts' own
        // objects.
        parts.uiPartsList.Add( instance );


        CreateWebViewURL();

    }

    void CreateWebViewURL()
    {
        CFixedURLData urlData = CGameData.GetFixedURLData( (int)URL.NEWS );

        m_WebView = new WebViewManager();

        if( m_WebView != null ){
            m_WebView.StartWebView( urlData.url );
        }

    }
};
