/// <summary>
/// Validates a direction: DIRECTION_LEFT inclusive up to NUM_DIRECTION exclusive.
/// </summary>
public static class GameDefs
{
	public static bool IsDirectionValid( DIRECTION direction )	{ return direction >= DIRECTION.DIRECTION_LEFT && direction < DIRECTION.NUM_DIRECTION;	}
}
