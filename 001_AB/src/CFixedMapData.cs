/*
 * Holds one fixed 20 by 20 map as two parallel grids indexed [x, y], one of tile types and one of
 * per-tile additional information, and provides static helpers that classify tile types by numeric
 * range. Both readers check coordinates with IsLocationValid before touching a grid.
 * GetMapPartType quietly answers NO_ENTRY off the map, while GetAdditionalInformation calls
 * Global.Assert(false) and answers NONE. Most classifiers compare against the TOP and END aliases
 * in MAP_PART_TYPE, so the numbering of that enum is the contract they rely on. The SVectorI2
 * overloads only unpack x and y and forward to the integer versions.
 */
using UnityEngine;


//==================================================
// [外部フェーズ][PC][固定マップデータ]タイルの種類マクロ
//==================================================

//--------------------------------------------------
//［固定マップデータ］タイルの種類【EXTERNAL_FORM_DATA_MAP_PART_TYPE_XXXXXX】
//--------------------------------------------------
#region -- Comment --
// ~en:Map Fixed data Tile Type EXTERNAL_FORM_DATA_MAP_PART_TYPE_XXXXXX
#endregion


[System.Serializable]
public class CFixedMapData
{
	//==================================================
	//==================================================
	public enum MAP_PART_TYPE : ushort {
		/// <summary>
		/// Zero is the value every cell of a freshly constructed grid holds and the value
		/// GetMapPartType returns off the map, so an unset tile and an off-map tile read the same.
		/// </summary>
		NO_ENTRY								= 0,
		START                                   = 1,	// スタート地点
		PLANE                                   = 2,	// 平地

		// タイルを整理
		TROUBLE                                 = 3,	// 反転

		// 所持金の増減
		MONEY_TOP                               = 4,
		/// <summary>
		/// Each TOP and END member in this enum is an alias that shares its value with the first or
		/// last real member of its group, and the range checks below compare against these aliases.
		/// A member added to a group must therefore fall between them, and END must move with it.
		/// Money spans 4 to 6.
		/// </summary>
		MONEY_FEW                               = 4,
		MONEY                                   = 5,
		MONEY_MANY                              = 6,
		MONEY_END                               = 6,

		// HP回復(小)
		RECOVER_HP_LOW                          = 7,

		// 一方通行
		DIRECTION_LIMIT_TOP                     = 8,
		/// <summary>
		/// The order is up, left, down, right, at 8 to 11, and IsMapPartTypeDirectionLimit accepts
		/// exactly this inclusive range.
		/// </summary>
		DIRECTION_LIMIT_UP                      = 8,	// 上
		DIRECTION_LIMIT_LEFT                    = 9,	// 左
		DIRECTION_LIMIT_DOWN                    = 10,	// 下
		DIRECTION_LIMIT_RIGHT                   = 11,	// 右
		DIRECTION_LIMIT_END                     = 11,

		// ゲートの制御
		GATE_SWITCH_OFF_TOP						= 12,	// ゲート解除
		/// <summary>
		/// The switch-off, switch-on and gate groups each list red, purple, yellow and green in
		/// that order. The Get...Color helpers subtract the group's TOP, so this order fixes which
		/// color index, 0 through 3, each tile yields.
		/// </summary>
		GATE_SWITCH_OFF_R						= 12,	// ゲート解除(赤)
		GATE_SWITCH_OFF_B						= 13,	// ゲート解除(紫)
		GATE_SWITCH_OFF_Y						= 14,	// ゲート解除(黄)
		GATE_SWITCH_OFF_G						= 15,	// ゲート解除(緑)
		GATE_SWITCH_OFF_END						= 15,	// ゲート解除端末位置

		GATE_SWITCH_ON_TOP						= 16,	// ゲート起動
		GATE_SWITCH_ON_R						= 16,	// ゲート起動(赤)
		GATE_SWITCH_ON_B						= 17,	// ゲート起動(紫)
		GATE_SWITCH_ON_Y						= 18,	// ゲート起動(黄)
		GATE_SWITCH_ON_G						= 19,	// ゲート起動(緑)
		GATE_SWITCH_ON_END						= 19,	// ゲート起動端末位置

