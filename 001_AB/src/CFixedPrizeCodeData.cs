/*
 * One prize code: a validity window as start and end strings, NUM_REWARD (8) reward slots in three
 * parallel arrays, and text fields.
 */
using System;
using UnityEngine;

[Serializable]
public class CFixedPrizeCodeData
{
	public const int NUM_REWARD = 8;


	public CFixedPrizeCodeData()
	{
		// Slot i of the reward is spread across all three arrays, so they must stay the same
		// length.
		arrayRewardCategory	= new CGameData.REWARD_CATEGORY[ NUM_REWARD ];
		arrayRewardID		= new int[ NUM_REWARD ];
		arrayRewardNum		= new int[ NUM_REWARD ];
	}


	public String			startTime;
	public String			endTime;
	public CGameData.REWARD_CATEGORY[]	arrayRewardCategory;
	public int[]			arrayRewardID;
	public int[]			arrayRewardNum;
	public String			explanation;
	public String			comment;
	public int				apology;
	public int				num;
}
