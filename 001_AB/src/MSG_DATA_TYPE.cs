/// <summary>
/// Int-backed codes with ALL at 0 and NUM at 1, so SYSTEM through LOGIN_BONUS take 2 to 9.
/// </summary>
public enum MSG_DATA_TYPE
{
	ALL = 0,
	NUM,
	SYSTEM,
	MENU,
	QUEST,
	MIX,
	EVENT,
	CAGETORY,
	DEVELOP,
	LOGIN_BONUS,
}
