using System;
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

// Job 2, the town: the town banner opens the town (its map, facilities and a customer with a
// request); a touch on its balloon opens the request, an item of the player's is delivered, the server books the reward; the challenge that
// delivery fulfils is claimed from the atelier's list; the library's balloon opens the gallery list,
// whose buttons open the galleries. ロロナ and ステルク come to the town and ask.
public class TownTests
{
	/// <summary>A player past the delivery tutorial (event flag 21, which lets customers ask), holding
	/// those items; its town has the new game's customers, none added to the record (the general
	/// store's, customer 3, asks for two ニューズ, item 4).</summary>
	internal static User PlayerWithACustomer(int[] items, Action<User> more = null)
	{
		return TownSession.NewPlayer(u =>
		{
			u.EventFlags[21 >> 3] |= 1 << (21 & 7);
			foreach (int item in items) u.AddContainer(item, DateTime.Now);
			if (more != null) more(u);
		});
	}

	static string Phase()
	{
		CTown town = UnityEngine.Object.FindObjectOfType<CTown>();
		return town == null ? "" : typeof(CTown).GetField("phase", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(town).ToString();
	}

	/// <summary>From the main menu to the town, its set-up done (the main loop waits for taps).</summary>
	internal static CMMTownScene ToTown()
	{
		TownSession.PressBanner(CFixedBannerData.LINK_CATEGORY.TOWN);
		Assert.True(Session.RunUntil(() => Phase() == "PHASE_MAIN_LOOP_WAIT", TownSession.Patience), Phase() + " " + TownSession.Screen());
		Player.Host.Frames(30);
		// The first visit tells the hunt's grades (a message to close).
		if (TownSession.Button(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0) != null)
		{
			TownSession.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0);
			Player.Host.Frames(30);
		}
		return UnityEngine.Object.FindObjectOfType<CMMTownScene>();
	}

	static bool Shows(string balloon) { return Player.Host.Tree("CreatureUI").Any(l => l.Trim() == balloon || l.Trim().StartsWith(balloon + " ")); }

	/// <summary>A touch on a balloon over the town (the Player's `touch PATH`).</summary>
	internal static void TouchBalloon(string balloon)
	{
		Assert.True(Player.Host.Touch(Player.Host.PathOf(GameObject.Find(balloon))), balloon);
	}

	[Fact]
	public void ACustomersRequestIsDeliveredAndTheChallengeItFulfilsIsClaimed() { Isolated.Run(DeliveryBody); }

