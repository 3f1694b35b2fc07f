// Replacement for NGUI (outside code that can't be had): panels, roots, anchors, viewports and
// the scrolling pieces (UIPanel, UIDrawCall, UIRoot, UIRootScale, UIAnchor, UIViewport,
// UIDraggablePanel, UIDragPanelContents, UIDraggableCamera, UIDragCamera, UIDragObject, UITable,
// UICenterOnChild, SpringPanel). They keep their settings; UIRoot answers its height and pixel
// size, UITable lays its children out in a grid, a draggable camera moves when dragged. Drawing,
// clipping and the physics of dragging are not done.
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, AlphaClip, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange;
	[SerializeField] Vector2 mClipSoftness;

	public bool widgetsAreStatic;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }
	/// <summary>Centre (x, y) and size (z, w) of the clipped area, in the panel's space.</summary>
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
	public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }
}

/// <summary>The top of a UI: how many UI units the screen is high.</summary>
public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize }

	/// <summary>A blank root is taken as laid out for a fixed height of 1920 units, the height
	/// the game's screens are drawn for.</summary>
	public Scaling scalingStyle = Scaling.FixedSize;
	public int manualHeight = 1920;

	public int activeHeight { get { return scalingStyle == Scaling.FixedSize ? manualHeight : Mathf.Max(1, Screen.height); } }
	/// <summary>UI units per screen pixel.</summary>
	public float pixelSizeAdjustment { get { return Screen.height <= 0 ? 1f : activeHeight / (float)Screen.height; } }
}

public class UIRootScale : MonoBehaviour { }

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Camera uiCamera;
	public GameObject container;
	public Side side = Side.Center;
	public Vector2 pixelOffset;
}

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
}

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = Vector3.up;
	public float momentumAmount = 35f;

	/// <summary>True when the panel may move vertically and its widgets are taller than its
	/// clipped area.</summary>
	public bool shouldMoveVertically
	{
		get
		{
			if (scale.y == 0f) return false;
			UIPanel panel = NGUITools.Find<UIPanel>(gameObject);
			if (panel == null || panel.clipping == UIDrawCall.Clipping.None) return false;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
			return b.size.y > panel.clipRange.w - panel.clipSoftness.y * 2f;
		}
	}

	/// <summary>True when the panel may move horizontally and its widgets are wider than its
	/// clipped area.</summary>
	public bool shouldMoveHorizontally
	{
		get
		{
			if (scale.x == 0f) return false;
			UIPanel panel = NGUITools.Find<UIPanel>(gameObject);
			if (panel == null || panel.clipping == UIDrawCall.Clipping.None) return false;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
			return b.size.x > panel.clipRange.z - panel.clipSoftness.x * 2f;
		}
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

/// <summary>Moves its camera against a drag, so the content seen follows the finger.</summary>
public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
	public Vector2 scale = Vector2.one;

	bool pressed;

	/// <summary>A touch went down on (true) or up from (false) the dragged content.</summary>
	public void Press(bool isPressed) { pressed = isPressed; }

	/// <summary>A drag of delta screen pixels.</summary>
	public void Drag(Vector2 delta)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
		float pixelSize = root == null ? 1f : root.pixelSizeAdjustment;
		Vector3 move = new Vector3(delta.x * scale.x, delta.y * scale.y, 0f) * pixelSize;
		transform.localPosition -= move;
	}
}

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

public class UIDragObject : MonoBehaviour
{
	public Transform target;
}

/// <summary>Lays its active children out in a grid, left to right then downwards, each column as
/// wide and each row as tall as its largest child, at Start and when asked.</summary>
public class UITable : UIWidgetContainer
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow;

	void Start() { Reposition(); }

	void LateUpdate()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition()
	{
		var children = new List<Transform>();
		foreach (Transform child in transform) if (child.gameObject.activeSelf) children.Add(child);
		int cols = columns > 0 ? columns : Mathf.Max(1, children.Count);
		int rows = children.Count == 0 ? 0 : (children.Count + cols - 1) / cols;
		var bounds = new Bounds[children.Count];
		var widths = new float[cols];
		var heights = new float[rows];
		for (int i = 0; i < children.Count; ++i)
		{
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i], true);
			Vector3 size = Vector3.Scale(bounds[i].size, children[i].localScale);
			widths[i % cols] = Mathf.Max(widths[i % cols], size.x);
			heights[i / cols] = Mathf.Max(heights[i / cols], size.y);
		}
		for (int i = 0; i < children.Count; ++i)
		{
			int c = i % cols, r = i / cols;
			float x = padding.x * (2 * c + 1), y = padding.y * (2 * r + 1);
			for (int k = 0; k < c; ++k) x += widths[k];
			for (int k = 0; k < r; ++k) y += heights[k];
			Vector3 scale = children[i].localScale;
			Vector3 pos = children[i].localPosition;
			pos.x = x - bounds[i].min.x * scale.x;
			pos.y = -y - bounds[i].max.y * scale.y;
			children[i].localPosition = pos;
		}
	}
}

public class UICenterOnChild : MonoBehaviour { }

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
}
