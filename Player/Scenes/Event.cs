// Scenes of part "event" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] eventScenes =
		{
			// The UI root and the event window's objects (CEvent finds them by name, its
			// m_strObjectName) come before the event controller, whose CEvent looks them up in its
			// Awake; the controller comes before CEventScene, whose Awake (CEventManager.Init) takes
			// the controller's parts.
			new Scene("Event",
				"UI Root (2D)=",
				"EventBG=", "EventFullBG=", "MessageWindow=", "SystemWindow=", "TutorialWindow=", "TextMessage=",
				"FullName=", "Location=", "EventStill=", "ItemStill=", "SubWindow=", "Screen=", "S_BUC_L=", "S_BUC_C=",
				"S_BUC_R=", "Arrow=", "Choice=", "Okuri=", "AspectWall=", "AspectWallL=",
				"EventController=EVENT.CEvent+EVENT.CEventCheck+EVENT.CEventProcess+EVENT.CEventAppear+EVENT.CEventFixed+EVENT.CEventFixedCheck",
				"CEventScene"),
			new Scene("Monologue", "UI Root (2D)=", "CMonologue"),
		};
	}
}
