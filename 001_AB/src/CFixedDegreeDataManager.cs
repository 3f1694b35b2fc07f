/*
 * Keeps degree records in a fixed-size array read by plain zero-based index, so slot 0 is returned
 * like any other. A negative size leaves the array null, and GetNum then gives 0.
 */
using System;

[Serializable]
public class CFixedDegreeDataManager
{
	private CFixedDegreeData[] arrayData;

	public CFixedDegreeDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		this.arrayData = new CFixedDegreeData[num];
	}

	private bool IsIndexValid(int index)
	{
		return index >= 0 && index < this.arrayData.Length;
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

	public CFixedDegreeData GetData(int index)
	{
		if (this.arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		// Any index outside 0 to length minus 1 fails the assertion and returns null.
		if (!this.IsIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}
		return this.arrayData[index];
	}
}
