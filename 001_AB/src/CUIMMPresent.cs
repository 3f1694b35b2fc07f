/*
 * Builds the present box panel: a header with a return button, an all-receive button, and one
 * scrollable row per present in the game data. Each row turns on the icon for its reward type,
 * shows a name with the amount, a comment and the time left, and gives its receive button the
 * present's list index as user ID. CMMPresentScene passes a Description when creating it and
 * switches on the header exit animation before destroying it.
 */
using UnityEngine;
using System.Collections.Generic;
using Mix;

public class CUIMMPresent : CUIListRootV_Panel
{
  /// <summary>
  /// Values used as indices into uiPartsList to reach the list, header, info area and all-receive
  /// button.
  /// </summary>
  private enum PARTS : int
  {
    LIST = 0,
    HEADER,
    PRESENT_INFO,
    ALL_RECEIPT,
    NUM,
  };

	/// <summary>
	/// When true, ExecuteAnimOut also animates the header out. It stays false unless the owner
	/// calls SetAnimation.
	/// </summary>
	bool m_bAnimation = false;

	public void SetAnimation( bool b)
	{
		m_bAnimation = b;
	}
	
  public CUIMMPresent()
  {
  }

  // ボタン押されたとき
  public override void OnClick(int userId)
  {
  }

  // アニメーションイン
  public override void ExecuteAnimIn()
  {
    base.ExecuteAnimIn();
  }

  // アニメーションアウト
  public override void ExecuteAnimOut()
  {
	  if ( m_bAnimation){
	    CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
	    header.ExecuteAnimOut();
		}
    SetAnimationSlideRight(false, new GameObject[] { uiPartsList[(int)PARTS.PRESENT_INFO] });
    SetAnimationSlideRight(false, new GameObject[] { uiPartsList[(int)PARTS.LIST] });
    base.ExecuteAnimOut();
  }

  // 初期化
  public override void InitSub()
  {
    base.InitSub();
  }

  public class Description
  {
    /// <summary>
    /// True only on the first build. When false, the header's automatic intro animation is turned
    /// off, so rebuilding after a receive does not replay it.
    /// </summary>
    public bool m_bAnime = false;
    public Description(bool bAnime)
    {
      m_bAnime = bAnime;
    }
  };

  public void Create(Description description)
  {
    CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
    CUIMainHeader.Description description1 = null;
    if (description.m_bAnime)
    {
       // The header's return button sends the scene's RETURN ID, the same ID the back key handler
       // raises.
       description1 = new CUIMainHeader.Description("12_caption_00").AddReturn(CUIManager.UI_PARTS_ID.MM_PRESENT, (int)CMMPresentScene.USER_ID.RETURN).SetPosition(new Vector3(0, 594 , 0));
    }
    else
    {
      description1 = new CUIMainHeader.Description("12_caption_00").AddReturn(CUIManager.UI_PARTS_ID.MM_PRESENT, (int)CMMPresentScene.USER_ID.RETURN).SetPosition(new Vector3(0, 594 , 0)).DisableAutoAnimIn();
    }
    header.Create(description1);

    UIAtlas atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMPresent");

    CUIMenuButtonController listMenu = uiPartsList[(int)PARTS.ALL_RECEIPT].GetComponent<CUIMenuButtonController>();
    // The all-receive button is placed in the info area and sends ALL_RECEIPT to the scene.
    listMenu.SetParent(uiPartsList[(int)PARTS.PRESENT_INFO]);
    listMenu.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_PRESENT, (int)CMMPresentScene.USER_ID.ALL_RECEIPT);
    listMenu.SetSize(300f, 144f);
    listMenu.AdjustDepthWidget(2);
    listMenu.SetBaseSprite(atlas, "12_btn_ikkatstu_0", UISprite.Type.Simple);
    listMenu.SetPosition(359, -568);
    listMenu.clickSE = SE_ID.DECIDE;

