/// <summary>
/// Holds storage contents as arrays: storage IDs, item IDs, byte levels, uint experience, five
/// property slots, acquired-effect strings and costume IDs. Print logs every array in declaration
/// order.
/// </summary>
public class S_UT_STORAGE_CORE
{	
	public ushort[]		STORAGE_ID;		//	倉庫ID
	public ushort[]		ITEM_ID;		//	登録されているアイテムのアイテムID
	/// <summary>
	/// Levels are bytes, so 255 is the highest level that can be stored, while experience uses
	/// uint, up to 4,294,967,295.
	/// </summary>
	public byte[]		LEVEL;			//	アイテムレベル
	public uint[]		EXPERIENCE;		//	経験値
	public ushort[]		PROPERTY_0;		//	付加能力0
	public ushort[]		PROPERTY_1;		//	付加能力1
	public ushort[]		PROPERTY_2;		//	付加能力2
	public ushort[]		PROPERTY_3;		//	付加能力3
	public ushort[]		PROPERTY_4;		//	付加能力4
	public string[]		ACQUIRED;		//	アイテム獲得エフェクト
	public byte[]		COSTUME_ID;		//	コスチュームID
	
	public void Print()
	{
		UnityEngine.Debug.Log(STORAGE_ID);
		UnityEngine.Debug.Log(ITEM_ID);
		UnityEngine.Debug.Log(LEVEL);
		UnityEngine.Debug.Log(EXPERIENCE);
		UnityEngine.Debug.Log(PROPERTY_0);
		UnityEngine.Debug.Log(PROPERTY_1);
		UnityEngine.Debug.Log(PROPERTY_2);
		UnityEngine.Debug.Log(PROPERTY_3);
		UnityEngine.Debug.Log(PROPERTY_4);
		UnityEngine.Debug.Log(ACQUIRED);
		UnityEngine.Debug.Log(COSTUME_ID);
	}
}
