/// <summary>
/// Flat public fields in three prefixed groups, each with a getter that builds a new grouping
/// object per call and drops the prefix from every name: GET_PRIZE takes the four PRIZE_ arrays,
/// GET_SUPPLY the three SUPPLY_ integers, and GET_CONTAINER_CORE all thirteen CONTAINER_CORE_
/// arrays. The getters only read fields. They compare no array lengths, check no nulls and do not
/// depend on each other, so any call order works. Nothing is cached, so a field changed between
/// calls shows up in the next object built.
/// </summary>
public class S_RECV_PRESENT_GET_DATA:JSONPack
{
	public int[] PRIZE_PRIZE_TYPE;
	public int[] PRIZE_TABLE_ID;
	public int[] PRIZE_TABLE_ROW;
	public string[] PRIZE_MESSAGE;
	public int SUPPLY_GAME_MONEY;
	public int SUPPLY_VIRTUAL_MONEY;
	public int SUPPLY_GACHA_POINT;
	public string[] CONTAINER_CORE_CONTAINER_ID;
	public ushort[] CONTAINER_CORE_ITEM_ID;
	public byte[] CONTAINER_CORE_LEVEL;
	public uint[] CONTAINER_CORE_EXPERIENCE;
	public byte[] CONTAINER_CORE_LIMIT_BREAK;
	public ushort[] CONTAINER_CORE_PROPERTY_0;
	public ushort[] CONTAINER_CORE_PROPERTY_1;
	public ushort[] CONTAINER_CORE_PROPERTY_2;
	public ushort[] CONTAINER_CORE_PROPERTY_3;
	public ushort[] CONTAINER_CORE_PROPERTY_4;
	public string[] CONTAINER_CORE_ACQUIRED;
	public byte[] CONTAINER_CORE_FAVORITE_FLAG;
	public byte[] CONTAINER_CORE_COSTUME_ID;

	public S_UT_PRIZE GET_PRIZE	()
	{	return new S_UT_PRIZE(){
		PRIZE_TYPE =PRIZE_PRIZE_TYPE,
		TABLE_ID =PRIZE_TABLE_ID,
		TABLE_ROW =PRIZE_TABLE_ROW,
		MESSAGE =PRIZE_MESSAGE};}
	public S_UT_SUPPLY GET_SUPPLY	()
	{	return new S_UT_SUPPLY(){
		GAME_MONEY =SUPPLY_GAME_MONEY,
		VIRTUAL_MONEY =SUPPLY_VIRTUAL_MONEY,
		GACHA_POINT =SUPPLY_GACHA_POINT};}
	public S_UT_CONTAINER_CORE GET_CONTAINER_CORE	()
	{	return new S_UT_CONTAINER_CORE(){
		CONTAINER_ID =CONTAINER_CORE_CONTAINER_ID,
		ITEM_ID =CONTAINER_CORE_ITEM_ID,
		LEVEL =CONTAINER_CORE_LEVEL,
		EXPERIENCE =CONTAINER_CORE_EXPERIENCE,
		LIMIT_BREAK =CONTAINER_CORE_LIMIT_BREAK,
		PROPERTY_0 =CONTAINER_CORE_PROPERTY_0,
		PROPERTY_1 =CONTAINER_CORE_PROPERTY_1,
		PROPERTY_2 =CONTAINER_CORE_PROPERTY_2,
		PROPERTY_3 =CONTAINER_CORE_PROPERTY_3,
		PROPERTY_4 =CONTAINER_CORE_PROPERTY_4,
		ACQUIRED =CONTAINER_CORE_ACQUIRED,
		FAVORITE_FLAG =CONTAINER_CORE_FAVORITE_FLAG,
		COSTUME_ID = CONTAINER_CORE_COSTUME_ID};}
}
