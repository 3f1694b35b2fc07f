/*
 * Handles the alchemy screen's button clicks and the game-data changes behind mixing, refining,
 * selling and buying recipe books. The click handlers branch on a numeric userID and show OK or
 * Yes/No dialogs. m_SelectNo records which follow-up the next click on the same button should
 * take, and closing a screen sets m_bDestroyUIParts until the UI reports its teardown. Property
 * helpers merge pairs of material properties, drop duplicates and keep only what the target item
 * category can inherit. MixRun, MixComplete and MixCancel move a pot's CMixData between occupied
 * and vacant states; MixRun and MixComplete charge money or gems locally only when IsSendProtocol
 * is false.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Mix;

namespace MIX
{
	using PROPERTY_CATEGORY = CFixedPropertyData.PROPERTY_CATEGORY;
	using ITEM_CATEGORY_TAG= CFixedItemData.ITEM_CATEGORY_TAG;


	public partial class CMix : MonoBehaviour
	{
		//**********************************************

		/// <summary>
		/// 錬磨画面でメニューからボタンが押された時に呼び出される
		/// </summary>
		/// <param name="userID"></param>
		void UIQualityUpOnClick(int userID)
		{
			// Most branches leave the screen, so the UI is torn down at the end by default.
			// Branches that keep the screen open clear this flag, and every early return skips the
			// teardown entirely.
			bool bDestroyParts = true;

			//入力制御
			if(!UIOnClickControl(userID, CMix.STATE.QUALITY_UP)){
				return;
			}

			//チュートリアルイベント
			if(!OnClickTutorial(userID)){
				return;
			}

			//----------------------------------
			//素材選択へ
			if(userID==1000){
				SetState(CMix.STATE.QUALITY_UP_BASE);
			}
			//メインメニューへ
			else if(userID == 1002){
				SetState(CMix.STATE.TOP_MENU);
			}
			//----------------------------------
			//錬磨ボタンで接続前チェック
			else if(userID==1012){
				// userID 1012 closes the dialog first. If a refine bonus exists, the property
				// pickup notice is shown instead of connecting.
				DestroyMsgDialog();
				//装備プロパティボーナスがあるか
				if(IsQUPropertyBonus()){
					//「錬磨ボーナス」を持った装備をストック欄の上部に表示させます。\n引き継ぐプロパティを選択してください
					MSG_ID	msg_id;
					// The message differs only by whether a material with the bonus is already in
					// the material list. Both paths set m_SelectNo to 9, so the next OK goes to
					// property selection.
					if(IsQUPropertyBonusItemInMaterialList()){
						msg_id = MSG_ID.MIX_STRENGTH_PICKUP_2;
					}else{
						msg_id = MSG_ID.MIX_STRENGTH_PICKUP_1;
					}
					SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP, CMessageManager.GetMessage(msg_id));
					CSoundManager.Instance.PlaySE(SE_ID.GET_SOMETHING01);
					m_SelectNo = 9;
					return;
				}
				else{
					// With no bonus, the refine goes straight to the connecting state, and the UI
					// is torn down at the end of the method.
					SetState(CMix.STATE.QUALITY_UP_CONNECTING);
				}
			}
			//----------------------------------
			else if(userID==1013){
				DestroyMsgDialog();
				// Closes only the dialog and keeps the refine screen open.
				bDestroyParts = false;
			}
			//----------------------------------
			//錬磨
			else if(userID==1001){
				// With no dialog open, the checks run in this order: costume inheritance, limit
				// break, level cap, partner experience overflow, rank S materials, then refine
				// bonus. Each check that opens a dialog returns early and leaves in m_SelectNo
				// what the next 1001 click should do.
				if(!IsDispMsgDialog()){
					//引き継げる衣装
					int num = GetInheritanceCostumeItemNum(GetQUValidMaterialList());
					//１つあった時
					if(num == 1){
						// A single inheritable costume is only expected when the base item is a
						// protector.
						Global.Assert(CGameData.GetFixedItemData(GetQUBaseItemID()).category == CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR);
						//あと引き継げる衣装がいくつ残っているか
						//レベル185以上は除く
						int cnum = GetQUValidInheritanceCostumeNum();
						//衣装がない時
						if(cnum <= 0){
							//現在所持しているスキン数が上限（***）に達しているので、スキンの引き継ぎが出来ません
							SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
							               CMessageManager.GetMessage(MSG_ID.MIX_SP_DORESSUP_NO_NAR_1));
							// m_SelectNo 11, like 12, 13 and 14, falls into the final else below,
							// so the next OK just closes the dialog and stays on the screen.
							m_SelectNo = 11;
							return;
						}
						//残り１こ
						else if(cnum == 1){
							//「他者が装備していないスキンありき錬磨素材」を消費すると、錬磨後のアイテムにスキン変更可能なコスチュームが現在と同じ状態で引き継がれます。
							SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
							               CMessageManager.GetMessage(MSG_ID.MIX_SP_DORESSUP));
							// Value 10 makes the next OK build the costume confirmation in the
							// m_SelectNo == 10 branch.
							m_SelectNo = 10;
							CSoundManager.Instance.PlaySE(SE_ID.GET_SOMETHING01);
							return;
						}
						//残りが０のとき
						else{
							//「他者が装備していないスキンありき錬磨素材」を消費すると、錬磨後のアイテムにスキン変更可能なコスチュームが現在と同じ状態で引き継がれます。
							//ただし、現在所持しているスキン数が上限（***）に達しているので、スキンの引き継ぎが出来ません
							SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
							               CMessageManager.GetMessage(MSG_ID.MIX_SP_DORESSUP_NO_NAR_0));
							m_SelectNo = 11;
							return;
						}
					}
					//２つ以上ある
					else if(2 <= num){
						//「他者が装備していないスキンありき錬磨素材」が複数含まれているので、スキン引き継ぎが出来ません
						SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
						               CMessageManager.GetMessage(MSG_ID.MIX_SP_DORESSUP_NO_NAR_2));
						m_SelectNo = 11;
						return;
					}

					//リミットブレイク可能数
					if(0 < GetLimitBreakItemNum(GetQUValidMaterialList())){
						//下地になる武器、防具のリミットブレイク数
						int lb = CGameData.GetContainerData(BaseContainerID).GetLimitBreak();
						//リミットブレイク全開か
						if(CGameData.GetFixedParameterData(83).intValue <= lb){
							//現在リミットブレイク**（◆）の（指定武器または指定防具）には、これ以上リミットブレイクを加えられません。
							SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
							               CMessageManager.GetMessage(MSG_ID.MIX_STRENGTH_LVMAXUP_NAR_2,
							                                      lb, 0, 0
							                                      ));
							m_SelectNo = 13;
							return;
						}
						//リミットブレイク可能
						else{
							//現在リミットブレイク回数が最大値(※)ではではありません。\nリミットブレイク回数(※)を消費しますが、本当によろしいですか？
							SetMsgDialogYN(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
							               CMessageManager.GetMessage(MSG_ID.MIX_STRENGTH_LVMAXUP_CONFIRM_YN));
							return;
						}
					}
					//----------------------------------------
					//最大値か
					if(IsLvMax(BaseContainerID) && !IsQUPropertyBonus()){
						//指定の防具はレベル最大値に達しているため、錬磨できません。
						SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
						               CMessageManager.GetMessage(MSG_ID.MIX_STRENGTH_LV_MAX));
						// A base at max level is blocked only when there is no refine bonus; with
						// a bonus, the flow goes on to the later checks.
						m_SelectNo = 12;
						return;
					}



					//勇者の証、召喚石がとおるがエクスペリエンスが切り捨てられているか確認
					bool		isPartnerCheck = false;
					CContainerData								baseContainerData = CGameData.GetContainerData(BaseContainerID);
					CFixedItemData								baseItemData = CGameData.GetFixedItemData(GetQUBaseItemID());
					// For partner bases, each material adds needExperience, and the total is
					// compared against baseExperience, the growth-curve value at the rank's
					// maxLevel.
					if(baseItemData.category == ITEM_CATEGORY_TAG.PARTNER_CHARA){
						//指定されているアイテムの必要経験地を取る
						uint									needExperience = (uint)baseItemData.experience;
						byte									baseLV = (byte)CGameData.GetFixedItemRankData((int)baseItemData.rank).maxLevel;
						uint									baseExperience = (uint)CGameData.GetFixedGrowthCurveData(baseItemData.levelGrowthType).arrayExperience[baseLV];
						uint									materialExperience = (uint)(GetQUValidMaterialList().Count * (long) needExperience);
						uint									nowExperience = baseContainerData.GetExperience();
						// The sum and difference are computed in uint and then cast to int, so a
						// total below baseExperience comes out negative and fails the check below.
						int										over = (int)((materialExperience + nowExperience) - baseExperience);
						if(over >= needExperience){
							// Example: needExperience 100, baseExperience 1000, nowExperience 850,
							// and three materials adding 300 give over = 150. That is at least
							// 100, so valid_lush = (1000 - 850 + 99) / 100 = 2 is shown in the
							// message.
							int								valid_lush = (int)((baseExperience - nowExperience + needExperience - 1) / needExperience);
							Debug.Log("( " + baseExperience +"-" + nowExperience+ " + " + (needExperience -1) +" )/" + needExperience +"="+ valid_lush);
							//あと　個以上錬磨素材を入れると、経験値が切り捨てられます。\n錬磨しますか？
							SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
							               CMessageManager.GetMessage(MSG_ID.MIX_QUALITYUP_OVER_EXEPERIENCE, valid_lush, 0, 0));
							m_SelectNo = 14;
							return;
						}
						// Only the first material with nonzero experience opens the Yes/No dialog,
						// naming that material and its level plus one. The flag makes the
						// remaining iterations return at once.
						GetQUValidMaterialList().ForEach(delegate(ulong materialContainerID) {
							if(isPartnerCheck == true)		return;
							CContainerData					materialContainerData = CGameData.GetContainerData(materialContainerID);
							if(materialContainerData.GetExperience() > 0){
								isPartnerCheck = true;
								SetMsgDialogYN(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
								               CMessageManager.GetMessage(MSG_ID.MIX_QUALITYUP_PARTNER_YN)
								               .Replace("[ITEM]", CGameData.GetFixedItemData(materialContainerData.GetItemID()).name)
								               .Replace("[LV]", (materialContainerData.GetLevel() + 1).ToString()));
							}
						});
						if(isPartnerCheck == true)		return;
					}

					//----------------------------------------
					//ランクSの素材があるか
					if(IsCheckRankS(GetQUValidMaterialList()) && isPartnerCheck == false){
						//Ｓランクの強化素材が含まれています。\n本当によろしいですか？
						SetMsgDialogYN(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
						               CMessageManager.GetMessage(MSG_ID.MIX_STRENGTH_CONFIRM_S_YN));
						return;
					}
					else{
						//錬磨ボーナスがどうか
						if(IsQUPropertyBonus())
						{
							//「錬磨ボーナス」を持った装備をストック欄の上部に表示させます。\n引き継ぐプロパティを選択してください
							MSG_ID		msg_id;
							if(IsQUPropertyBonusItemInMaterialList()){
								msg_id=MSG_ID.MIX_STRENGTH_PICKUP_2;
							}else{
								msg_id=MSG_ID.MIX_STRENGTH_PICKUP_1;
							}
							SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
							               CMessageManager.GetMessage(msg_id));
							CSoundManager.Instance.PlaySE(SE_ID.GET_SOMETHING01);
							m_SelectNo = 9;
							return;
						}
						else{
							// Reaching here means no dialog was needed, so refining starts
							// directly.
							SetState(CMix.STATE.QUALITY_UP_CONNECTING);
						}
					}
				}
				else if(m_SelectNo == 9){
					//プロパティ選択へ
					DestroyMsgDialog();
					// m_SelectNo 9 was set by the refine bonus notice, and its OK leads to
					// property selection.
					SetState(CMix.STATE.QU_PROPERTY_SELECT);
				}
				else if(m_SelectNo==10){
					DestroyMsgDialog();
					//対象とケース番号
					CContainerData 	containerData = CGameData.GetContainerData(BaseContainerID);
					// The confirmation depends on whether the base container already has a valid
					// costume. If it does, the text names both the current costume and the
					// inherited one; otherwise it names only the inherited one.
					int				congra = QUGetInheritanceCostumeID();
					string			congraName = CGameData.GetFixedCostumeData(congra).name;
					//継承アイテムにコスチュームが設定されているか
					if(CGameData.IsCostumeIDValid(containerData.GetCostumeID())){
						//継承アイテムが持っているコスチューム番号
						int				target = CGameData.GetContainerData(BaseContainerID).GetCostumeID();
						string			targetName = CGameData.GetFixedCostumeData(target).name;
						//【スキン（継承アイテム）を【（引き継ぐコスチューム）】に変更する場合】
						//【現在装着している【スキン（継承アイテム）】を外さずに錬磨すると、【（引き継ぐコスチューム）】が解放され付与できるようになります。】
						SetMsgDialogYN(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
						               CMessageManager.GetMessage(MSG_ID.MIX_SP_DORESSUP_CONFIRM_YN_1,
						                                      targetName, congraName));
					}
					else{
						//スキン【（引き継ぐコスチューム）】が付与されます\n錬磨しますか？
						SetMsgDialogYN(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP,
						               CMessageManager.GetMessage(MSG_ID.MIX_SP_DORESSUP_CONFIRM_YN_2,
						                                      congraName));
					}
					// Reset so that a later 1001 click while this dialog is open takes the final
					// else branch.
					m_SelectNo = 0;
					return;
				}
				//選択へ戻る
				else{
					// Any other m_SelectNo, including 0 and 11 to 14, just closes the dialog and
					// keeps the screen.
					DestroyMsgDialog();
					bDestroyParts = false;
					m_SelectNo = 0;
				}
			}
			//----------------------------------
			//クリア
			else if(userID==1011){
				UnityEngine.Debug.Log("こここないよね？");
				Global.Assert(false);
				//クリア
				ClearQualityUpParam();

				// After clearing, the material info is rebuilt from the refine UI's current info,
				// and the screen stays open.
				SetQualityUpMaterialInfo(m_UIQualityUp.GetInfo());

				bDestroyParts = false;
			}
			//----------------------------------
			//素材選択へ
			else if(0 <= userID && userID < 10){
				// userID 0 to 9 selects a material slot. The sort filter is reset and the slot
				// number is stored before switching to material selection.
				CSortFilertDefs.ClearFilter();
				QUMaterialSelectNo = userID;
				SetState(CMix.STATE.QUALITY_UP_MATERIAL);
			}
			//現在のUIを破棄
			if(bDestroyParts && m_UIQualityUp != null){
				// m_bDestroyUIParts stays true until the UI calls back after teardown. The
				// callback is set before DestroyUIParts so it is in place when destruction
				// finishes, and the field is nulled so this block skips it afterwards.
				m_bDestroyUIParts = true;
				m_UIQualityUp.callbackDestroyFunc = delegate(){ m_bDestroyUIParts = false; };
				m_UIQualityUp.DestroyUIParts();
				m_UIQualityUp = null;
			}
		}


		//**********************************************

		/// <summary>
		/// レシピ本のラインナップからボタンが押された時に呼び出される
		/// </summary>
		/// <param name="userID"></param>
		void UIRecipeBookListOnClick(int userID)
		{
			// Unlike the refine handler, this screen stays open by default. Only going to the top
			// menu or a completed local purchase tears it down.
			bool bDestroyParts = false;

			//入力制御
			if(!UIOnClickControl(userID, CMix.STATE.BUY_RECIPE_BOOK)){
				return;
			}
			
			//チュートリアルイベント
			if(!OnClickTutorial(userID)){
				return;
			}

			//----------------------------------
			//メインメニューへ
			if(userID == 1000
			   || userID == 1002)
			{
				SetState(CMix.STATE.TOP_MENU);
				bDestroyParts = true;
			}
			//----------------------------------
			//本購入の確認ダイアログを開く
			else if(userID==1001){
				// The selected book's name fills the purchase confirmation, which is shown with
				// the BUY01 sound.
				int recipeBookDataNo = m_UIRecipeBookList.GetRecipeBookID();
				CFixedRecipeBookData fixedData = CGameData.GetFixedRecipeBookData(recipeBookDataNo);
				string msg = CMessageManager.GetMessage(MSG_ID.MIX_RECIPESHOP_CONFIRM_YN,
				                                  fixedData.name);
				SetMsgDialogYN(CUIManager.UI_PARTS_ID.MIX_RECIPEBOOK_LIST,
				               msg, SE_ID.BUY01);
			}
			//----------------------------------
			//本購入
			else if(userID==1012){
				DestroyMsgDialog();
				// Online, the purchase goes through the connecting state. Offline, it is applied
				// at once, and when no buyable book remains the screen returns to the top menu.
				if(IsSendProtocol()){
					//サーバーへレシピ本購入を要求
					SetState(CMix.STATE.RECIPE_BOOK_CONNECTING);
				}else{
					BuyRecipeBookRun(m_UIRecipeBookList.GetRecipeBookID());
					bDestroyParts = true;
					//本が１つもなくなったら
					if(!IsExistBuyRecipeBook())
					{
						SetState(CMix.STATE.TOP_MENU);
					}
				}
			}
			//----------------------------------
			//いいえが押されたとき
			else if(userID==1013){
				DestroyMsgDialog();
			}
			//現在のUIを破棄
			if(bDestroyParts && m_UIRecipeBookList != null){
				m_bDestroyUIParts = true;
				m_UIRecipeBookList.callbackDestroyFunc = delegate(){ m_bDestroyUIParts = false; };
				m_UIRecipeBookList.DestroyUIParts();
				m_UIRecipeBookList = null;
			}
		}


		//**********************************************

		//指定の素材からプロパティリストを作る
		public static List<ushort> GetCombinePropertyList(List<ulong> containerList, ushort itemID){
			//プロパティ数のリストを作る
			List<ushort>	propertyList = new List<ushort>();
			//素材が択一素材ときは素材プロパティをコピーせず、錬成後にプロパティ抽選の処理を入れる
			if(itemID == 1049){
				// Item ID 1049 gets an empty list here, so no material properties are carried
				// over.
				return propertyList;
			}

			//プロパティリストを作る
			for(int i=0; i<containerList.Count; i++){
				// Every container contributes each valid property ID, duplicates included; merging
				// and de-duplication happen in CombineProperty.
				CContainerData containerData = CGameData.GetContainerData(containerList[i]);
				//プロパティIDリストで回す
				foreach(ushort id in containerData.GetProperty()){
					if(CGameData.IsPropertyIDValid(id)){
						propertyList.Add(id);
					}
				}
			}
			//重複したプロパティを整理する
			propertyList = CombineProperty(propertyList, itemID);

			return propertyList;
		}


		//----------------------------------------

		//全素材と作成アイテムからプロパティリストを作る
		public static List<ushort> GetCombinePropertyList(){
			// Uses every selected material and the current target item.
			return GetCombinePropertyList(GetAllMaterialList(), (ushort)GetItemID());
		}


		//----------------------------------------

		//素材のリストからプロパティリストを作りプロパティの数を取る
		public static int GetPropertyNum(){
			//プロパティリストを作る
			List<ushort>	propertyList = GetCombinePropertyList();
			// Counts after merging, filtering and de-duplication, so the result can be lower than
			// the raw number of material properties.
			return propertyList.Count;
		}


		//----------------------------------------

		//プロパティを整理して継承できるものを残す
		public static List<ushort> CombineProperty(List<ushort> propertyList, ushort itemID){
			//重複しているプロパティを整理する
			List<ushort>	tmp_propertyList = propertyList;

			//重なっているプロパティを整理する
			for(int i=0; i<tmp_propertyList.Count - 1; ++i){
				// tmp_propertyList refers to the caller's list, so this merge changes the argument
				// in place. For each i, the first j that forms a pair replaces entry i with the
				// combined property and removes j. The loop then moves to the next i, so a merged
				// result is not paired again. Example: [A, B, C] where A+B forms D becomes [D, C],
				// and D is never tested against C.
				for(int j=i+1; j<tmp_propertyList.Count; ++j){
					int		propertyID = SearchPropertyPair(tmp_propertyList[i], tmp_propertyList[j]);
					//新しく生成したプロパティがあった場合
					if(0 < propertyID){
						tmp_propertyList.RemoveAt(j);
						tmp_propertyList[i] = (ushort)propertyID;
						break;
					}
				}
			}

			// Distinct keeps the order of first occurrences.
			List<ushort>	distinctPropertyList = new List<ushort>();
			foreach(ushort id in tmp_propertyList.Distinct()){
				distinctPropertyList.Add(id);
			}

			//前衛と後衛に同時に引き継がれるプロパティなら片方だけ引き継ぐ
			int		atOnlyInheritPropertyID = -1;
			int		diOnlyInheritPropertyID = -1;
			// Among ADD_PROPERTY_COST properties, param1 1 marks front-only and 2 marks back-only.
			// The index of the latest of each is kept; once both are seen, the front-only one is
			// removed and the scan stops, so at most one removal happens.
			for(int i=0; i<distinctPropertyList.Count; ++i){
				CFixedPropertyData	fixedData = CGameData.GetFixedPropertyData(distinctPropertyList[i]);
				Global.Assert(fixedData != null);
				if(fixedData == null)		continue;
				//前衛か後衛にしか引き継がれないプロパティ
				if(fixedData.arrayEffect[0].category == CFixedPropertyData.PROPERTY_CATEGORY.ADD_PROPERTY_COST){
					//前衛のみ
					if(fixedData.arrayEffect[0].param1 == 1){
						atOnlyInheritPropertyID = i;
					}
					//後衛のみ
					else if(fixedData.arrayEffect[0].param1 == 2){
						diOnlyInheritPropertyID = i;
					}
				}
				if(atOnlyInheritPropertyID != -1 && diOnlyInheritPropertyID != -1){
					distinctPropertyList.RemoveAt(atOnlyInheritPropertyID);
					break;
				}
			}

			//製作するアイテムに引き継がれるプロパティのみを残す
			for(int i=0; i<distinctPropertyList.Count; )
			{
				//製作できるか
				if(IsInherit(distinctPropertyList[i], itemID))
				{
					// The index advances only when the property stays, because RemoveAt shifts the
					// next entry into slot i.
					++i;
				}
				//製作できない、次を見る
				else
				{
					distinctPropertyList.RemoveAt(i);
				}
			}

			//確率の低いもの順に並び替える
			distinctPropertyList.Sort(
				delegate(ushort a, ushort b){
					// Subtracting the probabilities puts the lowest-probability properties first.
					return(CGameData.GetFixedPropertyData(a).probability - CGameData.GetFixedPropertyData(b).probability);
				}
			);

			return distinctPropertyList;
		}




		//----------------------------------------
		
		//２つのプロパティのペアが新たに生成されるアイテムを見つける
		//０以下ならペアなし
		public static int	SearchPropertyPair(int property0, int property1){
			// Non-positive IDs assert and return -1, which callers read as no pair.
			Global.Assert(0<property0 && 0<property1);
			if(property0<=0 || property1<=0){
				return -1;
			}
			// Scans property data from index 1 and returns the first entry whose two material IDs
			// match the given pair in either order. For example, (5, 9) and (9, 5) find the same
			// entry.
			for(int playerPropertyDataNo=1; playerPropertyDataNo<CGameData.GetFixedPropertyDataNum(); ++playerPropertyDataNo){
				CFixedPropertyData	fixedPropertyData = CGameData.GetFixedPropertyData(playerPropertyDataNo);
				if( fixedPropertyData.arrayMaterial[0]==property0 && fixedPropertyData.arrayMaterial[1]==property1 ||
				    fixedPropertyData.arrayMaterial[0]==property1 && fixedPropertyData.arrayMaterial[1]==property0    ){
					return playerPropertyDataNo;
				}
			}
			return -1;
		}
		
		//----------------------------------------

		//プロパティがアイテムカテゴリに継承されるか
		public static bool IsInherit(ushort propertyID, ushort itemID){
			// Invalid IDs and missing property data count as not inheritable.
			if(!CGameData.IsPropertyIDValid(propertyID)){
				return false;
			}
			CFixedPropertyData		fixedData = CGameData.GetFixedPropertyData(propertyID);
			Global.Assert(fixedData != null);
			if(fixedData == null){
				return false;
			}
			// The target item's category is mapped to an inheritable category, which then indexes
			// the property's arrayInheritableCategory flags.
			int						itemCategory = (int)GetnheritCategory(CGameData.GetFixedItemData(itemID).category);
			return fixedData.arrayInheritableCategory[itemCategory];
		}

		public static CFixedPropertyData.INHERITABLE_CATEGORY GetnheritCategory(ITEM_CATEGORY_TAG itemCategory){
			// Any item category not listed in the switch maps to OTHER.
			CFixedPropertyData.INHERITABLE_CATEGORY category = CFixedPropertyData.INHERITABLE_CATEGORY.OTHER;
			Debug.Log("itemcategory : " + itemCategory);
			switch(itemCategory){
			case CFixedItemData.ITEM_CATEGORY_TAG.EQUIPMENT_TOP : //武器
				category = CFixedPropertyData.INHERITABLE_CATEGORY.WEAPON;
				break;
			case CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR : //防具
				category = CFixedPropertyData.INHERITABLE_CATEGORY.PROTECTOR;
				break;
			case CFixedItemData.ITEM_CATEGORY_TAG.ACCESSORY : //アクセサリ
				category = CFixedPropertyData.INHERITABLE_CATEGORY.ACCESSORY;
				break;
			case CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY : //使用アイテム
				category = CFixedPropertyData.INHERITABLE_CATEGORY.USE;
				break;
			case CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA : //仲間召喚
				category = CFixedPropertyData.INHERITABLE_CATEGORY.PARTNER_CHARA;
				break;
			}
			return category;
		}


		//----------------------------------------

		//調合実行
		void MixRun()
		{
			// When IsSendProtocol is false, the pot data is built and paid for on the client. The
			// material removal below runs in both cases.
			if(!IsSendProtocol()){
				//調合データを作る
				CMixData	mixData = new CMixData();
				// The tutorial uses pot kind 0; otherwise the kind comes from fixed parameter 68.
				mixData.SetMixID((byte)PotNo);
				if(IsTutorial()){
					mixData.SetPotKind(0);
				}else{
					mixData.SetPotKind((byte)CGameData.GetFixedParameterData(68).intValue);
				}
				mixData.SetState( DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED );
				mixData.SetRecipeID((ushort)RecipeID);
				Debug.Log("開始時間をセット：" + DateTime.Now);
				mixData.SetStartDateTime(DateTime.Now);
				// CalcQuality reads m_sMaterialList and m_sPropertyList, so it must run before
				// ClearMaterialAll at the end of this method.
				mixData.SetQuality(CalcQuality(RecipeID));
				for(int i=0; i<m_sPropertyList.Count; ++i){
					// Only the first five properties are stored, in the order CombineProperty
					// sorted them.
					if(5 <= i){
						break;
					}
					mixData.SetProperty(m_sPropertyList[i], i);

				}
				mixData.SetNum((byte)CreateNum);
				//装備品のみ
				mixData.SetCostumeID( (byte)( m_bInheritanceCostume && CGameData.IsCostumeIDValid(m_CostumeID) ? m_CostumeID : 0));
				Debug.Log("調合したアイテムのコスチューム番号：" + mixData.GetCostumeID());
				CGameData.GetMixData(PotNo).Copy(mixData);
				//================================================================
				//費用を支払う
				//================================================================
				uint	money = CGameData.GetPlayerData().GetGameMoney();
				uint	price = GetPrice();
				// The charge is the recipe price times CreateNum from GetPrice, taken off through
				// Global.LimSub.
				money = Global.LimSub(money, price, uint.MaxValue);
				CGameData.GetPlayerData().SetGameMoney((uint)money);
			}

			CFixedRecipeData	fixedRecipeData = CGameData.GetFixedRecipeData(RecipeID);
			// Slots with no material ID, no required count or no selection are skipped. Each
			// selected container is unequipped and then cleared.
			for(int i=0; i<4; ++i){
				if( fixedRecipeData.arrayMaterialID[i]<=0 ||
				    fixedRecipeData.arrayNumMaterial[i]<=0 ||
				    m_sMaterialList[i].Count<=0 ){
					continue;
				}
				//素材を消す
				for(int j=0; j<m_sMaterialList[i].Count; ++j){
					//装備の場合は装着を外す
					RemoveEquip(m_sMaterialList[i][j]);
					CGameData.ClearContainerData(m_sMaterialList[i][j]);
				}
			}
			//素材リストをクリア
			ClearMaterialAll();
		}

		//----------------------------------------

		//素材をセットする(オート時用)
		void AutoMaterialSelect()
		{
			//素材リストをクリアする
			ClearMaterialAll();

			//マグ確認
			CFixedRecipeData	fixedRecipeData = GetRecipeData();
			// flag[i] marks slots whose list is final, so later passes neither trim them nor take
			// containers from them.
			bool[]	flag = new bool[4];
			for(int i=0;i<4;++i){
				flag[i] = false;
			}

			//すべての素材アイテムを集める
			for(int i=0; i<4; ++i){
				// Pass 1 fills every used slot with candidates, by item ID or by category, before
				// any slot claims them, so one container can appear in several lists.
				if( fixedRecipeData.arrayMaterialID[i]<=0 ||
				    fixedRecipeData.arrayNumMaterial[i]<=0 ){
					continue;
				}
				//素材指定
				if(fixedRecipeData.arrayMaterialType[i] == CFixedRecipeData.MATERIAL_TYPE.ITEM){
					GetContainerList_Item(fixedRecipeData.arrayMaterialID[i], ref m_sMaterialList[i],
					                      fixedRecipeData.arrayMaterialQuality[i], false);
				}
				//カテゴリ指定
				else{
					GetContainerList_Category(fixedRecipeData.arrayMaterialID[i], ref m_sMaterialList[i],
					                          fixedRecipeData.arrayMaterialQuality[i], false);
				}
			}

			//素材アイテム(設定数に満たないときはマグ)
			for(int i=0; i<4; ++i){
				// Pass 2 trims item slots to their required count and marks them final.
				if( fixedRecipeData.arrayMaterialType[i] != CFixedRecipeData.MATERIAL_TYPE.ITEM ||
				    fixedRecipeData.arrayMaterialID[i]<=0 ||
				    fixedRecipeData.arrayNumMaterial[i]<=0 ){
					continue;
				}
				//素材数
				int	num = fixedRecipeData.arrayNumMaterial[i]*CreateNum;
				// This trims the list to the recipe count times CreateNum. If fewer items were
				// collected, the list is kept as it is.
				if(num < m_sMaterialList[i].Count){
					m_sMaterialList[i].RemoveRange(num, m_sMaterialList[i].Count-num);
				}
				flag[i] = true;
			}

			//素材カテゴリ指定
			for(int i=0; i<4; ++i){
				// Pass 3 removes from each category slot every container already listed under an
				// item slot, so item slots win shared containers.
				if( fixedRecipeData.arrayMaterialType[i] != CFixedRecipeData.MATERIAL_TYPE.CATEGORY ||
				    fixedRecipeData.arrayMaterialID[i]<=0 ||
				    fixedRecipeData.arrayNumMaterial[i]<=0 ){
					continue;
				}
				for(int j=0; j<4; ++j){
					if( fixedRecipeData.arrayMaterialID[j]<=0 ||
					    fixedRecipeData.arrayNumMaterial[j]<=0 ||
					    fixedRecipeData.arrayMaterialType[j] == CFixedRecipeData.MATERIAL_TYPE.CATEGORY ){
						continue;
					}
					for(int materialNo=0; materialNo<m_sMaterialList[j].Count; ++materialNo){
						int index = m_sMaterialList[i].IndexOf(m_sMaterialList[j][materialNo]);
						if(0 <= index){
							m_sMaterialList[i].RemoveAt(index);
						}
					}
				}
			}

			//数が足りた時用
			for(int i=0; i<4; ++i){
				// Pass 4: a category slot holding exactly the required count keeps its containers,
				// and they are removed from every other category slot's list. For example, a need
				// of 2 with CreateNum 3 requires exactly 6.
				if( flag[i] == true ||
				    fixedRecipeData.arrayMaterialType[i] != CFixedRecipeData.MATERIAL_TYPE.CATEGORY ||
				    fixedRecipeData.arrayMaterialID[i]<=0 ||
				    fixedRecipeData.arrayNumMaterial[i]<=0 ){
					continue;
				}
				//素材数
				int	num = fixedRecipeData.arrayNumMaterial[i]*CreateNum;
				//数の取得
				if(m_sMaterialList[i].Count == num){
					//アイテムからマグへ
					for(int j=0; j<4; ++j){
						if( j == i ||
						    fixedRecipeData.arrayMaterialID[j]<=0 ||
						    fixedRecipeData.arrayNumMaterial[j]<=0 ||
						    fixedRecipeData.arrayMaterialType[j] != CFixedRecipeData.MATERIAL_TYPE.CATEGORY ){
							continue;
						}
						for(int materialNo=0; materialNo<m_sMaterialList[j].Count; ++materialNo){
							int index = m_sMaterialList[i].IndexOf(m_sMaterialList[j][materialNo]);
							if(0 <= index){
								// Removing at materialNo and stepping back re-examines the entry
								// that moved into that position.
								m_sMaterialList[j].RemoveAt(materialNo);
								--materialNo;
							}
						}
					}
					flag[i] = true;
				}
			}

			//数が足りなかったとき用
			for(int i=0; i<4; ++i){
				// Pass 5: the remaining non-empty category slots, in slot order, are cut to the
				// required count, and their kept containers are removed from later unfinished
				// slots, so an earlier slot gets first pick. A slot short of its count keeps
				// everything it has.
				if( flag[i] == true ||
				    m_sMaterialList[i].Count<=0 ||
				    fixedRecipeData.arrayMaterialType[i] != CFixedRecipeData.MATERIAL_TYPE.CATEGORY ||
				    fixedRecipeData.arrayMaterialID[i]<=0 ||
				    fixedRecipeData.arrayNumMaterial[i]<=0 ){
					continue;
				}
				//素材数
				int	num = fixedRecipeData.arrayNumMaterial[i]*CreateNum;
				//１つずつ素材に追加していく
				if(num < m_sMaterialList[i].Count){
					m_sMaterialList[i].RemoveRange(num, m_sMaterialList[i].Count-num);
				}
				//使ったやつを次の使用不可にする
				for(int j=i+1; j<4; ++j){
					if(flag[j])		continue;
					for(int materialNo=0; materialNo<m_sMaterialList[i].Count; ++materialNo){
						int index = m_sMaterialList[j].IndexOf(m_sMaterialList[i][materialNo]);
						if(0 <= index){
							m_sMaterialList[j].RemoveAt(index);
						}
					}
				}
			}

			//----
			//以下デバッグ用ログ
			for(int i=0; i<4; ++i){
				// Debug output only: prints each used slot's type and the containers chosen for
				// it.
				if( fixedRecipeData.arrayMaterialID[i]<=0 ||
				   fixedRecipeData.arrayNumMaterial[i]<=0 ){
					continue;
				}
				if(fixedRecipeData.arrayMaterialType[i] == CFixedRecipeData.MATERIAL_TYPE.ITEM){
					UnityEngine.Debug.Log("素材" + i + " アイテム指定 ---------------");
				}else{
					UnityEngine.Debug.Log("素材" + i + " カテゴリ指定 ---------------");
				}
				for(int materialNo=0; materialNo<m_sMaterialList[i].Count; ++materialNo){
					int	itemID = CGameData.GetContainerData(m_sMaterialList[i][materialNo]).GetItemID();
					UnityEngine.Debug.Log("コンテナID:" + m_sMaterialList[i][materialNo] +"  " + CGameData.GetFixedItemData(itemID).name);
				} 
			}
		}


		//調合時のアイテムの品質をセットアップする
		static byte CalcQuality(int recipeID){
			// 剣玉の製造の場合はLv60
			if(recipeID == 872){
				// Recipe 872 always yields 60 without looking at the materials.
				return 60;
			}

			//作成アイテム
			int				itemID = CGameData.GetFixedRecipeData(recipeID).itemID;
			// Categories from EQUIPMENT_TOP through PROTECTOR in enum order, and partners, get
			// quality 0.
			ITEM_CATEGORY_TAG	category = CGameData.GetFixedItemData(itemID).category;
			//または召喚石のとき
			if((int)ITEM_CATEGORY_TAG.EQUIPMENT_TOP <= (int)category &&
			   (int)category <= (int)ITEM_CATEGORY_TAG.PROTECTOR ||
			   category == ITEM_CATEGORY_TAG.PARTNER_CHARA){
				return 0;
			}

			//平均のレアリティを求める
			float	levelAve = 0;
			// The quality base is the mean level of all selected containers across the four slots.
			int		materialNum = 0;
			//マテリアルコンテナの平均を求める
			for(int i=0; i<4; ++i)
			{
				for(int j=0; j<m_sMaterialList[i].Count; ++j)
				{
					CContainerData	containerData = CGameData.GetContainerData(m_sMaterialList[i][j]);
					Global.Assert(0 <= containerData.GetLevel() && containerData.GetLevel() <= 120);
					levelAve += containerData.GetLevel();
					++materialNum;
				}
			}

			//1以上でないと除算が０になる
			if(materialNum == 0){
				// With no materials the sum is 0, so the average stays 0.
				materialNum = 1;
			}

			float	average = levelAve / materialNum;

			//素材ランクが付与される
			//錬金品質付与の特性をひとまとめにする
			List<int>	rankFlagList = new List<int>();
			// Each property whose first effect is CHANGE_QUALITY is collected, and their param1
			// values are summed below.
			for(int i=0; i<m_sPropertyList.Count; ++i){
				CFixedPropertyData	fixedData = CGameData.GetFixedPropertyData(m_sPropertyList[i]);
				//素材ランクへの影響があるか
				if(fixedData.arrayEffect[0].category == PROPERTY_CATEGORY.CHANGE_QUALITY){
					rankFlagList.Add(m_sPropertyList[i]);
					//型の制限により２つ目の特性は使えない
					Global.Assert(fixedData.arrayEffect[1].category != PROPERTY_CATEGORY.CHANGE_QUALITY);
				}
			}

			//錬金品質付与の特性があれば反映する
			if(0 < rankFlagList.Count){
				//今の素材のレアリティを引き上げる場合は１より高くなる
				float	raito = 1.0f;
				float	param= 0;
				//錬金品質付与が複数ある時は足す
				for(int i=0; i<rankFlagList.Count; ++i){
					CFixedPropertyData	fixedData = CGameData.GetFixedPropertyData(rankFlagList[i]);
					param += fixedData.arrayEffect[0].param1;
				}
				//効果は0～100％の値でクリップする
				param = Global.Range(param, 0f, 100f);
				// The summed param is clamped to 0..100 and applied as a percentage boost.
				// Example: levels 40 and 50 average 45; params 30 and 20 sum to 50, giving a ratio
				// of 1.5, and 67.5 floors to 67.
				raito += param * 0.01f;
				//効果を反映する
				average *= raito;
			}

			//プロパティ影響なしでレアリティを切り捨てで求める
			int		rarity = Mathf.FloorToInt(average);
			//レアリティは０～１００の間でクリップする
			rarity = Global.Range(rarity, 0, 100);
			//型変換して返す
			return (byte)rarity;
		}

		//調合費取得
		static public uint GetPrice(){
			//調合費＝レシピ表の「調合価格」×調合数
			uint	price = (uint)(GetRecipeData().price * CreateNum);
			// The recipe price times CreateNum; for example, 150 and 3 give 450.
			return( price );
		}


		//調合できるか
		static public bool IsMake(){
			// Every used slot must hold exactly its recipe count times CreateNum, so both too few
			// and too many fail. A recipe with no used slots returns true.
			CFixedRecipeData	fixedRecipeData = CGameData.GetFixedRecipeData(RecipeID);
			for(int i=0; i<4; ++i)
			{
				//素材がないときはチェックしない
				if( fixedRecipeData.arrayMaterialID[i]<=0 ||
					fixedRecipeData.arrayNumMaterial[i]<=0 ){
					continue;
				}
				int		materialNum = fixedRecipeData.arrayNumMaterial[i]*CreateNum;
				//数が足りているか
				if(GetMaterialNum(i) != materialNum){
					return false;
				}
			}
			return true;
		}


		//----------------------------------------

		static public int GetSelectMaterialDataNo(){
			return GetMaterialDataNo(SelectCategoryNo);
		}


		/// <summary>
		/// 素材No = {0,2,4,6}のとき素材データNo = {0,1,2,3}になる
		/// </summary>
		/// <returns>The material data no.</returns>
		/// <param name="categoryNo">Category no.</param>
		static public int GetMaterialDataNo(int categoryNo){
			// Counts the valid recipe slots before categoryNo. Example: with slots 0, 2 and 3
			// valid, categoryNo 3 gives 2. If categoryNo names an invalid slot, the break is never
			// reached and the result is the total number of valid slots.
			int		materialDataNo = 0;
			CFixedRecipeData	fixedRecipeData = CGameData.GetFixedRecipeData(RecipeID);
			for(int i=0; i<4; ++i){
				if(!IsValidRecipeData(fixedRecipeData, i)){
					continue;
				}
				if(categoryNo == i){
					break;
				}
				++materialDataNo;
			}
			return materialDataNo;
		}


		//攻撃ボール生成ボーナスの特性があるレシピ
		static public bool	IsAddPropertyBallRecipe(){
			// True only for recipe 872.
			if(RecipeID != 872){
				return false;
			}
			return true;
		}


		//----------------------------------------

		//調合完了
		void MixComplete(ulong [] arContainerID, bool bUseGem)
		{
			// Items are created from the pot's stored data before the pot is cleared below.
			// RecipeID is then reloaded from the pot so the done flags use the recipe actually
			// mixed.
			CreateItemAddContainer(PotNo, arContainerID);
			RecipeID = CGameData.GetMixData(PotNo).GetRecipeID();
			//製作したアイテムIDを登録する(図鑑用)
			CGameData.GetRecipeData().SetDoneFlag(RecipeID, true);
			//アイテムも作成済みにしておく
			CGameData.GetItemData().SetFlag(GetItemID(), true);
			if(!IsSendProtocol()){
				if(!IsTutorial() && bUseGem)
				{
					//ジェム支払いがあったか
					int	needGemNum = GetNeedGemNum(PotNo);
					CGameData.GetPlayerData().SubVirtualMoney((uint)needGemNum);
				}

				// Clear wipes the pot, so its kind is saved first and restored afterwards, leaving
				// the pot vacant but of the same kind.
				byte potKind = CGameData.GetMixData(PotNo).GetPotKind();
				CGameData.GetMixData(PotNo).Clear();
				CGameData.GetMixData(PotNo).SetState(DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT);
				CGameData.GetMixData(PotNo).SetPotKind(potKind);
			}
		}   
		//----------------------------------------

		void CreateItemAddContainer(int mixDataNo, ulong [] arContainerID)
		{
			// Missing pot data, a pot not in the OCCUPIED state, or an unknown item each assert
			// and create nothing.
			CMixData 	mixData = CGameData.GetMixData(mixDataNo);

			if(mixData == null){
				Global.Assert(false, "調合データがありません data_no:" + mixDataNo);
				return;
			}

			if(mixData.GetState() != DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED){
				Global.Assert(false, "釜が使用中になっていません data_no:" + mixDataNo);
				return;
			}

			//アイテムIDを確定
			int itemID = CGameData.GetFixedRecipeData(mixData.GetRecipeID()).itemID;
			CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);

			if(fixedItemData == null){
				Global.Assert(false, "アイテムデータがありません ItemID:" + itemID);
				return;
			}

			if(arContainerID != null)
			{
				// When container IDs are supplied, their count is expected to equal the pot's item
				// count.
				Global.Assert(arContainerID.Length == mixData.GetNum(), "作成数とコンテナ配列数が違います");
			}

			//作成数分アイテムを作る
			for(int j=0; j<mixData.GetNum(); ++j){

				//コンテナのデータをセットアップする
				CContainerData	containerData = new CContainerData();
				// Each created item gets a fresh container stamped with the current time.
				containerData.SetAcquireTime( STimeStamp.GetSortKeyTime( CGameData.GetCurrentTime().ToString() ) );
				containerData.SetItemID((ushort)itemID);
				//装備の場合
				if( (int)ITEM_CATEGORY_TAG.EQUIPMENT_TOP <= (int)fixedItemData.category &&
				   	(int)fixedItemData.category <= (int)ITEM_CATEGORY_TAG.PROTECTOR ||
				   	fixedItemData.category == ITEM_CATEGORY_TAG.PARTNER_CHARA ){
					//品質使用でない場合は0を入れる
					Global.Assert(mixData.GetNum() <= CGameData.GetFixedItemRankData((int)fixedItemData.rank).bonus);
					// Equipment and partners start at level 0 with no experience. Only protectors
					// take the pot's costume, and only when it is valid.
					containerData.SetLevel(0);
					containerData.SetExperience(0);
					//防具のみコスチューム
					if(fixedItemData.category == ITEM_CATEGORY_TAG.PROTECTOR && CGameData.IsCostumeIDValid(mixData.GetCostumeID()) )
					{
						Debug.Log("コスチュームが継承されました costumeID:" + mixData.GetCostumeID());
						containerData.SetCostumeID(mixData.GetCostumeID());
					}
				}else{
					Global.Assert(fixedItemData.category == ITEM_CATEGORY_TAG.SUPPLY);
					// Other items are expected to be supplies, and they take the pot quality
					// computed by CalcQuality as their level.
					containerData.SetLevel(mixData.GetQuality());
					containerData.SetExperience(0);
				}
				//プロパティデータを継承する
				containerData.SetProperty( mixData.GetProperty() );



				//プレイヤーのアイテムリストに追加
				if(arContainerID != null)
				{
					// With supplied IDs, each valid one becomes the container's ID and is added
					// directly, and an invalid ID skips that item. Without IDs, a temporary
					// container is added. ConfirmContainerID ends up as the last item added.
					if(CValiableDataMgr.IsValidContainerID(arContainerID[j]))
					{
						containerData.SetContainerID(arContainerID[j]);
						CValiableDataMgr.CONTAINER.LIST.Add(containerData);
						ConfirmContainerID = arContainerID[j];
					}
				}
				else{
					ConfirmContainerID = CGameData.AddTemporaryContainerData(containerData);
				}
			}
		}

		//----------------------------------------

		//調合キャンセル
		void MixCancel()
		{
			// Only the pot data is reset, keeping its kind; this method does not touch materials
			// or money.
			byte	potKind = CGameData.GetMixData(PotNo).GetPotKind();
			CGameData.GetMixData(PotNo).Clear();
			CGameData.GetMixData(PotNo).SetState( DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT );
			CGameData.GetMixData(PotNo).SetPotKind(potKind);
		}


		//----------------------------------------

		//売却実行
		void SaleRun()
		{
			// Each container in the sale list is cleared, then the list is emptied.
			foreach(ulong containerID in m_sSaleList){
				CGameData.ClearContainerData(containerID);
			}
			m_sSaleList.Clear();
		}

		//売却できるアイテムの数を取る
		int GetSaleItemNum(){
			int		num=0;
			// Counts the containers that no character has equipped and that are not marked as
			// favorites.
			for(int containerNo=0, count=CGameData.GetContainerDataNum(); containerNo<count; ++containerNo)
			{
				CContainerData	containerData = CGameData.GetContainerDataFromListIndex(containerNo);
				if(IsCharacterEquip( containerData.GetContainerID() )){
					continue;
				}
				if(containerData.IsFavorite()){
					continue;
				}
				++num;
			}
			return num;
		}

		//----------------------------------------

		//レシピ本の購入実行
		void BuyRecipeBookRun(int recipeBookID)
		{
			Global.Assert(recipeBookID < CGameData.GetRecipeBookDataNum());
			// The book is unlocked locally in both modes; only the offline path charges its price,
			// through Global.LimSub.
			CGameData.GetRecipeBookData(recipeBookID).SetState(DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED);

			//サーバーへはProtocolから購入要求を送るのでここでは通さない
			if(!IsSendProtocol())
			{
				//費用を支払う
				uint	money = CGameData.GetPlayerData().GetGameMoney();
				uint	price = (uint)CGameData.GetFixedRecipeBookData(recipeBookID).price;
				money = Global.LimSub(money, price, uint.MaxValue);
				CGameData.GetPlayerData().SetGameMoney(money);
			}

			Debug.Log("レシピ本購入処理：" + recipeBookID);
		}


		//----------------------------------------

		//テキストボックスのリストをソートする
		void SortList(AUTO_TYPE autoType, ref List<int> containerList)
		{
			//IDをソート
			if(autoType == AUTO_TYPE.ID){
				return;
			}
			//Lvの高い×が素材で入らないようにする
			else if(autoType == AUTO_TYPE.QUALITY_HIGH){
			}
			//レベルの低い×が素材で入らないようにする
			else{
			}
		}
	}
}
