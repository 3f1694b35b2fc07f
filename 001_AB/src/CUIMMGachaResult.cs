/*
 * Shows up to ten gacha results as slots in one window. Create binds the ResultItem00 to
 * ResultItem09 children, fills slots from the description list and hides unused ones, leaving
 * every slot button disabled. The caller then reveals slots one at a time with OpenItem, or all at
 * once with ForceOpenAllItem, which also enables their buttons. EnableDecideButton shows the
 * decide button. Tapping a revealed slot opens an item information page that hides every part
 * until INFO_RETURN or the back key closes it and reopens all slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CUIMMGachaResult : CUIParts
{
    private const float	RESULT_WINDOW_POS_Y	= 170.0f;
    /// <summary>
    /// Slot count. Create expects window children ResultItem00 to ResultItem09.
    /// </summary>
    private const int	RESULT_ITEM_MAX		= 10;

    /// <summary>
    /// Negative ids keep commands apart from slot taps, which report the slot index 0 to 9. Among
    /// the commands, OnClick acts only on INFO_RETURN.
    /// </summary>
    public enum COMMAND
    {
        DECIDE		= -50,
        INFO_RETURN	= -51,
    };

    /// <summary>
    /// Indexes into uiPartsList. NUM is the number of parts hidden and reshown around the item
    /// information page.
    /// </summary>
    private enum PARTS
    {
        WINDOW		= 0,
        DECIDE_BTN	= 1,
        HEADER		= 2,
        NUM,
    };


    public class Description
    {
        public List<CMMGachaScene.CGachaItemData>	list;


        public Description( List<CMMGachaScene.CGachaItemData> _list )
        {
            list = _list;
        }
    };

    /// <summary>
    /// Per-slot view: the widget references plus the flags that Open reads to decide which overlays
    /// appear. The barrel sprite is the closed look and is shown only by Close.
    /// </summary>
    private class ResultWindowInfo
    {
        public GameObject	goResultItem;
        public UITexture	txtItem;
        public UISprite		sprBtnSprite;
        public UISprite		sprRank;
        public UISprite		sprNew;
        public UISprite		sprEffect;
        public UITexture	txtEffectBack;
        public UISprite		sprBarrel;
        public ulong		containerID;
        public bool			isAvailable;
        public bool			isNew;
        public bool			isEffect;
        public bool			isEffectBack;

        public ResultWindowInfo(
                    GameObject _goResultItem,
                    UITexture _txtItem,
                    UISprite _sprBtnSprite,
                    UISprite _sprRank,
                    UISprite _sprNew,
                    UISprite _sprEffect,
                    UISprite _sprBarrel,
                    UITexture _txtEffectBack
        )
        {
            goResultItem = _goResultItem;
            txtItem      = _txtItem;
            sprBtnSprite = _sprBtnSprite;
            sprRank	     = _sprRank;
            sprNew       = _sprNew;
            sprEffect    = _sprEffect;
            txtEffectBack = _txtEffectBack;
            sprBarrel    = _sprBarrel;

            // isEffectBack is not set here and keeps its default of false until EnableEffectBack.
            containerID = 0;
            isAvailable = false;
            isNew       = false;
            isEffect    = false;
        }

        public void Open()
        {
            txtItem.gameObject.SetActive( true );
            sprBtnSprite.gameObject.SetActive( true );
            sprRank.gameObject.SetActive( true );
            sprNew.gameObject.SetActive( isNew ? true : false );
            sprEffect.gameObject.SetActive( isEffect ? true : false );
            txtEffectBack.gameObject.SetActive( isEffectBack ? true : false );
            sprBarrel.gameObject.SetActive( false );
        }
        public void Close()
        {
            txtItem.gameObject.SetActive( false );
            sprBtnSprite.gameObject.SetActive( false );
            sprRank.gameObject.SetActive( false );
            sprNew.gameObject.SetActive( false );
            sprEffect.gameObject.SetActive( false );
            txtEffectBack.gameObject.SetActive( false );
            sprBarrel.gameObject.SetActive( true );
        }

        public void SetContainerID( ulong id )
        {
            containerID = id;
        }

        public void EnableEffectBack()
        {
            isEffectBack = true;
        }

        public ulong GetContainerID()
        {
            return containerID;
        }
        public bool IsAvailable()
        {
            return isAvailable;
        }
        public void EnableAvailable( bool on )
        {
            isAvailable = on;
        }
        public void EnableNew( bool on )
        {
            isNew = on;
        }
        public void EnableEffect( bool on )
        {
            isEffect = on;
        }
        public void EnableButton( bool on )
        {
            CUIButton btn = goResultItem.GetComponent< CUIButton >();
            btn.enabled = on;
        }
    };

    private CUIItemInformation		itemInfo;
    private ResultWindowInfo[]		resultWindowInfoList = new ResultWindowInfo[RESULT_ITEM_MAX];


    public CUIMMGachaResult()
    {
    }
    /// <summary>
    /// Ignored while the screen mask is active. A slot tap opens information only when none is
    /// already open.
    /// </summary>
    public override void OnClick( int userID )
    {
        if ( CUIScreenMask.IsActive() )
        {
            return;
        }
        if ( userID >= 0 )
        {
            if ( itemInfo == null )
            {
                OpenItemInformation( resultWindowInfoList[userID].GetContainerID() );
            }
        }
        else
        {
            switch ( (COMMAND)userID )
            {
                case COMMAND.INFO_RETURN:
                    if ( itemInfo != null )
                    {
                        CloseItemInformation();
                    }
                    break;
            }
        }
    }
    public override void InitSub()
    {
        base.InitSub();
        // Raises the window by RESULT_WINDOW_POS_Y. OpenItem adds the same offset when placing
        // effects.
        uiPartsList[(int)PARTS.WINDOW].transform.SetLocalPosY( RESULT_WINDOW_POS_Y );
    }
    public override void ExecuteAnimIn()
    {
        base.ExecuteAnimIn();
        SetAnimationSlideRight( true, new GameObject[] { uiPartsList[(int)PARTS.WINDOW] } );
    }
    public override void ExecuteAnimOut()
    {
        base.ExecuteAnimOut();
        SetAnimationSlideRight( false, new GameObject[] { uiPartsList[(int)PARTS.WINDOW] } );
    }

    /// <summary>
    /// The back key is sent as INFO_RETURN, which does nothing unless item information is open.
    /// </summary>
    public override void Update()
    {
        if ( Global.IsReturn() == true )
        {
            OnClick( (int)COMMAND.INFO_RETURN );
        }
    }

    public void Create( Description description )
    {
        // The first loop only collects widget references for all ten slots, and the second loop
        // fills them.
        for ( int i = 0 ; i < RESULT_ITEM_MAX ; i++ )
        {
            Transform window_trs = uiPartsList[(int)PARTS.WINDOW].transform;
            GameObject goResultItem  = window_trs.FindChild( "ResultItem" + i.ToString("00") ).gameObject;
            UITexture txtItem 		 = goResultItem.transform.FindChild( "TxtItem" 		).GetComponent< UITexture >();
            UISprite  sprBtnSprite 	 = goResultItem.transform.FindChild( "BtnSprite" 	).GetComponent< UISprite >();
            UISprite sprRank	  	 = goResultItem.transform.FindChild( "SprRank" 		).GetComponent< UISprite >();
            UISprite sprNew		  	 = goResultItem.transform.FindChild( "SprNew"  		).GetComponent< UISprite >();
            UISprite sprEffect    	 = goResultItem.transform.FindChild( "SprEffect"    ).GetComponent< UISprite >();
            UISprite sprBarrel    	 = goResultItem.transform.FindChild( "SprBarrel"    ).GetComponent< UISprite >();
            UITexture txtEffectBack	 = goResultItem.transform.FindChild( "TxtBackEffect").GetComponent< UITexture >();

            resultWindowInfoList[i] = new ResultWindowInfo( goResultItem, txtItem, sprBtnSprite, sprRank, sprNew , sprEffect , sprBarrel , txtEffectBack );
        }

        for ( int ri = 0; ri < RESULT_ITEM_MAX; ri++ )
        {
            ResultWindowInfo winInfo = resultWindowInfoList[ri];
            // Entries past the tenth are ignored, and an empty list hides every slot.
            if ( ri < description.list.Count )
            {
                int fixedItemID = description.list[ri].containerData.GetItemID();
                CFixedItemData fixedItemData = CGameData.GetFixedItemData( fixedItemID );

                CSingleton<CUIItemStlManager>.Instance.SetupTexture( winInfo.txtItem, fixedItemData.stillID );

                winInfo.SetContainerID( description.list[ri].containerData.GetContainerID() );
                winInfo.EnableAvailable( true );
                winInfo.EnableNew( description.list[ri].isNewItem );
                winInfo.EnableEffect( CGameData.IsDerivedItem( fixedItemID ) ? true : false );
                // Rank 3 gives 90_mrk_rank_item_03, and barrel model id 2 gives 15_prt_taru_2.
                winInfo.sprRank.spriteName = "90_mrk_rank_item_" + fixedItemData.rank.ToString("00");

                int barrelID = (int)CSingleton< CModelManager >.Instance.GetBarrelModelId( fixedItemData.rank );
                winInfo.sprBarrel.spriteName = "15_prt_taru_" + barrelID.ToString("0");
                // Registers the slot index as its click id, which OnClick uses to look up the
                // container.
                winInfo.goResultItem.GetComponent< CUIButtonClickAnimation >().SetPartsUserId( CUIManager.UI_PARTS_ID.MM_GACHA_RESULT, ri );
                winInfo.goResultItem.SetActive( true );
                {
                    // The effect-back texture comes from CUIItemEffectBackStlLoader's cache. If
                    // nothing is cached, the flag stays set but mainTexture is left unchanged.
                    if ( CGameData.isItemEffectBack( fixedItemData.GetEquipSpecialCategory() ) )
                    {
                        winInfo.EnableEffectBack();
                        Texture2D EffectBackstill = CUIItemEffectBackStlLoader.GetTexture( (int)fixedItemData.GetEquipSpecialCategory() );
                        if ( EffectBackstill != null )
                        {
                            winInfo.txtEffectBack.mainTexture = EffectBackstill;
                        }
                    }
                }
            }
            else
            {
                winInfo.EnableAvailable( false );
                winInfo.goResultItem.SetActive( false );
            }


            // Buttons start disabled for every slot, and ForceOpenAllItem enables them.
            winInfo.EnableButton( false );
        }




        GameObject goDecideBtn = uiPartsList[(int)PARTS.DECIDE_BTN];
        CUIMenuButtonController btnCtrl = goDecideBtn.GetComponent< CUIMenuButtonController >();
        // y = -768 / 2 - 64 = -448.
        btnCtrl.SetPosition( 359.0f, (-768.0f / 2.0f) - 64.0f );
        btnCtrl.SetSize( 300, 144 );



        btnCtrl.SetBaseSprite( CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/MainMenu/atlasMainMenu" ),
                               "90_btn_kettei_0",
                               UISprite.Type.Simple );
        btnCtrl.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_GACHA_RESULT, (int)COMMAND.DECIDE );
        btnCtrl.AdjustDepthWidget( 1 );
        // Hidden until EnableDecideButton.
        goDecideBtn.SetActive( false );
    }

    public void OpenItem( int index )
    {
        // Indexes at or beyond RESULT_ITEM_MAX, and unavailable slots, do nothing.
        if ( index < RESULT_ITEM_MAX )
        {
            ResultWindowInfo winInfo = resultWindowInfoList[index];
            if ( winInfo.IsAvailable() )
            {
                winInfo.Open();
                // Slot position is local to the window, so adding the window offset places the
                // effect in the window's parent space: a slot at y -50 gets its effect at 120.
                Vector3 position = winInfo.goResultItem.transform.localPosition;
                position.y += RESULT_WINDOW_POS_Y;
                CSingleton< CEffectManager >.Instance.CreateEffectUI( EFFECT_ID.UI_BOX_OPEN_A_00, position , false);
                CSoundManager.Instance.PlaySE( SE_ID.DECIDE );
            }
        }
    }
    public void ForceOpenAllItem()
    {
        for ( int i = 0 ; i < RESULT_ITEM_MAX ; i++ )
        {
            ResultWindowInfo winInfo = resultWindowInfoList[i];
            if ( winInfo.IsAvailable() )
            {
                winInfo.Open();
                winInfo.EnableButton( true );
            }
        }
    }
    public void ForceCloseAllItem()
    {
        for ( int i = 0 ; i < RESULT_ITEM_MAX ; i++ )
        {
            ResultWindowInfo winInfo = resultWindowInfoList[i];
            if ( winInfo.IsAvailable() )
            {
                winInfo.Close();
                winInfo.EnableButton( false );
            }
        }
    }
    public void EnableDecideButton()
    {
        uiPartsList[(int)PARTS.DECIDE_BTN].SetActive( true );
    }

    /// <summary>
    /// Opens the information page for the tapped slot's container and hides the window, decide
    /// button and header while the page is shown.
    /// </summary>
    private void OpenItemInformation( ulong containerID )
    {
        itemInfo = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.ITEM_INFORMATION ) as CUIItemInformation;

        CUIItemInformation.Description desc = new CUIItemInformation.Description( containerID )
                                                        .EnableReturn( CUIManager.UI_PARTS_ID.MM_GACHA_RESULT, (int)COMMAND.INFO_RETURN )
                                                        .SetHeaderBasePosY( 594.0f );

        itemInfo.Create( desc );

        for ( int i = 0 ; i < (int)PARTS.NUM ; i++ )
        {
            uiPartsList[i].SetActive( false );
        }
    }
    /// <summary>
    /// Reshows all parts, then ForceOpenAllItem leaves every available slot opened and tappable.
    /// Finally it releases the page so OnClick can open another.
    /// </summary>
    private void CloseItemInformation()
    {
        for ( int i = 0 ; i < (int)PARTS.NUM ; i++ )
        {
            uiPartsList[i].SetActive( true );
        }
        ForceOpenAllItem();
        itemInfo.DestroyUIParts();
        itemInfo = null;
    }
};
