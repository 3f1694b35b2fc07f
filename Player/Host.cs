// The host's part (what Unity's player does and no more): boots the engine stand-in with the
// scene table and the data folders, loads the first scene, runs frames, and carries a person's
// taps, typing and keys to the game; it reports what the screen shows (the active labels).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Player
{
	public static class Host
	{
		public const string FirstScene = "Title";

		/// <summary>Boots the engine: data folder, resources folder, scene table; and the game server
		/// on its folder (null: the data folder).</summary>
		public static void Boot(string dataFolder, string serverFolder = null)
		{
			string exeFolder = Path.GetDirectoryName(typeof(Host).Assembly.Location);
			Application.DataFolder = Path.GetFullPath(dataFolder);
			GameServer.Users.Use(serverFolder == null ? null : Path.GetFullPath(serverFolder));
			Application.ResourcesFolder = Path.Combine(exeFolder, "Resources");
			Engine.SceneBuilder = SceneTable.Build;
			// The event request list's complete entry has no limit time (the list reloads for an entry that shows one).
			Resources.Holds("UI/MainMenu/Edit/EventRequestCompleteListItem", "LblCharaName", "StlChara", "SprEPBase", "LblEP", "LblEPNum");
			GameServer.Server.Start();
		}

		/// <summary>Loads the first scene, as the player does at start.</summary>
		public static void Start()
		{
			Engine.LoadSceneNow(FirstScene);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !Application.QuitRequested; i++) Engine.RunFrame();
		}

		/// <summary>Finds an active object by its path from a root ("UI Root/Panel/Button"), without
		/// making anything; a name alone finds the first active object of that name. "Name#n" in a
		/// path is the n-th (from 0) active object of that name there.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			IEnumerable<GameObject> level = Engine.RootGameObjects();
			if (parts.Length == 1) level = Engine.AllGameObjects();
			GameObject found = null;
			foreach (string part in parts)
			{
				int hash = part.LastIndexOf('#'), nth = 0;
				string name = hash > 0 && int.TryParse(part.Substring(hash + 1), out nth) ? part.Substring(0, hash) : part;
				found = level.Where(g => g.activeInHierarchy && g.name == name).Skip(nth).FirstOrDefault();
				if (found == null) return null;
				level = found.transform.Cast<Transform>().Select(t => t.gameObject);
			}
			return found;
		}

		/// <summary>The path Find takes back to the object ("Name#n" where active siblings before it
		/// share its name).</summary>
		public static string PathOf(GameObject go)
		{
			var names = new List<string>();
			for (Transform t = go.transform; t != null; t = t.parent) names.Insert(0, NameOf(t.gameObject));
			return string.Join("/", names);
		}

		static string NameOf(GameObject go)
		{
			IEnumerable<GameObject> siblings = go.transform.parent == null ? Engine.RootGameObjects() : go.transform.parent.Cast<Transform>().Select(t => t.gameObject);
			int before = siblings.TakeWhile(g => g != go).Count(g => g.activeInHierarchy && g.name == go.name);
			return before == 0 ? go.name : go.name + "#" + before;
		}

		/// <summary>A tap: on the object at the path (NGUI's press and click), else on the OnGUI
		/// button with that text ("Text#n": the n-th, from 0, of that text); then one frame runs.
		/// False when nothing took it: no object or button there, or the object's collider is off.</summary>
		public static bool Tap(string target)
		{
			GameObject go = Find(target);
			bool found = go != null;	// (a tap that closes its object leaves go == null)
			bool taken = found && UICamera.Tap(go);
			if (!found) GUIHost.Tap(target);
			Frames(1);
			return taken || !found && GUIHost.ShowsButton(target);
		}

		/// <summary>A touch on the screen (pressed in one frame, released in the next): what code
		/// reading Input's touches and mouse button sees; then those two frames run. With a path,
		/// the touch is at that object, mid-screen: a ray cast from it hits the object's collider.
		/// False when no object stands at the path.</summary>
		public static bool Touch(string path = null)
		{
			GameObject at = path == null ? null : Find(path);
			if (path != null && at == null) return false;
			Physics.UnderTouch = at == null ? null : at.GetComponent<Collider>();
			Vector2 point = at == null ? Vector2.zero : new Vector2(Screen.width / 2, Screen.height / 2);
			Input.SendTouches(new Touch { phase = TouchPhase.Began, position = point });
			Input.SendTouches(new Touch { phase = TouchPhase.Ended, position = point });
			Frames(2);
			return true;
		}

		/// <summary>Types text into the input field at the path and submits it (a number names the
		/// OnGUI text field of that index, as `labels` lists them; on a popup list, TEXT is the item
		/// chosen). A path that goes on
		/// from the input to a child names the label the input shows its text on (a prefab's
		/// label, which a placeholder input does not hold).</summary>
		public static bool Type(string path, string text)
		{
			int field;
			if (int.TryParse(path, out field)) { GUIHost.Type(field, text); Frames(1); return GUIHost.Shown.Contains("[field " + field + "] " + text); }
			GameObject go = Find(path);
			UIPopupList popup = go == null ? null : go.GetComponents<UIPopupList>().FirstOrDefault();
			if (popup != null && popup.items.Contains(text)) { popup.value = text; Frames(1); return true; }
			UIInput input = go == null ? null : go.GetComponentInChildren<UIInput>();
			GameObject label = input != null || path.IndexOf('/') < 0 ? null : go ?? GameObject.Find(path);
			if (input == null && label != null && label.transform.parent != null)
			{
				input = label.transform.parent.GetComponents<UIInput>().FirstOrDefault();
				if (input != null) input.label = label.GetComponent<UILabel>();
			}
			if (input == null) return false;
			input.value = text;
			Frames(1);
			return true;
		}

		/// <summary>Moves the slider at the path to a value (0 to 1), as a drag would, then runs a frame
		/// (a number names the OnGUI scrollbar of that index, as `labels` lists them).</summary>
		public static bool Slide(string path, float value)
		{
			int bar;
			if (int.TryParse(path, out bar)) { GUIHost.Drag(bar, value); Frames(1); return GUIHost.Shown.Any(s => s.StartsWith("[scrollbar " + bar + "]")); }
			GameObject go = Find(path);
			UISlider slider = go == null ? null : go.GetComponent<UISlider>();
			if (slider == null) return false;
			slider.value = value;
			Frames(1);
			return true;
		}

		/// <summary>What the screen shows: each active label ("path: text"), then the OnGUI controls.</summary>
		public static List<string> Labels()
		{
			var lines = new List<string>();
			foreach (GameObject go in Engine.AllGameObjects().Where(g => g.activeInHierarchy))
				foreach (UILabel label in go.GetComponents<UILabel>())
					if (label.enabled && !string.IsNullOrEmpty(label.text)) lines.Add(PathOf(go) + ": " + label.text);
			lines.AddRange(GUIHost.Shown);
			return lines;
		}

		/// <summary>The active objects under a path (or every root), one line each with its components.</summary>
		public static List<string> Tree(string path)
		{
			var lines = new List<string>();
			IEnumerable<GameObject> roots = string.IsNullOrEmpty(path) ? Engine.RootGameObjects() : new[] { Find(path) }.Where(g => g != null);
			foreach (GameObject root in roots) Walk(root, 0, lines);
			return lines;
		}

		/// <summary>A component's class, with a sprite's name, a label's text or a web view's page where it has one.</summary>
		static string Describe(Component c)
		{
			var sprite = c as UISprite;
			// A see-through sprite (a fade's screen cover) shows its alpha.
			if (sprite != null && sprite.color.a < 1f) return "UISprite" + (string.IsNullOrEmpty(sprite.spriteName) ? "" : ":" + sprite.spriteName) + " alpha=" + sprite.color.a.ToString("0.00");
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) return "UISprite:" + sprite.spriteName;
			var label = c as UILabel;
			if (label != null && !string.IsNullOrEmpty(label.text)) return "UILabel:" + label.text.Split('\n')[0];
			var popup = c as UIPopupList;
			if (popup != null && popup.items.Count > 0) return "UIPopupList:" + string.Join("|", popup.items);
			var web = c as UniWebView;
			// A web view: the page it was asked to load, and whether it is shown.
			if (web != null) return "UniWebView:" + web.url + (web.shown ? " shown" : " hidden");
			return c.GetType().Name;
		}

		static void Walk(GameObject go, int depth, List<string> lines)
		{
			if (!go.activeInHierarchy) return;
			string components = string.Join(",", go.GetComponents<Component>().Where(c => !(c is Transform)).Select(Describe));
			lines.Add(new string(' ', depth * 2) + NameOf(go) + (components.Length > 0 ? " [" + components + "]" : ""));
			foreach (Transform child in go.transform) Walk(child.gameObject, depth + 1, lines);
		}
	}
}
