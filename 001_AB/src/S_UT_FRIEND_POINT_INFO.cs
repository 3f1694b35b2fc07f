/// <summary>
/// Pairs an acquisition count with the points gained; Print logs both.
/// </summary>
public class S_UT_FRIEND_POINT_INFO
{
	public int	NUM;			//	取得回数
	public int	POINT;		//	取得フレポ
	
	public void Print()
	{
		UnityEngine.Debug.Log(NUM);
		UnityEngine.Debug.Log(POINT);
	}

}
