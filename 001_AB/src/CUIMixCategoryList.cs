/*
 * Builds and runs the category selection screen of the mix flow. The screen has a two-column list
 * of combine properties, a header, an OK button and an easy-mix button, and both buttons sit
 * inside the category info panel. Create reads the property list and the make and
 * add-property-ball flags from MIX.CMix, fills the category info through CMix.SetCategoryInfo, and
 * starts the slide-in animations. ExecuteAnimIn clears m_bAlphaSet, so the next Update that finds
 * no animation running dims category slots whose button shows the "06_btn_category_3" sprite, once
 * per appearance. ExecuteAnimOut gives the header its own out animation and slides the category
 * info panel out.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUIMixCategoryList : CUIListRootV_Panel
{
    /// <summary>
    /// Indexes into uiPartsList: each member picks one UI part by position, so the order must match
    /// the parts the base panel holds; NUM is the count.
    /// </summary>
    private enum PARTS
    {
        LIST = 0,
        HEADER,
        CATEGORY_INFO,
        OK,
        EASY_MIX,
        NUM,
    };

    /// <summary>
    /// False after ExecuteAnimIn until the first Update that sees no animation running; that Update
    /// applies the category dimming and sets this flag, so the dimming runs once per appearance.
    /// </summary>
    private bool m_bAlphaSet;

    // CMixに届く入力
    public class LIST_INPUT
    {
        public const int BACK = (int)MIX.USER_ID.RETURN;        // 戻る
        public const int MAKE = (int)MIX.USER_ID.YES;           // つくる
        public const int TOP_MENU = (int)MIX.USER_ID.MIX;       // TOPメニュー
        public const int AUTO = (int)MIX.USER_ID.EASY_MIX;      // おまかせ
        public const int CATEGORY_MIN = MIX.CUITrigger.TRIGGER.MIX_CATEGORY_EDIT_01;                  // 素材カテゴリー
        /// <summary>
        /// CATEGORY_MAX is inclusive, giving one trigger id per material slot: with NUM_MATERIAL of
        /// 4 the range is CATEGORY_MIN to CATEGORY_MIN + 3.
        /// </summary>
        public const int CATEGORY_MAX = CATEGORY_MIN + CFixedRecipeData.NUM_MATERIAL - 1;
        public const int YES = (int)MIX.USER_ID.YES2;           // メッセージ はい
        public const int NO = (int)MIX.USER_ID.NO;              // メッセージ いいえ
    }

    /// <summary>
    /// 説明文
    /// </summary>
    public class Description
    {

    }

    //=========================================================================
    /// <summary>
    /// クリック
    /// </summary>
    //=========================================================================
    public override void OnClick(int userId)
    {
        Debug.Log("CUIMixCategoryList - " + userId); 	// 確認用ログ
    }

    public override void ExecuteAnimIn()
    {
        base.ExecuteAnimIn();
        // Cleared after the base in-animation starts, so Update re-applies the dimming once this
        // animation has finished.
        m_bAlphaSet = false;
    }

    public override void ExecuteAnimOut()
    {
        base.ExecuteAnimOut();

        // The header runs its own out animation, since it is not in the slide list passed below.
        CUIMainHeader mainHeader = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
        mainHeader.ExecuteAnimOut();

        SetAnimationSlideRight(false, new GameObject[] { uiPartsList[(int)PARTS.CATEGORY_INFO] });
    }


    //=========================================================================
    /// <summary>
    /// タッチ許可
    /// </summary>
    /// <value>true = 許可, false = 許可しない</value>
    //=========================================================================
    public override bool enableTouch
    {
        set
        {
        }
    }

    //=========================================================================
    /// <summary>
    /// ダイアログ初期化
    /// </summary>
    //=========================================================================
    public override void InitSub()
    {
        base.InitSub();
    }

    //=========================================================================
    /// <summary>
    /// ダイアログ作成
    /// </summary>
    //=========================================================================
    public void Create(Description description)
    {
        // One instantiated prefab per property id from CMix.GetCombinePropertyList, each labelled
        // with that property's name; these become the list items.
        List<GameObject> mixPropertyParts = new List<GameObject>();

        GameObject objPartsPrefab = Resources.Load("UI/Mix/MixCateogryPropertyList") as GameObject;

        List<ushort> combinePropertyList = MIX.CMix.GetCombinePropertyList();

        for (int i = 0; i < combinePropertyList.Count; ++i)
        {
            GameObject objProperty = Instantiate(objPartsPrefab) as GameObject;

            MIX.CMix.SetUILabel(objProperty, "Name", CGameData.GetFixedPropertyData(combinePropertyList[i]).name, FontColor.Normal);

            mixPropertyParts.Add(objProperty);
        }

        // The list is built only when there is at least one property; with none, the LIST part is
        // left as it is and is not slid in later.
        if (0 < mixPropertyParts.Count)
        {
            //一覧
            //オーバーラップしないように数が少なくても位置補正
            CUIListRootV_Panel.Description listDesc = new CUIListRootV_Panel.Description(mixPropertyParts).Position(-30.0f, 93.0f).Size(920.0f, 390.0f).ItemPadding(5.0f, 5.0f).MaxPerLine(2);

            // Calls the base list Create overload; the list part's widget depth is then adjusted
            // by 3.
            Create(listDesc);

            CUIUtl.AdjustDepthWidget(uiPartsList[(int)PARTS.LIST], 3);
        }

        CUIMainHeader mainHeader = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
        CUIMainHeader.Description headerDescription = null;
        // In the tutorial the header gets only the caption and position, with no return or MIX
        // right button, so those inputs cannot come from the header.
        if (MIX.CMix.IsTutorial())
        {
            headerDescription = new CUIMainHeader.Description("06_caption_01")
                                                 .SetPosition(new Vector3(0.0f, 750.0f, 0.0f));
        }
        else
        {
            headerDescription = new CUIMainHeader.Description("06_caption_01")
                                                 .AddReturn(CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST, (int)MIX.USER_ID.RETURN)
                                                 .SetRightBtn(CUIMainHeader.RIGHT_BTN.MIX, CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST, (int)MIX.USER_ID.MIX)
                                                 .SetPosition(new Vector3(0.0f, 750.0f, 0.0f));
        }
        mainHeader.Create(headerDescription);

        UIAtlas uiAtlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMix");

        //OKボタン
        CUIMenuButtonController okBtn = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
        okBtn.SetSize(300.0f, 144.0f);
        okBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST, (int)MIX.USER_ID.YES);
        okBtn.AdjustDepthWidget(2);

        // The OK sprite depends on whether any combine property exists: with at least one it uses
        // the kettei sprite without an atlas argument, otherwise the chougou sprite from atlasMix.
        if (0 < combinePropertyList.Count)
        {
            okBtn.SetBaseSprite("90_btn_kettei_0", UISprite.Type.Simple);
        }
        else
        {
            okBtn.SetBaseSprite(uiAtlas, "06_btn_chougou_0", UISprite.Type.Simple);
        }

        // Both buttons are parented under the category info panel, so they move with it when it
        // slides; they share y -848 and sit at x 359 and x 57.
        okBtn.SetParent(uiPartsList[(int)PARTS.CATEGORY_INFO]);
        okBtn.SetPosition(359.0f * 1.0f, -848.0f);

        // OK is usable only when CMix.IsMake is true; the CUIButton component, the touch flag and
        // the visual state are all set from that one value.
        bool bMake = MIX.CMix.IsMake();
        uiPartsList[(int)PARTS.OK].GetComponent<CUIButton>().enabled = bMake;
        okBtn.enableTouch = bMake;
        okBtn.SetState(bMake ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
        okBtn.clickSE = SE_ID.DECIDE;

        //かんたん錬成ボタン
        CUIMenuButtonController easyMixBtn = uiPartsList[(int)PARTS.EASY_MIX].GetComponent<CUIMenuButtonController>();
        easyMixBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST, (int)MIX.USER_ID.EASY_MIX);
        easyMixBtn.SetSize(300.0f, 144.0f);
        easyMixBtn.AdjustDepthWidget(2);
        easyMixBtn.SetParent(uiPartsList[(int)PARTS.CATEGORY_INFO]);
        easyMixBtn.SetBaseSprite(uiAtlas, "06_btn_omakase_0", UISprite.Type.Simple);
        easyMixBtn.SetPosition(57.0f, -848.0f);

        // The easy-mix button is the inverse: it is disabled whenever IsAddPropertyBallRecipe is
        // true.
        bool bAddPropertyBallItem = MIX.CMix.IsAddPropertyBallRecipe();

        easyMixBtn.enableTouch = !bAddPropertyBallItem;
        easyMixBtn.SetState(!bAddPropertyBallItem ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
        easyMixBtn.clickSE = SE_ID.CLICK01;

        MIX.CMix.SetCategoryInfo(uiPartsList[(int)PARTS.CATEGORY_INFO]);
        // The list slides in only if it was created above; the category info panel always does.
        if (0 < mixPropertyParts.Count)
        {
            SetAnimationSlideRight(true, new GameObject[] { uiPartsList[(int)PARTS.LIST] });
        }
        SetAnimationSlideRight(true, new GameObject[] { uiPartsList[(int)PARTS.CATEGORY_INFO] });
    }

    public override void Update()
    {
        // Waits until no animation is running and then runs only once per appearance, guarded by
        // m_bAlphaSet.
        if (IsAnimating() == false && m_bAlphaSet == false)
        {
            for (int i = 0; i < CFixedRecipeData.NUM_MATERIAL; ++i)
            {
                // Each slot child from CategoryMaterial_0 to CategoryMaterial_(NUM_MATERIAL-1)
                // must exist, because .gameObject is read straight from FindChild's result;
                // inactive slots are skipped.
                GameObject objCategoryMenu = uiPartsList[(int)PARTS.CATEGORY_INFO].transform.FindChild("CategoryMaterial_" + i.ToString()).gameObject;
                if (objCategoryMenu.activeSelf == false)
                {
                    continue;
                }

                Transform btnTransform = objCategoryMenu.transform.FindChild("Btn");

                UISprite btnSprite = btnTransform.GetComponent<UISprite>();

                // Slots whose button sprite is 06_btn_category_3 get their Still and CategoryIcon
                // widgets at half alpha; other slots keep whatever alpha they already have.
                if(btnSprite.spriteName == "06_btn_category_3")
                {
                    btnTransform.FindChild("Still").GetComponent<UIWidget>().alpha = 0.5f;
                    btnTransform.FindChild("CategoryIcon").GetComponent<UIWidget>().alpha = 0.5f;
                }

            }

            m_bAlphaSet = true;
        }
    }

}