	static void DeliveryBody()
	{
		User user = PlayerWithACustomer(new[] { 4, 4 });
		TownSession.ToMainMenu();
		ToTown();

		// The town's facilities (the atelier's challenge list, the palace's hunt) and the customer's
		// request, asked when the town opened (slot 0: the general store's customer wants two ニューズ).
		Assert.True(Shows("ChallengeListBalloon(Clone)"));
		Assert.True(Shows("BattleBalloon(Clone)"));
		Assert.True(Shows("ItemBalloon(Clone)"));
		CCustomerAvailableData asked = CGameData.GetCustomerAvailableData(0);
		Assert.Equal(3, (int)asked.GetCustomerID());
		// The town sent what it worked out (UPDATE_EDIT); the server keeps the request.
		Assert.Contains(Server.Requests(E_PROTO.UPDATE_EDIT), r => ((S_SEND_UPDATE_EDIT_DATA)r).CUSTOMER_AVAILABLE_CORE_CUSTOMER_ID.Contains((byte)3));
		Assert.Equal(1, Users.Open().Find(user.LLID).RequestSlots.Count(s => s.CustomerId == 3));

		TouchBalloon("ItemBalloon(Clone)");
		Assert.True(Session.RunUntil(() => TownSession.Label("DeliverMain(Clone)/LblItemNameNum") == "ニューズx2", TownSession.Patience), TownSession.Screen());
		Assert.Equal("ヒーリングサルヴ", TownSession.Label("DeliverMain(Clone)/RewardItem/LblItemName"));

		TownSession.Press(CUIManager.UI_PARTS_ID.DELIVER_REQUEST, 1);
		// The items that meet the request: the player's two ニューズ.
		TownSession.Press(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, 0);
		TownSession.Press(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, 1);
		Assert.True(Session.RunUntil(() => TownSession.Label("SelNum/LblSelectedNum") == "2", TownSession.Patience), TownSession.Screen());
		TownSession.Press(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1000);
		TownSession.Click(CUIManager.UI_PARTS_ID.DELIVER_RESULT, 0);
		// The reward: a ヒーリングサルヴ (item 7) for the two ニューズ.
		Assert.True(Session.RunUntil(() => Users.Open().Find(user.LLID).Containers.Select(c => c.ItemId).SequenceEqual(new[] { 7 }), TownSession.Patience), TownSession.Screen());

		User after = Users.Open().Find(user.LLID);
		Assert.NotEqual("0000-00-00 00:00:00", after.RequestSlots.Single(s => s.SlotId == 0).ClearTime);
		// The selection screen is gone with the delivery.
		Assert.Null(TownSession.Label("SelNum/LblSelectedNum"));

		// One request done fulfils challenge 1 (reward: 500 money), claimed from the atelier's list.
		Assert.Equal(1, CGameData.GetAchievableChallengeNum());
		TouchBalloon("ChallengeListBalloon(Clone)");
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_EDIT_CHALLENGE_LIST, 1);
		Assert.True(Session.RunUntil(() => Users.Open().Find(user.LLID).Challenges.Any(c => c.Id == 1), TownSession.Patience), TownSession.Screen());
		after = Users.Open().Find(user.LLID);
		Assert.Equal(1000 + 500, after.GameMoney);
		Assert.Equal((int)DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED, after.Challenges.Single(c => c.Id == 1).State);
	}

	[Fact]
	public void RoronaAndSterkComeToTheTownAndAsk() { Isolated.Run(CharacterCustomersBody); }

	/// <summary>ロロナ (joined from the start) and ステルク (quest 100 cleared) are let into the town at
	/// its first visit, after it gave out its requests (the general store's customer asked three times
	/// today and asks no more); at the next visit each asks, ロロナ for a 中和剤 (request 1), ステルク
	/// for a ヒーリングサルヴ (request 3), which is delivered.</summary>
	static void CharacterCustomersBody()
	{
		User user = PlayerWithACustomer(new[] { 6, 7 }, u =>
		{
			u.ProgressStarted = true;
			u.Quests.Add(new QuestRecord { Id = 100, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED });
			u.CharacterOf(2).Joined = true;
			u.Customers.Add(new TownCustomer { Id = 3, State = 1, DeliverCount = 4, LastDeliverDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
		});
		TownSession.ToMainMenu();
		ToTown();
		Assert.Equal(DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1, CGameData.GetCustomerData(1).GetState());
		Assert.Equal(DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1, CGameData.GetCustomerData(2).GetState());
		Assert.False(Shows("ItemBalloon(Clone)"));
		TownSession.Press(CUIManager.UI_PARTS_ID.MAIN_COMMAND, (int)MAIN_COMMAND.MAIN);
		TownSession.RunToScene("MMMainScene");
		ToTown();

		Assert.Equal(new[] { "1 1", "2 3" }, Enumerable.Range(0, 10).Select(i => CGameData.GetCustomerAvailableData(i))
			.Where(CGameData.IsRequestingCustomerAvailableData).Select(a => a.GetCustomerID() + " " + a.GetDeliverID()).OrderBy(a => a));
		// ステルク's balloon (the town's creature asking in his slot) opens his request, delivered.
		var creatures = (System.Collections.Generic.List<CTownCreature>)typeof(CTown).GetField("listNPC", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UnityEngine.Object.FindObjectOfType<CTown>());
		CTownCreature sterk = creatures.Single(c => c.GetRequest() != null && c.GetRequest().GetCustomerID() == 2);
		Assert.True(Player.Host.Touch(Player.Host.PathOf(sterk.GetBalloonObject())));
		Assert.True(Session.RunUntil(() => TownSession.Label("DeliverMain(Clone)/LblItemNameNum") == "ヒーリングサルヴx1", TownSession.Patience), TownSession.Screen());
		Assert.Equal("ステルクの依頼", TownSession.Label("MainHeader(Clone)/LblCaption"));
		TownSession.Press(CUIManager.UI_PARTS_ID.DELIVER_REQUEST, (int)CUIDeliverRequest.COMMAND.DELIVER);
		TownSession.Press(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, 0);
		TownSession.Press(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1000);
		// The result, whose tap sends the delivery: the server books it.
		Assert.True(Session.RunUntil(() => TownSession.Label("DeliverResult(Clone)/SprWindow/LblMsg") != null && !CFade.Instance.IsFade(), TownSession.Patience), TownSession.Screen());
		TownSession.Click(CUIManager.UI_PARTS_ID.DELIVER_RESULT, 0);
		Assert.True(Session.RunUntil(() => Users.Open().Find(user.LLID).CustomerClearNum == 1, TownSession.Patience), TownSession.Screen());
		User after = Users.Open().Find(user.LLID);
		Assert.Equal(new[] { 6 }, after.Containers.Select(c => c.ItemId));
		Assert.Equal(1000 + 150, after.GameMoney);
		Assert.Equal(5, after.Characters.Single(c => c.Id == 2).Companionship);
	}

	[Fact]
	public void TheLibrarysBalloonOpensTheGalleryListAndAGalleryFromIt() { Isolated.Run(GalleryListBody); }

	/// <summary>Facility 13, the library, stands in the town with the gallery balloon.</summary>
	static void GalleryListBody()
	{
		TownSession.NewPlayer();
		TownSession.ToMainMenu();
		ToTown();
		UISprite balloon = UnityEngine.Object.FindObjectsOfType<UISprite>().Single(s => s.spriteName == "10_icon_irai_gallery" && s.gameObject.activeInHierarchy);
		Assert.True(Player.Host.Touch(Player.Host.PathOf(balloon.transform.parent.gameObject)));
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_GALLERY_LIST, (int)CUIGalleryList.COMMAND.SKILL_CARD);
		TownSession.RunToScene("SkillGallery");
	}

	[Fact]
	public void AnOrderThePlayerCannotFillCannotBeDelivered() { Isolated.Run(UnfilledBody); }

	/// <summary>The player holds a ヒーリングサルヴ (item 7), not what the general store's customer asks
	/// for: the request's deliver button says it can't be delivered, so pressing it sends nothing.</summary>
	static void UnfilledBody()
	{
		User user = PlayerWithACustomer(new[] { 7 });
		TownSession.ToMainMenu();
		ToTown();
		TouchBalloon("ItemBalloon(Clone)");
		Assert.True(Session.RunUntil(() => TownSession.Label("DeliverMain(Clone)/LblItemNameNum") == "ニューズx2", TownSession.Patience), TownSession.Screen());
		Player.Host.Frames(30);

		// The deliver button reports NO_DELIVER, which the town does not act on: no item selection.
		Assert.Null(TownSession.Button(CUIManager.UI_PARTS_ID.DELIVER_REQUEST, (int)CUIDeliverRequest.COMMAND.DELIVER));
		TownSession.Press(CUIManager.UI_PARTS_ID.DELIVER_REQUEST, (int)CUIDeliverRequest.COMMAND.NO_DELIVER);
		Player.Host.Frames(90);
		Assert.Null(TownSession.Button(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1000));
		Assert.Equal("ニューズx2", TownSession.Label("DeliverMain(Clone)/LblItemNameNum"));
		Assert.Empty(Server.Requests(E_PROTO.REQUEST_DELIVERY));
		Assert.Equal(new[] { 7 }, Users.Open().Find(user.LLID).Containers.Select(c => c.ItemId));
	}
}
