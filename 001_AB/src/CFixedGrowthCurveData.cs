/*
 * Defines a growth-curve record that holds one int per level for NUM_LEVEL levels, plus an ID enum
 * of fixed curve identifiers. The constructor allocates the per-level array at full length, and
 * IsExperienceIndexValid checks that a level index fits it.
 */
using UnityEngine;

[System.Serializable]
public class CFixedGrowthCurveData
{
	//-------------------------------------------
	// クラス変数
	//-------------------------------------------
	public const int NUM_LEVEL	= 250;

	public enum ID
	{
		NONE								= 0,
		DEGREE_ATTACK_BONUS					= 1,
		DEGREE_DEFENSE_BONUS				= 2,
		DEGREE_HP_BONUS						= 3,
		CHARACTER_LEVEL_ATTACK_BONUS		= 4,
		CHARACTER_LEVEL_DEFENSE_BONUS		= 5,
		CHARACTER_LEVEL_HP_BONUS			= 6,
		GATHER_AND_STRENGTHEN				= 7,
		DAMAGE_INCREASE_BY_PASSED_TURN		= 8,
		DAMAGE_INCREASE_BY_REMAINING_TURN	= 9,
		PLAYER_RANK							= 10,
		FRIEND_ATTACK						= 11,

		/// <summary>
		/// Each _TOP and _END name aliases the first and last member of its group, so the range is
		/// inclusive: EQUIPMENT_TOP through EQUIPMENT_END covers 12, 13 and 14.
		/// </summary>
		EQUIPMENT_TOP						= 12,
		EQUIPMENT_1							= 12,
		EQUIPMENT_2							= 13,
		EQUIPMENT_3							= 14,
		EQUIPMENT_END						= 14,

		/// <summary>
		/// The same inclusive pattern applies here: 15 to 17 spans three quality levels.
		/// </summary>
		QUALITY_LEVEL_TOP					= 15,
		QUALITY_LEVEL_1						= 15,
		QUALITY_LEVEL_2						= 16,
		QUALITY_LEVEL_3						= 17,
		QUALITY_LEVEL_END					= 17,

		EQUIPMENT_COST						= 18,
		FRIEND_CAPACITY						= 19,
		LP									= 20,
		DELIVERY_REQUEST_QUALITY			= 21,

		/// <summary>
		/// Values jump here from 21 to 52, and later skip 59 to 61 and 65 to 84. Only the listed
		/// numbers have names.
		/// </summary>
		EARN_AND_STRENGTHEN_ATTACK			= 52,
		EARN_AND_STRENGTHEN_DEFENCE			= 53,
		EARN_AND_STRENGTHEN_GATHER			= 54,

		ADDITIONAL_TURN_PER_GENERATION		= 55,

		RANK_1_PASSER_RECOVERY_VALUE		= 56,
		RANK_2_PASSER_RECOVERY_VALUE		= 57,
		RANK_3_PASSER_RECOVERY_VALUE		= 58,
		RANK_1_PASSER_SSS_RECOVERY_VALUE	= 62,
		RANK_2_PASSER_SSS_RECOVERY_VALUE	= 63,
		RANK_3_PASSER_SSS_RECOVERY_VALUE	= 64,

		LEVELUP_QUEST_QP_VALUE				= 85,
		LEVELUP_QUEST_MONSTER_HP_VALUE		= 86,
		LEVELUP_QUEST_MONSTER_ATTACK_VALUE	= 87,
		LEVELUP_QUEST_MONSTER_DEFENCE_VALUE	= 88,
	}

	//-------------------------------------------
	// 汎用関数
	//-------------------------------------------

	public static bool IsExperienceIndexValid( int index )
	{
		// Accepts 0 to 249, which matches the length of arrayExperience built in the constructor.
		return (0 <= index && index < NUM_LEVEL);
	}

	//-------------------------------------------
	// メンバ変数
	//-------------------------------------------

	public int[] arrayExperience = null;

	//-------------------------------------------
	// 公開関数
	//-------------------------------------------

	public CFixedGrowthCurveData()
	{
		arrayExperience = new int[NUM_LEVEL];
	}
}
