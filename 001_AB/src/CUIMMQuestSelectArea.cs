/*
 * Sets up and runs the quest area selection overlay on the main map: a world-change button, a
 * shortcut button, edit and area-event buttons on the two screen edges, and four scroll arrows.
 * InitSub places and styles the buttons, hands the arrows to the shared map controller and adds
 * UpdateEnableCommands to the surrogate's per-frame callback. On each frame, the edit and event
 * buttons are enabled from the clear rank of two fixed quests, the arrows bob back and forth, and
 * the two side buttons move between a lower and an upper row depending on which arrows are active.
 * ExecuteAnimOut fades the overlay and switches the map back to masked, static and non-colliding.
 */
using UnityEngine;

public class CUIMMQuestSelectArea : CUIParts {
	/// <summary>
	/// Arrow bob constants: a one-second cycle split into halves, where the first half moves the
	/// arrows inward and the second half moves them back.
	/// </summary>
	private const float NUM_ARROW_ANIM_MOVE = 40.0f;
	private const float TIME_ARROW_ANIM_CNT = 1.0f;
	private const float TIME_ARROW_ANIM_CNT_H = TIME_ARROW_ANIM_CNT * 0.5f;
	/// <summary>
	/// The two Y rows used by the edit and event buttons and their base sprites; comPosY records
	/// which row is current.
	/// </summary>
	private const float UP_Y = 410;
	private const float DOWN_Y = -540;

	public class Description {
		
	}

	/// <summary>
	/// User IDs attached to this overlay's buttons through SetPartsUserId; this class's own OnClick
	/// does nothing with them.
	/// </summary>
	public enum COMMAND {
		MOVE_AREA = -10,			// 横移動マップ選択

		EDIT = -20,					// 編成
		AREA_EVENT = -30,			// エリアイベント
		SHORTCUT = -40,				// ショートカット
	}

	private enum PARTS {
		SEL_AREA,			// エリア選択

		BTN_WORLD,			// ワールド

		BTN_EVENT,			// エリアイベント
		BTN_EDIT,			// 編成
		BTN_SHORTCUT,		// ショートカット

		ITEM_TOP,			// アイテムボタン上
	}

	private float arrowAnimCntTime = 0.0f;
	/// <summary>
	/// Filled in InitSub as 0 top, 1 bottom, 2 left, 3 right; UpdateArrowAnim and UpdateCommandPos
	/// rely on that order.
	/// </summary>
	private GameObject[] goArrow = new GameObject[4];
	/// <summary>
	/// Starts at DOWN_Y to match where InitSub first places the edit and event buttons.
	/// </summary>
	private float comPosY = DOWN_Y;

	// =============================================== public methods

	public CUIMMQuestSelectArea() {
		
	}

	public override void OnClick(int userId) {
	}

	public override void InitSub() {
		base.InitSub();

		// マスク設定
		CMMQuestScene.ctrlMap.EnableCollider(true);
		CMMQuestScene.ctrlMap.EnableMapMask(false);
		CMMQuestScene.ctrlMap.EnableStatic(false);

		// If no world record exists, the rest of setup, including the update callback, is skipped.
		// The world name sprite uses the two-digit world ID, so world 3 gives a name ending in
		// "_03".
		CFixedWorldData worldData = CGameData.GetFixedWorldData(CGameData.GetActiveWorldID());
		if(worldData == null) {
			Global.Assert(false);
			return;
		}
		(this.uiParts.transform.FindChild("SprWorldName")).GetComponent<UISprite>().spriteName = "03_caption_world_" + 
			CGameData.GetActiveWorldID().ToString("00");

		// 移動ボタン
		goArrow[0] = this.uiParts.transform.FindChild("SprArrowTop").gameObject;
		goArrow[1] = this.uiParts.transform.FindChild("SprArrowBottom").gameObject;
		goArrow[2] = this.uiParts.transform.FindChild("SprArrowLeft").gameObject;
		goArrow[3] = this.uiParts.transform.FindChild("SprArrowRight").gameObject;
		// The map controller receives the arrow objects, and UpdateCommandPos later reads their
		// activeSelf flags.
		CMMQuestScene.ctrlMap.SetScrollableGameObjects(goArrow);

		// ボタン設定
		CUIMenuButtonController buttonCtrl = this.uiPartsList[(int)PARTS.BTN_WORLD].GetComponent<CUIMenuButtonController>();
		buttonCtrl.SetPosition(-389f, 605f);
		buttonCtrl.SetSize(264f, 120f);
		buttonCtrl.SetBaseSprite(
			CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMQuest"),
			"03_btn_map_change_0",
			UISprite.Type.Simple
		);
		buttonCtrl.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_AREA, (int)COMMAND.MOVE_AREA);
		buttonCtrl.AdjustDepthWidget(6);

