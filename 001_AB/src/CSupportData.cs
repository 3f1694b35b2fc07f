/*
 * Serializable support entry made of an id byte and a name. The constructor zeroes the id and
 * empties the name.
 */
using UnityEngine;
using System;

[Serializable]
public class CSupportData
{
	private byte	supportID;
	private string	name;

	public CSupportData()
	{
		supportID = 0;
		Clear();
	}

	public void Init(byte _supportID, string _name)
	{
		supportID = _supportID;
		name = _name;
	}

	/// <summary>
	/// Resets only the name and keeps supportID.
	/// </summary>
	public void Clear()
	{
		name = String.Empty;
	}

	public void Copy(CSupportData data)
	{
		supportID = data.supportID;
		name = data.name;
	}

	public byte GetSupportID()
	{
		return supportID;
	}
	
	public void SetSupportID(byte _supportID)
	{
		supportID = _supportID;
	}

	public string GetName()
	{
		return name;
	}
	
	/// <summary>
	/// Rejects null or names over six characters by asserting and keeping the old name. "abcdef" is
	/// accepted and "abcdefg" is refused.
	/// </summary>
	public void SetPlayerName(string _name)
	{
		if (_name == null)
		{
			Global.Assert(false);
			return;
		}
		
		if (_name.Length > 6)
		{
			Global.Assert(false);
			return;
		}
		
		name = _name;
	}
}
