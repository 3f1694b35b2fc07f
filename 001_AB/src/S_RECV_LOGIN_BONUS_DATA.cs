/// <summary>
/// Flat public fields regrouped on demand: GET_LOGIN_BONUS packs the three LOGIN_BONUS_ fields and
/// GET_PRIZE the four PRIZE_ fields, each into a new object with the prefix dropped, without null
/// or length checks.
/// </summary>
public class S_RECV_LOGIN_BONUS_DATA:JSONPack
{
	public int LOGIN_BONUS_TODAY_ID;
	public int[] LOGIN_BONUS_ITEM_ID;
	public string LOGIN_BONUS_MESSAGE;
	public int[] PRIZE_PRIZE_TYPE;
	public int[] PRIZE_TABLE_ID;
	public int[] PRIZE_TABLE_ROW;
	public string[] PRIZE_MESSAGE;

	public S_UT_LOGIN_BONUS GET_LOGIN_BONUS	()
	{	return new S_UT_LOGIN_BONUS(){
		TODAY_ID =LOGIN_BONUS_TODAY_ID,
		ITEM_ID =LOGIN_BONUS_ITEM_ID,
		MESSAGE =LOGIN_BONUS_MESSAGE};}
	public S_UT_PRIZE GET_PRIZE	()
	{	return new S_UT_PRIZE(){
		PRIZE_TYPE =PRIZE_PRIZE_TYPE,
		TABLE_ID =PRIZE_TABLE_ID,
		TABLE_ROW =PRIZE_TABLE_ROW,
		MESSAGE =PRIZE_MESSAGE};}
}
