/*
 * Serializable rank record with a name, a maximum property, a bonus, a maximum level and a quality
 * parameter, plus a check that a rank value lies between 0 and 9.
 */
using UnityEngine;

[System.Serializable]
public class CFixedItemRankData
{
	//-------------------------------------------
	// クラス定数
	//-------------------------------------------
	public const int	NUM_ITEM_RANK	= 10;

	//-------------------------------------------
	// 汎用関数
	//-------------------------------------------
	public static bool IsItemRankValid( int value )
	{
		// NUM_ITEM_RANK is 10, so 9 passes and 10 fails.
		return ( 0 <= value && value < NUM_ITEM_RANK );
	}

	//-------------------------------------------
	// メンバ変数
	//-------------------------------------------

	public string name;
	public int maxProperty;
	public int bonus;
	public int maxLevel;
	public int qualityParameter;
}
