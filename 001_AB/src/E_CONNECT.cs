/// <summary>
/// Connection kinds, with INVALID as 0 and LOGIN as 1.
/// </summary>
public enum E_CONNECT
{
	INVALID,
	LOGIN
}
