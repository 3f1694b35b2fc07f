using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Part ui, job "lists": a vertical list part (CUIManager's LIST_ROOTV_TEST, CUIListRootV_Panel)
// built the way the list screens build theirs (CUISelectItem: one ItemListItem per id, its button
// reporting the row) shows one row per item top-down, scrolls over the rows that don't fit, and a
// press on a row hands its id to the caller; an empty list has no scrollbar.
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

	[Fact]
	public void ShowsARowAnItemScrollsAndHandsThePressedRow()
	{
		Session.Start();
		int pressed = -1;
		CUIListRootV_Panel list = OpenList(12, id => pressed = id);
		Player.Host.Frames(15);

		List<GameObject> rows = Enumerable.Range(0, 12).Select(i => Object.FindObjectsOfType<UILabel>().First(l => l.text == "row " + i).transform.parent.gameObject).ToList();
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

	[Fact]
	public void AnEmptyListHasNoScrollbar()
	{
		Session.Start();
		OpenList(0, id => { });
		Player.Host.Frames(15);
		Assert.Null(Player.Host.Find("UI Root (2D)/Camera/Anchor/Panel/ListRootV_Panel(Clone)/Window/Scrollbar"));
	}
}
