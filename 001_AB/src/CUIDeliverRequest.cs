/*
 * Fills one delivery-request panel from game data. Create takes a Description holding an id and
 * looks up the customer-available record for it. From that record it follows the chain to fixed
 * customer, deliver, item, character and reward data, and writes the results into named children
 * of uiParts. Whether the request is achievable sets the deliver button's command, state and
 * touch. When the request is not achievable, it also decides whether a mix marker is scanned for.
 * UpdateLimitTime needs the label cached in InitSub and the record set in Create, and can be
 * called again later to refresh the countdown.
 */
using UnityEngine;

public class CUIDeliverRequest : CUIParts {
  /// <summary>
  /// Chainable holder: DeriverId stores the id and returns the same instance. If it is never
  /// called, the -1 default goes straight into Create's lookup.
  /// </summary>
  public class Description {
    public int deriverId = -1;

    public Description DeriverId(int id) {
      deriverId = id;
      return this;
    }
  }

  /// <summary>
  /// Create passes DELIVER or NO_DELIVER as the button's user id, depending on achievability.
  /// </summary>
  public enum COMMAND {
    CANCEL = -1,
    NO_DELIVER = 0,
    DELIVER = 1,
  }

  /// <summary>
  /// Indexes into uiPartsList; DELIVER_BUTTON is the element that carries the
  /// CUIMenuButtonController.
  /// </summary>
  enum PARTS {
    DELIVER_MAIN = 0,
    DELIVER_BUTTON = 1,
  }

  int deriverId;
  CCustomerAvailableData customerAvailableData;
  UILabel lblLblLimitTime;

  public CUIDeliverRequest() {
  }

  public override void OnClick(int userId) {
  }

  /// <summary>
  /// Caches the limit-time label once, so repeated UpdateLimitTime calls skip the hierarchy search.
  /// </summary>
  public override void InitSub() {
    base.InitSub();
    lblLblLimitTime = uiParts.transform.FindChild("LblLimitTime").GetComponent<UILabel>();
  }

  public override void ExecuteAnimIn() {
    SetAnimationSlideRight(true, uiParts);
  }

  public override void ExecuteAnimOut() {
    SetAnimationSlideRight(false, uiParts);
  }

  /// <summary>
  /// Setter only, and it reaches only the deliver button. Assigning it after Create overrides the
  /// touch state that Create derived from achievability.
  /// </summary>
  public override bool enableTouch {
    set {
      var btnCtrl = uiPartsList[(int)PARTS.DELIVER_BUTTON].GetComponent<CUIMenuButtonController>();
      btnCtrl.SetEnableTouch(value);
    }
  }


