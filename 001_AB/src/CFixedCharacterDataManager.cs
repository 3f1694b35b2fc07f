/*
 * Keeps character records in a fixed-size array reached by ID, with slot 0 never returned. A
 * negative size leaves the array null; GetNum then gives 0 and GetData gives null.
 */
using System;

[Serializable]
public class CFixedCharacterDataManager
{
	private CFixedCharacterData[] arrayData;

	public CFixedCharacterDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		this.arrayData = new CFixedCharacterData[num];
	}

	private bool IsIndexValid(int index)
	{
		return index >= 0 && index < this.arrayData.Length;
	}

	private bool IsIDValid(int id)
	{
		return id > 0 && id < this.arrayData.Length;
	}

	public int GetNum()
	{
		if (this.arrayData == null)
		{
			Global.Assert(false);
			return 0;
		}
		return this.arrayData.Length;
	}

	public CFixedCharacterData GetData(int index)
	{
		if (this.arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		// With 10 slots, GetData(0) returns null quietly, GetData(10) fails the assertion and
		// returns null, and GetData(4) returns slot 4.
		if (!this.IsIDValid(index))
		{
			Global.Assert(this.IsIndexValid(index));
			return null;
		}
		return this.arrayData[index];
	}
}
