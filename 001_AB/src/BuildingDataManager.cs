/*
 * Keeps the unlock state of each facility. CBuildingData pairs a byte facility ID with a state
 * that starts as HIDDEN. CBuildingList.Init creates one entry for each ID from 0 up to
 * CGameData.GetFixedFacilityDataNum(), in order. For each ID it looks the value up in the server
 * record's BUILDING_ID array and copies the STATE value found at the same index. IDs the record
 * lacks get a HIDDEN entry, so list index i always holds facility i.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


///
/// １施設の開放状態データ
///
[System.Serializable]
public class CBuildingData
{
	/// コンストラクタ
	public CBuildingData()
	{
		buildingID		= 0;
		// Clear touches only the state, so the ID stays 0 until Init or SetBuildingID sets it.
		Clear();
	}
	
	/// 初期化
	public void Init( byte _buildingID, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE _state )
	{
		buildingID	= _buildingID;
		// Init takes the state as given and does not apply the IsValidState range check that
		// SetState applies.
		state	= _state;
	}
	
	/// クリア
	public void Clear()
	{
		state	= DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN;
	}
	
	/// コピー
	public void Copy( CBuildingData data )
	{
		buildingID		= data.buildingID;
		state		= data.state;
	}

	/// 施設IDを取得
	public byte GetBuildingID()
	{
		return this.buildingID;
	}

	/// 施設IDを設定
	public void SetBuildingID( byte _buildingID )
	{
		this.buildingID	= _buildingID;
	}

	/// 開放状態を取得
	public DefsFixEnum.E_FIX_DEFS_BUILDING_STATE GetState()
	{
		return this.state;
	}

	/// 開放状態を設定
	public void SetState( DefsFixEnum.E_FIX_DEFS_BUILDING_STATE _state )
	{
		// A state outside HIDDEN up to but not including NUM fails the assertion and leaves the
		// stored state unchanged.
		if( !IsValidState( _state ) ){
			Global.Assert( false );
			return;
		}

		state	= _state;
	}
	
	/// 状態が有効かどうかを判定する
	public static bool IsValidState( DefsFixEnum.E_FIX_DEFS_BUILDING_STATE _state ){ return( _state >= DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN && _state < DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.NUM ); }

	//////////////////////////////////
	// メンバ変数
	//////////////////////////////////

	byte	buildingID;	// 施設ID
	DefsFixEnum.E_FIX_DEFS_BUILDING_STATE	state;	// 開放状態
}


///
/// 施設開放状態リスト
/// サーバーから取得できる施設開放状態の配列を保持
///
[System.Serializable]
public class CBuildingList
{
	/// コンストラクタ
	public CBuildingList()
	{
		m_list	= new List<CBuildingData>();
	}

	/// リストを取得
	public List<CBuildingData> LIST { get { return m_list; } }

	/// リストを初期化
	public void Init( S_UT_BUILDING_CORE utBuildingCore )
	{
		// クリア
		Clear();

		// データ作成
		for( int i = 0; i < CGameData.GetFixedFacilityDataNum(); ++i ){
			bool	isFind	= false;

			for( int j = 0; j < utBuildingCore.BUILDING_ID.Length; j++ ){
				// Only the first matching BUILDING_ID is used, and later duplicates are skipped by
				// the break.
				if( i == utBuildingCore.BUILDING_ID[j] ){
					CBuildingData data	= new CBuildingData();
					// STATE is treated as parallel to BUILDING_ID, and its raw value is cast
					// straight to the enum.
					data.Init( utBuildingCore.BUILDING_ID[j], (DefsFixEnum.E_FIX_DEFS_BUILDING_STATE)utBuildingCore.STATE[j] );
					Add( data );
					isFind	= true;
					break;
				}
			}

			if( isFind == false ){
				CBuildingData data	= new CBuildingData();
				// The facility keeps the HIDDEN state from the constructor, and only its ID is
				// filled in.
				data.SetBuildingID( (byte)i );
				Add( data );
			}
		}
	}
	
	/// 施設を追加
	public void Add( CBuildingData data )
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
	private List<CBuildingData>	m_list;	// リスト
}
