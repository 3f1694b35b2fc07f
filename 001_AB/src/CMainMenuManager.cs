/*
 * Keeps the main-menu UI alive across scene loads and routes moves between main-menu scenes.
 * CreateResource builds a player-info part, a command bar and a background texture, and marks each
 * one to survive scene loads. CleanupLoadScene hides these parts and detaches them around a load.
 * SetupLoadScene then attaches them under the new scene's 2D UI panel, so each load is bracketed
 * by that pair. A request to show a part while it is detached is held in a flag until
 * SetupLoadScene applies it. isStarted prevents the parts from being built twice, and startState
 * is handed to the scene component found under the name MMScene.
 */
using UnityEngine;

public class CMainMenuManager : CSingleton<CMainMenuManager> {
	/// <summary>
	/// Set once a session's parts exist and cleared by EndMainMenu; StartMainMenuAfterQuest and
	/// StartMainMenuMM return early while it is true.
	/// </summary>
	private bool					isStarted				= false;

	private CUIMainPlayerInfo		uiMainPlayerInfo		= null;
	/// <summary>
	/// Set when a show is requested while the part has no parent; SetupLoadScene shows the part
	/// after reparenting it.
	/// </summary>
	private bool					isRequestSetActiveUIMainPlayerInfo	= false;

	private CUIMainCommand			uiMainCommand			= null;
	/// <summary>
	/// Deferred show request for the command bar, handled the same way as the player-info flag.
	/// </summary>
	private bool					isRequestSetActiveUIMainCommand		= false;

	private UITexture				texUIBG					= null;
	/// <summary>
	/// Deferred show request for the background texture, handled the same way as the player-info
	/// flag.
	/// </summary>
	private bool					isRequestSetActiveUIBG				= false;

	/// <summary>
	/// State index given to the scene's startState in SetupLoadScene; -1 equals
	/// CMainMenuSceneBase.INVALID_STATE.
	/// </summary>
	private int						startState				= -1;

	private CMainMenuSceneBase _MMScene = null;

	/// <summary>
	/// Finds the object named MMScene on first use and caches its component. Unity's null
	/// comparison is true for a destroyed component, so after a scene change the cache is refilled
	/// from the new scene. If nothing is found, it returns null, so callers check for null.
	/// </summary>
	private CMainMenuSceneBase MMScene
	{
		get
		{
			if (_MMScene == null)
			{
				GameObject obj = GameObject.Find("MMScene");
				if (obj != null)
				{
					_MMScene = obj.GetComponent<CMainMenuSceneBase>();
				}
			}
			return _MMScene;
		}
	}

	/// <summary>
	/// Plays the opening event scene. The parts are rebuilt after the load only if a session was
	/// already running; otherwise nothing is created here.
	/// </summary>
	public void StartMainMenuTitle() {
		CEventScene.Trigger = EVENT.TRIGGER_TYPE.OPENING;
		CSceneManager.Instance.LoadScene(CSceneManager.SCENE.EVENT, delegate () {
			if (isStarted) {
				DestroyResource();
				CreateResource();
				CleanupLoadScene();
			}
		}, null, false);
	}

