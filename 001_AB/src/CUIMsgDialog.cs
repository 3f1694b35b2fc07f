/*
 * Builds a scrollable message dialog from a prefab: a window sprite whose TopLeft and BottomRight
 * anchors bound a viewport, a label shown through that viewport, and a scrollbar beside it.
 * InitSub finds the child objects, wires the 2D UI camera and sets the starting positions.
 * SetPosition, SetSize and SetMessage each change one part and then call UpdateMsgDialog, which
 * re-derives the viewport corners and re-lays out the scrollbar, label and touch collider. Open
 * and close animations add tween components to the message and window panels and register them
 * with tweenerMgr.
 */
using UnityEngine;

public class CUIMsgDialog : CUIParts {
	/// <summary>
	/// Plain members are bit numbers and F_ members are masks (F_SCROLLBAR = 1, F_OTHER = 4);
	/// F_POSITION shares the scrollbar mask while F_SIZE and F_MESSAGE share the full re-layout
	/// mask.
	/// </summary>
	protected enum DIRTY
	{
		SCROLLBAR	= 0,
		VIEWPORT	= 1,
		OTHER		= 2,
		F_SCROLLBAR	= 1 << SCROLLBAR,
		F_OTHER		= 1 << OTHER,
		F_POSITION	= F_SCROLLBAR,
		F_SIZE		= F_OTHER,
		F_MESSAGE	= F_OTHER,
	}
	
	protected	GameObject		message;		// メッセージ領域
	protected	GameObject		msgLabel;		// メッセージ
	protected	GameObject		window;			// ウィンドウ
	protected	GameObject		scrollbar;		// スクロールバー
	protected	UIAnchor		topLeft;		// ビューポート左上
	protected	UIAnchor		bottomRight;		// ビューポート右下
	
	protected	GameObject		msgPanel;		// メッセージパネル
	protected	GameObject		winPanel;		// ウィンドウパネル
	
	protected	CUIOffscreenViewportController	offCtrl;

	public	enum	LOCATION
	{
		TOP_LEFT,
		CENTER,
	}
	
	protected	LOCATION					msgLocation	= LOCATION.TOP_LEFT;
	
	protected	UI.ANIM_IN					animIn		= UI.ANIM_IN.NONE;
	protected	UI.ANIM_OUT					animOut		= UI.ANIM_OUT.NONE;

	//---------------------------------------------------------------------------------
	/*関数*/
	//---------------------------------------------------------------------------------
	public override void OnClick(int userId)
	{
		Debug.Log("CUIMsgDialog - " + userId);
	}

	public override void InitSub()
	{
		Transform		trans;
		
		trans		= uiParts.transform;
		
		message		= trans.FindChild("Anchor/MsgPanel/Message").gameObject;
		msgLabel	= trans.FindChild("Anchor/MsgPanel/Message/MsgLabel").gameObject;
		window		= trans.FindChild("Anchor/WinPanel/Window").gameObject;
		scrollbar	= window.transform.FindChild("ScrollBar").gameObject;
		topLeft 	= window.transform.FindChild("TopLeft").gameObject.GetComponent<UIAnchor>();
		bottomRight	= window.transform.FindChild("BottomRight").gameObject.GetComponent<UIAnchor>();

		msgPanel	= uiParts.transform.FindChild("Anchor/MsgPanel").gameObject;
		winPanel	= uiParts.transform.FindChild("Anchor/WinPanel").gameObject;
		offCtrl		= winPanel.GetComponent<CUIOffscreenViewportController>();

		SetRootCamera();
		
		// アニメーション中心位置の保存
		Vector3	pos_local = CSingleton<CUIManager>.Instance.GetScrollCameraPos(this);
		scrollbar.GetComponent<CUISyncScrollbarDraggableCamera>().SetOriginalCameraLocalPosition(pos_local);
		
		// アニメーショントランスフォーム親の設定
		msgPanel.transform.localPosition = pos_local;
		
		//画面ピクセルオフセットの計算
		offCtrl.SetPixelOffs();
		
		// デフォルト深度設定
		AdjustDepthWidget(100);
	}
	
	public override void ExecuteAnimIn()
	{
		if(animIn == UI.ANIM_IN.NONE) {
			SetAnimOpenClose((Vector3.zero), (Vector3.one), 0.0f, 1.0f);	// これで拡大と同時に、フェードインする
		}
		else if(animIn == UI.ANIM_IN.SLIDE_FROM_RIGHT) {
			// The window panel starts 1080 units to the right and slides to x 0 while both panels
			// fade in; the message panel only fades.
			SetAnimSlideRight(1080.0f, 0.0f, 0.0f, 1.0f);
		}
	}
	
