/*
 * Builds the item gallery's detail dialog for one item. MakeDetailPrefab looks up the item's fixed
 * data and instantiates the dialog prefab. It fills the shared item panel (picture, rank, name,
 * effect background) and turns the full-screen mask into a return button. It then keeps either the
 * equipment or the non-equipment detail subtree, destroys the other, and fills the kept labels
 * from read-only properties that format the cached item, often putting "---" in place of zero or
 * invalid values. The item and ITEM_ID fields are shared state set at the start of each call and
 * read by those properties, so each call overwrites them.
 */
using UnityEngine;
using System.Collections.Generic;

// アイテムギャラリーのアイテム詳細クラス
// アイテム、装備どちらもこれで詳細が表示される
public class CUIItemGalleryItemDetail : CSingleton<CUIItemGalleryItemDetail>
{
	/// <summary>
	/// User id reported with the return button's click; the mask is the only button this class sets
	/// up.
	/// </summary>
	const int RETURN_ID = -1;
	/// <summary>
	/// Added to each collected widget's depth by DepthAdjustment, so those widgets end up 500 above
	/// their prefab depths.
	/// </summary>
	const int ADJUSTMENT_DEPTH = 500;

	/// <summary>
	/// Fixed data of the item being shown; MakeDetailPrefab writes it and all the formatting
	/// properties below read it, so they are not usable before the first call.
	/// </summary>
	private CFixedItemData item;
	/// <summary>
	/// Id of the shown item, read by IsNeedEffectFrame; MakeDetailPrefab's parameter has the same
	/// name, so the assignment must use this.
	/// </summary>
	private int ITEM_ID = -1;
	
	//================================================================================
	//	設定
	//================================================================================

