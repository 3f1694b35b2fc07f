/*
 * Builds and drives the alchemy-pot menu. Create reads every owned pot from CGameData and makes
 * one list entry per slot. It computes each running pot's finish time and lays the entries out in
 * a horizontal list, which uses a looping flick scroll when there is more than one pot. With
 * several pots the list also holds a copy of the last pot before the first and a copy of the first
 * pot after the last, so m_CompleteTime and m_bComplete are indexed by list slot, not by pot
 * number. Update counts each running pot down every frame, switches it to the finished look once
 * its time passes, and plays or stops the brewing loop sound for the centred pot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 錬成画面メニュー.
/// </summary>
public class CUIMixMenu : CUIListRootH_Panel
{
	/// <summary>
	/// Number of pots shown. It is forced to 1 during the tutorial and stays at 0 or below when
	/// Create stops early.
	/// </summary>
	private int m_PotNum;
	/// <summary>
	/// Finish time per list slot. There is one slot when m_PotNum is 1, otherwise m_PotNum + 2 to
	/// cover the two wrap copies; slots of vacant pots keep the default DateTime.
	/// </summary>
	private DateTime[] m_CompleteTime;
	/// <summary>
	/// Per-slot finished flag; once it is true, Update stops refreshing that slot.
	/// </summary>
	private bool[] m_bComplete;

	private enum PARTS
	{
		LIST,			//リスト
		HEADER,			//ヘッダー
		BTN_QUEST,		//[調合依頼]ボタン
		BTN_EDIT,		//[調合編集]ボタン
	}

	/// <summary>
	/// Action part of a button userId, which Create encodes as pot number * NUM + action. NUM is
	/// the multiplier, not an action.
	/// </summary>
	public enum LIST_INPUT
	{
		POT,
		RIGHT_NOW,
		CANCEL,
		NUM,
	}

	// チュートリアルで待つボタン
	public enum EVENT_ID
	{
		RECIPE_BUTTON = (int)MIX.USER_ID.TOP_BUY_RECIPE_BOOK,						// レシピ本を買う
		/// <summary>
		/// Evaluates to 1, the RIGHT_NOW button of pot 0 under the pot * NUM + action encoding used
		/// in Create.
		/// </summary>
		COMPLETE_BUTTON = 0 * (int)LIST_INPUT.NUM + (int)LIST_INPUT.RIGHT_NOW,	// 釜0の今すぐ完了
		MIX_BUTTON = (int)MIX.USER_ID.TOP_QUALITY_UP,								// 品質向上
	}

	/// <summary>
	/// Options for Create; SetFocusPotNo returns the same instance so calls can be chained.
	/// </summary>
	public class Description
	{
		/// <summary>
		/// Pot number the flick list first centres on; Create adds 1 to step past the leading wrap
		/// copy.
		/// </summary>
		public int FocusPotNo = 0;

		public Description(){

		}
		public Description SetFocusPotNo(int no)
		{
			FocusPotNo = no;
			return this;
		}
	}

	/// <summary>
	/// Converts a pot number to its slot: slot 0 for a single pot, otherwise PotNo + 1, which is
	/// the middle copy of that pot. Example with 3 pots: pot 2 reads slot 3.
	/// </summary>
	public bool IsComplete(int PotNo)
	{
		int index = (m_PotNum == 1) ? 0 : PotNo + 1;
		return m_bComplete[index];
	}

	public override void OnClick(int userId)
	{
	}

	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
		// The header part is animated out on its own, after the base list.
		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		header.ExecuteAnimOut();
	}

	public override void InitSub()
	{
		base.InitSub();
	}

	/// <summary>
	/// Uses potNo directly as a slot index into m_CompleteTime. Out-of-range input asserts and
	/// returns default(DateTime), which is DateTime.MinValue.
	/// </summary>
	public DateTime GetCompleteTime( int potNo )
	{
		if( potNo < 0 || m_CompleteTime.Length <= potNo )
		{
			Global.Assert( false, "不正な釜番号が指定されています PotNo:" + potNo );
			return new DateTime();
		}
		return m_CompleteTime[ potNo ];
	}

	/// <summary>
	/// 生成.
	/// </summary>
	/// <param name="description">Description.</param>
	public void Create(Description description)
	{
		m_PotNum = CGameData.GetMixDataPossessionNum();
		// Stops with an assert when no pot is owned, leaving the arrays unallocated so Update
		// returns early.
		if (m_PotNum <= 0)
		{
			Global.Assert( false, "Error!! 釜所持数が0がです");
			return;
		}
		// In the tutorial only pot 0 is shown, whatever the number owned.
		if( MIX.CMix.IsTutorial() )
			m_PotNum = 1;

		// Slot count. With 3 pots this gives 5 slots, holding pots 2, 0, 1, 2, 0 in list order.
		int vacantNum = (m_PotNum == 1) ? 1 : m_PotNum + 2;
		m_CompleteTime = new DateTime[vacantNum];
		m_bComplete = new bool[vacantNum];

		List<GameObject> objList = new List<GameObject>();
		GameObject obj = Resources.Load("UI/Mix/MixPotList") as GameObject;
		// With several pots, i runs from -1 to m_PotNum inclusive, so both ends wrap around.
		int start = (m_PotNum == 1) ? 0 : -1;
		int end = (m_PotNum == 1) ? 1 : m_PotNum + 1;
		for (int i = start; i < end; i++)
		{
			// Adding m_PotNum keeps the modulo non-negative: with 3 pots, i = -1 gives pot 2 and i
			// = 3 gives pot 0.
			int no = (i + m_PotNum) % m_PotNum;
			// Slot index for this entry, matching its position in objList and later in itemList.
			int completeNo = (m_PotNum == 1)? 0 : i + 1;
			CMixData mixData = CGameData.GetMixData(no);
			GameObject item = GameObject.Instantiate(obj) as GameObject;

			GameObject button = item.transform.FindChild("Btn").gameObject;
			GameObject btnCreate = item.transform.FindChild("CreateButton").gameObject;
			GameObject btnCancel = item.transform.FindChild("CancelButton").gameObject;
			GameObject levelUpBonus = item.transform.FindChild("time_bonus").gameObject;
			levelUpBonus.SetActive( false );

			FontColor.SetUILabel(item.transform.FindChild("label_ko").GetComponent<UILabel>(), FontColor.Normal);

			// userIds depend only on the pot number, so both copies of a wrapped pot send the same
			// ids. Example: pot 2's RIGHT_NOW button gets 2 * 3 + 1 = 7.
			button.GetComponent<CUIOnClick>().userId = no * (int)LIST_INPUT.NUM + (int)LIST_INPUT.POT;
			btnCreate.GetComponent<CUIOnClick>().userId = no * (int)LIST_INPUT.NUM + (int)LIST_INPUT.RIGHT_NOW;
			btnCancel.gameObject.GetComponent<CUIOnClick>().userId = no * (int)LIST_INPUT.NUM + (int)LIST_INPUT.CANCEL;

			CUIUtl.SetUILabel( item.transform, "PotName", "錬金釜" + (no+1), FontColor.Normal );

			switch (mixData.GetState())
			{
			case DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT:
				MIX.CMix.SetUILabel(item, "Name", "空っぽ", FontColor.Normal);
				MIX.CMix.SetUILabel(item, "Time", "--日--時間--分--秒", FontColor.Normal);
				MIX.CMix.SetUILabel(item, "CreateNum", "--", FontColor.Normal);
				SetButtonState(btnCreate, false);
				SetButtonState(btnCancel, false);
				SetPotStill(item.transform.FindChild("Btn").gameObject, DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT, false);
				// The bonus badge appears on an empty pot only when fixed parameter 68 is positive
				// and the tutorial is not running.
				if( 0 < CGameData.GetFixedParameterData( 68 ).intValue && !MIX.CMix.IsTutorial() )
				{
					levelUpBonus.SetActive( true );
				}
				break;
			case DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED:
				int recipeId = mixData.GetRecipeID();
				int itemID = CGameData.GetFixedRecipeData( recipeId ).itemID;
				// Brew length in seconds is term * 60 per unit, times the unit count, then divided
				// by 2 or 4 (integer division) for the faster pot kinds. Example: term 30 and
				// count 2 give 3600, and a TIME_HALF pot gives 1800.
				int recipe_time = CGameData.GetFixedRecipeData( recipeId ).term * 60;
				recipe_time *= (int)mixData.GetNum();
				switch( (MIX.POT_KIND)mixData.GetPotKind() )
				{
				case MIX.POT_KIND.TIME_HALF:
					recipe_time /= 2;
					break;
				case MIX.POT_KIND.TIME_QUARTER:
					recipe_time /= 4;
					break;
				}

				MIX.CMix.SetUILabel(item, "Name", CGameData.GetFixedItemData(itemID).name, FontColor.Normal);
				MIX.CMix.SetUILabelNum(item, "CreateNum", (int)mixData.GetNum(), FontColor.Normal);
				// Finish time is the start time plus the brew length. It is stored per slot, so
				// each wrap copy has its own entry.
				m_CompleteTime[completeNo] = mixData.GetStartDateTime();
				m_CompleteTime[completeNo] = m_CompleteTime[completeNo].AddSeconds(recipe_time);

				Debug.Log( "Complete:" + m_CompleteTime[completeNo] + " Current:" + GetCurrentTime() );
				// A pot that has already finished when the menu opens gets the finished look and
				// disabled buttons at once.
				if( m_CompleteTime[completeNo] <= GetCurrentTime() )
				{
					m_bComplete[completeNo] = true;
					MIX.CMix.SetUILabel(item, "Time", "完成", FontColor.Normal);
					SetButtonState(btnCreate, false);
					SetButtonState(btnCancel, false);
					SetPotStill(item.transform.FindChild("Btn").gameObject, DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED, true);
				}
				else
				{
					m_bComplete[completeNo] = false;
					TimeSpan time = m_CompleteTime[completeNo] - GetCurrentTime();
					// This first label uses TimeSpan's default text; Update overwrites it with the
					// day, hour, minute and second format.
					MIX.CMix.SetUILabel(item, "Time", time.ToString(), FontColor.Normal);
					SetButtonState(btnCreate, true);
					SetButtonState(btnCancel, true);
					SetPotStill(item.transform.FindChild("Btn").gameObject, DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED, false);
				}
				break;
			}
			objList.Add(item);
		}

		//表示領域を画面サイズに合わせる
		float magnification = Global.MagnificationToStandardClamp();
		// Visible width in layout units; half of it is used below to place the two side buttons.
		float backWidth = Global.ScreenSize.x * magnification;

		CUIListRootH_Panel.Description desc = null;
		// A single pot gets a narrow static list; several pots get a full-width flick list.
		if (m_PotNum == 1)
		{
			desc = new CUIListRootH_Panel.Description(objList)
				.Position(0.0f, 282.0f)
				.Size(626.0f, 900.0f)
				.ItemPadding(-10.0f, 0.0f)
				.MaxPerLine(1)
				.DisableScrollbar()
				.AnimIn(UI.ANIM_IN.NONE)
				.AnimOut(UI.ANIM_OUT.NONE);
			base.Create(desc);
		}
		else
		{
			// Looping, centre-snapping flick scroll that draws off-centre entries at 0.7 scale.
			// The start index is FocusPotNo + 1 because slot 0 holds the wrap copy of the last
			// pot.
			desc = new CUIListRootH_Panel.Description(objList)
				.Position(0.0f, 282.0f)
				.Size(1080.0f, 900.0f)
				.ItemPadding(-10.0f, 0.0f)
				.MaxPerLine(1)
				.DisableScrollbar()
				.EnableFlickScrollMode(new CUIListRootH_Panel.Description.FlickScrollOpt().EnableCenterOnChild().Loop(true).InactiveScale(0.7f).InitItemIndex(description.FocusPotNo + 1).Cover(true))
				.AnimIn(UI.ANIM_IN.NONE)
				.AnimOut(UI.ANIM_OUT.NONE);
			base.Create(desc);
			// Moves each entry in coverItemList, which base.Create fills, to local y 17.
			for (int i = 0; i < coverItemList.Count; i++)
			{
				coverItemList[i].transform.SetLocalPosY(17.0f);
			}
		}
		
		// スワイプ判定追加
		objList.ForEach( (go) => AddUIDragPanelContents( go.transform.FindChild("Btn").gameObject ) );
		// Drag forwarding is added to all three touch targets of every entry, so a swipe that
		// starts on any of them still scrolls the list; DestroySub removes these components again.
		objList.ForEach( (go) => AddUIDragPanelContents( go.transform.FindChild("CreateButton").gameObject ) );
		objList.ForEach( (go) => AddUIDragPanelContents( go.transform.FindChild("CancelButton").gameObject ) );
		draggablePanelDragPanel.momentumAmount = 60.0f;

		// Side buttons sit 106 units in from each screen edge. With backWidth 1080, adjustX is 540
		// and the buttons land at x = -434 and x = 434.
		float adjustX = backWidth * 0.5f;
		CUIMenuButtonController questBtn = uiPartsList[(int)PARTS.BTN_QUEST].GetComponent<CUIMenuButtonController>();
		questBtn.SetPosition(-(adjustX - 106.0f), -823.0f);
		questBtn.SetSize(218.0f, 218.0f);
		// Clicks from the quest and edit buttons arrive as 1026 and 1027 under the MIX_MENU parts
		// id.
		questBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.MIX_MENU, 1026);
		questBtn.AdjustDepthWidget(6);
		questBtn.SetActiveBaseSprite(true);
		questBtn.SetBaseSprite("02_btn_submenu_purplebase_0", UISprite.Type.Simple);
		questBtn.SetActiveIconSprite(true);
		questBtn.SetIconSprite("02_btn_submenu_quest_0", UISprite.Type.Simple);
		questBtn.SetSizeIcon(189.0f, 163.0f);
		questBtn.SetBatchPosition(66.0f, 66.0f);
		questBtn.SetBatchExPosition(66.0f, 66.0f);
		questBtn.SetBatchEx(false);
		questBtn.SetBatchNum(0);
		CUIMenuButtonController editBtn = uiPartsList[(int)PARTS.BTN_EDIT].GetComponent<CUIMenuButtonController>();
		editBtn.SetPosition(adjustX - 106.0f, -823.0f);
		editBtn.SetSize(218.0f, 218.0f);
		editBtn.SetPartsUserId(CUIManager.UI_PARTS_ID.MIX_MENU, 1027);
		editBtn.AdjustDepthWidget(6);
		editBtn.SetActiveBaseSprite(true);
		editBtn.SetBaseSprite("02_btn_submenu_bluebase_0", UISprite.Type.Simple);
		editBtn.SetActiveIconSprite(true);
		editBtn.SetIconSprite("02_btn_submenu_kaiaku_0", UISprite.Type.Simple);
		editBtn.SetSizeIcon(189.0f, 163.0f);
		editBtn.SetBatchPosition(66.0f, 66.0f);
		editBtn.SetBatchNum(0);
		editBtn.SetBatchExPosition(66.0f, 66.0f);
		editBtn.SetBatchEx(false);
		// The edit button only unlocks once quest 103 has a clear rank of at least 3; otherwise it
		// shows the DISABLE state and ignores touches.
		bool bEncount = ((int)CGameData.GetQuestData(103).GetClearRank() >= 3);
		editBtn.SetState( (bEncount) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE );
		editBtn.SetEnableTouch(bEncount);

		// The edit button's extra badge is only evaluated when the button is unlocked.
		if (bEncount)
		{
			editBtn.SetBatchEx(CGameData.IsAchievableEnableMixCustomerAvailableData());
		}

		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		CUIMainHeader.Description desc2 = new CUIMainHeader.Description("06_caption_08").SetPosition(new Vector3(0, 750f, 0));
		header.Create(desc2);
	}

	/// <summary>
	/// Gets or sets if touch is enabled.
	/// </summary>
	/// <value>If ture enable touch of parts.</value>
	public override bool enableTouch
	{
		// Setting this property has no effect in this menu; the quest and edit buttons are
		// switched through SetEnableQuestButton and SetEnableEditButton instead.
		set
		{
		}
	}

	/// <summary>
	/// サブのみ.
	/// </summary>
	protected override void DestroySub()
	{
		// スワイプ判定削除
		itemList.ForEach( (go) =>
		                 {
			// Removes every UIDragPanelContents found under each list entry, including those added
			// in Create.
			UIDragPanelContents[] uidpcs = go.GetComponentsInChildren<UIDragPanelContents>();
			if (uidpcs.Length > 0)
			{
				foreach (UIDragPanelContents uidpc in uidpcs)
				{
					GameObject.Destroy(uidpc);
				}
			}
		} );
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		// Nothing is refreshed until Create has set a positive pot count and allocated the slot
		// arrays.
		if( m_PotNum <= 0 )
			return;

		// Walks the same slots as Create, so index lines up with itemList and with the per-slot
		// arrays.
		int start = (m_PotNum == 1) ? 0 : -1;
		int end = (m_PotNum == 1) ? 1 : m_PotNum + 1;
		for ( int i = start; i < end; ++i )
		{
			int no = (i + m_PotNum) % m_PotNum;
			int index = ( m_PotNum == 1 ) ? 0 : i + 1;
			CMixData mixData = CGameData.GetMixData(no);
			// Vacant pots and finished slots are skipped; each wrap copy of a pot is checked on
			// its own.
			if (mixData.GetState() == DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT || m_bComplete[index])
			{
				continue;
			}

			if (m_CompleteTime[index] <= GetCurrentTime())
			{
				// During the tutorial an overdue pot is not switched here, so its slot keeps the
				// last countdown text.
				if( !MIX.CMix.IsTutorial() )
				{
					m_bComplete[index] = true;
					MIX.CMix.SetUILabel(itemList[index], "Time", "完成", FontColor.Normal);
					GameObject btnCreate = itemList[index].transform.FindChild("CreateButton").gameObject;
					GameObject btnCancel = itemList[index].transform.FindChild("CancelButton").gameObject;
					SetButtonState(btnCreate, false);
					SetButtonState(btnCancel, false);
					SetPotStill(itemList[index].transform.FindChild("Btn").gameObject, DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED, true);

					//完了SE停止
					CSoundManager.Instance.StopLoopSE();
				}
			}
			else
			{
				TimeSpan time = m_CompleteTime[index] - GetCurrentTime();
				// Each part is zero-padded to two digits, so 1 day, 2 hours, 3 minutes and 4
				// seconds becomes 01日02時間03分04秒.
				string timeString = time.Days.ToString( "00" ) + "日";
				timeString += time.Hours.ToString( "00" ) + "時間";				//ミニマム表記
				timeString += time.Minutes.ToString( "00" ) + "分";
				timeString += time.Seconds.ToString( "00" ) + "秒";

				MIX.CMix.SetUILabel(itemList[index], "Time", timeString, FontColor.Normal);
			}
		}

		// currentItemIndex is a list slot, so subtracting 1 gives the pot number. With several
		// pots, the wrap copies at slot 0 and slot m_PotNum + 1 fall outside 0 to m_PotNum - 1 and
		// leave the sound unchanged.
		int potNo = currentItemIndex - 1;
		if (0 <= potNo && potNo < m_PotNum)
		{
			//釜ごとにSE停止
			if( CGameData.GetMixData(potNo).GetState() == DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED && !IsComplete(potNo) )
			{
				//錬成中SE再生
				CSoundManager.Instance.PlayLoopSE(SE_ID.NIERU01);
			}
			else
			{
				//錬成SE停止
				CSoundManager.Instance.StopLoopSE();
			}
		}
	}

	/// <summary>
	/// Sets the state of the button.
	/// </summary>
	/// <param name="objButton">Object button.</param>
	/// <param name="bEnable">If set to <c>true</c> b enable.</param>
	private void SetButtonState(GameObject objButton, bool bEnable)
	{
		// A null button is ignored.
		if (objButton == null)
		{
			return;
		}

		//color
		GameObject buttonObj = objButton.transform.FindChild("Button").gameObject;
		UISprite sprite = buttonObj.GetComponent<UISprite>();
		string spriteName = sprite.spriteName;
		// Relies on the sprite name ending in a single state digit: "0" is the enabled look and
		// "3" the disabled one. A sprite left unnamed (no art set) has none to swap.
		if (0 < spriteName.Length)
		{
			// The last character is replaced whatever it was, so repeated calls with the same flag
			// give the same name.
			spriteName = spriteName.Remove(spriteName.Length - 1);
			spriteName += bEnable ? "0" : "3";
		}
		sprite.spriteName = spriteName;

		//button
		objButton.GetComponent<CUIOnClick>().enabled = bEnable;
		// The click handler and the button component are switched together with the sprite.
		objButton.GetComponent<CUIButton>().enabled = bEnable;
	}

	/// <summary>
	/// Sets the pot picture and the progress caption. An empty pot hides the caption; a running pot
	/// shows caption variant 0, and a finished pot shows variant 1 with its own pot sprite.
	/// bComplete is ignored for VACANT.
	/// </summary>
	private void SetPotStill(GameObject objBtn, DefsFixEnum.E_FIX_DEFS_MIX_STATE state, bool bComplete)
	{
		switch (state)
		{
		case DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT:
			objBtn.transform.FindChild("Kama").GetComponent<UISprite>().spriteName = "stl_kama_000_0";
			objBtn.transform.FindChild("State").gameObject.SetActive(false);
			break;
		case DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED:
			if ( bComplete )
			{
				objBtn.transform.FindChild("Kama").GetComponent<UISprite>().spriteName = "stl_kama_000_2";
				objBtn.transform.FindChild("State").gameObject.SetActive(true);
				objBtn.transform.FindChild("State").GetComponent<UISprite>().spriteName = "06_font_kama_shinchoku_1";
			}
			else
			{
				objBtn.transform.FindChild("Kama").GetComponent<UISprite>().spriteName = "stl_kama_000_1";
				objBtn.transform.FindChild("State").gameObject.SetActive(true);
				objBtn.transform.FindChild("State").GetComponent<UISprite>().spriteName = "06_font_kama_shinchoku_0";
			}
			break;
		}
	}

	
	/// <summary>
	/// Applies the DISABLE look and blocks touch on the quest button, or restores both.
	/// </summary>
	public void SetEnableQuestButton(bool bEnable)
	{
		CUIMenuButtonController btnQuest = uiPartsList[(int)PARTS.BTN_QUEST].GetComponent<CUIMenuButtonController>();
		btnQuest.SetState( (bEnable) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE );
		btnQuest.SetEnableTouch(bEnable);
	}

	public void SetEnableEditButton(bool bEnable)
	{
		CUIMenuButtonController btnEdit = uiPartsList[(int)PARTS.BTN_EDIT].GetComponent<CUIMenuButtonController>();
		btnEdit.SetState( (bEnable) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE );
		btnEdit.SetEnableTouch(bEnable);
	}

	/// <summary>
	/// 現在時刻を取得(デバッグ用)
	/// </summary>
	/// <returns>The current time.</returns>
	private DateTime GetCurrentTime()
	{
		// The tutorial counts against the device's local clock; otherwise the time comes from
		// CGameData.
		if( MIX.CMix.IsTutorial() )
			return System.DateTime.Now;
		return CGameData.GetCurrentTime();
	}
}
