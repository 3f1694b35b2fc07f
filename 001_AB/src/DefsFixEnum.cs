/// <summary>
/// Holds the game's fixed numeric codes. Where members take no explicit value, each one's code is
/// its position in its list, so inserting, removing or reordering a member renumbers every later
/// one.
/// </summary>
public class DefsFixEnum
{
	/* 以下 自動出力コード */
#region DEFS_FIX_ENUM

	public enum E_FIX_DEFS_ADJUST_PARAM_ID
	{
		NONE,						// なし 						0
		BASKET0_UNLOCK_RANK,				// 通常の壷1解放ランク				1
		BASKET1_UNLOCK_RANK,				// 通常の壷2解放ランク 				2
		BASKET2_UNLOCK_RANK,				// 通常の壷3解放ランク 				3
		BASKET3_UNLOCK_RANK,				// 通常の壷4解放ランク 				4
		BASKET4_UNLOCK_RANK,				// 通常の壷5解放ランク 				5
		MAX_PLAYER_RANK,				// プレイヤーの最大ランク 			6
		MAX_PLAYER_EXP,					// キャラクターの最大Exp 			7
		TUTORIAL_COUNT_END,				// チュートリアル回数の終端 			8
		MIX_NUMMAX,					// 合成個数の最大値 				9
		DEFAULT_POT_NUM,				// 通常の壷の初期使用可能数 			10
		EXP_INCREMENT,					// キャラクターの(1-Lv)経験値 			11
		MAX_FRIEND_CAPACITY_ADD,			// フレンド最大数 				12
		GACHA_POINT_GET,				// ポイントゲット				13
		GACHA_POINT_GET_FRIEND,				// ポイントゲット(フレンドから)		14
		DEFAULT_CONTAINER_CAPACITY,			// 道具入れの初期値				15
		MAX_CONTAINER_CAPACITY,				// 道具入れの最大値				16
		LP_RECOVER_TIME,				// LP回復時間					17
		LP_RECOVER_VALUE,				// LP回復最大量					18
		FRIEND_LOGIN_LIMIT_TIME,			// フレンド最終ログインの閾値時間		19

		// ここからパラメータは、Excelシート「game_parameter」の設計時からの定義には未存在のものです。

		SPECIES_SPECIAL_ATTACK_PARAM,			// 種族特効パラメータ				20
		CRITICAL_ATTACK_PARAM,				// クリティカルパラメータ			21
		ATTRIBUTE_PARAM,				// 属性剣属性剣					22
		POISON_ATTACK_PARAM,				// 流血継続回数					23
		DAILYQUEST_LEVEL1,				// 日替わりクエスト難易度１			24
		DAILYQUEST_LEVEL2,				// 日替わりクエスト難易度２			25
		DAILYQUEST_LEVEL3,				// 日替わりクエスト難易度３			26
		DAILYQUEST_LEVEL4,				// 日替わりクエスト難易度４			27
		FRIEND_SSS_UNLOCK,				// フレンドSSSランク出現条件どれかに適応	28
		DELIVER_COOL_TIME,				// 討伐クエストのクリアしたのち制限時間	29
		CUSTOMER_MAX_NUM,				// お客様の数：配送センター			30
		POWERUP_REQUIRED_MONEY,				// 強化に必要なお金				31
		POWERUP_GAINED_EXP,				// 強化時に獲得する経験値			32
		SELL_PRICE,					// 売却価格					33
		DELIVER_REWARD_QUALITY_BONUS,			// 配送報酬品質ボーナス				34
		COSTUME_INHERITANCE_ITEM_ID,			// 装備継承時に消費する所シャリングアイテム	35
		DELIVER_FRIENDSHIP_PLUS,			// 配送クリア時の配送品＋絆上昇値		36
		DELIVER_FRIENDSHIP_QUALITY_BONUS,		// 配送品質合算により発生する絆の上昇値		37
		DELIVER_FRIENDSHIP_PROPERTY_BONUS,		// 配送品属性合算により発生する絆の上昇値	38
		DELIVER_GOOD_QUALITY,				// 中品質の境目の値				39
		DELIVER_VERYGOOD_QUALITY,			// 高品質の境目の値				40
		ASSIST_GP_FRIEND,				// 協力バトル終了時の貢献ポイント加算値		41
		ASSIST_GP_NOTFRIEND,				// フレンド以外に協力してもらったときのペナルティ	42
		LOGIN_BONUS_TERM,				// 	ログインボーナスの周期					43
		REQUEST_SUPPORT_LIFETIME,			// 	ヘルプリクエスト生存時間					44
		FRIEND_LVGAP_UPPER,				// 自分のランクから相手のランクの差の上限		45
		FRIEND_LVGAP_UNDER,				// 自分のランクから相手のランクの差の下限		46
		MIXPOT_MAX,					// 装備調合台の最大数				47
		GAME_MONEY_MAX,					// 最大所持ローニャ					48
		VIRTUAL_MONEY_MAX,				// 最大所持ブルベリー				49
		GACHA_POINT_MAX,				// 最大所持ポイント				50
		GACHA_DAILY_MAX,				// 無料ガチャ一日の限界回数			51
		STORAGE_MAX,					// 保管庫に保管できる最大数			52
		PLAYER_HEIGHT,					// プレイヤーの身長				53
		STRONG_PROPERTY_DAMEGE,				// 有利属性補正					54
		WEAK_PROPERTY_DAMEGE,				// 不利属性補正					55

