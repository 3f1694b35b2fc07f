// Scenes of part "mix" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] mixScenes =
		{
			// CMix is in namespace MIX; its Start looks up the scene's "TopMenu" (BtnBaseL/R, Menu_0..8, PotArrow).
			new Scene("Mix", "MIX.CMix", "TopMenu="),
		};
	}
}
