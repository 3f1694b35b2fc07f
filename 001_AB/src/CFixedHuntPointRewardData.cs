/*
 * Serializable reward row: a point threshold, present code and recipe book IDs, and a limit time
 * kept as a string.
 */
using UnityEngine;

[System.Serializable]
public class CFixedHuntPointRewardData
{
	//-------------------------------------------
	// ハント経験値報酬情報
	//-------------------------------------------
	public int thresholdPoint;
	public int presentCodeID;
	public int recipeBookID;
	public string limitTime;
}
