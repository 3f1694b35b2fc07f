using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Part ui, job "lists": a vertical list part (CUIManager's LIST_ROOTV_TEST, CUIListRootV_Panel)
// built the way the list screens build theirs (CUISelectItem: one ItemListItem per id, its button
// reporting the row) shows one row per item top-down, scrolls over the rows that don't fit, and a
// press on a row hands its id to the caller; an empty list has no scrollbar. The quest start's
// item choice (CUIGeneralSelectItem, a CUISelectListPage on CUIListRoot_Page) pages the logged-in
// player's items five by three, and a press on one picks that item.
public class ListTests
{
	static CUIListRootV_Panel OpenList(int rows, System.Action<int> onClick)
	{
		var list = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.LIST_ROOTV_TEST) as CUIListRootV_Panel;
		list.callbackOnClickFunc = onClick;
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/ItemListItem") as GameObject;
		var items = new List<GameObject>();
		for (int i = 0; i < rows; i++)
		{
			GameObject row = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
			UIWidget widget = row.GetComponent<UIWidget>();
			widget.width = 500;
			widget.height = 100;
			row.transform.FindChild("Name").GetComponent<UILabel>().text = "row " + i;
			row.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.LIST_ROOTV_TEST, i);
			items.Add(row);
		}
		list.Create(new CUIListRootV_Panel.Description(items).Position(0f, 0f).Size(600f, 500f).ItemPadding(0f, 5f).MaxPerLine(1));
		return list;
	}

	[Fact] public void ShowsARowAnItemScrollsAndHandsThePressedRow() { Isolated.Run(ShowsARowAnItemScrollsAndHandsThePressedRowBody); }
	static void ShowsARowAnItemScrollsAndHandsThePressedRowBody()
	{
		Session.Start();
		// An empty list first: no scrollbar.
		CUIListRootV_Panel empty = OpenList(0, id => { });
		Player.Host.Frames(15);
		Assert.Null(Player.Host.Find("UI Root (2D)/Camera/Anchor/Panel/ListRootV_Panel(Clone)/Window/Scrollbar"));
		CSingleton<CUIManager>.Instance.DestroyUIParts(empty);

		int pressed = -1;
		CUIListRootV_Panel list = OpenList(12, id => pressed = id);
		Player.Host.Frames(15);

		List<GameObject> rows = Enumerable.Range(0, 12).Select(i => UnityEngine.Object.FindObjectsOfType<UILabel>().First(l => l.text == "row " + i).transform.parent.gameObject).ToList();
		Assert.All(rows, r => Assert.True(r.activeInHierarchy));
		// Top-down, one row pitch (100 + 2 * 5) apart, the first at the top of the 500-high view.
		Assert.Equal(250f - 55f, rows[0].transform.localPosition.y);
		Assert.All(Enumerable.Range(1, 11), i => Assert.Equal(rows[i - 1].transform.localPosition.y - 110f, rows[i].transform.localPosition.y));
		GameObject scrollbar = Player.Host.Find("UI Root (2D)/Camera/Anchor/Panel/ListRootV_Panel(Clone)/Window/Scrollbar");
		Assert.NotNull(scrollbar);

		// Scrolled to the end: the last row's bottom meets the view's bottom.
		list.SetScrollbarValue(1f);
		Transform dragPanel = rows[0].transform.parent;
		Assert.Equal(-250f, dragPanel.localPosition.y + rows[11].transform.localPosition.y - 55f, 3);

		Assert.True(UiPress.Press(CUIManager.UI_PARTS_ID.LIST_ROOTV_TEST, 7));
		Assert.True(Session.RunUntil(() => pressed == 7, 30));
	}

	const CUIManager.UI_PARTS_ID Select = CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM;

	static string PageLabel() { return Player.Host.Find("UI Root (2D)/Camera/Anchor/Panel/ListRoot_Page(Clone)/Page/BtnPage/LblPage").GetComponent<UILabel>().text; }
	static int Elements() { return UnityEngine.Object.FindObjectsOfType<CUIListElementController>().Count(e => e.gameObject.activeInHierarchy); }

	/// <summary>A returning player (its tutorial done) holding that many healing salves and
	/// wooden wands at the given levels, logged in.</summary>
	static void LogInWithSalves(int salves, params int[] wandLevels)
	{
		TownSession.NewPlayer(user =>
		{
			for (int i = 0; i < salves; i++) user.AddContainer(7, DateTime.Now);
			foreach (int level in wandLevels) user.AddContainer(1, DateTime.Now).Level = level;
		});
		Assert.True(NetFlow.TapTitleUntil(() => NetFlow.Scene == "LoginBonus"), NetFlow.Screen());
	}

	/// <summary>The quest start's item choice over the player's supply items (CMMQuestScene's).</summary>
	static CUIGeneralSelectItem OpenItemChoice(Action<int> onClick)
	{
		var select = CSingleton<CUIManager>.Instance.CreateUIParts(Select) as CUIGeneralSelectItem;
		select.callbackOnClickFunc = onClick;
		select.Create(new CUIGeneralSelectItem.Description(CGameData.GetContainerIDListSupplyItem())
			.SelectedItem(CGameData.GetContainerIDListItemInBasket()).NumSelected(CGameData.GetUnlockedBasketNum())
			.SetMultiSelect().SetEverDecide().IsBasket());
		return select;
	}

	[Fact] public void AnItemChoicePagesTheItemsAndPicksThePressedOne() { Isolated.Run(AnItemChoicePagesTheItemsAndPicksThePressedOneBody); }
	static void AnItemChoicePagesTheItemsAndPicksThePressedOneBody()
	{
		LogInWithSalves(20);
		int pressed = -99;
		OpenItemChoice(id => pressed = id);
		Player.Host.Frames(15);
		Assert.Equal("1/2", PageLabel());
		Assert.Equal(15, Elements());

		Assert.True(Session.RunUntil(() => UiPress.Press(Select, (int)CUIListRoot_Page<ulong>.COMMAND.RIGHT), 30));
		Assert.True(Session.RunUntil(() => PageLabel() == "2/2", 15));
		Assert.Equal(5, Elements());
		Assert.Null(UiPress.Button(Select, (int)CUIListRoot_Page<ulong>.COMMAND.RIGHT));

		// The third element of the second page (the 18th salve) is picked.
		CUIListElementController element = UiPress.Button(Select, 2).GetComponent<CUIListElementController>();
		Assert.Equal(CUIListElementControllerBase.STATE.NORMAL, element.GetState());
		Assert.True(Session.RunUntil(() => UiPress.Press(Select, 2), 30));
		Assert.True(Session.RunUntil(() => pressed == 2, 15));
		Assert.Equal(CUIListElementControllerBase.STATE.SELECTED, element.GetState());
	}

	// An item choice over no supply items (the player holds only equipment) has one page and no
	// elements. An equipment element shows its level from 1 (stored from 0), or MAX at the rank's
	// top level (CLevelParamExtention over CGameData's rank and growth-curve tables).
	[Fact] public void AnItemChoiceWithoutSuppliesIsEmptyAndAnEquipmentElementShowsItsLevelOrMax() { Isolated.Run(AnEquipmentElementShowsItsLevelOrMaxBody); }
	static void AnEquipmentElementShowsItsLevelOrMaxBody()
	{
		LogInWithSalves(0, 4, 10);
		OpenItemChoice(id => { });
		Player.Host.Frames(15);
		Assert.Equal("1/1", PageLabel());
		Assert.Equal(0, Elements());
		Assert.Null(UiPress.Button(Select, (int)CUIListRoot_Page<ulong>.COMMAND.RIGHT));

		var select = CSingleton<CUIManager>.Instance.CreateUIParts(Select) as CUIGeneralSelectItem;
		select.Create(new CUIGeneralSelectItem.Description(new List<ulong> { 1, 2 }));
		Player.Host.Frames(15);
		Transform wand = UiPress.Button(Select, 0).transform, topWand = UiPress.Button(Select, 1).transform;
		Assert.True(wand.FindChild("SprLv").gameObject.activeSelf);
		Assert.Equal("90_font_lv_num5", wand.FindChild("SprNum0").GetComponent<UISprite>().spriteName);
		Assert.False(wand.FindChild("SprLvMax").gameObject.activeSelf);
		Assert.True(topWand.FindChild("SprLvMax").gameObject.activeSelf);
		Assert.False(topWand.FindChild("SprLv").gameObject.activeSelf);
	}
}
