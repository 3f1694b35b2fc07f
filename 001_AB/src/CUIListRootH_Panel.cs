/*
 * Builds a horizontally scrolling NGUI list from a Description and optionally turns it into a
 * flick carousel. Create reparents every item under the DragPanel child, sizes a uniform cell from
 * the largest item, lays items out in columns of maxPerLine rows, and fits the clip range, outline
 * collider and scrollbar to the requested size. In flick mode an update callback on surrogate
 * tracks the cell under the panel centre, reports changes through changeItemIndexFunc, wraps
 * looping lists and scales or dims items by their distance from the centre. InitSub has to run
 * before Create, because Create uses the child references it caches.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUIListRootH_Panel : CUIParts {
	/// <summary>
	/// Gap between the bottom edge of the list area and the scrollbar, applied when Create places
	/// the scrollbar.
	/// </summary>
	private const float SCROLLBAR_Y_MARGIN = 16f;

	protected const UI.ANIM_IN DEF_ANIM_IN = UI.ANIM_IN.SLIDE_FROM_RIGHT;
	protected const UI.ANIM_OUT DEF_ANIM_OUT = UI.ANIM_OUT.SLIDE_TO_RIGHT;
	
	/// <summary>
	/// Fluent parameter set for Create; each setter returns this, so calls chain.
	/// </summary>
	public class Description {
		public List<GameObject>		item;
		public bool					disableScrollbar	= false;

		public bool					flickScrollMode		= false;

		/// <summary>
		/// pos is where uiParts is placed, and size is the visible clip area (300x200 by default).
		/// </summary>
		public CUIDescriptionPosSize	scr					= new CUIDescriptionPosSize(0f, 0f, 300f, 200f);
		public CUIDescriptionVec2		padding				= new CUIDescriptionVec2(0f, 0f);
		/// <summary>
		/// Rows per column; Reposition fills a column top to bottom before starting the next one.
		/// </summary>
		public int					maxPerLine			= 1;
		public UI.ANIM_IN			animIn				= UI.ANIM_IN.SLIDE_FROM_RIGHT;
		public UI.ANIM_OUT			animOut				= UI.ANIM_OUT.SLIDE_TO_RIGHT;
		public FlickScrollOpt		fsOpt				= new FlickScrollOpt();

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
		public Description DisableScrollbar() {
			disableScrollbar = true;
			return this;
		}
		public Description AnimIn(UI.ANIM_IN a) {
			animIn = a;
			return this;
		}
		public Description AnimOut(UI.ANIM_OUT a) {
			animOut = a;
			return this;
		}
		
		/// <summary>
		/// Forces one row, because the update callback's cell lookup (cellWidth * i) assumes
		/// exactly one item per column.
		/// </summary>
		public Description EnableFlickScrollMode(FlickScrollOpt opt) {
			maxPerLine = 1;

			flickScrollMode = true;
			fsOpt = opt;

			return this;
		}

		/// <summary>
		/// Options read by Create and its update callback only when flick mode is on.
		/// </summary>
		public class FlickScrollOpt {
			public bool					enableCenterOnChild		= false;
			public bool					loop					= false;
			/// <summary>
			/// Starting cell; it also indexes coverItemList when cover is set, so it must be a
			/// valid item index.
			/// </summary>
			public int					initItemIndex			= 0;
			public bool					cover					= false;
			/// <summary>
			/// Scale reached by an item one full cell from the centre; 1 means no shrinking.
			/// </summary>
			public float				inactiveScale			= 1f;
			
			public FlickScrollOpt() {
			}
			public FlickScrollOpt EnableCenterOnChild() {
				enableCenterOnChild = true;
				return this;
			}
			public FlickScrollOpt Loop(bool b = true) {
				loop = b;
				return this;
			}
			public FlickScrollOpt InactiveScale(float s) {
				inactiveScale = s;
				return this;
			}
			public FlickScrollOpt InitItemIndex(int id) {
				initItemIndex = id;
				return this;
			}
			public FlickScrollOpt Cover(bool b = true) {
				cover = b;
				return this;
			}
		}
	}

	protected GameObject			goDragPanel;
	protected UIPanel				panelDragPanel;
	protected UIDraggablePanel		draggablePanelDragPanel;

	protected BoxCollider			boxColliderOutline;
	
	protected GameObject			goScrollbar;
	protected UIScrollBar			scrollbarScrollbar;
	protected UISprite				sprScrollbarBackground;

	/// <summary>
	/// Holds the Description's own list object, so later changes to that list show up here.
	/// </summary>
	protected List<GameObject>		itemList			= null;
	protected bool					disableScrollbar	= false;

	protected bool					flickScrollMode		= false;

	protected Vector2				itemSize			= Vector2.zero;
	protected Vector2				itemPadding			= Vector2.zero;

	protected int					maxPerLine			= 1;

	protected UI.ANIM_IN			animIn				= UI.ANIM_IN.INVALID;
	protected UI.ANIM_OUT			animOut				= UI.ANIM_OUT.INVALID;

	/// <summary>
	/// Cell currently under the panel centre, updated by the update callback.
	/// </summary>
	protected int					currentItemIndex	= 0;

	//Should be Tuple.
	protected List<List<int>>		copyItemListLoop	= new List<List<int>>();
	/// <summary>
	/// One cover per item in itemList order, filled only when fsOpt.cover is set.
	/// </summary>
	protected List<GameObject>		coverItemList		= new List<GameObject>();

	/// <summary>
	/// Called with the new index each time the centre cell changes; may be left null.
	/// </summary>
	public System.Action<int> changeItemIndexFunc;

	//----------------------------------------------
	//CUIParts
	//----------------------------------------------
	public override void OnClick(int userId){
	}

	/// <summary>
	/// Caches child references by fixed paths, so the prefab must contain DragPanel,
	/// Window/Outline, Window/Scrollbar and its Background.
	/// </summary>
	public override void InitSub() {
		Transform tr = uiParts.transform;
		goDragPanel = tr.FindChild("DragPanel").gameObject;
		panelDragPanel = goDragPanel.GetComponent<UIPanel>();
		draggablePanelDragPanel = goDragPanel.GetComponent<UIDraggablePanel>();
		
		boxColliderOutline = tr.FindChild("Window/Outline").gameObject.GetComponent<BoxCollider>();
		goScrollbar = tr.transform.FindChild("Window/Scrollbar").gameObject;
		scrollbarScrollbar = goScrollbar.GetComponent<UIScrollBar>();
		sprScrollbarBackground = goScrollbar.transform.FindChild("Background").gameObject.GetComponent<UISprite>();

		isInitializeSetupAnimationIn = false;
	}
	/// <summary>
	/// Destroys the covers Create made and empties the list so no destroyed objects are kept.
	/// </summary>
	protected override void DestroySub() {
		base.DestroySub();

		coverItemList.ForEach((go) => {
			Destroy(go);
		});
		coverItemList.Clear();
	}

	/// <summary>
	/// Only the slide values animate; any other animIn or animOut leaves the panel unanimated.
	/// </summary>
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
	/// <summary>
	/// Disabling touch marks the panel's widgets static and turns off the outline collider, the
	/// colliders on direct children of DragPanel (not deeper ones) and both scrollbar colliders.
	/// </summary>
	public override bool enableTouch {
		set {
			panelDragPanel.widgetsAreStatic = !value;
			boxColliderOutline.enabled = value;
			foreach(Transform child in goDragPanel.transform) {
				if(child.GetComponent<BoxCollider>() != null) {
					child.GetComponent<BoxCollider>().enabled = value;
				}
			}
			goScrollbar.transform.FindChild("Foreground").gameObject.GetComponent<BoxCollider>().enabled = value;
			goScrollbar.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().enabled = value;
		}
	}

	//----------------------------------------------
	//original
	//----------------------------------------------
	public virtual void Create(Description description) {
		this.itemList = description.item;

		//calc item's size as the maximum value
		itemSize = Vector2.zero;
		// Each item is reparented and made draggable before it is measured; width and height
		// maxima are taken separately, e.g. items of 100x40 and 80x60 give a 100x60 cell.
		for(int i=0; i<itemList.Count; i++) {
			GameObject go = itemList[i];

			AddItem(go);
			AddUIDragPanelContents(go);

			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
			itemSize.x = Mathf.Max(itemSize.x, bounds.size.x);
			itemSize.y = Mathf.Max(itemSize.y, bounds.size.y);
		}

		itemPadding = description.padding.v;
		this.maxPerLine = description.maxPerLine;

		this.flickScrollMode = description.flickScrollMode;

		//setup uiParts
		uiParts.transform.SetLocalPosXY(description.scr.pos.x, description.scr.pos.y);
		
		//setup UIPanel/DraggablePanel
		panelDragPanel.clipSoftness = new Vector2(1f, 1f);
		// Centred clip window widened by the softness of 1 on each side, e.g. 300x200 becomes
		// 302x202.
		panelDragPanel.clipRange = new Vector4(0, 0,
		                                       description.scr.size.x + panelDragPanel.clipSoftness.x * 2f,
		                                       description.scr.size.y + panelDragPanel.clipSoftness.y * 2f);

		//maybe I can leave it one line, but I'll leave it as usual, inorder to easy to right there's problem.
		float clipSoftnessY = (description.scr.size.y - (itemSize.y + itemPadding.y * 2f) * maxPerLine)/2f;
		// Vertical softness is half the height left over after the rows, e.g. height 200, item 60,
		// padding 10, one row gives (200 - 80) / 2 = 60; it goes negative when the rows are taller
		// than the area.
		panelDragPanel.clipSoftness = new Vector2(1f, clipSoftnessY);
		
		//setup BoxCollider
		boxColliderOutline.size = new Vector3(description.scr.size.x, description.scr.size.y, boxColliderOutline.size.z);

		//setup Scrollbar
		goScrollbar.transform.SetLocalPosXY(-description.scr.size.x/2f, -description.scr.size.y/2f - SCROLLBAR_Y_MARGIN);
		// Scrollbar background width is the list width truncated to an int.
		sprScrollbarBackground.width = (int)description.scr.size.x;

		// Must come after itemSize, itemPadding and maxPerLine are set above, since Reposition
		// reads all three.
		Reposition();

		// DragPanel is expected to carry a UICenterOnChild; without one, the next line throws.
		var center = goDragPanel.GetComponent<UICenterOnChild>();
		center.enabled = description.fsOpt.enableCenterOnChild;

		disableScrollbar = description.disableScrollbar;

		// Horizontal step between columns, equal to stepX in Reposition; the callback and the
		// initial position both depend on it.
		float cellWidth = itemSize.x + itemPadding.x * 2f;

		if(flickScrollMode) {
			if(description.fsOpt.loop) {
				// Loop mode groups copies: with 5 items the index formula maps item 0 and 3 to
				// group 2, item 1 and 4 to group 0, and item 2 to group 1, so each end item counts
				// as a copy of the opposite inner one.
				for(int i=0; i<itemList.Count - 2; i++) {
					copyItemListLoop.Add(new List<int>());
				}
				
				for(int i=0; i<itemList.Count; i++) {
					int index = (i - 1 + (itemList.Count - 2)) % (itemList.Count - 2);
					
					copyItemListLoop[index].Add(i);
				}
			}else{
				// Without looping, each item forms its own group.
				for(int i=0; i<itemList.Count; i++) {
					copyItemListLoop.Add(new List<int>());
					copyItemListLoop[i].Add(i);
				}
			}
			
			// Each cover is a half-transparent black sliced sprite the size of one cell, with a
			// collider of the same size.
			if(description.fsOpt.cover) {
				for(int i=0; i<itemList.Count; i++) {
					GameObject coverItem = new GameObject("Cover");
					CUIUtl.SetChild(coverItem, itemList[i]);
					CUIUtl.ChangeLayerAllChildren(coverItem, "UINormal");
					coverItem.AddComponent<BoxCollider>().size = new Vector3(itemSize.x, itemSize.y, 0f);
					var uiSprite = coverItem.AddComponent<UISprite>();
					uiSprite.atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon");
					uiSprite.spriteName = "monobg";
					uiSprite.width  = (int)itemSize.x;
					uiSprite.height = (int)itemSize.y;
					// One above the item's next free depth, so the cover draws over the item's
					// widgets.
					uiSprite.depth  = NGUITools.CalculateNextDepth(itemList[i]) + 1;
					uiSprite.type   = UISprite.Type.Sliced;
					uiSprite.color  = new Color(0f, 0f, 0f, 0.5f);

					coverItemList.Add(coverItem);
				}
			}
		}

		//Request call once after AddItem. ref:JIRA PARTY-6257
		//attention: USE itemSize.x in update-loop. If not use it in LateUpdate, you get a incorrect current catched item index.
		surrogate.callbackUpdateFunc = (() => {
			// posX is the scroll offset (negated panel x); cell i spans cellWidth*i plus or minus
			// half a cell, e.g. cellWidth 120 and posX 130 select cell 1 (60 to 180), and on a
			// shared edge the lower index wins because of the break.
			Vector3 v = goDragPanel.transform.localPosition;
			float posX = -v.x;
			for (int i = 0; i < itemList.Count; i++) {
				float fromX = -cellWidth/2f + cellWidth * i;
				float toX = fromX + cellWidth;
				if (fromX <= posX && posX <= toX) {
					if (currentItemIndex != i) {
						if (description.fsOpt.cover) {
							// The cover collider is turned back on for the old cell and turned off
							// only for the new current cell.
							coverItemList[currentItemIndex].collider.enabled = true;
							coverItemList[i].collider.enabled = false;
						}
						currentItemIndex = i;
						if (changeItemIndexFunc != null) {
							changeItemIndexFunc (currentItemIndex);
						}
					}
					break;
				}
			}

			if(flickScrollMode) {
				if(description.fsOpt.loop) {
					// With cellWidth 120 and 5 items, from is 60 and to is 420; scrolling below 60
					// jumps the panel to posX 420, and scrolling past 420 jumps it to 60, moving
					// the clip x with it.
					float from = cellWidth/2f;
					float to = cellWidth * (itemList.Count-1) - cellWidth/2f;
					if(posX < from) {
						goDragPanel.transform.SetLocalPosX(-to);
						panelDragPanel.clipRange = new Vector4(to, panelDragPanel.clipRange.y, panelDragPanel.clipRange.z, panelDragPanel.clipRange.w);
						
						// A running spring is retargeted to the matching inner item, so it does
						// not pull the panel back across the jump.
						var springPanel = goDragPanel.GetComponent<SpringPanel>();
						if(springPanel != null) {
							springPanel.target = Vector3.left * cellWidth * (itemList.Count-2);
						}
					}else if(posX > to) {
						goDragPanel.transform.SetLocalPosX(-from);
						panelDragPanel.clipRange = new Vector4(from, panelDragPanel.clipRange.y, panelDragPanel.clipRange.z, panelDragPanel.clipRange.w);
						
						var springPanel = goDragPanel.GetComponent<SpringPanel>();
						if(springPanel != null) {
							springPanel.target = Vector3.left * cellWidth;
						}
					}
				}
				
				// Each group takes its members' smallest distance to the centre, clamped to one
				// cell, so copies share one scale; e.g. distance 60 with cellWidth 120 gives a
				// scale halfway to inactiveScale and cover alpha 0.25.
				for(int i=0; i<copyItemListLoop.Count; i++) {
					float diff = float.MaxValue;
					for(int j=0; j<copyItemListLoop[i].Count; j++) {
						float dx = Mathf.Abs(posX - itemList[copyItemListLoop[i][j]].transform.localPosition.x);
						diff = Mathf.Min(diff, dx);
					}
					diff = Mathf.Clamp(diff, 0f, cellWidth);
					float scale = Mathf.Lerp(1f, description.fsOpt.inactiveScale, diff/cellWidth);
					float alpha = Mathf.Lerp(0f, 0.5f, diff/cellWidth);
					copyItemListLoop[i].ForEach((index) => {
						itemList[index].transform.SetLocalScaleXY(scale, scale);
						if(description.fsOpt.cover) {
							coverItemList[index].GetComponent<UISprite>().alpha = alpha;
						}
					});
				}
			}
		});

		//After obtaining itemSize, change posistion.
		//attention: USE itemSize.x in update-loop. If not use it in LateUpdate, you get a incorrect current catched item index.
		if(flickScrollMode) {
			// Moves the panel to the starting cell and shifts clip x by the same amount, so the
			// clip window stays over the visible area.
			float posX = cellWidth * description.fsOpt.initItemIndex;
			goDragPanel.transform.SetLocalPosX(-posX);
			panelDragPanel.clipRange = new Vector4(posX, panelDragPanel.clipRange.y, panelDragPanel.clipRange.z, panelDragPanel.clipRange.w);
			currentItemIndex = description.fsOpt.initItemIndex;
			if(description.fsOpt.cover) {
				// The starting item's cover collider is turned off to match the callback's rule
				// for the current cell.
				coverItemList[description.fsOpt.initItemIndex].collider.enabled = false;
			}
		}
		
		//set animation parameterss
		animIn = description.animIn;
		animOut = description.animOut;
		this.SelfClassSetupAnimationIn(typeof(CUIListRootH_Panel));

		//Note: In order to setactive scrollbar, we need wait for updating item's transparency.
		//so I change this from Start() to LateUpdate().
		surrogate.callbackLateUpdateFuncOnce = () => {
			//handle scrollbar
			goScrollbar.SetActive(!disableScrollbar);
		};
	}
	/// <summary>
	/// Points any existing UIDragPanelContents in the item at this panel; otherwise adds one on the
	/// first collider found, or on the item root, so dragging on an item scrolls the list.
	/// </summary>
	protected void AddUIDragPanelContents(GameObject itemObject) {
		//attention: if the item has some widgets(ex:dynamicButton), we should deal with it on the most foreground.
		var dragPanelContentsList = itemObject.GetComponentsInChildren<UIDragPanelContents>();
		if(dragPanelContentsList.Length > 0) {
			foreach(var dragPanelContents in dragPanelContentsList) {
				dragPanelContents.draggablePanel = draggablePanelDragPanel;
			}
		}else{
			var collider = itemObject.GetComponentInChildren<Collider>();
			UIDragPanelContents dragPanelContents;
			if(collider != null) {
				dragPanelContents = collider.gameObject.AddComponent<UIDragPanelContents>();
			}else{
				dragPanelContents = itemObject.AddComponent<UIDragPanelContents>();
			}
			dragPanelContents.draggablePanel = draggablePanelDragPanel;
		}
	}
	/// <summary>
	/// Resets local position and scale after reparenting; Reposition sets the final position later.
	/// </summary>
	protected void AddItem(GameObject itemObject) {
		itemObject.transform.parent = goDragPanel.transform;
		itemObject.transform.localPosition = Vector3.zero;
		itemObject.transform.localScale = Vector3.one;
	}
	/// <summary>
	/// Column-major grid with baseY centring the rows, e.g. item 100x40, padding (10,5), two rows:
	/// stepX 120, stepY 50, baseY 25, so items land at (0,25), (0,-25), (120,25).
	/// </summary>
	protected void Reposition() {
		float stepX = itemSize.x + itemPadding.x * 2f;
		float stepY = itemSize.y + itemPadding.y * 2f;
		float baseY = (stepY * maxPerLine)/2f - (itemPadding.y + itemSize.y/2f);

		int x=0;
		int y=0;
		for(int i=0; i<itemList.Count; i++) {
			GameObject go = itemList[i];
			// Inactive items are skipped and take no grid slot.
			if(!NGUITools.GetActive(go)) {
				continue;
			}

			go.transform.SetLocalPosXY(stepX * x, baseY - stepY * y);

			// When maxPerLine is 0 or less, x never advances and every item stacks downward in a
			// single column.
			if(++y >= maxPerLine && maxPerLine > 0) {
				y = 0;
				x++;
			}
		}
	}

	/// <summary>
	/// Tweens position toward the offset by SLIDE_ANIM_MOVEMENT and alpha toward 0 for closing; for
	/// opening, from and to are swapped so the panel slides back and fades in.
	/// </summary>
	private void SetAnimSlideRight(bool isOpen) {
		float time = 0.3f;
		Vector3 moveLocalPosition = uiParts.transform.localPosition + UI.SLIDE_ANIM_MOVEMENT;

		float toAlpha = 0f;
		
		TweenPosition tps;
		tps = TweenPosition.Begin(uiParts, time, moveLocalPosition);
		if(isOpen) CUIUtl.Swap(ref tps.from, ref tps.to);
		tps.PlayForward();
		tweenerMgr.tweenerList.Add(tps);
		
		TweenAlpha tpa;
		tpa = TweenAlpha.Begin(goDragPanel, time, toAlpha);
		if(isOpen) CUIUtl.Swap(ref tpa.from, ref tpa.to);
		tpa.PlayForward();
		tweenerMgr.tweenerList.Add(tpa);

		// The scrollbar fade is added only while the scrollbar is enabled.
		if(!disableScrollbar) {
			var tps2 = TweenScrollbarAlpha.Begin(goScrollbar, time, toAlpha);
			// The scrollbar fades from full only when the panel scrolls horizontally; otherwise it
			// starts hidden.
			tps2.from = draggablePanelDragPanel.shouldMoveHorizontally ? 1f : 0f;
			if(isOpen) CUIUtl.Swap(ref tps2.from, ref tps2.to);
			tps2.PlayForward();
			tweenerMgr.tweenerList.Add(tps2);
		}
	}
}
