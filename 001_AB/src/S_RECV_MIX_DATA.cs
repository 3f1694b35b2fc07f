/// <summary>
/// Flat public fields. GET_MIX_CORE copies all thirteen MIX_CORE_ arrays into a new S_UT_MIX_CORE
/// under the same names minus the prefix, comparing no lengths and checking no nulls. CONTAINER_ID,
/// SUCCESS_TYPE, EXP and the three CURRENT_ values stay outside that group and have no getter, so
/// they are reached only through the fields.
/// </summary>
public class S_RECV_MIX_DATA:JSONPack
{
	public byte[] MIX_CORE_MIX_ID;
	public byte[] MIX_CORE_KIND;
	public byte[] MIX_CORE_STATE;
	public ushort[] MIX_CORE_RECIPE_ID;
	public string[] MIX_CORE_START_TIME;
	public byte[] MIX_CORE_QUALITY;
	public ushort[] MIX_CORE_PROPERTY_0;
	public ushort[] MIX_CORE_PROPERTY_1;
	public ushort[] MIX_CORE_PROPERTY_2;
	public ushort[] MIX_CORE_PROPERTY_3;
	public ushort[] MIX_CORE_PROPERTY_4;
	public byte[] MIX_CORE_NUM;
	public byte[] MIX_CORE_SUCCESS;
	public string[] CONTAINER_ID;
	public byte SUCCESS_TYPE;
	public uint EXP;
	public uint CURRENT_GAME_MONEY;
	public int CURRENT_VIRTUAL_MONEY;
	public int CURRENT_PAMELA_POINT;

	public S_UT_MIX_CORE GET_MIX_CORE	()
	{	return new S_UT_MIX_CORE(){
		MIX_ID =MIX_CORE_MIX_ID,
		KIND =MIX_CORE_KIND,
		STATE =MIX_CORE_STATE,
		RECIPE_ID =MIX_CORE_RECIPE_ID,
		START_TIME =MIX_CORE_START_TIME,
		QUALITY =MIX_CORE_QUALITY,
		PROPERTY_0 =MIX_CORE_PROPERTY_0,
		PROPERTY_1 =MIX_CORE_PROPERTY_1,
		PROPERTY_2 =MIX_CORE_PROPERTY_2,
		PROPERTY_3 =MIX_CORE_PROPERTY_3,
		PROPERTY_4 =MIX_CORE_PROPERTY_4,
		NUM =MIX_CORE_NUM,
		SUCCESS =MIX_CORE_SUCCESS};}
}
