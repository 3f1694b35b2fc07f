/// <summary>
/// Byte-sized motion codes where SKILL and SKILL1 equal 3, SKILL2 and JOY share 4, and NUM is 13.
/// </summary>
public enum MOTION_ID : byte
{
	WAIT = 0,
	MOVE,
	ATTACK,
	SKILL,
	SKILL1 = SKILL,
	SKILL2,
	JOY = 4,
	DAMAGE,
	QUEST_CLEAR,
	QUEST_FAILURE,
	DEAD,
	ITEM_USE = 11,
	WAIT_TOWN,
	NUM
}