	// 詳細の作成
	public GameObject MakeDetailPrefab( int ITEM_ID )
	{
		// Both fields are set before anything else because ChangeRank, IsEquipment and every Get
		// property used later in this method read them.
		item = CGameData.GetFixedItemData( ITEM_ID );
		this.ITEM_ID = ITEM_ID;
		
		// Widgets collected here get ADJUSTMENT_DEPTH added at the end; a widget that is filled
		// but not added, such as the mask, keeps its prefab depth.
		List<GameObject> adjustmentObjectList = new List<GameObject>();

		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/MainMenu/Gallery/DialogItemDetail" ) as GameObject;
		GameObject go = CSingleton<CInstanceManager>.Instance.Instantiate( prefab ) as GameObject;		
		CUIUtl.SetChildUIRoot2D( go );

		// Every path must exist in the prefab: FindChild returns null for a missing child, and
		// reading .gameObject from that throws.
		GameObject prefab_item = go.transform.FindChild( "Item/TxtItem" ).gameObject;
		GameObject prefab_rank = go.transform.FindChild( "Item/SprRank" ).gameObject;
		GameObject prefab_name = go.transform.FindChild( "Item/LblName" ).gameObject;
		GameObject prefab_effect = go.transform.FindChild( "Item/SprEffectFrame" ).gameObject;
		GameObject prefab_effect_back = go.transform.FindChild( "Item/TxtEffectBack" ).gameObject;
		GameObject prefab_return = go.transform.FindChild( "ScreenMask" ).gameObject;
		
		ChangeItemStill( prefab_item, ITEM_ID );
		// The rank is passed as an int and becomes part of a sprite name, e.g. rank 3 selects
		// "90_mrk_rank_item_03".
		ChangeRank( prefab_rank, (int)item.rank );
		// The name label uses NormalWhite, while every detail label below uses Normal.
		ChangeText( prefab_name, FontColor.NormalWhite, GetItemName );

		//エフェクト背景
		if( CGameData.isItemEffectBack(item.GetEquipSpecialCategory()) )
		{
			// The background is shown only for special categories that isItemEffectBack accepts.
			prefab_effect_back.SetActive(true);
			Texture2D tex = CUIItemEffectBackStlLoader.GetTexture(item.GetEquipSpecialCategory());
			// If the loader returns no texture, the object stays active with the texture it has in
			// the prefab.
			if(tex != null)
			{
				prefab_effect_back.GetComponent<UITexture>().mainTexture = tex;
			}
		}
		else
		{
			prefab_effect_back.SetActive(false);
		}
		
		// Clicking the full-screen ScreenMask reports MM_ITEM_GALLERY_LIST with user id RETURN_ID,
		// i.e. -1.
		ButtonSetting( prefab_return, CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST, RETURN_ID );
		// ButtonSetting has already added a collider if one was missing, so this resizes that
		// collider to 1440 by 1920, making the whole mask clickable.
		SetButtonSize( prefab_return, 1440f, 1920f );
		
		GameObject prefab_namebase = go.transform.FindChild( "Item/SprNameBase" ).gameObject;
		GameObject prefab_itembase = go.transform.FindChild( "Item/TxtItemBase" ).gameObject;
		
		// The effect frame and background are added even when they end up inactive; depth changes
		// do not affect visibility.
		adjustmentObjectList.Add( prefab_name );
		adjustmentObjectList.Add( prefab_namebase );
		adjustmentObjectList.Add( prefab_rank );
		adjustmentObjectList.Add( prefab_item );
		adjustmentObjectList.Add( prefab_itembase );
		adjustmentObjectList.Add( prefab_effect );
		adjustmentObjectList.Add( prefab_effect_back );
		
		// Exactly one of the two Detail subtrees survives, chosen by whether the item's category
		// counts as equipment.
		if( IsEquipment )
		{
			//エフェクトフレーム表示検査
			if(!IsNeedEffectFrame)
			{
				// Equipment keeps its effect frame as set in the prefab only when IsDerivedItem
				// accepts ITEM_ID.
				prefab_effect.SetActive(false);	
			}

			// Object.Destroy takes effect at the end of the frame, so the subtree is still
			// attached when this method returns.
			Object.Destroy( go.transform.FindChild( "Detail/NotEquipment" ).gameObject );	
			
			GameObject prefab_cost = go.transform.FindChild( "Detail/Equipment/LblCost" ).gameObject;
			GameObject prefab_costN = go.transform.FindChild( "Detail/Equipment/LblCostN" ).gameObject;
			GameObject prefab_skill = go.transform.FindChild( "Detail/Equipment/LblSkill" ).gameObject;
			GameObject prefab_skillName = go.transform.FindChild( "Detail/Equipment/LblSkillName" ).gameObject;
			GameObject prefab_equipment = go.transform.FindChild( "Detail/Equipment/LblEquipment" ).gameObject;
			GameObject prefab_equiper = go.transform.FindChild( "Detail/Equipment/LblEquiper" ).gameObject;
			GameObject prefab_maxLv = go.transform.FindChild( "Detail/Equipment/LblMaxLv" ).gameObject;
			GameObject prefab_maxLvN = go.transform.FindChild( "Detail/Equipment/LblMaxLvN" ).gameObject;
			GameObject prefab_species = go.transform.FindChild( "Detail/Equipment/LblSpecies" ).gameObject;
			GameObject prefab_speciesIcon = go.transform.FindChild( "Detail/Equipment/SprSpeciesIcon" ).gameObject;
			GameObject prefab_speciesName = go.transform.FindChild( "Detail/Equipment/LblSpeciesName" ).gameObject;
			GameObject prefab_maxAttack = go.transform.FindChild( "Detail/Equipment/LblMaxAttack" ).gameObject;
			GameObject prefab_maxAttackN = go.transform.FindChild( "Detail/Equipment/LblMaxAttackN" ).gameObject;
			GameObject prefab_maxDefence = go.transform.FindChild( "Detail/Equipment/LblMaxDefence" ).gameObject;
			GameObject prefab_maxDefenceN = go.transform.FindChild( "Detail/Equipment/LblMaxDefenceN" ).gameObject;
			GameObject prefab_maxGather = go.transform.FindChild( "Detail/Equipment/LblMaxGather" ).gameObject;
			GameObject prefab_maxGatherN = go.transform.FindChild( "Detail/Equipment/LblMaxGatherN" ).gameObject;
			GameObject prefab_maxHP = go.transform.FindChild( "Detail/Equipment/LblMaxHP" ).gameObject;
			GameObject prefab_maxHPN = go.transform.FindChild( "Detail/Equipment/LblMaxHPN" ).gameObject;
			
			// Labels given no text keep their prefab caption and only get the color; the value
			// labels next to them get formatted values.
			ChangeText( prefab_cost, FontColor.Normal );
			// "---" when the equipment cost is 0, otherwise the number, e.g. a cost of 12 shows
			// "12".
			ChangeText( prefab_costN, FontColor.Normal, GetCost );
			ChangeText( prefab_skill, FontColor.Normal );
			// The skill name is shown only when IsSkillIDValid accepts the item's skill id,
			// otherwise "---".
			ChangeText( prefab_skillName, FontColor.Normal, GetSkillName );
			ChangeText( prefab_equipment, FontColor.Normal );
			// GetCharaName returns null for an invalid character id, and ChangeText then leaves
			// the prefab's text in place.
			ChangeText( prefab_equiper, FontColor.Normal, GetCharaName );
			ChangeText( prefab_maxLv, FontColor.Normal );
			// When the rank is below GetFixedItemRankDataNum, this shows GetItemMaxLevel plus one,
			// e.g. a returned 49 shows "50"; otherwise it shows "---".
			ChangeText( prefab_maxLvN, FontColor.Normal, GetMaxLevel );	
			// The species row is hidden when fixed parameter 86's intValue is 0 or the name equals
			// the literal "なし". GetSpecies falls back to COLOR_CHARGE.NONE for an invalid color
			// charge, and GetSpeciesName indexes ColorChargeName by that enum value.
			if( CGameData.GetFixedParameterData( 86 ).intValue == 0 || GetSpeciesName == "なし" )
			{
				prefab_species.SetActive(false);
				prefab_speciesIcon.SetActive(false);
				prefab_speciesName.SetActive(false);
			}
			else
			{
				ChangeText( prefab_species, FontColor.Normal );
				ChangeText( prefab_speciesName, FontColor.Normal, GetSpeciesName );
				// The icon's sprite name comes from GetEquipmentKindIconName for the same species
				// value used for the name.
				ChangeSpecies( prefab_speciesIcon, GetSpecies );
			}
			ChangeText( prefab_maxAttack, FontColor.Normal );
			// Each max stat shows its value, or "---" when it is 0, e.g. attackMax 150 shows
			// "150".
			ChangeText( prefab_maxAttackN, FontColor.Normal, GetMaxAttack );
			ChangeText( prefab_maxDefence, FontColor.Normal );
			ChangeText( prefab_maxDefenceN, FontColor.Normal, GetMaxDefence );
			ChangeText( prefab_maxGather, FontColor.Normal );
			ChangeText( prefab_maxGatherN, FontColor.Normal, GetMaxGather );
			ChangeText( prefab_maxHP, FontColor.Normal );
			ChangeText( prefab_maxHPN, FontColor.Normal, GetMaxHP );
						
			GameObject prefab_frameEquipment = go.transform.FindChild( "Detail/Equipment/SprFrame" ).gameObject;
			GameObject prefab_lineBottom = go.transform.FindChild( "Detail/Equipment/SprLineB" ).gameObject;
			GameObject prefab_lineTop = go.transform.FindChild( "Detail/Equipment/SprLineT" ).gameObject;
			GameObject prefab_maxAttackIcon = go.transform.FindChild( "Detail/Equipment/SprMaxAttackIcon" ).gameObject;
			GameObject prefab_maxDefenceIcon = go.transform.FindChild( "Detail/Equipment/SprMaxDefenceIcon" ).gameObject;
			GameObject prefab_maxGatherIcon = go.transform.FindChild( "Detail/Equipment/SprMaxGatherIcon" ).gameObject;
			GameObject prefab_maxHPIcon = go.transform.FindChild( "Detail/Equipment/SprMaxHPIcon" ).gameObject;
			
			// Hidden species widgets are still added here; raising their depth does not show them.
			adjustmentObjectList.Add( prefab_cost );
			adjustmentObjectList.Add( prefab_costN );
			adjustmentObjectList.Add( prefab_equiper );
			adjustmentObjectList.Add( prefab_equipment );
			adjustmentObjectList.Add( prefab_maxAttack );
			adjustmentObjectList.Add( prefab_maxAttackN );
			adjustmentObjectList.Add( prefab_maxDefence );
			adjustmentObjectList.Add( prefab_maxDefenceN );
			adjustmentObjectList.Add( prefab_maxGather );
			adjustmentObjectList.Add( prefab_maxGatherN );
			adjustmentObjectList.Add( prefab_maxHP );
			adjustmentObjectList.Add( prefab_maxHPN );
			adjustmentObjectList.Add( prefab_maxLv );
			adjustmentObjectList.Add( prefab_maxLvN );
			adjustmentObjectList.Add( prefab_skill );
			adjustmentObjectList.Add( prefab_skillName );
			adjustmentObjectList.Add( prefab_species );
			adjustmentObjectList.Add( prefab_speciesIcon );
			adjustmentObjectList.Add( prefab_speciesName );
			adjustmentObjectList.Add( prefab_frameEquipment );
			adjustmentObjectList.Add( prefab_lineBottom );
			adjustmentObjectList.Add( prefab_lineTop );
			adjustmentObjectList.Add( prefab_maxAttackIcon );
			adjustmentObjectList.Add( prefab_maxDefenceIcon );
			adjustmentObjectList.Add( prefab_maxGatherIcon );
			adjustmentObjectList.Add( prefab_maxHPIcon );
		}
		else
		{
			//エフェクトフレーム非表示
			prefab_effect.SetActive(false);
			
			// Non-equipment items have the effect frame hidden in every case, and the equipment
			// subtree is destroyed instead.
			Object.Destroy( go.transform.FindChild( "Detail/Equipment" ).gameObject );
			
			GameObject prefab_explain = go.transform.FindChild( "Detail/NotEquipment/LblExplain" ).gameObject;
			GameObject prefab_category1 = go.transform.FindChild( "Detail/NotEquipment/LblCategory1" ).gameObject;
			GameObject prefab_category2 = go.transform.FindChild( "Detail/NotEquipment/LblCategory2" ).gameObject;
			GameObject prefab_category3 = go.transform.FindChild( "Detail/NotEquipment/LblCategory3" ).gameObject;
			GameObject prefab_category4 = go.transform.FindChild( "Detail/NotEquipment/LblCategory4" ).gameObject;

			ChangeText( prefab_explain, FontColor.Normal, GetEplain );
			// Each category label shows the MaterialCategoryName entry indexed by that slot's
			// value, or "---" when the slot is 0. GetCategory4 also requires a non-equipment item,
			// which always holds in this branch.
			ChangeText( prefab_category1, FontColor.Normal, GetCategory1 );
			ChangeText( prefab_category2, FontColor.Normal, GetCategory2  );
			ChangeText( prefab_category3, FontColor.Normal, GetCategory3  );
			ChangeText( prefab_category4, FontColor.Normal, GetCategory4  );

			GameObject prefab_sprCategory = go.transform.FindChild( "Detail/NotEquipment/SprCategory" ).gameObject;
			GameObject prefab_sprDialogL = go.transform.FindChild( "Detail/NotEquipment/SprDiaL" ).gameObject;
			GameObject prefab_sprDialogR = go.transform.FindChild( "Detail/NotEquipment/SprDiaR" ).gameObject;
			GameObject prefab_sprFrame = go.transform.FindChild( "Detail/NotEquipment/SprFrame" ).gameObject;
			GameObject prefab_sprLine = go.transform.FindChild( "Detail/NotEquipment/SprLine" ).gameObject;
			GameObject prefab_sprTable = go.transform.FindChild( "Detail/NotEquipment/SprTable" ).gameObject;
			
			adjustmentObjectList.Add( prefab_category1 );
			adjustmentObjectList.Add( prefab_category2 );
			adjustmentObjectList.Add( prefab_category3 );
			adjustmentObjectList.Add( prefab_category4 );
			adjustmentObjectList.Add( prefab_explain );
			adjustmentObjectList.Add( prefab_sprCategory );
			adjustmentObjectList.Add( prefab_sprDialogL );
			adjustmentObjectList.Add( prefab_sprDialogR );
			adjustmentObjectList.Add( prefab_sprFrame );
			adjustmentObjectList.Add( prefab_sprLine );
			adjustmentObjectList.Add( prefab_sprTable );
		}
		
		// Runs after both branches, so the shared widgets and those of whichever subtree was kept
		// are raised together.
		DepthAdjustment( adjustmentObjectList );
		
		// The caller receives the live instance; this class keeps no reference to it.
		return go;
	}
	