		EX_HIGHTREASUREBOXGETNUM,			//	ネームドクエストのSSS報酬宝箱を入手できる回数	56
		EX_REWARDMONEY,					//	ネームドクエストクリアすると確定でもらえるローニャの量	57
		EX_REWARDRANKPOINT,				//	ネームドクエストクリアで確定で貰える達成ポイント	58
		EX_MONEYGETSETTING,				//	宝箱を開けたときの金額決定のための定数（固定値）	59
		EX_QUESTLEVEL,					//	ネームドクエストにかかわるクエストレベル	60
		EX_REQUIRELP,					//	ネームドクエストでかかるLP量			61

		CHARACTERISTIC_ESTI_START_MP1,			// 性格エステ有無によって発生する拠点MP計算値1	62
		CHARACTERISTIC_ESTI_START_MP2,			// 性格エステ有無によって発生する拠点MP計算値2	63
		CHARACTERISTIC_ESTI_START_MP3,			// 性格エステ有無によって発生する拠点MP計算値3	64
		CHARACTERISTIC_ESTI_START_MP4,			// 性格エステ有無によって発生する拠点MP計算値4	65
		CHARACTERISTIC_ESTI_START_MP5,			// 性格エステ有無によって発生する拠点MP計算値5	66
		RANDFLAG_ADD_TURN_NUM,				// この数値以下の攻撃ターンからランダムでクリア	67
		POT_TIME,					// 壷を使用する時の時間制限値			68
		SOLRIDOR_WORK,					// 使用した壷による効果量		69

		FRIENDSHIP_MAX_PARAM,				// 絆最大値						70

		LP_DECREMENT,					//	現在のLPを減少させるアイテムの減少値		71
		COMPANIONSHIP_CAMPAIGN_TERM,			//	絆配送キャンペーン期間				72
		COMPANIONSHIP_CAMPAIGN_MAX,			//	絆キャンペーンの開催可能絶対不変の最大値	73
		COMPANIONSHIP_CAMPAIGN_RATIO,			//	絆キャンペーンの倍率				74
		STRONG_SPECIES_NORMAL_DAMAGE,			//	普通攻撃有利種族橋のダメージ倍率		75
		WEAK_SPECIES_NORMAL_DAMAGE,			//	普通攻撃不利種族橋のダメージ倍率		76
		STRONG_SPECIES_SKILL_DAMAGE,			//	スキル攻撃有利種族橋のダメージ倍率		77
		WEAK_SPECIES_SKILL_DAMAGE,			//	スキル攻撃不利種族橋のダメージ倍率		78
		STRONG_SPECIES_RECEIVE_DAMAGE,			//	被ダメージ計算時の有利種族ダメージ倍率		79
		WEAK_SPECIES_RECEIVE_DAMAGE,			//	被ダメージ計算時の不利種族ダメージ倍率		80

		SURVIVE_BONUS_PARAM,				//	サバイブクエストでのクリア時の倍率		81

		// ハンティングリクエスト関係
		HUNT_REQUEST_END_TIME,				// 運送終了時間					82
		// 拠点素材Lv上限解放関係
		LVMAX_UP_NUM,					// 壷作りLV100突破素材合成で達成するNNNパッド素材個数		83
		LVMAX_UP_PARAM,					// 壷作りLV100突破素材合成で達成する基本LV上限値上昇分		84
		LVMAX_UP_MONEY,					// 壷作りLV100突破素材合成で達成する基本LV上限値上昇分に対して払うローニャ	85
		// 種族ごとの開放フラグ関係
		SPECIES_FLAG,					// 地域名に種族効果を適用するか否か			86
		SKILL_PASSER_FLAG,				// 秘書スキルを適用するか否か				87
		LVMAX_POWERUP_FLAG,				// レベル上限解放パワーアップを適用するか否か		88
		FRIENDS_ACHIEVEMENT_FLAG,			// 超！なかよしコレ○ョンを適用するか否か		89
		// パーティビュー内のメモリのフラグ
		HUNT_REQUEST_RANKING_BUTTON_FLAG,		// ハンティングリクエストランキングボタンフラグ		90
		// ハンティングランキング引継ぎ
		HUNT_REQUEST_RANKING_FLAG,			// ハンティングランキングフラグ				91
		HUNT_REQUEST_RANKING_OPEN_DAY,			// ハンティングランキングが表示される最初の日付		92
		HUNT_REQUEST_RANKING_REWARD_FLAG,		// ハンティングランキングフラグ				93
		HUNT_REQUEST_RANKINGU_LOW_LIMIT,		// ハンティングランキングが表示開始される閾値		94
		// ハンティングリクエストの調整
		HUNT_REQUEST_SPECIES_BONUS,			// 同じ種族のクエストを引き当てる確率			95
		HUNT_REQUEST_RESULT_START_TIME,			// ハンティングリクエスト終了時間			96
		HUNT_REQUEST_POINT_REWARD_FLAG,			// ハンティングリクエストポンイント報酬フラグ		97
		SORTFILTER_FLAG,				// ソートフィルター機能を適用するか否か			98
		//MAINQUESTフラグ
		HUNT_REQUEST_HISTORY_BUTTON_FLAG,		// ハンティングリクエスト解決済み一覧表示ボタンフラグ		99
		LATEST_MAIN_QUEST_ID,				// MAINQUESTの最新クエストID			100
		//配合壷ガチャのランク
		GACHA_BARREL02_RANK,				// 配合壷ガチャランク0の待機クエストIDN		101
		GACHA_BARREL03_RANK,				// 配合壷ガチャランク1の待機クエストIDN		102
		GACHA_BARREL04_RANK,				// 配合壷ガチャランク2の待機クエストIDN		103
		GACHA_BARREL05_RANK,				// 配合壷ガチャランク3の待機クエストIDN		104
		LATEST_HUNT_REQUEST_ID,				// ハンティングの最新クエストID			105
		// 即時PLAYERSTATUS用
		ADJUST_MONSTER_IMMEDIATE_POP,			// 即時配置するだけの前処理				106
		// ダメージ倍率
		STRONG_SPECIES_NORMAL_DEFENCE,			//	被ダメージ計算時の有利種族ダメージ倍率		107
		STRONG_SPECIES_SKILL_DEFENCE,			//	被ダメージ計算時の有利種族ダメージ倍率		108
		// ハンティングポイント
		HUNT_REQUEST_POINT_MAGNIFICATION,		// むずかしさによる倍率				109
		// ハンティングリクエストのキャラクランク別難易度レンジ
		HUNT_REQUEST_CHARA_CUP_START_TO_END,		// スタートからエンドまでの秒数			110
		//覚醒武器取得獲得対象範囲調整値
		AWAKEWEAPON_RANGE,				// 取得対象対象となるランク+　の範囲の調整値		111
		//覚醒武器取得獲得攻撃力調整値
		AWAKEWEAPON_ATTACK,				// 取得した武器の攻撃力に加算する調整値		112
		// ハンティング向け共通パラメータ
		MAX_QUEST_LV,					// クエストレベル最大値				113
		MAX_QP,						// QP最大値					114
		PRODUCE_HIT_RATE_BONUS,				// 品質の抽選方法				115
		USE_COLOR_CHARGE,				// 色チャージを使うか(ビット)			116
		EXP_BOOST_RATE,					// 経験値ブーストの倍率			117
		LP_SAVING_RATE,					// LP節約の割合				118
		SELL_EXP,						// 売却時の経験値の係数				119

