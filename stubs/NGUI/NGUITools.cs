// Replacement for NGUI (outside code that can't be had): NGUITools, NGUIMath, NGUIText and
// Localization, the helpers the game calls: adding children, activating, destroying, finding
// components up the hierarchy, widget depths and bounds, stripping text markup, looking up
// localized text.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
	/// <summary>A new empty object under the parent, on its layer, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		var go = new GameObject();
		Attach(go, parent);
		return go;
	}

	/// <summary>A copy of the prefab under the parent, on its layer, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = (GameObject)Object.Instantiate(prefab);
		Attach(go, parent);
		return go;
	}

	static void Attach(GameObject go, GameObject parent)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.SetParent(parent.transform, false);
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>Activates or deactivates the object. An object switched on whose children are all
	/// off (switched off with it, one by one) has them switched on with it, all the way down.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		foreach (Transform child in t) if (child.gameObject.activeSelf) return;
		foreach (Transform child in t) Activate(child);
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	/// <summary>Destroys at the end of the frame; an object leaves its parent at once.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject go) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>The first T on the object or one of its parents, null when there is none.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T found = Find<T>(t.gameObject);
			if (found != null) return found;
		}
		return null;
	}

	/// <summary>One more than the highest depth of the widgets under the object (0 when none).</summary>
	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
		return depth + 1;
	}

	/// <summary>The object's T if it has one; unlike GetComponent, a placeholder is not given one.</summary>
	internal static T Find<T>(GameObject go)
	{
		T[] found = go.GetComponents<T>();
		return found.Length > 0 ? found[0] : default(T);
	}
}

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, false); }

	/// <summary>The box around the enabled widgets under trans (inactive ones too when asked), in
	/// trans's space; empty at the origin when there are none.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
	{
		bool any = false;
		var b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>(considerInactive))
		{
			if (!considerInactive && !w.enabled) continue;
			foreach (Vector3 corner in w.localCorners)
			{
				Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}
}

public static class NGUIText
{
	static readonly Regex Symbols = new Regex(
		@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

	/// <summary>The text without its markup: colours ([rrggbb], [rrggbbaa], [-]) and styles
	/// ([b], [i], [u], [s], [sub], [sup], [c], [url=...] and their closing forms).</summary>
	public static string StripSymbols(string text)
	{
		return text == null ? null : Symbols.Replace(text, "");
	}
}

/// <summary>Localized text: the current language's "key = value" lines.</summary>
public class Localization
{
	static Localization mInstance;
	readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	string mLanguage = "";

	public static Localization instance { get { return mInstance ?? (mInstance = new Localization()); } }

	/// <summary>The language files that can be chosen, one TextAsset per language.</summary>
	public TextAsset[] languages = new TextAsset[0];

	/// <summary>Choosing a language loads its file: one of languages by name, else the resource
	/// of that name.</summary>
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (value == null || value == mLanguage) return;
			TextAsset asset = null;
			foreach (TextAsset a in languages) if (a != null && a.name == value) asset = a;
			if (asset == null) asset = Resources.Load(value, typeof(TextAsset)) as TextAsset;
			if (asset == null) return;
			mLanguage = value;
			mDictionary.Clear();
			foreach (string line in asset.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq <= 0) continue;
				mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			}
		}
	}

	/// <summary>The key's text in the current language, the key itself when there is none.</summary>
	public string Get(string key)
	{
		return key != null && mDictionary.TryGetValue(key, out string value) ? value : key;
	}
}
