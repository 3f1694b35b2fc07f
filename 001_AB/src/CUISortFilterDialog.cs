//////////////////////////////////////////////////
// 共通ソート＆フィルタダイアログ
//////////////////////////////////////////////////

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Each click in this dialog writes straight into the shared CSortFilertDefs state and at once
/// invokes the caller's sortFunc or filterFunc. OK hands control back through
/// CUIManager.CallOnClick, while cancel first writes back the snapshot taken at the end of InitSub.
/// The equip character, item rank and property category choices open a separate FILTER_LIST part
/// whose result comes back to OnClick as a RETURN_* command. Create has to run after InitSub,
/// because the redraw methods it calls use kindData and the widget references that InitSub fills.
/// </summary>
public class CUISortFilterDialog : CUIParts
{
  // 位置調整用
  // CUI_Dialogと同じにあわせること
  const int ADJUST_Y = 0;

  // コールバック
  Action<CSortFilertDefs.ORDER_TYPE, CSortFilertDefs.ORDER_COM, SORT_OPT> sortFunc = null;
  /// <summary>
  /// Receives tabID and a newly constructed CFilterParam on every filter change; the values chosen
  /// here are held in CSortFilertDefs.
  /// </summary>
  Action<int, CSortFilertDefs.CFilterParam> filterFunc = null;

  /// <summary>
  /// Caller-supplied tab identifier, passed through unchanged as filterFunc's first argument.
  /// </summary>
  int tabID;

  /// <summary>
  /// Check mark of the property category toggle; its sprite mirrors the NOT flag.
  /// </summary>
  UISprite sprSprCheck;

  /// <summary>
  /// Shared by all three sub-lists. While it is non-null each Open method returns early, so only
  /// one list exists at a time.
  /// </summary>
  protected CUIFilterList filterList;

  // ダイアログが閉じる時のパラメータ
  private CUIManager.UI_PARTS_ID returnPartsID = CUIManager.UI_PARTS_ID.NUM;
  /// <summary>
  /// Target of CUIManager.CallOnClick when the dialog closes with OK or cancel; stays -1 and
  /// UI_PARTS_ID.NUM until Create sets it.
  /// </summary>
  private int returnUserID = -1;

  // パーツ
  private enum PARTS
  {
    /// <summary>
    /// Indices into uiPartsList. BTN_TYPE through BTN_COST must stay contiguous and in the same
    /// order as btn_spr_name and command2OrderCom, because InitSub and UpdateOrderComButtons reach
    /// them as BTN_TYPE + index.
    /// </summary>
    SORTFILTER_DIALOG = 0,
    MAIN_HEADER,
    BTN_OK,
    BTN_RETURN,
    BTN_CLEAR,
    BTN_ASCENDING,
    BTN_DESCENDING,
    BTN_TYPE,
    BTN_QUALITY,
    BTN_LV,
    BTN_GET,
    BTN_RANK,
    BTN_LOCK,
    BTN_JAPANESE,
    BTN_COST,
  }

  /// <summary>
  /// Click IDs sent through CUIOnClick. OnClick decodes several of them by offset from a group
  /// base, so the spacing inside each group must be kept.
  /// </summary>
  private enum COMMAND
  {
    /// <summary>
    /// The offset from ASCENDING gives the ORDER_TYPE value: -(-5000) + (-5000) = 0 and -(-5001) +
    /// (-5000) = 1.
    /// </summary>
    ASCENDING = -5000,  // 昇順
    DESCENDING = -5001,	// 降順

    /// <summary>
    /// TYPE minus an index from 0 to 7 runs down to COST. OnClick turns the offset back into a
    /// command2OrderCom index, e.g. -6003 gives index 3, GET.
    /// </summary>
    TYPE = -6000,		// 種類
    QUALITY = -6001,	// 品質
    LV = -6002,			// レベル
    GET = -6003,		// 入手順
    RANK = -6004,		// レアリティ
    LOCK = -6005,		// ロック
    JAPANESE = -6006,	// 50音順
    COST = -6007,		// コスト

    FILTER_CLEAR = -7000,	// フィルタクリア
    
    /// <summary>
    /// The button ID for color charge i is KIND_BASE - i; any ID from -8099 to -8000 is treated as
    /// a kind toggle.
    /// </summary>
    KIND_BASE = -8000,	// 属性
    KIND_1 = -8001,
    KIND_2 = -8002,
    KIND_3 = -8003,
    KIND_4 = -8004,
    KIND_5 = -8005,
    KIND_END = -8099,

    EQUIP_CHARA = -8100,        // 装備制限キャラ
    RETURN_EQUIP_CHARA = -8101, // 制限キャラリストから戻ってきた

    ITEM_RANK = -8200,          // アイテム使用可レアリティ制限
    RETURN_ITEM_RANK = -8201,   // アイテム使用可レアリティ制限リストから戻ってきた

    PROPERTY_CATEGORY = -8300,   // プロパティ種別
    RETURN_PROPERTY_CATEGORY = -8301,   // プロパティ種別リストから戻ってきた
    PROPERTY_CATEGORY_CHECK = -8302, // プロパティ種別チェック/アンチェック

