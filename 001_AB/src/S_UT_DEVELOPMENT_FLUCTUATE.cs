/// <summary>
/// Holds four changing development values: two bytes, a ushort quest ID and a date string. Print
/// logs each of them in declaration order.
/// </summary>
public class S_UT_DEVELOPMENT_FLUCTUATE
{
	public byte	INITIAL_MAP;//	初期マップ
	public byte	CHALLENGE_CLEAR_NUM;//	挑戦クエストクリア回数
	public ushort	INTERCEPT_QUEST_ID;//	インターセプタークエストID
	public string	SUPPORT_REQUEST_DATE;//	支援クエスト依頼日時
	
	public void Print()
	{
		UnityEngine.Debug.Log(INITIAL_MAP);

		UnityEngine.Debug.Log(CHALLENGE_CLEAR_NUM);

		UnityEngine.Debug.Log(INTERCEPT_QUEST_ID);

		UnityEngine.Debug.Log(SUPPORT_REQUEST_DATE);

	}
}
