/// <summary>
/// Byte-backed expression identifiers numbered 0 to 3, with NUM equal to 4.
/// </summary>
public enum EXPRESSION_ID : byte
{
	NORMAL,
	ATTACK,
	DAMAGE,
	JOY,
	NUM
}
