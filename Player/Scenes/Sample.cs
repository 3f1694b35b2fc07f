// Scenes of part "sample" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
// The Mobage SDK's sample screens (002_Sample): "HelloMobageSample" signs in and opens
// "APISamples" and "AdSamples" (each screen's back button returns to the first). The game's debug
// and test scenes: "DebugEvent" and "DebugItem" (CSceneManager's scenes, opened from the main
// menu's debug menu), "Start" (the protocol test, which opens "MobageTest" and "Start" itself) and
// one scene a test screen. Most draw with OnGUI (`labels` lists the buttons, `tap TEXT` presses
// one); the screens that build NGUI parts have the NGUI root "UI Root (2D)".
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] sampleScenes =
		{
			new Scene("HelloMobageSample", "HelloMobageSample"),
			new Scene("APISamples", "APISamples"),
			new Scene("AdSamples", "AdSamples"),
			new Scene("DebugEvent", "CDebugEvent"),
			new Scene("DebugItem", "CDebugItem"),
			new Scene("MobageTest", "MobageTest"),
			new Scene("Start", "CProtocolTest"),
			new Scene("SoundTest", "CSoundTest"),
			new Scene("EffectViewer", "UI Root (2D)=", "CEffectViewerMain", "EffectEditorUICamera=UnityEngine.Camera+EffectEditorUICamera"),
			new Scene("BackReadTest", "UI Root (2D)=", "CBackReadTest"),
			new Scene("WebViewTest", "CWebViewTest"),
			new Scene("DebugDorrimex", "UI Root (2D)=", "CDebugDorrimex"),
			new Scene("DebugDraw", "CDebugDraw"),
			new Scene("DebugPelleto", "UI Root (2D)=", "CDebugPelleto"),
			new Scene("DebugRalvilor", "CDebugRalvilor"),
			new Scene("Profiler", "UI Root (2D)=", "CProfiler=UnityEngine.Camera+CProfiler"),
		};
	}
}
