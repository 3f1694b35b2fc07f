/// <summary>
/// Static helpers that turn error numbers into display messages through CMessageManager and format
/// text, serial codes and birthdays as strings. They share no state and can be called in any order.
/// </summary>
internal static class WebUtil
{
    /// <summary>
    /// GetErrorString checks this code before every other special code.
    /// </summary>
    public const int ERROR_CODE_LOGIN_CACHE_VOLATILIZED = 65534;

    /// <summary>
    /// Numbers GetErrorString shows for errors not tied to one protocol.
    /// </summary>
    public static class STR_SPECIAL_ERROR
    {
        public const int PROTOCOL = (int)E_PROTO.INVALID;
    }

    public static byte GetOSID()
    {
        byte r = 2;

        r = 1;

        return r;
    }
    public static string GetErrorString( int iErrorProto, int iErrorCode )
    {
        string r = string.Empty;
        // Only iErrorCode picks the message; iErrorProto appears only in the fallback, e.g. proto
        // 5, code 3 gives the protocol error text filled with "5" and "3".
        if( iErrorCode == ERROR_CODE_LOGIN_CACHE_VOLATILIZED )
        {
            r = CMessageManager.GetMessage( MSG_ID.SYSTEM_LOGINCASH_LOST, FONT_COLOR.NONE, true );
        }
        else if( iErrorCode == 18 ) // 強制再起動
        {
            r = CMessageManager.GetMessage( MSG_ID.SYSTEM_REBOOT_CAUTION, FONT_COLOR.NONE, true );
        }
        else if( iErrorCode == 17 ) // アプリケーションのバージョンが古いので、使用できません。
        {
            r = CMessageManager.GetMessage( MSG_ID.SYSTEM_UPDATE_APP_INGAME, FONT_COLOR.NONE, true );
        }
        else if ( iErrorCode == 19 ) // メンテナンス
        {
            r = CMessageManager.GetMessage( MSG_ID.SYSTEM_MAINTENANCE, FONT_COLOR.NONE, true );
        }
        else
        {
            r = CMessageManager.GetMessage( MSG_ID.SYSTEM_PROTOCOL_ERROR, iErrorProto.ToString(), iErrorCode.ToString(), (string) null, FONT_COLOR.NONE, true );
        }

        return r;
    }

    /// <summary>
    /// テキスト管理ファイルから取得したテキストを改行のコードに変換します。
    /// </summary>
    /// <param name="strBase">変換対象の文字</param>
    /// <returns>変換後の文字。</returns>
    public static string GetConvertString( string strBase )
    {
        // Every '#' becomes a newline, so "A#B" gives two lines; a null strBase throws
        // NullReferenceException.
        string r = strBase.Replace( '#', '\n' );

        return r;
    }

    /// <summary>
    /// シリアルを4文字ごとにハイフンで区切って整形します。
    /// </summary>
    public static string GetConvertSerial( string strBase )
    {
        System.Text.StringBuilder r = new System.Text.StringBuilder();

        for( int iCounter = 0; iCounter < strBase.Length; iCounter++ )
        {
            char var = strBase[iCounter];
            // A hyphen goes before indexes 4, 8 and so on, so "ABCDEFGHIJ" becomes "ABCD-EFGH-IJ",
            // "ABCDEFGH" gets no trailing hyphen, and empty input gives empty output.
            if( iCounter > 0 && ( iCounter % 4 ) == 0 )
            {
                r.Append( "-" );
            }

            r.Append( var );
        }

        return r.ToString();
    }

    /// <summary>
    /// 誕生月日を送信用の文字列に変換します。
    /// </summary>
    /// <param name="iYear">年</param>
    /// <param name="iMonth">月</param>
    /// <param name="iDay">日</param>
    /// <returns>誕生月日文字列</returns>
    public static string GetSendBirthdayString( int iYear, int iMonth, int iDay )
    {
        // Month and day are zero-padded to two digits, the year is not: (1990, 3, 7) gives
        // "1990-03-07".
        string r = iYear.ToString() + "-" + iMonth.ToString( "00" ) + "-" + iDay.ToString( "00" );

        return r;
    }
}
