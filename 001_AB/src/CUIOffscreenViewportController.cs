/*
 * Keeps a scrollable offscreen viewport from spilling past the screen while a position tween moves
 * it. While tweenPos is set, Update calls AutoAdjustOffscreen each frame. The first call hands the
 * anchor-bounded rect to the scrollbar sync components as their offscreen viewport. Later calls
 * pull the bottom-right anchor in when the tweened widget runs past the right screen edge, and
 * then recompute the cameras. When tweenPos is cleared, the next Update restores the recorded
 * anchor offsets and returns the sync components to normal mode. SetPixelOffs has to run before
 * the tween starts, because those recorded offsets are the baseline for both steps.
 */
using System;
using UnityEngine;

/*
 *  <概要>
 *    画面スクロール可能な領域(offscreen)の管理処理
 * 
 *  <使用例>
 *   CUIScrollOffscreenViewport.prefab を差し替えることで使用可能
 * 
 * 
 */
public class CUIOffscreenViewportController : MonoBehaviour
{
  public UIAnchor topLeft;
  public UIAnchor bottomRight;
  public UIWidget widget;
  public UIWidget widgetViewport;
  public CUISyncScrollbarDraggableCamera uiSyncV;
  public CUISyncScrollbarDraggableCamera uiSyncH;

  bool executeAutoAdjust;
  Rect rectScreen;
  Vector2 topLeftPixelOffs;
  Vector2 bottomRightPixelOffs;

  public TweenPosition tweenPos { get; set; }

  void Awake()
  {
    var rootScale = NGUITools.FindInParents<UIRootScale>(gameObject);
    Global.Assert(rootScale != null);
    // Screen rect centered on the origin to match local UI coordinates; for a 1080-wide screen,
    // xMin is -540 and xMax is 540.
    rectScreen = new Rect(
         -Global.ScreenSize.x / 2, -Global.ScreenSize.y / 2,
         Global.ScreenSize.x, Global.ScreenSize.y
        );

    tweenPos = null;
  }

  void Start()
  {
  }

  void Update()
  {
    if (tweenPos != null) {
      AutoAdjustOffscreen();
    }
    else {
      if (executeAutoAdjust) {
        EndAutoAdjustOffscreen();
        executeAutoAdjust = false;
      }
    }
  }

  public void SetPixelOffs()
  {
    topLeftPixelOffs = topLeft.pixelOffset;
    bottomRightPixelOffs = bottomRight.pixelOffset;
  }

