/*
 * Stores 300 costume-gallery flags in an SFlag. Init loads them byte by byte from the server's
 * FLAG array. Flag IDs outside 0–299 and byte positions outside 0–37 raise Global.Assert and are
 * ignored, reading as false or 0.
 */
using System;

[Serializable]
public class CCostumeGalleryData
{
	private const int NUM_COSTUME_FLAG_BYTE = 38;
	private SFlag sFlag;

	/// <summary>
	/// Constructor.
	/// </summary>
	public CCostumeGalleryData()
	{
		sFlag = new SFlag( 300 );
		Clear();
	}
	
	// 設定・初期化
	// ----------------------------------------
	public void Init( S_UT_COSTUME_GALLERY_CORE utCostumeGalleryCore )
	{
		Clear();
		// The server FLAG array must hold at least NUM_COSTUME_FLAG_BYTE entries, or indexing
		// throws.
		for( int i=0; i<NUM_COSTUME_FLAG_BYTE; i++ ) {
			SetFlagByte( i, utCostumeGalleryCore.FLAG[i] ); // ビットデータで圧縮保存
		}
	}

	public void Clear()
	{
		sFlag.Clear();
	}

	public void SetFlag( int ID, bool b )
	{
		if( !( 0 <= ID && ID < 300 ) ) {
			Global.Assert( false );
			return;
		}		
		sFlag.Set( ID, b );
	}

	public bool GetFlag( int ID )
	{
		if( !( 0 <= ID && ID < 300 ) ) {
			Global.Assert( false );
			return false;
		}
		return sFlag.Get( ID );
	}

	public void SetFlagByte( int bytePos, byte flag )
	{
		if( !( 0 <= bytePos && bytePos < NUM_COSTUME_FLAG_BYTE ) ) {
			Global.Assert( false );
			return;
		}
		sFlag.SetByte( bytePos, flag );
	}
	
	public byte GetFlagByte( int bytePos )
	{
		if( !( 0 <= bytePos && bytePos < NUM_COSTUME_FLAG_BYTE ) ) {
			Global.Assert( false );
			return 0;
		}
		return sFlag.GetByte( bytePos );
	}
}
