/*
 * Builds the vertical list of assist players shown before a quest, one row per entry of the friend
 * list, and opens a skill card detail panel when a row's card button is tapped. Create sorts the
 * given CFriendList, instantiates a row prefab per player, fills in its labels and icons, and
 * passes the rows to the base list's Create with a layout that depends on whether color charge
 * applies to the active area. OnClick decodes the user ID to open or close the
 * CUISkillCardInformation panel, which is shown over a screen mask. DestroySub strips the drag
 * components from every row.
 */
using UnityEngine;

public class CUIMMQuestSelectAssist : CUIListRootV_Panel {
	/// <summary>
	/// InitScrollbarValue returns the same object so it can be chained after the constructor; if it
	/// is never called, the value stays 0.
	/// </summary>
	public class Description {
		public CFriendList friendList;
		public float initScrollbarValue;

		public Description(
			CFriendList friendList
		) {
			this.friendList = friendList;
		}
		
		public Description InitScrollbarValue(
			float f
		) {
			this.initScrollbarValue = f;
			return this;
		}
	}

	/// <summary>
	/// START_LIST + index marks a row and START_INFO + index marks a card button; RETURN_SKILL_CARD
	/// is the ID the detail panel sends back.
	/// </summary>
	public enum COMMAND {
		START_LIST,

		START_INFO = 100,
		RETURN_SKILL_CARD = 200,
	}

	private enum PARTS {
		LIST,
		SELECT_ASSIST
	}

	private CFriendList friendList;
	private CUISkillCardInformation skillCardInfo;

	// =============================================== public methods

	public CUIMMQuestSelectAssist() {
		
	}

	public override void OnClick(int userID) {
		// Checked before the START_INFO range, because 200 also passes >= 100 and would otherwise
		// be read as list index 100.
		if(userID == (int)COMMAND.RETURN_SKILL_CARD) {
			if(this.skillCardInfo != null) {
				// The mask is hidden only after the panel has been destroyed, through its destroy
				// callback.
				this.skillCardInfo.callbackDestroyFunc = ()=> {
					CUIScreenMask.SetActive(false);
				};
				this.skillCardInfo.DestroyUIParts();
				this.skillCardInfo = null;
				
				CSoundManager.Instance.PlaySE(SE_ID.CANCEL01);
			}
		}
		else if(userID >= (int)COMMAND.START_INFO) {
			// No second panel opens while one is showing; for example, user ID 102 opens the card
			// for list index 2.
			if(	(this.skillCardInfo == null) &&
				(this.callbackOnClickFunc != null)
			) {
				OpenSkillCardInfo(userID - (int)COMMAND.START_INFO);
			}
		}
	}

