// Replacement for NGUI (outside code that can't be had): UICamera, NGUI's input. NGUI turns a
// touch into messages to the object touched: OnSelect, OnPress(true), OnPress(false), then
// OnClick unless the click was cancelled, with UICamera.current, currentTouch and currentTouchID
// set while they run. There is no screen to touch here: the host calls UICamera.Tap(go) to touch
// an object; as in NGUI only an active object with an enabled collider takes a touch, and a tap
// on nothing (null) goes to fallThrough.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	/// <summary>One touch: where it is (screen pixels) and what it touched.</summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public GameObject current;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	/// <summary>The UI camera handling the event being sent.</summary>
	public static UICamera current;
	/// <summary>The touch whose event is being sent, null between events.</summary>
	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;
	/// <summary>Gets the events of touches that hit no object.</summary>
	public static GameObject fallThrough;

	static readonly List<MouseOrTouch> touches = new List<MouseOrTouch>();
	static GameObject selected;

	/// <summary>True while a selected text input has the keyboard.</summary>
	public static bool inputHasFocus
	{
		get
		{
			if (selected == null || !selected.activeInHierarchy) return false;
			UIInput input = NGUITools.Find<UIInput>(selected);
			return input != null && input.isSelected;
		}
	}

	/// <summary>Cancels the clicks of every touch now down.</summary>
	public static void DisableTouchAll()
	{
		foreach (MouseOrTouch touch in touches) touch.clickNotification = ClickNotification.None;
	}

	/// <summary>The host's touch: presses and releases the object (null: a touch on nothing), as
	/// a finger tapping it. False when the object cannot take a touch.</summary>
	public static bool Tap(GameObject go)
	{
		GameObject target = go != null ? go : fallThrough;
		if (target == null || !target.activeInHierarchy) return false;
		if (go != null && !HasCollider(go)) return false;

		var touch = new MouseOrTouch { pos = ScreenPosition(target), current = target };
		UICamera cameraBefore = current;
		MouseOrTouch touchBefore = currentTouch;
		int idBefore = currentTouchID;
		touches.Add(touch);
		current = Object.FindObjectOfType<UICamera>();
		currentTouch = touch;
		currentTouchID = 0;
		try
		{
			Select(target);
			Notify(target, "OnPress", true);
			Notify(target, "OnPress", false);
			if (touch.clickNotification != ClickNotification.None && (go == null || HasCollider(go)))
				Notify(target, "OnClick", null);
		}
		finally
		{
			touches.Remove(touch);
			current = cameraBefore;
			currentTouch = touchBefore;
			currentTouchID = idBefore;
		}
		return true;
	}

	static bool HasCollider(GameObject go)
	{
		Collider col = go.GetComponent<Collider>();
		return col != null && col.enabled;
	}

	static void Select(GameObject go)
	{
		if (selected == go) return;
		GameObject before = selected;
		selected = go;
		if (before != null) Notify(before, "OnSelect", false);
		Notify(go, "OnSelect", true);
	}

	static void Notify(GameObject go, string message, object arg)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Where the object is on the screen: through its UI root (whose units are
	/// pixelSizeAdjustment pixels, centred on the screen), else through the UI camera.</summary>
	static Vector2 ScreenPosition(GameObject go)
	{
		var centre = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		if (root != null)
		{
			Vector3 p = root.transform.InverseTransformPoint(go.transform.position);
			return new Vector2(p.x, p.y) / root.pixelSizeAdjustment + centre;
		}
		UICamera cam = Object.FindObjectOfType<UICamera>();
		if (cam != null && cam.camera != null) return cam.camera.WorldToScreenPoint(go.transform.position);
		return centre;
	}
}
