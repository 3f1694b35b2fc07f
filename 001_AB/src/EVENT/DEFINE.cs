namespace EVENT
{
	/// <summary>
	/// イベントの定義値
	/// </summary>
	public static class DEFINE
	{
		// イベント数（イベントIDの総数。イベントフラグの添字はイベントIDと同じ）
		public const int EVENT_NUM = (int)ID.NUM;
	}
}
