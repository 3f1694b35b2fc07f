/*
 * Handles clicks from each mix-screen UI part: the pot menu, recipe, category and property lists,
 * the result view, the shared item list (used for item viewing, material choice, selling and
 * quality-up picks) and the item confirmation view. Each handler usually first asks
 * UIOnClickControl whether the click fits the current STATE, sometimes passes it to
 * OnClickTutorial, then branches on the button's userID and moves the screen on with SetState. A
 * local destroyFlg decides whether the part is torn down: m_bDestroyUIParts is raised, a callback
 * clears it once the part is gone, and the field is nulled at once. Yes/no dialogs share
 * m_SelectNo, which records which question is open so the later YES/NO click knows what it
 * answers.
 */
using UnityEngine;
using Ionic.Zlib;
using CommonTransitionData;
using System;
using TABLE;
namespace MIX{
	public partial class CMix : MonoBehaviour {
//CMix

	private bool UIMenuListOnClick_Pot( int userID ) {
		// userID packs a pot index and a button, three buttons per pot; for example userID 7 gives
		// PotNo 2 and button 1, and the remainder is also kept in m_SelectNo.
		PotNo	= userID / 3;
		m_SelectNo = userID % 3;
		CMixData	mixData	= CGameData.GetMixData( PotNo );
		// There is no default case, so a remainder matching no LIST_INPUT value falls through and
		// returns true.
		switch( (CUIMixMenu.LIST_INPUT)(userID % 3) ) {
			// 材料を選ぶ
			case CUIMixMenu.LIST_INPUT.POT:
				// Only VACANT and OCCUPIED states act; any other pot state leaves the switch and
				// returns true.
				switch( mixData.GetState() ) {
					case DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT:
						SetState	( STATE.RECIPE_SELECT );
						CSoundManager.Instance.PlayVoice( VOICE_ID.RESIDENT_00 );
						break;

					case DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED:
						if( m_UIMenuList.IsComplete( PotNo ) ) {
							// Room check: items already held plus the items this pot yields must
							// fit; for example 95 held plus 10 from the pot is 105, which exceeds
							// a capacity of 100, so the extension dialog opens instead.
							int	capacity	= CGameData.GetContainerDataNum() + mixData.GetNum();
							if( CGameData.GetPlayerData().GetContainerCapacity() < capacity ) {
								SetExtensionDialog( CUIManager.UI_PARTS_ID.MIX_MENU );
								// 4 marks the open dialog as the capacity-extension question.
								m_SelectNo	= 4;
								return false;
							}
							else {
								SetState( STATE.MIX_COMPLETE_CONNECTING );
							}
						}
						else {
							// A pot that is not finished shows one of ten message IDs in a row
							// starting at MIX_ATELIER_UNFINISHED_NAR00. Rand(10) is assumed to return 0
							// to 9, so the MSG_ID values must stay consecutive.
							int		no		= Global.Rand( 10 );
							MSG_ID	msgID	= MSG_ID.MIX_ATELIER_UNFINISHED_NAR00 + no;
							SetMsgDialogOK( CUIManager.UI_PARTS_ID.MIX_MENU, msgID );
							return false;
						}
						break;
				}
				break;

			// 今すぐ完了
			case CUIMixMenu.LIST_INPUT.RIGHT_NOW:
				// In the tutorial the pot finishes at once with no gem prompt and no capacity
				// check.
				if( !IsTutorial() ) {
					int	capacity	= CGameData.GetContainerDataNum() + mixData.GetNum();
					if( CGameData.GetPlayerData().GetContainerCapacity() < capacity ) {
						SetExtensionDialog( CUIManager.UI_PARTS_ID.MIX_MENU );
						m_SelectNo	= 4;
						return false;
					}
					// The gem cost for this pot is filled into the confirmation text; m_SelectNo
					// still holds this button's remainder from above.
					int		num		= GetNeedGemNum( PotNo );
					SetMsgLegalDialogYN( CUIManager.UI_PARTS_ID.MIX_MENU, CMessageManager.GetMessage( MSG_ID.MIX_ADVANCE_CONFIRM_YN, num ) );
					return false;
				}
				else {
					MixComplete( null, true );
					SetState(STATE.RESULT);
				}
				break;

			// やめる
			case CUIMixMenu.LIST_INPUT.CANCEL:
				// m_SelectNo still holds the CANCEL remainder while this question is open.
				SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_MENU, CMessageManager.GetMessage( MSG_ID.MIX_STOP_CONFIRM_YN ), SE_ID.QUEST_SLEEP01 );
				return false;
				
		}
		// Every path that opens a dialog returns false earlier; true is reached only after a state
		// change or when no case applied.
		return true;
	}