  public void Create(Description description) {
    deriverId = description.deriverId;

    customerAvailableData = CGameData.GetCustomerAvailableData(deriverId);

    CFixedCustomerData fixedCustomerData = CGameData.GetFixedCustomerData(customerAvailableData.GetCustomerID());
    int characterID = fixedCustomerData.characterID;
    // A customer without a valid character is drawn with face 10, and the friendship widgets
    // are hidden so no friendship value is shown for it.
    bool invalidCharacterID = !CGameData.IsCharacterIDValid(characterID);
    if( invalidCharacterID ) {
      characterID = (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.ESTI;
    }

    // The deliver data, keyed by the same record, supplies the requested item, count, property and
    // quality, plus the reward category, id and number used below.
    CFixedDeliverData fixedDeliverData = CGameData.GetFixedDeliverData(customerAvailableData.GetDeliverID());

    CFixedItemData fixedRequestedItemData = CGameData.GetFixedItemData(fixedDeliverData.requestedItemID);

    // Both character lookups use the possibly replaced characterID, so an invalid customer reads
    // the fallback's friendship data even though those widgets are hidden.
    CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(characterID);
    CCharacterData characterData = CGameData.GetCharacterData(characterID);

    uiParts.transform.FindChild("SprFriendshipBase").gameObject.SetActive(!invalidCharacterID);
    uiParts.transform.FindChild("LblFriendship").gameObject.SetActive(!invalidCharacterID);
    uiParts.transform.FindChild("LblFriendshipNum").gameObject.SetActive(!invalidCharacterID);

    // newCharacterID only chooses the face texture; the friendship data above keeps using
    // characterID.
    int newCharacterID = characterID;
    // Either heroine ID is drawn by the player's sex: 0 gives HOM and FEMALE gives
    // DUMMY_1 (HOM female). Any other value warns and keeps the customer's own ID.
    if(characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.HOM || characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.DUMMY_1) {
      if( (int)CGameData.GetEventData().GetHomSex() == 0 ) {
        newCharacterID = (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.HOM;
      } else if( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.FEMALE ) {
        newCharacterID = (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.DUMMY_1;
      } else {
        Global.Warn();
      }
    }

    GameObject faceObject = uiParts.transform.FindChild("StlChara").gameObject;
    faceObject.SetActive(true);
    UITexture faceTexture = faceObject.GetComponent<UITexture>();
    CSingleton<CUICharaStlManager>.Instance.SetupTexture(
      faceTexture,
      CUICharaStlManager.CALL_TYPE.FACE_352x334,
      newCharacterID
      );

    UILabel lblFriendshipNum = uiParts.transform.FindChild("LblFriendshipNum").GetComponent<UILabel>();
    lblFriendshipNum.text = characterData.GetCompanionship().ToString();
    // The number turns red only at the cap: companionship 100 with maxFriendship 100 gives
    // NormalRed, and 99 gives Normal.
    lblFriendshipNum.color = (characterData.GetCompanionship() == fixedCharacterData.maxFriendship) ? FontColor.NormalRed : FontColor.Normal;

    UITexture stlItemTexture = uiParts.transform.FindChild("StlItem").GetComponent<UITexture>();
    CSingleton<CUIItemStlManager>.Instance.SetupTexture(stlItemTexture, fixedRequestedItemData.stillID);
    GameObject effectObject = uiParts.transform.FindChild("SprEffect").gameObject;
    effectObject.SetActive(fixedRequestedItemData.extraFlag);

    GameObject derivedEffectObject = uiParts.transform.FindChild("SprEffectB").gameObject;
    derivedEffectObject.SetActive(CGameData.IsDerivedItem(fixedDeliverData.requestedItemID));

    UILabel lblItemNameNum = uiParts.transform.FindChild("LblItemNameNum").GetComponent<UILabel>();
    // The name and count are joined with a literal x, e.g. name Herb and count 3 give "Herbx3".
    lblItemNameNum.text = fixedRequestedItemData.name + "x" + fixedDeliverData.RequestedNumber;

    UILabel lblPropertyEffect = uiParts.transform.FindChild("LblPropertyEffect").GetComponent<UILabel>();
    // A property ID of 0 or below means no property is required, and the fixed placeholder text is
    // shown instead of a name.
    if (fixedDeliverData.requestedPropertyID > 0) {
      var fixedPropertyData = CGameData.GetFixedPropertyData(fixedDeliverData.requestedPropertyID);
      lblPropertyEffect.text = fixedPropertyData.name;
    } else {
      lblPropertyEffect.text = "なし";
    }

    UILabel lblQualityNum = uiParts.transform.FindChild("LblQualityNum").GetComponent<UILabel>();
    // A quality of 0 or below shows the no-condition text; 50 shows "50" followed by the fixed
    // suffix.
    if (fixedDeliverData.requestedQuality > 0) {
      lblQualityNum.text = fixedDeliverData.requestedQuality + "以上";
    } else {
      lblQualityNum.text = "条件なし";
    }

    // Runs here because customerAvailableData was just assigned and UpdateLimitTime reads it.
    UpdateLimitTime();

    // Each branch below activates exactly one of these three reward groups and hides the other
    // two.
    var moneyObject = uiParts.transform.FindChild("RewardMoney").gameObject;
    var itemObject = uiParts.transform.FindChild("RewardItem").gameObject;
    var ticketObject = uiParts.transform.FindChild("RewardTicket").gameObject;
    if (fixedDeliverData.rewardCategory == CGameData.REWARD_CATEGORY.ITEM) {
      moneyObject.SetActive(false);
      itemObject.SetActive(true);
      ticketObject.SetActive(false);

      CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData(fixedDeliverData.rewardID);
      int rewardItemID = fixedRewardData.regularItemID;
      CFixedItemData fixedItemData = CGameData.GetFixedItemData(rewardItemID);

      UITexture stlRewardItemTexture = itemObject.transform.FindChild("StlItem").GetComponent<UITexture>();
      CSingleton<CUIItemStlManager>.Instance.SetupTexture(stlRewardItemTexture, fixedItemData.stillID);
      GameObject rewardItemEffectObject = itemObject.transform.FindChild("SprEffect").gameObject;
      rewardItemEffectObject.SetActive(fixedItemData.extraFlag);

      GameObject rewardItemDerivedEffectObject = itemObject.transform.FindChild("SprEffectB").gameObject;
      rewardItemDerivedEffectObject.SetActive(CGameData.IsDerivedItem(rewardItemID));

      UISprite sprRewardRankBG = itemObject.transform.FindChild("SprItemRank").GetComponent<UISprite>();
      // The rank is padded to two digits, so rank 3 selects sprite "90_mrk_rank_item_03".
      sprRewardRankBG.spriteName = "90_mrk_rank_item_" + fixedItemData.rank.ToString("00");

      UILabel lblRewardItemName = itemObject.transform.FindChild("LblItemName").GetComponent<UILabel>();
      lblRewardItemName.text = fixedItemData.name;

      // 追加効果がまだ抽選で決まっていないので表示しない
      UILabel lblRewardPropertyEffectName = itemObject.transform.FindChild("LblPropertyName").GetComponent<UILabel>();
      lblRewardPropertyEffectName.text = "なし";
      // For partner-character items the property label is hidden and the name text blanked.
      bool isPC = fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
      itemObject.transform.FindChild("LblProperty").gameObject.SetActive(!isPC);
      if(isPC)
        lblRewardPropertyEffectName.text = string.Empty;

      // 品質から決定
      if(fixedRewardData.property > 0) {
        var fixedQualityData = CGameData.GetFixedQualityData( fixedRewardData.property );
        if(fixedQualityData!=null) {
          if(fixedQualityData.arrayProbability[0] == 10000) {
            //確定で効果が決まる
            var fixedPropertyData = CGameData.GetFixedPropertyData( fixedQualityData.arrayPropertyID[0] );
            if(fixedPropertyData != null) {
              lblRewardPropertyEffectName.text = fixedPropertyData.name;
            }
          } else if(fixedQualityData.arrayProbability[0]>0) {
            //ランダム
            lblRewardPropertyEffectName.text = CMessageManager.GetMessage( MSG_ID.MENU_DELIVER_PROPERTY_RANDOM, FONT_COLOR.NONE, true );
          }
        }
      } else {
        //ランダム
        if( fixedItemData.arrayPropertyProbability[0]>0 ) {
          lblRewardPropertyEffectName.text = CMessageManager.GetMessage( MSG_ID.MENU_DELIVER_PROPERTY_RANDOM, FONT_COLOR.NONE, true );
        }
      }
    }
    else if (fixedDeliverData.rewardCategory == CGameData.REWARD_CATEGORY.LOTTRY_TICKET || fixedDeliverData.rewardCategory == CGameData.REWARD_CATEGORY.LP_TICKET) {
      // チケタイプ決定
      moneyObject.SetActive(false);
      itemObject.SetActive(false);
      ticketObject.SetActive(true);

      UISprite sprTicketType = ticketObject.transform.FindChild("SprIcon").GetComponent<UISprite>();
      UILabel lblTicketNum = ticketObject.transform.FindChild("TicketNum").GetComponent<UILabel>();
      UILabel lblTicketName = ticketObject.transform.FindChild("TicketName").GetComponent<UILabel>();

      if (fixedDeliverData.rewardCategory == CGameData.REWARD_CATEGORY.LOTTRY_TICKET) {
        sprTicketType.spriteName = "90_icon_tktgacha_l";
        lblTicketName.text = "ガチャチケット";
      }
      else if (fixedDeliverData.rewardCategory == CGameData.REWARD_CATEGORY.LP_TICKET) {
        sprTicketType.spriteName = "90_icon_tktlp_l";
        lblTicketName.text = "ＬＰチケット";
      }
      else {
        Global.Warn();
      }

      // The ticket count comes from rewardNumber, the same field the money branch shows.
      lblTicketNum.text = fixedDeliverData.rewardNumber.ToString();
    }
    else {
      // Every other category lands here. MONEY, GEM and GP each pick an icon, while an unknown
      // category only warns, and the group and number are still shown.
      moneyObject.SetActive(true);
      itemObject.SetActive(false);
      ticketObject.SetActive(false);

      UISprite sprRewardIcon = moneyObject.transform.FindChild("SprIcon").GetComponent<UISprite>();
      UILabel lblRewardMoneyNum = moneyObject.transform.FindChild("LblMoneyNum").GetComponent<UILabel>();

      if (fixedDeliverData.rewardCategory == CGameData.REWARD_CATEGORY.MONEY) {
        sprRewardIcon.spriteName = "10_icon_reward_money";
      }
      else if (fixedDeliverData.rewardCategory == CGameData.REWARD_CATEGORY.GEM) {
        sprRewardIcon.spriteName = "10_icon_reward_diamond";
      }
      else if (fixedDeliverData.rewardCategory == CGameData.REWARD_CATEGORY.GP) {
        sprRewardIcon.spriteName = "10_icon_reward_gp";
      }
      else {
        Global.Warn();
      }
      lblRewardMoneyNum.text = fixedDeliverData.rewardNumber.ToString();
    }

    // 条件達成済みかどうか
    bool isAchievableCustomerAvailableData = CGameData.IsAchievableCustomerAvailableData(customerAvailableData);

    GameObject mixObject = uiParts.transform.FindChild("SprEnableMix").gameObject;
    UISprite mixSprite = mixObject.GetComponent<UISprite>();
    // Hidden first, so the marker appears only if the scan below sets it.
    mixObject.SetActive(false);
    if(!isAchievableCustomerAvailableData) {
      // 納品チェック完了前の場合はエフェクト表示チェック
      int itemId = fixedDeliverData.requestedItemID;
      int recipeNum = CGameData.GetFixedRecipeDataNum();
      // Recipes are scanned in index order, and the first one that makes the requested item
      // decides the outcome; the loop then breaks. A missing or not-unlocked recipe book ends the
      // scan with no marker. Otherwise the index i is checked with CMix, and makeable shows one
      // sprite, in-pot shows the other. Null recipes are skipped with a warning.
      for(int i=0;i<recipeNum;i++) {
        CFixedRecipeData recipe = CGameData.GetFixedRecipeData(i);
        if(recipe == null) {
          Global.Warn();
          continue;
        }
        if(recipe.itemID!=itemId) {
          continue;
        }
        CRecipeBookData book = CGameData.GetRecipeBookData(recipe.bookID);
        if(book == null) {
          Global.Warn();
          break;
        }
        if(book.GetState() != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED) {
          break;
        }

        if( MIX.CMix.IsEnableMake(i) ) {
          mixSprite.spriteName = "10_mrk_chougou";
          mixObject.SetActive(true);
        } else {
          if( MIX.CMix.IsInPot(i) ) {
            mixSprite.spriteName = "10_mrk_chougouchuu";
            mixObject.SetActive(true);
          }
        }
        break;
      }
    }

    // ボタン
    UIAtlas atlasBtnChara = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMEdit");
    var deliverBtnCtrl = uiPartsList[(int)PARTS.DELIVER_BUTTON].GetComponent<CUIMenuButtonController>();

    // State and touch both follow achievability, so a non-achievable button is drawn disabled and
    // also ignores touch.
    deliverBtnCtrl.SetPosition(360f, 100f);
    deliverBtnCtrl.SetSize(300f, 144f);
    deliverBtnCtrl.SetPartsUserId(CUIManager.UI_PARTS_ID.DELIVER_REQUEST, isAchievableCustomerAvailableData?(int)COMMAND.DELIVER:(int)COMMAND.NO_DELIVER);
    deliverBtnCtrl.SetActiveBaseSprite(true);
    deliverBtnCtrl.SetBaseSprite(atlasBtnChara, "10_btn_nouhin_0", UISprite.Type.Simple);
    deliverBtnCtrl.SetBatchNum(0);
    deliverBtnCtrl.SetState(isAchievableCustomerAvailableData?CUIMenuButtonController.STATE.NORMAL:CUIMenuButtonController.STATE.DISABLE);
    deliverBtnCtrl.SetEnableTouch(isAchievableCustomerAvailableData);
    deliverBtnCtrl.AdjustDepthWidget( 9 );
  }

  /// <summary>
  /// Shows only the largest non-zero unit: 1 day 5 hours gives days 1; 0 days 3 h 20 m gives hours
  /// 3; 45 s gives seconds 45. An exact zero span shows 0 seconds, and negative ticks show the dash
  /// placeholder.
  /// </summary>
  public void UpdateLimitTime() {
    System.TimeSpan lestTimeSpan = CGameData.GetRemainTimeSpanCustomerAvailableData(customerAvailableData);

    if(lestTimeSpan.Ticks<0L) {
      lblLblLimitTime.text = "ーー";
    } else if(lestTimeSpan.Days>0) {
      lblLblLimitTime.text = "残り" + lestTimeSpan.Days + "日";
    } else if(lestTimeSpan.Hours>0) {
      lblLblLimitTime.text = "残り" + lestTimeSpan.Hours + "時間";
    } else if(lestTimeSpan.Minutes>0) {
      lblLblLimitTime.text = "残り" + lestTimeSpan.Minutes + "分";
    } else {
      lblLblLimitTime.text = "残り" + lestTimeSpan.Seconds + "秒";
    }
  }
}