	public override void InitSub() {
		base.InitSub();

		Transform sprBase = this.uiPartsList[(int)PARTS.SELECT_ASSIST].transform;
		// The short-circuit order matters: area data is fetched only after the active area ID is
		// known to be valid. Create repeats this same three-part test.
		if(CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE).intValue == 1
		&& CGameData.IsAreaIDValid(CGameData.GetActiveAreaID()) 
		&& CGameData.GetFixedAreaData(CGameData.GetActiveAreaID()).IsColorChargeValid()
		) {
			sprBase.FindChild("Normal").gameObject.SetActive(false);
			sprBase.FindChild("Kind").gameObject.SetActive(true);
		}
		else {
			sprBase.FindChild("Normal").gameObject.SetActive(true);
			sprBase.FindChild("Kind").gameObject.SetActive(false);
		}
	}

	protected override void DestroySub() {
		base.DestroySub();

		// Removes the UIDragPanelContents components from every row, including those Create added
		// to the card buttons.
		this.itemList.ForEach((GameObject go)=> {
			UIDragPanelContents[] contents = go.GetComponentsInChildren<UIDragPanelContents>();
			if(contents.Length > 0) {
				foreach(UIDragPanelContents item in contents) {
					GameObject.Destroy(item);
				}
			}
		});
	}

	public override void ExecuteAnimIn() {
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut() {
		base.ExecuteAnimOut();
	}


	// ----------------------------------------------- create

	public void Create(Description description) {
		// The list is then sorted through a ref to this field, so GetFriendList and the indexes
		// that OnClick decodes both follow the sorted order.
		this.friendList = description.friendList;

		// 表示するフレンド一覧をソート
		CGameData.SortFriendList(ref this.friendList);

		// UI用のリストアイテムを作る
		GameObject prefabObj = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Quest/AssistListItem") as GameObject;
		System.Collections.Generic.List<GameObject> itemList = new System.Collections.Generic.List<GameObject>();

		// Row i is built from entry i of the sorted list, and i is folded into its user IDs, which
		// ties taps back to that entry.
		for(int iFriend = 0; iFriend < (this.friendList).Count(); ++iFriend) {
			CFriendData data = this.friendList.LIST[iFriend];

			// Only the player's first item ID decides the skill shown; the first three are used
			// for the equipment kind.
			int itemID = data.GetItemID()[0];
			CFixedItemData fixedItemData = CGameData.GetFixedItemDataItemID(itemID);
			CFixedSkillData fixedSkillData = GetFixedSkillDataFixItemData(fixedItemData);

			bool isFriend = data.GetState(CFriendData.E_STATUS_FLAG.FRIEND);

			// The support point label uses a different fixed parameter for friends than for other
			// players.
			int supportPoint = CGameData.GetFixedParameterData(isFriend ? (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.GACHA_POINT_GET_FRIEND : (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.GACHA_POINT_GET).intValue;

			GameObject obj = CSingleton<CInstanceManager>.Instance.Instantiate(prefabObj) as GameObject;
			obj.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(
				CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_ASSIST,
				(int)COMMAND.START_LIST + iFriend
			);
			
			CUIUtl.AdjustDepthWidget(obj, (int)ITEM_DEPTH.LIST);

			(obj.transform.FindChild("LblUserName")).GetComponent<UILabel>().text = data.GetUserName();
			(obj.transform.FindChild("LblRankNum")).GetComponent<UILabel>().text = data.GetPlayerRank().ToString();
			(obj.transform.FindChild("LblGPNum" )).GetComponent<UILabel>().text = "+" + supportPoint.ToString();
			(obj.transform.FindChild("LblSkillName")).GetComponent<UILabel>().text = ((fixedSkillData == null) ? "－－－" : fixedSkillData.name);
			(obj.transform.FindChild("LblSkillExp")).GetComponent<UILabel>().text = ((fixedSkillData == null) ? "－－－" : fixedSkillData.explanation);
			
			(obj.transform.FindChild("SprFriend")).gameObject.SetActive(isFriend);

			// バトルボーナスチェック
			if(CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE).intValue == 1
			&& CGameData.IsAreaIDValid(CGameData.GetActiveAreaID()) 
			&& CGameData.GetFixedAreaData(CGameData.GetActiveAreaID()).IsColorChargeValid()
			) {
				// The equipment kind icon appears only when the kind is above NONE.
				CGameData.COLOR_CHARGE kind = CGameData.GetEquipmentKind(data.GetItemID()[0], data.GetItemID()[1], data.GetItemID()[2]);
				(obj.transform.FindChild("SprEquipKind")).gameObject.SetActive(kind > CGameData.COLOR_CHARGE.NONE);
				if(kind > CGameData.COLOR_CHARGE.NONE) {
					(obj.transform.FindChild("SprEquipKind")).GetComponent<UISprite>().spriteName = CGameData.GetEquipmentKindIconName(kind, true);
				}
			}

			// メインストーリー
			CFixedParameterData mainStoryParam = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LATEST_MAIN_QUEST_ID);
			// The main story badge shows when the player's last main quest equals the latest main
			// quest parameter; without that parameter, the badge is left as the prefab sets it.
			if(mainStoryParam != null) {
				(obj.transform.FindChild("SprMainQuest")).gameObject.SetActive(data.GetLastMainQuest() == mainStoryParam.intValue);
			}

			// 召喚札
			GameObject btnChara = (obj.transform.FindChild("BtnChara")).gameObject;

			// The card button is hidden when either the item or its skill is missing, so
			// OpenSkillCardInfo is only reached for rows with an item record.
			if(fixedItemData == null || fixedSkillData == null) {
				btnChara.SetActive(false);
			}
			else {
				btnChara.SetActive(true);

				btnChara.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(
					CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_ASSIST,
					(int)COMMAND.START_INFO + iFriend
				);

				CSingleton<CUISkillCardStlManager>.Instance.SetupTexture(
					(btnChara.transform.FindChild("StlSkillCard")).GetComponent<UITexture>(),
					fixedItemData.skill
				);
			}

			itemList.Add(obj);
		}

		// マップID別設定
		float height = -56;
		float panelHeight = 1120;
		Transform sprBase = this.uiPartsList[(int)PARTS.SELECT_ASSIST].transform;

		if(CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE).intValue == 1
		&& CGameData.IsAreaIDValid(CGameData.GetActiveAreaID()) 
		&& CGameData.GetFixedAreaData(CGameData.GetActiveAreaID()).IsColorChargeValid()
		) {
			height = -138;
			panelHeight = 956;
		}

		CUIListRootV_Panel.Description listDescription = new CUIListRootV_Panel.Description(
			itemList
		).Position(
			-30,
			height
		).Size(
			1000,
			panelHeight
		).ItemPadding(
			0,
			8
		).MaxPerLine(
			1
		).AdjustDepthWidget(
			(int)ITEM_DEPTH.LIST
		).InitScrollbarValue(
			description.initScrollbarValue
		);

		// Builds the list in the base class; drag contents are attached to each card button once
		// the list exists.
		Create(listDescription);

		itemList.ForEach((GameObject go)=> {
			AddUIDragPanelContents((go.transform.FindChild("BtnChara")).gameObject);
		});

		// 戻るボタン
		GameObject goReturn = this.uiPartsList[(int)PARTS.SELECT_ASSIST];
		// The return panel is placed at y = -height, which is 56 normally or 138 with color
		// charge.
		goReturn.transform.SetLocalPosXY(30, -height);
		CUIUtl.AdjustDepthWidget(goReturn, (int)ITEM_DEPTH.SELECT_ASSIST);

		// 属性
		if(CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE).intValue == 1
		&& CGameData.IsAreaIDValid(CGameData.GetActiveAreaID()) 
		&& CGameData.GetFixedAreaData(CGameData.GetActiveAreaID()).IsColorChargeValid()
		) {
			GameObject goParent = sprBase.FindChild("Kind").gameObject;
			int colorCharge = CGameData.GetEquipmentKindFlag(CGameData.GetSelectedQuestID());
			// Bit i of the quest's flag controls slot i − 1: a flag of 0b0110 lights slots 0 and 1
			// with kinds 1 and 2, and every other slot shows the NONE icon.
			for(int i = 1; i < (int)CGameData.COLOR_CHARGE.NUM; ++i) {
				GameObject spr = goParent.transform.FindChild("SprBase/SprEquipKind" + (i - 1)).gameObject;
				spr.SetActive(true);

				bool isOn = (colorCharge & (1 << i)) != 0;
				if(isOn) {
					spr.GetComponent<UISprite>().spriteName = CGameData.GetEquipmentKindIconSName((CGameData.COLOR_CHARGE)i);
				}
				else {
					spr.GetComponent<UISprite>().spriteName = CGameData.GetEquipmentKindIconSName(CGameData.COLOR_CHARGE.NONE);
				}
			}
		}

		// アニメーション
		SelfClassSetupAnimationIn(typeof(CUIMMQuestSelectAssist));
	}

	/// <summary>
	/// プレイヤー一覧
	/// </summary>
	public CFriendList GetFriendList() {
		return this.friendList;
	}

	// =============================================== private methods

	private enum ITEM_DEPTH {
		LIST = 5,

		/// <summary>
		/// Equals -5, the negative of the LIST depth adjustment.
		/// </summary>
		SELECT_ASSIST = -(LIST),
	}

	/// <summary>
	/// フレンドスキルを取得
	/// </summary>
	CFixedSkillData GetFixedSkillDataFixItemData(CFixedItemData fixItemData) {
		// Returns null when there is no item or when its skill ID or skill data can't be found,
		// logging and asserting in the last two cases; Create then shows "－－－" in place of the
		// skill.
		if(fixItemData == null) {
			return null;
		}
		
		if(!CGameData.IsSkillIDValid(fixItemData.skill)) {
			Debug.Log("skill = " + fixItemData.skill);
			Global.Assert(false);
			return null;
		}
		
		CFixedSkillData fixSkillData = CGameData.GetFixedSkillData(fixItemData.skill);
		if(fixSkillData == null) {
			Debug.Log("skill = " + fixItemData.skill);
			Global.Assert(false);
			return null;
		}
		
		return fixSkillData;
	}

	private void OpenSkillCardInfo(int listID) {
		// listID indexes the sorted list, and only the first item ID is used, matching the row
		// that Create built.
		CFriendData data = this.friendList.LIST[listID];
		int itemID = data.GetItemID()[0];
		
		CFixedItemData itemData = CGameData.GetFixedItemDataItemID(itemID);

		// 召喚札生成
		this.skillCardInfo = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SKILL_CARD_INFORMATION) as CUISkillCardInformation;
		
		// スキル取得
		CUISkillCardInformation.Description skillCardDescription = new CUISkillCardInformation.Description(
			itemData.skill,
			CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_ASSIST,
			(int)COMMAND.RETURN_SKILL_CARD
		);
		
		// 召喚札生成
		this.skillCardInfo.Create(skillCardDescription);

		// スクリーンマスク
		CUIScreenMask.SetActive(true);
		// The mask sits at depth 139 as half-transparent black behind the panel; OnClick hides it
		// again when the panel closes.
		CUIScreenMask.SetDepth(139);
		CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
	}
}
