// The Player's start: boots the host, loads "Title", runs a second of frames, then reads
// commands from standard input until "quit" or the end of input.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		/// <summary>
		/// Printed once at start and again for any unknown word, so it should list every case that
		/// Run handles.
		/// </summary>
		const string Help =
			"commands: tap PATH|TEXT[#n] (click an object by path, or an OnGUI button by text, #n: the n-th of that text; runs 1 frame)\n" +
			"          touch [PATH] (touch the screen, or the object at PATH: press, release; runs 2 frames)\n" +
			"          frames N (run N frames, 30 a second)   labels (what the screen shows)\n" +
			"          type PATH|N TEXT (type into an input field, or choose a popup item; N: OnGUI field N)   key NAME (press a key, e.g. Escape)\n" +
			"          slide PATH|N VALUE (move a slider to VALUE, 0 to 1; N: OnGUI scrollbar N)\n" +
			"          tree [PATH] (active objects)   scene [NAME] (the loaded scene; NAME loads one)   quit";

		public static int Main(string[] args)
		{
			// UTF8Encoding(false) writes no byte order mark, so the first line on standard output
			// starts with plain text; labels can hold non-ASCII text.
			Console.OutputEncoding = new System.Text.UTF8Encoding(false);
			// Without --data, the data folder is ".data" under the working directory; a missing
			// --server reaches Boot as null.
			string data = Option(args, "--data") ?? Path.Combine(Directory.GetCurrentDirectory(), ".data");
			Host.Boot(data, Option(args, "--server"));
			Console.WriteLine("[Player] data folder: " + Application.DataFolder);
			Console.WriteLine("[Player] server folder: " + GameServer.Users.Folder());
			Host.Start();
			// At the 30 frames a second the help states, this runs one second, so the title scene
			// has started before the first command.
			Host.Frames(30);
			Console.WriteLine("[Player] " + Help);
			string line;
			// The loop ends on end of input, a quit the game requested, or a false from Run; the
			// server is stopped in each case.
			while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (!Run(line.Trim())) break;
			}
			GameServer.Server.Stop();
			return 0;
		}

		/// <summary>The value after an option (--data DIR, --server DIR), or null.</summary>
		static string Option(string[] args, string name)
		{
			// A name given as the last argument has no value and yields null: {"--data"} gives
			// null, {"--data", "d"} gives "d".
			int at = Array.IndexOf(args, name);
			return at >= 0 && at + 1 < args.Length ? args[at + 1] : null;
		}

		/// <summary>Runs one command; false ends the Player.</summary>
		public static bool Run(string line)
		{
			if (line.Length == 0) return true;
			// Only the first space splits, so the rest keeps its inner spaces: "type Panel/Name
			// hello world" gives rest "Panel/Name hello world".
			string[] words = line.Split(new[] { ' ' }, 2);
			string rest = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "quit":
				case "exit":
					return false;
				case "frames":
					// A missing or non-numeric count runs one frame.
					Host.Frames(int.TryParse(rest, out int n) ? n : 1);
					break;
				case "tap":
					// Looked up before the tap so that a failed tap can say whether the object was
					// missing or its collider was off.
					bool there = Host.Find(rest) != null;
					if (!Host.Tap(rest)) Console.WriteLine(there ? "[Player] took no tap (its collider is off): " + rest : "[Player] nothing to tap at: " + rest);
					break;
				case "touch":
					if (!Host.Touch(rest.Length > 0 ? rest : null)) Console.WriteLine("[Player] nothing to touch at: " + rest);
					break;
				case "type":
					string[] pathText = rest.Split(new[] { ' ' }, 2);
					if (!Host.Type(pathText[0], pathText.Length > 1 ? pathText[1] : "")) Console.WriteLine("[Player] no input field at: " + pathText[0]);
					break;
				case "slide":
					// The value follows the last space, so a path may hold spaces: "Panel/My
					// Slider 0.5" gives the path "Panel/My Slider" and 0.5, parsed in the
					// invariant culture.
					int cut = rest.LastIndexOf(' ');
					if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) || !Host.Slide(rest.Substring(0, cut), v))
						Console.WriteLine("[Player] no slider at: " + rest);
					break;
				case "key":
					// The key name is matched to KeyCode ignoring case, so "escape" works.
					if (Enum.TryParse(rest, true, out KeyCode key)) { Input.SendKey(key); Host.Frames(1); }
					else Console.WriteLine("[Player] no such key: " + rest);
					break;
				case "labels":
					foreach (string l in Host.Labels()) Console.WriteLine("[label] " + l);
					break;
				case "tree":
					foreach (string l in Host.Tree(rest)) Console.WriteLine("[tree] " + l);
					break;
				case "scene":
					if (rest.Length > 0) { Application.LoadLevel(rest); Host.Frames(1); }
					Console.WriteLine("[Player] scene: " + Application.loadedLevelName);
					break;
				default:
					Console.WriteLine("[Player] " + Help);
					break;
			}
			return true;
		}
	}
}
