/*
 * Builds a scrollable list of hunt ranking rows from the supplied entries, with one prefab row per
 * entry. At most one row is highlighted: the first one whose order, name, rank and request point
 * all match the local player. Two tab buttons show either the entries flagged isTop or the other
 * entries. Create stores the list, builds the rows, hands them to base.Create, then calls
 * FilterType and UpdateTypeButtons, and OnClick repeats those two calls when the tab changes.
 * rankingDataList and itemList are indexed in step, so row i must come from entry i.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIMMEditSubjugateRequestRanking : CUIListRootV_Panel
{
	private enum PARTS
	{
		LIST,
		INFO,
		BTN_BONUS_LIST,
		BTN_RANKING,
		BTN_HISTORY,
		MAIN,
		BTN_RANKING_AROUND,
		BTN_RANKING_TOP
	}

	private enum TYPE
	{
		AROUND,
		TOP,
		NUM
	}

	public enum COMMAND
	{
		RANKING_AROUND = -21,
		RANKING_TOP = -20,
		HISTORY = -12,
		BONUS_LIST = -11,
		RETURN = -1
	}

	public class Description
	{
		public List<CMMTownScene.CHuntRankingData> list;

		public Description(List<CMMTownScene.CHuntRankingData> list)
		{
			this.list = list;
		}
	}

	private const int LIST_H = 773;

	private const int LIST_Y = -252;

	private const int LIST_X = -18;

	private List<CMMTownScene.CHuntRankingData> rankingDataList;

	/// <summary>
	/// NUM matches neither tab, so this holds only until InitSub picks the starting tab.
	/// </summary>
	private CUIMMEditSubjugateRequestRanking.TYPE currentType = CUIMMEditSubjugateRequestRanking.TYPE.NUM;

	/// <summary>
	/// Ids -21 and -20 are the ones InitSub gives the AROUND and TOP buttons. Clicking the tab that
	/// is already current skips the refilter and the scroll reset.
	/// </summary>
	public override void OnClick(int userId)
	{
		base.OnClick(userId);
		if (userId == -21)
		{
			if (this.currentType != CUIMMEditSubjugateRequestRanking.TYPE.AROUND)
			{
				this.currentType = CUIMMEditSubjugateRequestRanking.TYPE.AROUND;
				this.FilterType();
				this.UpdateTypeButtons();
			}
		}
		else if (userId == -20)
		{
			if (this.currentType != CUIMMEditSubjugateRequestRanking.TYPE.TOP)
			{
				this.currentType = CUIMMEditSubjugateRequestRanking.TYPE.TOP;
				this.FilterType();
				this.UpdateTypeButtons();
			}
		}
	}

	public override void InitSub()
	{
		base.InitSub();
		// uiPartsList indexes follow PARTS, so 1 is INFO, 2 to 4 are the three info buttons, 5 is
		// MAIN, and 6 and 7 are the two tab buttons.
		Transform transform = this.uiPartsList[1].transform;
		transform.SetLocalPosXY(18f, 252f);
		SubjugateRequestUtility.SetSubjugateRequestInfoBtn(this.uiPartsList[2], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RANKING, -11, false, this.uiPartsList[3], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RANKING, 0, true, this.uiPartsList[4], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RANKING, -12, true);
		Transform transform2 = this.uiPartsList[5].transform;
		transform2.SetLocalPosXY(18f, 252f);
		UIAtlas atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMEdit");
		UIAtlas atlas2 = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMEdit2");
		// With isActive false, the AROUND button is hidden, TOP is centred at x 0 instead of 230,
		// and TOP becomes the starting tab.
		bool isActive = false;
		CUIMenuButtonController component = this.uiPartsList[6].GetComponent<CUIMenuButtonController>();
		component.SetPosition(-230f, 506f);
		component.SetSize(352f, 102f);
		component.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RANKING, -21);
		component.SetActiveBaseSprite(true);
		component.SetBaseSprite(atlas2, "10_btn_ranking_nearby_0", UISprite.Type.Simple);
		component.SetBatchNum(0);
		component.SetActive(isActive);
		CUIMenuButtonController component2 = this.uiPartsList[7].GetComponent<CUIMenuButtonController>();
		component2.SetPosition((!isActive) ? 0f : 230f, 506f);
		component2.SetSize(352f, 102f);
		component2.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RANKING, -20);
		component2.SetActiveBaseSprite(true);
		component2.SetBaseSprite(atlas, "10_btn_ranking_top10_0", UISprite.Type.Simple);
		component2.SetBatchNum(0);
		component2.SetActive(true);
		this.currentType = (!isActive) ? CUIMMEditSubjugateRequestRanking.TYPE.TOP : CUIMMEditSubjugateRequestRanking.TYPE.AROUND;
	}

	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}

	public void Create(CUIMMEditSubjugateRequestRanking.Description description)
	{
		this.rankingDataList = description.list;
		string playerName = CGameData.GetPlayerData().GetPlayerName();
		int rank = CGameData.GetPlayerData().GetRank();
		// The zero starts are overwritten at once: num becomes the player's own ranking order, and
		// num2 the request point narrowed to ushort so it compares with the row's point.
		int num = 0;
		ushort num2 = 0;
		num = CNetMgr.HUNT_RANK;
		num2 = (ushort)CValiableDataMgr.HUNT_REQUEST.GetHuntRequestPoint();
		// Once set, flag stops any later duplicate of the player's row from also getting the
		// own-row sprite.
		bool flag = false;
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Edit/RankingListItemNew") as GameObject;
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < description.list.Count; i++)
		{
			GameObject gameObject = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
			GameObject gameObject2 = gameObject.transform.FindChild("SprBase").gameObject.transform.FindChild("Ranking").gameObject;
			GameObject gameObject3 = gameObject.transform.FindChild("SprBase").gameObject.transform.FindChild("UserRank").gameObject;
			GameObject gameObject4 = gameObject.transform.FindChild("SprBase").gameObject.transform.FindChild("RequestPoint").gameObject;
			gameObject.transform.FindChild("SprBase").gameObject.transform.FindChild("LblUserName").GetComponent<UILabel>().text = description.list[i].name;
			gameObject2.transform.FindChild("RankingNum").GetComponent<UILabel>().text = description.list[i].order.ToString();
			gameObject3.transform.FindChild("RankNum").GetComponent<UILabel>().text = description.list[i].rank.ToString();
			gameObject4.transform.FindChild("LblRequestPoint").GetComponent<UILabel>().text = description.list[i].point.ToString();
			if (!flag && description.list[i].order == num && description.list[i].name == playerName && description.list[i].rank == rank && description.list[i].point == num2)
			{
				gameObject.transform.FindChild("SprBase").GetComponent<UISprite>().spriteName = "09_btn_clearlist_own_0";
				flag = true;
			}
			else
			{
				gameObject.transform.FindChild("SprBase").GetComponent<UISprite>().spriteName = "09_btn_clearlist_0";
			}
			// Reads member[0] to member[2], so each entry needs at least three members; a frame
			// whose character id is invalid is hidden.
			for (int j = 0; j < 3; j++)
			{
				GameObject gameObject5 = gameObject.transform.FindChild("SprBase/CharacterIcons/SprCharacterFrame" + j.ToString("0")).gameObject;
				if (CGameData.IsCharacterIDValid(description.list[i].member[j]))
				{
					UITexture texture = gameObject5.transform.FindChild("TexCharacterIcon" + j.ToString("0")).GetComponent<UITexture>();
					CSingleton<CUICharaStlManager>.Instance.SetupTexture(texture, CUICharaStlManager.CALL_TYPE.FACE_138x138, description.list[i].member[j]);
				}
				else
				{
					gameObject5.SetActive(false);
				}
			}
			list.Add(gameObject);
		}
		// Matches LIST_X, LIST_Y and LIST_H: one row per line, with 5 units between rows.
		CUIListRootV_Panel.Description description2 = new CUIListRootV_Panel.Description(list).Position(-18f, -252f).Size(1080f, 773f).ItemPadding(0f, 5f).MaxPerLine(1);
		base.Create(description2);
		SubjugateRequestUtility.SetSubjugateRequestInfoNum(this.uiPartsList[1]);
		// FilterType indexes itemList alongside rankingDataList, so it runs only after the rows
		// have been handed to base.Create.
		this.FilterType();
		this.UpdateTypeButtons();
		base.SelfClassSetupAnimationIn(typeof(CUIMMEditSubjugateRequestRanking));
	}

	/// <summary>
	/// Sets the button of the current tab to SELECTED and the other to NORMAL; with NUM both stay
	/// NORMAL.
	/// </summary>
	private void UpdateTypeButtons()
	{
		CUIMenuButtonController component = this.uiPartsList[6].GetComponent<CUIMenuButtonController>();
		if (this.currentType == CUIMMEditSubjugateRequestRanking.TYPE.AROUND)
		{
			component.SetState(CUIMenuButtonController.STATE.SELECTED);
		}
		else
		{
			component.SetState(CUIMenuButtonController.STATE.NORMAL);
		}
		component = this.uiPartsList[7].GetComponent<CUIMenuButtonController>();
		if (this.currentType == CUIMMEditSubjugateRequestRanking.TYPE.TOP)
		{
			component.SetState(CUIMenuButtonController.STATE.SELECTED);
		}
		else
		{
			component.SetState(CUIMenuButtonController.STATE.NORMAL);
		}
	}

	/// <summary>
	/// The loop is bounded by rankingDataList.Count, so itemList needs at least that many items.
	/// Reposition then closes the gaps left by hidden rows before the scroll value is set.
	/// </summary>
	private void FilterType()
	{
		for (int i = 0; i < this.rankingDataList.Count; i++)
		{
			CMMTownScene.CHuntRankingData cHuntRankingData = this.rankingDataList[i];
			if (this.currentType == CUIMMEditSubjugateRequestRanking.TYPE.AROUND)
			{
				this.itemList[i].SetActive(!cHuntRankingData.isTop);
			}
			else
			{
				this.itemList[i].SetActive(cHuntRankingData.isTop);
			}
		}
		this.Reposition();
		base.SetScrollbarValueLate(this.GetInitScrollbarValue());
	}

	/// <summary>
	/// Rows are taken as 100 units tall and 386.5 is half the 773 list height, so up to 7 rows fit
	/// without scrolling. The formula places a row centre in 0 to 1: with 12 rows num3 is 1200, and
	/// a centre at 600 gives (600 - 386.5) / (1200 - 773) = 0.5. Here num stays 0, so num4 is 50,
	/// which falls in the first branch and gives 0; TOP always gives 0.
	/// </summary>
	private float GetInitScrollbarValue()
	{
		if (this.currentType == CUIMMEditSubjugateRequestRanking.TYPE.AROUND)
		{
			int num = 0;
			int num2 = 0;
			for (int i = 0; i < this.rankingDataList.Count; i++)
			{
				if (!this.rankingDataList[i].isTop)
				{
					num2++;
				}
			}
			if (num2 <= 7)
			{
				return 0f;
			}
			float num3 = (float)num2 * 100f;
			float num4 = (float)num * 100f + 50f;
			float result = 0f;
			if (num4 <= 386.5f)
			{
				result = 0f;
			}
			else if (num4 >= num3 - 386.5f)
			{
				result = 1f;
			}
			else
			{
				result = (num4 - 386.5f) / (num3 - 773f);
			}
			return result;
		}
		else
		{
			return 0f;
		}
	}
}
