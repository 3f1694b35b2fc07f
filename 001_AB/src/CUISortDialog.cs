/*
 * Runs a sort-options dialog. InitSub lays out a header, a return button, ascending/descending
 * buttons and a 3×3 grid of sort-key buttons, and each button reports a COMMAND user ID under the
 * SORT_DIALOG parts ID. Create stores the caller's sort callback, points the return button at the
 * caller's IDs and highlights the current choices. OnClick turns a COMMAND back into an ORDER_TYPE
 * or ORDER_COM by offset arithmetic, stores it in the shared CSortFilertDefs state and refreshes
 * the highlights. It then calls the sort callback with SORT_OPT.NONE, but only when the value
 * really changed.
 */
using System;

public class CUISortDialog : CUIParts
{
	public class Description
	{
		public CUIManager.UI_PARTS_ID				returnPartsID = CUIManager.UI_PARTS_ID.NUM;
		public int									returnUserID = -1;
		public System.Action<CSortFilertDefs.ORDER_TYPE, CSortFilertDefs.ORDER_COM, SORT_OPT>	sortFunc;

		public Description( CUIManager.UI_PARTS_ID retPartsID, int retUserID, System.Action<CSortFilertDefs.ORDER_TYPE, CSortFilertDefs.ORDER_COM, SORT_OPT> sortFunc )
		{
			returnPartsID = retPartsID;
			returnUserID = retUserID;
			this.sortFunc = sortFunc;
		}
	};

/*---- - 変数 --------------------------------------------------------------------------------*/
	const int ADJUST_Y = 0;


	/// <summary>
	/// The order buttons count down from -5000 and the sort keys count down from -6000. Each run
	/// must stay contiguous and in the same order as ORDER_TYPE and ORDER_COM, because OnClick
	/// converts them by subtraction.
	/// </summary>
	private enum COMMAND
	{
		ASCENDING = -5000,	// 昇順
		DESCENDING = -5001,	// 降順
		// ソートのタイプ( これだけ、ORDER_TYPEと引き算した値を加味したものが転送される )
		TYPE = -6000,
		QUALITY = -6001,
		LV = -6002,
		GET = -6003,
		RANK = -6004,
		EQUIP = -6005,
		LOCK = -6006,
		JAPANESE = -6007,
		COST = -6008,
	};

	/// <summary>
	/// These values index uiPartsList. BTN_TYPE to BTN_COST must stay consecutive and in step with
	/// btn_spr_name and COMMAND, since the loops address them as BTN_TYPE + n.
	/// </summary>
	private enum PARTS
	{
		SORT_DIALOG = 0,	// メインウインドウ
		MAIN_HEADER,
		BTN_RETURN,		// もどるボタン
		BTN_ASCENDING,	// 昇順
		BTN_DESCENDING,	// 降順
		BTN_TYPE,		// ORDER_COM::TYPE
		BTN_QUALITY,	// ORDER_COM::QUALITY
		BTN_LV,			// ORDER_COM::LV
		BTN_GET,		// ORDER_COM::GET
		BTN_RANK,		// ORDER_COM::RANK
		BTN_EQUIP,		// ORDER_COM::EQUIP
		BTN_LOCK,		// ORDER_COM::LOCK
		BTN_JAPANESE,	// ORDER_COM::JAPANESE
		BTN_COST,		// ORDER_COM::COST
	};
	private System.Action<CSortFilertDefs.ORDER_TYPE, CSortFilertDefs.ORDER_COM, SORT_OPT>	sortFunc;

