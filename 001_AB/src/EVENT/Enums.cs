using System;

/// <summary>
/// 次シーン
/// </summary>
public enum NEXT_SCENE
{
	/// <summary>
	/// Zero is the default of an unset field, so NONE means no scene change is pending.
	/// </summary>
	NONE,

	MAIN_MENU,			// メインメニュー
	MAP,				// フィールドマップ
	QUEST,				// クエスト
	RESULT,				// リザルト
	PARTY,				// パーティ
	MIX,				// 錬成
	GACHA,				// ガチャ
	SHOP,				// ショップ
	FRIEND,				// フレンド
	TOWN,				// 街
	LOGIN_BONUS,		// ログインボーナス
}

public enum SELECTED_BUTTON
{
	/// <summary>
	/// OK, YES and BTN0 share 0, and NO and BTN1 share 1, so a switch over this enum can hold only
	/// one label per value and ToString may return either alias.
	/// </summary>
	OK = 0,			// OKボタン(Yesボタン)
	YES = 0,		// Yesボタン
	NO = 1,			// Noボタン
	BTN0 = 0,			// ボタン0
	BTN1 = 1,			// ボタン1
	BTN2 = 2,			// ボタン2

	/// <summary>
	/// INVALID is -1 so it sits below every real button index.
	/// </summary>
	INVALID = -1,	// 無効値
}

public enum SE_ID
{
	/// <summary>
	/// Members are numbered by position, and the trailing markers such as //34 record those values;
	/// inserting a member shifts every later sound, so add new ones just before NUM.
	/// </summary>
	CLICK01,
	DECIDE,
	CANCEL01,
	CURSOR01,
	DISABLE01,

	WINDOW_OPEN01,
	WINDOW_CLOSE01,
	ALERT01,
	GET_SOMETHING01,
	EPISODE_POPUP01,

	PANEL_POPUP01,
	RANKUP01,
	ATTACKSKILL_001,
	ATTACKSKILL_002,
	ATTACKSKILL_003,

	ATTACKSKILL_004,
	ATTACKSKILL_005,
	ATTACKSKILL_006,
	ATTACKSKILL_007,
	ATTACKSKILL_008,

	ATTACKSKILL_009,
	ATTACKSKILL_010,
	ATTACKSKILL_011,
	ACCESKILL_001,
	ACCESKILL_002,

	ACCESKILL_003,
	ACCESKILL_004,
	ACCESKILL_005,
	ACCESKILL_006,
	ACCESKILL_007,

	ACCESKILL_008,
	ACCESKILL_009,
	ACCESKILL_010,
	ACCESKILL_011,
	AURA01,	//34

	AURA02,
	AURA03,
	AURA04,
	AURA05,
	AURA06,

	AURA07,
	HIT01,
	HIT02,
	HIT03,
	HIT04,

	HIT05,
	CUT01,
	CUT02,
	CUT03,
	CUT04,

	SASU01,
	SASU02,
	GUN01,
	GUN02,
	SHOT01,

	SHOT02,
	SHOT03,
	SHOT04,
	METALHIT01,
	METALHIT02,

	POKO01,
	BAKUHA01,
	BAKUHA02,
	BAKUHA03, 
	BAKUHA04, //64

	BEAM01,
	BEAM02,
	BEAM03,
	BEAM04,
	BEAM05,//69

	PUNI01,
	ZUSHIN01,
	ZUSHIN02,
	FIRE01,
	FIRE02,//74

	WATER01,
	WATER02,
	WATER03,
	WIND01,

	SPARK01,
	SPARK02,
	SPARK03,
	SPARK04,
	SPARK05,//83

	THUNDER01,
	THUNDER02,
	EARTH01,

	ICE01,
	ICE02,
	ICE03,
	ICE04,

	MISS01,
	GUARD01,
	KAIFUKU01,
	KAIFUKU02,//94

	KAIFUKU03,
	KAIFUKU04,

