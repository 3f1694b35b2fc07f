/*
 * Holds presents as arrays of times, names, types, slot IDs, item parameters, amounts, table IDs
 * and comments, plus a single server time string. Print logs every field.
 */
using System;

public class S_UT_PRESENT
{
	public string[]	TIME;											//	プレゼント配布日時
	/// <summary>
	/// This is the only scalar field: one server time for the whole batch, not one per present.
	/// </summary>
	public string	SERVER_TIME;							//	サーバー時刻
	public string[]	NAME;											//	プレゼント名
	public Byte[]	TYPE;											//	タイプ
	public uint[]	SLOT_ID;									//	スロットID
	public UInt16[]	PARAM0;										//	アイテムIDなど
	public uint[]	AMOUNT;										//	個数
	public int[]	TABLE_ID;									//	プレゼント紐付け先ID
	
	public string[]	COMMENT;									//	コメント
	
	public void Print()
	{
		UnityEngine.Debug.Log(TIME);
		UnityEngine.Debug.Log(SERVER_TIME);
		UnityEngine.Debug.Log(NAME);
		UnityEngine.Debug.Log(TYPE);
		UnityEngine.Debug.Log(SLOT_ID);
		UnityEngine.Debug.Log(PARAM0);
		UnityEngine.Debug.Log(AMOUNT);
		UnityEngine.Debug.Log(TABLE_ID);
		UnityEngine.Debug.Log(COMMENT);
	}
};
