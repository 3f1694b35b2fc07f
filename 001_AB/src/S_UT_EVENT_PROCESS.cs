/// <summary>
/// Running processes of one event. PROCESS_ID and PARAM_0..2 are parallel by index.
/// </summary>
public class	S_UT_EVENT_PROCESS
{
	public ushort	EVENT_ID;			//	イベントID
	public byte[] PROCESS_ID;	//	実行されているプロセス
	public int[] PARAM_0;			//	プロセス パラメータ0
	public int[] PARAM_1;			//	プロセス パラメータ1
	public int[] PARAM_2;	//	プロセス パラメータ2
	
	public void Print()
	{
		UnityEngine.Debug.Log(EVENT_ID);
		UnityEngine.Debug.Log(PROCESS_ID);
		UnityEngine.Debug.Log(PARAM_0);
		UnityEngine.Debug.Log(PARAM_1);
		UnityEngine.Debug.Log(PARAM_2);
	}
};
