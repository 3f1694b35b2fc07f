/*
 * Runs the party screen of the main menu as a small state machine: the STATE values pick one of
 * three create functions, and each builds its UI part, a header and a click handler. The party
 * state dispatches slot clicks to the character or equipment state, and their handlers edit
 * CGameData directly before returning to the party state. Create snapshots every party and the
 * equipment of joined characters into partySetting and starts face-portrait loading, which Update
 * polls. On leaving, SendServer uploads every party and the equipment of joined characters;
 * success runs the stored next-scene callback, and failure retries or restores the snapshot. A
 * tutorial layer for event TT01_230 filters clicks and moves arrows through a fixed list of steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
    BGMはCMainMenuManagerで再生しているので、
    ここではBGMの再生停止を行わない。
*/
public class CMMPartyScene : CMainMenuSceneBase
{
    // ---------------------------------------------
    // define.

    private class define
    {
        /// <summary>
        /// Tutorial click IDs: step PLAYABLE_01 waits for ID 3 and step PLAYABLE_02 waits for ID 0;
        /// SetEquipmentIDs also decodes ID 3 into a slot selection.
        /// </summary>
        public const int WEAPON_BUTTON_USER_ID = 3;
        public const int NORMAL_WAND_USER_ID = 0;

        /// <summary>
        /// RORORINA is a character-data index and WEAPON is an index into that character's
        /// equipment-container array; ReleaseEquipment uses both.
        /// </summary>
        public const int RORORINA = 1;
        public const int WEAPON = 0;

        /// <summary>
        /// Written into an equipment slot to empty it; SendServer sends it as the decimal text of
        /// ulong.MaxValue.
        /// </summary>
        public const ulong NO_ITEM = ulong.MaxValue;
    }


    // ---------------------------------------------
    // enum.
    enum STATE
    {
        /// <summary>
        /// These values index createStateFuncs, so their order must match the Add calls in Awake.
        /// </summary>
        SELECT_PARTY = 0,
        SELECT_CHARACTER,
        SELECT_EQUIPMENT,

        NUM,

        TOP = SELECT_PARTY,
    }

    /// <summary>
    /// WAIT blocks a second send, ERROR_CONNECTING makes the error dialog resend, ERROR_CRITICAL
    /// makes it restore the snapshot and go to the title, and IsTutorialEnd also needs SUCCESS.
    /// </summary>
    enum SERVER_STATE
    {
        NONE = 0,
        WAIT,
        SUCCESS,
        ERROR_CONNECTING,
        ERROR_CRITICAL,
    }


    /// <summary>
    /// Both are 4, so SendServer's second fill loop, which runs from NUM_OLD_PARTY up to NUM_PARTY,
    /// runs zero times, and Awake pools NUM_OLD_PARTY slot objects.
    /// </summary>
    public const int NUM_PARTY = 4;
    public const int NUM_OLD_PARTY = 4;

    /// <summary>
    /// -1 means no party chosen, and CreateSelectParty then falls back to the player's current
    /// party; a slot click sets it, and the sub-screens read it.
    /// </summary>
    private int selectParty = -1;

    /// <summary>
    /// NUM is the "nothing selected" value for both fields, and CreateSelectParty restores it.
    /// </summary>
    private CPartyData.MEMBER selectMember = CPartyData.MEMBER.NUM;
    private CCharacterData.EQUIPMENT selectEquipment = CCharacterData.EQUIPMENT.NUM;
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private CPartyList partyList;

    private CUIMMPartySelectParty cuiPartsSP;
    /// <summary>
    /// Kept here so that each rebuild of the party UI restores the equip mode the user last toggled
    /// with button 15.
    /// </summary>
    private bool isPartnerMode;

    private SERVER_STATE serverState;

    private System.Action nextSceneFunc;
    private System.Action titleSceneFunc;

    /// <summary>
    /// Set when a slot click opens a sub-screen and cleared on cancel or confirm; while it is set,
    /// OnClickSelectParty ignores further slot clicks.
    /// </summary>
    private bool isSelected;

    /// <summary>
    /// The snapshot is taken once in Create and written back only by the critical-error path of
    /// CB_UPDATE_PARTY_F.
    /// </summary>
    private CMMPartyScene.CPartySetting partySetting = new CMMPartyScene.CPartySetting();
    /// <summary>
    /// One dialog instance is shared by the cost-over warning and the server-error messages.
    /// </summary>
    private CUIUtl.CUIMsgDialogOK serverDialogOK = new CUIUtl.CUIMsgDialogOK();

    // 画像ロード関連
    private int stillLoadCondition = -1;

    public CMMPartyScene() : base()
    {
    }

	/// <summary>
	/// Fills the state table, sets up the tutorial, and registers the party-slot prefab and its
	/// object pool, which Destroy removes again.
	/// </summary>
	private void Awake()
	{
		// -------------------------------------------
		// ステート関数を設定

		createStateFuncs = new List<System.Action>();
		// The index here must equal the STATE value, for example SELECT_CHARACTER = 1 to
		// CreateSelectCharacter.
		createStateFuncs.Add(CreateSelectParty);
		createStateFuncs.Add(CreateSelectCharacter);
		createStateFuncs.Add(CreateSelectEquipment);

		// stillLoadCondition: -1 means no loading was requested, 0 means Create started loading
		// and Update is polling it, and 1 means loaded, so CreateSelectParty calls CreateAfterLoad
		// at once.
		stillLoadCondition = -1;

		// Creates m_EventManager, which CheckTutorial, TutorialUpdate and TutorialOnClick all use,
		// so it must run before any of them.
		TutorialAwake();

		// -------------------------------------------
		// 初期化

		isPartnerMode = true;
		base.Awake();

		// -------------------------------------------
		// パーティーのスロットを生成しておく

		GameObject questListPrefab = Resources.Load("UI/MainMenu/Party/SelectPartyParts") as GameObject;
		// The same path string is the key Destroy uses to fetch the prefab for DeleteObjectPool
		// and to delete it.
		CSingleton<CPrefabManager>.Instance.EntryPrefab("UI/MainMenu/Party/SelectPartyParts", questListPrefab);
		CSingleton<CInstanceManager>.Instance.EntryObjectPool(questListPrefab, NUM_OLD_PARTY);
	}

