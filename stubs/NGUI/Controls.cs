// Replacement for NGUI (outside code that can't be had): the controls. UIButton runs its onClick
// delegates when it gets OnClick while enabled; UIInput keeps its text, mirrors it into its
// label and fires onChange when the text changes and onSubmit on Submit; UIProgressBar,
// UISlider and UIScrollBar keep a value clamped to 0..1 (snapped to numberOfSteps) and fire
// onChange when it changes; UIPopupList keeps its items and selection and fires onChange when the
// selection changes. While a list runs, the class's static current names the control.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of the NGUI controls; it does nothing by itself.</summary>
public class UIWidgetContainer : MonoBehaviour { }

/// <summary>The colours a button shows in each state (drawing is not done: they are kept).</summary>
public class UIButtonColor : UIWidgetContainer
{
	[SerializeField] Color mDefaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.grey;

	public Color defaultColor { get { return mDefaultColor; } set { mDefaultColor = value; } }
}

public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick list is running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Clickable: the component is enabled and so is its collider. Setting it switches
	/// the collider (the component itself when it has none).</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = collider;
			return col != null && col.enabled;
		}
		set
		{
			Collider col = collider;
			if (col != null) col.enabled = value;
			else enabled = value;
		}
	}

	void OnClick()
	{
		if (!isEnabled) return;
		UIButton before = current;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = before; }
	}
}

/// <summary>A text field. Setting value (from the code or the host) keeps it within
/// characterLimit, shows it on the label and fires onChange when it changed; Submit fires
/// onSubmit. Enter is the host's typing: it keeps only what validation allows, sets the value
/// and submits.</summary>
public class UIInput : MonoBehaviour
{
	public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }

	/// <summary>The input whose onChange or onSubmit list is running.</summary>
	public static UIInput current;

	[SerializeField] string mValue = "";
	UILabel mLabel;

	public Validation validation = Validation.None;
	public int characterLimit;
	public Color activeTextColor = Color.white;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	/// <summary>The label showing the text: the one given, else the first label under the input
	/// (the label of the field's prefab).</summary>
	public UILabel label
	{
		get
		{
			if (mLabel == null)
			{
				UILabel[] found = GetComponentsInChildren<UILabel>(true);
				if (found.Length > 0) mLabel = found[0];
			}
			return mLabel;
		}
		set { mLabel = value; }
	}

	/// <summary>Selected by a tap (UICamera); the text then has the input focus.</summary>
	internal bool isSelected { get; private set; }

	public string value
	{
		get { return mValue; }
		set
		{
			string text = value ?? "";
			if (characterLimit > 0 && text.Length > characterLimit) text = text.Substring(0, characterLimit);
			bool changed = text != mValue;
			mValue = text;
			if (label != null) label.text = text;
			if (changed) Fire(onChange);
		}
	}

	public void Submit() { Fire(onSubmit); }

	/// <summary>The host types text into the field and confirms it.</summary>
	public void Enter(string typed)
	{
		var kept = new System.Text.StringBuilder();
		foreach (char c in typed ?? "") if (Allows(kept.ToString(), c)) kept.Append(c);
		value = kept.ToString();
		Submit();
	}

	bool Allows(string before, char c)
	{
		switch (validation)
		{
			case Validation.Integer: return char.IsDigit(c) || (c == '-' && before.Length == 0);
			case Validation.Float: return char.IsDigit(c) || (c == '-' && before.Length == 0) || (c == '.' && !before.Contains("."));
			case Validation.Alphanumeric: return char.IsLetterOrDigit(c) && c < 128;
			case Validation.Username: return (char.IsLetterOrDigit(c) && c < 128) || c == '_';
			case Validation.Name: return char.IsLetter(c) || (c == ' ' && before.Length > 0 && !before.EndsWith(" "));
			default: return !char.IsControl(c);
		}
	}

	void Fire(List<EventDelegate> list)
	{
		UIInput before = current;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = before; }
	}

	void OnSelect(bool selected) { isSelected = selected; }
}

/// <summary>A value from 0 to 1; with numberOfSteps above 1 it reads as the nearest step.</summary>
public class UIProgressBar : UIWidgetContainer
{
	/// <summary>The bar whose onChange list is running.</summary>
	public static UIProgressBar current;

	[SerializeField, Range(0f, 1f)] float mValue;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public float value
	{
		get { return Stepped(mValue); }
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			if (this.value != before) Fire();
		}
	}

	float Stepped(float v)
	{
		if (numberOfSteps <= 1) return v;
		return Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
	}

	void Fire()
	{
		UIProgressBar before = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = before; }
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider
{
	public enum Direction { Horizontal, Vertical }

	[SerializeField, Range(0f, 1f)] float mSize = 1f;
	[SerializeField] float mAlpha = 1f;
	public Direction direction = Direction.Horizontal;
	public UISprite background;

	/// <summary>How much of the content the bar shows, 0 to 1.</summary>
	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }

	/// <summary>The bar's alpha, given to the widgets it is made of.</summary>
	public float alpha
	{
		get { return mAlpha; }
		set
		{
			mAlpha = Mathf.Clamp01(value);
			if (background != null) background.alpha = mAlpha;
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) w.alpha = mAlpha;
		}
	}
}

public class UIPopupList : UIWidgetContainer
{
	public enum Position { Auto, Above, Below }

	/// <summary>The list whose onChange list is running.</summary>
	public static UIPopupList current;

	[SerializeField] string mSelectedItem = "";
	public List<string> items = new List<string>();
	public Position position = Position.Auto;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>The selected item; choosing another fires onChange.</summary>
	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			UIPopupList before = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = before; }
		}
	}
}