    OK = -9000,
    RETURN = -9001,
  };

  // ボタンのスプライト名
  private static string[] btn_spr_name = 
  {
    "50_btn_sort_shurui_0",
    "50_btn_sort_hinshitsu_0",
    "50_btn_sort_lv_0",
    "50_btn_sort_nyuushu_0",
    "50_btn_sort_rank_0",
    "50_btn_sort_lock_0",
    "50_btn_sort_50on_0",
    "50_btn_sort_cost_0",
  };

  // パラメータ
  private static CSortFilertDefs.ORDER_COM[] command2OrderCom = 
  {
    CSortFilertDefs.ORDER_COM.TYPE,
    CSortFilertDefs.ORDER_COM.QUALITY,
    CSortFilertDefs.ORDER_COM.LV,
    CSortFilertDefs.ORDER_COM.GET,
    CSortFilertDefs.ORDER_COM.RANK,
    CSortFilertDefs.ORDER_COM.LOCK,
    CSortFilertDefs.ORDER_COM.JAPANESE,
    CSortFilertDefs.ORDER_COM.COST,
  };

  // 種別フィルタ情報
  private class CFilterListData
  {
    /// <summary>
    /// Widgets of one filter row. lblLblSelected stays null for the color kind buttons, which only
    /// change their sprite.
    /// </summary>
    public UISprite sprSprBG = null;
    public UILabel lblLblSelected = null;

    /// <summary>
    /// Label for the no-filter choice. It is also row 0 of the equip character and item rank lists,
    /// where row 0 stores 0.
    /// </summary>
    public static string strNone = "指定なし";
    public static Color colNone = new Color(1.0f, 1.0f, 1.0f);
    public static Color colSelected = new Color(1.0f, 0.5f, 0.5f);
  }

  // 種別フィルタ情報配列
  private CFilterListData[] kindData = new CFilterListData[(int)(CGameData.COLOR_CHARGE.MAX + 1)];
  private CFilterListData equipCharaData = new CFilterListData();
  private CFilterListData itemRankData = new CFilterListData();
  private CFilterListData propertyCategoryData = new CFilterListData();

  /// <summary>
  /// Snapshot taken by StoreSortFilterSetting at the end of InitSub and written back by
  /// RestoreSortFilterSetting on cancel.
  /// </summary>
  private class CSortFilterSetting
  {
    public CSortFilertDefs.ORDER_TYPE orderType;
    public CSortFilertDefs.ORDER_COM orderCom;
    public CSortFilertDefs.CFilterParam filterParam;
  }

  private CSortFilterSetting sortFilterSetting = new CSortFilterSetting();

  /// <summary>
  /// Arguments for Create: where to report closing, the two callbacks and the tab ID. Either
  /// callback may be null, since every call site checks for that.
  /// </summary>
  public class Description
  {
    public Action<CSortFilertDefs.ORDER_TYPE, CSortFilertDefs.ORDER_COM, SORT_OPT> sortFunc = null;
    public Action<int, CSortFilertDefs.CFilterParam> filterFunc = null;
    public int tabID;

    public CUIManager.UI_PARTS_ID returnPartsID = CUIManager.UI_PARTS_ID.NUM;
    public int returnUserID = -1;

    public Description(CUIManager.UI_PARTS_ID retPartsID, int retUserID, Action<CSortFilertDefs.ORDER_TYPE, CSortFilertDefs.ORDER_COM, SORT_OPT> sortFunc, Action<int, CSortFilertDefs.CFilterParam> filterFunc, int tabID)
    {
      returnPartsID = retPartsID;
      returnUserID = retUserID;

      this.sortFunc = sortFunc;
      this.filterFunc = filterFunc;
      this.tabID = tabID;
    }
  }

