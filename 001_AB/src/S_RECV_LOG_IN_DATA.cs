/// <summary>
/// Plain public fields. Only the two FRIEND_POINT_INFO_ values get a getter, which puts them into a
/// new S_UT_FRIEND_POINT_INFO on each call, while the other fields have none.
/// </summary>
public class S_RECV_LOG_IN_DATA:JSONPack
{
	public bool IS_LOGINBONUS;
	public string LG_TIMESTAMP;
	public ulong LG_RAND;
	public int TOTAL_COST;
	public int USER_AGE;
	public string[] TOP_INFO;
	public int FRIEND_POINT_INFO_NUM;
	public int FRIEND_POINT_INFO_POINT;
	public string FID;
	public int[] TOP_BANNER;
	public string[] PRIZE_APOLOGY;
	public byte LIMITED_SHOP_FLAG;
	public string ENTRY_TIME;

	public S_UT_FRIEND_POINT_INFO GET_FRIEND_POINT_INFO	()
	{	return new S_UT_FRIEND_POINT_INFO(){
		NUM =FRIEND_POINT_INFO_NUM,
		POINT =FRIEND_POINT_INFO_POINT};}
}
