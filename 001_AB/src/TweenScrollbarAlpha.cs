/*
 * Animates a UIScrollBar's alpha by linear interpolation between two values in the 0 to 1 range.
 * Begin starts from the bar's current alpha and jumps straight to the end when the duration is
 * zero or less.
 */
using UnityEngine;

/// <summary>
/// Tween the scroll bar's alpha.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Scrollbar Alpha")]
[RequireComponent(typeof(UIScrollBar))]
public class TweenScrollbarAlpha : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;
	Transform mTrans;
	UIScrollBar mScrollbar;

	/// <summary>
	/// Reads as zero and ignores writes until Awake has found the scroll bar.
	/// </summary>
	public float alpha { get { return mScrollbar == null ? 0f : mScrollbar.alpha; } set { if (mScrollbar != null) mScrollbar.alpha = value; } }

	void Awake () { mScrollbar = GetComponent<UIScrollBar>(); }

	protected override void OnUpdate (float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	static public TweenScrollbarAlpha Begin (GameObject go, float duration, float alpha)
    {
		TweenScrollbarAlpha comp = UITweener.Begin<TweenScrollbarAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
