/// <summary>
/// Nine PRESENT_ fields, one of them the scalar PRESENT_SERVER_TIME and the rest arrays.
/// GET_PRESENT copies all nine into a new S_UT_PRESENT with the prefix dropped, checking no lengths
/// or nulls.
/// </summary>
public class S_RECV_PRESENT_LIST_DATA:JSONPack
{
	public string[] PRESENT_TIME;
	public string PRESENT_SERVER_TIME;
	public string[] PRESENT_NAME;
	public byte[] PRESENT_TYPE;
	public uint[] PRESENT_SLOT_ID;
	public ushort[] PRESENT_PARAM0;
	public uint[] PRESENT_AMOUNT;
	public int[] PRESENT_TABLE_ID;
	public string[] PRESENT_COMMENT;

	public S_UT_PRESENT GET_PRESENT	()
	{	return new S_UT_PRESENT(){
		TIME =PRESENT_TIME,
		SERVER_TIME =PRESENT_SERVER_TIME,
		NAME =PRESENT_NAME,
		TYPE =PRESENT_TYPE,
		SLOT_ID =PRESENT_SLOT_ID,
		PARAM0 =PRESENT_PARAM0,
		AMOUNT =PRESENT_AMOUNT,
		TABLE_ID =PRESENT_TABLE_ID,
		COMMENT =PRESENT_COMMENT};}
}