	/// <summary>
	/// Holds nine sprite names indexed by grid position 0 to 8, in the same order as the BTN_TYPE
	/// to BTN_COST parts.
	/// </summary>
	private static readonly string[] btn_spr_name =
	{
		"50_btn_sort_shurui_0",
		"50_btn_sort_hinshitsu_0",
		"50_btn_sort_lv_0",
		"50_btn_sort_nyuushu_0",
		"50_btn_sort_rank_0",
		"50_btn_sort_soubi_0",
		"50_btn_sort_lock_0",
		"50_btn_sort_50on_0",
		"50_btn_sort_cost_0"
	};

/*---- - メソッド ----------------------------------------------------------------------------*/
	/*---- - 基本操作 -------------------------------------------------------------------------*/
	public override void OnClick( int userID )
	{
		// 昇順・降順の切り替え
		if( userID == (int)COMMAND.ASCENDING ||
			userID == (int)COMMAND.DESCENDING ){
			// ASCENDING -5000 gives 5000 - 5000 = 0, and DESCENDING -5001 gives 1, which is the
			// ORDER_TYPE with that value.
			var	local = (CSortFilertDefs.ORDER_TYPE)(-userID + (int)COMMAND.ASCENDING);
			// Tapping the button that is already selected neither re-highlights nor re-sorts.
			if( CSortFilertDefs.GetOrderType() != local ){
				CSortFilertDefs.SetOrderType( local );
				UpdateOrderTypeButtons();
				
				if(sortFunc != null)
				{
					sortFunc(CSortFilertDefs.GetOrderType(), CSortFilertDefs.GetOrderCom(), SORT_OPT.NONE);
				}
			}
		// ソートのタイプの切り替え
		} else if( (int)COMMAND.COST <= userID &&
					userID <= (int)COMMAND.TYPE ){
			// For example, LV -6002 gives 6002 - 6000 = 2, the ORDER_COM with value 2.
			var	local = (CSortFilertDefs.ORDER_COM)(-userID + (int)COMMAND.TYPE);
			if( CSortFilertDefs.GetOrderCom() != local ){
				CSortFilertDefs.SetOrderCom( local );
				UpdateOrderComButtons();

				if(sortFunc != null)
				{
					sortFunc(CSortFilertDefs.GetOrderType(), CSortFilertDefs.GetOrderCom(), SORT_OPT.NONE);
				}
			}
		}
	}

	public override void InitSub()
	{
		base.InitSub();

		uiParts.transform.SetLocalPosY( ADJUST_Y );

		// ヘッダ
		var	headerData = new CUIMainHeader.Description( "50_caption_00" )
			.SetPosition( new UnityEngine.Vector3( 0.0f, 866.0f, 0.0f ) );
		uiPartsList[ (int)PARTS.MAIN_HEADER ].GetComponent<CUIMainHeader>().Create( headerData );
		CUIUtl.AdjustDepthWidget( uiPartsList[ (int)PARTS.MAIN_HEADER ], 140 );

		UIAtlas atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/Common/atlasCommon" );

		//戻る
		CUIMenuButtonController	controller =uiPartsList[ (int)PARTS.BTN_RETURN ].GetComponent<CUIMenuButtonController>();
		controller.SetPosition( 0.0f, -8.0f );
		controller.SetSize( 300.0f, 144.0f );
		controller.SetBaseSprite( atlas, "50_btn_modoru_0", UISprite.Type.Simple );
		controller.AdjustDepthWidget( 3 );

		controller.clickSE = SE_ID.CANCEL01;

		//昇順
		controller =uiPartsList[ (int)PARTS.BTN_ASCENDING ].GetComponent<CUIMenuButtonController>();
		controller.SetPosition( -157.0f, 662.0f );
		controller.SetSize( 310.0f, 100.0f );
		controller.SetBaseSprite( atlas, "50_btn_sort_shoujun_0", UISprite.Type.Simple );
		controller.AdjustDepthWidget( 3 );
		controller.SetPartsUserId( CUIManager.UI_PARTS_ID.SORT_DIALOG, (int)COMMAND.ASCENDING );
		controller.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

		//降順
		controller =uiPartsList[ (int)PARTS.BTN_DESCENDING ].GetComponent<CUIMenuButtonController>();
		controller.SetPosition( 157.0f, 662.0f );
		controller.SetSize( 310.0f, 100.0f );
		controller.SetBaseSprite( atlas, "50_btn_sort_koujun_0", UISprite.Type.Simple );
		controller.AdjustDepthWidget( 3 );
		controller.SetPartsUserId( CUIManager.UI_PARTS_ID.SORT_DIALOG, (int)COMMAND.DESCENDING );
		controller.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

		//種類, レアリティ, Lv, 入手順, ランク, 装備中, ロック状態, 五十音順, Cost
		for( int j = 0; j < 3; j++ ){
			for( int i = 0; i < 3; i++ ){
				var partsId = 3 * j + i;

				controller = uiPartsList[ (int)PARTS.BTN_TYPE + partsId ].GetComponent<CUIMenuButtonController>();
				controller.SetPosition( 210 * (i-1), 402 -110*j );
				controller.SetSize( 204.0f, 100.0f );
				controller.SetBaseSprite( atlas, btn_spr_name[ partsId ], UISprite.Type.Simple );
				controller.AdjustDepthWidget( 3 );
				// Gives -6000 - index, so grid index n reports the nth sort-key COMMAND.
				controller.SetPartsUserId( CUIManager.UI_PARTS_ID.SORT_DIALOG, (int)COMMAND.TYPE + -partsId );
				controller.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;
			}
		}

		// Shifts the depth of the whole dialog on top of each button's own +3.
		CUIUtl.AdjustDepthWidget( uiParts, 140 );
	}

