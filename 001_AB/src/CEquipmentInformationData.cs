/*
 * Binds one equipment detail panel. Init looks up each child widget of the given root by name once
 * and caches its GameObject and component. Setup then fills those cached widgets from a container
 * record plus its fixed item data: still image, rank, lock mark, evolution pips, level and
 * experience gauge, up to three stats, traits, the skill card or costume button, and effect marks.
 * Init must run before Setup, because Setup only works through the cached references. When the
 * item's growth curve cannot be found, Setup falls back to SetupEmpty, which hides or blanks most
 * of the same widgets.
 */
using System;
using UnityEngine;

/// <summary>
/// A plain helper class, not a component. The owner creates it, calls Init once with the panel
/// root, and calls Setup each time the shown item or its state changes.
/// </summary>
public class CEquipmentInformationData
{
    // パラメーターの数
    private const int NUM_PARAM = 3;

    /// <summary>
    /// One stat row: an icon sprite, a stat name label and a value label. Each is kept with its
    /// GameObject so the row can be shown or hidden as a unit.
    /// </summary>
    [System.Serializable]
    private class SParam
    {
        public GameObject goSprParam;
        public UISprite sprSprParam;
        public GameObject goLblParam;
        public UILabel lblLblParam;
        public GameObject goLblParamNum;
        public UILabel lblLblParamNum;
    }

    // StlEquip
    private GameObject goStlEquip;
    /// <summary>
    /// Filled by CUIItemStlManager from the fixed item's still ID in Setup.
    /// </summary>
    private UITexture texStlEquip;

    // TxtEffectBack
    private GameObject goTxtEffectBack;
    private UITexture texTxtEffectBack;

    // SprEquipRank
    private GameObject goSprRank;
    private UISprite sprSprRank;

    // SprEquipRock
    private GameObject goSprRock;

    // SprEvo0
    private GameObject goSprEvo0;
    private UISprite sprSprEvo0;

    // SprEvo1
    private GameObject goSprEvo1;
    private UISprite sprSprEvo1;

    // SprEvo2
    private GameObject goSprEvo2;
    private UISprite sprSprEvo2;

    // SprEquipKind
    private GameObject goSprEquipKind;
    private UISprite sprSprEquipKind;

    // EquipKind
    private GameObject goEquipKind;

    // LblEquipName
    private UILabel lblLblEquipName;

    // LblEquipCostNum
    private UILabel lblLblEquipCostNum;

    // LblLevelNum
    private UILabel lblLblLevelNum;

    // LblLevelMax
    private UILabel lblLblLevelMax;

    // LblEquipCharaName
    private UILabel lblLblEquipCharaName;

    // SprExpBar
    private UISprite sprSprExpBar;

    // LblExpRemain
    private UILabel lblLblExpRemain;

    // StlSkillCard
    private GameObject goStlSkillCard;
    private UITexture texStlSkillCard;

    // DressUp
    private GameObject goDressUp;
    /// <summary>
    /// This texture sits on the StlDressUp child of the dress-up button, not on goDressUp itself,
    /// and it receives the costume still.
    /// </summary>
    private UITexture texStlDressUp;

    // SprEffect
    private GameObject goSprEffect;

    // SprEffectB
    private GameObject goSprEffectB;
    
    // SParamの配列
    private SParam[] sParam = new SParam[]
    {
        new SParam(),
        new SParam(),
        new SParam()
    };

    // LblPropertyの配列
    private UILabel[] lblLblProperty = new UILabel[]
    {
        null, null, null, null, null
    };

