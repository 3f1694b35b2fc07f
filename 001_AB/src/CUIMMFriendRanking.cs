/*
 * Builds the friends' challenge ranking list. Create gathers every entry of the friend table
 * flagged as a friend and adds the player's own data with index 10000. It sorts them by challenge
 * clear count from highest down and instantiates one row prefab per entry, filling in name, rank,
 * clear count, shared ranking position and hunt result. The rows go to the base list's Create as a
 * one-column vertical scroll list, after which the list and info parts slide in; ExecuteAnimOut
 * slides them out again.
 */
using System.Collections.Generic;

using UnityEngine;

public class CUIMMFriendRanking : CUIListRootV_Panel 
{
	private enum PARTS
	{
		LIST,
		INFO,
		NUM,
	}

	public enum INPUT
	{
	    INFO,
		SKILL,
		NUM,
	}

	// 並び替え用の一時的なデータ
	public class SortFriendData
	{
		// constructor
		public SortFriendData(CFriendData _friendData, int _idx)
		{
			m_FriendData = _friendData;
			// index is the friend's position in the whole friend table (requests included), as
			// CUIMMFriendInfo reads it; 10000 marks the player's own row.
			index = _idx;
		}

		// data
		public CFriendData	m_FriendData;
		public int			index;
	}
	
	// Construction
	public CUIMMFriendRanking()
	{
	}

	// Description
// ScrollBar生成に必要な情報
	public class Description
	{
		public Description(){
		}
	}

	// program
	public override void OnClick(int userId)
	{
	}

