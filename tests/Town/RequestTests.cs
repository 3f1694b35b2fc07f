using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Job 3, the hunt (subjugate) and event requests: the main menu's banners open their lists in the
// town (MM_EDIT with their state): the hunt's quest, the player's grade and points, its ranking
// asked of the server; the event request a customer of the player's asks (item, reward, time), delivered up to the event's cap.
public class RequestTests
{
	[Fact]
	public void TheHuntListShowsThePlayersHuntAndAsksForItsRanking() { Isolated.Run(HuntBody); }

	static void HuntBody()
	{
		TownSession.NewPlayer();
		TownSession.ToMainMenu();
		TownSession.PressBanner(CFixedBannerData.LINK_CATEGORY.HUNT_REQUEST);
		Assert.True(Session.RunUntil(() => TownSession.Label("SubjugateRequestListItem(Clone)/LblQuestName") == "近くの森", TownSession.Patience), TownSession.Screen());
		Assert.Equal("Town", Application.loadedLevelName);
		Assert.Equal("ブロンズ", TownSession.Label("SubjugateRequestInfo(Clone)/LblGrade"));
		Assert.Equal("0", TownSession.Label("SubjugateRequestInfo(Clone)/LblPoint"));

		TownSession.Press(CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_LIST, (int)CUIMMEditSubjugateRequestList.COMMAND.RANKING);
		Assert.True(Session.RunUntil(() => Server.Requests(E_PROTO.HUNT_RANKING).Count == 1, TownSession.Patience), TownSession.Screen());
	}

	[Fact]
	public void TheEventRequestListShowsWhatTheCustomerAsks() { Isolated.Run(EventBody); }

	static void EventBody()
	{
		// A player who has seen the town's opening (event 21; the town's customers come after it), with a 中和剤;
		// ロロナ's event points in the running event (1) one short of its cap (3).
		User user = TownTests.PlayerWithACustomer(new[] { 6 }, u =>
		{
			u.EventRequests[0] = 1;
			u.Characters.Single(c => c.Id == 1).EventPoints[0] = 2;
			u.EventCustomers.Add(new TownCustomer { Id = 1, State = (int)DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1 });
			u.EventRequestSlots.Add(new TownRequestSlot { SlotId = 0, CustomerId = 1, AppearTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ClearTime = "0000-00-00 00:00:00", DeliverId = 1 });
		});
		TownSession.ToMainMenu();
		TownSession.PressBanner(CFixedBannerData.LINK_CATEGORY.EVENT_REQUEST);
		Assert.True(Session.RunUntil(() => TownSession.Label("EventRequestListItem(Clone)/LblItemNameNum") == "中和剤x1", TownSession.Patience), TownSession.Screen());
		Assert.Equal("収穫祭の納品", TownSession.Label("MainHeader(Clone)/LblCaption"));
		Assert.Equal("ロロナ", TownSession.Label("EventRequestListItem(Clone)/LblCharaName"));
		Assert.Equal("2/3", TownSession.Label("EventRequestListItem(Clone)/LblEPNum"));
		Assert.Equal("ヒーリングサルヴ", TownSession.Label("EventRequestListItem(Clone)/RewardItem/LblItemName"));
		Assert.StartsWith("残り", TownSession.Label("EventRequestListItem(Clone)/LblLimitTime"));

		// Delivered: its reward and the last point; the list goes on with ロロナ's complete entry, once.
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_EDIT_EVENTREQUEST_LIST, 0);
		TownSession.Press(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, 0);
		TownSession.Press(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1000);
		TownSession.Click(CUIManager.UI_PARTS_ID.DELIVER_RESULT, 0);
		Assert.True(Session.RunUntil(() => TownSession.Label("EventRequestCompleteListItem(Clone)/LblEPNum") == "3/3", TownSession.Patience), TownSession.Screen());
		Player.Host.Frames(60);
		Assert.Single(Session.Labels(), l => l.Contains("EventRequestCompleteListItem(Clone)/LblEPNum"));
		User after = Users.Open().Find(user.LLID);
		Assert.Equal(new[] { 7 }, after.Containers.Select(c => c.ItemId));
		Assert.Equal(3, after.Characters.Single(c => c.Id == 1).EventPoints[0]);

		// Back: the town.
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_EDIT_EVENTREQUEST_LIST, (int)CUIMMEditEventRequestList.COMMAND.RETURN);
		Assert.True(Session.RunUntil(() => TownSession.Label("EventRequestCompleteListItem(Clone)/LblEPNum") == null, TownSession.Patience), TownSession.Screen());
		Assert.Equal("Town", Application.loadedLevelName);
	}
}
