/*
 * Defines the characteristic ID set and stores characteristic records in a fixed array reached by
 * ID, with slot 0 never returned. CFixedCharacterData.HasCharacteristic uses the static
 * IsCharacteristicIDValid, and the instance checks guard GetData. A negative constructor size
 * leaves the array null.
 */
using System;

[Serializable]
public class CFixedCharacteristicDataManager
{
	/// <summary>
	/// Values run from NONE at 0 upward in declaration order with no gaps, so NUM is 45 here. New
	/// IDs belong before NUM to count as valid, and reordering shifts the numbers of stored IDs.
	/// </summary>
	public enum CHARACTERISTIC_ID
	{
		NONE = 0,
		ITEM_MASTER,
		GATHER_MASTER,
		PASS_MONSTER,
		GOOD_LUCK,
		GUARD,
		SHIELD,
		BIATTACK,
		MONEYGRUBBER,
		DODGE,
		KKD,
		CONNOISSEUR,
		BOLDNESS,
		PRETENTIOUSNESS,
		SERIOUSLY_CRITICAL,
		TURN_ADVERSITY,
		DETECT_MONSTER_DROP,
		EVADE,
		GATHER_AND_REACT,
		DUPLICATE,
		DOPE_MP,
		SECOND_CHANCE,
		ANTI_SLEEP,
		IMPROVE_ITEM,
		TREASURE_AND_REACT,
		GATHER_AND_STRENGTHEN,
		FREE_STOP,
		EARN_AND_STRENGTHEN,
		MIND_ROCKON,
		SEARCHER,
		PLANE_AND_REACT,
		POSITIVE_BREAK,
		CROSS_ACTION,
		ANTI_BAD_AND_REACT,
		MP_LIMIT_BREAK,
		EXTEND_PROPERTY,
		TURN_ADVERSITY_ANOTHER,
		GATHER_AND_REACT_ANOTHER,
		TREASURE_AND_REACT_ANOTHER,
		PLANE_AND_REACT_ANOTHER,
		POSITIVE_BREAK_ANOTHER,
		CROSS_ACTION_ANOTHER,
		EARN_AND_REACT,
		ANTI_BAD_AND_REACT_ANOTHER,
		BONUS_AND_REACT,
		NUM
	}

	private CFixedCharacteristicData[] arrayData;

	public CFixedCharacteristicDataManager(int num)
	{
		if (num < 0)
		{
			Global.Assert(false);
			return;
		}
		this.arrayData = new CFixedCharacteristicData[num];
	}

	public static bool IsCharacteristicIDValid(CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		// Both ends are excluded, so with NUM at 45 only 1 through 44 pass.
		return characteristicID > CFixedCharacteristicDataManager.CHARACTERISTIC_ID.NONE && characteristicID < CFixedCharacteristicDataManager.CHARACTERISTIC_ID.NUM;
	}

	private bool IsIndexValid(int index)
	{
		return index >= 0 && index < this.arrayData.Length;
	}

	private bool IsIDValid(int id)
	{
		return id > 0 && id < this.arrayData.Length;
	}

	public int GetNum()
	{
		if (this.arrayData == null)
		{
			Global.Assert(false);
			return 0;
		}
		return this.arrayData.Length;
	}

	public CFixedCharacteristicData GetData(int index)
	{
		if (this.arrayData == null)
		{
			Global.Assert(false);
			return null;
		}
		// Unlike the static check, this bound is the array length: index 0 returns null without a
		// failed assertion, and an index at or past the length fails it.
		if (!this.IsIDValid(index))
		{
			Global.Assert(this.IsIndexValid(index));
			return null;
		}
		return this.arrayData[index];
	}
}
