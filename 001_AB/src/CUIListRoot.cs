/*
 * Sets up a scrollable list UI part. It finds its panels, scrollbars and corner anchors under the
 * uiParts hierarchy, wires them to the 2D UI root camera and a scroll camera offset, and keeps
 * both scrollbars placed along the edges of a resizable widget. SetPosition, SetSize and
 * SetColumns each change the widget or table and then rerun UpdateListRoot with the corner anchor
 * positions. enableTouch switches all touch colliders of items and scrollbars together, and the in
 * and out animations slide and fade the panels with tweens registered in tweenerMgr. InitSub must
 * run before the other members, since it fills every field.
 */
using UnityEngine;

public class CUIListRoot : CUIParts
{
    protected GameObject itemPanel;
    protected GameObject scrollbarPanel;
    protected GameObject widget;
    protected GameObject verticalScrollbar;
    protected GameObject horizontalScrollbar;
    protected UIAnchor topLeft;
    protected UIAnchor bottomRight;
    protected UIRootScale rootScale;
    protected CUIOffscreenViewportController offCtrl; //画面外でのスクロールを制御するクラス

    public override void OnClick(int userId)
    {

    }

    public override void InitSub()
    {
        Transform tran = uiParts.transform;
        // All child paths are fixed. A missing child makes the .gameObject access throw, so the
        // prefab must contain each path.
        itemPanel = tran.FindChild("Anchor/ItemPanel").gameObject;
        scrollbarPanel = tran.FindChild("Anchor/ScrollbarPanel").gameObject;
        verticalScrollbar = scrollbarPanel.transform.FindChild("VerticalScrollbar").gameObject;
        horizontalScrollbar = scrollbarPanel.transform.FindChild("HorizontalScrollbar").gameObject;
        widget = tran.FindChild("Anchor/ScrollbarPanel/Widget").gameObject;
        topLeft = tran.FindChild("Anchor/ScrollbarPanel/Widget/TopLeft").gameObject.GetComponent<UIAnchor>();
        bottomRight = tran.FindChild("Anchor/ScrollbarPanel/Widget/BottomRight").gameObject.GetComponent<UIAnchor>();

        rootScale = NGUITools.FindInParents<UIRootScale>(uiParts);

        offCtrl = scrollbarPanel.GetComponent <CUIOffscreenViewportController>();

        // The root camera is bound to the anchor and viewport first. Then the scroll camera
        // position from CUIManager is given to both scrollbars as their original camera position
        // and copied to itemPanel, so items and camera start from the same offset.
        SetRootCamera();
        Vector3 offset = CSingleton<CUIManager>.Instance.GetScrollCameraPos(this);
        verticalScrollbar.GetComponent<CUISyncScrollbarDraggableCamera>().SetOriginalCameraLocalPosition(offset);
        horizontalScrollbar.GetComponent<CUISyncScrollbarDraggableCamera>().SetOriginalCameraLocalPosition(offset);

        itemPanel.transform.localPosition = offset;
        offCtrl.SetPixelOffs();
    }

    public override void ExecuteAnimIn()
    {
        // Slides in from x 1080 to 0 while fading from alpha 0 to 1; ExecuteAnimOut plays the
        // reverse.
        SetAnimSlideRight(1080f, 0f, 0f, 1f);
    }

    public override void ExecuteAnimOut()
    {
        SetAnimSlideRight(0f, 1080f, 1f, 0f);
    }

    public override bool enableTouch
    {
        set
        {
            // スクロール時にアイテムタッチを抑制するスクリプトをオンオフ
            itemPanel.GetComponent<CUIScrollOutofItem>().enabled = value;

            // アイテムのタッチ判定を消す
            foreach (Transform item in itemPanel.transform)
            {
                // Every child of itemPanel, including those added through AddItem, needs a
                // BoxCollider, because its enabled flag is set without a null check.
                item.GetComponent<BoxCollider>().enabled = value;
            }

            // スクロールバーのタッチ判定を消す
            verticalScrollbar.transform.FindChild("Foreground").gameObject.GetComponent<BoxCollider>().enabled = value;
            verticalScrollbar.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().enabled = value;
            horizontalScrollbar.transform.FindChild("Foreground").gameObject.GetComponent<BoxCollider>().enabled = value;
            horizontalScrollbar.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().enabled = value;
        }
    }

    public void SetPosition(float x, float y)
    {
        widget.transform.localPosition = new Vector3(x, y, widget.transform.localPosition.z);
        // Only x and y move and the widget's z is kept; the scrollbars are then realigned to the
        // new anchor corners.
        UpdateListRoot(CUIUtl.GetLocalPositionUIAnchor(topLeft), CUIUtl.GetLocalPositionUIAnchor(bottomRight));
    }

    public void SetSize(float width, float height)
    {
        UIWidget uiWidget = widget.GetComponent<UIWidget>();
        // The cast truncates, so a width of 320.7 becomes 320.
        uiWidget.width = (int)width;
        uiWidget.height = (int)height;
        UpdateListRoot(CUIUtl.GetLocalPositionUIAnchor(topLeft), CUIUtl.GetLocalPositionUIAnchor(bottomRight));
    }

    public void SetColumns(int num)
    {
        itemPanel.GetComponent<UITable>().columns = num;
        UpdateListRoot(CUIUtl.GetLocalPositionUIAnchor(topLeft), CUIUtl.GetLocalPositionUIAnchor(bottomRight));
    }

