/*
 * Keeps URL definitions for the terms page and for the cloud, monitor, sandbox and development
 * connections. They sit in a fixed-size array indexed from 0. GetData returns null for a negative
 * or too-large index, or when the array was never created.
 */
using UnityEngine;

#region URL定義データ
// URL定義データ
[System.Serializable]
public class CFixedURLData
{
	public CFixedURLData()
	{
	}

	public string		url;				// 規約を開くURL
	public string		urlCloud;			// クラウドゲームにつなぐURL
	public string		urlMonitor;			// モニタゲームにつなぐURL（本番）
	public string		urlCloudSandbox;	// サンドボックスサーバにつなぐURL
	public string		urlDevelopment;		// 開発用URL
}
#endregion

///
/// 定義データ管理クラス
///
[System.Serializable]
public class CFixedURLDataManager
{
	public CFixedURLDataManager( int num )
	{
		if( num < 0 ){
			Global.Assert( false );
			return;
		}
		this.arrayData	= new CFixedURLData[num];
	}
	
	private bool IsIndexValid( int index ){ return( index >= 0 && index < arrayData.Length ); }

	public int GetNum()
	{
		if( arrayData == null ){
			Global.Assert( false );
			return 0;
		}
		return arrayData.Length;
	}
	
	public CFixedURLData GetData( int index )
	{
		if( arrayData == null ){
			Global.Assert( false );
			return null;
		}
		if(	!IsIndexValid( index ) ){
			// The assertion repeats the test that just failed, so it fails on every rejected
			// index.
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		return arrayData[index];
	}
	
	CFixedURLData[]		arrayData;	
}
