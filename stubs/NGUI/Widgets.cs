// Replacement for NGUI (outside code that can't be had): the widgets. UIRect, UIWidget,
// UIBasicSprite, UISprite, UITexture, UILabel, UIAtlas and UISpriteData keep the values set on
// them (text, colour, alpha, depth, size, pivot, sprite, atlas, texture, fill...) and answer the
// geometry asked of them from those values. Drawing is the renderer's and is not done. The
// values are serialized fields, so Instantiate gives a clone the same ones.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>What widgets and panels share: an alpha.</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(0, value); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(0, value); } }

	/// <summary>Where the pivot lies in the widget: (0,0) bottom left, (1,1) top right.</summary>
	Vector2 PivotOffset()
	{
		int p = (int)mPivot;
		return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
	}

	/// <summary>Corners in the widget's own space: bottom left, top left, top right, bottom right.</summary>
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = PivotOffset();
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
			float x1 = x0 + mWidth, y1 = y0 + mHeight;
			return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	/// <summary>The widget's rectangle in the space of relativeParent (its own space when null).</summary>
	public Bounds CalculateBounds(Transform relativeParent)
	{
		Vector3[] corners = localCorners;
		if (relativeParent != null)
			for (int i = 0; i < 4; ++i) corners[i] = relativeParent.InverseTransformPoint(transform.TransformPoint(corners[i]));
		var b = new Bounds(corners[0], Vector3.zero);
		for (int i = 1; i < 4; ++i) b.Encapsulate(corners[i]);
		return b;
	}
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField, Range(0f, 1f)] protected float mFillAmount = 1f;

	public Type type { get { return mType; } set { mType = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMaterial;
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
	public Material material { get { return mMaterial; } set { mMaterial = value; } }
	public Rect uvRect { get { return mRect; } set { mRect = value; } }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField, Multiline] string mText = "";
	[SerializeField] Font mTrueTypeFont;
	[SerializeField] int mFontSize = 16;
	[SerializeField] FontStyle mFontStyle = FontStyle.Normal;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] int mLineSpacing;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Max(0, value); } }
	public FontStyle fontStyle { get { return mFontStyle; } set { mFontStyle = value; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }
	public int lineSpacing { get { return mLineSpacing; } set { mLineSpacing = value; } }
}

/// <summary>One sprite of an atlas: its name and size.</summary>
[Serializable]
public class UISpriteData
{
	public string name = "";
	public int width, height;
	[SerializeField] internal bool blank;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public List<UISpriteData> spriteList { get { return mSprites; } set { mSprites = value ?? new List<UISpriteData>(); } }

	/// <summary>The named sprite, null when the atlas lacks it. An atlas whose sprite sheet was
	/// not written (no sprite data, as a blank placeholder prefab) hands out a blank entry of size
	/// zero for any name, as the sheet would have held it.</summary>
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData sd in mSprites) if (sd != null && sd.name == name) return sd;
		if (!mSprites.TrueForAll(sd => sd == null || sd.blank)) return null;
		var made = new UISpriteData { name = name, blank = true };
		mSprites.Add(made);
		return made;
	}
}