	// 文字の変更
	// Label		変更するテキスト
	// color		テキストの色
	// text			変更するテキストが入っているもの( nullまたは"null"の場合変わらない )
	void ChangeText( GameObject label, Color color, string text = null )
	{
		// A null object or one without a UILabel is skipped silently.
		UILabel uiLabel = label != null ? label.GetComponent( "UILabel" ) as UILabel : null;
		
		if( uiLabel != null )
		{
			// A null text or the literal string "null" leaves the current text, but the color is
			// still applied either way.
			if( text != null && text != "null" )	{ uiLabel.text = text; }
			uiLabel.color = color;
		}
	}
	
	// アイテムテクスチャの設定
	void ChangeItemStill( GameObject texture, int ITEM_ID )
	{
		// The string overload of GetComponent plus the as cast gives null when the component is
		// absent, so such objects are left untouched.
		UITexture uiTexture = texture.GetComponent( "UITexture" ) as UITexture;
		if( uiTexture != null )
		{
			uiTexture.mainTexture = CUIItemStlLLoader.GetTexture();
		}
	}
	
	// アイテムレアリティの設定
	void ChangeRank( GameObject sprite, int rank )
	{
		UISprite uiSprite = sprite.GetComponent( "UISprite" ) as UISprite;
		
		if( uiSprite != null )
		{
			// ToString("00") pads to two digits, e.g. 7 gives "07" and 12 gives "12".
			uiSprite.spriteName = "90_mrk_rank_item_" + rank.ToString( "00" );
		}
	}
	
