// Scenes of part "event" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] eventScenes =
		{
			new Scene("Event", "CEventScene"),
			new Scene("Monologue", "CMonologue"),
		};
	}
}
