// Scenes of part "menu" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
// CMainMenuManager finds the scene's root component on the object named "MMScene" and attaches the
// shared menu UI under "UI Root (2D)/Camera/Anchor/Panel"; the gacha machine looks up its camera
// ("Main Camera") and background ("BG") by name.
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] menuScenes =
		{
			new Scene("MMPartyScene", "MMScene=CMMPartyScene", "UI Root (2D)="),
			new Scene("MMGachaScene", "MMScene=CMMGachaScene", "UI Root (2D)="),
			new Scene("MMGachaMachineScene", "MMScene=CMMGachaMachineScene", "UI Root (2D)=", "Main Camera=", "BG="),
			new Scene("MMShopScene", "MMScene=CMMShopScene", "UI Root (2D)="),
			new Scene("MMFriendScene", "MMScene=CMMFriendScene", "UI Root (2D)="),
			new Scene("MMInfoScene", "MMScene=CMMInfoScene", "UI Root (2D)="),
			new Scene("MMPresentScene", "MMScene=CMMPresentScene", "UI Root (2D)="),
			new Scene("MMSystemScene", "MMScene=CMMSystemScene", "UI Root (2D)="),
			new Scene("MMMedalExchangeScene", "MMScene=CMMMedalExchangeScene", "UI Root (2D)="),
		};
	}
}
