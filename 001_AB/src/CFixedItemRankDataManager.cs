/*
 * Fixed-size array of CFixedItemRankData, read by zero-based index with null and bounds checks.
 */
using UnityEngine;

[System.Serializable]
public class CFixedItemRankDataManager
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

	private CFixedItemRankData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedItemRankDataManager( int num )
	{
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		arrayData = new CFixedItemRankData[num];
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

	public CFixedItemRankData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		// The array length comes from the constructor's num, not from NUM_ITEM_RANK. A rank that
		// passes IsItemRankValid is only in range here when num is larger than that rank.
		if( IsIndexValid( index ) == false ) { Global.Assert( false ); return null; }
		
		return arrayData[index];
	}
}
