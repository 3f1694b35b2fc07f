/*
 * Holds a fixed-size table of CFixedGrowthCurveData and returns entries by ID, and slot 0 is never
 * handed out. The constructor sizes the array, and GetNum and GetData guard against it being null.
 */
using UnityEngine;

[System.Serializable]
public class CFixedGrowthCurveDataManager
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
		// Excludes 0, so with a length of 4 only IDs 1, 2 and 3 pass. ID.NONE in
		// CFixedGrowthCurveData has the same value 0.
		return (0 < id && id < arrayData.Length);
	}

	//-------------------------------------------
	// メンバ変数
	//-------------------------------------------

	private CFixedGrowthCurveData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedGrowthCurveDataManager( int num )
	{
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		arrayData = new CFixedGrowthCurveData[num];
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

	public CFixedGrowthCurveData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		// For index 0 on a non-empty array, the assert receives true and null comes back quietly.
		// Only out-of-range values reach the assert with false.
		if( IsIDValid( index ) == false ) { Global.Assert( IsIndexValid( index ) ); return null; }
		
		return arrayData[index];
	}
}
