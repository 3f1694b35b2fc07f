/*
 * Shows the detail screen for one held item. Create resolves the container record and its fixed
 * item data, then shows the equipment panel for the WEAPON through ACCE categories and partners,
 * or the other panel for everything else. It fills the chosen panel through its helper and sets up
 * the header, decide and lock buttons from a caller-built Description. Clicks return through
 * OnClick as COMMAND values that open or close the skill card, costume and trait help panels or
 * toggle the lock. CUIScreenMask acts as the modal guard: opening a panel turns it on, open
 * commands are ignored while it is on, and closing turns it off.
 */
using System;
using UnityEngine;

// 装備・アイテム情報
public class CUIItemInformation : CUIParts
{
    /// <summary>
    /// Each value is used as an index into uiPartsList, so it must match the position of its part
    /// in that list.
    /// </summary>
    private enum PARTS
    {
        EQUIPMENT_INFORMATION,  // 装備情報
        MAIN_HEADER,            // メインヘッダー
        ROCK_BTN,               // ロックボタン
        DECIDE_BTN,             // 決定ボタン

        HELP_PROPERTY,          // ヘルプ(特性)

    };

    /// <summary>
    /// These values travel as int user IDs through CUIOnClick and button controllers, so they must
    /// stay distinct and stable. The explicit 10 sets the help pair apart from the other commands.
    /// </summary>
    public enum COMMAND
    {
        SKILL_CARD = 1,     // スキルカードを開く
        RETURN_SKILL_CARD,  // スキルカードを閉じる

        ROCK_BTN,           // ロックボタン

        DRESS_UP,           // ドレスアップを開く
        RETURN_DRESS_UP,    // ドレスアップを閉じる

        HELP_PROPERTY = 10,   // ヘルプ特性を開く
        RETURN_HELP_PROPERTY, // ヘルプ特性を閉じる
    };

    /// <summary>
    /// Caller-built options for Create. Unset fields keep sentinel defaults: ulong.MaxValue for the
    /// container ID, UI_PARTS_ID.NUM for routing targets and RIGHT_BTN.NUM for the header button.
    /// Create acts only on fields that differ from these defaults. The builder methods return the
    /// same instance, so calls can be chained.
    /// </summary>
    public class Description
    {
        public ulong containerID = ulong.MaxValue;
        public CContainerData data = null;
        public bool isQualityRandom = false;
        public bool isPropertyRandom = false;
        public CUIManager.UI_PARTS_ID returnPartsId = CUIManager.UI_PARTS_ID.NUM;
        public int returnUserId = -1;

        public CUIMainHeader.RIGHT_BTN rBtn = CUIMainHeader.RIGHT_BTN.NUM;
        public CUIManager.UI_PARTS_ID rBtnPartsId = CUIManager.UI_PARTS_ID.NUM;
        public int rBtnUserId = -1;

        public CUIManager.UI_PARTS_ID decidePartsId = CUIManager.UI_PARTS_ID.NUM;
        public int decideUserId = -1;

        public bool enableRock = false;

        public float headerBasePosY = 0f;
        
        /// <summary>
        /// Shows a stored container looked up by ID. The random flags stay false on this path.
        /// </summary>
        public Description(ulong containerID)
        {
            this.containerID = containerID;
        }

        /// <summary>
        /// Shows a supplied record directly, passing on its random flags. Create uses this only
        /// when no container ID was given.
        /// </summary>
        public Description(CContainerData data, bool isQualityRandom, bool isPropertyRandom)
        {
            this.data = data;
            this.isQualityRandom = isQualityRandom;
            this.isPropertyRandom = isPropertyRandom;
        }

        public Description EnableReturn(CUIManager.UI_PARTS_ID partsId, int userId)
        {
            this.returnPartsId = partsId;
            this.returnUserId = userId;

            return this;
        }

        public Description SetHeaderRightBtn(CUIMainHeader.RIGHT_BTN btn, CUIManager.UI_PARTS_ID partsId, int userId)
        {
            this.rBtn = btn;
            this.rBtnPartsId = partsId;
            this.rBtnUserId = userId;

            return this;
        }

        public Description SetDecideBtn(CUIManager.UI_PARTS_ID partsId, int userId)
        {
            this.decidePartsId = partsId;
            this.decideUserId = userId;

            return this;
        }

