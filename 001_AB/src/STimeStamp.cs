/*
 * Converts date-time strings into DateTime values or sortable second counts, and recognizes the
 * strings that stand for no valid time.
 */
using System;
using UnityEngine;

// ひもづき時間用ツール
[System.Serializable]
public struct STimeStamp
{
	public static readonly DateTime INVALID_DATE_TIME = new DateTime(1900, 1, 1);
	
	// StringからSortKey用の64Bit時刻(※基準は2014-01-01 11:11:11)
	public static ulong GetSortKeyTime(string strTarget)
	{
        string strBase = "2014-01-01 11:11:11";
        DateTime dtBase = DateTime.Parse(strBase);

        // Parses with the current culture; the result counts whole seconds after the base, e.g.
        // 2014-01-01 11:12:11 gives 60.
        TimeSpan tsResult = DateTime.Parse(strTarget).Subtract(dtBase);

        ulong ulResultSecond = (ulong)(tsResult.TotalSeconds);

        return ulResultSecond;
	}
	
	// StringからDateTimeへ
	public static DateTime Parse(string strTarget)
	{
		// ゼロ文字列はINVALID_DATE_TIMEになる
		if (strTarget == "0000-00-00 00:00:00" || strTarget == string.Empty)
		{
			return INVALID_DATE_TIME;
		}
		
		// Any other text must match this format exactly, or ParseExact throws.
		return DateTime.ParseExact(strTarget, "yyyy-MM-dd HH:mm:ss", null);		
	}
	
	// 指定したStringが無効な時間指定か(0000-00-00 00:00:00か2037-12-25 00:00:00か空白)
	public static bool IsInvalidTimeStr(string strTarget)
	{
		return (strTarget == "0000-00-00 00:00:00" || 
                strTarget == "2037-12-25 00:00:00" ||
                strTarget == string.Empty);
	}
};