		// ゲート本体
		GATE_TOP								= 20,	// ゲート(赤)
		GATE_R									= 20,	// ゲート(赤)
		GATE_B									= 21,	// ゲート(紫)
		GATE_Y									= 22,	// ゲート(黄)
		GATE_G									= 23,	// ゲート(緑)
		GATE_END								= 23,	// ゲート端末位置

		ASSIST_FLAMME2							= 24,	// フラム補正2
		REACT									= 25,	// リアクト
		DISCARD_MOVE_CARD						= 26,	// カードを捨てなさい
		SET_STATUS_PARALYSIS					= 27,	// 麻痺
		SET_PARAMETER_ATTACK_UP					= 28,	// ちから（まとめて）
		SET_PARAMETER_DEFENSE_UP				= 29,	// まもり（まとめて）
		CLEAR_PARAMETER_DIFFERENCE				= 30,	// ばらばらだったパラメーターを戻す

		// 幸運(未定のため、意味なし)
		HAPPY_ACCIDENT							= 31,

		// 宝箱の設定
		TREASURE_BOX_TOP						= 32,
		TREASURE_BOX_1							= 32,
		TREASURE_BOX_2							= 33,
		TREASURE_BOX_3							= 34,
		TREASURE_BOX_4							= 35,
		TREASURE_BOX_END						= 35,

		FLAG_2									= 36,	// 旗２
		STRENGTHENING_ATTACK					= 37,	// パワーブースト
		TERRAIN_EFFECT_ATTACK					= 38,	// ギザギザロード
		MONSTER_PATH							= 39,	// モンスターの通り道
		GOAL									= 40,	// 目的地
		/// <summary>
		/// IsMapPartTypePlane treats this value as a plane tile, not a treasure box, while
		/// APPEARED_TREASURE_BOX below counts as a treasure box.
		/// </summary>
		HIDDEN_TREASURE_BOX						= 41,	// 隠し宝箱
		APPEARED_TREASURE_BOX					= 42,	// 出現済みの宝箱
		FEVER_BATTLE							= 43,	// フィーバーバトル
		FEVER_ITEM								= 44,	// フィーバータイムアイテム
		FEVER_MONEY								= 45,	// フィーバータイムコイン
		FLAG									= 46,	// 旗
		// 領地
		PLAYER_CONQUEST							= 47,	
		MONSTER_CONQUEST						= 48,	
		NEUTRAL_CONQUEST						= 49,	

		// 旧モンスター拠点
		MONSTER_BASE_TOP_1						= 50,
		/// <summary>
		/// Old bases are 50 to 55 and new bases are 65 to 69. IsMapPartTypeMonsterBase tests both
		/// ranges, so values 56 to 64 lying between them are not bases.
		/// </summary>
		MONSTER_BASE							= 50,
		MONSTER_BASE_1							= 51,	// 拠点（横２×縦２）
		MONSTER_BASE_2							= 52,	// バースト
		MONSTER_BASE_3							= 53,	// デルスソーン
		MONSTER_BASE_4							= 54,	// マヘイヤム
		MONSTER_BASE_5							= 55,
		MONSTER_BASE_END_1						= 55,

		ASSIST_FLAMME							= 56,	// フラム補正
		WARP_1									= 57,	// ワープ
		WARP_2									= 58,	// ワープ
		WARP_3									= 59,	// ワープ

		SKILL_SHELTER							= 60,	// シェルターを慰みセル
		DAMAGE_AND_SET_STATUS_POISON			= 61,	// 毒焼却セル
		DAMAGE_AND_SET_STATUS_SLOW				= 62,	// 遅延焼却セル
		RECOVER_HP_MIDDLE						= 63,	// 固定の回復
		RECOVER_MP								= 64,	// MP回復
		
		// 新モンスター拠点
		MONSTER_BASE_TOP_2						= 65,
		MONSTER_BASE_6							= 65,
		MONSTER_BASE_7							= 66,	
		MONSTER_BASE_8							= 67,	
		MONSTER_BASE_9							= 68,	
		MONSTER_BASE_10							= 69,	
		MONSTER_BASE_END_2						= 69,

