/*
 * Fills one equipment detail panel from an item's per-instance data and its fixed master data.
 * Init must run first: it finds every child widget under the given root by name and caches it. It
 * also tags the dress-up button so its taps reach CUIMMFriendEquipInfo with the DRESS_UP command.
 * Setup then writes the image, rank, evolution pips, name, cost, level, experience bar, up to
 * three stats and up to five property names, and shows either a skill card or a costume image.
 * SetupEmpty blanks the panel and is reached only when Setup cannot find a growth curve.
 */
using System;
using UnityEngine;


public class CFreiendEquipInfoData
{

	/// <summary>
	/// Number of stat slots (SprParam, LblParam and LblParamNum 0 to 2) in the panel; Setup shows
	/// at most this many of the five candidate stats.
	/// </summary>
	private const int NUM_PARAM = 3;


	/// <summary>
	/// Widgets of one stat slot: icon, name label and value label, each kept as a GameObject for
	/// toggling and as a component for content.
	/// </summary>
	[Serializable] private class SParam
	{
		public GameObject	goSprParam;
		public UISprite		sprSprParam;
		public GameObject	goLblParam;
		public UILabel		lblLblParam;
		public GameObject	goLblParamNum;
		public UILabel		lblLblParamNum;
	};
	private GameObject	goStlEquip;
	private UITexture	texStlEquip;
	private GameObject	goSprRank;
	private UISprite	sprSprRank;
	private GameObject	goSprRock;
	private GameObject	goSprEvo0;
	private UISprite	sprSprEvo0;
	private GameObject	goSprEvo1;
	private UISprite	sprSprEvo1;
	private GameObject	goSprEvo2;
	private UISprite	sprSprEvo2;
	private GameObject	goSprEquipKind;
	private UISprite	sprSprEquipKind;
	private GameObject	goEquipKind;
	private UILabel		lblLblEquipName;
	private UILabel		lblLblEquipCostNum;
	private UILabel		lblLblLevelNum;
	private UILabel		lblLblLevelMax;
	private UILabel		lblLblEquipCharaName;
	private UISprite	sprSprExpBar;
	private UILabel		lblLblExpRemain;
	/// <summary>
	/// Exactly NUM_PARAM instances are created up front so Init can fill them in place, so the
	/// array length has to match NUM_PARAM.
	/// </summary>
	private SParam[]	sParam	= new SParam[]
	{
		new SParam(),
		new SParam(),
		new SParam(),
	};
	/// <summary>
	/// Five property labels, LblProperty0 to LblProperty4, filled in order with only the valid
	/// property names.
	/// </summary>
	private UILabel[]	lblLblProperty	= new UILabel[5];
	private GameObject	goStlSkillCard;
	private UITexture	texStlSkillCard;
	private GameObject	goDressUp;
	private UITexture	texStlDressUp;
	private GameObject	goSprEffect;
	private GameObject	goSprEffectB;

	
	private GameObject	goTxtEffectBack;

