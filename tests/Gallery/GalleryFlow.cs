using System;
using System.Linq;
using GameServer;
using UnityEngine;

// Test helper of part gallery: a returning player (tutorial done) who holds the given items logs in
// from the title; then a gallery scene is loaded from the scene table, as the town's gallery list
// does, and its screens are tapped by path.
static class GalleryFlow
{
	public const string Panel = "UI Root (2D)/Camera/Anchor/Panel/";

	/// <summary>Logs in as a new returning player holding a container of each item, a protector
	/// wearing each costume, having seen each event; returns the player's record.</summary>
	public static User LogIn(int[] items, int[] wornCostumes = null, int[] seenEvents = null)
	{
		User user = TownSession.NewPlayer(u =>
		{
			foreach (int item in items) u.AddContainer(item, DateTime.Now);
			foreach (int costume in wornCostumes ?? new int[0]) u.AddContainer(2, DateTime.Now).CostumeId = costume;
			foreach (int id in seenEvents ?? new int[0]) u.EventFlags[id >> 3] |= 1 << (id & 7);
		});
		if (!NetFlow.TapTitleUntil(() => NetFlow.Scene == "LoginBonus")) throw new Exception("no log-in: " + NetFlow.Screen());
		// The tables are still downloading at the login bonus, and the galleries read them.
		Session.RunUntil(() => !AB.CManager.IsWaiting && !AB.CManager.IsLoading);
		return user;
	}

	/// <summary>Loads the scene from the scene table and runs a second.</summary>
	public static void Open(string scene)
	{
		Application.LoadLevel(scene);
		Player.Host.Frames(30);
	}

	public static string Label(string path)
	{
		GameObject go = Player.Host.Find(Panel + path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	/// <summary>The labels of that name under the path, in order.</summary>
	public static string[] Labels(string parent, string name)
	{
		GameObject go = Player.Host.Find(Panel + parent);
		return go == null ? new string[0] : go.GetComponentsInChildren<UILabel>().Where(l => l.name == name).Select(l => l.text).ToArray();
	}

	/// <summary>Taps the object at the path under the panel and runs a second.</summary>
	public static void Tap(string path)
	{
		if (!Shown(path)) throw new Exception("nothing at " + path + ": " + NetFlow.Screen());
		Player.Host.Tap(Panel + path);
		Player.Host.Frames(30);
	}

	public static bool Shown(string path) { return Player.Host.Find(Panel + path) != null; }
}
