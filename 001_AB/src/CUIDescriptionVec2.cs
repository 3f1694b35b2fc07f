/*
 * Plain data holders that describe UI layout and label styling: a reference-type wrapper around a
 * Vector2, a position and size pair built from two of them, label text and style settings that can
 * be copied onto a UILabel, and a window rectangle that can be set through chained calls.
 */
using UnityEngine;

public class CUIDescriptionVec2
{
  public Vector2 v;

  public CUIDescriptionVec2(float _x, float _y)
  {
    // v is a field, so Set changes the stored vector in place rather than a copy.
    v.Set(_x, _y);
  }

  public float x { get { return v.x; } }
  public float y { get { return v.y; } }
}

public class CUIDescriptionPosSize
{
  public CUIDescriptionVec2 pos = new CUIDescriptionVec2(0, 0);
  public CUIDescriptionVec2 size = new CUIDescriptionVec2(0, 0);

  public CUIDescriptionPosSize(float x, float y, float w, float h)
  {
    pos.v.Set(x, y);
    size.v.Set(w, h);
  }
}

public class CUIDescriptionUILabel
{
  public string msg { get; set; }
  public UIWidget.Pivot pivot { get; set; }
  public int fontSize { get; set; }
  public FontStyle fontStyle { get; set; }
  public Color fontColor { get; set; }
  public UILabel.Effect effectStyle { get; set; }
  public Vector2 effectDistance { get; set; }

  public CUIDescriptionUILabel(string _msg, UIWidget.Pivot _pivot, int _fontSize, FontStyle _fontStyle, Color _fontColor, UILabel.Effect _effectStyle, Vector2 _effectDistance)
  {
    msg = _msg;
    pivot = _pivot;
    fontSize = _fontSize;
    fontStyle = _fontStyle;
    fontColor = _fontColor;
    effectStyle = _effectStyle;
    effectDistance = _effectDistance;
  }

  /// <summary>
  /// Copies only the style settings; msg and pivot are not applied to the label.
  /// </summary>
  public void Setup(UILabel uiLabel)
  {
    uiLabel.fontSize = fontSize;
    uiLabel.fontStyle = fontStyle;
    uiLabel.color = fontColor;
    uiLabel.effectStyle = effectStyle;
    uiLabel.effectDistance = effectDistance;
  }
}

public class CUIDescriptionWinPos
{
  /// <summary>
  /// Defaults to a 340 by 240 window at the origin until Position or Size is called.
  /// </summary>
  public CUIDescriptionPosSize win = new CUIDescriptionPosSize(0f, 0f, 340f, 240f);

  public CUIDescriptionWinPos()
  {
  }

  public CUIDescriptionWinPos Position(Vector2 v)
  {
    win.pos.v = v;
    return this;
  }

  public CUIDescriptionWinPos Size(Vector2 v)
  {
    win.size.v = v;
    return this;
  }

  void Test()
  {
    Position(Vector2.zero)
        .Size(Vector2.one);
  }
}
