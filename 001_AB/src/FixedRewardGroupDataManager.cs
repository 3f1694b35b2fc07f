/*
 * Keeps reward group definitions in a fixed-size array looked up by ID from 1 upward. Each group
 * lists five reward IDs, paired by index with probability values. Index 0 and out-of-range indices
 * return null.
 */
using UnityEngine;

#region 定義データ
// 報酬定義データ
[System.Serializable]
public class CFixedRewardGroupData
{
	public CFixedRewardGroupData()
	{
		// arrayRewardID[k] and arrayProbability[k] describe the same member.
		arrayRewardID			= new int[NUM_MEMBER];
		arrayProbability	= new int[NUM_MEMBER];
	}

	public const int	NUM_MEMBER	= 5;

	public int[]		arrayRewardID;			// 報酬ID
	public int[]		arrayProbability;		// 確率
}
#endregion

///
/// 定義データ管理クラス
///
[System.Serializable]
public class CFixedRewardGroupDataManager
{
	public CFixedRewardGroupDataManager( int num )
	{
		if( num < 0 ){
			Global.Assert( false );
			return;
		}
		this.arrayData	= new CFixedRewardGroupData[num];
	}
	
	private bool IsIndexValid( int index ){ return( index >= 0 && index < arrayData.Length ); }
	private bool IsIDValid( int id ){ return( id > 0 && id < arrayData.Length ); }

	public int GetNum()
	{
		if( arrayData == null ){
			Global.Assert( false );
			return 0;
		}
		return arrayData.Length;
	}
	
	public CFixedRewardGroupData GetData( int index )
	{
		if( arrayData == null ){
			Global.Assert( false );
			return null;
		}
		// Index 0 fails the ID check but passes the index assertion, so it returns null quietly.
		if(	!IsIDValid( index ) ){
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		return arrayData[index];
	}
	
	CFixedRewardGroupData[]		arrayData;	
}
