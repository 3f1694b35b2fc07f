/*
 * A clickable widget container that runs its onClick delegates when clicked while enabled, where
 * enabled means both the component and its collider are on. Start runs Init once, which resolves
 * the target object and its widget and then calls OnEnable so the color state is applied after
 * startup. Later enable and disable events update the color again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIButton : UIWidgetContainer
{
  public GameObject target;

  protected bool mStarted;
  protected UIWidget targetWidget;

  /// <summary>
  /// Holds the button whose delegates are running during OnClick and is cleared back to null
  /// afterward, so handlers can find the sender.
  /// </summary>
  public static CUIButton current;

  protected Color mColor = Color.white;
  public Color disabledColor = Color.white;

  public List<EventDelegate> onClick = new List<EventDelegate>();

  public Color defaultColor
  {
    get
    {
      return mColor;
    }
    set
    {

      mColor = value;
    }
  }

  // Use this for initialization
  void Start()
  {
    if (!mStarted)
    {
      Init();
      mStarted = true;
    }
  }

  protected void Init()
  {
    if (target == null)
    {
      target = gameObject;
    }
    targetWidget = target.GetComponent<UIWidget>();
    OnEnable();
  }

  void OnClick()
  {
    if (isEnabled)
    {
      current = this;
      EventDelegate.Execute(onClick);
      current = null;
    }
  }

  protected void OnEnable()
  {
    if (isEnabled)
    {
      if (mStarted)
      {
        UpdateColor(true);
      }
    }
    else
    {
      UpdateColor(false);
    }
  }

  protected void OnDisable()
  {
    if (mStarted)
    {
      UpdateColor(false);
    }
  }
  public bool isEnabled
  {
    get
    {
      if (!enabled)
      {
        return false;
      }
      Collider col = collider;
      return (col && col.enabled);
    }
    set
    {
      Collider col = collider;
      if (col != null)
      {
        col.enabled = value;
      }
      enabled = value;
    }
  }

  public void UpdateColor(bool shouldBeEnabled)
  {
  }
}
