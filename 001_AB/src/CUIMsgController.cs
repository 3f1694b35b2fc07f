/*
 * Sizes a text label and its touch collider. Resize sets the label width, recomputes the height as
 * the font size times the number of lines in the text, matches the BoxCollider to that size, and
 * repositions according to the label's pivot.
 */
using UnityEngine;

public class CUIMsgController : MonoBehaviour
{
    public UILabel uiLabel;

    private BoxCollider boxColider;

    void Awake()
    {
        boxColider = GetComponent<BoxCollider>();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// 合わせて、BoxColliderなどもリサイズされます。
    /// </summary>
    public void Resize(float width)
    {
        // The width is set first, and then the height is recomputed, so the collider below gets
        // both final values.
        ResizeWidth(width);
        ResizeHeight();

        //Collider
        boxColider.size = new Vector3(uiLabel.width, uiLabel.height, 0);

        //Widthを指定したら、Anchorが変わってオフセットも左からの指定になるので、
        //置き方に合わせて、ピボットを変更したほうが可読性がいい
        if (uiLabel.pivot == UIWidget.Pivot.TopLeft)
        {
            // Moves the label left by half its width and up by half its height, so a top-left
            // pivot lines up with this object's center.
            uiLabel.gameObject.transform.localPosition = new Vector3(-uiLabel.width / 2, uiLabel.height / 2, 0);
        }
        else
        {
            this.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Width設定後にUILabelの影響で、Heightが狂うので再計算
    /// </summary>
    private void ResizeWidth(float width)
    {
        uiLabel.width = (int)width;
    }

    private void ResizeHeight()
    {
        //UILabelの影響だと思うんだけど、高さ計算がおかしいので補正(800 → 0)になる
        int HEADER = 0;
        int foundIndex = 0;
        int lineCount = 1;

        while (true)
        {
            // Counts '\n' characters, starting each search just after the previous hit. "a\nb\nc"
            // gives 3 lines.
            foundIndex = uiLabel.text.IndexOf('\n', HEADER);

            if (foundIndex < 0)
            {
                break;
            }

            HEADER = foundIndex + 1;
            lineCount++;
        }

        // Only explicit newlines count as lines; word wrapping is not measured. A font size of 24
        // with 3 lines gives a height of 72.
        uiLabel.height = uiLabel.fontSize * lineCount;
    }

    private void ResizeBoxColider()
    {
        boxColider.size = new Vector3(uiLabel.width, uiLabel.height, 0);
    }
}
