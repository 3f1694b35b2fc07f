/*
 * Drives a name-entry panel with two states. In the input state the text field takes touches and
 * the decision and return buttons show. In the confirmation state the field's collider is off and
 * yes/no buttons replace those buttons. Clicks reach OnClick as the user IDs given in SetupButton:
 * 1000 (decision) enters confirmation and 1003 (no) leaves it. InitSub must run before SetMode,
 * since SetMode uses the button controllers InitSub fetches.
 */
using UnityEngine;

public class CUIScreenKeyboardInput : CUIParts {
	/// <summary>
	/// Indexes into uiPartsList, so each entry has to sit at the position its value names.
	/// </summary>
	private enum PARTS {
		INPUT_STRING,
		DECISION_BTN,
		RETURN_BTN,
		YES_BTN,
		NO_BTN
	}
	
	/// <summary>
	/// NAME hides the return button in every state; RENAME shows it in the input state and moves
	/// the decision button.
	/// </summary>
	public enum MODE {
		NAME,
		RENAME,
	}
	
	private MODE mode;
    private UIInput uiInput = null;
	private UILabel lblInputLabel = null;
	private UILabel lblCaption = null;
	private UILabel lblExplanation = null;
	private CUIMenuButtonController ctrlDecisionMenuBtn = null;
	private CUIMenuButtonController ctrlReturnMenuBtn = null;

	// 確認.
	private CUIMenuButtonController ctrlYesMenuBtn = null;
	private CUIMenuButtonController ctrlNoMenuBtn = null;

	public override void OnClick( int userId ) {
		switch(userId) {
		case 1000:
			this.EnableConfirmation(true);
			break;
		case 1003:
			this.EnableConfirmation(false);
			break;
		}
	}

	public override void InitSub() {
		base.InitSub();
		
		Transform parentTransform = uiPartsList[0].transform;
		Transform inputTransform = parentTransform.FindChild("Input");

		parentTransform.SetLocalPosXY(0, 0);
        this.uiInput = inputTransform.GetComponent<UIInput>();
		this.lblInputLabel = inputTransform.FindChild("Label").GetComponent<UILabel>();
		this.lblCaption = parentTransform.FindChild("LblCaption").GetComponent<UILabel>();
		this.lblCaption.color = FontColor.Normal;
		this.lblExplanation = parentTransform.FindChild("LblExplanation").GetComponent<UILabel>();
		this.lblExplanation.color = FontColor.Normal;

		// 通常状態.
		ctrlDecisionMenuBtn = uiPartsList[(int)PARTS.DECISION_BTN].GetComponent<CUIMenuButtonController>();
        this.ctrlDecisionMenuBtn.clickSE = SE_ID.DECIDE;
		this.SetupButton(
			this.ctrlDecisionMenuBtn,
			1000,
			1, -200,
			// 決定ボタン.
			"01_btn_kettei_0");
		// The decision button starts disabled and untouchable because the input starts out with no
		// text; UpdateButtonState turns it back on once text appears.
		this.ctrlDecisionMenuBtn.SetState(CUIMenuButtonController.STATE.DISABLE);
		this.ctrlDecisionMenuBtn.SetEnableTouch(false);

		// 戻る ボタン.
		ctrlReturnMenuBtn = uiPartsList[(int)PARTS.RETURN_BTN].GetComponent<CUIMenuButtonController>();
        this.ctrlReturnMenuBtn.clickSE = SE_ID.CANCEL01;
		this.SetupButton(
			this.ctrlReturnMenuBtn,
			1001,
			200, -200,
			// 戻るボタン.
			"01_btn_modoru_0");

		// 確認用 YES ボタン.
		ctrlYesMenuBtn = uiPartsList[(int)PARTS.YES_BTN].GetComponent<CUIMenuButtonController>();
        this.ctrlYesMenuBtn.clickSE = SE_ID.DECIDE;
		this.SetupButton(
			this.ctrlYesMenuBtn,
			1002,
			-200, -200,
			// 決定ボタン.
			"01_btn_kettei_0");

		// 確認用 戻る ボタン.
		ctrlNoMenuBtn = uiPartsList[(int)PARTS.NO_BTN].GetComponent<CUIMenuButtonController>();
        this.ctrlNoMenuBtn.clickSE = SE_ID.CANCEL01;
		this.SetupButton(
			this.ctrlNoMenuBtn,
			1003,
			200, -200,
			// 戻るボタン.
			"01_btn_modoru_0");

		// Starting in the input state also sets the caption and explanation texts and hides the
		// yes/no buttons.
		this.EnableConfirmation(false);
		this.AdjustDepthWidget(1);
	}

