/*
 * Drives a loading overlay built from named child objects. Awake caches them, SetType picks which
 * groups are visible for a TYPE, and Update advances two time-based animations. One animation
 * cycles the trailing dots of the simple label once per second; the other swaps the character
 * sprite every 0.1 seconds while its group is active. UpdateLoading fills the gauge and writes the
 * percentage as up to three digit sprites, and the Tips types draw a random tip message. SetType
 * must run after Awake, because every step it takes uses the cached references.
 */
using UnityEngine;

//*****************************************************************************************************
// UILoadingController
// ロード用UIコントローラ
//*****************************************************************************************************
public class CUILoadingController : MonoBehaviour
{

	/// <summary>
	/// Frame count of the dot animation. It equals the length of both message arrays, so
	/// labelAnimCnt always stays a valid index from 0 to 4.
	/// </summary>
	const int NUM_LABEL_ANIM_CNT = 5;
	/// <summary>
	/// Seconds each dot frame stays on screen.
	/// </summary>
	const float TIME_LABEL_ANIM_CNT = 1.0f;
	/// <summary>
	/// Frames of the character animation; UpdatePuniAnim appends the values 0 to 7 to the sprite
	/// name.
	/// </summary>
	const int NUM_PUNI_ANIM_CNT = 8;
	/// <summary>
	/// Seconds per character frame, so a full cycle of 8 frames takes 0.8 seconds.
	/// </summary>
	const float TIME_PUNI_ANIM_CNT = 0.1f;

	GameObject goLoading;                     // "Loading" へのアクセス
	GameObject goSimple;                      // "Simple" へのアクセス
	UILabel lblLblSimple;                      // "LblSimple" へのアクセス
	GameObject goAnimePuni;                   // "AnimePuni" へのアクセス
	UISprite sprSprAnimPuni;                   // "SprAnimPuni" へのアクセス
	GameObject goSprConnecting;               // "SprConnecting" へのアクセス
	GameObject goSprLoading;                  // "SprLoading" へのアクセス
	GameObject goLoadGauge;                   // "LoadGauge" へのアクセス
	UISprite sprSprGauge;                      // "SprGauge" へのアクセス
	GameObject goSprNow0;                     // "SprNow0" へのアクセス
	GameObject goSprNow1;                     // "SprNow1" へのアクセス
	GameObject goSprNow2;                     // "SprNow2" へのアクセス
	UISprite sprSprNow0;                      // "SprNow0" へのアクセス
	UISprite sprSprNow1;                      // "SprNow1" へのアクセス
	UISprite sprSprNow2;                      // "SprNow2" へのアクセス
	GameObject goCharaIntroduction;           // "CharaIntroduction" へのアクセス
	UILabel lblLblName;                        // "LblName" へのアクセス
	UITexture texStlChara;                    // "StlChara" へのアクセス
	UILabel lblLblExp;                         // "LblExp" へのアクセス
	GameObject goTips;                        // "Tips" へのアクセス
	UILabel lblLblTips;                        // "LblExp" へのアクセス

	//=====================================================================================================
	// セッター・ゲッター
	//=====================================================================================================
	public TYPE currentType { get; protected set; }	                               // 設定されているタイプ

	//=====================================================================================================
	// タイプ
	//=====================================================================================================
	public enum TYPE
	{
		NONE = 0,			//!< なし
		SIMPLE_LOADING,		//!< シンプルローディング
		SIMPLE_CONNECTING,	//!< シンプル通信中
		GAUGE_LOADING,		//!< ローディングゲージ付き
		LOADING,			//!< ローディング
		CONNECTING,			//!< 通信中
		TIPS_LOADING,		//!< Tips付きローディング
		TIPS_CONNECTING,	//!< Tips付き通信中

		/// <summary>
		/// NUM comes out as 8, the count of the types above it; DEFAULT is an alias of NONE and
		/// adds no entry.
		/// </summary>
		NUM,
		DEFAULT = NONE,		//!< デフォルト
	}

	/// <summary>
	/// 語尾アニメ定義
	/// </summary>
	private static string[] areLoadingMsg = {
		"ロード中",
		"ロード中.",
		"ロード中..",
		"ロード中...",
		"ロード中...",
	};
	/// <summary>
	/// As in the loading array, the last two entries are equal. With 1-second ticks the three-dot
	/// text therefore stays for two seconds before wrapping back to no dots. The leading space is
	/// part of the text.
	/// </summary>
	private static string[] areConnectingMsg = {
		" 通信中",
		" 通信中.",
		" 通信中..",
		" 通信中...",
		" 通信中...",
	};

	// 語尾アニメ用アニメーション用カウント
	int labelAnimCnt = 0;
	float labelAnimCntTime = 0.0f;
	int puniAnimCnt = 0;
	float puniAnimCntTime = 0.0f;

