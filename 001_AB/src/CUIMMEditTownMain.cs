/*
 * Lays out the town main menu. InitSub places the left base sprite and the quest button from the
 * left screen edge and wires the info buttons. Create places the companionship and event request
 * buttons, disables the quest button during the tutorial, and adds UpdateMain to the surrogate's
 * update callbacks. Both side buttons need event flag 54; the event request button also needs
 * customers to be available or an unlocked customer tied to a recent delivery. UpdateMain hides
 * the subjugate info panel on every update, and OnClick does nothing.
 */
using System;
using UnityEngine;

public class CUIMMEditTownMain : CUIParts
{
	private enum PARTS
	{
		TOWN_MAIN,
		BTN_COMPANIONSHIP,
		BTN_QUEST,
		BTN_EVENT_REQUEST,
		SUBJUGATE_REQUEST_INFO,
		BTN_SUBJUGATE_REQUEST_BONUS_LIST,
		BTN_SUBJUGATE_REQUEST_RANKING,
		BTN_SUBJUGATE_REQUEST_HISTORY
	}

	public enum COMMAND
	{
		COMPANIONSHIP,
		QUEST,
		EVENT_REQUEST,
		SUBJUGATE_REQUEST_BONUS_LIST = 100,
		SUBJUGATE_REQUEST_RANKING,
		SUBJUGATE_REQUEST_HISTORY
	}

	public class Description
	{
		public bool isTutorial;

		public Description(bool isTutorial)
		{
			this.isTutorial = isTutorial;
		}
	}

	private bool isTutorial;

	public override void OnClick(int userId)
	{
	}

