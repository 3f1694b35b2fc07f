/*
 * Keeps a UIScrollBar and a UIDraggableCamera in step along the scrollbar's one axis. Two rects
 * drive it: viewportScreen, the visible area between the viewport anchors, and moveScreen, the
 * bounds of the enabled widgets found under the camera's rootForBounds. Both rects keep y at the
 * top edge with a negative height. The bar size is their ratio, and the bar value is the
 * viewport's offset within moveScreen divided by the spare length. Each frame, Update reads the
 * camera into the value and then places the camera from the value.
 */
using System;
using UnityEngine;

/*
* ScrollBarとDraggableCameraを相互に制御する機能
* 
* <概要>
*  UICamera                   ... コンテンツを表示している UI(2D) 用?の Camera
*  UIViewport                 ... コンテンツを表示する viewport
*  UIScrollBar                ... controlになるscrollbar UI
*  originalCameraPos          ... Cameraのoriginカメラ位置
*  
*  viewportScreen             ... viewport screen 表示領域
*  moveScreen                 ... move screen UIのwidgetが全て表示される領域
* 
*  CalcViewportScreen         ... viewportScreenを設定
*  CalcMoveScreen             ... moveScreenを算出
*  AdjustMoveScreenViewportScreen ... viewportScreenとmoveScreenの相関から補正
*  IsScrollable               ... scrollできるかどうか
* 
*  ChangeValue                ... value と パネル状態を同期
*  ChangeBarSize              ... barSize と パネル状態を同期
*  CalcVarSize                ... ScrollBarのsize算出
*  
*  InitializeBar
*  OnValueChange              ... scrollbar value更新時の事前処理
*  CalcValueFromCamera        ... camera から scrollbar value更新
*  CalcCameraFromValue        ... scrollbar value から camera更新
*
* <使用方法>
*  1. DraggableCameraのinspectorで[Scroll Bar]プロパティを設定する
*     ... ScrollBar操作でカメラ移動
*  2. Camera座標を外部からセットした場合は CalcValueFromCamera()を呼んで反映させる
* 
*/
public class CUISyncScrollbarDraggableCamera : MonoBehaviour
{
  public UIDraggableCamera draggableCamera;
  public UIViewport viewport;
  public UIScrollBar scrollBar;

	/// <summary>
	/// Camera position that scroll offsets are measured from; camera placement adds the computed
	/// offset to it.
	/// </summary>
	[HideInInspector]
  public Vector3 originalCameraPos;

  /// <summary>
  /// Set while this class writes the bar's value or size, so that OnValueChange does not move the
  /// camera in response to those writes.
  /// </summary>
  bool changeMyself;

  Rect viewportScreen;
  Rect moveScreen;
  /// <summary>
  /// False until rootForBounds has at least one widget; the calculations that depend on moveScreen
  /// return early, and Update keeps retrying.
  /// </summary>
  bool calcedMoveScreen;
  [HideInInspector]
  public bool centerDisable;
  /// <summary>
  /// Set when AutoAdjustScrollbar is called before moveScreen exists. Update then performs the
  /// adjustment using the viewport's own anchors, not the coordinates that were first passed.
  /// </summary>
  bool autoAdjustScrollbar;

	[HideInInspector]   // offscreen用
  public bool isOffscreen;
	[HideInInspector]
  Rect viewportScreen_Offscreen;
	[HideInInspector]
  public bool isAdjustCameraOtherCoord_Offscreen;
	[HideInInspector]
  public UIWidget.Pivot adjustCameraPivot_Offscreen = UIWidget.Pivot.Center;
	[HideInInspector]
  public bool centerDisableOtherCoord_Offscreen = false;

  public TweenScale tweenScale { get; set; }

  void Awake()
  {
    originalCameraPos = draggableCamera.camera.transform.localPosition;
    CalcViewportScreen(false);
    CalcMoveScreen(true);
    tweenScale = null;
  }

  void Start()
  {
  }

