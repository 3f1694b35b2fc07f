/*
 * Fills a detail panel for one item. Init looks up each child widget under a given root by name
 * and caches it, and Setup then writes one item's data into those cached widgets, so Init must run
 * first. Properties and material categories are packed: valid entries fill the leading label slots
 * in order, and the slots left over are blanked, with empty text for properties and "---" for
 * categories. SetupEmpty hides the icons and shows dash placeholders instead of item data.
 */
using UnityEngine;

public class COtherInformationData {
	
	// 回数.
	private const int NUM_CATEGORY = 4;
	// 装備中 or コーデ中.
	private GameObject goStlEquip = null;
	private UITexture texStlEquip = null;
	// レア.
	private GameObject goSprRank = null;
	private UISprite sprSprRank = null;
	// 偏愛
	private GameObject goSprRock = null;
	// 名称.
	private UILabel lblLblEquipName = null;
	// 消費.
	private UILabel lblLblEquipCostNum = null;
	// レベル.
	private UILabel lblLblLevelNum = null;
	
	// 属性(5回)
	private UILabel[] lblLblProperty = new UILabel[5];
	// カテゴリ(アイテム)
	private GameObject goLblEffectExplain = null;
	private UILabel lblLblEffectExplain = null;
	private GameObject goSprLine1 = null;
	
	// カテゴリ(4回)
	private UILabel[] lblLblCategory = new UILabel[NUM_CATEGORY];
	// ★.
	private GameObject goSprEffect = null;	// 拡張効果.
	private GameObject goSprEffectB = null;	// 派生品.
	
	// サポートフラグ.
	private bool isSupply = false;
	
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="otherRoot"></param>
	public void Init(Transform otherRoot) {
		// 装備中 or コーデ中.
		goStlEquip = otherRoot.FindChild("StlEquip").gameObject;
		texStlEquip = goStlEquip.GetComponent<UITexture>();
		// レアリティ.
		goSprRank = otherRoot.FindChild("SprEquipRank").gameObject;
		sprSprRank = goSprRank.GetComponent<UISprite>();
		// 偏愛.
		goSprRock = otherRoot.FindChild("SprEquipRock").gameObject;
		// 名称.
		lblLblEquipName = otherRoot.FindChild("LblEquipName").GetComponent<UILabel>();
		// コスト.
		lblLblEquipCostNum = otherRoot.FindChild("LblEquipCostNum").GetComponent<UILabel>();
		// レベル.
		lblLblLevelNum = otherRoot.FindChild("LblLevelNum").GetComponent<UILabel>();
		
		// 属性.
		for(int i = 0; i < 5; i++) {
			// Children must be named LblProperty0 through LblProperty4; if one is missing,
			// FindChild returns null and the GetComponent call throws.
			lblLblProperty[i] = otherRoot.FindChild("LblProperty" + i).GetComponent<UILabel>();
		}
		// カテゴリ、エフェクト解説.
		goLblEffectExplain = otherRoot.FindChild("LblEffectExplain").gameObject;
		lblLblEffectExplain = otherRoot.FindChild("LblEffectExplain").GetComponent<UILabel>();
		goSprLine1 = otherRoot.FindChild("SprLine1").gameObject;
		
		// カテゴリ.
		for(int i = 0; i < 4; i++) {
			// The same naming rule applies to LblCategory0 through LblCategory3; the bound of 4
			// matches NUM_CATEGORY.
			lblLblCategory[i] = otherRoot.FindChild("LblCategory" + i).GetComponent<UILabel>();
		}
		
		// ★.
		goSprEffect 	= otherRoot.FindChild("SprEffect").gameObject;
		goSprEffectB = otherRoot.FindChild("SprEffectB").gameObject;
		return ;
	}
	
