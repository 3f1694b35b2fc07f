/*
 * Builds and drives a vertical list of gacha windows: GP, high-grade GP, gem, special, party and a
 * closing legal-notice window. Create turns a Description into sorted SortGacha entries and builds
 * one prefab window per entry. Each window borrows pre-made button objects from uiPartsList by
 * PARTS index, and each button reports its COMMAND value under MM_GACHA. Every frame, Update
 * refreshes the GP labels and the countdowns. Once a special gacha ends, or the party discount
 * runs out, it raises dateChangeRequest and stops refreshing, and IsDateChangeRequest exposes that
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUIMMGacha : CUIListRootV_Panel
{
	/// <summary>
	/// Matches the five SPECIAL slots in COMMAND and PARTS. Create skips any special entry whose
	/// slot index is 5 or more.
	/// </summary>
	public const int MAX_SPECIAL_GACHA = 5;
	/// <summary>
	/// Number of face textures (TxtFace00 to TxtFace02) in the party window, and the size of
	/// faceList.
	/// </summary>
	private const int MAX_FACE = 3;
	/// <summary>
	/// Amount the window root is moved up when the player has enough tickets to show the ticket
	/// row. The same amount is added to every button Y on that window.
	/// </summary>
	private const int GACHA_WINDOW_ADJUSTMENT_OFFSET_Y = 78;
	/// <summary>
	/// Width of the one-pull and ten-pull buttons. Every button's height is fixed at 144 in
	/// SetupButton.
	/// </summary>
	private const int NORMAL_BUTTON_SIZE_W = 258;
	/// <summary>
	/// Width of the single-ticket button.
	/// </summary>
	private const int TICKET_BUTTON_SIZE_W = 399;

	/// <summary>
	/// Values sent through SetPartsUserId when a button is pressed. Each special group holds five
	/// consecutive values, so code can add a slot index to the first value of a group.
	/// </summary>
	public enum COMMAND
	{
		GP_NORMAL_GACHA_ONE,
		GP_NORMAL_GACHA_CONTINUITY,

		GP_HIGH_GRADE_GACHA_ONE,
		GP_HIGH_GRADE_GACHA_CONTINUITY,

		RARE_GACHA_ONE,
		RARE_GACHA_CONTINUITY,

		SPECIAL_GACHA_ONE,
		SPECIAL_GACHA1_ONE,
		SPECIAL_GACHA2_ONE,
		SPECIAL_GACHA3_ONE,
		SPECIAL_GACHA4_ONE,

		SPECIAL_GACHA_CONTINUITY,
		SPECIAL_GACHA1_CONTINUITY,
		SPECIAL_GACHA2_CONTINUITY,
		SPECIAL_GACHA3_CONTINUITY,
		SPECIAL_GACHA4_CONTINUITY,

		PARTY_GACHA_ONE,
		PARTY_GACHA_CONTINUITY,

		DAILY_GACHA_ONE,
		DAILY_GACHA_CONTINUITY,

		RARE_GACHA_TICKET_ONE,
		SPECIAL_GACHA_TICKET_ONE,
		SPECIAL_GACHA1_TICKET_ONE,
		SPECIAL_GACHA2_TICKET_ONE,
		SPECIAL_GACHA3_TICKET_ONE,
		SPECIAL_GACHA4_TICKET_ONE,
		PARTY_GACHA_TICKET_ONE,
		DAILY_GACHA_TICKET_ONE,

		/// <summary>
		/// Command of the legal-notice button built by SetupLegalWindow.
		/// </summary>
		LEGAL,

		NUM
	};

	/// <summary>
	/// Indexes into the inherited uiPartsList. Slot 0 is LIST, and every button value equals its
	/// COMMAND value plus one; for example, BTN_RARE_GACHA_ONE is 5 and RARE_GACHA_ONE is 4.
	/// </summary>
	private enum PARTS
	{
		LIST,
		BTN_BEGIN,

		/// <summary>
		/// BTN_BEGIN and the first button share the value 1, so Create's hide loop can start at 1.
		/// </summary>
		BTN_GP_NORMAL_GACHA_ONE = BTN_BEGIN,
		BTN_GP_NORMAL_GACHA_CONTINUITY,

		BTN_GP_HIGH_GRADE_GACHA_ONE,
		BTN_GP_HIGH_GRADE_GACHA_CONTINUITY,

		BTN_RARE_GACHA_ONE,
		BTN_RARE_GACHA_CONTINUITY,

		BTN_SPECIAL_GACHA_ONE,
		BTN_SPECIAL_GACHA1_ONE,
		BTN_SPECIAL_GACHA2_ONE,
		BTN_SPECIAL_GACHA3_ONE,
		BTN_SPECIAL_GACHA4_ONE,

		BTN_SPECIAL_GACHA_CONTINUITY,
		BTN_SPECIAL_GACHA1_CONTINUITY,
		BTN_SPECIAL_GACHA2_CONTINUITY,
		BTN_SPECIAL_GACHA3_CONTINUITY,
		BTN_SPECIAL_GACHA4_CONTINUITY,

		BTN_PARTY_GACHA_ONE,
		BTN_PARTY_GACHA_CONTINUITY,

		BTN_DAILY_GACHA_ONE,
		BTN_DAILY_GACHA_CONTINUITY,

		BTN_RARE_GACHA_TICKET_ONE,
		BTN_SPECIAL_GACHA_TICKET_ONE,
		BTN_SPECIAL_GACHA1_TICKET_ONE,
		BTN_SPECIAL_GACHA2_TICKET_ONE,
		BTN_SPECIAL_GACHA3_TICKET_ONE,
		BTN_SPECIAL_GACHA4_TICKET_ONE,
		BTN_PARTY_GACHA_TICKET_ONE,
		BTN_DAILY_GACHA_TICKET_ONE,

		BTN_LEGAL,

		BTN_NUM,
		/// <summary>
		/// Total slot count: LIST, the 29 buttons, and one entry at BTN_NUM itself.
		/// </summary>
		NUM = BTN_NUM + 1
	};

	/// <summary>
	/// Input for Create. In SortGachaDescription, a single ID of 0 means that gacha is absent, and
	/// specialGachaID may be null.
	/// </summary>
	public class Description
	{
		public int gpNormalGachaID;
		public int gpHighGradeGachaID;
		public int rareGachaID;
		public List<int> specialGachaID;
		public int partyGachaID;
		public int dailyGachaActiveID;
		/// <summary>
		/// Create reads Count on this list without a null check, so it must be non-null (it may be
		/// empty).
		/// </summary>
		public List<int> dailyGachaScheduleID;
		public float initScrollbarValue;
		/// <summary>
		/// Read at the same index as specialGachaID, so it needs at least as many entries as
		/// specialGachaID.
		/// </summary>
		public List<bool> enableSpecialGachaDiscount;
		public bool enablePartyGachaDiscount;

		/// <summary>
		/// Keeps the list references that are passed in rather than copying their contents.
		/// </summary>
		public Description(int _gpNormalGachaID, int _gpHighGradeGachaID, int _rareGachaID, List<int> _specialGachaID, int _partyGachaID,
		                   int _dailyGachaActiveID, List<int> _dailyGachaScheduleID, float _initScrollbarValue, List<bool> _enableSpecialGachaDiscount,
		                   bool _enablePartyGachaDiscount)
		{
			gpNormalGachaID = _gpNormalGachaID;
			gpHighGradeGachaID = _gpHighGradeGachaID;
			rareGachaID = _rareGachaID;
			specialGachaID = _specialGachaID;
			partyGachaID = _partyGachaID;
			dailyGachaActiveID = _dailyGachaActiveID;
			dailyGachaScheduleID = _dailyGachaScheduleID;
			initScrollbarValue = _initScrollbarValue;
			enableSpecialGachaDiscount = _enableSpecialGachaDiscount;
			enablePartyGachaDiscount = _enablePartyGachaDiscount;
		}
	};

	private GameObject goGPNormalGachaWindow;
	private GameObject goGPHighGradeGachaWindow;
	private GameObject goRareGachaWindow;
	/// <summary>
	/// Parallel to specialGachaEndTime: SetupSpecialGachaWindow appends to both together, and
	/// UpdateGachaTime reads both with the same index.
	/// </summary>
	private List<GameObject> goSpecialGachaWindow = new List<GameObject>();
	private GameObject goPartyGachaWindow;
	private GameObject goDailyGachaActiveWindow;
	private List<GameObject> goDailyGachaScheduleWindow = new List<GameObject>();
	/// <summary>
	/// Last GP value shown. Update compares the live value against it so labels are rewritten only
	/// when GP changes.
	/// </summary>
	private uint currentGachaPoint = 0;
	private float fadeStartTime = 0.0f;

	/// <summary>
	/// Character IDs filled by GetFaceList and consumed by SetupFaceInformation. A 0 means an empty
	/// slot, whose texture SetupFace hides.
	/// </summary>
	private int[] faceList = new int[MAX_FACE];
	
	/// <summary>
	/// End time of each special gacha, parsed from its data's endDate when its window is built.
	/// </summary>
	private List<System.DateTime> specialGachaEndTime = new List<System.DateTime>();
	/// <summary>
	/// Base time for the daily countdowns. The schedule window at index i counts down to this time
	/// plus i days.
	/// </summary>
	private System.DateTime dailyGachaBaseTime = new System.DateTime();
	/// <summary>
	/// Copied from the Description in Create. UpdateGachaTime uses it to decide whether the party
	/// campaign timer can trigger a date change.
	/// </summary>
	private bool enablePartyGachaDiscount = false;
	/// <summary>
	/// Set by UpdateGachaTime when any tracked time has passed, and cleared by it on a normal
	/// refresh.
	/// </summary>
	private bool dateChangeRequest = false;

	// ################################################################
	/*! @brief	初期化.
	*/
	// ----------------------------------------------------------------
	public override void InitSub()
	{
		base.InitSub();
	}

	// ################################################################
	/*! @brief	更新.
	*/
	// ----------------------------------------------------------------
	public override void Update()
	{
		// Polled every frame. Both GP windows are refreshed together because they show the same
		// player total; a missing window is skipped inside SetupCurrentGachaPoint.
		uint value = CGameData.GetPlayerData().GetGachaPoint();
		if (currentGachaPoint != value)
		{
			SetupCurrentGachaPoint(goGPNormalGachaWindow, value);
			SetupCurrentGachaPoint(goGPHighGradeGachaWindow, value);
			currentGachaPoint = value;
		}
		UpdateGachaTime();
	}

	// ################################################################
	/*! @brief	仕様情報から生成する.
	*/
	// ----------------------------------------------------------------
	public void Create(Description description)
	{
		// Must be set before the windows are built, because SetupPartyGachaWindow reads this field
		// rather than the Description.
		this.enablePartyGachaDiscount = description.enablePartyGachaDiscount;

		// リストアイテム構築
		List<GameObject> list = new List<GameObject>();
		// Hides every button slot from BTN_BEGIN up to BTN_LEGAL, so only the buttons that the
		// windows below activate are visible, including after a repeated Create.
		for(int i = 1; i < (int)PARTS.BTN_NUM ; ++i)
		{
			uiPartsList[i].SetActive(false);
		}

		//************************・・・・・タブ仕分け・・・・・**************************
		List<SortGacha> _tmpSort = SortGachaDescription(description);
		
		//ガチャ追加処理
		foreach (SortGacha _value in _tmpSort)
		{
			
			// Entries arrive sorted by ranking, then by ID, so windows are added to the list in
			// display order. Categories without a case here are silently skipped.
			switch(_value.GetCategory())
			{
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL:	// スペシャルガチャ
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1:	// スペシャルガチャ1
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2:// スペシャルガチャ2
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3:// スペシャルガチャ3
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4:// スペシャルガチャ4
				{
					// The slot index picks matching PARTS and COMMAND values in each special
					// group. For example, slot 2 gives BTN_SPECIAL_GACHA2_ONE with
					// SPECIAL_GACHA2_ONE, and BTN_SPECIAL_GACHA2_CONTINUITY with
					// SPECIAL_GACHA2_CONTINUITY.
					int nIndex = _value.GetIndex();
					// A slot of 5 or more would run into the next enum group (slot 5 of the
					// one-pull group would be BTN_SPECIAL_GACHA_CONTINUITY), so such entries are
					// dropped.
					if(nIndex < MAX_SPECIAL_GACHA)
					{
						SetupSpecialGachaWindow(list, goSpecialGachaWindow, specialGachaEndTime,
							                        (PARTS)((int)PARTS.BTN_SPECIAL_GACHA_ONE + nIndex), (COMMAND)((int)COMMAND.SPECIAL_GACHA_ONE + nIndex),
							                        (PARTS)((int)PARTS.BTN_SPECIAL_GACHA_CONTINUITY + nIndex), (COMMAND)((int)COMMAND.SPECIAL_GACHA_CONTINUITY + nIndex),
							                        (PARTS)((int)PARTS.BTN_SPECIAL_GACHA_TICKET_ONE + nIndex), (COMMAND)((int)COMMAND.SPECIAL_GACHA_TICKET_ONE + nIndex),
							                        _value.GetGacahaID(), _value.GetDiscountFlag());
					}
				}
				break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY:// パーティガチャ
				SetupPartyGachaWindow(list, _value.GetGacahaID());
				break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GEM:// ジェムガチャ
				SetupRareGachaWindow(list, _value.GetGacahaID(), false);
				break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.TUTORIAL:// チュートリアルガチャ
				SetupRareGachaWindow(list, _value.GetGacahaID(), true);
				break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.DAILY:// 日替わりガチャ
				SetupDailyGachaActiveWindow(list, _value.GetGacahaID());
				break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP:// ノーマルGP
				SetupGPNormalGachaWindow(list, _value.GetGacahaID());
				break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP:// ハイGP
				SetupGPHighGradeGachaWindow(list, _value.GetGacahaID());
				break;
			}
		}
		
		// Any daily schedule ID leads to SetupFutureScheduleWindow and
		// SetupDailyGachaScheduleWindow. Both only raise a failed assertion and add nothing to the
		// list.
		if (description.dailyGachaScheduleID.Count > 0)
		{
			SetupFutureScheduleWindow(list);
		}
		
		for (int i = 0; i < description.dailyGachaScheduleID.Count; i++)
		{
			SetupDailyGachaScheduleWindow(list, description.dailyGachaScheduleID[i]);
		}

		// Added last, so the legal notice always ends the list, after every gacha window.
		SetupLegalWindow(list);

		// One item per line with variable item height, because the gacha windows differ in height;
		// initScrollbarValue sets the starting scroll position.
		CUIListRootV_Panel.Description panelDescription = new CUIListRootV_Panel.Description(list)
			.Position(-10.0f, -58.0f).Size(1031.0f, 1186.0f).ItemPadding(16.0f, 10.0f).MaxPerLine(1)
				.InitScrollbarValue(description.initScrollbarValue).ScrollBarXMargin(9.0f).VariableVSize(true);
		Create(panelDescription);
	}

	// ################################################################
	/*! @brief	日付切り替え要求を持っているかどうか
	*/
	// ----------------------------------------------------------------
	public bool IsDateChangeRequest()
	{
		// Set and cleared only by UpdateGachaTime, so its value reflects the most recent Update
		// call.
		return this.dateChangeRequest;
	}

	// ################################################################
	/*! @brief	ガチャ時間更新.
	*/
	// ----------------------------------------------------------------
	private void UpdateGachaTime()
	{
		// First checks for expiry. If any tracked deadline has passed, it sets the flag and
		// returns before any label is refreshed.
		System.DateTime now = CGameData.GetCurrentTime();
		bool timeout = false;
		// A null window entry is skipped, but its end time still keeps the index aligned with the
		// window list.
		for (int i = 0; i < goSpecialGachaWindow.Count; ++i)
		{
			if (goSpecialGachaWindow[i] != null && specialGachaEndTime[i] < now)
			{
				timeout = true;
				break;
			}
		}

		// The party discount counts as expired only when a party window exists, the discount was
		// enabled in Create, and the campaign timer has reached 0 or less.
		if (timeout
		    || (goDailyGachaActiveWindow != null && this.dailyGachaBaseTime < now)
		    || (goPartyGachaWindow != null && this.enablePartyGachaDiscount && CGameData.GetPlayerData().GetPartyGachaCampaignTimer() <= 0))
		{
			this.dateChangeRequest = true;
			return;
		}

		// Time left is the end time minus now. For example, an end time 2 days 3 hours away shows
		// 2 days and 3 hours.
		for (int i = 0; i < goSpecialGachaWindow.Count; ++i)
		{
			SetupTimeInformation(goSpecialGachaWindow[i], specialGachaEndTime[i] - now);
		}
		// SetupTimeInformation returns at once for a null window, so this is harmless when no
		// daily window exists.
		SetupTimeInformation(goDailyGachaActiveWindow, dailyGachaBaseTime - now);
		for (int i = 0; i < goDailyGachaScheduleWindow.Count; ++i)
		{
			SetupTimeInformation(goDailyGachaScheduleWindow[i], dailyGachaBaseTime.AddDays(i) - now);
		}
		// The timer value is treated as seconds: 5400 becomes 1 hour 30 minutes. With firstTime
		// false, SetupDiscount refreshes only the countdown, so the two cost arguments have no
		// effect here.
		SetupDiscount(goPartyGachaWindow, new System.TimeSpan(0, 0, (int)CGameData.GetPlayerData().GetPartyGachaCampaignTimer()),
		              CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_DISCOUNT).costValue,
		              CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue * 10,
		              enablePartyGachaDiscount, true /*時間表示する*/, false, false);

		// Reached only when nothing has expired, so a pending request is withdrawn.
		this.dateChangeRequest = false;
	}

	// ################################################################
	/*! @brief	GPガチャウインドウをセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupCommonGPGachaWindow(GameObject go, int gachaID, bool isHighGrade)
	{
		// Shared by both GP windows. It fills the caption, the current GP, the explanation, the
		// cost per pull and two buttons. On missing data it asserts and leaves the window
		// unfilled, but the callers still add that window to the list.
		CFixedGachaData data = CGameData.GetFixedGachaData(gachaID);
		if (data == null)
		{
			Global.Assert(false);
			return;
		}

		// caption
		UISprite sprCaption = GetRootTransform(go).FindChild("SprCaption").GetComponent<UISprite>();
		sprCaption.spriteName = isHighGrade ? "15_prt_caption_hgp" : "15_prt_caption_gp";

		// 現在のGPラベル
		UILabel lblCurrent = GetRootTransform(go).FindChild("LblCurrent").GetComponent<UILabel>();
		lblCurrent.color = FontColor.NormalWhite;
		lblCurrent.text = CMessageManager.GetMessage( MSG_ID.MENU_GACHA_POSSESSED_GP );

		// 現在のGP
		SetupCurrentGachaPoint(go, CGameData.GetPlayerData().GetGachaPoint());

		// 説明文
		UILabel lblExplanation = GetRootTransform(go).FindChild("LblExplanation").GetComponent<UILabel>();
		lblExplanation.color = FontColor.NormalRed;
		lblExplanation.text = data.explanation;

		// 1回引くに必要なGP
		int useGP = CGameData.GetFixedPurchaseServiceData((int)(isHighGrade ? DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE_HIGH : DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE)).costValue;
		SetupOneGP(go, useGP);

		// 1回引くボタン
		PARTS partsOne = (PARTS)(isHighGrade ? PARTS.BTN_GP_HIGH_GRADE_GACHA_ONE : PARTS.BTN_GP_NORMAL_GACHA_ONE);
		COMMAND commandOne = (COMMAND)(isHighGrade ? COMMAND.GP_HIGH_GRADE_GACHA_ONE : COMMAND.GP_NORMAL_GACHA_ONE);
		// Both buttons sit at Y -84; the one-pull button is at X 88 and the ten-pull button at X
		// 338.
		SetupButton(go, partsOne, commandOne, 88, -84, NORMAL_BUTTON_SIZE_W,
		            "15_btn_gacha_hiku_0", 0, 0, string.Empty);

		// 連続10回引くボタン
		PARTS partsContinuity = (PARTS)(isHighGrade ? PARTS.BTN_GP_HIGH_GRADE_GACHA_CONTINUITY : PARTS.BTN_GP_NORMAL_GACHA_CONTINUITY);
		COMMAND commandContinuity = (COMMAND)(isHighGrade ? COMMAND.GP_HIGH_GRADE_GACHA_CONTINUITY : COMMAND.GP_NORMAL_GACHA_CONTINUITY);
		// Unlike the gem, special and party windows, whose icon is fixed at 10, the pull count on
		// the GP ten-pull icon comes from data for the category.
		int count = CGameData.GetContinuityButtonCount((DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY)(isHighGrade ? DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP : DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP));
		SetupButton(go, partsContinuity, commandContinuity, 338, -84, NORMAL_BUTTON_SIZE_W,
		            "15_btn_gacha_fukusuu_0", -72, 1, GetContinuityButtonIconSpriteName(count));
	}

	/// <summary>
	/// Both GP windows use the same prefab; the isHighGrade flag is what tells them apart. The
	/// instance is stored so Update can refresh its GP label.
	/// </summary>
	private void SetupGPNormalGachaWindow(List<GameObject> list, int gachaID)
	{
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Gacha/GPGachaWindow") as GameObject;
		GameObject go = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;

		SetupCommonGPGachaWindow(go, gachaID, false);

		goGPNormalGachaWindow = go;
		list.Add(go);
	}

	/// <summary>
	/// Same as the normal GP window, but stored in goGPHighGradeGachaWindow and configured with
	/// isHighGrade set to true.
	/// </summary>
	private void SetupGPHighGradeGachaWindow(List<GameObject> list, int gachaID)
	{
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Gacha/GPGachaWindow") as GameObject;
		GameObject go = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;

		SetupCommonGPGachaWindow(go, gachaID, true);

		goGPHighGradeGachaWindow = go;
		list.Add(go);
	}

	// ################################################################
	/*! @brief	ジェムガチャウインドウをセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupRareGachaWindow(List<GameObject> list, int gachaID, bool isTutorial)
	{
		// On missing data it asserts and returns before creating anything, so this gacha has no
		// window in the list.
		CFixedGachaData data = CGameData.GetFixedGachaData(gachaID);
		if (data == null)
		{
			Global.Assert(false);
			return;
		}


		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Gacha/RareGachaWindow") as GameObject;
		GameObject go = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;

		// 説明文
		UILabel lblExplanation = GetRootTransform(go).FindChild("LblExplanation").GetComponent<UILabel>();
		lblExplanation.color = FontColor.NormalRed;
		lblExplanation.text = data.explanation;

		// 1回引くに必要な金額
		SetupOneVirtualMoney(go, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue);

		// ランク確定表示
		SetupRankDecision(go, data);

		// バナー
		SetupBanner(go, gachaID);

		// Without tickets, buttons keep their base Y of -293. With tickets, the root moves by 78,
		// the ticket button goes to -466 + 78 = -388, and the pull buttons go to -293 + 78 = -215.
		int deltaYTicket = 0;
		int ticketCost = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID_TICKETCOST).costValue;
		// The tutorial gem gacha never offers a ticket pull, whatever the player's ticket count.
		if (!isTutorial && CGameData.GetPlayerData().GetGachaTicket() >= ticketCost)
		{
			deltaYTicket = GACHA_WINDOW_ADJUSTMENT_OFFSET_Y;

			SetupOneTicket(go, ticketCost, true);
			// チケットがあったらウインドウの位置を調整する
			AdjustWindow(go, GACHA_WINDOW_ADJUSTMENT_OFFSET_Y);
			
			// 1枚引くボタン
			SetupButton(go, PARTS.BTN_RARE_GACHA_TICKET_ONE, COMMAND.RARE_GACHA_TICKET_ONE, 213, -466 + deltaYTicket, TICKET_BUTTON_SIZE_W,
			            "15_btn_gacha_ticket_0", 0, 0, string.Empty);
		}
		else
		{
			// Hides the ticket row when the player has fewer tickets than the cost.
			SetupOneTicket(go, ticketCost, false);
		}
		
		// 1回引くボタン
		SetupButton(go, PARTS.BTN_RARE_GACHA_ONE, COMMAND.RARE_GACHA_ONE, 88, -293 + deltaYTicket, NORMAL_BUTTON_SIZE_W,
		            "15_btn_gacha_hiku_0", 0, 0, string.Empty);

		// 連続10回引くボタン
		SetupButton(go, PARTS.BTN_RARE_GACHA_CONTINUITY, COMMAND.RARE_GACHA_CONTINUITY, 338, -293 + deltaYTicket, NORMAL_BUTTON_SIZE_W,
		            "15_btn_gacha_fukusuu_0", -72, 0, GetContinuityButtonIconSpriteName(10));

		// Registers the window and appends it after its buttons have been attached.
		goRareGachaWindow = go;
		list.Add(go);
	}

	/// <summary>
	/// Builds one special window and appends it to both the display list and the special list,
	/// together with its end time. Any missing data or service row makes it assert and return
	/// before anything is appended, so the parallel lists stay aligned.
	/// </summary>
	private void SetupSpecialGachaWindow(List<GameObject> displayGachalist, List<GameObject> specialGachaList, List<System.DateTime> endTimeList,
	                                      PARTS partsOne, COMMAND commandOne, PARTS partsContinuity, COMMAND commandContinuity,PARTS partsTicketOne,COMMAND commandTicketOne,
	                                      int gachaID, bool discount)
	{
		CFixedGachaData data = CGameData.GetFixedGachaData(gachaID);
		if (data == null)
		{
			Global.Assert(false);
			return;
		}

		// Defaults to the first special services. For an unexpected category the default branch
		// asserts, and these defaults are then used.
		DefsFixEnum.E_FIX_DEFS_SHOP serviceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL;
		DefsFixEnum.E_FIX_DEFS_SHOP discountServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_DISCOUNT;
		DefsFixEnum.E_FIX_DEFS_SHOP ticketCostServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_TICKETCOST;
		switch (data.category)
		{
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL:
			serviceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL;
			discountServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_DISCOUNT;
			ticketCostServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_TICKETCOST;
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1:
			serviceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1;
			discountServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1_DISCOUNT;
			ticketCostServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1_TICKETCOST;
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2:
			serviceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2;
			discountServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2_DISCOUNT;
			ticketCostServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2_TICKETCOST;
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3:
			serviceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3;
			discountServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3_DISCOUNT;
			ticketCostServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3_TICKETCOST;
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4:
			serviceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4;
			discountServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4_DISCOUNT;
			ticketCostServiceID = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4_TICKETCOST;
			break;

		default:
			Global.Assert(false);
			break;
		}

		// The three lookups fetch the normal price, the discount price and the ticket cost. Any
		// missing row aborts the setup.
		CFixedPurchaseServiceData normal = CGameData.GetFixedPurchaseServiceData((int)serviceID);
		if (normal == null)
		{
			Global.Assert(false);
			return;
		}
		CFixedPurchaseServiceData dicount = CGameData.GetFixedPurchaseServiceData((int)discountServiceID);
		if (dicount == null)
		{
			Global.Assert(false);
			return;
		}
		CFixedPurchaseServiceData ticketCost = CGameData.GetFixedPurchaseServiceData((int)ticketCostServiceID);
		if (ticketCost == null)
		{
			Global.Assert(false);
			return;
		}

		// A normal costValue of 0 means only a ten-pull is sold, priced at effectValue. For
		// example, cost 0 and effect 300 give 300 for both values. Cost 50 gives 50 per pull and
		// 500 for ten.
		bool costTenOnly = normal.costValue == 0;
		int oneCost = costTenOnly ? normal.effectValue : normal.costValue;
		int continuityCost = costTenOnly ? normal.effectValue : normal.costValue * 10;
		
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Gacha/SpecialGachaWindow") as GameObject;
		GameObject go = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;

		// Shows only the discount badge and prices. There is no countdown, because the time
		// display is disabled, so the zero span is never shown.
		SetupDiscount(go, new System.TimeSpan(0), dicount.costValue, continuityCost, discount, false /*時間表示しない*/, true, costTenOnly);

		// 説明文
		UILabel lblExplanation = GetRootTransform(go).FindChild("LblExplanation").GetComponent<UILabel>();
		lblExplanation.color = FontColor.NormalRed;
		lblExplanation.text = data.explanation;

		// 1回引くに必要な金額
		SetupOneVirtualMoney(go, oneCost);

		// ランク確定表示
		SetupRankDecision(go, data);

		// バナー
		SetupBanner(go, gachaID);

		int deltaYTicket = 0;
		int ticketCostValue = ticketCost.costValue;
		// Unlike the gem window, a special window has no tutorial exception: enough tickets always
		// adds the ticket button, at -527 + 78 = -449.
		if (CGameData.GetPlayerData().GetGachaTicket() >= ticketCostValue)
		{
			deltaYTicket = GACHA_WINDOW_ADJUSTMENT_OFFSET_Y;

			SetupOneTicket(go, ticketCostValue, true);
			// チケットがあったらウインドウの位置を調整する
			AdjustWindow(go, GACHA_WINDOW_ADJUSTMENT_OFFSET_Y);
			
			// 1枚引くボタン
			SetupButton(go, partsTicketOne, commandTicketOne, 213, -527 + deltaYTicket, TICKET_BUTTON_SIZE_W,
			            "15_btn_gacha_ticket_0", 0, 0, string.Empty);
		}
		else
		{
			SetupOneTicket(go, ticketCostValue, false);
		}
		

		// Branch order matters. An effectValue of 0 gives a lone centred one-pull button, even
		// when costValue is also 0. Otherwise a costValue of 0 gives a lone centred ten-pull
		// button. Any other combination shows both buttons side by side.
		if (normal.effectValue == 0)
		{
			// 1回引くボタン
			SetupButton(go, partsOne, commandOne, 213, -355 + deltaYTicket, NORMAL_BUTTON_SIZE_W,
			            "15_btn_gacha_hiku_0", 0, 0, string.Empty);
		}
		else if (normal.costValue == 0)
		{
			// Overwrites the per-pull label text set earlier by SetupOneVirtualMoney, because in
			// this layout the price covers ten pulls.
			UILabel lblOne = GetRootTransform(go).FindChild("LblOne").GetComponent<UILabel>();
			lblOne.text = "10回ジェム";
			// 連続10回引くボタンを真ん中に
			SetupButton(go, partsContinuity, commandContinuity, 213, -355 + deltaYTicket, NORMAL_BUTTON_SIZE_W,
			            "15_btn_gacha_fukusuu_0", -72, 0, GetContinuityButtonIconSpriteName(10));
		}
		else
		{
			// 1回引くボタン
			SetupButton(go, partsOne, commandOne, 88, -355 + deltaYTicket, NORMAL_BUTTON_SIZE_W,
			            "15_btn_gacha_hiku_0", 0, 0, string.Empty);
			// 連続10回引くボタン
			SetupButton(go, partsContinuity, commandContinuity, 338, -355 + deltaYTicket, NORMAL_BUTTON_SIZE_W,
			            "15_btn_gacha_fukusuu_0", -72, 0, GetContinuityButtonIconSpriteName(10));
		}
		// 必要情報をコンテナに登録
		endTimeList.Add(STimeStamp.Parse(data.endDate));
		// Appended last, after a successful setup, so goSpecialGachaWindow and specialGachaEndTime
		// always grow together.
		specialGachaList.Add(go);
		displayGachalist.Add(go);
	}

	/// <summary>
	/// Reports a failed assertion and does nothing else. The three daily setup methods call this,
	/// so they never create a window.
	/// </summary>
	private void AbolishDailyGacha()
	{
		Global.Assert(false, "日替わりガチャは機能拡張によってテクスチャがアトラスに入らなくなったので廃止になりました");
	}

	// ################################################################
	/*! @brief	日替わりガチャウインドウをセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupDailyGachaActiveWindow(List<GameObject> list, int gachaID)
	{
		// Adds nothing to the list and never sets goDailyGachaActiveWindow.
		AbolishDailyGacha();
	}

	// ################################################################
	/*! @brief	パーティガチャウインドウをセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupPartyGachaWindow(List<GameObject> list, int gachaID)
	{
		// Builds the party window. Its three faces come from the player's current party, and its
		// discount badge comes from the party discount flag saved by Create.
		CFixedGachaData data = CGameData.GetFixedGachaData(gachaID);
		if (data == null)
		{
			Global.Assert(false);
			return;
		}
		
		// Must run before SetupFaceInformation below, because that call reads the faceList entries
		// this fills.
		GetFaceList(data.arrayCharacterFlag, true);
		
		// The discount call that follows has firstTime set, so it sets the visibility of the
		// countdown, badge and prices. The countdown numbers are filled later by UpdateGachaTime.
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Gacha/PartyGachaWindow") as GameObject;
		GameObject go = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;

		// 割引情報
		SetupDiscount(go, new System.TimeSpan(0),
		              CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_DISCOUNT).costValue,
		              CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue * 10,
		              enablePartyGachaDiscount, true /*時間表示する*/, true, false);
		
		// 説明文
		UILabel lblExplanation = GetRootTransform(go).FindChild("LblExplanation").GetComponent<UILabel>();
		lblExplanation.color = FontColor.NormalRed;
		lblExplanation.text = data.explanation;
		
		// 1回引くに必要な金額
		SetupOneVirtualMoney(go, CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID).costValue);
		
		// メンバー
		UILabel lblBaseBatch = GetRootTransform(go).FindChild("LblBaseBatch").GetComponent<UILabel>();
		lblBaseBatch.color = FontColor.NormalWhite;
		lblBaseBatch.text = CMessageManager.GetMessage( MSG_ID.MENU_GACHA_PARTY_MEMBER );
		// An empty slot (ID 0) hides its face texture, so a party with fewer than three valid
		// members shows fewer faces.
		SetupFaceInformation(go, faceList[0], faceList[1], faceList[2]);
		
		// ランク確定表示
		SetupRankDecision(go, data);

		// バナー
		SetupBanner(go, gachaID);

		int deltaYTicket = 0;
		int ticketCost = CGameData.GetFixedPurchaseServiceData((int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID_TICKETCOST).costValue;
		// Same ticket rule as the gem window, using the paid ticket cost. The ticket button goes
		// to -489 + 78 = -411, and the pull buttons move from -316 to -238.
		if (CGameData.GetPlayerData().GetGachaTicket() >= ticketCost)
		{
			deltaYTicket = GACHA_WINDOW_ADJUSTMENT_OFFSET_Y;

			SetupOneTicket(go, ticketCost, true);
			AdjustWindow(go, GACHA_WINDOW_ADJUSTMENT_OFFSET_Y);
			
			// 1枚引くボタン
			SetupButton(go, PARTS.BTN_PARTY_GACHA_TICKET_ONE, COMMAND.PARTY_GACHA_TICKET_ONE, 214, -489 + deltaYTicket, TICKET_BUTTON_SIZE_W,
			            "15_btn_gacha_ticket_0", 0, 0, string.Empty);
		}
		else
		{
			SetupOneTicket(go, ticketCost, false);
		}

		// 1回引くボタン
		SetupButton(go, PARTS.BTN_PARTY_GACHA_ONE, COMMAND.PARTY_GACHA_ONE, 88, -316 + deltaYTicket, NORMAL_BUTTON_SIZE_W,
		            "15_btn_gacha_hiku_0", 0, 0, string.Empty);
		
		// 連続10回引くボタン
		SetupButton(go, PARTS.BTN_PARTY_GACHA_CONTINUITY, COMMAND.PARTY_GACHA_CONTINUITY, 338, -316 + deltaYTicket, NORMAL_BUTTON_SIZE_W,
		            "15_btn_gacha_fukusuu_0", -72, 0, GetContinuityButtonIconSpriteName(10));
		
		goPartyGachaWindow = go;
		list.Add(go);
	}

	// ################################################################
	/*! @brief	明日以降のガチャ予告ウインドウをセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupFutureScheduleWindow(List<GameObject> list)
	{
		// Like the other daily setups, it only asserts and adds no window.
		AbolishDailyGacha();
	}

	// ################################################################
	/*! @brief	日替わりガチャ予告ウインドウをセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupDailyGachaScheduleWindow(List<GameObject> list, int gachaID)
	{
		// Called once per schedule ID by Create, and each call only asserts.
		AbolishDailyGacha();
	}

	// ################################################################
	/*! @brief	法定表記ウインドウをセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupLegalWindow(List<GameObject> list)
	{
		// Uses the BTN_LEGAL part at the window's origin, drawn from the common atlas rather than
		// the gacha atlas.
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Gacha/LegalWindow") as GameObject;
		GameObject go = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
		
		// The button is attached to the new window and its widget depth is adjusted by 2.
		GameObject parts = uiPartsList[(int)PARTS.BTN_LEGAL];
		parts.SetActive(true);
		CUIUtl.SetChild(parts, go);
		CUIUtl.AdjustDepthWidget(parts, 2);
		
		UIAtlas atlasCommon = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon");
		
		CUIMenuButtonController cont = parts.GetComponent<CUIMenuButtonController>();
		cont.SetPosition(0.0f, 0.0f);
		cont.SetSizeBase(738.0f, 135.0f);
		// Reports COMMAND.LEGAL under the MM_GACHA parts ID.
		cont.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_GACHA, (int)COMMAND.LEGAL);
		cont.SetActiveBaseSprite(true);
		cont.SetBaseSprite(atlasCommon, "08_btn_torihikihou_0", UISprite.Type.Advanced);
		
		list.Add(go);
	}

	// ################################################################
	/*! @brief	必要情報をセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupButton(GameObject go, PARTS parts, COMMAND command,
	                         int positionX, int positionY, int sizeW,
	                         string baseSpriteName, int iconOffsetX, int iconOffsetY, string iconSpriteName)
	{
		// Each PARTS value indexes one existing object in uiPartsList, so a second call with the
		// same PARTS value reconfigures and moves that same button rather than creating another.
		GameObject goButton = uiPartsList[(int)parts];
		goButton.SetActive(true);
		CUIUtl.SetChild(goButton, go);
		CUIUtl.AdjustDepthWidget(goButton, 2);

		UIAtlas atlasMMGacha = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMGacha");

		// Position is relative to the window. The height is always 144, and only the width varies
		// with sizeW.
		CUIMenuButtonController cont = goButton.GetComponent<CUIMenuButtonController>();
		cont.SetPosition(positionX, positionY);
		cont.SetSizeBase(sizeW, 144.0f);
		// A press reports the MM_GACHA parts ID with this COMMAND value.
		cont.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_GACHA, (int)command);
		cont.SetActiveBaseSprite(true);
		cont.SetBaseSprite(atlasMMGacha, baseSpriteName, UISprite.Type.Simple);
		// An empty icon name means no icon, which is how the one-pull and ticket buttons are
		// built. Icon-less buttons never call SetActiveIconSprite.
		if (!iconSpriteName.Equals(string.Empty))
		{
			cont.SetActiveIconSprite(true);
			cont.SetIconSprite(atlasMMGacha, iconSpriteName, UISprite.Type.Simple);
			cont.SetOffsetIcon(iconOffsetX, iconOffsetY);
			cont.SetSizeIcon(81.0f, 66.0f);
		}
	}

	// ################################################################
	/*! @brief	ガチャ時間を文字列にする.
	*/
	// ----------------------------------------------------------------
	private string FormatGachaTime(System.TimeSpan span)
	{
		if (0 < span.Days)
		{
			return span.Days.ToString() + CMessageManager.GetMessage( MSG_ID.SYSTEM_DAY );
		}
		return span.Hours.ToString("00") + ":" + (span.Minutes + (0 < span.Seconds ? 1 : 0)).ToString("00");
	}

	private void SetupGachaTime(System.TimeSpan span)
	{
	}

	/// <summary>
	/// Shows or hides the discount badge. In the ten-only layout the badge is moved to X 173.
	/// </summary>
	private void SetupDiscountBase(GameObject go, bool on, bool costTenOnly)
	{
		if (go != null)
		{
			UISprite sprDiscount = GetRootTransform(go).FindChild("SprDiscount").GetComponent<UISprite>();
			sprDiscount.gameObject.SetActive(on);
			if (costTenOnly)
			{
				sprDiscount.transform.SetPosX(173.0f);
			}
		}
	}

	/// <summary>
	/// Writes the discounted single-pull price and the ten-pull price, and shows both only when the
	/// discount is on. The ten-only layout moves them to X 305 and X 182.
	/// </summary>
	private void SetupDiscountCost(GameObject go, int discountCost, int continuityCost, bool on, bool costTenOnly)
	{
		if (go != null)
		{
			// 1回分
			UILabel lblDiscountCost = GetRootTransform(go).FindChild("LblDiscountCost").GetComponent<UILabel>();
			lblDiscountCost.text = "" + discountCost;
			lblDiscountCost.gameObject.SetActive(on);
			
			// 連続10回分
			UILabel lblContinuityCost = GetRootTransform(go).FindChild("LblContinuityCost").GetComponent<UILabel>();
			lblContinuityCost.color = FontColor.NormalWhite;
			lblContinuityCost.text = "" + continuityCost;
			lblContinuityCost.gameObject.SetActive(on);
			if (costTenOnly)
			{
				lblDiscountCost.transform.SetPosX(305.0f);
				lblContinuityCost.transform.SetPosX(182.0f);
			}
		}
	}

	/// <summary>
	/// Updates the countdown on a discounted window. On the first call it sets only visibility; on
	/// later calls it fills either the day view or the hour-and-minute view, depending on whether
	/// at least one full day remains.
	/// </summary>
	private void SetupDiscountTime(GameObject go, System.TimeSpan span, bool on, bool firstTime)
	{
		if (go != null)
		{
			// バナー上の時間表示
			UILabel lblTime = GetRootTransform(go).FindChild("LblDiscountTime").GetComponent<UILabel>();
			
			GameObject objDay = GetRootTransform(go).FindChild("ObjDay").gameObject;
			GameObject objHour = GetRootTransform(go).FindChild("ObjHour").gameObject;
			// The first call sets visibility only. The actual numbers are written when
			// UpdateGachaTime calls again with firstTime false.
			if (firstTime)
			{
				lblTime.color = FontColor.NormalWhite;
				lblTime.gameObject.SetActive(on);
				objDay.SetActive(on);
				objHour.SetActive(on);
			}
			else
			{
				// When the discount is off, later calls leave the display untouched.
				if (on)
				{
					// With at least one day left it shows days and the remaining hours; for
					// example, 1 day 5 hours shows 1 and 5.
					if (0 < span.Days)
					{
						// 1日以上だったら
						objHour.SetActive(false);
						objDay.SetActive(on);
						UILabel lblDay = GetRootTransform(go).FindChild("ObjDay").FindChild("LblDayNum").GetComponent<UILabel>();
						lblDay.color = FontColor.NormalWhite;
						lblDay.text = "" + span.Days;
						
						UILabel lblHour = GetRootTransform(go).FindChild("ObjDay").FindChild("LblHourNum").GetComponent<UILabel>();
						lblHour.color = FontColor.NormalWhite;
						lblHour.text = "" + span.Hours;
					}
					else
					{
						// 1日以下だったら
						objDay.SetActive(false);
						objHour.SetActive(on);
						UILabel lblHour = GetRootTransform(go).FindChild("ObjHour").FindChild("LblHourNum").GetComponent<UILabel>();
						UILabel lblHourCaption = GetRootTransform(go).FindChild("ObjHour").FindChild("LblHourCaption").GetComponent<UILabel>();
						// Once Hours reaches 0, the hour number and its caption are hidden, and
						// this method never turns them back on.
						if (0 < span.Hours)
						{
							lblHour.color = FontColor.NormalWhite;
							lblHour.text = "" + span.Hours;
						}
						else
						{
							// 1以下が表示されるぎりぎりの時は非表示に.
							lblHour.gameObject.SetActive(false);
							lblHourCaption.gameObject.SetActive(false);
						}
						
						UILabel lblMinute = GetRootTransform(go).FindChild("ObjHour").FindChild("LblMinuteNum").GetComponent<UILabel>();
						lblMinute.color = FontColor.NormalWhite;
						// A minute is added only when under one minute remains but seconds are
						// left. For example, 0:00:30 shows 1 and 0:05:30 shows 5.
						lblMinute.text = "" + (span.Minutes + (1 > span.Minutes && 0 < span.Seconds ? 1 : 0));
					}
				}
			}
		}
	}

	/// <summary>
	/// Routes to the time, badge and cost helpers. Badge and cost are written only when firstTime
	/// is true; the time is written only when enableTimeDisplay is true. A null window does
	/// nothing.
	/// </summary>
	private void SetupDiscount(GameObject go, System.TimeSpan span, int discountCost, int continuityCost, bool on,
	                           bool enableTimeDisplay, bool firstTime, bool costTenOnly)
	{
		if (go != null)
		{
			if (enableTimeDisplay)
			{
				SetupDiscountTime(go, span, on, firstTime);
			}
			
			// Prices are fixed once set, so later calls (firstTime false) skip the badge and cost
			// helpers.
			if (firstTime)
			{
				SetupDiscountBase(go, on, costTenOnly);
				SetupDiscountCost(go, discountCost, continuityCost, on, costTenOnly);
			}
		}
	}

	/// <summary>
	/// Writes the GP number into LblCurrentValue. Called once during setup and again by Update
	/// whenever GP changes.
	/// </summary>
	private void SetupCurrentGachaPoint(GameObject go, uint value)
	{
		if (go != null)
		{
			// 現在のGP数値
			UILabel lblSoulCurrent = GetRootTransform(go).FindChild("LblCurrentValue").GetComponent<UILabel>();
			lblSoulCurrent.color = FontColor.NormalWhite;
			lblSoulCurrent.text = "" + value;
		}
	}

	/// <summary>
	/// Fills the shared cost row: LblOne gets the caption, LblOneUnit the unit and LblOneValue the
	/// number.
	/// </summary>
	private void SetupOne(GameObject go, int value, string one, string unit)
	{
		if (go != null)
		{
			// 回数
			UILabel lblNumOne = GetRootTransform(go).FindChild("LblOne").GetComponent<UILabel>();
			lblNumOne.color = FontColor.NormalWhite;
			lblNumOne.text = one;
			
			// 単位
			UILabel lblNumUnit = GetRootTransform(go).FindChild("LblOneUnit").GetComponent<UILabel>();
			lblNumUnit.color = FontColor.NormalWhite;
			lblNumUnit.text = unit;
			
			UILabel lblNumValue = GetRootTransform(go).FindChild("LblOneValue").GetComponent<UILabel>();
			lblNumValue.color = FontColor.NormalWhite;
			lblNumValue.text = "" + value;
		}
	}

	/// <summary>
	/// Uses the GP unit for the cost row.
	/// </summary>
	private void SetupOneGP(GameObject go, int value)
	{
		SetupOne(go, value, CMessageManager.GetMessage( MSG_ID.MENU_GACHA_ONE_TIME_LABEL ),
		         CMessageManager.GetMessage( MSG_ID.SYSTEM_GP_UNIT ));
	}

	/// <summary>
	/// The caption is the one-pull label joined directly to the currency name, with no separator.
	/// </summary>
	private void SetupOneVirtualMoney(GameObject go, int value)
	{
		SetupOne(go, value, CMessageManager.GetMessage( MSG_ID.MENU_GACHA_ONE_TIME_LABEL ) + CMessageManager.GetMessage( MSG_ID.SYSTEM_VIRTUALMONEY_NAME ),
		         CMessageManager.GetMessage( MSG_ID.SYSTEM_VIRTUALMONEY_UNIT ));
	}

	/// <summary>
	/// Shows the ticket row under ObjTicket with the ticket name, unit and cost when enable is
	/// true; otherwise it hides the whole row.
	/// </summary>
	private void SetupOneTicket(GameObject go, int value, bool enable)
	{
		if (go != null)
		{
			GameObject goOnly = GetRootTransform(go).FindChild("ObjTicket").gameObject;
			if (goOnly != null)
			{
				if (enable)
				{
					UILabel lblNumOne = goOnly.transform.FindChild("LblOne").GetComponent<UILabel>();
					lblNumOne.color = FontColor.NormalWhite;
					lblNumOne.text = CMessageManager.GetMessage( MSG_ID.SYSTEM_GACHATICKET_NAME );

					UILabel lblNumUnit = goOnly.transform.FindChild("LblOneUnit").GetComponent<UILabel>();
					lblNumUnit.color = FontColor.NormalWhite;
					lblNumUnit.text = CMessageManager.GetMessage( MSG_ID.SYSTEM_TICKET_UNIT );

					UILabel lblNumValue = goOnly.transform.FindChild("LblOneValue").GetComponent<UILabel>();
					lblNumValue.color = FontColor.NormalWhite;
					lblNumValue.text = "" + value;
					
					goOnly.SetActive(true);
				}
				else
				{
					goOnly.SetActive(false);
				}
			}
		}
	}

	private void SetupBaseBottom(GameObject go, bool enable)
	{
		if (go != null)
		{
			UISprite sprBaseBottom = GetRootTransform(go).FindChild("SprBaseBottom").GetComponent<UISprite>();
			sprBaseBottom.gameObject.SetActive(enable);
		}
	}

	/// <summary>
	/// Same day/hour/minute layout as the later calls to SetupDiscountTime. It is always used for
	/// special and daily windows, with no on flag and no first-time pass.
	/// </summary>
	private void SetupTimeInformation(GameObject go, System.TimeSpan span)
	{
		if (go != null)
		{
			// With days left, only the hour object is hidden; whether the day object is active
			// depends on the prefab.
			if (0 < span.Days)
			{
				// 1日以上だったら
				GameObject objHour = GetRootTransform(go).FindChild("ObjHour").gameObject;
				objHour.SetActive(false);
				UILabel lblDay = GetRootTransform(go).FindChild("ObjDay").FindChild("LblDayNum").GetComponent<UILabel>();
				lblDay.color = FontColor.NormalWhite;
				lblDay.text = "" + span.Days;
				
				UILabel lblHour = GetRootTransform(go).FindChild("ObjDay").FindChild("LblHourNum").GetComponent<UILabel>();
				lblHour.color = FontColor.NormalWhite;
				lblHour.text = "" + span.Hours;
			}
			else
			{
				// 1日以下だったら
				GameObject objDay = GetRootTransform(go).FindChild("ObjDay").gameObject;
				objDay.SetActive(false);
				UILabel lblHour = GetRootTransform(go).FindChild("ObjHour").FindChild("LblHourNum").GetComponent<UILabel>();
				// At 0 hours the hour number and caption are hidden, and nothing here shows them
				// again.
				if (0 < span.Hours)
				{
					lblHour.color = FontColor.NormalWhite;
					lblHour.text = "" + span.Hours;
				}
				else
				{
					UILabel lblHourCaption = GetRootTransform(go).FindChild("ObjHour").FindChild("LblHourCaption").GetComponent<UILabel>();
					lblHour.gameObject.SetActive(false);
					lblHourCaption.gameObject.SetActive(false);
				}
				
				UILabel lblMinute = GetRootTransform(go).FindChild("ObjHour").FindChild("LblMinuteNum").GetComponent<UILabel>();
				lblMinute.color = FontColor.NormalWhite;
				// Same minute rounding as SetupDiscountTime: 0:00:45 shows 1, and 0:12:45 shows
				// 12.
				lblMinute.text = "" + (span.Minutes + (1 > span.Minutes && 0 < span.Seconds ? 1 : 0));
			}
		}
	}

	// ################################################################
	/*! @brief	ランク確定の状況をセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupRankDecision(GameObject go, CFixedGachaData data)
	{
		// Passes the data's costumeProbability as the rank type. A null window or null data leaves
		// the sprites as the prefab has them.
		if (go != null && data != null)
		{
			SetupRankDecision(go, data.costumeProbability);
		}
	}

	// ################################################################
	/*! @brief	ランク確定の状況をセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupRankDecision(GameObject go, int rankDecisionType)
	{
		// Expects a non-null window; every rank sprite is looked up under ObjRoot.
		UISprite sprBase = GetRootTransform(go).FindChild("SprRankDecisionBase").GetComponent<UISprite>();
		UISprite sprA = GetRootTransform(go).FindChild("SprRankDecisionA").GetComponent<UISprite>();
		UISprite sprS = GetRootTransform(go).FindChild("SprRankDecisionS").GetComponent<UISprite>();
		UISprite sprSS = GetRootTransform(go).FindChild("SprRankDecisionSS").GetComponent<UISprite>();
		UISprite sprSSS = GetRootTransform(go).FindChild("SprRankDecisionSSS").GetComponent<UISprite>();
		
		// Hides all five sprites first, so exactly one rank plus the base shows for A, S, SS or
		// SSS, and nothing shows for any other value.
		sprBase.gameObject.SetActive(false);
		sprA.gameObject.SetActive(false);
		sprS.gameObject.SetActive(false);
		sprSS.gameObject.SetActive(false);
		sprSSS.gameObject.SetActive(false);
		
		if (rankDecisionType == (int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.A)
		{
			sprBase.gameObject.SetActive(true);
			sprA.gameObject.SetActive(true);
		}
		else if (rankDecisionType == (int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.S)
		{
			sprBase.gameObject.SetActive(true);
			sprS.gameObject.SetActive(true);
		}
		else if (rankDecisionType == (int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.SS)
		{
			sprBase.gameObject.SetActive(true);
			sprSS.gameObject.SetActive(true);
		}
		else if (rankDecisionType == (int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.SSS)
		{
			sprBase.gameObject.SetActive(true);
			sprSSS.gameObject.SetActive(true);
		}
	}

	// ################################################################
	/*! @brief	バナーをセットアップする.
	*/
	// ----------------------------------------------------------------
	private void SetupBanner(GameObject go, int gachaID)
	{
		// Looks for the first valid banner that links to this gacha ID and shows its texture.
		if (go != null)
		{
			int findIndex = -1;
			for (int i = 0; i < CGameData.GetFixedBannerDataNum(); ++i)
			{
				if (CGameData.IsBannerIDValid(i))
				{
					CFixedBannerData data = CGameData.GetFixedBannerData(i);
					if (data != null)
					{
						// Only banners of the GACHA link category whose LinkNo equals this gacha
						// ID count as a match.
						if (data.linkCategory == CFixedBannerData.LINK_CATEGORY.GACHA
						    && data.LinkNo == gachaID)
						{
							findIndex = i;
							break;
						}
					}
				}
			}
			
			UITexture txtBanner = GetRootTransform(go).FindChild("TxtBanner").GetComponent<UITexture>();
			// The banner index found is also the key for the texture loader. With no match, the
			// banner texture is hidden.
			if (findIndex != -1)
			{
				txtBanner.mainTexture = CBannerStillMLoader.GetTexture(findIndex) as Texture;
			}
			else
			{
				txtBanner.gameObject.SetActive(false);
			}
		}
	}

	// ################################################################
	/*! @brief	顔情報をセットアップする
	*/
	// ----------------------------------------------------------------
	private void SetupFaceInformation(GameObject go, int charaID00, int charaID01, int charaID02)
	{
		// Fills the three face textures in order from the given IDs.
		if (go != null)
		{
			SetupFace(GetRootTransform(go).FindChild("TxtFace00").GetComponent<UITexture>(), charaID00);
			SetupFace(GetRootTransform(go).FindChild("TxtFace01").GetComponent<UITexture>(), charaID01);
			SetupFace(GetRootTransform(go).FindChild("TxtFace02").GetComponent<UITexture>(), charaID02);
		}
	}

	// ################################################################
	/*! @brief	顔情報をセットアップする
	*/
	// ----------------------------------------------------------------
	private void SetupFace(UITexture txtFace, int charaID)
	{
		// A null texture component is skipped.
		if (txtFace != null)
		{
			// ID 0 marks an empty slot and hides the texture; any other ID loads a 138x138 face
			// texture.
			if (charaID == 0)
			{
				txtFace.gameObject.SetActive(false);
			}
			else
			{
				txtFace.gameObject.SetActive(true);
				CSingleton<CUICharaStlManager>.Instance.SetupTexture(txtFace,
				                                                     CUICharaStlManager.CALL_TYPE.FACE_138x138,
				                                                     charaID);
			}
		}
	}

	/// <summary>
	/// Pads the count to two digits. For example, 10 gives "15_btn_gacha_font_num_10_0" and 5 gives
	/// "15_btn_gacha_font_num_05_0".
	/// </summary>
	private string GetContinuityButtonIconSpriteName(int count)
	{
		return "15_btn_gacha_font_num_" + count.ToString("00") + "_0";
	}
	/// <summary>
	/// Resets faceList and then fills it with up to three character IDs, from either the current
	/// party or a character flag array.
	/// </summary>
	private void GetFaceList(bool[] characterFlag, bool usePartyCharacter)
	{
		// Clearing first ensures slots that stay unfilled read as 0, which means empty.
		for (int i = 0; i < MAX_FACE; i++)
		{
			faceList[i] = 0;
		}
		
		int count = 0;
		
		// With usePartyCharacter set, characterFlag is ignored entirely.
		if (usePartyCharacter)
		{
			//パーティキャラ
			CPartyData cPartyData;
			cPartyData = CGameData.GetPartyData( CGameData.GetPlayerData().GetPartyID() );
			
			// Takes the first three valid members in member order. Invalid member IDs are skipped
			// rather than stopping the loop.
			for (int i=0; i<(int)CPartyData.MEMBER.NUM; ++i)
			{
				int characterID = cPartyData.GetMember( (CPartyData.MEMBER)i );
				if( CGameData.IsCharacterIDValid(characterID) )
				{
					if (count < MAX_FACE)
					{
						faceList[count] = characterID;
						++count;
					}
					else
					{
						break;
					}
				}
			}
		}
		else if(characterFlag != null)
		{
			// The flag array must have exactly 64 entries, and each set index becomes an ID.
			// Because index 0 equals the empty marker, a set flag at index 0 produces a hidden
			// face.
			int groupMax = 64;
			if (groupMax == characterFlag.Length)
			{
				for (int i = 0; i < groupMax; ++i)
				{
					if (characterFlag[i])
					{
						if (count < MAX_FACE)
						{
							faceList[count] = i;
							++count;
						}
						else
						{
							break;
						}
					}
				}
			}
			else
			{
				// A wrong array length leaves every slot at 0, so no faces show.
				Global.Assert(false);
			}
		}
	}

	/// <summary>
	/// Each window lookup is made relative to the window's ObjRoot child; AdjustWindow moves this
	/// same transform.
	/// </summary>
	private Transform GetRootTransform(GameObject go)
	{
		return go.transform.FindChild("ObjRoot");
	}
	
	// ################################################################
	/*! @brief	タブに渡すときに、ランク、ID、割引情報をセットで渡す
	*/
	// ----------------------------------------------------------------
	private List<SortGacha> SortGachaDescription(CUIMMGacha.Description _desc)
	{
		// Builds one entry per gacha that is present. Special entries keep their discount flag and
		// their position in specialGachaID, which becomes the slot index Create uses. All other
		// entries get false and 0.
		List<SortGacha> list = new List<SortGacha>();
		
		// Every ID that is not 0 must resolve to gacha data, because category and GetOrder are
		// read from the result without a null check.
		if(_desc.gpNormalGachaID != 0)
		{
			CFixedGachaData gacha = CGameData.GetFixedGachaData(_desc.gpNormalGachaID);
			SortGacha _gacha = new SortGacha(_desc.gpNormalGachaID,gacha.category,false,gacha.GetOrder(),0);
			list.Add(_gacha);
		}
		if(_desc.gpHighGradeGachaID != 0)
		{
			CFixedGachaData gacha = CGameData.GetFixedGachaData(_desc.gpHighGradeGachaID);
			SortGacha _gacha = new SortGacha(_desc.gpHighGradeGachaID,gacha.category,false,gacha.GetOrder(),0);
			list.Add(_gacha);
		}
		if(_desc.rareGachaID != 0)
		{
			CFixedGachaData gacha = CGameData.GetFixedGachaData(_desc.rareGachaID);
			SortGacha _gacha = new SortGacha(_desc.rareGachaID,gacha.category,false,gacha.GetOrder(),0);
			list.Add(_gacha);
		}
		// specialGachaID may be null; when it is non-null, enableSpecialGachaDiscount is indexed
		// in step with it.
		if(_desc.specialGachaID != null)
		{
			for(int i = 0,max = _desc.specialGachaID.Count;i < max;i++)
			{
				CFixedGachaData gacha = CGameData.GetFixedGachaData(_desc.specialGachaID[i]);
				SortGacha _gacha = new SortGacha(_desc.specialGachaID[i],gacha.category,_desc.enableSpecialGachaDiscount[i],gacha.GetOrder(),i);
				list.Add(_gacha);
			}
		}
		if(_desc.partyGachaID != 0)
		{
			CFixedGachaData gacha = CGameData.GetFixedGachaData(_desc.partyGachaID);
			SortGacha _gacha = new SortGacha(_desc.partyGachaID,gacha.category,false,gacha.GetOrder(),0);
			list.Add(_gacha);
		}
		if(_desc.dailyGachaActiveID != 0)
		{
			CFixedGachaData gacha = CGameData.GetFixedGachaData(_desc.dailyGachaActiveID);
			SortGacha _gacha = new SortGacha(_desc.dailyGachaActiveID,gacha.category,false,gacha.GetOrder(),0);
			list.Add(_gacha);
		}
		
		// Sorts with SortExsiting, so windows appear in ascending order value, then ascending ID.
		list.Sort(SortExsiting);
		return list;
	}
	
	/// <summary>
	/// Orders by ranking first. Rankings 2 and 1 return 1, which puts the second entry first.
	/// </summary>
	private int SortExsiting(SortGacha _pre,SortGacha _post)
	{
		if(_pre.GetRanking() > _post.GetRanking())
		{
			return 1;
		}
		else if(_pre.GetRanking() == _post.GetRanking())
		{
			// On equal ranking the ID difference decides. For example, IDs 105 and 103 give 2, so
			// 103 comes first.
			return _pre.GetGacahaID() - _post.GetGacahaID();
		}
		return -1;
	}

	// ################################################################
	/*! @brief	ウインドウの調整
	*/
	// ----------------------------------------------------------------
	private void AdjustWindow(GameObject go, int offsetY)
	{
		// Sets ObjRoot's local Y to offsetY (always 78 here). It is only called when the ticket
		// row is shown.
		GetRootTransform(go).SetLocalPosY(offsetY);
	}
};
