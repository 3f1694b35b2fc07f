/*
 * Fixed-size container of CFixedHuntRankingRewardData entries looked up by zero-based index. It
 * returns null with an assert when the array is null or the index is out of range.
 */
using UnityEngine;

[System.Serializable]
public class CFixedHuntRankingRewardDataManager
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

	private CFixedHuntRankingRewardData[] arrayData = null;


	//-------------------------------------------
	// 公開関数
	//-------------------------------------------
	public CFixedHuntRankingRewardDataManager( int num )
	{
		// A negative num asserts and returns early, which leaves arrayData null. Nothing in this
		// class assigns it afterwards.
		if( num < 0 )
		{
			Global.Assert( false );
			return;
		}

		arrayData = new CFixedHuntRankingRewardData[num];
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

	public CFixedHuntRankingRewardData GetData( int index )
	{
		if( arrayData == null )	{ Global.Assert( false ); return null; }
		if( IsIndexValid( index ) == false ) { Global.Assert( false ); return null; }
		
		return arrayData[index];
	}
}
