// Scenes of part "town" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
// A main menu scene's root object is "MMScene" (CMainMenuManager and CTown look it up by that
// name). The Pamela store and the QP exchange have no class of their own: they hold the Tifana
// store's, which opens the list as the store type of the loaded scene. "UI Root (2D)" is the
// scene's NGUI root that the screens are put under, with its screen mask (CUIScreenMask) held off
// until a screen puts it on; "CreatureUI" holds the town creatures' UI; CEventManager.Init (the
// town's events) takes its parts from "EventController".
namespace Player
{
	public static partial class SceneTable
	{
		const string TownScreenMask = "-UI Root (2D)/Camera/Anchor/Panel/ScreenMask";

		static readonly Scene[] townScenes =
		{
			new Scene("MMMainScene", "UI Root (2D)=", TownScreenMask, "MMScene=CMMMainScene"),
			new Scene("Town", "UI Root (2D)=", TownScreenMask, "CreatureUI=", "EventController=", "MMScene=CMMTownScene", "Town=CTown+CTouchEvent"),
			new Scene("MMTifanaStoreScene", "UI Root (2D)=", TownScreenMask, "MMScene=CMMTifanaStoreScene"),
			new Scene("MMPamelaStoreScene", "UI Root (2D)=", TownScreenMask, "MMScene=CMMTifanaStoreScene"),
			new Scene("MMQpExchangeScene", "UI Root (2D)=", TownScreenMask, "MMScene=CMMTifanaStoreScene"),
		};
	}
}
