// Scenes of part "menu" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
// CMainMenuManager finds the scene's root component on the object named "MMScene" and attaches the
// shared menu UI under "UI Root (2D)/Camera/Anchor/Panel"; the gacha machine looks up its camera
// ("Main Camera") and background ("BG") by name; the party and gacha scenes' CEventManager takes its
// parts from "EventController".
namespace Player
{
	public static partial class SceneTable
	{
		/// <summary>The screen mask (CUIScreenMask) the scenes hold, off until a screen puts it on.</summary>
		const string ScreenMask = "-UI Root (2D)/Camera/Anchor/Panel/ScreenMask";

		static readonly Scene[] menuScenes =
		{
			new Scene("MMPartyScene", "MMScene=CMMPartyScene", "UI Root (2D)=", ScreenMask, "EventController="),
			new Scene("MMGachaScene", "MMScene=CMMGachaScene", "UI Root (2D)=", ScreenMask, "EventController="),
			new Scene("MMGachaMachineScene", "MMScene=CMMGachaMachineScene", "UI Root (2D)=", ScreenMask, "Main Camera=", "BG="),
			new Scene("MMShopScene", "MMScene=CMMShopScene", "UI Root (2D)=", ScreenMask),
			new Scene("MMFriendScene", "MMScene=CMMFriendScene", "UI Root (2D)=", ScreenMask),
			new Scene("MMInfoScene", "MMScene=CMMInfoScene", "UI Root (2D)=", ScreenMask),
			new Scene("MMPresentScene", "MMScene=CMMPresentScene", "UI Root (2D)=", ScreenMask),
			new Scene("MMSystemScene", "MMScene=CMMSystemScene", "UI Root (2D)=", ScreenMask),
			new Scene("MMMedalExchangeScene", "MMScene=CMMMedalExchangeScene", "UI Root (2D)=", ScreenMask),
		};
	}
}
