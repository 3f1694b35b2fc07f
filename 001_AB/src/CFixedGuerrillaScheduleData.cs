/*
 * Plain serializable record of one schedule entry: a banner ID, start and end day and time kept as
 * strings, and a day limit.
 */
using UnityEngine;

[System.Serializable]
public class CFixedGuerrillaScheduleData
{
	//-------------------------------------------
	// public メンバ変数
	//-------------------------------------------

	public int bannerID;
	public string startDay;
	public string endDay;
	public string startTime;
	public string endTime;
	public int dayLimit;
}
