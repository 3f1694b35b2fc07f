/*
 * Serializable record that pairs a world ID and an area ID with a display position stored as an
 * SVectorI2.
 */
using UnityEngine;

[System.Serializable]
public class CFixedHighwayData
{
	//-------------------------------------------
	// public メンバ変数
	//-------------------------------------------
	public int worldID;
	public int areaID;

	public SVectorI2 displayPosition;
}
