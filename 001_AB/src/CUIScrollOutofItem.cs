using System;
using UnityEngine;

/*
 *  <概要>
 *    ラベル以外要素の領域を考慮した範囲のスクロール
 * 
 *  <使用例>
 *    - ScrollOutofItem(Clone)
 *      ModalWindow, Extend の prefab にあり
 */
public class CUIScrollOutofItem : MonoBehaviour
{
  UIRoot root;
  public UIDraggableCamera draggableCamera;
  public Transform widget;
  public Transform topLeft;
  public Transform bottomRight;
  bool isCameraPressed;

  void Awake()
  {
    root = NGUITools.FindInParents<UIRoot>(gameObject);
  }

  void OnEnable()
  {
    // 背面のクリックが効かなくなる対策
    UICamera.fallThrough = gameObject;
  }

  void OnDisable()
  {
    // There is a single global fallThrough, so disabling clears it whichever object set it last.
    UICamera.fallThrough = null;
  }

  void OnPress(bool isPressed)
  {
    // Presses outside the scroll rect never reach the camera, so items around it still get their
    // own presses. The release of a forwarded press is forwarded wherever it lands, so the camera
    // can settle.
    if (isPressed) isCameraPressed = IsScrollArea(UICamera.currentTouch.pos);
    if (isCameraPressed) {
      draggableCamera.Press(isPressed);
    }
  }

  void OnDrag(Vector2 delta)
  {
    if (IsScrollArea(UICamera.currentTouch.pos)) {
      draggableCamera.Drag(delta);
    }
  }

  bool IsScrollArea(Vector2 pos)
  {
    // Converts touch pixels to UI units, then moves the origin from the bottom-left corner to the
    // screen centre to match localPosition.
    pos *= root.pixelSizeAdjustment;
    pos.x -= Global.ScreenSize.x / 2.0f;
    pos.y -= Global.ScreenSize.y / 2.0f;
    Rect rect = new Rect(
      widget.transform.localPosition.x + topLeft.localPosition.x,
      widget.transform.localPosition.y + bottomRight.localPosition.y,
      bottomRight.localPosition.x - topLeft.localPosition.x,
      topLeft.localPosition.y - bottomRight.localPosition.y
    );

    return rect.Contains(pos);
  }
}
