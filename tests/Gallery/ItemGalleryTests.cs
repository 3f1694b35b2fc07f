using System.Linq;
using UnityEngine;
using Xunit;

// Job 1: the item gallery ("ItemGallery") shows each category's count of items had out of all, pages
// through a category's items (25 a page), shows the detail of an item the player has had and hides
// the others, each cell its gallery number; the page buttons stop at the ends.
public class ItemGalleryTests
{
	const string Page = "ListRoot_Page(Clone)/";

	static GameObject[] Cells()
	{
		return Player.Host.Find(GalleryFlow.Panel + "ListRoot_Page(Clone)").transform.Cast<Transform>()
			.Where(t => t.name == "ItemCell(Clone)" && t.gameObject.activeInHierarchy).Select(t => t.gameObject).ToArray();
	}

	static bool Hidden(GameObject cell) { return cell.transform.Find("SprHide").gameObject.activeSelf; }

	/// <summary>The digits of the cell's gallery number shown (units, then tens), and where its "No." stands.</summary>
	static string Number(GameObject cell, out float x)
	{
		Transform no = cell.transform.Find("NO");
		x = no.Find("SprNO").localPosition.x;
		return string.Join(" ", new[] { "SprOne", "SprTen", "SprHundred" }.Select(n => no.Find(n)).Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<UISprite>().spriteName));
	}

	[Fact] public void PagesThroughACategoryAndShowsTheItemsThePlayerHasHad() { Isolated.Run(PagesThroughACategoryAndShowsTheItemsThePlayerHasHadBody); }
	static void PagesThroughACategoryAndShowsTheItemsThePlayerHasHadBody()
	{
		GalleryFlow.LogIn(new[] { 4, 9, 31, 1 });
		GalleryFlow.Open("ItemGallery");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "アイテム"), NetFlow.Screen());
		// Columns: materials, supplies, weapons, protectors, accessories, partners.
		Assert.Equal(new[] { "3", "0", "1", "0", "0", "0" }, GalleryFlow.Labels("ListRootV_Panel(Clone)/DragPanel", "LblMyCount"));
		Assert.Equal(new[] { "26", "1", "5", "1", "1", "0" }, GalleryFlow.Labels("ListRootV_Panel(Clone)/DragPanel", "LblAllCount"));

		// The materials' column (a category the player has items of) opens its first page.
		GalleryFlow.Tap("ListRootV_Panel(Clone)/DragPanel/ItemGalleryColumn(Clone)#0");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label(Page + "Page/BtnPage/LblPage") == "1/2"), NetFlow.Screen());
		Assert.Equal("3", GalleryFlow.Label("GalleryBack(Clone)/Complete/LblMyCount"));
		GameObject[] cells = Cells();
		Assert.Equal(25, cells.Length);
		Assert.Equal(new[] { false, true, true, false }, cells.Take(4).Select(Hidden).ToArray());	// items 4, 5, 6, 9
		float x4, x;
		Assert.Equal("90_font_lv_num4", Number(cells[0], out x4));

		// An item never had shows nothing; one had shows its detail, closed by a tap beside it.
		GalleryFlow.Tap(Page + "ItemCell(Clone)#1");
		Assert.False(GalleryFlow.Shown("DialogItemDetail(Clone)"));
		GalleryFlow.Tap(Page + "ItemCell(Clone)#0");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("DialogItemDetail(Clone)/Item/LblName") == "ニューズ"), NetFlow.Screen());
		Assert.Equal("木の実", GalleryFlow.Label("DialogItemDetail(Clone)/Detail/NotEquipment/LblExplain"));
		GalleryFlow.Tap("DialogItemDetail(Clone)/ScreenMask");
		Assert.True(Session.RunUntil(() => !GalleryFlow.Shown("DialogItemDetail(Clone)")), NetFlow.Screen());

		// The last page holds the 26th material; there the buttons onward are gone, and the page
		// stays when turned past the end.
		Assert.False(GalleryFlow.Shown(Page + "Page/BtnLeft"));
		GalleryFlow.Tap(Page + "Page/BtnRight");
		Assert.Equal("2/2", GalleryFlow.Label(Page + "Page/BtnPage/LblPage"));
		cells = Cells();
		Assert.Single(cells);
		Assert.False(Hidden(cells[0]));		// item 31, the player's
		// The same cell now shows two digits: "No." moves one digit's width to the left.
		Assert.Equal("90_font_lv_num1 90_font_lv_num3", Number(cells[0], out x));
		Assert.Equal(x4 - 26f, x);
		Assert.False(GalleryFlow.Shown(Page + "Page/BtnRight"));
		Assert.False(GalleryFlow.Shown(Page + "Page/BtnLast"));
		CSingleton<CUIManager>.Instance.CallOnClick(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST, (int)CUIListRoot_Page<CItemGalleryPageElement>.COMMAND.RIGHT);
		Player.Host.Frames(1);
		Assert.Equal("2/2", GalleryFlow.Label(Page + "Page/BtnPage/LblPage"));
		GalleryFlow.Tap(Page + "Page/BtnTop");
		Assert.Equal("1/2", GalleryFlow.Label(Page + "Page/BtnPage/LblPage"));
		Assert.Equal(25, Cells().Length);
		Assert.Equal("90_font_lv_num4", Number(Cells()[0], out x));
		Assert.Equal(x4, x);
	}

	// Still numbers need not stay below the item count: an item whose still number lies past it
	// shows in its page as the others do.
	[Fact] public void AnItemWhoseStillNumberPassesTheItemCountShows() { Isolated.Run(AnItemWhoseStillNumberPassesTheItemCountShowsBody); }
	static void AnItemWhoseStillNumberPassesTheItemCountShowsBody()
	{
		GameServer.MasterData.Table("FixedItemData").Rows[4]["stillID"] = GameServer.MasterData.Table("FixedItemData").Count + 10;
		GalleryFlow.LogIn(new[] { 4 });
		GalleryFlow.Open("ItemGallery");
		GalleryFlow.Tap("ListRootV_Panel(Clone)/DragPanel/ItemGalleryColumn(Clone)#0");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label(Page + "Page/BtnPage/LblPage") == "1/2"), NetFlow.Screen());
		Assert.False(Hidden(Cells()[0]));
	}
}