    /// <summary>
    /// Maps the back input to the cancel ID -1 of the current sub-screen, runs the base and
    /// tutorial updates, then polls portrait loading while the party UI is the main part.
    /// </summary>
    void Update()
    {
        //--------------
        //戻るボタン入力取得
        if( Global.IsReturn() )
        {
            switch( (STATE)currentState )
            {
            // In the top state the back input does nothing.
            case STATE.SELECT_PARTY:
                break;
            case STATE.SELECT_CHARACTER:
                // -1 is the same ID the header's return button sends, so both go through the
                // cancel branch.
                OnClickSelectCharacter(-1);
                break;
            case STATE.SELECT_EQUIPMENT:
                OnClickSelectEquipment(-1);
                break;
            }
        }
        // ---------------------------

        base.Update();

		TutorialUpdate();

        if (mainParts == null)
        {
            // まだ
            return;
        }

        // Polling happens only while the main part is the party UI, so loading that finishes
        // during a sub-screen is picked up after returning to the party state.
        CUIMMPartySelectParty cuiPartySelect = mainParts as CUIMMPartySelectParty;
        if (cuiPartySelect != null)
        {
            // Only state 0 polls: -1 (not requested) and 1 (already finished) skip the rest.
            if (stillLoadCondition != 0)
            {
                // 処理スキップ
                return;
            }
            // Load returns true while portraits are still loading, so this is checked again on
            // each frame.
            if (CUICharacterStlLoader.Load())
            {
                // ロード中
                return;
            }

            // Setting 1 first makes this block run once and makes later rebuilds of the party UI
            // call CreateAfterLoad directly.
            stillLoadCondition = 1;
            cuiPartySelect.CreateAfterLoad();

            // ロード完了したのでフェード。
            CFade.Instance.StartFade(Color.black, true, 0.3f);
        }
    }

	/*
		最初の準備物、これを作ると全遷移が作られる。

		Createの直後はインデックス0。
	*/
	public override void Create()
	{
		// Turns on the main-menu player info, command bar and background, queues face stills for
		// each playable character that has joined, starts loading them, snapshots the parties, and
		// enters SELECT_PARTY.
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);

