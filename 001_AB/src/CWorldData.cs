/*
 * Serializable world entry made of an id byte and a state. The constructor sets the id to 0 and
 * the state to HIDDEN. SetState accepts only states in the inclusive HIDDEN..EVENT range; it
 * asserts and keeps the old state otherwise. Init and Copy assign without that check.
 */
using UnityEngine;
using System;

[Serializable]
public class CWorldData
{
	//////////////////////////////////////////////////////////////////////////////
	//------- フィールド.
	//データ
	private byte worldID;
	private DefsFixEnum.E_FIX_DEFS_WORLD_STATE state;

	//////////////////////////////////////////////////////////////////////////////
	//------- メソッド.
	//コンストラクタ
	public CWorldData()
	{
		worldID = 0;
		Clear();
	}
	
	public void Init(byte _worldID, DefsFixEnum.E_FIX_DEFS_WORLD_STATE _state)
	{
		worldID = _worldID;
		state = _state;
	}

	/// <summary>
	/// Resets only the state to HIDDEN and keeps worldID.
	/// </summary>
	public void Clear()
	{
		state = DefsFixEnum.E_FIX_DEFS_WORLD_STATE.HIDDEN;
	}

	public void Copy(CWorldData data)
	{
		worldID = data.worldID;
		state = data.state;
	}

	public byte GetWorldID()
	{
		return worldID;
	}

	public void SetWorldID(byte _worldID)
	{
		worldID = _worldID;
	}

	public DefsFixEnum.E_FIX_DEFS_WORLD_STATE GetState()
	{
		return state;
	}

	public void SetState(DefsFixEnum.E_FIX_DEFS_WORLD_STATE _state)
	{
		if (!IsValidState(_state))
		{
			Global.Assert(false);
			return;
		}
		
		state = _state;
	}

	public static bool IsValidState(DefsFixEnum.E_FIX_DEFS_WORLD_STATE _state)
	{
		// Compares the enum's underlying numbers, so any value between HIDDEN and EVENT passes,
		// including values cast from integers.
		return (_state >= DefsFixEnum.E_FIX_DEFS_WORLD_STATE.HIDDEN
        &&  _state <= DefsFixEnum.E_FIX_DEFS_WORLD_STATE.EVENT);
	}
}
