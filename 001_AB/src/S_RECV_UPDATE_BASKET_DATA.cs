/// <summary>
/// Two BASKET_CORE_ arrays, which GET_BASKET_CORE packs into a new S_UT_BASKET_CORE, prefix
/// dropped.
/// </summary>
public class S_RECV_UPDATE_BASKET_DATA:JSONPack
{
	public byte[] BASKET_CORE_BASKET_ID;
	public string[] BASKET_CORE_CONTAINER_ID;

	public S_UT_BASKET_CORE GET_BASKET_CORE	()
	{	return new S_UT_BASKET_CORE(){
		BASKET_ID =BASKET_CORE_BASKET_ID,
		CONTAINER_ID =BASKET_CORE_CONTAINER_ID};}
}
