// The host's scene table: each scene name the game loads, mapped to the objects the scene holds.
// An entry is "Class" (a root object of that name holding that component), "Name=ClassA+ClassB"
// (a named root object holding those components), "Name=" (a named blank object), "-Root/Path"
// (the object at that path under an earlier root, saved inactive in the scene) or
// "@Root/Path:Class.field=Value" (a value the scene saved in a field of that object's component,
// e.g. the part id of a scene button's CUIOnClick). The scenes
// themselves were not written: their objects are placeholders (see shared/DESIGN.md).
// Each part lists its scenes in its own file under Scenes/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public sealed class Scene
	{
		public readonly string name;
		public readonly string[] entries;
		public Scene(string name, params string[] entries) { this.name = name; this.entries = entries; }
	}

	public static partial class SceneTable
	{
		static Dictionary<string, Scene> scenes;

		/// <summary>Every scene of every part's file (the static Scene[] fields of this class).</summary>
		public static IDictionary<string, Scene> Scenes
		{
			get
			{
				if (scenes != null) return scenes;
				scenes = new Dictionary<string, Scene>();
				foreach (FieldInfo f in typeof(SceneTable).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
					if (f.FieldType == typeof(Scene[]))
						foreach (Scene s in (Scene[])f.GetValue(null)) scenes[s.name] = s;
				return scenes;
			}
		}

		static Type FindClass(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
		}

		/// <summary>The classes a scene names that the build does not hold.</summary>
		public static IEnumerable<string> MissingClasses(Scene scene)
		{
			return scene.entries.Where(e => !e.StartsWith("-") && !e.StartsWith("@")).SelectMany(Classes).Where(c => FindClass(c) == null);
		}

		static IEnumerable<string> Classes(string entry)
		{
			int eq = entry.IndexOf('=');
			string list = eq < 0 ? entry : entry.Substring(eq + 1);
			return list.Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>Builds a scene's objects (the engine calls this on a scene load).</summary>
		public static bool Build(string sceneName)
		{
			if (!Scenes.TryGetValue(sceneName, out Scene scene)) return false;
			string[] missing = MissingClasses(scene).ToArray();
			if (missing.Length > 0) Console.WriteLine("[Player] scene " + sceneName + ": classes not in the build: " + string.Join(", ", missing));
			foreach (string entry in scene.entries)
			{
				if (entry.StartsWith("-"))
				{
					GameObject inactive = GameObject.Find(entry.Substring(1));
					if (inactive != null) inactive.SetActive(false);
					continue;
				}
				if (entry.StartsWith("@"))
				{
					int colon = entry.IndexOf(':'), set = entry.IndexOf('='), dot = entry.LastIndexOf('.', set);
					GameObject holder = GameObject.Find(entry.Substring(1, colon - 1));
					Type type = FindClass(entry.Substring(colon + 1, dot - colon - 1));
					Component component = holder.GetComponent(type) ?? holder.AddComponent(type);
					FieldInfo field = type.GetField(entry.Substring(dot + 1, set - dot - 1));
					string value = entry.Substring(set + 1);
					field.SetValue(component, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value) : Convert.ChangeType(value, field.FieldType));
					continue;
				}
				int eq = entry.IndexOf('=');
				string objectName = eq < 0 ? entry : entry.Substring(0, eq);
				Type[] types = Classes(entry).Select(FindClass).Where(t => t != null).ToArray();
				if (eq >= 0 || types.Length > 0) Engine.CreateSceneObject(objectName, types);
			}
			return true;
		}
	}
}