	/// <summary>
	/// Tutorial filtering comes first here; the rest depends on State: number selection, the
	/// recipe-info dialog, or the list itself.
	/// </summary>
	private void UIRecipeListOnClick( int userID ) {
		if( !OnClickTutorial( userID ) ) {
			return;
		}
		bool	destroyFlg = true;
		if(State==STATE.NUM_SELECT) {
			//ノルマ
			destroyFlg=false;
			// In NUM_SELECT only these two IDs leave the screen and destroy the list; any other
			// click keeps it.
			if(userID==1012) {
				SetState(STATE.CATEGORY_SELECT);
				destroyFlg=true;
			}
			else if(userID==1013) {
				SetState(STATE.RECIPE_SELECT);
				destroyFlg=true;
			}

		} else if(State==STATE.RECIPE_SELECT_DLG) {
			//きぐるみ入手場所
			if(userID==1001) {
				// Only 1001 closes the dialog and goes back to RECIPE_SELECT; the list is kept
				// either way.
				SetState(STATE.RECIPE_SELECT);
				DestroyMsgDialog();
			}
			destroyFlg=false;
		}
		else {
			if (m_UIRecipeList == null)
				return;
			// Which state is accepted depends on whether the list picks a recipe or only shows them.
			STATE enableState	= (m_UIRecipeList.GetRecipeType() == CUIMixRecipeList.TYPE.SELECT)
							? ( STATE.RECIPE_SELECT )
							: ( STATE.RECIPE );
			// The third argument tells the gate whether a dialog is shown over the list.
			if(!UIOnClickControl( userID, enableState, m_UIRecipeList.IsDispListDialog() ) ) {
				return;
			}

			//UI操作エラー時の例外処理---------------
			//戻る or 次へ
			if(userID==CUIMixRecipeList.LIST_INPUT.BACK || userID==CUIMixRecipeList.LIST_INPUT.NEXT) {
				SetState(STATE.TOP_MENU);	//トップメニュー
			}

			//作るボタン
			else if(userID == CUIMixRecipeList.LIST_INPUT.MAKE ) {	
				// An unmakeable recipe shows the reason and switches to RECIPE_SELECT_DLG, so the
				// next click is handled by the dialog branch above; the early return keeps the
				// list.
				if(!IsEnableMake( RecipeID )) {
					SetMsgDialogOK( CUIManager.UI_PARTS_ID.MIX_RECIPE_LIST, GetNotMakeMsg() );
					SetState( STATE.RECIPE_SELECT_DLG );
					return;
				}
				// The fixed MIX_NUMMAX parameter is passed as the per-pot upper bound for how many
				// can be made.
				int					pot				= CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MIX_NUMMAX ).intValue;
				MaxCreateNum	= GetEnableMakeNum( RecipeID, pot );

				// For example MaxCreateNum 3 outside the tutorial goes to NUM_SELECT and keeps
				// this list; MaxCreateNum 1, or any count in the tutorial, fixes CreateNum at 1
				// and goes straight to category selection.
				if( 0<MaxCreateNum ) {
					// Earlier material picks and category choice are reset before a new recipe's
					// materials are chosen.
					ClearMaterialAll();
					SelectCategoryNo	= 0;
					if( 1<MaxCreateNum && !IsTutorial() ) {
						destroyFlg	= false;
						SetState(STATE.NUM_SELECT);
					}
					else {
						CreateNum	= 1;
						SetState(STATE.CATEGORY_SELECT);
					}
				}
				else {
					// destroyFlg is still true on this path, so the list is destroyed though no
					// state is set.
					Global.Assert(false,"Error!! 作成可能数が1未満なのに作ろうとしています");
				}
			}
			else if(userID==CUIMixRecipeList.LIST_INPUT.SKILLCARD){
				SetSkillCardInfo( CUIManager.UI_PARTS_ID.MIX_RECIPE_LIST, GetItemDataFromRecipeID( RecipeID ).skill );
				destroyFlg	= false;
			}
			else if(userID==CUIMixRecipeList.LIST_INPUT.SKILLCARD_CLOSE){
				// スキルカードをしまう
				CloseCardInfo();
				destroyFlg	= false;
			}
			//---------------------------------------
			// 材料の詳細表示
			else if(	CUIMixRecipeList.LIST_INPUT.MATERIAL_HELP_MIN <= userID 
					&& 	userID <= CUIMixRecipeList.LIST_INPUT.MATERIAL_HELP_MAX ) {
				// The offset from MATERIAL_HELP_MIN gives a zero-based material slot;
				// MATERIAL_HELP_MIN+2 opens slot 2.
				m_UIRecipeList.OpenItemHelpWindow(userID-CUIMixRecipeList.LIST_INPUT.MATERIAL_HELP_MIN);	// 本来 userIDから取得されるが、6,7,8,9限定なので変換している
				destroyFlg	= false;
			}
			// かいじょうボタンの上の?ボタン
			else if( CUIMixRecipeList.LIST_INPUT.QUESTION_01 <= userID && userID <= CUIMixRecipeList.LIST_INPUT.QUESTION_05 ) {
				// 特に処理は無し
			}
			else {
				// illegal
				destroyFlg	= false;
			}
		}

