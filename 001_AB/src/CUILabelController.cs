/*
 * Keeps a UILabel's height in step with the number of lines in its text. SetText assigns the text,
 * then SetSize keeps the current width and recomputes the height from the newline count, never
 * going below a minimum height. That minimum starts as the label's height in Awake and can be
 * replaced with Init. Resizing runs with the pivot set to Center, and the caller's pivot is
 * restored afterwards.
 */
using UnityEngine;

/// <summary>
/// <para>UILabelAt:Width Heightに応じて文字数・行数を変え、</para>
/// <para>　　　　　　配置が変わる機能を追加</para>
/// </summary>
[ RequireComponent( typeof( UILabel ) ) ]
public class CUILabelController : MonoBehaviour
{
    UILabel uiLabel;

    float minHeight = 0;


    void Awake () {
        uiLabel = GetComponent<UILabel>();
        minHeight = uiLabel.height;
    }

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
    }

    public float GetSizeH() { return uiLabel.height; }

    /// <summary>
    /// Call this after Awake, or Awake will overwrite the value with the label's own height.
    /// </summary>
    public void Init( float _minHeight ) { minHeight = _minHeight; }

    public void SetPivot( UIWidget.Pivot pivot ) { uiLabel.pivot = pivot; }

    public void SetSize( float width ) {

        var tmpPivot = uiLabel.pivot;

        // The current pivot is saved, both sizes change under a Center pivot, then the saved pivot
        // is put back.
        SetPivot( UIWidget.Pivot.Center );

        ResizeWidth( width );
        ResizeHeight();

        SetPivot( tmpPivot );

    }

    public void SetText( string text ) {
        uiLabel.text = text;
        SetSize( uiLabel.width );
    }

    /// <summary>
    /// <para>横幅をセットする</para>
    /// </summary>
    /// <param name="width"></param>
    void ResizeWidth( float width ) {

        uiLabel.width = (int)width;

    }

    /// <summary>
    /// <para>改行位置で高さを設定する。</para>
    /// </summary>
    void ResizeHeight() {

        int beginLine = 0;
        int endLine;
        int height = 1;

        while( true ) {

            // Only explicit '\n' characters are counted, so text wrapped by the label's width does
            // not add lines.
            endLine = uiLabel.text.IndexOf( '\n', beginLine );

            if( endLine < 0 ) {
                break;
            } else {
                beginLine = endLine + 1;
                ++height;
            }

        }

        // Height is lines times (fontSize + lineSpacing), e.g. "a\nb\nc" with size 30 and spacing
        // 4 gives 102, unless minHeight is larger.
        uiLabel.height = (int)Mathf.Max( minHeight, ( uiLabel.fontSize + uiLabel.lineSpacing ) * height );
    }

}