	public override void InitSub()
	{
		base.InitSub();
		// num3 is half the screen width after scaling; with width 1920 and factor 1 it is 960,
		// putting SprBaseL at -900 and the quest button at -840.
		float num = Global.MagnificationToStandardClamp();
		float num2 = Global.ScreenSize.x * num;
		float num3 = num2 * 0.5f;
		Transform transform = this.uiParts.transform.FindChild("SprBaseL");
		transform.SetLocalPosX(-num3 + 60f);
		CUIMenuButtonController component = this.uiPartsList[2].GetComponent<CUIMenuButtonController>();
		component.SetPosition(-num3 + 120f, -540f);
		component.SetSize(252f, 252f);
		component.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_TOWNMAIN, 1);
		component.AdjustDepthWidget(6);
		component.SetActiveBaseSprite(true);
		component.SetBaseSprite("02_btn_submenu_purplebase_0", UISprite.Type.Simple);
		component.SetActiveIconSprite(true);
		component.SetIconSprite("02_btn_submenu_quest_0", UISprite.Type.Simple);
		component.SetSizeIcon(220f, 188f);
		component.SetBatchNum(0);
		component.SetBatchEx(false);
		SubjugateRequestUtility.SetSubjugateRequestInfoBtn(this.uiPartsList[5], CUIManager.UI_PARTS_ID.MM_EDIT_TOWNMAIN, 100, false, this.uiPartsList[6], CUIManager.UI_PARTS_ID.MM_EDIT_TOWNMAIN, 101, false, this.uiPartsList[7], CUIManager.UI_PARTS_ID.MM_EDIT_TOWNMAIN, 102, false);
	}

	protected override void DestroySub()
	{
		base.DestroySub();
	}

	public override void ExecuteAnimIn()
	{
		base.SetAnimationFade(true, new GameObject[]
		{
			this.uiParts
		});
	}

	public override void ExecuteAnimOut()
	{
		base.SetAnimationFade(false, new GameObject[]
		{
			this.uiParts
		});
	}

	public virtual void Create(CUIMMEditTownMain.Description description)
	{
		this.isTutorial = description.isTutorial;
		float num = Global.MagnificationToStandardClamp();
		float num2 = Global.ScreenSize.x * num;
		float num3 = num2 * 0.5f;
		UIAtlas atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMEdit");
		CUIMenuButtonController component = this.uiPartsList[1].GetComponent<CUIMenuButtonController>();
		// With factor 1 this reduces to x 369. With width 2000 and factor 0.9, num3 is 900, giving
		// 900 - (1000 - 369) = 269.
		component.SetPosition(num3 - (Global.ScreenSize.x / 2f - 369f), -601f);
		component.SetSize(332f, 120f);
		component.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_TOWNMAIN, 0);
		component.SetActiveBaseSprite(true);
		component.SetBaseSprite(atlas, "10_btn_yukocheck_0", UISprite.Type.Simple);
		component.SetBatchNum(0);
		this.uiPartsList[1].SetActive(CGameData.GetEventData().GetFlag(54));
		component = this.uiPartsList[3].GetComponent<CUIMenuButtonController>();
		component.SetPosition(num3 - (Global.ScreenSize.x / 2f - 369f), -479f);
		component.SetSize(332f, 120f);
		component.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_TOWNMAIN, 2);
		component.SetActiveBaseSprite(true);
		component.SetBaseSprite(atlas, "10_btn_eventnouhin_0", UISprite.Type.Simple);
		component.SetBatchNum(0);
		this.UpdateEventRequestBtn();
		component = this.uiPartsList[2].GetComponent<CUIMenuButtonController>();
		// The tutorial both greys out the quest button and blocks touches on it.
		component.SetState((!this.isTutorial) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
		component.SetEnableTouch(!this.isTutorial);
		SubjugateRequestUtility.SetSubjugateRequestInfoNum(this.uiPartsList[4]);
		this.UpdateSubjugateRequestInfo();
		// UpdateMain is appended to any callbacks already registered, not put in their place.
		if (this.surrogate.callbackUpdateFunc == null)
		{
			this.surrogate.callbackUpdateFunc = new Action(this.UpdateMain);
		}
		else
		{
			this.surrogate.callbackUpdateFunc += new Action(this.UpdateMain);
		}
	}

	/// <summary>
	/// Checks the last three delivered event ids. For each valid id whose data exists and whose
	/// window holds the current time (start and end inclusive), it scans customers flagged for that
	/// event. A NONE unlock counts at once, and a QUEST unlock counts when that quest is cleared.
	/// Any other condition asserts and still counts. The first hit ends both loops.
	/// </summary>
	public void UpdateEventRequestBtn()
	{
		DateTime currentTime = CGameData.GetCurrentTime();
		bool flag = false;
		for (int i = 0; i < 3; i++)
		{
			int lastDeliverEventID = CGameData.GetPlayerData().GetLastDeliverEventID(i);
			if (CGameData.IsEventRequestIDValid(lastDeliverEventID))
			{
				CFixedEventRequestData fixedEventRequestData = CGameData.GetFixedEventRequestData(lastDeliverEventID);
				if (fixedEventRequestData != null)
				{
					if (STimeStamp.Parse(fixedEventRequestData.startTime) <= currentTime && currentTime <= STimeStamp.Parse(fixedEventRequestData.endTime))
					{
						for (int j = 0; j < CGameData.GetFixedEventCustomerDataNum(); j++)
						{
							if (CGameData.IsEventCustomerIDValid(j))
							{
								CFixedEventCustomerData fixedEventCustomerData = CGameData.GetFixedEventCustomerData(j);
								Global.Assert(fixedEventCustomerData != null);
								if (fixedEventCustomerData.flag)
								{
									if (fixedEventCustomerData.eventID == lastDeliverEventID)
									{
										if (fixedEventCustomerData.unlockCondition == CGameData.UNLOCK_CONDITION.NONE)
										{
											flag = true;
											break;
										}
										if (fixedEventCustomerData.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST)
										{
											CQuestData questData = CGameData.GetQuestData(fixedEventCustomerData.unlockConditionTargetValue);
											if (questData != null && questData.GetClearRank() >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED)
											{
												flag = true;
												break;
											}
											// An uncleared quest does not end the scan; later
											// customers for the event are still checked.
											continue;
										}
										else
										{
											Global.Assert(false);
											flag = true;
											break;
										}
									}
								}
							}
						}
						if (flag)
						{
							break;
						}
					}
				}
			}
		}
		// Flag 54 is required in every case; beyond that, one available customer or one hit from
		// the scan is enough.
		this.uiPartsList[3].SetActive((CGameData.GetNumEnableEventCustomerAvailableData() > 0 || flag) && CGameData.GetEventData().GetFlag(54));
	}

	private void UpdateMain()
	{
		this.UpdateSubjugateRequestInfo();
	}

	/// <summary>
	/// Deactivates panel 4 each time, so it stays hidden on every update even though Create filled
	/// it.
	/// </summary>
	private void UpdateSubjugateRequestInfo()
	{
		GameObject go = this.uiPartsList[4];
		go.SetActive(false);
	}
}
