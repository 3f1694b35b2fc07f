/*
 * Pairs a quest ID with a start-time string, both read-only through properties and set to 0 and an
 * empty string by the constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class CFixedQuestStartTimeData
{
	/* コンストラクタ */
	public CFixedQuestStartTimeData()
	{
		questID = 0;
		startTime = String.Empty;
	}


	public short QuestID {
		get {
			return questID;
		}
	}
	
	public String StartTime {
		get {
			return startTime;
		}
	}


	private short questID;
	private string startTime;
}