		// 採掘セル
		GATHER_TOP								= 70,
		/// <summary>
		/// GATHER_TOP to GATHER_END spans 70 to 75, which includes STRENGTHENING_DEFENSE at 73.
		/// IsMapPartTypeGather excludes that value explicitly.
		/// </summary>
		GATHER_NORMAL_TOP						= 70,
		GATHER_NORMAL_1							= 70,
		GATHER_NORMAL_2							= 71,
		GATHER_NORMAL_3							= 72,
		GATHER_NORMAL_END						= 72,
		STRENGTHENING_DEFENSE					= 73,	// 防御強化セル
		GATHER_RARE_TOP							= 74,
		GATHER_RARE_1							= 74,
		GATHER_RARE_2							= 75,
		GATHER_RARE_END							= 75,
		GATHER_END								= 75,

		// ボス拠点
		BOSS_BASE								= 76,

		// 反応が1回のみ（クエスト2-3）
		REACT_ONCE	 							= 77,
		// ゴ−ル（消えたままの状態ｗ）
		CLOSED_GOAL	 							= 78,

		// 町の施設を置くマス
		FACILITY								= 79,
		
		/// <summary>
		/// NUM is 80, one past FACILITY, so IsMapPartTypeValid accepts 0 through 79.
		/// </summary>
		NUM,
	}


	//==================================================
	// 追加情報フラグ
	//==================================================
	
	//--------------------------------------------------
	// ［固定マップデータ：追加情報フラグ］
	//--------------------------------------------------
	#region -- Comment --
	// ~en:Map Fixed data Additon
	#endregion
	
	public enum ADDITIONAL_INFORMATION : byte {

		//----------
		// 通常セル
		//----------
		NONE									= 0,															// なし

		//---------
		// モンスター
		//---------
		MONSTER_DIRECTION_TOP					,																// 上
		/// <summary>
		/// A member with no initializer takes the previous value plus one, and an alias assigned
		/// back to an earlier member does not advance the count. So the direction members run 1 to
		/// 4, MIDDLE_POINT is 5 and TOWN_NPC_TOP is 6.
		/// </summary>
		MONSTER_DIRECTION_UP					= MONSTER_DIRECTION_TOP,										// 上
		MONSTER_DIRECTION_LEFT					,																// 左
		MONSTER_DIRECTION_DOWN					,																// 下
		MONSTER_DIRECTION_RIGHT					,																// 右
		MONSTER_DIRECTION_END					= MONSTER_DIRECTION_RIGHT,
		
		//---------
		// 町のNPC
		//---------
		MIDDLE_POINT							,																// 【旧仕様】中継点
	
		/// <summary>
		/// Counting on from here puts TOWN_NPC_ASTRID at 17 and NOT_USING_CHARACTER_TOP, shared
		/// with TOWN_NPC_HOM_MALE, at 18. Both values matter to the boundaries in
		/// IsAdditionalInformationValid.
		/// </summary>
		TOWN_NPC_TOP							,																// 【旧仕様】ムムルート
		TOWN_NPC_RORONA							,																// ロロナ・ブルク
		TOWN_NPC_STEREKE						,																// ステレケ・ブルク
		TOWN_NPC_CUDERIA						,																// キュデリア・ブルク
		TOWN_NPC_YKSEL							,																// イクセル・ブルク
		TOWN_NPC_GIO							,																// ジオ・アトリエ
		TOWN_NPC_TANTORIS						,																// タントリス・アトリエ
		TOWN_NPC_LIONELA						,																// リオネラ・アトリエ
		TOWN_NPC_TOTORI							,																// トトリ・アトリエ
		TOWN_NPC_MERURU							,																// メルル・アトリエ
		TOWN_NPC_ESTI							,																// エスティ・アトリエ
		TOWN_NPC_ASTRID							,																// アストリッド・ブルク

		NOT_USING_CHARACTER_TOP					,																// 【旧仕様】常設キャラの開始位置
		TOWN_NPC_HOM_MALE						= NOT_USING_CHARACTER_TOP,										// ホムンクスル・アトリエ(オス)
		TOWN_NPC_HOM_FEMALE						,																// ホムンクスル・アトリエ(メス)
		TOWN_NPC_HAGGEL							,																// ハーゲルナッハ・ブルク
		TOWN_NPC_TIFANA							,																// ティファナ・アトリエ
		TOWN_NPC_PAMELA							,																// パメラ・アトリエ
		TOWN_NPC_COLE							,																// コレット・アトリエ
		TOWN_NPC_HOROHORO						,																// ホロホロ・アトリエ
		TOWN_NPC_ARANYA							,																// アーランツァオブ・ブルク
		TOWN_NPC_MARIE							,																// マリー・アトリエ
		TOWN_NPC_WILBELL						,																// ヴィルヘルム
		TOWN_NPC_CHIM_MALE						,																// シム（オス）
		TOWN_NPC_CHIM_FEMALE					,																// シム（メス）
		
