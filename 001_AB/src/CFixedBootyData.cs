/*
 * Holds one booty record: a regular item ID, a property, and two short lists of item IDs and
 * probabilities that the constructor creates empty. The int properties widen the short fields.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CFixedBootyData
{
	public short _regularItemID;

	public short _property;

	public List<short> listItemID;

	public List<short> listProbability;

	public int regularItemID
	{
		get
		{
			return (int)this._regularItemID;
		}
	}

	public int property
	{
		get
		{
			return (int)this._property;
		}
	}

	public CFixedBootyData()
	{
		this.listItemID = new List<short>();
		this.listProbability = new List<short>();
	}
}