    /// <summary>
    /// Must be called once before Setup. Each lookup uses a fixed child name under equipRoot. A
    /// name that is not found makes FindChild return null, and the following .gameObject or
    /// GetComponent call then throws, so the prefab's child names and these strings must stay in
    /// step.
    /// </summary>
    public void Init(Transform equipRoot)
    {
        goStlEquip = equipRoot.FindChild("StlEquip").gameObject;
        texStlEquip = goStlEquip.GetComponent<UITexture>();
        goTxtEffectBack = equipRoot.FindChild("TxtEffectBack").gameObject;
        texTxtEffectBack = goTxtEffectBack.GetComponent<UITexture>();
        goSprRank = equipRoot.FindChild("SprEquipRank").gameObject;
        sprSprRank = goSprRank.GetComponent<UISprite>();
        goSprRock = equipRoot.FindChild("SprEquipRock").gameObject;
        goSprEvo0 = equipRoot.FindChild("SprEvo0").gameObject;
        sprSprEvo0 = goSprEvo0.GetComponent<UISprite>();
        goSprEvo1 = equipRoot.FindChild("SprEvo1").gameObject;
        sprSprEvo1 = goSprEvo1.GetComponent<UISprite>();
        goSprEvo2 = equipRoot.FindChild("SprEvo2").gameObject;
        sprSprEvo2 = goSprEvo2.GetComponent<UISprite>();
        goSprEquipKind = equipRoot.FindChild("SprEquipKind").gameObject;
        sprSprEquipKind = goSprEquipKind.GetComponent<UISprite>();
        goEquipKind = equipRoot.FindChild("EquipKind").gameObject;
        // Labels and the gauge sprite keep only their component, because Setup changes their text
        // or fill but never hides them.
        lblLblEquipName = equipRoot.FindChild("LblEquipName").GetComponent<UILabel>();
        lblLblEquipCostNum = equipRoot.FindChild("LblEquipCostNum").GetComponent<UILabel>();
        lblLblLevelNum = equipRoot.FindChild("LblLevelNum").GetComponent<UILabel>();
        lblLblLevelMax = equipRoot.FindChild("LblLevelMax").GetComponent<UILabel>();
        lblLblEquipCharaName = equipRoot.FindChild("LblEquipCharaName").GetComponent<UILabel>();
        sprSprExpBar = equipRoot.FindChild("SprExpBar").GetComponent<UISprite>();
        lblLblExpRemain = equipRoot.FindChild("LblExpRemain").GetComponent<UILabel>();

        // Stat rows use indexed child names, so NUM_PARAM rows need children SprParam, LblParam
        // and LblParamNum for every index from 0 to NUM_PARAM - 1. NUM_PARAM must also match the
        // three entries created in sParam.
        for (int paramIndex = 0; paramIndex < NUM_PARAM; paramIndex++)
        {
            SParam param = this.sParam[paramIndex];

            param.goSprParam = equipRoot.FindChild("SprParam" + paramIndex).gameObject;
            param.sprSprParam = param.goSprParam.GetComponent<UISprite>();
            param.goLblParam = equipRoot.FindChild("LblParam" + paramIndex).gameObject;
            param.lblLblParam = param.goLblParam.GetComponent<UILabel>();
            param.goLblParamNum = equipRoot.FindChild("LblParamNum" + paramIndex).gameObject;
            param.lblLblParamNum = param.goLblParamNum.GetComponent<UILabel>();
        }

        // The five trait labels, LblProperty0 to LblProperty4, are counted by the length of
        // lblLblProperty rather than by a constant.
        for (int propIndex = 0; propIndex < lblLblProperty.Length; propIndex++)
        {
            lblLblProperty[propIndex] = equipRoot.FindChild("LblProperty" + propIndex).GetComponent<UILabel>();
        }

        goStlSkillCard = equipRoot.FindChild("StlSkillCard").gameObject;
        texStlSkillCard = this.goStlSkillCard.GetComponent<UITexture>();

        goDressUp = equipRoot.FindChild("DressUp").gameObject;
        // The dress-up button sits one level below goDressUp, and its texture one level below the
        // button.
        GameObject goBtnDressUp = goDressUp.transform.FindChild("BtnDressUp").gameObject;
        texStlDressUp = goBtnDressUp.transform.FindChild("StlDressUp").GetComponent<UITexture>();
        // Clicks on the dress-up button are routed to the ITEM_INFORMATION part with the DRESS_UP
        // command, which CUIItemInformation.OnClick turns into opening the costume panel. The
        // routing does not depend on the item, so it is set once here.
        CUIOnClick onClickDressUpBtn = goBtnDressUp.GetComponent<CUIOnClick>();
        onClickDressUpBtn.uiPartsId = CUIManager.UI_PARTS_ID.ITEM_INFORMATION;
        onClickDressUpBtn.userId = (int)CUIItemInformation.COMMAND.DRESS_UP;

        goSprEffect = equipRoot.FindChild("SprEffect").gameObject;
        goSprEffectB = equipRoot.FindChild("SprEffectB").gameObject;
    }