    CreateList();
  }

  void CreateList()
  {
    List<GameObject> objList = new List<GameObject>();
    GameObject presentListPrefab = Resources.Load("UI/MainMenu/Present/PresentList") as GameObject;
    // One row per present. The row's receive button gets index i, so rows must follow the same
    // order as CGameData's present data, which the scene indexes with that value.
    for (int i = 0; i < CGameData.GetPresentDataNum(); i++)
    {
      GameObject obj = Instantiate(presentListPrefab) as GameObject;
      CUIUtl.ChangeLayerAllChildren(obj, "UINormal");
      // 種類を変えていく
      GameObject TypeCall = obj.transform.FindChild("Type_Call").gameObject;
      GameObject TypeGem = obj.transform.FindChild("Type_Gem").gameObject;
      GameObject TypeGp = obj.transform.FindChild("Type_GP").gameObject;
      GameObject TypeItem = obj.transform.FindChild("Type_Item").gameObject;
      GameObject TypeLottryTicket = obj.transform.FindChild("Type_Lottery_Ticket").gameObject;
      GameObject TypeLpTicket = obj.transform.FindChild("Type_LP_Ticket").gameObject;
      GameObject TypeQp = obj.transform.FindChild("Type_QP").gameObject;
      GameObject TypePp = obj.transform.FindChild("Type_PP").gameObject;

      // Every type icon is hidden first and at most one is turned on below. An unknown category
      // leaves no icon and an empty name.
      TypeCall.SetActive(false);
      TypeGem.SetActive(false);
      TypeGp.SetActive(false);
      TypeItem.SetActive(false);
      TypeLottryTicket.SetActive(false);
      TypeLpTicket.SetActive(false);
      TypeQp.SetActive(false);
      TypePp.SetActive(false);

      // 種類、個数のセット
      CPresentData present = CGameData.GetPresentData(i);
      string name = string.Empty;
      switch ((CGameData.REWARD_CATEGORY)present.GetRewardType())
      {
        case CGameData.REWARD_CATEGORY.ITEM:
          CFixedRewardData fixedReward = CGameData.GetFixedRewardData((int)present.GetItemTable());
          Debug.Log("アイテムテーブル番号：" + present.GetItemTable());
          Global.Assert(fixedReward != null, "アイテムテーブルデータがありません");
          // If the fixed reward is missing or its regular item ID is not positive, the row keeps
          // no icon and an empty name.
          if(fixedReward != null)
          {
            Global.Assert(0 < fixedReward.regularItemID);
            if (0 < fixedReward.regularItemID)
            {
              TypeItem.SetActive(true);
              MIX.CMix.SetItemStill_ItemID(TypeItem, (ushort)fixedReward.regularItemID);
              name = CGameData.GetFixedItemData((int)fixedReward.regularItemID).name;
              name += "　" + present.GetAmmount().ToString() + "個";
            }
          }
          break;
        case CGameData.REWARD_CATEGORY.MONEY:
          TypeCall.SetActive(true);
          name = present.GetAmmount().ToString() + "コール";
          break;
        case CGameData.REWARD_CATEGORY.GP:
          TypeGp.SetActive(true);
          name = present.GetAmmount().ToString() + "GP";
          break;
        case CGameData.REWARD_CATEGORY.GEM:
          TypeGem.SetActive(true);
          name = "ジェム　" + present.GetAmmount().ToString() + "個";
          break;
        case CGameData.REWARD_CATEGORY.LOTTRY_TICKET:
          TypeLottryTicket.SetActive(true);
          name = "ガチャチケット　" + present.GetAmmount().ToString() + "枚";
          break;
        case CGameData.REWARD_CATEGORY.LP_TICKET:
          TypeLpTicket.SetActive(true);
          name = "LPチケット　" + present.GetAmmount().ToString() + "枚";
          break;
        case CGameData.REWARD_CATEGORY.QP:
          TypeQp.SetActive(true);
          name = present.GetAmmount().ToString() + "QP";
          break;
        case CGameData.REWARD_CATEGORY.PP:
          TypePp.SetActive(true);
          name = present.GetAmmount().ToString() + "PP";
          break;
        default:
          break;
      }
      obj.transform.FindChild("Name").GetComponent<UILabel>().text = name;
      obj.transform.FindChild("Num").GetComponent<UILabel>().text = string.Empty;
      obj.transform.FindChild("Comment").GetComponent<UILabel>().text = present.GetComment();

      // 期限の設定
      if(0 < present.GetRestTime() )
      {
        System.TimeSpan timeSpan = new System.TimeSpan(0,0,(int)present.GetRestTime());
        string str;
        if (0 < timeSpan.Days)
        {
          str = timeSpan.Days.ToString();
          str += "日";
        }
        else if(0 < timeSpan.Hours)
        {
          str = timeSpan.Hours.ToString();
          str += "時間";
        }
        else
        {
          str = timeSpan.Minutes.ToString();
          str += "分";
        }
        obj.transform.FindChild("LabelTime").GetComponent<UILabel>().text = str;
      }
      else
      {
        obj.transform.FindChild("LabelTime").gameObject.SetActive(false);
        obj.transform.FindChild("base_time").gameObject.SetActive(false);
        obj.transform.FindChild("label_ato").gameObject.SetActive(false);
      }

      // 受け取りボタンのユーザIDを設定
      obj.transform.FindChild("ReceiptBtn").GetComponent<CUIOnClick>().userId = i;
      obj.transform.FindChild("ReceiptBtn").GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.DECIDE;

      
      objList.Add(obj);
    }

    // One item per line makes a single-column vertical list, with 10 of padding between rows.
    CUIListRootV_Panel.Description desc = new CUIListRootV_Panel.Description(objList).
                                            Position(0,0).
                                            Size(896, 906).
                                            ItemPadding(0, 10).
                                            MaxPerLine(1);
    Create(desc);
    CUIUtl.AdjustDepthWidget(scrollbar, 3);

    // The list and info area slide in once the list is built.
    SetAnimationSlideRight(true, new GameObject[] { uiPartsList[(int)PARTS.LIST] });
    SetAnimationSlideRight(true, new GameObject[] { uiPartsList[(int)PARTS.PRESENT_INFO] });
  }
}