	/// <summary>
	/// Caches every widget under equipRoot. If a child is missing, FindChild returns null and the
	/// .gameObject or GetComponent call after it throws, so the prefab must contain every name used
	/// here. Call this once before Setup or SetupEmpty.
	/// </summary>
	public void Init(Transform equipRoot)
	{
		goStlEquip			= equipRoot.FindChild("StlEquip")		.gameObject;
		texStlEquip			= goStlEquip							.GetComponent<UITexture>();
		goSprRank			= equipRoot.FindChild("SprEquipRank")	.gameObject;
		sprSprRank			= goSprRank								.GetComponent<UISprite>();
		goSprRock			= equipRoot.FindChild("SprEquipRock")	.gameObject;
		goSprEvo0			= equipRoot.FindChild("SprEvo0")		.gameObject;
		sprSprEvo0			= goSprEvo0								.GetComponent<UISprite>();
		goSprEvo1			= equipRoot.FindChild("SprEvo1")		.gameObject;
		sprSprEvo1			= goSprEvo1								.GetComponent<UISprite>();
		goSprEvo2			= equipRoot.FindChild("SprEvo2")		.gameObject;
		sprSprEvo2			= goSprEvo2								.GetComponent<UISprite>();
		goSprEquipKind		= equipRoot.FindChild("SprEquipKind")	.gameObject;
		sprSprEquipKind		= goSprEquipKind						.GetComponent<UISprite>();
		goEquipKind			= equipRoot.FindChild("EquipKind")		.gameObject;
		lblLblEquipName		= equipRoot.FindChild("LblEquipName")	.GetComponent<UILabel>();
		lblLblEquipCostNum	= equipRoot.FindChild("LblEquipCostNum").GetComponent<UILabel>();
		lblLblLevelNum		= equipRoot.FindChild("LblLevelNum")	.GetComponent<UILabel>();
		lblLblLevelMax		= equipRoot.FindChild("LblLevelMax")	.GetComponent<UILabel>();
		lblLblEquipCharaName= equipRoot.FindChild("LblEquipCharaName").GetComponent<UILabel>();
		sprSprExpBar		= equipRoot.FindChild("SprExpBar")		.GetComponent<UISprite>();
		lblLblExpRemain		= equipRoot.FindChild("LblExpRemain")	.GetComponent<UILabel>();

		for (int i = 0; i < NUM_PARAM; ++i)
		{
			SParam parameters = sParam[i];
			// Child names are built from the slot index; for example, i = 2 reads SprParam2,
			// LblParam2 and LblParamNum2.
			parameters.goSprParam		= equipRoot.FindChild("SprParam" + i)	. gameObject;
			parameters.sprSprParam		= parameters.goSprParam					. GetComponent<UISprite>();
			parameters.goLblParam		= equipRoot.FindChild("LblParam" + i)	. gameObject;
			parameters.lblLblParam		= parameters.goLblParam					. GetComponent<UILabel>();
			parameters.goLblParamNum	= equipRoot.FindChild("LblParamNum" + i). gameObject;
			parameters.lblLblParamNum	= parameters.goLblParamNum				. GetComponent<UILabel>();
		}
		for (int i = 0; i < 5; ++i)
		{
			lblLblProperty[i]	= equipRoot.FindChild("LblProperty" + i).GetComponent<UILabel>();
		}

		goStlSkillCard	= equipRoot.FindChild("StlSkillCard").gameObject;
		texStlSkillCard	= goStlSkillCard					.GetComponent<UITexture>();
		
		goDressUp				= equipRoot.FindChild("DressUp")		. gameObject;
		// The button and its texture sit under DressUp, not directly under equipRoot.
		GameObject goBtnDressUp	= goDressUp	.transform.FindChild("BtnDressUp")	. gameObject;
		texStlDressUp			= goBtnDressUp. transform.FindChild("StlDressUp")	. GetComponent<UITexture>();
		// Tagging the click component once here sends dress-up taps to the MM_FRIEND_EQUIP_INFO
		// parts with the DRESS_UP user ID.
		CUIOnClick onClickDressUp		= goBtnDressUp.GetComponent<CUIOnClick>();
		onClickDressUp.uiPartsId		= CUIManager.UI_PARTS_ID.MM_FRIEND_EQUIP_INFO;
		onClickDressUp.userId			= (int)CUIMMFriendEquipInfo.COMMAND.DRESS_UP;

		goSprEffect	= equipRoot.FindChild("SprEffect")	.gameObject;
		goSprEffectB= equipRoot.FindChild("SprEffectB")	.gameObject;

		
		goTxtEffectBack = equipRoot.FindChild("TxtEffectBack")	.gameObject;
	}