		// デストロイ処理
		if( destroyFlg && m_UIRecipeList != null ) {
			// m_bDestroyUIParts stays true until the part reports it is gone; nulling the field
			// now makes later clicks take the null checks.
			m_bDestroyUIParts = true;
			m_UIRecipeList.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UIRecipeList.DestroyUIParts();
			m_UIRecipeList	= null;
		}
	}

	private void UICategoryListOnClick( int userID ) {
		// Here the state gate runs before the tutorial filter, the reverse of the recipe list.
		if( !UIOnClickControl( userID, STATE.CATEGORY_SELECT , false) ) {
			return;
		}
		if( !OnClickTutorial( userID ) ) {
			return;
		}

		bool	destroyFlg	= true;
		// 戻る
		if ( userID == CUIMixCategoryList.LIST_INPUT.BACK ) {
			SetState(STATE.RECIPE_SELECT);
		}
		// TOPメニュー
		else if( userID == CUIMixCategoryList.LIST_INPUT.TOP_MENU ) {
			SetState(STATE.TOP_MENU);
		}
		// つくる
		else if( userID == CUIMixCategoryList.LIST_INPUT.MAKE ) {
			// The scan sets validCostume if any chosen material is equipped, and validInheritance
			// with m_CostumeID if any carries an inheritable costume; it stops once both are
			// found, so m_CostumeID comes from the last qualifying material seen.
			bool	validCostume		= false;
			bool	validInheritance	= false;
			// Reset so a costume found on an earlier attempt does not carry over.
			m_CostumeID	= 0;
			foreach( var id in GetAllMaterialList() ) {
				// 装備しているかどうか
				if( IsCharacterEquip(id) ) {
					validCostume	= true;
				}
				// こすチェンしているかどうか
				if( IsValidInheritanceCostume(id) ) {
					m_CostumeID		= CGameData.GetContainerData( id ).GetCostumeID();
					validInheritance= true;
				}
				if( validCostume && validInheritance ) {
					break;
				}
			}
			// きぐるみ着てたら
			if(validCostume) {
				// 5 marks the equipped-material warning; the YES branch has no case for 5, so
				// confirming it continues to properties, the costume question or the start
				// question.
				SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST, MSG_ID.MIX_START_ITEM_CONFIRM_YN );
				m_SelectNo	= 5;
				return;
			}

			// 特性
			if( 0<GetPropertyNum() ) {
				SetState( STATE.PROPERTY_SELECT );
			}
			else {
				if( validInheritance ) {
					// 6 marks the costume-bonus question; YES sets m_bInheritanceCostume and NO
					// clears it, and both then ask the start question.
					SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST, CMessageManager.GetMessage( MSG_ID.MIX_STRENGTH_DRESSUP_BONUS, CGameData.GetFixedCostumeData(m_CostumeID).name ) );
					m_SelectNo	= 6;
					return;
				}
				
				SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST, MSG_ID.MIX_START_CONFIRM_YN );
				// 8 marks the final start confirmation.
				m_SelectNo	= 8;
				return;
			}
		}
		else if( userID == CUIMixCategoryList.LIST_INPUT.YES ) {	// しょうたいメッセージ はい
			DestroyMsgDialog();
			if( m_SelectNo==6 ) {	// こすしょうたい
				m_bInheritanceCostume	= true;
				SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST, MSG_ID.MIX_START_CONFIRM_YN );
				m_SelectNo	= 8;
				return;
			}
			else if( m_SelectNo==8 ) {	// 確認
				if( IsSendProtocol() ) {	// プロトコル関連する
					// The costume flag chooses the costume variant of the start request.
					SetState(m_bInheritanceCostume ? STATE.MIX_START_COSTUME_CONNECTING : STATE.MIX_START_CONNECTING );
				}
				else {
					Global.Assert( !IsTutorial(), "プレイアブルチュートリアルではここには来ないはず" );
					SetState( STATE.MIX_START );
				}
			}
			// 特性
			else if( 0<GetPropertyNum() ) {
				SetState( STATE.PROPERTY_SELECT );
			}
			else {
				// The local validInheritance is gone by now, so m_CostumeID left by the MAKE scan
				// decides whether the costume question is still due.
				if( CGameData.IsCostumeIDValid( m_CostumeID ) ) {
					SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST, CMessageManager.GetMessage( MSG_ID.MIX_STRENGTH_DRESSUP_BONUS, CGameData.GetFixedCostumeData(m_CostumeID).name ) );
					m_SelectNo	= 6;
					return;
				}
				
				// 特性なし確認メッセージ
				if( IsSendProtocol() ) {	// プロトコル関連する
					SetState(m_bInheritanceCostume ? STATE.MIX_START_COSTUME_CONNECTING : STATE.MIX_START_CONNECTING );
				}
				else {
					Global.Assert( !IsTutorial(), "プレイアブルチュートリアルではここには来ないはず" );
					SetState( STATE.MIX_START );
				}
			}
		}
		else if( userID == CUIMixCategoryList.LIST_INPUT.NO ) {	// しょうたいメッセージ いいえ
			DestroyMsgDialog();
			if( m_SelectNo==6 ) {	// こすしょうたい
				m_bInheritanceCostume	= false;
				SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST, MSG_ID.MIX_START_CONFIRM_YN );
				m_SelectNo	= 8;
				return;
			}
			// NO on any other question only closes the dialog and keeps the list.
			destroyFlg	= false;
		}
		// おおべつそうは
		else if( userID == CUIMixCategoryList.LIST_INPUT.AUTO ) {
			AutoMaterialSelect();
		}
		// カテゴリ選択
		else if( CUIMixCategoryList.LIST_INPUT.CATEGORY_MIN <= userID && userID <= CUIMixCategoryList.LIST_INPUT.CATEGORY_MAX ) {
			// フィルタをクリアしてページを1に戻す
			CSortFilertDefs.ClearFilter();
			// Category index is the offset from CATEGORY_MIN; CATEGORY_MIN+1 selects category 1.
			SelectCategoryNo	= userID - CUIMixCategoryList.LIST_INPUT.CATEGORY_MIN;
			SetState(STATE.MATERIAL_SELECT);
		}
		else {
			// illegal
			destroyFlg	=  false;
		}

		// デストロイ処理
		if( destroyFlg && m_UICategoryList != null ) {
			m_bDestroyUIParts = true;
			m_UICategoryList.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UICategoryList.DestroyUIParts();
			m_UICategoryList	= null;
		}
	}

	private void UIPropertyListOnClick( int userID ) {
		if( !UIOnClickControl( userID, STATE.PROPERTY_SELECT,  false) ) {
			return;
		}
		if( !OnClickTutorial( userID ) ) {
			return;
		}

		bool	destroyFlg	= true;
		// しょうたいする
		if( userID == CUIMixPropertyList.LIST_INPUT.YES ) {
			// The tutorial skips every confirmation and starts the mix directly.
			if( IsTutorial() ) {
				SetState( STATE.MIX_START );
			}
			else {
				if( GetPropertyList().Count<=0 ) {
					// 7 marks the question asked when no property is selected.
					SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, CMessageManager.GetMessage( MSG_ID.MIX_BONUS_CONFIRM_YN  ) );	// しょうたいしなくていい?
					m_SelectNo	= 7;
				}
				// こすしょうたい確認
				else if( CGameData.IsCostumeIDValid(m_CostumeID) ) {
					SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, CMessageManager.GetMessage( MSG_ID.MIX_STRENGTH_DRESSUP_BONUS, CGameData.GetFixedCostumeData(m_CostumeID).name ) );
					m_SelectNo	= 6;
				}
				else {
					SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, CMessageManager.GetMessage( MSG_ID.MIX_START_CONFIRM_YN  ) );	// よていどおり?
					m_SelectNo	= 8;
				}
				return ;
			}
		}
		else if( userID == CUIMixPropertyList.LIST_INPUT.MSG_YES ) {	// しょうたいメッセージ はい
			DestroyMsgDialog();
			// Accepting 7 leads to the costume question if a costume was found, else to the start
			// question.
			if( m_SelectNo==7 ) {	// しょうたいしないの？
				if( CGameData.IsCostumeIDValid(m_CostumeID) ) {
					SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, CMessageManager.GetMessage( MSG_ID.MIX_STRENGTH_DRESSUP_BONUS, CGameData.GetFixedCostumeData( m_CostumeID ).name ) );
					m_SelectNo	= 6;
				}
				else {
					SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, CMessageManager.GetMessage( MSG_ID.MIX_START_CONFIRM_YN  ) );	// よていどおり?
					m_SelectNo	= 8;
				}
				return ;
			}
			else if( m_SelectNo == 6 )
			{	// こすしょうたい
				m_bInheritanceCostume	= true;
				SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, CMessageManager.GetMessage( MSG_ID.MIX_START_CONFIRM_YN  ) );	// よていどおり?
				m_SelectNo	= 8;
				// The list is kept because another question is now open.
				destroyFlg	= false;
			}
			else {
				// Reached for 8 or any other value, so the mix starts.
				if( IsSendProtocol() ) {	// プロトコル関連する
					SetState(m_bInheritanceCostume ? STATE.MIX_START_COSTUME_CONNECTING : STATE.MIX_START_CONNECTING );
				}
				else {
					SetState( STATE.MIX_START );
				}
			}
		}
		else if( userID == CUIMixPropertyList.LIST_INPUT.MSG_NO ) {	// しょうたいメッセージ いいえ
			DestroyMsgDialog();
			if( m_SelectNo == 6 )
			{	// こすしょうたい
				m_bInheritanceCostume	= false;
				SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, CMessageManager.GetMessage( MSG_ID.MIX_START_CONFIRM_YN  ) );	// よていどおり?
				m_SelectNo	= 8;
			}
			// NO never destroys the list; for 7 or 8 it only closes the dialog.
			destroyFlg	= false;
		}
		// 戻る
		else if( userID == CUIMixPropertyList.LIST_INPUT.BACK ) {
			SetState( STATE.CATEGORY_SELECT );
		}
		// TOPメニュー
		else if( userID == CUIMixPropertyList.LIST_INPUT.TOP_MENU ) {
			SetState( STATE.TOP_MENU );
		}
		else {
			// illegal
			destroyFlg	=  false;
		}
		// デストロイ処理
		if( destroyFlg && m_UIPropertyList != null ) {
			m_bDestroyUIParts = true;
			m_UIPropertyList.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UIPropertyList.DestroyUIParts();
			m_UIPropertyList	= null;
		}
	}

	//　リザルト表示中処理
	private void UIResultOnClick(int UserID)
	{
		// Only NEXT acts: after a started mix it returns to the top menu and clears parameters,
		// otherwise it goes on to item confirmation.
		bool destroyFlg = false;
		
		if (State == STATE.MIX_START) {
			if(UserID == CUIMixResult.LIST_INPUT.NEXT)
			{
				destroyFlg	= true;
				SetState(STATE.TOP_MENU);
				ClearParam();
			}
		}
		else {
			if(UserID == CUIMixResult.LIST_INPUT.NEXT)
			{
				destroyFlg = true;
				SetState(STATE.ITEM_CONFIRM);
			}
		}

		if( m_UIResultParts != null && destroyFlg ) {
			m_bDestroyUIParts = true;
			// Cleanup is deferred until the result part has finished destroying itself.
			m_UIResultParts.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; Cleanup(); };
			m_UIResultParts.DestroyUIParts();
			m_UIResultParts	= null;
		}
		return;
	}



	// 選択リストの共通処理
	// @params[in] currentState	今のステート
	// @params[in] userID	押されたボタンのUserID
	// @ret		trueが返ってきたら何かコールすべし
	private bool UIItemListCommonOnClick( int userID, STATE currentState ) {
		// フラグ初期化
		bool destroyFlg = false;

		// OnClickで状態が確定しているかどうか
		bool	validTouchOnYN	= ( m_UIItemList != null && m_UIItemList.IsDispListDialog() ) ? true : false;
		// Returns false when the click was refused or fully handled here; true tells the caller to
		// handle its own buttons.
		if( !UIOnClickControl( userID, currentState, validTouchOnYN ) ) {
			return false;
		}

		//---------------（1）共通処理------------------
		// カードを閉じる
		if(userID == CUIMixItemList.LIST_INPUT.CLOSE_SKILL_CARD)
		{
			CloseCardInfo();
			return false;
		}
		// スキルカードまたは、コスプレカードを表示
		else if(userID == CUIMixItemList.LIST_INPUT.SHOW_SKILL_CARD)
		{
			// An item with a valid skill shows its skill card; only otherwise is its costume card
			// shown.
			CContainerData	data	= CGameData.GetContainerData( m_UIItemList.selectID );
			if( data != null ) {
				ushort		itemID	= data.GetItemID();
				if( CGameData.IsItemIDValid( itemID ) ) {
					if( CGameData.IsSkillIDValid( CGameData.GetFixedItemData( itemID ).skill ) ) {
						SetSkillCardInfo( CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, CGameData.GetFixedItemData( itemID ).skill );
					}
					else if( CGameData.IsCostumeIDValid( data.GetCostumeID() ) ) {
						OpenDressUpInfo( CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, data.GetCostumeID() );
					}
				}
			}
			return false;
		}
		else if(userID == CUIMixItemList.LIST_INPUT.PROPERTY_HELP)
		{
			m_UIItemList.OpenHelpProperty();
			return false;
		}
		else if(userID == CUIMixItemList.LIST_INPUT.RANK) {
			// RANK clicks are consumed with no action.
			return false;
		}
		//TOPに戻る
		else if(userID == CUIMixItemList.LIST_INPUT.TOP_MENU)
		{
			// TOP_MENU destroys the list and returns false, so callers never receive it.
			SetState(STATE.TOP_MENU);
			destroyFlg=true;
		}
		//-----------------------------------------------
		
		// 共通破棄処理
		if( destroyFlg && m_UIItemList != null ) {
			m_bDestroyUIParts = true;
			m_UIItemList.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UIItemList.DestroyUIParts();
			m_UIItemList	= null;
			return false;
		}
		return true;
	}

	//--------------------------------------------------------
	//▼UIOnClick
	//--------------------------------------------------------
	private void UIItemListOnClick( int userID ) {
		// フラグ初期化
		bool destroyFlg = false;
		
		// 共通OnClick
		if( !UIItemListCommonOnClick( userID, STATE.ITEM_LIST ) ) {
			return;
		}
		//--------------個別処理--------------
		//次へ
		if(userID == CUIMixItemList.LIST_INPUT.NEXT)
		{
			// The flag is set true before LOCK_CONNECTING; UIItemConfirmOnClick sets it false
			// before entering the same state. NEXT keeps this list alive.
			m_bLockItemList	= true;
			SetState( STATE.LOCK_CONNECTING );
		}
		//TOPに戻る
		else if(userID == CUIMixItemList.LIST_INPUT.BACK)
		{
			SetState(STATE.TOP_MENU);
			destroyFlg=true;
		}
		//-------------------------------------

		// 個別破棄処理
		if( destroyFlg && m_UIItemList != null ) {
			m_bDestroyUIParts = true;
			m_UIItemList.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UIItemList.DestroyUIParts();
			m_UIItemList	= null;
		}
	}

	//▼素材リスト画面
	private void UIMaterialSelectOnClick( int userID ) {
		// フラグ初期化
		bool destroyFlg = false;

		// 共通OnClick
		if( !UIItemListCommonOnClick( userID, STATE.MATERIAL_SELECT ) ) {
			return;
		}
		// Tutorial filtering runs after the shared handler, so the shared buttons bypass it.
		if( !OnClickTutorial( userID ) ) {
			return;
		}

		//--------------個別処理--------------
		//前へ（カテゴリ選択）
		if(userID == CUIMixItemList.LIST_INPUT.BACK)
		{
			SetState(STATE.CATEGORY_SELECT);
			destroyFlg=true;
		}
		//決定
		else if(userID == CUIMixItemList.LIST_INPUT.NEXT)
		{
			// Both BACK and NEXT return to the category list.
			SetState(STATE.CATEGORY_SELECT);
			destroyFlg=true;
		}
		//----------------------------------------

		// 個別破棄処理
		if( destroyFlg && m_UIItemList != null ) {
			m_bDestroyUIParts = true;
			m_UIItemList.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UIItemList.DestroyUIParts();
			m_UIItemList	= null;
		}
	}

	//▼売却リストUI
	private void UISaleOnClick( int userID ) {
		// フラグ初期化
		bool	destroyFlg = false;

		// 共通OnClick
		if( !UIItemListCommonOnClick( userID, STATE.SALE ) ) {
			return;
		}

		//------------------以下、個別処理------------
		if(userID==CUIMixItemList.LIST_INPUT.YES) {
			//はい
			DestroyMsgDialog();
			// Only YES destroys the list; NO just closes the dialog.
			SetState(STATE.SALE_CONNECTING);
			destroyFlg=true;
		}
		else if(userID==CUIMixItemList.LIST_INPUT.NO) {
			//いいえ
			DestroyMsgDialog();
		}
		//ショーケースメニューでもどる
		else if(userID == CUIMixItemList.LIST_INPUT.BACK)
		{
			destroyFlg=true;
			SetState(STATE.TOP_MENU);
		}
		//決定ボタン(売却確認ダイアログ表示）
		else if(userID == CUIMixItemList.LIST_INPUT.NEXT)
		{
			// The Pamela-point-max message takes precedence, then the rank-S message, else the
			// plain confirmation; returning keeps the list while the dialog is open.
			SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, CMessageManager.GetMessage( m_UIItemList.IsCheckPamelaPointMax() ? MSG_ID.MIX_SELL_PAMELA_MAX_YN : ( m_UIItemList.IsCheckRankS() ? MSG_ID.MIX_SELL_CONFIRM_S_YN : MSG_ID.MIX_SELL_CONFIRM_YN ) ), SE_ID.BUY01 );
			return;
		}
		//-------------------------------------------------

		// 個別破棄処理
		if( destroyFlg && m_UIItemList != null ) {
			m_bDestroyUIParts = true;
			m_UIItemList.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UIItemList.DestroyUIParts();
			m_UIItemList	= null;
		}
	}

	//▼強化選択
	private void UIQUBaseSelectOnClick( int userID ) {
		// フラグ初期化
		bool destroyFlg = false;

		// 共通OnClick
		if( !UIItemListCommonOnClick( userID, STATE.QUALITY_UP_BASE ) ) {
			return;
		}
		if( !OnClickTutorial( userID ) ) {
			return;
		}

		//--------------個別処理--------------
		//戻る
		if(userID == CUIMixItemList.LIST_INPUT.BACK)
		{
			destroyFlg=true;
			SetState(STATE.TOP_MENU);
		}
		//次へ（カテゴリ選択）
		else if(userID == CUIMixItemList.LIST_INPUT.NEXT)
		{
			destroyFlg=true;
			SetState(STATE.QUALITY_UP);
		}
		//-------------------------------------

		// 個別破棄処理
		if( destroyFlg && m_UIItemList != null ) {
			m_bDestroyUIParts = true;
			m_UIItemList.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UIItemList.DestroyUIParts();
			m_UIItemList	= null;
		}
	}

	// ▼強化する素材を選択
	private void UIQUMaterialSelectOnClick( int userID ) {
		// フラグ初期化
		bool	destroyFlg = false;

		// 共通OnClick
		if( !UIItemListCommonOnClick( userID, STATE.QUALITY_UP_MATERIAL ) ) {
			return;
		}

		//--------------個別処理--------------
		if( userID == CUIMixItemList.LIST_INPUT.BACK ) {
			// 戻る
			SetState(STATE.QUALITY_UP);
			destroyFlg=true;
		}
		// NEXT with a dialog open only closes it; with an unchanged selection the next NEXT raises
		// the same warning, so quality-up is reached only once neither condition holds.
		if( userID == CUIMixItemList.LIST_INPUT.NEXT ) {	// つぎへ
			if( IsDispMsgDialog() ) {
				DestroyMsgDialog();
			}
			else {
				//個数が2以上の限界突破素材が2つ以上ある
				int	limitBreakItemNum	= GetLimitBreakItemNum( GetQUValidMaterialList() );
				// For example two limit-break items give NAR_1; one limit-break item with two or
				// more materials gives NAR_0; one with a single material proceeds.
				if( 2 <= limitBreakItemNum ) {
					SetMsgDialogOK( CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, CMessageManager.GetMessage( MSG_ID.MIX_STRENGTH_LVMAXUP_NAR_1 ) );
				}
				//個数が2以上の限界突破素材が1つ かつ強化素材が2つ以上ある
				else if( limitBreakItemNum == 1 && 2 <= GetQUMaterialNum() ) {
					SetMsgDialogOK( CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, CMessageManager.GetMessage( MSG_ID.MIX_STRENGTH_LVMAXUP_NAR_0 ) );
				}
				else {
					SetState(STATE.QUALITY_UP);
					destroyFlg=true;
				}
			}
		}
		//----------------------------------------

		// 個別破棄処理
		if( destroyFlg && m_UIItemList != null ) {
			m_bDestroyUIParts = true;
			m_UIItemList.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UIItemList.DestroyUIParts();
			m_UIItemList	= null;
		}
	}

	// 強化の時の特性リスト
	private void UIQUPropertyListOnClick( int userID ) {
		// No tutorial filter here; this list numbers its questions 15 and 16.
		if( !UIOnClickControl( userID, STATE.QU_PROPERTY_SELECT,  false) ) {
			return;
		}

		// フラグ初期化
		bool destroyFlg = true;
		// しょうたいする
		if( userID == CUIMixPropertyList.LIST_INPUT.YES ) {
			//しょうたいしない場合は確認メッセージを出す
			if( GetPropertyList().Count <= 0 ) {
				SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, CMessageManager.GetMessage( MSG_ID.MIX_BONUS_CONFIRM_YN  ) );	// しょうたいしなくていい?
				// 15 marks the question asked when no property is chosen; accepting it leads to
				// the start question, 16.
				m_SelectNo	= 15;
			}
			else {
				SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, "強化を開始しますか？");	// よていどおり?
				m_SelectNo	= 16;
			}
			return ;
		}
		else if( userID == CUIMixPropertyList.LIST_INPUT.MSG_YES ) {	// しょうたいメッセージ はい
			DestroyMsgDialog();
			if(  m_SelectNo == 15 ) {
				SetMsgDialogYN( CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, "強化を開始しますか？");	// よていどおり?
				m_SelectNo	= 16;
				return ;
			}
			// Reached when 16 (or any value other than 15) is accepted, so the selection is reset
			// before connecting.
			m_SelectNo=0;
			SetState( STATE.QUALITY_UP_BONUS_CONNECTING );
		}
		else if( userID == CUIMixPropertyList.LIST_INPUT.MSG_NO ) {	// しょうたいメッセージ いいえ
			DestroyMsgDialog();
			m_SelectNo=0;
			destroyFlg	= false;
		}
		// 戻る
		else if( userID == CUIMixPropertyList.LIST_INPUT.BACK ) {
			SetState( STATE.QUALITY_UP );
		}
		// TOPメニュー
		else if( userID == CUIMixPropertyList.LIST_INPUT.TOP_MENU ) {
			SetState( STATE.TOP_MENU );
		}
		else {
			// illegal
			destroyFlg	=  false;
		}
		// デストロイ処理
		if( destroyFlg && m_UIPropertyList != null ) {
			m_bDestroyUIParts = true;
			m_UIPropertyList.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UIPropertyList.DestroyUIParts();
			m_UIPropertyList	= null;
			// m_SelectNo is also cleared whenever this list is destroyed.
			m_SelectNo=0;
		}
	}

	private void UIItemConfirmOnClick( int UserID ) {
		// フラグ初期化
		bool destroyFlg = false;

		if( !UIOnClickControl( UserID, STATE.ITEM_CONFIRM,  false) ) {
			return;
		}

		// 最前面でスクリーンマスクがあるのでスクリーンマスクが無くなっているなら処理する
		if( !CUIScreenMask.IsActive() ) {
			// TOPに戻る
			if(UserID == 1001) {
				destroyFlg	= true;
				if( !IsTutorial() ) {
					// Outside the tutorial a MIX_COMPLETE event, if one is due, runs before the
					// top menu.
					EventID	= (EVENT.ID)m_EventManager.Check( EVENT.TRIGGER_TYPE.MIX_COMPLETE );
					if( m_EventManager.IsValidEventID( EventID ) ) {
						m_EventManager.Run( (int)EventID, true );
						SetState(STATE.EVENT);
					}
					else {
						SetState(STATE.TOP_MENU);
					}
				}
				else {
					SetState(STATE.TOP_MENU);
				}
				// The tutorial keeps its parameters when returning to the top menu.
				if( !IsTutorial() ) {
					ClearParam();
				}
			}
			else if(UserID == 3) {
				// ロック
				m_bLockItemList	= false;
				SetState( STATE.LOCK_CONNECTING );
			}
		}
		// 共通破棄処理
		if( destroyFlg && m_UIItemInformation != null ) {
			m_bDestroyUIParts = true;
			m_UIItemInformation.callbackDestroyFunc	= ()=> { m_bDestroyUIParts = false; };
			m_UIItemInformation.DestroyUIParts();
			m_UIItemInformation	= null;
		}
	}
}
}
