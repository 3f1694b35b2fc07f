/// <summary>
/// One QP exchange entry per index: how often and when it was bought.
/// </summary>
public class S_UT_QPEXCHANGE_CORE
{
	public byte[]	QPEXCHANGE_ID;
	public ushort[]	BUY_COUNT;
	public string[]	BUY_DATE;
}
