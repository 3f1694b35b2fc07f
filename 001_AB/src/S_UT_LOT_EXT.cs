/*
 * Holds experience and limit-break arrays for items; Print logs both.
 */
using System;

public class S_UT_LOT_EXT
{
	public UInt32[]	EXPERIENCE;			//	経験値
	public byte[]	LIMIT_BREAK;		//	限界突破値
	
	public void Print()
	{
		UnityEngine.Debug.Log(EXPERIENCE);
		UnityEngine.Debug.Log(LIMIT_BREAK);
	}
}
