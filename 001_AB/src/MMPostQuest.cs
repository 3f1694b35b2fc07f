/*
 * Two result panels shown after a quest, both built on CUIParts. InitSub looks up their labels by
 * child name under uiParts, Create fills them from CGameData and plays a slide-in sound, and
 * ExecuteAnimIn/Out slide the whole panel. The labels InitSub looks up must exist before Create
 * writes to them. The first panel lists quest points by source with a total. The second lists hunt
 * points, compares them with the previous best in CPostQuest to show a new-record marker, and can
 * open a detail window describing a reward through BonusWindow.
 */
using UnityEngine;

public class CUIMMPostQuestLevelupQuestPoint : CUIParts
{
	private UILabel lblLblQuestName;
	private UILabel lblLblDefeatPointNum;
	private UILabel lblLblTreasurePointNum;
	private UILabel lblLblGatherPointNum;
	private UILabel lblLblTurnPointNum;
	private UILabel lblLblTotalPointNum;

	private CPostQuest postQuest;

	public class Description
	{
		public CPostQuest postQuest;

		public Description(CPostQuest postQuest)
		{
			this.postQuest = postQuest;
		}
	}

	/// <summary>
	/// Taps on this panel do nothing here.
	/// </summary>
	public override void OnClick(int userID)
	{
	}

	public override void InitSub()
	{
		Transform ctLeftSide = this.uiParts.transform;
		this.lblLblQuestName = ctLeftSide.FindChild("LblQuestName").GetComponent<UILabel>();
		this.lblLblDefeatPointNum = ctLeftSide.FindChild("LblDefeatPointNum").GetComponent<UILabel>();
		this.lblLblTreasurePointNum = ctLeftSide.FindChild("LblTreasurePointNum").GetComponent<UILabel>();
		this.lblLblGatherPointNum = ctLeftSide.FindChild("LblGatherPointNum").GetComponent<UILabel>();
		this.lblLblTurnPointNum = ctLeftSide.FindChild("LblTurnPointNum").GetComponent<UILabel>();
		this.lblLblTotalPointNum = ctLeftSide.FindChild("LblTotalPointNum").GetComponent<UILabel>();
	}

	override protected void DestroySub()
	{
		base.DestroySub();
	}

	override public void ExecuteAnimIn()
	{
		SetAnimationSlideRight(true, new GameObject[] { uiParts, });
	}

	override public void ExecuteAnimOut()
	{
		SetAnimationSlideRight(false, new GameObject[] { uiParts, });
	}

	public virtual void Create(Description description)
	{
		this.postQuest = description.postQuest;

		this.lblLblQuestName.text = CGameData.GetFixedQuestData(CGameData.GetSelectedQuestID()).name;
		// When IsAddQP is false, every row, including the total, shows 0 through the same message
		// format.
		if (CGameData.IsAddQP())
		{
			// Each row pairs one SetNumber call with the GetMessage that follows it, so the pair
			// has to stay together and in this order.
			CMessageManager.SetNumber(CGameData.GetQuestBootyDefeatQPPoint(), 0, 0);
			this.lblLblDefeatPointNum.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_RESULT_QP, FONT_COLOR.NONE, true);
			// The treasure row combines normal and high treasure points into one figure.
			CMessageManager.SetNumber(CGameData.GetQuestBootyTreasurePoint() + CGameData.GetQuestBootyHighTreasurePoint(), 0, 0);
			this.lblLblTreasurePointNum.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_RESULT_QP, FONT_COLOR.NONE, true);
			CMessageManager.SetNumber(CGameData.GetQuestBootyGatherPoint(), 0, 0);
			this.lblLblGatherPointNum.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_RESULT_QP, FONT_COLOR.NONE, true);
			CMessageManager.SetNumber(CGameData.GetQuestBootyTurnPoint(), 0, 0);
			this.lblLblTurnPointNum.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_RESULT_QP, FONT_COLOR.NONE, true);
			// For example, defeat 10, gather 2, turn 4, treasure 5 and high treasure 3 give a
			// total of 24.
			int sum = CGameData.GetQuestBootyDefeatQPPoint() + CGameData.GetQuestBootyGatherPoint() + CGameData.GetQuestBootyTurnPoint() + CGameData.GetQuestBootyTreasurePoint() + CGameData.GetQuestBootyHighTreasurePoint();
			CMessageManager.SetNumber(sum, 0, 0);
			this.lblLblTotalPointNum.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_RESULT_QP, FONT_COLOR.NONE, true);
		}
		else
		{
			int none = 0;
			CMessageManager.SetNumber(none, 0, 0);
			this.lblLblDefeatPointNum.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_RESULT_QP, FONT_COLOR.NONE, true);
			CMessageManager.SetNumber(none, 0, 0);
			this.lblLblTreasurePointNum.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_RESULT_QP, FONT_COLOR.NONE, true);
			CMessageManager.SetNumber(none, 0, 0);
			this.lblLblGatherPointNum.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_RESULT_QP, FONT_COLOR.NONE, true);
			CMessageManager.SetNumber(none, 0, 0);
			this.lblLblTurnPointNum.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_RESULT_QP, FONT_COLOR.NONE, true);
			CMessageManager.SetNumber(none, 0, 0);
			this.lblLblTotalPointNum.text = CMessageManager.GetMessage(MSG_ID.MENU_LVUPQUEST_RESULT_QP, FONT_COLOR.NONE, true);
		}

		// SE
		CSoundManager.Instance.PlaySE(SE_ID.SLIDE_IN);
	}

	override public bool enableTouch
	{
		set
		{
			// Touch is switched by enabling or disabling the panel's collider.
			this.uiParts.collider.enabled = value;
		}
	}

}

