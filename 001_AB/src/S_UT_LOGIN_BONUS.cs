/// <summary>
/// Holds today's ID, the bonus item IDs and a reward-screen message; Print logs all three.
/// </summary>
public class S_UT_LOGIN_BONUS
{
	public int	TODAY_ID;				//	今日の日付ID
	public int[]	ITEM_ID;								//	アイテムIＤ
	public string MESSAGE;					//	報酬画面メッセージ
	
	public void Print()
	{
		UnityEngine.Debug.Log(TODAY_ID);
		UnityEngine.Debug.Log(ITEM_ID);
		UnityEngine.Debug.Log(MESSAGE);
	}
}
