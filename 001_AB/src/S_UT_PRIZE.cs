/// <summary>
/// Holds prizes as four arrays (type, table ID, table row and message). Print logs each array.
/// </summary>
public class S_UT_PRIZE
{
	public int[]	PRIZE_TYPE;				//	賞品タイプ
	public int[]	TABLE_ID;					//	テーブルID
	public int[]	TABLE_ROW;				//	テーブル行数
	public string[]	MESSAGE;					//	報酬画面メッセージ
	
	public void Print()
	{
		UnityEngine.Debug.Log(PRIZE_TYPE);
		UnityEngine.Debug.Log(TABLE_ID);
		UnityEngine.Debug.Log(TABLE_ROW);
		UnityEngine.Debug.Log(MESSAGE);
	}
}
