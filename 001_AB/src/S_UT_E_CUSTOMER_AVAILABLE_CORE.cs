/// <summary>
/// Holds customer arrays for quests: available and assigned IDs as bytes, appear and clear times as
/// strings, and ushort deliver IDs. Print logs each array in turn.
/// </summary>
public class S_UT_E_CUSTOMER_AVAILABLE_CORE
{
	public byte[]	E_CUSTOMER_AVAILABLE_ID;	//	Eクエスト依頼可能者ID
	public byte[]	E_CUSTOMER_ID;				//	Eクエスト依頼者ID
	public string[]	APPEAR_TIME;				//	依頼者が現れた時刻
	public string[]	CLEAR_TIME;				//	依頼をクリアした時刻
	public ushort[]	DELIVER_ID;					//	クエストクリア時にプレゼントデータ紐付け先で使用したIDを保持
	
	public void Print()
	{
		UnityEngine.Debug.Log(E_CUSTOMER_AVAILABLE_ID);
		UnityEngine.Debug.Log(E_CUSTOMER_ID);
		UnityEngine.Debug.Log(APPEAR_TIME);
		UnityEngine.Debug.Log(CLEAR_TIME);
		UnityEngine.Debug.Log(DELIVER_ID);
	}
}
