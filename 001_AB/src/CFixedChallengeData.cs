/*
 * Describes one challenge: a clear condition (category, ID, value), a reward (category, ID, value)
 * and two unlock conditions held as matching category and ID arrays. The static checks accept only
 * the values strictly between NONE and NUM, and IsHiddenFlag reads a bit packed into the second
 * unlock ID.
 */
using System;

[Serializable]
public class CFixedChallengeData
{
	public enum CLEAR_CONDITION_CATEGORY
	{
		NONE = 0,
		COMPANIONSHIP,
		REQUEST_CLEAR_TIMES,
		INTERCEPT_CLEAR_TIMES,
		GET_DRESSUP_NUM,
		GALLERY_ACHIEVE_NUM,
		EPISODE_PERFECT_NUM,
		GET_SSS_EQUIP_NUM_BY_CHARA,
		GET_SS_EQUIP_NUM_BY_CHARA,
		GET_S_EQUIP_NUM_BY_CHARA,
		GET_PLUS_EQUIP_NUM,
		BUY_RECIPE_BOOK,
		MIXED_RECIPE_NUM,
		QUEST_STAR_NUM,
		NUM
	}

	public enum UNLOCK_CONDITION_CATEGORY
	{
		NONE = 0,
		CHALLENGE,
		CHARACTER,
		QUEST,
		RECIPE_BOOK,
		GRADE,
		NUM
	}

	public enum REWARD_CATEGORY
	{
		NONE = 0,
		ITEM,
		MONEY,
		GEM,
		GP,
		FACILITY,
		QUEST,
		RECIPE_BOOK,
		CHARACTER_LEVEL,
		GACHA_TICKET,
		LP_TICKET,
		NUM
	}

	/// <summary>
	/// The constructor and IsUnlockConditionIndexValid use the literal 2 rather than this constant,
	/// so changing it alone leaves both arrays and the index check at 2.
	/// </summary>
	public const int NUM_UNLOCK_CONDITION = 2;

	public string explanation;

	public CFixedChallengeData.CLEAR_CONDITION_CATEGORY clearConditionCategory;

	public int clearConditionID;

	public int clearConditionValue;

	public CFixedChallengeData.REWARD_CATEGORY rewardCategory;

	public int rewardID;

	public int rewardValue;

	public CFixedChallengeData.UNLOCK_CONDITION_CATEGORY[] arrayUnlockConditionCategory;

	public int[] arrayUnlockConditionID;

	public bool IsHiddenFlag
	{
		get
		{
			// Bit 0 of the second unlock ID is the flag, so an ID of 5 reads as hidden and 4 does
			// not; slot 1 always exists because the constructor sizes the array to 2.
			return (this.arrayUnlockConditionID[1] & 1) > 0;
		}
	}

	public CFixedChallengeData()
	{
		this.arrayUnlockConditionCategory = new CFixedChallengeData.UNLOCK_CONDITION_CATEGORY[2];
		this.arrayUnlockConditionID = new int[2];
	}

	public static bool IsClearConditionCategoryValid(CFixedChallengeData.CLEAR_CONDITION_CATEGORY category)
	{
		// NONE and NUM both fail, so only COMPANIONSHIP through QUEST_STAR_NUM pass.
		return category > CFixedChallengeData.CLEAR_CONDITION_CATEGORY.NONE && category < CFixedChallengeData.CLEAR_CONDITION_CATEGORY.NUM;
	}

	public static bool IsRewardCategoryValid(CFixedChallengeData.REWARD_CATEGORY category)
	{
		return category > CFixedChallengeData.REWARD_CATEGORY.NONE && category < CFixedChallengeData.REWARD_CATEGORY.NUM;
	}

	public static bool IsUnlockConditionCategoryValid(CFixedChallengeData.UNLOCK_CONDITION_CATEGORY category)
	{
		return category > CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.NONE && category < CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.NUM;
	}

	public static bool IsUnlockConditionIndexValid(int index)
	{
		// Accepts 0 and 1, the two slots of both unlock arrays.
		return index >= 0 && index < 2;
	}
}
