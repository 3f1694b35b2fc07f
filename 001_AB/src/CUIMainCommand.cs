using UnityEngine;

/// <summary>
/// Command bar of the main menu: one button per MAIN_COMMAND and the narration line. It lives
/// across menu scene loads (CMainMenuManager keeps it) and highlights the current command.
/// </summary>
public class CUIMainCommand : CUIParts
{
	private const float BUTTON_INTERVAL_X = 180.0f;
	private const float BUTTON_POS_Y = 0.0f;

	enum PARTS
	{
		MAIN_COMMAND = 0,

		BTN_START,
	}

	/// <summary>
	/// The scene each command button opens, indexed by MAIN_COMMAND.
	/// </summary>
	private static readonly CSceneManager.SCENE[] mainComToScene = {
		CSceneManager.SCENE.MM_MAIN,
		CSceneManager.SCENE.MM_PARTY,
		CSceneManager.SCENE.MIX,
		CSceneManager.SCENE.MM_GACHA,
		CSceneManager.SCENE.MM_SHOP,
		CSceneManager.SCENE.MM_FRIEND,
	};

	/// <summary>
	/// The command each scene belongs to, indexed by CSceneManager.SCENE (built from
	/// mainComToScene, so it must stay below it). NUM leaves the current command as it is.
	/// </summary>
	public static readonly MAIN_COMMAND[] sceneToMainCom = CreateSceneToMainCom();

	private static readonly string[] buttonSpriteName = {
		"02_btn_maincommand_main_0",
		"02_btn_maincommand_party_0",
		"02_btn_maincommand_mix_0",
		"02_btn_maincommand_gacha_0",
		"02_btn_maincommand_shop_0",
		"02_btn_maincommand_friend_0",
	};

	private CUIMenuButtonController[] ctrlMenuBtn = new CUIMenuButtonController[(int)MAIN_COMMAND.NUM];
	private UILabel lblNarration = null;

	private static MAIN_COMMAND[] CreateSceneToMainCom()
	{
		MAIN_COMMAND[] table = new MAIN_COMMAND[(int)CSceneManager.SCENE.NUM];
		for (int i = 0; i < table.Length; i++) {
			table[i] = MAIN_COMMAND.NUM;
		}
		for (int i = 0; i < mainComToScene.Length; i++) {
			table[(int)mainComToScene[i]] = (MAIN_COMMAND)i;
		}
		return table;
	}

	public override void OnClick(int userId)
	{
		// Taps are ignored during a fade or while loading, as on the player info bar.
		if (CFade.Instance.IsFade() || CFade.Instance.IsFadeOut()) return;
		if (CUIRoot2DTop.Instance.GetUILoading().IsActive()) return;
		if (userId < 0 || userId >= (int)MAIN_COMMAND.NUM) return;

		CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(mainComToScene[userId]);
	}

	public override void InitSub()
	{
		lblNarration = uiParts.transform.FindChild("LblNarration").GetComponent<UILabel>();

		for (int i = 0; i < (int)MAIN_COMMAND.NUM; i++) {
			CUIMenuButtonController ctrl = uiPartsList[(int)PARTS.BTN_START + i].GetComponent<CUIMenuButtonController>();
			ctrl.SetPosition(BUTTON_INTERVAL_X * (i - ((int)MAIN_COMMAND.NUM - 1) * 0.5f), BUTTON_POS_Y);
			ctrl.SetPartsUserId(CUIManager.UI_PARTS_ID.MAIN_COMMAND, i);
			ctrl.SetActiveBaseSprite(true);
			ctrl.SetBaseSprite(buttonSpriteName[i], UIBasicSprite.Type.Simple);
			ctrl.SetActiveIconSprite(false);
			ctrl.SetBatchNum(0);
			ctrl.SetBatchEx(false);
			ctrlMenuBtn[i] = ctrl;
		}
	}

	/// <summary>
	/// Shows the command as selected and the others as normal.
	/// </summary>
	public void SetCurrentCommand(MAIN_COMMAND command)
	{
		for (int i = 0; i < (int)MAIN_COMMAND.NUM; i++) {
			ctrlMenuBtn[i].SetState((MAIN_COMMAND)i == command ? CUIMenuButtonController.STATE.SELECTED : CUIMenuButtonController.STATE.NORMAL);
		}
	}

	public void SetExtraDisable(bool value)
	{
		for (int i = 0; i < (int)MAIN_COMMAND.NUM; i++) {
			ctrlMenuBtn[i].SetExtraDisable(value);
		}
	}

	public void SetNarration(string narr)
	{
		lblNarration.text = narr;
	}

	public string GetNarration()
	{
		return lblNarration.text;
	}

	public void InitPosition()
	{
		uiParts.transform.localPosition = Vector3.zero;
		uiParts.transform.localScale = Vector3.one;
	}
}
