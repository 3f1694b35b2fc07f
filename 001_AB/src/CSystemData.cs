/*
 * Holds two fixed 32-byte arrays named code key and initialization vector. The per-index getters
 * and setters check the index against 0..31; on a bad index they assert and then return 0 or skip
 * the write. The whole-array getters hand out the internal arrays themselves, so callers can
 * change the stored bytes directly. The whole-array setters copy only when the input is exactly 32
 * long.
 */
using UnityEngine;

public class CSystemData
{
	private byte[] codeKey;
	private byte[] initializationVector;

	public CSystemData()
	{
		codeKey = new byte[32];
		initializationVector = new byte[32];
	}

	/// <summary>
	/// Zeroes the bytes in place rather than allocating new arrays, so arrays already returned by
	/// the getters see the zeros too.
	/// </summary>
	public void Clear()
	{
		for (int i = 0; i < codeKey.Length; ++i)
		{
			codeKey[i] = 0;
		}

		for (int i = 0; i < initializationVector.Length; ++i)
		{
			initializationVector[i] = 0;
		}
	}

	public byte[] GetCodeKey()
	{
		return codeKey;
	}

	public byte GetCodeKey(int elem)
	{
		if (elem < 0
		||  elem >= 32)
		{
			Global.Assert(false);
			return 0;
		}
        
		return codeKey[elem];
	}
	
	public void SetCodeKey(byte[] _codeKey)
	{
        // An input of length 16 asserts and copies nothing. A null input throws here, before the
        // assert.
        if (_codeKey.Length != 32)
		{
			Global.Assert(false);
			return;
		}
        
		for (int i = 0; i < _codeKey.Length; ++i)
		{
			// Copies byte by byte through the indexed setter, so the stored array stays separate
			// from the caller's array.
			SetCodeKey(_codeKey[i], i);
		}
	}

	public void SetCodeKey(byte _codeKey, int elem)
	{
		if (elem < 0
		||  elem >= 32)
		{
			Global.Assert(false);
			return;
		}
        
		codeKey[elem] = _codeKey;
	}

	public byte[] GetInitializationVector()
	{
		return initializationVector;
	}

	public byte GetInitializationVector(int elem)
	{
		if (elem < 0
		||  elem >= 32)
		{
			Global.Assert(false);
			return 0;
		}
        
		return initializationVector[elem];
	}
	
	public void SetInitializationVector(byte[] _initializationVector)
	{
        if (_initializationVector.Length != 32)
		{
			Global.Assert(false);
			return;
		}
        
		for (int i = 0; i < _initializationVector.Length; ++i)
		{
			SetInitializationVector(_initializationVector[i], i);
		}
	}

	public void SetInitializationVector(byte _initializationVector, int elem)
	{
		if (elem < 0
		||  elem >= 32)
		{
			Global.Assert(false);
			return;
		}
        
		initializationVector[elem] = _initializationVector;
	}
}