	MIX01,	
	MIX02,
	MIX03,
	MIX04,
	NIERU01,

	PAGE01,
	BUY01,
	RAREGET01,
	RAREGET02,

	GACHA01,
	QUEST_CARD01,
	QUEST_TURN_CHANGE01,
	QUEST_COLL_GET01,
	QUEST_ITEM_GET01,

	QUEST_BOX_GET01,
	QUEST_SKILL_CHARGE01,
	QUEST_MP_CHARGE01,
	QUEST_PLUS_GET01,
	QUEST_MINUS_GET01,

	QUEST_MOVE01,
	QUEST_MONSTER_KILL01,
	QUEST_BOSS_KILL01,
	QUEST_BOSS_START01,

	QUEST_POISON01,
	QUEST_SLEEP01,
	QUEST_SLOW01,
	KAITAKU01,
	KAITAKU02,

	KAITAKU03, //125
	KAITAKU04,
	KAITAKU05,
	KAITAKU06,
	KAITAKU07,

	KAITAKU08,
	KAITAKU09,
	KAITAKU10,
	QUEST_MONSTER_APPEAR,
	MESSAGE,

	EXP_BAR,
	SLIDE_IN,
	CRITICAL,
	MIX_KIRA01,
	DOWN,

	APPEAR,
	DRAW_EFFECT,
	SASU03,
	GACHA02,


	/// <summary>
	/// NUM equals the member count only while it stays last, so arrays sized by it keep one slot
	/// per sound.
	/// </summary>
	NUM		// 総数
}

public enum SE_PLAY_TYPE
{
	/// <summary>
	/// NOT_SAME skips the request while the same sound is still playing.
	/// </summary>
	NOT_SAME,				// 同一SEが鳴っていない場合のみ再生
    /// <summary>
    /// SAME stacks a new playback on the running one, so repeated calls get louder.
    /// </summary>
    SAME,					// 同一SEを上書きして再生（同じSEを何度も鳴らすと音量が上がります）
    REPLAY,					// 再生中であれば先頭に戻して再生

    NUM						// 総数
}

/// <summary>
/// 固定施設描画情報構造体
/// </summary>
[Serializable]
public struct SFixedFacilityAppearanceData
{
	/// <summary>
	/// サイズ（X）
	/// </summary>
	public int sizeX;

	/// <summary>
	/// サイズ（Z）
	/// </summary>
	public int sizeZ;

	/// <summary>
	/// サイズ（Y）
	/// </summary>
	public int sizeY;

	/// <summary>
	/// モデルID
	/// テクスチャIDも兼ねます。
	/// </summary>
	public int modelID;

	/// <summary>
	/// Texture rectangle fields stored as whole numbers beside modelID, which also serves as the
	/// texture ID.
	/// </summary>
	public int textureU;
	public int textureV;
	public int textureW;
	public int textureH;
}

public enum SKILL_CARD_TEXTURE
{
	FIGURE_COLOR,		//人物カラー
	FIGURE_ALPHA,		//人物アルファ
	FULL,				//全体

	NUM
}

/// <summary>
/// ソートオプション
/// </summary>
public enum SORT_OPT {
	NONE,

	DEFAULT,
}

/// <summary>
/// 固定モンスタードロップアイテム情報
/// </summary>
[System.Serializable]
public struct SFixedMonsterDropItemData
{
	/// <summary>
	/// 対象アイテムID
	/// </summary>
	public short itemID;

	/// <summary>
	/// 対象アイテムのレベル
	/// </summary>
	public short level;
}

/// <summary>
/// 固定特性効果情報
/// </summary>
[Serializable]
public struct SFixedPropertyEffectData {
	/// <summary>
	/// 特性効果カテゴリ
	/// </summary>
	public CFixedPropertyData.PROPERTY_CATEGORY category;

	/// <summary>
	/// パラメータ1
	/// </summary>
	public int param1;

