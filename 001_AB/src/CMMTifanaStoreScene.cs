/*
 * Main-menu scene that drives the same store item-list part as the medal exchange, choosing its
 * store type from the current scene. Start resets the server bargain flags before it builds the
 * list. Destroy tears those flags down after lifting the extra-disable flags, then runs the base
 * teardown. Create sets up the same menu as the medal exchange.
 */
using UnityEngine;

public class CMMTifanaStoreScene : CMainMenuSceneBase
{
	private CUITifanaItemList uiItemList;

	private void Start()
	{
		base.Start();

		// 鑑定品の設定を一度全てリセット
		TIFANA.CTifana.InitServerBurgainFlag();
		
		// The Pamela store and the QP exchange scenes hold this class too; the scene picks the
		// store type of the list (the same list part as the medal exchange).
		TIFANA.CTifana.STORE_TYPE storeType = TIFANA.CTifana.STORE_TYPE.TIFANA;
		// Any scene other than the two tested here keeps the TIFANA default; for example,
		// MM_QP_EXCHANGE fails the first test and matches the second.
		if (CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_PAMELA_STORE) storeType = TIFANA.CTifana.STORE_TYPE.PAMELA;
		else if (CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_QP_EXCHANGE) storeType = TIFANA.CTifana.STORE_TYPE.QP_EXCHANGE;

		uiItemList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE) as CUITifanaItemList;
		uiItemList.Create(new CUITifanaItemList.Description(storeType));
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

		// 鑑定品の設定を一度全てリセット
		TIFANA.CTifana.DestroyServerBurgainFlag();

		base.Destroy();
	}
}
