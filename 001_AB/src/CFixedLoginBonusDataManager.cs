/*
 * Stores fixed login bonus rows in an array sized at construction and returns them by zero-based
 * index. The null and bounds checks assert and return null on failure.
 */
using UnityEngine;

[System.Serializable]
public class CFixedLoginBonusDataManager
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
		return (0 < id && id < arrayData.Length);
	}

	//-------------------------------------------
	// メンバ変数
	//-------------------------------------------

	private CFixedLoginBonusData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedLoginBonusDataManager( int num )
	{
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		arrayData = new CFixedLoginBonusData[num];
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

	public CFixedLoginBonusData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		// This check uses IsIndexValid, so index 0 is returned like any other slot, unlike a check
		// through IsIDValid, which starts at 1.
		if( IsIndexValid( index ) == false ) { Global.Assert( false ); return null; }
		
		return arrayData[index];
	}
}
