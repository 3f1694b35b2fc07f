/// <summary>
/// Describes one alchemy request: recipe type, pot slot, recipe ID, material and property arrays,
/// quantity, base and book slots. Print logs each field in order.
/// </summary>
public class S_UT_MIX_ALL
{
	public byte	 TYPE;								//	錬金レシピタイプ（調合/錬成/強化/細工）
	public byte	 POT_ID;							//	錬金鍋のスロットID
	public ushort	 RECIPE_ID;					//	指定したスロットIDのレシピID
	public string[]	 MATERIAL_ID;					//	母材のスロットID
	public ushort[]	 PROPERTY_ID;				//	付加能力のレシピID
	/// <summary>
	/// CREATE_NUM is a byte, so a quantity above 255 cannot be stored.
	/// </summary>
	public byte	 CREATE_NUM;					//	製造数
	public ulong	BASE_ID;						//	強化/細工素材のスロットID
	public ushort	BOOK_ID;						//	スキル書のスロットID
	
	public void Print()
	{
		UnityEngine.Debug.Log(TYPE);
		UnityEngine.Debug.Log(POT_ID);
		UnityEngine.Debug.Log(RECIPE_ID);
		UnityEngine.Debug.Log(MATERIAL_ID);
		UnityEngine.Debug.Log(PROPERTY_ID);
		UnityEngine.Debug.Log(CREATE_NUM);
		UnityEngine.Debug.Log(BASE_ID);
		UnityEngine.Debug.Log(BOOK_ID);
	}
}