        /// <summary>
        /// Makes Create show the lock button.
        /// </summary>
        public Description EnableRock()
        {
            this.enableRock = true;
            return this;
        }

        /// <summary>
        /// Base y for the header. Create also subtracts it from the caption offset.
        /// </summary>
        public Description SetHeaderBasePosY(float y)
        {
            this.headerBasePosY = y;
            return this;
        }
    };

    // パーツごとのデータをわかりやすくまとめたもの
    private CEquipmentInformationData equipInfoData = new CEquipmentInformationData();
    private COtherInformationData otherInfoData = new COtherInformationData();

    // 装備情報の親オブジェクト
    private GameObject goEquipment;
    // アイテム情報の親オブジェクト
    private GameObject goOther;

    // 表示用データ
    private CContainerData targetContainerData = null;
    // 固定データ
    private CFixedItemData targetFixItemData = null;
    // 品質ランダムで作ったデータかどうか
    private bool isQualityRandom = false;
    // 特性ランダムで作ったデータかどうか
    private bool isPropertyRandom = false;

    // スキルカードUI
    private CUISkillCardInformation skillCardInfo = null;

    // 衣装UI
    private CUIDressUpInformation dressUpInfo = null;

    /// <summary>
    /// Handles every command routed to this part. Open commands check the mask first and also
    /// require the matching panel reference to be null, so repeated clicks cannot stack panels.
    /// Close commands act only when their panel reference is set.
    /// </summary>
    public override void OnClick(int userID)
    {
        if (userID == (int)COMMAND.RETURN_SKILL_CARD)
        {
            // スキルカード情報を閉じる
            if (skillCardInfo != null)
            {
                // The mask is turned off only when the skill card part finishes destroying,
                // through its callback. The reference is cleared at once so a later SKILL_CARD
                // command can open a new panel.
                skillCardInfo.callbackDestroyFunc = () =>
                {
                    CUIScreenMask.SetActive(false);
                };
                skillCardInfo.DestroyUIParts();
                skillCardInfo = null;
                // The cancel sound plays only when a panel was actually closed.
                CSoundManager.Instance.PlaySE(SE_ID.CANCEL01);
            }
        }
        else if (userID == (int)COMMAND.SKILL_CARD)
        {
            // マスクが有効ならスルー
            if (CUIScreenMask.IsActive())
            {
                return;
            }

            // スキルカードを開く
            if (skillCardInfo == null)
            {
                this.OpenSkillCardInfo();
            }
        }
        else if (userID == (int)COMMAND.RETURN_DRESS_UP)
        {
            // Same closing sequence as the skill card, for the costume panel.
            if (dressUpInfo != null)
            {
                dressUpInfo.callbackDestroyFunc = () =>
                {
                    CUIScreenMask.SetActive(false);
                };
                dressUpInfo.DestroyUIParts();
                dressUpInfo = null;
                CSoundManager.Instance.PlaySE(SE_ID.CANCEL01);
            }
        }
        else if (userID == (int)COMMAND.DRESS_UP)
        {
            // マスクが有効ならスルー
            if (CUIScreenMask.IsActive())
            {
                return;
            }

            if (dressUpInfo == null)
            {
                OpenDressUpInfo();
            }
        }
        else if (userID == (int)COMMAND.ROCK_BTN)
        {
            // マスクが有効ならスルー
            if (CUIScreenMask.IsActive())
            {
                return;
            }

            // ロックのON/OFFを切り替える
            this.targetContainerData.SetFavorite(!this.targetContainerData.IsFavorite());

            // Relies on Create having already set targetContainerData and targetFixItemData.
            GameObject goRockBtnParts = this.uiPartsList[(int)PARTS.ROCK_BTN];
            CUIMenuButtonController rockBtn = goRockBtnParts.GetComponent<CUIMenuButtonController>();
            // The button shows the release sprite while the item is a favorite, matching the flag
            // just toggled.
            rockBtn.SetBaseSprite(this.targetContainerData.IsFavorite() ? "06_btn_lock_release_0" : "06_btn_lock_0", UISprite.Type.Simple);

            // Same category test as Create. The panel is then filled again so its lock mark
            // follows the new favorite flag.
            bool isFacility = (CFixedItemData.ITEM_CATEGORY_TAG.WEAPON <= this.targetFixItemData.category && this.targetFixItemData.category <= CFixedItemData.ITEM_CATEGORY_TAG.ACCE ||
                               this.targetFixItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA);
            bool isPartner = (this.targetFixItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA);
            if (isFacility)
            {
                this.equipInfoData.Setup(this.targetContainerData, this.targetFixItemData, this.isQualityRandom, this.isPropertyRandom, isPartner);
            }
            else
            {
                this.otherInfoData.Setup(this.targetContainerData, this.targetFixItemData, this.isQualityRandom, this.isPropertyRandom);
            }
        }
        else if (userID == (int)COMMAND.HELP_PROPERTY)
        {
            // マスクが有効ならスルー
            if (CUIScreenMask.IsActive())
            {
                return;
            }

            // 特性のヘルプを開く
            uiPartsList[(int)PARTS.HELP_PROPERTY].SetActive(true);

            // lengthP0 ends as one more than the index of the last valid fixed trait among the
            // four partner slots, or 0 when none is valid. It marks the table where container
            // traits start.
            int lengthP0 = 0;
            bool isPartner = (this.targetFixItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA);
            {
                UISprite sprTokusei = uiPartsList[(int)PARTS.HELP_PROPERTY].transform.FindChild("tokusei_setsumei").GetComponent<UISprite>();
                // Partners get a different caption sprite and a wider width.
                sprTokusei.spriteName = isPartner ? "05_font_tokusei_setsumei" : "06_font_tokusei_setsumei";
                sprTokusei.width = isPartner ? 362 : 262;
                // Tables 0 to 3 are always written first, each with either a fixed trait or the
                // placeholder name.
                for (int tableIndex = 0, length = 4; tableIndex < length; tableIndex++)
                {
                    GameObject goParts = uiPartsList[(int)PARTS.HELP_PROPERTY].transform.FindChild("font_table_" + tableIndex).gameObject;
                    UILabel lblName = goParts.transform.FindChild("Name").GetComponent<UILabel>();
                    UILabel lblComment = goParts.transform.FindChild("Comment").GetComponent<UILabel>();
                    ushort propertyID = 0;
                    if (isPartner)
                    {
                        switch (tableIndex)
                        {
                            case 0: propertyID = (ushort)this.targetFixItemData.GetEquipmentProperty1(); break;
                            case 1: propertyID = (ushort)this.targetFixItemData.GetEquipmentProperty2(); break;
                            case 2: propertyID = (ushort)this.targetFixItemData.GetEquipmentProperty3(); break;
                            case 3: propertyID = (ushort)this.targetFixItemData.GetEquipmentProperty4(); break;
                        }
                    }
                    if (CGameData.IsPropertyIDValid(propertyID))
                    {
                        lengthP0 = (tableIndex + 1);
                        CFixedPropertyData data = CGameData.GetFixedPropertyData(propertyID);
                        // A valid ID without data asserts and closes the help before the mask is
                        // turned on.
                        if (data == null)
                        {
                            Global.Assert(false);
                            uiPartsList[(int)PARTS.HELP_PROPERTY].SetActive(false);
                            return;
                        }
                        lblName.text = data.name;
                        FontColor.SetUILabel(lblName, FontColor.NormalWhite);
                        // The explanation passes through ReplaceColor before it is displayed.
                        // Container traits below are handled the same way.
                        string parseComment = data.explanation;
                        CMessageManager.ReplaceColor(ref parseComment);
                        lblComment.text = parseComment;
                        FontColor.SetUILabel(lblComment, FontColor.Normal);
                    }
                    else
                    {
                        // An invalid ID shows the placeholder name with an empty comment.
                        lblName.text = "なし";
                        FontColor.SetUILabel(lblName, FontColor.NormalWhite);
                        lblComment.text = string.Empty;
                    }
                }
            }

            // Container traits fill tables lengthP0 to 4 and overwrite any placeholders written
            // above. For example, if only tables 0 and 1 hold valid fixed traits, lengthP0 is 2,
            // so container traits 0, 1 and 2 go to tables 2, 3 and 4.
            for (int tableIndex = 0, length = 5 - lengthP0; tableIndex < length; tableIndex++)
            {
                GameObject goParts = uiPartsList[(int)PARTS.HELP_PROPERTY].transform.FindChild("font_table_" + (tableIndex + lengthP0)).gameObject;
                UILabel lblName = goParts.transform.FindChild("Name").GetComponent<UILabel>();
                UILabel lblComment = goParts.transform.FindChild("Comment").GetComponent<UILabel>();
                ushort propertyID = this.targetContainerData.GetProperty()[tableIndex];
                if (CGameData.IsPropertyIDValid(propertyID))
                {
                    CFixedPropertyData data = CGameData.GetFixedPropertyData(propertyID);
                    if (data == null)
                    {
                        Global.Assert(false);
                        uiPartsList[(int)PARTS.HELP_PROPERTY].SetActive(false);
                        return;
                    }
                    lblName.text = data.name;
                    FontColor.SetUILabel(lblName, FontColor.NormalWhite);
                    string parseComment = data.explanation;
                    CMessageManager.ReplaceColor(ref parseComment);
                    lblComment.text = parseComment;
                    FontColor.SetUILabel(lblComment, FontColor.Normal);
                }
                else
                {
                    lblName.text = "なし";
                    FontColor.SetUILabel(lblName, FontColor.NormalWhite);
                    lblComment.text = string.Empty;
                }
            }

            // Mask depth 139 is one below the depth of 140 that Create gives the help part.
            CUIScreenMask.SetActive(true);
            CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
            CUIScreenMask.SetDepth(139);
        }
        else if (userID == (int)COMMAND.RETURN_HELP_PROPERTY)
        {
            // 特性のヘルプを閉じる
            uiPartsList[(int)PARTS.HELP_PROPERTY].SetActive(false);
            // Closing the help turns the mask off directly, with no destroy callback, because the
            // help part is only hidden.
            CUIScreenMask.SetActive(false);
        }
    }