	//=====================================================================================================
	// 汎用処理
	//=====================================================================================================
	void Awake()
	{
		// Children are looked up by fixed names. If one is missing, FindChild returns null and the
		// .gameObject or GetComponent call after it throws, so the prefab hierarchy must keep
		// these names.
		goLoading = this.gameObject;
		goSimple = goLoading.transform.FindChild("Simple").gameObject;
		lblLblSimple = goSimple.transform.FindChild("LblSimple").GetComponent<UILabel>();

		goAnimePuni = goLoading.transform.FindChild("AnimePuni").gameObject;
		sprSprAnimPuni = goAnimePuni.transform.FindChild("SprAnimPuni").GetComponent<UISprite>();
		goSprConnecting = goAnimePuni.transform.FindChild("SprConnecting").gameObject;
		goSprLoading = goAnimePuni.transform.FindChild("SprLoading").gameObject;

		goLoadGauge = goLoading.transform.FindChild("LoadGauge").gameObject;
		sprSprGauge = goLoadGauge.transform.FindChild("SprGauge").GetComponent<UISprite>();
		goSprNow0 = goLoadGauge.transform.FindChild("SprNow0").gameObject;
		goSprNow1 = goLoadGauge.transform.FindChild("SprNow1").gameObject;
		goSprNow2 = goLoadGauge.transform.FindChild("SprNow2").gameObject;
		sprSprNow0 = goLoadGauge.transform.FindChild("SprNow0").GetComponent<UISprite>();
		sprSprNow1 = goLoadGauge.transform.FindChild("SprNow1").GetComponent<UISprite>();
		sprSprNow2 = goLoadGauge.transform.FindChild("SprNow2").GetComponent<UISprite>();

		goCharaIntroduction = goLoading.transform.FindChild("CharaIntroduction").gameObject;
		lblLblName = goCharaIntroduction.transform.FindChild("LblName").GetComponent<UILabel>();
		texStlChara = goCharaIntroduction.transform.FindChild("StlChara").GetComponent<UITexture>();
		lblLblExp = goCharaIntroduction.transform.FindChild("LblExp").GetComponent<UILabel>();

		goTips = goLoading.transform.FindChild("Tips").gameObject;
		// The tips label is found under the name LblExp inside Tips. It shares that name with the
		// character description label but is a separate object.
		lblLblTips = goTips.transform.FindChild("LblExp").GetComponent<UILabel>();
	}

	void Start()
	{
	}

	void Update()
	{
		// 語尾アニメ
		labelAnimCntTime += Time.deltaTime;
		// The test is strictly greater than, so a step fires only once more than 1 second has
		// gathered. Example: frames adding up to 1.3 seconds trigger one step, and the modulo
		// leaves 0.3. A long frame therefore never advances more than one step.
		if (labelAnimCntTime > TIME_LABEL_ANIM_CNT)
		{
			labelAnimCntTime %= TIME_LABEL_ANIM_CNT;
			labelAnimCnt = (labelAnimCnt + 1) % NUM_LABEL_ANIM_CNT;
			// UpdateLabelAnim writes only for the two simple types. For other types the counter
			// keeps running but nothing on screen changes.
			UpdateLabelAnim();
		}

		// 人のコマアニメ
		if (goAnimePuni.activeSelf)
		{
			// The timer only advances while the group is active. Hiding the group pauses the
			// animation, and it resumes on the frame where it stopped.
			puniAnimCntTime += Time.deltaTime;

			if (puniAnimCntTime > TIME_PUNI_ANIM_CNT)
			{
				puniAnimCntTime %= TIME_PUNI_ANIM_CNT;
				puniAnimCnt = (puniAnimCnt + 1) % NUM_PUNI_ANIM_CNT;
				UpdatePuniAnim();
			}
		}
	}

	//! 表示状態設定
	public void SetActive(bool value)
	{
		// Toggles this object itself. While it is inactive Unity stops calling Update, so both
		// animations freeze until the object is shown again.
		goLoading.SetActive(value);
	}

	//! 表示状態取得
	public bool IsActive()
	{
		// activeSelf reports only this object's own flag, so it can return true while a hidden
		// parent keeps the overlay off screen.
		return goLoading.activeSelf;
	}

