/*
 * Fills two card-info panels, one for equipment items and one for other items, from an item's
 * container data (level, experience, properties, costume) and its fixed item data (evolution step,
 * rank, skill, category). Each class looks up its child widgets by name in Init, which must run
 * before Setup or SetupEmpty because both use those cached references. Setup writes values and
 * shows or hides widgets. SetupEmpty blanks or hides the same widgets. Each class also keeps a
 * line object passed in by the caller and toggles it.
 */
using UnityEngine;
using System;

/// <summary>
/// Equipment panel: evolution pips, cost, current and maximum level, bound character name,
/// experience bar, up to three stat rows, five property labels, and either a skill card or a
/// dress-up icon.
/// </summary>
public class CGSIEquipmentData
{
	/// <summary>
	/// Number of stat-row slots; Setup shows at most this many of its five candidate stats.
	/// </summary>
	private const int NUM_PARAM = 3;

	private GameObject goSprEvo0;
	private UISprite sprSprEvo0;
	private GameObject goSprEvo1;
	private UISprite sprSprEvo1;
	private GameObject goSprEvo2;
	private UISprite sprSprEvo2;
	private UILabel lblLblEquipCostNum;
	private UILabel lblLblLevelNum;
	private UILabel lblLblLevelMax;
	private UILabel lblLblEquipCharaName;
	/// <summary>
	/// Setup fills these labels packed from index 0 and blanks the rest.
	/// </summary>
	private UILabel[] lblLblProperty = new UILabel[5]; // [5]
	private UISprite sprSprExpBar;
	private UILabel lblLblExpRemain;
	private GameObject goStlSkillCard;
	private UITexture texStlSkillCard;
	private GameObject goSprLine1;
	private GameObject goDressUp;
	private UITexture texStlDressUp;

	[Serializable]
	private class SParam
	{
		public GameObject goSprParam;
		public UISprite sprSprParam;
		public GameObject goLblParam;
		public UILabel lblLblParam;
		public GameObject goLblParamNum;
		public UILabel lblLblParamNum;
	}
	/// <summary>
	/// Preallocated with NUM_PARAM entries so Init can fill their fields in place.
	/// </summary>
	private SParam[] sParam = new SParam[] { new SParam(), new SParam(), new SParam() };

	private GameObject sprPropertyTitle;
	private GameObject sprPropertyPartner;

	/// <summary>
	/// Each lookup dereferences the FindChild result, so a child missing under equipRoot throws
	/// here rather than returning a partly set panel.
	/// </summary>
	public void Init( Transform equipRoot, GameObject goSprLine1 )
	{
		goSprEvo0 = equipRoot.FindChild("SprEvo0").gameObject;
		sprSprEvo0 = goSprEvo0.GetComponent<UISprite>();
		goSprEvo1 = equipRoot.FindChild("SprEvo1").gameObject;
		sprSprEvo1 = goSprEvo1.GetComponent<UISprite>();
		goSprEvo2 = equipRoot.FindChild("SprEvo2").gameObject;
		sprSprEvo2 = goSprEvo2.GetComponent<UISprite>();
		lblLblEquipCostNum = equipRoot.FindChild("LblEquipCostNum").GetComponent<UILabel>();
		lblLblLevelNum = equipRoot.FindChild("LblLevelNum").GetComponent<UILabel>();
		lblLblLevelMax = equipRoot.FindChild("LblLevelMax").GetComponent<UILabel>();
		lblLblEquipCharaName = equipRoot.FindChild("LblEquipCharaName").GetComponent<UILabel>();
		sprSprExpBar = equipRoot.FindChild("SprExpBar").GetComponent<UISprite>();
		lblLblExpRemain = equipRoot.FindChild("LblExpRemain").GetComponent<UILabel>();

		for( int i = 0; i < NUM_PARAM; ++i ){
			SParam sp = sParam[i];
			// Child names carry the slot index, so slots 0 to 2 bind SprParam0, SprParam1 and
			// SprParam2.
			sp.goSprParam = equipRoot.FindChild("SprParam" + i).gameObject;
			sp.sprSprParam = sp.goSprParam.GetComponent<UISprite>();
			sp.goLblParam = equipRoot.FindChild("LblParam" + i).gameObject;
			sp.lblLblParam = sp.goLblParam.GetComponent<UILabel>();
			sp.goLblParamNum = equipRoot.FindChild("LblParamNum" + i).gameObject;
			sp.lblLblParamNum = sp.goLblParamNum.GetComponent<UILabel>();
		}

		for( int i = 0; i < 5; ++i ){
			lblLblProperty[i] = equipRoot.FindChild("LblProperty" + i).GetComponent<UILabel>();
		}

		goStlSkillCard = equipRoot.FindChild( "StlSkillCard" ).gameObject;
		texStlSkillCard = goStlSkillCard.GetComponent<UITexture>();

		this.goSprLine1 = goSprLine1;

		// 着せ替えアイコン
		goDressUp				= equipRoot.FindChild( "DressUp" ).gameObject;
		GameObject goStlDressUp = goDressUp.transform.FindChild( "BtnDressUp" ).gameObject;
		texStlDressUp			= goStlDressUp.transform.FindChild( "StlDressUp" ).GetComponent<UITexture>();			  
		CUIOnClick uiOnClick	= goStlDressUp.GetComponent<CUIOnClick>();
		uiOnClick.uiPartsId		= CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM;
		uiOnClick.userId		= -1003;

		sprPropertyTitle = equipRoot.FindChild("SprPropertyTitle").gameObject;
		sprPropertyPartner = equipRoot.FindChild("SprPropertyPartner").gameObject;
	}

