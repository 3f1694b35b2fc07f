/// <summary>
/// Declares three JSONPack subclasses: two hold arrays of public fields, the ranking one adding the
/// scalar MY_RANKING, and S_RECV_SHOP_NOAH_DATA declares no fields of its own.
/// </summary>
public class S_RECV_HUNT_RANKING_DATA : JSONPack
{
	public string[] NAME;
	public ushort[] RANK;
	public int[] HUNT_POINT;
	public ushort[] RANKING;
	public byte[] BEST_FLAG;
	public ushort MY_RANKING;
	public ushort[] PARTY_MEMBER0;
	public ushort[] PARTY_MEMBER1;
	public ushort[] PARTY_MEMBER2;
}

public class S_RECV_HUNT_HISTORY_DATA : JSONPack
{
	public ushort[] QUEST_ID;
	public ushort[] HUNT_POINT;
	public byte[] CHARACTER0;
	public byte[] CHARACTER1;
	public byte[] CHARACTER2;
	public string[] DATE;
}

public class S_RECV_SHOP_NOAH_DATA : JSONPack
{
}
