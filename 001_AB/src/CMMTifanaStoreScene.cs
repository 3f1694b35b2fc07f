using UnityEngine;

public class CMMTifanaStoreScene : CMainMenuSceneBase
{
	private CUITifanaItemList uiItemList;

	private void Start()
	{
		base.Start();

		// 鑑定品の設定を一度全てリセット
		TIFANA.CTifana.InitServerBurgainFlag();
		
		uiItemList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_TIFANA_STORE) as CUITifanaItemList;
		// Same list part as the medal exchange, opened as the TIFANA store type.
		uiItemList.Create(new CUITifanaItemList.Description(TIFANA.CTifana.STORE_TYPE.TIFANA));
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
