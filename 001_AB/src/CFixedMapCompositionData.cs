/*
 * Serializable map composition record: an area ID and a difficulty, plus two int arrays of
 * NUM_COMPONENT (15) entries each.
 */
using UnityEngine;

[System.Serializable]
public class CFixedMapCompositionData
{
	//-------------------------------------------
	// クラス定数
	//-------------------------------------------

	public const int NUM_COMPONENT = 15;

	//-------------------------------------------
	// メンバ変数
	//-------------------------------------------

	public int	areaID;
	public int	difficulty;
	public int[]	arrayPanelID;
	public int[]	arrayNumPanel;

	//-------------------------------------------
	// 公開関数
	//-------------------------------------------

	public CFixedMapCompositionData()
	{
		// Both arrays get the same length, so one index from 0 to 14 addresses the matching
		// element in each.
		arrayPanelID = new int[NUM_COMPONENT];
		arrayNumPanel = new int[NUM_COMPONENT];
	}
}
