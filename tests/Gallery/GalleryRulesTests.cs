using System.Linq;
using UnityEngine;
using Xunit;

// The rules the galleries rest on: the gallery list's counts (CUIGalleryList: what is had out of
// what the galleries show), and an item cell's gallery number when a page turn gives the cell
// another item (CUIItemGalleryPage.CItemGalleryCellManager).
public class GalleryRulesTests
{
	[Fact]
	public void TheGalleryListCountsWhatIsHadOutOfWhatTheGalleriesShow()
	{
		GalleryFlow.LogIn(new[] { 4, 9, 32, 34, 32 }, new[] { 3 });
		int all, had;
		// Every item with a gallery number (all 34 rows); the kinds had (4, 9, 32, 34, and the
		// protector 2 wearing the costume).
		CUIGalleryList.GetAllAndGetGalleryItemNum(out all, out had);
		Assert.Equal(34, all);
		Assert.Equal(5, had);
		// A skill card counts once however many items carry it: cards 1, 2, 3; had 1 and 3.
		CUIGalleryList.GetAllAndGetGallerySkillNum(out all, out had);
		Assert.Equal(3, all);
		Assert.Equal(2, had);
		CUIGalleryList.GetAllAndGetGalleryCostumeNum(out all, out had);
		Assert.Equal(3, all);
		Assert.Equal(1, had);
	}

	[Fact]
	public void ACellShowsTheGalleryNumberOfTheItemAPageTurnGivesIt()
	{
		GalleryFlow.LogIn(new[] { 4 });
		GalleryFlow.Open("ItemGallery");
		GalleryFlow.Tap("ListRootV_Panel(Clone)/DragPanel/ItemGalleryColumn(Clone)#0");
		Transform no = Player.Host.Find(GalleryFlow.Panel + "ListRoot_Page(Clone)/ItemCell(Clone)").transform.Find("NO");
		float oneDigit = no.Find("SprNO").localPosition.x;
		Assert.Equal("90_font_lv_num4", no.Find("SprOne").GetComponent<UISprite>().spriteName);
		Assert.False(no.Find("SprTen").gameObject.activeSelf);
		Assert.False(no.Find("SprHundred").gameObject.activeSelf);

		// Page 2's first cell is the same cell showing material 31 (two digits): the "No." moves
		// one digit's width to the left.
		GalleryFlow.Tap("ListRoot_Page(Clone)/Page/BtnRight");
		Assert.Equal("90_font_lv_num1", no.Find("SprOne").GetComponent<UISprite>().spriteName);
		Assert.Equal("90_font_lv_num3", no.Find("SprTen").GetComponent<UISprite>().spriteName);
		Assert.True(no.Find("SprTen").gameObject.activeSelf);
		Assert.Equal(oneDigit - 26f, no.Find("SprNO").localPosition.x);

		// Back on page 1 it is where it was.
		GalleryFlow.Tap("ListRoot_Page(Clone)/Page/BtnLeft");
		Assert.Equal("90_font_lv_num4", no.Find("SprOne").GetComponent<UISprite>().spriteName);
		Assert.False(no.Find("SprTen").gameObject.activeSelf);
		Assert.Equal(oneDigit, no.Find("SprNO").localPosition.x);
	}
}