  //------------------------------------------------------------------------------
  // クリック時
  //------------------------------------------------------------------------------
  public override void OnClick(int userID)
  {
    // Dispatches on the command ID. Because the IDs are negative, each range check puts the more
    // negative bound first.
    if (userID == (int)COMMAND.ASCENDING || userID == (int)COMMAND.DESCENDING)
    {
      CSortFilertDefs.ORDER_TYPE newOrderType = (CSortFilertDefs.ORDER_TYPE)(-userID + (int)COMMAND.ASCENDING);

      // Clicking the order that is already selected does nothing, so sortFunc runs only on a real
      // change.
      if (CSortFilertDefs.GetOrderType() != newOrderType)
      {
        CSortFilertDefs.SetOrderType(newOrderType);
        UpdateOrderTypeButtons();

        if (sortFunc != null)
        {
          sortFunc(CSortFilertDefs.GetOrderType(), CSortFilertDefs.GetOrderCom(), SORT_OPT.NONE);
        }
      }
    }
    else if ((int)COMMAND.COST <= userID && userID <= (int)COMMAND.TYPE)
    {
      // Example: COST is -6007, so 6007 + (-6000) = 7, the last entry of command2OrderCom.
      CSortFilertDefs.ORDER_COM newOrderCom = command2OrderCom[-userID + (int)COMMAND.TYPE];

      if (CSortFilertDefs.GetOrderCom() != newOrderCom)
      {
        CSortFilertDefs.SetOrderCom(newOrderCom);
        UpdateOrderComButtons();

        if (sortFunc != null)
        {
          sortFunc(CSortFilertDefs.GetOrderType(), CSortFilertDefs.GetOrderCom(), SORT_OPT.NONE);
        }
      }
    }
    else if (userID == (int)COMMAND.FILTER_CLEAR)
    {
      // After clearing, all four filter widgets are redrawn and filterFunc runs once.
      CSortFilertDefs.ClearFilter();

      UpdateFilterKind();
      UpdateFilterEquipChara();
      UpdateFilterItemRank();
      UpdateFilterPropertyCategory();

      if (filterFunc != null)
      {
        filterFunc(tabID, new CSortFilertDefs.CFilterParam());
      }
    }
    else if ((int)COMMAND.KIND_END <= userID && userID <= (int)COMMAND.KIND_BASE)
    {
      // Inverse of the ID set in InitSub: -8003 gives 8003 - 8000 = 3. Only charges from BLUE up
      // to MAX have buttons.
      CGameData.COLOR_CHARGE charge = (CGameData.COLOR_CHARGE)(-userID + (int)COMMAND.KIND_BASE);

      if (CSortFilertDefs.IsFilterKind(charge))
      {
        CSortFilertDefs.SetFilterKindOFF(charge);
      }
      else
      {
        CSortFilertDefs.SetFilterKindON(charge);
      }

      UpdateFilterKind();

      if (filterFunc != null)
      {
        filterFunc(tabID, new CSortFilertDefs.CFilterParam());
      }
    }
    else if (userID == (int)COMMAND.EQUIP_CHARA)
    {
      OpenEquipCharaFilterList();
    }
    else if (userID == (int)COMMAND.RETURN_EQUIP_CHARA)
    {
      // Close has to come first, because that is where the chosen character ID is stored before
      // the button is redrawn.
      CloseEquipCharaFilterList();
      UpdateFilterEquipChara();

      if (filterFunc != null)
      {
        filterFunc(tabID, new CSortFilertDefs.CFilterParam());
      }
    }
    else if (userID == (int)COMMAND.ITEM_RANK)
    {
      OpenItemRankFilterList();
    }
    else if (userID == (int)COMMAND.RETURN_ITEM_RANK)
    {
      CloseItemRankFilterList();
      UpdateFilterItemRank();

      if (filterFunc != null)
      {
        filterFunc(tabID, new CSortFilertDefs.CFilterParam());
      }
    }
    else if(userID == (int)COMMAND.PROPERTY_CATEGORY)
    {
      OpenPropertyCategoryFilterList();
    }
    else if(userID == (int)COMMAND.RETURN_PROPERTY_CATEGORY)
    {
      ClosePropertyCategoryFilterList();
      UpdateFilterPropertyCategory();

      if (filterFunc != null)
      {
        filterFunc(tabID, new CSortFilertDefs.CFilterParam());
      }
    }
    else if(userID == (int)COMMAND.PROPERTY_CATEGORY_CHECK)
    {
      CheckPropertyCategory();
      UpdateFilterPropertyCategory();

      if (filterFunc != null)
      {
        filterFunc(tabID, new CSortFilertDefs.CFilterParam());
      }
    }
    else if (userID == (int)COMMAND.OK)
    {
      // OK keeps the current settings, which were already written to CSortFilertDefs as each
      // button was pressed.
      CSingleton<CUIManager>.Instance.CallOnClick(returnPartsID, returnUserID);
    }
    else if (userID == (int)COMMAND.RETURN)
    {
      // Cancel writes the snapshot back and re-sorts before handing control back.
      RestoreSortFilterSetting();
      CSingleton<CUIManager>.Instance.CallOnClick(returnPartsID, returnUserID);
    }
  }


  //------------------------------------------------------------------------------
  // 初期化
  //------------------------------------------------------------------------------
  public override void InitSub()
  {
    base.InitSub();

    UIAtlas atlasCommon = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon");
    UIAtlas atlasCommon2 = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon2");
    CUIMenuButtonController menuBtn;

    // 位置調整
    uiParts.transform.SetLocalPosY(ADJUST_Y);

    // ヘッダ
    var header = new CUIMainHeader.Description("50_caption_00").SetPosition(new Vector3(0, 818, 0));
    uiPartsList[(int)PARTS.MAIN_HEADER].GetComponent<CUIMainHeader>().Create(header);
    CUIUtl.AdjustDepthWidget(uiPartsList[(int)PARTS.MAIN_HEADER], (int)CDefinition.Depth.BUILD_LIST_DIALOG);

    // ヘッダのテキストの切り替え
    uiPartsList[(int)PARTS.MAIN_HEADER].transform.FindChild("Header/SprTitle").GetComponent<UISprite>().atlas = atlasCommon2;

    // 決定ボタン
    menuBtn = uiPartsList[(int)PARTS.BTN_OK].GetComponent<CUIMenuButtonController>();
    menuBtn.SetPosition(179, -770);
    menuBtn.SetSize(300, 144);
    menuBtn.SetBaseSprite(atlasCommon, "90_btn_kettei_0", UISprite.Type.Simple);
    menuBtn.AdjustDepthWidget(3);
    menuBtn.clickSE = SE_ID.DECIDE;
    // SetPartsUserId routes this button's click back to this dialog's OnClick with the OK command.
    menuBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG, (int)COMMAND.OK);

