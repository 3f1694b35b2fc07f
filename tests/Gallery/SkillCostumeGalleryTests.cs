using System.Linq;
using UnityEngine;
using Xunit;

// Job 2: the skill card gallery ("SkillGallery") lists each character's skill cards the player has
// had (through the items that carry them) and opens a card's information.
// Job 3: the costume gallery ("CostumeGallery") lists the costumes the player has had
// (COSTUME_GALLERY_CORE) and dresses the character in the one chosen.
public class SkillCostumeGalleryTests
{
	[Fact] public void TheSkillGalleryListsTheCardsHadAndOpensOne() { Isolated.Run(TheSkillGalleryListsTheCardsHadAndOpensOneBody); }
	static void TheSkillGalleryListsTheCardsHadAndOpensOneBody()
	{
		GalleryFlow.LogIn(new[] { 32, 34 });	// the weapons with skill cards 1 (ロロナ's) and 3 (ステルク's)
		GalleryFlow.Open("SkillGallery");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "スキルカード"), NetFlow.Screen());
		// The characters of the master data are listed (ten: the facility customers stand in as character 10): ロロナ (cards 1, 2) first, ステルク (card 3) third.
		Assert.Equal(new[] { "1", "0", "1", "0", "0", "0", "0", "0", "0", "0" }, GalleryFlow.Labels("ListRootV_Panel(Clone)/DragPanel", "LblMyCount"));
		Assert.Equal(new[] { "2", "0", "1", "0", "0", "0", "0", "0", "0", "0" }, GalleryFlow.Labels("ListRootV_Panel(Clone)/DragPanel", "LblAllCount"));

		GalleryFlow.Tap("ListRootV_Panel(Clone)/DragPanel/GalleryCommand(Clone)#0/Button");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "ロロナ"), NetFlow.Screen());
		Assert.Equal("1", GalleryFlow.Label("GalleryBack(Clone)/Complete/LblMyCount"));
		Assert.Equal("2", GalleryFlow.Label("GalleryBack(Clone)/Complete/LblAllCount"));

		// The card not had opens nothing; the one had shows its information, closed by a tap on it.
		GalleryFlow.Tap("ListRootV_Panel(Clone)/DragPanel/SkillListItem(Clone)#1");
		Assert.False(GalleryFlow.Shown("SkillCardInformation(Clone)"));
		GalleryFlow.Tap("ListRootV_Panel(Clone)/DragPanel/SkillListItem(Clone)#0");
		Assert.Equal("炎の弾で敵を攻撃する", GalleryFlow.Label("SkillCardInformation(Clone)/SkillLabel"));
		GalleryFlow.Tap("SkillCardInformation(Clone)");
		Assert.True(Session.RunUntil(() => !GalleryFlow.Shown("SkillCardInformation(Clone)")), NetFlow.Screen());

		// Back to the characters.
		GalleryFlow.Tap("MainHeader(Clone)/BtnLeft");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "スキルカード"), NetFlow.Screen());
	}

	[Fact] public void TheCostumeGalleryListsTheCostumesHadAndDressesTheCharacter() { Isolated.Run(TheCostumeGalleryListsTheCostumesHadAndDressesTheCharacterBody); }
	static void TheCostumeGalleryListsTheCostumesHadAndDressesTheCharacterBody()
	{
		GalleryFlow.LogIn(new int[0], new[] { 3 });	// ロロナ's second costume, worn by a protector
		GalleryFlow.Open("CostumeGallery");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "ドレスアップ"), NetFlow.Screen());
		Assert.Equal(new[] { "1", "0", "0", "0", "0", "0", "0", "0", "0", "0" }, GalleryFlow.Labels("ListRootV_Panel(Clone)/DragPanel", "LblMyCount"));
		Assert.Equal(new[] { "2", "0", "1", "0", "0", "0", "0", "0", "0", "0" }, GalleryFlow.Labels("ListRootV_Panel(Clone)/DragPanel", "LblAllCount"));

		GalleryFlow.Tap("ListRootV_Panel(Clone)/DragPanel/GalleryCommand(Clone)#0/Button");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "ロロナ"), NetFlow.Screen());
		Assert.Equal("1", GalleryFlow.Label("GalleryBack(Clone)/Complete/LblMyCount"));

		// Her first costume is not had: nothing opens. The second dresses her model.
		GalleryFlow.Tap("ListRootV_Panel(Clone)/DragPanel/CostumeListItem(Clone)#0");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<CModel>());
		GalleryFlow.Tap("ListRootV_Panel(Clone)/DragPanel/CostumeListItem(Clone)#1");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "よそいきの服"), NetFlow.Screen());
		Assert.True(Session.RunUntil(() => UnityEngine.Object.FindObjectsOfType<CModel>().Any()), NetFlow.Screen());
		Assert.Equal("charamdl_0102(Clone)", UnityEngine.Object.FindObjectsOfType<CModel>().Single().name);

		// The dress-up's return goes back to her costumes.
		GalleryFlow.Tap("MainHeader(Clone)/BtnLeft");
		Assert.True(Session.RunUntil(() => GalleryFlow.Label("MainHeader(Clone)/LblCaption") == "ロロナ"), NetFlow.Screen());
	}
}
