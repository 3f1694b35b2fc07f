// Scenes of part "town" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
// A main menu scene's root object is "MMScene" (CMainMenuManager and CTown look it up by that
// name). The Pamela store and the QP exchange have no class of their own: they hold the Tifana
// store's, which opens the list as the store type of the loaded scene. "UI Root (2D)" is the
// scene's NGUI root that the screens are put under; "CreatureUI" holds the town creatures' UI.
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] townScenes =
		{
			new Scene("MMMainScene", "UI Root (2D)=", "MMScene=CMMMainScene"),
			new Scene("Town", "UI Root (2D)=", "CreatureUI=", "MMScene=CMMTownScene", "Town=CTown+CTouchEvent"),
			new Scene("MMTifanaStoreScene", "UI Root (2D)=", "MMScene=CMMTifanaStoreScene"),
			new Scene("MMPamelaStoreScene", "UI Root (2D)=", "MMScene=CMMTifanaStoreScene"),
			new Scene("MMQpExchangeScene", "UI Root (2D)=", "MMScene=CMMTifanaStoreScene"),
		};
	}
}
