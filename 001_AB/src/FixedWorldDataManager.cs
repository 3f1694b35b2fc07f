/*
 * Keeps world definitions in a fixed-size array whose entries stay null until assigned. Each holds
 * a name, a map extent stored as an SVectorI2 and an asset bundle version. Lookup treats the index
 * as an ID starting at 1.
 */
using UnityEngine;

#region ワールド定義データ

// ワールド定義データ
[System.Serializable]
public class CFixedWorldData
{
	public CFixedWorldData()
	{
	}

	public string			name;				// 名前
	public SVectorI2		mapWidth;			// マップの幅（画面内に表示される左上の座標、右下の座標）
	public int				stillABV;			// アセットバンドルバージョン指定
}
#endregion

///
/// 定義データ管理クラス
///
[System.Serializable]
public class CFixedWorldDataManager
{
	public CFixedWorldDataManager( int num )
	{
		if( num < 0 ){
			Global.Assert( false );
			return;
		}
		this.arrayData	= new CFixedWorldData[num];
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
	
	public CFixedWorldData GetData( int index )
	{
		if( arrayData == null ){
			Global.Assert( false );
			return null;
		}
		// Index 0 returns null but passes the index assertion. A negative or too-large index fails
		// it.
		if(	!IsIDValid( index ) ){
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		return arrayData[index];
	}
	
	CFixedWorldData[]		arrayData;	
}