public class CUIMMPostQuestSubjugatePoint : CUIParts
{
	private UILabel lblLblQuestName;
	private UILabel lblLblDefeatPointNum;
	private UILabel lblLblDamagePointNum;
	private UILabel lblLblExistPointNum;
	private UILabel lblLblGetSubjugatePointNum;
	private UILabel lblLblTotalSubjugatePointNum;
	private GameObject goLblNewRecord;

	private GameObject goDetailWindow;
	private UILabel lblLblMsg;

	private CPostQuest postQuest;

	public class Description
	{
		public CPostQuest postQuest;

		public Description(CPostQuest postQuest)
		{
			this.postQuest = postQuest;
		}
	}

	public override void OnClick(int userID)
	{
	}

	public override void InitSub()
	{
		Transform ctLeftSide = this.uiParts.transform;
		this.lblLblQuestName = ctLeftSide.FindChild("LblQuestName").GetComponent<UILabel>();
		this.lblLblDefeatPointNum = ctLeftSide.FindChild("LblDefeatPointNum").GetComponent<UILabel>();
		this.lblLblDamagePointNum = ctLeftSide.FindChild("LblDamagePointNum").GetComponent<UILabel>();
		this.lblLblExistPointNum = ctLeftSide.FindChild("LblExistPointNum").GetComponent<UILabel>();
		this.lblLblGetSubjugatePointNum = ctLeftSide.FindChild("LblGetSubjugatePointNum").GetComponent<UILabel>();
		this.lblLblTotalSubjugatePointNum = ctLeftSide.FindChild("LblTotalSubjugatePointNum").GetComponent<UILabel>();
		// Shown by Create only when this quest's points beat the stored record.
		this.goLblNewRecord = ctLeftSide.FindChild("LblNewRecord").gameObject;
		
		Transform ctDetailWindow = ctLeftSide.FindChild("DetailWindow");
		this.goDetailWindow = ctDetailWindow.gameObject;
		this.lblLblMsg = ctDetailWindow.FindChild("LblMsg").GetComponent<UILabel>();
		// Cleared so the detail window shows nothing until BonusWindow writes into it.
		this.lblLblMsg.text = string.Empty;
		// 画面のタップは userId 0 で届く（プレハブの状態）
		uiParts.GetComponent<CUIOnClick>().userId = 0;
	}

	override protected void DestroySub()
	{
		base.DestroySub();
	}

	override public void ExecuteAnimIn()
	{
		SetAnimationSlideRight(true, new GameObject[] { uiParts, });
	}

	override public void ExecuteAnimOut()
	{
		SetAnimationSlideRight(false, new GameObject[] { uiParts, });
	}

	public virtual void Create(Description description)
	{
		this.postQuest = description.postQuest;

		this.lblLblQuestName.text = CGameData.GetFixedQuestData(CGameData.GetSelectedQuestID()).name;
		this.lblLblDefeatPointNum.text = CGameData.GetQuestBootyHuntPoint() + "pt";
		this.lblLblDamagePointNum.text = CGameData.GetQuestBootyDamagePoint() + "pt";
		this.lblLblExistPointNum.text = CGameData.GetQuestBootySurvivalPoint() + "pt";
		// The quest's total is the sum of the hunt, damage and survival points shown on the three
		// rows above.
		int sum = CGameData.GetQuestBootyHuntPoint() + CGameData.GetQuestBootyDamagePoint() + CGameData.GetQuestBootySurvivalPoint();
		this.lblLblGetSubjugatePointNum.text = sum + "pt";
		int old = 0;
		old = (int)this.postQuest.oldHuntRequestPoint;
		// This shows the larger of the new total and the old record: 120 against 100 shows 120pt
		// with the new-record label, and 100 against 100 shows 100pt without it, because the test
		// is strictly greater.
		this.lblLblTotalSubjugatePointNum.text = ((sum > old) ? sum : old) + "pt";
		goLblNewRecord.SetActive((sum > old));

		// SE
		CSoundManager.Instance.PlaySE(SE_ID.SLIDE_IN);
	}

