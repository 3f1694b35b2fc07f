/*
 * Keeps basket slots, each pairing a basket ID with the ID of the container placed in it.
 * UInt64.MaxValue marks an empty slot. CBasketList.Init always builds exactly five entries, for
 * basket IDs 0 to 4 in that order. A basket found in the record's BASKET_ID array takes the
 * container ID parsed from the string at the same index of CONTAINER_ID, and any other basket gets
 * an empty entry.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


///
/// 1かご
///
[System.Serializable]
public class CBasketData
{
	/// コンストラクタ
	public CBasketData()
	{
		basketID			= 0;
		Clear();
	}
	
	/// 初期化
	public void Init( byte _basketID, ulong _containerID )
	{
		basketID			= _basketID;
		containerID			= _containerID;
	}
	
	/// クリア
	public void Clear()
	{
		// UInt64.MaxValue is the empty marker, and GetContainerID returns it for a basket never
		// given a container.
		containerID		= UInt64.MaxValue;
	}
	
	/// コピー
	public void Copy( CBasketData data )
	{
		basketID			= data.basketID;
		containerID			= data.containerID;
	}

	/// かごIDを取得
	public byte GetBasketID()
	{
		return this.basketID;
	}

	/// かごIDを設定
	public void SetBasketID( byte _basketID )
	{
		this.basketID	= _basketID;
	}

	/// 収まるコンテナIDを取得
	public ulong GetContainerID()
	{
		return this.containerID;
	}

	/// 収まるコンテナIDを設定
	public void SetContainerID( ulong _containerID )
	{
		this.containerID	= _containerID;
	}

	/// アイテムIDを取得(プレイ中は使用禁止です)
	/// SMS3対応仕様より
	public UInt16 GetItemID()
	{
		// SMS3対応仕様より
		Global.Assert( false );
		// A basket stores no item ID, so after the assertion this getter always yields 0, and
		// SetItemID below discards its argument.
		return 0;
	}

	/// アイテムIDを設定(プレイ中は使用禁止です)
	/// SMS3対応仕様より
	public void SetItemID( UInt16 _itemID )
	{
		// SMS3対応仕様より
		Global.Assert( false );
	}

	//////////////////////////////////
	// メンバ変数
	//////////////////////////////////
	byte	basketID;			// かごID
	ulong	containerID;		// 収まるコンテナID
}


///
/// かごリスト
/// サーバーから取得できるかごの配列を保持
///
[System.Serializable]
public class CBasketList
{
	/// コンストラクタ
	public CBasketList()
	{
		m_list	= new List<CBasketData>();
	}

	/// リストを取得
	public List<CBasketData> LIST { get { return m_list; } }

	/// リストを初期化
	public void Init( S_UT_BASKET_CORE utBasketCore )
	{
		// クリア
		Clear();

		// データ作成
		for( int i = 0; i < 5; ++i ){
			bool	isFind	= false;

			for( int j = 0; j < utBasketCore.BASKET_ID.Length; j++ ){
				// The first matching BASKET_ID wins, and CONTAINER_ID is read at that same index
				// j.
				if( i == utBasketCore.BASKET_ID[j] ){
					CBasketData data	= new CBasketData();
					// UInt64.Parse throws on text that is not an unsigned number or that overflows
					// 64 bits, which ends Init with only the entries added so far.
					data.Init( utBasketCore.BASKET_ID[j], UInt64.Parse( utBasketCore.CONTAINER_ID[j] ) );
					Add( data );
					isFind	= true;
					break;
				}
			}

			if( isFind == false ){
				CBasketData data	= new CBasketData();
				data.SetBasketID( (byte)i );
				Add( data );
			}
		}
	}

	
	/// かごを追加
	public void Add( CBasketData data )
	{
		m_list.Add( data );
	}
	
	/// クリア
	public void Clear()
	{
		m_list.Clear();
	}
	
	/// 指定のインデックスを削除
	public void RemoveAt( int index )
	{
		m_list.RemoveAt( index );
	}

	/// リストの数を取得
	public int Count()
	{
		return m_list.Count;
	}

	///////////////////////////////////
	// メンバ
	///////////////////////////////////
	private List<CBasketData>	m_list;	// リスト
}
