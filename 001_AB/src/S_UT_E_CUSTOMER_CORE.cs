/// <summary>
/// Holds per-customer arrays of byte IDs, byte delivery counts (at most 255) and last-delivery date
/// strings, each logged by Print.
/// </summary>
public class S_UT_E_CUSTOMER_CORE
{
	public byte[]	E_CUSTOMER_ID;			//	Eクエスト依頼者ID
	public byte[]	DELIVER_COUNT;			//	納品回数
	public string[]	LAST_DELIVER_DATE;		//	最後に納品した日時
	
	public void Print()
	{
		UnityEngine.Debug.Log(E_CUSTOMER_ID);
		UnityEngine.Debug.Log(DELIVER_COUNT);
		UnityEngine.Debug.Log(LAST_DELIVER_DATE);
	}
}
