/*
 * Splits a list of IDs into pages of a fixed size and keeps the page counter, page label and
 * navigation buttons in step. Create sets the page size and button user IDs and resets to page 0.
 * Button taps and horizontal swipes both go through the virtual UpdatePage, which clamps the
 * target page, updates numPage and topPage, calls the subclass hooks ChangePage and Reposition,
 * and refreshes the label. Laying out a page's items is left to subclasses reading topPage and
 * pageNum.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ページ送りのリスト(UI/ListRoot_Page)
/// itemWH.x * itemWH.y 個を1ページとし、矢印ボタンと左右スワイプでページを送る。
/// ページを変えると Reposition / ChangePage で子クラスが表示を作り直す。
/// </summary>
public class CUIListRoot_Page<T> : CUIParts
{
	// ページ操作ボタンのユーザーID
	public enum COMMAND
	{
		PAGE	= -3000,	// ページ選択
		TOP		= -3001,	// 先頭ページへ
		LAST	= -3002,	// 最終ページへ
		LEFT	= -3003,	// 前ページへ
		RIGHT	= -3004,	// 次ページへ
	}

	public class Description
	{
		public CUIManager.UI_PARTS_ID	partsID = CUIManager.UI_PARTS_ID.NUM;
		public List<T>					idList;
		public CUIDescriptionPosSize	scr		= new CUIDescriptionPosSize(0f, 0f, 1008f, 763f);
		public CUIDescriptionVec2		padding	= new CUIDescriptionVec2(0f, 0f);
		public SVectorI2				itemWH	= new SVectorI2(1, 1);

		public Description(CUIManager.UI_PARTS_ID id, List<T> list)
		{
			partsID = id;
			idList = list;
		}
		public Description Position(float x, float y)
		{
			scr.pos.v.Set(x, y);
			return this;
		}
		public Description Size(float w, float h)
		{
			scr.size.v.Set(w, h);
			return this;
		}
		public Description ItemPadding(float x, float y)
		{
			padding.v.Set(x, y);
			return this;
		}
		public Description ItemWH(int w, int h)
		{
			itemWH.Set(w, h);
			return this;
		}
	}

	// スワイプでページを送る横移動量
	private const float SWIPE_DISTANCE = 100f;

	protected List<T>		ids;					// 表示するIDのリスト
	protected SVectorI2		itemWH;					// 1ページの横x縦の数
	/// <summary>
	/// Items per page, the product of itemWH; a 4 by 3 grid gives 12.
	/// </summary>
	protected int			pageNum		= 1;		// 1ページの数
	protected int			numPage		= 0;		// 表示中のページ(0～)
	protected int			maxPage		= 1;		// ページ数
	/// <summary>
	/// Index of the page's first item, e.g. 24 for page 2 with 12 per page.
	/// </summary>
	protected int			topPage		= 0;		// 表示中のページ先頭のインデックス

	protected UI.ANIM_IN	animIn		= UI.ANIM_IN.INVALID;
	protected UI.ANIM_OUT	animOut		= UI.ANIM_OUT.INVALID;

	protected CTouchEvent	touch		= null;
	protected bool			bSwipeStart	= false;
	protected Vector2		swipeStartPos;

	private GameObject		goBtnTop;
	private GameObject		goBtnLast;
	private GameObject		goBtnLeft;
	private GameObject		goBtnRight;
	private GameObject		goBtnPage;
	private UILabel			lblPage;

	//----------------------------------------------
	//CUIParts
	//----------------------------------------------
	public override void OnClick(int userID)
	{
		// PAGE is not acted on here; subclasses can recognize it with IsSelectPageUserID.
		if (userID == (int)COMMAND.TOP
			|| userID == (int)COMMAND.LAST
			|| userID == (int)COMMAND.LEFT
			|| userID == (int)COMMAND.RIGHT)
		{
			UpdatePage((COMMAND)userID);
		}
	}

	public override void InitSub()
	{
		Transform tr = uiParts.transform;
		goBtnTop	= tr.FindChild("Page/BtnTop").gameObject;
		goBtnLast	= tr.FindChild("Page/BtnLast").gameObject;
		goBtnLeft	= tr.FindChild("Page/BtnLeft").gameObject;
		goBtnRight	= tr.FindChild("Page/BtnRight").gameObject;
		goBtnPage	= tr.FindChild("Page/BtnPage").gameObject;
		lblPage		= tr.FindChild("Page/BtnPage/LblPage").GetComponent<UILabel>();

		touch = uiParts.AddComponent<CTouchEvent>();
		touch.touchBeganFunction = TouchBegan;
		touch.touchEndedFunction = TouchEnded;

		// アニメーションはCreateで設定してから始める
		isInitializeSetupAnimationIn = false;
	}

	public override void ExecuteAnimIn()
	{
		if (animIn == UI.ANIM_IN.SLIDE_FROM_RIGHT)
		{
			SetAnimationSlideRight(true, uiParts);
		}
	}

	public override void ExecuteAnimOut()
	{
		if (animOut == UI.ANIM_OUT.SLIDE_TO_RIGHT)
		{
			SetAnimationSlideRight(false, uiParts);
		}
	}

	public override bool enableTouch
	{
		set
		{
			// Turns off both swipe handling and the colliders of all five page buttons.
			touch.isValid = value;
			foreach (GameObject go in new GameObject[] { goBtnTop, goBtnLast, goBtnLeft, goBtnRight, goBtnPage })
			{
				go.GetComponent<BoxCollider>().enabled = value;
			}
		}
	}

	//----------------------------------------------
	//original
	//----------------------------------------------
	public void Create(Description description)
	{
		ids = description.idList;
		itemWH = description.itemWH;
		pageNum = itemWH.x * itemWH.y;

		uiParts.transform.SetLocalPosXY(description.scr.pos.x, description.scr.pos.y);

		SetupButton(goBtnTop, description.partsID, COMMAND.TOP);
		SetupButton(goBtnLast, description.partsID, COMMAND.LAST);
		SetupButton(goBtnLeft, description.partsID, COMMAND.LEFT);
		SetupButton(goBtnRight, description.partsID, COMMAND.RIGHT);
		SetupButton(goBtnPage, description.partsID, COMMAND.PAGE);

		// Only the counters and buttons are refreshed here. Neither ChangePage nor Reposition is
		// called, so the subclass lays out the first page.
		ResetPageInternal(ids);

		animIn = UI.ANIM_IN.SLIDE_FROM_RIGHT;
		animOut = UI.ANIM_OUT.SLIDE_TO_RIGHT;
		SelfClassSetupAnimationIn(typeof(CUIListRoot_Page<T>));
	}

	private void SetupButton(GameObject go, CUIManager.UI_PARTS_ID partsID, COMMAND command)
	{
		CUIButtonClickAnimation button = go.GetComponent<CUIButtonClickAnimation>();
		button.SetPartsUserId(partsID, (int)command);
		button.clickSE = SE_ID.PAGE01;
	}

	// ページ選択ボタンのユーザーIDか
	protected bool IsSelectPageUserID(int userID)
	{
		return userID == (int)COMMAND.PAGE;
	}

	// ページ送り(子クラスは対象のリストでUpdatePageIntenalを呼ぶ)
	protected virtual void UpdatePage(COMMAND com)
	{
		UpdatePageIntenal(ids, com);
	}

	// 先頭ページに戻す(子クラスは対象のリストでResetPageInternalを呼ぶ)
	protected virtual void ResetPage()
	{
		ResetPageInternal(ids);
	}

	// ページ内の要素の割り当て
	protected virtual void Reposition()
	{
	}

	// ページが変わった時の表示更新
	protected virtual void ChangePage()
	{
	}

	// フィルタが変わった時の表示更新
	protected virtual void ChangeFilter()
	{
	}

	// ソートが変わった時の表示更新
	protected virtual void ChangeSort()
	{
	}

	protected void UpdatePageIntenal(List<T> list, COMMAND com)
	{
		maxPage = GetMaxPage(list);
		int page = numPage;
		switch (com)
		{
		case COMMAND.TOP:	page = 0;				break;
		case COMMAND.LAST:	page = maxPage - 1;		break;
		case COMMAND.LEFT:	page = numPage - 1;		break;
		case COMMAND.RIGHT:	page = numPage + 1;		break;
		}
		// Out-of-range targets are clamped. LEFT on page 0 gives -1, which clamps to 0, equals the
		// current page, and returns without calling any hook.
		page = Mathf.Clamp(page, 0, maxPage - 1);
		if (page == numPage)
		{
			return;
		}
		numPage = page;
		topPage = pageNum * numPage;
		// numPage and topPage are already updated, so the hooks see the new page.
		ChangePage();
		Reposition();
		DispPage();
	}

	protected void ResetPageInternal(List<T> list)
	{
		maxPage = GetMaxPage(list);
		numPage = 0;
		topPage = 0;
		DispPage();
	}

	private int GetMaxPage(List<T> list)
	{
		if (pageNum <= 0)
		{
			return 1;
		}
		// Rounds up and never drops below one page: 25 IDs at 12 per page gives (25 + 11) / 12 =
		// 3, and an empty list gives 1.
		return Mathf.Max(1, (list.Count + pageNum - 1) / pageNum);
	}

	// ページ表示の更新
	protected void DispPage()
	{
		topPage = pageNum * numPage;
		// Shown as 1-based, e.g. "2/3".
		lblPage.text = (numPage + 1).ToString() + "/" + maxPage.ToString();
		// Top and left are hidden on the first page, last and right on the last page; with a
		// single page all four are hidden.
		goBtnTop.SetActive(numPage > 0);
		goBtnLeft.SetActive(numPage > 0);
		goBtnLast.SetActive(numPage < maxPage - 1);
		goBtnRight.SetActive(numPage < maxPage - 1);
	}

	//----------------------------------------------
	//スワイプ
	//----------------------------------------------
	private void TouchBegan()
	{
		bSwipeStart = true;
		swipeStartPos = touch.touchPosition;
	}

	private void TouchEnded()
	{
		// Ignores an end that had no matching begin.
		if (!bSwipeStart)
		{
			return;
		}
		bSwipeStart = false;
		float dx = touch.touchPosition.x - swipeStartPos.x;
		// A finger moving left by more than 100 goes to the next page, moving right goes to the
		// previous one; shorter moves do nothing.
		if (dx < -SWIPE_DISTANCE)
		{
			UpdatePage(COMMAND.RIGHT);
		}
		else if (dx > SWIPE_DISTANCE)
		{
			UpdatePage(COMMAND.LEFT);
		}
	}
}