	/// <summary>
	/// パラメータ2
	/// </summary>
	public int param2;

	/// <summary>
	/// パラメータ3
	/// </summary>
	public int param3;
}

/// <summary>
/// 固定クエスト初期モンスターデータ
/// </summary>
[Serializable]
public struct SFixedQuestInitialMonsterData {
	/// <summary>
	/// モンスターID
	/// </summary>
	public short id;

	/// <summary>
	/// レベル
	/// </summary>
	public short level;

	/// <summary>
	/// 向き
	/// -1:サイコロで決める
	/// </summary>
	public sbyte direction;

	/// <summary>
	/// 位置
	/// </summary>
	public SVectorI2 location;
}

public enum URL
{
	/// <summary>
	/// Values follow declaration order, so reordering changes which page each index opens.
	/// </summary>
	NEWS,				// お知らせURL
	TERM_OF_SERVICE,	// 利用規約URL
	CREDIT,				// クレジットURL
	MANUAL,				// 最初にを見るURL
	LOT_DETAIL,			// 取引表記

	ACT_ON_SETTLEMENT,	// 特商法

	CLICK6,				// いつもブラウザでアクセスしています

	
}

// UniWebView接続画面の表示モード
public enum UniWebViewOrientation
{
	Portrait,
	LandScape,
}

