/*
 * Main command identifiers; INIT and MAIN share 0, the others run 1 to 5, and NUM is 6.
 */
using System.Runtime.CompilerServices;

public enum MAIN_COMMAND
{
	INIT = 0,
	MAIN = 0,
	PARTY,
	MIX,
	GACHA,
	SHOP,
	FRIEND,
	NUM
}
