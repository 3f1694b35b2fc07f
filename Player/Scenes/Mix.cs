// Scenes of part "mix" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] mixScenes =
		{
			new Scene("Mix", "CMix"),
		};
	}
}