/// <summary>
/// ボイスID
/// </summary>
public enum VOICE_ID {
	/// <summary>
	/// Each character owns a block at a multiple of 10000 and lines count up from it; GIO_03 is
	/// 50000 + 3 = 50003.
	/// </summary>
	RESIDENT_00		= 0,
	RESIDENT_01,
	RESIDENT_02,
	RESIDENT_03,
	RESIDENT_04,
	RESIDENT_05,
	RESIDENT_06,
	RESIDENT_07,
	RESIDENT_08,
	RESIDENT_09,
	RESIDENT_10,
	RESIDENT_11,
	RESIDENT_12,
	RESIDENT_13,
	RESIDENT_14,
	RESIDENT_15,
	RESIDENT_16,
	RESIDENT_17,
	RESIDENT_18,
	RESIDENT_19,
	RESIDENT_20,
	RESIDENT_21,
	RESIDENT_22,
	RESIDENT_23,
	RESIDENT_24,
	RESIDENT_25,
	RESIDENT_26,
	RESIDENT_27,
	RESIDENT_28,
	/// <summary>
	/// RESIDENT_NUM is 29 because it follows RESIDENT_28 in sequence.
	/// </summary>
	RESIDENT_NUM	= 29,
	RORONA_00		= 10000,
	RORONA_01,
	RORONA_02,
	RORONA_03,
	RORONA_04,
	RORONA_05,
	RORONA_06,
	RORONA_07,
	RORONA_08,
	RORONA_09,
	RORONA_10,
	RORONA_11,
	RORONA_12,
	RORONA_13,
	RORONA_14,
	RORONA_15,
	/// <summary>
	/// Every later _NUM member is a line count of 16, not an ID, and numerically equals
	/// RESIDENT_16, so converting 16 back to a name is ambiguous.
	/// </summary>
	RORONA_NUM	= 16,
	/// <summary>
	/// The explicit base is needed after each _NUM, otherwise numbering would continue from 17.
	/// </summary>
	STEREKE_00		= 20000,
	STEREKE_01,
	STEREKE_02,
	STEREKE_03,
	STEREKE_04,
	STEREKE_05,
	STEREKE_06,
	STEREKE_07,
	STEREKE_08,
	STEREKE_09,
	STEREKE_10,
	STEREKE_11,
	STEREKE_12,
	STEREKE_13,
	STEREKE_14,
	STEREKE_15,
	STEREKE_NUM	= 16,
	CUDERIA_00		= 30000,
	CUDERIA_01,
	CUDERIA_02,
	CUDERIA_03,
	CUDERIA_04,
	CUDERIA_05,
	CUDERIA_06,
	CUDERIA_07,
	CUDERIA_08,
	CUDERIA_09,
	CUDERIA_10,
	CUDERIA_11,
	CUDERIA_12,
	CUDERIA_13,
	CUDERIA_14,
	CUDERIA_15,
	CUDERIA_NUM	= 16,
	YKSEL_00		= 40000,
	YKSEL_01,
	YKSEL_02,
	YKSEL_03,
	YKSEL_04,
	YKSEL_05,
	YKSEL_06,
	YKSEL_07,
	YKSEL_08,
	YKSEL_09,
	YKSEL_10,
	YKSEL_11,
	YKSEL_12,
	YKSEL_13,
	YKSEL_14,
	YKSEL_15,
	YKSEL_NUM	= 16,
	GIO_00		= 50000,
	GIO_01,
	GIO_02,
	GIO_03,
	GIO_04,
	GIO_05,
	GIO_06,
	GIO_07,
	GIO_08,
	GIO_09,
	GIO_10,
	GIO_11,
	GIO_12,
	GIO_13,
	GIO_14,
	GIO_15,
	GIO_NUM	= 16,
	TANTORIS_00		= 60000,
	TANTORIS_01,
	TANTORIS_02,
	TANTORIS_03,
	TANTORIS_04,
	TANTORIS_05,
	TANTORIS_06,
	TANTORIS_07,
	TANTORIS_08,
	TANTORIS_09,
	TANTORIS_10,
	TANTORIS_11,
	TANTORIS_12,
	TANTORIS_13,
	TANTORIS_14,
	TANTORIS_15,
	TANTORIS_NUM	= 16,
	LIONELA_00		= 70000,
	LIONELA_01,
	LIONELA_02,
	LIONELA_03,
	LIONELA_04,
	LIONELA_05,
	LIONELA_06,
	LIONELA_07,
	LIONELA_08,
	LIONELA_09,
	LIONELA_10,
	LIONELA_11,
	LIONELA_12,
	LIONELA_13,
	LIONELA_14,
	LIONELA_15,
	LIONELA_NUM	= 16,
	TOTORI_00		= 80000,
	TOTORI_01,
	TOTORI_02,
	TOTORI_03,
	TOTORI_04,
	TOTORI_05,
	TOTORI_06,
	TOTORI_07,
	TOTORI_08,
	TOTORI_09,
	TOTORI_10,
	TOTORI_11,
	TOTORI_12,
	TOTORI_13,
	TOTORI_14,
	TOTORI_15,
	TOTORI_NUM	= 16,
	MERURU_00		= 90000,
	MERURU_01,
	MERURU_02,
	MERURU_03,
	MERURU_04,
	MERURU_05,
	MERURU_06,
	MERURU_07,
	MERURU_08,
	MERURU_09,
	MERURU_10,
	MERURU_11,
	MERURU_12,
	MERURU_13,
	MERURU_14,
	MERURU_15,
	MERURU_NUM	= 16,
	ESTIY_00		= 100000,
	ESTIY_01,
	ESTIY_02,
	ESTIY_03,
	ESTIY_04,
	ESTIY_05,
	ESTIY_06,
	ESTIY_07,
	ESTIY_08,
	ESTIY_09,
	ESTIY_10,
	ESTIY_11,
	ESTIY_12,
	ESTIY_13,
	ESTIY_14,
	ESTIY_15,
	ESTIY_NUM		= 16,
	ASTRID_00	= 110000,
	ASTRID_01,
	ASTRID_02,
	ASTRID_03,
	ASTRID_04,
	ASTRID_05,
	ASTRID_06,
	ASTRID_07,
	ASTRID_08,
	ASTRID_09,
	ASTRID_10,
	ASTRID_11,
	ASTRID_12,
	ASTRID_13,
	ASTRID_14,
	ASTRID_15,
	ASTRID_NUM		= 16,
	/// <summary>
	/// Base values jump from 110000 to 250000, so do not assume the blocks are contiguous.
	/// </summary>
	AYESHA_00	= 250000,
	AYESHA_01,
	AYESHA_02,
	AYESHA_03,
	AYESHA_04,
	AYESHA_05,
	AYESHA_06,
	AYESHA_07,
	AYESHA_08,
	AYESHA_09,
	AYESHA_10,
	AYESHA_11,
	AYESHA_12,
	AYESHA_13,
	AYESHA_14,
	AYESHA_15,
	AYESHA_NUM		= 16,
	SOPHIE_00	= 260000,
	SOPHIE_01,
	SOPHIE_02,
	SOPHIE_03,
	SOPHIE_04,
	SOPHIE_05,
	SOPHIE_06,
	SOPHIE_07,
	SOPHIE_08,
	SOPHIE_09,
	SOPHIE_10,
	SOPHIE_11,
	SOPHIE_12,
	SOPHIE_13,
	SOPHIE_14,
	SOPHIE_15,
	SOPHIE_NUM		= 16,
	PLACHTA_00	= 270000,
	PLACHTA_01,
	PLACHTA_02,
	PLACHTA_03,
	PLACHTA_04,
	PLACHTA_05,
	PLACHTA_06,
	PLACHTA_07,
	PLACHTA_08,
	PLACHTA_09,
	PLACHTA_10,
	PLACHTA_11,
	PLACHTA_12,
	PLACHTA_13,
	PLACHTA_14,
	PLACHTA_15,
	PLACHTA_NUM		= 16,
}