	/// <summary>
	/// Picks the destination from the quest end condition. A clear, or an interrupted intercept
	/// quest, goes through the RESULT event scene. Other intercept and subjugate quests go to
	/// MM_EDIT. All remaining quests go to MM_QUEST when any quest ID is unlocked, else to MM_MAIN.
	/// </summary>
	public void StartMainMenuAfterQuest(bool isQuestCleard) {
		if (isStarted) {
			return;
		}
		CGameData.QUEST_END_CONDITION	condition = CGameData.GetQuestEndCondition();
		if (condition == CGameData.QUEST_END_CONDITION.CLEAR ||
			(CGameData.IsInterceptQuest() && condition == CGameData.QUEST_END_CONDITION.INTERRUPT)) {
			// [ライブイベント]クエスト終了メニューを挟む.
			CEventScene.Trigger = EVENT.TRIGGER_TYPE.RESULT;
			CSceneManager.Instance.LoadScene(CSceneManager.SCENE.EVENT, delegate () {
				// CreateResource is followed by CleanupLoadScene, so the new parts start hidden
				// and detached until a later SetupLoadScene attaches them; this load passes no
				// setup callback.
				CreateResource();
				CleanupLoadScene();
				isStarted = true;
			}, null, false);
		} else {
			if (CGameData.IsInterceptQuest() || CGameData.IsSubjugateQuest()) {
				// [ライブイベント]カードクエスト／討伐クエストは、クエスト終了メニュー表示後、MMへ戻ります 
				CSceneManager.Instance.LoadScene(CSceneManager.SCENE.MM_EDIT, delegate () {
					CGameData.SetInterceptQuest(false);
					CGameData.SetQuestID(2);
					CreateResource();
					CleanupLoadScene();
					isStarted = true;
				}, SetupLoadScene, false);
			} else {
				// Reset so the scene reached here receives the invalid state -1.
				startState = -1;
				CSceneManager.Instance.LoadScene(
					(CGameData.GetUnlockedQuestID() > 0) ?
					CSceneManager.SCENE.MM_QUEST : CSceneManager.SCENE.MM_MAIN
				, delegate () {
					CreateResource();
					CleanupLoadScene();
					isStarted = true;
				}, SetupLoadScene, false);
			}
		}
	}

	public void StartMainMenuRename() {
		CSceneManager.Instance.LoadScene(CSceneManager.SCENE.MM_SYSTEM, delegate () {
			CreateResource();
			CleanupLoadScene();
		}, SetupLoadScene, false);
	}

	/// <summary>
	/// Called from CMainMenuSceneBase.Awake when a main-menu scene opens directly; it calls
	/// SetupLoadScene itself to attach the parts at once.
	/// </summary>
	public void StartMainMenuMM() {
		if (isStarted) {
			return;
		}
		CreateResource();
		SetupLoadScene();
		isStarted = true;
	}

	/// <summary>
	/// After this call, StartMainMenuAfterQuest or StartMainMenuMM builds the parts again.
	/// </summary>
	public void EndMainMenu() {
		DestroyResource();
		isStarted = false;
	}

	public bool isMainMenu() {
		return isStarted;
	}

	public void ChangeMainMunuScene(CSceneManager.SCENE mmScene) {
		ChangeMainMunuScene(mmScene, -1);
	}

	/// <summary>
	/// The leave check applies only when the target differs from the current scene. The command bar
	/// highlight is updated from sceneToMainCom, where NUM means no matching command. If the target
	/// is the current scene, that scene is reset to its top. A scene waiting on the server shows
	/// its dialog first, with ReturnTitle as the abort path. Any other case loads through
	/// LoadSceneWithEvent.
	/// </summary>
	public void ChangeMainMunuScene(CSceneManager.SCENE mmScene, int startState) {
		// mmScene must lie in the range MM_ORIGIN up to but not including MM_END.
		Global.Assert(CSceneManager.SCENE.MM_ORIGIN <= mmScene && mmScene < CSceneManager.SCENE.MM_END);
		// 遷移先が現在のシーンなら終了防止のチェックは無視.
		if (CSceneManager.Instance.GetCurrentScene() != mmScene &&
		    MMScene != null && MMScene.IsChangeMainMunuScene() == false) {
			return;
		}
		
		// Stored only after the leave check passes; the new scene reads it in SetupLoadScene,
		// while ForceTransitionsTop does not use it.
		this.startState = startState;
		MAIN_COMMAND	command = CUIMainCommand.sceneToMainCom[(int)mmScene];
		if (command != MAIN_COMMAND.NUM && uiMainCommand != null) {
			uiMainCommand.SetCurrentCommand(command);
		}

		// 遷移先が現在のシーンならLoadSceneを呼び出さずに直接MMSceneへ指示を出す.
		if (CSceneManager.Instance.GetCurrentScene() == mmScene) {
			if (MMScene != null) {
				MMScene.ForceTransitionsTop();
			}
		} else if(MMScene != null && MMScene.IsDestroyWaitServer()) {
			// サーバ通信待ちのため確認ダイアログを表示してから実行.
			MMScene.ExecuteDestroyWaitServer(delegate() {
				LoadSceneWithEvent(mmScene);
			}, ReturnTitle);
		}
		else {
			LoadSceneWithEvent(mmScene);
		}
	}