	/// <summary>
	/// Returns true after filling and showing the detail window. A reward with a valid recipe book
	/// is described as that book; otherwise a valid prize code is described by its explanation
	/// text. Any missing data, or a reward with neither, warns and returns false without showing
	/// anything.
	/// </summary>
	public bool BonusWindow(int huntPointRewardID)
	{
		string message = "報酬を獲得";

		CFixedHuntPointRewardData fixedHuntPointRewardData = CGameData.GetFixedHuntPointRewardData(huntPointRewardID);
		if (fixedHuntPointRewardData == null)
		{
			Global.Warn();
			return false;
		}
		int thresholdPoint = fixedHuntPointRewardData.thresholdPoint;

		if (CGameData.IsRecipeBookIDValid(fixedHuntPointRewardData.recipeBookID))
		{
			CFixedRecipeBookData fixedRecipeBookData = CGameData.GetFixedRecipeBookData(fixedHuntPointRewardData.recipeBookID);
			if (fixedRecipeBookData == null)
			{
				Global.Warn();
				return false;
			}

			// The threshold point value and the recipe book's name are inserted into a fixed
			// multi-line message.
			message = string.Format("累計討伐ポイントが\n{0}ポイントを\n超えたため\nレシピ集「{1}」を獲得", thresholdPoint, fixedRecipeBookData.name);
		}
		else if (CGameData.IsPrizeCodeIDValid(fixedHuntPointRewardData.presentCodeID))
		{
			CFixedPrizeCodeData fixedPrizeCodeData = CGameData.GetFixedPrizeCodeData(fixedHuntPointRewardData.presentCodeID);
			if (fixedPrizeCodeData == null)
			{
				Global.Warn();
				return false;
			}

			// 景品のカテゴリがアイテムの時
			if (fixedPrizeCodeData.arrayRewardCategory[0] == CGameData.REWARD_CATEGORY.ITEM)
			{
				CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData(fixedPrizeCodeData.arrayRewardID[0]);
				if (fixedRewardData == null)
				{
					Global.Warn();
					return false;
				}
				CFixedItemData fixedItemData = CGameData.GetFixedItemData(fixedRewardData.regularItemID);
				if (fixedItemData == null)
				{
					Global.Warn();
					return false;
				}

				// 討伐ポイント
				CMessageManager.SetNumber(thresholdPoint, 0, 0);
				// アイテムの情報
				CMessageManager.SetItem((ushort)fixedRewardData.regularItemID, (ushort)0, (ushort)0);
				// 景品の説明
				message = CMessageManager.GetMessage(fixedPrizeCodeData.explanation, FONT_COLOR.NONE, true);
			}
			else
			{
				// 討伐ポイント
				CMessageManager.SetNumber(thresholdPoint, 0, 0);
				// 景品の説明
				message = CMessageManager.GetMessage(fixedPrizeCodeData.explanation, FONT_COLOR.NONE, true);
			}
		}
		else
		{
			Global.Warn();
			return false;
		}

		// メッセージとアニメーションの表示
		lblLblMsg.text = message;
		// The window is activated before it slides in so the animation has something visible to
		// move.
		goDetailWindow.SetActive(true);
		SetAnimationSlideRight(true, new GameObject[] { goDetailWindow, });
		// Passing true includes inactive children, so every widget in the window is forced fully
		// opaque.
		UIWidget[] uiWidgetArray = goDetailWindow.GetComponentsInChildren<UIWidget>(true);
		foreach (UIWidget uiWidget in uiWidgetArray)
		{
			uiWidget.alpha = 1.0f;
		}
		SetFinishedFuncAnimationIn();
		// The effect is placed at a fixed UI position below the centre of the screen.
		CSingleton<CEffectManager>.Instance.CreateEffectUI(EFFECT_ID.UI_GET_RARE_C_00, new Vector2(0, -468), false);

		// SE
		CSoundManager.Instance.PlaySE(SE_ID.DECIDE);

		return true;
	}

	override public bool enableTouch
	{
		set
		{
			// As in the other panel, touch is switched through the collider on uiParts.
			this.uiParts.collider.enabled = value;
		}
	}

}