	public void Setup( CContainerData targetContainerData, CFixedItemData targetFixItemData )
	{
		// Each pip uses the lit sprite when evolutionStep exceeds its index. For example, step 2
		// lights pips 0 and 1 and leaves pip 2 on the base sprite.
		goSprEvo0.SetActive( true );
		sprSprEvo0.spriteName = ( 0 < targetFixItemData.evolutionStep ) ? "90_icon_shinka" : "90_icon_shinka_base";
		goSprEvo1.SetActive( true );
		sprSprEvo1.spriteName = ( 1 < targetFixItemData.evolutionStep ) ? "90_icon_shinka" : "90_icon_shinka_base";
		goSprEvo2.SetActive( true );
		sprSprEvo2.spriteName = ( 2 < targetFixItemData.evolutionStep ) ? "90_icon_shinka" : "90_icon_shinka_base";
		lblLblEquipCostNum.text = targetFixItemData.GetEquipmentCost().ToString();
		CFixedItemRankData fixedItemRank = CGameData.GetFixedItemRankData( targetFixItemData.rank );
		int level = targetContainerData.GetLevel();
		int maxLv = CGameData.GetItemMaxLevel( targetContainerData.GetContainerID() );
		// Levels are stored zero-based and shown one-based, so a stored level of 0 shows "1" and a
		// maxLv of 9 shows "10".
		lblLblLevelNum.text = (1 + level).ToString();
		lblLblLevelMax.text = (1 + maxLv).ToString();
		if( CGameData.IsCharacterIDValid( targetFixItemData.character ) ){
			lblLblEquipCharaName.text = CGameData.GetFixedCharacterData( targetFixItemData.character ).name;
		}
		else{
			lblLblEquipCharaName.text = string.Empty;
		}
		// At or above the level cap the bar is drawn full and no remaining experience is shown.
		if( maxLv <= level ){
			sprSprExpBar.fillAmount = 1.0f;
			lblLblExpRemain.text = "---";
		}
		else{
			CFixedGrowthCurveData fixedGrowthCurve = CGameData.GetFixedGrowthCurveData( targetFixItemData.levelGrowthType );
			// With no growth curve the panel falls back to the empty layout and returns early, so
			// no stat, property or skill widgets are filled.
			if( fixedGrowthCurve == null ){
				Global.Assert( false );
				SetupEmpty();
				return;
			}
			// maxExp is the experience span of the current level, and remainExp is what is still
			// needed to reach the next one. With thresholds of 100 and 250 and experience of 190,
			// maxExp is 150, remainExp is 60 and the fill is 1 - 60/150 = 0.6.
			uint maxExp = (uint)( fixedGrowthCurve.arrayExperience[level + 1] - fixedGrowthCurve.arrayExperience[level] );
			uint remainExp = (uint)fixedGrowthCurve.arrayExperience[level + 1] - targetContainerData.GetExperience();
			sprSprExpBar.fillAmount = (1.0f - (float)remainExp / (float)maxExp);
			lblLblExpRemain.text = remainExp.ToString();
		}

		// Movement is fixed at 0, so the positive-value filter below never shows it.
		int[] arrayParam = new int[] {
			CGameData.GetEquipmentAttack( targetContainerData ),
			CGameData.GetEquipmentDefense( targetContainerData ),
			CGameData.GetEquipmentHP( targetContainerData ),
			CGameData.GetEquipmentGather( targetContainerData ),
			0, // 移動力
		};
		string[] arraySprName = new string[] {
			"ATK",
			"DEF",
			"HP",
			"GATHER",
			"MOVE",
		};
		string[] arrayName = new string[] {
			"攻撃",
			"防御",
			"ＨＰ",
			"採取",
			"移動",
		};
		int indexSParam = 0;
		// Only positive stats take a slot, packed in order, and the loop stops once every slot is
		// used. For example, attack 0, defense 12, HP 30 and gather 5 give the rows DEF, HP and
		// GATHER.
		for( int i = 0; i < arrayParam.Length; ++i ){
			if( 0 < arrayParam[i] ){
				SParam sp = sParam[indexSParam];
				sp.goSprParam.SetActive( true );
				sp.goLblParam.SetActive( true );
				sp.goLblParamNum.SetActive( true );
				sp.sprSprParam.spriteName = "90_icon_status_" + arraySprName[i];
				sp.lblLblParam.text = arrayName[i];
				sp.lblLblParamNum.text = arrayParam[i].ToString();
				++indexSParam;
				if( NUM_PARAM <= indexSParam ){
					break;
				}
			}
		}
		// Hides the slots left unused so rows from an earlier Setup call do not stay visible.
		for( ; indexSParam < NUM_PARAM; ++indexSParam ){
			SParam sp = sParam[indexSParam];
			sp.goSprParam.SetActive( false );
			sp.goLblParam.SetActive( false );
			sp.goLblParamNum.SetActive( false );
		}

		int count = 0;
		int countPartner = 0;
		// パートナー装備例
		bool isPartnerCharaEquip = ( targetFixItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA );
		sprPropertyTitle.SetActive(!isPartnerCharaEquip);
		sprPropertyPartner.SetActive(isPartnerCharaEquip);
		// For partner-character equipment, the item's four fixed properties are listed first.
		// Index 4 and every non-partner item leave the property at 0. countPartner records how
		// many labels the fixed properties used.
		for( int i = 0; i < ( 5 ); ++i ){
			int property = 0;
			if( isPartnerCharaEquip ){
				// 固定特性設定
				switch( i ){
				case 0:
					property = targetFixItemData.GetEquipmentProperty1();
					break;
				case 1:
					property = targetFixItemData.GetEquipmentProperty2();
					break;
				case 2:
					property = targetFixItemData.GetEquipmentProperty3();
					break;
				case 3:
					property = targetFixItemData.GetEquipmentProperty4();
					break;
				default:
					break;
				}
			}
			

			if( CGameData.IsPropertyIDValid( property ) ){
				lblLblProperty[count].text = CGameData.GetFixedPropertyData( property ).name;
				++count;
				++countPartner;
			}
		}
		// Container properties fill the labels that remain. Only the first 5 - countPartner
		// container indices are read, which keeps count within five. With two valid fixed
		// properties, container indices 0 to 2 are read.
		for( int i = 0; i < ( 5 - countPartner ); ++i ){
			int property = targetContainerData.GetProperty( i );
			if( CGameData.IsPropertyIDValid( property ) ){
				lblLblProperty[count].text = CGameData.GetFixedPropertyData( property ).name;
				++count;
			}
		}
		for( ; count < 5; ++count ){
			lblLblProperty[count].text = string.Empty;
		}

		// A valid skill takes priority: the skill card is shown and the dress-up icon stays
		// hidden. The dress-up icon appears only when there is no skill and the costume ID is
		// valid.
		if( CGameData.IsSkillIDValid( targetFixItemData.skill ) ){
			goStlSkillCard.SetActive( true );
			CSingleton<CUISkillCardStlManager>.Instance.SetupTexture( texStlSkillCard, targetFixItemData.skill );

			CUIOnClick uiOnClick	= goStlSkillCard.GetComponent<CUIOnClick>();
			uiOnClick.uiPartsId		= CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM;
			uiOnClick.userId		= -1001;

			goDressUp.SetActive( false );
		}
		else {
			// Hidden first so that an invalid costume ID leaves the icon off.
			goDressUp.SetActive( false );

			int costumeID = targetContainerData.GetCostumeID();
			if( CGameData.IsCostumeIDValid( costumeID ) ) {
				goDressUp.SetActive( true );				
				CSingleton<CUICostumeStlManager>.Instance.SetupTexture( texStlDressUp, costumeID );
			}

			goStlSkillCard.SetActive( false );
		}
	}
	
