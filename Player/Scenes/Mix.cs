// Scenes of part "mix" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] mixScenes =
		{
			// "UI Root (2D)" holds the screens (CUIManager's parts); CMix (namespace MIX) runs the
			// atelier and finds the scene's "TopMenu" (BtnBaseL/R, Menu_0..8 with their badges, PotArrow).
			new Scene("Mix", "UI Root (2D)=", "Mix=MIX.CMix", "TopMenu="),
		};
	}
}
