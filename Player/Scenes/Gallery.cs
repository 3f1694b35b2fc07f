// Scenes of part "gallery" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
// Each gallery is a main menu scene: CMainMenuManager finds its root component on the object named
// "MMScene" and puts the shared menu UI under "UI Root (2D)/Camera/Anchor/Panel", where the screen
// mask (CUIScreenMask) waits, off until a screen puts it on. The costume gallery's dress-up looks
// up its camera ("Main Camera") by name.
namespace Player
{
	public static partial class SceneTable
	{
		const string GalleryScreenMask = "-UI Root (2D)/Camera/Anchor/Panel/ScreenMask";

		static readonly Scene[] galleryScenes =
		{
			new Scene("EventGallery", "UI Root (2D)=", GalleryScreenMask, "MMScene=CEventGallery"),
			new Scene("EventStillGallery", "UI Root (2D)=", GalleryScreenMask, "MMScene=CEventStillGallery"),
			new Scene("ItemGallery", "UI Root (2D)=", GalleryScreenMask, "MMScene=CMMItemGalleryScene"),
			new Scene("SkillGallery", "UI Root (2D)=", GalleryScreenMask, "MMScene=CSkillGalleryScene"),
			new Scene("CostumeGallery", "UI Root (2D)=", GalleryScreenMask, "Main Camera=", "MMScene=CCostumeGalleryScene"),
		};
	}
}
