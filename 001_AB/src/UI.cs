/*
 * Shared UI constants: hierarchy paths to the 2D UI panels, the animation duration, the slide
 * offset, and codes for how a panel animates in and out. NONE is -1 and INVALID is -2, so both
 * stay apart from the animations numbered from 0.
 */
using UnityEngine;

public class UI {
  // <remarks>
  // 2D UI Root は "UI Root (2D)/Camera/Anchor/Panel"
  // </remarks>
  public const string uiRoot2D = "UI Root (2D)/Camera/Anchor/Panel";
  public const string uiRoot2DBack3D = "UI Root (2D)/CameraBack3D/Anchor/Panel";
  public const string uiRoot2DTop = "UI Root (2D)Top/CameraTop/AnchorTop/PanelTop";

  public const float ANIMATION_TIME = 0.3f;
  public static Vector3 SLIDE_ANIM_MOVEMENT = new Vector3(1080, 0, 0);

  public enum ANIM_IN {
    NONE = -1,
    OPEN = 0,
    SLIDE_FROM_RIGHT = 1,

    INVALID = -2
  }

  public enum ANIM_OUT {
    NONE = -1,
    CLOSE = 0,
    SLIDE_TO_RIGHT = 1,

    INVALID = -2
  }
}