		TOWN_NPC_ESCHA							,																// 【旧仕様・削除予定】エスカ
		/// <summary>
		/// This END alias and TOWN_NPC_ESCHA are both 30, which puts the next three members at 31
		/// to 33.
		/// </summary>
		NOT_USING_CHARACTER_END					= TOWN_NPC_ESCHA,												// 【旧仕様】常設キャラの終了位置

		TOWN_NPC_AYESHA							,																// アイゼル・ヴェグナー
		TOWN_NPC_SOPHIE							,																// ソフィー・アトリエ
		TOWN_NPC_PLACHTA						,																// プラスチィ・アトリエ
		
		NOT_USING_CHARACTER_TOP2				,																// 【旧仕様】常設キャラの開始位置
		TOWN_NPC_SHALLISTERA					= NOT_USING_CHARACTER_TOP2,										// シャリステラの開始位置
		TOWN_NPC_SHALLOTE						,																// ヒーヌの開始場所
		TOWN_NPC_FILLY							,																// フィリーの開始場所
		TOWN_NPC_MIMI							,																// ミミ
		TOWN_NPC_GIZZLA							,																// 仮面の男（旧名：ギィズラ）
		TOWN_NPC_MASK_GIO						,																// 仮面の男（変身後：ジオ）
		TOWN_NPC_FUTURE_ESTI					,																// 大人エスティ
		/// <summary>
		/// NOT_USING_CHARACTER_END2 equals TOWN_NPC_MASK_GIO (39), not the last member above it,
		/// and TOWN_NPC_END equals TOWN_NPC_FUTURE_ESTI (40).
		/// </summary>
		NOT_USING_CHARACTER_END2				= TOWN_NPC_MASK_GIO,											// 【旧仕様】常設キャラの終了位置
		TOWN_NPC_END							= TOWN_NPC_FUTURE_ESTI,											// シャリステラの終了位置
		/// <summary>
		/// NUM follows TOWN_NPC_END and so is 41, the exclusive upper bound in
		/// IsAdditionalInformationValid.
		/// </summary>
		NUM							,

		/// <summary>
		/// These aliases come after NUM and do not move it: NPC_1 is 7 and NPC_MAX is 40.
		/// </summary>
		NPC_1									= TOWN_NPC_RORONA,												// キャラクターID1のNPC
		NPC_MAX									= TOWN_NPC_END,
	};

	
	//==================================================
	// フィールド
	//==================================================
	public const int NUM_RANDOM_MONSTER = 6;
	/// <summary>
	/// NUM_PANEL is 400, the product of the two 20-tile sides.
	/// </summary>
	public const int NUM_MAP_PARTS_X = 20;
	public const int NUM_MAP_PARTS_Y = 20;
	public const int NUM_PANEL = 400;

	/// <summary>
	/// Tile types are indexed [x, y], and the cells start zero-filled, which reads as NO_ENTRY.
	/// </summary>
	private MAP_PART_TYPE[,]				arrayMapParts;													// タイルの情報
	/// <summary>
	/// Cells are stored as int but read back through a byte cast, so only the low 8 bits matter: a
	/// stored 257 reads as 1. Zero-filled cells read as NONE.
	/// </summary>
	private int[,]							arrayAdditionalInformation;										// タイルの追加情報				EFDMapAdditionalInfo



	//==================================================
	// Public関数
	//==================================================
	// コンストラクタ
	public CFixedMapData()
	{
		// Both grids are allocated with the same dimensions, so any location accepted by
		// IsLocationValid indexes either one.
		arrayMapParts = new MAP_PART_TYPE[NUM_MAP_PARTS_X, NUM_MAP_PARTS_Y];
		arrayAdditionalInformation = new int[NUM_MAP_PARTS_X, NUM_MAP_PARTS_Y];
	}

	
	//--------------------------------------------------
	// タイルの基本無いようを取得する
	//--------------------------------------------------
	public MAP_PART_TYPE GetMapPartType(int nX, int nY)
	{
		// 範囲外はチェック
		if (!IsLocationValid(nX, nY)) {
			// Off-map coordinates such as (-1, 5) or (20, 0) return NO_ENTRY without any assert,
			// and look the same as an unset cell.
			return MAP_PART_TYPE.NO_ENTRY;
		}
		return arrayMapParts[nX, nY];
	}


