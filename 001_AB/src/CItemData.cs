/*
 * Keeps item flags as a 2000-bit SFlag that can be read or written one bit at a time by ID, or
 * eight bits at a time by byte position. Init clears the flags, then loads all 250 received bytes
 * from S_UT_ITEM_CORE.FLAG. Every accessor rejects an out-of-range position with Global.Assert;
 * reads then return false or 0.
 */
using UnityEngine;
using System;

[Serializable]
public class CItemData
{
	// アイテムフラグバイト数
	public const int NUM_ITEM_FLAG_BYTE = 250;	// 250 * 8 = 2000

	private SFlag sFlag;

	public CItemData()
	{
		// フラグ初期化
		sFlag = new SFlag( 2000 );
	}

	// 初期化
	public void Init( S_UT_ITEM_CORE utItemCore )
	{
		Clear();

		// A byte counter is enough because 250 is below 256. FLAG must hold at least 250 elements.
		for ( byte i = 0; i < NUM_ITEM_FLAG_BYTE; i++ )
		{
			SetFlagByte( i, utItemCore.FLAG[i] );
		}
	}
	// データを消去
	public void Clear()
	{
		sFlag.Clear();
	}

	// ビット操作
	public void SetFlag( int ID, bool b )
	{
		// 不正な値が指定された
		if ( ( ID < 0 ) || ( ID >= 2000 ) )
		{
			Global.Assert( false );
			return;
		}

		// 指定した値を設定
		sFlag.Set( ID, b );
	}
	public bool GetFlag( int ID )
	{
		// 不正な値が指定された
		if ( ( ID < 0 ) || ( ID >= 2000 ) )
		{
			Global.Assert( false );
			return false;
		}

		// 指定した値を取得
		return sFlag.Get( ID );
	}
	// バイト操作
	public void SetFlagByte( int bytePos, byte flag )
	{
		// 不正な値が指定された
		if ( ( bytePos < 0 ) || ( bytePos >= NUM_ITEM_FLAG_BYTE ) )
		{
			Global.Assert( false );
			return;
		}

		// 指定した値を設定
		sFlag.SetByte( bytePos, flag );
	}
	public byte GetFlagByte( int bytePos )
	{
		// 不正な値が指定された
		if ( ( bytePos < 0 ) || ( bytePos >= NUM_ITEM_FLAG_BYTE ) )
		{
			Global.Assert( false );
			return 0;
		}

		// 指定した値を取得
		return sFlag.GetByte( bytePos );
	}
}
