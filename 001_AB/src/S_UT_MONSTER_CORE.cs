/// <summary>
/// Pairs monster species bytes with ushort defeat counts; Print logs both arrays.
/// </summary>
public class	S_UT_MONSTER_CORE
{
	public byte[]	SPECIES;		//	モンスターの種族
	public ushort[]	DEFEATED;	//	ｘ回倒している
	
	public void Print()
	{
		UnityEngine.Debug.Log(SPECIES);
		UnityEngine.Debug.Log(DEFEATED);
	}
}
