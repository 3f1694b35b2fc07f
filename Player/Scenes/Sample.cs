// Scenes of part "sample" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] sampleScenes =
		{
			new Scene("DebugEvent", "CDebugEvent"),
			new Scene("DebugItem", "CDebugItem"),
			new Scene("MobageTest", "MobageTest"),
			new Scene("Start", "CProtocolTest"),
		};
	}
}
