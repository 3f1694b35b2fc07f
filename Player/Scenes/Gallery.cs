// Scenes of part "gallery" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
// Each gallery is a main menu scene: CMainMenuManager finds its root component on the object named
// "MMScene" and puts the shared menu UI under "UI Root (2D)/Camera/Anchor/Panel".
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] galleryScenes =
		{
			new Scene("EventGallery", "UI Root (2D)=", "MMScene=CEventGallery"),
			new Scene("EventStillGallery", "UI Root (2D)=", "MMScene=CEventStillGallery"),
			new Scene("ItemGallery", "UI Root (2D)=", "MMScene=CMMItemGalleryScene"),
			new Scene("SkillGallery", "UI Root (2D)=", "MMScene=CSkillGalleryScene"),
			new Scene("CostumeGallery", "UI Root (2D)=", "Main Camera=", "MMScene=CCostumeGalleryScene"),
		};
	}
}
