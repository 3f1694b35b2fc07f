/*
 * Shows the player header in one of two layouts: a large panel and a small strip, plus three
 * function buttons. The large panel has name, rank, the LP bar and digits, currencies, tickets and
 * QP. The small strip has currencies, Pamela points and QP. InitSub finds every child widget by
 * name, sets up the buttons, sizes the layout to the screen once through UpdatePlacement, and
 * hooks Update into the surrogate callback so UpdateInfo refreshes every widget on each call. The
 * shown LP eases toward the real LP through currentLP, not jumping to it. ChangeActiveAnimation
 * slides the large panel and its header with two tweens held in twpB and twpH, and ChangeActive
 * swaps layouts and drops those tweens when the direction changes. InitSub must run first, since
 * every other method uses the fields it fills.
 */
using System;
using UnityEngine;

public class CUIMainPlayerInfo : CUIParts
{
	/// <summary>
	/// Resting local Y of the large panel and its header. ResetAnimationPosition puts both back
	/// here before and after each slide.
	/// </summary>
	private const float BIG_POS_Y = 960.0f;
	private const float BIG_HEADER_POS_Y = 2.0f;

	/// <summary>
	/// X where the money area of the panel begins. UpdatePlacement squeezes or stretches the boxes
	/// right of this point to fit the screen width.
	/// </summary>
	private const float MONEY_TOP_X = 432.0f;
	/// <summary>
	/// Reference X and width of each box at standard width. UpdatePlacement scales their distance
	/// from the money-area centre by minRatio.
	/// </summary>
	private const float GAME_MONEY_X = -108.0f;
	private const float GAME_MONEY_W = 330.0f;
	private const float VIRTUAL_MONEY_X = 233.0f;
	private const float VIRTUAL_MONEY_W = 300.0f;
	private const float PAMELA_POINT_X = -540.0f;
	private const float PAMELA_POINT_W = 300.0f;
	private const float QP_X = -58.0f;
	private const float QP_W = 280.0f;
	
	/// <summary>
	/// Indices into uiPartsList: the root part sits at 0 and the three buttons follow.
	/// </summary>
	enum PARTS
	{
		MAIN_PLAYER_INFO = 0,

		BTN_PRESENT,
		BTN_SYSTEM,
		BTN_TROPHY,
	}

	/// <summary>
	/// User IDs given to each button through SetPartsUserId and passed back into OnClick.
	/// </summary>
	enum COMMAND
	{
		BTN_PRESENT = 0,
		BTN_SYSTEM,
		BTN_TROPHY,
	}

	
	//--------------------------------------------------------------
	// 変数定義.

	// Big.

	private GameObject goBig = null;

	private UILabel bigLblLblName = null;			// プレイヤー名.
	private UILabel bigLblLblRankNum = null;		// ランク値.
	private UISprite bigSprSprRankBar = null;		// ランクバー.
	private UILabel bigLblLblLPTime = null;			// LPタイマー.
	private UISprite bigSprSprLPBar = null;			// LPバー.

	/// <summary>
	/// Ones, tens and hundreds digit sprites of the current LP. Their GameObjects are toggled to
	/// hide leading digits.
	/// </summary>
	private GameObject bigGoSprLPNum0 = null;
	private GameObject bigGoSprLPNum1 = null;
	private GameObject bigGoSprLPNum2 = null;
	private UISprite bigSprSprLPNum0 = null;		// LP数.
	private UISprite bigSprSprLPNum1 = null;
	private UISprite bigSprSprLPNum2 = null;

	private GameObject bigGoSprLPMaxNum0 = null;
	private GameObject bigGoSprLPMaxNum1 = null;
	private GameObject bigGoSprLPMaxNum2 = null;
	private UISprite bigSprSprLPMaxNum0 = null;
	private UISprite bigSprSprLPMaxNum1 = null;
	private UISprite bigSprSprLPMaxNum2 = null;

	private UILabel bigLblLblGameMoneyNum = null;		// 課金通貨数.
	private UILabel bigLblLblVirtualMoneyNum = null;	// ゲーム内通貨数.

	private UILabel bigLblLblGachaTicketNum = null;		// ガチャチケット数.
	private UILabel bigLblLblLPTicketNum = null;		// LP回復薬チケット数.

	private UILabel bigLblLblQPNum = null;				// QP数.

	private UISprite bigSprSprTrophy = null;			// トロフィー画像.
	
