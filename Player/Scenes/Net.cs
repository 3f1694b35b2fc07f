// Scenes of part "net" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] netScenes =
		{
			new Scene("Title", "TitleObject=", "CTitle"),
			new Scene("UserSetting", "CUserSetting"),
			new Scene("SyncPlayer", "CSyncPlayer"),
			new Scene("Login", "CLogin"),
			new Scene("LoginBonus", "CLoginBonus"),
		};
	}
}