	/// <summary>
	/// Shows placeholders for a blank slot. This version activates the shared line, while the
	/// other-item panel's SetupEmpty hides it.
	/// </summary>
	public void SetupEmpty()
	{
		goSprEvo0.SetActive( false );
		goSprEvo1.SetActive( false );
		goSprEvo2.SetActive( false );
		lblLblEquipCostNum.text = "--";
		lblLblLevelNum.text = "---";
		lblLblLevelMax.text = "---";
		lblLblEquipCharaName.text = string.Empty;
		sprSprExpBar.fillAmount = 0;
		lblLblExpRemain.text = "---";
		for( int i = 0; i < NUM_PARAM; ++i ){
			SParam sp = sParam[i];
			sp.goSprParam.SetActive( false );
			sp.goLblParam.SetActive( false );
			sp.goLblParamNum.SetActive( false );
		}
		for( int i = 0; i < 5; ++i ){
			lblLblProperty[i].text = string.Empty;
		}
		goStlSkillCard.SetActive( false );
		goSprLine1.SetActive( true );

		goDressUp.SetActive( false );
	}
}

/// <summary>
/// Panel for other items: level, five property labels and the item's explanation text.
/// </summary>
public class CGSIOtherData
{
	private const int NUM_CATEGORY = 4;

	private UILabel lblLblLevelNum;
	private UILabel[] lblLblProperty = new UILabel[5]; // [5]
	private GameObject goLblEffectExplain;
	private UILabel lblLblEffectExplain;
	private GameObject goSprLine1;