	private UISprite sprBig = null;
	private UISprite bigSprSprPattern = null;

	private GameObject bigGoSprHeader = null;
	private GameObject bigGoSprArchL = null;
	private GameObject bigGoSprArchR = null;

	private GameObject bigGoSprGameMoney = null;
	private UISprite bigSprSprGameMoney = null;
	private GameObject bigGoSprVirtualMoney = null;
	private UISprite bigSprSprVirtualMoney = null;

	private GameObject bigGoSprGachaTicket = null;
	private UISprite bigSprSprGachaTicket = null;
	private GameObject bigGoSprLPTicket = null;
	private UISprite bigSprSprLPTicket = null;

	private GameObject bigGoSprQP = null;
	private UISprite bigSprSprQP = null;

	// Small.

	private GameObject goSmall = null;

	private UILabel smallLblLblGameMoneyNum = null;		// 課金通貨数.
	private UILabel smallLblLblVirtualMoneyNum = null;	// ゲーム内通貨数.

	private UILabel smallLblLblPamelaPointNum = null;	// パメラポイント数.

	private UILabel smallLblLblQPNum = null;			// QP数.

	private UISprite sprSmall = null;

	private GameObject smallGoSprArchL = null;
	private GameObject smallGoSprArchR = null;
	
	private GameObject smallGoSprGameMoney = null;
	private UISprite smallSprSprGameMoney = null;
	private GameObject smallGoSprVirtualMoney = null;
	private UISprite smallSprSprVirtualMoney = null;
	
	private GameObject smallGoSprPamelaPoint = null;
	private UISprite smallSprSprPamelaPoint = null;
	
	private GameObject smallGoSprQP = null;
	private UISprite smallSprSprQP = null;
	
	
	// 機能ボタン.
	private CUIMenuButtonController ctrlMenuBtnPresent = null;
	private CUIMenuButtonController ctrlMenuBtnSystem = null;
	private CUIMenuButtonController ctrlMenuBtnTrophy = null;
	
	// ライフ値一時保存.
	private float currentLP = 0.0f;

	/// <summary>
	/// Tweens made by ChangeActiveAnimation for the panel and the header. Each is null when idle,
	/// and its finish callback destroys the tween and clears the field.
	/// </summary>
	private TweenPosition twpB = null;
	private TweenPosition twpH = null;

	/// <summary>
	/// Direction of the last slide requested. ChangeActive compares against it to decide whether
	/// running tweens must be cancelled.
	/// </summary>
	private bool animationBig = false;

	/// <summary>
	/// Read in InitSub from fixed parameter data. QP at or above it is drawn in red in both
	/// layouts.
	/// </summary>
	private int QP_MAX = 0;


	//--------------------------------------------------------------
	// パブリック関数.

	// コンストラクタ.
	public CUIMainPlayerInfo()
	{
	}
	
