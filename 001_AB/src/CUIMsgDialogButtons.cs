/*
 * Adds a row of up to three buttons under the message dialog's viewport and routes their clicks to
 * per-button callbacks. CUIMsgDialogButtons moves the viewport's bottom anchor by the button area
 * height and lays out the buttons. The OK, Sel2 and Sel3 subclasses then set the button count to
 * 1, 2 or 3, lay them out again and take matching name arrays. The last clicked button is recorded
 * so callers can poll it.
 */
using UnityEngine;
using System;

public class CUIMsgDialogButtons : CUIMsgDialog
{
	protected	GameObject						buttons;
	protected	CUIMsgDialogButtonsController	uiBtnsCtrl;
	private		SELECTED_BUTTON					selectedButton = SELECTED_BUTTON.INVALID;
	/// <summary>
	/// Slot i runs when the button with userId i is clicked; a null slot means no callback.
	/// </summary>
	public		Action[]						onClickFunc = new Action[3];

	protected CUIMsgDialogButtons()
	{
		for(int i=0; i<3; ++i)
		{
			onClickFunc[i] = null;	//コールバック初期化
		}
	}
	
	public override bool enableTouch
	{
		set
		{
			base.enableTouch = value;

			uiBtnsCtrl.enableTouch = value;
		}
	}

	public override void OnClick(int userId)
	{
		// The ID is recorded even when it is outside 0 to 2, in which case no callback runs;
		// userId 5 is stored as SELECTED_BUTTON 5.
		selectedButton = (SELECTED_BUTTON)userId;

		if(0 <= userId &&
		   userId < 3 &&
		   onClickFunc[userId] != null)
		{
			onClickFunc[userId]();
		}
	}

	public override void InitSub()
	{
		base.InitSub();
		
		buttons		= window.transform.FindChild("MsgDialogButtons(Clone)").gameObject;
		uiBtnsCtrl	= buttons.GetComponent<CUIMsgDialogButtonsController>();

		// ビューポートのアンカー、Window用のアンカーをボタン分下げる。
		UIAnchor	anchor = window.transform.FindChild("BottomRight").gameObject.GetComponent<UIAnchor>();
		// offCtrl.SetPixelOffs runs again after this shift because base.InitSub computed the
		// offsets with the old anchor offset.
		anchor.pixelOffset.y += uiBtnsCtrl.GetBtnAreaHeight();
		
		offCtrl.SetPixelOffs();

		// ボタンのレイアウト設定
		UISprite	sprite = window.GetComponent<UISprite>();
		uiBtnsCtrl.PlaceButtons(sprite.width, sprite.height);
	}
	
	public override void SetSize(float width, float height)
	{
		base.SetSize(width, height);

		uiBtnsCtrl.PlaceButtons(width, height);
	}
	
	public bool isValidSelectedButton()
	{
		return selectedButton != SELECTED_BUTTON.INVALID;
	}

	public SELECTED_BUTTON GetSelectedButton()
	{
		return selectedButton;
	}
}

public class CUIMsgDialogOK : CUIMsgDialogButtons
{
	public override void InitSub()
	{
		base.InitSub();
		
		uiBtnsCtrl.SetNumButtons(1);
		UISprite	sprite = window.GetComponent<UISprite>();
		uiBtnsCtrl.PlaceButtons(sprite.width, sprite.height);
	}
	
	public void SetButtonName(string name)
	{
		uiBtnsCtrl.SetButtonName(new string[] { name } );
	}
}

public class CUIMsgDialogSel2 : CUIMsgDialogButtons
{
	public override void InitSub()
	{
		base.InitSub();
		
		uiBtnsCtrl.SetNumButtons(2);
		UISprite	sprite = window.GetComponent<UISprite>();
		uiBtnsCtrl.PlaceButtons(sprite.width, sprite.height);
	}
	
	public void SetButtonName(string name1, string name2)
	{
		uiBtnsCtrl.SetButtonName(new string[] { name1, name2 } );
	}
}

public class CUIMsgDialogSel3 : CUIMsgDialogButtons
{
	public override void InitSub()
	{
		base.InitSub();

		uiBtnsCtrl.SetNumButtons(3);
		UISprite	sprite = window.GetComponent<UISprite>();
		uiBtnsCtrl.PlaceButtons(sprite.width, sprite.height);
	}
	
	public void SetButtonName(string name1, string name2, string name3)
	{
		uiBtnsCtrl.SetButtonName(new string[] { name1, name2, name3 } );
	}
}
