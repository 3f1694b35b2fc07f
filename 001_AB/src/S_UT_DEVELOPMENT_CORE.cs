/// <summary>
/// Holds one player's development state as plain public fields: intercept quest dates, progress,
/// clear counts and score, support and customer clear counts, and five numbered limited-challenge
/// slots. Dates are strings and counts are fixed-width integers, so the ushort counters stop at
/// 65535 and the byte score at 255. Print writes every field to the Unity log in declaration order;
/// string fields left unassigned log as Null.
/// </summary>
public class S_UT_DEVELOPMENT_CORE
{
	public string	INTERCEPT_APPEAR_DATE;//	インターセプトクエスト現れる日時
	public string	INTERCEPT_CLEAR_DATE;//	インターセプトクリア日時
	public uint	INTERCEPT_PROGRESS;//	インターセプト進行度(NPC0～999：1%～100%／PC1000～1999：1%～100%)
	public ushort	INTERCEPT_CLEAR_NUM;//	インターセプトクリア回数
	public byte	INTERCEPT_SCORE;//	インターセプトスコア
	public ushort	SUPPORT_CLEAR_NUM;//	支援クエストクリア回数
	public ushort	CUSTOMER_CLEAR_NUM;//	依頼クエストクリア回数
	/// <summary>
	/// The fields sharing suffix n, the ID, DATE and COUNTER fields, form limited-challenge slot n,
	/// for n from 0 to 4. Adding a sixth slot needs three new fields and three new Print lines.
	/// </summary>
	public ushort	LIMITED_CHALLENGE_ID_0;//	特設課題Id0
	public ushort	LIMITED_CHALLENGE_ID_1;//	特設課題Id1
	public ushort	LIMITED_CHALLENGE_ID_2;//	特設課題Id2
	public ushort	LIMITED_CHALLENGE_ID_3;//	特設課題Id3
	public ushort	LIMITED_CHALLENGE_ID_4;//	特設課題Id4
	public string	LIMITED_CHALLENGE_DATE_0;//	特設課題獲得日時0
	public string	LIMITED_CHALLENGE_DATE_1;//	特設課題獲得日時1
	public string	LIMITED_CHALLENGE_DATE_2;//	特設課題獲得日時2
	public string	LIMITED_CHALLENGE_DATE_3;//	特設課題獲得日時3
	public string	LIMITED_CHALLENGE_DATE_4;//	特設課題獲得日時4
	public ushort	LIMITED_CHALLENGE_COUNTER_0;//	特設課題クエストクリア回数0
	public ushort	LIMITED_CHALLENGE_COUNTER_1;//	特設課題クエストクリア回数1
	public ushort	LIMITED_CHALLENGE_COUNTER_2;//	特設課題クエストクリア回数2
	public ushort	LIMITED_CHALLENGE_COUNTER_3;//	特設課題クエストクリア回数3
	public ushort	LIMITED_CHALLENGE_COUNTER_4;//	特設課題クエストクリア回数4
	public byte	FLAGS;//	フラグ群(全15ビット)
	
	/// <summary>
	/// Logs one line per field, in the field order above, so the log can be matched to fields by
	/// position.
	/// </summary>
	public void Print()
	{
		UnityEngine.Debug.Log(INTERCEPT_APPEAR_DATE);

		UnityEngine.Debug.Log(INTERCEPT_CLEAR_DATE);

		UnityEngine.Debug.Log(INTERCEPT_PROGRESS);

		UnityEngine.Debug.Log(INTERCEPT_CLEAR_NUM);

		UnityEngine.Debug.Log(INTERCEPT_SCORE);

		UnityEngine.Debug.Log(SUPPORT_CLEAR_NUM);

		UnityEngine.Debug.Log(CUSTOMER_CLEAR_NUM);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_ID_0);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_ID_1);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_ID_2);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_ID_3);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_ID_4);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_DATE_0);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_DATE_1);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_DATE_2);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_DATE_3);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_DATE_4);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_COUNTER_0);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_COUNTER_1);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_COUNTER_2);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_COUNTER_3);

		UnityEngine.Debug.Log(LIMITED_CHALLENGE_COUNTER_4);

		UnityEngine.Debug.Log(FLAGS);

	}
}
