/*
 * Plain public fields on a JSONPack subclass, with no logic of its own.
 */
using UnityEngine;

public class S_RECV_SIGN_IN_DATA : JSONPack
{
	public string LG_TIMESTAMP;
	public ulong LG_RAND;
	public string FID;
	public byte LIMITED_SHOP_FLAG;
	public string ENTRY_TIME;
}