	//--------------------------------------------------
	// タイルの基本無いようを取得する
	//--------------------------------------------------
	public MAP_PART_TYPE GetMapPartType(SVectorI2 location)
	{
		return GetMapPartType(location.x, location.y);
	}

	//--------------------------------------------------
	// タイルの追加無いようを取得する
	//--------------------------------------------------
	public ADDITIONAL_INFORMATION GetAdditionalInformation(int nX, int nY)
	{
		// Unlike GetMapPartType, an off-map location here goes through Global.Assert(false) before
		// falling back to NONE.
		if (!IsLocationValid(nX, nY))
		{
			Global.Assert(false);
			return ADDITIONAL_INFORMATION.NONE;
		}
		// The int cell is narrowed to byte first, which discards the higher bits, and then cast to
		// the enum. The result is not checked with IsAdditionalInformationValid.
		return (ADDITIONAL_INFORMATION)(byte)arrayAdditionalInformation[nX, nY];
	}


	//--------------------------------------------------
	// タイルの追加無いようを取得する
	//--------------------------------------------------
	public ADDITIONAL_INFORMATION GetAdditionalInformation(SVectorI2 location)
	{
		return GetAdditionalInformation(location.x, location.y);
	}
	
	
	//==================================================
	// Public関数：判定系
	//==================================================
	
	//--------------------------------------------------
	// 【共用】
	//--------------------------------------------------
	// 位置の正しさの確認
	public static bool IsLocationValid(int nX, int nY) {

		// 範囲外はチェック
		if (nX < 0 || NUM_MAP_PARTS_X <= nX) {
			return false;
		}
		if (nY < 0 || NUM_MAP_PARTS_Y <= nY) {
			return false;
		}
		return true;
	}
	//--------------------------------------------------
	// 【共用】
	//--------------------------------------------------
	// 位置の正しさの確認
	public static bool IsLocationValid(SVectorI2 location)
	{
		return IsLocationValid(location.x, location.y);
	}
	
	
	//--------------------------------------------------
	// タイルの種類の正しさを返す
	//--------------------------------------------------
	public static bool IsMapPartTypeValid(MAP_PART_TYPE type)
	{
		// The lower-bound test can never fail for an unsigned value, so only the comparison with
		// NUM decides. A value cast in from data, such as (MAP_PART_TYPE)200, fails it.
		return ((ushort)type >= (ushort)MAP_PART_TYPE.NO_ENTRY) && ((ushort)type < (ushort)MAP_PART_TYPE.NUM);
	}


	//--------------------------------------------------
	// タイルが一方通行タイルどうか
	//--------------------------------------------------
	public static bool IsMapPartTypeDirectionLimit(MAP_PART_TYPE mapPartType)
	{
		return ((ushort)MAP_PART_TYPE.DIRECTION_LIMIT_TOP <= (ushort)mapPartType) && ((ushort)mapPartType <= (ushort)MAP_PART_TYPE.DIRECTION_LIMIT_END);
	}
	
	
	//--------------------------------------------------
	// 取得したタイルがゲート起動タイルか
	//--------------------------------------------------
	public static CQuestGate.COLOR GetGateSwitchOnColor(MAP_PART_TYPE type) {

		int nID;

		if (((ushort)MAP_PART_TYPE.GATE_SWITCH_ON_TOP <= (ushort)type) && ((ushort)type <= (ushort)MAP_PART_TYPE.GATE_SWITCH_ON_END))
		{
			// Subtracting two enum values gives the offset within the switch-on group.
			// GATE_SWITCH_ON_Y (18) minus GATE_SWITCH_ON_TOP (16) gives 2, which is then cast to
			// CQuestGate.COLOR.
			nID = type - MAP_PART_TYPE.GATE_SWITCH_ON_TOP;
		}
		else
		{
			// Any tile outside 16 to 19 yields CQuestGate.COLOR.NONE.
			nID = (int)CQuestGate.COLOR.NONE;
		}
	
		return (CQuestGate.COLOR)nID;
	}


