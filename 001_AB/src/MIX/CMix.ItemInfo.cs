/*
 * Fills the mix screens' item, material, sale, quality-up, experience and recipe-book panels from
 * game data, as static helpers on the partial CMix class. The class also declares the dialog,
 * server, screen-state and tutorial-step enums. Each helper takes a root GameObject, finds named
 * children by path and writes labels, sprites, fill amounts and active flags into them, so the
 * prefab's child names are part of the contract. Several helpers read static state instead of
 * parameters: RecipeID and CreateNum for material counts, and BaseContainerID with the
 * m_sQUMaterialContainerID and m_sbQUMaterialContainerValid slot arrays for quality-up. That state
 * must be set before they are called. Levels are stored 0-based and shown 1-based, and experience
 * bars are filled from the gap between growth thresholds.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MIX
{
    public partial class CMix : MonoBehaviour
    {
        private enum DIALOG_TYPE
        {
            POT = 0,
            RIGHT_NOW,
            CANCEL,
            GEM,
            CONTANER,
            USE_EQUIP,
            COSTUME,
            NO_PROPERTY,
            MIX_START,
            PROPERTY_BONUS,
            INHERITANCE_COSTUME_ITEM,
            NOT_INHERITANCE_COSTUME,
            BASE_LV_MAX,
            DO_NOT_LIMIT_BREAK,
            EXCESS_QUALITY_UP,
            QU_NO_PROPERTY,
            QU_START,
        };

        private enum SERVER_STATE
        {
            NONE = 0,
            WAIT,
            SUCCESS,
            ERROR_CONNECTING,
            ERROR_CRITICAL,
        };

        /// <summary>
        /// Screen states of the mix flow: the screen states come first, then the block from
        /// MIX_DATA_SYNC_CONNECTING to LOCK_CONNECTING, with EXIT last; NUM equals the number of
        /// states before it.
        /// </summary>
        public enum STATE
        {
            TOP_MENU = 0,
            RECIPE_SELECT,
            RECIPE_SELECT_DLG,
            NUM_SELECT,
            CATEGORY_SELECT,
            MATERIAL_SELECT,
            PROPERTY_SELECT,
            MIX_START,
            RESULT,
            ITEM_CONFIRM,
            QUALITY_UP_BASE,
            QUALITY_UP,
            QUALITY_UP_MATERIAL,
            QU_PROPERTY_SELECT,
            QUALITY_UP_RESULT,
            SALE,
            BUY_RECIPE_BOOK,
            RECIPE,
            ITEM_LIST,
            EVENT,
            EVENT_WAIT,

            MIX_DATA_SYNC_CONNECTING,
            MIX_START_CONNECTING,
            MIX_START_COSTUME_CONNECTING,
            MIX_COMPLETE_CONNECTING,
            MIX_RIGHT_NOW_CONNECTING,
            MIX_CANCEL_CONNECTING,
            QUALITY_UP_CONNECTING,
            QUALITY_UP_BONUS_CONNECTING,
            SALE_CONNECTING,
            RECIPE_BOOK_CONNECTING,
            TUTORIAL_CONNECTING,
            WAIT_CONNECTING,
            LOCK_CONNECTING,

            EXIT,
            NUM,
        };

        /// <summary>
        /// NONE is -1, so it sits outside the 0-based range of real tutorial kinds.
        /// </summary>
        public enum TUTORIAL_TYPE
        {
            NONE = -1,
            MIX_0 = 0,
            QUALITY_UP,
        };

        /// <summary>
        /// START and MESSAGE_01 are both 0, so the mix tutorial's first step is also the start
        /// value. QU_START takes the value after END and QU_MESSAGE_00 shares it, so the quality-up
        /// steps continue numbering without overlapping the mix steps.
        /// </summary>
        public enum TUTORIAL_STEP
        {
            NONE = -1,
            START = 0,

            MESSAGE_01      = 0,
            MESSAGE_02,
            MESSAGE_03,
            RECIPE_BTN_SELECT,

            MESSAGE_04,
            MESSAGE_05,
            BUY_BTN_SELECT,

            MESSAGE_06,
            SET_TOP_MENU,

            MESSAGE_07,
            POT_BTN_SELECT,

            MESSAGE_08,
            RECIPE_SELECT,

            MESSAGE_09,
            MESSAGE_10,
            MESSAGE_11,
            MESSAGE_12,

            OMAKASE_BTN_SELECT,
            
            MESSAGE_13,
            MIX_BTN_SELECT,

            MESSAGE_14,
            PROPERTY_OK_SELECT,

            TOP_MENU_WAIT,

            MESSAGE_15,
            MESSAGE_16,
            MESSAGE_17,

            MESSAGE_18,
            MESSAGE_19,
            RIGHT_NOW_BTN_SELECT,

            COMPLETE_WAIT,
            MESSAGE_20,
            MESSAGE_21,
            MESSAGE_22,

            END,
            
            QU_START,

            QU_MESSAGE_00   = QU_START,
            QU_MESSAGE_01,
            QU_BTN_SELECT,

            QU_MESSAGE_02,
            QU_MESSAGE_03,
            QU_MESSAGE_04,
            QU_MESSAGE_05,

            QU_OK_BTN_SELECT,

            QU_MESSAGE_06,
            QU_PLUS_BTN_SELECT,
            
            QU_MESSAGE_07,
            QU_RUN_BTN_SELECT,

            QU_COMPLETE_WAIT,
            QU_MESSAGE_08,
            QU_MESSAGE_09,
            QU_MESSAGE_10,

            QU_END,

            END_WAIT,
            NUM,
        };

        //アイテム関係
        public static void SetItemInfo_New(GameObject objItemInfo, ulong containerID)
        {
            // The UI root, the container data and the fixed item data are checked in that order;
            // any failure asserts and returns before anything in the panel is changed.
            if (objItemInfo == null)
            {
                Global.Assert(false, "Error!! アイテム情報のUIパーツがありません");
                return;
            }

            CContainerData containerData = CGameData.GetContainerData(containerID);
            if (containerData == null)
            {
                Global.Assert(false, "Error!! コンテナデータがありません containerID:" + containerID);
                return;
            }

            ushort itemID = containerData.GetItemID();

            CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
            if (fixedItemData == null)
            {
                Global.Assert(false, "Error!! アイテム固定データがありません item_id:" + itemID);
                return;
            }

            // Equip items use the Type_Equip subpanel and everything else uses Type_Else; exactly
            // one of the two is active after these lines.
            bool bEquipItem = IsEquipItem(itemID);
            bool bPartnerItem = IsPartnerItem(itemID);

            GameObject objCommon = objItemInfo.transform.FindChild("Common").gameObject;
            GameObject objEquip = objItemInfo.transform.FindChild("Type_Equip").gameObject;
            GameObject objElse = objItemInfo.transform.FindChild("Type_Else").gameObject;

            objEquip.SetActive(bEquipItem);
            objElse.SetActive(!bEquipItem);

            //名前
            SetItemName(objCommon, containerData.GetItemID(), FontColor.NormalWhite);

            //アイテムのイラスト
            SetItemStill(objCommon.transform.FindChild("ItemStill").gameObject, containerID);

            //HELPボタン
            GameObject objHelpBtn = objItemInfo.transform.FindChild("HelpBtn").gameObject;
            // The help button is rebound to USER_ID.HELP every time the panel is filled, whatever
            // the prefab held.
            objHelpBtn.GetComponent<CUIOnClick>().userId = (int)USER_ID.HELP;

            if (bEquipItem)
            {
                //共通情報

                //錬成コスト
                SetUILabelNum(objEquip, "CostNum", fixedItemData.GetEquipmentCost(), FontColor.NormalWhite);
                SetFontColor(objEquip, "cost", FontColor.NormalWhite);

                //レベル
                SetFractionNum(objEquip.transform.FindChild("LvNum").gameObject, containerData.GetLevel() + 1, CGameData.GetItemMaxLevel(containerID) + 1, FontColor.Normal, FontColor.Normal);
                // The fraction just set shows both the stored level and the max plus one: a stored
                // level 0 with a max of 9 reads 1/10.
                SetFontColor(objEquip, "lv", FontColor.Normal);
                SetFontColor(objEquip.transform.FindChild("LvNum").gameObject, "slash", FontColor.Normal);

                //専門
                SetUILabel(objEquip, "EquipName", CGameData.GetFixedCharacterData(fixedItemData.character).name, FontColor.Normal);
                SetFontColor(objEquip, "equip_label", FontColor.Normal);

                //今のレベルの経験値
                //ExpBar
                if (CGameData.IsItemMaxLevel(containerID))
                {
                    SetUILabel(objEquip, "ExpNum", "---", FontColor.Normal);
                    GetUISprite(objEquip, "ExpBar").fillAmount = 1.0f;
                }
                else
                {
                    // Bar fill is the share of the current level already earned: with 30 exp
                    // remaining out of 120 needed, fill is 1 - 30/120 = 0.75. At max level the
                    // label reads --- and the bar is full instead.
                    int remainExp = GetNextLvRemainExp(containerID);
                    SetUILabelNum(objEquip, "ExpNum", remainExp, FontColor.Normal);
                    int nextLvExp = GetNextLvExp(containerID);
                    GetUISprite(objEquip, "ExpBar").fillAmount = 1.0f - ((float)remainExp / (float)nextLvExp);
                }

                SetFontColor(objEquip, "NextLv", FontColor.Normal);

                //特性
                UISprite fontTokusei = objEquip.transform.FindChild("font_tokusei").GetComponent<UISprite>();
                // Partner items swap both the heading sprite and the property source, showing
                // GetPartnerPassive instead of the container's own properties.
                fontTokusei.spriteName = bPartnerItem ? "05_font_tokusei_partner" : "06_font_tokusei";

                SetPropertyInfo(objEquip, bPartnerItem ? GetPartnerPassive(containerData) : containerData.GetProperty());

                //装備専用情報
                SetEquipParamInfoProperty(objEquip.transform.FindChild("Param").gameObject, containerID);

                // A skill card takes priority: the dress-up branch is reached only when the item's
                // fixed skill is 0 and the container's costume id is valid. Both branches give
                // their button the SKILL_CARD user id, and with neither both objects are hidden.
                GameObject objSkillCard = objEquip.transform.FindChild("SkillCard").gameObject;
                GameObject objDressUp = objEquip.transform.FindChild("DressUp").gameObject;

                //スキルカード or 着せ替え
                if (0 < CGameData.GetFixedItemData(itemID).skill)
                {
                    objSkillCard.GetComponent<CUIOnClick>().userId = (int)USER_ID.SKILL_CARD;
                    objSkillCard.SetActive(true);
                    CSingleton<CUISkillCardStlManager>.Instance.SetupTexture(objSkillCard.GetComponent<UITexture>(), CGameData.GetFixedItemData(itemID).skill);

                    objDressUp.SetActive(false);
                }
                else if (CGameData.IsCostumeIDValid(containerData.GetCostumeID()))
                {
                    objDressUp.SetActive(true);
                    GameObject objDressUpBtn = objDressUp.transform.FindChild("BtnDressUp").gameObject;
                    objDressUpBtn.GetComponent<CUIOnClick>().userId = (int)USER_ID.SKILL_CARD;
                    CSingleton<CUICostumeStlManager>.Instance.SetupTexture(objDressUpBtn.transform.FindChild("DressUpStill").GetComponent<UITexture>(), containerData.GetCostumeID());

                    objSkillCard.SetActive(false);
                }
                else
                {
                    objSkillCard.SetActive(false);
                    objDressUp.SetActive(false);
                }
            }
            else
            {
                // Non-equip items show the stored level as quality without the +1 used for
                // equipment levels, then the explanation text, properties and material categories.
                SetUILabelNum(objElse, "QualityNum", (int)containerData.GetLevel(), FontColor.Normal);
                SetFontColor(objElse, "quality", FontColor.Normal);

                SetUILabel(objElse, "EffectStr", fixedItemData.explanation, FontColor.Normal);

                SetPropertyInfo(objElse, containerData.GetProperty());

                SetMaterialCategoryInfo(objElse.transform.FindChild("Category").gameObject, fixedItemData.arrayMaterialCategory);
            }
        }

        public static void SetMaterialInfo(GameObject objMaterialInfo, int selectNum)
        {
            // Returns silently on a null root, without the assert the item panel uses.
            if (objMaterialInfo == null)
            {
                return;
            }

            //選択数
            GameObject objSelect = objMaterialInfo.transform.FindChild("Select").gameObject;

            // The required count is the recipe's count for the selected material slot times
            // CreateNum: 2 per craft with CreateNum 3 shows "selectNum/6".
            int selectMaterialDataNo = GetSelectMaterialDataNo();

            CFixedRecipeData recipeData = CGameData.GetFixedRecipeData(RecipeID);
            int needNum = recipeData.arrayNumMaterial[selectMaterialDataNo];
            needNum *= CreateNum;

            SetFractionNum(objSelect, selectNum, needNum, FontColor.Normal, FontColor.Normal);
            SetFontColor(objSelect, "slash", FontColor.Normal);
            SetFontColor(objSelect, "label_sentaku", FontColor.Normal);
        }

        //売却情報表示
        public static void SetSaleInfo(GameObject objItemInfo, List<ulong> containerList)
        {
            if (objItemInfo == null)
            {
                return;
            }

            // The Select child of the sale panel is hidden; only money and points are shown.
            GameObject objSaleInfo = objItemInfo.transform.FindChild("SaleInfo").gameObject;

            GameObject objSelect = objSaleInfo.transform.FindChild("Select").gameObject;
            objSelect.SetActive(false);

            // Prices and points are summed as uint; an empty list shows 0 for both.
            uint totalMoney = 0;
            foreach (ulong containerID in containerList)
            {
                totalMoney += GetSalePrice(containerID);
            }
            SetUILabelNum(objSaleInfo, "MoneyNum", totalMoney, FontColor.Normal);
            SetFontColor(objSaleInfo, "label_kakutoku", FontColor.Normal);

            uint totalPoint = 0;
            foreach (ulong containerID in containerList)
            {
                totalPoint += GetSalePricePamela(containerID);
            }
            SetUILabelNum(objSaleInfo, "PointNum", totalPoint, FontColor.Normal);
            SetFontColor(objSaleInfo, "label_kakutoku2", FontColor.Normal);
        }

        public static void SetQualityUpInfo(GameObject objQUInfo, ulong containerID)
        {
            if (objQUInfo == null)
            {
                return;
            }

            // Values are written on the root and the labels are coloured on its not_change child,
            // so both must be present.
            GameObject objResultQUInfo = objQUInfo.transform.FindChild("not_change").gameObject;

            CContainerData containerData = CGameData.GetContainerData(containerID);
            if (containerData == null)
            {
                Global.Assert(false, "コンテナデータがありません ContainerID:" + containerID);
                return;
            }
            ushort itemID = containerData.GetItemID();
            CFixedItemData fixedItemData = CGameData.GetFixedItemData(containerData.GetItemID());
            if (fixedItemData == null)
            {
                Global.Assert(false, "アイテムデータがありません ItemID:" + itemID);
                return;
            }

            SetItemName(objQUInfo, containerData.GetItemID(), FontColor.NormalWhite);

            //錬成コスト
            SetUILabelNum(objQUInfo, "CostNum", fixedItemData.GetEquipmentCost(), FontColor.NormalWhite);
            SetFontColor(objResultQUInfo, "cost", FontColor.NormalWhite);

            //レベル
            SetFractionNum(objQUInfo.transform.FindChild("LvNum").gameObject, containerData.GetLevel() + 1, CGameData.GetItemMaxLevel(containerID) + 1, FontColor.Normal, FontColor.Normal);
            SetFontColor(objQUInfo.transform.FindChild("LvNum").gameObject, "slash", FontColor.Normal);

            //アイテムイラスト
            SetItemStill(objQUInfo.transform.FindChild("ItemIcon").gameObject, containerID);

            // Max level is tested here by comparing levels directly. At or past the max the
            // next-level label shows --- and the bar is full; otherwise the bar uses the same 1 -
            // remaining/needed fill as the item panel.
            if (CGameData.GetItemMaxLevel(containerID) <= containerData.GetLevel())
            {
                SetUILabel(objQUInfo, "NextLvNum", "---", FontColor.Normal);
                GetUISprite(objQUInfo, "ExpBar").fillAmount = 1.0f;
            }
            else
            {
                int remainExp = GetNextLvRemainExp(containerID);
                SetUILabelNum(objQUInfo, "NextLvNum", remainExp, FontColor.Normal);

                int nextLvExp = GetNextLvExp(containerID);
                GetUISprite(objQUInfo, "ExpBar").fillAmount = 1.0f - (remainExp / (float)nextLvExp);
            }

            SetFontColor(objResultQUInfo, "lv", FontColor.Normal);
            SetFontColor(objResultQUInfo, "NextLv", FontColor.Normal);

            //装備情報
            SetEquipParamInfoProperty(objQUInfo.transform.FindChild("Param").gameObject, containerID);

            //経験値とコール代
            SetQualityUpTotalInfo(objQUInfo, true);
            // The total call above passes true, so an experience gain of 0 is shown in red.
            SetFontColor(objResultQUInfo, "Exp", FontColor.Normal);
            SetFontColor(objResultQUInfo, "call", FontColor.Normal);
        }

        public static void SetQualityUpMaterialInfo(GameObject objQUInfo)
        {
            // Slots are read from m_sQUMaterialContainerID and m_sbQUMaterialContainerValid,
            // indexed 0 to QUALITY_UP_MATERIAL_MAX - 1. Each Menu/QUMaterialMenu_i child must
            // exist, and its click id is set to the slot index.
            GameObject objMenuBase = objQUInfo.transform.FindChild("Menu").gameObject;

            for (int i = 0; i < QUALITY_UP_MATERIAL_MAX; ++i)
            {
                string strQUMaterialButtonName = "QUMaterialMenu_" + i.ToString();
                GameObject objQUMaterialMenu = objMenuBase.transform.FindChild(strQUMaterialButtonName).gameObject;
                // スロットのタップはスロット番号で届く（プレハブの状態）
                objQUMaterialMenu.GetComponent<CUIOnClick>().userId = i;

                Global.Assert(strQUMaterialButtonName != null);

                ushort itemID = 0;

                // A filled slot shows rank and item still and hides the plus sign. Its effect back
                // appears only when the item's special category has one, and the texture is
                // replaced only when the loader returns one.
                if (m_sbQUMaterialContainerValid[i])
                {
                    itemID = CGameData.GetContainerData(m_sQUMaterialContainerID[i]).GetItemID();
                    CFixedItemData itemData = CGameData.GetFixedItemData(itemID);
                    Debug.Log("アイテム名：" + itemData.name + itemID);

                    SetActive(objQUMaterialMenu, "Plus", false);
                    SetActive(objQUMaterialMenu, "Rank", true);
                    SetActive(objQUMaterialMenu, "Still", true);
                    SetActive(objQUMaterialMenu, "EffectBack", false);

                    SetItemStill_ItemID(objQUMaterialMenu, itemID);

                    if (CGameData.isItemEffectBack(itemData.GetEquipSpecialCategory()))
                    {
                        SetActive(objQUMaterialMenu, "EffectBack", true);
                        Texture2D tmp = CUIItemEffectBackStlLoader.GetTexture(itemData.GetEquipSpecialCategory());
                        if (tmp != null) objQUMaterialMenu.transform.FindChild("EffectBack").GetComponent<UITexture>().mainTexture = tmp;
                    }
                }
                else
                {
                    // An empty slot shows only the plus sign.
                    SetActive(objQUMaterialMenu, "Plus", true);
                    SetActive(objQUMaterialMenu, "Rank", false);
                    SetActive(objQUMaterialMenu, "Still", false);
                    SetActive(objQUMaterialMenu, "EffectB", false);
                    SetActive(objQUMaterialMenu, "EffectBack", false);
                }
            }

            // Red for zero experience applies only when at least one valid material is chosen, so
            // an empty selection shows 0 in the normal colour.
            SetQualityUpTotalInfo(objQUInfo, GetQUValidMaterialList().Count > 0 ? true : false);

            // Runs after the total, so a base item already at max level ends with ExpNum 0 in red,
            // replacing the computed gain.
            if (CGameData.IsItemMaxLevel(BaseContainerID))
            {
                SetUILabelNum(objQUInfo, "ExpNum", 0, FontColor.NormalRed);
                Debug.Log("レベルMAX強化のため経験値表示を0にします");
            }
        }

        public static void SetQualityUpTotalInfo(GameObject objQUInfo, bool bFontRed)
        {
            if (objQUInfo == null)
            {
                return;
            }

            // totalExp is unsigned, so the <= 0 test is true only for 0, and red also needs
            // bFontRed. The call price turns red when it exceeds the player's game money.
            uint totalExp = GetQUExp(RESULT_TYPE.SUCCESS);
            SetUILabelNum(objQUInfo, "ExpNum", totalExp, (totalExp <= 0 && bFontRed) ? FontColor.NormalRed : FontColor.Normal);
            Debug.Log("得られる経験値" + GetQUExp(RESULT_TYPE.SUCCESS).ToString());

            uint totalPrice = GetQUPrice();
            SetUILabelNum(objQUInfo, "CallNum", totalPrice, (totalPrice <= CGameData.GetPlayerData().GetGameMoney()) ? FontColor.Normal : FontColor.NormalRed);

        }

        public static void SetQualityUpTotalInfo(GameObject objQUInfo, List<ulong> materialList)
        {
            if (objQUInfo == null)
            {
                return;
            }

            // This overload works from an explicit material list and the base item from
            // GetQUBaseItemID instead of the current slots, and it never colours the experience
            // red.
            uint totalExp = GetQUExp(GetQUBaseItemID(), materialList, RESULT_TYPE.SUCCESS);
            SetUILabelNum(objQUInfo, "ExpNum", totalExp, FontColor.Normal);
            SetFontColor(objQUInfo, "label_exp", FontColor.Normal);

            uint totalPrice = GetQUPrice(materialList);
            SetUILabelNum(objQUInfo, "CallNum", totalPrice, totalPrice <= CGameData.GetPlayerData().GetGameMoney() ? FontColor.Normal : FontColor.NormalRed);
            SetFontColor(objQUInfo, "label_kakutoku", FontColor.Normal);
        }

        public static void SetExpInfo(GameObject objResultQUInfo)
        {
            // Reads the base container through BaseContainerID; the level fraction below is
            // 1-based like the other panels.
            CContainerData containerData = CGameData.GetContainerData(BaseContainerID);
            UISprite sprExpBar = objResultQUInfo.transform.Find("ExpBar").GetComponent<UISprite>();
            byte currentLv = containerData.GetLevel();
            int itemId = containerData.GetItemID();

            GameObject lvNum = objResultQUInfo.transform.FindChild("Level").gameObject;
            SetFractionNum(lvNum, currentLv + 1, CGameData.GetItemMaxLevel(BaseContainerID) + 1);

            // At max level the next-level number is hidden and the bar is drawn full.
            if (CGameData.IsItemMaxLevel(BaseContainerID))
            {
                SetActive(objResultQUInfo, "NextNum", false);
                sprExpBar.fillAmount = 1.0f;
            }
            else
            {
                // Progress is measured from the current level's growth threshold: with thresholds
                // 100 and 250 and 160 total exp, needExp is 150, curExp is 60 and NextNum shows
                // 90. GetRate turns curExp and needExp into the bar fill.
                int needExp = GetGrowthExp((int)currentLv + 1, itemId) - GetGrowthExp(currentLv, itemId);
                int curExp = (int)containerData.GetExperience() - GetGrowthExp(currentLv, itemId);

                float rate = GetRate(curExp, needExp);
                sprExpBar.fillAmount = rate;

                SetActive(objResultQUInfo, "NextNum", true);
                int nextLvNeedExp = (int)(GetGrowthExp((int)currentLv + 1, itemId) - containerData.GetExperience());
                SetUILabelNum(objResultQUInfo, "NextNum", nextLvNeedExp);
            }
        }

        public static void SetLimitBreakInfo(GameObject objResultQUInfo)
        {
            // Takes the same inputs as SetExpInfo: the base container from BaseContainerID, with
            // its 0-based level and item id.
            CContainerData containerData = CGameData.GetContainerData(BaseContainerID);
            UISprite sprExpBar = objResultQUInfo.transform.Find("ExpBar").GetComponent<UISprite>();
            byte currentLv = containerData.GetLevel();
            int itemId = containerData.GetItemID();

            GameObject lvNum = objResultQUInfo.transform.FindChild("Level").gameObject;

            // The cap shown is raised only while at least one chosen material breaks the limit, by
            // the fixed LVMAX_UP_PARAM amount.
            int maxLv = CGameData.GetItemMaxLevel(BaseContainerID);
            int limitValue = GetLimitBreakItemNum(GetQUValidMaterialList());
            if(0 < limitValue) {
                maxLv += CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LVMAX_UP_PARAM).intValue;
            }
            SetFractionNum(lvNum, currentLv + 1, maxLv + 1);

            // Unlike SetExpInfo there is no max-level branch here: the bar and NextNum are always
            // computed from the next level's growth threshold.
            int needExp = GetGrowthExp((int)currentLv + 1, itemId) - GetGrowthExp(currentLv, itemId);
            int curExp = (int)containerData.GetExperience() - GetGrowthExp(currentLv, itemId);

            float rate = GetRate(curExp, needExp);
            sprExpBar.fillAmount = rate;

            SetActive(objResultQUInfo, "NextNum", true);
            int nextLvNeedExp = (int)(GetGrowthExp((int)currentLv + 1, itemId) - containerData.GetExperience());
            SetUILabelNum(objResultQUInfo, "NextNum", nextLvNeedExp);
        }

        public static void SetRecipeBookInfo(GameObject objBookInfo, int recipeBookID)
        {

            // Asserts and still returns, so execution stops at a null root whatever the assert
            // does. An unknown book id returns without an assert and leaves the labels unchanged.
            Global.Assert(objBookInfo != null);
            if (objBookInfo == null)
            {
                return;
            }

            CFixedRecipeBookData recipeBookData = CGameData.GetFixedRecipeBookData(recipeBookID);
            if (recipeBookData == null)
            {
                return;
            }

            //レシピ名
            SetUILabel(objBookInfo, "Name", recipeBookData.name, FontColor.NormalWhite);

            //コメント
            SetUILabel(objBookInfo, "Comment", recipeBookData.explanation, FontColor.Normal);

            // Scans every fixed recipe in index order and writes the item names of those in this
            // book into RecipeName0, RecipeName1 and so on, stopping after six.
            int resultNum = 0;
            for (int i = 0; i < CGameData.GetFixedRecipeDataNum(); ++i)
            {
                CFixedRecipeData fixRecipeData = CGameData.GetFixedRecipeData(i);

                if (fixRecipeData.bookID == recipeBookID)
                {
                    SetUILabel(objBookInfo, "RecipeName" + resultNum.ToString(), CGameData.GetFixedItemData(fixRecipeData.itemID).name, FontColor.Normal);
                    resultNum++;
                }

                if (6 <= resultNum)
                {
                    break;
                }
            }

            // Slots from the first unfilled one up to RECIPE_NUM - 1 are emptied: with two
            // matches, RecipeName2 onward is cleared.
            for (int i = resultNum; i < (int)CFixedRecipeBookData.RECIPE_NUM; ++i)
            {
                GetUILabel(objBookInfo, "RecipeName" + i.ToString()).text = string.Empty;
            }
        }
    }
}
