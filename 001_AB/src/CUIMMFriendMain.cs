/*
 * Sets up the friend top menu. InitSub tags each Menu_N button with its number and tallies the
 * friend table by status flag. It passes those tallies to SetButtonState, which swaps each
 * button's art between enabled and disabled, toggles its click components and shows a count badge.
 * A button is enabled when its category has at least one entry, and the shop button always is.
 * When the fixed parameter for the ranking button is zero, Menu_4 is hidden and the other four
 * buttons are moved to fill its space.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUIMMFriendMain : CUIParts {
	private enum PARTS { MENU, }

	public CUIMMFriendMain() {
	}

	public override void OnClick(int userID) {

	}

	public override void ExecuteAnimIn() {
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut() {
		base.ExecuteAnimOut();
	}

	public override void InitSub() {
		base.InitSub();

		// Each Menu_N button reports N (the user id CMMFriendScene.OnClickFriendMain reads; the link
		// its prefab held).
		for(int i = 0; i <= (int)BUTTON_ID.NUM; i++) {
			Transform menu = uiPartsList[(int)PARTS.MENU].transform.FindChild("Menu_" + i);
			if(menu != null && menu.GetComponent<CUIOnClick>() != null) {
				menu.GetComponent<CUIOnClick>().userId = i;
			}
		}

		// ボタンの有効無効設定
		int reqNum = 0;    // とも一タイプが申請中の人数
		int beReqNum = 0;  // とも一タイプが be_申請中の人数
		int friendNum = 0; // とも一タイプが とも一の人数
		// The three checks are independent, so an entry with more than one of these flags set is
		// counted in each matching tally.
		foreach(CFriendData friendData in CValiableDataMgr.FRIEND.LIST) {
			if(friendData.GetState(CFriendData.E_STATUS_FLAG.FRIEND)) {
				friendNum++;
			}
			if(friendData.GetState(CFriendData.E_STATUS_FLAG.BE_REQUESTED)) {
				beReqNum++;
			}
			if(friendData.GetState(CFriendData.E_STATUS_FLAG.REQUEST)) {
				reqNum++;
			}

		}

		//その他については、現在返事待ちのとも一数に応じて有効にしている
		SetButtonState((int)BUTTON_ID.SEARCH, 0 < friendNum ? true : false, 0);
		// Only this button gets a badge number; the other calls pass zero, so their badges stay
		// hidden.
		SetButtonState((int)BUTTON_ID.BE_REQUESTED, 0 < beReqNum ? true : false, beReqNum);
		SetButtonState((int)BUTTON_ID.REQUEST, 0 < reqNum ? true : false, 0);
		SetButtonState((int)BUTTON_ID.SHOP, true, 0);

		// ゲーム情報と一致を探す
		if(CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.HUNT_REQUEST_RANKING_BUTTON_FLAG).intValue == 0) {
			// ゲーム情報と一致を探すが取得できない場合は、表示もしない（ボタンもクリックできない）
			uiPartsList[(int)PARTS.MENU].transform.FindChild("Menu_4").gameObject.SetActive(false);
			// With Menu_4 gone, the remaining four buttons are restacked 240 units apart, from 334
			// down to -386.
			uiPartsList[(int)PARTS.MENU].transform.FindChild("Menu_0").gameObject.transform.SetLocalPosY(334.0f);
			uiPartsList[(int)PARTS.MENU].transform.FindChild("Menu_1").gameObject.transform.SetLocalPosY(94.0f);
			uiPartsList[(int)PARTS.MENU].transform.FindChild("Menu_2").gameObject.transform.SetLocalPosY(-146.0f);
			uiPartsList[(int)PARTS.MENU].transform.FindChild("Menu_3").gameObject.transform.SetLocalPosY(-386.0f);
		}

		// 画面下部ナレーションテキストをセット
		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIEND_TOP_ONE, FONT_COLOR.NONE, true));
	}

	/// <summary>
	/// Enables or disables one menu button and sets its badge; an out-of-range number or a missing
	/// button returns with nothing changed.
	/// </summary>
	private void SetButtonState(int menuNo, bool bEnable, int batchNum) {
		Global.Assert(menuNo < (int)BUTTON_ID.NUM);
		if(menuNo < 0 || (int)BUTTON_ID.NUM <= menuNo) {
			return;
		}

		GameObject buttonGameObj = uiPartsList[(int)PARTS.MENU].transform.FindChild("Menu_" + menuNo.ToString()).gameObject;
		Global.Assert(buttonGameObj != null);
		if(buttonGameObj == null) {
			return;
		}

		// ボタン画像をdisableかenable切り替え
		UISprite sprite = buttonGameObj.GetComponent<UISprite>();
		string spriteName = sprite.spriteName;
		// The last character of the sprite name is the state suffix: "0" enabled, "3" disabled.
		// For example "btn_a0" becomes "btn_a3".
		// A sprite left unnamed (no art set) has no state digit to swap.
		if (spriteName.Length > 0) spriteName = spriteName.Remove(spriteName.Length - 1);
		spriteName += bEnable ? "0" : "3";
		sprite.spriteName = spriteName;

		UISprite fontSprite = buttonGameObj.transform.FindChild("font").GetComponent<UISprite>();
		string fontSpriteName = fontSprite.spriteName;
		if (fontSpriteName.Length > 0) fontSpriteName = fontSpriteName.Remove(fontSpriteName.Length - 1);
		fontSpriteName += bEnable ? "0" : "3";
		fontSprite.spriteName = fontSpriteName;

		// Turning off these three components stops the click animation, the click report and the
		// button behaviour, so a disabled button looks greyed and does nothing.
		buttonGameObj.GetComponent<CUIButtonClickAnimation>().enabled = bEnable;
		buttonGameObj.GetComponent<CUIOnClick>().enabled = bEnable;
		buttonGameObj.GetComponent<CUIButton>().enabled = bEnable;


		// バッチをセット
		Transform batchPanelT = buttonGameObj.transform.FindChild("Batch");
		if(batchPanelT != null) {
			UILabel batchLabel = batchPanelT.FindChild("Num").GetComponent<UILabel>();
			batchLabel.text = batchNum.ToString();
			FontColor.SetUILabel(batchLabel, FontColor.NormalWhite);
			// The badge stays hidden for a zero or negative count; for example a count of 2 shows
			// "2".
			batchPanelT.gameObject.SetActive(0 < batchNum ? true : false);
		}
	}
}
