/// <summary>
/// Click animation choices; BIG_TO_NORMAL and DEFAULT share 0, and NONE is -1.
/// </summary>
public enum BUTTON_CLICK_ANIMATION
{
	NONE = -1,
	BIG_TO_NORMAL = 0,
	DEFAULT = 0
}