		/// <summary>
		/// NUM equals the member count (120 here), so it can size arrays indexed by parameter ID.
		/// It is never a valid ID itself.
		/// </summary>
		NUM
	};
	/// <summary>
	/// 調合のパラメータ(E_FIX_DEFS_ADJUST_PARAM_ID の行).
	/// </summary>
	public enum E_FIX_PARAMETER
	{
		MIX_SALE_EXP_COEF = E_FIX_DEFS_ADJUST_PARAM_ID.SELL_EXP,
	};
	/// <summary>
	/// INVALID (0xFF) sits outside the 0..NUM-1 range, so a range check against NUM rejects it.
	/// </summary>
	public enum E_FIX_DEFS_AREA_STATE
	{

		HIDDEN = 0,
		LOCKED = 1,
		UNLOCKED = 2,
		HARD_UNLOCKED = 3,

		NUM,
		INVALID = 0xFF,
		INITIAL = HIDDEN,
		CLOSE = LOCKED,
		ENABLE_UNSEEN = UNLOCKED,
	};
	public enum E_FIX_DEFS_BUILDING_STATE
	{
		HIDDEN = 0x0,
		LV1 = 0x1,
		LV2 = 0x2,
		LV3 = 0x3,

		NUM,
		INVALID = 0xFF,
	};
	// チャレンジクエストの状態の
	public enum E_FIX_DEFS_CHALLENGE_STATE
	{
		HIDDEN = 0x0,

		UNCLEARED = 0x1,
		CLEARED = 0x2,

		NUM,
		INVALID = 0xFF,
		LOCKED = HIDDEN,
	};
	// キャラのフラグIDの
	public enum E_FIX_DEFS_CHARACTER_FLAG_ID
	{
		JOINED = 0,						// 仲間になっているか

		NUM,
	};
	public enum E_FIX_DEFS_COST
	{
		VIRTUAL_MONEY = 0x0,
		GACHA_POINT = 0x1,
		GACHA_TICKET = 0x2,

		NUM,
	};
	// フレンドコマンドの
	public enum E_FIX_DEFS_FRIEND_COMMAND
	{
		REQUEST = 0,
		APPROVE,
		APPROVE_LUMP,
		REJECT,
		REJECT_LUMP,
		CANCEL,
		CANCEL_LUMP,
		LIFTING,

		NUM
	};
	// フレンドの状態の
	public enum E_FIX_DEFS_FRIEND_STATE
	{
		REQUESTED,						// 申請をしている
		APPROVAL,						// 承認中である
		APPROVED,						// 友達である  

		NUM
	};
	/// <summary>
	/// These codes do not match E_FIX_DEFS_GACHA_ITEM_FLAG. For example, GEM is 1 here but 0 there,
	/// so values must never be cast between the two enums.
	/// </summary>
	public enum E_FIX_DEFS_GACHA_CATEGORY
	{
		GP = 0x0,
		GEM = 0x1,
		TUTORIAL = 0x2,
		SPECIAL = 0x3,
		DAILY = 0x4,
		HIGH_GP = 0x5,
		PARTY = 0x6,
		SPECIAL1 = 0x7,
		SPECIAL2 = 0x8,
		SPECIAL3 = 0x9,
		SPECIAL4 = 0xA,