  void Update()
  {
    if (!calcedMoveScreen && !CalcMoveScreen(true)) {
      return;
    }
    if (autoAdjustScrollbar) {
      AutoAdjustScrollbar();
    }
    CalcValueFromCamera();
    CalcCameraFromValue();
  }

  public void SetOriginalCameraLocalPosition(Vector3 pos)
  {
    originalCameraPos = pos;
    draggableCamera.camera.transform.localPosition = pos;
  }

  #region Scrollbar操作の事前処理
  public void OnValueChange()
  {
    if (changeMyself) {
      return;
    }
    CalcCameraFromValue();
  }
  #endregion

  #region viewport
  public void CalcViewportScreen(Vector3 viewportTopLeft, Vector3 viewportBottomRight, bool initBar)
  {
    viewportScreen = GetViewportScreen(viewportTopLeft, viewportBottomRight);
    if (initBar) {
      InitializeBar();
    }
  }
  Rect GetViewportScreen(Vector3 viewportTopLeft, Vector3 viewportBottomRight)
  {
    // Width is right minus left and height is bottom minus top, so anchors at (-200, 300) and
    // (200, -300) give x -200, y 300, width 400 and height -600.
    return new Rect(
      viewportTopLeft.x,
      viewportTopLeft.y,
      viewportBottomRight.x - viewportTopLeft.x,
      viewportBottomRight.y - viewportTopLeft.y
    );
  }

  public void CalcViewportScreen(bool initBar)
  {
    CalcViewportScreen(viewport.topLeft.transform.localPosition, viewport.bottomRight.transform.localPosition, initBar);
  }
  #endregion

  #region moveScreen
  public bool CalcMoveScreen(bool initBar)
  {
    // draggableCamera が翻訳する rootForBounds の UIWidget を取得してきて
    // rectScreen を算出
    UIWidget[] array = draggableCamera.rootForBounds.GetComponentsInChildren<UIWidget>();
    calcedMoveScreen = array.Length > 0;
    if (!calcedMoveScreen) {
      return false;
    }

    // Starts at opposite extremes so the first corner replaces both; pos1 ends as the minimum
    // corner and pos2 as the maximum corner, each offset only by the widget's direct parent.
    Vector2 pos1 = new Vector3(Single.MaxValue, Single.MaxValue);
    Vector2 pos2 = new Vector3(Single.MinValue, Single.MinValue);

    for (int i = 0, imax = array.Length; i < imax; ++i) {
      UIWidget w = array[i];
      if (!w.enabled) {
        continue;
      }

      Vector3 parent_pos = w.transform.parent.transform.localPosition;
      Vector3[] corners = w.localCorners;

      for (int j = 0; j < 4; ++j) {
        pos2 = Vector2.Max(parent_pos + corners[j], pos2);
        pos1 = Vector2.Min(parent_pos + corners[j], pos1);
      }
    }

    moveScreen = new Rect(pos1.x, pos2.y, pos2.x - pos1.x, pos1.y - pos2.y);
    if (initBar) {
      InitializeBar();
    }
    return true;
  }

  void AdjustMoveScreenViewportScreen(bool initBar)
  {
    // Unless offscreen mode aligns the other coordinate, content smaller than the viewport is
    // padded to the viewport size, so the spare scroll length becomes zero.
    if (!isOffscreen || !isAdjustCameraOtherCoord_Offscreen ) {
      if (Mathf.Abs(moveScreen.width) < Mathf.Abs(viewportScreen.width)) {
        moveScreen.width = viewportScreen.width;
      }
      if (Mathf.Abs(moveScreen.height) < Mathf.Abs(viewportScreen.height)) {
        moveScreen.height = viewportScreen.height;
      }
    }
    if (initBar) {
      InitializeBar();
    }
  }
  #endregion
  
