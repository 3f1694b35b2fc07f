/*
 * Folds the valid hunt table rows into one span and compares it with the game's current time to
 * tell whether the hunt is running or showing its result, when it starts and how long remains.
 * Each query rescans the table, so no state is kept between calls. The other methods fill shared
 * screen parts: three info buttons, the grade, point and rank labels, and a free-play badge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 討伐依頼（ハント）の開催状況と、討伐依頼画面で共通の表示部品。
/// The hunt event runs from the earliest start to the latest end of the hunt table's rows; after it
/// ends, a player who earned hunt points sees its result.
/// </summary>
public class SubjugateRequestUtility
{
	/// <summary>
	/// Start and end of the hunt event; false when the hunt table has no row.
	/// </summary>
	static bool GetSubjugateRequestTerm(out DateTime start, out DateTime end)
	{
		// Starting from the extremes lets the first valid row set both ends; rows of days 1–5 and
		// 3–9 give the span 1–9.
		start = DateTime.MaxValue;
		end = DateTime.MinValue;
		bool found = false;
		for (int i = 0; i < CGameData.GetFixedHuntDataNum(); i++)
		{
			if (!CGameData.IsHuntIDValid(i)) continue;
			CFixedHuntData data = CGameData.GetFixedHuntData(i);
			if (data == null) continue;

			DateTime dataStart = STimeStamp.Parse(data.startTime);
			DateTime dataEnd = STimeStamp.Parse(data.endTime);
			if (dataStart < start) start = dataStart;
			if (dataEnd > end) end = dataEnd;
			// A row counts only after both checks, so a table of only invalid or null rows returns
			// false.
			found = true;
		}
		return found;
	}

	/// <summary>
	/// 討伐依頼開催中か
	/// </summary>
	public static bool IsSubjugateRequest()
	{
		DateTime start, end;
		if (!GetSubjugateRequestTerm(out start, out end)) return false;
		DateTime now = CGameData.GetCurrentTime();
		// Half-open: running from the start instant, over at the exact end, which is where
		// IsSubjugateRequestResult begins.
		return start <= now && now < end;
	}

	/// <summary>
	/// 討伐依頼の結果発表中か（終わった討伐依頼に参加していた）
	/// </summary>
	public static bool IsSubjugateRequestResult()
	{
		DateTime start, end;
		if (!GetSubjugateRequestTerm(out start, out end)) return false;
		// Needs the term to be over and a point total above zero; a player with 0 points sees no
		// result.
		return end <= CGameData.GetCurrentTime() && CGameData.GetHuntRequestData().GetHuntRequestPoint() > 0;
	}

	/// <summary>
	/// 討伐依頼の開始時刻
	/// </summary>
	public static DateTime GetSubjugateRequestStart()
	{
		DateTime start, end;
		// With no hunt row, callers get INVALID_DATE_TIME instead of the DateTime.MaxValue seed.
		if (!GetSubjugateRequestTerm(out start, out end)) return STimeStamp.INVALID_DATE_TIME;
		return start;
	}

	/// <summary>
	/// 討伐依頼の残り時間（開催中でなければ負）
	/// </summary>
	public static TimeSpan GetSubjugateRequestRemain()
	{
		DateTime start, end;
		// new TimeSpan(-1) is minus one tick, the negative value meaning not running.
		if (!IsSubjugateRequest() || !GetSubjugateRequestTerm(out start, out end)) return new TimeSpan(-1);
		return end - CGameData.GetCurrentTime();
	}

	/// <summary>
	/// 報酬一覧・ランキング・履歴の３ボタン。選ばれている画面のボタンは押下表示にする。
	/// </summary>
	public static void SetSubjugateRequestInfoBtn(
		GameObject bonusListBtn, CUIManager.UI_PARTS_ID bonusListPartsId, int bonusListUserId, bool isBonusListSelected,
		GameObject rankingBtn, CUIManager.UI_PARTS_ID rankingPartsId, int rankingUserId, bool isRankingSelected,
		GameObject historyBtn, CUIManager.UI_PARTS_ID historyPartsId, int historyUserId, bool isHistorySelected)
	{
		// The buttons sit 300 apart, centred on x 0.
		SetInfoBtn(bonusListBtn, bonusListPartsId, bonusListUserId, isBonusListSelected, -300.0f, "10_btn_hunt_bonus_0");
		SetInfoBtn(rankingBtn, rankingPartsId, rankingUserId, isRankingSelected, 0.0f, "10_btn_hunt_ranking_0");
		SetInfoBtn(historyBtn, historyPartsId, historyUserId, isHistorySelected, 300.0f, "10_btn_hunt_history_0");
	}

	static void SetInfoBtn(GameObject button, CUIManager.UI_PARTS_ID partsId, int userId, bool isSelected, float x, string spriteName)
	{
		CUIMenuButtonController ctrl = button.GetComponent<CUIMenuButtonController>();
		ctrl.SetPosition(x, -120.0f);
		ctrl.SetSize(280.0f, 100.0f);
		ctrl.SetPartsUserId(partsId, userId);
		ctrl.SetActiveBaseSprite(true);
		ctrl.SetBaseSprite(spriteName, UISprite.Type.Simple);
		ctrl.SetActiveIconSprite(false);
		ctrl.SetBatchNum(0);
		ctrl.SetBatchEx(false);
		// Only the selected screen's button gets SELECTED and the rest go back to NORMAL, so
		// calling again after a switch moves the highlight.
		ctrl.SetState(isSelected ? CUIMenuButtonController.STATE.SELECTED : CUIMenuButtonController.STATE.NORMAL);
	}

	/// <summary>
	/// 討伐情報（グレード・貢献度・順位）の表示
	/// </summary>
	public static void SetSubjugateRequestInfoNum(GameObject info)
	{
		int partition = CNetMgr.HUNT_PARTITION;
		// A partition of 0 or less falls back to 1 before the grade lookup.
		if (partition <= 0) partition = 1;
		CFixedHuntGradeData gradeData = CGameData.GetFixedHuntGradeData(partition);
		// Without a grade row the label is left empty instead of indexing HuntGradeName.
		string grade = (gradeData != null) ? CGameData.HuntGradeName[(int)gradeData.gradeID] : string.Empty;

		info.transform.FindChild("LblGrade").GetComponent<UILabel>().text = grade;
		info.transform.FindChild("LblPoint").GetComponent<UILabel>().text = CGameData.GetHuntRequestData().GetHuntRequestPoint().ToString();
		// A rank of 0 or below shows as "--".
		info.transform.FindChild("LblRank").GetComponent<UILabel>().text = (CNetMgr.HUNT_RANK > 0) ? CNetMgr.HUNT_RANK.ToString() : "--";
	}

	/// <summary>
	/// 無料で遊べる討伐依頼があればバッジを出す
	/// </summary>
	public static void SetSubjugateRequestFreePlay(GameObject badge, List<int> huntIDList)
	{
		bool isFree = false;
		foreach (int huntID in huntIDList)
		{
			CFixedHuntData data = CGameData.GetFixedHuntData(huntID);
			if (data != null && data.freeFlag != 0)
			{
				isFree = true;
				break;
			}
		}
		// Shown when any listed hunt has a nonzero freeFlag; an empty list hides it.
		badge.SetActive(isFree);
	}
}
