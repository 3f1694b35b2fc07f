/*
 * Keeps customer records in a fixed-size array reached by ID, with slot 0 never returned. A
 * negative size leaves the array null, so GetNum gives 0 and GetData null.
 */
using System;

[Serializable]
public class CFixedCustomerDataManager
{
	private CFixedCustomerData[] arrayData;
	public CFixedCustomerDataManager(int num) {
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		this.arrayData = new CFixedCustomerData[num];
	}
	private bool IsIndexValid(int index) {
		return index >= 0 && index < this.arrayData.Length;
	}
	private bool IsIDValid(int id) {
		return id > 0 && id < this.arrayData.Length;
	}
	public int GetNum() {
		if (this.arrayData == null)
		{
			Global.Assert(false);
			return 0;
		}
		return this.arrayData.Length;
	}
	public CFixedCustomerData GetData(int index) {
		if (this.arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		// With 4 slots, GetData(0) returns null without a failed assertion, while GetData(4) fails
		// it and returns null.
		if (!this.IsIDValid(index))
		{
			Global.Assert(this.IsIndexValid(index));
			return null;
		}
		return this.arrayData[index];
	}
}
