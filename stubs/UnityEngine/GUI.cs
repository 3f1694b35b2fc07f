// Stand-in for the Unity engine (UnityEngine.dll): immediate-mode GUI (OnGUI). Nothing is drawn:
// each frame's OnGUI pass records the texts it shows (GUIHost.Shown), a button counts as clicked
// in the frame the host taps its text, a text field takes the text the host types into it, and a
// vertical scrollbar the place the host drags it to.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The host's side of the IMGUI pass.</summary>
	public static class GUIHost
	{
		static readonly List<string> shown = new List<string>(), drawing = new List<string>();
		static string pendingTap;
		static int pendingNth;
		static readonly Dictionary<int, string> pendingTyping = new Dictionary<int, string>();
		static readonly Dictionary<int, float> pendingDrag = new Dictionary<int, float>();
		static int fieldIndex, scrollbarIndex;

		/// <summary>What the last OnGUI pass showed, one entry a control ("[button] Text", "[field 0] text").</summary>
		public static IList<string> Shown { get { return shown.ToList(); } }
		/// <summary>The button with this text counts as clicked in the next OnGUI pass ("Text#n": the
		/// n-th, from 0, of the buttons with that text, in drawing order).</summary>
		public static void Tap(string text) { pendingNth = Nth(ref text); pendingTap = text; }
		/// <summary>Whether the last pass showed that button ("Text#n": more than n of that text).</summary>
		public static bool ShowsButton(string text) { int nth = Nth(ref text); return shown.Count(s => s == "[button] " + text) > nth; }
		static int Nth(ref string text)
		{
			int hash = text.LastIndexOf('#'), nth;
			if (hash <= 0 || !int.TryParse(text.Substring(hash + 1), out nth)) return 0;
			text = text.Substring(0, hash);
			return nth;
		}
		/// <summary>The text field with this index (in drawing order) takes the text in the next pass.</summary>
		public static void Type(int field, string text) { pendingTyping[field] = text; }
		/// <summary>The scrollbar with this index (in drawing order) is dragged in the next pass to
		/// this place, from 0 (top) to 1 (bottom).</summary>
		public static void Drag(int scrollbar, float place) { pendingDrag[scrollbar] = Mathf.Clamp01(place); }

		internal static void RunFrame()
		{
			drawing.Clear();
			fieldIndex = scrollbarIndex = 0;
			foreach (MonoBehaviour mb in Engine.AllGameObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed && m.enabled).ToList())
				Messages.Call(mb, "OnGUI");
			pendingTap = null;
			pendingTyping.Clear();
			pendingDrag.Clear();
			shown.Clear();
			shown.AddRange(drawing);
		}

		internal static void Show(string kind, string text) { drawing.Add("[" + kind + "] " + text); }
		internal static bool Clicked(string text)
		{
			Show("button", text);
			return pendingTap != null && pendingTap == text && pendingNth-- == 0 && GUI.enabled;
		}
		internal static string Field(string text)
		{
			int index = fieldIndex++;
			if (GUI.enabled && pendingTyping.TryGetValue(index, out string typed)) text = typed;
			Show("field " + index, text);
			return text;
		}
		/// <summary>A scrollbar's value: its thumb (size long) runs from top to bottom - size.</summary>
		internal static float Scrollbar(float value, float size, float top, float bottom)
		{
			int index = scrollbarIndex++;
			if (GUI.enabled && pendingDrag.TryGetValue(index, out float place)) value = top + place * (bottom - size - top);
			Show("scrollbar " + index, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			return value;
		}
	}

	public class GUIContent
	{
		public string text { get; set; }
		public Texture image { get; set; }
		public string tooltip { get; set; }
		public GUIContent() { text = ""; }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		/// <summary>
		/// Each read gives a new empty GUIContent, while Unity's GUIContent.none is one shared
		/// instance.
		/// </summary>
		public static GUIContent none { get { return new GUIContent(""); } }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
		public Texture2D background { get; set; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyle
	{
		public GUIStyle() { }
		/// <summary>
		/// Copies only font size, font style, alignment, word wrap, rich text and the normal state,
		/// and shares that state by reference; Unity's copy constructor copies every setting,
		/// including hover, active, fixed sizes and font.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap;
			normal = other.normal; richText = other.richText;
		}
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
		public Font font { get; set; }
		/// <summary>
		/// Each read gives a new style, unlike Unity, which hands back one cached GUIStyle.none.
		/// </summary>
		public static GUIStyle none { get { return new GUIStyle(); } }
		/// <summary>
		/// Always 8 per character wide and 20 high, whatever the style's font or size, unlike
		/// Unity, which measures with the style; "Start" gives 40 by 20.
		/// </summary>
		public Vector2 CalcSize(GUIContent content) { return new Vector2((content.text ?? "").Length * 8f, 20f); }
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle box { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle textField { get; set; } = new GUIStyle();
		public GUIStyle textArea { get; set; } = new GUIStyle();
		public Font font { get; set; }
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public static class GUI
	{
		public static bool enabled { get; set; } = true;
		public static GUISkin skin { get; set; } = ScriptableObject.CreateInstance<GUISkin>();
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static int depth { get; set; }
		/// <summary>
		/// Nothing in this stub sets changed, while Unity sets it when a control's value changes.
		/// </summary>
		public static bool changed { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static bool Button(Rect position, string text) { return GUIHost.Clicked(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return GUIHost.Clicked(text); }
		public static bool Button(Rect position, GUIContent content) { return GUIHost.Clicked(content.text); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return GUIHost.Clicked(content.text); }
		public static bool Button(Rect position, Texture image) { return GUIHost.Clicked(image == null ? "" : image.name); }
		public static void Label(Rect position, string text) { GUIHost.Show("label", text); }
		public static void Label(Rect position, string text, GUIStyle style) { GUIHost.Show("label", text); }
		public static void Label(Rect position, GUIContent content) { GUIHost.Show("label", content.text); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { GUIHost.Show("label", content.text); }
		/// <summary>
		/// Draws and records nothing, so an image label leaves no entry in GUIHost.Shown, while
		/// Unity draws the texture.
		/// </summary>
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { GUIHost.Show("box", text); }
		public static void Box(Rect position, string text, GUIStyle style) { GUIHost.Show("box", text); }
		public static void Box(Rect position, GUIContent content) { GUIHost.Show("box", content.text); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { GUIHost.Show("box", content.text); }
		public static string TextField(Rect position, string text) { return GUIHost.Field(text); }
		public static string TextField(Rect position, string text, GUIStyle style) { return GUIHost.Field(text); }
		public static string TextArea(Rect position, string text) { return GUIHost.Field(text); }
		public static bool Toggle(Rect position, bool value, string text) { return GUIHost.Clicked(text) ? !value : value; }
		/// <summary>
		/// The sliders and the horizontal scrollbar always return the value passed in; unlike
		/// Unity, where the user can drag each, only the vertical scrollbar moves here.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float left, float right) { return value; }
		public static float VerticalSlider(Rect position, float value, float top, float bottom) { return value; }
		public static float VerticalScrollbar(Rect position, float value, float size, float top, float bottom) { return GUIHost.Scrollbar(value, size, top, bottom); }
		public static float HorizontalScrollbar(Rect position, float value, float size, float left, float right) { return value; }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode mode) { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view) { return scroll; }
		public static void EndScrollView() { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return GUILayout.Select(selected, texts); }
		public static int Toolbar(Rect position, int selected, string[] texts) { return GUILayout.Select(selected, texts); }
		public static void FocusControl(string name) { }
		public static void SetNextControlName(string name) { }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUIHost.Clicked(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUIHost.Clicked(text); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUIHost.Clicked(content.text); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return GUIHost.Clicked(image == null ? "" : image.name); }
		public static void Label(string text, params GUILayoutOption[] options) { GUIHost.Show("label", text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUIHost.Show("label", text); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { GUIHost.Show("label", content.text); }
		public static void Label(Texture image, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { GUIHost.Show("box", text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUIHost.Field(text); }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return GUIHost.Field(text); }
		/// <summary>
		/// maxLength is ignored and typed text is returned whole, unlike Unity, which keeps the
		/// field's text within that length.
		/// </summary>
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUIHost.Field(text); }
		public static string TextArea(string text, params GUILayoutOption[] options) { return GUIHost.Field(text); }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) { return GUIHost.Field(text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUIHost.Clicked(text) ? !value : value; }
		public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options) { return value; }
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return Select(selected, texts); }
		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) { return Select(selected, texts); }
		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) { return Select(selected, texts); }
		internal static int Select(int selected, string[] texts)
		{
			int picked = selected;
			for (int i = 0; i < texts.Length; i++) if (GUIHost.Clicked(texts[i])) picked = i;
			return picked;
		}
		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, string text) { GUIHost.Show("box", text); }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		/// <summary>
		/// Each option factory drops its argument, so no width, height or expansion reaches a
		/// layout, while Unity's option carries the value.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption MinHeight(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxHeight(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
	}
}