	/// <summary>
	/// SetMode.
	/// </summary>
	public void SetMode(MODE mode) {
		this.mode = mode;
		if(this.mode == MODE.NAME) {
			this.ctrlReturnMenuBtn.SetActive(false);
		} else if(this.mode == MODE.RENAME) {
			this.ctrlReturnMenuBtn.SetActive(true);
			// In RENAME the decision button takes the position of the yes button, which is placed
			// at x -200. The return button at x 200 is then beside it rather than near the
			// decision button's default x of 1.
			this.ctrlDecisionMenuBtn.transform.position = this.ctrlYesMenuBtn.transform.position;
		} else {
			Global.Warn();
		}
	}

	public override void ExecuteAnimIn() {
		this.SetAnimationOpenClose(true, new GameObject[] {
			uiPartsList[(int)PARTS.INPUT_STRING],
		});
	}
	public override void ExecuteAnimOut() {
		this.SetAnimationOpenClose(false, new GameObject[] {
			uiPartsList[(int)PARTS.INPUT_STRING],
		});
	}

	/// <summary>
	/// UpdateButtonState.
	/// </summary>
    public void UpdateButtonState() {
		// 決定ボタン.
		if(this.ctrlDecisionMenuBtn != null) {
			// Only transitions are applied. A disabled button is enabled once text exists, and an
			// enabled one is disabled once the text is empty, so repeated calls with no change do
			// nothing.
			if(this.ctrlDecisionMenuBtn.GetState() == CUIMenuButtonController.STATE.DISABLE) {
				if(this.GetInputString().Length > 0) {
					this.ctrlDecisionMenuBtn.SetState(CUIMenuButtonController.STATE.NORMAL);
					this.ctrlDecisionMenuBtn.SetEnableTouch(true);
				}
			} else {
				if(this.GetInputString().Length <= 0) {
					this.ctrlDecisionMenuBtn.SetState(CUIMenuButtonController.STATE.DISABLE);
					this.ctrlDecisionMenuBtn.SetEnableTouch(false);
				}
			}
		}
	}

	/// <summary>
	/// GetInputString.
	/// </summary>
    public string GetInputString() {
		// The text is read from the input's child label, and it is empty until InitSub has found
		// that label.
		if(this.lblInputLabel != null) {
			return this.lblInputLabel.text;
		} else {
	        return string.Empty;
		}
    }

	public void EnableConfirmation(bool b) {
		if(this.uiInput != null) {
            // Turning the input's collider off during confirmation keeps the field from taking
            // touches while yes/no is shown.
            this.uiInput.GetComponent<BoxCollider>().enabled = (b ? false : true);
		}
		if(this.lblCaption != null) {
			MSG_ID messageId = (b ? MSG_ID.SYSTEM_SIGNIN_NAME_CONFIRMATION_TITLE : MSG_ID.SYSTEM_SIGNIN_NAME_TITLE);
			this.lblCaption.text = CMessageManager.GetMessage(messageId, FONT_COLOR.NONE, true);
		}
		if(this.lblExplanation != null) {
			string text = (b ? CMessageManager.GetMessage(MSG_ID.SYSTEM_SIGNIN_NAME_CONFIRMATION_YN, FONT_COLOR.NONE, true) : CMessageManager.GetMessage(MSG_ID.SYSTEM_SIGNIN_NAME_INPUT, 6, 0, 0, FONT_COLOR.NONE, true));
			if(b) {
				// The confirmation text gets a newline and a full-width space appended, which adds
				// a second line.
				text += "\n" + "　";
			}
			this.lblExplanation.text = text;
		}
		if(this.ctrlDecisionMenuBtn != null) {
			this.ctrlDecisionMenuBtn.SetActive(!b);
		}
		if(this.ctrlReturnMenuBtn != null) {
			// In NAME mode the return button stays hidden in both states.
			if(this.mode == MODE.NAME)
				this.ctrlReturnMenuBtn.SetActive(false);
			else
				this.ctrlReturnMenuBtn.SetActive(!b);
		}
		if(this.ctrlYesMenuBtn != null) {
			this.ctrlYesMenuBtn.SetActive(b);
		}
		if(this.ctrlNoMenuBtn != null) {
			this.ctrlNoMenuBtn.SetActive(b);
		}
	}

	private void SetupButton(
		CUIMenuButtonController ctrlMenuBtn,
		int userId,
		int positionX,
		int positionY,
		string spriteName) {
		// Every button gets a 300x144 size and a sprite from the Title/Title atlas. Each is tagged
		// with SCREEN_KEYBOARD_INPUT and the userId that OnClick switches on.
		ctrlMenuBtn.SetSize(300, 144);
		ctrlMenuBtn.SetPosition(positionX, positionY);
		ctrlMenuBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.SCREEN_KEYBOARD_INPUT, userId);
		ctrlMenuBtn.SetActiveBaseSprite(true);
		ctrlMenuBtn.SetBaseSprite(CSingleton<CUIAtlasManager>.Instance.GetAtlas("Title/Title"), spriteName, UISprite.Type.Simple);
	}
}
