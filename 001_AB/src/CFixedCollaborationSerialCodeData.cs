/*
 * Holds one serial code entry tied to a collaboration ID, with its message, time strings and
 * unlock rule.
 */
using System;

[Serializable]
public class CFixedCollaborationSerialCodeData
{
	public int collaborationID;

	public string message;

	public string startTime;

	public string endTime;

	public CGameData.UNLOCK_CONDITION unlockCondition;

	public int unlockConditionTargetValue;
}