		// 背景はアトリエ
		CSingleton<CMainMenuManager>.Instance.SetUIBG(CUIBgStlManager.BG.ATELIER);
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);
		// 「メニューを開いたときの会話」
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_PARTY_ONE, FONT_COLOR.NONE, true));

		CUICharacterStlLoader.Initialize(CUICharaStlManager.TYPE.FACE_256x256);
		// Index 0 is never queued because the loop starts at 1.
		for (int i = 1; i < CGameData.GetFixedCharacterDataNum(); i++)
		{
			CFixedCharacterData fixedCharData = CGameData.GetFixedCharacterData(i);
			// Missing data is reported with a warning and skipped.
			if (fixedCharData == null)
			{
				Global.Warn();
				continue;
			}
			if (fixedCharData.playable == false)
			{
				// プレイアブルではないなら
				continue;
			}

			// フラグのあるものに限定
			CCharacterData charData = CGameData.GetCharacterData(i);
			if (charData == null)
			{
				Global.Warn();
				continue;
			}
			// Only characters with the JOINED flag get a portrait, the same filter SendServer and
			// CPartySetting use.
			if (charData.GetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED) == false)
			{
				// 持っていないなら次。
				continue;
			}

			// 使うので登録。
			CUICharacterStlLoader.Add(CUICharaStlManager.TYPE.FACE_256x256, i);
		}

		// 画像ロード開始
		stillLoadCondition = 0;

		// パーティーを退避
		partySetting.Store();

		// The snapshot is stored before the first state is built, so it holds the parties as they
		// were before any edit on this screen.
		TransitionsState((int)STATE.SELECT_PARTY);

		// Runs after the party UI exists, so the tutorial's changes to equipment and commands
		// apply to the screen just built.
		TutorialCreate();
	}

	public override void Destroy()
	{
		// Releases the loaded portraits before base teardown, then removes the pool and prefab
		// registered in Awake.
		CUICharacterStlLoader.Terminate(CUICharaStlManager.TYPE.FACE_256x256);

		base.Destroy();

		CSingleton<CInstanceManager>.Instance.DeleteObjectPool(CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Party/SelectPartyParts") as GameObject);
		CSingleton<CPrefabManager>.Instance.DeletePrefab("UI/MainMenu/Party/SelectPartyParts");
	}

	// TOPへ強制的に遷移する。
	public override void ForceTransitionsTop()
	{
		TransitionsState((int)STATE.SELECT_PARTY);
	}

	// 破棄時にサーバーの応答を待つか。
	public override bool IsDestroyWaitServer()
	{
		return true;
	}

	public override void ExecuteDestroyWaitServer(System.Action nextSceneFunc, System.Action titleSceneFunc)
	{
		// The callbacks are stored before sending because CB_UPDATE_PARTY_S and the error dialog
		// call them later, also after a resend.
		this.nextSceneFunc = nextSceneFunc;
		this.titleSceneFunc = titleSceneFunc;
		// パーティーを変更する可能性があるので、関数を呼んで選んだものを確定する。
		SendServer();
	}

	public override bool IsChangeMainMunuScene()
	{
		// 現在のパーティーのコストがランクでの上限値を超えたらエラー
		int partyID = CGameData.GetPlayerData().GetPartyID();

		int playerRank = CGameData.GetPlayerData().GetRank();

		// The cost limit comes from growth-curve entry 18, indexed by rank minus one; for example,
		// rank 1 reads arrayExperience[0].
		CFixedGrowthCurveData fGrowthCurveData = CGameData.GetFixedGrowthCurveData(18);
		Global.Assert(fGrowthCurveData != null);
		int nLimitPoint = fGrowthCurveData.arrayExperience[playerRank - 1];

		int iCost = CGameData.GetEquipmentCostParty(partyID);

		// A cost equal to the limit is still allowed; a higher cost shows a dialog that only
		// closes itself, and returns false.
		if (iCost <= nLimitPoint)
		{
			return true;
		}
		else
		{
			serverDialogOK.OpenDialog(
				CMessageManager.GetMessage(MSG_ID.MENU_PARTY_COSTOVER, FONT_COLOR.NONE, true),
				CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
				0,
				(userID) =>
				{
					serverDialogOK.CloseDialog(null, true);

				});

			return false;
		}
	}

	private void CreateSelectParty()
	{
		// Turns the shared main-menu parts back on, which the sub-screens turned off.
		CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(true);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);

		// パーティーコントロールのUI
		CUIMMPartySelectParty.Description	param = new CUIMMPartySelectParty.Description().
													InitPartyID(
														((selectParty >= 0) ? selectParty : CGameData.GetPlayerData().GetPartyID())
													);
		// The party ID is chosen in InitPartyID above: the party being edited when returning from
		// a sub-screen, otherwise the player's current party.
		CUIMMPartySelectParty selectPartsSP = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_PARTY) as CUIMMPartySelectParty;
		selectPartsSP.Create(param);

		// 装備換装のモード設定
		if (isPartnerMode == false)
		{
			// isPartnerMode is applied again here because each transition builds a new UI part.
			selectPartsSP.ChangeEquipMode();
		}
		else
		{
			selectPartsSP.ChangePartnerEquipMode();
		}
		cuiPartsSP = selectPartsSP;

		// 画像ロードずみか判定。
		if (stillLoadCondition > 0)
		{
			// If portraits finished loading before this rebuild, the loaded content is set up
			// here, because Update only does it when state 0 ends.
			selectPartsSP.CreateAfterLoad();
		}
		mainParts = selectPartsSP;
		// The handler is attached again here because OnClickSelectParty clears it before leaving
		// this state.
		mainParts.callbackOnClickFunc = OnClickSelectParty;

		// ヘッダー基盤
		GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject mainHeaderObject = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(mainHeaderObject);
		// ヘッダー
		CUIMainHeader.Description descMainHeader = new CUIMainHeader.Description("05_caption_00");
		mainHeader = mainHeaderObject.GetComponent<CUIMainHeader>();
		mainHeader.Create(descMainHeader);

		// Adding the header to uiPartsList places it with the UI parts the base class holds for
		// this state.
		mainParts.uiPartsList.Add(mainHeaderObject);

		// 基本情報
		selectParty = -1;
		// The selection is cleared only after InitPartyID has read selectParty, so the next slot
		// click starts from nothing.
		selectMember = CPartyData.MEMBER.NUM;
		selectEquipment = CCharacterData.EQUIPMENT.NUM;
	}

	/// <summary>
	/// Checks run in this order: tutorial filter, negative IDs, active screen mask, the mode-toggle
	/// button, the open-modal guard, and finally decoding the slot the user ID stands for.
	/// </summary>
	private void OnClickSelectParty(int userId)
	{
		if (TutorialOnClick(userId))
		{
			return;
		}

		if (userId < 0)
		{
			return;
		}

		// まだ演出中
		if (CUIScreenMask.IsActive())
		{
			return;
		}

		// 装備換装モード切替ボタン
		if (userId == 15)
		{
			// Button 15 switches between the two equip modes and is handled before the isSelected
			// guard.
			if (isPartnerMode == true)
			{
				cuiPartsSP.ChangeEquipMode();
			}
			else
			{
				cuiPartsSP.ChangePartnerEquipMode();
			}

			isPartnerMode = !isPartnerMode;

			return;
		}

		// キャラ選択モーダル中
		if (isSelected == true)
		{
			return;
		}

		// The party comes from the user ID; a true result means a member slot was clicked and
		// opens character selection, and false means an equipment slot and opens equipment
		// selection.
		selectParty = CUIMMPartySelectParty.GetPartyIDUserID(userId);
		if (CUIMMPartySelectParty.GetMemberIDEquipmentIDUserID(userId, out selectMember, out selectEquipment) == true)
		{
			isSelected = true;
			// The handler is cleared so that more clicks cannot reach this method before the
			// transition replaces the UI.
			mainParts.callbackOnClickFunc = null;
			TransitionsState((int)STATE.SELECT_CHARACTER);
		}
		else
		{
			isSelected = true;
			mainParts.callbackOnClickFunc = null;
			TransitionsState((int)STATE.SELECT_EQUIPMENT);
		}
	}

	private void CreateSelectCharacter()
	{
		// The player-info animation and command bar are hidden while the sub-screen is shown.
		CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(false);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);

		// パーティー選択UI
		CUIMMPartySelectCharacter.Description	param = new CUIMMPartySelectCharacter.Description(selectParty, selectMember);
		CUIMMPartySelectCharacter selectChar = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_CHARACTER) as CUIMMPartySelectCharacter;
		selectChar.Create(param);
		mainParts = selectChar;
		// The header below has a return button that sends -1, which this handler takes as cancel.
		mainParts.callbackOnClickFunc = OnClickSelectCharacter;

		// ヘッダー基盤
		GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject mainHeaderObject = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(mainHeaderObject);
		// ヘッダー
		CUIMainHeader.Description descMainHeader = new CUIMainHeader.Description("05_caption_01").
													AddReturn(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_CHARACTER, -1).
													SetPosition(new Vector3(0f, 746f, 0f));
		mainHeader = mainHeaderObject.GetComponent<CUIMainHeader>();
		mainHeader.Create(descMainHeader);

		mainParts.uiPartsList.Add(mainHeaderObject);
	}

	/// <summary>
	/// Handles only -1 (cancel) and -1000 (confirm); any other ID changes nothing.
	/// </summary>
	private void OnClickSelectCharacter(int userId)
	{
		if (TutorialOnClick(userId))
		{
			return;
		}

		// まだ演出中
		if (CUIScreenMask.IsActive())
		{
			return;
		}

		// キャンセル
		if (userId == -1)
		{
			isSelected = false;
			TransitionsState((int)STATE.SELECT_PARTY);
		}
		// 決定
		else if (userId == -1000)
		{
			// selectID is the character the list UI holds as selected when the user confirms.
			int characterID = (mainParts as CUIMMPartySelectCharacter).selectID;
			CPartyData partyData = CGameData.GetPartyData(selectParty);
			if (partyData == null)
			{
				Global.Assert(false);
				TransitionsState((int)STATE.SELECT_PARTY);
				return;
			}

			// 上書き用
			for (int i = 0; i < 3; i++)
			{
				// Only the loop pass for the chosen slot does work; the other passes of the three
				// are skipped.
				if (i != (int)selectMember)
				{
					continue;
				}

				// 入れ替えなら解除
				for (int j = 0; j < 3; j++)
				{
					// If the chosen character is already in slot j, that slot takes the old member
					// of slot i, making a swap; for example, party [5,7,9], slot 0, pick 9 gives
					// slot 2 = 5, then slot 0 = 9, so [9,7,5].
					if (characterID == partyData.GetMember((CPartyData.MEMBER)j))
					{
						partyData.SetMember(partyData.GetMember((CPartyData.MEMBER)i),
											(CPartyData.MEMBER)j);
						break;
					}
				}

				// 記録
				partyData.SetMember((byte)characterID,
									(CPartyData.MEMBER)i);
			}
			// Clearing isSelected and going back rebuilds the party UI from the changed data.
			isSelected = false;
			TransitionsState((int)STATE.SELECT_PARTY);
		}
	}

	private void CreateSelectEquipment()
	{
		// Same layout as the character screen, with the equipment list and its own caption.
		CSingleton<CMainMenuManager>.Instance.ChangeMainPlayerInfoAnimation(false);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);

		// パーティー選択UI
		CUIMMPartySelectEquipment.Description	param = new CUIMMPartySelectEquipment.Description(selectParty,
																				selectMember,
																				selectEquipment);
		CUIMMPartySelectEquipment selectEquip = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT) as CUIMMPartySelectEquipment;
		selectEquip.Create(param);
		mainParts = selectEquip;
		mainParts.callbackOnClickFunc = OnClickSelectEquipment;

		// ヘッダー基盤
		GameObject mainHeaderPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject mainHeaderObject = CSingleton<CInstanceManager>.Instance.Instantiate(mainHeaderPrefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(mainHeaderObject);
		// ヘッダー
		CUIMainHeader.Description descMainHeader = new CUIMainHeader.Description("05_caption_02").
													AddReturn(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT, -1).
													SetPosition(new Vector3(0f, 746f, 0f));
		mainHeader = mainHeaderObject.GetComponent<CUIMainHeader>();
		mainHeader.Create(descMainHeader);

		mainParts.uiPartsList.Add(mainHeaderObject);
	}

	/// <summary>
	/// On confirm, puts the chosen item into the selected member's slot and saves that character,
	/// then removes the same item from every other character's PARTNER_CHARA slot and saves each
	/// changed character.
	/// </summary>
	private void OnClickSelectEquipment(int userId)
	{
		if (TutorialOnClick(userId))
		{
			return;
		}

		// まだ演出中
		if (CUIScreenMask.IsActive())
		{
			return;
		}

		// キャンセル
		if (userId == -1)
		{
			isSelected = false;
			TransitionsState((int)STATE.SELECT_PARTY);
		}
		// 決定
		else if (userId == -1000)
		{
			// selectID is ulong because equipment is identified by container ID, and NO_ITEM marks
			// an empty slot.
			ulong itemID = (mainParts as CUIMMPartySelectEquipment).selectID;
			CPartyData partyData = CGameData.GetPartyData(selectParty);
			if (partyData == null)
			{
				Global.Assert(false);
				TransitionsState((int)STATE.SELECT_PARTY);
				return;
			}
			// The character is looked up from the party slot, so the change applies to whoever is
			// in that slot now.
			int characterID = partyData.GetMember(selectMember);
			if (CGameData.IsCharacterIDValid(characterID) == false)
			{
				Global.Assert(false);
				TransitionsState((int)STATE.SELECT_PARTY);
				return;
			}
			CCharacterData characterData = CGameData.GetCharacterData(characterID);
			if (characterData == null)
			{
				Global.Assert(false);
				return;
			}
			characterData.SetEquipmentContainerID(itemID, selectEquipment);
			isSelected = false;
			CGameData.SaveGameData<CCharacterData>(characterData, CGameData.SAVE_DATA_TYPE.PARTY_EQUIPMENT, characterData.GetCharacterID());


			// Index characterID is skipped because its slot was just set; for example, if item 42
			// was in character 2's PARTNER_CHARA slot and is given to character 1, character 2's
			// slot becomes NO_ITEM.
			for (int i = 0, max = CGameData.GetCharacterDataNum(); i < max; ++i)
			{
				if (characterID == i)
				{
					continue;
				}

				CCharacterData characterDataA = CGameData.GetCharacterData(i);
				if (itemID == characterDataA.GetEquipmentContainerID(CCharacterData.EQUIPMENT.PARTNER_CHARA))
				{
					characterDataA.SetEquipmentContainerID(define.NO_ITEM, CCharacterData.EQUIPMENT.PARTNER_CHARA);
					// The cleared data is also written back into CValiableDataMgr.CHARACTER.LIST
					// at the same index before it is saved.
					CValiableDataMgr.CHARACTER.LIST[i] = characterDataA;
					CGameData.SaveGameData<CCharacterData>(characterDataA, CGameData.SAVE_DATA_TYPE.PARTY_EQUIPMENT, characterDataA.GetCharacterID());
				}
			}

			TransitionsState((int)STATE.SELECT_PARTY);
		}
	}

	// パーティーへの変更をサーバーに送る。
	private void SendServer()
	{
		// A send that is already in progress makes this call return; the error dialog's retry runs
		// only after the failure callback, when the state is no longer WAIT.
		if (serverState == SERVER_STATE.WAIT)
		{
			// 通信中はだめ。
			return;
		}

		// 通信データ用意
		S_SEND_UPDATE_PARTY_DATA send_data = new S_SEND_UPDATE_PARTY_DATA();
		// The current party ID and all four parties' members are sent as parallel byte arrays,
		// indexed by party number.
		send_data.UPDATE_PARTY_ALL_CURRENT_PARTY_ID = CGameData.GetPlayerData().GetPartyID();
		send_data.UPDATE_PARTY_ALL_PARTY_ID			= new byte[NUM_OLD_PARTY];
		send_data.UPDATE_PARTY_ALL_CHARACTER_0		= new byte[NUM_OLD_PARTY];
		send_data.UPDATE_PARTY_ALL_CHARACTER_1		= new byte[NUM_OLD_PARTY];
		send_data.UPDATE_PARTY_ALL_CHARACTER_2		= new byte[NUM_OLD_PARTY];

		int count = 0;

		// 1億年たっても 4 ==  NUM_PARTY == NUM_OLD_PARTY
		for (; count < NUM_OLD_PARTY; ++count)
		{
			send_data.UPDATE_PARTY_ALL_PARTY_ID[count]		= CGameData.GetPartyData(count).GetPartyID();
			send_data.UPDATE_PARTY_ALL_CHARACTER_0[count]	= CGameData.GetPartyData(count).GetMember(CPartyData.MEMBER.MEMBER_0);
			send_data.UPDATE_PARTY_ALL_CHARACTER_1[count]	= CGameData.GetPartyData(count).GetMember(CPartyData.MEMBER.MEMBER_1);
			send_data.UPDATE_PARTY_ALL_CHARACTER_2[count]	= CGameData.GetPartyData(count).GetMember(CPartyData.MEMBER.MEMBER_2);
		}

		for (; count < NUM_PARTY; ++count)
		{
			send_data.UPDATE_PARTY_ALL_PARTY_ID[count]	    = (byte)count;
			send_data.UPDATE_PARTY_ALL_CHARACTER_0[count]   = 1;
			send_data.UPDATE_PARTY_ALL_CHARACTER_1[count]   = 0;
			send_data.UPDATE_PARTY_ALL_CHARACTER_2[count]   = 0;
		}

		// 所持キャラ数
		int charaNum = 0;
		// Counting and filling use the same JOINED test, so charaCount ends equal to the array
		// length.
		for (int i = 0; i < CGameData.GetCharacterDataNum(); ++i)
		{
			if (CGameData.GetCharacterData(i).GetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED))
			{
				charaNum++;
			}
		}

		send_data.UPDATE_PARTY_ALL_CHARACTER_ID = new byte[charaNum];
		send_data.UPDATE_PARTY_ALL_WEAPON       = new string[charaNum];
		send_data.UPDATE_PARTY_ALL_PROTECTOR    = new string[charaNum];
		send_data.UPDATE_PARTY_ALL_ACCESSORY    = new string[charaNum];

		for (int i = 0, charaCount = 0; i < CGameData.GetCharacterDataNum(); ++i)
		{
			if (CGameData.GetCharacterData(i).GetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED))
			{
				send_data.UPDATE_PARTY_ALL_CHARACTER_ID[charaCount]	= CGameData.GetCharacterData(i).GetCharacterID();
				// Equipment IDs are sent as decimal strings, one per joined character, in
				// character-index order.
				send_data.UPDATE_PARTY_ALL_WEAPON[charaCount]       = CGameData.GetCharacterData(i).GetEquipmentContainerID(CCharacterData.EQUIPMENT.WEAPON).ToString();
				send_data.UPDATE_PARTY_ALL_PROTECTOR[charaCount]    = CGameData.GetCharacterData(i).GetEquipmentContainerID(CCharacterData.EQUIPMENT.PROTECTOR).ToString();
				send_data.UPDATE_PARTY_ALL_ACCESSORY[charaCount]    = CGameData.GetCharacterData(i).GetEquipmentContainerID(CCharacterData.EQUIPMENT.ACCESSORY).ToString();
				charaCount++;
			}
		}

		//送信前処理
		CProtocolMgr.RegCallBack(E_PROTO.UPDATE_PARTY, CB_UPDATE_PARTY_S, CB_UPDATE_PARTY_F);

		//サーバーに命令を送る
		CProtocolMgr.Send(E_PROTO.UPDATE_PARTY, send_data);

		// 選択操作中にする
		CUIScreenMask.SetActive(true);
		// ロード画面よりもタッチ画面を手前に描く。
		CUIScreenMask.SetDepth(200);
		// Fully transparent mask drawn at depth 200: it blocks input until a callback turns it
		// off, and nothing under it changes colour.
		CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0));

		// 通信中
		serverState = SERVER_STATE.WAIT;
	}

	/// <summary>
	/// Unmasks input and records SUCCESS, which the tutorial end check also reads, before moving to
	/// the next scene.
	/// </summary>
	protected bool CB_UPDATE_PARTY_S(E_PROTO _proto, object _param)
	{
		Debug.Log("UPDATE_PARTY:Success");

		// 操作可能に戻す
		CUIScreenMask.SetActive(false);
		serverState = SERVER_STATE.SUCCESS;

		Global.Assert(nextSceneFunc != null);
		nextSceneFunc();

		return true;
	}

	protected bool CB_UPDATE_PARTY_F(E_PROTO _proto, object _param)
	{
		Debug.Log("UPDATE_PARTY:Failure");
		// 操作可能に戻す
		CUIScreenMask.SetActive(false);

		string str = string.Empty;
		// A null parameter means no reply arrived and leads to a retry; a reply with a result code
		// leads to ERROR_CRITICAL.
		if (_param == null)
		{
			// 通信エラー
			str = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
			serverState = SERVER_STATE.ERROR_CONNECTING;
		}
		else
		{
			S_RECV_UPDATE_PARTY_DATA recvData
				= _param as S_RECV_UPDATE_PARTY_DATA;
			str = WebUtil.GetErrorString((int)CSceneManager.SCENE.MM_PARTY, recvData.PROTO_RESULT);
			serverState = SERVER_STATE.ERROR_CRITICAL;
		}

		serverDialogOK.OpenDialog(
			str,
			CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
			0,
			(userID) =>
			{
				// The action runs after the dialog closes, and serverState chooses between
				// resending and restoring the snapshot.
				serverDialogOK.CloseDialog(() =>
				{
					// 接続失敗
					if (serverState == SERVER_STATE.ERROR_CONNECTING)
					{
						SendServer();
					}
					else
					{
						// パーティーを元に戻す
						partySetting.Restore();

						Global.Assert(titleSceneFunc != null);
						// Restore runs before leaving for the title, so the local data matches
						// what was there before this screen was opened.
						titleSceneFunc();
					}
				}, true);
			});

		return true;
	}

	// --------------------------------------------
	// TUTORIAL

	private bool IsTutorial()
	{
		return isTutorial;
	}

	private void CheckTutorial()
	{
		// サーバーから状態の取得
		// ここでいうサーバーからきたデータはこれより前にメイン画面で読み込んでいるはずなのでそれを見る
		eventID = GetEventID();

		// The tutorial is active only for a valid event whose ID is TT01_230.
		isTutorial = m_EventManager.IsValidEventID(eventID) && (eventID == EVENT.ID.TT01_230);
		// 終了タイミングは別で判定する
	}

	// この関数は ゲーム起動時 とにかく Awake前に呼ばれる
	private void TutorialAwake()
	{
		// イベントマネージャの初期化
		m_EventManager = new CEventManager();
		// The event manager is created here on every Awake, before CheckTutorial reads event IDs
		// from it.
		m_EventManager.Init();

		// 起動したらチュートリアルかどうか判定
		CheckTutorial();

		// 立ち上げて最初の一回だけのときに実行する
		if (IsTutorial() && m_EventManager.Check((int)eventID))
		{
			// 開始フラグを立てる
			DBG_Output("チュートリアルのAwakeを開始します");
			// When the event passes Check, it starts, all displays are hidden, and a
			// half-transparent mask blocks input until IsTutorialStart finds the script running.
			m_EventManager.Run((int)eventID, true);

			// 細かい制御
			m_EventManager.SetAllDisp(false);
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
		}
	}

	// この関数は メインメニューから 遷移してくるときに呼ばれるはず。
	private void TutorialCreate()
	{
		// チュートリアルならロードくるくる表示を出しておく
		if (IsTutorial())
		{
			// Shows the loading indicator, which TutorialUpdate clears once the script has
			// started.
			ctrlLoading = CUIRoot2DTop.Instance.GetUILoading();
			ctrlLoading.SetType(CUILoadingController.TYPE.LOADING);

			OperateUI();
			// Clears the weapon slot of character index RORORINA after the snapshot in Create was
			// taken, so Restore brings the old weapon back on a critical error.
			ReleaseEquipment();

			Refresh();
		}
	}

	// この関数は Updateのたび呼びたい。
	private void TutorialUpdate()
	{
		// チュートリアルならロードくるくる表示だけ消しとこ
		if (IsTutorial() && IsTutorialStart())
		{
			// クルクル消しとこー
			if (ctrlLoading != null)
			{
				// From here on, the rest runs only after IsTutorialStart has seen the script
				// start.
				ctrlLoading.SetType(CUILoadingController.TYPE.NONE);
			}
			TutorialExtraControll();

			DBG_Output("チュートリアルのUpdateを呼んでます" + tStep + " CS :" + currentState);
			m_EventManager.Update();

			// 全部のメッセージはココで取る
			if (IsMessageState(tStep))
			{
				CUIScreenMask.SetActive(true);
				// Any release of the left mouse button moves a message step on; -10 equals no
				// playable button ID, so TutorialNextStep simply moves forward.
				if (Input.GetMouseButtonUp(0))
				{
					// その時のクリック情報は使っていない
					TutorialNextStep(-10);
				}
			}

			// ここでチュートリアル終了判定を取る
			if (IsTutorialEnd())
			{
				// 時限的なものを解除して終わる
				RollbackSetting();
				// Ends the tutorial only after the step reaches END and the party upload has
				// succeeded, and first turns the main commands back on.
				m_EventManager.End();
				isTutorial = false;
			}
		}
	}

	// 任意のケースで差し込んでる
	private bool TutorialOnClick(int userId)
	{
		// Returns true to swallow the click: before the start, in every non-playable step, and for
		// any ID other than the one the current step expects.
		if (IsTutorial())
		{
			DBG_Output("チュートリアルのOnClick userId [ " + userId + " ] 開始 " + (isStarted ? "[ 済み ] " : "[ していない ] "));
			if (!isStarted)
			{
				// スタートしてないなら抜ける
				return true;
			}

			switch (tStep)
			{
				case CMMPartyScene.TUTORIAL_STEP.TT01_230_PLAYABLE_01:
					if (userId == define.WEAPON_BUTTON_USER_ID)
					{
						if (CUIScreenMask.IsActive())
						{
							// まだ演出中
							return true;
						}

						m_EventManager.HideArrow();
						// The expected button advances the step and returns false, so the normal
						// handler also runs and opens the sub-screen.
						arrow.Delete();
						arrow = null;
						TutorialNextStep(userId);
						return false;
					}
					break;
				case CMMPartyScene.TUTORIAL_STEP.TT01_230_PLAYABLE_02:
					if (userId == define.NORMAL_WAND_USER_ID)
					{
						if (CUIScreenMask.IsActive())
						{
							// まだ演出中
							return true;
						}

						arrow.Delete();
						arrow = null;
						TutorialNextStep(userId);
						return false;
					}
					break;
				case CMMPartyScene.TUTORIAL_STEP.TT01_230_PLAYABLE_03:
					// Confirm (-1000) in the equipment screen finishes the playable steps and
					// drops the mask so the rest works normally.
					if (userId == -1000)
					{
						arrow.Delete();
						arrow = null;
						TutorialNextStep(userId);
						CUIScreenMask.SetActive(false);
						return false;
					}
					break;
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// If event 0x0B is valid the ID comes from the party trigger check; otherwise the fixed value
	/// 35 is cast to the event ID.
	/// </summary>
	private EVENT.ID GetEventID()
	{
		// P1では0x0B以外は無視する
		return (EVENT.ID)(m_EventManager.IsValidEventID((EVENT.ID)0x0B) ?
		       m_EventManager.Check(EVENT.TRIGGER_TYPE.PARTY) : 35);
	}

	// 生成されるロロナの装備情報を破棄
	private void ReleaseEquipment()
	{
		// Writes NO_ITEM into element WEAPON of the array returned by GetEquipmentContainerID and
		// does not save here; SendServer later reads the slot.
		DBG_Output("今は装備解除します");
		DBG_Output("キャラクター情報「ロロナ」の ID は [ "
				   + (CGameData.GetCharacterData(define.RORORINA) != null
					  ? CGameData.GetCharacterData(define.RORORINA).GetCharacterID().ToString("00")
					  + " ] です\n「ロロナ」の固定情報は"
					  + (CGameData.GetFixedCharacterData(CGameData.GetCharacterData(define.RORORINA).GetCharacterID())
						 != null
						 ? " [ 発見した ] ので「名前」を確認すると [ "
						 + CGameData.GetFixedCharacterData(CGameData.GetCharacterData(define.RORORINA).GetCharacterID()).name
						 + " ] です"
						 : " [ 発見できない ] です")
					  : "null ] です\n"));
		// ステータス情報を直接書き換え
		CGameData.GetCharacterData(define.RORORINA).GetEquipmentContainerID()[define.WEAPON] = define.NO_ITEM;
	}

	// UIのクリックの状態を操作
	private void OperateUI()
	{
		// Turns on the extra disable of the main commands, which RollbackSetting turns off at the
		// tutorial's end.
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(true);
	}

	// 時限的にいじった相互作用を戻す。
	private void RollbackSetting()
	{
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
	}

	// 次のシーン チュートリアルの間だけ使う
	private void TutorialNextStep(int userID = -10)
	{
		// Leaving START also removes the input mask and hides everything but the arrow.
		if (tStep == CMMPartyScene.TUTORIAL_STEP.TT01_230_START)
		{
			CUIScreenMask.SetActive(false);
			m_EventManager.SetHideNotArrow();
		}

		switch (tStep)
		{
			case CMMPartyScene.TUTORIAL_STEP.TT01_230_PLAYABLE_01:
				// A wrong ID decrements first so that the increment below keeps the step; for
				// example, at PLAYABLE_02 (2) with ID 3: 2 to 1, back to 2.
				if (userID != define.WEAPON_BUTTON_USER_ID)
				{
					tStep--;
				}
				break;
			case CMMPartyScene.TUTORIAL_STEP.TT01_230_PLAYABLE_02:
				if (userID != define.NORMAL_WAND_USER_ID)
				{
					tStep--;
				}
				break;
			case CMMPartyScene.TUTORIAL_STEP.TT01_230_PLAYABLE_03:
				if (userID != -1000)
				{
					tStep--;
				}
				break;
			default:
				break;
		}
		// -------------------------

		tStep++;
		// The event script moves on only when entering a non-playable step; for example,
		// PLAYABLE_03 with -1000 becomes MESSAGE_02 (4) and calls NextStep.
		if (IsGoNextStep(tStep))
		{
			m_EventManager.NextStep();
		}
	}

	// チュートリアルの終了判定ここでは解除した装備が決定したかどうかを送信して完了で終了とする
	private bool IsTutorialEnd()
	{
		switch (tType)
		{
			case CMMPartyScene.TUTORIAL_TYPE.TT01_230:
				// Reaching END alone is not enough: the upload must also have returned SUCCESS.
				return (tStep >= CMMPartyScene.TUTORIAL_STEP.TT01_230_END) && (serverState == SERVER_STATE.SUCCESS);
		}

		// 想定外のタイプは終了扱い
		return true;
	}

	private void SetEquipmentIDs()
	{
		// Decodes the tutorial weapon button's user ID into the party, member and equipment
		// selection, as a real click on it would.
		selectParty = CUIMMPartySelectParty.GetPartyIDUserID(define.WEAPON_BUTTON_USER_ID);
		CUIMMPartySelectParty.GetMemberIDEquipmentIDUserID(define.WEAPON_BUTTON_USER_ID, out selectMember, out selectEquipment);
	}

	// 次のシーンに行くか
	private bool IsGoNextStep(CMMPartyScene.TUTORIAL_STEP step)
	{
		// スクリプトバトルに行くかどうかだけ分かればいい
		return !(step == CMMPartyScene.TUTORIAL_STEP.TT01_230_PLAYABLE_01
				 || step == CMMPartyScene.TUTORIAL_STEP.TT01_230_PLAYABLE_02
				 || step == CMMPartyScene.TUTORIAL_STEP.TT01_230_PLAYABLE_03);
	}

	// メッセージを表示している状態か どのステップでメッセージを表示させるか
	private bool IsMessageState(CMMPartyScene.TUTORIAL_STEP step)
	{
		// START shares value 0 with MESSAGE_01, so the first message step is covered too.
		return (step == CMMPartyScene.TUTORIAL_STEP.TT01_230_START)
			   || (step == CMMPartyScene.TUTORIAL_STEP.TT01_230_MESSAGE_02)
			   || (step == CMMPartyScene.TUTORIAL_STEP.TT01_230_MESSAGE_03);
	}

	// チュートリアルシーンが始まっているか
	private bool IsTutorialStart()
	{
		if (!IsTutorial())
		{
			isStarted = false;
			return false;
		}

		// だれかがフラグ上げない限り
		if (isStarted)
		{
			// Once set, the flag stays true until IsTutorial turns false.
			return isStarted;
		}

		// フラグ上げる
		if (m_EventManager.IsActiveScript())
		{
			// スクリプトが始まったからボタンを活性化
			m_EventManager.SetAllDisp(true);
			// だし囲いを消す
			if (eventID == EVENT.ID.TT01_310)
			{
				m_EventManager.HideArrow();
			}

			isStarted = true;
		}

		return isStarted;
	}

	// 矢印表示系
	private void TutorialExtraControll()
	{
		// パーティー選択の表示を消す
		if (tType == TUTORIAL_TYPE.TT01_230)
		{
			// Hides the party-selection object and scrolls the party window back to 0 on each
			// frame of this tutorial type.
			GameObject selectParty = GameObject.Find("SelectParty(Clone)");
			if (selectParty != null)
			{
				selectParty.SetActive(false);
			}
			// ファボとったあとスクロールされてると分かりずらいと思うので
			GameObject partyBack = GameObject.Find("ListRootH_Panel(Clone)/Window");
			if (partyBack != null)
			{
				GameObject scrollbarObj = partyBack.transform.Find("Scrollbar").gameObject;
				UIScrollBar scroll = scrollbarObj.GetComponent("UIScrollBar") as UIScrollBar;
				scroll.value = 0;
			}
		}

		// 指定させる
		if ((tStep == TUTORIAL_STEP.TT01_230_START) || (tStep == TUTORIAL_STEP.TT01_230_PLAYABLE_01))
		{
			m_EventManager.HideArrow();
			// The arrow is rebuilt only when none exists or it is inactive; if the target is
			// missing, an existing arrow is turned off.
			if (arrow == null || !arrow.Active)
			{
				// 配置対象をよく分かっていないのでターゲットで決めないです
				GameObject obj = GameObject.Find("ListRootH_Panel(Clone)/DragPanel");
				if (obj != null)
				{
					// 矢印位置を指定する
					arrow = new TUTORIAL_COUNT.CLimitList.CArrow(Vector2.zero, EVENT.SPECIAL.ARROW_U, null, true);
					// The offset is relative to the target object, so the arrow follows the list
					// panel.
					arrow.SetRelativePoint(new Vector2(-187, 190), obj);
				}
				else if (arrow != null)
				{
					arrow.Active = false;
				}
			}
		}
		else if (tStep == TUTORIAL_STEP.TT01_230_PLAYABLE_02)
		{
			// リストの要素を指す
			if (arrow == null || !arrow.Active)
			{
				GameObject obj = GameObject.Find("ListRoot_Page(Clone)/ListElement(Clone)");
				if (obj != null)
				{
					// 矢印位置を指定する
					arrow = new TUTORIAL_COUNT.CLimitList.CArrow(Vector2.zero, EVENT.SPECIAL.ARROW_L, null, true);
					arrow.SetRelativePoint(new Vector2(170, 0), obj);
				}
				else if (arrow != null)
				{
					arrow.Active = false;
				}
			}

			// 指定しないボタンの操作を止める
			GameObject back = GameObject.Find("SelectList(Clone)");
			if (back != null)
			{
				// In the equipment list, every MenuButton child whose base sprite has that name
				// loses its collider, so only the intended item can be clicked.
				for (int i = 0; i < back.transform.childCount; i++)
				{
					GameObject child = back.transform.GetChild(i).gameObject;
					if (child.name == "MenuButton(Clone)")
					{
						GameObject sprBase = child.transform.FindChild("SprBase").gameObject;
						UISprite sprite = sprBase.GetComponent("UISprite") as UISprite;
						if (sprite.spriteName == "90_btn_list_hyouji_0")
						{
							// ボタンのアクティブを消す
							BoxCollider collider = child.GetComponent("BoxCollider") as BoxCollider;
							collider.enabled = false;
						}
					}
				}
			}
		}
		else if (tStep == TUTORIAL_STEP.TT01_230_PLAYABLE_03)
		{
			// 装備選択画面の決定ボタンを指す
			if (arrow == null || !arrow.Active)
			{
				GameObject obj = GameObject.Find("SelectEquipment(Clone)");
				if (obj != null)
				{
					// 矢印位置を指定する
					arrow = new TUTORIAL_COUNT.CLimitList.CArrow(Vector2.zero, EVENT.SPECIAL.ARROW_D, null, true);
					arrow.SetRelativePoint(new Vector2(359, -708), obj);
				}
				else if (arrow != null)
				{
					arrow.Active = false;
				}
			}
		}
		else if (arrow != null)
		{
			//　矢印を消す。
			arrow.Delete();
		}
	}

	// DBGを一括して消したい
	private void DBG_Output(System.Object message)
	{
	}

	// --------------------------------------------
	// 状態設定

	private enum TUTORIAL_TYPE
	{
		TT01_230 = 0
	}

	/// <summary>
	/// The numeric order is used by tStep++ and tStep-- and by the &gt;= END check, so new steps
	/// must keep it.
	/// </summary>
	private enum TUTORIAL_STEP
	{
		TT01_230_START = 0,
		TT01_230_MESSAGE_01 = TT01_230_START,

		TT01_230_PLAYABLE_01,
		TT01_230_PLAYABLE_02,
		TT01_230_PLAYABLE_03,

		TT01_230_MESSAGE_02,
		TT01_230_MESSAGE_03,

		TT01_230_END
	}

	// --------------------------------------------
	// 変数

	private CUILoadingController ctrlLoading = null;
	private CEventManager m_EventManager = null;

	// チュートリアルかどうか。
	private CMMPartyScene.TUTORIAL_TYPE tType;
	/// <summary>
	/// Default value 0 is START, and tType defaults to TT01_230, the only type IsTutorialEnd
	/// checks.
	/// </summary>
	private CMMPartyScene.TUTORIAL_STEP tStep;
	private TUTORIAL_COUNT.CLimitList.CArrow arrow = null;

	private bool isTutorial = false;
	private EVENT.ID eventID = EVENT.ID.INVALID;
	/// <summary>
	/// Cached by IsTutorialStart; TutorialOnClick swallows every click while it is false.
	/// </summary>
	private bool isStarted = false;

	// --------------------------------------------
	// 内部クラス

	// パーティー設定の退避用。
	private class CPartySetting
	{
		private byte currentPartyID;
		/// <summary>
		/// One member array for each of the NUM_PARTY parties, and one equipment array for each
		/// joined character in index order.
		/// </summary>
		private byte[][] partyMember = new byte[NUM_PARTY][];
		private List<ulong[]> characterEquipment = new List<ulong[]>();

		public CPartySetting()
		{
		}

		// 現在のパーティーを退避する。
		public void Store()
		{
			// パーティー
			currentPartyID = CGameData.GetPlayerData().GetPartyID();
			for (int i = 0; i < NUM_PARTY; i++)
			{
				// Cloning keeps the snapshot apart from the arrays that later edits write into.
				partyMember[i] = (byte[])CGameData.GetPartyData(i).GetMember().Clone();
			}

			// 装備
			characterEquipment.Clear();
			for (int i = 0; i < CGameData.GetCharacterDataNum(); i++)
			{
				if (CGameData.GetCharacterData(i).GetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED))
				{
					// Only joined characters are stored, so the list index is the character's
					// position among the joined characters.
					characterEquipment.Add((ulong[])CGameData.GetCharacterData(i).GetEquipmentContainerID().Clone());
				}
			}
		}

		// 退避先の情報に戻す。
		public void Restore()
		{
			// パーティー
			CGameData.GetPlayerData().SetPartyID(currentPartyID);
			for (int i = 0; i < NUM_PARTY; i++)
			{
				// Each party's member array is written back by party index, together with the
				// current party ID.
				CGameData.GetPartyData(i).SetMember(partyMember[i]);
			}

			// 装備
			int charaCount = 0;
			for (int i = 0; i < CGameData.GetCharacterDataNum(); i++)
			{
				if (CGameData.GetCharacterData(i).GetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED))
				{
					// The counter walks the same JOINED filter as Store, so this is correct only
					// if the set of joined characters has not changed since Store.
					CGameData.GetCharacterData(i).SetEquipmentContainerID(characterEquipment[charaCount++]);
				}
			}
		}
	}
}
