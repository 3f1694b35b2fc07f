using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;
using MIX;

// Part mix's jobs, each from the title through the main menu into the atelier, each in a fresh
// application domain (the main menu's manager is a singleton that would remember the first).
public class MixJobTests
{
	const CUIManager.UI_PARTS_ID Menu = CUIManager.UI_PARTS_ID.MIX_MENU;
	const CUIManager.UI_PARTS_ID Recipes = CUIManager.UI_PARTS_ID.MIX_RECIPE_LIST;
	const CUIManager.UI_PARTS_ID Categories = CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST;
	const CUIManager.UI_PARTS_ID Properties = CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST;
	const CUIManager.UI_PARTS_ID Result = CUIManager.UI_PARTS_ID.MIX_RESULT;
	const int Ok = (int)USER_ID.YES, Yes = (int)USER_ID.YES2;

	/// <summary>Job 1: pot, recipe, materials by おまかせ, a property, confirm; MIX takes the
	/// recipe, pot, materials and property to the server; the pot's item comes out with its quality;
	/// the materials are gone. The recipes whose materials the player lacks are refused first, one
	/// short of a category by naming it.</summary>
	[Fact]
	public void MixAnItem()
	{
		Isolated.Run(MixAnItemJob);
	}

	static void MixAnItemJob()
	{
		Container nuts = null, herb = null;
		User user = TownSession.NewPlayer(u =>
		{
			u.RecipeBooks.Add(2);						// 薬の本
			nuts = MixSession.Give(u, 4, 30, 1);		// ニューズ, 癒しの力
			herb = MixSession.Give(u, 5, 50, 2, 4);	// 魔法の草, よい香り and 鋭い刃
		});
		MixSession.ToAtelier();

		MixSession.Press(Menu, 0);					// pot 0
		MixSession.WaitFor(CMix.STATE.RECIPE_SELECT);
		MixSession.Press(Recipes, 2);				// ヒーリングサルヴ from 中和剤, which the player has not
		MixSession.Press(Recipes, Ok);
		MixSession.WaitFor(CMix.STATE.RECIPE_SELECT_DLG);
		Assert.True(MixSession.Shows("調合できません"), MixSession.Screen());
		MixSession.Press(Recipes, Ok);
		MixSession.WaitFor(CMix.STATE.RECIPE_SELECT);
		MixSession.Press(Recipes, 4);				// 薬の本's ヒーリングサルヴ from two 薬の材料, of which the player has one
		MixSession.Press(Recipes, Ok);
		MixSession.WaitFor(CMix.STATE.RECIPE_SELECT_DLG);
		Assert.True(MixSession.Shows("（薬の材料）が足りません"), MixSession.Screen());
		MixSession.Press(Recipes, Ok);
		MixSession.WaitFor(CMix.STATE.RECIPE_SELECT);

		MixSession.Press(Recipes, 0);				// 中和剤 from ニューズ and 魔法の草 (recipe row 0)
		Assert.Equal(0, CMix.RecipeID);
		MixSession.Press(Recipes, Ok);
		MixSession.WaitFor(CMix.STATE.CATEGORY_SELECT);
		MixSession.Press(Categories, (int)USER_ID.EASY_MIX);
		Assert.Equal(new[] { ulong.Parse(nuts.Id), ulong.Parse(herb.Id) }, CMix.GetAllMaterialList());
		MixSession.Press(Categories, Ok);
		MixSession.WaitFor(CMix.STATE.PROPERTY_SELECT);
		Assert.True(MixSession.Shows("聖なる癒し"), MixSession.Screen());	// 癒しの力 and よい香り combine; a salve takes no 鋭い刃
		MixSession.Press(Properties, 0);
		MixSession.Press(Properties, Ok);
		MixSession.Press(Properties, Yes);
		MixSession.WaitFor(CMix.STATE.MIX_START);

		S_SEND_MIX_DATA start = Server.Requests(E_PROTO.MIX).Cast<S_SEND_MIX_DATA>().Last();
		Assert.Equal((byte)SERVER_TYPE.MIX_START, start.MIX_ALL_TYPE);
		Assert.Equal(0, start.MIX_ALL_POT_ID);
		Assert.Equal(0, start.MIX_ALL_RECIPE_ID);
		Assert.Equal(new[] { nuts.Id, herb.Id }, start.MIX_ALL_MATERIAL_ID);
		Assert.Equal(new ushort[] { 3, 0, 0, 0, 0 }, start.MIX_ALL_PROPERTY_ID);
		Assert.True(MixSession.Shows("錬成開始"), MixSession.Screen());

		MixSession.Press(Result, CUIMixResult.LIST_INPUT.NEXT);
		MixSession.WaitFor(CMix.STATE.TOP_MENU);
		MixSession.Press(Menu, 0);					// the recipe takes no time: the pot is done
		MixSession.WaitFor(CMix.STATE.RESULT);
		Assert.True(MixSession.Shows("錬成完了"), MixSession.Screen());
		Assert.True(MixSession.Shows("Type_Mix/Name: 中和剤"), MixSession.Screen());
		Assert.True(MixSession.Shows("Type_Mix/Quality/Num: 60"), MixSession.Screen());	// (30 + 50) / 2, raised 50%

		Container made = Users.Open().Find(user.LLID).Containers.Single(c => c.ItemId == 6);
		Assert.Equal(60, made.Level);
		Assert.Equal(6, CGameData.GetContainerData(ulong.Parse(made.Id)).GetItemID());
		Assert.DoesNotContain(Users.Open().Find(user.LLID).Containers, c => c.Id == nuts.Id || c.Id == herb.Id);
		Assert.Null(CGameData.GetContainerData(ulong.Parse(nuts.Id)));
		Assert.Null(CGameData.GetContainerData(ulong.Parse(herb.Id)));
	}

