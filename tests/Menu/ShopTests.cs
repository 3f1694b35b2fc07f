using System.Linq;
using GameServer;
using Xunit;

// The shop: a gem service (more equipment places, a pot) bought with the player's gems, refused without
// enough of them; buying gems goes to the billing stand-in, which answers unpaid unless the test
// itself pays.
public class ShopTests
{
	static CFixedPurchaseServiceData ExpandContainer()
	{
		return CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.EXPAND_CONTAINER);
	}

	[Fact] public void MoreEquipmentPlacesCostGemsOnTheServerAndWithoutEnoughAreNotBought() { Isolated.Run(MoreEquipmentPlacesCostGemsOnTheServerBody); }
	static void MoreEquipmentPlacesCostGemsOnTheServerBody()
	{
		User user = MenuFlow.Login(u => u.VirtualMoney = 7);
		MenuFlow.Open(CSceneManager.SCENE.MM_SHOP, (int)CMMShopScene.STATE.SHOP, "MMShopScene");
		Assert.Equal("装備数を増やす", MenuFlow.Label("ShopItem6/LblName"));
		int cost = ExpandContainer().costValue, effect = ExpandContainer().effectValue;

		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SHOP, (int)CUIMMShop.COMMAND.EXPAND_CONTAINER);
		Assert.Equal(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_BUY_CONTAINER_CAPACITY, cost, effect, 100), MenuFlow.Dialog());
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, -2001);	// はい

		MenuFlow.RunToState((int)CMMShopScene.STATE.EXPAND_CONTAINER_RESULT);
		Assert.Equal(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_BUY_CONTAINER_CAPACITY_DONE, 100, 100 + effect), MenuFlow.Dialog());
		Assert.Single(MenuFlow.Sent(user, E_PROTO.SHOP_COMMAND));
		User server = MenuFlow.Server(user);
		Assert.Equal(7 - cost, server.VirtualMoney);
		Assert.Equal(100 + effect, server.ContainerCapacity);
		Assert.Equal(7 - cost, (int)CGameData.GetPlayerData().GetVirtualMoney());

		// Again, with fewer gems left than the cost: the shortage notice, nothing sent.
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, -2000);	// OK
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SHOP, (int)CUIMMShop.COMMAND.EXPAND_CONTAINER);
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, -2001);
		MenuFlow.RunToState((int)CMMShopScene.STATE.GEM_SHORTAGE);
		Assert.Single(MenuFlow.Sent(user, E_PROTO.SHOP_COMMAND));
		Assert.Equal(100 + effect, MenuFlow.Server(user).ContainerCapacity);
	}

	/// <summary>The beginner's pack (pack 0 of FixedPurchaseLimitedData, on sale for its term from
	/// the player's entry): its gems taken, its places added, its prizes (an LP ticket, a gacha
	/// ticket, salves) in the present box, and it is not offered again; the limited pack, dearer
	/// than the gems left, is refused with nothing sent.</summary>
	[Fact] public void TheBeginnersPackIsBoughtOnceAndADearerPackIsRefused() { Isolated.Run(TheBeginnersPackIsBoughtOnceAndADearerPackIsRefusedBody); }
	static void TheBeginnersPackIsBoughtOnceAndADearerPackIsRefusedBody()
	{
		User user = MenuFlow.Login(u => u.VirtualMoney = 40);
		MenuFlow.Open(CSceneManager.SCENE.MM_SHOP, (int)CMMShopScene.STATE.SHOP, "MMShopScene");
		Assert.Equal("ビギナーズパック", MenuFlow.Label("ShopItem1/LblName"));
		CFixedPurchaseLimitedData pack = CGameData.GetFixedPurchaseLimitedData(0);

		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SHOP, (int)CUIMMShop.COMMAND.BEGINNERS_PACK);
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_PACK, (int)CUIMMShopPurchasePack.COMMAND.PURCHASE);
		MenuFlow.Tap("MsgDialog_Panel(Clone)/Window/DialogButton(Clone)");	// はい
		Assert.Equal(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_BUY_CONTAINER_CAPACITY_DONE, 100, 100 + pack.container), MenuFlow.Dialog());
		User server = MenuFlow.Server(user);
		Assert.Equal(40 - pack.cost, server.VirtualMoney);
		Assert.Equal(100 + pack.container, server.ContainerCapacity);
		Assert.Equal(40 - pack.cost, (int)CGameData.GetPlayerData().GetVirtualMoney());
		Assert.Equal(new[] { CGameData.REWARD_CATEGORY.LP_TICKET, CGameData.REWARD_CATEGORY.LOTTRY_TICKET, CGameData.REWARD_CATEGORY.ITEM },
			server.Presents.Where(p => p.TableId == 4).Select(p => (CGameData.REWARD_CATEGORY)p.Type).ToArray());

		MenuFlow.Tap("MsgDialog_Panel(Clone)/Window/DialogButton(Clone)");
		MenuFlow.Tap("MsgDialog_Panel(Clone)/Window/DialogButton(Clone)");
		MenuFlow.RunToState((int)CMMShopScene.STATE.SHOP);
		Assert.Null(MenuFlow.Label("ShopItem1/LblName"));
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SHOP, (int)CUIMMShop.COMMAND.LIMITED_PACK);
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_PACK, (int)CUIMMShopPurchasePack.COMMAND.PURCHASE);
		MenuFlow.RunToState((int)CMMShopScene.STATE.GEM_SHORTAGE);
		Assert.Single(MenuFlow.Sent(user, E_PROTO.LIMITED_SHOP));
	}

	/// <summary>A pack's tickets spent: the LP ticket fills the LP (SHOP_COMMAND with USE_TICKET),
	/// the gacha ticket draws the gem gacha (LOTTERY with LOT_USE_TICKET), no gems taken.</summary>
	[Fact] public void AnLPTicketFillsTheLPAndAGachaTicketDraws() { Isolated.Run(AnLPTicketFillsTheLPAndAGachaTicketDrawsBody); }
	static void AnLPTicketFillsTheLPAndAGachaTicketDrawsBody()
	{
		User user = MenuFlow.Login(u => { u.LPTicket = 1; u.GachaTicket = 1; u.LP = 1; u.LPRecovered = GameServer.Session.Time(System.DateTime.Now); });
		MenuFlow.Open(CSceneManager.SCENE.MM_SHOP, (int)CMMShopScene.STATE.SHOP, "MMShopScene");
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SHOP, (int)CUIMMShop.COMMAND.RECOVER_LP);
		MenuFlow.Tap("MsgDialog_Panel(Clone)/Window/DialogButton(Clone)#1");	// the ticket
		User server = MenuFlow.Server(user);
		Assert.Equal(0, server.LPTicket);
		Assert.Equal(Master.MaxLP(server), server.LP);
		Assert.Equal(server.LP, CGameData.GetPlayerData().GetLP());

		MenuFlow.Open(CSceneManager.SCENE.MM_GACHA, "MMGachaScene", (int)CMMGachaScene.STATE.GACHA);
		MenuFlow.Tap("ListRootV_Panel(Clone)/DragPanel/RareGachaWindow(Clone)/MenuButton(Clone)");	// the ticket
		MenuFlow.Tap("MsgDialog_Panel(Clone)/Window/DialogButton(Clone)");
		Assert.True(Session.RunUntil(() => MenuFlow.Scene == "MMGachaMachineScene", MenuFlow.Patience), MenuFlow.Screen());
		Assert.True(((S_SEND_LOTTERY_DATA)MenuFlow.Sent(user, E_PROTO.LOTTERY).Single()).LOT_USE_TICKET);
		Assert.Equal(0, MenuFlow.Server(user).GachaTicket);
		Assert.Single(MenuFlow.Server(user).Containers);
		Assert.Equal(0, MenuFlow.Server(user).VirtualMoney);
	}

	/// <summary>A pot costs the price the shop shows, the pot table's price of the pot bought (the
	/// fourth: 20 gems), not the service's flat cost.</summary>
	[Fact] public void APotCostsThePriceTheShopShows() { Isolated.Run(APotCostsThePriceTheShopShowsBody); }
	static void APotCostsThePriceTheShopShowsBody()
	{
		User user = MenuFlow.Login(u =>
		{
			u.VirtualMoney = 25;
			for (int id = 0; id < 3; id++) u.Pots.Add(new Pot { Id = id });
		});
		MenuFlow.Open(CSceneManager.SCENE.MM_SHOP, (int)CMMShopScene.STATE.SHOP, "MMShopScene");
		int price = CGameData.GetFixedPotData(4).gemPrice;
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SHOP, (int)CUIMMShop.COMMAND.ADD_POT);
		Assert.Equal(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_KAMA_YN, price), MenuFlow.Dialog());
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, -2001);	// はい

		MenuFlow.RunToState((int)CMMShopScene.STATE.ADD_POT_RESULT);
		User server = MenuFlow.Server(user);
		Assert.Equal(4, server.Pots.Count);
		Assert.Equal(25 - price, server.VirtualMoney);
		Assert.Equal(25 - price, (int)CGameData.GetPlayerData().GetVirtualMoney());
	}

	[Fact] public void BuyingGemsEndsUnpaidAndCreditsOnlyWhatIsPaid() { Isolated.Run(BuyingGemsEndsUnpaidAndCreditsOnlyWhatIsPaidBody); }
	static void BuyingGemsEndsUnpaidAndCreditsOnlyWhatIsPaidBody()
	{
		User user = MenuFlow.Login(u => u.VirtualMoney = 10);
		MenuFlow.Open(CSceneManager.SCENE.MM_SHOP, (int)CMMShopScene.STATE.PURCHASE_GEM, "MMShopScene");
		CFixedPurchaseItemData pack = CGameData.GetFixedPurchaseItemData(0);
		Assert.Equal(pack.AndroidName, MenuFlow.Label("GemItem0/LblName"));

		// The billing stand-in: the player cancels.
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_GEM, 0);
		Assert.Equal(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_GEMCANCEL_NAR), MenuFlow.Dialog());
		Assert.Single(MenuFlow.Sent(user, E_PROTO.GET_PURCHASE_ID));
		Assert.Empty(MenuFlow.Sent(user, E_PROTO.BUY_VIRTUAL_MONEY));
		Assert.Equal(10, MenuFlow.Server(user).VirtualMoney);
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)CUIMMShopPurchaseGem.COMMAND.OK);

		// This test's own payment.
		MobageBankDebit.Paid = true;
		try
		{
			MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_GEM, 0);
		}
		finally
		{
			MobageBankDebit.Paid = false;
		}
		Assert.Equal(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_BUY_GEMFINISH_NAR), MenuFlow.Dialog());
		Assert.Single(MenuFlow.Sent(user, E_PROTO.BUY_VIRTUAL_MONEY));
		Assert.Equal(10 + pack.amount, MenuFlow.Server(user).VirtualMoney);
		Assert.Equal(10 + pack.amount, (int)CGameData.GetPlayerData().GetVirtualMoney());
	}
}
