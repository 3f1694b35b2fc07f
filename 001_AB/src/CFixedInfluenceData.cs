using System;

#if UNITY_EDITOR || STELLA
#endif


[Serializable]
public class CFixedInfluenceData
{
	public enum CATEGORY
	{
		NONE = 0,
		WARP,                           /* ワープ。			*/
		MOVE,                           /* 吹っ飛ばし。		*/
		GATHER_ITEM,                    /* アイテム集中配布。*/
		REACT,                          /* 反応。			*/
		GOAL,                           /* ゴール。			*/
		DUMMY_6,                        /* IDを合わせるためにこの位置にダミーをかましておく。 */
		GATHER_MONEY,                   /* イェンピック集中。*/
		GET_ITEM,                       /* アイテムゲット。	*/
		GET_MONEY,                      /* イェンピック。	*/
		STRENGTHEN,                     /* 強化。			*/
		DAMAGE,                         /* ダメージ。		*/
		RECOVER_HP,                     /* ライフ回復。		*/
		RECOVER_HP_MEMBER,              /* 味方全員ライフ回復。 */
		TANTORIS_SKILL,                 /* スキル発動。		*/
		SET_STATUS,                     /* 状態付加。		*/				
		SET_PARAMETER,                  /* 能力変化。		*/
		CHANGE_MOVE_CARD,               /* カード強化。		*/  
		GET_FLAG,                       /* フラグ取得。		*/
		DAMAGE_INCREASE_BY_PASSED_TURN, /* 経過ターンでダメージ増加。		*/
		DAMAGE_INCREASE_BY_REMAINING_TURN,  /* 残りターンでダメージ増加。		*/ 
		TERRAIN_EFFECT,                     /* 重なりによる地形提示。		*/               
		INCREASE_EXP,                       /* 経験値取得。		*/               
		DAMAGE_AND_RECOVER_HP,              /* ライフ吸収。		*/
		GET_CONQUEST,                       /* 制圧率上昇。		*/
		MONSTER_BASE,                   /* モンスターの出現予想マス。		*/
		SET_PARAMETER_FIX,              /* ステータス変化（再計算しない）。		*/
		RANDOM,							/* ランダム。		*/
		KOBONUS,						/* 抗ボーナス。		*/
		GATE_SWITCH,					/* ゲートのオンオフ。*/
		GATE,							/* ゲート。			*/	
		FEVER_BATTLE,					/* フィーバー戦闘。	*/
		FEVER_ITEM,						/* フィーバー取得。	*/
		FEVER_MONEY,					/* フィーバー取得。	*/
		CLEAR_STATUS,					/* 状態異常を初期化。*/
		RECOVER_SP_MEMBER,              /* メンバーSP回復 */
		RECOVER_SP,                     /* SP回復 */
		RESURRECT,						/* 蘇生 */
		RECOVER_SP_TURN_END,			/* ターンエンドでSP回復 */
		DISCARD_MOVE_CARD,				/* ムーブカードの捨て */
		ADD_REACT,						/* リアクション追加 */
		RECOVER_SP_PASSER,				/* 通った人がSP回復 */
		MOVE_CARD_VARIABLE,				/* ムーブカードの割合変動 */
		DAMAGE_INCREASE_BY_DISTANCE,	/* プレイヤー間距離でオトモダチ補正 */  
		CHANGE_MOVE_CARD_MAX,			/* ムーブカードを最大まで変動 */
		REACT_ONCE,						/* 特定マスで１回のみリアクション追加 */
		CHANGE_MOVE_CARD_MIN,			/* ムーブカードを最小まで変動 */
		DAMAGE_INCREASE_BY_MP,          /* アサルトボーナス */

		NUM,
	};
	public static bool IsCategoryValid(int value)
	{
		return (0 < value && value < (int)CATEGORY.NUM);
	}

	public enum TARGET_TYPE
	{
		PLAYER = 0,
		MONSTER,
		PANEL,
		DIRECTION,
		RADIAL_DIRECTION,
		PLAYER_CRUCIFORM,
		MONSTER_CRUCIFORM,
		PANEL_CRUCIFORM,
		PLAYER_RANDOM,
		MONSTER_RANDOM,
		PANEL_RANDOM,
		THICK_DIRECTION,
		PLAYER_SQUARE,
		MONSTER_SQUARE,
		PANEL_SQUARE,
        PLAYER_OCTAS,
		MONSTER_OCTAS,
		PANEL_OCTAS,
        BOMB_PANEL,
        
		NUM,
	};
	public static bool IsTargetTypeValid(int value)
	{
		return (0 <= value && value < (int)TARGET_TYPE.NUM);
	}

	public CATEGORY category = CATEGORY.NONE;
	public TARGET_TYPE selectableTarget = TARGET_TYPE.PLAYER;
	public TARGET_TYPE effectiveTarget = TARGET_TYPE.PLAYER;
	public int range = 0;
	public int area = 0;
	public const int NUM_POWER = 3;
	public int[] arrayPower = null;
	public int effectID;
	public SE_ID fireSEID;
	public SE_ID hitSEID;

	public CFixedInfluenceData()
	{
		arrayPower = new int[NUM_POWER];
	}
};