    /// <summary>
    /// Fills the cached widgets for one item. isPartner only decides whether fixed trait IDs are
    /// read from the item data, and isPropertyRandom replaces the whole trait list with one
    /// message. Most widgets are set again on every call, so calling it with changed data, as the
    /// lock toggle does, refreshes the panel. If the growth curve lookup fails, the method switches
    /// to SetupEmpty and returns early, so the stat, trait and skill card sections are not reached.
    /// </summary>
    public void Setup(CContainerData targetContainerData, CFixedItemData targetFixItemData, bool isQualityRandom, bool isPropertyRandom, bool isPartner)
    {
        this.goStlEquip.SetActive(true);
        CSingleton<CUIItemStlManager>.Instance.SetupTexture(texStlEquip, targetFixItemData.stillID);
        // エフェクト背景
        this.goTxtEffectBack.SetActive(false);
        if (CGameData.isItemEffectBack(targetFixItemData.GetEquipSpecialCategory()))
        {
            // Switched on here. An item without an effect back leaves the widget hidden.
            this.goTxtEffectBack.SetActive(true);
            // Texture assignment is skipped when the loader returns null, so the widget is then
            // visible with whatever texture it already had.
            Texture2D t2D = CUIItemEffectBackStlLoader.GetTexture(targetFixItemData.GetEquipSpecialCategory());
            if (t2D != null)
            {
                this.texTxtEffectBack.mainTexture = t2D;
            }
        }

        // レアリティー
        this.goSprRank.SetActive(true);
        // The rank is zero-padded to two digits, so rank 3 selects the sprite ending in _03.
        this.sprSprRank.spriteName = "90_mrk_rank_item_" + targetFixItemData.rank.ToString("00");

        // ロック
        this.goSprRock.SetActive(targetContainerData.IsFavorite());

        // 進化0
        this.goSprEvo0.SetActive(true);
        // The three pips light from the left. For example, evolutionStep 2 lights pips 0 and 1 and
        // leaves pip 2 on the base sprite, and step 0 lights none.
        this.sprSprEvo0.spriteName = (0 < targetFixItemData.evolutionStep) ? "90_icon_shinka" : "90_icon_shinka_base";

        // 進化1
        this.goSprEvo1.SetActive(true);
        this.sprSprEvo1.spriteName = (1 < targetFixItemData.evolutionStep) ? "90_icon_shinka" : "90_icon_shinka_base";

        // 進化2
        this.goSprEvo2.SetActive(true);
        this.sprSprEvo2.spriteName = (2 < targetFixItemData.evolutionStep) ? "90_icon_shinka" : "90_icon_shinka_base";

        // 名称
        this.lblLblEquipName.text = targetFixItemData.name;

        // コスト
        this.lblLblEquipCostNum.text = targetFixItemData.GetEquipmentCost().ToString();

        CFixedItemRankData fixedItemRankData = CGameData.GetFixedItemRankData(targetFixItemData.rank);

        // Levels are stored zero-based and shown one-based, so a stored level of 0 displays as 1.
        // The maximum level is shifted by the same +1.
        int lv = targetContainerData.GetLevel();
        int maxLv = CGameData.GetItemMaxLevel(targetContainerData);
        this.lblLblLevelNum.text = (1 + lv).ToString();
        this.lblLblLevelMax.text = (1 + maxLv).ToString();

        // キャラクター
        if (CGameData.IsCharacterIDValid(targetFixItemData.character))
        {
            this.lblLblEquipCharaName.text = CGameData.GetFixedCharacterData(targetFixItemData.character).name;
        }
        else
        {
            this.lblLblEquipCharaName.text = string.Empty;
        }

        // ゲージ
        if (lv >= maxLv)
        {
            // At or above the maximum level the gauge is full and no remaining amount is shown.
            this.sprSprExpBar.fillAmount = 1f;
            this.lblLblExpRemain.text = "---";
        }
        else
        {
            // arrayExperience is indexed by the zero-based level. Entry lv is the total needed for
            // the current level and entry lv + 1 is the total needed for the next one.
            CFixedGrowthCurveData fixedGrowthCurveData = CGameData.GetFixedGrowthCurveData(targetFixItemData.levelGrowthType);
            if (fixedGrowthCurveData == null)
            {
                // A missing curve asserts, then blanks the panel and stops here.
                Global.Assert(false);
                this.SetupEmpty();
                return;
            }
            // Worked example: thresholds of 100 at lv and 300 at lv + 1 with experience 250 give a
            // span of 200 and 50 remaining. The bar then fills to 1 - 50 / 200 = 0.75 and the
            // label reads 50.
            uint arrayExpDiff = (uint)(fixedGrowthCurveData.arrayExperience[lv + 1] - fixedGrowthCurveData.arrayExperience[lv]);
            uint expDiff = ((uint)fixedGrowthCurveData.arrayExperience[lv + 1]) - targetContainerData.GetExperience();
            // Experience below the current level's threshold counts as nothing gained within this
            // level. The remaining amount becomes the whole span and the bar shows 0.
            if (targetContainerData.GetExperience() < (uint)fixedGrowthCurveData.arrayExperience[lv])
            {
                expDiff = arrayExpDiff;
            }

            this.sprSprExpBar.fillAmount = 1.0f - ((float)expDiff / (float)arrayExpDiff);

            this.lblLblExpRemain.text = expDiff.ToString();
        }

        // Five stat candidates in a fixed order. The move entry is the literal 0, so it never
        // passes the > 0 test below. The value, sprite and name lists are parallel and must keep
        // the same order.
        int[] paramList = new int[]
        {
            CGameData.GetEquipmentAttack(targetContainerData),
            CGameData.GetEquipmentDefense(targetContainerData),
            CGameData.GetEquipmentHP(targetContainerData),
            CGameData.GetEquipmentGather(targetContainerData),
            0
        };
        string[] paramSpriteList = new string[]
        {
            "ATK",
            "DEF",
            "HP",
            "GATHER",
            "MOVE"
        };
        string[] paramNameList = new string[]
        {
            "攻撃",
            "防御",
            "ＨＰ",
            "採取",
            "移動"
        };

        // Positive stats are packed into the three rows in candidate order, and zero or negative
        // values are skipped. For example, attack 0, defense 12, HP 30 and gather 5 fill the rows
        // with DEF, HP and GATHER. The loop stops once every row is used, so any further positive
        // stat is not shown.
        int paramListIndex = 0;
        for (int paramIndex = 0; paramIndex < paramList.Length; paramIndex++)
        {
            if (paramList[paramIndex] > 0)
            {
                SParam param = this.sParam[paramListIndex];

                param.goSprParam.SetActive(true);
                param.goLblParam.SetActive(true);
                param.goLblParamNum.SetActive(true);

                param.sprSprParam.spriteName = "90_icon_status_" + paramSpriteList[paramIndex];
                param.lblLblParam.text = paramNameList[paramIndex];
                param.lblLblParamNum.text = paramList[paramIndex].ToString();

                paramListIndex++;
                if (paramListIndex >= NUM_PARAM)
                {
                    break;
                }
            }
        }

        // 残ったパラメーターは非表示
        for (; paramListIndex < NUM_PARAM; paramListIndex++)
        { 
            // Rows not reached by the packing loop are hidden, continuing from where it stopped.
            SParam param = this.sParam[paramListIndex];

            param.goSprParam.SetActive(false);
            param.goLblParam.SetActive(false);
            param.goLblParamNum.SetActive(false);
        }

        // The kind badge appears only for a positive color charge. The charge value selects both
        // the icon name and the ColorChargeName entry, and the badge is placed at local x 114. The
        // SprEquipKind found here is the badge's own child, separate from the goSprEquipKind
        // cached by Init.
        this.goEquipKind.SetActive(targetFixItemData.GetColorCharge() > 0);
        if (targetFixItemData.GetColorCharge() > 0)
        {
            this.goEquipKind.transform.FindChild("SprEquipKind").GetComponent<UISprite>().spriteName = CGameData.GetEquipmentKindIconSName(targetFixItemData.GetColorCharge());
            this.goEquipKind.transform.FindChild("LblEquipKind").GetComponent<UILabel>().text = CGameData.ColorChargeName[(int)targetFixItemData.GetColorCharge()];
            this.goEquipKind.transform.SetLocalPosX(114);
        }

        // 特性
        int lblPropertyIndex = 0;
        // Trait labels are filled from the front, and lblPropertyIndex counts the labels used so
        // far. With random traits only the single message label is written.
        if (isPropertyRandom)
        {
            this.lblLblProperty[lblPropertyIndex].text = CMessageManager.GetMessage(MSG_ID.MENU_DELIVER_PROPERTY_RANDOM);
            ++lblPropertyIndex;
        }
        else
        {
            // 属性後に特性を表示
            for (int propertyIndex = 0; propertyIndex < 5; ++propertyIndex)
            {
                // tmp stays 0 for non-partner items and on the fifth pass. As a result, only
                // partners can contribute fixed traits from the item data, and at most four of
                // them.
                int tmp = 0;
                if (isPartner)
                {
                    switch (propertyIndex)
                    {
                        case 0: tmp = (ushort)targetFixItemData.GetEquipmentProperty1(); break;
                        case 1: tmp = (ushort)targetFixItemData.GetEquipmentProperty2(); break;
                        case 2: tmp = (ushort)targetFixItemData.GetEquipmentProperty3(); break;
                        case 3: tmp = (ushort)targetFixItemData.GetEquipmentProperty4(); break;
                    }
                }
                // A label is used only when the ID passes IsPropertyIDValid, so rejected entries
                // leave no gaps between filled labels.
                if (CGameData.IsPropertyIDValid(tmp))
                {
                    this.lblLblProperty[lblPropertyIndex].text = CGameData.GetFixedPropertyData(tmp).name;
                    ++lblPropertyIndex;
                }
            }

            // 個別特性
            for (int propertyIndex = 0; propertyIndex < 5; ++propertyIndex)
            {
                // Up to five traits held on the container itself are then appended after the fixed
                // ones.
                int propertyID = targetContainerData.GetProperty(propertyIndex);
                if (CGameData.IsPropertyIDValid(propertyID) == true)
                {
                    this.lblLblProperty[lblPropertyIndex].text = CGameData.GetFixedPropertyData(propertyID).name;
                    ++lblPropertyIndex;
                }
            }
        }
        // Every label after the last one written is blanked, so text from a previously shown item
        // does not remain.
        for (; lblPropertyIndex < this.lblLblProperty.Length; ++lblPropertyIndex)
        {
            this.lblLblProperty[lblPropertyIndex].text = string.Empty;
        }

        // スキルカード
        if (CGameData.IsSkillIDValid(targetFixItemData.skill))
        {
            // A valid skill shows the skill card and routes its click to the SKILL_CARD command.
            // In this case the dress-up block stays hidden even when the container has a costume.
            this.goStlSkillCard.SetActive(true);
            CSingleton<CUISkillCardStlManager>.Instance.SetupTexture(texStlSkillCard, targetFixItemData.skill);

            // スキルカードのクリック設定
            CUIOnClick onClickDressUpBtn = this.goStlSkillCard.GetComponent<CUIOnClick>();
            onClickDressUpBtn.uiPartsId = CUIManager.UI_PARTS_ID.ITEM_INFORMATION;
            onClickDressUpBtn.userId = (int)CUIItemInformation.COMMAND.SKILL_CARD;

            // ドレスアップ情報は表示しない事にする
            this.goDressUp.SetActive(false);
        }
        else
        {
            // ドレスアップ
            this.goDressUp.SetActive(false);
            // Without a skill, the costume button is shown only for a valid costume ID, with that
            // costume's still on its texture.
            int costumeID = targetContainerData.GetCostumeID();
            if (CGameData.IsCostumeIDValid(costumeID) == true)
            {
                this.goDressUp.SetActive(true);
                CSingleton<CUICostumeStlManager>.Instance.SetupTexture(this.texStlDressUp, costumeID);
            }

            this.goStlSkillCard.SetActive(false);
        }

        // SprEffect follows the fixed item's extraFlag, and SprEffectB is shown when the item ID
        // counts as a derived item.
        this.goSprEffect.SetActive(targetFixItemData.extraFlag);
        this.goSprEffectB.SetActive(CGameData.IsDerivedItem(targetContainerData.GetItemID()));
    }

