/*
 * An NGUI tween that fades every UIWidget under its GameObject together, lerping alpha from `from`
 * to `to` by the tween factor. Widgets are gathered once in Awake, so widgets added later are not
 * faded. Begin starts from the current alpha.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Alpha Children")]
public class CUITweenAlphaChildren : UITweener
{
	[Range(0f, 1f)]
	public float from = 1f;

	[Range(0f, 1f)]
	public float to = 1f;

	private Transform mTrans;

	private UIWidget[] mWidgets;

	public float alpha
	{
		get
		{
			// The first widget stands for the group's alpha; with none it reports 1.
			if (mWidgets != null && mWidgets.Length > 0 && mWidgets[0] != null)
			{
				return mWidgets[0].alpha;
			}
			return 1f;
		}
		set
		{
			if (mWidgets != null)
			{
				UIWidget[] array = mWidgets;
				foreach (UIWidget uIWidget in array)
				{
					uIWidget.alpha = value;
				}
			}
		}
	}

	private void Awake()
	{
		mWidgets = GetComponentsInChildren<UIWidget>();
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	public static CUITweenAlphaChildren Begin(GameObject go, float duration, float alpha)
	{
		CUITweenAlphaChildren cUITweenAlphaChildren = UITweener.Begin<CUITweenAlphaChildren>(go, duration);
		cUITweenAlphaChildren.from = cUITweenAlphaChildren.alpha;
		cUITweenAlphaChildren.to = alpha;
		// A duration of zero or less applies the target alpha at once and stops the tween.
		if (duration <= 0f)
		{
			cUITweenAlphaChildren.Sample(1f, true);
			cUITweenAlphaChildren.enabled = false;
		}
		return cUITweenAlphaChildren;
	}
}
