/*
 * Plays the sequence that reveals newly unlocked quest areas on the map, driven frame by frame by
 * UpdateOpenArea, which Create hooks onto the surrogate's update callback. Create copies the map
 * controller and the two area ID lists, turns off the map collider and starts the state machine in
 * WAIT_FADE. Each valid ID in openAreaIDList is highlighted, panned to and announced in a dialog,
 * one at a time, and then only the first entry of openReverseAreaIDList gets a pan and a dialog.
 * The map may then pan back to CUIMapController.initAreaID, after which END turns the collider
 * back on and reports -1 through callbackOnClickFunc.
 */
using UnityEngine;

public class CUIMMQuestOpenArea : CUIParts {
	/// <summary>
	/// Bundles the arguments for Create, which stores these same list references, so later changes
	/// to the lists by the caller are seen by the running sequence.
	/// </summary>
	public class Description {
		public CUIMapController mapCtrl;
		public System.Collections.Generic.List<int> openAreaIDList;
		public System.Collections.Generic.List<int> openReverseAreaIDList;

		public Description(
			CUIMapController mapCtrl,
			System.Collections.Generic.List<int> openAreaIDList,
			System.Collections.Generic.List<int> openReverseAreaIDList
		) {
			this.mapCtrl = mapCtrl;
			this.openAreaIDList = openAreaIDList;
			this.openReverseAreaIDList = openReverseAreaIDList;
		}
	}

	// =============================================== public methods

	public override void OnClick(int userId) {
	}

	public override void InitSub() {
		base.InitSub();
	}

	public override void ExecuteAnimIn() {
	}

	public override void ExecuteAnimOut() {
	}


	// ----------------------------------------------- create

	public void Create(Description description) {
		this.mapCtrl = description.mapCtrl;
		this.openAreaIDList = description.openAreaIDList;
		this.openReverseAreaIDList = description.openReverseAreaIDList;

		// Chains UpdateOpenArea after any update callback already set, rather than replacing it.
		if (this.surrogate.callbackUpdateFunc == null) {
			this.surrogate.callbackUpdateFunc = new System.Action(this.UpdateOpenArea);
		}
		else {
			this.surrogate.callbackUpdateFunc += new System.Action(this.UpdateOpenArea);
		}

		// Map input stays off for the whole sequence until END turns the collider back on.
		this.mapCtrl.EnableCollider(false);
		this.mapCtrl.EnableStatic(false);

		// Create must run before the sequence can start: state begins as NUM, which no case in
		// UpdateOpenArea handles, so updates do nothing until this line.
		this.indexList = 0;
		this.state = STATE.WAIT_FADE;
	}
	
	// =============================================== private methods
	private enum STATE {
		WAIT_FADE = 0,	// フェードアウトまで待機
		OPEN,			// 開放表示
		MOVE,			// マップ移動

		DIALOG,			// ダイアログ
		WAIT,			// 入力待ち

		REVERSE_MOVE,	// マップ移動（逆探索ダイアログ表示前）
		REVERSE,		// 逆探索ダイアログ

		LAST_MOVE,		// マップ移動（クエスト選択画面移行時の最後のエリア戻る）

		END,			// 終了

		NUM
	};

	/// <summary>
	/// Frames spent on each pan: 24 easing frames, then a snap onto the target on the 25th.
	/// </summary>
	private const int NUM_MOVE_CNT = 25;
	private CUIMapController mapCtrl = null;				// マップクラス

	private System.Collections.Generic.List<int> openAreaIDList = null;		// 今回開放したエリア
	private int indexList = 0;
	private System.Collections.Generic.List<int> openReverseAreaIDList = null;	// 逆探索し解放したエリア

	private STATE state = STATE.NUM;

	private CFixedAreaData fixAreaData = null;
	private int moveCnt = 0;

	/// <summary>
	/// Becomes true once any announced area differs from initAreaID and then stays true; it decides
	/// whether the sequence ends by panning back with LAST_MOVE.
	/// </summary>
	private bool isLast = false;

