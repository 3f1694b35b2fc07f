/*
 * Holds one characteristic's name, explanation, sound ID and three int parameters, with the
 * parameter array created by the constructor.
 */
using System;

[Serializable]
public class CFixedCharacteristicData
{
	public const int NUM_PARAMETER = 3;

	public string name;

	public string explanation;

	public int[] arrayParameter;

	public SE_ID seID;

	public CFixedCharacteristicData()
	{
		this.arrayParameter = new int[3];
	}
}
