using System.Linq;
using UnityEngine;
using Xunit;

// The rules the galleries rest on: the gallery list's counts (CUIGalleryList: what is had out of
// what the galleries show).
public class GalleryRulesTests
{
	[Fact] public void TheGalleryListCountsWhatIsHadOutOfWhatTheGalleriesShow() { Isolated.Run(TheGalleryListCountsWhatIsHadOutOfWhatTheGalleriesShowBody); }
	static void TheGalleryListCountsWhatIsHadOutOfWhatTheGalleriesShowBody()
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
}
