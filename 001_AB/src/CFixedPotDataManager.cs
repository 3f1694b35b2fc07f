/*
 * Keeps a fixed-length array of CFixedPotData sized once by the constructor; GetNum reports its
 * length and GetData returns one entry or null.
 */
using System;
using UnityEngine;

[Serializable]
public class CFixedPotDataManager
{
	public CFixedPotDataManager( int num )
	{
		if ( num < 0 )
		{
			Global.Assert( false );
			return;
		}
		arrayData = new CFixedPotData[ num ];
	}


	private bool IsIndexValid( int index )
	{
		return index >= 0 && index < arrayData.Length;
	}
	
	private bool IsIDValid( int id )
	{
		return id > 0 && id < arrayData.Length;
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
	
	public CFixedPotData GetData( int index )
	{
		if ( arrayData == null )
		{
			Global.Assert( false );
			return null;
		}
		
		// Readable entries run from 1 to length-1; index 0 returns null with the assert passed
		// true, and out-of-range indices pass it false.
		if ( !IsIDValid( index ) )
		{
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		
		return arrayData[ index ];
	}


	private CFixedPotData[]		arrayData;
}
