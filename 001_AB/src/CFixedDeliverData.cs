/*
 * Holds one delivery request: the customer, a quest-ID range, companionship bounds, a probability
 * and term, the requested item terms and the reward. requestedNumber also carries a hide flag.
 */
using System;

[Serializable]
public class CFixedDeliverData
{
	public int customerID;

	public int startQuestID;

	public int endQuestID;

	public int minCompanionship;

	public int maxCompanionship;

	public int probability;

	public int term;

	public int requestedItemID;

	public int requestedNumber;

	public int requestedQuality;

	public int requestedPropertyID;

	public int rewardCompanionship;

	public CGameData.REWARD_CATEGORY rewardCategory;

	public int rewardID;

	public int rewardNumber;

	public int RequestedNumber
	{
		get
		{
			// The low 16 bits are the count and bit 16 is HideFlag, so 65546 means 10 items with
			// the flag set.
			return this.requestedNumber & 65535;
		}
	}

	public bool HideFlag
	{
		get
		{
			return (this.requestedNumber & 65536) > 0;
		}
	}
}