	/// <summary>
	/// セットアップ.
	/// </summary>
	public void Setup(
		CContainerData targetContainerData, 
		CFixedItemData targetFixItemData, 
		bool isQualityRandom, 
		bool isPropertyRandom) {
		
		// アイテムの判定.
		isSupply = (targetFixItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY);
		
		// 装備中.
		goStlEquip.SetActive(true);
		CSingleton<CUIItemStlManager>.Instance.SetupTexture( texStlEquip, targetFixItemData.stillID );
		// レア.
		goSprRank.SetActive(true);
		// The rank is zero-padded to two digits, so rank 3 gives the sprite name
		// 90_mrk_rank_item_03.
		sprSprRank.spriteName = "90_mrk_rank_item_" + targetFixItemData.rank.ToString("00");
		// 偏愛.
		goSprRock.SetActive(targetContainerData.IsFavorite());
		// 名称.
		lblLblEquipName.text = targetFixItemData.name;
		// コスト.
		lblLblEquipCostNum.text = targetFixItemData.GetEquipmentCost().ToString();
		// レベル.
		if(isQualityRandom) {
			// With a random quality the container's level is not read, and two dashes are shown
			// instead.
			lblLblLevelNum.text = "--";
		}
		else {
			int level = targetContainerData.GetLevel();
			lblLblLevelNum.text = (0 + level).ToString();
		}
		
		// 属性.
		int index = 0;
		// With random properties only slot 0 gets the random-property message. Otherwise each
		// valid ID among the five is written to the next free slot, so IDs valid at positions 1
		// and 3 land in slots 0 and 1.
		if (isPropertyRandom) {
			lblLblProperty[index].text = CMessageManager.GetMessage( MSG_ID.MENU_DELIVER_PROPERTY_RANDOM, FONT_COLOR.NONE, true );
			++index;
		}
		else {
			for(int i = 0; i < 5; i++) {
				int propertyID = targetContainerData.GetProperty(i);
				if(CGameData.IsPropertyIDValid(propertyID)) {
					CFixedPropertyData propertyData = CGameData.GetFixedPropertyData(propertyID);
					lblLblProperty[index].text = propertyData.name;
					++index;
				}
			}
		}
		// index carries on from where filling stopped and clears every unused slot, so text left
		// from a previously shown item does not remain.
		for ( ; index < 5; ++index) {
			// メッセージでは「設定なし」だったが、今回は空欄.
			lblLblProperty[index].text = string.Empty;
		}
		
		// カテゴリ or 効果.
		if(isSupply) {
			goLblEffectExplain.SetActive(true);
			goSprLine1.SetActive(true);
			lblLblEffectExplain.text = targetFixItemData.explanation;
		}
		else {
			goLblEffectExplain.SetActive(true);
			goSprLine1.SetActive(true);
			lblLblEffectExplain.text = targetFixItemData.explanation;
		}
		
		// カテゴリ.
		index = 0;
		for(int i = 0; i < NUM_CATEGORY; i++) {
			int target = (int)targetFixItemData.arrayMaterialCategory[i];
			// Only values 0 through 34 are used as indexes into MaterialCategoryName. Any other
			// value is skipped, and the valid ones are packed to the front as with properties.
			if((0 <= target) && (target < 35)) {
				lblLblCategory[index].text = CFixedItemData.MaterialCategoryName[target];
				++index;
			}
		}
		for ( ; index < NUM_CATEGORY; ++index) {
			// For example, two valid categories leave slots 2 and 3 showing ---.
			lblLblCategory[index].text = "---";
		}
		
		// ★.
		goSprEffect.SetActive( targetFixItemData.extraFlag);
		// This star is shown according to the container's item ID, while the one above follows the
		// fixed data's extraFlag.
		goSprEffectB.SetActive( CGameData.IsDerivedItem(targetContainerData.GetItemID()) );
	}
	
	/// <summary>
	/// 空のセットアップ.
	/// </summary>
	private void SetupEmpty() {
		// 装備中 or コーデ中.
		goStlEquip.SetActive(false);
		// レア.
		goSprRank.SetActive(false);
		// 偏愛.
		goSprRock.SetActive(false);
		// 名称.
		lblLblEquipName.text = "－－－".ToString();
		// コスト.
		lblLblEquipCostNum.text = "--";
		// レベル.
		lblLblLevelNum.text = "---";
		
		// 属性.
		for(int i = 0; i < 5; i++) {
			lblLblProperty[i].text = string.Empty;
		}
		// カテゴリ、エフェクト解説.
		goLblEffectExplain.SetActive(false);
		goSprLine1.SetActive(false);
		
		// ★.
		goSprEffect.SetActive(false);
		goSprEffectB.SetActive(false);
	}
}