		NUM
	};
	/// <summary>
	/// A separate numbering from E_FIX_DEFS_GACHA_CATEGORY: GP is 1 here and 0 there.
	/// </summary>
	public enum E_FIX_DEFS_GACHA_ITEM_FLAG
	{
		GEM = 0,
		GP = 1,
		SPECIAL = 2,
		SPECIAL1 = 3,
		SPECIAL2 = 4,
		SPECIAL3 = 5,
		SPECIAL4 = 6,

		NUM,
		NORMAL = GEM,
	};
	// 成長曲線IDの
	public enum E_FIX_DEFS_GROWTHCURVE_ID
	{
		NONE = 0,						// なし 						0

		AG_ATTACK,					// AGアタック 						1
		AG_DEFFENCE,					// AGディフェンス 					2
		AG_HP,						// AGHP 						3

		CHAR_LEVEL_ATTACK,				// キャラレベルアタック 				4
		CHAR_LEVEL_DEFENSE,				// キャラレベルディフェンス  			5
		CHAR_LEVEL_HP,					// キャラレベルHP 				6

		HP_NORMAL,					// 普通度 						7
		HP_PRECOCITY,					// 早生度 						8
		HP_LATENESS,					// 晩生度 						9

		PLAYER_RANK,					// プレイヤーのランク 				10
		CHARACTER_EXPERIENCE,				// キャラクターの経験値 			11

		EQUIPMENT_1,					// 最下級 (1)					12
		EQUIPMENT_2,					// 中級 (2)					13
		EQUIPMENT_3,					// 上級 (3)					14

		QUALITY_LEVEL_1,				// Q(1) 					15
		QUALITY_LEVEL_2,				// Q(2) 					16
		QUALITY_LEVEL_3,				// Q(3) 					17

		EQUIPMENT_COST,					// 調合費用 					18
		FRIEND_CAPACITY,				// フレンド十代数の上限 			19
		LP,						// LPの回復時間 				20
		DELIVERY_REQUEST_QUALITY,			// Delivery 依頼品質 			21
		// キャラ最大レベル↑
		STEREKE_LEVEL_ATTACK,				// 5ため予備 					22
		STEREKE_LEVEL_DEFFENSE,				// 5ため予備 					23
		STEREKE_LEVEL_HP,				// 5ため予備 					24
		CUDERIA_LEVEL_ATTACK,				// 5ため予備 					25
		CUDERIA_LEVEL_DEFFENSE,				// 5ため予備 					26
		CUDERIA_LEVEL_HP,				// 5ため予備 					27
		YKSEL_LEVEL_ATTACK,				// 5ため予備 					28
		YKSEL_LEVEL_DEFFENSE,				// 5ため予備 					29
		YKSEL_LEVEL_HP,					// 5ため予備 					30
		GIO_LEVEL_ATTACK,				// 5ため予備 					31
		GIO_LEVEL_DEFFENSE,				// 5ため予備 					32
		GIO_LEVEL_HP,					// 5ため予備 					33
		TANTORIS_LEVEL_ATTACK,				// 5ため予備 					34
		TANTORIS_LEVEL_DEFFENSE,			// 5ため予備 					35
		TANTORIS_LEVEL_HP,				// 5ため予備 					36
		LIONELA_LEVEL_ATTACK,				// 5ため予備 					37
		LIONELA_LEVEL_DEFFENSE,				// 5ため予備 					38
		LIONELA_LEVEL_HP,				// 5ため予備 					39
		TOTORI_LEVEL_ATTACK,				// 5ため予備 					40
		TOTORI_LEVEL_DEFFENSE,				// 5ため予備 					41
		TOTORI_LEVEL_HP,				// 5ため予備 					42
		MERURU_LEVEL_ATTACK,				// 5ため予備 					43
		MERURU_LEVEL_DEFFENSE,				// 5ため予備 					44
		MERURU_LEVEL_HP,				// 5ため予備 					45
		ESTI_LEVEL_ATTACK,				// 5ため予備 					46
		ESTI_LEVEL_DEFFENSE,				// 5ため予備 					47
		ESTI_LEVEL_HP,					// 5ため予備 					48
		ASTRID_LEVEL_ATTACK,				// 5ため予備 					49
		ASTRID_LEVEL_DEFFENSE,				// 5ため予備 					50
		ASTRID_LEVEL_HP,				// 5ため予備 					51
		// キャラクターのレベルアップのための性格エステ判定用点数の成長カーブ
		CHARACTERISTIC_LEVEL_ATTACK,			// 5ため予備 					52
		CHARACTERISTIC_LEVEL_DEFFENSE,			// 5ため予備 					53
		CHARACTERISTIC_LEVEL_GATHER,			// 5ため予備 					54
		// クエストの敵から取得する報酬
		HUNTING_QUEST_ADD_TURN,				// 5ため予備 					55
		// キャラクターの秘書機能（オートフィルタリング）
		SKILL_PASSER_A,					// 5ため予備 					56
		SKILL_PASSER_S,					// 5ため予備 					57
		SKILL_PASSER_SS,				// 5ため予備 					58
		// あいしゃ関連
		AYESHA_LEVEL_ATTACK,				// あいしゃ攻撃					59
		AYESHA_LEVEL_DEFFENSE,				// あいしゃ防御					60
		AYESHA_LEVEL_HP,				// あいしゃ体力					61
		// あきらめたくない人的パラメータ
		SKILL_PASSER_S_SSS,				// 中にもSSSがいたら秘書機能発動判定		62
		SKILL_PASSER_SS_SSS,				// 中にもSSSがいたら秘書機能発動判定		63
		SKILL_PASSER_SSS_SSS,				// 中にもSSSがいたら秘書機能発動判定		64
		// 戦略的パラブーのレベルによる
		SKILL_PARAMETERUP,				// パラブーのレベル					65
		// ′SS新キャラ関連
		SOPHIE_LEVEL_ATTACK,				// そふぃー攻撃					66
		SOPHIE_LEVEL_DEFFENSE,				// そふぃー防御					67
		SOPHIE_LEVEL_HP,				// そふぃー体力					68
		SKILL_RANGE_DAMAGE1,				// そふぃーのスキル範囲ダメージ			69
		SKILL_RANGE_DAMAGE2,				// そふぃーのスキル範囲ダメージ			70
		SKILL_RANGE_DAMAGE3,				// そふぃーのスキル範囲ダメージ			71
		SKILL_RANGE_DAMAGE4,				// そふぃーのスキル範囲ダメージ			72
		SKILL_RANGE_DAMAGE5,				// そふぃーのスキル範囲ダメージ			73
		SKILL_RANGE_DAMAGE6,				// そふぃーのスキル範囲ダメージ			74
		SKILL_RANGE_DAMAGE7,				// そふぃーのスキル範囲ダメージ			75
		// ′SS新キャラ関連
		PLACHTA_LEVEL_ATTACK,				// ぷらひた攻撃					76
		PLACHTA_LEVEL_DEFFENSE,				// ぷらひた防御					77
		PLACHTA_LEVEL_HP,				// ぷらひた体力					78
		SKILL_RANGE_DAMAGE8,				// ぷらひたのスキル範囲ダメージ			79
		SKILL_RANGE_DAMAGE9,				// ぷらひたのスキル範囲ダメージ			80
		SKILL_RANGE_DAMAGE10,				// ぷらひたのスキル範囲ダメージ			81
		SKILL_RANGE_DAMAGE11,				// ぷらひたのスキル範囲ダメージ			82
		SKILL_RANGE_DAMAGE12,				// ぷらひたのスキル範囲ダメージ			83
		// 品質調整値
		QUALITY_LEVEL_SSS,				// SSS品質						84
		// レベルアップクエスト報酬調整パラメータ
		LVUP_QUEST_QP_RATIO,				// QP係数						85
		LVUP_QUEST_HP_RATIO,				// メインHP係数					86
		LVUP_QUEST_ATTACK_RATIO,			// メイン攻撃力係数				87
		LVUP_QUEST_DEFENSE_RATIO,			// メイン防御力係数				88

