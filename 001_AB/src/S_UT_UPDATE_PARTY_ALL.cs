/// <summary>
/// Holds the current party ID and, as arrays, party IDs, the three characters sent out per party,
/// character IDs, and weapon, protector and accessory equipment strings. Print logs each field.
/// </summary>
public class S_UT_UPDATE_PARTY_ALL
{
	/// <summary>
	/// This is a single byte, so only party IDs from 0 to 255 can be held here.
	/// </summary>
	public byte	CURRENT_PARTY_ID;				//現在のパーティID
	public byte[]	PARTY_ID;						//	パーティID
	public byte[]	CHARACTER_0;					//	0番目に出撃するキャラクター
	public byte[]	CHARACTER_1;					//	1番目に出撃するキャラクター
	public byte[]	CHARACTER_2;					//	2番目に出撃するキャラクター
	public byte[]	CHARACTER_ID;					//	キャラクターID
	public string[]	WEAPON;							//	武器装備
	public string[]	PROTECTOR;						//	防具装備
	public string[]	ACCESSORY;						//	アクセサリー装備

	
	public void Print()
	{
		UnityEngine.Debug.Log(CURRENT_PARTY_ID);
		UnityEngine.Debug.Log(PARTY_ID);
		UnityEngine.Debug.Log(CHARACTER_0);
		UnityEngine.Debug.Log(CHARACTER_1);
		UnityEngine.Debug.Log(CHARACTER_2);
		UnityEngine.Debug.Log(CHARACTER_ID);
		UnityEngine.Debug.Log(WEAPON);
		UnityEngine.Debug.Log(PROTECTOR);
		UnityEngine.Debug.Log(ACCESSORY);
	}
}
