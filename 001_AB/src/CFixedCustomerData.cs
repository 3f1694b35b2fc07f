/*
 * Holds one customer: a category choosing character or facility, both IDs, a flag, a times count,
 * an unlock rule and a banner ID. The static checks bound the two enums.
 */
using System;

[Serializable]
public class CFixedCustomerData
{
	public enum CATEGORY
	{
		CHARACTER,
		FACILITY,
		NUM
	}

	public enum RARE_REWARD_ID
	{
		NONE = 0,
		LARGE_AMOUNT,
		PROTECTOR,
		MATERIAL,
		NUM
	}

	public string name;

	public CFixedCustomerData.CATEGORY category;

	public int characterID;

	public int facilityID;

	public bool flag;

	public int times;

	public CGameData.UNLOCK_CONDITION unlockCondition;

	public int unlockConditionTargetValue;

	public int bannerID;

	public static bool IsCategoryValid(CFixedCustomerData.CATEGORY category)
	{
		// CHARACTER is 0 and counts as valid here, while RARE_REWARD_ID treats its 0 value, NONE,
		// as invalid.
		return category >= CFixedCustomerData.CATEGORY.CHARACTER && category < CFixedCustomerData.CATEGORY.NUM;
	}

	public static bool IsRareRewardIDValid(CFixedCustomerData.RARE_REWARD_ID id)
	{
		return id > CFixedCustomerData.RARE_REWARD_ID.NONE && id < CFixedCustomerData.RARE_REWARD_ID.NUM;
	}
}
