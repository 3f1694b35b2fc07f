/// <summary>
/// One friend per index across the parallel arrays (GET_FRIEND_LIST of the friend list and friend
/// search replies fills them).
/// </summary>
public class S_UT_FRIEND_LIST
{
	public string[]	FRIEND_ID;
	public string[]	NAME;
	public byte[]	RANK;
	public string[]	TIME;
	public int[]	STATE;
	public string[]	APPROVAL_TIME;
	public string[]	LOGIN_TIME;
	public ushort[]	COUNT;
	public ushort[]	CAPACITY;
	public short[]	CHALLENGE_CLEAR_NUM;
	public short[]	ITEM_NUM;
	public short[]	EVENT_NUM;
	public short[]	DRESSUP_NUM;
	public short[]	SKILL_NUM_SSS;
	public short[]	SKILL_NUM_SS;
	public short[]	SKILL_NUM_S;
	public short[]	SKILL_NUM_A;
	public short[]	SKILL_NUM_B;
	public short[]	SKILL_NUM_C;
	public ushort[]	LAST_MAIN_QUEST;
	public ushort[]	RANKING;
	public byte[]	RANKING_GROUP;
	public ushort[]	PLAYING_REQUEST_ID;
	public ushort[]	PRE_TERM_RANKING;
	public byte[]	PRE_TERM_RANKING_GROUP;
	public ushort[]	PRE_TERM_PLAYING_REQUEST_ID;
}
