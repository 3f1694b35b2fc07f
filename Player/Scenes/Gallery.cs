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

		/// <summary>The event window's objects and the event controller, as the "Event" scene holds them.</summary>
		static readonly string[] GalleryEventObjects =
		{
			"EventBG=", "EventFullBG=", "MessageWindow=", "SystemWindow=", "TutorialWindow=", "TextMessage=",
			"FullName=", "Location=", "EventStill=", "ItemStill=", "SubWindow=", "Screen=", "S_BUC_L=", "S_BUC_C=",
			"S_BUC_R=", "Arrow=", "Choice=", "Okuri=", "AspectWall=", "AspectWallL=",
			"EventController=EVENT.CEvent+EVENT.CEventCheck+EVENT.CEventProcess+EVENT.CEventAppear+EVENT.CEventFixed+EVENT.CEventFixedCheck",
		};

		static string[] GalleryEventScene(string galleryClass)
		{
			var entries = new System.Collections.Generic.List<string> { "UI Root (2D)=", GalleryScreenMask };
			entries.AddRange(GalleryEventObjects);
			entries.Add(galleryClass);
			return entries.ToArray();
		}

		static readonly Scene[] galleryScenes =
		{
			// The event galleries hold the event window's objects and the event controller as the
			// "Event" scene does (CEvent finds them by name in its Awake; the event gallery plays the
			// chosen event in place), before the gallery, whose Awake (CEventManager.Init) takes the
			// controller's parts. Neither is a menu scene class: no "MMScene".
			new Scene("EventGallery", GalleryEventScene("CEventGallery")),
			new Scene("EventStillGallery", GalleryEventScene("CEventStillGallery")),
			new Scene("ItemGallery", "UI Root (2D)=", GalleryScreenMask, "MMScene=CMMItemGalleryScene"),
			new Scene("SkillGallery", "UI Root (2D)=", GalleryScreenMask, "MMScene=CSkillGalleryScene"),
			new Scene("CostumeGallery", "UI Root (2D)=", GalleryScreenMask, "Main Camera=", "MMScene=CCostumeGalleryScene"),
		};
	}
}
