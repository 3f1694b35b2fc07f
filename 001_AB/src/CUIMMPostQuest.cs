/*
 * Shows the post-quest results panel and plays its reveal animations from the CPostQuest handed to
 * Create. InitSub must run first: it caches every child widget by name, hides the sub-windows and
 * adds UpdateAnim to surrogate's per-frame callback. Create then fills the labels, bonus rows and
 * closed treasure boxes, and the caller drives the sequence: PlayerWindowAnimation steps the
 * experience bar rank by rank, BonusWindowIn and BonusWindowSub reveal bonuses one id at a time,
 * and TreasureWindowIn and TreasureWindowEnd open boxes one id at a time. Each small animation
 * record is started by giving it a Transform and a start counter, and it stops when UpdateAnim
 * nulls that Transform. An item-get overlay may be opened on top, and Update forwards frames to
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// クエスト終了後の会話のUIパーツ
/// </summary>
public class CUIMMPostQuest : CUIParts
{
	//! エンム			================================================================

	public enum COMMAND : int
	{
		RETURN_ITEM_GET = -1,
	};

	//! クラス			================================================================

	public class Description
	{
		/// <summary>
		/// Result data for the finished quest; Create copies it into the postQuest field, and every
		/// label, bonus flag and treasure entry is read from it.
		/// </summary>
		public CPostQuest	postQuest;

		//--------------------------------------------------
		//コンストラクタ
		//--------------------------------------------------
		public Description( CPostQuest postQuest )
		{
			this.postQuest = postQuest;
		}
	};

	//! 定数			================================================================
	const int NUM_TREASURE_NUM = 6;
	/// <summary>
	/// Rows in the detail window; the rank-up and bonus detail methods each fill up to this many
	/// rows and blank the rest.
	/// </summary>
	const int NUM_DETAILE_LINE = 5;
	/// <summary>
	/// Letters in the perfect banner, found as Spr0 to Spr8 and SprPlus0 to SprPlus8 under the
	/// Perfect object.
	/// </summary>
	const int NUM_PERFECT = 9;
	/// <summary>
	/// A perfect letter's bounce lasts 0.35 s; height is move*200/0.35, where move is the elapsed
	/// time up to 0.2 s and afterwards the time left until 0.35 s, so it ends at 0.
	/// </summary>
	const float END_ANUM_PERFECT_CNT = 0.35f;
	const float END_ANUM_PERFECT_CNT_H = 0.2f;
	/// <summary>
	/// Intended stagger between successive letters.
	/// </summary>
	const float END_ANUM_PERFECT_DELAY = 0.037f;
	const float MOVE_ANUM_PERFECT_Y = 200;
	/// <summary>
	/// The shared glow timer starts this far below zero, so the glow begins about 0.68 s after the
	/// letters are started.
	/// </summary>
	const float END_ANUM_PERFECT_ALPHA_START = 0.683f;
	const float END_ANUM_PERFECT_ALPHA_CNT = 0.75f;
	const float END_ANUM_PERFECT_ALPHA_CNT_H = 0.3f;
	/// <summary>
	/// Letters in the rank-up banner, found as Spr0 to Spr7 under RankUp and again under RankUpPlus
	/// for the glow overlay.
	/// </summary>
	const int NUM_RANKUP = 8;
	const float END_ANUM_RANKUP_CNT = 0.35f;
	const float END_ANUM_RANKUP_CNT_H = 0.2f;
	const float END_ANUM_RANKUP_DELAY = 0.037f;
	const float MOVE_ANUM_RANKUP_Y = 200;
	/// <summary>
	/// The rank-up glow timer starts at -0.646 s, so the glow waits that long before counting from
	/// zero.
	/// </summary>
	const float END_ANUM_RANKUP_ALPHA_START = 0.646f;
	const float END_ANUM_RANKUP_ALPHA_CNT = 0.3f;
	const float END_ANUM_RANKUP_ALPHA_CNT_H = 0.17f;
	/// <summary>
	/// The check mark fades in over the first half of 0.333 s while shrinking from scale 1+2 = 3
	/// down to 1.
	/// </summary>
	const float END_ANUM_CHECK_CNT = 0.333f;
	const float END_ANUM_CHECK_CNT_H = END_ANUM_CHECK_CNT / 2;
	const float ANUM_CHECK_ADD_S = 2.0f;
	/// <summary>
	/// After the check finishes, its star grows and brightens until 0.6 s, then shrinks and fades
	/// until 1.0 s.
	/// </summary>
	const float END_ANUM_CHECK_PLUS_CNT = 1.0f;
	const float END_ANUM_CHECK_PLUS_CNT_H = 0.6f;
	/// <summary>
	/// Treasure box hop: the box is lifted by move*70/0.3 above its row, where move is the elapsed
	/// time for the first 0.1 s and afterwards the time left until 0.3 s.
	/// </summary>
	const float END_ANUM_TREASURE_CNT = 0.3f;
	const float END_ANUM_TREASURE_CNT_H = 0.1f;
	const float MOVE_ANUM_TREASURE_Y = 70;

	//! メンバ変数		================================================================

	class CTreasure
	{
		/// <summary>
		/// Widgets for one treasure slot, found under TreasureWindow/SprTreasureNN. The box
		/// sprite's name also acts as the opened flag read by IsOpenTreasureAnimationEnd.
		/// </summary>
		public GameObject goSprTreasure;
		public UISprite sprSprTreasure;
		public GameObject goStlItem;
		public UITexture texStlItem;
		/// <summary>
		/// Digit row shown instead of an item picture for non-item rewards; goSpr and sprSpr hold
		/// six digits, most significant first.
		/// </summary>
		public GameObject goNum;
		/// <summary>
		/// Shown for items whose fixed data has extraFlag set; goSprEffectB is shown for derived
		/// items.
		/// </summary>
		public GameObject goSprEffect;
		public GameObject goSprEffectB;
		public GameObject[] goSpr		= new GameObject[NUM_TREASURE_NUM];
		public UISprite[] sprSpr		= new UISprite[NUM_TREASURE_NUM];
	};

	/// <summary>
	/// One perfect-banner letter: trPerfect bounces while non-null, sprPlus glows with the shared
	/// animPerfectCnt, and trStar is the bonus star pulsed alongside it.
	/// </summary>
	class CAnimPerfect
	{
		public Transform trPerfect;
		public UISprite sprPlus;
		public Transform trStar;
		/// <summary>
		/// Per-letter elapsed seconds; a negative start value delays the bounce.
		/// </summary>
		public float animCnt;
	};
	/// <summary>
	/// Shared glow timer; zero means idle and any other value, including the negative start, means
	/// running.
	/// </summary>
	float animPerfectCnt;
	/// <summary>
	/// Fixed pool reused each time the perfect banner is shown.
	/// </summary>
	CAnimPerfect[] animPerfect		= new CAnimPerfect[NUM_PERFECT]
		{
			new CAnimPerfect(),
			new CAnimPerfect(),
			new CAnimPerfect(),
			new CAnimPerfect(),
			new CAnimPerfect(),
			new CAnimPerfect(),
			new CAnimPerfect(),
			new CAnimPerfect(),
			new CAnimPerfect(),
		};

	/// <summary>
	/// One rank-up letter; the bounce runs while trRankUP is non-null.
	/// </summary>
	class CAnimRankUP
	{
		public Transform trRankUP;
		public Transform trPlus;
		public float animCnt;
	};
	/// <summary>
	/// Glow timer for sprSprPlus, using the same rule: zero means idle.
	/// </summary>
	float animRankUPCnt;
	CAnimRankUP[] animRankUP		= new CAnimRankUP[NUM_RANKUP]
		{
			new CAnimRankUP(),
			new CAnimRankUP(),
			new CAnimRankUP(),
			new CAnimRankUP(),
			new CAnimRankUP(),
			new CAnimRankUP(),
			new CAnimRankUP(),
			new CAnimRankUP(),
		};

	/// <summary>
	/// Check mark and star for one bonus row; BonusWindowSub arms it and UpdateAnimCheck nulls both
	/// transforms when done.
	/// </summary>
	class CAnimCheck
	{
		public Transform trCheck;
		public Transform trPlus;
		public float animCnt;
	};
	/// <summary>
	/// C# requires a constant array size to match the initialiser count, so BONUS_MAX is 4 here;
	/// IsGetBonus also reads indexes 0 to 3.
	/// </summary>
	CAnimCheck[] animCheck			= new CAnimCheck[CPostQuest.BONUS_MAX]
		{
			new CAnimCheck(),
			new CAnimCheck(),
			new CAnimCheck(),
			new CAnimCheck(),
		};

	/// <summary>
	/// Hop state for one treasure box; active while trTreasure is non-null.
	/// </summary>
	class CAnimTreasure
	{
		public Transform trTreasure;
		public float animCnt;
	};
	/// <summary>
	/// Fifteen initialisers, so NUM_TREASURE is 15; boxes are laid out in rows of five.
	/// </summary>
	CAnimTreasure[] animTreasure	= new CAnimTreasure[CPostQuest.NUM_TREASURE]
		{
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
			new CAnimTreasure(),
		};

	/// <summary>
	/// Widget references are cached once by InitSub; every later method assumes they are set.
	/// </summary>
	GameObject goPlayerWindow;
	UITexture texStlChara;
	UILabel lblLblQuestName;
	UILabel lblLblClearMoneyNum;
	UILabel lblLblGetExpNum;
	UILabel lblLblGetMoneyNum;
	UILabel lblLblRankPlayerName;
	UILabel lblLblRankRankNum;
	UILabel lblLblRankNextNum;
	UISprite sprSprRankBar;
	GameObject goBonusWindow;
	/// <summary>
	/// Per-row bonus widgets, matched to children whose names end in 0 to 3.
	/// </summary>
	UILabel[] lblLblBonusExp		= new UILabel[CPostQuest.BONUS_MAX];
	GameObject[] goSprBonusIcon		= new GameObject[CPostQuest.BONUS_MAX];
	UISprite[] sprSprBonusIcon		= new UISprite[CPostQuest.BONUS_MAX];
	GameObject[] goSprBonusCheck	= new GameObject[CPostQuest.BONUS_MAX];
	GameObject[] goSprBonusStar		= new GameObject[CPostQuest.BONUS_MAX];
	GameObject goTreasureWindow;
	CTreasure[] cTreasure			= new CTreasure[CPostQuest.NUM_TREASURE];
	GameObject goDetailWindow;
	/// <summary>
	/// Detail window rows, shared by the rank-up summary and the bonus prize list.
	/// </summary>
	UILabel[] lblLblLine			= new UILabel[NUM_DETAILE_LINE];
	/// <summary>
	/// Rank-up letters that bounce; sprSprPlus holds their glow copies, animated by alpha only.
	/// </summary>
	UISprite[] sprSpr				= new UISprite[NUM_RANKUP];
	GameObject goRankUp;
	GameObject goRankUpPlus;
	UISprite[] sprSprPlus			= new UISprite[NUM_RANKUP];
	GameObject goPerfect;

	/// <summary>
	/// Set by Create; nearly every later method dereferences it, so Create must run before them.
	/// </summary>
	CPostQuest postQuest;

	//------------------------------
	//プレイヤーステータス演出
	//------------------------------
	bool isDoPlayerWindowEnd;
	/// <summary>
	/// Highest bonus index newly cleared in this run, or -1 if none; BonusWindowSub starts the
	/// perfect banner only on reaching this index.
	/// </summary>
	int lastCreared = -1;
	/// <summary>
	/// Rank last shown in the detail window; SetDetailWindowRankUp returns early for the same rank,
	/// so PlayerWindowEnd can ask for nowRank without replaying the effect the coroutine already
	/// showed.
	/// </summary>
	int detailWindowRankUpRank = 0;
	
	//------------------------------
	//宝箱演出
	//------------------------------
	bool isPerfect;

	//! public			================================================================
	public override bool enableTouch
	{
		// Only a setter: it turns the root collider on or off, which gates taps on the whole
		// panel.
		set
		{
			uiParts.collider.enabled = value;
		}
	}

	/// <summary>
	/// Item-get overlay; non-null while shown, and its own click callback nulls it after it reports
	/// IsEnd.
	/// </summary>
	private CUIItemGet itemGet;

	//! ハンドラ		================================================================
	//--------------------------------------------------
	//ボタン入力
	//--------------------------------------------------
	public override void OnClick( int userID )
	{

	}

	//--------------------------------------------------
	//終了時の会話の報酬
	//--------------------------------------------------
	static readonly string[] prizeCategoryToIconName =
	{
		"03_base_treasure",
		"03_base_treasure",
		"03_icon_treasure_money",
		"03_icon_treasure_diamond",
		"03_icon_treasure_gp",
		"03_base_treasure",
		"03_icon_treasure_tktgacha",
		"03_icon_treasure_tktlp",
		"03_base_treasure",
		"03_base_treasure",
		"03_base_treasure",
	};

	//! メンバ関数		================================================================
	//--------------------------------------------------
	//パーフェクトアニメーション
	//--------------------------------------------------
	void UpdateAnimPerfect()
	{
		// Phase one bounces each armed letter; while a counter is still negative, move stays 0 and
		// the letter sits at y 0.
		for( int i = 0; i < NUM_PERFECT; i++ )
		{
			if( animPerfect[ i ].trPerfect == null ) continue;

			animPerfect[ i ].animCnt += Time.deltaTime;
			float move = 0.0f;
			if( animPerfect[ i ].animCnt < 0.0f )
			{
			}
			else if( animPerfect[ i ].animCnt < END_ANUM_PERFECT_CNT_H )
			{
				// Rising part: at 0.1 s the letter is at 0.1*200/0.35, about 57 units.
				move = animPerfect[ i ].animCnt;
			}
			else
			{
				// Falling part: move is the time left until 0.35 s, reaching 0 at the end.
				move = END_ANUM_PERFECT_CNT - animPerfect[ i ].animCnt;
			}
			animPerfect[ i ].trPerfect.SetLocalPosY( move * MOVE_ANUM_PERFECT_Y / END_ANUM_PERFECT_CNT );
			// When finished, snap to the rest position and null the transform so later frames skip
			// this letter.
			if( animPerfect[ i ].animCnt >= END_ANUM_PERFECT_CNT )
			{
				animPerfect[ i ].trPerfect.SetLocalPosY( 0.0f );
				animPerfect[ i ].trPerfect = null;
			}
		}

		// Phase two glows every sprPlus while the shared timer is non-zero; it counts up from
		// -0.683.
		if( animPerfectCnt != 0.0f )
		{
			animPerfectCnt += Time.deltaTime;
			float alpha = 0.0f;
			if( animPerfectCnt < END_ANUM_PERFECT_ALPHA_CNT_H )
			{
				alpha = animPerfectCnt;
			}
			else
			{
				alpha = END_ANUM_PERFECT_ALPHA_CNT - animPerfectCnt;
			}
			// Normalises the glow: at 0.3 s alpha is 0.3*2/0.75 = 0.8, and at 0.5 s it is
			// 0.25*2/0.75, about 0.67.
			alpha = alpha * 2.0f / END_ANUM_PERFECT_ALPHA_CNT;
			for( int i = 0; i < NUM_PERFECT; i++ )
			{
				// All nine sprPlus references must be set, which BonusWindowSub does before
				// starting the timer.
				animPerfect[ i ].sprPlus.alpha = alpha;
			}
			for( int i = 0; i < CPostQuest.BONUS_MAX; i++ )
			{
				if( animPerfect[ i ].trStar == null ) continue;

				// Star scale follows the glow at 1.5 times, so alpha 0.8 gives scale 1.2.
				float scale = alpha * 1.5f;
				animPerfect[ i ].trStar.gameObject.SetActive( true );
				animPerfect[ i ].trStar.GetComponent<UISprite>().alpha = alpha;
				animPerfect[ i ].trStar.SetLocalScaleXY( scale, scale );
			}
			// After 0.75 s, clear the glow, hide the stars and return the timer to 0 (idle).
			if( animPerfectCnt > END_ANUM_PERFECT_ALPHA_CNT )
			{
				for( int i = 0; i < NUM_PERFECT; i++ )
				{
					animPerfect[ i ].sprPlus.alpha = 0.0f;
				}
				for( int i = 0; i < CPostQuest.BONUS_MAX; i++ )
				{
					if( animPerfect[ i ].trStar != null )
					{
						animPerfect[ i ].trStar.gameObject.SetActive( false );
					}
				}
				animPerfectCnt = 0.0f;
			}
		}
	}

	//--------------------------------------------------
	//ランクアップアニメーション
	//--------------------------------------------------
	void UpdateAnimRankUP()
	{
		// The same bounce scheme as the perfect letters: negative counters wait, and the transform
		// is nulled at 0.35 s.
		for( int i = 0; i < NUM_RANKUP; i++ )
		{
			if( animRankUP[ i ].trRankUP == null ) continue;

			animRankUP[ i ].animCnt += Time.deltaTime;
			float move = 0.0f;
			if( animRankUP[ i ].animCnt < 0.0f )
			{
			}
			else if( animRankUP[ i ].animCnt < END_ANUM_RANKUP_CNT_H )
			{
				move = animRankUP[ i ].animCnt;
			}
			else
			{
				move = END_ANUM_RANKUP_CNT - animRankUP[ i ].animCnt;
			}
			animRankUP[ i ].trRankUP.SetLocalPosY( move * MOVE_ANUM_RANKUP_Y / END_ANUM_RANKUP_CNT );
			if( animRankUP[ i ].animCnt >= END_ANUM_RANKUP_CNT )
			{
				animRankUP[ i ].trRankUP.SetLocalPosY( 0.0f );
				animRankUP[ i ].trRankUP = null;
			}
		}

		// The glow runs while the timer is non-zero, counting up from -0.646.
		if( animRankUPCnt != 0.0f )
		{
			animRankUPCnt += Time.deltaTime;
			float alpha = 0.0f;
			if( animRankUPCnt < END_ANUM_RANKUP_ALPHA_CNT_H )
			{
				alpha = animRankUPCnt;
			}
			else
			{
				alpha = END_ANUM_RANKUP_ALPHA_CNT - animRankUPCnt;
			}
			for( int i = 0; i < NUM_RANKUP; i++ )
			{
				// At 0.1 s alpha is 0.1*2/0.3, about 0.67; at 0.2 s it is 0.1*2/0.3, again about
				// 0.67.
				sprSprPlus[ i ].alpha = alpha * 2.0f / END_ANUM_RANKUP_ALPHA_CNT;
			}
			// After 0.3 s, all glow sprites go transparent and the timer returns to idle.
			if( animRankUPCnt > END_ANUM_RANKUP_ALPHA_CNT )
			{
				for( int i = 0; i < NUM_RANKUP; i++ )
				{
					sprSprPlus[ i ].alpha = 0.0f;
				}
				animRankUPCnt = 0.0f;
			}
		}
	}

	//--------------------------------------------------
	//ボーナスチェックアニメーション
	//--------------------------------------------------
	void UpdateAnimCheck()
	{
		for( int i = 0; i < CPostQuest.BONUS_MAX; i++ )
		{
			if( animCheck[ i ].trCheck == null ) continue;

			animCheck[ i ].animCnt += Time.deltaTime;
			float alpha = 0.0f;
			float scale = 0.0f;
			// Fade in over 0.1665 s: at 0.083 s alpha is about 0.5, and after that it stays at 1.
			if( animCheck[ i ].animCnt < END_ANUM_CHECK_CNT_H )
			{
				alpha = 1.0f / END_ANUM_CHECK_CNT_H * animCheck[ i ].animCnt;
			}
			else
			{
				alpha = 1.0f;
			}
			// Shrinks from 3 at 0 s through 2 at 0.1665 s to 1 at 0.333 s.
			scale = 1.0f + ANUM_CHECK_ADD_S * ( 1.0f - animCheck[ i ].animCnt / END_ANUM_CHECK_CNT );
			animCheck[ i ].trCheck.GetComponent<UISprite>().alpha = alpha;
			animCheck[ i ].trCheck.SetLocalScaleXY( scale, scale );
			// The formula keeps shrinking below 1 after 0.333 s, so this pins the scale at 1 on
			// every later frame.
			if( animCheck[ i ].animCnt >= END_ANUM_CHECK_CNT )
			{
				animCheck[ i ].trCheck.SetLocalScaleXY( 1.0f, 1.0f );
			}

			alpha = 0.0f;
			scale = 0.0f;
			// The star stays at alpha 0 and scale 0 until the check mark has finished.
			if( animCheck[ i ].animCnt > END_ANUM_CHECK_CNT )
			{
				if( animCheck[ i ].animCnt < END_ANUM_CHECK_PLUS_CNT_H )
				{
					// Rising half, 0.333 to 0.6 s: at 0.4665 s alpha is 0.5 and scale 1.5.
					alpha = 1.0f * ( animCheck[ i ].animCnt - END_ANUM_CHECK_CNT ) / ( END_ANUM_CHECK_PLUS_CNT_H - END_ANUM_CHECK_CNT );
					scale = 1.0f + 1.0f * ( animCheck[ i ].animCnt - END_ANUM_CHECK_CNT ) / ( END_ANUM_CHECK_PLUS_CNT_H - END_ANUM_CHECK_CNT );
				}
				else
				{
					// Falling half, 0.6 to 1.0 s: at 0.8 s alpha is 0.5 and scale 1.5.
					alpha = 1.0f - 1.0f * ( animCheck[ i ].animCnt - END_ANUM_CHECK_PLUS_CNT_H ) / ( END_ANUM_CHECK_PLUS_CNT - END_ANUM_CHECK_PLUS_CNT_H );
					scale = 2.0f - 1.0f * ( animCheck[ i ].animCnt - END_ANUM_CHECK_PLUS_CNT_H ) / ( END_ANUM_CHECK_PLUS_CNT - END_ANUM_CHECK_PLUS_CNT_H );
				}
			}
			// The star is drawn at 80 percent of the computed alpha.
			animCheck[ i ].trPlus.GetComponent<UISprite>().alpha = alpha * 0.8f;
			animCheck[ i ].trPlus.SetLocalScaleXY( scale, scale );
			// At 1.0 s the star is hidden and both transforms are released; the check mark stays
			// visible at scale 1.
			if( animCheck[ i ].animCnt >= END_ANUM_CHECK_PLUS_CNT )
			{
				animCheck[ i ].trPlus.gameObject.SetActive( false );
				animCheck[ i ].trPlus = null;
				animCheck[ i ].trCheck = null;
			}
		}
	}

	//--------------------------------------------------
	//宝箱アニメーション
	//--------------------------------------------------
	void UpdateAnimTreasure()
	{
		for( int i = 0; i < CPostQuest.NUM_TREASURE; i++ )
		{
			if( animTreasure[ i ].trTreasure == null ) continue;

			animTreasure[ i ].animCnt += Time.deltaTime;
			float move = 0.0f;
			if( animTreasure[ i ].animCnt < END_ANUM_TREASURE_CNT_H )
			{
				move = animTreasure[ i ].animCnt;
			}
			else
			{
				move = END_ANUM_TREASURE_CNT - animTreasure[ i ].animCnt;
			}
			// Row base y is -443 - 170*(i/5) with integer division, so slot 7 sits on row 1 at
			// -613.
			animTreasure[ i ].trTreasure.SetLocalPosY( -443f - 170f * ( i / 5 ) + move * MOVE_ANUM_TREASURE_Y / END_ANUM_TREASURE_CNT );
			if( animTreasure[ i ].animCnt >= END_ANUM_TREASURE_CNT )
			{
				// Snaps the box back to its row base and stops the hop.
				animTreasure[ i ].trTreasure.SetLocalPosY( -443f - 170f * ( i / 5 ) );
				animTreasure[ i ].trTreasure = null;
			}
		}
	}

	//--------------------------------------------------
	//アニメーション更新
	//--------------------------------------------------
	void UpdateAnim()
	{
		// Runs once per frame through surrogate's update callback registered in InitSub.
		UpdateAnimRankUP();
		UpdateAnimCheck();
		UpdateAnimTreasure();
		UpdateAnimPerfect();
	}

	//--------------------------------------------------
	//初期化後の１回呼び出される処理
	//--------------------------------------------------
	public override void InitSub()
	{
		// Children are found by exact name; if a name is missing, FindChild returns null and the
		// following access throws.
		Transform trUiParts = uiParts.transform;

		//------------------------------
		//プレイヤーステータス
		//------------------------------
		Transform trPlayerWindow = trUiParts.FindChild( "PlayerWindow" );
		goPlayerWindow = trPlayerWindow.gameObject;
		texStlChara = trPlayerWindow.FindChild( "StlChara" ).GetComponent<UITexture>();
		lblLblQuestName = trPlayerWindow.FindChild( "LblQuestName" ).GetComponent<UILabel>();
		lblLblClearMoneyNum = trPlayerWindow.FindChild( "LblClearMoneyNum" ).GetComponent<UILabel>();
		lblLblGetExpNum = trPlayerWindow.FindChild( "LblGetExpNum" ).GetComponent<UILabel>();
		lblLblGetMoneyNum = trPlayerWindow.FindChild( "LblGetMoneyNum" ).GetComponent<UILabel>();
		lblLblRankPlayerName = trPlayerWindow.FindChild( "LblRankPlayerName" ).GetComponent<UILabel>();
		lblLblRankRankNum = trPlayerWindow.FindChild( "LblRankRankNum" ).GetComponent<UILabel>();
		lblLblRankNextNum = trPlayerWindow.FindChild( "LblRankNextNum" ).GetComponent<UILabel>();
		sprSprRankBar = trPlayerWindow.FindChild( "SprRankBar" ).GetComponent<UISprite>();

		//------------------------------
		//ボーナスクリア
		//------------------------------
		Transform trBonusWindow = trUiParts.FindChild( "BonusWindow" );
		goBonusWindow = trBonusWindow.gameObject;
		for( int i = 0; i < CPostQuest.BONUS_MAX; i++ )
		{
			// Bonus child names use unpadded suffixes 0 to 3, while treasure slots use two digits,
			// SprTreasure00 to SprTreasure14.
			lblLblBonusExp[ i ] = trBonusWindow.FindChild( "LblBonusExp" + i ).GetComponent<UILabel>();
			goSprBonusIcon[ i ] = trBonusWindow.FindChild( "SprBonusIcon" + i ).gameObject;
			sprSprBonusIcon[ i ] = goSprBonusIcon[ i ].GetComponent<UISprite>();
			goSprBonusCheck[ i ] = trBonusWindow.FindChild( "SprBonusCheck" + i ).gameObject;
			goSprBonusStar[ i ] = trBonusWindow.FindChild( "SprBonusStar" + i ).gameObject;
		}

		//------------------------------
		//宝箱
		//------------------------------
		Transform trTreasureWindow = trUiParts.FindChild( "TreasureWindow" );
		goTreasureWindow = trTreasureWindow.gameObject;
		for( int i = 0; i < CPostQuest.NUM_TREASURE; i++ )
		{
			cTreasure[ i ] = new CTreasure();
			cTreasure[ i ].goSprTreasure = trTreasureWindow.FindChild( "SprTreasure" + i.ToString( "00" ) ).gameObject;
			cTreasure[ i ].sprSprTreasure = cTreasure[ i ].goSprTreasure.GetComponent<UISprite>();
			cTreasure[ i ].goStlItem = cTreasure[ i ].goSprTreasure.transform.FindChild( "StlItem" ).gameObject;
			cTreasure[ i ].texStlItem = cTreasure[ i ].goStlItem.GetComponent<UITexture>();
			cTreasure[ i ].goNum = cTreasure[ i ].goSprTreasure.transform.FindChild( "Num" ).gameObject;
			for( int j = 0; j < NUM_TREASURE_NUM; j++ )
			{
				// Digit sprites Spr0 to Spr5 under Num, ordered from the highest place value down.
				cTreasure[ i ].goSpr[ j ] = cTreasure[ i ].goNum.transform.FindChild( "Spr" + j ).gameObject;
				cTreasure[ i ].sprSpr[ j ] = cTreasure[ i ].goSpr[ j ].GetComponent<UISprite>();
			}
			cTreasure[ i ].goSprEffect = cTreasure[ i ].goSprTreasure.transform.FindChild( "SprEffect" ).gameObject;
			cTreasure[ i ].goSprEffectB = cTreasure[ i ].goSprTreasure.transform.FindChild( "SprEffectB" ).gameObject;
		}

		//------------------------------
		//詳細
		//------------------------------
		Transform trDetailWindow = trUiParts.FindChild( "DetailWindow" );
		goDetailWindow = trDetailWindow.gameObject;
		for( int i = 0; i < NUM_DETAILE_LINE; i++ )
		{
			lblLblLine[ i ] = trDetailWindow.FindChild( "LblLine" + i ).GetComponent<UILabel>();
		}

		//------------------------------
		//ランク上昇アップ
		//------------------------------
		Transform trRankUp = trUiParts.FindChild( "RankUp" );
		goRankUp = trRankUp.gameObject;
		for( int i = 0; i < NUM_RANKUP; i++ )
		{
			sprSpr[ i ] = trRankUp.FindChild( "Spr" + i ).GetComponent<UISprite>();
		}
		goRankUpPlus = trRankUp.FindChild( "RankUpPlus" ).gameObject;
		// RankUpPlus stays active, and its letters start fully transparent, so the glow is driven
		// only by alpha.
		goRankUpPlus.SetActive( true );
		for( int i = 0; i < NUM_RANKUP; i++ )
		{
			sprSprPlus[ i ] = goRankUpPlus.transform.FindChild( "Spr" + i ).GetComponent<UISprite>();
			sprSprPlus[ i ].alpha = 0.0f;
		}

		//------------------------------
		//パーフェクト
		//------------------------------
		goPerfect = trUiParts.FindChild( "Perfect" ).gameObject;

		// 各ウィンドウは表示するまで隠しておき（プレハブの状態）、画面のタップは userId 0 で届く
		goDetailWindow.SetActive( false );
		goRankUp.SetActive( false );
		goPerfect.SetActive( false );
		goBonusWindow.SetActive( false );
		goTreasureWindow.SetActive( false );
		// Taps on the root arrive with user id 0.
		uiParts.GetComponent<CUIOnClick>().userId = 0;

		// Adds UpdateAnim to any callback already registered, so both run each frame.
		if( surrogate.callbackUpdateFunc == null )
		{
			surrogate.callbackUpdateFunc = UpdateAnim;
		}
		else
		{
			surrogate.callbackUpdateFunc += UpdateAnim;
		}
	}

	//--------------------------------------------------
	//終了処理
	//--------------------------------------------------
	protected override void DestroySub()
	{
		// Releases the face texture loader that Create initialised.
		base.DestroySub();

		//１度に読み込む最大数を設定したリストから消す
		CUICharacterStlLoader.Terminate( CUICharaStlManager.TYPE.FACE_256x256 );
	}

	//--------------------------------------------------
	//ウィンドウ開始アニメーション
	//--------------------------------------------------
	public override void ExecuteAnimIn()
	{
		SetAnimationSlideRight( true, new GameObject[]{ uiParts } );
	}
	
	//--------------------------------------------------
	//ウィンドウ終了アニメーション
	//--------------------------------------------------
	public override void ExecuteAnimOut()
	{
		// Hides the rank-up banner at once instead of sliding it out with the panel.
		goRankUp.SetActive( false );
		SetAnimationSlideRight( false, new GameObject[]{ uiParts } );
	}
	
	public override void Update()
	{
		// Forwards frames to the item-get overlay so it animates while open.
		if( itemGet != null )
		{
			itemGet.Update();
		}
	}

	//! ウインドウビルダーから設定される関数
	public virtual void Create( Description description )
	{
		//------------------------------
		//クエスト後会話
		//------------------------------
		postQuest = description.postQuest;
		
		//------------------------------
		//プレイヤーステータス
		//------------------------------
		CUICharacterStlLoader.Initialize( CUICharaStlManager.TYPE.FACE_256x256 );
		// Queues the character face for loading; CreateAfterLoad applies it to texStlChara
		// afterwards.
		CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_256x256, postQuest.stlCharaID );

		// Adds a suffix to the quest name in extended quest mode.
		lblLblQuestName.text = postQuest.questData.name
			+ ( CGameData.IsExtendedQuestMode() ? "(裏)" : string.Empty );
		lblLblClearMoneyNum.text = postQuest.clearMoney.ToString();
		lblLblGetExpNum.text = postQuest.getExp.ToString();
		lblLblGetMoneyNum.text = postQuest.getMoney.ToString();
		lblLblRankPlayerName.text = CGameData.GetPlayerData().GetPlayerName();
		lblLblRankRankNum.text = postQuest.oldRank.ToString();
		// At maximum rank, the max message replaces the remaining-experience number.
		lblLblRankNextNum.text = ( postQuest.oldRank != CGameData.GetMaxPlayerRank() )
			? postQuest.oldRemainExp.ToString()
			: CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_MAX, FONT_COLOR.NONE, true );
		// The bar starts at the pre-quest value: with 1500 experience and getExp 200, it shows the
		// ratio for 1300 at oldRank.
		sprSprRankBar.fillAmount = CGameData.GetPlayerExpRatioRankExp( postQuest.oldRank, (int)CGameData.GetPlayerData().GetExperience() - postQuest.getExp );
		
		//------------------------------
		//ボーナスクリア
		//------------------------------
		bool isEpisodeCategoryDay = CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsEpisodeCategoryDay();
		bool isReply = CGameData.GetQuestData( CGameData.GetActiveQuestID() ).IsReplyQuest();
		int num = 0;
		// Rows are packed: num advances only for rewarded bonuses, so rewards at indexes 0 and 2
		// fill rows 0 and 1.
		for( int i = 0; i < CPostQuest.BONUS_MAX; i++ )
		{
			if( postQuest.questData.GetClearRewardType( i, CGameData.IsExtendedQuestMode() ) == CGameData.REWARD_CATEGORY.NONE ) continue;
			if( i == 0 )
			{
				// Row 0 reads as a plain clear for intercept quests or day-category areas, and as
				// a first clear otherwise.
				if( CGameData.IsInterceptQuest() || isEpisodeCategoryDay )
				{
					lblLblBonusExp[ num ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_CLEAR, FONT_COLOR.NONE, true );
				}
				else
				{
					lblLblBonusExp[ num ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_FIRSTCLEAR, FONT_COLOR.NONE, true );
				}
			}
			else
			{
				// Sub-conditions are offset by one: bonus i reads arraySubCondition[i-1], and an
				// unset condition skips the row.
				CFixedQuestData.SUB_CLEAR_CONDITION subCondition = postQuest.questData.arraySubCondition[ i - 1 ];
				if( subCondition == CFixedQuestData.SUB_CLEAR_CONDITION.NONE ) continue;
				int targetNum = postQuest.questData.arraySubConditionTargetNumber[ i - 1 ];
				int messageID = 0;
				// Three ranges of the condition enum map to consecutive message ids; each range
				// first sets its placeholder, either a number or a character, before GetMessage.
				// This relies on the enum and message id orders matching.
				if( subCondition < CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_VICTIM_SPECIFIED_CHARACTER )
				{
					messageID = (int)( MSG_ID.SYSTEM_QUEST_SUBQUEST01 + ( subCondition - CFixedQuestData.SUB_CLEAR_CONDITION.DEFEAT_ALL_MONSTER ));
					CMessageManager.SetNumber( targetNum, 0, 0 );
				}
				else if( subCondition < CFixedQuestData.SUB_CLEAR_CONDITION.CHOOSE_ABOVE_ADJUSTLEVEL_N )
				{
					messageID = (int)( MSG_ID.SYSTEM_QUEST_SUBQUEST14 + ( subCondition - CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_VICTIM_SPECIFIED_CHARACTER ));
					CMessageManager.SetCharacter( (byte)targetNum, 0, 0 );
				}
				else
				{
					messageID = (int)( MSG_ID.SYSTEM_QUEST_SUBQUEST16 + ( subCondition - CFixedQuestData.SUB_CLEAR_CONDITION.CHOOSE_ABOVE_ADJUSTLEVEL_N ));
					CMessageManager.SetNumber( targetNum, 0, 0 );
				}
				lblLblBonusExp[ num ].text = CMessageManager.GetMessage( (MSG_ID)messageID, FONT_COLOR.NONE, true );
			}
			goSprBonusIcon[ num ].SetActive( true );
			// The icon name is completed from CUIMMQuestDetails.prizeCategoryToIconID, indexed by
			// the reward category.
			sprSprBonusIcon[ num ].spriteName = "03_icon_bonus_" + CUIMMQuestDetails.prizeCategoryToIconID[ (int)postQuest.questData.GetClearRewardType( i, CGameData.IsExtendedQuestMode() ) ];
			// The check is pre-shown for bonuses already cleared before this run, read from the
			// reply or normal array.
			if( isReply )
			{
				goSprBonusCheck[ num ].SetActive( postQuest.arrayIsReplyOldCleared[ i ] );
			}
			else
			{
				goSprBonusCheck[ num ].SetActive( postQuest.arrayIsOldCleared[ i ] );
			}
			num++;
		}
		// Blanks and hides the rows that no rewarded bonus used.
		for( ; num < CPostQuest.BONUS_MAX; num++ )
		{
			lblLblBonusExp[ num ].text = string.Empty;
			goSprBonusIcon[ num ].SetActive( false );
			goSprBonusCheck[ num ].SetActive( false );
		}
		// Perfect starts true and is cleared by any rewarded bonus that is neither old nor newly
		// cleared; the loop also records lastCreared.
		isPerfect = true;
		int getCount = 0;
		int oldGetCount = 0;
		for( int i = 0; i < CPostQuest.BONUS_MAX; i++ )
		{
			if( postQuest.questData.GetClearRewardType( i, CGameData.IsExtendedQuestMode() ) == CGameData.REWARD_CATEGORY.NONE ) continue;
			if( isReply )
			{
				if( postQuest.arrayIsReplyOldCleared[ i ] )
				{
					oldGetCount++;
				}
			}
			else if( postQuest.arrayIsOldCleared[ i ] )
			{ 
				oldGetCount++;
			}
			getCount++;
			bool isGetted;

			if( isReply )
			{
				isGetted = postQuest.arrayIsReplyOldCleared[ i ] || postQuest.arrayIsReplyCleared[ i ];
			}
			else
			{
				isGetted = postQuest.arrayIsOldCleared[ i ] || postQuest.arrayIsCleared[ i ];
			}
			if( !isGetted )
			{
				isPerfect = false;
			}

			if( isReply )
			{	
				if( postQuest.arrayIsReplyCleared[ i ] && i > lastCreared )
				{
					lastCreared = i;
				}
			}
			else if( postQuest.arrayIsCleared[ i ] && i > lastCreared )
			{
				lastCreared = i;
			}
		}
		// Perfect needs at least one new clear: with 3 rewarded bonuses, 2 old and 1 new, getCount
		// 3 and oldGetCount 2 keep it. With no rewarded bonuses, 0 == 0 clears it.
		if( isPerfect && oldGetCount == getCount ) 
		{
			isPerfect = false;
		}

		//------------------------------
		//宝箱
		//------------------------------
		int treasureIndex = 0;
		// Shows a closed box for each entry up to NUM_TREASURE; hidden entries use a different
		// closed sprite, and entries past 15 get no slot.
		for( ; treasureIndex < postQuest.treasureList.Count
		    && treasureIndex < CPostQuest.NUM_TREASURE;
		    treasureIndex++ )
		{
			CPostQuest.CTreasure prizeData = postQuest.treasureList[ treasureIndex ];
			CTreasure uiData = cTreasure[ treasureIndex ];

			uiData.goSprTreasure.SetActive( true );
			uiData.sprSprTreasure.spriteName = ( prizeData.hidden )
				? "03_icon_treasure_1"
				: "03_icon_treasure";
		}

		// Hides the slots that have no treasure.
		for( ; treasureIndex < CPostQuest.NUM_TREASURE; treasureIndex++ )
		{
			cTreasure[ treasureIndex ].goSprTreasure.SetActive( false );
		}

		//************************************************************
		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );
	}
	
	//--------------------------------------------------
	
	public void CreateAfterLoad()
	{
		//------------------------------
		//プレイヤーステータス
		//------------------------------
		//キャラSTL
		CSingleton<CUICharaStlManager>.Instance.SetupTexture( texStlChara, CUICharaStlManager.CALL_TYPE.FACE_440x540, postQuest.stlCharaID );
	}

	//--------------------------------------------------
	//プレイヤーウィンドウアニメーション
	//--------------------------------------------------
	public IEnumerator PlayerWindowAnimation()
	{
		// Each frame adds 1/40 of the current rank's experience span, with a minimum of 1; a span
		// of 800 steps by 20, filling in about 40 frames.
		const float REFERENSE_ADD_EXP_NUM = 40f;

		//------------------------------
		//フェードまで待つ
		//------------------------------
		while( CFade.Instance.IsFadeOut() || CFade.Instance.IsFade() )
		{
			// Waits one frame at a time until any fade has finished.
			yield return null;
		}

		//------------------------------
		//クエストランク上昇アニメーション
		//------------------------------
		yield return new WaitForSeconds( 0.3f );
		// At maximum rank, the bar is not animated and jumps straight to the final state.
		if( postQuest.oldRank == CGameData.GetMaxPlayerRank() )
		{
			//最大ランクならこのまま表示で
			PlayerWindowEnd();
			yield break;
		}
		// If the growth curve lookup fails, the code asserts and falls back to the final state.
		CFixedGrowthCurveData playerRankCurveData = CGameData.GetFixedGrowthCurveData( 10 );
		if( playerRankCurveData == null )
		{
			Global.Assert( false );
			PlayerWindowEnd();
			yield break;
		}

		// Experience needed to leave the old rank, used only by the first-rank branch.
		int nPreResultNextLvExp = CGameData.GetPlayerExpRank( postQuest.oldRank + 1 );
		int nRestExp = postQuest.getExp;
		// The starting total is the larger of current experience minus getExp and the recorded
		// oldTotalExp.
		int nTotalExp = Mathf.Max( (int)CGameData.GetPlayerData().GetExperience() - postQuest.getExp, (int)postQuest.oldTotalExp );
		bool bRankUp = true;

		CSoundManager.Instance.PlayLoopSE( SE_ID.EXP_BAR );

		// Walks from oldRank to nowRank inclusive; for example, 3 to 4 fills rank 3 up to the
		// rank-4 threshold, then spends the rest within rank 4.
		for( int rank = postQuest.oldRank; rank <= postQuest.nowRank; ++rank )
		{
			int nNeedExp = CGameData.GetPlayerExpRank( rank + 1 );
			int nAddExpBase = CGameData.GetPlayerExpRank( rank + 1 ) - CGameData.GetPlayerExpRank( rank );
			nAddExpBase = Mathf.Max( 1, (int)( nAddExpBase / REFERENSE_ADD_EXP_NUM ) );
			
			//成長する場合とランクアップしない場合は必要経験値が違う
			if( rank == postQuest.oldRank
			 && rank != postQuest.nowRank )
			{
				//途中でレベルアップするので変更
				bRankUp = true;
				// First rank of a multi-rank gain: fill up to the next threshold, clamping the
				// last step so the total lands exactly on it.
				while( nTotalExp < nPreResultNextLvExp )
				{
					int nAddExp = nAddExpBase;
					if( nAddExp > ( nPreResultNextLvExp - nTotalExp ) )
					{
						nAddExp = ( nPreResultNextLvExp - nTotalExp );
					}

					nRestExp -= nAddExp;
					nTotalExp += nAddExp;

					int nRestExpForNextLv = nPreResultNextLvExp - nTotalExp;	//次のレベルまでに必要な経験値

					float fExpRate = CGameData.GetPlayerExpRatioRankExp( rank, nTotalExp );

					lblLblRankNextNum.text = ( rank != CGameData.GetMaxPlayerRank() )
						? nRestExpForNextLv.ToString()
						: CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_MAX, FONT_COLOR.NONE, true );
					sprSprRankBar.fillAmount = fExpRate;

					yield return 0;
				}
			}
			else if( rank == postQuest.nowRank )
			{
				//今回ランクアップしない
				bRankUp = false;

				// Final rank: spend whatever experience is left, clamping the last step to
				// nRestExp.
				while( nRestExp > 0 )
				{
					int nAddExp = nAddExpBase;
					if( nAddExp > nRestExp )
					{
						nAddExp = nRestExp;
					}
					nRestExp -= nAddExp;
					nTotalExp += nAddExp;

					// Remaining experience is measured against the player's current next-rank
					// requirement.
					int nRestExpForNextLv = CGameData.GetPlayerExpNextRank() - nTotalExp;	//次のレベルまでに必要な経験値
					float fExpRate = CGameData.GetPlayerExpRatioRankExp( rank, nTotalExp );
					lblLblRankNextNum.text = ( rank != CGameData.GetMaxPlayerRank() )
						? nRestExpForNextLv.ToString()
						: CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_MAX, FONT_COLOR.NONE, true );
					sprSprRankBar.fillAmount = fExpRate;
					yield return 0;
				}
			}
			else
			{		
				bRankUp = true;
				// Intermediate ranks fill from their own start up to their own threshold.
				while( nTotalExp < nNeedExp )
				{
					int nAddExp = nAddExpBase;
					if( nAddExp > ( nNeedExp - nTotalExp ) )
					{
						nAddExp = ( nNeedExp - nTotalExp );
					}

					nRestExp -= nAddExp;
					nTotalExp += nAddExp;

					int nRestExpForNextLv = nNeedExp - nTotalExp;	//次のレベルまでに必要な経験値

					float fExpRate = CGameData.GetPlayerExpRatioRankExp( rank, nTotalExp );

					lblLblRankNextNum.text = ( rank != CGameData.GetMaxPlayerRank() )
						? nRestExpForNextLv.ToString()
						: CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_MAX, FONT_COLOR.NONE, true );
					sprSprRankBar.fillAmount = fExpRate;

					yield return 0;
				}
			}
			// After each rank that is passed, the label shows the new rank and the detail window
			// lists the gains up to it.
			if( bRankUp )
			{
				lblLblRankRankNum.text = ( rank + 1 ).ToString();
				SetDetailWindowRankUp( rank + 1 );
			}
		}
		PlayerWindowEnd();
	}
	
	//--------------------------------------------------
	//プレイヤーウィンドウが終了しているかどうか
	//--------------------------------------------------
	public bool PlayerWindowEnd()
	{
		// Runs once; later calls return false, so callers can also use it to skip the bar
		// animation.
		if( isDoPlayerWindowEnd )
		{
			return false;
		}
		// Jumps the labels and bar to their final values, whatever the coroutine had reached.
		lblLblRankRankNum.text = postQuest.nowRank.ToString();
		lblLblRankNextNum.text = ( !CGameData.IsMaxPlayerRank() )
			? postQuest.nowRemainExp.ToString()
			: CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_MAX, FONT_COLOR.NONE, true );
		
	
		sprSprRankBar.fillAmount = CGameData.GetPlayerExpRatio();

		//最終ランクだったらまだランクアップ表示してない場合
		if( postQuest.nowRank > postQuest.oldRank )
		{
			// Makes sure the summary shows nowRank; the detailWindowRankUpRank guard skips it if
			// the coroutine already did.
			SetDetailWindowRankUp( postQuest.nowRank );
		}

		// Stops the looping bar sound started by the coroutine.
		CSoundManager.Instance.StopLoopSE();
		CSoundManager.Instance.PlaySE( SE_ID.CURSOR01 );

		isDoPlayerWindowEnd = true;

		return true;
	}

	//--------------------------------------------------
	//プレイヤーウィンドウが終了しているかどうか
	//--------------------------------------------------
	public bool IsPlayerWindowEnd
	{
		get
		{
			// Returns true until PlayerWindowEnd has run.
			return !isDoPlayerWindowEnd;
		}
	}

	//--------------------------------------------------
	//ボーナスウィンドウの表示
	//--------------------------------------------------
	public bool BonusWindowIn()
	{
		//------------------------------
		//クエスト情報（左）が開いていたら閉じる
		//------------------------------
		bool isNonMove = true;
		// Slides out the rank-up banner and detail window if open; isNonMove turns false when
		// anything is moving.
		if( goRankUp.activeSelf )
		{
			SetAnimationSlideLeft( false, new GameObject[]{ goRankUp } );
			isNonMove = false;
		}
		if( goDetailWindow.activeSelf )
		{
			SetAnimationSlideLeft( false, new GameObject[]{ goDetailWindow } );
			isNonMove = false;
		}

		// With no bonus cleared this run, the window is not opened, and the result reports whether
		// nothing had to slide out.
		if( !IsGetBonus )
		{
			return isNonMove;
		}
		goBonusWindow.SetActive( true );
		SetAnimationSlideRight( true, new GameObject[]{ goBonusWindow } );
		SetFinishedFuncAnimationIn();
		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );
		return true;
	}
	
	//--------------------------------------------------
	//ボーナスウィンドウを表示しているかどうか
	//--------------------------------------------------
	public bool IsBonusWindowIn
	{
		get
		{
			return ( goBonusWindow != null )
				? goBonusWindow.activeSelf
				: false;
		}
	}
		
	//--------------------------------------------------
	//ボーナスウィンドウが表示し終わっているかどうか
	//--------------------------------------------------
	public bool IsBonusWindowInAnimationEnd
	{
		get
		{
			// Treats the slide as finished once no TweenPosition component is found on the window.
			return ( goBonusWindow != null )
				? ( goBonusWindow.GetComponent( "TweenPosition" ) as TweenPosition ) == null
				: false;
		}
	}

	//--------------------------------------------------
	//ボーナスクエスト達成演出
	//--------------------------------------------------
	public bool BonusWindowSub( int id )
	{
		// Returns false for bonuses not newly cleared in this run, so the caller can move on to
		// the next id.
		bool isReply = CGameData.GetQuestData( CGameData.GetActiveQuestID() ).IsReplyQuest();

		if( isReply )
		{
			if( !postQuest.arrayIsReplyCleared[ id ] )
			{
				return false;
			}
		}
		else if( !postQuest.arrayIsCleared[ id ] )
		{
			return false;
		}

		goSprBonusCheck[ id ].SetActive( true );
		goSprBonusStar[ id ].SetActive( true );

		// Arms the check and star animation for this row.
		animCheck[ id ].trCheck = goSprBonusCheck[ id ].transform;
		animCheck[ id ].trPlus = goSprBonusStar[ id ].transform;
		// The effect lines up with the row: y = -37 - 60*id, so id 2 gives -157.
		CSingleton<CEffectManager>.Instance.CreateEffectUI( EFFECT_ID.UI_SUB_QUEST_CLEAR_A_00, new Vector2( 0, ( -37 - 60 * id ) ), false );
		CSoundManager.Instance.PlaySE( SE_ID.DECIDE );
		SetDetailWindowBonus( id );
		SetFinishedFuncAnimationIn();

		// The perfect banner starts only when the highest newly cleared bonus is revealed.
		if( id == lastCreared && isPerfect )
		{
			goPerfect.SetActive( true );
			SetAnimationSlideRight( true, new GameObject[]{ goPerfect } );
			for( int i = 0; i < NUM_PERFECT; i++ )
			{
				// Letter 0 waits 0.15 s, and letter 8 waits 0.15 + 8*0.037, about 0.45 s.
				animPerfect[ i ].animCnt = -0.15f - 0.037f * i;
				animPerfect[ i ].trPerfect = goPerfect.transform.FindChild( "Spr" + i );
				animPerfect[ i ].sprPlus = goPerfect.transform.FindChild( "SprPlus" + i ).GetComponent<UISprite>();
				animPerfect[ i ].sprPlus.gameObject.SetActive( true );
				animPerfect[ i ].sprPlus.alpha = 0.0f;
				// Stars are attached only to the first BONUS_MAX letters whose bonus has a reward;
				// continue skips only the star lookup.
				if( i < CPostQuest.BONUS_MAX )
				{
					if( postQuest.questData.GetClearRewardType( i, CGameData.IsExtendedQuestMode() ) == CGameData.REWARD_CATEGORY.NONE ) continue;
					animPerfect[ i ].trStar = goBonusWindow.transform.FindChild( "SprBonusStar" + i );
				}
			}
			// The glow timer starts negative, so UpdateAnimPerfect treats it as running.
			animPerfectCnt = -END_ANUM_PERFECT_ALPHA_START;
			CSoundManager.Instance.PlaySE( SE_ID.RANKUP01 );
		}
		return true;
	}

	//--------------------------------------------------
	//ボーナスクエストを達成しているかどうか
	//--------------------------------------------------
	public bool IsGetBonus
	{
		get
		{
			// True if any of the four bonuses was cleared this run, in either the normal or the
			// reply array.
			return postQuest.arrayIsCleared[ 0 ]
				|| postQuest.arrayIsCleared[ 1 ]
				|| postQuest.arrayIsCleared[ 2 ]
				|| postQuest.arrayIsCleared[ 3 ]
				|| postQuest.arrayIsReplyCleared[ 0 ]
				|| postQuest.arrayIsReplyCleared[ 1 ]
				|| postQuest.arrayIsReplyCleared[ 2 ]
				|| postQuest.arrayIsReplyCleared[ 3 ];
		}
	}

	//--------------------------------------------------
	//宝箱ウィンドウの表示
	//--------------------------------------------------
	public bool TreasureWindowIn()
	{
		// Without treasures the window stays closed and false is returned.
		if( postQuest.treasureList.Count == 0 )
		{
			return false;
		}
		//------------------------------
		//ボーナス欄か詳細欄が開いていたら閉じる
		//------------------------------
		if( goPerfect.activeSelf )
		{
			SetAnimationSlideLeft( false, new GameObject[]{ goPerfect } );
		}
		if( goDetailWindow.activeSelf )
		{
			SetAnimationSlideLeft( false, new GameObject[]{ goDetailWindow } );
		}

		goTreasureWindow.SetActive( true );
		SetAnimationSlideRight( true, new GameObject[]{ goTreasureWindow } );
		SetFinishedFuncAnimationIn();
		CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );
		
		return true;
	}
	
	//--------------------------------------------------
	//宝箱を貰っているかどうか
	//--------------------------------------------------
	public bool IsGetTreasure
	{
		get
		{
			return ( postQuest.treasureList.Count != 0 );
		}
	}
	
	//--------------------------------------------------
	//宝箱ウィンドウを表示しているかどうか
	//--------------------------------------------------
	public bool IsTreasureWindowIn
	{
		get
		{
			return ( goTreasureWindow != null )
				? goTreasureWindow.activeSelf
				: false;
		}
	}
	
	//--------------------------------------------------
	//宝箱が表示し終わっているかどうか
	//--------------------------------------------------
	public bool IsTreasureWindowInAnimationEnd
	{
		get
		{
			// As with the bonus window, completion means no TweenPosition remains on the window.
			return ( goTreasureWindow != null )
				? ( goTreasureWindow.GetComponent( "TweenPosition" ) as TweenPosition ) == null
				: false;
		}
	}
	
	//--------------------------------------------------

	public bool IsLastTreasure( int id )
	{
		// Compares against the last index of treasureList; an empty list gives -1.
		return id == ( postQuest.treasureList.Count - 1 );
	}
	
	//--------------------------------------------------

	public bool IsNewItemTreasure( int id )
	{
		// Out-of-range ids and non-item rewards return false.
		if( id >= postQuest.treasureList.Count
			) return false;
		CContainerData item = postQuest.treasureList[ id ].data;
		if( postQuest.treasureList[ id ].category != CGameData.REWARD_CATEGORY.ITEM
			) return false;
		// True when the container is not found in itemGetList by ==.
		return !postQuest.itemGetList.Exists( data => data == item );

	}
	
	//--------------------------------------------------
	//宝箱が開いているかどうか
	//--------------------------------------------------
	public bool IsOpenTreasureAnimationEnd( int id )
	{
		if( id >= postQuest.treasureList.Count )
		{
			return false;
		}
		// A box counts as opened once its sprite has been switched to the category icon and no
		// item overlay is open; the category must be below 11, the table's length.
		return ( cTreasure[ id ].sprSprTreasure.spriteName == prizeCategoryToIconName[(int)postQuest.treasureList[ id ].category]
			&& ( itemGet == null )
			);
	}
	
	//--------------------------------------------------
	//アイテム取得演出が終了しているかどうか
	//--------------------------------------------------	
	public bool IsGetItemAnimeEnd
	{
		get
		{
			// With no overlay, this reports finished.
			return itemGet != null
				? !itemGet.IsAnimating( )
				: true;
		}
	}

	//--------------------------------------------------
	//宝箱の によう しゅうりょうちぇっく
	//--------------------------------------------------
	public bool IsOverID( int id )
	{
		// Lets the caller stop stepping through treasure ids.
		return ( id >= postQuest.treasureList.Count );
	}
	
	//--------------------------------------------------
	//宝箱ウィンドウアニメーション
	//--------------------------------------------------
	public bool TreasureWindowEnd( int id )
	{
		// Out-of-range ids return false without touching any widget.
		if( id >= postQuest.treasureList.Count )
		{
			return false;
		}
		SetTreasureWindowEnd( id );
		return true;
	}
	
	//--------------------------------------------------
	//クエストランク上昇表示
	//--------------------------------------------------
	void SetDetailWindowRankUp( int rank )
	{
		const int NUM_ITEM_MAX_LV = 5;

		// Asking again for the rank already shown does nothing.
		if( detailWindowRankUpRank == rank )
		{
			return;
		}
		
		float animCntOffset = 0.0f;
		// On first show, the letters wait an extra 0.15 s for the banner to slide in.
		if( !goRankUp.activeSelf )
		{
			animCntOffset = -0.15f;
			goRankUp.SetActive( true );
			SetAnimationSlideRight( true, new GameObject[]{ goRankUp } );
		}
		for( int i = 0; i < NUM_RANKUP; i++ )
		{
			// Staggers the letters: letter 3 starts at -0.15 - 0.111 = -0.261 when the banner was
			// hidden.
			animRankUP[ i ].animCnt = animCntOffset - END_ANUM_RANKUP_DELAY * i;
			animRankUP[ i ].trRankUP = sprSpr[ i ].transform;
		}
		animRankUPCnt = -END_ANUM_RANKUP_ALPHA_START;

		int expDiff = 0;
		{
			CFixedGrowthCurveData growthCurve = CGameData.GetFixedGrowthCurveData( 20 );
			if( growthCurve == null )
			{
				Global.Assert( false );
			}
			else
			{
				// Gain is the curve value at the new rank minus the value at oldRank; the arrays
				// are indexed by rank - 1, so ranks start at 1.
				expDiff = growthCurve.arrayExperience[ rank - 1 ] - growthCurve.arrayExperience[ postQuest.oldRank - 1 ];
			}
		}
		int friendNumDiff = 0;
		{
			CFixedGrowthCurveData growthCurve = CGameData.GetFixedGrowthCurveData( 19 );//ともだち上限・経験値Lv
			if( growthCurve == null )
			{
				Global.Assert( false );
			}
			else
			{
				friendNumDiff = growthCurve.arrayExperience[ rank - 1 ] - growthCurve.arrayExperience[ postQuest.oldRank - 1 ];
			}
		}
		int onamTeamCostDiff = 0;
		{
			CFixedGrowthCurveData growthCurve = CGameData.GetFixedGrowthCurveData( 18 );
			if( growthCurve == null )
			{
				Global.Assert( false );
			}
			else
			{
				onamTeamCostDiff = growthCurve.arrayExperience[ rank - 1 ] - growthCurve.arrayExperience[ postQuest.oldRank - 1 ];
			}
		}
		int itemGetMaxDiff = 0;
		{
			int nextItemMaxIndex = 0;
			// Scans parameters 5 down to 1 for the first threshold the rank meets, giving a tier
			// of 5 - i, or 0 if none is met. For example, if parameter 3 held 10 and the higher
			// ones exceeded rank 12, rank 12 gives tier 3.
			for( int i = 0; i < NUM_ITEM_MAX_LV; ++i )
			{
				int paramAreaItemMaxIdx = NUM_ITEM_MAX_LV - i;
				CFixedParameterData paramAreaItemMax = CGameData.GetFixedParameterData( paramAreaItemMaxIdx );
				if( rank >= paramAreaItemMax.intValue )
				{
					nextItemMaxIndex = 1 + ( NUM_ITEM_MAX_LV - i -1 );
					break;
				}
			}
			int preItemMaxIndex = 0;
			for( int i = 0; i < NUM_ITEM_MAX_LV; ++i )
			{
				int paramAreaItemMaxIdx = NUM_ITEM_MAX_LV - i;
				CFixedParameterData paramAreaItemMax = CGameData.GetFixedParameterData( paramAreaItemMaxIdx );
				if( postQuest.oldRank >= paramAreaItemMax.intValue )
				{
					preItemMaxIndex = 1 + ( NUM_ITEM_MAX_LV - i -1 );
					break;
				}
			}
			// Tier difference between the new rank and oldRank.
			itemGetMaxDiff = nextItemMaxIndex - preItemMaxIndex;
		}

		// Only positive gains get a row; at most four gains plus the final fixed row fit the five
		// rows.
		int lineIndex = 0;
		if( expDiff > 0 )
		{
			CMessageManager.SetNumber( expDiff, 0, 0 );
			lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_RANKUP_LPMAX, FONT_COLOR.NONE, true );
		}
		if( friendNumDiff > 0 )
		{
			CMessageManager.SetNumber( friendNumDiff, 0, 0 );
			lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_RANKUP_FRIEND, FONT_COLOR.NONE, true );
		}
		if( onamTeamCostDiff > 0 )
		{
			CMessageManager.SetNumber( onamTeamCostDiff, 0, 0 );
			lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_RANKUP_COST, FONT_COLOR.NONE, true );
		}
		if( itemGetMaxDiff > 0 )
		{
			CMessageManager.SetNumber( itemGetMaxDiff, 0, 0 );
			lblLblLine[ lineIndex++ ].text = "持っていけるアイテム数が" + itemGetMaxDiff + "アップ！";
		}
		// This last row is always added.
		lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_RANKUP_LPFILL, FONT_COLOR.NONE, true );
		for( ; lineIndex < NUM_DETAILE_LINE; lineIndex++ )
		{
			lblLblLine[ lineIndex ].text = string.Empty;
		}

		if( !goDetailWindow.activeSelf )
		{
			goDetailWindow.SetActive( true );
			// Positioned at y 34 - 502 = -468 before the slide-in.
			goDetailWindow.transform.SetLocalPosY( 34 - 502 );//表示アニメーションでスライドさせる用
			SetAnimationSlideRight( true, new GameObject[]{ goDetailWindow } );
		}
		CSoundManager.Instance.PlaySE( SE_ID.RANKUP01 );
		// Effect at y 34 - 192 = -158.
		CSingleton<CEffectManager>.Instance.CreateEffectUI( EFFECT_ID.UI_GET_RARE_C_00, new Vector2( 0, 34f - 192f ), false );
		// Remembers the rank so repeat calls are skipped.
		detailWindowRankUpRank = rank;
	}
	
	//--------------------------------------------------
	//詳細ウィンドウ表示
	//--------------------------------------------------
	void SetDetailWindowBonus( int id )
	{
		bool isEpisodeCategoryDay = CGameData.GetFixedAreaData( CGameData.GetActiveAreaID() ).IsEpisodeCategoryDay();
		//------------------------------
		//クエスト情報（左）
		//------------------------------
		int lineIndex = 0;
		// Row 0 uses the same clear text rule as Create's bonus rows.
		if( id == 0 )
		{
			if( CGameData.IsInterceptQuest() || isEpisodeCategoryDay )
			{
				lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_CLEAR, FONT_COLOR.NONE, true );
			}
			else
			{
				lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_QUEST_FIRSTCLEAR, FONT_COLOR.NONE, true );
			}
		}
		else
		{
			// The same offset-by-one sub-condition lookup and message id mapping as in Create.
			CFixedQuestData.SUB_CLEAR_CONDITION subCondition = postQuest.questData.arraySubCondition[ id - 1 ];
			if( subCondition != CFixedQuestData.SUB_CLEAR_CONDITION.NONE )
			{
				int targetNum = postQuest.questData.arraySubConditionTargetNumber[ id - 1 ];
				int messageID = 0;
				if( subCondition < CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_VICTIM_SPECIFIED_CHARACTER )
				{
					messageID = (int)( MSG_ID.SYSTEM_QUEST_SUBQUEST01 + ( subCondition - CFixedQuestData.SUB_CLEAR_CONDITION.DEFEAT_ALL_MONSTER ));
					CMessageManager.SetNumber( targetNum, 0, 0 );
				}
				else if( subCondition < CFixedQuestData.SUB_CLEAR_CONDITION.CHOOSE_ABOVE_ADJUSTLEVEL_N )
				{
					messageID = (int)( MSG_ID.SYSTEM_QUEST_SUBQUEST14 + ( subCondition - CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_VICTIM_SPECIFIED_CHARACTER ));
					CMessageManager.SetCharacter( (byte)targetNum, 0, 0 );
				}
				else
				{
					messageID = (int)( MSG_ID.SYSTEM_QUEST_SUBQUEST16 + ( subCondition - CFixedQuestData.SUB_CLEAR_CONDITION.CHOOSE_ABOVE_ADJUSTLEVEL_N ));
					CMessageManager.SetNumber( targetNum, 0, 0 );
				}
				lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( (MSG_ID)messageID, FONT_COLOR.NONE, true );
			}
		}
		// Each prize amount above zero adds one row, in a fixed order.
		if( postQuest.prizeMoney[ id ] > 0 )
		{
			CMessageManager.SetNumber( postQuest.prizeMoney[ id ], 0, 0 );
			lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_GAMEMONEYGET, FONT_COLOR.NONE, true );
		}
		if( postQuest.prizeGem[ id ] > 0 )
		{
			CMessageManager.SetNumber( postQuest.prizeGem[ id ], 0, 0 );
			lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_VIRTUALMONEYGET, FONT_COLOR.NONE, true );
		}
		if( postQuest.prizeGP[ id ] > 0 )
		{
			CMessageManager.SetNumber( postQuest.prizeGP[ id ], 0, 0 );
			lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOTTERYPOINTGET, FONT_COLOR.NONE, true );
		}
		if( postQuest.prizeGachaTkt[ id ] > 0 )
		{
			CMessageManager.SetNumber( postQuest.prizeGachaTkt[ id ], 0, 0 );
			lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_GACHATICKETGET, FONT_COLOR.NONE, true );
		}
		if( postQuest.prizeLPTkt[ id ] > 0 )
		{
			CMessageManager.SetNumber( postQuest.prizeLPTkt[ id ], 0, 0 );
			lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_LPTICKETGET, FONT_COLOR.NONE, true );
		}
		if( postQuest.prizeQP[ id ] > 0 )
		{
			CMessageManager.SetNumber( postQuest.prizeQP[ id ], 0, 0 );
			lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_QPGET, FONT_COLOR.NONE, true );
		}

		List<CContainerData> prizeItemList = postQuest.arrayPrizeList[ id ];
		// Item prizes are listed until the rows run out.
		for( int i = 0; i < prizeItemList.Count; i++ )
		{
			CContainerData containerData = prizeItemList[ i ];
			Global.Assert( containerData != null );

			CMessageManager.SetItem( containerData.GetItemID(),0,0);
			lblLblLine[ lineIndex++ ].text = CMessageManager.GetMessage( MSG_ID.SYSTEM_ITEMGET, FONT_COLOR.NONE, true );
			if( lineIndex >= NUM_DETAILE_LINE )
			{
				break;
			}
		}

		// Clears leftover rows from any earlier content.
		for( ; lineIndex < NUM_DETAILE_LINE; lineIndex++ )
		{
			lblLblLine[ lineIndex ].text = string.Empty;
		}

		goDetailWindow.SetActive( true );
		// Positioned at y 426 - 1043 = -617 before the slide-in.
		goDetailWindow.transform.SetLocalPosXY( 0, 426 - 1043 );//表示アニメーションでスライドさせる用
		// Restores alpha 1 on every widget, inactive ones included, so the reopened window is
		// fully visible.
		UIWidget[] widgets = goDetailWindow.GetComponentsInChildren<UIWidget>( true );
		foreach( UIWidget widget in widgets )
		{
			widget.alpha = 1.0f;
		}
		SetAnimationSlideRight( true, new GameObject[]{ goDetailWindow } );
	}

	//--------------------------------------------------
	//アイテム取得演出
	//--------------------------------------------------
	void OpenItemGet( int itemID, int costumeID )
	{
		// Only one overlay at a time; further requests are ignored while one is open.
		if( itemGet != null )
		{
			return;
		}

		itemGet = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.ITEM_GET ) as CUIItemGet;
		CUIItemGet.Description description = new CUIItemGet.Description( itemID, costumeID, CUIManager.UI_PARTS_ID.ITEM_GET, -1 );
		itemGet.Create( description );
		// Raises the overlay's widget depth by 140 so it draws above this panel.
		itemGet.AdjustDepthWidget( 140 );
		CUIUtl.ChangeLayerAllChildren( itemGet.uiParts, "UINormal" );
		// A tap closes the overlay only once it reports IsEnd; the mask is hidden when destruction
		// completes.
		itemGet.callbackOnClickFunc = ( userID ) => {
			if( itemGet != null && itemGet.IsEnd() )
			{
				itemGet.callbackDestroyFunc = () => {
					CUIScreenMask.SetActive( false );
				};
				itemGet.DestroyUIParts();
				itemGet = null;
			}
		};

		// Dims everything under the overlay with half-transparent black at depth 99.
		CUIScreenMask.SetActive( true );
		CUIScreenMask.SetDepth( 99 );
		CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
	}
	
	//--------------------------------------------------
	//宝箱アニメーション
	//--------------------------------------------------
	void SetTreasureWindowEnd( int id )
	{

	    CContainerData containerData = null;
		int index = id;
		CPostQuest.CTreasure prizeData = postQuest.treasureList[ index ];
		CTreasure uiData = cTreasure[ index ];

		uiData.goSprTreasure.SetActive( true );
		// Starts the hop for this box.
		animTreasure[ index ].trTreasure = uiData.goSprTreasure.transform;
		
		if( prizeData.category == CGameData.REWARD_CATEGORY.ITEM )
		{
			uiData.goStlItem.SetActive( true );
			uiData.goNum.SetActive( false );

			containerData = prizeData.data;
			Global.Assert( containerData != null );
			CFixedItemData fixedItem = CGameData.GetFixedItemData( containerData.GetItemID() );
			Global.Assert( fixedItem != null );
			// Item rewards show the item picture and hide the digit row.
			CSingleton<CUIItemStlManager>.Instance.SetupTexture( uiData.texStlItem, fixedItem.stillID );

			uiData.goSprEffect.SetActive( fixedItem.extraFlag );
			uiData.goSprEffectB.SetActive( CGameData.IsDerivedItem( containerData.GetItemID() ) );

			//代替アイテムを捨てているかもしれない場合、アイテム表示はしない
			if( !postQuest.itemGetList.Exists( data => data == containerData ) )
			{
				// With containerData nulled, the overlay at the end is not opened.
				containerData = null;
			}
		}
		else
		{
			uiData.goStlItem.SetActive( false );
			uiData.goNum.SetActive( true );
			
			// Digits from the 100000 place down; a prize of 2350 hides the first two and shows 2,
			// 3, 5, 0. A prize of 0 hides them all.
			ulong num = 100000;
			for( int i = 0; i < NUM_TREASURE_NUM; i++ )
			{
				uiData.goSpr[ i ].SetActive( ( prizeData.num >= num ) );
				uiData.sprSpr[ i ].spriteName = "03_font_treasure_num_" + ( ( prizeData.num / num ) % 10 );
				num /= 10;
			}
		}
		
		// Switching to the category icon marks the box as opened for IsOpenTreasureAnimationEnd.
		uiData.sprSprTreasure.spriteName = prizeCategoryToIconName[ (int)prizeData.category ];
		CSingleton<CEffectManager>.Instance.CreateEffectUI( EFFECT_ID.UI_BOX_OPEN_A_00, uiData.goSprTreasure.transform.localPosition, false );
		CSoundManager.Instance.PlaySE( SE_ID.DECIDE );

		// Opens the item-get overlay only for items found in itemGetList.
		if( containerData != null )
		{
			OpenItemGet( containerData.GetItemID(), containerData.GetCostumeID() );
		}
	}
}
