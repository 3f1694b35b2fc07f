/*
 * Keeps a fixed-length array of CFixedPrizeCodeData; GetNum and GetData handle the null array that
 * a negative constructor size leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class CFixedPrizeCodeDataManager
{
	public CFixedPrizeCodeDataManager( int num )
	{
		if ( num < 0 )
		{
			Global.Assert( false );
			return;
		}
		arrayData = new CFixedPrizeCodeData[ num ];
	}
	

	private bool IsIndexValid( int index )
	{
		return index >= 0 && index < arrayData.Length;
	}

	public int GetNum()
	{
		if ( arrayData == null )
		{
			Global.Assert( false );
			return 0;
		}
		return arrayData.Length;
	}
	
	public CFixedPrizeCodeData GetData( int index )
	{
		if ( arrayData == null )
		{
			Global.Assert( false );
			return null;
		}
		
		// Unlike the pot and parameter managers, index 0 is readable here; every index from 0 to
		// length-1 returns its entry.
		if ( !IsIndexValid( index ) )
		{
			Global.Assert( false );
			return null;
		}
		
		return arrayData[ index ];
	}


	private CFixedPrizeCodeData[]	arrayData;
}