  public bool IsScrollable()
  {
		Rect vr = isOffscreen ? viewportScreen_Offscreen : viewportScreen;
    // Uses the offscreen viewport while isOffscreen is set. Both lengths are rounded up to
    // thousandths first, so 400.0002 and 400.0007 both become 400.001, count as equal, and are
    // treated as not scrollable.
    if (scrollBar.direction == UIScrollBar.Direction.Horizontal) {
      // 小数点以下info以下の誤差による動作不良の対策
      float s1 = Mathf.Ceil(Mathf.Abs(moveScreen.width) * 1000) / 1000;
      float s2 = Mathf.Ceil(Mathf.Abs(vr.width) * 1000) / 1000;
      return (s1 > s2);
    }
    else {
      float s1 = Mathf.Ceil(Mathf.Abs(moveScreen.height) * 1000) / 1000;
      float s2 = Mathf.Ceil(Mathf.Abs(vr.height) * 1000) / 1000;
      return (s1 > s2);
    }
  }

  void ChangeValue(float value)
  {
    changeMyself = true;
    scrollBar.value = value;
    changeMyself = false;
  }

  void ChangeBarSize(float barSize)
  {
    changeMyself = true;
    scrollBar.barSize = barSize;
    changeMyself = false;
  }

  void CalcVarSize()
  {
    if (!calcedMoveScreen) {
      return;
    }
		Rect vr = isOffscreen ? viewportScreen_Offscreen : viewportScreen;
    if (scrollBar.direction == UIScrollBar.Direction.Horizontal) {
      // A viewport height of -400 over a content height of -800 gives a bar size of 0.5.
      ChangeBarSize(vr.width / moveScreen.width);
    }
    else {
      ChangeBarSize(vr.height / moveScreen.height);
    }
  }

  void CalcValueFromCamera()
  {
    if (!calcedMoveScreen) {
      return;
    }

    if (scrollBar.direction == UIScrollBar.Direction.Horizontal)
    {
      float width = Mathf.Abs(moveScreen.width - viewportScreen.width);

      float cx = draggableCamera.camera.transform.localPosition.x - originalCameraPos.x;
      float org = cx - (Mathf.Abs(viewportScreen.width) / 2);

      // Example: moveScreen x -500 with width 1000 and a viewport width of 400 give a spare width
      // of 600. A camera 100 right of its origin puts the viewport's left edge at -100, so the
      // value is 400 / 600, about 0.67. A zero spare length yields 0 instead of a division by
      // zero.
      float value = (width == 0) ? 0 : (org - moveScreen.x) / width;
      ChangeValue(value);
    }
    else {
      float height = Mathf.Abs(moveScreen.height - viewportScreen.height);

      float cy = draggableCamera.camera.transform.localPosition.y - originalCameraPos.y;
      float org = cy + (Mathf.Abs(viewportScreen.height) / 2);

      float value = (height == 0) ? 0 : (moveScreen.y - org) / height;
      ChangeValue(value);
    }
  }