	public override void ExecuteAnimOut()
	{
		if(animOut == UI.ANIM_OUT.NONE) {
			SetAnimOpenClose((Vector3.one), (Vector3.zero), 1.0f, 0.0f);	// これで縮小と同時に、フェードアウトする
		}
		else if(animOut == UI.ANIM_OUT.SLIDE_TO_RIGHT) {
			SetAnimSlideRight(0.0f, 1080.0f, 1.0f, 0.0f);
		}
	}
	
	/// <summary>
	/// Toggles the three colliders that take input: the message area and the scrollbar foreground
	/// and background.
	/// </summary>
	public override bool enableTouch
	{
		set
		{
			message.GetComponent<BoxCollider>().enabled						= value;
			scrollbar.transform.FindChild("Foreground").gameObject.GetComponent<BoxCollider>().enabled	= value;
			scrollbar.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().enabled	= value;
		}
	}

	public void SetPosition(float x, float y)
	{
		window.transform.localPosition = new Vector3(x, y, window.transform.localPosition.z);

		// DIRTY.VIEWPORT has value 1, which lacks the F_OTHER bit (4), so a move only re-places
		// the scrollbar and leaves the label, collider and scroll range as they were.
		UpdateMsgDialog(DIRTY.VIEWPORT);
	}

	public virtual void SetSize(float width, float height)
	{
		UISprite	sprite;
		
		sprite			= window.GetComponent<UISprite>();
		// Sizes are truncated, so 320.7 becomes 320.
		sprite.width	= (int)width;
		sprite.height	= (int)height;
		
		UpdateMsgDialog(DIRTY.F_OTHER);
	}

	public void SetMessage(string msg, LOCATION location)
	{
		UILabel		label;
		
		label			= msgLabel.GetComponent<UILabel>();
		
		msgLocation		= location;
		label.pivot		= GetPivot(location);
		label.text		= msg;
		
		UpdateMsgDialog(DIRTY.F_OTHER);
	}

	public UILabel GetMessageUILabel()
	{
		return msgLabel.GetComponent<UILabel>();
	}

	/// <summary>
	/// Finds the camera under "UI Root (2D)" and makes it the camera for the dialog's Anchor and
	/// the source for the ViewCamera viewport. If the root, its Camera child or the camera
	/// component is missing, it asserts and returns with both left unchanged.
	/// </summary>
	private void SetRootCamera()
	{
		GameObject	go_root = GameObject.Find("UI Root (2D)");
		
		if(!go_root)
		{
			Global.Assert(false);
			return;
		}
		
		Transform	trans_cam = go_root.transform.FindChild("Camera");
		
		if(!trans_cam)
		{
			Global.Assert(false);
			return;
		}
		
		Camera	cam = trans_cam.gameObject.camera;
		
		if(!cam)
		{
			Global.Assert(false);
			return;
		}
		
		Transform	trans_anchor = uiParts.transform.FindChild("Anchor");
		Global.Assert(trans_anchor != null);
		
		UIAnchor	anchor = trans_anchor.gameObject.GetComponent<UIAnchor>();
		Global.Assert(anchor != null);
		
		anchor.uiCamera	= cam;
		
		Transform	trans_viewport = uiParts.transform.FindChild("ViewCamera");
		Global.Assert(trans_viewport != null);
		
		UIViewport	viewport = trans_viewport.gameObject.GetComponent<UIViewport>();
		Global.Assert(viewport != null);
		
		viewport.sourceCamera	= cam;
	}

	/// <summary>
	/// For a viewport with top y 300 and bottom y -100, the bar sits 5 units right of the
	/// viewport's right edge at y 300 and its background is 400 tall.
	/// </summary>
	private void SetScrollBar(Vector3 viewportTopLeft, Vector3 viewportBottomRight)
	{
		// 左上：ビューポートの右端（＋5ドット）
		scrollbar.transform.localPosition = new Vector3(viewportBottomRight.x + 5, viewportTopLeft.y, scrollbar.transform.localPosition.z);

		// バーの大きさ：ビューポートの大きさに合わせる
		UISprite	sprite;
		
		sprite			= scrollbar.GetComponent<UIScrollBar>().background.GetComponent<UISprite>();
		sprite.height	= (int)Mathf.Abs(viewportTopLeft.y - viewportBottomRight.y);
	}

	private UIWidget.Pivot GetPivot(LOCATION location)
	{
		switch(location)
		{
		case LOCATION.TOP_LEFT:	return UIWidget.Pivot.TopLeft;
		case LOCATION.CENTER:	return UIWidget.Pivot.Center;
		}
		return UIWidget.Pivot.Center;
	}
	
