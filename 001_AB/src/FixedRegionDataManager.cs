/*
 * Keeps region definitions: name, owning world and area, screen position, size, name placement,
 * footstep layer and BGM. They sit in a fixed-size array. Lookup treats the index as an ID
 * starting at 1, so index 0 returns null.
 */
using UnityEngine;

#region クエスト定義データ
///
/// 定義データ
///
[System.Serializable]
public class CFixedRegionData
{
	public CFixedRegionData()
	{
	}

	public string			name;					// エリアの名前
	public int				worldID;				// エリアの属するワールド
	public int				areaID;					// 親であるエリアID
	public SVectorI2		displayPosition;		// 画面上に表示する座標
	public SVectorI2		displaySize;			// サイズ
	public SVectorI2		nameDisplayPosition;	// 名前の表示位置
	public int				nameDisplayWidth;		// 名前の幅
	public int				groundID;				// ダンジョンでの足音で使用するレイヤーID
	public int				bgm;					// BGM
}
#endregion

///
/// 定義データ管理クラス
///
[System.Serializable]
public class CFixedRegionDataManager
{
	public CFixedRegionDataManager( int num )
	{
		if( num < 0 ){
			Global.Assert( false );
			return;
		}
		// A negative count leaves arrayData null, so GetNum then reports 0 and GetData returns
		// null.
		this.arrayData	= new CFixedRegionData[num];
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
	
	public CFixedRegionData GetData( int index )
	{
		if( arrayData == null ){
			Global.Assert( false );
			return null;
		}
		// The failing branch asserts with the plain index check. Index 0 therefore returns null
		// without tripping the assertion, while a negative or too-large index trips it.
		if(	!IsIDValid( index ) ){
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		return arrayData[index];
	}
	
	CFixedRegionData[]		arrayData;	
}