	//--------------------------------------------------
	// 取得したタイルがゲート解除タイルか
	//--------------------------------------------------
	public static CQuestGate.COLOR GetGateSwitchOffColor(MAP_PART_TYPE type) {

		int nID;
		if (((ushort)MAP_PART_TYPE.GATE_SWITCH_OFF_TOP <= (ushort)type) && ((ushort)type <= (ushort)MAP_PART_TYPE.GATE_SWITCH_OFF_END))
		{
			// This uses the same offset scheme over 12 to 15: GATE_SWITCH_OFF_G (15) minus 12
			// gives 3.
			nID = type - MAP_PART_TYPE.GATE_SWITCH_OFF_TOP;
		}
		else
		{
			nID = (int)CQuestGate.COLOR.NONE;
		}
	
		return (CQuestGate.COLOR)nID;
	}
	
	
	//--------------------------------------------------
	// ゲートの取得
	//--------------------------------------------------
	public static CQuestGate.COLOR GetGateColor(MAP_PART_TYPE type) {
		int nID;
		
		// The enum values are compared directly rather than through ushort casts, which orders
		// them the same way. GATE_B (21) gives index 1.
		if (( MAP_PART_TYPE.GATE_TOP <= type) && ( type <= MAP_PART_TYPE.GATE_END))
		{
			nID = type - MAP_PART_TYPE.GATE_TOP;
		}
		else
		{
			nID = (int)CQuestGate.COLOR.NONE;
		}
		
		return (CQuestGate.COLOR)nID;
	}
	
	
	//--------------------------------------------------
	// 宝箱タイルどうか
	//--------------------------------------------------
	public static bool IsMapPartTypeTreasureBox(MAP_PART_TYPE mapPartType)
	{
		// Boxes 32 to 35 count, and so does APPEARED_TREASURE_BOX (42) below. HIDDEN_TREASURE_BOX
		// (41) does not.
		if(((ushort)MAP_PART_TYPE.TREASURE_BOX_TOP <= (ushort)mapPartType) && ((ushort)mapPartType <= (ushort)MAP_PART_TYPE.TREASURE_BOX_END))
		{
			return true;
		}
		
		if(mapPartType == MAP_PART_TYPE.APPEARED_TREASURE_BOX)
		{
			return true;
		}

		return false;
	}
	
		//--------------------------------------------------
	// モンスター拠点かどうか
	//--------------------------------------------------
	public static bool IsMapPartTypeMonsterBase(MAP_PART_TYPE mapPartType)
	{
		if(((ushort)MAP_PART_TYPE.MONSTER_BASE_TOP_1 <= (ushort)mapPartType) && ((ushort)mapPartType <= (ushort)MAP_PART_TYPE.MONSTER_BASE_END_1))
		{
			return true;
		}

		// This second range, 65 to 69, covers the newer bases. Anything in neither range returns
		// false.
		if(((ushort)MAP_PART_TYPE.MONSTER_BASE_TOP_2 <= (ushort)mapPartType) && ((ushort)mapPartType <= (ushort)MAP_PART_TYPE.MONSTER_BASE_END_2))
		{
			return true;
		}
		
		return false;
	}
	
	
	//--------------------------------------------------
	// 採取タイルかどうか
	//--------------------------------------------------
	public static bool IsMapPartTypeGather(MAP_PART_TYPE mapPartType)
	{
		// 防御力調整セルは特異
		if (mapPartType == MAP_PART_TYPE.STRENGTHENING_DEFENSE) {
			
			// This test runs before the range test because 73 lies inside 70 to 75. Without this
			// early return, a defense-boost tile would count as a gather tile.
			return false;
		}
		
		return ((ushort)MAP_PART_TYPE.GATHER_TOP <= (ushort)mapPartType) && ((ushort)mapPartType <= (ushort)MAP_PART_TYPE.GATHER_END);
	}
	
	
	//--------------------------------------------------
	// 所持金タイルどうか
	//--------------------------------------------------
	public static bool IsMapPartTypeMoney(MAP_PART_TYPE mapPartType)
	{
		// The inclusive range 4 to 6 covers MONEY_FEW, MONEY and MONEY_MANY.
		return ((ushort)MAP_PART_TYPE.MONEY_TOP <= (ushort)mapPartType) && ((ushort)mapPartType <= (ushort)MAP_PART_TYPE.MONEY_END);
	}