	/// <summary>
	/// アニメーションでuiパーツ出現
	/// </summary>
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}
	
	/// <summary>
	/// アニメーションでuiパーツ消滅
	/// </summary>
	public override void ExecuteAnimOut()
	{
		// スクロールバー
		SetAnimationSlideRight (false, new GameObject[] { uiPartsList[(int)PARTS.LIST] });
		SetAnimationSlideRight (false, new GameObject[] { uiPartsList[(int)PARTS.INFO] });
		
		base.ExecuteAnimOut();
	}

	public override void InitSub()
	{
		base.InitSub ();
	}

	public void Create(Description description)
	{
		// Clearing first means a repeated Create rebuilds the rows from the current friend table
		// rather than appending to the old ones.
		m_FriendList.Clear();
		List<GameObject> objs = new List<GameObject>();

		GameObject prefab = Resources.Load("UI/MainMenu/Friend/FriendRanking") as GameObject;

		int partIndex = 0;
		foreach(CFriendData friendData in CValiableDataMgr.FRIEND.LIST) 
		{
			// とも一タイプのみ
			if (!friendData.GetState (CFriendData.E_STATUS_FLAG.FRIEND))
			{
				// Non-friend entries still advance partIndex, so later rows keep their table
				// position.
				partIndex++;
				continue;
			}
			// partIndex counts every entry of the friend table, so it is the row's index there.
			SortFriendData sortdata = new SortFriendData(friendData, partIndex);
			m_FriendList.Add(sortdata);
			partIndex++;
		}

		// 自分
		CFriendData myselfFriendData = CGameData.GetMyselfFriendData();
		SortFriendData mysortdata = new SortFriendData(myselfFriendData, 10000);
		m_FriendList.Add(mysortdata);

		// ランキング表示順並び変え
		m_FriendList.Sort(SortForChallengeClearNum);

			// フリーレースの順位用変数
			int rank = 1;
			// rank is the shown position and rankCount is how many rows share it; ties get the
			// same number, and the next distinct count skips past them. For clear counts 9, 7, 7,
			// 5 the rows show 1, 2, 2, 4: the second 7 raises rankCount to 2, so the 5 gets 2 + 2.
			int rankCount = 1;
			
			bool first = true;
			short prevClearNum = 0;
			foreach (SortFriendData sortfrienddata in m_FriendList)
			{
				CFriendData	data   = sortfrienddata.m_FriendData;
				GameObject	partsO = UnityEngine.Object.Instantiate (prefab) as GameObject;
				CUIUtl.ChangeLayerAllChildren(partsO, "UINormal");

				// ミッションクリア状態チェック
				GameObject clearStamp = partsO.transform.FindChild("challenge_num").gameObject;
				clearStamp.SetActive(false);

				// 自分の表示切り替え
				if (sortfrienddata.index == 10000)
				{
					partsO.transform.FindChild("BtnBase").GetComponent<UISprite>().spriteName = "09_btn_clearlist_own_0";
				}

				// プレイヤー名
				CUIUtl.SetUILabel(partsO.transform, "Name", data.GetUserName(), FontColor.NormalWhite);

				CUIUtl.SetUILabel(partsO.transform, "RankNum", data.GetPlayerRank().ToString(), FontColor.NormalWhite);

				//sp 表示
				ushort characterID = data.GetCharacterID();
				
				GameObject spriteObj = partsO.transform.FindChild("SprChara").gameObject;
				clearStamp.SetActive(true);

				// ちゃれんじー数表示
				int num = data.GetChallengeClearNum();

				// A negative clear count shows a dash placeholder instead of a number.
				CUIUtl.SetUILabel(partsO.transform.FindChild("challenge_num").GetComponent<UILabel>(), (num > -1 ? num.ToString() : "－－－"), FontColor.NormalWhite);

				// Ranking
				if (first){
					// 順位設定
					CUIUtl.SetUILabel(partsO.transform, "Ranking", rank.ToString(), FontColor.NormalWhite);
					prevClearNum = data.GetChallengeClearNum();
					first = false;
				}
				else{
					short now_clear_cnt = data.GetChallengeClearNum();
					if (now_clear_cnt == prevClearNum){
						// このひとはひとつ上と同じ
						CUIUtl.SetUILabel(partsO.transform, "Ranking", rank.ToString(), FontColor.NormalWhite);
						rankCount++;
					}
					else{
						rank = rank + rankCount;
						rankCount = 1;
						prevClearNum = now_clear_cnt;
						CUIUtl.SetUILabel(partsO.transform, "Ranking", rank.ToString(), FontColor.NormalWhite);
					}
				}

				// メインチャレンジ
				CFixedParameterData fpMainQuest = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LATEST_MAIN_QUEST_ID);
				if (fpMainQuest != null){
					partsO.transform.FindChild("SprMainQuest").gameObject.SetActive(data.GetLastMainQuest() == fpMainQuest.intValue);
				}
				
				// ハント実績
				UILabel lbl_numTitle = partsO.transform.FindChild("juni_num").GetComponent<UILabel>();
				CFixedParameterData fpReqFirst = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LATEST_HUNT_REQUEST_ID);
				bool first_hunt = false;
				// requestNow stays 0 when no matching banner is found, so the comparison below
				// then matches only friends whose playing request id is 0.
				int requestNow = 0;
				if(fpReqFirst != null){
					CFixedBannerData fBanner = null;
					// Searches the banner table for the hunt-request banner linked to the latest
					// hunt request id; a banner that has not started yet is passed over and the
					// search goes on.
					for (int n = 0, max = CGameData.GetFixedBannerDataNum(); n < max; n++){
						fBanner = CGameData.GetFixedBannerData(n);
						bool valid = true;
						if(fBanner == null){
							continue;
						}
						// ハントお告げかどうか
						if(fBanner.linkCategory != CFixedBannerData.LINK_CATEGORY.HUNT_REQUEST){
							continue;
						}
						// 初回お告げかどうか
						if(fBanner.LinkNo != fpReqFirst.intValue){
							continue;
						}
						
						ulong start_time = STimeStamp.GetSortKeyTime(fBanner.startTime);
						ulong end_time = STimeStamp.GetSortKeyTime(fBanner.endTime);
						
						System.DateTime dt = System.DateTime.Now;
						// The local clock is formatted into the same text form and passed through
						// GetSortKeyTime so that it compares with the banner times as a number.
						ulong now = STimeStamp.GetSortKeyTime(dt.ToString("yyyy-MM-dd HH:mm:ss"));
						// While the banner is running, the current request is the pastID from the
						// hunt relation data; once it has ended, the latest id itself is current.
						if(start_time <= now && now < end_time){
							// クエスト開始時刻が現在時刻以下で、クエスト終了時刻より以前であるならば、現在のID
							CFixedHuntRelationData fixHunt  = CGameData.GetFixedHuntRelationData(fpReqFirst.intValue);
							
							if(fixHunt != null){
								requestNow = fixHunt.pastID;
								break;
							}
						}
						else if(end_time <= now){
							// クエスト終了時刻が現在時刻以下である場合、現在のIDは初回ID
							requestNow = fpReqFirst.intValue;
                            Debug.Log("nowID:" + requestNow);
							break;
						}
					}

					// Only friends playing the current request show a hunt result; the others get
					// a dash and no plate.
					if(data.GetPlayingRequestID() == requestNow){
                        Debug.Log(data.GetUserName());
						first_hunt = true;
						if(first_hunt){
                            
							// ハント実績を表示する
							ushort huntjis = data.GetRanking();
							// A ranking of 0 shows as "---".
							CUIUtl.SetUILabel
								(lbl_numTitle, 
								 huntjis > 0 ? huntjis.ToString() : "---",
								 FontColor.NormalWhite);

							// プレートを表示する
							byte rankGrp = data.GetRankingGroup();
							// Groups 0 and 1 keep the prefab's plate sprite; higher groups take
							// the grade sprite, for example grade 3 gives "10_prt_class_3".
							if (rankGrp > 1){
								CFixedHuntGradeData fixedGrade = null;
								fixedGrade = CGameData.GetFixedHuntGradeData(rankGrp);

								if(fixedGrade != null){
									int m_gradeID = (int)fixedGrade.gradeID;
									partsO.transform.FindChild ("SprPlate").GetComponent<UISprite> ().spriteName = "10_prt_class_" + m_gradeID.ToString("0");
								}
							}
						}
					}else{
						// ハント実績を表示しない
						partsO.transform.FindChild ("SprPlate").gameObject.SetActive (false);
						CUIUtl.SetUILabel(lbl_numTitle, "---", FontColor.NormalWhite);
					}
				}
				else{
					// ハント実績を表示しない
					partsO.transform.FindChild ("SprPlate").gameObject.SetActive (false);
					CUIUtl.SetUILabel(lbl_numTitle, "---", FontColor.NormalWhite);
				}
				CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_FRIENDS_ACHIEVEMENT_ONE, FONT_COLOR.NONE, true));
				// The click handler gets twice the table index, for example 6 for the entry at
				// index 3 and 20000 for the player's own row.
				partsO.GetComponent<CUIOnClick> ().userId = sortfrienddata.index * 2;
				
				objs.Add(partsO);
			}
		
		// Rows are stacked one per line, 10 units apart, in a 1000 by 1020 area.
		CUIListRootV_Panel.Description mydesc = new CUIListRootV_Panel.Description(objs).Position(0.0f, -80.0f).Size(1000.0f, 1020.0f).ItemPadding(0.0f, 10.0f).MaxPerLine(1);
		Create (mydesc);
		
		// 奥に描画されるように
		CUIUtl.AdjustDepthWidget (scrollbar, 3);
		
		// スクロールバー
		SetAnimationSlideRight (true, new GameObject[] { uiPartsList[(int)PARTS.LIST] });
		SetAnimationSlideRight (true, new GameObject[] { uiPartsList[(int)PARTS.INFO] });
	}
	
	/// <summary>
	/// Comparison for List.Sort that orders by descending clear count: a positive result puts head
	/// after tail. For counts 4 and 9 it returns 1, so 9 comes first; equal counts return 0, and
	/// List.Sort does not keep their original order.
	/// </summary>
	private int SortForChallengeClearNum(SortFriendData head, SortFriendData tail){
		int result = 0;
		if(head.m_FriendData.GetChallengeClearNum() < tail.m_FriendData.GetChallengeClearNum()){
			result = 1;
		}
		else if(head.m_FriendData.GetChallengeClearNum() == tail.m_FriendData.GetChallengeClearNum()){
			result = 0;
		}
		else{
			result = -1;
		}
		return result;
	}

	/// <summary>
	/// Refilled by each Create; after sorting it holds the entries in display order.
	/// </summary>
	private List<SortFriendData>			m_FriendList		= new List<SortFriendData> ();
}