	private CUIUtl.CUIMsgDialogOK msgDialogOK = new CUIUtl.CUIMsgDialogOK();
	private CUIEpisodeButtonController targetCtrlEpiBtns = null;


	private void UpdateOpenArea() {
		switch(this.state) {
			case STATE.WAIT_FADE:
			{
				// Holds the first area back until the fade-in has fully finished.
				if(CFade.Instance.IsFadeIn() && !CFade.Instance.IsFade()) {
					this.state = STATE.OPEN;
					this.isLast = false;
				}
			}
			break;

			case STATE.OPEN:
			{
				// Once every ID in openAreaIDList has been consumed, the reverse list is handled,
				// and only its first entry is panned to.
				if(this.indexList >= this.openAreaIDList.Count) {
					if(this.openReverseAreaIDList.Count > 0) {
						this.fixAreaData = CGameData.GetFixedAreaData(this.openReverseAreaIDList[0]);
						this.moveCnt = NUM_MOVE_CNT;

						// エリア開放演出
						this.targetCtrlEpiBtns = null;
						if(this.mapCtrl.dictCtrlEpiBtns.ContainsKey(this.openReverseAreaIDList[0])) {
							this.targetCtrlEpiBtns = this.mapCtrl.dictCtrlEpiBtns[this.openReverseAreaIDList[0]];
							this.targetCtrlEpiBtns.SetBtnState(CUIEpisodeButtonController.BTN_STATE.SELECTED);

							CSingleton<CEffectManager>.Instance.CreateEffectUIWithTrans(
								EFFECT_ID.UI_QUEST_START_A_00,
								this.targetCtrlEpiBtns.transform.localPosition + new Vector3(30, -30),
								false,
								"MapPanel/Map"
							);
						}

						CSoundManager.Instance.PlaySE(SE_ID.DECIDE);

						this.state = STATE.REVERSE_MOVE;

						if(!this.isLast) {
							this.isLast = (CUIMapController.initAreaID != this.openReverseAreaIDList[0]);
						}
					}
					else if(this.isLast) {
						this.fixAreaData = CGameData.GetFixedAreaData(CUIMapController.initAreaID);
						this.moveCnt = NUM_MOVE_CNT;

						this.state = STATE.LAST_MOVE;
					}
					else {
						this.state = STATE.END;
					}
				}
				else {
					// indexList advances before the validity check, so an invalid ID is simply
					// skipped: the state stays OPEN and the next update moves on to the following
					// entry without touching isLast.
					int nextAreaID = this.openAreaIDList[this.indexList++];

					if(!CGameData.IsAreaIDValid(nextAreaID)) {
						break;	// 未実装エリア
					}

					this.fixAreaData = CGameData.GetFixedAreaData(nextAreaID);
					this.moveCnt = NUM_MOVE_CNT;

					// エリア開放演出
					this.targetCtrlEpiBtns = null;
					if(this.mapCtrl.dictCtrlEpiBtns.ContainsKey(nextAreaID)) {
						this.targetCtrlEpiBtns = this.mapCtrl.dictCtrlEpiBtns[nextAreaID];
						this.targetCtrlEpiBtns.SetBtnState(CUIEpisodeButtonController.BTN_STATE.SELECTED);

						CSingleton<CEffectManager>.Instance.CreateEffectUIWithTrans(
							EFFECT_ID.UI_QUEST_START_A_00,
							this.targetCtrlEpiBtns.transform.localPosition + new Vector3(30, -30),
							false,
							"MapPanel/Map"
						);
					}

					CSoundManager.Instance.PlaySE(SE_ID.DECIDE);

					this.state = STATE.MOVE;

					if(!this.isLast) {
						// Example: with initAreaID 3 and openAreaIDList [3, 5], isLast stays false
						// after 3 and turns true after 5, so the sequence ends with a pan back to
						// area 3.
						this.isLast = (CUIMapController.initAreaID != nextAreaID);
					}
				}
			}
			break;

			case STATE.MOVE:
			case STATE.REVERSE_MOVE:
			case STATE.LAST_MOVE:
			{
				// Each frame closes 40% of the remaining distance, so after 24 frames about 0.6^24
				// ≈ 0.000005 of the gap remains and the 25th frame snaps exactly onto the target;
				// the pan counts frames, so its length in seconds depends on frame rate.
				Vector3 targetMapPos = this.mapCtrl.GetMapPosition(this.fixAreaData.displayPosition, 0);

				--this.moveCnt;
				if(this.moveCnt == 0) {
					this.mapCtrl.SetMapLocalPosition(targetMapPos);

					if(this.state == STATE.MOVE) {
						this.state = STATE.DIALOG;
					}
					else if(this.state == STATE.REVERSE_MOVE) {
						this.state = STATE.REVERSE;
					}
					else {
						this.state = STATE.END;
					}
				}
				else {
					Vector3 nextMapPos = Vector3.Lerp(this.mapCtrl.GetMapLocalPosition(), targetMapPos, 0.4f);
					this.mapCtrl.SetMapLocalPosition(nextMapPos);
				}
			}
			break;

			case STATE.DIALOG:
			{
				// The area name is set right before the unlock message is fetched for the dialog.
				CMessageManager.SetString(this.fixAreaData.name);

				this.msgDialogOK.OpenDialog(
					CMessageManager.GetMessage(MSG_ID.MENU_QUEST_EPISODE_UNLOCKED),
					CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
					0,
					(int userID)=> {
						this.msgDialogOK.CloseDialog(
							()=> {
								if(this.targetCtrlEpiBtns != null) {
									this.targetCtrlEpiBtns.SetBtnState(CUIEpisodeButtonController.BTN_STATE.NORMAL);
									this.targetCtrlEpiBtns = null;
								}
								this.state = STATE.OPEN;
							}
						);
					}
				);
				// WAIT does nothing on its own; only the dialog's close callback moves the state
				// on, back to OPEN for the next area.
				this.state = STATE.WAIT;
			}
			break;

			case STATE.WAIT:
			{
				break;
			}

			case STATE.REVERSE:
			{
				Global.Assert(this.openReverseAreaIDList.Count > 0);
				
				int areaID = this.openReverseAreaIDList[0];
				this.fixAreaData = CGameData.GetFixedAreaData(areaID);

				// Plural wording is chosen when more than one reverse area was unlocked, though
				// only the first area's name is set.
				MSG_ID msgID = (this.openReverseAreaIDList.Count > 1) ? MSG_ID.MENU_QUEST_SOME_URA_EPISODE_UNLOCKED : MSG_ID.MENU_QUEST_ONE_URA_EPISODE_UNLOCKED; 

				CMessageManager.SetString(this.fixAreaData.name);

				this.msgDialogOK.OpenDialog(
					CMessageManager.GetMessage(msgID),
					CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
					0,
					(int userID)=> {
						this.msgDialogOK.CloseDialog(
							()=> {
								if(this.targetCtrlEpiBtns != null) {
									this.targetCtrlEpiBtns.SetBtnState(CUIEpisodeButtonController.BTN_STATE.NORMAL);
									this.targetCtrlEpiBtns = null;
								}

								if(this.isLast) {
									this.fixAreaData = CGameData.GetFixedAreaData(CUIMapController.initAreaID);
									this.moveCnt = NUM_MOVE_CNT;

									this.state = STATE.LAST_MOVE;
								}
								else {
									this.state = STATE.END;
								}
							}
						);
					}
				);
				this.state = STATE.WAIT;
				
				break;
			}

			case STATE.END:
			{
				// Restores map input and reports -1 to the owner; switching to WAIT keeps that
				// callback from firing again on later frames.
				this.mapCtrl.EnableCollider(true);
				this.mapCtrl.EnableStatic(false);
				
				if(this.callbackOnClickFunc != null) {
					this.callbackOnClickFunc(-1);
				}
				
				this.state = STATE.WAIT;
				break;
			}
		}
	}
}
