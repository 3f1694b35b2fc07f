using System;


[Serializable]
public class CFixedParameterData
{
	/// <summary>
	/// Each entry carries both an int and a float; the monster code reads only intValue.
	/// </summary>
	public int				intValue;
	public float			floatValue;
}