		NUM
	};
	// ムートの状態の
	public enum E_FIX_DEFS_HOM_SEX
	{
		MALE,							// 男
		FEMALE,							// 女

		NUM,
		INVALID = 0xFF,
	};
	// アイテムカテゴリの
	public enum E_FIX_DEFS_ITEM_CATEGORY
	{
		NONE = 0x0,
		WEAPON = 0x1,
		PROTECTOR = 0x2,
		ACCESSORY = 0x3,
		EXPENDABLES = 0x4,
		MATERIAL = 0x5,
		INSTANT = 0x6,
		PARTNER = 0x7,

		NUM,
		INVALID = 0xFF,
	};
	// アイテムランクの
	public enum E_FIX_DEFS_ITEM_RANK {
		C,
		B,
		A,
		S,
		SS,
		SSS,
		SSSS,
		SSSSS,

		NUM,
		INVALID = 0xFF,
	};
	// 素材のカテゴリの
	public enum E_FIX_DEFS_MATERIAL_CATEGORY
	{
		NONE = 0x0,
		MATERIAL_OF_MEDICINE = 0x1,
		FOODSTUFF = 0x2,
		SEASONING = 0x3,
		JEWEL = 0x4,
		MINERAL = 0x5,
		PLANT = 0x6,
		LIQUID = 0x7,
		MYSTERY = 0x8,
		POISON = 0x9,
		ELIXIR = 0xA,
		OIL = 0xB,
		THREAD = 0xC,
		MEDICINE = 0xD,
		INGOT = 0xE,
		CLOTH = 0xF,
		MAGICAL_ITEM = 0x10,
		SUNDRIES = 0x11,
		FOOD = 0x12,
		DESSERT = 0x13,
		EQUIPMENT = 0x14,
		PIE = 0x15,
		ACCESSORY_MATERIAL = 0x16,
		LOW_METAL = 0x17,
		MIDLE_METAL = 0x18,
		HIGH_METAL = 0x19,
		LOW_CLOTH = 0x1A,
		MIDLE_CLOTH = 0x1B,
		HIGH_CLOTH = 0x1C,
		LOW_MATERIAL = 0x1D,
		MIDLE_MATERIAL = 0x1E,
		HIGH_MATERIAL = 0x1F,
		ULTRA_METAL = 0x20,
		ULTRA_CLOTH = 0x21,
		ULTRA_MATERIAL = 0x22,

		NUM,
		INVALID = 0xFF,
	};
	// 素材の種類の
	public enum E_FIX_DEFS_MATERIAL_KIND
	{
		NONE = 0,
		MATERIAL_CATEGORY = 1,	// 素材カテゴリ
		ITEM = 2,	// アイテム

		NUM,
		INVALID = 0xFF,
	};
	public enum E_FIX_DEFS_MIX_EFFECT_CATEGORY
	{
		NONE = 0x0,
		TIME_SAVINGS = 0x1,
		PROPERTY = 0x2,
		QUALITY = 0x3,

