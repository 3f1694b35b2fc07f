/// <summary>
/// Priority levels from -50 to 200; ITEM_INFO equals FRONT, and SKILL_CARD_INFO equals
/// HELP_PROPERTY.
/// </summary>
internal enum DRAW_PRIORITY
{
	BOTTOM = -50,
	BACK = 0,
	MIDDLE = 50,
	FRONT = 100,
	TOP = 200,
	ITEM_INFO = 100,
	SKILL_CARD_INFO = 140,
	HELP_PROPERTY = 140,
	SORT_FILTER_LIST = 180
}
