/*
 * Holds one collaboration's name, banner ID, and start and end times as strings.
 */
using System;

[Serializable]
public class CFixedCollaborationData
{
	public string name;

	public int bannerID;

	public string startTime;

	public string endTime;
}
