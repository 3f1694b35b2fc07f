/// <summary>
/// Flat public arrays and scalars. GET_LOT packs nine LOT_ arrays (not the LOT_EXT_ ones) into a
/// new S_UT_LOT, and GET_LOT_EXT packs the two LOT_EXT_ arrays into a new S_UT_LOT_EXT, with names
/// losing their prefix. The remaining six fields have no getter, and no array lengths are compared.
/// </summary>
public class S_RECV_LOTTERY_DATA:JSONPack
{
	public string[] LOT_CONTAINER_ID;
	public ushort[] LOT_ITEM_ID;
	public byte[] LOT_LEVEL;
	public ushort[] LOT_PROPERTY_0;
	public ushort[] LOT_PROPERTY_1;
	public ushort[] LOT_PROPERTY_2;
	public ushort[] LOT_PROPERTY_3;
	public ushort[] LOT_PROPERTY_4;
	public byte[] LOT_COSTUME_ID;
	public int COST_TYPE;
	public int CURRENT_CURRENCY;
	public uint[] LOT_EXT_EXPERIENCE;
	public byte[] LOT_EXT_LIMIT_BREAK;
	public string EXTRA_MSG;
	public byte[] CHARACTER_ID;
	public string[] WEAPON_CONTAINER_ID;
	public byte[] CUSTOMER_ID;

	public S_UT_LOT GET_LOT	()
	{	return new S_UT_LOT(){
		CONTAINER_ID =LOT_CONTAINER_ID,
		ITEM_ID =LOT_ITEM_ID,
		LEVEL =LOT_LEVEL,
		PROPERTY_0 =LOT_PROPERTY_0,
		PROPERTY_1 =LOT_PROPERTY_1,
		PROPERTY_2 =LOT_PROPERTY_2,
		PROPERTY_3 =LOT_PROPERTY_3,
		PROPERTY_4 =LOT_PROPERTY_4,
		COSTUME_ID = LOT_COSTUME_ID};}
	public S_UT_LOT_EXT GET_LOT_EXT	()
	{	return new S_UT_LOT_EXT(){
		EXPERIENCE =LOT_EXT_EXPERIENCE,
		LIMIT_BREAK =LOT_EXT_LIMIT_BREAK};}
}