	/// <summary>
	/// Writes every cached widget from one item, with no null checks on either argument. If the
	/// growth curve is missing, it asserts, blanks the panel and returns before stats, properties
	/// and the skill card are written.
	/// </summary>
	public void Setup( CContainerData targetContainerData, CFixedItemData targetFixItemData )
	{
		goStlEquip.SetActive(true);
		CUIItemStlManager.Instance.SetupTexture(texStlEquip, targetFixItemData.stillID);

		goSprRank.SetActive(true);
		// The rank is zero-padded to two digits; for example, rank 3 selects 90_mrk_rank_item_03.
		sprSprRank.spriteName = "90_mrk_rank_item_" + targetFixItemData.rank.ToString("00");

		// The lock marker follows the container's favorite flag.
		goSprRock.SetActive(targetContainerData.IsFavorite());

		goSprEvo0.SetActive(true);
		// The three pips light in order as evolutionStep grows: step 2 lights Evo0 and Evo1 and
		// leaves Evo2 on the base sprite, and step 0 lights none.
		sprSprEvo0.spriteName = 0 < targetFixItemData.evolutionStep ? "90_icon_shinka" : "90_icon_shinka_base";
		goSprEvo1.SetActive(true);
		sprSprEvo1.spriteName = 1 < targetFixItemData.evolutionStep ? "90_icon_shinka" : "90_icon_shinka_base";
		goSprEvo2.SetActive(true);
		sprSprEvo2.spriteName = 2 < targetFixItemData.evolutionStep ? "90_icon_shinka" : "90_icon_shinka_base";
		
		lblLblEquipName.text	= targetFixItemData.name;
		lblLblEquipCostNum.text	= targetFixItemData.GetEquipmentCost().ToString();

		CFixedItemRankData rankData	= CGameData.GetFixedItemRankData(targetFixItemData.rank);
		int nLevel		= targetContainerData.GetLevel();
		// The cap depends on the limit-break count as well as on the item.
		int nLevelMax	= CGameData.GetFriendItemMaxLevel(targetFixItemData, targetContainerData.GetLimitBreak());
		// Levels are stored from zero and shown from one: a stored 0 displays as 1, and the
		// maximum is converted the same way.
		lblLblLevelNum.text	= (1 + nLevel).ToString();
		lblLblLevelMax.text	= (1 + nLevelMax).ToString();

		if (CGameData.IsCharacterIDValid(targetFixItemData.character))
		{
			lblLblEquipCharaName.text	= CGameData.GetFixedCharacterData(targetFixItemData.character).name;
		}
		else
		{
			lblLblEquipCharaName.text	= string.Empty;
		}

		// At or above the cap, the bar is full and no remaining amount is shown.
		if (nLevel >= nLevelMax)
		{
			sprSprExpBar.fillAmount	= 1.0f;
			lblLblExpRemain.text	= "---";
		}
		else
		{
			CFixedGrowthCurveData curveData	= CGameData.GetFixedGrowthCurveData(targetFixItemData.levelGrowthType);
			if (curveData == null)
			{
				Global.Assert(false);
				SetupEmpty();
				return;
			}
			uint nExpStock	= targetContainerData.GetExperience();
			// The code treats arrayExperience as the totals needed to reach each level, so this is
			// the span of the current level and the next line is what is still needed. Example:
			// thresholds 100 and 250 with stock 190 give a span of 150, a remainder of 60 and a
			// fill of 1 - 60/150 = 0.6.
			uint nExpLevel	= (uint)(curveData.arrayExperience[nLevel + 1] - curveData.arrayExperience[nLevel]);
			uint nExpRemain	= (uint)(curveData.arrayExperience[nLevel + 1]) - nExpStock;
			sprSprExpBar.fillAmount	= 1.0f - (float)nExpRemain / (float)nExpLevel;
			lblLblExpRemain.text	= nExpRemain.ToString();
		}
		
		// The five candidate stats; MOVE is fixed at 0 here, so only the first four can ever
		// appear.
		int[] paramValue = new int[]
		{
			CGameData.GetEquipmentAttack(targetContainerData),
			CGameData.GetEquipmentDefense(targetContainerData),
			CGameData.GetEquipmentHP(targetContainerData),
			CGameData.GetEquipmentGather(targetContainerData),
			0,
		};
		string[] paramSpriteName = new string[]
		{
			"ATK",
			"DEF",
			"HP",
			"GATHER",
			"MOVE",
		};
		// Display labels, matched by index to paramValue and paramSpriteName.
		string[]	paramLabelName	= new string[]{
			"攻撃",
			"防御",
			"ＨＰ",
			"採取",
			"移動",
		};
		// nAppUI counts filled slots, packing positive stats to the front. Example: ATK 50, DEF 0,
		// HP 30 puts ATK in slot 0 and HP in slot 1, and the loop below hides slot 2.
		int nAppUI = 0;
		for (int i = 0; i < paramValue.Length; ++i)
		{
			// Zero or negative stats are skipped rather than shown.
			if (paramValue[i] <= 0)
			{
				continue;
			}

			SParam parameters = sParam[nAppUI];
			parameters.goSprParam	.SetActive(true);
			parameters.goLblParam	.SetActive(true);
			parameters.goLblParamNum.SetActive(true);
			parameters.sprSprParam	.spriteName	= "90_icon_status_" + paramSpriteName[i];
			parameters.lblLblParam	.text	= paramLabelName[i];
			parameters.lblLblParamNum.text	= paramValue[i].ToString();

			++nAppUI;
			// Stops once all slots are used, so any later stats are dropped.
			if (nAppUI >= NUM_PARAM)
			{
				break;
			}
		}
		// Hides the unfilled slots so values from an earlier Setup do not stay visible.
		for (; nAppUI < NUM_PARAM; ++nAppUI)
		{
			SParam parameters = sParam[nAppUI];
			parameters.goSprParam	.SetActive(false);
			parameters.goLblParam	.SetActive(false);
			parameters.goLblParamNum.SetActive(false);
		}

		// The equipment-kind group appears only for a positive color charge; its icon and label
		// are looked up under it on each call.
		goEquipKind.SetActive((int)targetFixItemData.GetColorCharge() > 0);
		if ((int)targetFixItemData.GetColorCharge() > 0)
		{
			goEquipKind .transform.FindChild("SprEquipKind"). GetComponent<UISprite>()	.spriteName	= CGameData.GetEquipmentKindIconSName(targetFixItemData.GetColorCharge());
			goEquipKind .transform.FindChild("LblEquipKind"). GetComponent<UILabel>()	.text		= CGameData.ColorChargeName[(int)targetFixItemData.GetColorCharge()];

			// When the defense stat (paramValue[1]) is positive, the group is moved to local x
			// 114.
			if (paramValue[1] > 0)
			{
				goEquipKind.transform.SetLocalPosX(114);
			}
		}

		// Only valid property IDs are written, packed to the top: if only indices 1 and 3 are
		// valid, they land in labels 0 and 1 and the loop below clears labels 2 to 4.
		int nAppUI2 = 0;
		for (int i = 0; i < 5; ++i)
		{
			int nProper = targetContainerData.GetProperty(i);
			if (CGameData.IsPropertyIDValid(nProper))
			{
				lblLblProperty[nAppUI2].text	= CGameData.GetFixedPropertyData(nProper).name;
				++nAppUI2;
			}
		}
		for (; nAppUI2 < 5; ++nAppUI2)
		{
			lblLblProperty[nAppUI2].text	= string.Empty;
		}

		// Skill card and dress-up are exclusive. A valid skill shows the card, sends its tap as
		// SKILL_CARD and hides dress-up; otherwise dress-up shows only for a valid costume ID, and
		// the card is hidden.
		if (CGameData.IsSkillIDValid(targetFixItemData.skill))
		{
			goStlSkillCard.SetActive(true);
			CUISkillCardStlManager.Instance.SetupTexture(texStlSkillCard, targetFixItemData.skill);

			CUIOnClick onClickSkillCard = goStlSkillCard.GetComponent<CUIOnClick>();
			onClickSkillCard.uiPartsId	= CUIManager.UI_PARTS_ID.MM_FRIEND_EQUIP_INFO;
			onClickSkillCard.userId		= (int)CUIMMFriendEquipInfo.COMMAND.SKILL_CARD;

			goDressUp.SetActive(false);
		}
		else
		{
			goDressUp.SetActive(false);

			int characterCostumeID	= targetContainerData.GetCostumeID();
			if (CGameData.IsCostumeIDValid(characterCostumeID))
			{
				goDressUp.SetActive(true);
				CUICostumeStlManager.Instance.SetupTexture(texStlDressUp, characterCostumeID);
			}

			goStlSkillCard	.SetActive(false);
		}

		// Two effect overlays: one follows the fixed extra flag, the other shows when the item ID
		// counts as derived.
		goSprEffect	. SetActive(targetFixItemData.extraFlag);
		goSprEffectB. SetActive(CGameData.IsDerivedItem(targetContainerData.GetItemID()));

		
		// The background texture is replaced only when the loader returns one; otherwise the
		// object is shown with the texture it already had.
		if (CGameData.isItemEffectBack( targetFixItemData.GetEquipSpecialCategory()))
		{
			goTxtEffectBack.SetActive(true);
			Texture2D texBack =  CUIItemEffectBackStlLoader.GetTexture( targetFixItemData.GetEquipSpecialCategory() );
			if( texBack != null)
			{
				goTxtEffectBack.GetComponent<UITexture>().mainTexture = texBack;
			}
		}
		else
		{
			goTxtEffectBack.SetActive(false);
		}
	}

