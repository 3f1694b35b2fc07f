/*
 * Builds and runs one scrollable shop screen for four store kinds (TIFANA, MEDAL_EXCHANGE, PAMELA
 * and QP_EXCHANGE), chosen by the static store type that Create writes into TIFANA.CTifana and
 * that nearly every later method branches on. Create builds a cell per listed commodity from fixed
 * data, hides all parts and asks the server for stock; CB_SUCCESS passes that reply to SetList,
 * which shows, orders and animates the list and moves m_state to SELECT_ITEM. A click on a cell
 * records m_LastFocusID and walks a chain of balance, pouch-capacity and confirmation dialogs,
 * each of which sets m_state, until ExecuteBuy sends the purchase and CB_SUCCESS or CB_FAILURE
 * handles the answer. Update refreshes remaining-time labels every frame and, for three of the
 * store kinds, compares listing and discount windows against m_listLastUpdateTime to offer a
 * reload when the offer changes.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using MIX;

/// <summary>
/// Each cell's identity is the user id on its PurchaseButton child, which equals the commodity
/// index; sorting, lookups, tab filtering and the stock request all read the index back from that
/// button.
/// </summary>
public class CUITifanaItemList : CUIListRootV_Panel
{
	/// <summary>セットアップ用データ</summary>
	public class Description
	{
		/// <summary>
		/// Store kind this screen serves; Create copies it into the shared static store type before
		/// building anything.
		/// </summary>
		public TIFANA.CTifana.STORE_TYPE storeType;

		public Description( TIFANA.CTifana.STORE_TYPE _storeType )
		{
			storeType = _storeType;
		}
	}

	/// <summary>ＵＩパーツＩＤ</summary>
	enum PARTS
	{
		/// <summary>
		/// LIST, MSG, HEADER and LIST_BASE come first, then six tab-button slots at 4 to 9 (tab i
		/// sits at TAB_BTN_START + i), then the legal button holder at 10; loops up to PARTS.NUM
		/// walk all eleven entries of uiPartsList.
		/// </summary>
		LIST					= 0,	// リストパネル
		MSG						= 1,	// 主人のメッセージWindow
		HEADER					= 2,	// カテゴリヘッダー
		LIST_BASE				= 3,	// リストベース
		TAB_BTN_START			= 4,	// 売り場ボタン群の開始
		TAB_BTN_END				= 9,	// 売り場ボタン群の終了
		LEGAL					= 10,	// 取引法表記ボタン
		NUM						= 11,	// ＵＩパーツの数
	}

	/// <summary>ユーザーＩＤ</summary>
	enum USER_ID
	{
		/// <summary>
		/// Control ids are negative, so they never collide with commodity indices, which are zero
		/// or above and arrive as purchase-button user ids; TAB_START to TAB_END spans six ids
		/// (-993 to -988), one per TAB value, so a tab click maps back by subtracting TAB_START.
		/// </summary>
		RETURN					= -1000,// もどる
		OK						= -999, // OK
		CLEAR					= -998, // 何もしない
		YES						= -997, // Ｙｅｓ
		NO						= -996, // Ｎｏ
		HELP						= -995, // ヘルプ
		MIX							= -994,	// 複合画面へ
		TAB_START			= -993, // 売り場のタブ群の開始
		TAB_END				= -988, // 売り場のタブ群の終了
		LEGAL					= 50000,	// 取引法表記
		NUM							= 50001,	// ユーザーＩＤの数
	}

	///	<summary>タブ</summary>
	private enum TAB
	{
		/// <summary>
		/// The numeric value is the tab's position: it indexes tabSpriteName, tabAtlasName, the
		/// tab-button slots and the tab user ids, so reordering here moves all of them together.
		/// </summary>
		ALL		= 0,
		SPECIAL	= 1,	// 特殊
		MATERIAL,		// 素材
		SUPPLY,			// 使用・回復
		EQUIPMENT,		// 装備
		RECIPEBOOK,		// レシピ集
		NUM,
	}

	/// <summary>
	/// 管理状態
	/// </summary>
	private enum STATE
	{
		/// <summary>
		/// m_state decides which dialog an OK, YES or NO click belongs to in OnClick, and
		/// CHECK_AVAILABLE makes OnClick drop every click until the stock reply arrives.
		/// </summary>
		CHECK_AVAILABLE = 0,			// 取引リストの更新など
		SELECT_ITEM,					// アイテム選択
		SELECT_CHARACTER,				// キャラ選択(パートナー専用)
		DIALOG_PURCHASE_CONFIRM,		// 購入確認ダイアログ
		DIALOG_GEM_SHORTAGE,			// ジェム不足ダイアログ
		DIALOG_CONTAINER_OVER,			// ポーチパンパンになるよという確認ダイアログ
		DIALOG_RESULT,					// 取引終了ダイアログ
		DIALOG_ERROR,					// 商品数足りないみたいな
		DIALOG_RELOAD,					// 商品リスト更新確認用
		DIALOG_EFFECT_REMAIN,			// 効果が残っているのに重ね買いできないよ
		DIALOG_ATTENTION_RECIPE,		// レシピ集で注意喚起
		CONNECTING_SERVER,				// サーバー通信中
		INVALID,							// 無効な状態
	}

	/// <summary>
	/// サーバー接続状態
	/// </summary>
	private enum SERVER_STATE
	{
		/// <summary>
		/// Written only by CB_FAILURE: ERROR_CONNECTING makes the error dialog retry the last
		/// request, ERROR_CRITICAL sends the player back to the title.
		/// </summary>
		INVALID = 0,
		NONE,
		WAIT,
		SUCCESS,
		ERROR_CONNECTING,	// 通信エラー
		ERROR_CRITICAL,		// ゲーム続行不可なレベルのエラー
	}

    /// <summary>
    /// Sentinel end time used by UpdateLeftTime: a commodity whose end time equals it gets no
    /// remaining-time label.
    /// </summary>
    readonly System.DateTime s_invalidTime = new System.DateTime(2030, 1, 1);
	/// <summary>
	/// Commodity index being bought. OnClick treats a value above zero as a purchase under way and
	/// refuses a new pick, and the OK and NO handlers set it back to 0.
	/// </summary>
	int m_LastFocusID= 0;								//!< 最終フォーカス
	TAB m_TabID = TAB.ALL;								//!<選択中のタブのＩＤ
	STATE m_state;										//!< 管理状態
	/// <summary>
	/// Target state applied from Update once the character-select screen has finished animating;
	/// INVALID means nothing is pending, and while anything else is held OnClick ignores clicks
	/// except in an error dialog.
	/// </summary>
	STATE m_reserveState	= STATE.INVALID;			//!< 状態予約（ステート側でやりたいが別シーン遷移しちゃうのでUIで用意する）
	/// <summary>
	/// Filled from the character screen's selectID when OnClick closes that screen with RETURN.
	/// </summary>
	int m_SelectedCharaID		= 0;					//!< 最終選択したキャラ
	SERVER_STATE m_serverState	= SERVER_STATE.NONE;	//!< サーバ接続状態管理変数
    bool m_isLegalOpened = false;

	CUIMMPartySelectCharacter	m_charaSelect	= null;						//	パートナー選択用キャラクター選択画面
	CUIMainHeader				m_charaHeader	= null;						// キャラクター選択画面
	CUIUtl.CUIMsgDialogYesNo	m_dialogYesNo	= new CUIUtl.CUIMsgDialogYesNo();	//	Ｙｅｓｎｏダイアログ
	CUIUtl.CUIMsgDialogOK		m_dialogOK		= new CUIUtl.CUIMsgDialogOK();		//	ＯＫダイアログ
	CUIUtl.CUIMsgDialog3		m_dialog3		= new CUIUtl.CUIMsgDialog3();		//	３ボタンダイアログ
	/// <summary>
	/// Container ids of the medals last sent for a MEDAL_EXCHANGE purchase. ExecuteBuy refills it
	/// on every send so a retry after a connection error pays with the same medals, and CB_SUCCESS
	/// empties it while deleting those medals from the pouch.
	/// </summary>
	Queue<ulong>				m_queueMedalSend= new Queue<ulong>();

    /// <summary>
    /// End times of the timed effects, refreshed from every successful server reply in CB_SUCCESS
    /// and read through GetEffectEndTime; INVALID_DATE_TIME means no end time is known, which
    /// EffectRemains treats as no running effect.
    /// </summary>
    DateTime m_ExpBoostEnd		= STimeStamp.INVALID_DATE_TIME;		//!< 経験値ブーストがいつ終わるか
    DateTime m_LPDiscountEnd	= STimeStamp.INVALID_DATE_TIME;		//!< リミットポイント最大値変更抑制がいつ終わるか
    DateTime m_QualityUpEnd		= STimeStamp.INVALID_DATE_TIME;		//!< 品質改善率アップがいつ終わるか

    /// <summary>
    /// Time each fixed-data entry was last checked for listing changes, indexed by commodity index.
    /// SetList fills it with the load time; Update compares it with the current time to find
    /// listing and discount starts and ends.
    /// </summary>
    List<DateTime>	m_listLastUpdateTime = new List<DateTime>();	//!< 最後に売り場の掲載期間を精査した時間
    /// <summary>
    /// Medal container ids the player holds, built lazily by UpdateMedalNum on first use;
    /// ExecuteBuy dequeues from it, so its count is the medal balance this screen shows and checks
    /// against.
    /// </summary>
    Queue< ulong >	m_queueMedalContainer;							//!< メダルを持ってるポーチ
    /// <summary>
    /// Round-robin cursor for Update's one-entry-per-frame listing check; it wraps to 0 at the
    /// store's fixed-data count.
    /// </summary>
    int				m_nLastCheckId		=	0;								//!< 在庫を更新する時に最後に見た売り物インデックス

	/// <summary>タブのスプライト名</summary>
	readonly string[] tabSpriteName		=
	{
		"90_btn_list_all_0",
		"90_btn_list_tokusyu_0",
		"90_btn_list_sozai_0",
		"90_btn_list_shiyou_0",
		"90_btn_list_soubi_0",
		"90_btn_list_recipe_0",
	};

	/// <summary>
	/// Atlas path for each tab's sprite, paired by index with tabSpriteName; both arrays need
	/// TAB.NUM entries because Create indexes them with every tab value.
	/// </summary>
	readonly string[] tabAtlasName =
	{
		"UI/Atlas/Common/atlasCommon",
		"UI/Atlas/MainMenu/atlasMMShop",
		"UI/Atlas/Common/atlasCommon",
		"UI/Atlas/Common/atlasCommon",
		"UI/Atlas/MainMenu/atlasMMShop",
		"UI/Atlas/MainMenu/atlasMMShop",
	};

	/// <summary>
	/// Tab buttons are laid out left to right from c_fTabBtnXStart at c_fTabBtnY, one button width
	/// apart, with hidden tabs closed up by Reposition.
	/// </summary>
	readonly float c_fTabBtnWidth = 168.0f;
	readonly float c_fTabBtnHeight = 102.0f;
	readonly float c_fTabBtnXStart = -420.0f;
	readonly float c_fTabBtnY = 333.0f;

	#region 作成予約

	/// <summary>
	///　作成
	/// </summary>
	public void Create( Description description )
	{
		// The store type must be set first, because cell building, layout, header text, messages
		// and the server request all branch on this static value.
		TIFANA.CTifana.StoreType = description.storeType;

		List<GameObject> listItemObject = new List<GameObject>();
		// Cells come from fixed data filtered by listing period; for TIFANA the legal window is
		// appended after them, and several later loops rely on that entry being the last one.
		CreateItemObjectList( listItemObject );
		if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
			listItemObject = SetupLegalWindow( listItemObject );

		// MEDAL_EXCHANGE places the list at y -228 with height 858; the other stores use y -191.5
		// and height 931.
		float fY		= (TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE)? -228.0f : -191.5f;
		float fHeight	= (TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE)? 858.0f : 931.0f ;
		CUIListRootV_Panel.Description Desc	= ( new CUIListRootV_Panel.Description( listItemObject )	)
													.Position( 0, fY )
													.Size( 900.0f, fHeight )
													.ItemPadding( 0.0f, 8.0f )
													.MaxPerLine( 1 );
		// The base list Create takes the cells; from here on itemList holds them in the sorted
		// order CreateItemObjectList produced.
		Create( Desc );
		CUIUtl.AdjustDepthWidget( scrollbar, 3 );


		// ヘッダ
		CUIMainHeader uiHeader	= uiPartsList[ (int)PARTS.HEADER ].GetComponent< CUIMainHeader >();
		string strHeader		= string.Empty;
		// Header text per store type; an unlisted type leaves the header empty.
		switch( TIFANA.CTifana.StoreType )
		{
			case TIFANA.CTifana.STORE_TYPE.TIFANA:			strHeader	= "ティファナの店";		break;
			case TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE:	strHeader	= "Ｇのメダル交換";		break;
			case TIFANA.CTifana.STORE_TYPE.PAMELA:			strHeader	= "パメラ屋さん";			break;
			case TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE:		strHeader	= "QP引換所";				break;
		}

		CUIMainHeader.Description headerDesc	= new CUIMainHeader.Description( strHeader )
			.DisableAutoAnimIn()
			.AddReturn( CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.RETURN )
			.SetPosition( new UnityEngine.Vector3( 0, 746.0f ) );
		uiHeader.Create( headerDesc );

		// 店主のメッセージ
		GameObject msgUI			= uiPartsList[(int)PARTS.MSG];
		Transform msgFaceFlip	= msgUI.transform.FindChild("Flip").FindChild("Face");
		UITexture msgFace		= msgFaceFlip.GetComponent< UITexture >();
		UISprite msgFaceSprite	= msgFaceFlip.GetComponent< UISprite >();

		// MEDAL_EXCHANGE shows the sprite face and hides the texture face; the other three load a
		// face texture by a fixed character number and hide the sprite, each with its own greeting
		// message.
		if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
		{
			msgFaceSprite.enabled	= true;
			msgFace.enabled			= false;

			UILabel label			= msgUI.transform.FindChild("Label").GetComponent<UILabel>();
			label.text				= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_NAR );
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA )
		{
			CSingleton< CUICharaStlManager >.Instance.SetupTexture( msgFace, CUICharaStlManager.CALL_TYPE.FACE_352x334, 16 );
			msgFaceSprite.enabled	= false;
			msgFace.enabled			= true;
			
			UILabel label			= msgUI.transform.FindChild("Label").GetComponent<UILabel>();
			label.text				= CMessageManager.GetMessage( MSG_ID.SYSTEM_PAMERAS_NAR );
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
		{
			CSingleton< CUICharaStlManager >.Instance.SetupTexture( msgFace, CUICharaStlManager.CALL_TYPE.FACE_352x334, 10 );
			msgFaceSprite.enabled	= false;
			msgFace.enabled			= true;

			UILabel label			= msgUI.transform.FindChild("Label").GetComponent<UILabel>();
			label.text				= CMessageManager.GetMessage( MSG_ID.SYSTEM_QPS_NAR );
		}
		else
		{
			CSingleton< CUICharaStlManager >.Instance.SetupTexture( msgFace, CUICharaStlManager.CALL_TYPE.FACE_352x334, 15 );
			msgFaceSprite.enabled	= false;
			msgFace.enabled			= true;

			UILabel label			= msgUI.transform.FindChild("Label").GetComponent<UILabel>();
			label.text				= CMessageManager.GetMessage( MSG_ID.SYSTEM_TIFANAS_NAR );
		}
		msgUI.transform.SetLocalPosY( 568.5f );
		// The message window is placed and left hidden; ExecuteAnimIn activates it with the other
		// parts.
		msgUI.SetActive( false );

		// メダル情報
		GameObject objMedalInfo		= uiPartsList[(int)PARTS.LIST_BASE].transform.FindChild("MedalInfo").gameObject;
		// Only MEDAL_EXCHANGE shows the medal balance; UpdateMedalNum also builds the medal queue
		// and disables buttons the player cannot afford.
		if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
		{
			// メダル所持数
			UpdateMedalNum();
		}
		else
		{
			objMedalInfo.SetActive( false );
		}

		// タブボタン
		for( int i = 0 ; i < (int)TAB.NUM ; ++i )
		{
			// Each tab button gets its atlas and sprite by tab index, starts selected only for the
			// current m_TabID, and reports TAB_START + i to OnClick; e.g. tab 3 (SUPPLY) reports
			// -990.
			GameObject objButton		= uiPartsList[(int)PARTS.TAB_BTN_START + i];
			CUIMenuButtonController cls	= objButton.GetComponent< CUIMenuButtonController >();
			cls.SetState( (int)m_TabID == i? CUIMenuButtonController.STATE.SELECTED : CUIMenuButtonController.STATE.NORMAL );
			cls.SetBaseSprite( CSingleton< CUIAtlasManager >.Instance.GetAtlas( tabAtlasName[i] ), tabSpriteName[i], UIBasicSprite.Type.Simple );
			cls.AdjustDepthWidget(2);
			cls.SetSize( c_fTabBtnWidth, c_fTabBtnHeight );
			cls.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.TAB_START + i );
		}

		// サーバの応答が来るまで非表示
		foreach( GameObject obj in uiPartsList )
			obj.SetActive( false );

		// All parts stay hidden until SetList runs on the stock reply. With no cells the request
		// is skipped; an empty build has already opened the closing dialog inside
		// CreateItemObjectList.
		if( itemList.Count > 0 )
			SendAvailabilityCheckRequest();
	}

	/// <summary>
	/// 取引リスト作成
	/// </summary>
	/// <param name="itemObjectList"></param>
	private void CreateItemObjectList( List<GameObject> itemObjectList )
	{
		// Builds one cell per commodity index of the current store that is inside its listing
		// period, fills item or recipe info, price, a purchase button, highlight, stock count and
		// remaining time, then sorts the cells into itemObjectList.
		GameObject lstPrefab	= Resources.Load( "UI/MainMenu/TifanaStore/ItemListCell" ) as GameObject;

		// An unknown store type leaves the count at 0, so no cell is built and the closing dialog
		// opens at the end.
		int nItemNum = 0;
		switch( TIFANA.CTifana.StoreType )
		{
			case TIFANA.CTifana.STORE_TYPE.TIFANA:			nItemNum = CGameData.GetFixedGeneralStoreDataNum();	break;
			case TIFANA.CTifana.STORE_TYPE.PAMELA:			nItemNum = CGameData.GetFixedPamelaShopDataNum();	break;
			case TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE:	nItemNum = CGameData.GetFixedExchangeDataNum();		break;
			case TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE:		nItemNum = CGameData.GetFixedQpExchangeDataNum();	break;
			default:																													break;
		}

		for( int i = 0 ; i < nItemNum ; ++i )
		{
			// 掲載期間外はスキップ
			if( !isAvailable(i) )
				continue;

			// The loop index, not the cell's position in the list, is the commodity index; it
			// becomes the purchase button's user id below and survives the sort.
			GameObject item			= Instantiate( lstPrefab ) as GameObject;
			CUIUtl.ChangeLayerAllChildren( item, "UINormal" );
			int commodityIndex		= i;
			// Recipe books and items use different child panels of the same prefab; the unused
			// panel is hidden.
			if( TIFANA.CTifana.IsRecipe( commodityIndex ) == true )
			{
				item.transform.FindChild("ItemInfo").gameObject.SetActive( false );
				SetRecipeInfo( item.transform.FindChild("RecipeBookInfo").gameObject, commodityIndex );
			}
			else
			{
				item.transform.FindChild("RecipeBookInfo").gameObject.SetActive( false );
				SetItemInfo( item.transform.FindChild("ItemInfo").gameObject, commodityIndex );
			}

			// 売り場ごとの価格表示
			if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
			{
				// MEDAL_EXCHANGE: medal icon and the normal price in the Price label, with the
				// point label hidden.
				item.transform.FindChild("PriceCaption1").gameObject.SetActive( false );

				UISprite spriteIcon		= item.transform.FindChild("icon_currency").GetComponent<UISprite>();
				UIAtlas iconSprite		= CSingleton< CUIAtlasManager >.Instance.GetAtlas( "UI/Atlas/MainMenu/atlasMMShop2" );
				spriteIcon.atlas		= iconSprite;
				spriteIcon.spriteName	= "08_G_medal";

				item.transform.FindChild("PricePoint").gameObject.SetActive( false );
				CMix.SetUILabelNum( item, "Price", (int)TIFANA.CTifana.GetItemPrice( commodityIndex ) );
			}
			else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA )
			{
                // PAMELA: the price comes from the PAMELA price lookup into the PricePoint label,
                // the Price label and second caption are hidden, and the icon and first caption
                // are shifted left.
                item.transform.FindChild("PriceCaption1").gameObject.SetActive(false);

                UISprite spriteIcon = item.transform.FindChild("icon_currency").GetComponent<UISprite>();
                UIAtlas iconSprite = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon2");
                spriteIcon.atlas = iconSprite;
                spriteIcon.spriteName = "90_icon_pp_l";

                item.transform.FindChild("PricePoint").gameObject.SetActive(true);
                CMix.SetUILabelNum(item, "PricePoint", TIFANA.CTifana.GetItemPricePamela(commodityIndex));

                item.transform.FindChild("Price").gameObject.SetActive(false);
                item.transform.FindChild("PriceCaption2").gameObject.SetActive(false);

				// 割引時はＧのマークが２つになるので対策
				item.transform.FindChild( "icon_currency" ).SetPosX( -60.0f );
				item.transform.FindChild( "PriceCaption1" ).SetPosX( -172.0f );
			}
			else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
			{
				// QP_EXCHANGE uses the PAMELA layout with the QP icon and the QP price lookup.
				item.transform.FindChild("PriceCaption1").gameObject.SetActive(false);

				UISprite spriteIcon = item.transform.FindChild("icon_currency").GetComponent<UISprite>();
				UIAtlas iconSprite = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon2");
				spriteIcon.atlas = iconSprite;
				spriteIcon.spriteName = "90_icon_qp_l";

				item.transform.FindChild("PricePoint").gameObject.SetActive(true);
				CMix.SetUILabelNum(item, "PricePoint", TIFANA.CTifana.GetItemPriceQP(commodityIndex));

				item.transform.FindChild("Price").gameObject.SetActive(false);
				item.transform.FindChild("PriceCaption2").gameObject.SetActive(false);

				item.transform.FindChild( "icon_currency" ).SetPosX( -60.0f );
				item.transform.FindChild( "PriceCaption1" ).SetPosX( -172.0f );
			}
			else
			{
                // TIFANA: plain Price label with the normal price; SetList rewrites it once the
                // server reports a discount.
                item.transform.FindChild("PricePoint").gameObject.SetActive(false);

				CMix.SetUILabelNum( item, "Price", (int)TIFANA.CTifana.GetItemPrice( commodityIndex ) );
			}

			// 購入ボタン設定
			GameObject objBuyBtnPrefab	= CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/MainMenu/MenuButton" ) as GameObject;
			// The purchase button is a separate prefab instance parented under the cell and
			// renamed, so later code finds it by the name PurchaseButton.
			GameObject objBuyBtn		= Instantiate( objBuyBtnPrefab ) as GameObject;
			objBuyBtn.name				= "PurchaseButton";
			CUIUtl.SetChild( objBuyBtn, item );

			CUIMenuButtonController cls	= objBuyBtn.GetComponent< CUIMenuButtonController >();
			// The button's click reports through its own CUIOnClick, which this class reads back
			// from "PurchaseButton" (as the prefab holds it: a no-op there).
			cls.onClick					= objBuyBtn.GetComponent< CUIOnClick >();
			cls.SetPosition( 317, -119.0f );
			cls.SetSizeBase( 160.0f, 96.0f );
			// User id equals the commodity index, so a click reaches OnClick with the index and
			// the sort below can read it back.
			cls.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, commodityIndex );
			cls.SetActiveBaseSprite( true );
			cls.AdjustDepthWidget(4);
			// The three exchange-style stores get the exchange button sprite; TIFANA gets the
			// purchase button sprite.
			if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE ||
			    TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA ||
			    TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
			{
				UIAtlas atlasShop = CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/MainMenu/atlasMMShop2" );
				cls.SetBaseSprite( atlasShop, "08_btn_exchange_0", UIBasicSprite.Type.Simple );
			}
			else
			{
				UIAtlas atlasShop = CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/MainMenu/atlasMMShop" );
				cls.SetBaseSprite( atlasShop, "08_btn_kounyuu_0", UIBasicSprite.Type.Simple );
			}

			// ハイライト
			GameObject objHighLight	= item.transform.FindChild("HighLight").gameObject;
			// The highlight here is judged from local data (IsImpact with false); for TIFANA
			// SetList judges it again with the server's discount flag.
			objHighLight.SetActive( TIFANA.CTifana.IsImpact( i ,false ) );

			// 残りの数の初期化
			UpdateLeftNum( i, item );

			// 全部色を強制指定
			UILabel[] labels		= item.GetComponentsInChildren< UILabel >();
			foreach( UILabel l in labels )
			{
				if( l != null )
				{
					l.color			= FontColor.Normal;
				}
			}

			// 残り時間の更新
			UpdateLeftTime( i, item );

			// ソート用にリストに追加
			itemObjectList.Add( item );
		}

		// ソート(昇順)
		Comparison< GameObject > sortFunc	= (obj1, obj2) =>
		{
			// Sort key is GetSortPriority ascending, ties broken by commodity index; e.g. indices
			// 7 and 3 with equal priority end up as 3 then 7.
			int NDX1	= obj1.transform.FindChild("PurchaseButton").GetComponent< CUIOnClick >().userId;
			int NDX2	= obj2.transform.FindChild("PurchaseButton").GetComponent< CUIOnClick >().userId;
			int nDiff	= TIFANA.CTifana.GetSortPriority(NDX1) - TIFANA.CTifana.GetSortPriority(NDX2);
			return nDiff == 0? NDX1 - NDX2: nDiff;
		};
		itemObjectList.Sort( sortFunc );

		// No commodity inside its listing period means the store has nothing to offer now, so the
		// closing dialog opens.
		if( itemObjectList.Count <= 0 )
		{
			OpenClosingTimeDialog();
		}
	}

	/// <summary>
	/// 取引リストをサーバから戻ってきた商品一覧で構築する
	/// </summary>
	/// <param name="sRecv"></param>
	private void SetList( S_RECV_TIFANA_STORE_DATA sRecv )
	{
		// Rebuilds itemList from the stock reply, whose CONTAINER_ID_PURCHASE[i] answers for
		// itemList[i] in the order SendAvailabilityCheckRequest sent; highlighted cells go first
		// and the others keep their sorted order behind them.
		List<GameObject> listItem		= new List<GameObject>();	// 品切れでないモノ
		List<GameObject> listHighLight	= new List<GameObject>();	// 品切れでないモノ(ハイライト付き)

		for( int i = 0 ; i < sRecv.CONTAINER_ID_PURCHASE.Length ; ++i )
		{
			// "0" marks a commodity the server will not sell now; the cell is hidden and left out
			// of the rebuilt list.
			if( sRecv.CONTAINER_ID_PURCHASE[i] == "0" )
			{
				itemList[i].SetActive( false );
			}
			else
			{
				itemList[i].SetActive( true );
				if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
				{
					// The last slot of a TIFANA reply belongs to the legal window, which has no
					// purchase button; it goes into the plain list so it stays last.
					if( i == sRecv.CONTAINER_ID_PURCHASE.Length - 1 )
					{
						listItem.Add( itemList[i] );
					}
					else
					{
						// "2" means the server has the commodity on discount; the flag is stored
						// before price and highlight are read back so both reflect it.
						bool bSale							= (sRecv.CONTAINER_ID_PURCHASE[i] == "2");						// 割引中かどうか
						CUIOnClick uiOnClick				= itemList[i].transform.FindChild("PurchaseButton").GetComponent< CUIOnClick >();
						TIFANA.CTifana.SetServerBurgainFlag( uiOnClick.userId, bSale );																	// サーバから届いた割引フラグ適用
						CMix.SetUILabelNum( itemList[i], "Price", (int)TIFANA.CTifana.GetItemPrice( uiOnClick.userId ) );									// 表示金額更新
						// ハイライト表記切り替え
						if( TIFANA.CTifana.IsImpact( uiOnClick.userId, true ) == true )
						{
							itemList[i].transform.FindChild("HighLight").gameObject.SetActive( true );
							listHighLight.Add( itemList[i] );
						}
						else
						{
							itemList[i].transform.FindChild("HighLight").gameObject.SetActive( false );
							listItem.Add( itemList[i] );
						}

					}
				}
				else
				{
					listItem.Add( itemList[i] );
				}
			}
		}
		// itemList is emptied and refilled highlighted-first; e.g. cells A, B (highlighted), C
		// become B, A, C.
		itemList.Clear();
		int nHightLightNum	= listItem.Count;
		for( int i = 0, n = listHighLight.Count ; i < n ; ++i )
		{
			itemList.Add( listHighLight[i] );
		}
		for( int i = 0 ; i < nHightLightNum ; ++i )
		{
			itemList.Add( listItem[i] );
		}

		foreach( GameObject item in itemList )
		{
			// Each kept cell is added back to the base list and activated, ready for the layout
			// below.
			AddItem( item );
			NGUITools.SetActive(item, true);
		}

		// Nothing left in stock: the closing dialog opens and the list is never shown.
		if( itemList.Count == 0 )
		{
			OpenClosingTimeDialog();
			return;
		}

		// Reposition sets the tab buttons and filters cells for m_TabID before the list scrolls to
		// the top and animates in.
		uiPartsList[ (int)PARTS.LIST ].SetActive( true );
		Reposition();
		SetScrollbarValue(0);

		if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
		{
			UpdateMedalNum();
		}

		ExecuteAnimIn();

		// ロードが完了したら更新時刻を現在に設定する
		DateTime currentTime	= CGameData.GetCurrentTime();
		int nNum				= 0;
		if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
		{
			nNum				= CGameData.GetFixedExchangeDataNum();
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
		{
			nNum				= CGameData.GetFixedGeneralStoreDataNum();
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA )
		{
			nNum				= CGameData.GetFixedPamelaShopDataNum();
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
		{
			nNum				= CGameData.GetFixedQpExchangeDataNum();
		}
		else
		{
			// Unknown store type asserts and falls back to 100 entries so Update can still index
			// the list.
			Debug.Log( "invalid StoreType: " + TIFANA.CTifana.StoreType );
			Global.Assert( false );
			nNum				= 100;
		}

		m_listLastUpdateTime.Clear();
		// The <= bound adds nNum + 1 entries, one more than the fixed-data count.
		for( int i = 0 ; i <= nNum ; ++i )
		{
			m_listLastUpdateTime.Add( currentTime );
		}

		// Item clicks and Update's listing checks are only active from this point.
		m_state					= STATE.SELECT_ITEM;
	}

	#endregion

	/// <summary>
	/// リストの並び替え
	/// </summary>
	protected void Reposition()
	{
		// Works out, for every tab, which cells belong to it, hides buttons of empty tabs and
		// closes up the rest, falls back to ALL when the current tab is empty, then shows only the
		// current tab's cells before the base layout runs.
		List< bool >[] AvailabilityList	= new List<bool>[(int)TAB.NUM];	// 各タブが表示される可能性があるかのリスト
		bool[] AvailabirityTable= new bool[(int)TAB.NUM];	// 各タブが表示される可能性があるか

		// For TIFANA the last cell is the legal window, which CreateAvailabilityList marks true
		// for every tab; the offset keeps it from making a tab look non-empty.
		int nOffset				= (TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA)? 1 : 0;
		// まず表示物表
		for( int i = 0 ; i < (int)TAB.NUM ; ++i )
		{
			AvailabilityList[i]		=	CreateAvailabilityList( (TAB)i, itemList );
			AvailabirityTable[i]	=	false;

			for( int j = 0 ; j < AvailabilityList[i].Count - nOffset; ++j )
			{
				if( AvailabilityList[i][j] )
				{
					AvailabirityTable[i] = true;
					break;
				}
			}
		}

		// An empty current tab (for instance after its last recipe book sold out) falls back to
		// ALL.
		if( !AvailabirityTable[(int)m_TabID] )
		{
			Global.Warn( "表示しようとしたタブに景品が１つも無い...\n(レシピ集の最後の１つ買った後の並べなおしなら正常です)" );
			Debug.Log( "表示物が無いので全表示に戻します" );
			m_TabID	= TAB.ALL;
		}

		// ボタン
		int nYlen				= (int)USER_ID.TAB_END - (int)USER_ID.TAB_START + 1;
		int NDXoffset			= 0;
		for( int i = 0 ; i < nYlen ; ++i )
		{
			GameObject objButton	= uiPartsList[ (int)PARTS.TAB_BTN_START + i ];
			bool bDisplay			= AvailabirityTable[i];

			objButton.SetActive( bDisplay );
			if( bDisplay )
			{
				CUIMenuButtonController cls	= objButton.GetComponent< CUIMenuButtonController >();
				cls.SetPosition( c_fTabBtnXStart + c_fTabBtnWidth * (i - NDXoffset) , c_fTabBtnY );
				cls.SetState( (int)m_TabID == i? CUIMenuButtonController.STATE.SELECTED : CUIMenuButtonController.STATE.NORMAL );
			}
			else
			{
				++NDXoffset;
			}
		}

		// ALL shows every cell; any other tab shows cell i only when that tab's flag list is true
		// at i, which needs exactly one flag per cell.
		if( m_TabID == TAB.ALL )
		{
			foreach( GameObject uiItem in itemList )
				uiItem.SetActive( true );
		}
		else
		{
			List<bool> tabList	= AvailabilityList[ (int)m_TabID ];
			int nTabNum			= itemList.Count;
			Global.Assert( tabList.Count == nTabNum );

			// リストに応じて表示を
			for( int i = 0 ; i < nTabNum ; ++i )
			{
				GameObject uiItem	= itemList[i];
				uiItem.SetActive( tabList[i] );
			}

		}

		// リストの表示物を再計算
		base.Reposition();
	}

	#region 表示部分作成
	//-------------------------------------------------------------------
	/// <summary>
	/// アイテムビューアー部分設定
	/// </summary>
	private void SetItemInfo( GameObject obj, int commodityIndex )
	{
		// Fills a cell's item panel: count, level or quality, category and character for
		// equipment, name, still image, property names and description. Missing master data for
		// the item id asserts and leaves the panel as it was.
		Global.Assert( TIFANA.CTifana.IsRecipe( commodityIndex ) == false );

		CFixedItemData fixedItemData		= CGameData.GetFixedItemData( TIFANA.CTifana.GetItemId( commodityIndex ) );
		if( fixedItemData == null )
		{
			Global.Assert( fixedItemData != null );
			return;
		}

		obj.SetActive( true );

		CMix.SetUILabelNum( obj, "Num", (int)TIFANA.CTifana.GetItemNum( commodityIndex ) );

		// === 装備品なのか消費アイテムなのかで画面構成を変える
		if( CMix.IsEquipItem( TIFANA.CTifana.GetItemId( commodityIndex ) ) == true )
		{
			// Equipment shows a level built from digit sprites instead of the quality label.
			CFixedItemData equipItemFixedData	= CGameData.GetFixedItemData( TIFANA.CTifana.GetItemId( commodityIndex ) );
			// === 品質はLv表示
			obj.transform.FindChild("Quality").gameObject.SetActive( false );
			obj.transform.FindChild("QualityCaption").gameObject.SetActive( false );
			int nQuarity	= -1;		// Lvの表記数字
			bool bMax		= false;	// MAXかどうか
			obj.transform.FindChild("SprLv").GetComponent<UISprite>().spriteName = "90_font_lv";
			// Stored quality is zero-based and shown one-based; a stored value at or above the
			// item's max level shows the MAX sprite instead of digits.
			nQuarity		= TIFANA.CTifana.GetItemQuality( commodityIndex );
			bMax			= ( nQuarity >= CGameData.GetItemMaxLevel(equipItemFixedData) );
			++nQuarity;		// 内部は零オリジンで表示は1オリジンのため。

			if( bMax == true )
			{
				obj.transform.FindChild("SprLvMax").gameObject.SetActive( true );
				obj.transform.FindChild("SprLv").gameObject.SetActive( false );
				obj.transform.FindChild("SprNum0").gameObject.SetActive( false );
				obj.transform.FindChild("SprNum1").gameObject.SetActive( false );
				obj.transform.FindChild("SprNum2").gameObject.SetActive( false );
			}
			else
			{
				if( nQuarity == -1 )
				{
					obj.transform.FindChild("SprLvMax").gameObject.SetActive( false );
					obj.transform.FindChild("SprLv").gameObject.SetActive( false );
					obj.transform.FindChild("SprNum0").gameObject.SetActive( false );
					obj.transform.FindChild("SprNum1").gameObject.SetActive( false );
					obj.transform.FindChild("SprNum2").gameObject.SetActive( false );
				}
				else
				{
					obj.transform.FindChild("SprLvMax").gameObject.SetActive( false );
					obj.transform.FindChild("SprLv").gameObject.SetActive( true );
					obj.transform.FindChild("SprNum0").gameObject.SetActive( true );
					obj.transform.FindChild("SprNum1").gameObject.SetActive( nQuarity >= 10 );
					obj.transform.FindChild("SprNum2").gameObject.SetActive( nQuarity >= 100 );
					// Digits are split into ones, tens and hundreds sprites, higher digits shown
					// only when needed; e.g. level 23 shows "3" and "2" with the hundreds hidden.
					obj.transform.FindChild("SprNum0").GetComponent<UISprite>().spriteName = "90_font_lv_num" + (nQuarity % 10).ToString();
					obj.transform.FindChild("SprNum1").GetComponent<UISprite>().spriteName = "90_font_lv_num" + ((nQuarity / 10) % 10).ToString();
					obj.transform.FindChild("SprNum2").GetComponent<UISprite>().spriteName = "90_font_lv_num" + (nQuarity / 100).ToString();

				// === 桁数に応じて右寄せ数字の左側の位置を変える
				int nLvDescriptionPosX	= -343;
				if( nQuarity < 10 ) nLvDescriptionPosX += 40;
				else if( nQuarity < 100 ) nLvDescriptionPosX += 20;
				obj.transform.FindChild("SprLv").SetLocalPosX( nLvDescriptionPosX );
				}
			}

			// === 説明文はパートナーのみ表示
			obj.transform.FindChild("Description").gameObject.SetActive( false );
			if( equipItemFixedData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA )
			{
				obj.transform.FindChild("Description").gameObject.SetActive( true );
			}

			obj.transform.FindChild("Category").gameObject.SetActive( true );
			string category		= string.Empty;
			// Any other category asserts and leaves the category text empty.
			switch( equipItemFixedData.category )
			{
				case CFixedItemData.ITEM_CATEGORY_TAG.EQUIPMENT_TOP:	category	= "武器";		break;
				case CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR:		category	= "防具";		break;
				case CFixedItemData.ITEM_CATEGORY_TAG.ACCESSORY:		category	= "装飾品";		break;
				case CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA:	category	= "パートナー";	break;
				default:
					Global.Assert( false );
					break;
			}
			CMix.SetUILabel( obj, "Category", category, FontColor.Normal );

			obj.transform.FindChild("Character").gameObject.SetActive( true );
			string strChara			= CGameData.GetFixedCharacterData( equipItemFixedData.character ).name;
			CMix.SetUILabel( obj, "Character", strChara, FontColor.Normal );
		}
		else
		{
			// Non-equipment shows the raw quality number and hides every level and equipment
			// field.
			CMix.SetUILabelNum( obj, "Quality", (int)TIFANA.CTifana.GetItemQuality( commodityIndex ) );

			obj.transform.FindChild("Category").gameObject.SetActive( false );
			obj.transform.FindChild("Character").gameObject.SetActive( false );
			obj.transform.FindChild("SprLvMax").gameObject.SetActive( false );
			obj.transform.FindChild("SprLv").gameObject.SetActive( false );
			obj.transform.FindChild("SprNum0").gameObject.SetActive( false );
			obj.transform.FindChild("SprNum1").gameObject.SetActive( false );
			obj.transform.FindChild("SprNum2").gameObject.SetActive( false );
		}

		if( CGameData.GetFixedItemData( TIFANA.CTifana.GetItemId( commodityIndex ) ) != null )
		{
			CMix.SetItemName( obj, TIFANA.CTifana.GetItemId( commodityIndex ) );
			CMix.SetItemStill_ItemID( obj.transform.FindChild("ItemStill").gameObject, TIFANA.CTifana.GetItemId( commodityIndex ) );
		}
		else
		{
			Global.Assert( false );
		}

		// パラメータ群
		int[] PropertyArray			= TIFANA.CTifana.GetPropertyArray( commodityIndex );
		bool bImmediate				= TIFANA.CTifana.IsImmediateUse( commodityIndex );
		// === パートナーの場合はマスタデータの方に特性が入っている
		bool bEquip					= ( fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA );

		// propNum is 3 for partners, otherwise the length of PropertyArray, so the prefab needs
		// labels Property0 up to that count minus one.
		for( int prop = 0, propNum = bEquip? 3 : PropertyArray.Length ; prop < propNum ; ++prop )
		{
			string strpropdesc		= "なし";
			int propType			= PropertyArray[prop];
			if( bEquip )
			{
				switch( prop )
				{
					case 0: propType	= fixedItemData.GetEquipmentProperty1();	break;
					case 1: propType	= fixedItemData.GetEquipmentProperty2();	break;
					case 2: propType	= fixedItemData.GetEquipmentProperty3();	break;
				}
			}
			if( CGameData.IsPropertyIDValid( propType ) && !bImmediate )
			{
				strpropdesc			= CGameData.GetFixedPropertyData( propType ).name;
			}
			CMix.SetUILabel( obj, "Property" + prop, strpropdesc, FontColor.Normal );
		}

		CMix.SetUILabel( obj, "Description", fixedItemData.explanation, FontColor.Normal );


		// Direct children's labels are reset to the normal colour after all text is written.
		for( int i = 0 ; i < obj.transform.childCount ; ++i )
		{
			UILabel cls	= obj.transform.GetChild(i).gameObject.GetComponent< UILabel >();
			if( cls != null )
			{
				cls.color	= FontColor.Normal;
			}
		}
	}

	/// <summary>
	/// 装備パラメータ設定（現在は非表示にするのみ)
	/// </summary>
	private void SetEquipParamInfo( GameObject objItemInfo, int commodityIndex )
	{
		// Hides the Param child of an item panel; the commodity index is not read.
		GameObject obj		= objItemInfo.transform.FindChild( "Param" ).gameObject;
		if( obj == null )
		{
			Global.Assert( false );
			return;
		}
		obj.SetActive( false );
	}

	/// <summary>
	/// レシピブック部分作成
	/// </summary>
	private void SetRecipeInfo( GameObject obj, int commodityIndex )
	{
		// Fills a cell's recipe-book panel: book name, up to four names of items its recipes make,
		// blanks for unused slots, and the description.
		Global.Assert( TIFANA.CTifana.IsRecipe( commodityIndex ) == true );

		int bookDataID			= TIFANA.CTifana.GetItemId( commodityIndex );

		// レシピ集のマスタデータを参照する
		CFixedRecipeBookData commodityData	= CGameData.GetFixedRecipeBookData( bookDataID );
		if( commodityData == null )
		{
			Global.Assert( commodityData != null );
			return;
		}

		// すでに使用済みだったら抜ける
		CRecipeBookData bookData		= CGameData.GetRecipeBookData( bookDataID );
		if( bookData.GetState() == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED )
			return;

		obj.SetActive( true );

		// レシピ集名
		CMix.SetUILabel( obj, "Name", commodityData.name, FontColor.Normal );

		// レシピ集で作れるアイテム名（最大４つ）
		int recipeNum				= 0;
		// Scans all fixed recipes in order and takes the first four whose bookID is this book;
		// e.g. two matches fill Recipe0 and Recipe1 and blank Recipe2 and Recipe3.
		for( int i = 0; i < CGameData.GetFixedRecipeDataNum() ; ++i )
		{
			CFixedRecipeData srd		= CGameData.GetFixedRecipeData( i );
			if( srd.bookID == bookDataID )
			{
				string itemName				= CGameData.GetFixedItemData( (int)srd.itemID ).name;	// 作れるアイテムの名前
				CMix.SetUILabel( obj, "Recipe"+recipeNum, itemName, FontColor.Normal );		// 表示
				++recipeNum;		// 総数を更新
				if( recipeNum >= 4 ) break;
			}
		}
		for( int i = recipeNum ; i < 4 ; ++i )
		{
			CMix.SetUILabel( obj, "Recipe"+i, string.Empty, FontColor.Normal );
		}

		// 説明文
		CMix.SetUILabel( obj, "Description", commodityData.explanation, FontColor.Normal );

		for( int i = 0 ; i < obj.transform.childCount ; ++i )
		{
			UILabel cls	= obj.transform.GetChild(i).gameObject.GetComponent< UILabel >();
			if( cls != null )
			{
				cls.color	= FontColor.Normal;
			}
		}
	}
#endregion

	/// <summary>
	/// 更新
	/// </summary>
	public override void Update()
	{
		// Per frame: applies a reserved state once the character screen has closed, drives that
		// screen, then, unless a screen mask is up, refreshes remaining times and checks listing
		// windows. The check scans every entry when hour or date changed since the cursor's stored
		// time, otherwise one entry per frame; a change opens a reload dialog, or the closing
		// dialog if the store has closed.
		base.Update();
		DateTime uiCurrentDateTime	= CGameData.GetCurrentTime();

		// A reserved SELECT_CHARACTER waits until the shop message label has faded to zero alpha,
		// then opens the character screen.
		if( m_reserveState == STATE.SELECT_CHARACTER )
		{
			CUITifanaItemList uiPanel		= this;
			UILabel uilabelMsg				= uiPanel.uiPartsList[(int)PARTS.MSG].GetComponentInChildren< UILabel >();
			if( uilabelMsg.alpha == 0 )
			{
				tweenerMgr.Destroy();
				OpenCharacterSelect();
				m_reserveState				= STATE.INVALID;
			}
		}
		else if( m_reserveState != STATE.INVALID && m_charaSelect != null )
		{
			// Other reserved states wait until the character screen stops animating; each part is
			// then offset by the slide distance (header and the rest in opposite directions),
			// given an alpha tween from 0 to 1, and deactivated so the follow-up can animate it
			// back in.
			if( m_charaSelect.IsAnimating() )	return;

			for( int i = (int)PARTS.LIST ; i < (int)PARTS.NUM ; ++i )
			{
				GameObject uiParts			= uiPartsList [ i ];
				if( i == (int)PARTS.HEADER )
				{
					uiParts.transform.localPosition								+= UI.SLIDE_ANIM_MOVEMENT;
				}
				else
				{
					uiParts.transform.localPosition								-= UI.SLIDE_ANIM_MOVEMENT;
				}

				CUITweenAlphaChildren tweenerPanel			= CUITweenAlphaChildren.Begin( uiParts, 0, 1f );
				tweenerPanel.PlayForward();
				tweenerMgr.tweenerList.Add( tweenerPanel );

				uiParts.SetActive( false );
			}
			dragUIPanel.alpha				= 1;

			// The reserved state picks the follow-up: back to the list, or the current store's
			// confirmation dialog.
			if( m_reserveState == STATE.SELECT_ITEM )
			{
				SetupAnimationIn();
			}
			else if( m_reserveState == STATE.DIALOG_PURCHASE_CONFIRM )
			{
				if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
				{
					OpenConfirmDialogExchange();
				}
				else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
				{
					OpenConfirmDialogTifana();
				}
				else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA )
				{
					OpenConfirmDialogPamela();
				}
				else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
				{
					OpenConfirmDialogQpExchange();
				}
				else
				{
					Global.Assert( false );
				}
			}

			// Clearing m_charaSelect and m_reserveState ends this branch; m_state takes the
			// reserved value.
			m_charaSelect		= null;
			m_state				= m_reserveState;
			m_reserveState		= STATE.INVALID;
		}

		// While the character screen is active it is updated from here.
		if( m_state == STATE.SELECT_CHARACTER )
		{
			m_charaSelect.Update();
		}

		// 他画面中は余計なことしない
		if( CUIScreenMask.IsActive() )	return;

		// 残り時間表示の更新
    	int nLength	= (TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA)? 1 : 0;		//	ティファナストアは末尾に取引法表記を持っている
		// Remaining times refresh for every listed cell each frame, skipping the trailing legal
		// window for TIFANA.
		for( int i = 0 ; i < itemList.Count - nLength ; ++i )
		{
			GameObject item		= itemList[i];
			int commodityID		= item.transform.FindChild("PurchaseButton").GetComponent<CUIOnClick>().userId;
			UpdateLeftTime( commodityID, item );
        }

		// 最後に更新確認した時刻
		if( m_listLastUpdateTime.Count <= 0 )	return;

		// 日付か時間が変わったら全商品を確認する
		bool bUpdate	= (uiCurrentDateTime.Day != m_listLastUpdateTime[ m_nLastCheckId ].Day)
						|| (uiCurrentDateTime.Hour != m_listLastUpdateTime[ m_nLastCheckId ].Hour);

		// 掲載期限を精査
		if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE
		&& m_state == STATE.SELECT_ITEM
		)
		{
			// === 掲載開始か掲載終了があったか
			bool bRestock	= false;
			// bUpdate is true when the current hour or day differs from the time stored at the
			// cursor: then every entry is checked and stamped; otherwise only the next entry in
			// round-robin order is.
			if( bUpdate )
			{
				for( int i = 0, n = CGameData.GetFixedExchangeDataNum() ; i < n ; ++i )
				{
					// The old time is kept for the comparison before the entry is stamped with
					// now; once a change is found, the remaining entries are only stamped.
					DateTime lastcheck			 			= m_listLastUpdateTime[ i ];	// 最後に精査した時刻
					m_listLastUpdateTime[ i ]				= uiCurrentDateTime;

					if( bRestock )	continue;

					CFixedExchangeData fixedData	= CGameData.GetFixedExchangeData( i );
					if( fixedData == null ) continue;

					// A change is a listing start in (lastcheck, now] or a listing end in
					// [lastcheck, now); e.g. lastcheck 10:59, start 11:00, now 11:00:05 counts as
					// a start.
					DateTime startTime		= STimeStamp.Parse( fixedData.startTime );
					DateTime endTime		= STimeStamp.Parse( fixedData.endTime );
					// (最後に見た時刻 < 掲示開始時刻 <= 現在時刻) || (最後に見た時刻 <= 掲示終了 < 現在時刻)
					if( ( ( startTime <= uiCurrentDateTime )
					&&	  ( lastcheck < startTime ) )
					||  ( ( lastcheck <= endTime)
					  &&  ( endTime < uiCurrentDateTime ) )
					) { bRestock = true; }
				}
			}
			else
			{
				// Round-robin step: advance the cursor, wrap to 0 at the fixed-data count, and
				// check only that entry.
				++m_nLastCheckId;
				if( m_nLastCheckId >= CGameData.GetFixedExchangeDataNum() )
				{
					m_nLastCheckId			= 0;
				}

				CFixedExchangeData fixedData	= CGameData.GetFixedExchangeData( m_nLastCheckId );
				// A missing entry ends this frame's update without stamping it.
				if( fixedData == null ) return;

				DateTime startTime				= STimeStamp.Parse( fixedData.startTime );
				DateTime endTime				= STimeStamp.Parse( fixedData.endTime );
				DateTime lastcheck			 	= m_listLastUpdateTime[ m_nLastCheckId ];

				bRestock						= ( ( startTime <= uiCurrentDateTime )
												&&	( lastcheck < startTime ) )
												||  ( ( lastcheck <= endTime)
												&&  ( endTime < uiCurrentDateTime ) );

				m_listLastUpdateTime[ m_nLastCheckId ]	= uiCurrentDateTime;
			}

			if( bRestock )
			{
				// A change offers a reload while IsStoreAvailable still reports the store open;
				// otherwise the closing dialog opens and the update stops.
				if( TIFANA.CTifana.IsStoreAvailable( TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE ) )
				{
					string strDescription	= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_RESTOCK );
					m_dialogOK.OpenDialog( strDescription, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.OK, OnClick );

					// DIALOG_RELOAD stops further checks until its OK in OnClick rebuilds the list
					// and asks the server again.
					m_state		= STATE.DIALOG_RELOAD;
				}
				else
				{
					OpenClosingTimeDialog();
					return;
				}
			}
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA
		&&       m_state == STATE.SELECT_ITEM )
		{
			// === 掲載開始か掲載終了があったか
			bool bRestock	= false;
			// PAMELA repeats the MEDAL_EXCHANGE check on its own fixed data and shows the same
			// restock message.
			if( bUpdate )
			{
				for( int i = 0, n = CGameData.GetFixedPamelaShopDataNum() ; i < n ; ++i )
				{
					DateTime lastcheck			 			= m_listLastUpdateTime[ i ];	// 最後に精査した時刻
					m_listLastUpdateTime[ i ]				= uiCurrentDateTime;

					if( bRestock )	continue;

					CFixedExchangeData fixedData			= CGameData.GetFixedPamelaShopData( i );
					if( fixedData == null ) continue;

					DateTime startTime						= STimeStamp.Parse( fixedData.startTime );
					DateTime endTime						= STimeStamp.Parse( fixedData.endTime );
					// (最後に見た時刻 < 掲示開始時刻 <= 現在時刻) || (最後に見た時刻 <= 掲示終了 < 現在時刻)
					if( ( ( startTime <= uiCurrentDateTime )
					&&	  ( lastcheck < startTime ) )
					||  ( ( lastcheck <= endTime)
					&&    ( endTime < uiCurrentDateTime ) )
					) { bRestock = true; }
				}
			}
			else
			{
				++m_nLastCheckId;
				if( m_nLastCheckId >= CGameData.GetFixedPamelaShopDataNum() )
				{
					m_nLastCheckId			= 0;
				}

				CFixedExchangeData fixedData	= CGameData.GetFixedPamelaShopData( m_nLastCheckId );
				if( fixedData == null ) return;

				DateTime startTime				= STimeStamp.Parse( fixedData.startTime );
				DateTime endTime				= STimeStamp.Parse( fixedData.endTime );
				DateTime lastcheck			 	= m_listLastUpdateTime[ m_nLastCheckId ];

				bRestock						= ( ( startTime <= uiCurrentDateTime )
												&&	( lastcheck < startTime ) )
												||  ( ( lastcheck <= endTime)
                                                &&  ( endTime < uiCurrentDateTime ) );

				m_listLastUpdateTime[ m_nLastCheckId ]	= uiCurrentDateTime;
			}

			if( bRestock )
			{
				if( TIFANA.CTifana.IsStoreAvailable( TIFANA.CTifana.STORE_TYPE.PAMELA ) )
				{
					string strDescription	= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_RESTOCK );
					m_dialogOK.OpenDialog( strDescription, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.OK, OnClick );

					m_state		= STATE.DIALOG_RELOAD;
				}
				else
				{
					OpenClosingTimeDialog();
					return;
				}
			}
		}
		else if( ( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
		  &&     ( m_state == STATE.SELECT_ITEM ) )
		{
			// === 掲載・割引の開始/終了が起きたか
			bool bArrival		= false;       // 掲載が始まった
			bool bDisplayEnd	= false;       // 掲載が終わった
			bool bTimeSale		= false;       // 割引が始まった
			bool bTimeSaleEnd	= false;       // 割引が終わった
			bool bImpact		= false;       // ハイライト付きで掲載が始まった

			if( bUpdate )
			{
				// For TIFANA, listing and discount each have a date window and a weekday mask; a
				// commodity counts as listed or discounted only when both hold.
				int nFixedDataNum				= CGameData.GetFixedGeneralStoreDataNum();
				bool bAnotherDay				= uiCurrentDateTime.Day != m_listLastUpdateTime[m_nLastCheckId].Day;
				System.DayOfWeek DOW			= uiCurrentDateTime.DayOfWeek;
				// Weekday bits: Monday 2, Tuesday 4 up to Saturday 64, Sunday 128; e.g. a
				// Wednesday gives 1 << 3 = 8. When the date changed, the previous day's bit is
				// also computed so a start or end caused only by the weekday is caught.
				int nCurrentUIDayBit			= ( DOW == DayOfWeek.Sunday )? 128 : 1 << (int)DOW;	// 曜日指定はビット表記
				int nPreviousUIDayBit			= nCurrentUIDayBit;
				if( bAnotherDay )	// 日付が変わったかどうか
				{
					DayOfWeek prevDOW			= m_listLastUpdateTime[m_nLastCheckId].DayOfWeek;
					nPreviousUIDayBit			= ( prevDOW == DayOfWeek.Sunday )? 128 : 1 << (int)prevDOW;
				}

				for( int nListIndex = 0 ; nListIndex < nFixedDataNum ; ++nListIndex )
				{
					DateTime lastcheck			 	= m_listLastUpdateTime[ nListIndex ];	// 最後に精査した時刻
					m_listLastUpdateTime[ nListIndex ]		= uiCurrentDateTime;

					// Once a highlighted arrival is found the remaining entries are only stamped,
					// since that event has the top message priority.
					if( bImpact )	continue;

					CFixedGeneralStoreData fixedData= CGameData.GetFixedGeneralStoreData( nListIndex );
					if( fixedData == null ) continue;

					DateTime displayStartTime	= STimeStamp.Parse( fixedData.displayStartTime );
					DateTime displayEndTime		= STimeStamp.Parse( fixedData.displayEndTime );
					DateTime discountStartTime	= STimeStamp.Parse( fixedData.discountStartTime );
					DateTime discountEndTime	= STimeStamp.Parse( fixedData.discountEndTime );
					// The yesterday flags equal today's unless the date changed, so the
					// weekday-change cases below only fire across midnight.
					bool bDisplayToday			= ( fixedData.displayDayLimit & nCurrentUIDayBit ) != 0;
					bool bDiscountToday			= ( fixedData.discountDayLimit & nCurrentUIDayBit ) != 0;
					bool bDisplayYesterday		= bDisplayToday;
					bool bDiscountYesterday		= bDiscountToday;
					if( bAnotherDay )
					{
						bDisplayYesterday		= ( fixedData.displayDayLimit & nPreviousUIDayBit ) != 0;
						bDiscountYesterday		= ( fixedData.discountDayLimit & nPreviousUIDayBit ) != 0;
					}

					// 今日は掲載曜日
					if( bDisplayToday )
					{
						// 掲載が始まった
						if( lastcheck < displayStartTime && displayStartTime <= uiCurrentDateTime )
						{
							bArrival		= true;

							// 割引中
							if( bDiscountToday && discountStartTime <= uiCurrentDateTime && uiCurrentDateTime < discountEndTime )
							{
								bImpact		= true;
							}
						}
						// 掲載が終わった
						else if( lastcheck < displayEndTime && displayEndTime <= uiCurrentDateTime )
						{
							bDisplayEnd		= true;
						}
						// 掲載期間中
						else if( displayStartTime <= lastcheck && uiCurrentDateTime < displayEndTime  )
						{
							// 日付が変わって掲載曜日になった
							if( !bDisplayYesterday )
							{
								bArrival		= true;

								// 割引中
								if( bDiscountToday && discountStartTime <= uiCurrentDateTime && uiCurrentDateTime < discountEndTime )
								{
									bImpact		= true;
								}
							}
							else
							{
								// Once a sale start is found, later sale checks in this scan are
								// skipped.
								if( bTimeSale )	continue;

								if( bDiscountToday )
								{
									// 割引が始まった
									if( lastcheck < discountStartTime && discountStartTime <= uiCurrentDateTime )
									{
										bTimeSale		= true;
									}
									// 割引が終わった
									else if( lastcheck < discountEndTime && discountEndTime <= uiCurrentDateTime )
									{
										bTimeSaleEnd	= true;
									}
									// 日付が変わって割引曜日になった
									else if( discountStartTime <= lastcheck && uiCurrentDateTime < discountEndTime && !bDiscountYesterday )
									{
										bTimeSale		= true;
									}
								}
								// 日付が変わって割引曜日でなくなった
								else if( bDiscountYesterday && discountStartTime <= lastcheck && uiCurrentDateTime < discountEndTime )
								{
									bTimeSaleEnd		= true;
								}
							}
						}
					}
					// 日付が変わって掲載曜日でなくなった
					else if( bDisplayYesterday && displayStartTime <= lastcheck && uiCurrentDateTime < displayEndTime )
					{
						bDisplayEnd	= true;
					}
				}
			}
			else
			{
				// The one-entry step uses only today's weekday bit and judges sale changes only
				// while the entry is inside its listing window.
				++m_nLastCheckId;
				if( m_nLastCheckId >= CGameData.GetFixedGeneralStoreDataNum() )
				{
					m_nLastCheckId			= 0;
				}

				CFixedGeneralStoreData fixedData	= CGameData.GetFixedGeneralStoreData( m_nLastCheckId );
				if( fixedData == null ) return;

				DateTime displayStartTime	= STimeStamp.Parse( fixedData.displayStartTime );
				DateTime displayEndTime		= STimeStamp.Parse( fixedData.displayEndTime );
				DateTime discountStartTime	= STimeStamp.Parse( fixedData.discountStartTime );
				DateTime discountEndTime	= STimeStamp.Parse( fixedData.discountEndTime );
				DateTime lastcheck			= m_listLastUpdateTime[ m_nLastCheckId ];
				System.DayOfWeek DOW		= CGameData.GetCurrentTime().DayOfWeek;
				int nUIDayBit				= ( DOW == DayOfWeek.Sunday )? 128 : 1 << (int)DOW;	// 曜日指定はビット表記
				bool bDisplayToday			= ( (nUIDayBit & fixedData.displayDayLimit) != 0 );
				bool bDiscountToday			= ( (nUIDayBit & fixedData.discountDayLimit) != 0 );

				if( bDisplayToday )
				{
					bArrival	= ( lastcheck < displayStartTime && displayStartTime <= uiCurrentDateTime );		// 掲載開始
					bDisplayEnd	= ( lastcheck < displayEndTime && displayEndTime <= uiCurrentDateTime );			// 掲載終了
					if( bDiscountToday && displayStartTime <= lastcheck && uiCurrentDateTime < displayEndTime )
					{
						bTimeSale		= ( lastcheck < discountStartTime && discountStartTime <= uiCurrentDateTime );	// 割引開始
						bTimeSaleEnd	= ( lastcheck < discountEndTime && discountEndTime <= uiCurrentDateTime );		// 割引終了
					}
				}

				// In this path a highlighted arrival is judged from local data (IsImpact with
				// false).
				bImpact		= bArrival && TIFANA.CTifana.IsImpact( m_nLastCheckId, false );
			}

			// Message priority: highlighted arrival, then sale start, then listing end (which
			// opens the closing dialog if the store is no longer available), then plain arrival or
			// sale end; NUM means no message.
			MSG_ID nMsgId	= MSG_ID.NUM;
			if( bImpact )	// 入荷とハイライトは優先度高め
			{
				nMsgId		= MSG_ID.SYSTEM_TIFANAS_ARRIVAL;
			}
			else if ( bTimeSale )
			{
				nMsgId		= MSG_ID.SYSTEM_TIFANAS_TIMESALE;
			}
			else if ( bDisplayEnd )
			{
				nMsgId		= MSG_ID.SYSTEM_TIFANAS_RESTOCK;
				if( !TIFANA.CTifana.IsStoreAvailable( TIFANA.CTifana.STORE_TYPE.TIFANA ) )
				{
					OpenClosingTimeDialog();
					return;
				}
			}
			else if ( bArrival || bTimeSaleEnd )
			{
				nMsgId		= MSG_ID.SYSTEM_TIFANAS_RESTOCK;
			}

			string strDescription = string.Empty;

			if( nMsgId != MSG_ID.NUM )
			{
				strDescription = CMessageManager.GetMessage( nMsgId );
				m_dialogOK.OpenDialog( strDescription, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.OK, OnClick );

				m_state	= STATE.DIALOG_RELOAD;
			}

			// Stamps the cursor's entry with the current time again, so the next frame's hour and
			// date comparison starts from now.
			m_listLastUpdateTime[m_nLastCheckId] = CGameData.GetCurrentTime();
		}
	}

	/// <summary>
	/// Single click handler for cells, tabs, header, dialogs and the character screen; the meaning
	/// of OK, YES and NO comes from m_state.
	/// </summary>
	public override void OnClick( int userId )
	{
		if( m_state == STATE.CHECK_AVAILABLE )	return;
		base.OnClick( userId );

		// The character screen's own header sends -1, which cancels back to the list; RETURN takes
		// selectID and goes on to confirmation.
		if( m_state == STATE.SELECT_CHARACTER )
		{
			switch( userId )
			{
				case -1:
					CloseCharacterSelect(true);
					break;
				case (int)USER_ID.RETURN:
					m_SelectedCharaID = m_charaSelect.selectID;
					CloseCharacterSelect(false);
					break;
			}
			return;
		}
		// While animating or while a reserved state is pending, only a dialog in DIALOG_ERROR can
		// still be answered.
		if( IsAnimating() || m_reserveState != STATE.INVALID )
		{
			if( m_state != STATE.DIALOG_ERROR )	return;
		}
        // m_isLegalOpened blocks every further click until the legal document's close callback
        // clears it.
        if ( m_isLegalOpened ) return;

        switch( (USER_ID)userId )
		{
			// RETURN goes to the scene stored in returnState when it is valid, clearing it,
			// otherwise to the main menu; the closing dialog also sends RETURN.
			case USER_ID.RETURN:
				ExecuteAnimOut();
				if( CMainMenuSceneBase.returnState.IsValid() )
				{
					CSingleton< CMainMenuManager >.Instance.ChangeMainMunuSceneNoEventCheck( CMainMenuSceneBase.returnState.scene, CMainMenuSceneBase.returnState.state );
					CMainMenuSceneBase.returnState.Clear();
				}
				else
				{
					CSingleton< CMainMenuManager >.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_MAIN );
				}
				break;
			case USER_ID.OK:
				// After a result, error or effect dialog, the cell's stock is refreshed, the list
				// animates back in if it was hidden or the commodity left its window, and the
				// purchase in progress is cleared.
				if( m_state == STATE.DIALOG_RESULT
				|| m_state == STATE.DIALOG_ERROR
				|| m_state == STATE.DIALOG_EFFECT_REMAIN
				)
				{
					m_dialogOK.CloseDialog(()=>
					{
						// 後始末
						UpdateLeftNum( m_LastFocusID );
						if( !uiParts.activeSelf )
						{
							SetScrollbarValue(0.0f);
							SetupAnimationIn();
						}
						else if( !isAvailable( m_LastFocusID ) )
						{
							SetScrollbarValue(0.0f);
							base.ExecuteAnimIn();
						}
						m_LastFocusID	= 0;
						m_state			= STATE.SELECT_ITEM;
					} ,true);
					CUIScreenMask.SetActive( false );
				}
				else if( m_state == STATE.DIALOG_RELOAD )
				{
					// Reload: hides and drops all cells, rebuilds them from fixed data (for TIFANA
					// the legal window is appended but not passed to AddItem), lays them out and
					// asks the server for stock again.
					m_dialogOK.CloseDialog( () =>
					{
						for( int i = itemList.Count - 1 ; i >= 0 ; --i )
						{
							GameObject obj	= itemList[i];
							obj.SetActive(false);
						}
						itemList.Clear();

						// リスト項目等の中身を作り直す
						CreateItemObjectList( itemList );

						if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
						{
							// 取引法周り
							itemList = SetupLegalWindow( itemList );

							// 取引法部分は除いて追加
							for( int i = 0 ; i < itemList.Count - 1; i++ )
							{
								GameObject obj	= itemList [ i ];
								AddItem( obj );
							}
						}
						else
						{
							foreach( GameObject obj in itemList )
							{
								AddItem( obj );
							}

						}

						// 並び替え
						Reposition();

						// 在庫をサーバに問い合わせる
						SendAvailabilityCheckRequest();
					}, true);
					// Cleared at once, before the close animation's callback runs.
					m_LastFocusID	= 0;
				}
				else
				{
					Global.Assert( false );
				}
				break;
			case USER_ID.CLEAR:
				break;

			case USER_ID.YES:
				// YES on the confirmation checks pouch space again before buying, so a full pouch
				// still gets the capacity dialog.
				if( m_state == STATE.DIALOG_PURCHASE_CONFIRM )
				{
					m_dialogYesNo.CloseDialog(()=>
					{
						if( IsContainerOver() )
						{
							OpenContainerOverDialog();
						}
						else
						{
							ExecuteBuy();
						}
					} );
				}
				else if( m_state == STATE.DIALOG_CONTAINER_OVER )
				{
					// Pouch full: records how many slots this purchase needs and which store scene
					// to return to, then switches to the shop scene.
					CMainMenuSceneBase.returnState.parameter	= CGameData.CalculateRequirementExpandContainerCount(TIFANA.CTifana.GetItemNum( m_LastFocusID )) ;
					if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
					{
						CMainMenuSceneBase.returnState.scene		= CSceneManager.SCENE.MM_TIFANA_STORE ;
					}
					else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA )
					{
						CMainMenuSceneBase.returnState.scene		= CSceneManager.SCENE.MM_PAMELA_STORE ;
					}
					else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
					{
						CMainMenuSceneBase.returnState.scene		= CSceneManager.SCENE.MM_MEDAL_EXCHANGE ;
					}
					else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
					{
						CMainMenuSceneBase.returnState.scene		= CSceneManager.SCENE.MM_QP_EXCHANGE ;
					}
					else
					{
						Global.Assert( false );
					}

					CSingleton< CMainMenuManager >.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_SHOP, 18 );	// ポーチ容量増やす
					ExecuteAnimOut();
				}
				else if( m_state == STATE.DIALOG_GEM_SHORTAGE )
				{
					// ショップからの戻り先を指定
					CMainMenuSceneBase.returnState.scene		= CSceneManager.SCENE.MM_TIFANA_STORE ;

					// ショップに遷移
					CSingleton< CMainMenuManager >.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_SHOP, 1 );
					ExecuteAnimOut();
					// 一応商品一覧を基準点に戻す
					m_state		= STATE.SELECT_ITEM;
				}
				else
				{
					Global.Assert( false );
				}
				break;
			case USER_ID.NO:
				// NO closes whichever of the two-button or three-button dialogs is open and
				// returns to item selection, animating the list back in if it was hidden.
				if( m_dialogYesNo.IsOpenDialog() )
				{
					m_dialogYesNo.CloseDialog(()=>
					{
						m_state			= STATE.SELECT_ITEM;
						m_LastFocusID	= 0;
						if( !uiParts.activeSelf )
						{
							SetScrollbarValue(0.0f);
							SetupAnimationIn();
						}
					} );
					CUIScreenMask.SetActive( false );
				}
				else if( m_dialog3.IsOpenDialog() )
				{
					m_dialog3.CloseDialog(()=>
					{
						m_state			= STATE.SELECT_ITEM;
						m_LastFocusID	= 0;
						if( !uiParts.activeSelf )
						{
							SetScrollbarValue(0.0f);
							SetupAnimationIn();
						}
					} );
					CUIScreenMask.SetActive( false );
				}
				else
				{
					Global.Assert( false );
				}
				break;
			case USER_ID.HELP:
				// HELP only checks the state; nothing else happens.
				if( m_state != STATE.SELECT_ITEM )
				{
					Global.Assert( false );
				}
				break;
			case USER_ID.MIX:
				ExecuteAnimOut();
				CSingleton< CMainMenuManager >.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MIX );
				break;
			case USER_ID.LEGAL:
                // Opens the legal document through the platform service; the flag blocks clicks
                // until its close callback resets it.
                MobageJPService.openDocument( 0, () => { m_isLegalOpened = false; } );
                m_isLegalOpened = true;
				break;
			default:
				if( m_state == STATE.SELECT_ITEM )
				{
					// Tab ids map to TAB by offset; e.g. -991 - (-993) = 2, MATERIAL.
					if( userId >= (int)USER_ID.TAB_START && userId <= (int)USER_ID.TAB_END )
					{
						m_TabID	= (TAB)( userId - (int)USER_ID.TAB_START );
						Reposition();						//ユーザーＩＤがタブボタン
						SetScrollbarValue(0.0f);
					}
					else
					{
						// 購入手続き中は受け付けない
						if( m_LastFocusID > 0 )
						{
							Global.Assert( m_LastFocusID > 0, "購入手続き中のLastFocusID書き換え? " + "m_LastFocusID = " + m_LastFocusID + ", userId = " + userId );
							return;
						}
						// A positive m_LastFocusID already stopped the click above; otherwise the
						// clicked commodity becomes the one being bought.
						m_LastFocusID		= userId;
						Debug.Log( "m_LastFocusId Changed: " + m_LastFocusID );

						TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE effType	= TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.INVALID;
						// Immediate-use commodities skip the pouch check but are refused while the
						// same effect is still running; the rest check pouch space first. Either
						// way the store's currency balance is checked before confirmation.
						if( TIFANA.CTifana.IsImmediateUse( m_LastFocusID, out effType ) )
						{
							if( EffectRemains() )
							{
								OpenEffectRemainDialog( effType );
							}
							else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
							{
								if( IsGemShortage() )
								{
									OpenGemShortageDialog();
								}
								else
								{
									OpenConfirmDialogTifana();
								}
							}
							else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA )
							{
								if( IsPamelaPointShortage() )
								{
									OpenPamelaPointShortageDialog();
								}
								else
								{
									OpenConfirmDialogPamela();
								}
							}
							else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
							{
								// The medal price is compared with the count of queued medal
								// containers, the medals this screen can still pay with.
								if( TIFANA.CTifana.GetItemPrice( m_LastFocusID ) > m_queueMedalContainer.Count )
								{
									OpenMedalShortageDialog();
								}
								else
								{
									OpenConfirmDialogExchange();
								}
							}
							else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
							{
								if( IsQpShortage() )
								{
									OpenQpShortageDialog();
								}
								else
								{
									OpenConfirmDialogQpExchange();
								}
							}
						}
						// === 消費アイテムかそれ以外かでポーチが圧迫されるかそうでないか
						else if( IsContainerOver() )
						{
							OpenContainerOverDialog();
						}
						else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
						{
							if( IsGemShortage() )
							{
								OpenGemShortageDialog();
							}
							else
							{
								OpenConfirmDialogTifana();
							}
						}
						else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA )
						{
							if( IsPamelaPointShortage() )
							{
								OpenPamelaPointShortageDialog();
							}
							else
							{
								OpenConfirmDialogPamela();
							}
						}
						else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
						{
							if( IsQpShortage() )
							{
								OpenQpShortageDialog();
							}
							else
							{
								OpenConfirmDialogQpExchange();
							}
						}
						else
						{
							// The last branch opens the MEDAL_EXCHANGE confirmation without a
							// balance check here; ExecuteBuy checks the medal count before
							// sending.
							OpenConfirmDialogExchange();
						}
					}
				}
				else
				{
					Global.Assert( false );
				}
				break;
		}
	}

    // 購入確認ダイアログ(ティファナ)
    private void OpenConfirmDialogTifana()
    {
        // Builds the TIFANA yes/no confirmation with item, price and count; immediate-use
        // commodities get a different message. An already open dialog makes this a no-op.
        if (m_dialogYesNo.IsOpenDialog()) return;

		Global.Assert( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA );

		string itemname					= CGameData.GetFixedItemData( TIFANA.CTifana.GetItemId( m_LastFocusID ) ).name;
		CMessageManager.SetItem( TIFANA.CTifana.GetItemId( m_LastFocusID ) );
		CMessageManager.SetNumber( (int)TIFANA.CTifana.GetItemPrice( m_LastFocusID ), (int)TIFANA.CTifana.GetItemNum( m_LastFocusID ) );
		string text						= CMessageManager.GetMessage( TIFANA.CTifana.IsImmediateUse( m_LastFocusID )? MSG_ID.SYSTEM_TIFANAS_YN_02 : MSG_ID.SYSTEM_TIFANAS_YN_01 );
        m_dialogYesNo.OpenDialog( text, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.YES, (int)USER_ID.NO, true, (int _userId)=>{} );

		m_state		= STATE.DIALOG_PURCHASE_CONFIRM;

    }

    // 購入確認ダイアログ(パメラ)
    private void OpenConfirmDialogPamela()
    {
        // PAMELA confirmation: a recipe book names the book and PAMELA price, other items pick a
        // message by immediate use and by the QUALITY_UP effect.
        if (m_dialogYesNo.IsOpenDialog()) return;

        Global.Assert(TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA);

		MSG_ID msgId	= MSG_ID.NUM;

        // レシピ集かどうかでパタン分岐
        if (TIFANA.CTifana.IsRecipe(m_LastFocusID) == true)
        {
            CFixedRecipeBookData commodityData = CGameData.GetFixedRecipeBookData(TIFANA.CTifana.GetItemId(m_LastFocusID));
            if (commodityData == null)
            {
                Global.Assert(false);
                return;
            }
			CMessageManager.SetString(commodityData.name);
			CMessageManager.SetNumber((int)TIFANA.CTifana.GetItemPricePamela(m_LastFocusID));
			msgId			= MSG_ID.SYSTEM_PAMERAS_YN_01;
        }
        else
		{
			CMessageManager.SetItem(TIFANA.CTifana.GetItemId(m_LastFocusID));
			CMessageManager.SetNumber((int)TIFANA.CTifana.GetItemPricePamela(m_LastFocusID), (int)TIFANA.CTifana.GetItemNum(m_LastFocusID));

			TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE effType = TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.INVALID;

			bool imdUse					= TIFANA.CTifana.IsImmediateUse( m_LastFocusID, out effType );

			if( imdUse )
			{
				if (effType == TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.QUALITY_UP)
				{
					msgId		= MSG_ID.SYSTEM_PAMERAS_YN_04;
				}
				else
				{
					msgId		= MSG_ID.SYSTEM_PAMERAS_YN_03;
				}
			}
			else
			{
				msgId			= MSG_ID.SYSTEM_PAMERAS_YN_02;
			}


        }

		string text			= CMessageManager.GetMessage( msgId );
		m_dialogYesNo.OpenDialog( text, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.YES, (int)USER_ID.NO, (int _userId)=>{} );

        m_state = STATE.DIALOG_PURCHASE_CONFIRM;
    }

    // 購入確認ダイアログ(交換)
    private void OpenConfirmDialogExchange()
    {
        // MEDAL_EXCHANGE confirmation, branching like PAMELA but priced with the normal price.
        if (m_dialogYesNo.IsOpenDialog()) return;

        Global.Assert(TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE);
		MSG_ID msgId	= MSG_ID.NUM;

        // レシピ集かどうかでパタン分岐
        if (TIFANA.CTifana.IsRecipe(m_LastFocusID) == true)
        {
            CFixedRecipeBookData commodityData = CGameData.GetFixedRecipeBookData(TIFANA.CTifana.GetItemId(m_LastFocusID));
            if (commodityData == null)
            {
                Global.Assert(false);
                return;
            }
			CMessageManager.SetString(commodityData.name);
			CMessageManager.SetNumber((int)TIFANA.CTifana.GetItemPrice(m_LastFocusID));
			msgId			= MSG_ID.SYSTEM_GMEDALEXCHANGE_YN_01;
        }
        else
        {
			CMessageManager.SetItem(TIFANA.CTifana.GetItemId(m_LastFocusID));
			CMessageManager.SetNumber((int)TIFANA.CTifana.GetItemPrice(m_LastFocusID), (int)TIFANA.CTifana.GetItemNum(m_LastFocusID));

			TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE effType = TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.INVALID;

			// 即時消費かどうかでパタン分け
			bool imdUse			= TIFANA.CTifana.IsImmediateUse( m_LastFocusID, out effType );

			if( imdUse )
			{
				if (effType == TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.QUALITY_UP)
				{
					msgId		= MSG_ID.SYSTEM_GMEDALEXCHANGE_YN_06;

				}
				else
				{
					msgId		= MSG_ID.SYSTEM_GMEDALEXCHANGE_YN_03;
				}
			}
			else
			{
				msgId			= MSG_ID.SYSTEM_GMEDALEXCHANGE_YN_02;
			}


		}

		string text			= CMessageManager.GetMessage( msgId );
		m_dialogYesNo.OpenDialog( text, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.YES, (int)USER_ID.NO, (int _userId)=>{} );
			

		m_state		= STATE.DIALOG_PURCHASE_CONFIRM;
    }

    // 購入確認ダイアログ(QP引換)
    private void OpenConfirmDialogQpExchange()
    {
        // QP_EXCHANGE confirmation, built like the TIFANA one with its own messages.
        if (m_dialogYesNo.IsOpenDialog()) return;

		Global.Assert( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE );

		string itemname					= CGameData.GetFixedItemData( TIFANA.CTifana.GetItemId( m_LastFocusID ) ).name;
		CMessageManager.SetItem( TIFANA.CTifana.GetItemId( m_LastFocusID ) );
		CMessageManager.SetNumber( (int)TIFANA.CTifana.GetItemPrice( m_LastFocusID ), (int)TIFANA.CTifana.GetItemNum( m_LastFocusID ) );
		string text						= CMessageManager.GetMessage( TIFANA.CTifana.IsImmediateUse( m_LastFocusID )? MSG_ID.SYSTEM_QPS_YN_02 : MSG_ID.SYSTEM_QPS_YN_01 );
        m_dialogYesNo.OpenDialog( text, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.YES, (int)USER_ID.NO, (int _userId)=>{} );

		m_state		= STATE.DIALOG_PURCHASE_CONFIRM;
    }

    // 取引終了
    private void OpenResultDialog()
    {
		// Opens the OK dialog after a successful purchase. For a time-limited immediate effect the
		// end time from the server reply is formatted into date and time strings for the message;
		// eternal effects and other items get the plain result message.
		string text		= string.Empty;
		if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA
		||  TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
		{
			MSG_ID msgId	= MSG_ID.SYSTEM_TIFANAS_RESULT_01;
			TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE effType = TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.INVALID;
			if( TIFANA.CTifana.IsImmediateUse( m_LastFocusID, out effType ) == true )
			{
				if( !TIFANA.CTifana.IsEternalEffect( effType ) )
				{
					DateTime DTimeEffectEnd	= GetEffectEndTime( effType );
					string strcat			= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_TIME_01, DTimeEffectEnd.Year, DTimeEffectEnd.Month, DTimeEffectEnd.Day );
					string strhour			= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_TIME_02, DTimeEffectEnd.Hour, DTimeEffectEnd.Minute, DTimeEffectEnd.Second );
					CMessageManager.SetString( strcat, strhour );
					msgId					= MSG_ID.SYSTEM_TIFANAS_RESULT_02;
				}
			}
			CMessageManager.SetItem( TIFANA.CTifana.GetItemId( m_LastFocusID ) );
			CMessageManager.SetNumber( (int)TIFANA.CTifana.GetItemNum( m_LastFocusID ), 0 );
			text			= CMessageManager.GetMessage( msgId );
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA
		||       TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
		{
			MSG_ID msgId	= MSG_ID.NUM;

			int price		= TIFANA.CTifana.GetItemPrice( m_LastFocusID );

			// レシピ集かどうかでパタン分岐
			if (TIFANA.CTifana.IsRecipe(m_LastFocusID) == true)
			{
				CFixedRecipeBookData commodityData = CGameData.GetFixedRecipeBookData(TIFANA.CTifana.GetItemId(m_LastFocusID));
				if (commodityData == null)
				{
					Global.Assert( false );
					return;
				}
				CMessageManager.SetString( commodityData.name );
				CMessageManager.SetNumber( price );
				msgId			= MSG_ID.SYSTEM_GMEDALEXCHANGE_RESULT_01;
			}
			else
			{
				TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE effType = TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.INVALID;
				if (TIFANA.CTifana.IsImmediateUse(m_LastFocusID, out effType) == true)
				{
					if (!TIFANA.CTifana.IsEternalEffect(effType))
					{
						DateTime DTimeEffectEnd = GetEffectEndTime(effType);
						string strcat	= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_TIME_01, DTimeEffectEnd.Year, DTimeEffectEnd.Month, DTimeEffectEnd.Day );
						string strhour	= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_TIME_02, DTimeEffectEnd.Hour, DTimeEffectEnd.Minute, DTimeEffectEnd.Second );
						CMessageManager.SetItem( TIFANA.CTifana.GetItemId( m_LastFocusID ) );
						CMessageManager.SetNumber( (int)TIFANA.CTifana.GetItemNum( m_LastFocusID ), price );
						CMessageManager.SetString( strcat, strhour );
						msgId			= MSG_ID.SYSTEM_GMEDALEXCHANGE_RESULT_03;
					}
					else
					{
						CMessageManager.SetItem( TIFANA.CTifana.GetItemId( m_LastFocusID ) );
						CMessageManager.SetNumber( (int)TIFANA.CTifana.GetItemNum( m_LastFocusID ), price );
						msgId			= MSG_ID.SYSTEM_GMEDALEXCHANGE_RESULT_02;
					}
				}
				else
				{
					CMessageManager.SetItem( TIFANA.CTifana.GetItemId( m_LastFocusID ) );
					CMessageManager.SetNumber( (int)TIFANA.CTifana.GetItemNum( m_LastFocusID ), price );
					msgId			= MSG_ID.SYSTEM_GMEDALEXCHANGE_RESULT_02;
				}
			}
			text			= CMessageManager.GetMessage( msgId );
		}
		else
		{
			Global.Assert( false );
			return;
		}

		// OK from this dialog enters OnClick in DIALOG_RESULT, which refreshes the cell and
		// returns to the list.
		m_dialogOK.OpenDialog( text, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.OK, OnClick );
        m_state = STATE.DIALOG_RESULT;

    }

    // ジェム不足
    void OpenGemShortageDialog()
    {
        // YES here goes to the shop scene with this store as return scene; NO returns to the list.
        if (m_dialogYesNo.IsOpenDialog()) return;

		string text						= CMessageManager.GetMessage( MSG_ID.MENU_SHOP_VIRTUAL_MONEY_SHORTAGE );	//	ジェムがありません
        m_dialogYesNo.OpenDialog( text, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.YES, (int)USER_ID.NO, this.OnClick );
		m_state		= STATE.DIALOG_GEM_SHORTAGE;

    }

    /// <summary>
    /// The shortage dialogs answer with OK in DIALOG_ERROR, which clears the purchase and returns
    /// to the list.
    /// </summary>
    void OpenMedalShortageDialog()
    {
        if (m_dialogOK.IsOpenDialog()) return;

        string text = "メダルが足りません！";
        m_dialogOK.OpenDialog(text, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)CUITifanaItemList.USER_ID.OK, OnClick );
        m_state = STATE.DIALOG_ERROR;
    }

    void OpenPamelaPointShortageDialog()
    {
        if (m_dialogOK.IsOpenDialog()) return;

        string text = "パメラポイントが足りません！";
        m_dialogOK.OpenDialog(text, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)CUITifanaItemList.USER_ID.OK, OnClick );
        m_state = STATE.DIALOG_ERROR;
    }

    void OpenQpShortageDialog()
    {
        if (m_dialogOK.IsOpenDialog()) return;

        string text = "QPが足りません！";
        m_dialogOK.OpenDialog(text, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)CUITifanaItemList.USER_ID.OK, OnClick );
        m_state = STATE.DIALOG_ERROR;
    }
    
    // ポーチパンパン
    void OpenContainerOverDialog()
    {
        // Three choices: MIX goes to the mix scene, YES goes to pouch expansion, NO returns to the
        // list.
        if (m_dialog3.IsOpenDialog()) return;

        m_dialog3.OpenDialogBtn( CMessageManager.GetMessage( MSG_ID.MENU_CONTENAFULL_CH ), "90_btn_chougou_l_0", "90_btn_kakuchou_0", "90_btn_return_l_0", CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)USER_ID.MIX, (int)USER_ID.YES, (int)USER_ID.NO, SE_ID.DECIDE, SE_ID.DECIDE, SE_ID.CANCEL01, OnClick);
        m_state = STATE.DIALOG_CONTAINER_OVER;
    }

    /// <summary>
    /// 受付終了ダイアログ
    /// </summary>
    void OpenClosingTimeDialog()
    {
        // The OK button sends RETURN, so acknowledging leaves the store; DIALOG_ERROR keeps the
        // dialog answerable during animations.
        if (m_dialogOK.IsOpenDialog()) return;

        m_dialogOK.OpenDialog( CMessageManager.GetMessage( MSG_ID.SYSTEM_TIFANAS_CLOSE ), CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)CUITifanaItemList.USER_ID.RETURN, OnClick );

        m_state = STATE.DIALOG_ERROR;
    }

    // 効果が残っている
    void OpenEffectRemainDialog( TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE eEffType )
    {
        // If no effect is running after all, it asserts and continues with the store's normal
        // balance check and confirmation.
        if (EffectRemains() == false)
        {
            Global.Assert(false);
            if (TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE)
            {
                if (m_queueMedalContainer.Count < TIFANA.CTifana.GetItemPrice(m_LastFocusID))
                {
                    OpenMedalShortageDialog();
                }
                else
                {
                    OpenConfirmDialogExchange();
                }
            }
            else if (TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA)
            {
                if (IsPamelaPointShortage())
                {
                    OpenPamelaPointShortageDialog();
                }
                else
                {
                    OpenConfirmDialogPamela();
                }
            }
            else if (TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA)
            {
                if (IsGemShortage())
                {
                    OpenGemShortageDialog();
                }
                else
                {
                    OpenConfirmDialogTifana();
                }
            }
            else if (TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE)
            {
                if (IsQpShortage())
                {
                    OpenQpShortageDialog();
                }
                else
                {
                    OpenConfirmDialogQpExchange();
                }
            }
            return;
        }

		// The message shows the effect's end date and time, after which the commodity can be
		// bought again.
		DateTime DTimeEffectEnd	= GetEffectEndTime( eEffType );
		string strcat			= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_TIME_01, DTimeEffectEnd.Year, DTimeEffectEnd.Month, DTimeEffectEnd.Day );
		string strhour			= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_TIME_02, DTimeEffectEnd.Hour, DTimeEffectEnd.Minute, DTimeEffectEnd.Second );
		string strDescription		= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_EFFECT_REMAIN, strcat, strhour, null );	// 効果が終わったら購入できる
        m_dialogOK.OpenDialog(strDescription, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)CUITifanaItemList.USER_ID.OK, (int _userId)=>{} );

        m_state = STATE.DIALOG_EFFECT_REMAIN;
    }

    // レシピ集の注意喚起
    void OpenRecipeAttentionDialog()
    {
		// Yes/no dialog with the recipe-book message, moving to DIALOG_ATTENTION_RECIPE.
		string strDescription				= CMessageManager.GetMessage( MSG_ID.SYSTEM_GMEDALEXCHANGE_YN_05 );	// レシピ
        m_dialogYesNo.OpenDialog(strDescription, CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)CUITifanaItemList.USER_ID.YES, (int)CUITifanaItemList.USER_ID.NO, (int _userId)=>{} );

        m_state = STATE.DIALOG_ATTENTION_RECIPE;
    }

    /// <summary>
    /// Creates the character screen once and reuses it, adds a fresh header whose return id -1
    /// reaches OnClick as cancel, and registers that header among the screen's parts.
    /// </summary>
    void OpenCharacterSelect()
    {
        m_state = STATE.SELECT_CHARACTER;
        CSingleton <CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(false);
        CSingleton <CMainMenuManager>.Instance.SetActiveMainCommand(false);

        if( m_charaSelect == null )
        {
			Debug.Log( "パーティ選択画面のＵＩを無理やり流用している都合でAssertが２つ出ますが、無害なので気にしないでください　山田" );
            m_charaSelect	= CSingleton < CUIManager >.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_CHARACTER)
                as CUIMMPartySelectCharacter;
			m_charaSelect.Create( new CUIMMPartySelectCharacter.Description(-1, CPartyData.MEMBER.MEMBER_0) );
			m_charaSelect.callbackOnClickFunc = OnClick;
        }

        GameObject objHeaderPrefab	= CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/MainHeader" ) as GameObject;
       	GameObject objHeader		= CSingleton<CInstanceManager>.Instance.Instantiate( objHeaderPrefab ) as GameObject;
		CUIUtl.SetChildUIRoot2D( objHeader );
		m_charaHeader				= objHeader.GetComponent< CUIMainHeader >();
		CUIMainHeader.Description headerDesc	= new CUIMainHeader.Description("05_caption_01")
			.AddReturn( CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, -1 )
			.SetPosition( new UnityEngine.Vector3( 0, 746.0f ) );
		m_charaHeader.Create( headerDesc );

		m_charaSelect.uiPartsList.Add( objHeader );
    }

    /// <summary>
    /// Cancel reserves a return to the list, a pick reserves the confirmation; Update applies the
    /// reservation once the screen stops animating.
    /// </summary>
    void CloseCharacterSelect( bool bCancel )
    {
		m_reserveState = bCancel? STATE.SELECT_ITEM : STATE.DIALOG_PURCHASE_CONFIRM;
		m_charaSelect.DestroyUIParts();

		if( m_charaHeader != null )
        {
			m_charaHeader.ExecuteAnimOut();
        }
        else
        {
			Global.Assert( false );
        }
    }

    /// <summary>
    /// Recipe books and immediate-use commodities never take pouch space. Otherwise pouch count
    /// plus items received minus medals paid is compared with capacity; e.g. 98 held, capacity 100,
    /// 5 items for 3 medals gives 100, which still fits.
    /// </summary>
    private bool IsContainerOver()
    {
		if( TIFANA.CTifana.IsRecipe( m_LastFocusID ) == true ) return false;		// レシピ集はポーチに入らない
		if( TIFANA.CTifana.IsImmediateUse( m_LastFocusID ) == true ) return false;	// 即時消費もポーチに入らない
		int nItemNum	= TIFANA.CTifana.GetItemNum( m_LastFocusID );
		int nPrice		= (TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE)? TIFANA.CTifana.GetItemPrice( m_LastFocusID ) : 0;	// 支払ったメダルの分は空く
		int nContainer	= CGameData.GetContainerDataNum() + nItemNum - nPrice;
		return CGameData.GetPlayerData().GetContainerCapacity() < nContainer;
    }

    /// <summary>
    /// ティファナ
    /// </summary>
    /// <returns></returns>
    private bool IsGemShortage()
    {
        // Compares the price with the player's virtual money; another store type asserts and
        // reports no shortage.
        Global.Assert(TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA);
        if ((int)TIFANA.CTifana.StoreType != (int)TIFANA.CTifana.STORE_TYPE.TIFANA) return false;
		return TIFANA.CTifana.GetItemPrice( m_LastFocusID ) > CGameData.GetPlayerData().GetVirtualMoney();
    }

    /// <summary>
    /// パメラ
    /// </summary>
    /// <returns></returns>
    private bool IsPamelaPointShortage()
    {
        // Same check with the PAMELA price against the player's PAMELA points.
        Global.Assert(TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA);
        if (TIFANA.CTifana.StoreType != TIFANA.CTifana.STORE_TYPE.PAMELA) return false;
		return (int)TIFANA.CTifana.GetItemPricePamela( m_LastFocusID ) > CGameData.GetPlayerData().GetPamelaPoint();
    }

    /// <summary>
    /// QP
    /// </summary>
    /// <returns></returns>
    private bool IsQpShortage()
    {
        // Same check with the QP price against the player's QP.
        Global.Assert(TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE);
        if (TIFANA.CTifana.StoreType != TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE) return false;
		return TIFANA.CTifana.GetItemPriceQP( m_LastFocusID ) > CGameData.GetPlayerData().GetQP();
    }

	//=======
	// 即時消費系の処理
	//=======
	/// <summary>
	/// 指定された効果終了時刻
	/// </summary>
	private DateTime GetEffectEndTime( TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE effectType )
	{
		// Unknown effect types assert and return INVALID_DATE_TIME, which EffectRemains reads as
		// no running effect.
		switch( effectType )
		{
		case TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.EXP_BOOST:		return m_ExpBoostEnd;
		case TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.LP_DISCOUNT:		return m_LPDiscountEnd;
		case TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.QUALITY_UP:		return m_QualityUpEnd;
		default:
			Global.Assert( false );	return STimeStamp.INVALID_DATE_TIME;
		}
	}

	/// <summary>
	/// 選択中の商品の効果が残っているかどうか
	/// </summary>
	private bool EffectRemains()
	{
		// True only for a time-limited effect whose known end time is still after the current
		// time.
		TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE effType = TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.INVALID;
		if( TIFANA.CTifana.IsImmediateUse(m_LastFocusID, out effType) )
		{
			if( TIFANA.CTifana.IsEternalEffect( effType ) )	{ return false; }
			DateTime EffectEnd	= GetEffectEndTime( effType );
			if( EffectEnd.Equals( STimeStamp.INVALID_DATE_TIME ) ) { return false; }
			return (EffectEnd > CGameData.GetCurrentTime());
		}
		return false;
	}

    /// <summary>
    /// レシピ集を買っても材料が手に入らず作れない時に真
    /// </summary>
    /// <returns></returns>
    private static bool IsImpossibleRecipe( int commodityID )
    {
        // Non-recipe commodities give false. For each recipe of the book, a crafted item that is
        // not derived ends with false; otherwise each derived ITEM material never obtained is
        // traced to the recipes that craft it, and any such recipe whose book is neither LOCKED
        // nor UNLOCKED gives true.
        if( TIFANA.CTifana.IsRecipe( commodityID ) == false ) return false;
        int bookID          = TIFANA.CTifana.GetItemId( commodityID );

        for( int i = 0 ; i < CGameData.GetFixedRecipeDataNum() ; ++i )
        {
            CFixedRecipeData srd    = CGameData.GetFixedRecipeData( i );
            if( srd == null )
            {
                Global.Assert( false );
            }
            // レシピ集商品に対応する調合を見つけた
            else if( srd.bookID == bookID )
            {
                CFixedItemData crafted  = CGameData.GetFixedItemData( (int)srd.itemID);
                if( CGameData.IsDerivedItem( (int)srd.itemID ) == false )
                {
                    return false;
                }
                // 素材を一個づつ見てく
                for( int j = 0 ; j < 4 ; ++j )
                {
                    // 調合で作れるアイテム以外は見ない
                    if( srd.arrayMaterialType[j] != CFixedRecipeData.MATERIAL_TYPE.ITEM || CGameData.IsDerivedItem( (int)srd.arrayMaterialID[j] ) == false ) continue;
                    int itemID                      = (int)srd.arrayMaterialID[j];
                    // 入手済みなら問題ない
                    if( CGameData.GetItemData().GetFlag( (int)srd.arrayMaterialID[j] ) == true ) continue;
                    // 素材を作るレシピを探す
                    for( int k = 0 ; k < CGameData.GetFixedRecipeDataNum() ; ++k )
                    {
                        CFixedRecipeData srdb   = CGameData.GetFixedRecipeData( k );
                        if( srdb == null )
                        {
                            Global.Assert( false );
                        }
                        else if( srdb.itemID == itemID )
                        {
                            CRecipeBookData bookData    = CGameData.GetRecipeBookData( srdb.bookID );
                            if( bookData == null )
                            {
                                Global.Assert( false );
                                return true;
                            }
                            DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE nState     = bookData.GetState();
                            if(    ( nState != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.LOCKED )
                            && ( nState != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED ) )
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }




    #region オーバライド
    /// <summary>
    /// アニメーションin
    /// </summary>
    public override void ExecuteAnimIn()
    {
        // Shows all parts: the drag panel tween runs alpha 0 to 1, the header runs its own
        // animation, and message, list base and tab buttons slide in. Tab buttons hidden by
        // Reposition are skipped, so empty tabs stay hidden.
        base.ExecuteAnimIn();
		TweenAlpha animTween	= dragPanel.GetComponent<TweenAlpha>();
		if( animTween != null )
		{
			animTween.from		= 0;
			animTween.to		= 1;
		}
		for( int i = 0 ; i < (int)CUITifanaItemList.PARTS.NUM ; ++i )
		{
            GameObject obj	= uiPartsList[i];
            // === 非表示の売り場タブはそのまま
            bool bTabButton	= (int)CUITifanaItemList.PARTS.LIST_BASE < i && i <= (int)CUITifanaItemList.PARTS.TAB_BTN_END;
            bool bVisible	= bTabButton && !obj.activeSelf;
            if( bVisible )
            {
                Debug.Log( "ignore parts " + (CUITifanaItemList.PARTS)i );
                continue;
            }
            if( i == ( int)CUITifanaItemList.PARTS.HEADER )
            {
                CUIMainHeader uiHeader	= obj.GetComponent< CUIMainHeader >();
				uiHeader.ExecuteAnimIn();
            }
            else if( i == (int)CUITifanaItemList.PARTS.MSG
                || i == (int)CUITifanaItemList.PARTS.LIST_BASE
                || bTabButton )
            {
                SetAnimationSlideRight( true, obj );
            }
			obj.SetActive( true );
		}
		// Player info animation is turned off and the main command bar shown again.
		CSingleton< CMainMenuManager >.Instance.ChangeMainPlayerInfoAnimation(false);
		CSingleton< CMainMenuManager >.Instance.SetActiveMainCommand(true);
    }

    /// <summary>
    /// アニメーションout
    /// </summary>
    public override void ExecuteAnimOut()
    {
        // Closes any open dialog without a follow-up, animates both headers out and slides every
        // other part except the list away.
        base.ExecuteAnimOut();

    	if( m_dialogOK.IsOpenDialog() )
    	{
    		m_dialogOK.CloseDialog( ()=>{}, true ) ;
    	}

    	if( m_dialogYesNo.IsOpenDialog() )
    	{
			m_dialogYesNo.CloseDialog( ()=>{} ) ;
    	}

    	if( m_dialog3.IsOpenDialog() )
    	{
			m_dialog3.CloseDialog( ()=>{} ) ;
    	}

		CUIMainHeader uiHeader			= uiPartsList[(int)CUITifanaItemList.PARTS.HEADER].GetComponent< CUIMainHeader >();
		uiHeader.ExecuteAnimOut();
		if( m_charaHeader != null )
		{
			m_charaHeader.ExecuteAnimOut();
		}

        for( int i = 0 ; i < (int)CUITifanaItemList.PARTS.NUM ; ++i )
		{
            if( i == (int)CUITifanaItemList.PARTS.HEADER )
            {
                continue;
            }
            if( i == (int)CUITifanaItemList.PARTS.LIST )
            {
                continue;
            }
            GameObject obj				= uiPartsList[i];
			SetAnimationSlideRight( false, obj );
		}
    }
    #endregion



	/// <summary>
	/// プレイヤーの所持メダルを現在の数に
	/// </summary>
	private void UpdateMedalNum()
	{
		// Builds the medal queue from the pouch on first use, then shows its count and disables
		// purchase buttons whose medal price exceeds it; buttons are not enabled again here.
		Global.Assert( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE );
		if( TIFANA.CTifana.StoreType != TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE   )	return;

		if( m_queueMedalContainer == null )
		{
			List< ulong > MedalContainerList	= new List<ulong>();
			// Collects the container ids of the medal item, then queues them so ExecuteBuy can
			// take them one at a time.
			CMix.GetContainerList_Item( 425, ref MedalContainerList, 0, false );
			m_queueMedalContainer				= new Queue<ulong>( MedalContainerList );
		}

		int nMedalNum							= m_queueMedalContainer.Count;

		GameObject objMedalInfo					= uiPartsList[(int)CUITifanaItemList.PARTS.LIST_BASE].transform.FindChild("MedalInfo").gameObject;
		CMix.SetUILabelNum( objMedalInfo, "MedalNum", nMedalNum );
		for( int i = 0 ; i < itemList.Count ; ++i )
		{
			GameObject item				= itemList[i];
			Transform trnsPurchaseButton= item.transform.FindChild("PurchaseButton");
			if( TIFANA.CTifana.GetItemPrice( trnsPurchaseButton.GetComponent<CUIOnClick>().userId ) > nMedalNum )
			{
				CUIMenuButtonController clsButtonCtrl = trnsPurchaseButton.GetComponent<CUIMenuButtonController>();
				clsButtonCtrl.SetEnableTouch( false );
				clsButtonCtrl.SetState( CUIMenuButtonController.STATE.DISABLE );
			}
		}
	}

    /// <summary>
    /// 実際に取引をするのに必要な情報をサーバに送る
    /// </summary>
    private void ExecuteBuy()
    {
        // Sends the purchase of m_LastFocusID; the same callbacks as the stock check are
        // registered, and CONNECTING_SERVER lets CB_SUCCESS tell a purchase reply from a stock
        // reply.
        S_SEND_TIFANA_STORE_DATA	sSend = new S_SEND_TIFANA_STORE_DATA();
        sSend.STORE_TYPE			= (int)TIFANA.CTifana.StoreType;
        sSend.COMMODITY_ID			= m_LastFocusID;

		// === メダル交換は支払うメダルのポーチＩＤを送る
		if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
		{
			// MEDAL_EXCHANGE pays with actual medals: one container id per medal of the price.
			sSend.CONTAINER_ID_PAY	= new string[ TIFANA.CTifana.GetItemPrice( m_LastFocusID ) ];		// 表示値が枚数なので
			bool bHaveSomeMedal		= m_queueMedalSend.Count > 0;
			int nMedalNum			= TIFANA.CTifana.GetItemPrice( m_LastFocusID );
			// On a retry m_queueMedalSend still holds the last payment and must match the price; a
			// first attempt takes medals from the pouch queue.
			if( bHaveSomeMedal )
			{
				// 再送時は前回と同じメダルを送る
				if( m_queueMedalSend.Count != nMedalNum )
				{
					OpenMedalShortageDialog();
					return;
				}
			}
			else
			{
				if( m_queueMedalContainer.Count < nMedalNum )
				{
					OpenMedalShortageDialog();
					return;
				}
			}

			// Each sent id is queued again in m_queueMedalSend, so a failure can resend the same
			// medals and a success can delete them; e.g. price 3 moves three ids from
			// m_queueMedalContainer to m_queueMedalSend.
			for( int i = 0 ; i < nMedalNum ; ++i )
			{
				ulong containerID	= bHaveSomeMedal? m_queueMedalSend.Dequeue() : m_queueMedalContainer.Dequeue();
				sSend.CONTAINER_ID_PAY[i] = containerID.ToString();
				m_queueMedalSend.Enqueue( containerID );
			}
		}
		else
		{
			// Other stores send one entry holding the price as text.
			sSend.CONTAINER_ID_PAY	= new string[1] { TIFANA.CTifana.GetItemPrice( m_LastFocusID ).ToString() };
		}

		CProtocolMgr.RegCallBack		( E_PROTO.TIFANA_STORE, CB_SUCCESS, CB_FAILURE );
		CProtocolMgr.Send				( E_PROTO.TIFANA_STORE, sSend );

		m_state							= STATE.CONNECTING_SERVER;
    }

    /// <summary>
    /// 残り時間の表記
    /// </summary>
    void UpdateLeftTime( int commodityId, GameObject obj = null )
    {
        // Shows the time left until the commodity stops being offered. With no cell passed, the
        // cell is found by purchase-button user id.
        if( obj == null )
        {
            obj			= itemList.Find( (GameObject item) =>
            {
                return item.transform.FindChild("PurchaseButton").GetComponent<CUIOnClick>().userId == commodityId;
            });
            if( obj == null )
            {
                Global.Assert( false );
                return;
            }
        }
        GameObject objLeftTime  = obj.transform.FindChild("TimeLeft").gameObject;

		DateTime DTimeNow		= CGameData.GetCurrentTime();
		DateTime DTimeRemain	= s_invalidTime;		// 期限
        if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
        {
			// TIFANA: the listing end, moved earlier by the weekday mask, and for highlighted
			// discounted commodities the discount end when that comes first.
			CFixedGeneralStoreData data	= CGameData.GetFixedGeneralStoreData( commodityId );
			if( data == null )
			{
				Global.Assert( false );
				objLeftTime.SetActive( false );
				return;
			}
			DateTime DTimeStop			= STimeStamp.Parse( data.displayEndTime );

			// 曜日指定がある場合は掲載されない曜日の前日末で止まる
			int resetBit			= data.displayDayLimit;
			// 255 means every day; otherwise the next six days are scanned and the listing stops
			// at 23:59:59 before the first day missing from the mask. E.g. now Friday, mask
			// without Sunday: stop is Saturday 23:59:59.
			if( 255 > resetBit )
			{
				for( int offset = 1 ; offset < 7 ; ++offset )
				{
					DateTime otherDay			= DTimeNow.AddDays( offset );
					System.DayOfWeek DOW		= otherDay.DayOfWeek;
					int nUIBit					= ( DOW == DayOfWeek.Sunday )? 128 : 1 << (int)DOW;
					if( ( nUIBit & resetBit ) == 0 )
					{
						DTimeStop			= new DateTime( otherDay.Year, otherDay.Month, otherDay.Day, 0,0,0 );
						DTimeStop			= DTimeStop.AddSeconds( -1 );
					}
					if( otherDay > DTimeStop )	break;
				}
			}
			DTimeRemain					= DTimeStop;
			// ---- 割引終了時刻 < 売り場期限 の場合には割引終了までを表示
			if(  TIFANA.CTifana.IsImpact( commodityId, true ) == true )
			{
				// The discount end is moved earlier by its own weekday mask in the same way.
				DateTime DTimeSale					= STimeStamp.Parse( data.discountEndTime );
				int sellBit							= data.discountDayLimit;
				if( 255 > sellBit )
				{
					for( int offset = 1 ; offset < 7 ; ++offset )
					{
						DateTime otherDay			= DTimeNow.AddDays( offset );
						System.DayOfWeek DOW		= otherDay.DayOfWeek;
						int nUIBit					= ( DOW == DayOfWeek.Sunday )? 128 : 1 << (int)DOW;
						if( ( nUIBit & sellBit ) == 0 )
						{
							DTimeSale				= new DateTime( otherDay.Year, otherDay.Month, otherDay.Day, 0,0,0 );
							DTimeSale				= DTimeSale.AddSeconds( -1 );
							break;
						}
						if( otherDay > DTimeSale || otherDay > DTimeStop )	break;
					}
				}
				// The discount end wins when it is earlier than the listing end, or when the
				// listing end is the sentinel.
				if( DTimeSale < DTimeStop || DTimeStop.Equals( s_invalidTime ) )
				{
					DTimeRemain			= DTimeSale;
				}
			}
        }
        else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
        {
			CFixedExchangeData data	= CGameData.GetFixedExchangeData( commodityId );
			if(data == null)
			{
				Global.Assert( false );
				objLeftTime.SetActive( false );
				return;
			}
			// The other stores show the end of their fixed listing window.
			DTimeRemain				= STimeStamp.Parse( data.endTime );
        }
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA )
        {
			CFixedExchangeData data	= CGameData.GetFixedPamelaShopData( commodityId );
			if(data == null)
			{
				Global.Assert( false );
				objLeftTime.SetActive( false );
				return;
			}
			DTimeRemain				= STimeStamp.Parse( data.endTime );
        }
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
        {
			CFixedQpExchangeData data	= CGameData.GetFixedQpExchangeData( commodityId );
			if(data == null)
			{
				Global.Assert( false );
				objLeftTime.SetActive( false );
				return;
			}
			DTimeRemain				= STimeStamp.Parse( data.DisplayEndTime );
        }

		// Hidden for the sentinel or for 100 days or more. Under a day shows hours and minutes
		// (hours hidden under an hour), otherwise days and hours; e.g. 2 days 5 h 40 min shows 2
		// and 5.
		TimeSpan DTimeLeft			= DTimeRemain - DTimeNow;
		if( DTimeRemain.Equals( s_invalidTime ) || DTimeLeft.Days >= 100 )
		{
			objLeftTime.SetActive( false );
			return;
		}

		objLeftTime.SetActive( true );
		Transform trnsDHLayout			= objLeftTime.transform.FindChild( "DayHour" );
		Transform trnsHMLayout			= objLeftTime.transform.FindChild( "HourMin" );
		if( DTimeLeft.Days < 1 )
		{
			trnsDHLayout.gameObject.SetActive( false );
			trnsHMLayout.gameObject.SetActive( true );

			GameObject hour				= trnsHMLayout.FindChild( "Hour" ).gameObject;
			GameObject minite			= trnsHMLayout.FindChild( "Min" ).gameObject;
			if( DTimeLeft.Hours < 1 )
			{
				hour.SetActive( false );
				if( DTimeLeft.Minutes == 0 && DTimeLeft.Seconds > 0 )
				{
					// 残り１分未満は１分と表示
					DTimeLeft	= new TimeSpan( 0,1,0 );
				}
			}
			else
			{
				hour.SetActive( true );
				CMix.SetUILabelNum( hour, "Num", DTimeLeft.Hours );
			}
			CMix.SetUILabelNum( minite, "Num", DTimeLeft.Minutes );
		}
		else
		{
			trnsDHLayout.gameObject.SetActive( true );
			trnsHMLayout.gameObject.SetActive( false );

			GameObject day				= trnsDHLayout.FindChild( "Day" ).gameObject;
			GameObject hour				= trnsDHLayout.FindChild("Hour").gameObject;
			CMix.SetUILabelNum( day, "Num", DTimeLeft.Days );
			CMix.SetUILabelNum( hour, "Num", DTimeLeft.Hours );
		}

		// The time labels are coloured white after the cell's other labels were set to the normal
		// colour.
		UILabel[] labels			= objLeftTime.GetComponentsInChildren< UILabel >();
		foreach( UILabel l in labels )
		{
			l.color					= FontColor.NormalWhite;
		}
    }

    /// <summary>
    /// 残り取引回数の表記
    /// </summary>
    void UpdateLeftNum( int commodityId, GameObject obj = null )
    {
        // Shows remaining purchases for commodities with a positive times limit and sells the cell
        // out when none are left; MEDAL_EXCHANGE and PAMELA sell out when the commodity leaves its
        // listing window.
        if( obj == null )
        {
            obj			= itemList.Find( (GameObject item) =>
            {
                return item.transform.FindChild("PurchaseButton").GetComponent<CUIOnClick>().userId == commodityId;
            });
            if( obj == null )
            {
                Global.Assert( false );
                return;
            }
        }
        GameObject objLeftNum       = obj.transform.FindChild("Left").gameObject;

		bool bLeftLimit		= false;
        if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
        {
			CFixedGeneralStoreData data	= CGameData.GetFixedGeneralStoreData( commodityId );
			if( data == null )
			{
				Global.Assert( false );
			}
			// 回数有効ならテキスト表示を切り替え
			else if( data.timesLimit > 0 )
			{
				bLeftLimit			= true;
				int num				= data.timesLimit;

				// 掲載開始後に買った回数を差し引く
				if( CValiableDataMgr.TIFANAS.Count() > commodityId )
				{
					// Purchases made before the current listing start do not count; e.g. limit 3
					// with 2 buys since the start leaves 1, and 0 or less sells out.
					if( CValiableDataMgr.TIFANAS.LIST[commodityId].GetBuyDateTime() >= STimeStamp.Parse(data.displayStartTime) )
					{
						num			-= CValiableDataMgr.TIFANAS.LIST[commodityId].GetBuyCount();
					}

				}
				else
				{
					Global.Assert( false );
				}
				if( num <= 0 )
				{
					SetSoldOut( commodityId, obj );
				}
				CMix.SetUILabelNum( objLeftNum, "Num", num );
				UILabel[] labels	= objLeftNum.GetComponentsInChildren<UILabel>();
				foreach( UILabel label in labels )
				{
					if( label != null )
					{
						label.color	= FontColor.Normal;	// 白
					}
				}
			}
        }
        else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
        {
			if( !isAvailable( commodityId ) )
			{
				SetSoldOut( commodityId, obj );
			}
        }
        else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA )
        {
			if( !isAvailable( commodityId ) )
			{
				SetSoldOut( commodityId, obj );
			}
        }
        else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
        {
			CFixedQpExchangeData data	= CGameData.GetFixedQpExchangeData( commodityId );
			if( data == null )
			{
				Global.Assert( false );
			}
			else if( data.TimesLimit > 0 )
			{
				bLeftLimit			= true;
				int num				= data.TimesLimit;

				// 掲載開始後に買った回数を差し引く
				if( CValiableDataMgr.QPEXCHANGE.Count() > commodityId )
				{
					if( CValiableDataMgr.QPEXCHANGE.LIST[commodityId].GetBuyDateTime() >= STimeStamp.Parse(data.DisplayStartTime) )
					{
						num			-= CValiableDataMgr.QPEXCHANGE.LIST[commodityId].GetBuyCount();
					}
				}
				else
				{
					Global.Assert( false );
				}
				if( num <= 0 )
				{
					SetSoldOut( commodityId, obj );
				}
				CMix.SetUILabelNum( objLeftNum, "Num", num );
				UILabel[] labels	= objLeftNum.GetComponentsInChildren<UILabel>();
				foreach( UILabel label in labels )
				{
					if( label != null )
					{
						label.color	= FontColor.Normal;
					}
				}
			}
        }

		// The counter is shown only for commodities with a positive times limit.
		objLeftNum.SetActive( bLeftLimit );
    }

	/// <summary>
	/// listから削除と表示物の整理
	/// </summary>
	private void SetSoldOut( int commodityId, GameObject obj = null )
	{
		// Hides the cell, drops it from itemList and lays the list out again so tabs that became
		// empty lose their buttons.
		Debug.Log( "SetSoldOut " + commodityId );

		if( obj == null )
		{
			obj			= itemList.Find( (GameObject item) =>
			{
				return item.transform.FindChild("PurchaseButton").GetComponent<CUIOnClick>().userId == commodityId;
			});
			if( obj == null )
			{
				Global.Assert( false );
				return;
			}

		}
		obj.SetActive( false );
		// A cell sold out as the list is made (before Create( Desc ) fills itemList) is only hidden:
		// the list leaves inactive cells out of its layout.
		if( itemList != null )
		{
			itemList.Remove( obj );
			Reposition();
		}
	}

	/// <summary>
	/// 売り場ごとに掲載期間内かを判定
	/// </summary>
	private bool isAvailable( int commodityId )
	{
		// Dispatches the listing-window check to the current store; an unknown type asserts and
		// gives false.
		if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
		{
			return TIFANA.CTifana.isAvailableExchange( commodityId );
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
		{
			return TIFANA.CTifana.isAvailableTifana( commodityId );
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.PAMELA )
		{
			return TIFANA.CTifana.isAvailablePamela( commodityId );
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
		{
			return TIFANA.CTifana.isAvailableQpExchange( commodityId );
		}
		Global.Assert( false );
		return false;
    }





	/// <summary>
	/// Asks the server about stock for every cell in itemList order, with commodity id -1 marking a
	/// check rather than a purchase. For TIFANA the last entry is the legal window and is sent as
	/// "1"; the reply comes back in the same order for SetList.
	/// </summary>
	private void SendAvailabilityCheckRequest()
	{
		// A reload hides all parts again until the reply arrives.
		if( m_state == STATE.DIALOG_RELOAD )
		{
			foreach( GameObject obj in uiPartsList )
			{
				obj.SetActive( false );
			}
		}

		// CHECK_AVAILABLE tells CB_SUCCESS to treat the reply as a stock list and makes OnClick
		// ignore clicks meanwhile.
		m_state								= STATE.CHECK_AVAILABLE;
		S_SEND_TIFANA_STORE_DATA sSend		= new S_SEND_TIFANA_STORE_DATA();
		sSend.STORE_TYPE					= (int)TIFANA.CTifana.StoreType;
		sSend.COMMODITY_ID					= -1;
		sSend.CONTAINER_ID_PAY				= new string[itemList.Count];	// ティファナの時は末尾に取引法表記がある前提
		for( int n = 0 ; n < sSend.CONTAINER_ID_PAY.Length ; ++n )
		{
			if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA && n == sSend.CONTAINER_ID_PAY.Length-1)
				sSend.CONTAINER_ID_PAY[n]	= "1";
			else
			{
				Transform trnsPurchaseButton= itemList[n].transform.FindChild("PurchaseButton");
				sSend.CONTAINER_ID_PAY[n]	= trnsPurchaseButton.GetComponent<CUIOnClick>().userId.ToString();
			}
		}

		CProtocolMgr.RegCallBack		( E_PROTO.TIFANA_STORE, CB_SUCCESS, CB_FAILURE );
		CProtocolMgr.Send				( E_PROTO.TIFANA_STORE, sSend );
	}

	#region コールバック
	/// <summary>
	/// 取引結果受信時コールバック
	/// </summary>
	/// <param name="_proto"></param>
	/// <param name="_param"></param>
	private bool CB_SUCCESS( E_PROTO _proto, object _param )
	{
		// Effect end times are read from every reply, stock check or purchase alike.
		S_RECV_TIFANA_STORE_DATA sRecv		= _param as S_RECV_TIFANA_STORE_DATA;
        m_ExpBoostEnd						= STimeStamp.Parse( sRecv.PROTO_EXP_BOOST_TIME );
        m_LPDiscountEnd						= STimeStamp.Parse( sRecv.PROTO_LP_SAVING_TIME );
        m_QualityUpEnd						= STimeStamp.Parse( sRecv.PROTO_ITEM_QUALITY_BOOST_TIME );

		// A stock-check reply only rebuilds the list.
		if( m_state == STATE.CHECK_AVAILABLE )
		{
			SetList( sRecv );
			return true;
		}

		if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE )
		{
			// 支払ったメダルをポーチから消す
			while( m_queueMedalSend.Count > 0 )
			{
				// Paid medals are removed from the pouch and m_queueMedalSend ends empty, so the
				// next purchase takes fresh medals.
				CGameData.ClearContainerData( m_queueMedalSend.Dequeue() );
			}

			UpdateMedalNum();		// 更新
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.TIFANA )
		{
			CFixedGeneralStoreData data			= CGameData.GetFixedGeneralStoreData( m_LastFocusID );
			if( data == null )
			{
				Global.Assert( false );
			}
			else if( data.timesLimit > 0 )
			{
				if( CValiableDataMgr.TIFANAS.Count() > m_LastFocusID )
				{
					// Buy count goes up by one, or restarts at 1 when the last buy is before the
					// current listing start; the buy time becomes now, matching the rule
					// UpdateLeftNum reads.
					int num	= CValiableDataMgr.TIFANAS.LIST[m_LastFocusID].GetBuyCount() + 1;

					if( CValiableDataMgr.TIFANAS.LIST[m_LastFocusID].GetBuyDateTime() < STimeStamp.Parse(data.displayStartTime) )
					{
						num	= 1;
					}
					CValiableDataMgr.TIFANAS.LIST[m_LastFocusID].SetBuyCount( num );
					CValiableDataMgr.TIFANAS.LIST[m_LastFocusID].SetBuyDateTime( CGameData.GetCurrentTime() );
				}
				else
				{
					Global.Assert( CValiableDataMgr.TIFANAS.Count() > m_LastFocusID );
				}
			}
		}
		else if( TIFANA.CTifana.StoreType == TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE )
		{
			CFixedQpExchangeData data			= CGameData.GetFixedQpExchangeData( m_LastFocusID );
			if( data == null )
			{
				Global.Assert( false );
			}
			else if( data.TimesLimit > 0 )
			{
				if( CValiableDataMgr.QPEXCHANGE.Count() > m_LastFocusID )
				{
					int num	= CValiableDataMgr.QPEXCHANGE.LIST[m_LastFocusID].GetBuyCount() + 1;

					if( CValiableDataMgr.QPEXCHANGE.LIST[m_LastFocusID].GetBuyDateTime() < STimeStamp.Parse(data.DisplayStartTime) )
					{
						num	= 1;
					}
					CValiableDataMgr.QPEXCHANGE.LIST[m_LastFocusID].SetBuyCount( num );
					CValiableDataMgr.QPEXCHANGE.LIST[m_LastFocusID].SetBuyDateTime( CGameData.GetCurrentTime() );
				}
				else
				{
					Global.Assert( CValiableDataMgr.QPEXCHANGE.Count() > m_LastFocusID );
				}
			}
		}

		// All three currency balances are taken from the server reply.
		CGameData.GetPlayerData().SetVirtualMoney( (uint)sRecv.CURRENT_VIRTUAL_MONEY );
		CGameData.GetPlayerData().SetPamelaPoint( (uint)sRecv.CURRENT_PAMELA_POINT );
		CGameData.GetPlayerData().SetQP( (uint)sRecv.CURRENT_QP );

		// 購入商品の反映
        if( TIFANA.CTifana.IsRecipe( m_LastFocusID ) )
		{
			// Recipe books are unlocked locally; immediate-use items add nothing to the pouch;
			// other items add each container id the server returned.
			Global.Assert( CGameData.GetRecipeBookData( TIFANA.CTifana.GetItemId( m_LastFocusID ) ).GetState() != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED );
			CGameData.GetRecipeBookData( TIFANA.CTifana.GetItemId( m_LastFocusID ) ).SetState( DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED );
            Debug.Log( "unlock recipebook " + TIFANA.CTifana.GetItemId( m_LastFocusID ) );
		}
		else
		{
			TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE effType = TIFANA.CTifana.IMMEDIATE_EFFECT_TYPE.INVALID;
			if (TIFANA.CTifana.IsImmediateUse(m_LastFocusID, out effType) == true)
			{
				Debug.Log( "即時消費アイテム獲得" );
			}
			else if( sRecv.CONTAINER_ID_PURCHASE != null )
            {
                for( int i = 0 ; i < sRecv.CONTAINER_ID_PURCHASE.Length ; ++i )
                {
                    TIFANA.CTifana.AddItemToContainer(m_LastFocusID, ulong.Parse(sRecv.CONTAINER_ID_PURCHASE[i]));
                }
            }
		}

		Debug.Log( "TIFANA_STORE: Success" );

		// The result dialog moves to DIALOG_RESULT; its OK refreshes the cell and returns to the
		// list.
		OpenResultDialog();
		return true;
	}

	/// <summary>
	/// 取引失敗時コールバック
	/// </summary>
	/// <param name="_proto"></param>
	/// <param name="_param"></param>
	private bool CB_FAILURE( E_PROTO _proto, object _param )
	{
		// A null parameter is treated as a connection error and retried after OK, repeating the
		// stock check or the purchase depending on m_state; a reply with an error code shows its
		// message and returns to the title.
		string strDescription = string.Empty;
		if( _param == null )
		{
			strDescription	= CMessageManager.GetMessage( MSG_ID.SYSTEM_LOADING_DATA_ERROR );
			m_serverState	= SERVER_STATE.ERROR_CONNECTING;
		}
		else
		{
            S_RECV_TIFANA_STORE_DATA sRecv = _param as S_RECV_TIFANA_STORE_DATA;
            strDescription = WebUtil.GetErrorString( (int)_proto, sRecv.PROTO_RESULT );
			m_serverState	= SERVER_STATE.ERROR_CRITICAL;
		}

		m_dialogOK.OpenDialog( strDescription ,CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)CUITifanaItemList.USER_ID.OK, (int userId)=>
		{
			m_dialogOK.CloseDialog( ()=>
			{
				Debug.Log( "state : " + m_state );
				if( m_serverState == SERVER_STATE.ERROR_CONNECTING )
				{
					if( m_state == STATE.CHECK_AVAILABLE )
					{
						SendAvailabilityCheckRequest();
					}
					else
					{
						// ExecuteBuy reuses m_queueMedalSend, so a retried MEDAL_EXCHANGE purchase
						// sends the same medals.
						ExecuteBuy();
					}
				}
				else
				{
					// === 続行不可なのでタイトルへ
					CSingleton < CMainMenuManager >.Instance.ReturnTitle();
				}
			}, true );
		} );

		Debug.Log( "TIFANA_STORE: Failure" );

		return true;
	}

    #endregion コールバック
    // 各商品がタブに表示されるかのリスト
    private static List<bool> CreateAvailabilityList( TAB eTab, List<GameObject> ObjList)
    {
        // Returns one flag per cell saying whether it shows under eTab; ALL is all true. For
        // TIFANA the last cell (legal window) is true for every tab. Recipe books go to
        // RECIPEBOOK; one fixed item id and the inheritance costume item go to SPECIAL; the rest
        // by category.
        int NDMAX		= ObjList.Count;
		Global.Assert( NDMAX > 0 );
		List<bool> retvalue				= new List<bool>( NDMAX );

        if ((int)eTab == (int)TAB.ALL)
        {
            for (int nLST = 0; nLST < NDMAX; ++nLST)
            {
                retvalue.Add(true);
            }
        }
        else
        {
            for( int i = 0 ; i < NDMAX ; ++i )
			{
				GameObject item				= ObjList[i];

				retvalue.Add( false );

				// ティファナの末尾は取引法表記
                if (i == NDMAX - 1 && (int)TIFANA.CTifana.StoreType == (int)TIFANA.CTifana.STORE_TYPE.TIFANA )
                {
					retvalue[i]				= true;
					continue;
                }
                int nCommodityID			= item.transform.FindChild("PurchaseButton").GetComponent<CUIOnClick>().userId;
                if( TIFANA.CTifana.IsRecipe( nCommodityID ) )
                {
					retvalue[i]				= ( eTab == TAB.RECIPEBOOK );
                }
                else
                {
					int ID					= TIFANA.CTifana.GetItemId( nCommodityID );
					if( ID == 719 || ID == MIX.CMix.GetInheritanceCostumeItemID() )
					{
						retvalue[i]			= ( eTab == TAB.SPECIAL );
					}
                    else
					{
						CFixedItemData data			= CGameData.GetFixedItemData( ID );
						if(data == null)
						{
							Global.Assert( false );
							continue;
						}
						// カテゴリでタブを振り分け
						CFixedItemData.ITEM_CATEGORY_TAG eCategory	= data.category;
						// Quick-supply and partner items go to SPECIAL, OTHER to MATERIAL, SUPPLY
						// to SUPPLY.
						if( eCategory == CFixedItemData.ITEM_CATEGORY_TAG.QUICK_SUPPLY
						||  eCategory == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA
						)
						{
							retvalue[i]		= ( eTab == TAB.SPECIAL );
						}
						else if( eCategory == CFixedItemData.ITEM_CATEGORY_TAG.OTHER )
						{
							retvalue[i]		= ( eTab == TAB.MATERIAL );
						}
						else if( eCategory == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY )
						{
							retvalue[i]		= ( eTab == TAB.SUPPLY );
						}
						// 1～3が装備品
						else if( 1 <= (int)eCategory  && (int)eCategory <= 3 )
						{
							retvalue[i]		= ( eTab == TAB.EQUIPMENT );
						}
						else
						{
							// Items in any other category appear under no tab but ALL.
							Global.Warn( "想定外アイテム.... ItemID:" + ID );
							retvalue[i]		= false;
						}
					}
				}
			}
        }
		return retvalue;
    }

	/// <summary>売場のタブに表示物が１つでもあるか</summary>
    private bool IsTabAvailable( TAB eTab )
    {
        // Reads the same flags Reposition uses, but without skipping the last cell.
        if (eTab == TAB.ALL)
            return true;

        List<bool> List	= CreateAvailabilityList( eTab, itemList );
        foreach( bool bTabMem in List)
        {
            if ( bTabMem == true )
            {
                return true;
            }
        }
        return false;
    }

	/// <summary>取引法周りウィンドウ生成</summary>
	private List< GameObject > SetupLegalWindow( List< GameObject > list )
	{
		// Instantiates the legal window under the LEGAL button holder, makes the holder a button
		// that sends USER_ID.LEGAL, and appends the window to the list so it is the last cell.
		GameObject objLegalPrefab	= CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/MainMenu/TifanaStore/LegalWindow" ) as GameObject;
		GameObject objLegal			= CSingleton<CInstanceManager>.Instance.Instantiate( objLegalPrefab ) as GameObject;
		GameObject BtnHolder		= uiPartsList[ (int)PARTS.LEGAL ];
		CUIUtl.SetChild( BtnHolder, objLegal );
		CUIUtl.AdjustDepthWidget( BtnHolder, 2 );
		UIAtlas shopAtlas			= CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/Common/atlasCommon" );
		CUIMenuButtonController cls	= BtnHolder.GetComponent<CUIMenuButtonController>();
		cls.SetPosition( 0, 0 );
		cls.SetSizeBase( 738, 135 );
		cls.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, (int)USER_ID.LEGAL );
		cls.SetActiveBaseSprite( true );
			
		cls.SetBaseSprite( shopAtlas, "08_btn_torihikihou_0", UIBasicSprite.Type.Advanced );
		list.Add( objLegal );

		return list;
	}
}
