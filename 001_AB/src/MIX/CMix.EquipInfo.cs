/*
 * Fills the recipe-crafting screens' equipment and recipe UI panels from fixed game data and the
 * player's containers, and records why a recipe cannot be made. Stat panels have three numbered
 * slots (Param_0 to Param_2) plus an optional Param_Species object. SetEquipParam draws one slot,
 * and the SetEquipParamInfo variants pack the positive stats into those slots in ATK, DEF, HP,
 * GATHER order and hide the leftover slots. SetRecipeInfo, SetRecipeNumSelectInfo and
 * SetCategoryInfo read class-wide recipe state such as RecipeID and CreateNum. SetRecipeInfo also
 * writes NotMakeMsgID and NotMakeItemID for later use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------
//錬成
//------------------------------------------------------------------------
namespace MIX
{
	// 錬成
	public partial class CMix : MonoBehaviour
	{
        //-----------------
        // プロパティ情報の設定
        // propertyList:プロパティテーブル
		static public void SetPropertyInfo( GameObject obj, ushort[] propertyList )
		{
			// Both arguments are required, and the loop below reads indexes 0 to 4, so
			// propertyList needs at least five entries; a property ID of 0 marks an empty slot.
			Global.Assert( obj != null );
			Global.Assert( propertyList != null );

			//-------------------------------------------
			// プロパティ
			for (int i = 0; i < 5; i++)
			{
				//-------------------------------------------
				// 装備品プロパティ
				string namePropertyLabel = "Name_" + i;

				// プロパティ名
				GameObject objProperty = obj.transform.Find("Property").gameObject;

				// プロパティを持っている場合
				if( 0 < propertyList[i] )
				{
					// プロパティデータ
					CFixedPropertyData propertyData = CGameData.GetFixedPropertyData( propertyList[i] );
					// If the property lookup fails, the slot is skipped, so its Name_i label and
					// inherit icons keep whatever they showed before.
					Global.Assert( propertyData != null );
					if( propertyData == null ){ continue; }
					// プロパティ名設定
					SetUILabel( objProperty, namePropertyLabel, propertyData.name, FontColor.Normal );

					// 継承属性
					if( objProperty.transform.FindChild("Inherit_" + i) != null )

					{
						// The Inherit_i child is optional per slot; when present, its five icons
						// mirror the property's inheritable-category flags.
						SetInheritCategoryInfo( objProperty.transform.FindChild("Inherit_" + i).gameObject, propertyData.arrayInheritableCategory );
					}
				}
				// プロパティを持っていない場合
				else
				{
					// プロパティ名設定
					SetUILabel( objProperty, namePropertyLabel, "なし", FontColor.Normal );

					// 継承属性
					bool[] bNoInheritTbl = new bool[ 5 ];
					// A fresh bool array defaults to all false, so an empty property slot draws
					// every inherit icon with its off sprite.
					if( objProperty.transform.FindChild("Inherit_" + i) != null )
					{
						// The all-false table has exactly the five entries that
						// SetInheritCategoryInfo reads.
						SetInheritCategoryInfo( objProperty.transform.FindChild("Inherit_" + i).gameObject, bNoInheritTbl );
					}
				}
			}
		}

		//-----------------
		// 継承属性情報の設定
		// objInherit:継承属性オブジェクト
		// InheritCategoryTbl:継承属性テーブル
		static public void SetInheritCategoryInfo( GameObject objInherit, bool[] InheritCategoryTbl )
		{
			// A null object or table draws nothing; otherwise the table must hold at least five
			// flags and objInherit must have children icon_0 to icon_4.
			if( objInherit == null || InheritCategoryTbl == null ){ return; }
			for( int i = 0; i < 5; i++ )
			{
				GameObject obj_icon_bg = objInherit.transform.FindChild("icon_" + i).gameObject;
				UISprite spr = obj_icon_bg.GetComponent<UISprite>();
				// The sprite name ends with the slot index, e.g. slot 2 with a true flag uses the
				// on sprite suffixed _2, and with false the off sprite suffixed _2.
				spr.spriteName = InheritCategoryTbl[i] ? "06_icon_tokusei_on_" + i : "06_icon_tokusei_off_" + i;
			}
		}

		//-----------------
		// 効果カテゴリー情報の設定
        // objCategory:カテゴリーオブジェクト
        // materialCategoryTbl:カテゴリーテーブル
		static public void SetMaterialCategoryInfo( GameObject objCategory, CFixedItemData.MATERIAL_CATEGORY_TAG[] materialCategoryTbl )
		{
            // There is no null check here: objCategory must have labels Name_0 to Name_4 and the
            // table must hold five tags.
            for( int i = 0; i < 5; i++ )
            {
                UILabel labelName = GetUILabel( objCategory, "Name_" + i );
                // 効果カテゴリー
                if( materialCategoryTbl[i] < CFixedItemData.MATERIAL_CATEGORY_TAG.NUM )
                {
                    labelName.text = CFixedItemData.MaterialCategoryName[ (int)materialCategoryTbl[i] ];
                }
                FontColor.SetUILabel( labelName, FontColor.Normal );
            }
		}

		/// <summary>
		/// The order of these values matters, because SetEquipParam uses them as indexes into its
		/// labelNames and iconNames arrays; NUM is only a count and is never drawn.
		/// </summary>
		public enum EQUIP_PARAM
		{
			ATK,
			DEF,
			HP,
			GATHER, //採取
			MOVE,	//移動速度
			SPECIES, //種族
			NUM
		}

		/// <summary>
		/// Draws one stat in slot paramNo (0 to 2): its caption, the current value (or species
		/// name), an optional new value with arrow, and an icon. With the default newParamNum of
		/// -1, the new-value part is hidden.
		/// </summary>
		static public void SetEquipParam( int paramNo, GameObject objParam, EQUIP_PARAM paramType, int ParamNum, int newParamNum = -1)
		{
			Global.Assert(paramNo < 3);
			// Slots beyond 2 are silently ignored in builds where the assert does not stop
			// execution, so callers with a fourth stat lose it.
			if (objParam == null || 3 <= paramNo) {
				return;
			}
			// The Param_ child for this slot must exist even for SPECIES, because it is looked up
			// before the species branch replaces it.
			GameObject objstatus = objParam.transform.FindChild ("Param_" + paramNo).gameObject;
			 
			if( paramType == EQUIP_PARAM.SPECIES )
			{
				if( objParam.transform.FindChild ("Param_Species") != null )
				{
					// SPECIES draws into the shared Param_Species object, moved to the x position
					// of the requested slot: slot 0 → -330, slot 1 → 0, slot 2 → 330.
					objstatus = objParam.transform.FindChild ("Param_Species").gameObject;
					float[] posX = new float[3]{ -330f, 0f, 330f };
					objstatus.transform.SetLocalPosX (posX [paramNo]);
				}
				else
				{
					Global.Assert(false, "種族情報を表示できません");
					return;
				}
			}
			objstatus.SetActive (true);
			
			// Indexed by the EQUIP_PARAM value, so ATK (0) gets the first caption and SPECIES (5)
			// the last.
			string[] labelNames = new string[]{ "攻撃", "防御", "ＨＰ", "採取", "移動", "種族" };
			SetUILabel( objstatus, "Label", labelNames[(int)paramType], FontColor.Normal );
			if( paramType == EQUIP_PARAM.SPECIES )
			{
				// For SPECIES, ParamNum is a COLOR_CHARGE value used as an index into
				// ColorChargeName, not a number to display.
				SetUILabel( objstatus, "Name", CGameData.ColorChargeName[ParamNum], FontColor.Normal );
			}
			else
			{
				// 今のパラメータ
				SetUILabelNum( objstatus, "Num", ParamNum, FontColor.Normal );
			}
			// 上昇するパラメータ
			if ( objstatus.transform.FindChild("NewNum") != null)
			{
				// The new value is shown only when it is given and differs, e.g. ParamNum 120 with
				// newParamNum 135 shows 135 and the arrow; 120 and 120, or -1, hides both.
				if (0 <= newParamNum && ParamNum != newParamNum )
				{
					SetActive( objstatus, "NewNum", true );
					SetActive( objstatus, "Arrow_" + paramNo, true );
					SetUILabelNum( objstatus, "NewNum", newParamNum );
				}
				else
				{
					SetActive( objstatus, "NewNum", false );
					SetActive( objstatus, "Arrow_" + paramNo, false );
				}
			}
					
			// アイコン
			string[] iconNames = new string[]{"90_icon_status_ATK", "90_icon_status_DEF", "90_icon_status_HP", "90_icon_status_GATHER", "90_icon_status_MOVE", "90_icon_status_MOVE"};
			UISprite icon = GetUISprite( objstatus, "Icon" );
			if( paramType == EQUIP_PARAM.SPECIES )
			{
				// The species icon comes from the color-charge kind, so the sixth entry of
				// iconNames is never reached for SPECIES.
				icon.spriteName = CGameData.GetEquipmentKindIconSName((CGameData.COLOR_CHARGE)ParamNum);
			}
			else
			{
				icon.spriteName = iconNames[(int)paramType];
			}	
		}
		
		//-----------------
		// 装備品パラメータ情報の設定
		// objParam:パラメータオブジェクト
		// itemID:アイテムID
		static public void SetEquipParamInfo( GameObject objParam, ushort itemID )
		{
			if( objParam == null ){ return; }
			// アイテムデータ
			CFixedItemData itemData = CGameData.GetFixedItemData(itemID);
			// Counts filled slots, so each positive stat takes the next free slot: an item with
			// only DEF and GATHER puts DEF in slot 0 and GATHER in slot 1.
			int setedParamCnt = 0;
			if( 0 < itemData.attackMin )
			{
				SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.ATK, itemData.attackMin );
				setedParamCnt++;
			}
			if( 0 < itemData.defenseMin )
			{
				SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.DEF, itemData.defenseMin );
				setedParamCnt++;
			}
			if( 0 < itemData.hpMin )
			{
				SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.HP, itemData.hpMin );
				setedParamCnt++;
			}
			if( 0 < itemData.gatherMin )
			{
				SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.GATHER, itemData.gatherMin );
				setedParamCnt++;
			}
			// Only three slots exist; a fourth positive stat is dropped by SetEquipParam's paramNo
			// guard.
			Global.Assert( setedParamCnt <= 3 );
			if( objParam.transform.FindChild ("Param_Species") != null )
			{
				// Species is hidden first so that an item without a valid color charge does not
				// keep a species shown by an earlier call.
				SetActive (objParam, "Param_Species", false );
				// 種族
				CGameData.COLOR_CHARGE kind = itemData.GetColorCharge();
				// Only kinds strictly between NONE and NUM are drawn. Species sits at the next
				// free slot position; it is not counted because it uses its own object, and with
				// three stats already placed SetEquipParam rejects slot 3.
				if( (int)CGameData.COLOR_CHARGE.NONE < (int)kind && (int)kind < (int)CGameData.COLOR_CHARGE.NUM )
				{
					SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.SPECIES, (int)itemData.GetColorCharge());
				}
			}

			// 使わない要素は非表示
			for( int i = setedParamCnt; i < 3; i++ )
			{
				// Hides every unused numbered slot, including the one whose position species may
				// have taken, since species is drawn in Param_Species instead.
				objParam.transform.FindChild("Param_" + i ).gameObject.SetActive(false);
			}
		}
		
		//-----------------
		// 装備品プロパティパラメータ情報の設定
		// objParam:プロパティパラメータオブジェクト
		// containerID:コンテナID
		static public void SetEquipParamInfoProperty( GameObject objParam, ulong containerID )
		{
			// Unlike SetEquipParamInfo, the stats come from the owned container, so they reflect
			// that particular piece rather than the item's fixed minimums; the container must
			// exist.
			if( objParam == null ){ return; }

            // コンテナデータ
            CContainerData containerData = CGameData.GetContainerData(containerID);
			// アイテムデータ
			CFixedItemData itemData = CGameData.GetFixedItemData(containerData.GetItemID());
			int setedParamCnt = 0;

			// Each stat getter takes the container ID; a stat that resolves to 0 or less gets no
			// slot.
			int atk = CGameData.GetEquipmentAttack(containerID);
			int def = CGameData.GetEquipmentDefense(containerID);
			int hp = CGameData.GetEquipmentHP(containerID);
			int get = CGameData.GetEquipmentGather(containerID);
			if( 0 < atk )
			{
				SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.ATK, atk );
				setedParamCnt++;
			}
			if( 0 < def )
			{
				SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.DEF, def );
				setedParamCnt++;
			}
			if( 0 < hp )
			{
				SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.HP, hp );
				setedParamCnt++;
			}
			if( 0 < get )
			{
				SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.GATHER, get );
				setedParamCnt++;
			}
			Global.Assert( setedParamCnt <= 3 );
			if( objParam.transform.FindChild ("Param_Species") != null )
			{
				SetActive (objParam, "Param_Species", false );
				// 種族
				CGameData.COLOR_CHARGE kind = itemData.GetColorCharge();
				if( (int)CGameData.COLOR_CHARGE.NONE < (int)kind && (int)kind < (int)CGameData.COLOR_CHARGE.NUM )
				{
					SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.SPECIES, (int)itemData.GetColorCharge());
				}
			}

			// 使わない要素は非表示
			for( int i = setedParamCnt; i < 3; i++ )
			{
				objParam.transform.FindChild("Param_" + i ).gameObject.SetActive( false );
			}
		}

        //QUリザルト用、変更前後を比較してパラメータを生成する
        static public void SetResultQUEquipParamInfo( GameObject objParam, CContainerData beforeData , CContainerData afterData )
        {
			// Compares one equipment container before and after an upgrade; any null argument
			// draws nothing.
			if( objParam == null || beforeData == null || afterData == null ) { return; }
            
			//カウント用
			int setedParamCnt = 0;
			
			// アイテムデータ
			CFixedItemData itemData = CGameData.GetFixedItemData( beforeData.GetItemID() );

            if (itemData == null)
            {
                Global.Assert(false);
                return;
            }
			
            //限界突破の数値が変わっていたら限界突破パラメータのオブジェクトを起動
			if( beforeData.GetLimitBreak() < afterData.GetLimitBreak() )
            {
				// The LimitBreak child is required in both branches, because the else branch also
				// looks it up to hide it.
				GameObject objLimitBreak = objParam.transform.FindChild( "LimitBreak" ).gameObject;

                //ItemのRankParamからこのカードの本来のレベルを求める
                CFixedItemRankData itemRankData = CGameData.GetFixedItemRankData( itemData.rank );

                if (itemRankData == null)
                {
                    Global.Assert(false);
                    return;
                }

                //--------------------------------
                //飛び級で限界突破したときにレベルが更新されない不具合対応
                int limitBreakNum = CGameData.GetFixedParameterData(84).intValue;

                // Level cap = rank max level + fixed parameter 84 value × limit-break count + 1,
                // e.g. maxLevel 50, value 5, count 1 → 2 gives 56 → 61, even when the count jumps
                // by more than one.
                int beforeNum = itemRankData.maxLevel + limitBreakNum * beforeData.GetLimitBreak() + 1;
                int afterNum  = itemRankData.maxLevel + limitBreakNum * afterData.GetLimitBreak() + 1;
                //--------------------------------
                
				SetUILabelNum( objLimitBreak, "Num", beforeNum, FontColor.Normal );
				// Both caps are always shown here; no arrow or new-value toggling is done for the
				// LimitBreak object.
				SetUILabelNum( objLimitBreak, "NewNum", afterNum, FontColor.Normal );
				//限界突破がある場合、他のオブジェクトは表示しない
				for( int i = 0; i < 3; i++ )
				{
					// A limit-break result shows only the cap change; setedParamCnt stays 0, so
					// the trailing loop hides these slots again.
					objParam.transform.FindChild("Param_" + i ).gameObject.SetActive( false );
				}
            }
			//限界突破していない場合、他のオブジェクトを表示
            else
            {
				// Without a limit-break increase, the LimitBreak object is hidden and stat slots
				// are filled instead.
				objParam.transform.FindChild( "LimitBreak" ).gameObject.SetActive( false);

                // Stats are read from the container objects themselves, so before and after can
                // differ in level or quality.
                int beforeAttck = CGameData.GetEquipmentAttack(beforeData);
                int beforeDef = CGameData.GetEquipmentDefense(beforeData);
                int beforeHp = CGameData.GetEquipmentHP(beforeData);
                int beforeGather = CGameData.GetEquipmentGather(beforeData);
                int afterAttck = CGameData.GetEquipmentAttack(afterData);
                int afterDef = CGameData.GetEquipmentDefense(afterData);
                int afterHp = CGameData.GetEquipmentHP(afterData);
                int afterGather = CGameData.GetEquipmentGather(afterData);
                // A stat gets a slot if it is positive on either side, so a stat that rises from 0
                // still appears, e.g. 0 → 15 shows 0 with an arrow to 15.
                if (0 < beforeAttck || 0 < afterAttck)
			    {
				    SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.ATK, beforeAttck , afterAttck);
				    setedParamCnt++;
			    }
			    if (0 < beforeDef || 0 < afterDef)
			    {
				    SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.DEF, beforeDef, afterDef);
				    setedParamCnt++;
			    }
			    if (0 < beforeHp || 0 < afterHp )
			    {
				    SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.HP, beforeHp, afterHp);
				    setedParamCnt++;
			    }
			    if (0 < beforeGather || 0 < afterGather)
			    {
				    SetEquipParam(setedParamCnt, objParam, CMix.EQUIP_PARAM.GATHER, beforeGather, afterGather);
				    setedParamCnt++;
			    }
			    // Same three-slot limit as the other stat panels.
			    Global.Assert(setedParamCnt <= 3);
            }
			// 使わない要素は非表示
			for( int i = setedParamCnt; i < 3; i++ )
			{
				// In the stat branch, this hides the slots left empty; after a limit break, it
				// hides all three.
				objParam.transform.FindChild("Param_" + i ).gameObject.SetActive( false );
			}
        }

 
		//-----------------
		// レシピ情報の設定
		// objRecipeInfo:レシピ情報オブジェクト
		// bMoneyRed:お金不足で赤字対応か
		static public void SetRecipeInfo( GameObject objRecipeInfo, bool bMoneyRed )
		{
			Global.Assert( objRecipeInfo != null );
			// The current recipe comes from class state via GetRecipeData and GetItemID, so that
			// state must be set before this call.
			if( objRecipeInfo == null ){ return; }

			//-------------------------------------------
			// レシピ
			CFixedRecipeData recipeData = GetRecipeData();
			// アイテムID
			ushort itemID = (ushort)GetItemID();
			// 装備品系か
			bool bEquip = IsEquipItem(itemID);

			// オブジェクト取得
			GameObject objCommon = objRecipeInfo.transform.FindChild("Common").gameObject;
			// Type_Equip and Type_Else are exclusive: equipment recipes show cost, base character,
			// stats and skill card, and others show the item explanation.
			GameObject objTypeEquip = objRecipeInfo.transform.FindChild("Type_Equip").gameObject;
			GameObject objTypeElse = objRecipeInfo.transform.FindChild("Type_Else").gameObject;
			objTypeEquip.SetActive( bEquip );
			objTypeElse.SetActive( !bEquip );
			// アイテムデータ
			CFixedItemData itemData = CGameData.GetFixedItemData(itemID);
			Global.Assert( itemData != null );

			// アイテム名
			SetItemName( objCommon, itemID, FontColor.NormalWhite );
			// アイテムアイコン
			SetItemStill_ItemID( objCommon.transform.FindChild("ItemIcon").gameObject, itemID );
			// 錬成料金
			if( bMoneyRed )
			{
				// With bMoneyRed set, the price turns red when it exceeds the player's game money;
				// equal money counts as enough.
				bool bEnough = (recipeData.price <= CGameData.GetPlayerData().GetGameMoney()) ? true : false;
				SetUILabelNum( objCommon, "MoneyNum", recipeData.price, (bEnough) ? FontColor.Normal : FontColor.NormalRed );
			}
			else
			{
				SetUILabelNum( objCommon, "MoneyNum", recipeData.price, FontColor.Normal );
			}
			// 錬成時間
			int maxSec= CGameData.GetFixedRecipeData(RecipeID).term * 60;
			// 以下の錬成時間が短くなるアイテムだった場合、
			// その際の補正分を提示する
			if (!IsTutorial())
			{
				// The value of fixed parameter 68 is read as a POT_KIND, which can shorten the
				// displayed time outside the tutorial.
				POT_KIND kindPot = (POT_KIND)CGameData.GetFixedParameterData(68).intValue;
				switch (kindPot)
				{
					// Integer division truncates, e.g. a 90-minute recipe is 5400 s, halved to
					// 2700 s; a 1-minute recipe quartered is 15 s.
					case POT_KIND.TIME_HALF: maxSec /= 2; break;
					case POT_KIND.TIME_QUARTER : maxSec /= 4; break;
					default: break;
				}
			}

			// 2700 s formats as 00日00時間45分00秒; days use two digits, so the text assumes fewer than
			// 100 days.
			TimeSpan timeSpan = new TimeSpan( 0, 0, maxSec );
			string strTime = timeSpan.Days.ToString( "00" ) + "日";
			strTime += timeSpan.Hours.ToString( "00" ) + "時間";
			strTime += timeSpan.Minutes.ToString( "00" ) + "分";
			strTime += timeSpan.Seconds.ToString( "00" ) + "秒";
			SetUILabel( objCommon, "Time", strTime, FontColor.Normal );
			// 手持ち数
			GameObject objHaveNum = objCommon.transform.FindChild("HaveNum").gameObject;
			// The owned count of the product itself is looked up with quality 0 and passed true,
			// unlike the material lookups below.
			int itemHaveNum = GetContainerItemNum( itemID, 0, true );
			SetUILabelNum( objHaveNum, "Numer", itemHaveNum, FontColor.Normal );
			SetFontColor( objHaveNum, "have_label", FontColor.Normal );

            //---------------------------
			// 持っているか
			int bImpossible = -1;
            // The message resets to MIX_RECIPE_INFO_6 and the item to 0 on each call; only the
            // first failing material below replaces them, guarded by bImpossible staying -1.
            NotMakeMsgID = MSG_ID.MIX_RECIPE_INFO_6;
            NotMakeItemID = 0;
            //---------------------------
			if( bEquip )
			{
				// 装備品錬成
				// コスト
				SetUILabelNum( objTypeEquip, "CostNum", itemData.GetEquipmentCost(), FontColor.NormalWhite );
				// The cost value and its caption are both forced to white for equipment recipes.
				SetFontColor( objTypeEquip, "cost", FontColor.NormalWhite );
				// ベースアイテム
				SetUILabel( objTypeEquip, "EquipName", CGameData.GetFixedCharacterData( itemData.character ).name, FontColor.Normal );
				SetFontColor( objTypeEquip, "equip_label", FontColor.Normal );

				// パラメータ
				SetEquipParamInfo( objTypeEquip.transform.FindChild("Param").gameObject, itemID );

                //---------------------------
                // 装備品詳細
                GameObject objSkillCard = objTypeEquip.transform.FindChild("SkillCard").gameObject;
                // The skill card is clickable only when the item has a skill; its click opens the
                // equipment detail window via the trigger ID.
                if (0 < itemData.skill)
                {
                    objSkillCard.GetComponent<CUIOnClick>().userId = CUITrigger.TRIGGER.MIX_OPEN_EQUIP_DETAIL_INFO_WINDOW;
					objSkillCard.SetActive(true);
                    // スキルカードの画像差し替え
                    CSingleton<CUISkillCardStlManager>.Instance.SetupTexture(objSkillCard.GetComponent<UITexture>(), itemData.skill);
                }
                else
                {
                    objSkillCard.SetActive(false);
                }
                //---------------------------
			}
			else
			{
				// その他、料理系錬成
				// 説明
				SetUILabel( objTypeElse, "EffectStr", itemData.explanation, FontColor.Normal );
			}

			// 効果カテゴリー
			GameObject objCategory = ( bEquip ) ? objTypeEquip.transform.FindChild("CategoryInfo").gameObject : objTypeElse.transform.FindChild("CategoryInfo").gameObject;
			// アイテム素材
			int materialIndex = 0;
            // Recipes have four material slots; empty slots are skipped and shown rows are packed,
            // so recipe slots 1 and 3 fill Element0 and Element1.
            for (int i = 0; i < 4; i++)
            {
				//prebuildデータの中身が必要としている個数が0以下の場合、次の材料の処理に移る
				if( 0 >= recipeData.arrayMaterialID[ i ] || 0 >= recipeData.arrayNumMaterial[ i ] )
                {
					continue;
                }

				// materialIndex, not i, picks the row, so rows stay contiguous even when recipe
				// slots are sparse.
				string nameElement = "Element" + materialIndex;
				GameObject objMaterial = objCategory.transform.FindChild( nameElement ).gameObject;

				objMaterial.SetActive(true);

                // ヘルプボタン設定
                GameObject objBtnHelp = objMaterial.transform.FindChild("HelpBtn").gameObject;
                // The help trigger uses the recipe slot i, not the row: recipe slot 2 shown in
                // Element0 still raises MIX_HELP_01 + 2.
                objBtnHelp.GetComponent<CUIOnClick>().userId = CUITrigger.TRIGGER.MIX_HELP_01 + i;
                objBtnHelp.SetActive(false);

                // 該当アイテム個数を取得する
                List<ulong> containerList = new List<ulong>();
                List<ulong> haveQualityContainerList = new List<ulong>();

				// アイテムか効果カテゴリーか
				bool bItem = ( recipeData.arrayMaterialType[i] == CFixedRecipeData.MATERIAL_TYPE.ITEM ) ? true : false;
				if( bItem )
				{
					// The first list is fetched with quality 0 and the second with the recipe's
					// required quality; the first count drives the owned/needed fraction and the
					// second drives the level colour and the quality messages.
					GetContainerList_Item( recipeData.arrayMaterialID[i], ref containerList, 0, false );
                    GetContainerList_Item( recipeData.arrayMaterialID[i], ref haveQualityContainerList, recipeData.arrayMaterialQuality[i], false );
				}
				else
				{
					GetContainerList_Category( recipeData.arrayMaterialID[i], ref containerList, 0, false );
                    GetContainerList_Category( recipeData.arrayMaterialID[i], ref haveQualityContainerList, recipeData.arrayMaterialQuality[i], false );
				}

                // A count shortfall is checked first for each material, so a material that is both
                // too few and too low in quality reports the count message.
                if (bImpossible == -1 && containerList.Count < recipeData.arrayNumMaterial[i])
                {
                    NotMakeMsgID = ( bItem ) ? MSG_ID.MIX_RECIPE_INFO_1 : MSG_ID.MIX_RECIPE_INFO_2;
					bImpossible = (int)NotMakeMsgID; 
                    NotMakeItemID = ( ushort )recipeData.arrayMaterialID[i];
                }

                if (recipeData.arrayMaterialType[i] == CFixedRecipeData.MATERIAL_TYPE.ITEM)
				{
					ushort materialID = (ushort)recipeData.arrayMaterialID[i];
					SetItemName( objMaterial, materialID, FontColor.Normal );
					int materialLevel = recipeData.arrayMaterialQuality[i];
					// 装備品か
					bool bEquipItem = IsEquipItem( materialID );
					// 装備品の場合、Lvを表記するため要求Qu+1する
					if( bEquipItem )
					{
						// For equipment materials, the required quality is shown as a level one
						// higher, e.g. quality 9 displays as Lv 10.
						materialLevel++;
					}
					// 必要なLv
					SetUILabelNum( objMaterial, "Level", materialLevel, ( haveQualityContainerList.Count >= recipeData.arrayNumMaterial[i] ) ? FontColor.Normal : FontColor.NormalRed );

                    // その他カテゴリーは、ヘルプ表示対象
                    if (CGameData.GetFixedItemData(materialID).category == CFixedItemData.ITEM_CATEGORY_TAG.OTHER)
                    {
                        objBtnHelp.SetActive(true);
                    }

                    //所持数はあるが、所持数のQUが満たされていない場合
                    if (bImpossible == -1 && haveQualityContainerList.Count < recipeData.arrayNumMaterial[i])
                    {
                        //装備品ならLv
                        NotMakeMsgID = (bEquipItem) ? MSG_ID.MIX_RECIPE_INFO_3 : MSG_ID.MIX_RECIPE_INFO_4;
                        // Storing the message ID in bImpossible also stops later materials from
                        // overwriting it.
                        bImpossible = (int)NotMakeMsgID;
                        NotMakeItemID = (ushort)recipeData.arrayMaterialID[i];
                    }
				}
				else
				{
					// For category materials, the ID indexes MaterialCategoryName directly, so it
					// must be below the category count.
					SetUILabel( objMaterial, "Name", CFixedItemData.MaterialCategoryName[recipeData.arrayMaterialID[i]], FontColor.Normal );
					int materialLevel = recipeData.arrayMaterialQuality[i];
					// The EQUIPMENT category is treated like an equipment item: its level is shown
					// +1, it gets no help button, and its quality message differs.
					bool bSpecial = (recipeData.arrayMaterialID[i] == (int)CFixedItemData.MATERIAL_CATEGORY_TAG.EQUIPMENT);
					if( bSpecial )
					{
						materialLevel++;
					}
					SetUILabelNum( objMaterial, "Level", materialLevel, ( haveQualityContainerList.Count >= recipeData.arrayNumMaterial[i] ) ? FontColor.Normal : FontColor.NormalRed );

					// 装備品カテゴリー以外は、ヘルプ表示対象
                    if (!bSpecial)
                    {
                        objBtnHelp.SetActive(true);
                    }

                    if (bImpossible == -1 && haveQualityContainerList.Count < recipeData.arrayNumMaterial[i])
                    {
                    	// Category quality shortfalls use INFO_7 for the equipment category and
                    	// INFO_5 otherwise.
                    	NotMakeMsgID = (bSpecial) ? MSG_ID.MIX_RECIPE_INFO_7 : MSG_ID.MIX_RECIPE_INFO_5;
                        bImpossible = (int)NotMakeMsgID;
                        NotMakeItemID = (ushort)recipeData.arrayMaterialID[i];
                    }
				}
                // The fraction shows owned (any quality) against needed for one craft, red when
                // owned is lower, e.g. 1/3 in red.
                SetFractionNum( objMaterial.transform.FindChild("HaveNum").gameObject
                    , containerList.Count, recipeData.arrayNumMaterial[i]
                    , (containerList.Count >= recipeData.arrayNumMaterial[i]) ? FontColor.Normal : FontColor.NormalRed
                    , FontColor.Normal );
				materialIndex++;
			}
			// 使わない要素は非表示
			for( int i = materialIndex; i < 4; i++ )
			{
				// Rows from the first unused index up to Element3 are hidden so a shorter recipe
				// does not show an earlier recipe's rows.
				string nameElement = "Element" + i;
				GameObject objMaterial = objCategory.transform.FindChild( nameElement ).gameObject;
				objMaterial.SetActive(false);
			}
		}

        //-----------------
        // 素材の数は足りているが、レベル不足の装備品錬成か
        // recipeID:レシピID
        // 戻り値 true:レベル不足のみ
        static public bool isLvShortageEquipment(int recipeID)
        {
            // Reads the recipe by ID rather than from class state, so it can be asked about any
            // recipe.
            CFixedRecipeData recipeData = CGameData.GetFixedRecipeData(recipeID);
			// アイテムID
			ushort itemID = (ushort)recipeData.itemID;
			// 装備品系か
			bool bEquip = IsEquipItem(itemID);

            //装備品でないならfalse
            if (!bEquip)
            {
                return false;
            }

			// アイテムデータ
			CFixedItemData itemData = CGameData.GetFixedItemData(itemID);
			Global.Assert( itemData != null );

            //お金が足りないならfalse
            if (recipeData.price > CGameData.GetPlayerData().GetGameMoney())
            {
                // Not enough money returns false before materials are examined, so a money
                // shortfall never counts as a level shortage.
                return false;
            }

            bool bEquipItemLevelShortage = false;

            // Same material lists as SetRecipeInfo: quality 0 for counts, the recipe quality for
            // the level check.
            for (int i = 0; i < 4; i++)
            {
				//prebuildデータの中身が必要としている個数が0以下の場合、次の材料の処理に移る
				if( 0 >= recipeData.arrayMaterialID[ i ] || 0 >= recipeData.arrayNumMaterial[ i ] )
                {
					continue;
                }
                // 該当アイテム個数を取得する
                List<ulong> containerList = new List<ulong>();
                List<ulong> haveQualityContainerList = new List<ulong>();

				// アイテムか効果カテゴリーか
				bool bItem = ( recipeData.arrayMaterialType[i] == CFixedRecipeData.MATERIAL_TYPE.ITEM ) ? true : false;
				if( bItem )
				{
					GetContainerList_Item( recipeData.arrayMaterialID[i], ref containerList, 0, false );
                    GetContainerList_Item( recipeData.arrayMaterialID[i], ref haveQualityContainerList, recipeData.arrayMaterialQuality[i], false );
				}
				else
				{
					GetContainerList_Category( recipeData.arrayMaterialID[i], ref containerList, 0, false );
                    GetContainerList_Category( recipeData.arrayMaterialID[i], ref haveQualityContainerList, recipeData.arrayMaterialQuality[i], false );
				}

                //材料が足りなかったら終了
                if (containerList.Count < recipeData.arrayNumMaterial[i])
                {
                    // Any material with too few pieces at all makes the answer false, even if
                    // another material is short only on level.
                    return false;
                }
				
				// 所持数はあるが、所持数のQUが満たされていない場合(メッセージには反映しない)
                if (haveQualityContainerList.Count < recipeData.arrayNumMaterial[i])
                {
						// The flag does not stop the loop, so later materials can still turn the
						// result false through a count shortfall.
						bEquipItemLevelShortage = true;
                }
			}
			//材料の数は足りているのに、レベル不足の場合のみ、trueを返す。
			return bEquipItemLevelShortage;
        }

        //-----------------
        // 錬成数選択情報の設定
        // objNumSelect:錬成数情報オブジェクト
        static public void SetRecipeNumSelectInfo( GameObject objNumSelect )
        {
            Global.Assert( objNumSelect != null );
            // Uses the class-wide CreateNum and MaxCreateNum, which must be set before this call.
            if( objNumSelect == null ){ return; }

            //-------------------------------------------
            // 作成数選択部分
            GameObject objCreateNum = objNumSelect.transform.FindChild("CreateNum").gameObject;
            // Shows the chosen number over the maximum, e.g. 3/10.
            SetFractionNum( objCreateNum , CreateNum, MaxCreateNum );

            // 料金
            SetUILabelNum( objNumSelect, "CallNum", (int)GetPrice() );

            // 錬成時間
            int maxSec = GetRecipeData().term * CreateNum * 60;
            // 以下の錬成時間が短くなるアイテムだった場合、
            // その際の補正分を提示する
            if (!IsTutorial())
            {
			    // Same time reduction as SetRecipeInfo, applied after multiplying by the craft
			    // count, e.g. term 30, CreateNum 3 → 5400 s, halved → 2700 s.
			    POT_KIND kindPot = (POT_KIND)CGameData.GetFixedParameterData(68).intValue;
			    switch (kindPot)
			    {
				    case POT_KIND.TIME_HALF : maxSec /= 2; break;
				    case POT_KIND.TIME_QUARTER : maxSec /= 4; break;
				    default : break;
			    }
            }
			// Formatted the same way as in SetRecipeInfo but written straight to the label,
			// without the colour reset.
			TimeSpan timeSpan = new TimeSpan(0, 0, maxSec);
			string strTime = timeSpan.Days.ToString("00") + "日";
			strTime += timeSpan.Hours.ToString("00") + "時間";
			strTime += timeSpan.Minutes.ToString("00") + "分";
			strTime += timeSpan.Seconds.ToString("00") + "秒";
			GetUILabel(objNumSelect, "Time").text = strTime;
        }

        //-----------------
        // カテゴリー作成情報の設定
        // objCategoryInfo:カテゴリー作成情報オブジェクト
        static public void SetCategoryInfo( GameObject objCategoryInfo )
		{
			// Reads RecipeID, CreateNum and per-material selection state from the class.
			Global.Assert( objCategoryInfo != null );
			if( objCategoryInfo == null ){ return; }

			//-------------------------------------------
			// レシピ
			CFixedRecipeData recipeData = CGameData.GetFixedRecipeData(RecipeID);
			// アイテムデータ
			CFixedItemData itemData = CGameData.GetFixedItemData(recipeData.itemID);

			// アイテム名
			SetUILabel( objCategoryInfo, "Name", GetItemData().name, FontColor.NormalWhite );
			// アイテムアイコン
			SetItemStill_ItemID( objCategoryInfo.transform.FindChild("ItemIcon").gameObject, (ushort)GetItemID() );

			// レベル・品質
			if( IsEquip() )
			{
				SetActive( objCategoryInfo, "Quality", false );
				SetActive( objCategoryInfo, "Lv", true );
				GameObject objLv = objCategoryInfo.transform.FindChild("Lv").gameObject;
				// Equipment shows a level range starting at 1 up to the item's max level + 1, e.g.
				// max level 49 → 1/50.
				SetFractionNum( objLv, 1, CGameData.GetItemMaxLevel(itemData)+1, FontColor.Normal, FontColor.Normal );
				SetFontColor( objLv, "name", FontColor.Normal );
				SetFontColor( objLv, "slash", FontColor.Normal );
			}
			else
			{
				SetActive( objCategoryInfo, "Quality", true );
				SetActive( objCategoryInfo, "Lv", false );
				// Non-equipment shows a single quality value computed for the current recipe.
				int quality = CalcQuality( RecipeID );
				GameObject objQuality = objCategoryInfo.transform.FindChild("Quality").gameObject;
				SetUILabelNum( objQuality, "Num", quality, FontColor.Normal );
				SetFontColor( objQuality, "name", FontColor.Normal );
			}

			// 作成数
			GameObject objCreateNum = objCategoryInfo.transform.FindChild("CreateNum").gameObject;
			SetUILabelNum( objCreateNum, "Num", CreateNum, FontColor.Normal );
			SetFontColor( objCreateNum, "name", FontColor.Normal );
			SetFontColor( objCreateNum, "ko", FontColor.Normal );
			// アイテム素材
			int materialIndex = 0;
            // Unlike SetRecipeInfo, each material keeps its recipe slot object CategoryMaterial_i,
            // so no packing of objects happens here.
            for (int i = 0; i < 4; i++)
            {
				//prebuildデータの中身が必要としている個数が0以下の場合、次の材料の処理に移る
				if( 0 >= recipeData.arrayMaterialID[ i ] || 0 >= recipeData.arrayNumMaterial[ i ] )
				{
					continue;
				}

				GameObject objMaterial = objCategoryInfo.transform.FindChild("CategoryMaterial_" + i).gameObject;
                GameObject objBtn = objMaterial.transform.FindChild("Btn").gameObject;

                // 手持ちがあるか
                bool bHave = 0 < GetCategorItemList(i).Count ? true : false;
                // When the player holds nothing for this material, the button uses the alternate
                // sprite and its CUIButton is disabled, so it cannot be pressed.
                Transform trans = objMaterial.transform.FindChild("Btn");
                UISprite spr = trans.GetComponent<UISprite>();
                spr.spriteName = (bHave) ? "06_btn_category_0" : "06_btn_category_3";
                trans.GetComponent<CUIButton>().enabled = bHave;

				// アイテムか効果カテゴリーか
				if( recipeData.arrayMaterialType[i] == CFixedRecipeData.MATERIAL_TYPE.CATEGORY )
				{
					int categoryType = recipeData.arrayMaterialID[i];
					SetUILabel( objMaterial, "Name", CFixedItemData.MaterialCategoryName[categoryType], FontColor.Normal );
					SetActive( objBtn, "CategoryIcon", true );
					UISprite iconUISprite = GetUISprite( objBtn, "CategoryIcon" );
					int stillNo = GetCategoryStillNo( categoryType );
					iconUISprite.spriteName = "06_icon_category_" + stillNo.ToString("00");
					// The icon is drawn at half opacity when nothing is held, matching the
					// disabled button.
					objBtn.transform.FindChild("CategoryIcon").GetComponent<UIWidget>().alpha = (bHave) ? 1.0f : 0.5f;
					SetActive( objBtn, "Still", false );
					SetActive( objBtn, "EffectB", false );
					SetActive( objBtn, "EffectBack", false );
				}
				else
				{
					ushort materialItemID = (ushort)recipeData.arrayMaterialID[i];
					SetUILabel( objMaterial, "Name", CGameData.GetFixedItemData(materialItemID).name, FontColor.Normal );
					SetActive( objBtn, "Still", true );
					SetItemStill_ItemID( objBtn, materialItemID );
					objBtn.transform.FindChild("Still").GetComponent<UIWidget>().alpha = (bHave) ? 1.0f : 0.5f;
					SetActive( objBtn, "CategoryIcon", false );
				}
				// The click trigger uses the packed materialIndex, while the object uses the
				// recipe slot i, so recipe slot 2 as the first used material raises
				// MIX_CATEGORY_EDIT_01.
				objBtn.GetComponent<CUIOnClick>().userId = CUITrigger.TRIGGER.MIX_CATEGORY_EDIT_01 + materialIndex;
				bool bMaterialOK = true;
				// Total needed = per-craft amount × CreateNum, e.g. 4 × 3 = 12.
				int need = recipeData.arrayNumMaterial[i] * CreateNum;
				// 素材作成上限数
				if( GetMaterialNum(i) != need )
				{
					// The check mark appears only when the selected amount equals the need
					// exactly, so both too few and too many clear it.
					bMaterialOK = false;
				}
				SetActive( objBtn, "Check", bMaterialOK );
				// 作成数
				int need_10 = need%10;
				int need_1 = (need/10)%10;
				int need_100 = need/100;
				UISprite Need_10spr = objBtn.transform.FindChild("NeedNum0").GetComponent<UISprite>();
				UISprite Need_1spr  = objBtn.transform.FindChild("NeedNum1").GetComponent<UISprite>();
				UISprite Need_100spr = objBtn.transform.FindChild("NeedNum2").GetComponent<UISprite>();
				Need_10spr.spriteName = "90_font_lv_num" + need_10;
				Need_1spr.spriteName = "90_font_lv_num" + need_1;
				Need_100spr.spriteName = "90_font_lv_num" + need_100;
				// Leading digits are hidden, so need 7 shows only NeedNum0, and need 12 shows
				// NeedNum0 and NeedNum1.
				Need_1spr.gameObject.SetActive( (10 <= need) ? true : false );
				Need_100spr.gameObject.SetActive( (100 <= need) ? true : false );
				
				//バツの位置調整
				//バツのスタート地点を変更するかどうか
				float basePoint = 3.0f;
				// The cross mark moves right as fewer digits are shown: x 51 for one digit, 27 for
				// two, 3 for three.
				if( need < 10 )
				{
					basePoint = 51.0f;
				}
				else if( need < 100 )
				{
					basePoint = 27.0f;
				}

				objBtn.transform.FindChild("batsu").transform.SetLocalPosX( basePoint );
				
				materialIndex++;
			}
			// 使わない要素は非表示
			for( int i = 0; i < 4; i++ )
			{
				// Uses the inverse of the skip test in the first loop, so exactly the recipe slots
				// that were not filled are hidden.
				if( 0 < recipeData.arrayMaterialID[ i ] && 0 < recipeData.arrayNumMaterial[ i ] ){ continue; }
				GameObject objMaterial = objCategoryInfo.transform.FindChild("CategoryMaterial_" + i).gameObject;
				objMaterial.SetActive(false);
			}
		}
	}
}
