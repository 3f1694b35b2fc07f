/*
 * Serializable hunt record with an area, points, a cost and its type, a free flag, and string
 * start and end times.
 */
using UnityEngine;

[System.Serializable]
public class CFixedHuntData
{
	//-------------------------------------------
	// クラス変数
	//-------------------------------------------
	public enum COST_TYPE
	{
		/// <summary>
		/// costType is stored as an int, so compare it with (int)COST_TYPE.LP or
		/// (int)COST_TYPE.GEM. NUM equals 2, the count of real cost types.
		/// </summary>
		LP = 0,
		GEM,
		NUM
	}

	public const int NUM_FREE_FLAG	= 5;
	public const int NUM_FREE_STOCK	= 2;

	//-------------------------------------------
	// クエストクリア情報
	//-------------------------------------------
	public int requestType;
	public int areaID;
	public int standardPoint;
	public int mainColorCharge;
	public int costType;
	public int cost;
	public int freeFlag;
	public string startTime;
	public string endTime;
}
