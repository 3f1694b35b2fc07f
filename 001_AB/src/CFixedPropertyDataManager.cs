/*
 * Wraps a fixed-size CFixedPropertyData array and returns entries by ID, using the ID itself as
 * the index.
 */
using UnityEngine;

[System.Serializable]
public class CFixedPropertyDataManager
{
	// 配列
	private CFixedPropertyData[] arrayData = null;
	

	// コンストラクタ
	public CFixedPropertyDataManager( int num )
	{
		// A negative count asserts and leaves arrayData null, so GetNum then returns 0 and GetData
		// returns null.
		if( num < 0 ){
			// エラー
			Global.Assert( false );
			return;
		}
		
		arrayData = new CFixedPropertyData[num];
	}
	
	
	// 指定の添え字が有効かチェック
	private bool IsIndexValid( int index )
	{
		return( ( 0 <= index ) && ( index < arrayData.Length ) );		
	}
	
	// 指定のIDが有効かチェック
	private bool IsIDValid( int id )
	{
		return( ( 0 < id ) && ( id < arrayData.Length ) );
	}

	public int GetNum( )
	{
		if( arrayData == null ){
			// データがない
			Global.Assert( false );
			return 0;
		}

		return arrayData.Length;
	}

	// データを取得
	public CFixedPropertyData GetData( int index )
	{
		if( arrayData == null ){
			// データがない
			Global.Assert( false );
			return null;
		}

		// IDs start at 1, so slot 0 is never returned. With 5 slots, IDs 1 to 4 succeed.
		if( !IsIDValid( index ) ){	// ID = Indexとする
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		
		return arrayData[index];
	}
}
