/// <summary>
/// One area per index: AREA_ID[i] is in STATE[i].
/// </summary>
public class S_UT_AREA_CORE
{
	public ushort[]	AREA_ID;
	public byte[]	STATE;
}
