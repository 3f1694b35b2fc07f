/// <summary>
/// Holds a uint contribution total and a ushort reward count, both logged by Print.
/// </summary>
public class S_UT_HUNT_REQUEST_CORE
{
	public uint	REQUEST_POINT;	//	現在の討伐貢献度
	public ushort	REWARD_COUNT;	//	本イベントで報酬獲得した数
	
	public void Print()
	{
		UnityEngine.Debug.Log(REQUEST_POINT);
		UnityEngine.Debug.Log(REWARD_COUNT);
	}
}