	// 属性の設定
	void ChangeSpecies( GameObject sprite, CGameData.COLOR_CHARGE species )
	{
		UISprite uiSprite = sprite.GetComponent( "UISprite" ) as UISprite;
		
		if( uiSprite != null )
		{
			uiSprite.spriteName = CGameData.GetEquipmentKindIconName( species, true );
		}
	}

	//深度の調整
	//list		UIWidgetを取得していこう
	void DepthAdjustment( List<GameObject> list )
	{
		UILabel uilabel = null;
		UISprite sprite = null;
		UITexture texture = null;
		
		list.ForEach( go => {
			
			// Only the first component found, in the order UILabel, UISprite, UITexture, is
			// raised, so an object with both a sprite and a texture has only its sprite moved;
			// e.g. a label at depth 3 becomes 503.
			uilabel = go.GetComponent( "UILabel" ) as UILabel;
			sprite = ( uilabel == null ) ? (go.GetComponent( "UISprite" ) as UISprite) : null;
			texture = ( uilabel == null && sprite == null ) ? (go.GetComponent( "UITexture" ) as UITexture) : null;
			
			if( uilabel != null )
			{
				uilabel.depth += ADJUSTMENT_DEPTH;
			}
			else if( sprite != null )
			{
				sprite.depth += ADJUSTMENT_DEPTH;
			}
			else if( texture != null )
			{
				texture.depth += ADJUSTMENT_DEPTH;
			}
			
			// The locals are cleared after each object, and all three are set again at the top of
			// the next iteration.
			uilabel = null;
			sprite = null;
			texture = null;
			
		} );
	}
	