/// <summary>
/// 音量
/// </summary>
public enum VOLUME {
	/// <summary>
	/// MUTE and LV_0 are the same value, 0.
	/// </summary>
	MUTE	= 0,		// 消音
	LV_0	= 0,		// 音量レベル0
	LV_1,				// 音量レベル1
	LV_2,				// 音量レベル2
	LV_3,				// 音量レベル3
	LV_4,				// 音量レベル4
	LV_5,				// 音量レベル5
	LV_6,				// 音量レベル6
	LV_7,				// 音量レベル7
	LV_8,				// 音量レベル8
	LV_9,				// 音量レベル9
	LV_10,				// 音量レベル10
	/// <summary>
	/// MAX aliases LV_10; NUM is 11 because levels 0 through 10 are all valid steps.
	/// </summary>
	MAX		= 10,		// 音量最大値
	NUM		= 11,		// 総数

}

namespace EVENT {
	/// <summary>
	/// 背景ID
	/// </summary>
	public enum BG_ID {
		/// <summary>
		/// Suffix numbers match values from here on: EVENT_BG_26 is 26, and FIELD_LAKE lands on 55
		/// by position.
		/// </summary>
		NONE	= 0,		// 背景無し

		BALCK,				// 黒
		WHITE,				// 白

		EARLAND_ALL,		// 時間帯フリーの街中
		EARLAND_TOWN_DAY,	// 時間帯フリーの街中
		EARLAND_TOWN_NIGHT,	// 時間帯フリーの街中（夜）
		EARLAND_GATE,		// エアルンド城門
		EARLAND_FESTIVAL,	// エアルンドフェスタ
		EARLAND_ARENA,		// エアルンド闘技場

		ATELIER_IN,			// アトリエ内
		ATELIER_OUT,		// アトリエ外
		CASTLE_IN,			// エアルンド城内
		CASTLE_FLONT_DESK,	// エアルンド城 受付

		RORONA_HOME,		// ロロナの家

		SHOP_HAGE,			// ショップ
		SHOP_IKU,			// ショップ
		SHOP_THIFA,			// ショップ
		SHOP_PAME,			// ショップ