	/// <summary>
	/// Placeholder state: hides the image, rank, lock, evolution and kind sprites, fills the text
	/// fields with dashes, empties the bar, and hides all stat slots, property names, the skill
	/// card, dress-up and both effects.
	/// </summary>
	private void SetupEmpty()
	{
		goStlEquip.SetActive(false);
		goSprRank.SetActive(false);
		goSprRock.SetActive(false);
		goSprEvo0.SetActive(false);
		goSprEvo1.SetActive(false);
		goSprEvo2.SetActive(false);
		goSprEquipKind.SetActive(false);
		
		lblLblEquipName.text		= "－－－";
		lblLblEquipCostNum.text		= "--";
		lblLblLevelNum.text			= "---";
		lblLblLevelMax.text			= "---";
		lblLblEquipCharaName.text	= string.Empty;
		sprSprExpBar.	fillAmount	= 0.0f;
		lblLblExpRemain.text		= "---";

		for (int i = 0; i < NUM_PARAM; ++i)
		{
			SParam parameters = sParam[i];
			parameters.goSprParam	.SetActive(false);
			parameters.goLblParam	.SetActive(false);
			parameters.goLblParamNum.SetActive(false);
		}

		for (int i = 0; i < 5; ++i)
		{
			lblLblProperty[i]	.text	= string.Empty;
		}

		goStlSkillCard	.SetActive(false);
		goDressUp		.SetActive(false);
		goSprEffect		.SetActive(false);
		goSprEffectB	.SetActive(false);
	}
}
