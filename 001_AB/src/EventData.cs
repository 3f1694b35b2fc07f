/// <summary>
/// Index names for the event data (CEventData, from CGameData.GetEventData()).
/// </summary>
public class EventData
{
	/// <summary>
	/// Indexes of CEventData.GetValue / SetValue.
	/// </summary>
	public class EVENT_FLAG
	{
		/// <summary>
		/// Progress of the sub story; 240 and above opens the banners and the friend button.
		/// </summary>
		public const int SUBSTORY_COUNT = 3;
	}
}