		FIELD_ALL,			// 時間帯フリーのフィールド
		FIELD_HIGHWAY,		// 高速道路
		FIELD_WOOD,			// 深緑の森
		FIELD_HIGHLAND,		// 静寂の高原
		FIELD_CATACOMBE,	// 地下墓所
		FIELD_METROPOLIS,	// 工業都市
		FIELD_NIGHTAREA,	// 夜の国
		FIELD_SECRETBASE,	// 秘密基地

		/// <summary>
		/// Inserting a member above this point would shift every numbered background and break the
		/// name-to-value match.
		/// </summary>
		EVENT_BG_26,
		EVENT_BG_27,
		EVENT_BG_28,
		EVENT_BG_29,
		EVENT_BG_30,
		EVENT_BG_31,
		EVENT_BG_32,
		EVENT_BG_33,
		EVENT_BG_34,
		EVENT_BG_35,
		EVENT_BG_36,
		EVENT_BG_37,
		EVENT_BG_38,
		EVENT_BG_39,
		EVENT_BG_40,
		EVENT_BG_41,
		EVENT_BG_42,
		EVENT_BG_43,
		EVENT_BG_44,
		EVENT_BG_45,
		EVENT_BG_46,
		EVENT_BG_47,
		EVENT_BG_48,
		EVENT_BG_49,
		EVENT_BG_50,
		EVENT_BG_51,
		EVENT_BG_52,
		EVENT_BG_53,
		EVENT_BG_54,
		FIELD_LAKE,
		FIELD_ORUTOGA,
		FIELD_MAKINA,
		EVENT_BG_58,
		GATE_EVENING,
		ARLS_GATE,
		EVENT_BG_61,
		EVENT_BG_62,
		EVENT_BG_63,
		EVENT_BG_64,
		EVENT_BG_65,
		EVENT_BG_66, 
		EVENT_BG_67, 
		EVENT_BG_68, 
		EVENT_BG_69, 
		EVENT_BG_70,

		NUM						// 総数
	}
	
	/// <summary>
	/// ブランチ タイプ
	/// </summary>
	public enum BRANCH_TYPE {
		/// <summary>
		/// PARTY_IN and PARTY_OUT continue at 2 and 3.
		/// </summary>
		FELLOW			= 0,	// 合流しているか
		NOT_FELLOW				// 合流していないか
        , PARTY_IN              // 【パーティの中で】選ばれたら
        , PARTY_OUT              // 【パーティの外で】選ばれたら
	};
	
	/// <summary>
	/// ブッチ表示
	/// </summary>
	public enum BUC_DISP {
		/// <summary>
		/// INVALID is -1, outside the counted range; NUM counts from NONE and leaves INVALID out.
		/// </summary>
		INVALID		= -1,		// 無効
		
		NONE		= 0,		// BUC表示無し

		// L C R
		L,					// 左
		C,						// 中央
		R,					// 右
		
		// フェードインしながらLCR
		SLIDE_IN_L,				// 左
		SLIDE_IN_C,				// 中央
		SLIDE_IN_R,				// 右
		
		// フェードアウトしながらLCR
		SLIDE_OUT_L,			// 左
		SLIDE_OUT_C,			// 中央
		SLIDE_OUT_R,			// 右
		SLIDE_OUT_ALL,			// 全部の立ち絵
		
		// 手前 LCR
		LF,						// 左
		CF,						// 中央
		RF,						// 右
		
		// フェードインしながら 手前 LCR
		SLIDE_IN_LF,			// 左
		SLIDE_IN_CF,			// 中央
		SLIDE_IN_RF,			// 右
		
		// フェードアウトしながら 手前 LCR
		SLIDE_OUT_LF,			// 左
		SLIDE_OUT_CF,			// 中央
		SLIDE_OUT_RF,			// 右
		SLIDE_OUT_ALLF,			// 全部の立ち絵
		
		NUM						// カウント数
	}
	