	/// <summary>
	/// Recomputed from the item category on each Setup call.
	/// </summary>
	private bool isSupply;

	public void Init( Transform otherRoot, GameObject goSprLine1 )
	{
		lblLblLevelNum = otherRoot.FindChild("LblLevelNum").GetComponent<UILabel>();
		for( int i = 0; i < 5; ++i ){
			lblLblProperty[i] = otherRoot.FindChild("LblProperty" + i).GetComponent<UILabel>();
		}
		goLblEffectExplain = otherRoot.FindChild("LblEffectExplain").gameObject;
		lblLblEffectExplain = otherRoot.FindChild("LblEffectExplain").GetComponent<UILabel>();
		this.goSprLine1 = goSprLine1;
	}

	public void Setup( CContainerData targetContainerData, CFixedItemData targetFixItemData )
	{
		isSupply = ( targetFixItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY );

		int level = targetContainerData.GetLevel();
		// Unlike the equipment panel, the level is shown without a +1 offset, so a stored level of
		// 3 shows "3".
		lblLblLevelNum.text = (0 + level).ToString();

		int count = 0;
		// Valid properties are packed to the front. If only indices 1 and 3 are valid, they fill
		// labels 0 and 1 and labels 2 to 4 are blanked.
		for( int i = 0; i < 5; ++i ){
			int property = targetContainerData.GetProperty( i );
			if( CGameData.IsPropertyIDValid( property ) ){
				lblLblProperty[count].text = CGameData.GetFixedPropertyData( property ).name;
				++count;
			}
		}
		for( ; count < 5; ++count ){
			lblLblProperty[count].text = string.Empty;
		}

		if( isSupply ){
			goLblEffectExplain.SetActive( true );
			goSprLine1.SetActive( true );
			lblLblEffectExplain.text = targetFixItemData.explanation;
		}
		else{
			goLblEffectExplain.SetActive( true );
			goSprLine1.SetActive( true );
			lblLblEffectExplain.text = targetFixItemData.explanation;
		}
	}
	
	/// <summary>
	/// Also hides the explanation and the shared line that Setup shows.
	/// </summary>
	public void SetupEmpty()
	{
		lblLblLevelNum.text = "---";
		for( int i = 0; i < 5; ++i ){
			lblLblProperty[i].text = string.Empty;
		}
		goLblEffectExplain.SetActive( false );
		goSprLine1.SetActive( false );
	}
}
