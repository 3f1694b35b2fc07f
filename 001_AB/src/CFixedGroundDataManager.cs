/*
 * Holds a fixed-size table of CFixedGroundData entries and hands them out by zero-based index. The
 * constructor sizes the array, GetNum reports its length, and GetData bounds-checks the index
 * before reading.
 */
using UnityEngine;

[System.Serializable]
public class CFixedGroundDataManager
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

	private CFixedGroundData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedGroundDataManager( int num )
	{
		// A negative count asserts and leaves arrayData null. GetNum and GetData check for that
		// null before anything else.
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		arrayData = new CFixedGroundData[num];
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

	public CFixedGroundData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		// Valid indices run from 0 to Length-1. With num 3, index 3 asserts and returns null.
		if( IsIndexValid( index ) == false ) { Global.Assert( false ); return null; }
		
		return arrayData[index];
	}
}
