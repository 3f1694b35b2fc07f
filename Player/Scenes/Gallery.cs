// Scenes of part "gallery" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] galleryScenes =
		{
			new Scene("EventGallery", "CEventGallery"),
			new Scene("EventStillGallery", "CEventStillGallery"),
			new Scene("ItemGallery", "CMMItemGalleryScene"),
			new Scene("SkillGallery", "CSkillGalleryScene"),
			new Scene("CostumeGallery", "CCostumeGalleryScene"),
		};
	}
}