		NUM,
		INVALID = 0xFF,
	};
	public enum E_FIX_DEFS_MIX_EFFECT_CONDITION
	{
		NONE = 0x0,
		ITEM_CATEGORY = 0x1,
		ITEM_RANK = 0x2,

		NUM,
		INVALID = 0xFF,
	}
	public enum E_FIX_DEFS_MIX_STATE
	{
		ABSENCE = 0x0,
		VACANT = 0x1,
		OCCUPIED = 0x2,

		NUM,
		INVALID = 0xFF,
		ENABLE = VACANT,
		UNKOWN = ABSENCE,
	};
	// MOBAGE_CMD_IDの
	public enum E_FIX_DEFS_MOBAGE_CMD_ID
	{
		NONE = 0,
		TEMP_CREDENTIAL = 1,			// 仮証明書を取得
		VERIFICATION = 2,				// ユーザー存在確認
		TOKEN_CREDENTIAL = 3,			// Tokenを取得
		GET_MOBAGE_USER_ID = 4,			// MOBAGE番号を取得する
		SET_PLAYER_NAME = 5,			// プレイヤー名を設定する
		GET_PLAYER_NAME = 6,			// プレイヤー名を取得する
		BANK_GET_ITEMS = 7,				// アイテムを取得する
		BANK_CREATE_TRANSACTION = 8,	// 取引（カート生成）を開始する
		BANK_CLOSE_TRANSACTION = 9,		// 取引（カート生成）を閉じる（確定する）
		BANK_FORCE_PURCHASE = 10,		// 雷課金する
		DEBUG_CREATE_TEXTDATA_GROUP = 11, // デバッグ用：テキストデータグループを生成
		DEBUG_DELETE_TEXTDATA_GROUP = 12, // デバッグ用：テキストデータグループを削除
		DEBUG_GET_TEXTDATA = 13,		// デバッグ用：テキストデータを取得
		DEBUG_POST_TEXTDATA = 14,		// デバッグ用：テキストデータを新規作成
		DEBUG_PUT_TEXTDATA = 15,		// デバッグ用：テキストデータを更新
		DEBUG_DELETE_TEXTDATA = 16,		// デバッグ用：テキストデータを削除
		INVITE_MOBAGE_FRIEND = 17,		// MOBAGE友達招待機能の起動
		SIGN_IN_INVITED_USER = 18,		// 招待経由でサインインする
		CHECK_NGWORD = 19,				// 不適切ワードが使われていないかを検査する

		NUM
	}
	public enum E_FIX_DEFS_MONSTER_SPECIES
	{
		NONE = 0,										// なし

		PUNI = 1,										// ぷに
		WOLF = 2,										// おおかみ
		BIRD = 3,										// とり
		HUMAN = 4,									// にんげん
		GIANT = 5,									// きょじん
		GRIFFON = 6,									// グリフォン
		BEHEMOTH = 7,									// まものまもの
		DRAGON = 8,									// ドラゴン
		LIZARD = 9,									// りざーどまん
		DEVIL = 10,										// あくま
		FAMILIAR = 11,									// しきしん
		SPIRIT = 12,									// せいれい
		GHOST = 13,									// ゆうれい
		TARUSQUIRREL = 14,							// てぶくろぎつね
		PLANT = 15,									// しょくぶつ
		WHALE = 16,									// くじら
		BEAST = 17,									// どうぶつ
		BUG = 18,										// むし
		CRYPTID = 19,									// ネッシー

		NUM,
	};
	// OSの
	public enum E_FIX_DEFS_OS_TYPE
	{
		IOS = 0,
		ANDROID = 1,
		PC = 2,
		NONE = 3,

		NUM,
	};
	public enum E_FIX_DEFS_PERSON_ID
	{
		NONE = 0,									// なし  					0
		RORONA = 1,									// #ロロナ
		STEREKE = 2,
		CUDERIA = 3,
		YKSEL = 4,
		GIO = 5,
		TANTORIS = 6,
		LIONELA = 7,
		TOTORI = 8,
		MERURU = 9,
		ESTI = 10,
		ASTRID = 11,
		HOM = 12,									// #ムート 				12
		DUMMY_1 = 13,									// #ダミー1
		HAGGEL = 14,									// #ハゲル 				14
		TIFANA = 15,									// #ティファナ 				15
		PAMERA = 16,									// #パメラ 				16
		COLE = 17,									// #コレット 				17
		HORO = 18,									// #ホロホロ 				18
		RANYA = 19,									// #ラニャ 				19
		MARIE = 20,									// #マリー 				20
		WILBELL = 21,									// #ウィルベル 				21
		CHIM = 22,									// #チム 					22
		DUMMY_6 = 23,									// #ダミー6
		ESCHA = 24,									// #エスカ 				24
		AYESHA = 25,									// #アエスシャt 				25
		SOPHIE = 26,									// #そふぃ- 				26
		PLACHTA = 27,
		SHALLISTERA = 28,
		SHALLOTE = 29,
		FILLY = 30,
		MIMI = 31,
		GISELA = 32,
		MASK_G = 33,
		FUTURE_ESTI = 34,
		ANYONE = 35,
		DUMMY_19 = 36,									// #ダミー19
		DUMMY_20 = 37,									// #ダミー20
		DUMMY_21 = 38,									// #ダミー21
		DUMMY_22 = 39,									// #ダミー22
		DUMMY_23 = 40,									// #ダミー23
		DUMMY_24 = 41,									// #ダミー24
		DUMMY_25 = 42,									// #ダミー25
		DUMMY_26 = 43,									// #ダミー26
		DUMMY_27 = 44,									// #ダミー27
		DUMMY_28 = 45,									// #ダミー28
		DUMMY_29 = 46,									// #ダミー29
		DUMMY_30 = 47,									// #ダミー30
		DUMMY_31 = 48,									// #ダミー31
		DUMMY_32 = 49,									// #ダミー32
		DUMMY_33 = 50,									// #ダミー33
		DUMMY_34 = 51,									// #ダミー34
		DUMMY_35 = 52,									// #ダミー35
		DUMMY_36 = 53,									// #ダミー36 				53
		DUMMY_37 = 54,									// #ダミー37
		DUMMY_38 = 55,									// #ダミー38
		DUMMY_39 = 56,									// #ダミー39
		DUMMY_40 = 57,									// #ダミー40
		DUMMY_41 = 58,									// #ダミー41
		DUMMY_42 = 59,									// #ダミー42
		DUMMY_43 = 60,									// #ダミー43
		DUMMY_44 = 61,									// #ダミー44
		DUMMY_45 = 62,									// #ダミー45
		DUMMY_46 = 63,									// #ダミー46

