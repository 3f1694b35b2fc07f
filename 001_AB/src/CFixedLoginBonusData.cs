/*
 * Serializable login bonus row: a reward category from CGameData.REWARD_CATEGORY, an item table, a
 * reward value, and message and explanation text.
 */
using UnityEngine;

[System.Serializable]
public class CFixedLoginBonusData
{
	//-------------------------------------------
	// 必要CSVカラム
	//-------------------------------------------
	public CGameData.REWARD_CATEGORY rewardCategory;

	public int		itemTable;
	public int		rewardValue;
	public string	message;
	public string	explanation;
}
