/*
 * Holds fixed item entries in an array sized at construction and returns them by ID from 1 upward.
 * GetData yields null for 0, and null with a failing assert for negative or too-large values.
 */
using UnityEngine;

[System.Serializable]
public class CFixedItemDataManager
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

	private CFixedItemData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedItemDataManager( int num )
	{
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		// Every slot is null after allocation, and GetData returns the slot as it is.
		arrayData = new CFixedItemData[num];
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

	public CFixedItemData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		if( IsIDValid( index ) == false ) { Global.Assert( IsIndexValid( index ) ); return null; }
		
		return arrayData[index];
	}
}