	//ボタンの設定
	//go						ボタン
	//callbackID				クリックされた時に通知するUIPARTS_ID
	//userID					クリックされた時に通知するユーザーID
	//anime						アニメーションの有無
	//animeType					アニメーションの種類
	void ButtonSetting( GameObject go, CUIManager.UI_PARTS_ID callbackID, int userID, bool anime = true, BUTTON_CLICK_ANIMATION animeType = BUTTON_CLICK_ANIMATION.BIG_TO_NORMAL )
	{
		// Each component is looked up by name and added only when missing, so this works both on
		// plain objects and on ones already set up in the prefab.
		BoxCollider boxCol = go.GetComponent( "BoxCollider" ) as BoxCollider;
		CUIOnClick onClick = go.GetComponent( "CUIOnClick" ) as CUIOnClick;
		CUIOnClickMonoBehaviour onClickMonoBehaviour = go.GetComponent( "CUIOnClickMonoBehaviour" ) as CUIOnClickMonoBehaviour;
		CUIButtonClickAnimation onClickAnimation = go.GetComponent( "CUIButtonClickAnimation" ) as CUIButtonClickAnimation;
		
		// なかったらつける
		if( boxCol == null )
		{
			boxCol = go.AddComponent( "BoxCollider" ) as BoxCollider;
		}
		
		// なかったらつける
		if( onClick == null )
		{
			onClick = go.AddComponent( "CUIOnClick" ) as CUIOnClick;
		}
		
		// なかったらつける
		if( onClickMonoBehaviour == null )
		{
			onClickMonoBehaviour = go.AddComponent( "CUIOnClickMonoBehaviour" ) as CUIOnClickMonoBehaviour;
		}
		
		// 必要だったらつける
		if( anime )
		{
			// The animation component is needed only when anime is true; with anime false none is
			// added here.
			if( onClickAnimation == null )
			{
				onClickAnimation = go.AddComponent( "CUIButtonClickAnimation" ) as CUIButtonClickAnimation;
			}
		}

		// 設定
		if( anime )
		{
			// The animation component gets the CUIOnClick to notify after it plays animeType.
			onClickAnimation.onClick = onClick;
			onClickAnimation.clickAnim = animeType;
		}
		
		// The layer is forced to 8 whatever the prefab had.
		go.layer = 8;
		
		// The collider is set as a trigger.
		boxCol.isTrigger = true;
		
		if( anime )
		{
			// With animation, clicks go to OnClickAnimation; without it, straight to UIOnClick.
			// Add appends, so a second call on the same object registers a second delegate.
			onClickMonoBehaviour.onClick.Add( new EventDelegate( onClickAnimation, "OnClickAnimation" ) );
		}
		else
		{
			onClickMonoBehaviour.onClick.Add( new EventDelegate( onClick, "UIOnClick" ) );
		}
		
		// These ids are what the click reports.
		onClick.uiPartsId = callbackID;
		onClick.userId = userID;
		onClick.gameObject.SetActive( true );
		
		// The click sound is set on the animation component to CANCEL01.
		onClickAnimation.clickSE = SE_ID.CANCEL01;
	}
	
