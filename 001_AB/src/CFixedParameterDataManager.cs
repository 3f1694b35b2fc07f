/*
 * Keeps a fixed-length array of CFixedParameterData whose size the constructor sets once. A
 * negative size leaves the array null, and then GetNum returns 0 and GetData returns null.
 */
using System;
using UnityEngine;

[Serializable]
public class CFixedParameterDataManager
{
	public CFixedParameterDataManager( int num )
	{
		if ( num < 0 )
		{
			Global.Assert( false );
			return;
		}
		arrayData = new CFixedParameterData[ num ];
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
	
	public CFixedParameterData GetData( int index )
	{
		if ( arrayData == null )
		{
			Global.Assert( false );
			return null;
		}
		
		// Index 0 returns null here even though IsIndexValid(0) is true, so only indices outside
		// the array pass false to the assert.
		if ( !IsIDValid( index ) )
		{
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		
		return arrayData[ index ];
	}


	private CFixedParameterData[] arrayData;
}