	/// <summary>
	/// Always re-derives the viewport corners from the anchors and re-places the scrollbar. Only a
	/// flag containing the F_OTHER bit goes on to resize the label to the viewport, refit the
	/// message collider and let the scrollbar controller recompute its range.
	/// </summary>
	protected void UpdateMsgDialog(DIRTY flag)
	{
		Vector3		viewportTopLeft, viewportBottomRight;
		
		viewportTopLeft		= CUIUtl.GetLocalPositionUIAnchor(topLeft);
		viewportBottomRight	= CUIUtl.GetLocalPositionUIAnchor(bottomRight);
		
		SetScrollBar(viewportTopLeft, viewportBottomRight);
		
		if((flag & DIRTY.F_OTHER) == 0)	return;
		
		CUIResizeLabelViewport	resize_label = msgLabel.GetComponent<CUIResizeLabelViewport>();
		
		resize_label.Resize(viewportTopLeft, viewportBottomRight);
		
		UILabel	label = msgLabel.GetComponent<UILabel>();
		float	offset = 0.0f;
		
		if(msgLocation == LOCATION.TOP_LEFT)
		{
			// A top-left pivot makes the text extend downward from the label's origin, so a label
			// 200 tall gets a collider centred at y -100 to cover it; centred text keeps the
			// collider at y 0.
			offset = -label.height / 2.0f;
		}
		message.GetComponent<BoxCollider>().center	= new Vector3(0.0f, offset, 0.0f);
		message.GetComponent<BoxCollider>().size	= new Vector3(label.width, label.height, 0.0f);
	
		CUISyncScrollbarDraggableCamera	scrollbarController = scrollbar.GetComponent<CUISyncScrollbarDraggableCamera>();
		scrollbarController.AutoAdjustScrollbar(viewportTopLeft, viewportBottomRight);
	}

	/// <summary>
	/// Adds a 0.3-second scale tween and alpha tween to each panel; the message panel's scale tween
	/// is also handed to the scrollbar controller, and every tween is listed in tweenerMgr.
	/// </summary>
	private void SetAnimOpenClose(Vector3 scaleFrom, Vector3 scaleTo, float alphaFrom, float alphaTo)
	{
		float	duration = 0.3f;
		TweenScale	scale;
		TweenAlpha	alpha;
		
		// For the message panel
		scale		= msgPanel.AddComponent<TweenScale>();
		scale.from	= scaleFrom;
		scale.to	= scaleTo;
		scale.duration	= duration;
		scrollbar.GetComponent<CUISyncScrollbarDraggableCamera>().tweenScale = scale;
		tweenerMgr.tweenerList.Add(scale);
		
		alpha		= msgPanel.AddComponent<TweenAlpha>();
		alpha.from	= alphaFrom;
		alpha.to	= alphaTo;
		alpha.duration	= duration;
		tweenerMgr.tweenerList.Add(alpha);
		
		// For the window panel
		scale		= winPanel.AddComponent<TweenScale>();
		scale.from	= scaleFrom;
		scale.to	= scaleTo;
		scale.duration	= duration;
		tweenerMgr.tweenerList.Add(scale);
		
		alpha		= winPanel.AddComponent<TweenAlpha>();
		alpha.from	= alphaFrom;
		alpha.to	= alphaTo;
		alpha.duration	= duration;
		tweenerMgr.tweenerList.Add(alpha);
	}
	
	private void SetAnimSlideRight(float posXFrom, float posXTo, float alphaFrom, float alphaTo)
	{
		float	duration = 0.3f;
		TweenPosition	pos;
		TweenAlpha		alpha;
		
		alpha		= msgPanel.AddComponent<TweenAlpha>();
		alpha.from	= alphaFrom;
		alpha.to	= alphaTo;
		alpha.duration	= duration;
		tweenerMgr.tweenerList.Add(alpha);
		
		pos		= winPanel.AddComponent<TweenPosition>();
		pos.from	= new Vector3(posXFrom, 0.0f, 0.0f);
		pos.to		= new Vector3(posXTo,   0.0f, 0.0f);
		pos.duration	= duration;
		tweenerMgr.tweenerList.Add(pos);
		
		offCtrl.tweenPos = pos;
		
		alpha		= winPanel.AddComponent<TweenAlpha>();
		alpha.from	= alphaFrom;
		alpha.to	= alphaTo;
		alpha.duration	= duration;
		tweenerMgr.tweenerList.Add(alpha);
	}
}
