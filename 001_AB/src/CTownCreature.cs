/*
 * Gives a town creature a balloon above it whose look and visibility depend on a balloon type. The
 * type is chosen once in Initialize from the creature type and id. Initialize loads one of several
 * prefabs under uiRoot, caches the child widgets that type uses, sets the rest to null, and leaves
 * the balloon hidden. Callers then fill and show it with the Set method matching the type, or with
 * SetRequest and ClearRequest; each Set method asserts and returns on a mismatched type. Update
 * runs every frame to pulse, scale, place and layer the balloon, and also decides visibility for
 * battle and request balloons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 街クリーチャークラス
/// </summary>
public abstract class CTownCreature : CQuestCreature
{
    /// <summary>
    /// Kind of balloon held by a creature; it decides which prefab Initialize loads, which widgets
    /// are cached, which Set method may be called and which Update branch runs.
    /// </summary>
    public enum BALLOON_TYPE
    {
        CHALLENGE_LIST,     //!< チャレンジ一覧
        SOS_LIST,           //!< SOS一覧
        GALLERY_LIST,       //!< ギャラリーのみ依頼
        BATTLE,             //!< 討伐バトル
        REQUEST,            //!< 一般依頼
        G_MEDAL,            //!< Gメダル

        TIFANA_ENTRANCE,    //!< ティファナ入口
        PAMELA_ENTRANCE,    //!< パメラ入口
        QP_ENTRANCE,        //!< QP交換所入口
    }

    /// <summary>
    /// Id passed to Initialize; returned by GetCharacterID and used to pick the balloon type of
    /// facility creatures.
    /// </summary>
    private int id = 0;
    /// <summary>
    /// Request shown by a REQUEST balloon, or null when there is none; Update skips the timer while
    /// it is null.
    /// </summary>
    private CCustomerAvailableData customerAvailableData = null;

    /// <summary>
    /// Counts Update calls and drives the 20-call pulse cycle of the base sprite.
    /// </summary>
    private int balloonAnimationCounter = 0;
    /// <summary>
    /// Vertical offset of the balloon before camera scaling; 100 after Initialize unless
    /// SetBalloonBaseHeight changes it.
    /// </summary>
    private float balloonBaseHeight;

    private BALLOON_TYPE balloonType = 0;
    /// <summary>
    /// Root of the instantiated balloon prefab; every show or hide goes through its active flag,
    /// and subclasses can reach it.
    /// </summary>
    protected GameObject balloonRoot;
    /// <summary>
    /// Cached child widgets. Which ones are set depends on the balloon type, and those a type lacks
    /// stay null, so only the branches for that type may touch them.
    /// </summary>
    private Transform balloonBaseSprite;
    private UISprite balloonBaseSpriteUI;
    private UITexture balloonContentTextureUI;
    private UISprite balloonContentSpriteUI;
    private UISprite balloonMarkerSpriteUI;
    private UILabel balloonNumberLabelUI;
    private Transform balloonTimeBaseSprite;
    private UISprite balloonTimeBaseSpriteUI;
    private Transform balloonTimeSprite;
    private UISprite balloonTimeSpriteUI;
    private Transform balloonTimeLabel;
    private UILabel balloonTimeLabelUI;

    //! コンストラクタ
    protected CTownCreature()
        : base()
    {
    }

    protected override void Initialize( TYPE type, int id, CQuestMap map, int nX, int nZ, DIRECTION direction, CModel[] arrayModel, bool isBattle = false, bool isExtended = false, bool isColorChargeValid = false, int level = 1 )
    {
        // Base initialization runs first; the prefabs below are attached under uiRoot, which comes
        // from the base class.
        base.Initialize( type, id, map, nX, nZ, direction, arrayModel, isBattle, isExtended, isColorChargeValid, level );

        this.id = id;
        this.customerAvailableData = null;
       
        this.balloonAnimationCounter = 0;
        this.balloonBaseHeight = 100f;

        // REQUEST is the default, and only facility billboards or models with one of the ids below
        // get another type; any other id, or any other creature type, stays REQUEST.
        this.balloonType = BALLOON_TYPE.REQUEST;

       
        if( type == TYPE.FACILITY_BILLBOARD || type == TYPE.FACILITY_MODEL )
        {
            // For example a FACILITY_MODEL with id 14 maps to BATTLE, the same as id 2, while id 3
            // stays REQUEST.
            if( id == 1 )
            {
                this.balloonType = BALLOON_TYPE.CHALLENGE_LIST;
            }
            else if( id == 2 )
            {
                this.balloonType = BALLOON_TYPE.BATTLE;
            }
            else if( id == 13 )
            {
                this.balloonType = BALLOON_TYPE.GALLERY_LIST;
            }
            else if( id == 14 )
            {
                this.balloonType = BALLOON_TYPE.BATTLE;
            }
            else if( id == 35 )
            {
                this.balloonType = BALLOON_TYPE.G_MEDAL;
            }
            else if( id == 36 )
            {
                this.balloonType = BALLOON_TYPE.TIFANA_ENTRANCE;
            }
            else if( id == 43 )
            {
                this.balloonType = BALLOON_TYPE.PAMELA_ENTRANCE;
            }
            else if( id == 45 )
            {
                this.balloonType = BALLOON_TYPE.QP_ENTRANCE;
            }
        }

        Transform balloonRootTransform = null;

        // Each branch instantiates a prefab as a child of uiRoot, caches the widgets that type
        // updates and sets the others to null.
        if( this.balloonType == BALLOON_TYPE.CHALLENGE_LIST )
        {
            // Number-style balloon: LengthSprite and LengthLabel are kept so that SetNumber can
            // fill them.
            this.balloonRoot = NGUITools.AddChild( this.uiRoot, (GameObject)Resources.Load( "Quest/Condition/ChallengeListBalloon", typeof( GameObject ) ) );
            this.balloonBaseSprite = this.balloonRoot.transform.FindChild( "BaseSprite" );
            this.balloonBaseSpriteUI = this.balloonBaseSprite.GetComponent<UISprite>();
            this.balloonContentTextureUI = null;
            this.balloonContentSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthSprite" );
            this.balloonMarkerSpriteUI = balloonRootTransform.GetComponent<UISprite>();
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthLabel" );
            this.balloonNumberLabelUI = balloonRootTransform.GetComponent<UILabel>();
            this.balloonNumberLabelUI.color = FontColor.NormalWhite;
            this.balloonTimeBaseSprite = null;
            this.balloonTimeSprite = null;
            this.balloonTimeLabel = null;
            this.balloonTimeBaseSpriteUI = null;
            this.balloonTimeSpriteUI = null;
            this.balloonTimeLabelUI = null;

        }
        else if( this.balloonType == BALLOON_TYPE.SOS_LIST )
        {
            // Same layout as the challenge list, but loaded from its own prefab.
            this.balloonRoot = NGUITools.AddChild( this.uiRoot, (GameObject)Resources.Load( "Quest/Condition/SOSListBalloon", typeof( GameObject ) ) );
            this.balloonBaseSprite = this.balloonRoot.transform.FindChild( "BaseSprite" );
            this.balloonBaseSpriteUI = this.balloonBaseSprite.GetComponent<UISprite>();
            this.balloonContentTextureUI = null;
            this.balloonContentSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthSprite" );
            this.balloonMarkerSpriteUI = balloonRootTransform.GetComponent<UISprite>();
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthLabel" );
            this.balloonNumberLabelUI = balloonRootTransform.GetComponent<UILabel>();
            this.balloonNumberLabelUI.color = FontColor.NormalWhite;
            this.balloonTimeBaseSprite = null;
            this.balloonTimeSprite = null;
            this.balloonTimeLabel = null;
            this.balloonTimeBaseSpriteUI = null;
            this.balloonTimeSpriteUI = null;
            this.balloonTimeLabelUI = null;
        }
        else if( this.balloonType == BALLOON_TYPE.GALLERY_LIST )
        {
            // Icon-only balloons reuse the challenge list prefab with a different base sprite; the
            // number widgets are switched off and their references left null.
            this.balloonRoot = NGUITools.AddChild( this.uiRoot, (GameObject)Resources.Load( "Quest/Condition/ChallengeListBalloon", typeof( GameObject ) ) );
            this.balloonBaseSprite = this.balloonRoot.transform.FindChild( "BaseSprite" );
            this.balloonBaseSpriteUI = this.balloonBaseSprite.GetComponent<UISprite>();
            this.balloonBaseSpriteUI.spriteName = "10_icon_irai_gallery";
            this.balloonContentTextureUI = null;
            this.balloonContentSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthSprite" );
            balloonRootTransform.gameObject.SetActive( false );
            this.balloonMarkerSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthLabel" );
            balloonRootTransform.gameObject.SetActive( false );
            this.balloonNumberLabelUI = null;
            this.balloonTimeBaseSprite = null;
            this.balloonTimeSprite = null;
            this.balloonTimeLabel = null;
            this.balloonTimeBaseSpriteUI = null;
            this.balloonTimeSpriteUI = null;
            this.balloonTimeLabelUI = null;
        }
        else if( this.balloonType == BALLOON_TYPE.BATTLE )
        {
            // Battle balloon keeps a monster sprite, a marker with a text label and the timer
            // widgets, all of them driven from Update.
            this.balloonRoot = NGUITools.AddChild( this.uiRoot, (GameObject)Resources.Load( "Quest/Condition/BattleBalloon", typeof( GameObject ) ) );
            this.balloonBaseSprite = this.balloonRoot.transform.FindChild( "BaseSprite" );
            this.balloonBaseSpriteUI = this.balloonBaseSprite.GetComponent<UISprite>();
            this.balloonContentTextureUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "MonsterSprite" );
            this.balloonContentSpriteUI = balloonRootTransform.GetComponent<UISprite>();
            balloonRootTransform = this.balloonRoot.transform.FindChild( "MarkerSprite" );
            this.balloonMarkerSpriteUI = balloonRootTransform.GetComponent<UISprite>();
            balloonRootTransform = this.balloonRoot.transform.FindChild( "MarkerLabel" );
            this.balloonNumberLabelUI = balloonRootTransform.GetComponent<UILabel>();
            this.balloonTimeBaseSprite = this.balloonRoot.transform.FindChild( "TimeBaseSprite" );
            this.balloonTimeBaseSpriteUI = this.balloonTimeBaseSprite.GetComponent<UISprite>();
            this.balloonTimeSprite = this.balloonRoot.transform.FindChild( "TimeSprite" );
            this.balloonTimeSpriteUI = this.balloonTimeSprite.GetComponent<UISprite>();
            this.balloonTimeLabel = this.balloonRoot.transform.FindChild( "TimeLabel" );
            this.balloonTimeLabelUI = this.balloonTimeLabel.GetComponent<UILabel>();
            this.balloonTimeLabelUI.color = FontColor.NormalWhite;
        }
        else if( this.balloonType == BALLOON_TYPE.G_MEDAL )
        {
            this.balloonRoot = NGUITools.AddChild( this.uiRoot, (GameObject)Resources.Load( "Quest/Condition/ChallengeListBalloon", typeof( GameObject ) ) );
            this.balloonBaseSprite = this.balloonRoot.transform.FindChild( "BaseSprite" );
            this.balloonBaseSpriteUI = this.balloonBaseSprite.GetComponent<UISprite>();
            this.balloonBaseSpriteUI.spriteName = "10_icon_irai_maskedg";
            this.balloonContentTextureUI = null;
            this.balloonContentSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthSprite" );
            balloonRootTransform.gameObject.SetActive( false );
            this.balloonMarkerSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthLabel" );
            balloonRootTransform.gameObject.SetActive( false );
            this.balloonNumberLabelUI = null;
            this.balloonTimeBaseSprite = null;
            this.balloonTimeSprite = null;
            this.balloonTimeLabel = null;
            this.balloonTimeBaseSpriteUI = null;
            this.balloonTimeSpriteUI = null;
            this.balloonTimeLabelUI = null;
        }
        else if( this.balloonType == BALLOON_TYPE.TIFANA_ENTRANCE )
        {
            this.balloonRoot = NGUITools.AddChild( this.uiRoot, (GameObject)Resources.Load( "Quest/Condition/ChallengeListBalloon", typeof( GameObject ) ) );
            this.balloonBaseSprite = this.balloonRoot.transform.FindChild( "BaseSprite" );
            this.balloonBaseSpriteUI = this.balloonBaseSprite.GetComponent<UISprite>();
            this.balloonBaseSpriteUI.spriteName = "10_icon_shop";
            this.balloonContentTextureUI = null;
            this.balloonContentSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthSprite" );
            balloonRootTransform.gameObject.SetActive( false );
            this.balloonMarkerSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthLabel" );
            balloonRootTransform.gameObject.SetActive( false );
            this.balloonNumberLabelUI = null;
            this.balloonTimeBaseSprite = null;
            this.balloonTimeSprite = null;
            this.balloonTimeLabel = null;
            this.balloonTimeBaseSpriteUI = null;
            this.balloonTimeSpriteUI = null;
            this.balloonTimeLabelUI = null;
        }
        else if( this.balloonType == BALLOON_TYPE.PAMELA_ENTRANCE )
        {
            this.balloonRoot = NGUITools.AddChild( this.uiRoot, (GameObject)Resources.Load( "Quest/Condition/ChallengeListBalloon", typeof( GameObject ) ) );
            this.balloonBaseSprite = this.balloonRoot.transform.FindChild( "BaseSprite" );
            this.balloonBaseSpriteUI = this.balloonBaseSprite.GetComponent<UISprite>();
            this.balloonBaseSpriteUI.spriteName = "10_icon_irai_pamela";
            this.balloonContentTextureUI = null;
            this.balloonContentSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthSprite" );
            balloonRootTransform.gameObject.SetActive( false );
            this.balloonMarkerSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthLabel" );
            balloonRootTransform.gameObject.SetActive( false );
            this.balloonNumberLabelUI = null;
            this.balloonTimeBaseSprite = null;
            this.balloonTimeSprite = null;
            this.balloonTimeLabel = null;
            this.balloonTimeBaseSpriteUI = null;
            this.balloonTimeSpriteUI = null;
            this.balloonTimeLabelUI = null;
        }
        else if( this.balloonType == BALLOON_TYPE.QP_ENTRANCE )
        {
            this.balloonRoot = NGUITools.AddChild( this.uiRoot, (GameObject)Resources.Load( "Quest/Condition/ChallengeListBalloon", typeof( GameObject ) ) );
            this.balloonBaseSprite = this.balloonRoot.transform.FindChild( "BaseSprite" );
            this.balloonBaseSpriteUI = this.balloonBaseSprite.GetComponent<UISprite>();
            this.balloonBaseSpriteUI.spriteName = "10_icon_irai_QP";
            this.balloonContentTextureUI = null;
            this.balloonContentSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthSprite" );
            balloonRootTransform.gameObject.SetActive( false );
            this.balloonMarkerSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "LengthLabel" );
            balloonRootTransform.gameObject.SetActive( false );
            this.balloonNumberLabelUI = null;
            this.balloonTimeBaseSprite = null;
            this.balloonTimeSprite = null;
            this.balloonTimeLabel = null;
            this.balloonTimeBaseSpriteUI = null;
            this.balloonTimeSpriteUI = null;
            this.balloonTimeLabelUI = null;
        }
        else
        {
            // REQUEST balloon: a texture for a face or item picture, a marker and timer widgets,
            // but no number label.
            this.balloonRoot = NGUITools.AddChild( this.uiRoot, (GameObject)Resources.Load( "Quest/Condition/ItemBalloon", typeof( GameObject ) ) );
            this.balloonBaseSprite = this.balloonRoot.transform.FindChild( "BaseSprite" );
            this.balloonBaseSpriteUI = this.balloonBaseSprite.GetComponent<UISprite>();
            balloonRootTransform = this.balloonRoot.transform.FindChild( "ItemTexture" );
            this.balloonContentTextureUI = balloonRootTransform.GetComponent<UITexture>();
            this.balloonContentSpriteUI = null;
            balloonRootTransform = this.balloonRoot.transform.FindChild( "MarkerSprite" );
            balloonRootTransform.gameObject.SetActive( false );
            // MarkerSprite is deactivated before its UISprite is cached, so UpdateRequest must
            // activate it to show a mark.
            this.balloonMarkerSpriteUI = balloonRootTransform.GetComponent<UISprite>();
            this.balloonNumberLabelUI = null;
            this.balloonTimeBaseSprite = this.balloonRoot.transform.FindChild( "TimeBaseSprite" );
            this.balloonTimeBaseSpriteUI = this.balloonTimeBaseSprite.GetComponent<UISprite>();
            this.balloonTimeSprite = this.balloonRoot.transform.FindChild( "TimeSprite" );
            this.balloonTimeSpriteUI = this.balloonTimeSprite.GetComponent<UISprite>();
            this.balloonTimeLabel = this.balloonRoot.transform.FindChild( "TimeLabel" );
            this.balloonTimeLabelUI = this.balloonTimeLabel.GetComponent<UILabel>();
            this.balloonTimeLabelUI.color = FontColor.NormalWhite;
        }

        // Every type starts hidden; a Set method, or Update for BATTLE, turns it on.
        this.balloonRoot.SetActive( false );
    }

    //! キャラクターIDを取得
    public override int GetCharacterID()
    {
        return (this.id);
    }

    //! バルーンの基本高さを変更
    protected void SetBalloonBaseHeight( float height )
    {
        // Takes effect on the next Update, where the height is multiplied by cameraSizeRate.
        this.balloonBaseHeight = height;
    }

    //! バルーンタイプを取得
    public BALLOON_TYPE GetBalloonType()
    {
        return (this.balloonType);
    }

    //! 数値を設定する
    public void SetNumber( int number )
    {
        // Only the two number-style types cached the marker and label; any other type asserts and
        // leaves the balloon unchanged.
        if( this.balloonType != BALLOON_TYPE.CHALLENGE_LIST && this.balloonType != BALLOON_TYPE.SOS_LIST )
        {
            Global.Assert( false );
            return;
        }

        // A number of 0 or below hides the marker and label but still shows the base balloon; for
        // example 3 shows "3" with its marker.
        this.balloonNumberLabelUI.text = number.ToString();
        this.balloonMarkerSpriteUI.gameObject.SetActive( number > 0 );
        this.balloonNumberLabelUI.gameObject.SetActive( number > 0 );

        this.balloonRoot.SetActive( true );
    }

    //! ギャラリーを設定する
    public void SetGallery()
    {
        // Gallery balloons carry no data, so this only checks the type and shows the balloon.
        if( this.balloonType != BALLOON_TYPE.GALLERY_LIST )
        {
            Global.Assert( false );
            return;
        }

        this.balloonRoot.SetActive( true );
    }

    //! バトルを設定する
    public void SetBattle()
    {
        if( this.balloonType != BALLOON_TYPE.BATTLE )
        {
            Global.Assert( false );
            return;
        }

        // Tally of fixed hunt entries per main color charge, using the COLOR_CHARGE value cast to
        // int as the index into six slots.
        int[] count = new int[6];
        // Counting starts at index 1. A null entry aborts the whole method with the balloon still
        // hidden, while an invalid color charge only skips that entry.
        for( int i = 1; i < CGameData.GetFixedHuntDataNum(); i++ )
        {
            CFixedHuntData data = CGameData.GetFixedHuntData( i );
            if( data == null )
            {
                Global.Assert( false );
                return;
            }

            CGameData.COLOR_CHARGE colorCharge = (CGameData.COLOR_CHARGE)data.mainColorCharge;
            if( !CGameData.IsColorChargeValid( colorCharge ) )
            {
                Global.Assert( false );
                continue;
            }

            count[(int)colorCharge] += 1;
        }

        CGameData.COLOR_CHARGE maxCountColorCharge = CGameData.COLOR_CHARGE.NONE;
        int maxCount = 0;
        // Picks the most frequent color. Only strictly smaller counts are skipped, so a tie goes
        // to the later index: counts {0,2,2,0,0,0} end on index 2, and all zeros end on index 5.
        for( int i = 0; i < 6; i++ )
        {
            if( count[i] < maxCount )
            {
                continue;
            }
            maxCountColorCharge = (CGameData.COLOR_CHARGE)i;
            maxCount = count[i];
        }

        // The content sprite is set only when Global.Assert returns true for this check; the root
        // is shown either way.
        if( Global.Assert( maxCountColorCharge != CGameData.COLOR_CHARGE.NONE ) )
        {
            this.balloonContentSpriteUI.spriteName = "03_icon_quest_class_9";
        }

        this.balloonRoot.SetActive( true );
    }

    //! Gメダルを設定する
    public void SetGMedal()
    {
        if( this.balloonType != BALLOON_TYPE.G_MEDAL )
        {
            Global.Assert( false );
            return;
        }

        // Visible exactly when the medal exchange store is available, otherwise hidden.
        this.balloonRoot.SetActive( TIFANA.CTifana.IsStoreAvailable( TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE ) );
    }

    //! ティファナ入口設定する
    public void SetTifanaEntrance()
    {
        if( this.balloonType != BALLOON_TYPE.TIFANA_ENTRANCE )
        {
            Global.Assert( false );
            return;
        }

        // Hidden outright while customer data 12 is in the HIDDEN building state; otherwise
        // visibility follows whether the Tifana store is available.
        if( CGameData.GetCustomerData( 12 ).GetState() == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN )
        {
            this.balloonRoot.SetActive( false );
        }
        else
        {
            this.balloonRoot.SetActive( TIFANA.CTifana.IsStoreAvailable( TIFANA.CTifana.STORE_TYPE.TIFANA ) );
        }
    }

    //! パメラ入口設定する
    public void SetPamelaEntrance()
    {
        if( this.balloonType != BALLOON_TYPE.PAMELA_ENTRANCE )
        {
            Global.Assert( false );
            return;
        }

        // Hidden outright while customer data 13 is in the HIDDEN building state; otherwise
        // visibility follows whether the Pamela store is available.
        if( CGameData.GetCustomerData( 13 ).GetState() == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN )
        {
            this.balloonRoot.SetActive( false );
        }
        else
        {
            this.balloonRoot.SetActive( TIFANA.CTifana.IsStoreAvailable( TIFANA.CTifana.STORE_TYPE.PAMELA ) );
        }
    }

    //! QP交換所入口設定する
    public void SetQpEntrance()
    {
        if( this.balloonType != BALLOON_TYPE.QP_ENTRANCE )
        {
            Global.Assert( false );
            return;
        }

        // Visible exactly when the QP exchange store is available.
        this.balloonRoot.SetActive( TIFANA.CTifana.IsStoreAvailable( TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE ) );
    }

    //! 依頼を取得する
    public CCustomerAvailableData GetRequest()
    {
        return (this.customerAvailableData);
    }

    //! 依頼を設定する
    public void SetRequest( CCustomerAvailableData customerAvailableData )
    {
        // Clearing first means a call with the wrong type, or with null, still leaves the balloon
        // hidden and no request stored.
        this.ClearRequest();

        if( this.balloonType != BALLOON_TYPE.REQUEST )
        {
            Global.Assert( false );
            return;
        }

        // The request is stored before the null check, so a null request ends here with the
        // balloon hidden.
        this.customerAvailableData = customerAvailableData;
        if( customerAvailableData == null )
        {
            return;
        }

        // The deliver entry decides the picture. Facility customers with a valid character and a
        // nonzero banner get a character face; all others get the requested item.
        CFixedDeliverData deliverData = CGameData.GetFixedDeliverData( customerAvailableData.GetDeliverID() );
        if( deliverData == null )
        {
            Global.Assert( false );
            return;
        }
        CFixedCustomerData customerData = CGameData.GetFixedCustomerData( deliverData.customerID );
        if( customerData != null &&
            customerData.category == CFixedCustomerData.CATEGORY.FACILITY &&
            CGameData.IsCharacterIDValid( customerData.characterID ) &&
            customerData.bannerID != 0 )
        {
            int charaId = customerData.characterID;
            // Character ids 12 and 13 are swapped to match the sex returned by GetHomSex: 12
            // becomes 13 for FEMALE, and 13 becomes 12 for MALE; other ids are used as they are.
            if( charaId == 12 )
            {
                if( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.FEMALE )
                {
                    charaId = 13;
                }
            }
            else if( charaId == 13 )
            {
                if( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.MALE )
                {
                    charaId = 12;
                }
            }
            
            CSingleton<CUICharaStlManager>.Instance.SetupTexture( this.balloonContentTextureUI, CUICharaStlManager.CALL_TYPE.FACE_138x138, charaId );
        }
        else
        {
            // If the item entry is missing, the method asserts and returns with the request stored
            // but the balloon still hidden.
            CFixedItemData itemData = CGameData.GetFixedItemData( deliverData.requestedItemID );
            if( itemData == null )
            {
                Global.Assert( false );
                return;
            }
            CSingleton<CUIItemStlManager>.Instance.SetupTexture( this.balloonContentTextureUI, itemData.stillID );
        }

        // UpdateRequest reads customerAvailableData, which is set and non-null at this point; it
        // picks the marker before the balloon is shown.
        this.UpdateRequest();
        this.balloonRoot.SetActive( true );
    }

    //! 依頼をクリアする
    public void ClearRequest()
    {
        // Drops the stored request and hides the balloon; afterwards GetRequest returns null, so
        // Update skips the timer.
        this.customerAvailableData = null;
        this.balloonRoot.SetActive( false );
    }

    //! 依頼を更新する
    public void UpdateRequest()
    {
        // Reads customerAvailableData without a null check, so it may be called only while a
        // request is set.
        CFixedDeliverData deliverData = CGameData.GetFixedDeliverData( this.customerAvailableData.GetDeliverID() );
        if( deliverData == null )
        {
            Global.Assert( false );
            this.balloonMarkerSpriteUI.gameObject.SetActive( false );
            return;
        }

        // A request that can already be fulfilled gets its own mark and skips the recipe search.
        if( CGameData.IsAchievableCustomerAvailableData( this.customerAvailableData ) )
        {
            balloonMarkerSpriteUI.spriteName = "10_mrk_tassei";
            this.balloonMarkerSpriteUI.gameObject.SetActive( true );
            return;
        }

        // Otherwise the first recipe that produces the requested item from an unlocked book
        // decides the mark: in the pot, makeable now, or neither. Later matches are not examined.
        int itemId = deliverData.requestedItemID;

        int num = CGameData.GetFixedRecipeDataNum();
        for( int fixedRecipeId = 0; fixedRecipeId < num; ++fixedRecipeId )
        {
            CFixedRecipeData recipeData = CGameData.GetFixedRecipeData( fixedRecipeId );
            if( recipeData == null )
            {
                // Missing recipe or book entries raise a warning and are skipped, and the search
                // goes on.
                Global.Warn();
                continue;
            }

            if( recipeData.itemID != itemId )
            {
                continue;
            }

            CRecipeBookData recipeBookData = CGameData.GetRecipeBookData( recipeData.bookID );
            if( recipeBookData == null )
            {
                Global.Warn();
                continue;
            }

            // Recipes from books not yet UNLOCKED are ignored, as if they did not exist.
            if( recipeBookData.GetState() < DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED )
            {
                continue;
            }

            if( MIX.CMix.IsInPot( fixedRecipeId ) )
            {
                this.balloonMarkerSpriteUI.spriteName = "10_mrk_chougouchuu";
            }
            else if( MIX.CMix.IsEnableMake( fixedRecipeId ) )
            {
                this.balloonMarkerSpriteUI.spriteName = "10_mrk_chougou";
            }
            else
            {
                this.balloonMarkerSpriteUI.spriteName = "10_mrk_fusoku";
            }

            // The chosen mark is shown and the search ends at this first usable recipe.
            this.balloonMarkerSpriteUI.gameObject.SetActive( true );
            return;
        }

        // ここに到達するのは制作条件を満たしているのにFixedRecipeが無い依頼
        this.balloonMarkerSpriteUI.gameObject.SetActive( false );
    }

    //! バルーンのゲームオブジェクトを取得する
    public GameObject GetBalloonObject()
    {
        return (this.balloonRoot);
    }

    // 時間文字列を返す
    private string GetRemainTimeString( TimeSpan timeSpan )
    {
        // Shows only the two largest units, the smaller zero-padded and the rest truncated: 1 day
        // 3 h 40 m gives 1日03時間, 2 h 5 m gives 2時間05分, 45 s gives 45秒, and zero gives 0秒.
        if( timeSpan.Days > 0 )
        {
            return timeSpan.Days + "日" + timeSpan.Hours.ToString( "00" ) + "時間";
        }
        if( timeSpan.Hours > 0 )
        {
            return timeSpan.Hours + "時間" + timeSpan.Minutes.ToString( "00" ) + "分";
        }
        if( timeSpan.Minutes > 0 )
        {
            return timeSpan.Minutes + "分" + timeSpan.Seconds.ToString( "00" ) + "秒";
        }
        return timeSpan.Seconds + "秒";
    }

    //! アップデート
    public override void Update( float cameraSizeRate, bool isNight )
    {
        // Base creature update runs before the balloon is placed.
        base.Update( cameraSizeRate, isNight );

        // Offset and scale follow the camera; for example a base height of 100 at cameraSizeRate
        // 0.5 puts the balloon 50 units up at scale 0.5.
        float deltaY = this.balloonBaseHeight * cameraSizeRate;
        Vector3 localScale = new Vector3( cameraSizeRate, cameraSizeRate, cameraSizeRate );
        // Depth comes from the map location; balloon widgets stack from baseDepth to baseDepth+3
        // so that their parts draw above the base.
        int baseDepth = CQuestCreatureUIDepth.GetDepth( this.location.x, this.location.y );

        // 依頼マークアニメーション
        float nomalizedTime = ( this.balloonAnimationCounter % 20 ) / 20f;
        // Pulses between 1.0 and 1.07 over 20 Update calls: counter 5 gives t 0.25 and scale 1.07,
        // and counter 15 gives t 0.75 and scale 1.0.
        float scaleRate = 1.035f + 0.035f * Mathf.Sin( nomalizedTime * 2.0f * Mathf.PI );
        // Reapplied every frame for every type, before the type-specific branches below.
        this.balloonBaseSprite.SetLocalScale( scaleRate );

        if( this.balloonType == BALLOON_TYPE.CHALLENGE_LIST || this.balloonType == BALLOON_TYPE.SOS_LIST )
        {
            // Number-style balloons sit centered, with the label two layers above the marker.
            this.balloonRoot.transform.SetLocalPosXY( 0f, deltaY );
            this.balloonRoot.transform.localScale = localScale;
            this.balloonBaseSpriteUI.depth = baseDepth;
            this.balloonMarkerSpriteUI.depth = baseDepth + 1;
            this.balloonNumberLabelUI.depth = baseDepth + 3;
        }
        else if( this.balloonType == BALLOON_TYPE.GALLERY_LIST || this.balloonType == BALLOON_TYPE.G_MEDAL )
        {
            this.balloonRoot.transform.SetLocalPosXY( 0f, deltaY );
            this.balloonRoot.transform.localScale = localScale;
            this.balloonBaseSpriteUI.depth = baseDepth;
        }
        else if( this.balloonType == BALLOON_TYPE.TIFANA_ENTRANCE )
        {
            // Entrance balloons use fixed horizontal offsets scaled by the camera; for example -70
            // at rate 0.5 becomes -35.
            this.balloonRoot.transform.SetLocalPosXY( -70f * cameraSizeRate, deltaY );
            this.balloonRoot.transform.localScale = localScale;
            this.balloonBaseSpriteUI.depth = baseDepth;
        }
        else if( this.balloonType == BALLOON_TYPE.PAMELA_ENTRANCE )
        {
            this.balloonRoot.transform.SetLocalPosXY( 35f * cameraSizeRate, deltaY );
            this.balloonRoot.transform.localScale = localScale;
            this.balloonBaseSpriteUI.depth = baseDepth;
        }
        else if( this.balloonType == BALLOON_TYPE.QP_ENTRANCE )
        {
            this.balloonRoot.transform.SetLocalPosXY( 0f, deltaY );
            this.balloonRoot.transform.localScale = localScale;
            this.balloonBaseSpriteUI.depth = baseDepth;
        }
        else if( this.balloonType == BALLOON_TYPE.BATTLE )
        {
            // Battle visibility is decided here each frame. The balloon shows with its timer while
            // a subjugate request runs, shows without the timer while its result is pending, and
            // is hidden otherwise.
            if( SubjugateRequestUtility.IsSubjugateRequest() )
            {
                this.balloonRoot.SetActive( true );

                this.balloonRoot.transform.SetLocalPosXY( -50f * cameraSizeRate, deltaY );
                this.balloonRoot.transform.localScale = localScale;
                this.balloonBaseSpriteUI.depth = baseDepth;
                this.balloonContentSpriteUI.depth = baseDepth + 1;
                this.balloonMarkerSpriteUI.spriteName = "02_base_event_open";
                this.balloonMarkerSpriteUI.depth = baseDepth + 2;
                // Width grows by 40 per character plus borders: a 5-character message gives a
                // marker width of 246 and a label width of 228.
                this.balloonMarkerSpriteUI.width = CMessageManager.GetMessage( MSG_ID.SYSTEM_HOLD_EVENT ).Length * 40 + 28 + 18; // メッセージの長さ ボーダーサイズ + バルーンボーダーサイズ
                this.balloonNumberLabelUI.text = CMessageManager.GetMessage( MSG_ID.SYSTEM_HOLD_EVENT );
                this.balloonNumberLabelUI.width = CMessageManager.GetMessage( MSG_ID.SYSTEM_HOLD_EVENT ).Length * 40 + 28;
                this.balloonNumberLabelUI.depth = baseDepth + 3;
                this.balloonTimeBaseSprite.gameObject.SetActive( true );
                this.balloonTimeBaseSpriteUI.depth = baseDepth + 2;
                this.balloonTimeSprite.gameObject.SetActive( true );
                this.balloonTimeSpriteUI.depth = baseDepth + 3;
                this.balloonTimeLabel.gameObject.SetActive( true );
                // Remaining time of the running request, formatted by GetRemainTimeString.
                this.balloonTimeLabelUI.text = GetRemainTimeString( SubjugateRequestUtility.GetSubjugateRequestRemain() );
                this.balloonTimeLabelUI.depth = baseDepth + 3;
            }
            else if( SubjugateRequestUtility.IsSubjugateRequestResult() )
            {
                this.balloonRoot.SetActive( true );

                this.balloonRoot.transform.SetLocalPosXY( -50f * cameraSizeRate, deltaY );
                this.balloonRoot.transform.localScale = localScale;
                this.balloonBaseSpriteUI.depth = baseDepth;
                this.balloonMarkerSpriteUI.spriteName = "02_base_event_close";
                this.balloonContentSpriteUI.depth = baseDepth + 1;
                this.balloonMarkerSpriteUI.depth = baseDepth + 2;
                this.balloonMarkerSpriteUI.width = CMessageManager.GetMessage( MSG_ID.SYSTEM_HOLD_EVENT_RESULT ).Length * 40 + 28 + 18; // メッセージの長さ ボーダーサイズ + バルーンボーダーサイズ
                this.balloonNumberLabelUI.text = CMessageManager.GetMessage( MSG_ID.SYSTEM_HOLD_EVENT_RESULT );
                this.balloonNumberLabelUI.width = CMessageManager.GetMessage( MSG_ID.SYSTEM_HOLD_EVENT_RESULT ).Length * 40 + 28;
                this.balloonNumberLabelUI.depth = baseDepth + 3;
                this.balloonTimeBaseSprite.gameObject.SetActive( false );
                this.balloonTimeSprite.gameObject.SetActive( false );
                this.balloonTimeLabel.gameObject.SetActive( false );
            }
            else
            {
                this.balloonRoot.SetActive( false );
            }
        }
        else
        {
            // Request balloons update only while a request is stored. Once the remaining time
            // drops below zero, the request is cleared and the balloon hidden.
            if( this.GetRequest() != null )
            {
                TimeSpan remainTimeSpan = CGameData.GetRemainTimeSpanCustomerAvailableData( this.customerAvailableData );
                if( remainTimeSpan.Ticks >= 0 )
                {
                    // Customer id 12 puts the balloon on the right at +30 and mirrors the base
                    // sprite by negating the scale set by the pulse earlier in this frame, so this
                    // step must stay after the pulse.
                    if( this.customerAvailableData != null && this.customerAvailableData.GetCustomerID() == 12 )
                    {
                        this.balloonRoot.transform.SetLocalPosXY( 30f * cameraSizeRate, deltaY );
                        // 右向き設定
                        this.balloonBaseSprite.SetLocalScaleX( -1.0f * this.balloonBaseSprite.localScale.x );
                    }
                    else
                    {
                        this.balloonRoot.transform.SetLocalPosXY( -50f * cameraSizeRate, deltaY );
                    }
                    this.balloonRoot.transform.localScale = localScale;
                    this.balloonBaseSpriteUI.depth = baseDepth;
                    this.balloonContentTextureUI.depth = baseDepth + 1;
                    this.balloonMarkerSpriteUI.depth = baseDepth + 2;
                    this.balloonTimeBaseSpriteUI.depth = baseDepth + 2;
                    this.balloonTimeSpriteUI.depth = baseDepth + 3;
                    this.balloonTimeLabelUI.text = GetRemainTimeString( remainTimeSpan );
                    this.balloonTimeLabelUI.depth = baseDepth + 3;
                }
                else
                {
                    this.ClearRequest();
                }
            }
        }

        // Advanced once per Update for every type, after the branches.
        ++this.balloonAnimationCounter;
    }

    //! 削除
    public override void Remove()
    {
        // The balloon is destroyed and its reference cleared before the base class removes the
        // creature, so no balloon method may run after Remove.
        NGUITools.Destroy( this.balloonRoot );
        this.balloonRoot = null;

        base.Remove();
    }
}
