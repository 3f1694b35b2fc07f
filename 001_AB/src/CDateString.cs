/*
 * Holds one fixed date-time string in a public static field.
 */
using UnityEngine;

//! マスタデータ編集時に入力する日付情報
public static class CDateString
{
	public static string dataString = "2014/03/12 14:39";
	
}
