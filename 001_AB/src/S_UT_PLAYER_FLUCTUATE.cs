/// <summary>
/// The player's changing values (money, points, counts, ranking) of the player sync reply.
/// </summary>
public class S_UT_PLAYER_FLUCTUATE
{
	public uint	GAME_MONEY;
	public uint	VIRTUAL_MONEY;
	public uint	GACHA_POINT;
	public byte	PARTY_ID;
	public ushort	NORMAL_BOX_NUM;
	public ushort	RARE_BOX_NUM;
	/// <summary>
	/// Three separate byte fields rather than an array; each holds one event ID from 0 to 255.
	/// </summary>
	public byte	LAST_DELIVER_EVENT_ID_0;
	public byte	LAST_DELIVER_EVENT_ID_1;
	public byte	LAST_DELIVER_EVENT_ID_2;
	public short	CHALLENGE_CLEAR_NUM;
	public short	ITEM_NUM;
	public short	EVENT_NUM;
	public short	DRESS_UP_NUM;
	/// <summary>
	/// One count per skill grade, SSS down to C, like the SKILL_NUM_* arrays of S_UT_FRIEND_LIST.
	/// </summary>
	public short	SKILL_NUM_SSS;
	public short	SKILL_NUM_SS;
	public short	SKILL_NUM_S;
	public short	SKILL_NUM_A;
	public short	SKILL_NUM_B;
	public short	SKILL_NUM_C;
	public ushort	LAST_MAIN_QUEST;
	public ushort	LOTTERY_TICKET;
	public ushort	LP_TICKET;
	public ushort	RANKING;
	public byte	RANKING_GROUP;
	public ushort	PLAYING_REQUEST_ID;
	/// <summary>
	/// The previous term's ranking trio; here the names are PRE_TERM_GROUP and PRE_TERM_REQUEST_ID,
	/// not the friend list's PRE_TERM_RANKING_GROUP and PRE_TERM_PLAYING_REQUEST_ID.
	/// </summary>
	public ushort	PRE_TERM_RANKING;
	public byte	PRE_TERM_GROUP;
	public ushort	PRE_TERM_REQUEST_ID;
	public uint	PAMELA_POINT;
	public uint	QP;
}
