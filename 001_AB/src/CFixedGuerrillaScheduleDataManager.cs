/*
 * Stores a fixed-size array of CFixedGuerrillaScheduleData and returns entries by zero-based index
 * after null and bounds checks. A negative size in the constructor leaves the array null.
 */
using UnityEngine;

[System.Serializable]
public class CFixedGuerrillaScheduleDataManager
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

	private CFixedGuerrillaScheduleData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedGuerrillaScheduleDataManager( int num )
	{
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		// Every slot starts null, so GetData can return null for an in-range index whose slot has
		// not been filled.
		arrayData = new CFixedGuerrillaScheduleData[num];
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

	public CFixedGuerrillaScheduleData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		// On this path IsIndexValid is already false, so the assert always receives false.
		if( IsIndexValid( index ) == false ) { Global.Assert( IsIndexValid( index ) ); return null; }
		
		return arrayData[index];
	}
}
