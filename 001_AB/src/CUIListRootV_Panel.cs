/*
 * Builds a vertically scrolling NGUI list. InitSub must run first to find the drag panel, outline
 * and scrollbar. Create then reparents the given items under the drag panel, measures the largest
 * item, sizes the clip window and collider, places the scrollbar, lays the items out in rows and
 * sets the first scroll position. The scroll position is a 0 to 1 value, turned into a panel
 * offset from the content height. GetContentHeight and Reposition both build rows with the same
 * rule and skip inactive items. Description is a chained builder whose values are read only by
 * Create.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 縦スクロールのリスト(UI/ListRootV_Panel)
/// CUIListRootH_Panelの縦版。アイテムを上から並べ、ドラッグパネルと縦スクロールバーで送る。
/// </summary>
public class CUIListRootV_Panel : CUIParts {
	private const float SCROLLBAR_X_MARGIN = 16f;

	public class Description {
		public List<GameObject>		item;

		public CUIDescriptionPosSize	scr					= new CUIDescriptionPosSize(0f, 0f, 300f, 200f);
		public CUIDescriptionVec2		padding				= new CUIDescriptionVec2(0f, 0f);
		public int					maxPerLine			= 1;
		public int					adjustDepthWidget	= 0;
		public int					scrollbarAdjustDepthWidget = 0;
		public float				initScrollbarValue	= 0f;
		public float				scrollBarXMargin	= SCROLLBAR_X_MARGIN;
		public bool					variableVSize		= false;
		public bool					scrollbarWhiteBase	= false;
		public UI.ANIM_IN			animIn				= UI.ANIM_IN.SLIDE_FROM_RIGHT;
		public UI.ANIM_OUT			animOut				= UI.ANIM_OUT.SLIDE_TO_RIGHT;

		public Description(List<GameObject> _item) {
			item = _item;
		}
		public Description Position(float x, float y) {
			scr.pos.v.Set(x, y);
			return this;
		}
		public Description Size(float w, float h) {
			scr.size.v.Set(w, h);
			return this;
		}
		public Description ItemPadding(float x, float y) {
			padding.v.Set(x, y);
			return this;
		}
		public Description MaxPerLine(int n) {
			maxPerLine = n;
			return this;
		}
		public Description AdjustDepthWidget(int n) {
			adjustDepthWidget = n;
			return this;
		}
		public Description ScrollbarAdjustDepthWidget(int n) {
			scrollbarAdjustDepthWidget = n;
			return this;
		}
		public Description InitScrollbarValue(float f) {
			initScrollbarValue = f;
			return this;
		}
		public Description ScrollBarXMargin(float x) {
			scrollBarXMargin = x;
			return this;
		}
		// アイテム毎の高さで並べる(falseなら一番高いアイテムの高さで揃える)
		public Description VariableVSize(bool b) {
			variableVSize = b;
			return this;
		}
		public Description SetScrollbarWhiteBase() {
			scrollbarWhiteBase = true;
			return this;
		}
		public Description AnimIn(UI.ANIM_IN a) {
			animIn = a;
			return this;
		}
	}

	protected GameObject			dragPanel;
	protected UIPanel				dragUIPanel;
	protected UIDraggablePanel		draggablePanel;

	protected BoxCollider			outlineBoxCollider;

	protected GameObject			scrollbar;
	protected UIScrollBar			uiScrollbar;
	protected UISprite				scrollbarBgUISprite;

	protected List<GameObject>		itemList			= null;
	protected bool					variableVSize		= false;

	/// <summary>
	/// Largest width and height over every item passed to Create, inactive ones included. The width
	/// is always the column step; the height is the row height unless variableVSize is set.
	/// </summary>
	protected Vector2				itemSize			= Vector2.zero;
	protected Vector2				itemPadding			= Vector2.zero;
	/// <summary>
	/// Size of the visible list area. Reposition uses it to find the top edge, and
	/// SetScrollbarValue uses it to find how far the list can scroll.
	/// </summary>
	protected Vector2				listSize			= Vector2.zero;

	protected int					maxPerLine			= 1;

	protected UI.ANIM_IN			animIn				= UI.ANIM_IN.INVALID;
	protected UI.ANIM_OUT			animOut				= UI.ANIM_OUT.INVALID;

	//----------------------------------------------
	//CUIParts
	//----------------------------------------------
	public override void OnClick(int userId){
	}

	public override void InitSub() {
		Transform tr = uiParts.transform;
		dragPanel = tr.FindChild("DragPanel").gameObject;
		dragUIPanel = dragPanel.GetComponent<UIPanel>();
		draggablePanel = dragPanel.GetComponent<UIDraggablePanel>();

		outlineBoxCollider = tr.FindChild("Window/Outline").gameObject.GetComponent<BoxCollider>();
		scrollbar = tr.FindChild("Window/Scrollbar").gameObject;
		uiScrollbar = scrollbar.GetComponent<UIScrollBar>();
		scrollbarBgUISprite = scrollbar.transform.FindChild("Background").gameObject.GetComponent<UISprite>();

		// アニメーションはCreateで設定してから始める
		isInitializeSetupAnimationIn = false;
	}

	public override void ExecuteAnimIn() {
		if(animIn == UI.ANIM_IN.SLIDE_FROM_RIGHT) {
			SetAnimSlideRight(true);
		}
	}
	public override void ExecuteAnimOut() {
		if(animOut == UI.ANIM_OUT.SLIDE_TO_RIGHT) {
			SetAnimSlideRight(false);
		}
	}
	public override bool enableTouch {
		set {
			// While touch is off, the drag panel's widgets are marked static and every collider
			// below is disabled.
			dragUIPanel.widgetsAreStatic = !value;
			outlineBoxCollider.enabled = value;
			// Only direct children of the drag panel are checked for a BoxCollider.
			foreach(Transform child in dragPanel.transform) {
				if(child.GetComponent<BoxCollider>() != null) {
					child.GetComponent<BoxCollider>().enabled = value;
				}
			}
			scrollbar.transform.FindChild("Foreground").gameObject.GetComponent<BoxCollider>().enabled = value;
			scrollbar.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().enabled = value;
		}
	}

	//----------------------------------------------
	//original
	//----------------------------------------------
	public virtual void Create(Description description) {
		this.itemList = description.item;
		this.variableVSize = description.variableVSize;

		itemSize = Vector2.zero;
		for(int i=0; i<itemList.Count; i++) {
			GameObject go = itemList[i];

			// The item is reparented and reset before its bounds are measured, so sizes are taken
			// at scale 1 in drag-panel space.
			AddItem(go);
			AddUIDragPanelContents(go);

			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
			itemSize.x = Mathf.Max(itemSize.x, bounds.size.x);
			itemSize.y = Mathf.Max(itemSize.y, bounds.size.y);
		}
		CUIUtl.AdjustDepthWidget(dragPanel, description.adjustDepthWidget);

		itemPadding = description.padding.v;
		this.maxPerLine = description.maxPerLine;
		listSize = description.scr.size.v;

		uiParts.transform.SetLocalPosXY(description.scr.pos.x, description.scr.pos.y);

		// 表示範囲(範囲外のアイテムは切り取る)
		dragUIPanel.clipping = UIDrawCall.Clipping.SoftClip;
		dragUIPanel.clipSoftness = new Vector2(1f, 1f);
		// The clip range is widened by the softness on each side, e.g. a 300x200 list with
		// softness 1 clips a 302x202 area.
		dragUIPanel.clipRange = new Vector4(0, 0,
		                                       description.scr.size.x + dragUIPanel.clipSoftness.x * 2f,
		                                       description.scr.size.y + dragUIPanel.clipSoftness.y * 2f);

		outlineBoxCollider.size = new Vector3(description.scr.size.x, description.scr.size.y, outlineBoxCollider.size.z);

		// スクロールバーはリストの右端
		scrollbar.transform.SetLocalPosXY(description.scr.size.x/2f + description.scrollBarXMargin, description.scr.size.y/2f);
		// The scrollbar background is as tall as the visible area.
		scrollbarBgUISprite.height = (int)description.scr.size.y;
		if(description.scrollbarWhiteBase) {
			scrollbarBgUISprite.color = Color.white;
		}
		CUIUtl.AdjustDepthWidget(scrollbar, description.scrollbarAdjustDepthWidget);

		Reposition();

		SetScrollbarValue(description.initScrollbarValue);

		animIn = description.animIn;
		animOut = description.animOut;
		this.SelfClassSetupAnimationIn(typeof(CUIListRootV_Panel));

		// In LateUpdate, the scrollbar is hidden when the content needs no vertical scrolling.
		// This assignment replaces any pending callback, so SetScrollbarValueLate only takes
		// effect when called after Create.
		surrogate.callbackLateUpdateFuncOnce = () => {
			scrollbar.SetActive(draggablePanel.shouldMoveVertically);
		};
	}

	// スクロール位置(0:先頭 1:末尾)
	public float GetScrollbarValue() {
		return uiScrollbar.value;
	}
	public void SetScrollbarValue(float value) {
		uiScrollbar.value = value;
		float contentH = GetContentHeight();
		// Content 1000 high in a 600 high list gives 400 of travel; a value of 0.5 moves the panel
		// up 200. Content shorter than the list gives 0.
		float scrollH = Mathf.Max(0f, contentH - listSize.y);
		float posY = scrollH * Mathf.Clamp01(value);
		dragPanel.transform.SetLocalPosY(posY);
		// The clip window is moved down by the same amount the panel moves up, so the visible area
		// stays over the list while the content scrolls.
		dragUIPanel.clipRange = new Vector4(dragUIPanel.clipRange.x, -posY, dragUIPanel.clipRange.z, dragUIPanel.clipRange.w);
	}

	// ドラッグパネルを先頭の位置に戻す(並べ直して中身が減った時など)
	protected void ResetPositionDraggablePanel() {
		SetScrollbarValue(0f);
	}

	// 次のLateUpdateでスクロール位置を設定する(並べ直した後の大きさで設定するため)
	public void SetScrollbarValueLate(float value) {
		// Appends to the pending callback, so it runs together with anything Create queued before
		// it.
		surrogate.callbackLateUpdateFuncOnce += () => {
			SetScrollbarValue(value);
		};
	}

	protected void AddUIDragPanelContents(GameObject itemObject) {
		var dragPanelContentsList = itemObject.GetComponentsInChildren<UIDragPanelContents>();
		// Items that already carry UIDragPanelContents are pointed at this panel. Otherwise one is
		// added on the first collider's object, or on the item root, so dragging an item scrolls
		// the list.
		if(dragPanelContentsList.Length > 0) {
			foreach(var dragPanelContents in dragPanelContentsList) {
				dragPanelContents.draggablePanel = draggablePanel;
			}
		}else{
			var collider = itemObject.GetComponentInChildren<Collider>();
			UIDragPanelContents dragPanelContents;
			if(collider != null) {
				dragPanelContents = collider.gameObject.AddComponent<UIDragPanelContents>();
			}else{
				dragPanelContents = itemObject.AddComponent<UIDragPanelContents>();
			}
			dragPanelContents.draggablePanel = draggablePanel;
		}
	}
	protected void AddItem(GameObject itemObject) {
		itemObject.transform.parent = dragPanel.transform;
		itemObject.transform.localPosition = Vector3.zero;
		// Position is reset here; Reposition sets the real place after all items are added.
		itemObject.transform.localScale = Vector3.one;
	}

	// 並べた全アイテムの高さ
	protected float GetContentHeight() {
		if(itemList == null) {
			// Before Create, the content height is 0.
			return 0f;
		}
		float h = 0f;
		float lineH = 0f;
		int x = 0;
		for(int i=0; i<itemList.Count; i++) {
			GameObject go = itemList[i];
			if(!NGUITools.GetActive(go)) {
				continue;
			}
			float stepY = GetItemHeight(go) + itemPadding.y * 2f;
			lineH = Mathf.Max(lineH, stepY);
			// Closes a row after maxPerLine active items; maxPerLine of 0 or less puts each item
			// on its own row.
			if(++x >= maxPerLine || maxPerLine <= 0) {
				h += lineH;
				lineH = 0f;
				x = 0;
			}
		}
		// A partly filled last row still counts. Three items of height 100 with padding y 5 and
		// maxPerLine 2 give 110 + 110 = 220.
		return h + lineH;
	}

	private float GetItemHeight(GameObject go) {
		if(variableVSize) {
			// Measured again on every call, so items that change size are picked up by the next
			// Reposition or scroll.
			return NGUIMath.CalculateRelativeWidgetBounds(go.transform).size.y;
		}
		return itemSize.y;
	}

	// 左上から横にmaxPerLine個ずつ並べ、下の行へ進む
	protected void Reposition() {
		float stepX = itemSize.x + itemPadding.x * 2f;
		// Centers the columns: a step of 200 with maxPerLine 3 gives x at -200, 0 and 200.
		float baseX = -(stepX * Mathf.Max(1, maxPerLine))/2f + stepX/2f;
		float top = listSize.y/2f;

		float y = top;
		float lineH = 0f;
		int x = 0;
		for(int i=0; i<itemList.Count; i++) {
			GameObject go = itemList[i];
			if(!NGUITools.GetActive(go)) {
				continue;
			}
			float stepY = GetItemHeight(go) + itemPadding.y * 2f;
			lineH = Mathf.Max(lineH, stepY);
			// Each item is centered in its own step height, starting from the top edge. The row
			// then moves down by the tallest step in it.
			go.transform.SetLocalPosXY(baseX + stepX * x, y - stepY/2f);

			if(++x >= maxPerLine || maxPerLine <= 0) {
				y -= lineH;
				lineH = 0f;
				x = 0;
			}
		}
	}

	private void SetAnimSlideRight(bool isOpen) {
		float time = 0.3f;
		// The closing tween moves by SLIDE_ANIM_MOVEMENT and fades the drag panel to alpha 0.
		// Opening swaps from and to, so the tween runs from the offset, transparent state back to
		// the current one.
		Vector3 moveLocalPosition = uiParts.transform.localPosition + UI.SLIDE_ANIM_MOVEMENT;

		float toAlpha = 0f;

		TweenPosition tps = TweenPosition.Begin(uiParts, time, moveLocalPosition);
		if(isOpen) CUIUtl.Swap(ref tps.from, ref tps.to);
		tps.PlayForward();
		tweenerMgr.tweenerList.Add(tps);

		TweenAlpha tpa = TweenAlpha.Begin(dragPanel, time, toAlpha);
		if(isOpen) CUIUtl.Swap(ref tpa.from, ref tpa.to);
		tpa.PlayForward();
		tweenerMgr.tweenerList.Add(tpa);

		// スクロールバーのアニメーションは表示するときだけ(Create後のLateUpdateで非表示にしたスクロールバーのTweenは終わらない)
		if(draggablePanel.shouldMoveVertically) {
			var tps2 = TweenScrollbarAlpha.Begin(scrollbar, time, toAlpha);
			tps2.from = draggablePanel.shouldMoveVertically ? 1f : 0f;
			if(isOpen) CUIUtl.Swap(ref tps2.from, ref tps2.to);
			tps2.PlayForward();
			tweenerMgr.tweenerList.Add(tps2);
		}
	}
}
