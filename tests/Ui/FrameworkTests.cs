using System.Linq;
using UnityEngine;
using Xunit;

// Part ui: the rules the screens rest on. CUIManager makes each part by the class its id names
// in the parts table (CUIPartsData, by class name) and puts its prefabs under the UI root; a
// part's close runs its close tween and only then destroys it and calls back; a click while the
// screen fades is dropped; CUIUtl's dialog helpers keep one dialog open and show it over a
// faded-out screen.
public class FrameworkTests
{
	const string Panel = "UI Root (2D)/Camera/Anchor/Panel";

	[Fact] public void EachIdMakesTheClassItNamesUnderTheUIRoot() { Isolated.Run(EachIdMakesTheClassItNamesUnderTheUIRootBody); }
	static void EachIdMakesTheClassItNamesUnderTheUIRootBody()
	{
		Session.Start();
		CUIManager manager = CSingleton<CUIManager>.Instance;
		Assert.IsType<CUIMsgDialog_Panel>(manager.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL));
		Assert.IsType<CUIListRootV_Panel>(manager.CreateUIParts(CUIManager.UI_PARTS_ID.LIST_ROOTV_TEST));
		Assert.IsType<CUIMMSystemOption>(manager.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SYSTEM_OPTION));
		CUIParts last = manager.CreateUIParts(CUIManager.UI_PARTS_ID.MM_INFO_URL);
		Assert.IsType<CUIMMInfoSceneBtn>(last);
		Assert.Equal(CUIManager.UI_PARTS_ID.MM_INFO_URL, last.uiPartsId);
		Assert.Equal(Panel, Player.Host.PathOf(last.uiParts.transform.parent.gameObject));
	}

	[Fact] public void AClosingPartIsDestroyedWhenItsTweenEnds() { Isolated.Run(AClosingPartIsDestroyedWhenItsTweenEndsBody); }
	static void AClosingPartIsDestroyedWhenItsTweenEndsBody()
	{
		Session.Start();
		var dialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
		dialog.Create(new CUIMsgDialog_Panel.Description().SetupDialogOK(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0).Msg("閉じます"));
		// Opened (its open tween runs from the first LateUpdate, 0.3 s).
		Assert.True(Session.RunUntil(() => dialog.IsAnimating(), 5));
		Assert.True(Session.RunUntil(() => !dialog.IsAnimating(), 15));
		GameObject root = dialog.uiParts;
		bool destroyed = false;
		dialog.callbackDestroyFunc = () => destroyed = true;

		dialog.DestroyUIParts();
		Player.Host.Frames(1);
		Assert.True(dialog.IsAnimating());
		Assert.False(destroyed);
		Assert.True(Session.Shows("閉じます"));
		// The close tween lasts 0.3 s.
		Assert.True(Session.RunUntil(() => destroyed, 15));
		Assert.True(root == null);
		Assert.Empty(dialog.uiPartsList);
		Assert.False(Session.Shows("閉じます"));
	}

	[Fact] public void AClickDuringAFadeIsDropped() { Isolated.Run(AClickDuringAFadeIsDroppedBody); }
	static void AClickDuringAFadeIsDroppedBody()
	{
		Session.Start();
		Assert.True(Session.RunUntil(() => CFade.Instance.IsFade(), 30));
		CUIParts list = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.LIST_ROOTV_TEST);
		int clicks = 0;
		list.callbackOnClickFunc = id => clicks++;
		CSingleton<CUIManager>.Instance.CallOnClick(CUIManager.UI_PARTS_ID.LIST_ROOTV_TEST, 3);
		Assert.Equal(0, clicks);
		Assert.True(Session.RunUntil(() => !CFade.Instance.IsFade(), 60));
		CSingleton<CUIManager>.Instance.CallOnClick(CUIManager.UI_PARTS_ID.LIST_ROOTV_TEST, 3);
		Assert.Equal(1, clicks);
	}

	[Fact] public void TheDialogHelpersKeepOneDialogAndShowItOverAFadedOutScreen() { Isolated.Run(TheDialogHelpersKeepOneDialogAndShowItOverAFadedOutScreenBody); }
	static void TheDialogHelpersKeepOneDialogAndShowItOverAFadedOutScreenBody()
	{
		Session.Start();
		Assert.True(Session.RunUntil(() => CFade.Instance.IsFade(), 30));
		Assert.True(Session.RunUntil(() => !CFade.Instance.IsFade(), 60));
		CFade.Instance.StartFade(Color.black, false, 0f);
		Assert.True(CFade.Instance.IsFadeOut());

		var dialog = new CUIUtl.CUIMsgDialogOK();
		dialog.OpenDialog("一つ目", CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, id => { });
		dialog.OpenDialog("二つ目", CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, id => { });
		Assert.True(CFade.Instance.IsFadeIn());
		Player.Host.Frames(2);
		Assert.True(dialog.IsOpenDialog());
		Assert.True(Session.Shows("一つ目"));
		Assert.False(Session.Shows("二つ目"));
		Assert.True(CUIScreenMask.IsActive());
		Assert.Single(Object.FindObjectsOfType<CUIDialogButtonController>(), b => b.gameObject.activeInHierarchy);

		dialog.CloseDialog();
		Assert.False(dialog.IsOpenDialog());
		Assert.True(Session.RunUntil(() => !CUIScreenMask.IsActive(), 15));
	}
}
