/*
 * Keeps a fixed-size CFixedInfluenceData array indexed by ID, and GetData never returns slot 0.
 */
using UnityEngine;

[System.Serializable]
public class CFixedInfluenceDataManager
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
		// Accepts 1 to Length-1, so an array of length 10 serves IDs 1 to 9.
		return (0 < id && id < arrayData.Length);
	}

	//-------------------------------------------
	// メンバ変数
	//-------------------------------------------

	private CFixedInfluenceData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedInfluenceDataManager( int num )
	{
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		arrayData = new CFixedInfluenceData[num];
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

	public CFixedInfluenceData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		// Out-of-range values trip the assert because IsIndexValid is false for them too. ID 0
		// returns null with the assert receiving true, since 0 is a valid raw index.
		if( IsIDValid( index ) == false ) { Global.Assert( IsIndexValid( index ) ); return null; }
		
		return arrayData[index];
	}
}
