/*
 * Fixed-size table of CFixedHuntData read by ID. GetData returns null for ID 0, for negatives, and
 * for IDs at or beyond the array length.
 */
using UnityEngine;

[System.Serializable]
public class CFixedHuntDataManager
{
	//-------------------------------------------
	// private関数
	//-------------------------------------------
	private bool IsIndexValid( int index )
	{
		return (0 <= index && index < arrayData.Length);
	}

	private bool IsIDValid( int id )
	{
		// Starting at 1 rather than 0 is what keeps slot 0 out of GetData's reach.
		return (0 < id && id < arrayData.Length);
	}

	//-------------------------------------------
	// メンバ変数
	//-------------------------------------------

	private CFixedHuntData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedHuntDataManager( int num )
	{
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		// A count of 0 gives an empty array, so GetNum returns 0 and every GetData call returns
		// null.
		arrayData = new CFixedHuntData[num];
	}

	public int GetNum()
	{
		if( arrayData == null )
		{
			Global.Assert( false );
			return 0;
		}

		return arrayData.Length;
	}

	public CFixedHuntData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		if( IsIDValid( index ) == false ) { Global.Assert( IsIndexValid( index ) ); return null; }
		
		return arrayData[index];
	}
}
