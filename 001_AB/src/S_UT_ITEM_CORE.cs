/// <summary>
/// Discovery bitset holding one bit per item. With 400 items, 400/8 + 1 gives 51 bytes.
/// </summary>
public class	S_UT_ITEM_CORE
{
	public byte[]	FLAG;	//	アイテム発見状況のフラグ群( 全アイテムの数/8 + 1で切り上げ (全アイテムの数は現状、400 ) )
	
	public void Print()
	{
		UnityEngine.Debug.Log(FLAG);
	}
}
