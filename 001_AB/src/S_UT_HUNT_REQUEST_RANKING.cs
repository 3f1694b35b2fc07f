/// <summary>
/// Holds ranking rows as three arrays (points, names and ranks), which Print logs as whole arrays.
/// </summary>
public class S_UT_HUNT_REQUEST_RANKING
{
	public uint[]	REQUEST_POINT;	//	討伐貢献度
	public string[]	NAME;			//	プレイヤー名
	public ushort[]	RANK;			//	プレイヤーランキング
	
	public void Print()
	{
		UnityEngine.Debug.Log(REQUEST_POINT);
		UnityEngine.Debug.Log(NAME);
		UnityEngine.Debug.Log(RANK);
	
		
	}
}
