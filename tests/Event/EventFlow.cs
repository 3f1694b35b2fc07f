using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;

// Test helper of part event: the state a log-in leaves before the game's first event check (the
// player known to the server and signed in, the master data and the event tables loaded, the
// player's event flags), and the event window's controls.
static class EventFlow
{
	/// <summary>The plain event the server serves (GameServer.EventBundles) and the opening.</summary>
	public const int Plain = EventBundles.PlainEventID;
	public const int Opening = EventBundles.OpeningEventID;

	/// <summary>The message line, the name plate, the system window's line, the slot the character
	/// stands in, and the choice buttons.</summary>
	public const string Line = "TextMessage/Label";
	public const string SystemLine = "SystemWindow/Label";
	public const string Character = "S_BUC_C";
	public const string Choice = "Choice/Button_";
	/// <summary>The event UI's skip button (the monologue's too).</summary>
	public const string Skip = "UI Root (2D)/Camera/Anchor/Panel/MenuButton(Clone)";

	/// <summary>A player the server knows, signed in, with the game's data and event tables loaded;
	/// its event flags as the log-in copies them from the server's player.</summary>
	public static User SignedIn(params int[] seenEvents)
	{
		Engine.Reset();
		Player.Host.Boot(Path.Combine(Path.GetTempPath(), "ab-tests-event-" + Path.GetRandomFileName()));
		Users users = Users.Open();
		User user = users.Add("ロロナ", DateTime.Now);
		foreach (int id in seenEvents) user.EventFlags[id >> 3] |= 1 << (id & 7);
		users.Save();

		CConnectionMgr.Instance.LOGIN_ID = user.LLID;
		CAssetBundleURLManager.Initialize();
		CGameData.SetCodeKey(AssetBundles.CodeKey);
		CGameData.SetInitializationVector(AssetBundles.InitializationVector);
		Session.RunUntil(() => CGameData.SyncInitialize(), 600);
		CGameData.GetEventData().Clear();
		foreach (int id in seenEvents) CGameData.GetEventData().SetFlag(id, true);
		CEventManager.StartLoading();
		Session.RunUntil(() => !CEventManager.WaitLoading(), 300);
		return user;
	}

	/// <summary>The event scene as the game's start opens it (CMainMenuManager.StartMainMenuTitle).</summary>
	public static void OpenAtTheGamesStart()
	{
		CEventScene.Clear();
		CEventScene.Trigger = EVENT.TRIGGER_TYPE.OPENING;
		Engine.LoadSceneNow("Event");
	}

	public static string Text(string path)
	{
		GameObject go = Player.Host.Find(path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	public static bool Shown(string path)
	{
		GameObject go = Player.Host.Find(path);
		return go != null && go.activeInHierarchy;
	}

	/// <summary>Touches the screen until the line at the path reads the text.</summary>
	public static bool TouchUntil(string path, string text)
	{
		return Session.RunUntil(() => { if (Text(path) == text) return true; Player.Host.Touch(); return Text(path) == text; }, 40);
	}

	public static string Screen() { return Application.loadedLevelName + ": " + string.Join(" | ", Session.Labels()); }

	public static S_SEND_UPDATE_EVENT_DATA LastUpdateEvent()
	{
		return Server.Requests(E_PROTO.UPDATE_EVENT).Cast<S_SEND_UPDATE_EVENT_DATA>().LastOrDefault();
	}

	public static bool HasFlag(User user, int id)
	{
		return (Users.Open().Find(user.LLID).EventFlags[id >> 3] & (1 << (id & 7))) != 0;
	}
}