  /*
    * 【UITweenPositionと組み合わせた時に
    * offscreenが非offscreenを侵食しないようにする】対策
    * 
    * シーンを横移動する時にoffscreen時と非offscreen時で
    * UIパーツの座標が異なると違和感。
    * UIパーツのx座標が同じになるように移動量を制限する。
    * 
    *   [○]      [○]    [offscreen]  [非offscreen]
    *  ←----→    ←->      bottomRight.pixelOffs + tweenPos.localPosition を
    *    ↑         ↑      rectScreenに収まるようにする。
    *  現状のoffscreen    adjustment
    *  
    *   [○]    [○]
    * ←------→  ←--→
    *     ↑      ↑
    *   既に確保して adjustment
    *  あるoffscreen
    */
  void AutoAdjustOffscreen()
  {
    if (!executeAutoAdjust) {
      // 最初のみ実施

      // viewport領域の変更
      Vector3 topLeft2 = CUIUtl.GetLocalPositionUIAnchor(topLeft);
      Vector3 bottomRight2 = CUIUtl.GetLocalPositionUIAnchor(bottomRight);
      if (uiSyncV != null) {
        uiSyncV.SetViewportScreenOffscreen(topLeft2, bottomRight2);
      }
      if (uiSyncH != null) {
        uiSyncH.SetViewportScreenOffscreen(topLeft2, bottomRight2);
      }
    }

    // Corner of the widget where it will actually appear: its position minus half its size, plus
    // the baseline anchor offset and the tween's current displacement.
    Vector2 src_local_pos_topLeft = widget.gameObject.transform.localPosition;
    src_local_pos_topLeft.x -= widget.width / 2;
    src_local_pos_topLeft.y += widget.height / 2;
    src_local_pos_topLeft += topLeftPixelOffs;
    src_local_pos_topLeft += (Vector2)(tweenPos.cachedTransform.localPosition);
    Vector2 src_local_pos_bottomRight = widget.gameObject.transform.localPosition;
    src_local_pos_bottomRight.x += widget.width / 2;
    src_local_pos_bottomRight.y -= widget.height / 2;
    src_local_pos_bottomRight += bottomRightPixelOffs;
    src_local_pos_bottomRight += (Vector2)(tweenPos.cachedTransform.localPosition);

    bool executeAdjustCamera = false;

    if (src_local_pos_bottomRight.x > rectScreen.xMax) {
      // 右側のwidgetは右端が1が侵食されている

      float adjustment = src_local_pos_bottomRight.x - rectScreen.width / 2;
      // The overshoot past the right edge, since rectScreen.width / 2 equals xMax. With xMax 540
      // and a right corner at 600, adjustment is 60 and the anchor moves 60 left of its baseline.
      bottomRight.pixelOffset.x = bottomRightPixelOffs.x - adjustment;
      executeAdjustCamera = true;
    }
    else {
      // Once the widget is back inside the screen, the baseline offset is restored a single time
      // and the camera is recomputed; later frames see equal values and skip this.
      if (bottomRight.pixelOffset.x != bottomRightPixelOffs.x)
      {
        bottomRight.pixelOffset.x = bottomRightPixelOffs.x;
        executeAdjustCamera = true;
      }
    }

    if (executeAdjustCamera) {
      // カメラの再計算
      Vector3 topLeft2 = CUIUtl.GetLocalPositionUIAnchor(topLeft);
      Vector3 bottomRight2 = CUIUtl.GetLocalPositionUIAnchor(bottomRight);

      if (uiSyncV != null) {
        uiSyncV.isOffscreen = true;
        uiSyncV.isAdjustCameraOtherCoord_Offscreen = true;
        // Cameras are aligned by the viewport widget's pivot, or by the center when no viewport
        // widget is assigned.
        uiSyncV.adjustCameraPivot_Offscreen = (widgetViewport == null) ? UIWidget.Pivot.Center : widgetViewport.pivot;
        uiSyncV.AutoAdjustScrollbar(topLeft2, bottomRight2, false);
      }
      if (uiSyncH != null) {
        uiSyncH.isOffscreen = true;
        uiSyncH.isAdjustCameraOtherCoord_Offscreen = true;
        uiSyncH.adjustCameraPivot_Offscreen = (widgetViewport == null) ? UIWidget.Pivot.Center : widgetViewport.pivot;
        uiSyncH.AutoAdjustScrollbar(topLeft2, bottomRight2, false);
      }
    }
    executeAutoAdjust = true;
  }

  void EndAutoAdjustOffscreen()
  {
    // 再計算
    topLeft.pixelOffset = topLeftPixelOffs;
    bottomRight.pixelOffset = bottomRightPixelOffs;
    // The anchors are read only after both offsets are back at the baseline, so the scrollbars are
    // rebuilt for the unshifted viewport before they leave offscreen mode.
    Vector3 topLeft2 = CUIUtl.GetLocalPositionUIAnchor(topLeft);
    Vector3 bottomRight2 = CUIUtl.GetLocalPositionUIAnchor(bottomRight);
    if (uiSyncV != null) {
      uiSyncV.AutoAdjustScrollbar(topLeft2, bottomRight2, false);
      uiSyncV.isOffscreen = false;
      uiSyncV.isAdjustCameraOtherCoord_Offscreen = false;
    }
    if (uiSyncH != null) {
      uiSyncH.AutoAdjustScrollbar(topLeft2, bottomRight2, false);
      uiSyncH.isOffscreen = false;
      uiSyncH.isAdjustCameraOtherCoord_Offscreen = false;
    }
  }
}