	//--------------------------------------------------
	// 平面タイルかどうか
	//--------------------------------------------------
	public static bool IsMapPartTypePlane(MAP_PART_TYPE mapPartType)
	{
		// START, HIDDEN_TREASURE_BOX and BOSS_BASE are treated like PLANE, so BOSS_BASE answers
		// true both here and in IsMapPartTypeBossBase.
		if(	mapPartType == MAP_PART_TYPE.PLANE					||
			mapPartType == MAP_PART_TYPE.START					||
			mapPartType == MAP_PART_TYPE.HIDDEN_TREASURE_BOX	||
			mapPartType == MAP_PART_TYPE.BOSS_BASE				)
		{
			return true;
		}
		return false;
	}
	
	//--------------------------------------------------
	// ワーププレートかどうか
	//--------------------------------------------------
	public static bool IsMapPartTypeWarp(MAP_PART_TYPE mapPartType)
	{
		if (	mapPartType == MAP_PART_TYPE.WARP_1 || 
				mapPartType == MAP_PART_TYPE.WARP_2 || 
				mapPartType == MAP_PART_TYPE.WARP_3 )
		{
			return true;
		}
		return false;
	}
	
	
	//--------------------------------------------------
	// 目的地タイルかどうか
	//--------------------------------------------------
	public static bool IsMapPartTypeGoal(MAP_PART_TYPE mapPartType)
	{
		// CLOSED_GOAL counts as a goal along with GOAL.
		if (	mapPartType == MAP_PART_TYPE.GOAL ||
				mapPartType == MAP_PART_TYPE.CLOSED_GOAL )
		{
			return true;
		}
		return false;
	}
	
	//--------------------------------------------------
	// 占領タイルかどうか
	//--------------------------------------------------
	public static bool IsMapPartTypeConquest(MAP_PART_TYPE mapPartType)
	{
		if(	mapPartType == MAP_PART_TYPE.PLAYER_CONQUEST	|| 
			mapPartType == MAP_PART_TYPE.MONSTER_CONQUEST	|| 
			mapPartType == MAP_PART_TYPE.NEUTRAL_CONQUEST	)
		{
			return true;
		}
		return false;
	}
	
	//--------------------------------------------------
	// タイルがボス拠点かどうか
	//--------------------------------------------------
	public static bool IsMapPartTypeBossBase(MAP_PART_TYPE mapPartType)
	{
		if(mapPartType == MAP_PART_TYPE.BOSS_BASE)
		{
			return true;
		}
		
		return false;
	}
	
	//--------------------------------------------------
	// タイルが持つ追加情報の正しさを返す
	//--------------------------------------------------
	public static bool IsAdditionalInformationValid(ADDITIONAL_INFORMATION value)
	{
		// Accepts 0 to 40 except for two spans. The first is 17 to 29, from TOWN_NPC_ASTRID up to
		// but not including NOT_USING_CHARACTER_END. The second is 33 to 38, from TOWN_NPC_PLACHTA
		// up to but not including NOT_USING_CHARACTER_END2. The valid values are therefore 0 to
		// 16, 30 to 32, 39 and 40. For example, TOWN_NPC_PAMELA (22) fails and TOWN_NPC_ESCHA (30)
		// passes.
		return (	((ushort)ADDITIONAL_INFORMATION.NONE <= (ushort)value) &&
					((ushort)value < (ushort)ADDITIONAL_INFORMATION.NUM) &&
					(
						((ushort)value < (ushort)ADDITIONAL_INFORMATION.TOWN_NPC_ASTRID)				|| 
						((ushort)ADDITIONAL_INFORMATION.NOT_USING_CHARACTER_END <= (ushort)value)
					) &&
					!(
						((ushort)ADDITIONAL_INFORMATION.TOWN_NPC_PLACHTA <= (ushort)value)			&&
						((ushort)value < (ushort)ADDITIONAL_INFORMATION.NOT_USING_CHARACTER_END2)
					)
				);
	}

}