	// ボタンの大きさを変える
	// width		x幅
	// height		y幅
	void SetButtonSize( GameObject go, float width , float height )
	{
		BoxCollider boxCol = go.GetComponent( "BoxCollider" ) as BoxCollider;
		
		// なかったらつける
		if( boxCol == null )
		{
			// An existing collider is reused and only resized; a new one is added only when none
			// exists.
			boxCol = go.AddComponent( "BoxCollider" ) as BoxCollider;
		}
		
		// 大きさ設定
		boxCol.size = new Vector3( width, height, 1.0f );
	}
	
	//================================================================================
	//	普段は使わないもの
	//================================================================================
	
	// アイテム名
	string GetItemName { get { return item.name; } }
	
	// 装備かどうか
	bool IsEquipment { get { return CFixedItemData.IsItemCategoryEquipment( item.category ); } }
	
	//エフェクトフレームを表示する必要があるかを返す
	bool IsNeedEffectFrame { get { return CGameData.IsDerivedItem(ITEM_ID); } }
	
	// 装備時にかかるコスト
	string GetCost {  get { return item.GetEquipmentCost() == 0 ? "---" : item.GetEquipmentCost().ToString(); } }
	
	// スキル名
	string GetSkillName {  get { return CGameData.IsSkillIDValid( item.skill ) ? CGameData.GetFixedSkillData( item.skill ).name : "---"; } }
	
