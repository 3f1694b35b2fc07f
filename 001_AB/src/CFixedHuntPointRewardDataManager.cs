/*
 * Holds a fixed-size array of CFixedHuntPointRewardData addressed by zero-based index, so slot 0
 * is a normal entry. GetNum and GetData both guard against a null array.
 */
using UnityEngine;

[System.Serializable]
public class CFixedHuntPointRewardDataManager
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

	private CFixedHuntPointRewardData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedHuntPointRewardDataManager( int num )
	{
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		arrayData = new CFixedHuntPointRewardData[num];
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

	public CFixedHuntPointRewardData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		// With 4 entries, indices 0 to 3 return their slot, while 4 or -1 assert and return null.
		if( IsIndexValid( index ) == false ) { Global.Assert( false ); return null; }
		
		return arrayData[index];
	}
}
