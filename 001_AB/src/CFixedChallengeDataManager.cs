/*
 * Keeps challenge records in a fixed-size array and returns them by ID, with slot 0 reserved. A
 * negative size fails Global.Assert and leaves the array null, so GetNum gives 0 and GetData gives
 * null.
 */
using System;

[Serializable]
public class CFixedChallengeDataManager
{
	private CFixedChallengeData[] arrayData;

	public CFixedChallengeDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false, null);
			return;
		}
		this.arrayData = new CFixedChallengeData[num];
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

	public CFixedChallengeData GetData(int index)
	{
		if (this.arrayData == null)
		{
			Global.Assert(false, null);
			return null;
		}
		// ID 0 is refused without a failed assertion because IsIndexValid(0) holds; IDs at or past
		// the length fail the assertion, and both cases return null.
		if (!this.IsIDValid(index))
		{
			Global.Assert(this.IsIndexValid(index), null);
			return null;
		}
		return this.arrayData[index];
	}
}
