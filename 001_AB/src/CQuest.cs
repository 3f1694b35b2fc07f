/*
 * Plays one quest as a per-frame phase machine: Update runs one step of the current PHASE, then
 * refreshes the camera, creatures, gates, cards and damage numbers. Setup goes through phases for
 * the map, staggered asset loaders, creatures, UI and an optional opening event. Each turn then
 * runs card choice, destination tap, a step-by-step move that fights monsters on its path, the
 * stop panel's effect, each monster's move or attack, and turn-end updates. Tap callbacks act only
 * in the waiting phases; FinishQuest records rewards and party state, SendQuestResult posts
 * QUEST_CLEAR or QUEST_INTERRUPT, and the reply loads the result scene or shows an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//! クエストシーン
//! マップ・プレイヤー・モンスター・ゲート・カードを作り、ターンを進め、終了時にサーバーへ結果を送る
public class CQuest : MonoBehaviour
{
	//! カメラ
	public const float CAMERA_ROTATION_X	= 40.0f;		//!< カメラ回転 X
	public const float CAMERA_ROTATION_Y	= 45.0f;		//!< カメラ回転 Y
	public const float CAMERA_DISTANCE		= 100.0f;		//!< カメラとマップの距離
	public const float DEFAULT_CAMERA_SIZE	= 3.5f;			//!< 通常時のカメラサイズ

	//! 手札
	public const int NUM_MOVE_HAND_CARD		= 3;			//!< 移動カードの手札枚数（固定データで上書き）
	public const int NUM_SKILL_HAND_CARD	= 4;			//!< スキルカードの手札枚数
	public const int NUM_ITEM_HAND_CARD		= 5;			//!< アイテムカードの手札枚数

	//! 演出
	const int MOVE_STEP_FRAME				= 6;			//!< 1マス移動にかけるフレーム数
	/// <summary>
	/// Each blow in UpdateBattle waits on this converted count; a full exchange is two blows.
	/// </summary>
	const int BATTLE_FRAME					= 20;			//!< 1回の攻撃にかけるフレーム数

	//! フェーズ
	private enum PHASE
	{
		/// <summary>
		/// OnDestroy compares phases by their order, so the loader cleanup depends on
		/// LOAD_MODEL_START staying before the wait phases; new phases must keep that order.
		/// </summary>
		INITIALIZE = 0,					//!< 初期化
		INITIALIZE_MAP_WAIT,			//!< マップ初期化終了待ち
		LOAD_MODEL_START,				//!< モデル読み込み開始
		LOAD_CHARACTER_WAIT,			//!< キャラクター読み込み終了待ち
		LOAD_WEAPON_WAIT,				//!< 武器読み込み終了待ち
		LOAD_MONSTER_WAIT,				//!< モンスター読み込み終了待ち
		LOAD_CARD_WAIT,					//!< カード読み込み終了待ち
		INITIALIZE_CREATURE,			//!< 登場体初期化
		INITIALIZE_UI,					//!< UI 初期化
		INITIALIZE_EVENT,				//!< イベント初期化

		EVENT_WAIT,						//!< イベント終了待ち

		TURN_START,						//!< ターン開始
		SELECT_CARD,					//!< カード選択
		SELECT_DESTINATION,				//!< 移動先選択
		MOVE,							//!< 移動
		BATTLE,							//!< 戦闘
		PANEL_EVENT,					//!< 停止マスの効果
		MONSTER_TURN,					//!< モンスターの行動
		TURN_END,						//!< ターン終了

		END_START,						//!< 終了処理開始
		END_CONNECTING,					//!< 終了通信中
		END_FINISH,						//!< 終了

		ERROR,							//!< エラー
	}

	//! 行動後の戻り先
	private enum AFTER_BATTLE
	{
		PLAYER_MOVE,					//!< プレイヤーの移動後
		MONSTER_MOVE,					//!< モンスターの移動後
	}

	//! 状態
	PHASE phase = PHASE.INITIALIZE;
	/// <summary>
	/// Frame counter shared by MOVE and BATTLE; OnClickPanel and StartBattle zero it before
	/// entering those phases.
	/// </summary>
	int phaseCounter;

	//! クエスト情報
	int questID;
	bool isExtended;
	/// <summary>
	/// Night follows extended mode and is passed to battle info, monster movement and creature
	/// updates.
	/// </summary>
	bool isNight;
	CFixedQuestData fixedQuestData;

	//! マップ
	CQuestMap questMap;
	GameObject panelRoot;
	/// <summary>
	/// Keyed by GetPanelKey; NO_ENTRY cells get no panel, so lookups for them fail.
	/// </summary>
	Dictionary<int, GameObject> dictionaryPanel = new Dictionary<int, GameObject>();
	List<CQuestGate> listGate = new List<CQuestGate>();

	//! 登場体
	CQuestPlayer player;
	List<CQuestMonster> listMonster = new List<CQuestMonster>();

	//! カード
	CQuestCardManager[] arrayCardManager = new CQuestCardManager[(int)CQuestCard.TYPE.NUM];
	/// <summary>
	/// The card type whose hand is shown; it indexes arrayCardManager and the tab states.
	/// </summary>
	CQuestCard.TYPE activeCardType = CQuestCard.TYPE.MOVE;

	//! UI
	CUIQuestCommand questCommand;
	CQuestNumberManager numberManager;
	GameObject creatureUIRoot;
	/// <summary>
	/// Set by ShowPanelInformation and cleared only when OnClickCommand closes the CONFIRM_PANEL
	/// window.
	/// </summary>
	bool isPanelInformationOpening;

	//! カメラ
	Vector3 cameraOffset;
	CMoveCamera moveCamera;
	CQuestInertiaScroll inertiaScroll;

	//! イベント
	CEventManager eventManager;

	//! 移動
	List<CQuestPath> listCandidatePath = new List<CQuestPath>();
	/// <summary>
	/// Chosen candidate path; element 0 is the starting panel, so moveOrder starts at 1.
	/// </summary>
	CQuestPath movePath;
	int moveOrder;

	//! 戦闘
	CQuestMonster battleMonster;
	bool isPlayerAttacking;
	/// <summary>
	/// Decides where UpdateBattle goes after a fight: PANEL_EVENT for a player move, MONSTER_TURN
	/// to continue the monster loop.
	/// </summary>
	AFTER_BATTLE afterBattle;
	CBattleInfo battleInfo = new CBattleInfo();
	/// <summary>
	/// Next listMonster index to process; kept across frames so the monster turn resumes after a
	/// battle.
	/// </summary>
	int monsterTurnIndex;

	//! 成績
	int turn;
	int maxTurn;
	int numDefeatedMonster;
	int numDefeatedTargetMonster;
	int numGatheredTargetItem;
	/// <summary>
	/// These flags and counters feed IsQuestCleared and the sub-quest checks in FinishQuest.
	/// </summary>
	bool isGoalReached;
	bool isDamaged;
	bool isSkillUsed;
	bool isItemUsed;
	/// <summary>
	/// IDs of defeated monsters and panel keys of opened boxes, sent as they are in QUEST_CLEAR.
	/// </summary>
	List<ushort> listDefeatedMonster = new List<ushort>();
	List<ushort> listGotTreasureBox = new List<ushort>();
	/// <summary>
	/// Counts every opened box, hidden ones included; GET_ALL_TREASURE needs it above zero.
	/// </summary>
	int numTreasureBox;

	//! 通信
	CUIUtl.CUIMsgDialogOK serverDialogOK = new CUIUtl.CUIMsgDialogOK();

	//==================================================================
	// シーン間で使う共通処理
	//==================================================================

	//! @brief パネル位置座標の取得
	public static Vector3 GetPanelPosition(int nX, int nZ)
	{
		return CQuestMap.GetPanelPosition(nX, nZ);
	}

	//! @brief パネル位置座標の取得
	public static Vector3 GetPanelPosition(SVectorI2 location)
	{
		return CQuestMap.GetPanelPosition(location);
	}

	//! @brief 向きからモデルの Y 回転を求める（マップの +Z が上）
	public static float GetModelRotation(DIRECTION direction)
	{
		// Model Y rotation with +Z as up: up 0, right 90, down 180, left 270; any other value
		// warns and faces down.
		switch (direction)
		{
		case DIRECTION.DIRECTION_UP:	return 0.0f;
		case DIRECTION.DIRECTION_RIGHT:	return 90.0f;
		case DIRECTION.DIRECTION_DOWN:	return 180.0f;
		case DIRECTION.DIRECTION_LEFT:	return 270.0f;
		default:
			Global.Warn();
			return 180.0f;
		}
	}

	//! @brief 3D空間の座標をメインカメラで2D空間に射影する
	public static Vector3 ConvertWorldToScreenPosition(Vector3 worldPos)
	{
		// Converts a world point to screen units centered on the screen and scaled by the screen
		// height: a viewport point of (0.75, 0.5) with ScreenSize.y 640 and aspect 1.5 gives x =
		// 0.25 × 640 × 1.5 = 240 and y = 0.
		Camera camera = Camera.main;
		Vector3 pos = camera.WorldToViewportPoint(worldPos);
		pos.x -= 0.5f;
		pos.y -= 0.5f;
		pos.x *= Global.ScreenSize.y * camera.aspect;
		pos.y *= Global.ScreenSize.y;
		return pos;
	}

	//! @brief クリア条件の対象画像を設定する
	public static void SetQuestConditionTargetStill(CFixedQuestData fixedQuestData, UITexture targetTexture, UISprite targetSprite, bool isExtendedQuestMode)
	{
		// Both images start hidden so only the one picked below shows; DEFEAT and GATHER stay
		// hidden when their target has no fixed data.
		targetTexture.gameObject.SetActive(false);
		targetSprite.gameObject.SetActive(false);

		switch (fixedQuestData.condition)
		{
		case CFixedQuestData.CLEAR_CONDITION.DEFEAT:
			{
				CFixedMonsterData fixedMonsterData = CGameData.GetFixedMonsterData(fixedQuestData.GetConditionTargetID(isExtendedQuestMode));
				if (fixedMonsterData != null)
				{
					targetTexture.gameObject.SetActive(true);
					CSingleton<CUIMonsterStlManager>.Instance.SetupTexture(targetTexture, fixedMonsterData.modelID);
				}
			}
			break;
		case CFixedQuestData.CLEAR_CONDITION.GATHER:
			{
				CFixedItemData fixedItemData = CGameData.GetFixedItemData(fixedQuestData.GetConditionTargetID(isExtendedQuestMode));
				if (fixedItemData != null)
				{
					targetTexture.gameObject.SetActive(true);
					CSingleton<CUIItemStlManager>.Instance.SetupTexture(targetTexture, fixedItemData.stillID);
				}
			}
			break;
		case CFixedQuestData.CLEAR_CONDITION.REACH:
		case CFixedQuestData.CLEAR_CONDITION.CIRCULATE:
			targetSprite.gameObject.SetActive(true);
			targetSprite.spriteName = "04_icon_quest_target_128_goal";
			break;
		case CFixedQuestData.CLEAR_CONDITION.FLAG:
			targetSprite.gameObject.SetActive(true);
			targetSprite.spriteName = "04_icon_quest_target_128_flag";
			break;
		case CFixedQuestData.CLEAR_CONDITION.OCCUPY:
			targetSprite.gameObject.SetActive(true);
			targetSprite.spriteName = "04_icon_quest_target_128_jintori";
			break;
		case CFixedQuestData.CLEAR_CONDITION.FLAG2:
			targetSprite.gameObject.SetActive(true);
			targetSprite.spriteName = "04_icon_quest_target_128_soudatsu";
			break;
		case CFixedQuestData.CLEAR_CONDITION.ANNIHILATE:
			targetSprite.gameObject.SetActive(true);
			targetSprite.spriteName = "04_icon_quest_target_128_toubatsu";
			break;
		case CFixedQuestData.CLEAR_CONDITION.HUNT:
		case CFixedQuestData.CLEAR_CONDITION.REQUEST:
		case CFixedQuestData.CLEAR_CONDITION.REQUEST2:
			targetSprite.gameObject.SetActive(true);
			targetSprite.spriteName = "04_icon_quest_target_128_toubatsu2";
			break;
		// An unlisted condition asserts and leaves both images hidden.
		default:
			Global.Assert(false);
			break;
		}
	}

	//==================================================================
	// イベントから呼ばれる処理
	//==================================================================

	//! @brief マス情報ウィンドウを表示する
	public void ShowPanelInformation(CFixedMapData.MAP_PART_TYPE mapPartType)
	{
		// Finds the first panel of the given type in row-major order; the inner break sets panel,
		// and the outer loop condition then ends the scan. Without a match, panelRoot anchors the
		// window.
		GameObject panel = null;
		for (int nZ = 0; nZ < CFixedMapData.NUM_MAP_PARTS_Y && panel == null; ++nZ)
		{
			for (int nX = 0; nX < CFixedMapData.NUM_MAP_PARTS_X; ++nX)
			{
				if (questMap.GetMapPartType(nX, nZ) == mapPartType && dictionaryPanel.TryGetValue(GetPanelKey(nX, nZ), out panel))
				{
					break;
				}
			}
		}
		if (panel == null)
		{
			panel = panelRoot;
		}
		questCommand.UpdateConfirmPanelInformation(panel, mapPartType, false);
		questCommand.SetActive(CUIQuestCommand.MENU.CONFIRM_PANEL, true);
		questCommand.SetAnimation(CUIQuestCommand.MENU.CONFIRM_PANEL, true);
		// Stays true until OnClickCommand closes CONFIRM_PANEL; callers poll it through
		// IsPanelInformationOpening.
		isPanelInformationOpening = true;
	}

	//! @brief マス情報ウィンドウを表示中か
	public bool IsPanelInformationOpening()
	{
		return isPanelInformationOpening;
	}

	//==================================================================
	// 初期化
	//==================================================================

	void Start()
	{
		phase = PHASE.INITIALIZE;
	}

	/// <summary>
	/// Each frame runs at most one phase step, then UpdateView draws whatever the phase; UpdateView
	/// does nothing until the player exists.
	/// </summary>
	void Update()
	{
		switch (phase)
		{
		case PHASE.INITIALIZE:
			Initialize();
			break;

		case PHASE.INITIALIZE_MAP_WAIT:
			// SyncInitialize returns true while the map is still preparing.
			if (!questMap.SyncInitialize())
			{
				phase = PHASE.LOAD_MODEL_START;
			}
			break;

		case PHASE.LOAD_MODEL_START:
			StartLoadingModel();
			phase = PHASE.LOAD_CHARACTER_WAIT;
			break;
		case PHASE.LOAD_CHARACTER_WAIT:
			// Each loader's Load returns true while still loading, so false moves on to the next
			// wait phase.
			if (!CCharacterModelLoader.Load())
			{
				phase = PHASE.LOAD_WEAPON_WAIT;
			}
			break;
		case PHASE.LOAD_WEAPON_WAIT:
			if (!CWeaponModelLoader.Load())
			{
				phase = PHASE.LOAD_MONSTER_WAIT;
			}
			break;
		case PHASE.LOAD_MONSTER_WAIT:
			// With &&, the monster image loader is polled only once the model loader has finished.
			if (!CMonsterModelLoader.Load() && !CUIMonsterStlLLoader.Load())
			{
				phase = PHASE.LOAD_CARD_WAIT;
			}
			break;
		case PHASE.LOAD_CARD_WAIT:
			// The same holds for cards: the skill card loader is polled only after
			// CMoveCardLoader.Cache has returned false.
			if (!CMoveCardLoader.Cache() && !CSkillCardLoader.Load())
			{
				phase = PHASE.INITIALIZE_CREATURE;
			}
			break;

		case PHASE.INITIALIZE_CREATURE:
			InitializeCreature();
			phase = PHASE.INITIALIZE_UI;
			break;

		case PHASE.INITIALIZE_UI:
			InitializeUI();
			phase = PHASE.INITIALIZE_EVENT;
			break;

		case PHASE.INITIALIZE_EVENT:
			// 固定データの BGM 番号はクエスト曲の並び（QUEST00 から）
			CSoundManager.Instance.PlayBGM((BGM_ID)Global.Range((int)BGM_ID.QUEST00 + fixedQuestData.bgmNo, (int)BGM_ID.QUEST00, (int)BGM_ID.QUEST_BOSS_MERURU), 0.3f, 0.0f);
			CFade.Instance.StartFade(Color.black, true, 0.3f);
			eventManager = new CEventManager();
			eventManager.Init();
			eventManager.SetQuest(this);
			{
				// An event bound to the quest start runs before the first turn; EVENT_WAIT polls
				// it until it ends.
				int eventID = eventManager.Check(EVENT.TRIGGER_TYPE.QUEST);
				// 0 以下はイベントなし
				if (eventID > 0)
				{
					eventManager.Run(eventID, false);
					phase = PHASE.EVENT_WAIT;
				}
				else
				{
					phase = PHASE.TURN_START;
				}
			}
			break;

		case PHASE.EVENT_WAIT:
			if (!eventManager.Update())
			{
				phase = PHASE.TURN_START;
			}
			break;

		case PHASE.TURN_START:
			StartTurn();
			break;

		case PHASE.SELECT_CARD:
		case PHASE.SELECT_DESTINATION:
			// タップ待ち（OnClickCard / OnClickPanel / OnClickCommand）
			break;

		case PHASE.MOVE:
			UpdateMove();
			break;

		case PHASE.BATTLE:
			UpdateBattle();
			break;

		case PHASE.PANEL_EVENT:
			// The panel effect and FinishPlayerAction run in the same frame; FinishPlayerAction
			// returns early when the effect's damage already ended the quest.
			ExecutePanelEvent(player.GetLocation());
			FinishPlayerAction();
			break;

		case PHASE.MONSTER_TURN:
			UpdateMonsterTurn();
			break;

		case PHASE.TURN_END:
			EndTurn();
			break;

		case PHASE.END_START:
			// The result is sent once, then END_CONNECTING waits for the callbacks; a failure
			// without a server result sets END_START again to resend.
			SendQuestResult();
			phase = PHASE.END_CONNECTING;
			break;

		case PHASE.END_CONNECTING:
		case PHASE.END_FINISH:
		case PHASE.ERROR:
			break;
		}

		UpdateView();
	}

	//! @brief クエストデータを読み込み、マップの初期化を始める
	void Initialize()
	{
		// Without an initialized system or quest data the scene stops in ERROR, where Update does
		// nothing more.
		if (!CSystem.IsInitialized())
		{
			Global.Assert(false);
			phase = PHASE.ERROR;
			return;
		}

		questID = CGameData.GetActiveQuestID();
		isExtended = CGameData.IsExtendedQuestMode();
		isNight = isExtended;
		fixedQuestData = CGameData.GetFixedQuestData(questID);
		if (fixedQuestData == null)
		{
			Global.Assert(false);
			phase = PHASE.ERROR;
			return;
		}

		// Volatile quest data is cleared before play so booty and counters build up from zero.
		CGameData.ClearQuestVolatileData();
		CMessageManager.Load(MSG_DATA_TYPE.QUEST);

		turn = 1;
		// A limit of 0 means no turn limit for EndTurn, FinishQuest and the REMAIN_TURN sub-quest.
		maxTurn = fixedQuestData.GetTurn(isExtended);

		// カメラ（CQuestInertiaScroll と同じ向き・距離）
		float rotationX = CAMERA_ROTATION_X * Mathf.Deg2Rad;
		float rotationY = CAMERA_ROTATION_Y * Mathf.Deg2Rad;
		// Camera offset from pitch and yaw: with 40°, 45° and distance 100, the ground distance is
		// 100 × cos 40° ≈ 76.6, giving about (-54.2, 64.3, -54.2).
		float planeDistance = CAMERA_DISTANCE * Mathf.Cos(rotationX);
		cameraOffset = new Vector3(-planeDistance * Mathf.Sin(rotationY), CAMERA_DISTANCE * Mathf.Sin(rotationX), -planeDistance * Mathf.Cos(rotationY));
		Camera.main.orthographic = true;
		Camera.main.orthographicSize = DEFAULT_CAMERA_SIZE;
		Camera.main.transform.rotation = Quaternion.Euler(CAMERA_ROTATION_X, CAMERA_ROTATION_Y, 0.0f);
		moveCamera = new CMoveCamera(cameraOffset);

		questMap = new CQuestMap();
		// Map setup continues in INITIALIZE_MAP_WAIT.
		questMap.Initialize(questID, fixedQuestData.groundID, fixedQuestData.mapID, true, CAMERA_ROTATION_Y);
		phase = PHASE.INITIALIZE_MAP_WAIT;
	}

	//! @brief パーティ・助っ人・モンスター・カードの読み込みを始める
	void StartLoadingModel()
	{
		CCharacterModelLoader.Initialize();
		CWeaponModelLoader.Initialize();
		CMonsterModelLoader.Initialize();
		// モンスター絵（クリア条件・モンスター情報）
		CUIMonsterStlLLoader.Initialize();
		// 移動カードの絵を持つ全キャラクター分（絵も読む）
		CMoveCardLoader.Initialize(true);
		CSkillCardLoader.Initialize();

		// Runs NUM + 1 times: indices below NUM are party members, index NUM is the friend
		// character.
		for (int i = 0; i <= (int)CPartyData.MEMBER.NUM; ++i)
		{
			int characterID = (i < (int)CPartyData.MEMBER.NUM) ? CGameData.GetActivePartyCharacterID((CPartyData.MEMBER)i) : CGameData.GetFriendCharacterData().GetCharacterID();
			if (!CGameData.IsCharacterIDValid(characterID))
			{
				continue;
			}
			CCharacterModelLoader.Add(CGameData.GetActivePartyCharaModelID((CPartyData.MEMBER)i));
			CWeaponModelLoader.Add(characterID, CGameData.GetActivePartyWeaponModelID((CPartyData.MEMBER)i));

			// 装備のスキルカード
			for (int e = 0; e < 3; ++e)
			{
				// e = 0, 1, 2 maps to weapon, accessory and partner; each equipped item whose
				// fixed data has a valid skill adds one skill card to load.
				CCharacterData.EQUIPMENT equipment = (e == 0) ? CCharacterData.EQUIPMENT.WEAPON : (e == 1) ? CCharacterData.EQUIPMENT.ACCESSORY : CCharacterData.EQUIPMENT.PARTNER_CHARA;
				CContainerData container = null;
				if (i < (int)CPartyData.MEMBER.NUM)
				{
					ulong containerID = CGameData.GetActivePartyEquipmentContainerIndex((CPartyData.MEMBER)i, equipment);
					if (CValiableDataMgr.IsValidContainerID(containerID))
					{
						container = CGameData.GetContainerData(containerID);
					}
				}
				else if (equipment == CCharacterData.EQUIPMENT.WEAPON)
				{
					// The friend contributes only its weapon's skill.
					container = CGameData.GetFriendCharacterData().GetEquipmentItem(equipment);
				}
				// Empty slots and unknown items are skipped.
				if (container == null || !CGameData.IsItemIDValid(container.GetItemID()))
				{
					continue;
				}
				int skillID = CGameData.GetFixedItemData(container.GetItemID()).skill;
				if (CGameData.IsSkillIDValid(skillID))
				{
					CSkillCardLoader.Add(skillID);
				}
			}
		}

		// 初期配置モンスター
		for (int i = 0; i < fixedQuestData.arrayInitialMonster.Length; ++i)
		{
			// Each valid initial monster loads its model and its image.
			int monsterID = fixedQuestData.arrayInitialMonster[i].id;
			if (!CGameData.IsMonsterIDValid(monsterID))
			{
				continue;
			}
			CMonsterModelLoader.Add(CGameData.GetFixedMonsterData(monsterID).modelID);
			CUIMonsterStlLLoader.Add(CGameData.GetFixedMonsterData(monsterID).modelID);
		}
		// The DEFEAT target image is loaded even when that monster is not placed, for the
		// clear-condition display.
		if (fixedQuestData.condition == CFixedQuestData.CLEAR_CONDITION.DEFEAT && CGameData.IsMonsterIDValid(fixedQuestData.conditionTargetID))
		{
			CUIMonsterStlLLoader.Add(CGameData.GetFixedMonsterData(fixedQuestData.conditionTargetID).modelID);
		}
	}

	//! @brief マス・ゲート・プレイヤー・モンスターを作る
	void InitializeCreature()
	{
		CQuestCreatureUIDepth.Initialize();
		creatureUIRoot = GameObject.Find("CreatureUI");

		// Color charge needs a valid area whose data allows it; the flag goes to the player and
		// every monster.
		bool isColorChargeValid = CGameData.IsAreaIDValid(fixedQuestData.areaID) && CGameData.GetFixedAreaData(fixedQuestData.areaID).IsColorChargeValid();

		// マス
		panelRoot = new GameObject("QuestPanel");
		GameObject panelPrefab = (GameObject)Resources.Load("Quest/Panel", typeof(GameObject));
		GameObject gatePrefab = (GameObject)Resources.Load("Quest/Gate", typeof(GameObject));
		SVectorI2 startLocation = new SVectorI2();
		// (-1, -1) marks that no START panel was found, for the check after the loop.
		startLocation.Set(-1, -1);
		for (int nZ = 0; nZ < CFixedMapData.NUM_MAP_PARTS_Y; ++nZ)
		{
			for (int nX = 0; nX < CFixedMapData.NUM_MAP_PARTS_X; ++nX)
			{
				CFixedMapData.MAP_PART_TYPE type = questMap.GetMapPartType(nX, nZ);
				// NO_ENTRY cells get neither a panel nor a gate.
				if (type == CFixedMapData.MAP_PART_TYPE.NO_ENTRY)
				{
					continue;
				}
				if (type == CFixedMapData.MAP_PART_TYPE.START)
				{
					startLocation.Set(nX, nZ);
				}
				GameObject panel = (GameObject)Instantiate(panelPrefab, GetPanelPosition(nX, nZ), Quaternion.Euler(90.0f, 0.0f, 0.0f));
				panel.name = "Panel" + nX + "_" + nZ;
				panel.transform.parent = panelRoot.transform;
				SetPanelStill(panel, type);
				// タップでその位置を選ぶ
				SVectorI2 location = new SVectorI2();
				location.Set(nX, nZ);
				CUIOnClickMonoBehaviour onClick = panel.AddComponent<CUIOnClickMonoBehaviour>();
				onClick.onClick.Add(new EventDelegate(() => OnClickPanel(location)));
				dictionaryPanel[GetPanelKey(nX, nZ)] = panel;

				// Gate-colored cells also get a gate, created switched on; an on gate blocks
				// IsPassable until a switch panel turns it off.
				CQuestGate.COLOR gateColor = CFixedMapData.GetGateColor(type);
				if (CQuestGate.IsColorValid(gateColor))
				{
					CQuestGate gate = new CQuestGate(gatePrefab, nX, nZ, gateColor);
					gate.SetSwitchOn(true);
					listGate.Add(gate);
				}
			}
		}
		// Without a START panel the assert fires and the player starts at the smallest valid map
		// corner.
		if (!CFixedMapData.IsLocationValid(startLocation))
		{
			Global.Assert(false);
			startLocation.Set(questMap.GetValidMapPartXMin(), questMap.GetValidMapPartZMin());
		}

		// プレイヤー
		player = new CQuestPlayer();
		player.Initialize(questMap, startLocation, isColorChargeValid);
		player.SetActiveMember(player.GetActiveMember());

		// モンスター
		for (int i = 0; i < fixedQuestData.arrayInitialMonster.Length; ++i)
		{
			SFixedQuestInitialMonsterData initialMonster = fixedQuestData.arrayInitialMonster[i];
			if (!CGameData.IsMonsterIDValid(initialMonster.id))
			{
				continue;
			}
			CFixedMonsterData fixedMonsterData = CGameData.GetFixedMonsterData(initialMonster.id);
			// -1 はサイコロで決める
			DIRECTION direction = (initialMonster.direction < 0) ? (DIRECTION)Global.RandRange((int)DIRECTION.DIRECTION_UP, (int)DIRECTION.DIRECTION_RIGHT) : (DIRECTION)initialMonster.direction;
			// Level is the placed level plus the quest's offset for the mode and the boss flag.
			int level = initialMonster.level + fixedQuestData.GetFixedMonsterLevelOffset(isExtended, fixedMonsterData.bossFlag);
			bool isConditionTarget = IsConditionTargetMonster(initialMonster.id);

			CQuestMonster monster = new CQuestMonster();
			monster.Initialize(initialMonster.id, level, questMap, initialMonster.location, direction, isConditionTarget, 0, isExtended, isColorChargeValid);
			listMonster.Add(monster);
		}

		// カード
		bool[] arrayIsMemberValid = player.GetValidMemberArray();
		// The fixed count is clamped to the allowed range; zero or less means unset and uses
		// NUM_MOVE_HAND_CARD, so moveCardNum 0 gives 3.
		int numMoveHandCard = Global.Range(fixedQuestData.moveCardNum, CFixedQuestData.MIN_MOVE_CARD_NUM, CFixedQuestData.MAX_MOVE_CARD_NUM);
		if (fixedQuestData.moveCardNum <= 0)
		{
			numMoveHandCard = NUM_MOVE_HAND_CARD;
		}
		for (int i = 0; i < arrayCardManager.Length; ++i)
		{
			CQuestCard.TYPE type = (CQuestCard.TYPE)i;
			// Hand sizes: move cards from above, item cards 5, every other type 4.
			int numHandCard = (type == CQuestCard.TYPE.MOVE) ? numMoveHandCard : (type == CQuestCard.TYPE.ITEM) ? NUM_ITEM_HAND_CARD : NUM_SKILL_HAND_CARD;
			arrayCardManager[i] = new CQuestCardManager(type, numHandCard, arrayIsMemberValid);
			for (int index = 0; index < numHandCard; ++index)
			{
				CQuestCard card = arrayCardManager[i].GetCard(index);
				if (card == null)
				{
					continue;
				}
				// タップでそのカードを選ぶ
				GameObject cardObject = card.GetGameObject();
				// Copied to a loop-local so each lambda keeps its own type.
				CQuestCard.TYPE cardType = type;
				CUIOnClickMonoBehaviour onClick = cardObject.AddComponent<CUIOnClickMonoBehaviour>();
				onClick.onClick.Add(new EventDelegate(() => OnClickCard(cardType, cardObject)));
			}
			// Only the active type's hand is visible at start.
			arrayCardManager[i].cardUIRoot.SetActive(type == activeCardType);
		}

		// カメラ
		moveCamera.Initialize(player.GetLocation(), DEFAULT_CAMERA_SIZE, DEFAULT_CAMERA_SIZE, 1);
		moveCamera.Update();
		moveCamera.Update();
		CTouchEvent touchEvent = GetComponent<CTouchEvent>();
		if (touchEvent != null)
		{
			// Scrolling is set up only when a CTouchEvent is on this object; its bounds are the
			// positions of the valid map corners.
			inertiaScroll = new CQuestInertiaScroll(touchEvent.gameObject, questMap).Instance;
			if (inertiaScroll != null)
			{
				inertiaScroll.SetDomain(GetPanelPosition(questMap.GetValidMapPartXMax(), questMap.GetValidMapPartZMax()), GetPanelPosition(questMap.GetValidMapPartXMin(), questMap.GetValidMapPartZMin()));
				inertiaScroll.CameraSwitch(true);
			}
		}
	}

	//! @brief コマンド UI と数字表示を作る
	void InitializeUI()
	{
		questCommand = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.QUEST_ROOT) as CUIQuestCommand;
		questCommand.Create(listMonster.Count);
		questCommand.callbackOnClickFunc = OnClickCommand;
		for (int i = 0; i < (int)CUIQuestCommand.MENU.NUM; ++i)
		{
			CUIQuestCommand.MENU menu = (CUIQuestCommand.MENU)i;
			// Only the main command and tab menus start visible.
			questCommand.SetActive(menu, menu == CUIQuestCommand.MENU.SELECT_MAIN || menu == CUIQuestCommand.MENU.SELECT_TAB);
		}
		for (int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i)
		{
			// Members at 0 HP show as unusable from the start.
			questCommand.SetMemberValid(i, player.GetHitPoint(i) > 0);
		}
		UpdateTabState();
		questCommand.UpdateConfirmConditionMenu(questID, questID, isExtended);

		numberManager = new CQuestNumberManager();
		numberManager.Initialize(creatureUIRoot);
	}

	//==================================================================
	// 入力
	//==================================================================

	//! @brief カードのタップ
	void OnClickCard(CQuestCard.TYPE type, GameObject cardObject)
	{
		// Card taps count only while waiting for the player's choice, so a card can be picked
		// again during SELECT_DESTINATION.
		if (phase != PHASE.SELECT_CARD && phase != PHASE.SELECT_DESTINATION)
		{
			return;
		}
		CQuestCardManager cardManager = arrayCardManager[(int)type];
		// A tap that maps to no hand card is ignored.
		int index = cardManager.GetCardIndex(cardObject);
		if (cardManager.GetCard(index) == null)
		{
			return;
		}
		CSoundManager.Instance.PlaySE(SE_ID.QUEST_CARD01);
		cardManager.SetSelectedCardIndex(index);

		// Card values are 0-based, so a card of value 2 moves 3 panels. The card's member becomes
		// active only if alive, and the move starts from the player's location either way.
		if (type == CQuestCard.TYPE.MOVE)
		{
			// 移動カード：移動力 +1 マス進む（カードの値は 0 オリジン）
			int movePower = cardManager.GetSelectedCardMovePower() + 1;
			int memberIndex = cardManager.GetSelectedCardMemberIndex();
			if (memberIndex != player.GetActiveMember() && player.GetHitPoint(memberIndex) > 0)
			{
				player.SetActiveMember(memberIndex);
			}
			// SearchPath fills listCandidatePath, which ShowDestination highlights and
			// OnClickPanel searches.
			SearchPath(player.GetLocation(), player.GetDirection(), movePower);
			ShowDestination(true);
			phase = PHASE.SELECT_DESTINATION;
		}
		else if (type == CQuestCard.TYPE.ITEM)
		{
			// Item and skill cards act at once and leave the phase unchanged, so a move card is
			// still needed to end the turn.
			UseItemCard(cardManager);
		}
		else
		{
			UseSkillCard(cardManager);
		}
	}

	//! @brief マスのタップ
	void OnClickPanel(SVectorI2 location)
	{
		if (phase != PHASE.SELECT_DESTINATION)
		{
			return;
		}
		// Only the end panel of a candidate path can be chosen; other taps are ignored.
		CQuestPath path = FindCandidatePath(location);
		if (path == null)
		{
			return;
		}
		ShowDestination(false);
		movePath = path;
		// Index 0 of the path is the current panel, so the first step reads index 1.
		moveOrder = 1;
		phaseCounter = 0;
		CSoundManager.Instance.PlaySE(SE_ID.QUEST_CARD01);
		phase = PHASE.MOVE;
	}

	//! @brief コマンド UI のタップ
	void OnClickCommand(int userId)
	{
		// User IDs fall into consecutive ranges set by CUIQuestCommand.USER_ID; each branch
		// subtracts its range's start to get the command, so SELECT_MENU_TOP + 1 is MENU_COMMAND
		// value 1.
		if (userId >= (int)CUIQuestCommand.USER_ID.SELECT_MAIN_TOP && userId < (int)CUIQuestCommand.USER_ID.SELECT_MENU_TOP)
		{
			CUIQuestCommand.MAIN_COMMAND command = (CUIQuestCommand.MAIN_COMMAND)(userId - (int)CUIQuestCommand.USER_ID.SELECT_MAIN_TOP);
			if (command == CUIQuestCommand.MAIN_COMMAND.MENU)
			{
				// The menu button toggles the sub-menu; its appear animation plays only when
				// opening.
				bool on = !questCommand.IsActive(CUIQuestCommand.MENU.SELECT_MENU);
				questCommand.SetActive(CUIQuestCommand.MENU.SELECT_MENU, on);
				if (on)
				{
					questCommand.SetAnimation(CUIQuestCommand.MENU.SELECT_MENU, true);
				}
			}
		}
		else if (userId >= (int)CUIQuestCommand.USER_ID.SELECT_MENU_TOP && userId < (int)CUIQuestCommand.USER_ID.CONFIRM_CONDITION_TOP)
		{
			CUIQuestCommand.MENU_COMMAND command = (CUIQuestCommand.MENU_COMMAND)(userId - (int)CUIQuestCommand.USER_ID.SELECT_MENU_TOP);
			questCommand.SetActive(CUIQuestCommand.MENU.SELECT_MENU, false);
			if (command == CUIQuestCommand.MENU_COMMAND.CONDITION)
			{
				questCommand.UpdateConfirmConditionMenu(questID, questID, isExtended);
				questCommand.SetActive(CUIQuestCommand.MENU.CONFIRM_CONDITION, true);
				questCommand.SetAnimation(CUIQuestCommand.MENU.CONFIRM_CONDITION, true);
			}
			else if (command == CUIQuestCommand.MENU_COMMAND.GIVE_UP)
			{
				// プレイヤーの行動待ちの間だけ中止できる
				if (phase == PHASE.SELECT_CARD || phase == PHASE.SELECT_DESTINATION)
				{
					// Giving up clears the highlights and ends as INTERRUPT, which SendQuestResult
					// reports with QUEST_INTERRUPT.
					ShowDestination(false);
					FinishQuest(CGameData.QUEST_END_CONDITION.INTERRUPT);
				}
			}
		}
		else if (userId >= (int)CUIQuestCommand.USER_ID.CONFIRM_CONDITION_TOP && userId < (int)CUIQuestCommand.USER_ID.SELECT_TAB_TOP)
		{
			// 確認ウィンドウを閉じる
			CUIQuestCommand.MENU menu = (CUIQuestCommand.MENU)((int)CUIQuestCommand.MENU.CONFIRM_TOP + userId - (int)CUIQuestCommand.USER_ID.CONFIRM_CONDITION_TOP);
			// Confirm buttons map onto menus from CONFIRM_TOP in the same order as their user IDs,
			// so each closes its own window.
			questCommand.SetActive(menu, false);
			if (menu == CUIQuestCommand.MENU.CONFIRM_PANEL)
			{
				isPanelInformationOpening = false;
			}
		}
		else if (userId >= (int)CUIQuestCommand.USER_ID.SELECT_TAB_TOP && userId < (int)CUIQuestCommand.USER_ID.SELECT_MEMBER_TOP)
		{
			// Tabs switch only during the player's choice and only to a type with a selectable
			// card; switching drops shown destinations and returns to SELECT_CARD.
			if (phase != PHASE.SELECT_CARD && phase != PHASE.SELECT_DESTINATION)
			{
				return;
			}
			CQuestCard.TYPE type = (CQuestCard.TYPE)(userId - (int)CUIQuestCommand.USER_ID.SELECT_TAB_TOP);
			if (!arrayCardManager[(int)type].IsSelectable())
			{
				return;
			}
			ShowDestination(false);
			phase = PHASE.SELECT_CARD;
			arrayCardManager[(int)activeCardType].cardUIRoot.SetActive(false);
			activeCardType = type;
			arrayCardManager[(int)activeCardType].cardUIRoot.SetActive(true);
			arrayCardManager[(int)activeCardType].Appear();
			questCommand.DisplayTabEffect((int)type);
			UpdateTabState();
		}
		else if (userId >= (int)CUIQuestCommand.USER_ID.SELECT_MEMBER_TOP && userId < (int)CUIQuestCommand.USER_ID.NUM)
		{
			// Picking a defeated member is ignored, but the member menu closes either way.
			int memberIndex = userId - (int)CUIQuestCommand.USER_ID.SELECT_MEMBER_TOP;
			if (player.GetHitPoint(memberIndex) > 0)
			{
				player.SetActiveMember(memberIndex);
			}
			questCommand.SetActive(CUIQuestCommand.MENU.SELECT_MEMBER, false);
		}
	}

	//==================================================================
	// ターン
	//==================================================================

	//! @brief プレイヤーターン開始：手札を出す
	void StartTurn()
	{
		// AlreadyActed is reset here so each monster acts at most once per turn in
		// UpdateMonsterTurn.
		foreach (CQuestMonster monster in listMonster)
		{
			monster.SetAlreadyActed(false);
		}
		// Every turn opens on the move card tab.
		activeCardType = CQuestCard.TYPE.MOVE;
		for (int i = 0; i < arrayCardManager.Length; ++i)
		{
			arrayCardManager[i].cardUIRoot.SetActive(i == (int)activeCardType);
		}
		arrayCardManager[(int)CQuestCard.TYPE.MOVE].Appear();
		UpdateTabState();
		Debug.Log("Quest turn " + turn + "/" + maxTurn + " HP " + player.GetHitPoint() + " at " + player.GetLocation().x + "," + player.GetLocation().y);
		phase = PHASE.SELECT_CARD;
	}

	//! @brief プレイヤーの行動が終わった：カードを補充してモンスターの番へ
	void FinishPlayerAction()
	{
		// The quest may already be ending from damage during the move or panel effect; nothing
		// more happens then.
		if (phase == PHASE.END_START || phase == PHASE.END_CONNECTING)
		{
			return;
		}
		// Checked before the monsters move, so reaching the goal or meeting a count ends the quest
		// this turn.
		if (IsQuestCleared())
		{
			FinishQuest(CGameData.QUEST_END_CONDITION.CLEAR);
			return;
		}
		CQuestCardManager moveCardManager = arrayCardManager[(int)CQuestCard.TYPE.MOVE];
		// The move card is consumed only now, after the move; the refill uses the members valid at
		// this point.
		int selected = moveCardManager.GetSelectedCardIndex();
		if (moveCardManager.IsHandCardIndexValid(selected))
		{
			moveCardManager.Consume(selected);
			moveCardManager.ResetSelectedCardIndex();
			moveCardManager.Replenish(player.GetValidMemberArray());
			moveCardManager.CorrectHandCardPosition();
		}
		// Monster processing restarts from the first monster.
		monsterTurnIndex = 0;
		phase = PHASE.MONSTER_TURN;
	}

	//! @brief ターン終了：状態の経過と勝敗判定
	void EndTurn()
	{
		// Turn-end updates for the player, monsters and gates run before the clear and limit
		// checks.
		player.UpdateAtTurnEnd();
		foreach (CQuestMonster monster in listMonster)
		{
			monster.UpdateAtTurnEnd();
		}
		foreach (CQuestGate gate in listGate)
		{
			gate.Update(true);
		}

		if (IsQuestCleared())
		{
			FinishQuest(CGameData.QUEST_END_CONDITION.CLEAR);
			return;
		}
		// 制限ターンを使い切ったら失敗（0 は無制限）
		if (maxTurn > 0 && turn >= maxTurn)
		{
			// Example: with maxTurn 10 the quest fails at the end of turn 10 unless the clear
			// check just above passed.
			FinishQuest(CGameData.QUEST_END_CONDITION.NOT_CLEAR);
			return;
		}
		++turn;
		phase = PHASE.TURN_START;
	}

	//! @brief クリア条件を満たしたか
	bool IsQuestCleared()
	{
		// Target counts below 1 are treated as 1, so a count of 0 still needs one success;
		// conditions not listed fall back to reaching the goal.
		switch (fixedQuestData.condition)
		{
		case CFixedQuestData.CLEAR_CONDITION.REACH:
		case CFixedQuestData.CLEAR_CONDITION.CIRCULATE:
			return isGoalReached;
		case CFixedQuestData.CLEAR_CONDITION.DEFEAT:
			return numDefeatedTargetMonster >= Mathf.Max(1, fixedQuestData.conditionTargetNumber);
		case CFixedQuestData.CLEAR_CONDITION.HUNT:
			return numDefeatedMonster >= Mathf.Max(1, fixedQuestData.conditionTargetNumber);
		case CFixedQuestData.CLEAR_CONDITION.ANNIHILATE:
			// An empty monster list never counts as annihilated.
			return listMonster.Count > 0 && listMonster.TrueForAll(delegate(CQuestMonster m) { return m.GetHitPoint() <= 0; });
		case CFixedQuestData.CLEAR_CONDITION.GATHER:
			return numGatheredTargetItem >= Mathf.Max(1, fixedQuestData.conditionTargetNumber);
		default:
			return isGoalReached;
		}
	}

	//! @brief 討伐対象のモンスターか
	bool IsConditionTargetMonster(int monsterID)
	{
		// Only DEFEAT quests have target monsters, compared with the mode-aware target ID.
		return fixedQuestData.condition == CFixedQuestData.CLEAR_CONDITION.DEFEAT && fixedQuestData.GetConditionTargetID(isExtended) == monsterID;
	}

	//==================================================================
	// 移動
	//==================================================================

	//! @brief 位置から辞書のキー
	static int GetPanelKey(int nX, int nZ)
	{
		// Row-major key: with a map width of 20, (3, 2) becomes 2 × 20 + 3 = 43. The same key is
		// sent as a ushort in GOT_TREASURE_BOX.
		return nZ * CFixedMapData.NUM_MAP_PARTS_X + nX;
	}

	//! @brief 2 点の向き（縦横 1 マスのみ）
	public static DIRECTION GetDirection(SVectorI2 origin, SVectorI2 target)
	{
		// +y is up. Identical points give NONE, and points sharing neither row nor column give
		// ERROR.
		if (origin.x == target.x)
		{
			if (origin.y < target.y) return DIRECTION.DIRECTION_UP;
			if (origin.y > target.y) return DIRECTION.DIRECTION_DOWN;
			return DIRECTION.DIRECTION_NONE;
		}
		if (origin.y == target.y)
		{
			return (origin.x < target.x) ? DIRECTION.DIRECTION_RIGHT : DIRECTION.DIRECTION_LEFT;
		}
		return DIRECTION.DIRECTION_ERROR;
	}

	//! @brief 向きの 1 マス先
	static SVectorI2 GetNextLocation(SVectorI2 location, DIRECTION direction)
	{
		// An unlisted direction returns the location unchanged.
		SVectorI2 next = location;
		switch (direction)
		{
		case DIRECTION.DIRECTION_UP:	next.y++;	break;
		case DIRECTION.DIRECTION_DOWN:	next.y--;	break;
		case DIRECTION.DIRECTION_LEFT:	next.x--;	break;
		case DIRECTION.DIRECTION_RIGHT:	next.x++;	break;
		}
		return next;
	}

	//! @brief 逆向き
	static DIRECTION GetReverseDirection(DIRECTION direction)
	{
		switch (direction)
		{
		case DIRECTION.DIRECTION_UP:	return DIRECTION.DIRECTION_DOWN;
		case DIRECTION.DIRECTION_DOWN:	return DIRECTION.DIRECTION_UP;
		case DIRECTION.DIRECTION_LEFT:	return DIRECTION.DIRECTION_RIGHT;
		case DIRECTION.DIRECTION_RIGHT:	return DIRECTION.DIRECTION_LEFT;
		default:						return DIRECTION.DIRECTION_NONE;
		}
	}

	//! @brief 一方通行マスから出られる向き（それ以外は NONE）
	static DIRECTION GetDirectionLimit(CFixedMapData.MAP_PART_TYPE type)
	{
		// One-way panels allow leaving only in their listed direction; other panels give NONE,
		// meaning no limit.
		switch (type)
		{
		case CFixedMapData.MAP_PART_TYPE.DIRECTION_LIMIT_UP:	return DIRECTION.DIRECTION_UP;
		case CFixedMapData.MAP_PART_TYPE.DIRECTION_LIMIT_LEFT:	return DIRECTION.DIRECTION_LEFT;
		case CFixedMapData.MAP_PART_TYPE.DIRECTION_LIMIT_DOWN:	return DIRECTION.DIRECTION_DOWN;
		case CFixedMapData.MAP_PART_TYPE.DIRECTION_LIMIT_RIGHT:	return DIRECTION.DIRECTION_RIGHT;
		default:												return DIRECTION.DIRECTION_NONE;
		}
	}

	//! @brief 通行できるマスか（プレイヤーは道だけ、モンスターは通り道も可）
	public bool IsPassable(SVectorI2 location, bool isMonster)
	{
		// A cell is blocked when off the map, NO_ENTRY, a monster-only path for the player, or
		// under a switched-on gate. Creatures are not checked here; callers test GetMonster
		// separately.
		if (!CFixedMapData.IsLocationValid(location))
		{
			return false;
		}
		CFixedMapData.MAP_PART_TYPE type = questMap.GetMapPartType(location);
		if (type == CFixedMapData.MAP_PART_TYPE.NO_ENTRY)
		{
			return false;
		}
		if (type == CFixedMapData.MAP_PART_TYPE.MONSTER_PATH && !isMonster)
		{
			return false;
		}
		foreach (CQuestGate gate in listGate)
		{
			SVectorI2 gateLocation = gate.GetLocation();
			if (gate.IsSwitchOn() && gateLocation.x == location.x && gateLocation.y == location.y)
			{
				return false;
			}
		}
		return true;
	}

	//! @brief その位置の生きているモンスター
	CQuestMonster GetMonster(SVectorI2 location)
	{
		// Defeated monsters are skipped, so their cells are free again.
		foreach (CQuestMonster monster in listMonster)
		{
			SVectorI2 monsterLocation = monster.GetLocation();
			if (monster.GetHitPoint() > 0 && monsterLocation.x == location.x && monsterLocation.y == location.y)
			{
				return monster;
			}
		}
		return null;
	}

	//! @brief 移動候補の経路を探す
	//! 同じマスに戻らずに movePower マス進む。モンスターのマスとゴールで止まり、行き止まりでも止まる
	public List<CQuestPath> SearchPath(SVectorI2 origin, DIRECTION direction, int movePower)
	{
		// Earlier candidates are dropped before the new search.
		listCandidatePath.Clear();
		// movePower is clamped to the player move range before searching.
		movePower = Global.Range(movePower, CQuestCreature.MIN_PLAYER_MOVE_POWER, CQuestCreature.MAX_PLAYER_MOVE_POWER);
		CQuestPath path = new CQuestPath();
		path.Add(origin);
		// The root path holds only the origin; its direction is set by the first step taken.
		path.SetDirection(DIRECTION.DIRECTION_NONE);
		SearchPathRecursive(path, movePower);
		return listCandidatePath;
	}

	void SearchPathRecursive(CQuestPath path, int remain)
	{
		SVectorI2 current = path.GetLocation(path.GetLength() - 1);
		// A path stops early on a panel with a live monster or a goal, but never at the origin; a
		// monster panel ends the path so UpdateMove fights from the panel before it.
		bool isStopped = path.GetLength() > 1 && (GetMonster(current) != null || CFixedMapData.IsMapPartTypeGoal(questMap.GetMapPartType(current)));
		// Example: in a straight corridor with power 3 and a monster two panels ahead, origin → a
		// → b stops at b with one step left, and b becomes a candidate.
		if (remain <= 0 || isStopped)
		{
			AddCandidatePath(path);
			return;
		}
		// On a one-way panel only its allowed direction is tried.
		DIRECTION limit = GetDirectionLimit(questMap.GetMapPartType(current));
		bool hasNext = false;
		for (DIRECTION direction = DIRECTION.DIRECTION_UP; direction <= DIRECTION.DIRECTION_RIGHT; ++direction)
		{
			if (limit != DIRECTION.DIRECTION_NONE && direction != limit)
			{
				continue;
			}
			SVectorI2 next = GetNextLocation(current, direction);
			// 直前のマスへは戻らない
			if (path.GetLength() > 1)
			{
				// Only the step straight back is banned; longer loops to earlier panels stay
				// possible.
				SVectorI2 previous = path.GetLocation(path.GetLength() - 2);
				if (previous.x == next.x && previous.y == next.y)
				{
					continue;
				}
			}
			// Player rules apply, so monster-only paths are never entered.
			if (!IsPassable(next, false))
			{
				continue;
			}
			CQuestPath nextPath = new CQuestPath(path);
			nextPath.Add(next);
			// Only the first step sets the path's direction, so each candidate keeps the way it
			// left the origin.
			if (path.GetLength() == 1)
			{
				nextPath.SetDirection(direction);
			}
			SearchPathRecursive(nextPath, remain - 1);
			hasNext = true;
		}
		// 行き止まり
		if (!hasNext && path.GetLength() > 1)
		{
			// A panel with no way on ends the path early, provided at least one step was taken.
			AddCandidatePath(path);
		}
	}

	void AddCandidatePath(CQuestPath path)
	{
		// One path per end panel: the first one found in search order is kept and later ones are
		// dropped.
		SVectorI2 goal = path.GetLocation(path.GetLength() - 1);
		foreach (CQuestPath candidate in listCandidatePath)
		{
			SVectorI2 candidateGoal = candidate.GetLocation(candidate.GetLength() - 1);
			if (candidateGoal.x == goal.x && candidateGoal.y == goal.y)
			{
				return;
			}
		}
		listCandidatePath.Add(path);
	}

	//! @brief 目的地の経路
	CQuestPath FindCandidatePath(SVectorI2 location)
	{
		// Returns the kept path for the tapped end panel, or null.
		foreach (CQuestPath candidate in listCandidatePath)
		{
			SVectorI2 goal = candidate.GetLocation(candidate.GetLength() - 1);
			if (goal.x == location.x && goal.y == location.y)
			{
				return candidate;
			}
		}
		return null;
	}

	//! @brief 移動先候補のマスを目立たせる
	void ShowDestination(bool on)
	{
		// Highlights each candidate's end panel or restores its normal image; turning off also
		// empties the candidate list.
		foreach (CQuestPath candidate in listCandidatePath)
		{
			SVectorI2 goal = candidate.GetLocation(candidate.GetLength() - 1);
			GameObject panel;
			if (!dictionaryPanel.TryGetValue(GetPanelKey(goal.x, goal.y), out panel))
			{
				continue;
			}
			if (on)
			{
				GLow.SetMeshUV(panel, CQuestMap.GetPopUpRect(CQuestMap.TARGET_POP_UP_STILL_ID));
			}
			else
			{
				SetPanelStill(panel, questMap.GetMapPartType(goal));
			}
		}
		if (!on)
		{
			listCandidatePath.Clear();
		}
	}

	//! @brief マスの絵を設定
	void SetPanelStill(GameObject panel, CFixedMapData.MAP_PART_TYPE type)
	{
		CFixedPanelData fixedPanelData = CGameData.GetFixedPanelData((ushort)type);
		// Panel types without fixed panel data use image 0.
		int stillID = (fixedPanelData != null) ? fixedPanelData.stillID : 0;
		GLow.SetMeshUV(panel, CQuestMap.GetPanelRect(stillID));
	}

	//! @brief 1 マスずつ進める
	void UpdateMove()
	{
		// The pre-increment makes each step act on the GetFrame(MOVE_STEP_FRAME)-th call.
		if (++phaseCounter < CSystem.GetFrame(MOVE_STEP_FRAME))
		{
			return;
		}
		phaseCounter = 0;

		// Once the whole path is walked, the stop panel's effect runs next.
		if (moveOrder >= movePath.GetLength())
		{
			player.SetMotionID(MOTION_ID.WAIT);
			phase = PHASE.PANEL_EVENT;
			return;
		}

		SVectorI2 next = movePath.GetLocation(moveOrder);
		DIRECTION direction = GetDirection(player.GetLocation(), next);
		// A live monster on the next panel starts a battle instead of a step; the player stays
		// put, and PANEL_EVENT later uses the current panel.
		CQuestMonster monster = GetMonster(next);
		if (monster != null)
		{
			// モンスターのマスには入らず戦闘
			player.SetDirection(direction);
			StartBattle(monster, true, AFTER_BATTLE.PLAYER_MOVE);
			return;
		}

		player.SetDirection(direction);
		player.SetLocation(next);
		player.SetMotionID(MOTION_ID.MOVE);
		// Every panel entered, the last one included, can switch gates.
		PassPanel(next);
		moveCamera.Initialize(next, CMoveCamera.MIN_MOVE_COUNT);
		++moveOrder;
	}

	//! @brief 通過したマスの効果（ゲートのスイッチ）
	void PassPanel(SVectorI2 location)
	{
		// A panel can carry one color to switch on and one to switch off; only valid colors change
		// matching gates.
		CFixedMapData.MAP_PART_TYPE type = questMap.GetMapPartType(location);
		CQuestGate.COLOR onColor = CFixedMapData.GetGateSwitchOnColor(type);
		CQuestGate.COLOR offColor = CFixedMapData.GetGateSwitchOffColor(type);
		foreach (CQuestGate gate in listGate)
		{
			if (CQuestGate.IsColorValid(onColor) && gate.GetColor() == onColor)
			{
				gate.SetSwitchOn(true);
			}
			if (CQuestGate.IsColorValid(offColor) && gate.GetColor() == offColor)
			{
				gate.SetSwitchOn(false);
			}
		}
	}

	//==================================================================
	// マスの効果
	//==================================================================

	//! @brief 止まったマスの効果
	void ExecutePanelEvent(SVectorI2 location)
	{
		CFixedMapData.MAP_PART_TYPE type = questMap.GetMapPartType(location);
		// The influence is drawn once per stop; branches use built-in defaults when it is missing
		// or not positive.
		CFixedInfluenceData influence = GetPanelInfluence(type);

		if (CFixedMapData.IsMapPartTypeGoal(type))
		{
			// Only the plain GOAL type sets the flag; other goal types do nothing here.
			if (type == CFixedMapData.MAP_PART_TYPE.GOAL)
			{
				isGoalReached = true;
			}
		}
		else if (CFixedMapData.IsMapPartTypeMoney(type))
		{
			// Money comes from a GET_MONEY influence with a positive value, otherwise from the
			// quest's money for the mode; the panel then turns to PLANE so it pays once.
			int money = (influence != null && influence.category == CFixedInfluenceData.CATEGORY.GET_MONEY && influence.arrayPower[0] > 0)
				? influence.arrayPower[0] : fixedQuestData.GetMoney(isExtended);
			CGameData.AddQuestBootyMoney(money);
			questMap.SetMapPartType(location, CFixedMapData.MAP_PART_TYPE.PLANE);
			Debug.Log("Quest money +" + money);
		}
		else if (CFixedMapData.IsMapPartTypeTreasureBox(type))
		{
			// The box slot is the offset from TREASURE_BOX_TOP, capped at the last box reward
			// slot; APPEARED_TREASURE_BOX always uses slot 0.
			int boxIndex = Mathf.Min((int)(type - CFixedMapData.MAP_PART_TYPE.TREASURE_BOX_TOP), (int)(CFixedQuestData.REWARD_TYPE.TREASURE_BOX_END - CFixedQuestData.REWARD_TYPE.TREASURE_BOX_TOP));
			if (type == CFixedMapData.MAP_PART_TYPE.APPEARED_TREASURE_BOX)
			{
				boxIndex = 0;
			}
			OpenTreasureBox(CFixedQuestData.REWARD_TYPE.TREASURE_BOX_TOP + boxIndex);
			// Opened boxes are recorded by panel key for the server, and the panel turns to PLANE
			// so CountTreasureBox stops counting it.
			listGotTreasureBox.Add((ushort)GetPanelKey(location.x, location.y));
			questMap.SetMapPartType(location, CFixedMapData.MAP_PART_TYPE.PLANE);
		}
		else if (type == CFixedMapData.MAP_PART_TYPE.HIDDEN_TREASURE_BOX)
		{
			OpenHiddenTreasureBox();
			listGotTreasureBox.Add((ushort)GetPanelKey(location.x, location.y));
			questMap.SetMapPartType(location, CFixedMapData.MAP_PART_TYPE.PLANE);
		}
		else if (CFixedMapData.IsMapPartTypeGather(type))
		{
			// Rare gather panels map to RARE reward slots and others to NORMAL ones, both capped
			// at the last slot; a rare panel in extended mode gives nothing. Gather panels are not
			// turned to PLANE.
			bool isRare = type >= CFixedMapData.MAP_PART_TYPE.GATHER_RARE_TOP;
			CFixedQuestData.REWARD_TYPE rewardType = isRare
				? CFixedQuestData.REWARD_TYPE.RARE_TOP + Mathf.Min(type - CFixedMapData.MAP_PART_TYPE.GATHER_RARE_TOP, CFixedQuestData.REWARD_TYPE.RARE_END - CFixedQuestData.REWARD_TYPE.RARE_TOP)
				: CFixedQuestData.REWARD_TYPE.NORMAL_TOP + Mathf.Min(type - CFixedMapData.MAP_PART_TYPE.GATHER_NORMAL_TOP, CFixedQuestData.REWARD_TYPE.NORMAL_END - CFixedQuestData.REWARD_TYPE.NORMAL_TOP);
			int rewardID = isRare && isExtended ? 0 : fixedQuestData.GetRewardID(rewardType, isExtended);
			if (rewardID > 0)
			{
				// The returned item ID counts toward a GATHER condition only when it matches the
				// target.
				int itemID = CGameData.AddQuestBootyGatherItem(rewardID, player.GetGather(), 0, 0, 0, 0);
				player.AddGatherCount();
				if (CGameData.IsItemIDValid(itemID) && fixedQuestData.condition == CFixedQuestData.CLEAR_CONDITION.GATHER && itemID == fixedQuestData.GetConditionTargetID(isExtended))
				{
					++numGatheredTargetItem;
				}
				Debug.Log("Quest gather item " + itemID);
			}
		}
		else if (type == CFixedMapData.MAP_PART_TYPE.RECOVER_HP_LOW || type == CFixedMapData.MAP_PART_TYPE.RECOVER_HP_MIDDLE)
		{
			// 影響データの値は最大 HP に対する割合
			int rate = (influence != null && influence.arrayPower[0] > 0) ? influence.arrayPower[0] : (type == CFixedMapData.MAP_PART_TYPE.RECOVER_HP_LOW ? 30 : 50);
			// The rate is a percent of max HP, at least 1: max HP 120 at the default 30 heals 36.
			int value = Mathf.Max(1, player.GetMaxHitPoint() * rate / 100);
			player.AddHitPoint(value);
			DisplayNumber(CQuestNumberManager.NUMBER_INDEX.EXECUTANT, player, CUIQuestNumber.TYPE.HEAL, value);
		}
		else if (type == CFixedMapData.MAP_PART_TYPE.RECOVER_MP)
		{
			// SP recovers the influence value, or 1.
			int value = (influence != null && influence.arrayPower[0] > 0) ? influence.arrayPower[0] : 1;
			player.AddSkillPoint(value);
		}
		else if (type == CFixedMapData.MAP_PART_TYPE.STRENGTHENING_ATTACK)
		{
			// A missing influence strengthens with value 0.
			player.SetStrengthening(CGameData.STRENGTHENING.ATTACK, (influence != null) ? influence.arrayPower[0] : 0);
		}
		else if (type == CFixedMapData.MAP_PART_TYPE.STRENGTHENING_DEFENSE)
		{
			player.SetStrengthening(CGameData.STRENGTHENING.DEFENSE, (influence != null) ? influence.arrayPower[0] : 0);
		}
		else if (type == CFixedMapData.MAP_PART_TYPE.DAMAGE_AND_SET_STATUS_POISON || type == CFixedMapData.MAP_PART_TYPE.DAMAGE_AND_SET_STATUS_SLOW)
		{
			// Damage defaults to 1 and the status to 3 turns' value when the influence values are
			// missing or not positive; DamagePlayer may end the quest.
			int value = (influence != null && influence.arrayPower[0] > 0) ? influence.arrayPower[0] : 1;
			DamagePlayer(value);
			player.SetStatus(type == CFixedMapData.MAP_PART_TYPE.DAMAGE_AND_SET_STATUS_POISON ? CGameData.STATUS.POISON : CGameData.STATUS.SLOW, (influence != null && influence.arrayPower[1] > 0) ? influence.arrayPower[1] : 3);
		}
		else if (CFixedMapData.IsMapPartTypeWarp(type))
		{
			// 同じ種類のワープの別の場所へ
			for (int nZ = 0; nZ < CFixedMapData.NUM_MAP_PARTS_Y; ++nZ)
			{
				// The warp goes to the first other panel of the same type in row-major order that
				// has no live monster; with none, the player stays.
				for (int nX = 0; nX < CFixedMapData.NUM_MAP_PARTS_X; ++nX)
				{
					if (questMap.GetMapPartType(nX, nZ) != type || (nX == location.x && nZ == location.y))
					{
						continue;
					}
					SVectorI2 warp = new SVectorI2();
					warp.Set(nX, nZ);
					if (GetMonster(warp) == null)
					{
						player.SetLocation(warp);
						moveCamera.Initialize(warp, CMoveCamera.MAX_MOVE_COUNT);
						// Returning here skips RefreshPanel, since a warp panel keeps its type.
						return;
					}
				}
			}
		}
		// Redraws the panel in case the effect turned it into PLANE.
		RefreshPanel(location);
	}

	//! @brief マスの影響データ（なければ null）
	CFixedInfluenceData GetPanelInfluence(CFixedMapData.MAP_PART_TYPE type)
	{
		CFixedPanelData fixedPanelData = CGameData.GetFixedPanelData((ushort)type);
		if (fixedPanelData == null || !CGameData.IsInfluenceIDValid(fixedPanelData.influenceID))
		{
			return null;
		}
		// CQuestInfluenceDecider turns the panel's influence ID into the concrete influence used;
		// an invalid ID gives null.
		int influenceID = new CQuestInfluenceDecider().Decide(fixedPanelData.influenceID);
		return CGameData.GetFixedInfluenceData(influenceID);
	}

	//! @brief マスの絵を今の種類に合わせる
	void RefreshPanel(SVectorI2 location)
	{
		GameObject panel;
		if (dictionaryPanel.TryGetValue(GetPanelKey(location.x, location.y), out panel))
		{
			SetPanelStill(panel, questMap.GetMapPartType(location));
		}
	}

	//! @brief 宝箱を開ける（お金かアイテム）
	void OpenTreasureBox(CFixedQuestData.REWARD_TYPE rewardType)
	{
		++numTreasureBox;
		int boxIndex = rewardType - CFixedQuestData.REWARD_TYPE.TREASURE_BOX_TOP;
		// お金の出る確率（％）
		int moneyProbability = fixedQuestData.arrayTreasureBoxMoneyProbability[boxIndex];
		// Money is given when the box's money roll succeeds or the box has no item reward;
		// otherwise the item is added, plus treasure QP when quest level adjustment is on.
		int rewardID = fixedQuestData.GetRewardID(rewardType, isExtended);
		if (Global.Probability(moneyProbability) || rewardID <= 0)
		{
			int money = fixedQuestData.GetMoney(isExtended);
			CGameData.AddQuestBootyGatherTreasure(CGameData.REWARD_CATEGORY.MONEY, money);
			Debug.Log("Quest treasure money " + money);
			return;
		}
		int itemID = CGameData.AddQuestBootyGatherTreasureReward(rewardID, player.GetGather(), 0, 0, 0, 0);
		if (CGameData.IsAdjustQuestLevel())
		{
			CGameData.AddQuestBootyGatherTreasureRewardQP(fixedQuestData.GetQPValue(CFixedQuestData.QP_VALUE_TYPE.TREASURE, 0));
		}
		Debug.Log("Quest treasure item " + itemID);
	}

	//! @brief 隠し宝箱を開ける
	void OpenHiddenTreasureBox()
	{
		++numTreasureBox;
		int rewardID = fixedQuestData.GetRewardID(CFixedQuestData.REWARD_TYPE.HIDDEN_TREASURE_BOX, isExtended);
		CGameData.REWARD_CATEGORY category = fixedQuestData.hiddenTreasureBoxRewardCategory;
		// NONE and ITEM add the reward as an item; any other category adds rewardID as that
		// category's value. A reward ID of 0 or less gives nothing.
		if (category == CGameData.REWARD_CATEGORY.NONE || category == CGameData.REWARD_CATEGORY.ITEM)
		{
			if (rewardID > 0)
			{
				CGameData.AddQuestBootyGatherHiddenTreasureItem(rewardID, player.GetGather(), 0, 0, 0, 0);
			}
		}
		else if (rewardID > 0)
		{
			CGameData.AddQuestBootyGatherHiddenTreasure(category, rewardID);
		}
	}

	//==================================================================
	// カード
	//==================================================================

	//! @brief アイテムカードを使う（回復）
	void UseItemCard(CQuestCardManager cardManager)
	{
		int index = cardManager.GetSelectedCardIndex();
		CQuestCard card = cardManager.GetSelectedCard();
		if (card == null)
		{
			return;
		}
		// A fixed item ID on the card takes priority over the item in its container.
		int itemID = (card.GetFixItemID() != 0) ? card.GetFixItemID() : (card.GetContainerData() != null ? card.GetContainerData().GetItemID() : 0);
		CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
		if (fixedItemData == null)
		{
			Global.Assert(false);
			return;
		}
		// Fails the USE_NO_ITEM sub-quest, even if the effect does nothing.
		isItemUsed = true;
		ApplySkill(fixedItemData.skill);
		// The card is consumed at once without a refill; only move cards refill, in
		// FinishPlayerAction.
		cardManager.Consume(index);
		cardManager.ResetSelectedCardIndex();
		cardManager.CorrectHandCardPosition();
		UpdateTabState();
	}

	//! @brief スキルカードを使う
	void UseSkillCard(CQuestCardManager cardManager)
	{
		CQuestCard card = cardManager.GetSelectedCard();
		if (card == null || card.GetContainerData() == null)
		{
			return;
		}
		int itemID = card.GetContainerData().GetItemID();
		CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
		CFixedSkillData fixedSkillData = (fixedItemData != null) ? CGameData.GetFixedSkillData(fixedItemData.skill) : null;
		if (fixedSkillData == null)
		{
			return;
		}
		// Indices below MEMBER.NUM are party members who pay the skill cost in SP; the friend's
		// cards cost nothing. With too little SP the card is marked unusable and deselected, and
		// nothing is spent.
		int memberIndex = card.GetMemberIndex();
		// メンバーのスキルは SP を使う（助っ人は使わない）
		if (memberIndex < (int)CPartyData.MEMBER.NUM)
		{
			if (player.GetSkillPoint(memberIndex) < fixedSkillData.cost)
			{
				card.SetUnavailableReason(CQuestCard.UNAVAILABLE_REASON.LESS_SP);
				cardManager.ResetSelectedCardIndex();
				return;
			}
			player.SubSkillPoint(memberIndex, fixedSkillData.cost);
		}
		// Fails the USE_NO_SKILL sub-quest.
		isSkillUsed = true;
		ApplySkill(fixedItemData.skill);
		cardManager.Consume(cardManager.GetSelectedCardIndex());
		cardManager.ResetSelectedCardIndex();
		cardManager.CorrectHandCardPosition();
		UpdateTabState();
	}

	//! @brief スキル効果（影響データで回復・ダメージ・強化）
	void ApplySkill(int skillID)
	{
		CFixedSkillData fixedSkillData = CGameData.GetFixedSkillData(skillID);
		if (fixedSkillData == null || !CGameData.IsInfluenceIDValid(fixedSkillData.influenceID))
		{
			return;
		}
		// The skill's influence ID is resolved to a concrete influence, and its first power is
		// raised by the player's skill bonus through Global.AddPercentage.
		int influenceID = new CQuestInfluenceDecider().Decide(fixedSkillData.influenceID);
		CFixedInfluenceData influence = CGameData.GetFixedInfluenceData(influenceID);
		if (influence == null)
		{
			return;
		}
		int power = Global.AddPercentage(influence.arrayPower[0], player.GetSkillBonus());
		switch (influence.category)
		{
		case CFixedInfluenceData.CATEGORY.RECOVER_HP:
			player.AddHitPoint(power);
			DisplayNumber(CQuestNumberManager.NUMBER_INDEX.EXECUTANT, player, CUIQuestNumber.TYPE.HEAL, power);
			break;
		case CFixedInfluenceData.CATEGORY.RECOVER_HP_MEMBER:
			// Party healing shows no number.
			player.AddHitPointAll(power);
			break;
		case CFixedInfluenceData.CATEGORY.RECOVER_SP:
			player.AddSkillPoint(power);
			break;
		case CFixedInfluenceData.CATEGORY.STRENGTHEN:
			player.SetStrengthening(CGameData.STRENGTHENING.ATTACK, power);
			break;
		case CFixedInfluenceData.CATEGORY.DAMAGE:
			{
				// 隣のモンスター 1 体
				CQuestMonster target = GetAdjacentMonster(player.GetLocation());
				// Damage hits the first adjacent live monster in direction order; with none nearby
				// the effect is lost.
				if (target != null)
				{
					target.SubHitPoint(power);
					DisplayNumber(CQuestNumberManager.NUMBER_INDEX.TARGET, target, CUIQuestNumber.TYPE.DAMAGE, power);
					// A skill kill counts like a battle kill, with drops and hunt points.
					if (target.GetHitPoint() <= 0)
					{
						DefeatMonster(target);
					}
				}
			}
			break;
		default:
			Debug.Log("Quest skill effect not handled: " + influence.category);
			break;
		}
	}

	//! @brief 隣のマスのモンスター
	CQuestMonster GetAdjacentMonster(SVectorI2 location)
	{
		// Checks the four neighbours in enum order and returns the first live monster.
		for (DIRECTION direction = DIRECTION.DIRECTION_UP; direction <= DIRECTION.DIRECTION_RIGHT; ++direction)
		{
			CQuestMonster monster = GetMonster(GetNextLocation(location, direction));
			if (monster != null)
			{
				return monster;
			}
		}
		return null;
	}

	//! @brief タブの状態（使えるカードがない種類は押せない）
	void UpdateTabState()
	{
		if (questCommand == null)
		{
			return;
		}
		for (int i = 0; i < (int)CUIQuestCommand.TAB_COMMAND.NUM; ++i)
		{
			CUIMenuButtonController.STATE state;
			// The active type is SELECTED; a type with no card manager or no selectable card is
			// DISABLE.
			if (i == (int)activeCardType)
			{
				state = CUIMenuButtonController.STATE.SELECTED;
			}
			else if (arrayCardManager[i] == null || !arrayCardManager[i].IsSelectable())
			{
				state = CUIMenuButtonController.STATE.DISABLE;
			}
			else
			{
				state = CUIMenuButtonController.STATE.NORMAL;
			}
			questCommand.UpdateTabState(i, state);
		}
	}

	//==================================================================
	// 戦闘
	//==================================================================

	//! @brief 戦闘を始める（攻撃側が先に 1 回攻撃し、生きていれば反撃）
	void StartBattle(CQuestMonster monster, bool isPlayerFirst, AFTER_BATTLE after)
	{
		// The side named first strikes first; UpdateBattle then alternates.
		battleMonster = monster;
		isPlayerAttacking = isPlayerFirst;
		afterBattle = after;
		phaseCounter = 0;
		// Counts blows in this battle; it ends after two, or earlier on a monster kill.
		battleAttackCount = 0;
		phase = PHASE.BATTLE;
	}
	int battleAttackCount;

	void UpdateBattle()
	{
		// The post-increment lets each blow act on call GetFrame(BATTLE_FRAME) + 1, one call later
		// than a move step.
		if (phaseCounter++ < CSystem.GetFrame(BATTLE_FRAME))
		{
			return;
		}
		phaseCounter = 0;

		CQuestCreature attacker = isPlayerAttacking ? (CQuestCreature)player : battleMonster;
		CQuestCreature defender = isPlayerAttacking ? (CQuestCreature)battleMonster : player;
		int damage = Attack(attacker, defender);
		++battleAttackCount;

		// A blow that leaves the defender at 0 HP or less counts; for the player this is the
		// active member's HP.
		bool isDefenderDead = defender.GetHitPoint() <= 0;
		// A player kill defeats the monster at once and ends the battle with no counter.
		if (isPlayerAttacking)
		{
			if (isDefenderDead)
			{
				DefeatMonster(battleMonster);
			}
		}
		else if (damage > 0)
		{
			// Only positive damage to the player fails SUFFER_NO_DAMAGE.
			isDamaged = true;
			if (player.GetHitPoint() <= 0)
			{
				// 倒れたメンバーの代わりに次のメンバー
				int next = player.GetNextActiveMember(true);
				// The fallen member's icon is disabled; with no member left the quest fails.
				// Otherwise the fight goes on, so after a monster's first blow the next member
				// still counterattacks.
				questCommand.SetMemberValid(player.GetActiveMember(), false);
				if (next < 0)
				{
					FinishQuest(CGameData.QUEST_END_CONDITION.NOT_CLEAR);
					return;
				}
				isDefenderDead = false;
			}
		}

		// 反撃（1 往復で終わり）
		if (!isDefenderDead && battleAttackCount < 2)
		{
			// First blow done and the defender alive: the other side strikes on the next wait.
			isPlayerAttacking = !isPlayerAttacking;
			return;
		}

		battleMonster = null;
		// After a player move, the stop panel's effect runs on the current panel; after a monster
		// move, the monster loop continues from monsterTurnIndex.
		if (afterBattle == AFTER_BATTLE.PLAYER_MOVE)
		{
			player.SetMotionID(MOTION_ID.WAIT);
			phase = PHASE.PANEL_EVENT;
		}
		else
		{
			phase = PHASE.MONSTER_TURN;
		}
	}

	//! @brief 1 回の攻撃：与えたダメージを返す
	int Attack(CQuestCreature attacker, CQuestCreature defender)
	{
		CQuestMonster monster = (defender as CQuestMonster);
		// Only monsters can dodge, and a dodge rules out a critical; defense strengthening on the
		// defender halves the damage.
		bool isEvaded = monster != null && Global.Probability(monster.GetdodgeProbability());
		bool isCritical = !isEvaded && Global.Probability(attacker.GetCriticalProbability());
		bool isGuarded = defender.GetStrengthening() == CGameData.STRENGTHENING.DEFENSE;
		battleInfo.Initialize(attacker, defender, isCritical, isGuarded, false, isEvaded, isNight);

		// An evaded blow yields 0, which is still displayed.
		int damage = CalculateDamage(battleInfo);
		// 弱点の種族
		CQuestPlayer attackingPlayer = attacker as CQuestPlayer;
		// A player attacking a species it is strong against deals 1.5 times the result, with
		// integer division: 9 becomes 13.
		if (attackingPlayer != null && monster != null && attackingPlayer.IsForteSpecies(monster.GetSpecies()))
		{
			damage = damage * 3 / 2;
		}
		attacker.SetMotionID(MOTION_ID.ATTACK);
		defender.SubHitPoint(damage);
		if (battleInfo.IsCritical())
		{
			CGameData.AddCriticalTimes();
		}

		// Numbers for the player use the executant slot, those for a monster the target slot.
		CQuestNumberManager.NUMBER_INDEX index = (defender == player) ? CQuestNumberManager.NUMBER_INDEX.EXECUTANT : CQuestNumberManager.NUMBER_INDEX.TARGET;
		DisplayNumber(index, defender, battleInfo.IsCritical() ? CUIQuestNumber.TYPE.CRITICAL_DAMAGE : CUIQuestNumber.TYPE.DAMAGE, damage);
		// A non-zero superiority also shows an advantage or disadvantage mark above the defender.
		if (battleInfo.GetSuperiority() != 0)
		{
			Vector3 position = ConvertWorldToScreenPosition(defender.GetPosition() + Vector3.up * defender.GetHeight());
			numberManager.DisplaySuperiority(position.x, position.y, battleInfo.GetSuperiority() > 0);
		}
		Debug.Log("Quest attack " + (attacker == player ? "player" : "monster") + " damage " + damage + " (HP " + defender.GetHitPoint() + "/" + defender.GetMaxHitPoint() + ")");
		return damage;
	}

	//! @brief ダメージの計算
	//! 攻撃力－防御力（最低 1）。有利は 1.5 倍、不利は 2/3、クリティカルは 1.5 倍、防御中は半分、回避は 0
	public static int CalculateDamage(CBattleInfo battleInfo)
	{
		if (battleInfo.IsEvaded())
		{
			return 0;
		}
		// Example: attack 30 against defense 10 gives 20; advantage makes 30, critical 45, guard
		// 22. Disadvantage turns 20 into 13. The final Max keeps every hit at 1 or more, so attack
		// 5 against defense 9 with disadvantage still deals 1.
		int damage = Mathf.Max(1, battleInfo.GetAttack() - battleInfo.GetDefense());
		if (battleInfo.GetSuperiority() > 0)
		{
			damage = damage * 3 / 2;
		}
		else if (battleInfo.GetSuperiority() < 0)
		{
			damage = damage * 2 / 3;
		}
		if (battleInfo.IsCritical())
		{
			damage = damage * 3 / 2;
		}
		if (battleInfo.IsGuarded())
		{
			damage = damage / 2;
		}
		return Mathf.Max(1, damage);
	}

	//! @brief モンスターを倒した：戦利品
	void DefeatMonster(CQuestMonster monster)
	{
		// The monster is hidden but stays in listMonster with 0 HP, which GetMonster, movement and
		// the counts treat as defeated.
		monster.SetActive(false);
		++numDefeatedMonster;
		listDefeatedMonster.Add((ushort)monster.GetCharacterID());
		if (IsConditionTargetMonster(monster.GetCharacterID()))
		{
			++numDefeatedTargetMonster;
		}
		// 狩猟依頼の討伐ポイント：依頼の基準ポイントをクエストのモンスターで分けた、倒した数の分（サーバーも QUEST_CLEAR の
		// 倒した・残ったモンスターから同じく数える）。ダメージ・生存ポイントは QUEST_CLEAR が与えたダメージも HP も運ばないので 0
		if (CGameData.IsSubjugateQuest() && CGameData.IsHuntIDValid(CGameData.GetActiveHuntRequestID()))
		{
			int standardPoint = CGameData.GetFixedHuntData(CGameData.GetActiveHuntRequestID()).standardPoint;
			// Hunt points are differences of running shares, so rounding loses nothing: with
			// standard 100 and 3 monsters, the kills give 33, 33 and 34 for a total of 100.
			CGameData.AddQuestBootyHuntPoint(standardPoint * numDefeatedMonster / listMonster.Count - standardPoint * (numDefeatedMonster - 1) / listMonster.Count);
		}

		// ドロップ（超レア・レア・通常の順に抽選）
		CFixedMonsterData fixedMonsterData = monster.GetMonsterData();
		// The highest drop type is tried first; the first successful roll picks a random slot of
		// that type and ends the loop, so at most one item drops, and none when that slot holds no
		// valid item.
		for (int type = (int)CFixedMonsterData.DROP_ITEM_TYPE.NUM - 1; type >= 0; --type)
		{
			// The player's drop bonus for the type adds to the monster's chance.
			int probability = fixedMonsterData.arrayDropItemProbability[type] + player.GetDropProbability(type);
			if (!Global.Probability(probability))
			{
				continue;
			}
			int top = (type == (int)CFixedMonsterData.DROP_ITEM_TYPE.NORMAL) ? (int)CFixedMonsterData.DROP_ITEM.NORMAL_TOP : (type == (int)CFixedMonsterData.DROP_ITEM_TYPE.RARE) ? (int)CFixedMonsterData.DROP_ITEM.RARE_TOP : (int)CFixedMonsterData.DROP_ITEM.SUPER_RARE_TOP;
			int end = (type == (int)CFixedMonsterData.DROP_ITEM_TYPE.NORMAL) ? (int)CFixedMonsterData.DROP_ITEM.NORMAL_END : (type == (int)CFixedMonsterData.DROP_ITEM_TYPE.RARE) ? (int)CFixedMonsterData.DROP_ITEM.RARE_END : (int)CFixedMonsterData.DROP_ITEM.SUPER_RARE_END;
			int slot = Global.RandRange(top, end);
			int itemID = fixedMonsterData.arrayDropItem[slot].itemID;
			if (CGameData.IsItemIDValid(itemID))
			{
				CGameData.AddQuestBootyMonsterItem(itemID, monster.GetLevel(), 0, 0, 0);
				Debug.Log("Quest monster drop " + itemID);
			}
			break;
		}
		Debug.Log("Quest defeated monster " + monster.GetCharacterID());
	}

	//! @brief 数字を出す
	void DisplayNumber(CQuestNumberManager.NUMBER_INDEX index, CQuestCreature creature, CUIQuestNumber.TYPE type, int number)
	{
		if (numberManager == null)
		{
			return;
		}
		// Numbers appear above the creature's head, in the centered units of
		// ConvertWorldToScreenPosition.
		Vector3 position = ConvertWorldToScreenPosition(creature.GetPosition() + Vector3.up * creature.GetHeight());
		numberManager.Display(index, position.x, position.y, type, number, false);
	}

	//! @brief マスの効果などによるダメージ
	void DamagePlayer(int value)
	{
		player.SubHitPoint(value);
		isDamaged = true;
		DisplayNumber(CQuestNumberManager.NUMBER_INDEX.EXECUTANT, player, CUIQuestNumber.TYPE.DAMAGE, value);
		// Panel damage ends the quest only when the active member is down and no member can take
		// over.
		if (player.GetHitPoint() <= 0 && player.GetNextActiveMember(true) < 0)
		{
			FinishQuest(CGameData.QUEST_END_CONDITION.NOT_CLEAR);
		}
	}

	//==================================================================
	// モンスターの行動
	//==================================================================

	void UpdateMonsterTurn()
	{
		while (monsterTurnIndex < listMonster.Count)
		{
			// The index advances before the checks, so a monster that starts a battle is not
			// revisited when the loop resumes.
			CQuestMonster monster = listMonster[monsterTurnIndex++];
			// Defeated, already acted and sleeping monsters are skipped.
			if (monster.GetHitPoint() <= 0 || monster.IsAlreadyActed() || monster.GetStatus() == CGameData.STATUS.SLEEP)
			{
				continue;
			}
			monster.SetAlreadyActed(true);
			// A monster that ends next to the player starts a battle; when it returns to
			// MONSTER_TURN the loop goes on with the next monster.
			if (MoveMonster(monster))
			{
				// 隣まで来たら攻撃
				StartBattle(monster, false, AFTER_BATTLE.MONSTER_MOVE);
				return;
			}
		}
		// With every monster done, the turn ends on the next frame.
		phase = PHASE.TURN_END;
	}

	//! @brief モンスターを動かす：プレイヤーの隣に着いたら true
	public bool MoveMonster(CQuestMonster monster)
	{
		SVectorI2 playerLocation = player.GetLocation();
		SVectorI2 location = monster.GetLocation();
		// Distance is Manhattan; within the search range the cautious algorithm applies, otherwise
		// the usual one.
		int distance = Mathf.Abs(playerLocation.x - location.x) + Mathf.Abs(playerLocation.y - location.y);
		bool isNoticing = distance <= monster.GetSearchRange();
		CFixedMonsterData.MOVE_ALGO_TYPE algorithm = isNoticing ? monster.GetNormalCautiousAlgo() : monster.GetNormalUsualAlgo();

		// A monster already adjacent attacks unless its algorithm is ESCAPE; ESCAPE_BUT_ATTACK
		// attacks here.
		if (distance == 1 && algorithm != CFixedMonsterData.MOVE_ALGO_TYPE.ESCAPE)
		{
			monster.SetDirection(GetDirection(location, playerLocation));
			return true;
		}
		// Only APPROACH_PLAYER, ESCAPE and ESCAPE_BUT_ATTACK move; any other algorithm stays in
		// place.
		if (algorithm != CFixedMonsterData.MOVE_ALGO_TYPE.APPROACH_PLAYER && algorithm != CFixedMonsterData.MOVE_ALGO_TYPE.ESCAPE && algorithm != CFixedMonsterData.MOVE_ALGO_TYPE.ESCAPE_BUT_ATTACK)
		{
			return false;
		}

		// Up to GetMove(isNight) greedy steps, each to the neighbour that most lowers (approach)
		// or most raises (escape) the distance; ties keep the first in direction order.
		int move = monster.GetMove(isNight);
		for (int step = 0; step < move; ++step)
		{
			SVectorI2 best = location;
			int bestDistance = Mathf.Abs(playerLocation.x - location.x) + Mathf.Abs(playerLocation.y - location.y);
			bool isApproaching = algorithm == CFixedMonsterData.MOVE_ALGO_TYPE.APPROACH_PLAYER;
			for (DIRECTION direction = DIRECTION.DIRECTION_UP; direction <= DIRECTION.DIRECTION_RIGHT; ++direction)
			{
				SVectorI2 next = GetNextLocation(location, direction);
				// Monsters may use monster paths but not a panel holding another live monster or
				// the player.
				if (!IsPassable(next, true) || GetMonster(next) != null || (next.x == playerLocation.x && next.y == playerLocation.y))
				{
					continue;
				}
				int nextDistance = Mathf.Abs(playerLocation.x - next.x) + Mathf.Abs(playerLocation.y - next.y);
				if (isApproaching ? nextDistance < bestDistance : nextDistance > bestDistance)
				{
					best = next;
					bestDistance = nextDistance;
				}
			}
			// When no neighbour improves the distance, movement stops early.
			if (best.x == location.x && best.y == location.y)
			{
				break;
			}
			monster.SetDirection(GetDirection(location, best));
			monster.SetLocation(best);
			location = best;
			// Example: a monster at distance 3 with 2 moves approaches to 2, then 1, faces the
			// player and returns true. Escaping monsters never return true from here.
			if (bestDistance == 1 && isApproaching)
			{
				monster.SetDirection(GetDirection(location, playerLocation));
				return true;
			}
		}
		return false;
	}

	//==================================================================
	// 終了
	//==================================================================

	//! @brief クエストを終える：報酬を確定して結果を送る
	void FinishQuest(CGameData.QUEST_END_CONDITION condition)
	{
		// Ending happens once; later calls during the end phases are ignored.
		if (phase == PHASE.END_START || phase == PHASE.END_CONNECTING || phase == PHASE.END_FINISH)
		{
			return;
		}
		// The end condition is stored for SendQuestResult and the result scene.
		CGameData.SetQuestEndCondition(condition);
		Debug.Log("Quest end: " + condition + " turn " + turn + " defeated " + numDefeatedMonster + " money " + CGameData.GetQuestBootyMoney());

		if (condition == CGameData.QUEST_END_CONDITION.CLEAR)
		{
			// クリア報酬
			if (fixedQuestData.GetClearRewardType(0, isExtended) == CGameData.REWARD_CATEGORY.ITEM)
			{
				// Only ITEM rewards are added here; money and other categories are summed in
				// CreateQuestClearData.
				CGameData.AddQuestRewardItem(fixedQuestData.GetClearRewardValue(0, isExtended));
			}
			// サブクエスト
			for (int i = 0; i < CFixedQuestData.NUM_SUB_QUEST; ++i)
			{
				// Sub-quests are judged only on a clear, each with its own target number.
				if (!IsSubQuestConditionCleared(fixedQuestData.arraySubCondition[i], fixedQuestData.arraySubConditionTargetNumber[i]))
				{
					continue;
				}
				CGameData.SetSubQuestCleared(i);
				if (fixedQuestData.GetClearRewardType(1 + i, isExtended) == CGameData.REWARD_CATEGORY.ITEM)
				{
					CGameData.AddSubQuestRewardItem(i, fixedQuestData.GetClearRewardValue(1 + i, isExtended));
				}
			}
			// Remaining turns give QP when quest level adjustment is on and the quest has a limit.
			if (CGameData.IsAdjustQuestLevel() && maxTurn > 0)
			{
				CGameData.AddQuestBootyTurnPoint(fixedQuestData.GetQPValue(CFixedQuestData.QP_VALUE_TYPE.REMAINS_TURN, maxTurn - turn));
			}
		}

		// クエスト後のプレイヤーの状態
		CQuestPlayerCondition playerCondition = CGameData.GetQuestPlayerCondition();
		// The active member and each member's HP and SP are kept after the quest, whatever the
		// outcome.
		playerCondition.SetActiveMemberIndex(player.GetActiveMember());
		for (int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i)
		{
			playerCondition.SetHitPoint(i, player.GetHitPoint(i));
			playerCondition.SetSkillPoint(i, player.GetSkillPoint(i));
		}

		arrayCardManager[(int)activeCardType].Disappear();
		// Update sends the result on the next frame.
		phase = PHASE.END_START;
	}

	//! @brief サブクエストの条件
	bool IsSubQuestConditionCleared(CFixedQuestData.SUB_CLEAR_CONDITION condition, int targetNumber)
	{
		switch (condition)
		{
		case CFixedQuestData.SUB_CLEAR_CONDITION.DEFEAT_ALL_MONSTER:
			// With no monsters placed this is true.
			return listMonster.TrueForAll(delegate(CQuestMonster m) { return m.GetHitPoint() <= 0; });
		case CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_DAMAGE:
			return !isDamaged;
		case CFixedQuestData.SUB_CLEAR_CONDITION.USE_NO_SKILL:
			return !isSkillUsed;
		case CFixedQuestData.SUB_CLEAR_CONDITION.USE_NO_ITEM:
			return !isItemUsed;
		case CFixedQuestData.SUB_CLEAR_CONDITION.DEFEAT_NO_MONSTER:
			return numDefeatedMonster == 0;
		case CFixedQuestData.SUB_CLEAR_CONDITION.REMAIN_TURN:
			// Example: limit 10, finished on turn 7, target 3 passes since 10 - 7 = 3.
			return maxTurn <= 0 || maxTurn - turn >= targetNumber;
		case CFixedQuestData.SUB_CLEAR_CONDITION.DEFEAT_CERTAIN_NUMBER_OF_MONSTER:
			return numDefeatedMonster >= targetNumber;
		case CFixedQuestData.SUB_CLEAR_CONDITION.CRITICAL_TIMES:
			return CGameData.GetCriticalTimes() >= targetNumber;
		case CFixedQuestData.SUB_CLEAR_CONDITION.GET_ALL_TREASURE:
			// Needs at least one opened box and none left on the map.
			return numTreasureBox > 0 && CountTreasureBox() == 0;
		default:
			return false;
		}
	}

	//! @brief マップに残っている宝箱の数
	int CountTreasureBox()
	{
		int count = 0;
		for (int nZ = 0; nZ < CFixedMapData.NUM_MAP_PARTS_Y; ++nZ)
		{
			for (int nX = 0; nX < CFixedMapData.NUM_MAP_PARTS_X; ++nX)
			{
				if (CFixedMapData.IsMapPartTypeTreasureBox(questMap.GetMapPartType(nX, nZ)))
				{
					++count;
				}
			}
		}
		return count;
	}

	//! @brief 結果をサーバーへ送る（クリアは QUEST_CLEAR、それ以外は QUEST_INTERRUPT）
	void SendQuestResult()
	{
		// Live monsters are counted for both messages.
		int remainMonster = listMonster.FindAll(delegate(CQuestMonster m) { return m.GetHitPoint() > 0; }).Count;
		if (CGameData.GetQuestEndCondition() == CGameData.QUEST_END_CONDITION.CLEAR)
		{
			S_SEND_QUEST_CLEAR_DATA sendData = CreateQuestClearData(remainMonster);
			CProtocolMgr.RegCallBack(E_PROTO.QUEST_CLEAR, new CProtocolMgr.CallBackProtocol(CB_QUEST_END_S), new CProtocolMgr.CallBackProtocol(CB_QUEST_END_F));
			CProtocolMgr.Send(E_PROTO.QUEST_CLEAR, sendData);
		}
		else
		{
			S_SEND_QUEST_INTERRUPT_DATA sendData = new S_SEND_QUEST_INTERRUPT_DATA();
			// An interrupted quest sends only the basket and the remaining monsters.
			SetBasketData(out sendData.BASKET_CORE_BASKET_ID, out sendData.BASKET_CORE_CONTAINER_ID);
			sendData.REMAIN_MONSTER = remainMonster;
			CProtocolMgr.RegCallBack(E_PROTO.QUEST_INTERRUPT, new CProtocolMgr.CallBackProtocol(CB_QUEST_END_S), new CProtocolMgr.CallBackProtocol(CB_QUEST_END_F));
			CProtocolMgr.Send(E_PROTO.QUEST_INTERRUPT, sendData);
		}

		// A transparent mask at depth 200 blocks taps until a reply; both callbacks remove it.
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetDepth(200);
		CUIScreenMask.SetColorColorMask(new Color(0.0f, 0.0f, 0.0f, 0.0f));
	}

	//! @brief 使ったカゴのアイテムを除いたカゴ
	static void SetBasketData(out byte[] arrayBasketID, out string[] arrayContainerID)
	{
		int num = CGameData.GetBasketDataNum();
		arrayBasketID = new byte[num];
		arrayContainerID = new string[num];
		for (int i = 0; i < num; ++i)
		{
			arrayBasketID[i] = (byte)i;
			// Slot i reports its container, or ulong.MaxValue when its item was used during the
			// quest; IDs go out as decimal strings.
			ulong containerID = CGameData.IsUsedBasketItem(i) ? ulong.MaxValue : CGameData.GetBasketData(i).GetContainerID();
			arrayContainerID[i] = containerID.ToString();
		}
	}

	//! @brief QUEST_CLEAR の送信データ（クリア後のクエスト状態・カゴ・手に入れたアイテムとお金）
	S_SEND_QUEST_CLEAR_DATA CreateQuestClearData(int remainMonster)
	{
		S_SEND_QUEST_CLEAR_DATA sendData = new S_SEND_QUEST_CLEAR_DATA();

		// クリア後のクエスト状態（CPostQuest.Apply と同じ規則）
		CQuestData questData = new CQuestData();
		questData.Copy(CGameData.GetQuestData(questID));
		// Day-category episodes keep their clear rank; other areas set both ranks to CLEARED, or
		// HARD_CLEARED in extended mode.
		bool isDayEpisode = CGameData.GetFixedAreaData(fixedQuestData.areaID).IsEpisodeCategoryDay();
		if (!isDayEpisode)
		{
			DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK rank = isExtended ? DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED : DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED;
			questData.SetClearRank(rank);
			questData.SetReplyClearRank(rank);
		}
		byte subQuestState = 0;
		byte replySubQuestState = 0;
		for (int i = 0; i < CFixedQuestData.NUM_SUB_QUEST; ++i)
		{
			if (CGameData.IsSubQuestCleared(i))
			{
				questData.SetSubQuestCleared(i, isExtended);
				questData.SetReplySubQuestCleared(i, isExtended);
			}
			// Bit i holds the normal clear of sub-quest i and bit i + NUM_SUB_QUEST the extended
			// one; with NUM_SUB_QUEST 3, an extended clear of sub-quest 1 sets bit 4, value 16. A
			// byte holds this only while NUM_SUB_QUEST is 4 or less.
			for (int e = 0; e < 2; ++e)
			{
				int bit = i + e * CFixedQuestData.NUM_SUB_QUEST;
				if (questData.IsSubQuestCleared(i, e == 1)) subQuestState |= (byte)(1 << bit);
				if (questData.IsReplySubQuestCleared(i, e == 1)) replySubQuestState |= (byte)(1 << bit);
			}
		}
		// Each QUEST_CORE field is a one-element array for this quest.
		sendData.QUEST_CORE_QUEST_ID = new short[] { (short)questID };
		sendData.QUEST_CORE_CLEAR_RANK = new byte[] { (byte)questData.GetClearRank() };
		sendData.QUEST_CORE_SUBQUEST_STATE = new byte[] { subQuestState };
		sendData.QUEST_CORE_REPLY_CLEAR_RANK = new byte[] { (byte)questData.GetReplyClearRank() };
		sendData.QUEST_CORE_REPLY_SUBQUEST_STATE = new byte[] { replySubQuestState };

		SetBasketData(out sendData.BASKET_CORE_BASKET_ID, out sendData.BASKET_CORE_CONTAINER_ID);

		// 手に入れたアイテム
		List<CContainerData> listContainer = new List<CContainerData>();
		// Items from clear and sub-quest rewards, hidden and normal boxes, gathering and drops are
		// sent in that order.
		for (int i = 0; i < CGameData.GetQuestRewardItemNum(); ++i) listContainer.Add(CGameData.GetQuestRewardItem(i));
		for (int s = 0; s < CFixedQuestData.NUM_SUB_QUEST; ++s)
		{
			for (int i = 0; i < CGameData.GetSubQuestRewardItemNum(s); ++i) listContainer.Add(CGameData.GetSubQuestRewardItem(s, i));
		}
		for (int i = 0; i < CGameData.GetQuestBootyGatherHiddenTreasureItemNum(); ++i) listContainer.Add(CGameData.GetQuestBootyGatherHiddenTreasureItem(i));
		for (int i = 0; i < CGameData.GetQuestBootyGatherTreasureItemNum(); ++i) listContainer.Add(CGameData.GetQuestBootyGatherTreasureItem(i));
		for (int i = 0; i < CGameData.GetQuestBootyGatherItemNum(); ++i) listContainer.Add(CGameData.GetQuestBootyGatherItem(i));
		for (int i = 0; i < CGameData.GetQuestBootyMonsterItemNum(); ++i) listContainer.Add(CGameData.GetQuestBootyMonsterItem(i));
		// Null entries and invalid item IDs are dropped before the arrays are sized.
		listContainer.RemoveAll(delegate(CContainerData c) { return c == null || !CGameData.IsItemIDValid(c.GetItemID()); });

		// All CONTAINER_CORE arrays are parallel: index i describes listContainer[i].
		int num = listContainer.Count;
		sendData.CONTAINER_CORE_CONTAINER_ID = new string[num];
		sendData.CONTAINER_CORE_ITEM_ID = new ushort[num];
		sendData.CONTAINER_CORE_LEVEL = new byte[num];
		sendData.CONTAINER_CORE_EXPERIENCE = new uint[num];
		sendData.CONTAINER_CORE_LIMIT_BREAK = new byte[num];
		sendData.CONTAINER_CORE_PROPERTY_0 = new ushort[num];
		sendData.CONTAINER_CORE_PROPERTY_1 = new ushort[num];
		sendData.CONTAINER_CORE_PROPERTY_2 = new ushort[num];
		sendData.CONTAINER_CORE_PROPERTY_3 = new ushort[num];
		sendData.CONTAINER_CORE_PROPERTY_4 = new ushort[num];
		sendData.CONTAINER_CORE_ACQUIRED = new string[num];
		sendData.CONTAINER_CORE_FAVORITE_FLAG = new byte[num];
		sendData.CONTAINER_CORE_COSTUME_ID = new byte[num];
		for (int i = 0; i < num; ++i)
		{
			CContainerData container = listContainer[i];
			sendData.CONTAINER_CORE_CONTAINER_ID[i] = container.GetContainerID().ToString();
			sendData.CONTAINER_CORE_ITEM_ID[i] = container.GetItemID();
			sendData.CONTAINER_CORE_LEVEL[i] = container.GetLevel();
			sendData.CONTAINER_CORE_EXPERIENCE[i] = container.GetExperience();
			sendData.CONTAINER_CORE_LIMIT_BREAK[i] = container.GetLimitBreak();
			sendData.CONTAINER_CORE_PROPERTY_0[i] = container.GetProperty(0);
			sendData.CONTAINER_CORE_PROPERTY_1[i] = container.GetProperty(1);
			sendData.CONTAINER_CORE_PROPERTY_2[i] = container.GetProperty(2);
			sendData.CONTAINER_CORE_PROPERTY_3[i] = container.GetProperty(3);
			sendData.CONTAINER_CORE_PROPERTY_4[i] = container.GetProperty(4);
			sendData.CONTAINER_CORE_ACQUIRED[i] = container.GetAcquireTime().ToString();
			sendData.CONTAINER_CORE_FAVORITE_FLAG[i] = (byte)(container.IsFavorite() ? 1 : 0);
			sendData.CONTAINER_CORE_COSTUME_ID[i] = container.GetCostumeID();
		}

		// お金・ジェム・ガチャポイント（CPostQuest.Apply が足すものと同じ：拾ったお金・クリア報酬・新たに達成した目標の報酬・宝箱）
		int[] arrayBooty = new int[(int)CGameData.REWARD_CATEGORY.NUM];
		// Picked-up money and the fixed clear money are always added.
		AddBooty(arrayBooty, CGameData.REWARD_CATEGORY.MONEY, CGameData.GetQuestBootyMoney());
		AddBooty(arrayBooty, CGameData.REWARD_CATEGORY.MONEY, fixedQuestData.GetRewardMoney(isExtended));
		CQuestData oldQuestData = CGameData.GetQuestData(questID);
		int clearedRank = (!CGameData.IsSubjugateQuest() && isExtended) ? (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED : (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED;
		// The main clear reward counts only when either stored rank is below the rank this clear
		// reaches, so repeat clears skip it; sub-quest rewards follow the same rule per sub-quest.
		if ((int)oldQuestData.GetClearRank() < clearedRank || (int)oldQuestData.GetReplyClearRank() < clearedRank)
		{
			AddBooty(arrayBooty, fixedQuestData.GetClearRewardType(0, isExtended), fixedQuestData.GetClearRewardValue(0, isExtended));
		}
		for (int i = 0; i < CFixedQuestData.NUM_SUB_QUEST; ++i)
		{
			if (CGameData.IsSubQuestCleared(i) && (!oldQuestData.IsSubQuestCleared(i, isExtended) || !oldQuestData.IsReplySubQuestCleared(i, isExtended)))
			{
				AddBooty(arrayBooty, fixedQuestData.GetClearRewardType(1 + i, isExtended), fixedQuestData.GetClearRewardValue(1 + i, isExtended));
			}
		}
		for (int i = 0; i < CGameData.GetQuestBootyGatherHiddenTreasureNum(); ++i)
		{
			AddBooty(arrayBooty, CGameData.GetQuestBootyGatherHiddenTreasureCategory(i), CGameData.GetQuestBootyGatherHiddenTreasureValue(i));
		}
		for (int i = 0; i < CGameData.GetQuestBootyGatherTreasureNum(); ++i)
		{
			AddBooty(arrayBooty, CGameData.GetQuestBootyGatherTreasureCategory(i), CGameData.GetQuestBootyGatherTreasureValue(i));
		}
		sendData.BOOTY_GAME_MONEY = arrayBooty[(int)CGameData.REWARD_CATEGORY.MONEY];
		sendData.BOOTY_VIRTUAL_MONEY = arrayBooty[(int)CGameData.REWARD_CATEGORY.GEM];
		sendData.BOOTY_GACHA_POINT = arrayBooty[(int)CGameData.REWARD_CATEGORY.GP];
		sendData.REMAIN_MONSTER = remainMonster;
		sendData.DEFEATED_MONSTER = listDefeatedMonster.ToArray();
		sendData.GOT_TREASURE_BOX = listGotTreasureBox.ToArray();
		// No QP values are sent in this message.
		sendData.BOOTY_QP_VALUES = new ushort[0];
		return sendData;
	}

	//! @brief 報酬をカテゴリごとに足す（値が正のものだけ）
	static void AddBooty(int[] arrayBooty, CGameData.REWARD_CATEGORY category, int value)
	{
		// Categories outside the open range NONE to NUM, and zero or negative values, are skipped,
		// so index NONE is never written.
		if (category > CGameData.REWARD_CATEGORY.NONE && category < CGameData.REWARD_CATEGORY.NUM && value > 0)
		{
			arrayBooty[(int)category] += value;
		}
	}

	protected bool CB_QUEST_END_S(E_PROTO _proto, object _param)
	{
		Debug.Log(_proto + ":Success");
		CUIScreenMask.SetActive(false);
		// END_FINISH stops further phase work while the result scene loads.
		phase = PHASE.END_FINISH;

		// 結果画面へ
		CSceneManager.Instance.LoadScene(CSceneManager.SCENE.MM_RESULT);
		return true;
	}

	protected bool CB_QUEST_END_F(E_PROTO _proto, object _param)
	{
		Debug.Log(_proto + ":Failure");
		CUIScreenMask.SetActive(false);

		bool isCritical = false;
		string errorMsg = string.Empty;
		// A null parameter is treated as a connection error and resent after the dialog; a server
		// result is critical and returns to the title.
		if (_param == null)
		{
			errorMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR);
		}
		else
		{
			JSONPack recv = _param as JSONPack;
			errorMsg = WebUtil.GetErrorString((int)_proto, recv.PROTO_RESULT);
			isCritical = true;
		}

		serverDialogOK.OpenDialog(errorMsg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, (int userID) =>
		{
			serverDialogOK.CloseDialog(() =>
			{
				if (isCritical)
				{
					CSingleton<CMainMenuManager>.Instance.ReturnTitle();
				}
				else
				{
					// 通信ミスは送り直す
					phase = PHASE.END_START;
				}
			}, true);
		});
		return true;
	}

	//==================================================================
	// 表示
	//==================================================================

	void UpdateView()
	{
		if (player == null)
		{
			return;
		}
		if (moveCamera != null)
		{
			moveCamera.Update();
		}
		// Creatures scale with the current zoom against the default size; defeated monsters are no
		// longer updated.
		float cameraSizeRate = Camera.main.orthographicSize / DEFAULT_CAMERA_SIZE;
		player.Update(cameraSizeRate, isNight);
		foreach (CQuestMonster monster in listMonster)
		{
			if (monster.GetHitPoint() > 0)
			{
				monster.Update(cameraSizeRate, isNight);
			}
		}
		foreach (CQuestGate gate in listGate)
		{
			gate.Update(false);
		}
		foreach (CQuestCardManager cardManager in arrayCardManager)
		{
			if (cardManager != null)
			{
				cardManager.UpdateAppearAnimation();
				cardManager.UpdateChangeAnimation();
			}
		}
		if (numberManager != null)
		{
			numberManager.Update();
			numberManager.UpdateCritical();
		}
	}

	void OnDestroy()
	{
		// Relies on PHASE order: the map is terminated once its wait has ended, and the loaders
		// once the phase has passed LOAD_MODEL_START, where their Initialize runs.
		if (questMap != null && phase >= PHASE.LOAD_MODEL_START)
		{
			questMap.Terminate();
		}
		if (phase > PHASE.LOAD_MODEL_START)
		{
			CSkillCardLoader.Terminate();
			CMoveCardLoader.Terminate();
			CMonsterModelLoader.Terminate();
			CUIMonsterStlLLoader.Terminate();
			CWeaponModelLoader.Terminate();
			CCharacterModelLoader.Terminate();
		}
		if (numberManager != null)
		{
			numberManager.Terminate();
		}
	}
}
