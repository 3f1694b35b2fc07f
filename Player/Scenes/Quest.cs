// Scenes of part "quest" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
// Menu scenes hold their scene class on an object named "MMScene" (CMainMenuManager finds it by
// that name); every scene holds its "UI Root (2D)" (the UI parts are made under its paths).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] questScenes =
		{
			// CQuest reads touches from the CTouchEvent beside it; creatures hang their UI under
			// "CreatureUI"; CEventManager.Init takes its components from "EventController".
			new Scene("Quest", "Quest=CQuest+CTouchEvent", "UI Root (2D)=", "CreatureUI=", "EventController="),
			new Scene("MMQuestScene", "MMScene=CMMQuestScene", "UI Root (2D)="),
			new Scene("MMQuestStartScene", "CMMQuestStartScene", "UI Root (2D)="),
			new Scene("PostQuest", "MMScene=CMMPostQuestScene", "UI Root (2D)="),
			// The request (hunt / subjugate) screens are states of CMMTownScene.
			new Scene("MMRequestScene", "MMScene=CMMTownScene", "UI Root (2D)="),
		};
	}
}
