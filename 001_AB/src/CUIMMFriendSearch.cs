/*
 * Runs the friend search screen and its confirmation dialog. InitSub shows the player's own friend
 * id, starts the search button disabled and hides the dialog. Update then enables the button
 * whenever the typed id is non-empty and not the player's own, reacting only when the text
 * changes. OpenAppDialog fills the dialog from a found friend's data, routes its Yes and No clicks
 * back to this part and raises a half-black screen mask; CloseAppDialog hides both again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CUIMMFriendSearch : CUIParts {
	private enum PARTS { SEARCH, APP_DIALOG, }

	// 過去IDを保持しておく、文字の変更があったときのみ反映する
	private string m_LastInputID = string.Empty;

	public CUIMMFriendSearch() {
	}

	public override void OnClick(int userID) {

	}

	public override void ExecuteAnimIn() {
		SetAnimationSlideRight(true, new GameObject[] { uiPartsList[(int)PARTS.SEARCH] });
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut() {
		SetAnimationSlideRight(false, new GameObject[] { uiPartsList[(int)PARTS.SEARCH] });

		base.ExecuteAnimOut();
	}

	public override void InitSub() {
		base.InitSub();

		uiPartsList[(int)PARTS.SEARCH].transform.FindChild("UserID").GetComponent<UILabel>().text = CGameData.GetPlayerData().GetFriendID();

		// 検索ボタンセット
		 uiPartsList[(int)PARTS.SEARCH].transform.FindChild("BtnSearch").GetComponent<CUIOnClick>().userId
			= (int)CUIOnClick.E_DEFAULT_USER_ID.FIRST_BUTTON;
		SetSearchButton(false);

		// アプリダイアログ関係
		uiPartsList[(int)PARTS.APP_DIALOG].transform.FindChild("SprBtnYes").GetComponent<CUIButtonClickAnimation>().clickSE
			= SE_ID.DECIDE;
		uiPartsList[(int)PARTS.APP_DIALOG].transform.FindChild("SprBtnNo").GetComponent<CUIButtonClickAnimation>().clickSE
			= SE_ID.CANCEL01;
		uiPartsList[(int)PARTS.APP_DIALOG].SetActive(false);
		CUIUtl.AdjustDepthWidget(uiPartsList[(int)PARTS.APP_DIALOG], 100);

		CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(string.Empty);
	}

	public override void Update() {
		// Read every frame; m_LastInputID starts empty, so an empty field causes no work until
		// something is typed, and the button keeps the disabled state InitSub gave it.
		string id = uiPartsList[(int)PARTS.SEARCH].transform.FindChild("Input").GetComponent<UIInput>().value;
		if(m_LastInputID != id) {
			// Keeping the button disabled when the text equals the player's own friend id stops a
			// search for oneself.
			if(id == string.Empty || id == CGameData.GetPlayerData().GetFriendID()) {
				SetSearchButton(false);
			} else {
				SetSearchButton(true);
			}
			m_LastInputID = id;
		}

		base.Update();
	}

	// アプリダイアログ関係
	public bool IsDispAppDialog() {
		return uiPartsList[(int)PARTS.APP_DIALOG].activeSelf;
	}

	/// <summary>
	/// A null friend asserts and returns before the dialog is shown, so the screen stays as it was.
	/// </summary>
	public void OpenAppDialog(CFriendData friendData) {
		if(friendData == null) {
			Global.Assert(false, "Error!! フレンドデータがNULLです");
			return;
		}

		uiPartsList[(int)PARTS.APP_DIALOG].SetActive(true);

		// アプリダイアログ関係
		Transform tf = uiPartsList[(int)PARTS.APP_DIALOG].transform;
		CGameData.GetFriendCharacterData().SetupFriendData(friendData);

		// The first item id is used as the weapon; when it has no item data or no skill, the skill
		// name shows a dash and the character image is hidden.
		int wepItemId = friendData.GetItemID()[0];

		CFixedItemData wepItemData = CGameData.GetFixedItemData(wepItemId);
		CFixedSkillData skillData = wepItemData != null ? CGameData.GetFixedSkillData(wepItemData.skill) : null;

		tf.FindChild("LblName").GetComponent<UILabel>().text = friendData.GetUserName();
		tf.FindChild("LblRankNum").GetComponent<UILabel>().text = friendData.GetPlayerRank().ToString();
		tf.FindChild("LblSkillName").GetComponent<UILabel>().text = (skillData == null ? "－－－" : skillData.name);
		GameObject spriteObj = tf.FindChild("StlChara").gameObject;
		if(wepItemData == null || skillData == null) {
			spriteObj.SetActive(false);
		} else {
			spriteObj.SetActive(true);
			// テクスチャーを作成
			CSingleton<CUISkillCardStlManager>.Instance.SetupTexture(spriteObj.GetComponent<UITexture>(), wepItemData.skill);
		}

		// メッセージ設定
		tf.FindChild("LblMsg").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIENDREQUEST_YN, FONT_COLOR.NONE, true);

		UILabel timeLabel = tf.FindChild("LblLoginNum").GetComponent<UILabel>();
		// GetLoginTime is taken as seconds, and only the largest unit is shown. For 90000 seconds
		// Days is 1, giving "1日前"; 5400 seconds gives "1時間前"; 300 seconds gives "5分前".
		TimeSpan dist = new TimeSpan(0, 0, friendData.GetLoginTime());
		if(dist.Days > 0) {
			timeLabel.text = dist.Days + "日前";
		}else if(dist.Hours > 0) {
			timeLabel.text = dist.Hours + "時間前";
		} else {
			timeLabel.text = dist.Minutes + "分前";
		}


		// Yesボタンをセット、UIパーツIDもセットしないとCallされない
		tf.FindChild("SprBtnYes").GetComponent<CUIOnClick>().userId = (int)CUIOnClick.E_DEFAULT_USER_ID.YES;
		tf.FindChild("SprBtnYes").GetComponent<CUIOnClick>().uiPartsId = CUIManager.UI_PARTS_ID.MM_FRIEND_SEARCH;
		// Noボタンをセット、UIパーツIDもセットしないとCallされない
		tf.FindChild("SprBtnNo").GetComponent<CUIOnClick>().userId = (int)CUIOnClick.E_DEFAULT_USER_ID.NO;
		tf.FindChild("SprBtnNo").GetComponent<CUIOnClick>().uiPartsId = CUIManager.UI_PARTS_ID.MM_FRIEND_SEARCH;

		// スクリーンマスクをかける、フレーム外のクリックなどはできないようにする
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetActiveColorMask(true);
		CUIScreenMask.SetColorColorMask(new Color(0.0f, 0.0f, 0.0f, 0.5f));
		// 他の画面よりも手途力にし、Updateが出来るようDepthを設定
		CUIScreenMask.SetDepth((int)CUIScreenMask.SCREEN_DEPTH.TOP);
	}

	/// <summary>
	/// Looks up the skill of a weapon item by checking id validity, item data, skill id and skill
	/// data in turn; the first failure logs the value, asserts and returns null.
	/// </summary>
	private CFixedSkillData GetFixedSkillData(int weaponItemID) {
		if(!CGameData.IsItemIDValid(weaponItemID)) {
			Debug.Log("weaponItemID = " + weaponItemID);
			Global.Assert(false);
			return null;
		}

		CFixedItemData item = CGameData.GetFixedItemData(weaponItemID);
		if(item == null) {
			Debug.Log("weaponItemID = " + weaponItemID);
			Global.Assert(false);
			return null;
		}

		if(!CGameData.IsSkillIDValid(item.skill)) {
			Debug.Log("skill = " + item.skill);
			Global.Assert(false);
			return null;
		}

		CFixedSkillData skillData = CGameData.GetFixedSkillData(item.skill);
		if(skillData == null) {
			Debug.Log("skill = " + item.skill);
			Global.Assert(false);
			return null;
		}

		return skillData;
	}

	public void CloseAppDialog() {
		uiPartsList[(int)PARTS.APP_DIALOG].SetActive(false);
		CUIScreenMask.SetActive(false);
	}

	public string GetInputID() {
		// Reads the text shown by the input's label, not UIInput.value as Update does; returns
		// null if the label is missing.
		Transform tf = uiPartsList[(int)PARTS.SEARCH].transform.FindChild("Input").transform.FindChild("InputLabel");
		if(tf == null) {
			Global.Assert(false);
			return null;
		}

		return tf.GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Same art swap as the friend menu buttons: the sprite name's last character becomes "0" when
	/// enabled or "3" when disabled, and the click components follow bEnable.
	/// </summary>
	private void SetSearchButton(bool bEnable) {
		GameObject buttonGameObj = uiPartsList[(int)PARTS.SEARCH].transform.FindChild("BtnSearch").gameObject;
		if(buttonGameObj == null) {
			Global.Assert(false);
			return;
		}

		// ボタン画像をdisableかenable切り替え
		UISprite sprite = buttonGameObj.GetComponent<UISprite>();
		string spriteName = sprite.spriteName;
		// A sprite left unnamed (no art set) has no state digit to swap.
		if (spriteName.Length > 0) spriteName = spriteName.Remove(spriteName.Length - 1);
		spriteName += bEnable ? "0" : "3";
		sprite.spriteName = spriteName;

		buttonGameObj.GetComponent<CUIButtonClickAnimation>().enabled = bEnable;
		buttonGameObj.GetComponent<CUIOnClick>().enabled = bEnable;
		buttonGameObj.GetComponent<CUIButton>().enabled = bEnable;
	}
}
