/// <summary>
/// One quest per index across the parallel arrays (quest clear state of the player sync reply).
/// </summary>
public class S_UT_QUEST_CORE
{
	public short[]	QUEST_ID;
	public byte[]	CLEAR_RANK;
	public byte[]	SUBQUEST_STATE;
	public byte[]	REPLY_CLEAR_RANK;
	public byte[]	REPLY_SUBQUEST_STATE;
}