  void CalcCameraFromValue()
  {
    if (!calcedMoveScreen) {
      return;
    }

    // A TweenScale, when set, stretches the spare length and the half viewport by its current
    // scale; without one, both factors are 1.
    float scaleX = (tweenScale != null) ? tweenScale.cachedTransform.localScale.x : 1.0f;
    float scaleY = (tweenScale != null) ? tweenScale.cachedTransform.localScale.y : 1.0f;

    if (scrollBar.direction == UIScrollBar.Direction.Horizontal)
    {
      float width = Mathf.Abs(moveScreen.width - viewportScreen.width) * scaleX;
      float sc = width * scrollBar.value;
      // Inverse of CalcValueFromCamera at scale 1: with the numbers above and a value of 0.67, sc
      // is 400 and org is -500 + 200 + 400 = 100.
      float org = moveScreen.x + (Mathf.Abs(viewportScreen.width * scaleX) / 2 + sc);

      Vector3 pos = draggableCamera.camera.transform.localPosition;
      pos.x = originalCameraPos.x + org;
      draggableCamera.camera.transform.localPosition = pos;
    }
    else {
      float height = Mathf.Abs(moveScreen.height - viewportScreen.height) * scaleY;
      float sc = height * scrollBar.value;
      float org = moveScreen.y - (Mathf.Abs(viewportScreen.height * scaleY) / 2 + sc);

      Vector3 pos = draggableCamera.camera.transform.localPosition;
      pos.y = originalCameraPos.y + org;

      // In offscreen mode with alignment on, x is set as well. The viewport center sits half a
      // viewport width from moveScreen's left edge. It moves left by half the content width for
      // left pivots, and further left by half the spare width when
      // centerDisableOtherCoord_Offscreen is set.
      if (isOffscreen && isAdjustCameraOtherCoord_Offscreen) {
        float x = moveScreen.x + (Mathf.Abs(viewportScreen.width * scaleX) / 2);
        if (adjustCameraPivot_Offscreen == UIWidget.Pivot.Left || adjustCameraPivot_Offscreen == UIWidget.Pivot.BottomLeft || 
            adjustCameraPivot_Offscreen == UIWidget.Pivot.TopLeft) {
          x -= moveScreen.width / 2;
        }
        pos.x = originalCameraPos.x + x;
        if (centerDisableOtherCoord_Offscreen) {
          pos.x -= Mathf.Abs(moveScreen.width - viewportScreen_Offscreen.width)* 0.5f;
        }
      }
      draggableCamera.camera.transform.localPosition = pos;
    }
  }

  void InitializeBar()
  {
    CalcVarSize();
    // The bar starts at 0, or at 0.5 when centerDisable is set and the content fits, so the camera
    // then sits centered over the content.
    ChangeValue((centerDisable && !IsScrollable()) ? 0.5f : 0.0f);
    CalcCameraFromValue();
  }

  // 公開系
  // viewport を変更した時に呼ぶ
  public void AutoAdjustScrollbar()
  {
    AutoAdjustScrollbar(
      viewport.topLeft.transform.localPosition,
      viewport.bottomRight.transform.localPosition
      );
  }

  // popupListなどで使用する補正処理
  public void AutoAdjustScrollbar(Vector3 viewportTopLeft, Vector3 viewportBottomRight)
  {
    AutoAdjustScrollbar(viewportTopLeft, viewportBottomRight, true);
  }

	public void AutoAdjustScrollbar(Vector3 viewportTopLeft, Vector3 viewportBottomRight, bool initBar)
  {
    if (!calcedMoveScreen) {
      autoAdjustScrollbar = true;
      gameObject.SetActive(true);
      return;
    }

    gameObject.SetActive(true);

    CalcViewportScreen(viewportTopLeft, viewportBottomRight, false);
    CalcMoveScreen(false);
    AdjustMoveScreenViewportScreen(initBar);
    bool scrollable = IsScrollable();
    // When nothing scrolls, the bar's Background and Foreground children are hidden and the
    // camera's drag scale on this axis is set to zero, so dragging cannot move it.
    SetActiveScrollbar(scrollable);

    if (scrollBar.direction == UIScrollBar.Direction.Horizontal) {
      draggableCamera.scale.x = scrollable ? 1 : 0;
    }
    else {
      draggableCamera.scale.y = scrollable ? 1 : 0;
    }

    autoAdjustScrollbar = false;
  }

  void SetActiveScrollbar(bool value)
  {
    transform.FindChild("Background").gameObject.SetActive(value);
    transform.FindChild("Foreground").gameObject.SetActive(value);
  }

	/// <summary>
	/// Stores the rect that IsScrollable and CalcVarSize use in place of viewportScreen while
	/// isOffscreen is set.
	/// </summary>
	public void SetViewportScreenOffscreen(Vector3 viewportTopLeft, Vector3 viewportBottomRight)
	{
		viewportScreen_Offscreen = GetViewportScreen(viewportTopLeft, viewportBottomRight);
	}
}
