/// <summary>
/// Holds four PRIZE_ arrays, and GET_PRIZE packs them, prefix dropped, into a new S_UT_PRIZE
/// without checks.
/// </summary>
public class S_RECV_PRESENT_FORCE_SET_DATA:JSONPack
{
	public int[] PRIZE_PRIZE_TYPE;
	public int[] PRIZE_TABLE_ID;
	public int[] PRIZE_TABLE_ROW;
	public string[] PRIZE_MESSAGE;

	public S_UT_PRIZE GET_PRIZE	()
	{	return new S_UT_PRIZE(){
		PRIZE_TYPE =PRIZE_PRIZE_TYPE,
		TABLE_ID =PRIZE_TABLE_ID,
		TABLE_ROW =PRIZE_TABLE_ROW,
		MESSAGE =PRIZE_MESSAGE};}
}
