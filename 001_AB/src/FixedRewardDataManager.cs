/*
 * Keeps reward definitions and picks an item from one. Each entry has a guaranteed item ID plus
 * five candidate item IDs with matching probability values. GetItem returns the guaranteed item
 * when CGameData.IsItemIDValid accepts it. Otherwise it gets an index from
 * Global.SelectProbabilityTable over the probabilities and returns the candidate at that index.
 */
using UnityEngine;

#region 定義データ
// 報酬定義データ
[System.Serializable]
public class CFixedRewardData
{
	public CFixedRewardData()
	{
		// arrayItemID[k] and arrayProbability[k] describe the same candidate.
		arrayItemID			= new int[NUM_ITEM];
		arrayProbability	= new int[NUM_ITEM];
	}

	public const int	NUM_ITEM	= 5;

	// 必ずもらえるアイテム
	public int			regularItemID;		// アイテムID

	public int			property;				// 属性
	public int			quality;				// 品質

	public int[]		arrayItemID;			// アイテムID
	public int[]		arrayProbability;		// 確率
}
#endregion

///
/// 定義データ管理クラス
///
[System.Serializable]
public class CFixedRewardDataManager
{
	public CFixedRewardDataManager( int num )
	{
		if( num < 0 ){
			Global.Assert( false );
			return;
		}
		this.arrayData	= new CFixedRewardData[num];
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
	
	public CFixedRewardData GetData( int index )
	{
		if( arrayData == null ){
			Global.Assert( false );
			return null;
		}
		if(	!IsIDValid( index ) ){
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		return arrayData[index];
	}
	
	
	public int GetItem( int index ){
		if( arrayData == null ){
			Global.Assert( false );
			return 0;
		}
		// Follows the same ID rule as GetData: index 0 and out-of-range indices give 0 instead of
		// null.
		if(	!IsIDValid( index ) ){
			Global.Assert( IsIndexValid( index ) );
			return 0;
		}

		// 必ずもらえるアイテムがある場合はそれを返す
		int	id	= arrayData[index].regularItemID;
		// A valid guaranteed item skips the random pick entirely.
		if( CGameData.IsItemIDValid( id ) ){
			return id;
		}

		int	select	= Global.SelectProbabilityTable( arrayData[index].arrayProbability );
		// An index of 5 or more falls past the candidate arrays, so it asserts and yields 0.
		if( select >= CFixedRewardData.NUM_ITEM ){
			Global.Assert( false );
			return 0;
		}
		return arrayData[index].arrayItemID[select];
	}
	
	CFixedRewardData[]		arrayData;	
}