	/// <summary>
	/// ブッチ位置
	/// </summary>
	public enum BUC_POS {
		/// <summary>
		/// Values 0 to 2 fit as indices into an array sized by NUM.
		/// </summary>
		L	= 0,					// 左
		C,							// 中央
		R,							// 右
		NUM							// カウント数
	}
	
	/// <summary>
	/// キャラクター ID
	/// </summary>
	public enum CHARACTER_ID {
		NONE	= 0,		// 立ち絵無し
		
		// ホムの会話
		HOM_MALE	= 9,	// ホム(男)
		/// <summary>
		/// HOM_FEMALE takes 10 by following HOM_MALE.
		/// </summary>
		HOM_FEMALE,			// ホム(女)

		// キャラ数（キャラがすべて出そろっている前提の数）
		BUC_NUM		= 22,	// カウント数（立ち絵の人数）

		// ID 全ての数
		BUC_ID_NUM	= 23,	// ID 全ての数

		// コンバート数（セーブデータ保管用）
		CONVERT_NUM	= 154,

		NUM	= 66,		// カウント数
	}
	
	/// <summary>
	/// 条件判定ID
	/// </summary>
	public enum CHECK_ID {
		NONE	= 0,			// 無効
		
		/// <summary>
		/// Values are positional and follow declaration order, so add new conditions just before
		/// NUM.
		/// </summary>
		QUEST_EQ,				// クエスト キー一致
		QUEST_LOCKED,			// クエスト 未クリア
		QUEST_UNLOCKED,			// クエスト クリア済み

		QUEST_UNCLEARED,		// クエスト おおまかに未クリア
		QUEST_CLEARED,			// クエスト おおまかにクリア

		AREA_EQ,				// 移動先エリア一致
		MAP_EQ,					// 移動先マップ一致
		GRID_EQ,				// 移動先グリッド一致

		FLAG_OFF,				// フラグ 0
		FLAG_ON,				// フラグ 1

		PLAYER_RANK_MT,			// 冒険者ランク以上
		PLAYER_RANK_LT,			// 冒険者ランク未満
		PLAYER_RANK_EQ,			// 冒険者ランク一致

		WORK_MT,				// ワーク以上
		WORK_LT,				// ワーク未満
		WORK_EQ,				// ワーク一致

		ITEM_HAVE_MT,			// アイテムを持っている(以上)
		ITEM_HAVE_LT,			// アイテムを持っていない(未満)
		ITEM_HAVE_EQ,			// アイテムを持っている(一致)


		CHARA_PARTY_IN,			// キャラがパーティにいる
		CHARA_PARTY_NOT_IN,		// キャラがパーティにいない

		CHALLENGE_CLEAR_NUM_MT,	// チャレンジクエストクリアレベル(以上)
		CHALLENGE_CLEAR_NUM_LT,	// チャレンジクエストクリアレベル(未満)
		
		CHALLENGE_CLEAR_NUM_EQ,	// チャレンジクエストクリアレベル(==)

		SPECIES_ITEM_HAVE_MT,	// 指定したGroupIdのItemの所持生産物数

		CAMPAIGN_BANNER_EXIST,		// 期間限定バナー存在数
		HUNT_REQUEST_BANNER_EXIST,	// HR討伐依頼バナー存在数

		NUM						// 総数
	}
	
	/// <summary>
	/// 左右反転フラグ
	/// </summary>
	public enum FLIP_TYPE {
		OFF	= 0,		// 左右反転しない
		ON,				// 左右反転する
		/// <summary>
		/// NOT leaves the current flip state unchanged rather than clearing it.
		/// </summary>
		NOT				// 何もしない
	}

	/// <summary>
	/// ギャラリー種別
	/// </summary>
	public enum GALLERY_TYPE : byte {
		/// <summary>
		/// The byte base limits values to 0 through 255.
		/// </summary>
		NONE	= 0,		// なし
		MAIN,				// メイン
		CHARACTER,			// キャラクター
		MANAGE,				// マネージメント
		NUM					// カウント数
	}

}
