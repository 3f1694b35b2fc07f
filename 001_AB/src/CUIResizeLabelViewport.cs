/*
 * Fits a label to the rectangle between two anchors. The width always spans the anchors. The
 * height follows the line count but is stretched to the full span when the text fits, so it
 * exceeds the span only when scrolling is needed.
 */
using UnityEngine;

public class CUIResizeLabelViewport : CUIResizeLabel {
  public UIAnchor topLeft;
  public UIAnchor bottomRight;

  void Start()
  {
  }

  void Update()
  {
  }

  public override void Resize()
  {
    Resize(
      CUIUtl.GetLocalPositionUIAnchor(topLeft),
      CUIUtl.GetLocalPositionUIAnchor(bottomRight)
    );
  }

  public void Resize(Vector3 topLeft, Vector3 bottomRight)
  {
    ResizeHeight();
    // For anchors at y 200 and -100 the span is 300; two lines at font size 40 give 80, which
    // fits, so the height becomes 300.
    if (!IsScrollable(topLeft, bottomRight)) {
      label.height = (int)(topLeft.y - bottomRight.y);
    }

    ResizeWidth(topLeft, bottomRight);
  }

  void ResizeWidth()
  {
    ResizeWidth(
      CUIUtl.GetLocalPositionUIAnchor(topLeft),
      CUIUtl.GetLocalPositionUIAnchor(bottomRight)
    );
  }

  void ResizeWidth(Vector3 topLeft, Vector3 bottomRight)
  {
    label.width  = (int)(bottomRight.x - topLeft.x);
    ResizePosition();
  }

  public bool IsScrollable()
  {
    return IsScrollable(
      CUIUtl.GetLocalPositionUIAnchor(topLeft),
      CUIUtl.GetLocalPositionUIAnchor(bottomRight)
    );
  }

  public bool IsScrollable(Vector3 topLeft, Vector3 bottomRight)
  {
    return label.height > (int)(topLeft.y - bottomRight.y);
  }
}