	//! タイプを設定
	public void SetType(TYPE type)
	{
		// Stored before the switch because UpdateLabelAnim reads currentType to choose the message
		// array. The dot counter is not reset, so the first text shown continues from the current
		// frame.
		currentType = type;

		switch(currentType)
		{
			case TYPE.NONE:	// なし
				goSimple.SetActive(false);
				goAnimePuni.SetActive(false);
				goLoadGauge.SetActive(false);
				goTips.SetActive(false);
				break;
			case TYPE.SIMPLE_LOADING:	// シンプルローディング
				goSimple.SetActive(true);
				goAnimePuni.SetActive(false);
				goLoadGauge.SetActive(false);
				goTips.SetActive(false);
				UpdateLabelAnim();
				break;
			case TYPE.SIMPLE_CONNECTING:	// シンプル通信中
				goSimple.SetActive(true);
				goAnimePuni.SetActive(false);
				goLoadGauge.SetActive(false);
				goTips.SetActive(false);
				UpdateLabelAnim();
				break;
			case TYPE.GAUGE_LOADING:	// ローディングゲージ付き
				goSimple.SetActive(false);
				goAnimePuni.SetActive(true);
				goSprConnecting.SetActive(false);
				goSprLoading.SetActive(true);
				goLoadGauge.SetActive(true);
				goTips.SetActive(false);
				// The hundreds and tens digits start hidden until UpdateLoading runs; the ones
				// digit keeps whatever visibility it had before.
				goSprNow0.SetActive(false);
				goSprNow1.SetActive(false);
				UpdatePuniAnim();
				break;
			case TYPE.LOADING:	// ローディング
				goSimple.SetActive(false);
				goAnimePuni.SetActive(true);
				goSprConnecting.SetActive(false);
				goSprLoading.SetActive(true);
				goLoadGauge.SetActive(false);
				goTips.SetActive(false);
				UpdatePuniAnim();
				break;
			case TYPE.CONNECTING:	// 通信中
				goSimple.SetActive(false);
				goAnimePuni.SetActive(true);
				goSprConnecting.SetActive(true);
				goSprLoading.SetActive(false);
				goLoadGauge.SetActive(false);
				UpdatePuniAnim();
				break;
			case TYPE.TIPS_LOADING:	// Tips付きローディング
				goSimple.SetActive(false);
				goAnimePuni.SetActive(true);
				goSprConnecting.SetActive(false);
				goSprLoading.SetActive(true);
				goLoadGauge.SetActive(false);
				goTips.SetActive(true);
				// SetTips runs on every SetType call with a Tips type, so each such call draws a
				// new random tip.
				SetTips();
				UpdatePuniAnim();
				break;
			case TYPE.TIPS_CONNECTING:	// 通信中
				goSimple.SetActive(false);
				goAnimePuni.SetActive(true);
				goSprConnecting.SetActive(true);
				goSprLoading.SetActive(false);
				goLoadGauge.SetActive(false);
				goTips.SetActive(true);
				SetTips();
				UpdatePuniAnim();
				break;
		}
	}

	//! ローディングゲージの進み具合を設定
	public void UpdateLoading(float rate)
	{
		// rate goes straight to fillAmount, and the percentage is derived from it by truncation.
		// Example: 0.375 gives iDispNum 37, so SprNow0 is hidden, SprNow1 shows 3 and SprNow2
		// shows 7.
		sprSprGauge.fillAmount = rate;

		int iDispNum = (int)(rate * 100.0f);
		// Leading zeros are hidden. At 5 percent only the ones digit shows; at 100 all three show,
		// as 1, 0 and 0.
		goSprNow0.SetActive((100 <= iDispNum) ? true : false);
		goSprNow1.SetActive((10 <= iDispNum) ? true : false);
		goSprNow2.SetActive(true);
		sprSprNow0.spriteName = "01_loa_num_" + iDispNum / 100;
		sprSprNow1.spriteName = "01_loa_num_" + ((iDispNum % 100) / 10);
		sprSprNow2.spriteName = "01_loa_num_" + iDispNum % 10;
	}

	//! ローディングゲージの進み具合を設定（分数指定）
	public void UpdateLoading(int current, int max)
	{
		// A max of 0 or less is treated as complete. Example: 3 of 4 gives 0.75, shown as 75; 0 of
		// 0 gives 1.0, shown as 100.
		float r = (max > 0) ? (float)current / (float)max : 1.0f;
		UpdateLoading(r);
	}

	//! 語尾アニメを更新
	void UpdateLabelAnim()
	{
		// For any other type the label text is left unchanged.
		if (currentType == TYPE.SIMPLE_LOADING)
		{
			lblLblSimple.text = areLoadingMsg[labelAnimCnt];
		}
		else if (currentType == TYPE.SIMPLE_CONNECTING)
		{
			lblLblSimple.text = areConnectingMsg[labelAnimCnt];
		}
	}

	void UpdatePuniAnim()
	{
		// Sprite names run from 01_acs_puni_0 to 01_acs_puni_7, following puniAnimCnt.
		sprSprAnimPuni.spriteName = "01_acs_puni_" + puniAnimCnt;
	}

	void SetTips()
	{
		// The tip range is the ids from SYSTEM_TIPS_000 up to this base id, so changing it changes
		// how many tips can appear.
		int baseId = 105;	// 一部アカネは後ほど表示する

		// 雑魚プレイ時はアカネの前半のみ
		if (CGameData.GetEventData() != null)
		{
			// When event data exists and the tutorial value is below 240, the range ends at 98.
			// Without event data the base stays at 105.
			if (CGameData.GetEventData().GetValue(DefsConst.EVENT_VALUE_TUTORIAL_ID) < 240)
			{
				baseId = 98;
			}
		}

		// Assumes the base id lies above SYSTEM_TIPS_000; the draw is offset from that first tip
		// id.
		int target = baseId - (int)MSG_ID.SYSTEM_TIPS_000;
		// Global.Rand receives the span between the first tip id and the base id. Its result is
		// added back onto SYSTEM_TIPS_000 to pick the message.
		int tipsId = Global.Rand(target);
		lblLblTips.text = CMessageManager.GetMessage(MSG_ID.SYSTEM_TIPS_000 + tipsId, FONT_COLOR.NONE, true);
	}
}
