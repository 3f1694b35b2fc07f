/*
 * Stores costume records in a fixed-size array and returns them by ID, with slot 0 reserved. A
 * negative size fails Global.Assert and leaves the array null, so GetNum gives 0 and GetData gives
 * null.
 */
using System;

[Serializable]
public class CFixedCostumeDataManager
{
	private CFixedCostumeData[] arrayData;

	public CFixedCostumeDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		this.arrayData = new CFixedCostumeData[num];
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

	public CFixedCostumeData GetData(int index)
	{
		if (this.arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		if (!this.IsIDValid(index))
		{
			// ID 0 passes this assertion and returns null silently; only IDs at or past the length
			// fail it.
			Global.Assert(this.IsIndexValid(index));
			return null;
		}
		return this.arrayData[index];
	}
}