	/// <summary>Job 2: the recipe book list opens from the top menu and sells the books on sale (one
	/// whose unlock condition, quest 100, the player has met), whose equipment recipe can then be
	/// made, and quality up feeds the player's own equipment to its staff: the server's experience
	/// and level are the ones the client works out, the materials are gone.</summary>
	[Fact]
	public void RecipeBookAndQualityUp()
	{
		Isolated.Run(RecipeBookAndQualityUpJob);
	}

	static void RecipeBookAndQualityUpJob()
	{
		Container staff = null, sword = null, clothes = null;
		User user = TownSession.NewPlayer(u =>
		{
			u.ProgressStarted = true;
			u.Quests.Add(new QuestRecord { Id = 100, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED });
			staff = MixSession.Give(u, 1, 0);		// 木の杖
			sword = MixSession.Give(u, 8, 0);		// 騎士の剣
			clothes = MixSession.Give(u, 2, 0);		// 旅人の服
			MixSession.Give(u, 22, 5);
			MixSession.Give(u, 22, 5);				// two 布, what 皮のお守り is made of
		});
		MixSession.ToAtelier();

		MixSession.Press(Menu, (int)USER_ID.TOP_BUY_RECIPE_BOOK);
		MixSession.WaitFor(CMix.STATE.BUY_RECIPE_BOOK);
		Assert.True(MixSession.Shows("薬の本") && MixSession.Shows("装身具の本"), MixSession.Screen());
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_RECIPEBOOK_LIST, Ok);		// 薬の本, 500
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_RECIPEBOOK_LIST, Yes);
		Assert.True(Session.RunUntil(() => Users.Open().Find(user.LLID).RecipeBooks.Contains(2), MixSession.Patience), MixSession.Screen());
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_RECIPEBOOK_LIST, Ok);		// 装身具の本, 300
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_RECIPEBOOK_LIST, Yes);
		MixSession.WaitFor(CMix.STATE.TOP_MENU);		// no other book is on sale
		S_SEND_MIX_DATA buy = Server.Requests(E_PROTO.MIX).Cast<S_SEND_MIX_DATA>().Last();
		Assert.Equal((byte)SERVER_TYPE.RECIPE_BOOK, buy.MIX_ALL_TYPE);
		Assert.Equal(3, buy.MIX_ALL_BOOK_ID);
		Assert.Equal(new[] { 2, 3 }, Users.Open().Find(user.LLID).RecipeBooks);
		Assert.Equal(200u, CGameData.GetPlayerData().GetGameMoney());
		Assert.Equal(DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED, CGameData.GetRecipeBookData(3).GetState());
		// 皮のお守り (recipe 4), equipment of rank C, is made one a mix (its rank's bonus).
		Assert.Equal(1, CMix.GetEnableMakeNum(4, 10));

		MixSession.Press(Menu, (int)USER_ID.TOP_QUALITY_UP);
		MixSession.WaitFor(CMix.STATE.QUALITY_UP_BASE);
		Assert.True(MixSession.Shows("木の杖"), MixSession.Screen());
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, CUIMixItemList.LIST_INPUT.NEXT);
		MixSession.WaitFor(CMix.STATE.QUALITY_UP);
		Assert.Equal(ulong.Parse(staff.Id), CMix.BaseContainerID);
		Assert.True(MixSession.Shows("MixQualityUpInfo(Clone)/Name: 木の杖"), MixSession.Screen());
		Assert.True(Session.RunUntil(() => !CFade.Instance.IsFade() && GameObject.Find("QUMaterialMenu_0") != null, MixSession.Patience), MixSession.Screen());
		Player.Host.Frames(30);
		Assert.True(Player.Host.Tap(Player.Host.PathOf(GameObject.Find("QUMaterialMenu_0"))));	// the first material slot
		MixSession.WaitFor(CMix.STATE.QUALITY_UP_MATERIAL);
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, 2);		// after the two 布
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, 3);
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, CUIMixItemList.LIST_INPUT.NEXT);
		MixSession.WaitFor(CMix.STATE.QUALITY_UP);
		Assert.Equal(new[] { ulong.Parse(sword.Id), ulong.Parse(clothes.Id) }, CMix.GetQUValidMaterialList().OrderBy(id => id));
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP, Ok);
		MixSession.WaitFor(CMix.STATE.QUALITY_UP_RESULT);
		Assert.True(MixSession.Shows("錬磨"), MixSession.Screen());

		S_SEND_MIX_DATA up = Server.Requests(E_PROTO.MIX).Cast<S_SEND_MIX_DATA>().Last();
		Assert.Equal((byte)SERVER_TYPE.QUALITY_UP, up.MIX_ALL_TYPE);
		Assert.Equal(ulong.Parse(staff.Id), up.MIX_ALL_BASE_ID);
		Container served = Users.Open().Find(user.LLID).Containers.Single(c => c.Id == staff.Id);
		CContainerData kept = CGameData.GetContainerData(ulong.Parse(staff.Id));
		// 騎士の剣 (a weapon) and 旅人の服 (ロロナ's): 10 x 1.25 each; more on a great success.
		Assert.True(24 <= served.Experience, "experience " + served.Experience);
		Assert.Equal((uint)served.Experience, kept.GetExperience());
		Assert.Equal(served.Level, kept.GetLevel());
		Assert.True(1 <= served.Level);
		Assert.DoesNotContain(Users.Open().Find(user.LLID).Containers, c => c.Id == sword.Id || c.Id == clothes.Id);
		Assert.Null(CGameData.GetContainerData(ulong.Parse(sword.Id)));
	}

	/// <summary>The books' own recipes: 薬の本's salve from two medicine materials (by category) and
	/// 装身具の本's 皮のお守り from two 布 (quality 5, as Pamela's store sells it), each in a pot finished
	/// now for a gem: the salve has its materials' average quality, and the charm, whose level that
	/// average is, comes out under its rank's cap, so quality up takes it as a base.</summary>
	[Fact]
	public void TheBooksRecipesMixAndTheCharmComesOutUnderItsCap()
	{
		Isolated.Run(BooksRecipesJob);
	}

	static void BooksRecipesJob()
	{
		User user = TownSession.NewPlayer(u =>
		{
			u.RecipeBooks.AddRange(new[] { 2, 3 });
			u.VirtualMoney = 2;
			MixSession.Give(u, 5, 40);
			MixSession.Give(u, 5, 60);				// two 魔法の草, medicine materials
			MixSession.Give(u, 22, 5);
			MixSession.Give(u, 22, 5);				// two 布
		});
		MixSession.ToAtelier();
		StartMix(0, 5);								// 薬の本's ヒーリングサルヴ
		StartMix(1, 4);								// 装身具の本's 皮のお守り

		MixSession.Press(Menu, (int)CUIMixMenu.LIST_INPUT.RIGHT_NOW);		// pot 0 has a minute to go: finished now for a gem
		MixSession.Press(Menu, Yes);
		MixSession.WaitFor(CMix.STATE.RESULT);
		Assert.True(MixSession.Shows("Type_Mix/Name: ヒーリングサルヴ") && MixSession.Shows("Type_Mix/Quality/Num: 50"), MixSession.Screen());
		MixSession.Press(Result, CUIMixResult.LIST_INPUT.NEXT);
		MixSession.Press(CUIManager.UI_PARTS_ID.ITEM_INFORMATION, Ok);		// the item made, shown
		MixSession.WaitFor(CMix.STATE.TOP_MENU);
		MixSession.Press(Menu, (int)CUIMixMenu.LIST_INPUT.NUM + (int)CUIMixMenu.LIST_INPUT.RIGHT_NOW);		// pot 1, the same
		MixSession.Press(Menu, Yes);
		MixSession.WaitFor(CMix.STATE.RESULT);
		Assert.True(MixSession.Shows("Type_Mix/Name: 皮のお守り") && MixSession.Shows("Type_Mix/Lv/Numer: 6") && MixSession.Shows("Type_Mix/Lv/Denom: 11"), MixSession.Screen());
		Container charm = Users.Open().Find(user.LLID).Containers.Single(c => c.ItemId == 3);
		Assert.Equal(5, charm.Level);
		Assert.Equal(50, Users.Open().Find(user.LLID).Containers.Single(c => c.ItemId == 7).Level);
		MixSession.Press(Result, CUIMixResult.LIST_INPUT.NEXT);
		MixSession.Press(CUIManager.UI_PARTS_ID.ITEM_INFORMATION, Ok);
		MixSession.WaitFor(CMix.STATE.TOP_MENU);

		MixSession.Press(Menu, (int)USER_ID.TOP_QUALITY_UP);
		MixSession.WaitFor(CMix.STATE.QUALITY_UP_BASE);
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, 0);
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, CUIMixItemList.LIST_INPUT.NEXT);
		MixSession.WaitFor(CMix.STATE.QUALITY_UP);
		Assert.Equal(ulong.Parse(charm.Id), CMix.BaseContainerID);
	}

	/// <summary>A pot, a recipe, おまかせ, decide and yes: MIX_START puts the recipe in the pot.</summary>
	static void StartMix(int pot, int recipe)
	{
		MixSession.Press(Menu, pot * (int)CUIMixMenu.LIST_INPUT.NUM + (int)CUIMixMenu.LIST_INPUT.POT);
		MixSession.WaitFor(CMix.STATE.RECIPE_SELECT);
		MixSession.Press(Recipes, recipe);
		MixSession.Press(Recipes, Ok);
		MixSession.WaitFor(CMix.STATE.CATEGORY_SELECT);
		MixSession.Press(Categories, (int)USER_ID.EASY_MIX);
		MixSession.Press(Categories, Ok);
		MixSession.Press(Categories, Yes);
		MixSession.WaitFor(CMix.STATE.MIX_START);
		Assert.Equal(recipe, Server.Requests(E_PROTO.MIX).Cast<S_SEND_MIX_DATA>().Last().MIX_ALL_RECIPE_ID);
		MixSession.Press(Result, CUIMixResult.LIST_INPUT.NEXT);
		MixSession.WaitFor(CMix.STATE.TOP_MENU);
	}

	/// <summary>Job 3: the sale lists the containers; decide takes no tap until one is picked; one,
	/// then two, are sold (MIX of type SALE): the server credits their price and Pamela points and
	/// deletes them, and the client's containers follow.</summary>
	[Fact]
	public void SellItems()
	{
		Isolated.Run(SellItemsJob);
	}

	static void SellItemsJob()
	{
		Container staff = null, sword = null, nuts = null;
		User user = TownSession.NewPlayer(u =>
		{
			staff = MixSession.Give(u, 1, 10);		// 木の杖: 200 at quality 10, 10% of it; 5 Pamela points
			sword = MixSession.Give(u, 8, 0);		// 騎士の剣: 20; 3 Pamela points
			nuts = MixSession.Give(u, 4, 0);			// ニューズ: 10 x 0.4 x 10%, nothing
		});
		int money = user.GameMoney;
		MixSession.ToAtelier();
		MixSession.Press(Menu, (int)USER_ID.TOP_SALE);
		MixSession.WaitFor(CMix.STATE.SALE);
		const string decide = "UI Root (2D)/Camera/Anchor/Panel/MixItemInfo(Clone)/MenuButton(Clone)";
		Assert.True(Session.RunUntil(() => Player.Host.Find(decide) != null, MixSession.Patience), MixSession.Screen());
		Assert.False(Player.Host.Tap(decide));		// none picked: its collider is off
		Sell(1);									// the list puts the material first: ニューズ, 木の杖, 騎士の剣
		User after = Users.Open().Find(user.LLID);
		Assert.Equal(money + 20, after.GameMoney);
		Assert.Equal(5, after.PamelaPoint);
		Assert.Equal(new[] { sword.Id, nuts.Id }, after.Containers.Select(c => c.Id));
		Assert.Null(CGameData.GetContainerData(ulong.Parse(staff.Id)));

		MixSession.WaitFor(CMix.STATE.SALE);
		Sell(0, 1);
		MixSession.WaitFor(CMix.STATE.TOP_MENU);		// nothing left to sell
		after = Users.Open().Find(user.LLID);
		Assert.Equal(money + 40, after.GameMoney);
		Assert.Equal(8, after.PamelaPoint);
		Assert.Empty(after.Containers);
		Assert.Equal(0, CGameData.GetContainerDataNum());
		Assert.Equal((uint)after.GameMoney, CGameData.GetPlayerData().GetGameMoney());
	}

	/// <summary>Picks the list's elements, decides and says yes; the sale's MIX takes them.</summary>
	static void Sell(params int[] elements)
	{
		int sent = Server.Requests(E_PROTO.MIX).Count();
		foreach (int element in elements) MixSession.Press(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, element);
		Assert.True(MixSession.Shows("SelectInfo/Numer: " + elements.Length), MixSession.Screen());
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, CUIMixItemList.LIST_INPUT.NEXT);
		Assert.True(MixSession.Shows("売りますか？"), MixSession.Screen());
		MixSession.Press(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST, CUIMixItemList.LIST_INPUT.YES);
		Assert.True(Session.RunUntil(() => Server.Requests(E_PROTO.MIX).Count() > sent && CMix.State != CMix.STATE.SALE_CONNECTING, MixSession.Patience), MixSession.Screen());
		Assert.Equal((byte)SERVER_TYPE.SALE, Server.Requests(E_PROTO.MIX).Cast<S_SEND_MIX_DATA>().Last().MIX_ALL_TYPE);
		Assert.Equal(elements.Length, Server.Requests(E_PROTO.MIX).Cast<S_SEND_MIX_DATA>().Last().MIX_ALL_MATERIAL_ID.Length);
	}
}