	public void ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE mmScene) {
		ChangeMainMunuSceneNoEventCheck(mmScene, -1, false);
	}

	public void ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE mmScene, int startState) {
		ChangeMainMunuSceneNoEventCheck(mmScene, startState, false);
	}

	/// <summary>
	/// Skips the leave check, the server-wait dialog and the event-scene redirect, and loads
	/// mmScene directly with the cleanup and setup pair. forceShift is passed to LoadScene
	/// unchanged.
	/// </summary>
	public void ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE mmScene, int startState, bool forceShift) {
		this.startState = startState;
		Global.Assert(CSceneManager.SCENE.MM_ORIGIN <= mmScene && mmScene < CSceneManager.SCENE.MM_END);
		MAIN_COMMAND	command = CUIMainCommand.sceneToMainCom[(int)mmScene];
		if (command != MAIN_COMMAND.NUM && uiMainCommand != null) {
			uiMainCommand.SetCurrentCommand(command);
		}
		CSceneManager.Instance.LoadScene(mmScene, CleanupLoadScene, SetupLoadScene, forceShift);
	}

	/// <summary>
	/// A show request for a part with a null parent is deferred to SetupLoadScene through the flag.
	/// A hide, or a show while the part is parented, applies at once and cancels any pending
	/// request.
	/// </summary>
	public void SetActiveMainPlayerInfo(bool value) {
		if (uiMainPlayerInfo != null) {
			if (uiMainPlayerInfo.uiParts.transform.parent == null && value == true) {
				isRequestSetActiveUIMainPlayerInfo = true;
			} else {
				uiMainPlayerInfo.uiParts.SetActive(value);
				if (value) {
					uiMainPlayerInfo.InitPosition();
					// Reapplies the big or small form the part already had.
					uiMainPlayerInfo.ChangeActive(uiMainPlayerInfo.IsBig());
				}
				isRequestSetActiveUIMainPlayerInfo = false;
			}
		}
	}

	public void ChangeMainPlayerInfo(bool big) {
		uiMainPlayerInfo.ChangeActive(big);
	}

	public void ChangeMainPlayerInfoAnimation(bool big) {
		uiMainPlayerInfo.ChangeActiveAnimation(big);
	}

	public void SetExtraDisableMainPlayerInfo(bool value) {
	}

	/// <summary>
	/// Uses the same deferral rule as SetActiveMainPlayerInfo.
	/// </summary>
	public void SetActiveMainCommand(bool value) {
		if (uiMainCommand != null) {
			if (uiMainCommand.uiParts.transform.parent == null && value == true) {
				isRequestSetActiveUIMainCommand = true;
			} else {
				uiMainCommand.uiParts.SetActive(value);
				if (value) {
					uiMainCommand.InitPosition();
				}
				isRequestSetActiveUIMainCommand = false;
			}
		}
	}

	public void SetExtraDisableMainCommand(bool value) {
		uiMainCommand.SetExtraDisable(value);
	}

	public void SetNarrationMainCommand(string narr) {
		if (uiMainCommand != null) {
			uiMainCommand.SetNarration(narr);
		}
	}

	public string GetNarrationMainCommand() {
		if (uiMainCommand != null) {
			return uiMainCommand.GetNarration();
		}
		// Without a command bar the narration reads as empty.
		return string.Empty;
	}

	/// <summary>
	/// Uses the same deferral rule as SetActiveMainPlayerInfo; a shown background is recentred at
	/// the panel origin.
	/// </summary>
	public void SetActiveUIBG(bool value) {
		if (texUIBG != null) {
			if (texUIBG.transform.parent == null && value == true) {
				isRequestSetActiveUIBG = true;
			} else {
				texUIBG.gameObject.SetActive(value);
				if (value) {
					texUIBG.transform.localPosition = Vector3.zero;
				}
				isRequestSetActiveUIBG = false;
			}
		}
	}

	/// <summary>
	/// Does nothing before CreateResource has built the background.
	/// </summary>
	public void SetUIBG(CUIBgStlManager.BG bg) {
		if (texUIBG != null) {
			CUIBgStlManager.Instance.SetupTexture(texUIBG, bg);
		}
	}

	public void Refresh() {
		if (MMScene != null) {
			MMScene.Refresh();
		}
	}

	/// <summary>
	/// Goes to MM_QUEST when any quest is unlocked or perusalQuestID is positive; otherwise goes to
	/// MM_MAIN.
	/// </summary>
	public void BranchMainMenuTop() {
		if (CGameData.GetUnlockedQuestID() > 0 || CMMQuestScene.perusalQuestID > 0) {
			CMainMenuManager.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_QUEST);
		} else {
			CMainMenuManager.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_MAIN);
		}
	}

	/// <summary>
	/// Makes the same choice as BranchMainMenuTop but uses the unchecked scene change.
	/// </summary>
	public void BranchMainMenuTopNoEventCheck() {
		if (CGameData.GetUnlockedQuestID() > 0 || CMMQuestScene.perusalQuestID > 0) {
			CMainMenuManager.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_QUEST);
		} else {
			CMainMenuManager.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_MAIN);
		}
	}

	/// <summary>
	/// Also passed as the abort path to ExecuteDestroyWaitServer; it ends the session from the
	/// title load's callback.
	/// </summary>
	public void ReturnTitle() {
		CSceneManager.Instance.LoadScene(CSceneManager.SCENE.TITLE, () => {
			EndMainMenu();
		}, null, false);
	}

	/// <summary>
	/// Builds the three persistent parts and marks each with DontDestroyOnLoad; the background
	/// starts with the ATELIER texture.
	/// </summary>
	void CreateResource() {
		uiMainPlayerInfo = CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MAIN_PLAYER_INFO) as CUIMainPlayerInfo;
		Object.DontDestroyOnLoad(uiMainPlayerInfo.uiParts);
		uiMainCommand	 = CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MAIN_COMMAND) as CUIMainCommand;
		Object.DontDestroyOnLoad(uiMainCommand.uiParts);

		GameObject prefab	 = CPrefabManager.Instance.GetPrefab("UI/Common/UIBG") as GameObject;
		GameObject inst		 = CInstanceManager.Instance.Instantiate(prefab) as GameObject;
		Object.DontDestroyOnLoad(inst);
		CUIUtl.SetChildUIRoot2D(inst);
		texUIBG = inst.GetComponent<UITexture>();
		SetUIBG(CUIBgStlManager.BG.ATELIER);

		// メインメニュー起動時のメインコマンド初期設定.
		string[] sceneNames = {
			"MMMainScene",
			"MMPartyScene",
			"Mix",
			"MMGachaScene",
			"MMShopScene",
			"MMFriendScene",
		};
		// The index into sceneNames is cast to MAIN_COMMAND, so the array order must follow that
		// enum. If the loaded level matches no name, the command is left unchanged.
		for (int i = 0; i < sceneNames.Length; i++) {
			if (Application.loadedLevelName == sceneNames[i]) {
				uiMainCommand.SetCurrentCommand((MAIN_COMMAND)i);
				break;
			}
		}

		CMessageManager.Load (MSG_DATA_TYPE.MENU);
	}

	/// <summary>
	/// Each field is nulled after it is destroyed, so a second call does nothing.
	/// </summary>
	void DestroyResource() {
		if (uiMainPlayerInfo != null) {
			uiMainPlayerInfo.DestroyUIParts();
			uiMainPlayerInfo = null;
		}
		if (uiMainCommand != null) {
			uiMainCommand.DestroyUIParts();
			uiMainCommand	 = null;
		}
		if (texUIBG != null) {
			CInstanceManager.Instance.Destroy(texUIBG.gameObject);
			texUIBG	 = null;
		}
	}

	/// <summary>
	/// Destroys the current scene's own UI, then hides the persistent parts and detaches them to
	/// the root. ChangeActive(true) returns the player info to its big form.
	/// </summary>
	public void CleanupLoadScene() {
		if (MMScene != null) {
			MMScene.Destroy();
		}

		if (uiMainPlayerInfo != null) {
			uiMainPlayerInfo.uiParts.SetActive(false);
			uiMainPlayerInfo.ChangeActive(true);
			uiMainPlayerInfo.uiParts.transform.parent = null;
		}
		if (uiMainCommand != null) {
			uiMainCommand.uiParts.SetActive(false);
			uiMainCommand.uiParts.transform.parent = null;
		}
		if (texUIBG != null) {
			texUIBG.gameObject.SetActive(false);
			texUIBG.transform.parent = null;
		}
	}

	/// <summary>
	/// Attaches the persistent parts under the panel at the fixed UI Root path; if that panel is
	/// missing, they stay detached. The request flags are not cleared here, so a pending show
	/// repeats on each later setup until a SetActive call clears it. The scene's Create then runs
	/// once, guarded by IsCreated.
	/// </summary>
	public void SetupLoadScene() {
		GameObject panel	 = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel");
		if (panel != null) {
			if (uiMainPlayerInfo != null) {
				uiMainPlayerInfo.uiParts.transform.parent = panel.transform;
				if (isRequestSetActiveUIMainPlayerInfo) {
					uiMainPlayerInfo.uiParts.SetActive(true);
					uiMainPlayerInfo.InitPosition();
				}
			}
			if (uiMainCommand != null) {
				uiMainCommand.uiParts.transform.parent = panel.transform;
				if (isRequestSetActiveUIMainCommand) {
					uiMainCommand.uiParts.SetActive(true);
					uiMainCommand.InitPosition();
				}
			}
			if (texUIBG != null) {
				texUIBG.transform.parent = panel.transform;
				if (isRequestSetActiveUIBG) {
					texUIBG.gameObject.SetActive(true);
					texUIBG.transform.localPosition = Vector3.zero;
				}
			}
		}

		if (MMScene != null) {
			MMScene.startState = startState;
			if (MMScene.IsCreated == false) {
				MMScene.IsCreated	= true;
				MMScene.Create();
			}
		}
	}

	/// <summary>
	/// Trigger is reset to NONE first so an earlier value cannot redirect this load. Scenes with a
	/// mapped trigger load the EVENT scene with no setup callback. Any other scene loads directly
	/// with the cleanup and setup pair.
	/// </summary>
	private void LoadSceneWithEvent(CSceneManager.SCENE mmScene) {
		// [ライブイベント]イベントシーンが再生されるようにする
		CEventScene.Trigger = EVENT.TRIGGER_TYPE.NONE;
		if (mmScene == CSceneManager.SCENE.MM_MAIN) {
			CEventScene.Trigger = EVENT.TRIGGER_TYPE.MAIN_MENU;
		} else if (mmScene == CSceneManager.SCENE.MM_QUEST) {
			CEventScene.Trigger = EVENT.TRIGGER_TYPE.MAP;
		} else if (mmScene == CSceneManager.SCENE.MM_PARTY) {
			CEventScene.Trigger = EVENT.TRIGGER_TYPE.PARTY;
		} else if (mmScene == CSceneManager.SCENE.MM_SHOP) {
			CEventScene.Trigger = EVENT.TRIGGER_TYPE.SHOP;
		} else if (mmScene == CSceneManager.SCENE.MM_FRIEND) {
			CEventScene.Trigger = EVENT.TRIGGER_TYPE.FRIEND;
		} else if (mmScene == CSceneManager.SCENE.MM_RESULT) {
			CEventScene.Trigger = EVENT.TRIGGER_TYPE.RESULT;
		} else if (mmScene == CSceneManager.SCENE.MM_EDIT) {
			CEventScene.Trigger = EVENT.TRIGGER_TYPE.TOWN;
		}
		if (CEventScene.Trigger != EVENT.TRIGGER_TYPE.NONE) {
			CSceneManager.Instance.LoadScene(CSceneManager.SCENE.EVENT, CleanupLoadScene, null, false);
			return;
		}
		CSceneManager.Instance.LoadScene(mmScene, CleanupLoadScene, SetupLoadScene, false);
	}
}
