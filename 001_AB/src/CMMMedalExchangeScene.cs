/*
 * Main-menu scene that shows the shared store item-list UI part in medal-exchange mode. Start
 * creates the list through the UI manager, and Update forwards each frame to it. Create sets up
 * the surrounding menu: player info, command bar, shop background and narration. Destroy lifts the
 * extra-disable flags on the command bar and player info before the base teardown.
 */
using UnityEngine;

public class CMMMedalExchangeScene : CMainMenuSceneBase
{
	private CUITifanaItemList uiItemList;

	private void Start()
	{
		base.Start();

		uiItemList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE) as CUITifanaItemList;
		uiItemList.Create(new CUITifanaItemList.Description(TIFANA.CTifana.STORE_TYPE.MEDAL_EXCHANGE));
	}

	private void Update()
	{
		uiItemList.Update();
	}

	public override void Create()
	{
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);

		CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfo(false);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
		CSingleton<CMainMenuManager>.Instance.SetUIBG(CUIBgStlManager.BG.SHOP);
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_ONE, FONT_COLOR.NONE, true));
	}

	public override void Destroy()
	{
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo(false);

		base.Destroy();
	}
}
