/*
 * Drives a button made of a child texture named Still and a box collider. It positions and sizes
 * both together, swaps the texture, and tracks depth shifts so that InitDisp can undo them.
 */
using UnityEngine;

public class CUIStlButtonController : MonoBehaviour
{
  GameObject goStill;
  UITexture texStill;
  BoxCollider boxCollider;
  CUIButtonClickAnimation uiBtnClickAnim;

  /// <summary>
  /// Running total of the depth shifts applied through AdjustDepthWidget. After +3 and +2 the total
  /// is 5, and InitDisp then applies -5 and resets it to zero.
  /// </summary>
  int adjustDepthWidget;

  void Awake()
  {
    goStill = transform.FindChild("Still").gameObject;
    texStill = goStill.GetComponent<UITexture>();
    boxCollider = collider as BoxCollider;
    uiBtnClickAnim = GetComponent<CUIButtonClickAnimation>();
  }

  public void InitDisp()
  {
    CUIUtl.AdjustDepthWidget(gameObject, -adjustDepthWidget);
    adjustDepthWidget = 0;
  }

  public void SetPosition(float x, float y)
  {
    transform.SetLocalPosXY(x, y);
  }

  public void SetSize(float w, float h)
  {
    texStill.width  = (int)w;
    texStill.height = (int)h;
    boxCollider.size = new Vector3(w, h, 0f);
  }

  public void AdjustDepthWidget(int adjustment)
  {
    CUIUtl.AdjustDepthWidget(gameObject, adjustment);
    adjustDepthWidget += adjustment;
  }

  public CUIButtonClickAnimation GetUIButtonClickAnimation()
  {
    return uiBtnClickAnim;
  }

  public void SetStl(Texture2D stl)
  {
    texStill.mainTexture = stl;
  }
}
