/*
 * Runs the costume gallery menu as a two-state screen: MAIN lists characters and SUB lists one
 * character's costumes. Awake builds a slot table for each arrayCharacter entry, indexed by
 * gallery number and holding owned fixed costume indices. It then registers the state builders and
 * calls base.Awake. Picking a character stores its index and moves to SUB, whose list reads that
 * character's slots. GetGottonNum and GetAllNum report owned and total counts from the same table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CCostumeGalleryScene : CMainMenuSceneBase
{
	public enum STATE
	{
		MAIN = 0,
		SUB,
		NUM,
	}

	/// <summary>
	/// Display order of character IDs. A position in this array is the character index used by
	/// arrayCostumeID, by the MAIN list's click IDs and by CUISelectCostume to find the name.
	/// </summary>
	public static readonly int[] arrayCharacter =
	{
		1,
		3,
		2,
		4,
		7,
		5,
		6,
		8,
		10,
		9,
		11,
		25,
		26,
		27,
	};

	/// <summary>
	/// For each character index, slot galleryNo-1 holds the fixed costume index shown there, or
	/// stays 0 when no owned entry fills it. The length is the highest gallery number. Example:
	/// numbers 1, 2 and 4 with 1 and 4 owned give length 4 and [idA, 0, 0, idB].
	/// </summary>
	private int[][] arrayCostumeID;

	private int selectedCharacterIndex;

	// Use this for initialization
	private void Awake()
	{
		selectedCharacterIndex = 0;
		arrayCostumeID = new int[arrayCharacter.Length][];
		for (int characterIndex = 0; characterIndex < arrayCharacter.Length; ++characterIndex)
		{
			int characterID = arrayCharacter[characterIndex];
			if (!CGameData.IsCharacterIDValid(characterID))
			{
			    Global.Assert(false);
				continue;
			}

			// 番号が振られてるギャラリー番号の最大値を探す
			int max = 0;
			// First pass: the highest galleryNo among this character's entries with a positive
			// modelID sets the slot count. Entry 0 of the fixed costume table is never read.
			for (int fixedCostumeIndex = 1; fixedCostumeIndex < CGameData.GetFixedCostumeDataNum(); ++fixedCostumeIndex)
			{
				CFixedCostumeData fixedCostumeData = CGameData.GetFixedCostumeData(fixedCostumeIndex);
				if (fixedCostumeData == null)
				{
					Global.Warn();
					continue;
				}
				if (fixedCostumeData.modelID <= 0) {
					Global.Warn();
					continue;
				}
				if (fixedCostumeData.characterID != characterID) {
					continue;
				}
				int galleryNo = fixedCostumeData.galleryNo;
				if (galleryNo < max) {
					continue;
				}
				Global.Assert(galleryNo > max);
				max = galleryNo;
			}
			Global.Assert(max > 0);
			arrayCostumeID[characterIndex] = new int[max];

			// 表示するIDを決める
			CCostumeGalleryData costumeGalleryData = CGameData.GetCostumeGalleryData();
			// Second pass fills slots only for costumes whose gallery flag is set. Gallery number
			// 0 is skipped, and when two owned entries share a number the lower fixed index keeps
			// the slot.
			for (int fixedCostumeIndex = 1; fixedCostumeIndex < CGameData.GetFixedCostumeDataNum(); ++fixedCostumeIndex)
			{
				// 取得していないなら省いていい
				if (!costumeGalleryData.GetFlag(fixedCostumeIndex)) {
					continue;
				}

				CFixedCostumeData fixedCostumeData = CGameData.GetFixedCostumeData(fixedCostumeIndex);
				if (fixedCostumeData == null)
				{
					Global.Warn();
					continue;
				}
				if (fixedCostumeData.modelID <= 0) {
					Global.Warn();
					continue;
				}
				if (fixedCostumeData.characterID != characterID) {
					continue;
				}
				int galleryNo = fixedCostumeData.galleryNo;
				if (galleryNo < 0 || galleryNo > max)
				{
					Global.Warn();
					continue;
				}
				if (galleryNo == 0) {
					continue;
				}
				--galleryNo;
				if (arrayCostumeID[characterIndex][galleryNo] > 0) {
					continue;
				}
				arrayCostumeID[characterIndex][galleryNo] = fixedCostumeIndex;
			}
		}

		// 状態生成関数
		createStateFuncs = new List<Action>();
		// Added in STATE order so that index 0 builds MAIN and index 1 builds SUB.
		createStateFuncs.Add(CreateMain);
		createStateFuncs.Add(CreateSub);

	    // メッセージのロード
	    CMessageManager.Load(MSG_DATA_TYPE.MENU);
		CSingleton<CMainMenuManager>.Instance.SetUIBG(CUIBgStlManager.BG.LIBRARY);
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);

	    base.Awake();
	}

	// Update is called once per frame
	private void Update ()
	{
		// 共通処理
		base.Update();

		// 戻る処理
		if (Global.IsReturn())
		{
			// Back input: in MAIN it reuses the 1000 sentinel to leave for the edit scene. In SUB
			// it presses the header's left button, found by hierarchy path, and does nothing if
			// that object or its CUIOnClick is missing.
			switch ((STATE)currentState)
			{
			case STATE.MAIN:
				OnClickMain(1000);
				break;
			case STATE.SUB:
				GameObject gameObjectBack = GameObject.Find("MainHeader(Clone)/Header/BtnLeft");
				CUIOnClick cuiOnClickBack = (gameObjectBack != null) ? (gameObjectBack.GetComponent("CUIOnClick") as CUIOnClick) : null;
				if (cuiOnClickBack != null) {
					cuiOnClickBack.UIOnClick();
				}
				break;
			default:
				break;
			}
		}
	}

	public override void Create()
	{
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);
		// A startState of -1 means no requested state, so the scene opens on the character list.
		TransitionsState((startState == -1) ? (int)STATE.MAIN : startState);
	}

	public override void Destroy()
	{
		returnState.Clear();
	}

	private void CreateMain()
	{
		// A character is flagged when its moveCardAssetBundleVersion is zero or more; a missing
		// record leaves false.
		bool[] arrayProspective = new bool[arrayCharacter.Length];
		for (int i = 0; i < arrayCharacter.Length; ++i)
		{
			CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(arrayCharacter[i]);
			if (fixedCharacterData == null) {
				Global.Assert(false);
				continue;
			}
			arrayProspective[i] = (fixedCharacterData.moveCardAssetBundleVersion >= 0);
		}
		CUIEventGalleryMenuList.Description cuieventGalleryMenuListDescription = new CUIEventGalleryMenuList.Description(CUIEventGalleryMenuList.TYPE.COSTUME_CHARACTER, this, arrayProspective);
		CUIEventGalleryMenuList cuieventGalleryMenuList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.EVENT_GALLERY_MENU_LIST) as CUIEventGalleryMenuList;
		mainParts = cuieventGalleryMenuList;
		mainHeader = cuieventGalleryMenuList.uiPartsList[(int)CUIEventGalleryMenuList.PARTS.HEADER].GetComponent<CUIMainHeader>();
		cuieventGalleryMenuList.Create(cuieventGalleryMenuListDescription);
		cuieventGalleryMenuList.callbackOnClickFunc = OnClickMain;

		// メインコマンドメッセージ
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_COSTUME_CHARA_ONE));
	}

	/// <summary>
	/// userID is either the 1000 back sentinel or a character index from the list. The sentinel
	/// sets suspendGalleryList before switching scenes.
	/// </summary>
	private void OnClickMain(int userID)
	{
		if (userID == 1000)
		{
			CMMTownScene.suspendGalleryList = true;
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_EDIT);
		}
		else
		{
			selectedCharacterIndex = userID;
			TransitionsState((int)STATE.SUB);
		}
	}

	private void CreateSub()
	{
		CUISelectCostume.Description cuiselectCostumeDescription = new CUISelectCostume.Description(selectedCharacterIndex, arrayCostumeID[selectedCharacterIndex]);
		CUISelectCostume cuiselectCostume = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SELECT_COSTUME) as CUISelectCostume;
		mainParts = cuiselectCostume;
		mainHeader = cuiselectCostume.uiPartsList[(int)CUISelectCostume.PARTS.HEADER].GetComponent<CUIMainHeader>();
		cuiselectCostume.callbackOnClickFunc = OnClickSkillList;
		cuiselectCostume.Create(cuiselectCostumeDescription);

		// メインコマンドメッセージ
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_COSTUME_LIST_ONE));
	}

	/// <summary>
	/// Only CANCEL is handled. It returns to a valid stored returnState and clears it, and
	/// otherwise goes back to the character list.
	/// </summary>
	private void OnClickSkillList(int userId)
	{
		if (userId == (int)CUISelectCostume.COMMAND.CANCEL)
		{
			if (returnState.IsValid()) {
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(returnState.scene, returnState.state);
				returnState.Clear();
			} else {
				TransitionsState((int)STATE.MAIN);
			}
		}
	}

	/// <summary>
	/// Counts slots whose stored ID passes IsCostumeIDValid, the same test CUISelectCostume uses
	/// for ownership.
	/// </summary>
	public int GetGottonNum(int characterIndex)
	{
		int gottenNum = 0;
		foreach (int costumeID in arrayCostumeID[characterIndex])
		{
			if (CGameData.IsCostumeIDValid(costumeID)) {
				++gottenNum;
			}
		}
		return gottenNum;
	}

	public int GetAllNum(int characterIndex)
	{
		return arrayCostumeID[characterIndex].Length;
	}
}
