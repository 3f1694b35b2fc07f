/*
 * Stores booty records in a fixed-size array and returns them by ID, where slot 0 is never
 * returned. A negative size leaves the array null, so GetNum gives 0 and GetData gives null.
 */
using System;

[Serializable]
public class CFixedBootyDataManager
{
	private CFixedBootyData[] arrayData;

	public CFixedBootyDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false, null);
			return;
		}
		this.arrayData = new CFixedBootyData[num];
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
			Global.Assert(false, null);
			return 0;
		}
		return this.arrayData.Length;
	}

	public CFixedBootyData GetData(int index)
	{
		if (this.arrayData == null)
		{
			Global.Assert(false, null);
			return null;
		}
		// IsIDValid rejects 0 but IsIndexValid accepts it, so with 5 slots GetData(0) returns null
		// without a failed assertion, while GetData(5) fails the assertion and returns null.
		if (!this.IsIDValid(index))
		{
			Global.Assert(this.IsIndexValid(index), null);
			return null;
		}
		return this.arrayData[index];
	}
}
