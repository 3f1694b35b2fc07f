/*
 * Shows the hunt request result screen. InitSub wires the three info buttons to ids 100 to 102,
 * and Create fills the info panel and opens a message dialog with the result text, which slides in
 * from the right. msgDialog is the only state: Create sets it, and OnClick destroys the dialog and
 * clears it.
 */
using UnityEngine;

public class CUIMMEditSubjugateRequestResult : CUIParts
{
	private enum PARTS
	{
		SUBJUGATE_REQUEST_INFO,
		BTN_SUBJUGATE_REQUEST_BONUS_LIST,
		BTN_SUBJUGATE_REQUEST_RANKING,
		BTN_SUBJUGATE_REQUEST_HISTORY
	}

	public enum COMMAND
	{
		RETURN = -1,
		SUBJUGATE_REQUEST_BONUS_LIST = 100,
		SUBJUGATE_REQUEST_RANKING,
		SUBJUGATE_REQUEST_HISTORY
	}

	public class Description
	{
		public Description()
		{
		}
	}

	/// <summary>
	/// Dialog opened by Create; null once a click has closed it.
	/// </summary>
	private CUIMsgDialog_Panel msgDialog;

	/// <summary>
	/// Any click closes the dialog. A second click before the dialog is recreated finds it
	/// already closed and does nothing more.
	/// </summary>
	public override void OnClick(int userId)
	{
		base.OnClick(userId);
		if (this.msgDialog != null)
		{
			this.msgDialog.DestroyUIParts();
			this.msgDialog = null;
		}
	}

	public override void InitSub()
	{
		base.InitSub();
		// Ids 100 to 102 are the COMMAND values for bonus list, ranking and history, and each
		// button gets false.
		SubjugateRequestUtility.SetSubjugateRequestInfoBtn(this.uiPartsList[1], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RESULT, 100, false, this.uiPartsList[2], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RESULT, 101, false, this.uiPartsList[3], CUIManager.UI_PARTS_ID.MM_EDIT_SUBJUGATE_REQUEST_RESULT, 102, false);
	}

	protected override void DestroySub()
	{
		base.DestroySub();
	}

	public override void ExecuteAnimIn()
	{
		// Slides the whole uiParts root in from the right, matching the dialog's own slide.
		base.SetAnimationSlideRight(true, new GameObject[]
		{
			this.uiParts
		});
	}

	public override void ExecuteAnimOut()
	{
		base.SetAnimationSlideRight(false, new GameObject[]
		{
			this.uiParts
		});
	}

	public virtual void Create(CUIMMEditSubjugateRequestResult.Description description)
	{
		SubjugateRequestUtility.SetSubjugateRequestInfoNum(this.uiPartsList[0]);
		string str = CMessageManager.DoMessage(MSG_ID.SYSTEM_HUNT_REQUEST_RESULT_INFO, null, null, null, null, null, null, FONT_COLOR.NONE, true);
		this.msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
		// Dialog sits 100 units below centre at 1060 by 668, with a 900 by 600 message area pinned
		// top-left at font size 60.
		CUIMsgDialog_Panel.Description description2 = new CUIMsgDialog_Panel.Description().Position(new Vector2(0f, -100f)).Size(new Vector2(1060f, 668f)).MsgPosition(new Vector2(0f, 0f)).MsgSize(new Vector2(900f, 600f)).MsgFontSize(60).Msg(str).MsgPivot(UIWidget.Pivot.TopLeft).AnimIn(UI.ANIM_IN.SLIDE_FROM_RIGHT).AnimOut(UI.ANIM_OUT.SLIDE_TO_RIGHT);
		this.msgDialog.Create(description2);
	}
}
