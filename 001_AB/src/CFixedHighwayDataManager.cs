/*
 * Keeps a fixed-size array of CFixedHighwayData looked up by ID. GetData rejects slot 0 and
 * anything past the end, and returns null in both cases.
 */
using UnityEngine;

[System.Serializable]
public class CFixedHighwayDataManager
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
		// Valid IDs run from 1 to Length-1, so with a length of 1 no ID passes.
		return (0 < id && id < arrayData.Length);
	}

	//-------------------------------------------
	// メンバ変数
	//-------------------------------------------

	private CFixedHighwayData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedHighwayDataManager( int num )
	{
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		arrayData = new CFixedHighwayData[num];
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

	public CFixedHighwayData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		// Index 0 passes the inner IsIndexValid on a non-empty array, so the assert gets true
		// there. An index equal to Length, or a negative one, gets false.
		if( IsIDValid( index ) == false ) { Global.Assert( IsIndexValid( index ) ); return null; }
		
		return arrayData[index];
	}
}