		// 予備の番号に入るキャラクター
		HAKUBI = DUMMY_19,
		LUPIN = DUMMY_20,
		IV_PVP = DUMMY_21,
		PAPERIN_PVP = DUMMY_22,
		ACTFORCE_PVP = DUMMY_23,
		NIKOLA_PVP = DUMMY_24,
		ALICE_PVP = DUMMY_25,							// 人形(9800)と閻魔(9900)のモデルを使う

		NUM
	};
	// プレイヤー・フラグIDの
	public enum E_FIX_DEFS_PLAYER_FLAG_ID
	{
		VIA_MYGC = 0,										// 連続してゲームを起動した場合なし
		CHEATER = 1,

		NUM,
	}
	// プレイヤー同期に関するの
	public enum E_FIX_DEFS_PLAYER_SYNC
	{
		START = 0,										// 同期開始時にサーバーから送られる値
		ALL = 1,										// 同期してほしい項目のビットマスク

		NUM
	};
	public enum E_FIX_DEFS_PRIZE
	{
		LOGIN = 0x0,
		APOLOGY = 0x1,
		SERIAL = 0x2,
		PRESENT_CODE = 0x3,
		LOGIN_FRESH = 0x4,
		LOGIN_REVIVAL = 0x5,
		NOAH = 0x6,

		NUM
	}
	// 性能効果カテゴリの
	public enum E_FIX_DEFS_PROPERTY_EFFECT_CATEGORY
	{
		NONE = 0,											// なし
		CHANGE_PRICE = 1,
		ADD_PROPERTY_COST = 2,
		CHANGE_QUALITY = 3,
		ALCHEMYPLUS = 4,
		EXPPLUS = 5,
		CRITICAL = 6,
		CHANGE_PARAMETER = 7,
		CHANGE_ALL_PARAMETER = 8,
		CHANGE_POWER = 9,
		CHANGE_SKILL_POWER = 10,
		CHANGE_HEALING_POWER = 11,
		TYPEATKPLUS = 12,
		ABSORB_DAMAGE = 13,
		ATTRIBUTE_DEFENSE = 14,
		CHANGE_RANGE = 15,
		ATTRIBUTE_ATTACK = 16,
		ALL_ATTRIBUTE_ATTACK = 17,
		CHANGE_STATUS = 18,
		CHANGE_PARAMETER_TEMPORARILY = 19,

		NUM,
		INVALID = 0xFF,
	}
	// 課金成功の
	public enum E_FIX_DEFS_PURCHASE_RECV
	{
		SUCCESS = 0,
		CANCEL = 1,
		DONE = 2,
		ILLEGAL = 3,
		ERROR = 4,
		AGE_LIMIT = 5,

		NUM
	}
	// 課金成功の
	public enum E_FIX_DEFS_PURCHASE_SEND
	{
		SUCCESS = 0,
		CANCEL = 1,
		ERROR = 2,

		NUM
	}
	public enum E_FIX_DEFS_QP_VALUE_TYPE
	{
		DEFEAT = 0,
		TURN = 1,
		GATHER = 2,
		TREASURE = 3,
		HIGH_TREASURE = 4,

		NUM,
	};
	// QUESTのClearRankのの
	public enum E_FIX_DEFS_QUEST_CLEAR_RANK
	{
		LOCKED = 0x0,
		UNLOCKED = 0x1,
		UNCLEARED = 0x2,
		CLEARED = 0x3,
		HARD_UNCLEARED = 0x4,
		HARD_CLEARED = 0x5,

		NUM,
		INVALID = 0xFF,
		NONE = LOCKED,
		NOT_CLEARED = LOCKED,
		EASY_CLEARED = UNLOCKED,
		CLEAR = CLEARED,
		END = NUM,
	};
	public enum E_FIX_DEFS_RECIPE_BOOK_STATE
	{
		HIDDEN = 0x0,
		LOCKED = 0x1,
		UNLOCKED = 0x2,

