/// <summary>
/// Four directions numbered 1 to 4 after NONE; NUM_DIRECTION is 5 and DIRECTION_ERROR is -1.
/// </summary>
public enum DIRECTION
{
	DIRECTION_NONE,
	DIRECTION_UP,
	DIRECTION_LEFT,
	DIRECTION_DOWN,
	DIRECTION_RIGHT,
	NUM_DIRECTION,
	DIRECTION_ERROR = -1
}