    // キャンセルボタン
    menuBtn = uiPartsList[(int)PARTS.BTN_RETURN].GetComponent<CUIMenuButtonController>();
    menuBtn.SetPosition(-181, -770);
    menuBtn.SetSize(300, 144);
    menuBtn.SetBaseSprite(atlasCommon2, "50_btn_cancel_0", UISprite.Type.Simple);
    menuBtn.AdjustDepthWidget(3);
    menuBtn.clickSE = SE_ID.CANCEL01;
    menuBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG, (int)COMMAND.RETURN);

    // クリアボタン
    menuBtn = uiPartsList[(int)PARTS.BTN_CLEAR].GetComponent<CUIMenuButtonController>();
    menuBtn.SetPosition(405, 147);
    menuBtn.SetSize(168, 100);
    menuBtn.SetBaseSprite(atlasCommon, "90_btn_list_clear_0", UISprite.Type.Simple);
    menuBtn.AdjustDepthWidget(3);
    menuBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG, (int)COMMAND.FILTER_CLEAR);

    // 昇順ボタン
    menuBtn = uiPartsList[(int)PARTS.BTN_ASCENDING].GetComponent<CUIMenuButtonController>();
    menuBtn.SetPosition(-197, 617);
    menuBtn.SetSize(310, 100);
    menuBtn.SetBaseSprite(atlasCommon, "50_btn_sort_shoujun_0", UISprite.Type.Simple);
    menuBtn.AdjustDepthWidget(3);
    menuBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG, (int)COMMAND.ASCENDING);
    // BEFORE_ANIM makes the click call come at press time instead of after the scale tween, so the
    // order change shows at once.
    menuBtn.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

    // 降順ボタン
    menuBtn = uiPartsList[(int)PARTS.BTN_DESCENDING].GetComponent<CUIMenuButtonController>();
    menuBtn.SetPosition(197, 617);
    menuBtn.SetSize(310, 100);
    menuBtn.SetBaseSprite(atlasCommon, "50_btn_sort_koujun_0", UISprite.Type.Simple);
    menuBtn.AdjustDepthWidget(3);
    menuBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG, (int)COMMAND.DESCENDING);
    menuBtn.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

    // 各ソートボタン
    for(int j = 0; j < 2; ++j )
    {
      for(int i = 0; i < 4; ++i )
      {
        // Runs from 0 to 7 over the eight sort buttons, four per row.
        int index = 4*j + i;

        menuBtn = uiPartsList[(int)PARTS.BTN_TYPE + index].GetComponent<CUIMenuButtonController>();
        // Four columns 210 apart, centered on 0: i from 0 to 3 gives x = -315, -105, 105, 315. Row
        // j = 0 sits at y 397 and j = 1 at 287.
        menuBtn.SetPosition(105 + 210 * (i - 2), 397 - 110 * j);
        menuBtn.SetSize(204, 100);
        menuBtn.SetBaseSprite(atlasCommon, btn_spr_name[index], UISprite.Type.Simple);
        menuBtn.AdjustDepthWidget(3);
        // For example, index 5 gets -6005 (LOCK), which OnClick decodes back to index 5.
        menuBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG, (int)COMMAND.TYPE - index);
        menuBtn.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;
      }
    }

    //-------------------------

    Transform root = uiPartsList[(int)PARTS.SORTFILTER_DIALOG].transform;
    CUIButtonClickAnimation clickAnimation;
    CUIOnClick onClick;

    // 属性
    // inspectorで消しているので見えないけど、
    // 処理は正常に行われる
    bool isKind = (CGameData.GetFixedParameterData(CFixedParameterData.ID.USE_COLOR_CHARGE).intValue == 1);

    Transform trKind = root.FindChild("Kind");
    trKind.gameObject.SetActive(isKind);

    // Walks from BLUE up to and including MAX (BROWN). kindData is sized MAX + 1 so
    // this last index fits, and entries below BLUE stay null.
    for (int i = (int)CGameData.COLOR_CHARGE.BLUE; i < (int)(CGameData.COLOR_CHARGE.MAX + 1); i++)
    {
      kindData[i] = new CFilterListData();

      // Children are found by the name "Button" plus the charge value, e.g. "Button3/SprBG", so
      // the prefab names must match the enum values.
      kindData[i].sprSprBG = trKind.FindChild("Button" + i + "/SprBG").GetComponent<UISprite>();
      clickAnimation = trKind.FindChild("Button" + i).GetComponent<CUIButtonClickAnimation>();
      // With NONE and BEFORE_ANIM, OnClickAnimation makes no tween and calls onClick exactly once,
      // at press time.
      clickAnimation.clickAnim = BUTTON_CLICK_ANIMATION.NONE;
      clickAnimation.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

      onClick = trKind.FindChild("Button" + i).GetComponent<CUIOnClick>();
      onClick.uiPartsId = CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG;
      // OnClick reverses this subtraction to get the charge back.
      onClick.userId = (int)COMMAND.KIND_BASE - i;
    }


    // 装備制限キャラ
    Transform trEquipCharacter = root.FindChild("EquipCharacter");
    if (!isKind)
    {
      // Moves the row up into the space of the hidden kind row; ItemRank and PropertyCategory get
      // matching offsets below.
      trEquipCharacter.SetLocalPosY(80);  // 属性が見えないとき、位置をずらし詰める
    }

    equipCharaData.sprSprBG = trEquipCharacter.FindChild("Button/SprBG").GetComponent<UISprite>();
    equipCharaData.lblLblSelected = trEquipCharacter.FindChild("Button/LblSelected").GetComponent<UILabel>();

    clickAnimation = trEquipCharacter.FindChild("Button").GetComponent<CUIButtonClickAnimation>();
    clickAnimation.clickAnim = BUTTON_CLICK_ANIMATION.NONE;
    clickAnimation.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

    onClick = trEquipCharacter.FindChild("Button").GetComponent<CUIOnClick>();
    onClick.uiPartsId = CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG;
    onClick.userId = (int)COMMAND.EQUIP_CHARA;


    // アイテム使用可レアリティ制限
    Transform trItemRank = root.FindChild("ItemRank");
    if (!isKind)
    {
      trItemRank.SetLocalPosY(-170);  // 属性が見えないとき、位置をずらし詰める
    }
    itemRankData.sprSprBG = trItemRank.FindChild("Button/SprBG").GetComponent<UISprite>();
    itemRankData.lblLblSelected = trItemRank.FindChild("Button/LblSelected").GetComponent<UILabel>();

    clickAnimation = trItemRank.FindChild("Button").GetComponent<CUIButtonClickAnimation>();
    clickAnimation.clickAnim = BUTTON_CLICK_ANIMATION.NONE;
    clickAnimation.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

    onClick = trItemRank.FindChild("Button").GetComponent<CUIOnClick>();
    onClick.uiPartsId = CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG;
    onClick.userId = (int)COMMAND.ITEM_RANK;


    // プロパティ種別
    Transform trPropertyCategory = root.FindChild("PropertyCategory");
    if (!isKind)
    {
      trPropertyCategory.SetLocalPosY(-420);  // 属性が見えないとき、位置をずらし詰める
    }
    propertyCategoryData.sprSprBG = trPropertyCategory.FindChild("Button/SprBG").GetComponent<UISprite>();
    propertyCategoryData.lblLblSelected = trPropertyCategory.FindChild("Button/LblSelected").GetComponent<UILabel>();

    // ボタン
    clickAnimation = trPropertyCategory.FindChild("Button").GetComponent<CUIButtonClickAnimation>();
    clickAnimation.clickAnim = BUTTON_CLICK_ANIMATION.NONE;
    clickAnimation.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

    onClick = trPropertyCategory.FindChild("Button").GetComponent<CUIOnClick>();
    onClick.uiPartsId = CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG;
    onClick.userId = (int)COMMAND.PROPERTY_CATEGORY;

    // チェック
    clickAnimation = trPropertyCategory.FindChild("Toggle").GetComponent<CUIButtonClickAnimation>();
    clickAnimation.clickAnim = BUTTON_CLICK_ANIMATION.NONE;
    clickAnimation.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

    onClick = trPropertyCategory.FindChild("Toggle").GetComponent<CUIOnClick>();
    onClick.uiPartsId = CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG;
    onClick.userId = (int)COMMAND.PROPERTY_CATEGORY_CHECK;
    sprSprCheck = trPropertyCategory.FindChild("Toggle/SprCheck").GetComponent<UISprite>();

    // AdjustDepthWidgetを行う
    CUIUtl.AdjustDepthWidget(uiParts, (int)CDefinition.Depth.BUILD_LIST_DIALOG);

    // パーツ類の値を一旦保存
    StoreSortFilterSetting();
  }

  public override void ExecuteAnimIn()
  {
    SetAnimationOpenClose(true, uiParts);
  }

  public override void ExecuteAnimOut()
  {
    // The header part runs its own out-animation before the dialog's close animation starts.
    uiPartsList[(int)PARTS.MAIN_HEADER].GetComponent<CUIMainHeader>().ExecuteAnimOut();
    SetAnimationOpenClose(false, uiParts);
  }

  /// <summary>
  /// Copies the caller's return target and callbacks, then redraws every control from
  /// CSortFilertDefs, so the dialog opens showing the current settings.
  /// </summary>
  public virtual void Create(Description description)
  {
    returnPartsID = description.returnPartsID;
    returnUserID = description.returnUserID;

    this.sortFunc = description.sortFunc;
    this.filterFunc = description.filterFunc;
    this.tabID = description.tabID;

    UpdateOrderTypeButtons();
    UpdateOrderComButtons();

    UpdateFilterKind();
    UpdateFilterEquipChara();
    UpdateFilterItemRank();
    UpdateFilterPropertyCategory();
  }


  //------------------------------------------------------------------------------
  // ソート順のボタンを更新する
  //------------------------------------------------------------------------------
  private void UpdateOrderTypeButtons()
  {
    CUIMenuButtonController menuBtn;

    // 昇順
    menuBtn = uiPartsList[(int)PARTS.BTN_ASCENDING].GetComponent<CUIMenuButtonController>();
    // SELECTED for the order CSortFilertDefs holds and NORMAL for the other one.
    menuBtn.SetState(CSortFilertDefs.GetOrderType() == CSortFilertDefs.ORDER_TYPE.ASCENDING ? CUIMenuButtonController.STATE.SELECTED : CUIMenuButtonController.STATE.NORMAL);

    // 降順
    menuBtn = uiPartsList[(int)PARTS.BTN_DESCENDING].GetComponent<CUIMenuButtonController>();
    menuBtn.SetState(CSortFilertDefs.GetOrderType() == CSortFilertDefs.ORDER_TYPE.DESCENDING ? CUIMenuButtonController.STATE.SELECTED : CUIMenuButtonController.STATE.NORMAL);
  }


  //------------------------------------------------------------------------------
  // ソートのボタンを更新する
  //------------------------------------------------------------------------------
  private void UpdateOrderComButtons()
  {
    for (int j = 0; j < 2; ++j)
    {
      for (int i = 0; i < 4; ++i)
      {
        int index = 4*j + i;

        CUIMenuButtonController menuBtn;
        menuBtn = uiPartsList[(int)PARTS.BTN_TYPE + index].GetComponent<CUIMenuButtonController>();
        // Exactly one of the eight buttons is SELECTED when the stored ORDER_COM is one of
        // command2OrderCom's entries, and none otherwise.
        menuBtn.SetState(CSortFilertDefs.GetOrderCom() == command2OrderCom[index] ? CUIMenuButtonController.STATE.SELECTED : CUIMenuButtonController.STATE.NORMAL);
      }
    }
  }


  //------------------------------------------------------------------------------
  // 属性フィルタ更新
  //------------------------------------------------------------------------------
  private void UpdateFilterKind()
  {
    for (int i = (int)CGameData.COLOR_CHARGE.BLUE; i < (int)(CGameData.COLOR_CHARGE.MAX + 1); i++)
    {
      CGameData.COLOR_CHARGE charge = (CGameData.COLOR_CHARGE)i;

      // Sprite "_2" marks an active kind filter and "_0" an inactive one.
      kindData[i].sprSprBG.spriteName = (CSortFilertDefs.IsFilterKind(charge) ? "50_btn_attribute_2" : "50_btn_attribute_0");
    }
  }


  //------------------------------------------------------------------------------
  // 装備制限キャラクターフィルタ更新
  //------------------------------------------------------------------------------
  private void UpdateFilterEquipChara()
  {
    // 0 means no character filter and shows the no-filter label and background. Any other value is
    // looked up as a fixed character ID.
    int characterID = CSortFilertDefs.GetFilterEquipCharacterID();

    // ボタンの更新
    if (characterID == 0)
    {
      equipCharaData.lblLblSelected.text = CFilterListData.strNone;
      equipCharaData.sprSprBG.spriteName = "08_btn_birth_0";
    }
    else
    {
      var data = CGameData.GetFixedCharacterData(characterID);
      equipCharaData.lblLblSelected.text = data.name;
      equipCharaData.sprSprBG.spriteName = "08_btn_birth_2";
    }
  }


  //------------------------------------------------------------------------------
  // アイテム使用可レアリティ制限フィルタ更新
  //------------------------------------------------------------------------------
  private void UpdateFilterItemRank()
  {
    // The stored value is rank+1, so 0 can mean no filter; a stored 3, for example, reads fixed
    // item rank data 2.
    int itemRank = CSortFilertDefs.GetFilterItemRank();

    // ボタンの更新
    if (itemRank == 0)
    {
      itemRankData.lblLblSelected.text = CFilterListData.strNone;
      itemRankData.sprSprBG.spriteName = "08_btn_birth_0";
    }
    else
    {
      itemRank--; // 指定レアリティは0を除外
      var data = CGameData.GetFixedItemRankData(itemRank);
      if(data == null)
      {
        // Without data for that rank the label and background are left as they were.
        Global.Warn();
        return;
      }

      itemRankData.lblLblSelected.text = data.name;
      itemRankData.sprSprBG.spriteName = "08_btn_birth_2";
    }
  }


  //------------------------------------------------------------------------------
  // プロパティ種別フィルタ更新
  //------------------------------------------------------------------------------
  private void UpdateFilterPropertyCategory()
  {
    // ボタン
    int propertyCategory = CSortFilertDefs.GetFilterPropertyCategory();

    // Sort list entry 0 doubles as the unfiltered state: its name is shown, with the unselected
    // background.
    propertyCategoryData.lblLblSelected.text = CGameData.GetFixedSortListData(propertyCategory).name;
    propertyCategoryData.sprSprBG.spriteName = (propertyCategory == 0 ? "08_btn_birth_0" : "08_btn_birth_2");

    // チェック
    bool isFilterNotFlag = CSortFilertDefs.GetFilterPropertyCategoryNotFlag();
    sprSprCheck.spriteName = (isFilterNotFlag ? "90_prt_check_on" : "90_prt_check_off");
  }


  //------------------------------------------------------------------------------
  // 装備制限キャラクターフィルタリストを開く
  //------------------------------------------------------------------------------
  private void OpenEquipCharaFilterList()
  {
    // A second open request while a list is up is ignored.
    if (filterList != null)
    {
      return;
    }

    // Row 0 is the no-filter choice, and the rows after it are the valid, playable characters in
    // ID order. CloseEquipCharaFilterList must skip the same characters to map a row back to an
    // ID.
    List<string> list = new List<string>();

    // 指定なし
    list.Add(CFilterListData.strNone);

    // キャラクターのリスト
    for (int i = 0; i < CGameData.GetFixedCharacterDataNum(); i++)
    {
      if (!CGameData.IsCharacterIDValid(i))
      {
        continue;
      }

      var data = CGameData.GetFixedCharacterData(i);
      if (!data.playable)
      {
        continue;
      }

      list.Add(data.name);
    }

    // The list reports its result by calling this dialog's OnClick with RETURN_EQUIP_CHARA.
    filterList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.FILTER_LIST) as CUIFilterList;
    var description = new CUIFilterList.Description(CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG, (int)COMMAND.RETURN_EQUIP_CHARA, list);
    filterList.Create(description);

    // A half-transparent black mask goes just under DIALOG depth. It is popped in the list's
    // destroy callback when the list closes.
    CUIScreenMask.Push();
    CUIScreenMask.SetActive(true);
    CUIScreenMask.SetDepth((int)CDefinition.Depth.DIALOG - 1);
    CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
  }


  //------------------------------------------------------------------------------
  // 装備制限キャラクターフィルタリストを閉じる
  //------------------------------------------------------------------------------
  private void CloseEquipCharaFilterList()
  {
    if (filterList == null)
    {
      return;
    }

    // A negative selection leaves the stored filter unchanged, but the list is still destroyed.
    if (filterList.GetSelectedID() >= 0)
    {
      // キャラクターIDを設定する
      int characterID = 0;
      // Counts rows the same way as the Open method. Example: if the valid playable IDs are 2, 5
      // and 7, row 2 selects ID 5.
      if (filterList.GetSelectedID() > 0)
      {
        int index = 1;
        for (int i = 0; i < CGameData.GetFixedCharacterDataNum(); i++)
        {
          if (!CGameData.IsCharacterIDValid(i))
          {
            continue;
          }

          var data = CGameData.GetFixedCharacterData(i);
          if (!data.playable)
          {
            continue;
          }

          if (index == filterList.GetSelectedID())
          {
            characterID = i;
            break;
          }

          index++;
        }
      }
      CSortFilertDefs.SetFilterEquipCharacterID(characterID);
    }

    // The mask pushed in the Open method is popped only when the list part finishes destroying.
    filterList.callbackDestroyFunc = () =>
    {
      CUIScreenMask.Pop();
    };
    filterList.DestroyUIParts();
    // Clearing the reference lets the next Open call go ahead.
    filterList = null;
  }


  //------------------------------------------------------------------------------
  // アイテム使用可レアリティ制限フィルタリストを開く
  //------------------------------------------------------------------------------
  private void OpenItemRankFilterList()
  {
    if (filterList != null)
    {
      return;
    }

    List<string> list = new List<string>();

    // 指定なし
    list.Add(CFilterListData.strNone);

    // レアリティのリスト
    for (int i = 0; i < CGameData.GetFixedItemRankDataNum(); i++)
    {
      // Null entries are skipped here and also in CloseItemRankFilterList, which keeps the row
      // numbering the same.
      var data = CGameData.GetFixedItemRankData(i);
      if (data == null)
      {
        continue;
      }

      // Ranks with maxLevel 0 are left out of the list. When the list closes, the chosen row is
      // turned back into rank+1 by skipping the same entries.
      if (data.maxLevel == 0)
      {
        continue;
      }

      list.Add(data.name);
    }

    filterList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.FILTER_LIST) as CUIFilterList;
    var description = new CUIFilterList.Description(CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG, (int)COMMAND.RETURN_ITEM_RANK, list);
    filterList.Create(description);

    CUIScreenMask.Push();
    CUIScreenMask.SetActive(true);
    CUIScreenMask.SetDepth((int)CDefinition.Depth.DIALOG - 1);
    CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
  }


  //------------------------------------------------------------------------------
  // アイテム使用可レアリティ制限フィルタリストを閉じる
  //------------------------------------------------------------------------------
  private void CloseItemRankFilterList()
  {
    if(filterList == null)
    {
      return;
    }

    if(filterList.GetSelectedID() >= 0)
    {
      // Row 0 ("指定なし") becomes 0, which means no filter. Other rows are stored as rank+1.
      int itemRank = 0;
      if (filterList.GetSelectedID() > 0)
      {
        int index = 1;
        for (int i = 0; i < CGameData.GetFixedItemRankDataNum(); i++)
        {
          var data = CGameData.GetFixedItemRankData(i);
          if (data == null || data.maxLevel == 0)
          {
            continue;
          }

          if (index == filterList.GetSelectedID())
          {
            // Example: if rank 0 has maxLevel 0 and rank 1 does not, row 1 matches i = 1, and 2 is
            // stored.
            itemRank = i + 1;
            break;
          }

          index++;
        }
      }
      CSortFilertDefs.SetFilterItemRank(itemRank);
    }

    filterList.callbackDestroyFunc = () =>
    {
      CUIScreenMask.Pop();
    };
    filterList.DestroyUIParts();
    filterList = null;
  }


  //------------------------------------------------------------------------------
  // プロパティ種別フィルタリストを開く
  //------------------------------------------------------------------------------
  private void OpenPropertyCategoryFilterList()
  {
    if (filterList != null)
    {
      return;
    }

    // No no-filter row is added here: row i is sort list entry i, and entry 0 serves as the
    // unfiltered choice.
    List<string> list = new List<string>();

    // プロパティ種別のリスト
    for (int i = 0; i < CGameData.GetFixedSortListDataNum(); i++)
    {
      list.Add(CGameData.GetFixedSortListData(i).name);
    }

    filterList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.FILTER_LIST) as CUIFilterList;
    var description = new CUIFilterList.Description(CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG, (int)COMMAND.RETURN_PROPERTY_CATEGORY, list);
    filterList.Create(description);

    CUIScreenMask.Push();
    CUIScreenMask.SetActive(true);
    CUIScreenMask.SetDepth((int)CDefinition.Depth.DIALOG - 1);
    CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
  }


  //------------------------------------------------------------------------------
  // プロパティ種別フィルタリストを閉じる
  //------------------------------------------------------------------------------
  private void ClosePropertyCategoryFilterList()
  {
    if (filterList == null)
    {
      return;
    }

    if (filterList.GetSelectedID() >= 0)
    {
      // The selected row is stored as-is, because list rows match sort list indices one to one.
      CSortFilertDefs.SetFilterPropertyCategory(filterList.GetSelectedID());
    }

    filterList.callbackDestroyFunc = () =>
    {
      CUIScreenMask.Pop();
    };
    filterList.DestroyUIParts();
    filterList = null;
  }


  //------------------------------------------------------------------------------
  // プロパティ種別チェック
  //------------------------------------------------------------------------------
  private void CheckPropertyCategory()
  {
    // Flips the NOT flag; UpdateFilterPropertyCategory then shows the new state on sprSprCheck.
    CSortFilertDefs.SetFilterPropertyCategoryNotFlag(!CSortFilertDefs.GetFilterPropertyCategoryNotFlag());
  }


  //------------------------------------------------------------------------------
  // パーツ類の値を一旦保存
  //------------------------------------------------------------------------------
  private void StoreSortFilterSetting()
  {
    sortFilterSetting.orderType = CSortFilertDefs.GetOrderType();
    sortFilterSetting.orderCom = CSortFilertDefs.GetOrderCom();
    // filterParam is a new object rather than a read from CSortFilertDefs, so
    // RestoreSortFilterSetting writes back, for every filter, whatever a newly constructed
    // CFilterParam holds.
    sortFilterSetting.filterParam = new CSortFilertDefs.CFilterParam();     // ここでは未設定でOK
  }


  //------------------------------------------------------------------------------
  // パーツ類の値を元に戻す(キャンセル時に行う)
  //------------------------------------------------------------------------------
  private void RestoreSortFilterSetting()
  {
    CSortFilertDefs.SetOrderType(sortFilterSetting.orderType);
    CSortFilertDefs.SetOrderCom(sortFilterSetting.orderCom);
    CSortFilertDefs.SetFilterKind(sortFilterSetting.filterParam.filterKindFlag);
    CSortFilertDefs.SetFilterEquipCharacterID(sortFilterSetting.filterParam.filterEquipCharacterID);
    CSortFilertDefs.SetFilterItemRank(sortFilterSetting.filterParam.filterItemRank);
    CSortFilertDefs.SetFilterPropertyCategory(sortFilterSetting.filterParam.filterPropertyCategory);
    CSortFilertDefs.SetFilterPropertyCategoryNotFlag(sortFilterSetting.filterParam.isFilterPropertyCategoryNotFlag); // チェックのフィルタ設定を戻す

    // 「ソート順」、「順番」は逆順にしないと戻らない気がするので
    // 各ダイアログ側でソートされないことを加味し
    // 処理終了後、順番に再度呼ぶ
    if (sortFunc != null)
    {
      sortFunc(CSortFilertDefs.ORDER_TYPE.NUM, CSortFilertDefs.ORDER_COM.NUM, SORT_OPT.NONE);
    }

    if (sortFunc != null)
    {
      sortFunc(CSortFilertDefs.GetOrderType(), CSortFilertDefs.GetOrderCom(), SORT_OPT.NONE);
    }

    // パーツ類を更新
    UpdateOrderTypeButtons();
    // The redraw comes after the restore, so every control reflects the written-back values.
    UpdateOrderComButtons();

    UpdateFilterKind();
    UpdateFilterEquipChara();
    UpdateFilterItemRank();
    UpdateFilterPropertyCategory();
  }
}