	// ユーザIDによって処理を呼び分け.
	public override void OnClick(int userId)
	{
		// Clicks are dropped during a fade or while the loading indicator is active, so no scene
		// change starts in the middle of a transition.
		if (CFade.Instance.IsFade() || CFade.Instance.IsFadeOut()) return;
		if (CUIRoot2DTop.Instance.GetUILoading().IsActive()) return;

		if (userId == (int)COMMAND.BTN_PRESENT) {
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_PRESENT);
		}
		else if (userId == (int)COMMAND.BTN_SYSTEM) {
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SYSTEM);
		}
		else if (userId == (int)COMMAND.BTN_TROPHY) {
			// Unlike the other two buttons, this one also raises the static
			// CMMTownScene.suspendChallengeList before requesting the MM_EDIT scene.
			CMMTownScene.suspendChallengeList = true;
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_EDIT);
		}
	}
	
	/// <summary>
	/// Children are looked up by fixed names. A renamed or missing child makes FindChild return
	/// null, and the following .gameObject or GetComponent access throws.
	/// </summary>
	public override void InitSub()
	{
		// Big.
		goBig = uiParts.transform.FindChild("Big").gameObject;
		sprBig = goBig.GetComponent<UISprite>();
		{
			bigGoSprHeader = goBig.transform.FindChild("SprHeader").gameObject;
			bigLblLblName = bigGoSprHeader.transform.FindChild("LblName").GetComponent<UILabel>();
			bigLblLblRankNum = bigGoSprHeader.transform.FindChild("LblRankNum").GetComponent<UILabel>();
			bigSprSprRankBar = bigGoSprHeader.transform.FindChild("SprRankBar").GetComponent<UISprite>();
			bigLblLblLPTime = bigGoSprHeader.transform.FindChild("LblLPTime").GetComponent<UILabel>();
			bigSprSprLPBar = bigGoSprHeader.transform.FindChild("SprLPBar").GetComponent<UISprite>();
			// LP数.

			bigGoSprLPNum0 = bigGoSprHeader.transform.FindChild("SprLPNum0").gameObject;
			bigSprSprLPNum0 = bigGoSprLPNum0.GetComponent<UISprite>();
			bigGoSprLPNum1 = bigGoSprHeader.transform.FindChild("SprLPNum1").gameObject;
			bigSprSprLPNum1 = bigGoSprLPNum1.GetComponent<UISprite>();
			bigGoSprLPNum2 = bigGoSprHeader.transform.FindChild("SprLPNum2").gameObject;
			bigSprSprLPNum2 = bigGoSprLPNum2.GetComponent<UISprite>();
			
			bigGoSprLPMaxNum0 = bigGoSprHeader.transform.FindChild("SprLPMaxNum0").gameObject;
			bigSprSprLPMaxNum0 = bigGoSprLPMaxNum0.GetComponent<UISprite>();
			bigGoSprLPMaxNum1 = bigGoSprHeader.transform.FindChild("SprLPMaxNum1").gameObject;
			bigSprSprLPMaxNum1 = bigGoSprLPMaxNum1.GetComponent<UISprite>();
			bigGoSprLPMaxNum2 = bigGoSprHeader.transform.FindChild("SprLPMaxNum2").gameObject;
			bigSprSprLPMaxNum2 = bigGoSprLPMaxNum2.GetComponent<UISprite>();
		}
		bigSprSprPattern = goBig.transform.FindChild("SprPattern").GetComponent<UISprite>();
		{
			bigGoSprGameMoney = goBig.transform.FindChild("GameMoney").gameObject;
			bigSprSprGameMoney = bigGoSprGameMoney.transform.FindChild("SprBG").GetComponent<UISprite>();
			bigLblLblGameMoneyNum = bigGoSprGameMoney.transform.FindChild("LblNum").GetComponent<UILabel>();
			bigGoSprVirtualMoney = goBig.transform.FindChild("VirtualMoney").gameObject;
			bigSprSprVirtualMoney = bigGoSprVirtualMoney.transform.FindChild("SprBG").GetComponent<UISprite>();
			bigLblLblVirtualMoneyNum = bigGoSprVirtualMoney.transform.FindChild("LblNum").GetComponent<UILabel>();

			bigGoSprGachaTicket = goBig.transform.FindChild("GachaTicket").gameObject;
			bigSprSprGachaTicket = bigGoSprGachaTicket.transform.FindChild("SprBG").GetComponent<UISprite>();
			bigLblLblGachaTicketNum = bigGoSprGachaTicket.transform.FindChild("LblNum").GetComponent<UILabel>();
			bigGoSprLPTicket = goBig.transform.FindChild("LPTicket").gameObject;
			bigSprSprLPTicket = bigGoSprLPTicket.transform.FindChild("SprBG").GetComponent<UISprite>();
			bigLblLblLPTicketNum = bigGoSprLPTicket.transform.FindChild("LblNum").GetComponent<UILabel>();
			
			bigGoSprQP = goBig.transform.FindChild("QP").gameObject;
			bigSprSprQP = bigGoSprQP.transform.FindChild("SprBG").GetComponent<UISprite>();
			bigLblLblQPNum = bigGoSprQP.transform.FindChild("LblNum").GetComponent<UILabel>();
		}
		// The trophy sprite is a child of the header, not of the panel, so it moves with the
		// header tween.
		bigSprSprTrophy = bigGoSprHeader.transform.FindChild("SprTrophy").GetComponent<UISprite>();
		bigGoSprArchL = goBig.transform.FindChild("SprArchL").gameObject;
		bigGoSprArchR = goBig.transform.FindChild("SprArchR").gameObject;
		
		// Small.
		goSmall = uiParts.transform.FindChild("Small").gameObject;
		sprSmall = goSmall.GetComponent<UISprite>();
		smallGoSprGameMoney = goSmall.transform.FindChild ("SprGameMoney").gameObject;
		smallSprSprGameMoney = smallGoSprGameMoney.GetComponent<UISprite>();
		smallLblLblGameMoneyNum = smallGoSprGameMoney.transform.FindChild ("LblMoney").GetComponent<UILabel>();
		smallGoSprVirtualMoney = goSmall.transform.FindChild ("SprVirtualMoney").gameObject; 
		smallSprSprVirtualMoney = smallGoSprVirtualMoney.GetComponent<UISprite>();
		smallLblLblVirtualMoneyNum = smallGoSprVirtualMoney.transform.FindChild ("LblMoney").GetComponent<UILabel>();
		smallGoSprPamelaPoint = goSmall.transform.FindChild ("SprPamelaPoint").gameObject;
		smallSprSprPamelaPoint = smallGoSprPamelaPoint.GetComponent<UISprite>();
		smallLblLblPamelaPointNum = smallGoSprPamelaPoint.transform.FindChild ("LblMoney").GetComponent<UILabel>();
		smallGoSprQP = goSmall.transform.FindChild ("SprQP").gameObject; 
		smallSprSprQP = smallGoSprQP.GetComponent<UISprite>();
		smallLblLblQPNum = smallGoSprQP.transform.FindChild ("LblMoney").GetComponent<UILabel>();
		smallGoSprArchL = goSmall.transform.FindChild("SprArchL").gameObject;
		smallGoSprArchR = goSmall.transform.FindChild("SprArchR").gameObject;
		
		// ボタン初期化.
		ctrlMenuBtnPresent = uiPartsList[(int)PARTS.BTN_PRESENT].GetComponent<CUIMenuButtonController>();
		// The three buttons sit at x 55, 245 and 435 (trophy, present, system), each 183 by 108.
		// Their badges start at 0 and UpdateInfo sets the real counts.
		ctrlMenuBtnPresent.SetPosition(245, -64);
		ctrlMenuBtnPresent.SetSize(183, 108);
		ctrlMenuBtnPresent.SetPartsUserId(CUIManager.UI_PARTS_ID.MAIN_PLAYER_INFO, (int)COMMAND.BTN_PRESENT);
		ctrlMenuBtnPresent.AdjustDepthWidget(6);
		// BaseSprite有効化.
		ctrlMenuBtnPresent.SetActiveBaseSprite(true);
		ctrlMenuBtnPresent.SetBaseSprite("02_btn_function_present_0", UIBasicSprite.Type.Simple);
		// IconSprite無効化.
		ctrlMenuBtnPresent.SetActiveIconSprite(false);
		// バッヂセット.
		ctrlMenuBtnPresent.SetBatchPosition(43, 30);
		ctrlMenuBtnPresent.SetBatchNum(0);
		ctrlMenuBtnPresent.SetBatchNumDepth(20);
		
		ctrlMenuBtnSystem = uiPartsList[(int)PARTS.BTN_SYSTEM].GetComponent<CUIMenuButtonController>();
		ctrlMenuBtnSystem.SetPosition(435, -64);
		ctrlMenuBtnSystem.SetSize(183, 108);
		ctrlMenuBtnSystem.SetPartsUserId(CUIManager.UI_PARTS_ID.MAIN_PLAYER_INFO, (int)COMMAND.BTN_SYSTEM);
		ctrlMenuBtnSystem.AdjustDepthWidget(6);
		// BaseSprite有効化.
		ctrlMenuBtnSystem.SetActiveBaseSprite(true);
		ctrlMenuBtnSystem.SetBaseSprite("02_btn_function_system_0", UIBasicSprite.Type.Simple);
		// IconSprite無効化.
		ctrlMenuBtnSystem.SetActiveIconSprite(false);
		// バッヂセット.
		ctrlMenuBtnSystem.SetBatchPosition(43, 30);
		ctrlMenuBtnSystem.SetBatchNum(0);
		ctrlMenuBtnSystem.SetBatchNumDepth(20);

		ctrlMenuBtnTrophy = uiPartsList[(int)PARTS.BTN_TROPHY].GetComponent<CUIMenuButtonController>();
		ctrlMenuBtnTrophy.SetPosition(55, -64);
		ctrlMenuBtnTrophy.SetSize(183, 108);
		ctrlMenuBtnTrophy.SetPartsUserId(CUIManager.UI_PARTS_ID.MAIN_PLAYER_INFO, (int)COMMAND.BTN_TROPHY);
		ctrlMenuBtnTrophy.AdjustDepthWidget(6);
		// BaseSprite有効化.
		ctrlMenuBtnTrophy.SetActiveBaseSprite(true);
		ctrlMenuBtnTrophy.SetBaseSprite("02_btn_function_trophy_0", UIBasicSprite.Type.Simple);
		// IconSprite無効化.
		ctrlMenuBtnTrophy.SetActiveIconSprite(false);
		// バッヂセット.
		ctrlMenuBtnTrophy.SetBatchPosition(43, 30);
		ctrlMenuBtnTrophy.SetBatchNum(0);
		ctrlMenuBtnTrophy.SetBatchNumDepth(20);

		// Placement is computed only here, so a later change of screen size is not reflected.
		UpdatePlacement();

		// From here on the surrogate drives Update, and through it UpdateInfo, every frame.
		surrogate.callbackUpdateFunc = Update;
		
		// 現在のLPをローカルに保存.
		currentLP = CGameData.GetPlayerData().GetLP();

		// QP最大値を取得.
		QP_MAX = CGameData.GetFixedParameterData(114).intValue;
	}
	
	/// <summary>
	/// Keeps the base per-frame work, then redraws all values.
	/// </summary>
	private void Update()
	{
		base.Update();

		// 表示更新.
		UpdateInfo();
	}

	/// <summary>
	/// While a shrink slide runs, the panel stays active until the header tween finishes, so this
	/// still returns true during that time.
	/// </summary>
	public bool IsBig()
	{
		return goBig.activeSelf;
	}

	/// <summary>
	/// Exactly one layout is shown. When the direction differs from the last slide, both tweens
	/// lose their callbacks and are destroyed so a stale finish cannot hide or show a panel later.
	/// When the header tween's own callback calls this with the same direction, the tweens are left
	/// for their callbacks to remove.
	/// </summary>
	public void ChangeActive(bool big)
	{
		goBig.SetActive(big);
		goSmall.SetActive(!big);
		if (animationBig != big) {
			if (twpB != null) {
				twpB.onFinished = null;
				GameObject.Destroy(twpB);
				twpB = null;
			}
			if (twpH != null) {
				twpH.onFinished = null;
				GameObject.Destroy(twpH);
				twpH = null;
			}
		}
		ResetAnimationPosition();
	}

	/// <summary>
	/// Does nothing if already in the requested state. Growing shows the panel first and slides it
	/// in. Shrinking slides it out, and the header tween's callback hides it at the end.
	/// </summary>
	public void ChangeActiveAnimation(bool big)
	{
		if (IsBig() == big) return;
		ResetAnimationPosition();
		if (big) ChangeActive(big);
		animationBig = big;
		float textureDuration = 0.3f;
		// TweenPosition.Begin runs from the current position to the target, here 960 to 1068 over
		// 0.3 s when shrinking. For growing, Swap reverses it to 1068 to 960, so the panel drops
		// into place.
		twpB = TweenPosition.Begin(goBig, textureDuration, new Vector3(0, 1068.0f, 0.0f));
		if (big) CUIUtl.Swap(ref twpB.from, ref twpB.to);
		EventDelegate.Add(twpB.onFinished, delegate() {
			GameObject.Destroy(twpB);
			twpB = null;
		});
		// Same pattern for the header, keeping its X: 2 to 229 when shrinking, 229 to 2 when
		// growing.
		twpH = TweenPosition.Begin(bigGoSprHeader, textureDuration, new Vector3(bigGoSprHeader.transform.localPosition.x, 229.0f, 0.0f));
		if (big) CUIUtl.Swap(ref twpH.from, ref twpH.to);
		EventDelegate.Add(twpH.onFinished, delegate() {
			// Only a shrink hides the panel, and only once the slide is done. animationBig already
			// matches, so ChangeActive resets the Y values without destroying the tweens.
			if (!big) ChangeActive(big);
			GameObject.Destroy(twpH);
			twpH = null;
		});
	}

	//--------------------------------------------------------------
	public void SetExtraDisable(bool value)
	{
		// Forwards the flag to all three function buttons.
		ctrlMenuBtnPresent.SetExtraDisable(value);
		ctrlMenuBtnSystem.SetExtraDisable(value);
		ctrlMenuBtnTrophy.SetExtraDisable(value);
	}

	/// <summary>
	/// Returns the root part to the origin at unit scale.
	/// </summary>
	public void InitPosition()
	{
		uiParts.transform.localPosition = Vector3.zero;
		uiParts.transform.localScale = Vector3.one;
	}
	

	//--------------------------------------------------------------
	// プライベート関数.
	
	// 情報表示更新.
	private void UpdateInfo()
	{
		// Runs every frame and rewrites both layouts, whichever one is visible.
		bigLblLblName.text = CGameData.GetPlayerData().GetPlayerName();
		bigSprSprTrophy.spriteName = CGameData.GetNowDegreeTrophySpriteName();

		int rank = CGameData.GetPlayerData().GetRank();
		// A rank below 1 asserts and skips the rest of this frame's refresh, so every later widget
		// keeps its old value.
		if (rank < 1) {
			Global.Assert(false);
			return;
		}

		bigLblLblRankNum.text = rank.ToString();
		// The rank bar is shown full at max rank, otherwise it shows the experience ratio.
		bigSprSprRankBar.fillAmount = CGameData.IsMaxPlayerRank() ? 1.0f : CGameData.GetPlayerExpRatio();

		if (CGameData.IsMaxLP()) {
			// LP最大の場合、表示切り替え.
			bigLblLblLPTime.text = string.Empty;
		}
		else {
			// LPタイマー.
			int lpTimer = (int)CGameData.GetPlayerData().GetLPRecoverTimer();
			// Turns the recovery timer in seconds into m:ss, e.g. 125 gives "2:05".
			int min = lpTimer / 60;
			int sec = lpTimer % 60;
			bigLblLblLPTime.text = min.ToString() + ":" + sec.ToString("00");
		}

		int LP = CGameData.GetPlayerData().GetLP();
		int maxLP = CGameData.GetMaxLP();
		// The shown LP moves by maxLP/30 per frame, so even a full-bar change takes about 30
		// frames. Example: maxLP 120 gives speed 4, and going from 100 to a real LP of 90 shows
		// 96, 92, then 90. Min and Max stop it from overshooting.
		float speed = maxLP / 30.0f;
		if (currentLP > LP) {
			currentLP = Mathf.Max(LP, currentLP - speed);
		}
		else if (currentLP < LP) {
			currentLP = Mathf.Min(LP, currentLP + speed);
		}

		// The eased value is truncated, and the bar and digits below use it instead of the real
		// LP.
		LP = (int)currentLP;

		// HPカーブ.
		CFixedGrowthCurveData fixedData = CGameData.GetFixedGrowthCurveData(20);	// 固定データ.
		// Missing growth curve data asserts and stops before the LP bar and all later widgets are
		// updated this frame.
		if (null == fixedData) {
			Global.Assert(false);
			return;
		}
		
		// LP数.
		bigSprSprLPBar.fillAmount = (float)LP / (float)maxLP;
		
		// The ones digit always shows, tens only from 10 and hundreds only from 100. Example: LP
		// 57 shows "5" and "7" with the hundreds hidden.
		bigGoSprLPNum0.SetActive(true);
		bigGoSprLPNum1.SetActive(LP >= 10);
		bigGoSprLPNum2.SetActive(LP >= 100);
		bigSprSprLPNum0.spriteName = "90_prt_bar_num_" + (LP % 10).ToString();
		bigSprSprLPNum1.spriteName = "90_prt_bar_num_" + ((LP / 10) % 10).ToString();
		bigSprSprLPNum2.spriteName = "90_prt_bar_num_" + (LP / 100).ToString();
		
		bigGoSprLPMaxNum0.SetActive(true);
		bigGoSprLPMaxNum1.SetActive(maxLP >= 10);
		bigGoSprLPMaxNum2.SetActive(maxLP >= 100);
		bigSprSprLPMaxNum0.spriteName = "90_prt_bar_num_" + (maxLP % 10).ToString();
		bigSprSprLPMaxNum1.spriteName = "90_prt_bar_num_" + ((maxLP / 10) % 10).ToString();
		bigSprSprLPMaxNum2.spriteName = "90_prt_bar_num_" + (maxLP / 100).ToString();

		bigLblLblGameMoneyNum.text = CGameData.GetPlayerData().GetGameMoney().ToString();
		bigLblLblVirtualMoneyNum.text = CGameData.GetPlayerData().GetVirtualMoney().ToString();

		// Gacha.
		bool scene = CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_GACHA;
		// The label is always updated, but the box shows only in MM_GACHA and only with at least
		// one ticket.
		bool value = CGameData.GetPlayerData().GetGachaTicket() > 0;
		bigLblLblGachaTicketNum.text = (CGameData.GetPlayerData().GetGachaTicket()).ToString();
		bigGoSprGachaTicket.SetActive(scene && value);
		// LP.
		scene = (CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_QUEST) ||
				(CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_SHOP);
		// The LP ticket box shows only in quest or shop scenes, and only with tickets held.
		value = CGameData.GetPlayerData().GetLPTicket() > 0;
		bigLblLblLPTicketNum.text = (CGameData.GetPlayerData().GetLPTicket()).ToString();
		bigGoSprLPTicket.SetActive(scene && value);
		
		// QP.
		uint qp = CGameData.GetPlayerData().GetQP();
		scene = CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_QUEST;
		// The QP box shows only in MM_QUEST and only with non-zero QP.
		value = qp != 0;
		bigLblLblQPNum.text = qp.ToString();
		bigLblLblQPNum.color = qp >= QP_MAX ? FontColor.NormalRed : FontColor.Normal;
		bigGoSprQP.SetActive(scene && value);
		
		// The small strip labels are refreshed even while the large panel is visible.
		smallLblLblGameMoneyNum.text = CGameData.GetPlayerData().GetGameMoney().ToString();
		smallLblLblVirtualMoneyNum.text = CGameData.GetPlayerData().GetVirtualMoney().ToString();
		smallLblLblPamelaPointNum.text = CGameData.GetPlayerData().GetPamelaPoint().ToString();
		smallLblLblQPNum.text = qp.ToString();
		smallLblLblQPNum.color = qp >= QP_MAX ? FontColor.NormalRed : FontColor.Normal;

		// PamelaPoint.
		scene = (CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_PAMELA_STORE) ||
				(CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MIX);
		// The Pamela box shows only in the Pamela store or MIX scene, and the QP box only in the
		// QP exchange scene.
		smallGoSprPamelaPoint.SetActive (scene);
		// QP.
		scene = CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_QP_EXCHANGE;
		smallGoSprQP.SetActive (scene);

		// 機能ボタンバッジ.
		{
			CUIMenuButtonController menuButtonController;
			// The buttons exist only on the main scene. Present and trophy stay disabled and
			// untouchable until quest 104 reaches at least the CLEARED rank, while system is
			// always enabled.
			bool inMain = (CSceneManager.Instance.GetCurrentScene() == CSceneManager.SCENE.MM_MAIN);
			bool challengeCompleted = ((int)CGameData.GetQuestData(104).GetClearRank() >= (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED);
			uiPartsList[(int)PARTS.BTN_PRESENT].SetActive(inMain);
			menuButtonController = uiPartsList[(int)PARTS.BTN_PRESENT].GetComponent<CUIMenuButtonController>();
			menuButtonController.SetState(challengeCompleted ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
			menuButtonController.SetEnableTouch(challengeCompleted);
			// Once unlocked, the present badge shows CNetMgr.PRESENT_RENEW_COUNT; before that it
			// is forced to 0.
			menuButtonController.SetBatchNum(challengeCompleted ? CNetMgr.PRESENT_RENEW_COUNT : 0);

			uiPartsList[(int)PARTS.BTN_SYSTEM].SetActive(inMain);
			menuButtonController = uiPartsList[(int)PARTS.BTN_SYSTEM].GetComponent<CUIMenuButtonController>();
			menuButtonController.SetState(CUIMenuButtonController.STATE.NORMAL);
			menuButtonController.SetEnableTouch(true);

			uiPartsList[(int)PARTS.BTN_TROPHY].SetActive(inMain);
			menuButtonController = uiPartsList[(int)PARTS.BTN_TROPHY].GetComponent<CUIMenuButtonController>();
			menuButtonController.SetState(challengeCompleted ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
			menuButtonController.SetEnableTouch(challengeCompleted);
			// The trophy badge is recounted only while on the main scene, where the button is
			// visible.
			if (inMain) {
				int reward = CGameData.GetAchievableChallengeNum();
				menuButtonController.SetBatchNum(reward);
			}
		}
	}
	
	/// <summary>
	/// minBGPosX always works out to MONEY_TOP_X/2 = 216, the centre of the money area. Each box X
	/// is pulled toward or pushed from it: x' = 216 - (216 - x) * minRatio. Example: screen 1080 at
	/// scale 1.2 gives bg width 1296 and money width 864, so minRatio = 864/648 ≈ 1.33. Game money
	/// then moves from -108 to -216 and widens from 330 to 440. At scale 1 the ratio is 1 and
	/// nothing moves.
	/// </summary>
	private void UpdatePlacement()
	{
		float scale = Global.MagnificationToStandardClamp();

		float maxBGWidth = Global.ScreenSize.x * scale;
		float halfBGWidth = maxBGWidth * 0.5f;
		float minBGWidth = maxBGWidth - MONEY_TOP_X;
		float minBGPosX = MONEY_TOP_X + minBGWidth * 0.5f - halfBGWidth;
		float minRatio = minBGWidth / (Global.ScreenSize.x - MONEY_TOP_X);
		
		float gameMoneyX = minBGPosX - (minBGPosX - GAME_MONEY_X) * minRatio;
		int gameMoneyWidth = (int)(GAME_MONEY_W * minRatio);
		
		float virtualMoneyX = minBGPosX - (minBGPosX - VIRTUAL_MONEY_X) * minRatio;
		int virtualMoneyWidth = (int)(300.0f * minRatio);
		float qpX = minBGPosX - (minBGPosX - QP_X) * minRatio;
		int qpWidth = (int)(QP_W * minRatio);
		
		
		// Gacha and LP ticket boxes reuse the virtual money slot, and the QP box reuses the QP
		// slot, since UpdateInfo shows them only in scenes where they fit.
		float ticketGachaX = virtualMoneyX;
		int ticketGachaWidth = virtualMoneyWidth;
		float ticketLPX = virtualMoneyX;
		int ticketLPWidth = virtualMoneyWidth;
		float ticketQPX = qpX;
		int ticketQPWidth = qpWidth;
		// Big.
		sprBig.width = (int)maxBGWidth;
		bigSprSprPattern.width = (int)maxBGWidth;
		// The header and arches are pinned to the panel edges, which grow with the scaled width.
		bigGoSprHeader.transform.SetLocalPosX(-halfBGWidth);
		bigGoSprArchL.transform.SetLocalPosX(-halfBGWidth);
		bigGoSprArchR.transform.SetLocalPosX(halfBGWidth);
		bigGoSprGameMoney.transform.SetLocalPosX(gameMoneyX);
		bigSprSprGameMoney.width = gameMoneyWidth;
		bigGoSprVirtualMoney.transform.SetLocalPosX(virtualMoneyX);
		bigSprSprVirtualMoney.width = virtualMoneyWidth;
		// 表示待ちなので座標計算だけしとく.
		bigGoSprGachaTicket.transform.SetLocalPosX(ticketGachaX);
		bigSprSprGachaTicket.width = ticketGachaWidth;
		bigGoSprLPTicket.transform.SetLocalPosX(ticketLPX);
		bigSprSprLPTicket.width = ticketLPWidth;
		bigGoSprQP.transform.SetLocalPosX(ticketQPX);
		bigSprSprQP.width = ticketQPWidth;
		
		// Small.
		sprSmall.width = (int)maxBGWidth;
		smallGoSprArchL.transform.SetLocalPosX(-halfBGWidth);
		smallGoSprArchR.transform.SetLocalPosX(halfBGWidth);
		smallGoSprGameMoney.transform.SetLocalPosX(gameMoneyX);
		smallSprSprGameMoney.width = gameMoneyWidth;
		smallGoSprVirtualMoney.transform.SetLocalPosX(virtualMoneyX);
		smallSprSprVirtualMoney.width = virtualMoneyWidth;
		// The Pamela and QP boxes in the small strip sit at the left edge, unscaled.
		smallGoSprPamelaPoint.transform.SetLocalPosX(-halfBGWidth);
		smallGoSprQP.transform.SetLocalPosX(-halfBGWidth);
	}

	/// <summary>
	/// Called before each slide and from ChangeActive, so an interrupted tween never leaves the
	/// panel or header out of place.
	/// </summary>
	private void ResetAnimationPosition()
	{
		goBig.transform.SetLocalPosY(BIG_POS_Y);
		bigGoSprHeader.transform.SetLocalPosY(BIG_HEADER_POS_Y);
	}
}