	public override void ExecuteAnimIn()
	{
		SetAnimationOpenClose( true, uiParts );
	}

	public override void ExecuteAnimOut()
	{
		// The header's close animation is started separately, alongside the dialog's own.
		uiPartsList[ (int)PARTS.MAIN_HEADER ].GetComponent<CUIMainHeader>().ExecuteAnimOut();

		SetAnimationOpenClose( false, uiParts );
	}

	public virtual void Create( Description description )
	{
		sortFunc = description.sortFunc;

		//戻る
		CUIMenuButtonController	controller = uiPartsList[ (int)PARTS.BTN_RETURN ].GetComponent<CUIMenuButtonController>();
		controller.SetPartsUserId( description.returnPartsID, description.returnUserID );

		UpdateOrderTypeButtons();
		UpdateOrderComButtons();
	}

	private void UpdateOrderTypeButtons()
	{
		// 昇順
		CUIMenuButtonController controller = uiPartsList[ (int)PARTS.BTN_ASCENDING ].GetComponent<CUIMenuButtonController>();
		controller.SetState( (CSortFilertDefs.GetOrderType() == CSortFilertDefs.ORDER_TYPE.ASCENDING)
				? CUIMenuButtonController.STATE.SELECTED
				: CUIMenuButtonController.STATE.NORMAL
			);

		// 降順
		controller = uiPartsList[ (int)PARTS.BTN_DESCENDING ].GetComponent<CUIMenuButtonController>();
		controller.SetState( (CSortFilertDefs.GetOrderType() == CSortFilertDefs.ORDER_TYPE.DESCENDING)
				? CUIMenuButtonController.STATE.SELECTED
				: CUIMenuButtonController.STATE.NORMAL
			);
	}

	private void UpdateOrderComButtons()
	{
		// 具体的なソート方法
		CUIMenuButtonController controller	= null;
		for( int j = 0; j < 3; j++ ){
			for( int i = 0; i < 3; i++ ){
				var partsId = 3 * j + i;

				controller = uiPartsList[ (int)PARTS.BTN_TYPE + partsId ].GetComponent<CUIMenuButtonController>();
				// Compares ORDER_COM with the grid index cast to it, so ORDER_COM value n has to
				// mean the sort key of button n.
				controller.SetState( (CSortFilertDefs.GetOrderCom() == (CSortFilertDefs.ORDER_COM)partsId )
						? CUIMenuButtonController.STATE.SELECTED
						: CUIMenuButtonController.STATE.NORMAL
					);
			}
		}
	}
}