    /// <summary>
    /// Finds both panels, hides them and binds their helpers once. Create later shows one of them,
    /// and Create, OnClick and enableTouch all depend on these references.
    /// </summary>
    public override void InitSub()
    {
        // 装備情報を描画するもの
        goEquipment = uiParts.transform.FindChild("Equipment").gameObject;
        goEquipment.SetActive(false);
        this.equipInfoData.Init(goEquipment.transform);

        // アイテム情報を描画するもの
        goOther = uiParts.transform.FindChild("Other").gameObject;
        goOther.SetActive(false);
        this.otherInfoData.Init(goOther.transform);
    }

    /// <summary>
    /// Closes any open sub-panel along with this part, using the same mask-clearing callback as the
    /// close commands but without the cancel sound.
    /// </summary>
    protected override void DestroySub()
    {
        base.DestroySub();

        // スキルカードを開いていたら削除する
        if (skillCardInfo != null)
        {
            skillCardInfo.callbackDestroyFunc = () =>
            {
                CUIScreenMask.SetActive(false);
            };
            skillCardInfo.DestroyUIParts();
            skillCardInfo = null;
        }

        // ドレスアップUIを開いていたら削除する
        if (this.dressUpInfo != null)
        {
            this.dressUpInfo.callbackDestroyFunc = () =>
            {
                CUIScreenMask.SetActive(false);
            };
            this.dressUpInfo.DestroyUIParts();
            this.dressUpInfo = null;
        }
    }

