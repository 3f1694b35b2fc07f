/// <summary>
/// Discovery bitset holding one bit per costume. With 256 costumes, 256/8 + 1 gives 33 bytes.
/// </summary>
public class S_UT_COSTUME_GALLERY_CORE
{
	public byte[]	FLAG;	//	コスチューム発見状況のフラグ群( 全コスチュームの数/8 + 1で切り上げ (全アイテムの数は現状、256 ) )
	
	public void Print()
	{
		UnityEngine.Debug.Log(FLAG);
	}
};
