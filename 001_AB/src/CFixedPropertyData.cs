/*
 * One property definition: text, an exclusive group, a probability, per-category inheritance
 * flags, NUM_EFFECT effects and NUM_MATERIAL material IDs. The two enums also serve as array sizes
 * and validity ranges, so new members must go before NUM.
 */
using System;
using UnityEngine;

[Serializable]
public class CFixedPropertyData
{
	/// <summary>
	/// Values 0 to 5 index arrayInheritableCategory, whose length is NUM (6).
	/// </summary>
	public enum INHERITABLE_CATEGORY : int
	{
		WEAPON,
		PROTECTOR,
		ACCESSORY,
		USE,
		OTHER,
		PARTNER_CHARA,
		NUM,
	}
	
	/// <summary>
	/// The explicit values keep each category's number fixed if members are reordered; NUM follows
	/// 43 and so equals 44.
	/// </summary>
	public enum PROPERTY_CATEGORY : int
	{
		NONE						= 0,
		CHANGE_PRICE				= 1,		/* アイテムの売値を参照している特性（価格変動等） */
		ADD_PROPERTY_COST			= 2,		/* 全神具の必要育成ＰＴを増減（ホワイトジェムとか） */
		CHANGE_QUALITY				= 3,
		ALCHEMYPLUS					= 4,		/* アイテムの品質が上がるとアイテム取得率増減（昇華確率上昇） */
		EXPPLUS						= 5,		/* アイテムの品質が上がると獲得経験値増減（昇華経験値アップ）*/
		CRITICAL					= 6,		/* クリティカル発動率増減	*/
		CHANGE_PARAMETER			= 7,		/* ステータス増減 */
		CHANGE_ALL_PARAMETER		= 8,		/* 全ステータス増減 */
		CHANGE_POWER				= 9,		/* 攻撃力を元に計算する攻撃	*/
		CHANGE_SKILL_POWER			= 10,		/* スキル威力に関する特性 */
		CHANGE_HEALING_POWER		= 11,		/* 回復力に関する特性 */
		TYPEATKPLUS					= 12,		/* 攻撃技タイプごとの威力に関する特性（戦闘、魔術、格闘、小弓）*/
		ABSORB_DAMAGE				= 13,		/* 攻撃属性に応じてダメージ吸収 */
		ATTRIBUTE_DEFENSE			= 14,		/* 攻撃技属性に対する防御特性 */
		CHANGE_RANGE				= 15,		/* 範囲効果に対する特性 */
		ATTRIBUTE_ATTACK			= 16,		/* 攻撃属性付与特性（５属性） */
		ALL_ATTRIBUTE_ATTACK		= 17,		/* 攻撃属性付与特性（全属性）*/
		CHANGE_STATUS				= 18,		/* ステータス異常を引き起こす特性 */
		CHANGE_PARAMETER_TEMPORARILY = 19,		/* ステータスを一時的に増減させる */
		CHANGE_TURN					= 20,		/* ステータス異常のターン数を元に処理 */
		CHANGE_PARAMETER_TEMPORARILY_FIX = 21,	/* ステータスを増減させる（時間経過を伴わない） */
		DECREAS_SP					= 22,		/* ＳＰコストに関する特性 */
		DECOIL_DAMAGE				= 23,		/* ダメージの回り込み特性 */
		NATURAL_RECOVERY			= 24,		/* ターン経過での回復特性 */
		ASSIST_PROBABILITY			= 25,		/* ヒット＆アウェイの発動率増加特性 */
		CHANGE_SKILL_POWER_ALT		= 26,
		CRITICAL_POWER				= 27,		/* クリティカル威力増減 */
		DETECT_MONSTER_DROP			= 28,		/* 神具取得率増減 */
		INFIGHTER					= 29,		/* 確定クリティカル */
		DODGE_PROBABILITY			= 30,		/* 攻撃回避率増減 */
		REQUEST_POINT_BONUS			= 31,		/* クリア条件に関するボーナス */
		REQUEST_DAMAGE_BONUS		= 32,		/* 被ダメージクリア条件ボーナス */
		REQUEST_BONUS				= 33,		/* クリア条件ボーナス */
		PANEL_BONUS_EXECUTANT		= 34,
		PANEL_BONUS_TARGET			= 35,
		REQUEST_PARAMETER_BONUS		= 36,		/* クリア条件に関するボーナス */
		EVENT_BONUS					= 37,		/* イベントに関するボーナス　*/
		REQUEST_POINT_ATTACK		= 38,
		COLOR_CHARGE_BONUS			= 39,		/* カラーチャージに関するボーナス　*/
		PARTNER_CHARACTRISTIC		= 40,		/* （パートナーキャラ用） */
		CHANGE_SKILL_POWER_PARTNER	= 41,		/* （パートナーキャラ用） */
		CRITICAL_POWER_PARTNER		= 42,		/* （パートナーキャラ用） */
		STATUS_RESISTANCE			= 43,		/* 状態異常付加回避率    */
		NUM,
	}
	
	
	public const int NUM_EFFECT	= 2;
	public const int NUM_MATERIAL =	2;


	public CFixedPropertyData()
	{
		// Creates 6 false flags, 2 effect slots and 2 material IDs of 0, indexed by
		// INHERITABLE_CATEGORY, 0 to 1 and 0 to 1.
		arrayInheritableCategory = new bool[ (int)INHERITABLE_CATEGORY.NUM ];
		arrayEffect				= new SFixedPropertyEffectData[ NUM_EFFECT ];
		arrayMaterial			= new int[ NUM_MATERIAL ];
	}


	public static bool IsInheritableCategoryValid( INHERITABLE_CATEGORY value )
	{
		// Accepts WEAPON (0) through PARTNER_CHARA (5) and rejects NUM.
		return ( value >= (INHERITABLE_CATEGORY)0 && value < INHERITABLE_CATEGORY.NUM );
	}
	
	public static bool IsPropertyCategoryIDValid( PROPERTY_CATEGORY value )
	{
		// Rejects NONE as well as NUM and above, so valid IDs are 1 to 43; the inheritable check,
		// by contrast, accepts 0.
		return ( value > PROPERTY_CATEGORY.NONE && value < PROPERTY_CATEGORY.NUM );
	}


	public String		name;
	public String		explanation;
	public int			exclusiveCategory;			// プロパティ効果の排他グループid
	public int			probability;
	public bool[]		arrayInheritableCategory;	// アイテム属性成長用 継承可能なカテゴリー
	public SFixedPropertyEffectData[]	arrayEffect;
	public int[]		arrayMaterial;
}
