using System;
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;
using Xunit;

// Job 2, the town: the town banner opens the town (its map, facilities and a customer with a
// request); a touch on its balloon opens the request, an item of the player's is delivered, the server books the reward; the challenge that
// delivery fulfils is claimed from the atelier's list; the library's balloon opens the gallery list,
// whose buttons open the galleries.
public class TownTests
{
	/// <summary>A player past the delivery tutorial (event flag 21, which lets customers ask) whose
	/// first customer (ロロナ, customer 1) is in town, holding what she asks for (中和剤, item 6).</summary>
	internal static User PlayerWithACustomer(Action<User> more = null)
	{
		return TownSession.NewPlayer(u =>
		{
			u.EventFlags[21 >> 3] |= 1 << (21 & 7);
			u.Customers.Add(new TownCustomer { Id = 1, State = (int)DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1 });
			u.AddContainer(6, DateTime.Now);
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
		User user = PlayerWithACustomer();
		TownSession.ToMainMenu();
		ToTown();

		// The town's facilities (the atelier's challenge list, the palace's hunt) and the customer's
		// request, asked when the town opened (slot 0: ロロナ wants one 中和剤).
		Assert.True(Shows("ChallengeListBalloon(Clone)"));
		Assert.True(Shows("BattleBalloon(Clone)"));
		Assert.True(Shows("ItemBalloon(Clone)"));
		CCustomerAvailableData asked = CGameData.GetCustomerAvailableData(0);
		Assert.Equal(1, (int)asked.GetCustomerID());
		// The town sent what it worked out (UPDATE_EDIT); the server keeps the request.
		Assert.Contains(Server.Requests(E_PROTO.UPDATE_EDIT), r => ((S_SEND_UPDATE_EDIT_DATA)r).CUSTOMER_AVAILABLE_CORE_CUSTOMER_ID.Contains((byte)1));
		Assert.Equal(1, Users.Open().Find(user.LLID).RequestSlots.Count(s => s.CustomerId == 1));

		TouchBalloon("ItemBalloon(Clone)");
		Assert.True(Session.RunUntil(() => TownSession.Label("DeliverMain(Clone)/LblItemNameNum") == "中和剤x1", TownSession.Patience), TownSession.Screen());
		Assert.Equal("100", TownSession.Label("DeliverMain(Clone)/RewardMoney/LblMoneyNum"));

		TownSession.Press(CUIManager.UI_PARTS_ID.DELIVER_REQUEST, 1);
		// The items that meet the request: the player's one 中和剤.
		TownSession.Press(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, 0);
		Assert.True(Session.RunUntil(() => TownSession.Label("SelNum/LblSelectedNum") == "1", TownSession.Patience), TownSession.Screen());
		TownSession.Press(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1000);
		TownSession.Click(CUIManager.UI_PARTS_ID.DELIVER_RESULT, 0);
		Assert.True(Session.RunUntil(() => TownSession.Label("Big/GameMoney/LblNum") == "1100" && Users.Open().Find(user.LLID).GameMoney == 1100, TownSession.Patience), TownSession.Screen());

		User after = Users.Open().Find(user.LLID);
		Assert.Equal(1000 + 100, after.GameMoney);
		Assert.DoesNotContain(after.Containers, c => c.ItemId == 6);
		Assert.NotEqual("0000-00-00 00:00:00", after.RequestSlots.Single(s => s.SlotId == 0).ClearTime);
		// The selection screen is gone with the delivery.
		Assert.Null(TownSession.Label("SelNum/LblSelectedNum"));

		// One request done fulfils challenge 1 (reward: 500 money), claimed from the atelier's list.
		Assert.Equal(1, CGameData.GetAchievableChallengeNum());
		TouchBalloon("ChallengeListBalloon(Clone)");
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_EDIT_CHALLENGE_LIST, 1);
		Assert.True(Session.RunUntil(() => Users.Open().Find(user.LLID).Challenges.Any(c => c.Id == 1), TownSession.Patience), TownSession.Screen());
		after = Users.Open().Find(user.LLID);
		Assert.Equal(1100 + 500, after.GameMoney);
		Assert.Equal((int)DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED, after.Challenges.Single(c => c.Id == 1).State);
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

	/// <summary>The player holds a ヒーリングサルヴ (item 7), not what ロロナ asks for: the request's
	/// deliver button says it can't be delivered, so pressing it sends nothing.</summary>
	static void UnfilledBody()
	{
		User user = TownSession.NewPlayer(u =>
		{
			u.EventFlags[21 >> 3] |= 1 << (21 & 7);
			u.Customers.Add(new TownCustomer { Id = 1, State = (int)DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1 });
			u.AddContainer(7, DateTime.Now);
		});
		TownSession.ToMainMenu();
		ToTown();
		TouchBalloon("ItemBalloon(Clone)");
		Assert.True(Session.RunUntil(() => TownSession.Label("DeliverMain(Clone)/LblItemNameNum") == "中和剤x1", TownSession.Patience), TownSession.Screen());
		Player.Host.Frames(30);

		// The deliver button reports NO_DELIVER, which the town does not act on: no item selection.
		Assert.Null(TownSession.Button(CUIManager.UI_PARTS_ID.DELIVER_REQUEST, (int)CUIDeliverRequest.COMMAND.DELIVER));
		TownSession.Press(CUIManager.UI_PARTS_ID.DELIVER_REQUEST, (int)CUIDeliverRequest.COMMAND.NO_DELIVER);
		Player.Host.Frames(90);
		Assert.Null(TownSession.Button(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM, -1000));
		Assert.Equal("中和剤x1", TownSession.Label("DeliverMain(Clone)/LblItemNameNum"));
		Assert.Empty(Server.Requests(E_PROTO.REQUEST_DELIVERY));
		Assert.Equal(new[] { 7 }, Users.Open().Find(user.LLID).Containers.Select(c => c.ItemId));
	}
}