		// Counts unlocked worlds so the world button shows only when there are at least two; with
		// one unlocked world it is hidden.
		int unlockedWorld = 0;
		CValiableDataMgr.WORLD.LIST.ForEach((CWorldData data)=> {
			if(data.GetState() == DefsFixEnum.E_FIX_DEFS_WORLD_STATE.UNLOCKED) {
				++unlockedWorld;
			}
		});
		this.uiPartsList[(int)PARTS.BTN_WORLD].SetActive(unlockedWorld > 1);

		// ショートカット
		buttonCtrl = this.uiPartsList[(int)PARTS.BTN_SHORTCUT].GetComponent<CUIMenuButtonController>();
		buttonCtrl.SetPosition(406f, 626f);
		buttonCtrl.SetSize(267f, 120f);
		buttonCtrl.SetBaseSprite(
			CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMQuest"),
			"90_btn_shortcut_0",
			UISprite.Type.Simple
		);
		buttonCtrl.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_AREA, (int)COMMAND.SHORTCUT);
		buttonCtrl.AdjustDepthWidget(10);
		this.uiPartsList[(int)PARTS.BTN_SHORTCUT].SetActive(true);	// 常に有効

		// 編成ボタン
		float magni = Global.MagnificationToStandardClamp();
		float width  = Global.ScreenSize.x * magni;
		float width0 = width * 0.5f;
		
		buttonCtrl = this.uiPartsList[(int)PARTS.BTN_EDIT].GetComponent<CUIMenuButtonController>();
		buttonCtrl.SetPosition(width0 - 120f, DOWN_Y);
		buttonCtrl.SetSize(252f, 252f);
		buttonCtrl.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_AREA, (int)COMMAND.EDIT);
		buttonCtrl.AdjustDepthWidget(6);
		buttonCtrl.SetActiveBaseSprite(true);
		buttonCtrl.SetBaseSprite("02_btn_submenu_bluebase_0", UISprite.Type.Simple);
		buttonCtrl.SetActiveIconSprite(true);
		buttonCtrl.SetIconSprite("02_btn_submenu_kaiaku_0", UISprite.Type.Simple);
		buttonCtrl.SetSizeIcon(220, 188);
		buttonCtrl.SetBatchPosition(66, 66);
		buttonCtrl.SetBatchNum(0);
		buttonCtrl.SetBatchExPosition(66, 66);
		buttonCtrl.SetBatchEx(false);
		// Edit starts disabled and untouchable; UpdateEnableEdit sets its real state on the first
		// update.
		buttonCtrl.SetState(CUIMenuButtonController.STATE.DISABLE);
		buttonCtrl.SetEnableTouch(false);

		this.uiParts.transform.FindChild("SprBaseR").SetLocalPosX(width0 - 60);

		// エリアイベント

		buttonCtrl = this.uiPartsList[(int)PARTS.BTN_EVENT].GetComponent<CUIMenuButtonController>();
		buttonCtrl.SetPosition(-width0 + 120f, DOWN_Y);
		buttonCtrl.SetSize(252f, 252f);
		buttonCtrl.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_AREA, (int)COMMAND.AREA_EVENT);
		buttonCtrl.AdjustDepthWidget(6);
		buttonCtrl.SetActiveBaseSprite(true);
		buttonCtrl.SetBaseSprite("02_btn_submenu_bluebase_0", UISprite.Type.Simple);
		buttonCtrl.SetActiveIconSprite(true);
		buttonCtrl.SetIconSprite("03_btn_submenu_event_0", UISprite.Type.Simple);
		buttonCtrl.SetSizeIcon(220, 188);
		buttonCtrl.SetBatchPosition(66, 66);
		buttonCtrl.SetBatchNum(0);
		buttonCtrl.SetBatchExPosition(66, 66);
		buttonCtrl.SetBatchEx(false);

		this.uiParts.transform.FindChild("SprBaseL").SetLocalPosX(-width0 + 60);

		// Applies the row choice once before the first update, so a bottom arrow that is already
		// hidden lifts the buttons right away.
		UpdateCommandPos();

		// コールバック
		if(this.surrogate.callbackUpdateFunc == null) {
			this.surrogate.callbackUpdateFunc = new System.Action(UpdateEnableCommands);
		}
		else {
			this.surrogate.callbackUpdateFunc += new System.Action(UpdateEnableCommands);
		}
	}

	public override void ExecuteAnimIn() {
		SetAnimationFade(true, new GameObject[] { this.uiParts }); 
	}

	public override void ExecuteAnimOut() {
		// Without a pro license, the fade is skipped and only the map settings are switched back.
		if(!Global.HasProLicense()) {
			CMMQuestScene.ctrlMap.EnableCollider(false);
			CMMQuestScene.ctrlMap.EnableMapMask(true);
			CMMQuestScene.ctrlMap.EnableStatic(true);

			return;
		}

		SetAnimationFade(false, new GameObject[] { this.uiParts }); 

		// マスク設定
		CMMQuestScene.ctrlMap.EnableCollider(false);
		CMMQuestScene.ctrlMap.EnableMapMask(true);
		CMMQuestScene.ctrlMap.EnableStatic(true);
	}

	/// <summary>
	/// Shows the extra badge only while editing is unlocked; otherwise it is forced off no matter
	/// what the mix check would return.
	/// </summary>
	public void UpdateEditBtnBatch() {
		CUIMenuButtonController buttonCtrl = this.uiPartsList[(int)PARTS.BTN_EDIT].GetComponent<CUIMenuButtonController>();

		if(IsEnableEdit()) {
			// 交換所チェック
			buttonCtrl.SetBatchEx(CGameData.IsAchievableEnableMixCustomerAvailableData());
		}
		else {
			buttonCtrl.SetBatchEx(false);
		}
	}

	// =============================================== private methods

	private void UpdateEnableCommands() {
		UpdateEnableEdit();
		UpdateEnableEventQuest();
		UpdateArrowAnim();
		UpdateCommandPos();
	}

	private bool IsEnableEdit() {
		// True once the quest data fetched with ID 103 has a clear rank of CLEARED or above; this
		// also gates the edit badge in UpdateEditBtnBatch.
		return (CGameData.GetQuestData(103).GetClearRank() >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED);
	}

	private void UpdateEnableEdit() {
		CUIMenuButtonController buttonCtrl = this.uiPartsList[(int)PARTS.BTN_EDIT].GetComponent<CUIMenuButtonController>();

		bool isEnable = IsEnableEdit();
		buttonCtrl.SetState(isEnable ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
		buttonCtrl.SetEnableTouch(isEnable);
	}

	private bool IsEnableEventQuest() {
		return (CGameData.GetQuestData(104).GetClearRank() >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED);
	}

	private void UpdateEnableEventQuest() {
		CUIMenuButtonController buttonCtrl = this.uiPartsList[(int)PARTS.BTN_EVENT].GetComponent<CUIMenuButtonController>();
		
		bool isEnable = IsEnableEventQuest();
		buttonCtrl.SetState(isEnable ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
		buttonCtrl.SetEnableTouch(isEnable);
	}

	private void UpdateArrowAnim() {
		// Once past one second, %= wraps the time into [0, 1) and keeps the overshoot.
		this.arrowAnimCntTime += Time.deltaTime;
		if(this.arrowAnimCntTime > TIME_ARROW_ANIM_CNT) {
			this.arrowAnimCntTime %= TIME_ARROW_ANIM_CNT;
		}

		float anim = 0.0f;

		// Gives a triangle wave peaking at 20 rather than 40: t = 0.25 gives 10, t = 0.5 takes the
		// second branch for 40 − 20 = 20, t = 0.75 gives 40 − 30 = 10, and t near 1 gives about 0.
		if(this.arrowAnimCntTime < TIME_ARROW_ANIM_CNT_H) {
			anim = this.arrowAnimCntTime * NUM_ARROW_ANIM_MOVE;
		}
		else {
			anim = NUM_ARROW_ANIM_MOVE - this.arrowAnimCntTime * NUM_ARROW_ANIM_MOVE;
		}

		// Top and bottom arrows move inward along Y, and the side arrows move inward along X while
		// tracking the current screen half-width.
		float magni = Global.MagnificationToStandardClamp();
		float width  = Global.ScreenSize.x * magni;
		float width0 = width * 0.5f;

		(this.goArrow[0].transform).SetLocalPosY(548f - anim);
		(this.goArrow[1].transform).SetLocalPosY(-635f + anim);

		(this.goArrow[2].transform).SetLocalPosX(-width0 + 80f + anim);
		(this.goArrow[3].transform).SetLocalPosX( width0 -  80f - anim);
	}

	private void UpdateCommandPos() {
		float magni = Global.MagnificationToStandardClamp();
		float width  = Global.ScreenSize.x * magni;
		float width0 = width * 0.5f;

		// When the bottom arrow is hidden and the buttons are still low, both side buttons and
		// their bases move up to UP_Y; checking comPosY makes this happen once per change rather
		// than every frame.
		if(!this.goArrow[1].activeSelf && this.comPosY == DOWN_Y) {
			this.comPosY = UP_Y;

			CUIMenuButtonController buttonCtrl;
			
			buttonCtrl = this.uiPartsList[(int)PARTS.BTN_EDIT].GetComponent<CUIMenuButtonController>();
			buttonCtrl.SetPosition(width0 - 120f, UP_Y);
			(this.uiParts.transform.FindChild("SprBaseR")).SetLocalPosXY(width0 - 60f, UP_Y);

			buttonCtrl = this.uiPartsList[(int)PARTS.BTN_EVENT].GetComponent<CUIMenuButtonController>();
			buttonCtrl.SetPosition(-width0 + 120f, UP_Y);
			(this.uiParts.transform.FindChild("SprBaseL")).SetLocalPosXY(-width0 + 60f, UP_Y);
		}

		// The reverse case: a hidden top arrow while the buttons are up sends them back down to
		// DOWN_Y.
		if(!this.goArrow[0].activeSelf && this.comPosY == UP_Y) {
			this.comPosY = DOWN_Y;

			CUIMenuButtonController buttonCtrl;
			
			buttonCtrl = this.uiPartsList[(int)PARTS.BTN_EDIT].GetComponent<CUIMenuButtonController>();
			buttonCtrl.SetPosition(width0 - 120f, DOWN_Y);
			(this.uiParts.transform.FindChild("SprBaseR")).SetLocalPosXY(width0 - 60f, DOWN_Y); 

			buttonCtrl = this.uiPartsList[(int)PARTS.BTN_EVENT].GetComponent<CUIMenuButtonController>();
			buttonCtrl.SetPosition(-width0 + 120f, DOWN_Y);
			(this.uiParts.transform.FindChild("SprBaseL")).SetLocalPosXY(-width0 + 60f, DOWN_Y); 
		}
	}
}