    public override void ExecuteAnimIn()
    {
        this.SetAnimationOpenClose(true, this.uiParts);
    }

    /// <summary>
    /// The header is animated out through its own component alongside this part's close animation.
    /// </summary>
    public override void ExecuteAnimOut()
    {
        this.uiPartsList[(int)PARTS.MAIN_HEADER].GetComponent<CUIMainHeader>().ExecuteAnimOut();
        this.SetAnimationOpenClose(false, this.uiParts);
    }

    /// <summary>
    /// Setter only. It toggles the SprHelp colliders of both panels together, whichever panel is
    /// showing.
    /// </summary>
    public override bool enableTouch
    {
        set
        {
            this.goEquipment.transform.FindChild("SprHelp").GetComponent<BoxCollider>().enabled = value;
            this.goOther.transform.FindChild("SprHelp").GetComponent<BoxCollider>().enabled = value;
        }
    }

    /// <summary>
    /// Entry point, which must run after InitSub. A container ID takes priority over supplied data.
    /// With neither, the call warns and returns before any panel is shown.
    /// </summary>
    public virtual void Create(Description description)
    {
        if (description.containerID != ulong.MaxValue)
        {
            // コンテナIDから大元のデータを検索します。
            targetContainerData = CGameData.GetContainerData(description.containerID);
            // A failed lookup logs the ID, asserts and returns without filling the screen.
            if (targetContainerData == null)
            {
                Debug.Log("containerID = " + description.containerID);
                Global.Assert(false);
                return;
            }
            this.isQualityRandom = false;
            this.isPropertyRandom = false;
        }
        else if (description.data != null)
        {
            this.targetContainerData = description.data;
            this.isQualityRandom = description.isQualityRandom;
            this.isPropertyRandom = description.isPropertyRandom;
        }
        else
        {
            Global.Warn();
            return;
        }

        // 大元のデータから固定データを検索します。
        int itemID = targetContainerData.GetItemID();
        // The item ID must be valid before the fixed data is fetched. Otherwise the method logs,
        // asserts and returns the same way.
        if (CGameData.IsItemIDValid(itemID) == false)
        {
            Debug.Log("itemID = " + itemID);
            Global.Assert(false);
            return;
        }
        targetFixItemData = CGameData.GetFixedItemData(targetContainerData.GetItemID());

        // Equipment means a category within the enum range WEAPON through ACCE inclusive, or a
        // partner. OnClick repeats this test for the lock toggle.
        bool isFacility = (CFixedItemData.ITEM_CATEGORY_TAG.WEAPON <= this.targetFixItemData.category && this.targetFixItemData.category <= CFixedItemData.ITEM_CATEGORY_TAG.ACCE ||
                           this.targetFixItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA);
        bool isPartner = (this.targetFixItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA);

        if (isFacility)
        {
            goEquipment.SetActive(true);
            goOther.SetActive(false);
            // The trait title switches between the normal and the partner variant.
            goEquipment.transform.FindChild("SprPropertyTitle").gameObject.SetActive(!isPartner);
            goEquipment.transform.FindChild("SprPropertyPartner").gameObject.SetActive(isPartner);
            equipInfoData.Setup(this.targetContainerData, this.targetFixItemData, this.isQualityRandom, this.isPropertyRandom, isPartner);
        }
        else
        {
            goEquipment.SetActive(false);
            goOther.SetActive(true);
            // 装備情報以外
            otherInfoData.Setup(this.targetContainerData, this.targetFixItemData, this.isQualityRandom, this.isPropertyRandom);
        }

        // The body and header get depth 100 and the help part gets 140. The help stays hidden
        // until HELP_PROPERTY opens it, and its OK button is routed back here as
        // RETURN_HELP_PROPERTY.
        CUIUtl.AdjustDepthWidget(this.uiParts, 100);

        // ヘルプパーツを閉じる
        this.uiPartsList[(int)PARTS.HELP_PROPERTY].SetActive(false);
        CUIUtl.AdjustDepthWidget(this.uiPartsList[(int)PARTS.HELP_PROPERTY], 140);
        this.uiPartsList[(int)PARTS.HELP_PROPERTY].transform.FindChild("ButtonOK").GetComponent<CUIOnClick>().uiPartsId = CUIManager.UI_PARTS_ID.ITEM_INFORMATION;
        this.uiPartsList[(int)PARTS.HELP_PROPERTY].transform.FindChild("ButtonOK").GetComponent<CUIOnClick>().userId = (int)COMMAND.RETURN_HELP_PROPERTY;

        // メインヘッダー
        CUIMainHeader.Description headerDesc = new CUIMainHeader.Description("06_caption_03").SetPosition(new Vector3(0, description.headerBasePosY, 0f)).AddCaptionY((isFacility ? 496 : 556) - description.headerBasePosY);
        // The caption offset is 496 for equipment or 556 otherwise, minus headerBasePosY. For
        // example, a base of 20 on equipment gives 476. The return and right buttons are added
        // only when their Description fields were set.
        if (description.returnPartsId != CUIManager.UI_PARTS_ID.NUM)
        {
            headerDesc.AddReturn(description.returnPartsId, description.returnUserId);
        }
        if (description.rBtn != CUIMainHeader.RIGHT_BTN.NUM)
        {
            headerDesc.SetRightBtn(description.rBtn, description.rBtnPartsId, description.rBtnUserId);
        }
        this.uiPartsList[(int)PARTS.MAIN_HEADER].GetComponent<CUIMainHeader>().Create(headerDesc);
        CUIUtl.AdjustDepthWidget(this.uiPartsList[(int)PARTS.MAIN_HEADER], 100);

        // 決定ボタン
        GameObject goDecideBtnParts = this.uiPartsList[(int)PARTS.DECIDE_BTN];
        // The decide and lock buttons share a size and a row. The row is at -318 for equipment and
        // -458 otherwise, with the decide button at x 359 and the lock button mirrored at -359.
        if (description.decidePartsId != CUIManager.UI_PARTS_ID.NUM)
        {
            goDecideBtnParts.SetActive(true);
            CUIMenuButtonController decideBtn = goDecideBtnParts.GetComponent<CUIMenuButtonController>();
            decideBtn.SetPosition(359, (isFacility ? -318 : -458));
            decideBtn.SetSize(300, 144);
            decideBtn.SetBaseSprite("90_btn_kettei_0", UISprite.Type.Simple);
            decideBtn.SetPartsUserId(description.decidePartsId, description.decideUserId);
            decideBtn.AdjustDepthWidget(3);
            decideBtn.clickSE = SE_ID.DECIDE;
        }
        else
        {
            goDecideBtnParts.SetActive(false);
        }

        // ロックボタン
        GameObject goRockBtnParts = this.uiPartsList[(int)PARTS.ROCK_BTN];
        if (description.enableRock)
        {
            goRockBtnParts.SetActive(true);
            CUIMenuButtonController rockBtn = goRockBtnParts.GetComponent<CUIMenuButtonController>();
            rockBtn.SetPosition(-359, (isFacility ? -318 : -458));
            rockBtn.SetSize(300, 144);
            rockBtn.SetBaseSprite(this.targetContainerData.IsFavorite() ? "06_btn_lock_release_0" : "06_btn_lock_0", UISprite.Type.Simple); 
            // Lock clicks come back to this part as ROCK_BTN, and the starting sprite reflects the
            // current favorite flag.
            rockBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.ITEM_INFORMATION, (int)COMMAND.ROCK_BTN);
            rockBtn.AdjustDepthWidget(3);
        }
        else
        {
            goRockBtnParts.SetActive(false);
        }
    }

    /// <summary>
    /// Creates the skill card part through CUIManager and gives it the item's skill and return
    /// routing to RETURN_SKILL_CARD. It then raises a half-transparent black mask at depth 139. The
    /// mask check repeats the one in OnClick.
    /// </summary>
    private void OpenSkillCardInfo()
    {
        // マスクが有効ならスルー
        if (CUIScreenMask.IsActive())
        {
            return;
        }

        // スキルカードを作成
        skillCardInfo = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SKILL_CARD_INFORMATION) as CUISkillCardInformation;
        CUISkillCardInformation.Description desc= new CUISkillCardInformation.Description(targetFixItemData.skill, CUIManager.UI_PARTS_ID.ITEM_INFORMATION, (int)CUIItemInformation.COMMAND.RETURN_SKILL_CARD);
        skillCardInfo.Create(desc);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(139);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
    }

    /// <summary>
    /// Same steps as the skill card, for the container's costume ID, with the return routed to
    /// RETURN_DRESS_UP.
    /// </summary>
    private void OpenDressUpInfo()
    {
        // マスクが有効ならスルー
        if (CUIScreenMask.IsActive())
        {
            return;
        }

        int costumeID = this.targetContainerData.GetCostumeID();
        this.dressUpInfo = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.DRESS_UP_INFORMATION) as CUIDressUpInformation;
        CUIDressUpInformation.Description desc = new CUIDressUpInformation.Description(costumeID, CUIManager.UI_PARTS_ID.ITEM_INFORMATION, (int)CUIItemInformation.COMMAND.RETURN_DRESS_UP);
        this.dressUpInfo.Create(desc);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(139);
        CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
    }
}
