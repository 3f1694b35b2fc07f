using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// Test helper: a fresh start of the Player in this process (engine objects gone, a new data folder
// unless one is given), then frames, taps and what the screen shows, through Player.Host.
public static class Session
{
	public static string Start(string scene = Player.Host.FirstScene, string dataFolder = null, string serverFolder = null)
	{
		Engine.Reset();
		dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "ab-tests-" + Path.GetRandomFileName());
		Player.Host.Boot(dataFolder, serverFolder);
		Engine.LoadSceneNow(scene);
		return dataFolder;
	}

	/// <summary>Runs frames until the condition holds; false if it still doesn't after maxFrames.</summary>
	public static bool RunUntil(Func<bool> condition, int maxFrames = 900)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (condition()) return true;
			Player.Host.Frames(1);
		}
		return condition();
	}

	public static bool Shows(string text) { return Player.Host.Labels().Any(l => l.Contains(text)); }
	public static List<string> Labels() { return Player.Host.Labels(); }
}
