// Scenes of part "quest" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] questScenes =
		{
			new Scene("Quest", "CQuest"),
			new Scene("MMQuestScene", "CMMQuestScene"),
			new Scene("MMQuestStartScene", "CMMQuestStartScene"),
			new Scene("PostQuest", "CMMPostQuestScene"),
			new Scene("MMRequestScene", "CMMQuestScene"),
		};
	}
}
