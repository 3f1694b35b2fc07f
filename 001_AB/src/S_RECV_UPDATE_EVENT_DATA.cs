/// <summary>
/// Two public fields and no grouping getter, unlike its sibling types.
/// </summary>
public class S_RECV_UPDATE_EVENT_DATA:JSONPack
{
	public string[] CONTAINER_ID;
	public bool IS_LOGINBONUS;
}
