/*
 * On wake, places each named child at its table position, stretches its sprite to the full screen
 * size, and then disables this component so it does no further work.
 */
using UnityEngine;

public class CUILetterBox : MonoBehaviour
{
  static readonly string[] _name = {
    "LetterBox",
  };

  // position of letter-box
  static readonly Vector3[] _pos = {
    new Vector3(0.0f, Global.ScreenSize.y / 2.0f + 40.0f, 0.0f),
  };

  void Awake()
  {
    for (int idx = 0; idx < _name.Length; ++idx) {
      GameObject go = transform.FindChild(_name[idx]).gameObject;
      go.transform.localPosition = _pos[idx];

      // Resize
      UISprite sprite = go.GetComponent<UISprite>();
      sprite.width = (int)Global.ScreenSize.x;
      sprite.height = (int)Global.ScreenSize.y;
    }

    GetComponent<CUILetterBox>().enabled = false;
  }
}
