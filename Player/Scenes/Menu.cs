// Scenes of part "menu" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] menuScenes =
		{
			new Scene("MMPartyScene", "CMMPartyScene"),
			new Scene("MMGachaScene", "CMMGachaScene"),
			new Scene("MMGachaMachineScene", "CMMGachaMachineScene"),
			new Scene("MMShopScene", "CMMShopScene"),
			new Scene("MMFriendScene", "CMMFriendScene"),
			new Scene("MMInfoScene", "CMMInfoScene"),
			new Scene("MMPresentScene", "CMMPresentScene"),
			new Scene("MMSystemScene", "CMMSystemScene"),
			new Scene("MMMedalExchangeScene", "CMMMedalExchangeScene"),
		};
	}
}
