using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Job 4, the stores: the Tifana store (the main menu's store banner) lists its goods with their
// prices and sells one for gems (TIFANA_STORE: the server books it, the header shows the new
// total); a player without the gems is sent to the gem shop (its billing: ShopTests) and gets
// nothing. A good of a limited number that the player has bought up (commodity 1, two
// ヒーリングサルヴ) is left out of the list. The Pamela store (the same list part, too few goods to
// scroll) lists its goods and sells one for Pamela points; a recipe book the player holds is left
// out of it, and buying it again is refused. A boost acts as soon as it is bought.
public class StoreTests
{
	const int Yes = -997;   // CUITifanaItemList.USER_ID.YES
	const int Ok = -999;     // CUITifanaItemList.USER_ID.OK
	const int Return = -1000; // CUITifanaItemList.USER_ID.RETURN

	static void ToStore(CFixedBannerData.LINK_CATEGORY banner, string firstGood)
	{
		TownSession.PressBanner(banner);
		Assert.True(Session.RunUntil(() => Session.Labels().Any(l => l.EndsWith("/ItemInfo/Name: " + firstGood) || l.EndsWith("/RecipeBookInfo/Name: " + firstGood)), TownSession.Patience), TownSession.Screen());
		Player.Host.Frames(30);
	}

	[Fact]
	public void TheTifanaStoreSellsForGemsAndThePamelaStoreForItsPoints() { Isolated.Run(SellBody); }

	static void SellBody()
	{
		User user = TownSession.NewPlayer(u =>
		{
			u.VirtualMoney = 500;
			u.PamelaPoint = 300;
			u.TifanaPurchases.Add(new StorePurchase { Id = 1, Count = 2, Date = "2020-01-01 00:00:00" });
		});
		TownSession.ToMainMenu();
		ToStore(CFixedBannerData.LINK_CATEGORY.GENERAL_STORE, "木の杖");
		Assert.DoesNotContain(Session.Labels(), l => l.EndsWith("/ItemInfo/Name: ヒーリングサルヴ"));
		// Commodity 2 (木の杖, item 1) is on sale: 80 gems instead of 100.
		Assert.Equal("80", TownSession.Label("ItemListCell(Clone)/Price"));

		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, 2);
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, Yes);
		Assert.True(Session.RunUntil(() => TownSession.Label("SprVirtualMoney/LblMoney") == "420", TownSession.Patience), TownSession.Screen());
		User after = Users.Open().Find(user.LLID);
		Assert.Equal(420, after.VirtualMoney);
		Assert.Equal(new[] { 1 }, after.Containers.Select(c => c.ItemId));

		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, Ok);
		Assert.True(Session.RunUntil(() => TownSession.Label("MsgDialog_Panel(Clone)/DragPanel/Message/MsgLabel") == null, TownSession.Patience), TownSession.Screen());
		Player.Host.Frames(30);
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, Return);
		TownSession.RunToScene("MMMainScene");
		ToStore(CFixedBannerData.LINK_CATEGORY.PAMELA_STORE, "装身具の本");
		Assert.Equal("MMPamelaStoreScene", Application.loadedLevelName);
		Assert.Equal("200", TownSession.Label("ItemListCell(Clone)/PricePoint"));
		Assert.Equal("300", TownSession.Label("SprPamelaPoint/LblMoney"));

		// Its list of three is too short to scroll, and still takes the press: commodity 1 (five
		// 魔法の草) for 50 Pamela points.
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, 1);
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, Yes);
		Assert.True(Session.RunUntil(() => TownSession.Label("SprPamelaPoint/LblMoney") == "250", TownSession.Patience), TownSession.Screen());
		after = Users.Open().Find(user.LLID);
		Assert.Equal(250, after.PamelaPoint);
		Assert.Equal(new[] { 1, 5, 5, 5, 5, 5 }, after.Containers.Select(c => c.ItemId));
	}

	/// <summary>A boost of the Tifana store (元気が出る薬, an OTHER item whose influenceID is LP saving)
	/// is used as soon as it is bought: the server keeps its end a day ahead and hands over no item,
	/// the main menu shows its timer, and a hunt's start shows its LP at the LP_DECREMENT percent
	/// (10 at 50), which the server spends.</summary>
	[Fact]
	public void ABoostOfTheTifanaStoreActsAtOnceAndAHuntThenSpendsTheSavedLP() { Isolated.Run(BoostBody); }

	static void BoostBody()
	{
		User user = QuestFlow.ReturningPlayer(u => u.VirtualMoney = 100);
		int lp = user.LP;
		ToStore(CFixedBannerData.LINK_CATEGORY.GENERAL_STORE, "元気が出る薬");
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, 14);
		Assert.True(Session.RunUntil(() => TownSession.Label("MsgDialog_Panel(Clone)/DragPanel/Message/MsgLabel") == "元気が出る薬を50ジェムで買ってすぐ使いますか？", TownSession.Patience), TownSession.Screen());
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, Yes);
		Assert.True(Session.RunUntil(() => TownSession.Label("SprVirtualMoney/LblMoney") == "50", TownSession.Patience), TownSession.Screen());
		User after = Users.Open().Find(user.LLID);
		Assert.Empty(after.Containers);
		Assert.InRange(Master.Time(after.LPSavingEnd, System.DateTime.MinValue), System.DateTime.Now.AddHours(23), System.DateTime.Now.AddHours(25));
		Assert.Equal("", after.ExpBoostEnd);

		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, Ok);
		Player.Host.Frames(30);
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, Return);
		TownSession.RunToScene("MMMainScene");
		Assert.True(Session.RunUntil(() => TownSession.Label("TimeProfit/LblProfit") == "消費LP 1/2", TownSession.Patience), TownSession.Screen());
		Assert.Equal("残り 23時間", TownSession.Label("TimeProfit/LblRemain"));

		const string panel = "UI Root (2D)/Camera/Anchor/Panel/";
		QuestFlow.TapWhenSettled(panel + "ListRootH_Panel(Clone)/DragPanel/StlButton(Clone)#3");
		QuestFlow.TapWhenSettled(panel + "ListRootV_Panel(Clone)/DragPanel/SubjugateRequestListItem(Clone)");
		Assert.True(Session.RunUntil(() => Session.Shows("LblUserName: " + QuestFlow.OwnCandidateName), 600), QuestFlow.Screen());
		QuestFlow.TapWhenSettled(QuestFlow.AssistItem);
		Assert.True(Session.RunUntil(() => Session.Shows("StartConfirm(Clone)/LblLPNum: 5"), 600), QuestFlow.Screen());
		QuestFlow.TapWhenSettled(QuestFlow.StartButton);
		Assert.True(Session.RunUntil(() => QuestFlow.Scene == "Quest", 1500), QuestFlow.Screen());
		Assert.Equal(lp - 5, QuestFlow.Server(user.LLID).LP);
	}

	[Fact]
	public void ARecipeBookThePlayerHoldsIsOffTheListAndItsPurchaseRefused() { Isolated.Run(HeldBookBody); }

	/// <summary>A player who holds 装身具の本 (commodity 0 of Pamela's store): the stock reply leaves
	/// its cell out, and buying it again is refused, its points kept.</summary>
	static void HeldBookBody()
	{
		User user = TownSession.NewPlayer(u =>
		{
			u.PamelaPoint = 300;
			u.RecipeBooks.Add(3);
		});
		TownSession.ToMainMenu();
		ToStore(CFixedBannerData.LINK_CATEGORY.PAMELA_STORE, "魔法の草");
		// The cell of a book held would show its price alone (its info is left out for a book held).
		Assert.Equal(new[] { "50", "5" }, Session.Labels().Where(l => l.Contains("ItemListCell(Clone)")).Where(l => l.Contains("/PricePoint: ")).Select(l => l.Substring(l.IndexOf(": ") + 2)));

		var results = new System.Collections.Generic.List<int>();
		CProtocolMgr.RegCallBack(E_PROTO.TIFANA_STORE, (p, r) => { results.Add(0); return true; }, (p, r) => { results.Add(((JSONPack)r).PROTO_RESULT); return true; });
		CProtocolMgr.Send(E_PROTO.TIFANA_STORE, new S_SEND_TIFANA_STORE_DATA { STORE_TYPE = (int)TIFANA.CTifana.STORE_TYPE.PAMELA, COMMODITY_ID = 0, CONTAINER_ID_PAY = new string[0] });
		Assert.True(Session.RunUntil(() => results.Count > 0, TownSession.Patience), TownSession.Screen());
		Assert.Equal((int)E_PROTO_RESULT.INVALID_DATA, results[0]);
		Assert.Equal(300, Users.Open().Find(user.LLID).PamelaPoint);
	}

	[Fact]
	public void WithoutTheGemsThePurchaseLeadsToTheGemShopAndTheStoreHandsOverNothing() { Isolated.Run(UnpaidBody); }

	static void UnpaidBody()
	{
		User user = TownSession.NewPlayer(u => u.VirtualMoney = 0);
		TownSession.ToMainMenu();
		ToStore(CFixedBannerData.LINK_CATEGORY.GENERAL_STORE, "木の杖");
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, 2);
		Assert.True(Session.RunUntil(() => TownSession.Label("MsgDialog_Panel(Clone)/DragPanel/Message/MsgLabel") == "ジェムが足りません", TownSession.Patience), TownSession.Screen());
		TownSession.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, Yes);
		TownSession.RunToScene("MMShopScene");
		// The gem shop opens on its gem packs.
		Assert.True(Session.RunUntil(() => TownSession.Button(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_GEM, 1) != null, TownSession.Patience), TownSession.Screen());
		User after = Users.Open().Find(user.LLID);
		Assert.Equal(0, after.VirtualMoney);
		Assert.Empty(after.Containers);
		Assert.Equal("0", TownSession.Label("Big/VirtualMoney/LblNum"));
	}
}
