/*
 * Menu UI part that lists the terms and credits commands under a header with a return button.
 * Create builds the header from uiPartsList[0] and tags each menu button in the list view at
 * uiPartsList[1] with its command index. The in and out animations slide that same list view.
 */
using UnityEngine;

public class CUIMMSystemWebView : CUIParts
{
	public enum COMMAND
	{
		TERM_OF_SERVICE,
		AOSCT,
		ACT_ON_SETTLEMENT,
		CREDIT,

		NUM
	}
	
	public class Description
	{
	}
	
	public override void OnClick(int userId)
	{
	}
	
	public override void InitSub()
	{
	}
	
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
		
		SetAnimationSlideRight(true, new GameObject[] { uiPartsList[1] });
	}
	
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
		
		SetAnimationSlideRight(false, new GameObject[] { uiPartsList[1] });
	}

	public virtual void Create(Description description)
	{
		CUIMainHeader mainHeader = uiPartsList[0].GetComponent<CUIMainHeader>();
		CUIMainHeader.Description mainHeaderDescription = new CUIMainHeader.Description("規約・クレジット").AddReturn(CUIManager.UI_PARTS_ID.MM_SYSTEM_WEB_VIEW, -1).SetPosition(new Vector3(0.0f, 594.0f, 0.0f));
		mainHeader.Create(mainHeaderDescription);

		Transform listViewTransform = uiPartsList[1].transform;
		Transform menuButtonObject = null;
		CUIMenuButtonController menuButtonController = null;
		// COMMAND.NUM is 4, so children MenuButton0 to MenuButton3 get user ids 0 to 3 in COMMAND
		// order; a missing child asserts and is skipped, so the later buttons are still tagged.
		for (int i = 0; i < (int)COMMAND.NUM; i++)
		{
			menuButtonObject = listViewTransform.FindChild("MenuButton" + i);
			if (menuButtonObject == null)
			{
				Global.Assert(false);
				continue;
			}

			menuButtonController = menuButtonObject.GetComponent<CUIMenuButtonController>();
			menuButtonController.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_SYSTEM_WEB_VIEW, i);
		}
	}
}
