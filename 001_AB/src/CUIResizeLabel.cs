/*
 * Sizes a label's height to its line count, and can shift the object left by half the label width
 * for top-left pivots.
 */
using UnityEngine;

public class CUIResizeLabel : MonoBehaviour
{
  public UILabel label;

  void Start()
  {
  }

  void Update()
  {
  }

  public virtual void Resize() {
    ResizeHeight();
  }

  protected void ResizeHeight()
  {
    // 複数行用の高さを決める
    int STEP = 0;
    int idxCr;
    int line = 1;
    // Counts newline characters, so text containing two newlines gives 3 lines and, at font size
    // 20, a height of 60; text without newlines stays at one line.
    while (true) {
      idxCr = label.text.IndexOf('\n', STEP);
      if (idxCr < 0) {
        break;
      }
      STEP = idxCr + 1;
      line++;
    }
    label.height = label.fontSize * line;

  }

  protected void ResizePosition()
  {
    if (label.pivot == UIWidget.Pivot.TopLeft) {
      transform.localPosition = new Vector3(-label.width / 2f, 0, 0);
    }
    else {
      transform.localPosition = Vector3.zero;
    }
  }
}
