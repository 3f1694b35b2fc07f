using System;
using System.Collections.Generic;
using UnityEngine;
using Ixdalor.UnitySDK.Sample;

/**
 * Base of the sample screens (APISamples, AdSamples).
 * An OnGUI screen that lists, in the order they were added, its labels, text fields and action
 * buttons (buttonsOnRow buttons a row); a button runs its action when it is clicked. Messages are
 * shown as toasts and logged. The back button returns to the first screen (HelloMobageSample).
 **/
public class TestUi : MonoBehaviour
{
	// Buttons placed side by side before a new row starts.
	protected int buttonsOnRow = 2;
	// Shows the back button at the top of the screen.
	protected bool showBackButton = false;

	class Entry
	{
		public string label;
		public string field;
		public string caption;
		public Action action;
	}

	List<Entry> entries = new List<Entry> ();
	Dictionary<string, string> fieldTexts = new Dictionary<string, string> ();
	Vector2 scroll = Vector2.zero;

	protected void AddLabel (string text)
	{
		entries.Add (new Entry () { label = text });
	}

	// The button shows the name of the method it runs.
	protected void AddAction (Action action)
	{
		AddAction (action.Method.Name, action);
	}

	protected void AddAction (string caption, Action action)
	{
		entries.Add (new Entry () { caption = caption, action = action });
	}

	// A text field, read back by its name with GetTextField.
	protected void AddTextField (string name)
	{
		fieldTexts [name] = string.Empty;
		entries.Add (new Entry () { field = name });
	}

	protected string GetTextField (string name)
	{
		string text;
		return fieldTexts.TryGetValue (name, out text) ? text : string.Empty;
	}

	protected void showMessage (string message)
	{
		Debug.Log (message);
		Toast.Show (message);
	}

	protected void showMessage (string format, params object[] args)
	{
		showMessage (string.Format (format, args));
	}

	void OnGUI ()
	{
		if (showBackButton && GUILayout.Button ("Back")) {
			Application.LoadLevel (HelloMobageSample.SCENE_NAME);
			return;
		}

		Action clicked = null;
		int inRow = 0;
		scroll = GUILayout.BeginScrollView (scroll);
		foreach (Entry entry in entries) {
			if (entry.action == null) {
				// A label or a field starts a new row.
				if (inRow > 0) {
					GUILayout.EndHorizontal ();
					inRow = 0;
				}
				if (entry.label != null) {
					GUILayout.Label (entry.label);
				} else {
					fieldTexts [entry.field] = GUILayout.TextField (fieldTexts [entry.field]);
				}
				continue;
			}
			if (inRow == 0) {
				GUILayout.BeginHorizontal ();
			}
			if (GUILayout.Button (entry.caption)) {
				clicked = entry.action;
			}
			if (++inRow >= buttonsOnRow) {
				GUILayout.EndHorizontal ();
				inRow = 0;
			}
		}
		if (inRow > 0) {
			GUILayout.EndHorizontal ();
		}
		GUILayout.EndScrollView ();

		// Run after the pass, so an action that changes the screen does not cut the layout short.
		if (clicked != null) {
			clicked ();
		}
	}
}
