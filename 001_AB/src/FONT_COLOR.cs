/*
 * Font color identifiers: NONE is 0, seven colors take 1 to 7, and NUM is 8.
 */
using System.Runtime.CompilerServices;

public enum FONT_COLOR
{
	NONE,
	DEFAULT,
	BLACK,
	WHITE,
	RED,
	BLUE,
	YELLOW,
	GLAY,
	NUM
}
