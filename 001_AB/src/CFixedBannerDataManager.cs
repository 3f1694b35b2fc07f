/*
 * Keeps a fixed-size array of banner records read by zero-based index. A negative size fails
 * Global.Assert and leaves the array null, after which GetNum returns 0 and GetData returns null.
 */
using System;

[Serializable]
public class CFixedBannerDataManager
{
	private CFixedBannerData[] arrayData;
	public CFixedBannerDataManager(int num) {
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		// Slots start as null, so GetData returns null for any slot never assigned.
		this.arrayData = new CFixedBannerData[num];
	}
	private bool IsIndexValid(int index) {
		return index >= 0 && index < this.arrayData.Length;
	}
	public int GetNum() {
		if (this.arrayData == null)
		{
			Global.Assert(false);
			return 0;
		}
		return this.arrayData.Length;
	}
	public CFixedBannerData GetData(int index) {
		if (this.arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		if (!this.IsIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}
		return this.arrayData[index];
	}
}
