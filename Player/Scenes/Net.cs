// Scenes of part "net" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
// "UI Root (2D)" is the NGUI root the screens (CUIManager's parts, dialogs) are put under. The
// title's art is "TitleObject" (CTitle finds it by name: its "Version" label and "Start" touch
// prompt); CTitle itself takes the screen's touch (its collider gets NGUI's OnClick: tap CTitle).
// The login bonus reads the event tables through CEventManager, which takes the event
// controller's parts from "EventController".
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] netScenes =
		{
			new Scene("Title", "UI Root (2D)=", "TitleObject=", "CTitle=CTitle+UnityEngine.BoxCollider"),
			new Scene("Login", "UI Root (2D)=", "CLogin"),
			new Scene("UserSetting", "UI Root (2D)=", "CUserSetting"),
			new Scene("SyncPlayer", "UI Root (2D)=", "CSyncPlayer"),
			new Scene("LoginBonus", "UI Root (2D)=", "EventController=", "CLoginBonus"),
		};
	}
}