    /// <summary>
    /// Fallback used by Setup when the growth curve is missing. It hides the still, rank, lock,
    /// evolution and kind sprites and writes dash placeholders into the name, cost, level and
    /// remaining labels. It also empties the gauge, hides every stat row, clears every trait label,
    /// and hides the skill card, dress-up block and both effect marks.
    /// </summary>
    private void SetupEmpty()
    {
        this.goStlEquip.SetActive(false);
        this.goSprRank.SetActive(false);
        this.goSprRock.SetActive(false);
        this.goSprEvo0.SetActive(false);
        this.goSprEvo1.SetActive(false);
        this.goSprEvo2.SetActive(false);
        this.goSprEquipKind.SetActive(false);
        this.lblLblEquipName.text = "－－－";
        this.lblLblEquipCostNum.text = "--";
        this.lblLblLevelNum.text = "---";
        this.lblLblLevelMax.text = "---";
        this.lblLblEquipCharaName.text = string.Empty;
        this.sprSprExpBar.fillAmount = 0f;
        this.lblLblExpRemain.text = "---";
        for (int paramIndex = 0; paramIndex < NUM_PARAM; paramIndex++)
        {
            SParam param = this.sParam[paramIndex];

            param.goSprParam.SetActive(false);
            param.goLblParam.SetActive(false);
            param.goLblParamNum.SetActive(false);
        }

        for (int propIndex = 0; propIndex < this.lblLblProperty.Length; propIndex++)
        {
            this.lblLblProperty[propIndex].text = string.Empty;
        }

        this.goStlSkillCard.SetActive(false);
        this.goDressUp.SetActive(false);
        this.goSprEffect.SetActive(false);
        this.goSprEffectB.SetActive(false);
    }
}
