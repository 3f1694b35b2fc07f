/// <summary>
/// Holds per-item purchase records as byte IDs, ushort buy counts and last-buy date strings, all
/// logged by Print.
/// </summary>
public class S_UT_TIFANAS_CORE
{
	public byte[]	TIFANAS_ID;				//	ティファナスID
	public ushort[]	BUY_COUNT;				//	購入回数
	public string[]	BUY_DATE;				//	最後に購入した日時
	
	public void Print()
	{
		UnityEngine.Debug.Log(TIFANAS_ID);
		UnityEngine.Debug.Log(BUY_COUNT);
		UnityEngine.Debug.Log(BUY_DATE);
	}
}
