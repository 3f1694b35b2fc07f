/// <summary>
/// Holds item batch data as arrays of container IDs, item IDs, byte levels, five property slots and
/// costume IDs. Print logs each array.
/// </summary>
public class S_UT_LOT
{
	public string[]	CONTAINER_ID;			//	コンテナID
	public ushort[]	ITEM_ID;					//	アイテムID
	public byte[]	LEVEL;						//	アイテムレベル
	/// <summary>
	/// There are five property slots; adding a sixth needs a new field and a new Print line.
	/// </summary>
	public ushort[]	PROPERTY_0;				//	付加能力0
	public ushort[]	PROPERTY_1;				//	付加能力1
	public ushort[]	PROPERTY_2;				//	付加能力2
	public ushort[]	PROPERTY_3;				//	付加能力3
	public ushort[]	PROPERTY_4;				//	付加能力4
	public byte[]	COSTUME_ID;				//	コスチュームID

	public void Print()
	{
		UnityEngine.Debug.Log(CONTAINER_ID);
		UnityEngine.Debug.Log(ITEM_ID);
		UnityEngine.Debug.Log(LEVEL);
		UnityEngine.Debug.Log(PROPERTY_0);
		UnityEngine.Debug.Log(PROPERTY_1);
		UnityEngine.Debug.Log(PROPERTY_2);
		UnityEngine.Debug.Log(PROPERTY_3);
		UnityEngine.Debug.Log(PROPERTY_4);
		UnityEngine.Debug.Log(COSTUME_ID);
	}
}