		NUM,
		INVALID = 0xFF,
		NONE = HIDDEN,
		UNKNOWN = HIDDEN,
		UNAVAILABLE = HIDDEN,
		END = NUM,
	}
	/// <summary>
	/// FRIENDSHIP codes have no fixed offset from E_FIX_DEFS_PERSON_ID. For example, RORONA is
	/// person 1 and code 3, while HAGGEL is person 14 and code 15, because no entry exists for
	/// DUMMY_1.
	/// </summary>
	public enum E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION
	{
		NONE = 0x0,
		QUEST = 0x1,
		GACHA = 0x2,
		FRIENDSHIP_RORONA = 0x3,
		FRIENDSHIP_STEREKE = 0x4,
		FRIENDSHIP_CUDERIA = 0x5,
		FRIENDSHIP_YKSEL = 0x6,
		FRIENDSHIP_GIO = 0x7,
		FRIENDSHIP_TANTORIS = 0x8,
		FRIENDSHIP_LIONELA = 0x9,
		FRIENDSHIP_TOTORI = 0xA,
		FRIENDSHIP_MERURU = 0xB,
		FRIENDSHIP_ESTI = 0xC,
		FRIENDSHIP_ASTRID = 0xD,
		FRIENDSHIP_HOM = 0xE,
		FRIENDSHIP_HAGGEL = 0xF,
		FRIENDSHIP_TIFANA = 0x10,
		FRIENDSHIP_PAMERA = 0x11,
		FRIENDSHIP_COLE = 0x12,

		NUM,
		FRENDSHIP_POINT_0 = FRIENDSHIP_RORONA,
	}
	public enum E_FIX_DEFS_REWARD_ID
	{
		NONE = 0x0,						// なし
		ITEM_TABLE = 0x1,
		GAME_MONEY = 0x2,
		VIRTUAL_MONEY = 0x3,
		GACHA_POINT = 0x4,
		UNLOCK_QUEST = 0x5,
		GACHA_TICKET = 0x6,
		LP_TICKET = 0x7,
		UPGRADE = 0x8,
		QP = 0x9,
		PP = 0xA,

		NUM
	}
	public enum E_FIX_DEFS_SEX
	{
		MALE,							// 男
		FEMALE,							// 女

		NUM,
		INVALID = 0xFF,
	};
	// shopの
	public enum E_FIX_DEFS_SHOP
	{
		NONE = 0,					// なし								0
		RECOVER_LP,					// LPの回復								1
		CONTINUE_QUEST,          	// 道具入れを使ったクエストコンテニュー				2
		ADD_POT,						// 使用できる装備調合台を増やす							3
		EXPAND_CONTAINER,				// 道具入れの容量を増やす						4
		EXPAND_FRIEND,					// フレンド数の拡張								5
		MIX_IMMEDIATELY,				// 装備調合台で装備を即完成					6
		GACHA_FREE,						// タマゴガチャ（無料）					7
		GACHA_PAID,						// タマゴガチャ（有料）					8
		GACHA_EVENT,					// ケーキガチャ							9
		GACHA_FREE_HIGH,				// ゴールドタマゴガチャ（無料）				10
		GACHA_DISCOUNT,					// タマゴ割引ガチャ（有料）				11
		GACHA_SPECIAL,					// いっぱいタマゴガチャ（有料）			12
		GACHA_SPECIAL1,					// #特殊武器ガチャ					13
		GACHA_SPECIAL2,					// #職人フェア							14
		GACHA_SPECIAL3,					// #素材集フェア						15
		GACHA_SPECIAL4,					// #家具集フェア						16
		GACHA_SPECIAL_DISCOUNT,			// いっぱいタマゴ割引ガチャ（有料）		17
		GACHA_SPECIAL1_DISCOUNT,		// #特殊武器割引ガチャ					18
		GACHA_SPECIAL2_DISCOUNT,		// #職人フェア割引ガチャ				19
		GACHA_SPECIAL3_DISCOUNT,		// #素材集フェア割引ガチャ				20
		GACHA_SPECIAL4_DISCOUNT,		// #家具集フェア割引ガチャ				21
		GACHA_PAID_TICKETCOST,			// ガチャチケットで引けるガチャ（タマゴ）				22
		GACHA_SPECIAL_TICKETCOST,		// ガチャチケットで引けるガチャ（いっぱいタマゴ）		23
		GACHA_SPECIAL1_TICKETCOST,		// ガチャチケットで引けるガチャ（特殊武器）			24
		GACHA_SPECIAL2_TICKETCOST,		// ガチャチケットで引けるガチャ（職人）				25
		GACHA_SPECIAL3_TICKETCOST,		// ガチャチケットで引けるガチャ（素材集）				26
		GACHA_SPECIAL4_TICKETCOST,		// ガチャチケットで引けるガチャ（家具集）				27

		NUM
	}
	public enum E_FIX_DEFS_VARIETY_ID
	{
		NONE = 0,										// なし
		MAINSTORY,									// メインストーリーエピソード
		CHARACTER,									// キャラクターエピソード
		DAY,										// 曜日別エピソード
		SPECIAL,									// スペシャルエピソード	
		EXTRA_CHARACTER,							// エクストラキャラクターエピソード
		EXTRA_DAY,									// エストラ曜日別エピソード
		EXTRA_SPECIAL,								// エクストラスペシャルエピソード

		NUM
	}
	// ワールドのロック状態の
	public enum E_FIX_DEFS_WORLD_STATE
	{

		HIDDEN = 0,
		LOCKED = 1,
		UNLOCKED = 2,
		EVENT = 3,

		NUM,
		INVALID = 0xFF,
	}

#endregion
}
