/*
 * Holds one degree entry: name, rank, required result and character ID.
 */
using System;

[Serializable]
public class CFixedDegreeData
{
	public string name;

	public int rank;

	public int requiredResult;

	public int characterID;
}
