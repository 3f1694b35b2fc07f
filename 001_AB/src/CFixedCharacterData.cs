/*
 * Holds one character's fixed stats, flags, unlock rule, attack effect data, asset bundle versions
 * and three characteristic IDs. HasCharacteristic first checks the queried ID with
 * CFixedCharacteristicDataManager.IsCharacteristicIDValid and then scans the three IDs for a
 * match.
 */
using System;

[Serializable]
public class CFixedCharacterData
{
	public const int NUM_CHARACTERISTIC = 3;

	public const int NUM_SKILL_EFFECT = 4;

	/// <summary>町のNPCのキャラクターID(E_FIX_DEFS_PERSON_ID の予備の番号).</summary>
	public enum CHARACTER_ID
	{
		PRIEST = DefsFixEnum.E_FIX_DEFS_PERSON_ID.DUMMY_26,	// アレス
	}

	public string name;

	public string explanation;

	public int attack;

	public int defense;

	public int gather;

	public int move;

	public int hp;

	public int growthType;

	public bool leader;

	public bool male;

	public bool playable;

	public CFixedCharacteristicDataManager.CHARACTERISTIC_ID[] arrayCharacteristicID;

	public CGameData.UNLOCK_CONDITION unlockCondition;

	public int unlockConditionTargetValue;

	public int defaultWeaponItemID;

	public int attackEffectID;

	public SE_ID attackSEID;

	public int attackHitFrame;

	public int skillEffectNo;

	public int moveCardAssetBundleVersion;

	public int skillBGAssetBundleVersion;

	public int stillAssetBundleVersion;

	public int maxFriendship;

	public CFixedCharacterData()
	{
		// The length 3 matches NUM_CHARACTERISTIC, and each slot starts as NONE, the enum's zero
		// value.
		this.arrayCharacteristicID = new CFixedCharacteristicDataManager.CHARACTERISTIC_ID[3];
	}

	public bool HasCharacteristic(CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		// NONE and NUM are refused before the scan, so an empty NONE slot can never match, and
		// HasCharacteristic(NONE) returns false after a failed assertion.
		if (!CFixedCharacteristicDataManager.IsCharacteristicIDValid(characteristicID))
		{
			Global.Assert(false, null);
			return false;
		}
		CFixedCharacteristicDataManager.CHARACTERISTIC_ID[] array = this.arrayCharacteristicID;
		// Returns on the first match, so a duplicate ID in two slots still gives true once.
		for (int i = 0; i < array.Length; i++)
		{
			CFixedCharacteristicDataManager.CHARACTERISTIC_ID ownedID = array[i];
			if (ownedID == characteristicID)
			{
				return true;
			}
		}
		return false;
	}
}
