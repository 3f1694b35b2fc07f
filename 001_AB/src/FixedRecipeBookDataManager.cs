/*
 * Keeps recipe book definitions in a fixed-size array. Each CFixedRecipeBookData carries a name,
 * explanation, price and two unlock conditions with matching target values. The manager creates
 * only the array slots, so GetData returns null for a slot never assigned.
 */
using UnityEngine;

#region 行列定義データ
///
/// 定義データ
///
[System.Serializable]
public class CFixedRecipeBookData
{
	public CFixedRecipeBookData()
	{
		// The two arrays are parallel: target value k belongs to condition k.
		// IsUnlockConditionIndexValid accepts only 0 and 1.
		arrayUnlockCondition		= new CGameData.UNLOCK_CONDITION[NUM_UNLOCK_CONDITION];
		arrayUnlockConditionTargetValue	= new int[NUM_UNLOCK_CONDITION];
	}

	public static bool IsUnlockConditionIndexValid( int index )
	{
		return( index >= 0 && index < NUM_UNLOCK_CONDITION );
	}

	public const int					NUM_UNLOCK_CONDITION			= 2;
	public const int					RECIPE_NUM						= 6;	// 調合書の情報に並べるレシピ数
	public string						name;				// 名前
	public string						explanation;		// 説明
	public int							price;				// 解放費用
	public CGameData.UNLOCK_CONDITION[]	arrayUnlockCondition;		// 開放条件
	public int[]						arrayUnlockConditionTargetValue;	// 開放条件目標値
}

///
/// 定義データ管理クラス
///
[System.Serializable]
public class CFixedRecipeBookDataManager
{
	public CFixedRecipeBookDataManager( int num )
	{
		// A negative count asserts and leaves arrayData null, so GetNum then gives 0 and GetData
		// gives null.
		if( num < 0 ){
			Global.Assert( false );
			return;
		}
		this.arrayData	= new CFixedRecipeBookData[num];	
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
	
	public CFixedRecipeBookData GetData( int index )
	{
		if( arrayData == null ){
			Global.Assert( false );
			return null;
		}
		// Valid IDs run from 1 to length-1. Index 0 returns null yet passes the wider IsIndexValid
		// assertion, while a negative or too-large index fails it.
		if(	!IsIDValid( index ) ){
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		return arrayData[index];
	}
	
	CFixedRecipeBookData[]		arrayData;	
}
#endregion
