/*
 * Keeps a fixed-length array of CFixedQuestStartTimeData; GetNum and GetData handle the null array
 * that a negative constructor size leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class CFixedQuestStartTimeDataManager
{
	public CFixedQuestStartTimeDataManager( int num )
	{
		if ( num < 0 )
		{
			Global.Assert( false );
			return;
		}
		arrayData = new CFixedQuestStartTimeData[ num ];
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
	
	public CFixedQuestStartTimeData GetData( int index )
	{
		if ( arrayData == null )
		{
			Global.Assert( false );
			return null;
		}
		
		// Index 0 is readable here; any index from 0 to length-1 returns its entry, and others
		// assert and return null.
		if ( !IsIndexValid( index ) )
		{
			Global.Assert( false );
			return null;
		}
		
		return arrayData[ index ];
	}


	private CFixedQuestStartTimeData[] arrayData;
}
