/*
 * Animates a UIPanel's clip rectangle between two values while scaling the object's local position
 * between zero and a cached position. Begin seeds the start from the panel's current clip range,
 * and OnUpdate blends both from the tweener's factor.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
[RequireComponent(typeof(UIDraggablePanel))]
[AddComponentMenu("NGUI/Tween/Tween ClipRange")]
public class CUITweenClipRange : UITweener
{
    public Vector4 from;
    public Vector4 to;

    UIPanel mPanel;

    Vector3 localPosition;
    bool isOpen;

    public UIPanel cachedPanel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
                // Captured only on the first lookup, so later tweens scale from this same
                // position.
                localPosition = transform.localPosition;
            }
            return mPanel;
        }
    }

	public Vector4 clipRange { get { return cachedPanel.clipRange; } set { cachedPanel.clipRange = value; } }

	protected override void OnUpdate (float factor, bool isFinished) 
    {
        cachedPanel.clipRange = from * (1f - factor) + to * factor;
        // At factor 0.25, opening places the object at a quarter of the cached position and
        // closing places it at three quarters.
        transform.localPosition = localPosition * (isOpen == true ? factor : (1f - factor));
        cachedPanel.clipSoftness = Vector2.zero;
    }

	static public CUITweenClipRange Begin (GameObject go, float duration, Vector4 clipRange, bool open)
    {
		CUITweenClipRange comp = UITweener.Begin<CUITweenClipRange>(go, duration);
		comp.from = comp.clipRange;
		comp.to = clipRange;
        comp.isOpen = open;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
