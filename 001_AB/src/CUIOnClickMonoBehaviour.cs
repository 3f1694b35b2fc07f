using System.Collections.Generic;
using UnityEngine;

/*
 *  <概要>
 *    onClickにFunctionを結びつける機能
 *    UIButtonの機能に近く、NGUIをFunctionで使用可能にする
 * 
 *  <使用例>
 *    Panel_BallShop(Clone)/WaitingDialog に使用
 *    
 *    onClick のFunction例
 *      public static void JustCallFunction(GameObject caller);
 *      public static void InputOnClick(GameObject caller);
 */
public class CUIOnClickMonoBehaviour : MonoBehaviour
{
  public List<EventDelegate> onClick = new List<EventDelegate>();

  /// <summary>
  /// Unlike CUIButton, this runs on every click with no enabled or collider check and sets no
  /// current.
  /// </summary>
  void OnClick()
  {
    EventDelegate.Execute(onClick);
  }
}