    protected UIDraggableCamera GetUIDraggableCamera()
    {
        // Looks up the ViewCamera child on every call instead of caching it.
        GameObject viewCameraObject = uiParts.transform.FindChild("ViewCamera").gameObject;
        return viewCameraObject.GetComponent<UIDraggableCamera>();
    }

    protected void AddItem(GameObject itemObject)
    {
        // Reparenting under itemPanel puts the item under the UITable layout and under
        // enableTouch's collider switching.
        itemObject.transform.parent = itemPanel.transform;
    }

    // カメラをセットする
    /// <summary>
    /// Sets the root camera.
    /// </summary>
    private void SetRootCamera()
    {
        // ルートに紐づくカメラをセット
        GameObject root = GameObject.Find("UI Root (2D)");
        // Each missing piece asserts and returns early, which leaves the anchor and viewport
        // cameras unset.
        if (root == null)
        {
            //見つからない
            Global.Assert(false);
            return;
        }
        Transform rootCamera = root.transform.FindChild("Camera");
        if (rootCamera == null)
        {
            //見つからない
            Global.Assert(false);
            return;
        }
        Camera rootCameraCom = rootCamera.gameObject.camera;
        if (rootCameraCom == null)
        {
            //見つからない
            Global.Assert(false);
            return;
        }

        //ポータル用スクロールビューが繋がっているUIPartsを繋ぐ
        Transform anchorObject = uiParts.transform.FindChild("Anchor");
        Global.Assert(anchorObject != null);//見つからない
        UIAnchor anchor = anchorObject.gameObject.GetComponent<UIAnchor>();
        Global.Assert(anchor != null);
        // The Anchor's UIAnchor and the ViewCamera's UIViewport both take the root camera, so
        // anchoring and the viewport follow the same 2D UI camera.
        anchor.uiCamera = rootCameraCom;

        Transform viewCameraObj = uiParts.transform.FindChild("ViewCamera");
        Global.Assert(viewCameraObj != null);
        UIViewport viewport = viewCameraObj.gameObject.GetComponent<UIViewport>();
        Global.Assert(viewport != null);
        viewport.sourceCamera = rootCameraCom;
    }

    private void UpdateListRoot(Vector3 topLeft, Vector3 bottomRight)
    {
        // スクロールバーを左右上下端に配置
        verticalScrollbar.transform.localPosition = new Vector3(widget.transform.localPosition.x + bottomRight.x + 7, widget.transform.localPosition.y + topLeft.y, verticalScrollbar.transform.localPosition.z);
        // The vertical bar sits 7 units right of the bottom-right corner, level with the top edge,
        // and its background spans the height between the corners. A widget at (0,0) with corners
        // (-200,300) and (200,-300) puts it at (207,300) with height 600.
        UISprite verticalBack = verticalScrollbar.GetComponent<UIScrollBar>().background.GetComponent<UISprite>();
        verticalBack.height = (int)Mathf.Abs(topLeft.y - bottomRight.y);
        CUISyncScrollbarDraggableCamera draggableVertical = verticalScrollbar.GetComponent<CUISyncScrollbarDraggableCamera>();
        draggableVertical.AutoAdjustScrollbar(topLeft, bottomRight);

        // The horizontal bar sits 7 units below the bottom edge, at the left corner. The same
        // corners put it at (-200,-307) with a width of 400.
        horizontalScrollbar.transform.localPosition = new Vector3(widget.transform.localPosition.x + topLeft.x, widget.transform.localPosition.y + bottomRight.y - 7, horizontalScrollbar.transform.localPosition.z);
        UISprite horizontalBack = horizontalScrollbar.GetComponent<UIScrollBar>().background.GetComponent<UISprite>();
        horizontalBack.width = (int)Mathf.Abs(topLeft.x - bottomRight.x);
        CUISyncScrollbarDraggableCamera draggableHorizontal = horizontalScrollbar.GetComponent<CUISyncScrollbarDraggableCamera>();
        draggableHorizontal.AutoAdjustScrollbar(topLeft, bottomRight);
    }

    private void SetAnimSlideRight(float posXFrom, float posXTo, float alphaFrom, float alphaTo)
    {
        // 移動
        float delta = 0.3f;

        TweenPosition animPos;

        // Each call adds three 0.3-second tweens: an alpha tween on itemPanel, and a position
        // tween and an alpha tween on scrollbarPanel. All three are registered in
        // tweenerMgr.tweenerList.
        TweenAlpha animAlpha = itemPanel.AddComponent<TweenAlpha>();
        animAlpha.from = alphaFrom;
        animAlpha.to = alphaTo;
        animAlpha.duration = delta;
        tweenerMgr.tweenerList.Add(animAlpha);

        animPos = scrollbarPanel.AddComponent<TweenPosition>();
        // Only x is animated; y and z are 0 at both ends.
        animPos.from = new Vector3(posXFrom, 0f, 0f);
        animPos.to = new Vector3(posXTo, 0f, 0f);
        animPos.duration = delta;
        tweenerMgr.tweenerList.Add(animPos);

        // Only the scrollbarPanel position tween goes to offCtrl; itemPanel is faded but not
        // moved.
        offCtrl.tweenPos = animPos;

        // フェード
        animAlpha = scrollbarPanel.AddComponent<TweenAlpha>();
        animAlpha.from = alphaFrom;
        animAlpha.to = alphaTo;
        animAlpha.duration = delta;
        tweenerMgr.tweenerList.Add(animAlpha);
    }
}
