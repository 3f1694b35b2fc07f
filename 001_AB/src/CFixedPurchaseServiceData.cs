/*
 * Serializable record pairing an effect ID and value with a cost ID and value.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CFixedPurchaseServiceData
{
	public int effectID;
	public int costID;
	public int costValue;
	public int effectValue;
}
//--------------------------- end of file ---------------------------