	// 装備者
	string GetCharaName { get { return CGameData.IsCharacterIDValid( item.character ) ? CGameData.GetFixedCharacterData( item.character ).name : null; } }
	
	// 最大レベル
	string GetMaxLevel {  get { return item.rank < CGameData.GetFixedItemRankDataNum() ? (CGameData.GetItemMaxLevel( item ) + 1).ToString() : "---"; } }
	
	// 最大攻撃力
	string GetMaxAttack {  get { return item.attackMax != 0 ? item.attackMax.ToString() : "---"; } }
	
	// 最大防御力
	string GetMaxDefence {  get { return item.defenseMax != 0 ? item.defenseMax.ToString() : "---"; } }
	
	// 最大アイテム採掘量
	string GetMaxGather {  get { return item.gatherMax != 0 ? item.gatherMax.ToString() : "---"; } }

	// 最大HP
	string GetMaxHP {  get { return item.hpMax != 0 ? item.hpMax.ToString() : "---"; } }

	// 属性
	CGameData.COLOR_CHARGE GetSpecies { get { return CGameData.IsColorChargeValid( item.GetColorCharge() ) ? item.GetColorCharge() : CGameData.COLOR_CHARGE.NONE; } }

	//属性名変換
	string GetSpeciesName { get { return CGameData.ColorChargeName[(int)GetSpecies]; } }

	// 説明
	string GetEplain {  get { return item.explanation; } }
	
	// 種類1
	string GetCategory1 { get { return item.arrayMaterialCategory[0] != 0 ? CFixedItemData.MaterialCategoryName[(int)item.arrayMaterialCategory[0]].ToString() : "---"; } }
	
	// 種類2
	string GetCategory2 { get { return item.arrayMaterialCategory[1] != 0 ? CFixedItemData.MaterialCategoryName[(int)item.arrayMaterialCategory[1]].ToString() : "---"; } }
	
	// 種類3
	string GetCategory3 { get { return item.arrayMaterialCategory[2] != 0 ? CFixedItemData.MaterialCategoryName[(int)item.arrayMaterialCategory[2]].ToString() : "---"; } }
	
	// 種類4
	string GetCategory4 { get { return !CFixedItemData.IsItemCategoryEquipment( item.category ) && item.arrayMaterialCategory[3] != 0 ? CFixedItemData.MaterialCategoryName[(int)item.arrayMaterialCategory[3]].ToString() : "---"; } }
}
