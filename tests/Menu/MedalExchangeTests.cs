using System;
using System.Linq;
using GameServer;
using Xunit;

// Medal exchange: the goods of the master data with their prices in medals; an exchange
// (TIFANA_STORE) takes the medals and gives the goods.
public class MedalExchangeTests
{
	const int Medal = 425;	// the medals' item (CUITifanaItemList.UpdateMedalNum)

	[Fact] public void AnExchangeTakesTheMedalsAndGivesTheGoods() { Isolated.Run(AnExchangeTakesTheMedalsAndGivesTheGoodsBody); }
	static void AnExchangeTakesTheMedalsAndGivesTheGoodsBody()
	{
		User user = MenuFlow.Login(u => { for (int i = 0; i < 4; i++) u.AddContainer(Medal, DateTime.Now); });
		CFixedExchangeData goods = CGameData.GetFixedExchangeData(1);
		MenuFlow.OpenShowing(CSceneManager.SCENE.MM_MEDAL_EXCHANGE, "MMMedalExchangeScene", "ItemListCell(Clone)/ItemInfo/Name");
		Assert.Equal("4", MenuFlow.Label("MedalInfo/MedalNum"));
		Assert.Equal(CGameData.GetFixedItemData(goods.itemID).name, MenuFlow.Label("ItemListCell(Clone)#1/ItemInfo/Name"));
		Assert.Equal(goods.price.ToString(), MenuFlow.Label("ItemListCell(Clone)#1/Price"));

		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, 1);
		Assert.NotNull(MenuFlow.Dialog());	// the exchange asked for
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE, -997);	// はい (CUITifanaItemList.USER_ID.YES)

		S_SEND_TIFANA_STORE_DATA sent = (S_SEND_TIFANA_STORE_DATA)MenuFlow.Sent(user, E_PROTO.TIFANA_STORE).Last();
		Assert.Equal(1, sent.COMMODITY_ID);
		User server = MenuFlow.Server(user);
		Assert.Equal(4 - goods.price, server.Containers.Count(c => c.ItemId == Medal));
		Assert.Single(server.Containers, c => c.ItemId == goods.itemID);
		Assert.Equal((4 - goods.price).ToString(), MenuFlow.Label("MedalInfo/MedalNum"));
	}
}
