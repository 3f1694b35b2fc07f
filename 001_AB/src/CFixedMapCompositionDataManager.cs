/*
 * Holds a fixed-size array of CFixedMapCompositionData and hands entries out by zero-based index.
 * The constructor sets the size once, GetNum reports it, and GetData checks against it.
 */
using UnityEngine;

[System.Serializable]
public class CFixedMapCompositionDataManager
{
	//-------------------------------------------
	// private関数
	//-------------------------------------------
	private bool IsIndexValid( int index )
	{
		return (0 <= index && index < arrayData.Length);
	}

	//-------------------------------------------
	// メンバ変数
	//-------------------------------------------

	private CFixedMapCompositionData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedMapCompositionDataManager( int num )
	{
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		arrayData = new CFixedMapCompositionData[num];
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

	public CFixedMapCompositionData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		// A loop from 0 to GetNum()-1 stays inside this check. With num 0 that loop runs no times,
		// and every direct call returns null.
		if( IsIndexValid( index ) == false ) { Global.Assert( false ); return null; }
		
		return arrayData[index];
	}

}
