/*
 * Keeps the unlock state of each area. CAreaData pairs an area ID with a state that starts as
 * HIDDEN. CAreaList.Init builds one entry for every area ID from 0 up to
 * CGameData.GetFixedAreaDataNum(). For each ID it searches the server record's AREA_ID array: a
 * match takes the state found at the same index, and no match leaves the entry HIDDEN. The list
 * always ends up in ID order, so index i holds area i.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


///
/// １エリアの開放状態データ
///
[System.Serializable]
public class CAreaData
{
	/// コンストラクタ
	public CAreaData()
	{
		areaID		= 0;
		// Clear resets only the state, so the ID set just above is kept.
		Clear();
	}
	
	/// 初期化
	public void Init( UInt16 _areaID, DefsFixEnum.E_FIX_DEFS_AREA_STATE _state )
	{
		areaID	= _areaID;
		// Unlike SetState, Init stores the state without the IsValidState range check.
		state	= _state;
	}
	
	/// クリア
	public void Clear()
	{
		state	= DefsFixEnum.E_FIX_DEFS_AREA_STATE.HIDDEN;
	}
	
	/// コピー
	public void Copy( CAreaData data )
	{
		areaID		= data.areaID;
		state		= data.state;
	}

	/// エリアIDを取得
	public UInt16 GetAreaID()
	{
		return this.areaID;
	}

	/// エリアIDを設定
	public void SetAreaID( UInt16 _areaID )
	{
		this.areaID	= _areaID;
	}

	/// 開放状態を取得
	public DefsFixEnum.E_FIX_DEFS_AREA_STATE GetState()
	{
		return this.state;
	}

	/// 開放状態を設定
	public void SetState( DefsFixEnum.E_FIX_DEFS_AREA_STATE _state )
	{
		// A value below HIDDEN or at NUM or above is rejected, and the current state stays
		// unchanged.
		if( !IsValidState( _state ) ){
			Global.Assert( false );
			return;
		}

		state	= _state;
	}
	
	/// 状態が有効かどうかを判定する
	public static bool IsValidState( DefsFixEnum.E_FIX_DEFS_AREA_STATE _state ){ return( _state >= DefsFixEnum.E_FIX_DEFS_AREA_STATE.HIDDEN && _state < DefsFixEnum.E_FIX_DEFS_AREA_STATE.NUM ); }

	//////////////////////////////////
	// メンバ変数
	//////////////////////////////////

	UInt16	areaID;	// エリアID
	DefsFixEnum.E_FIX_DEFS_AREA_STATE	state;	// 開放状態
}


///
/// エリア開放状態リスト
/// サーバーから取得できるエリア開放状態の配列を保持
///
[System.Serializable]
public class CAreaList
{
	/// コンストラクタ
	public CAreaList()
	{
		m_list	= new List<CAreaData>();
	}

	/// リストを取得
	public List<CAreaData> LIST { get { return m_list; } }

	/// リストを初期化
	public void Init( S_UT_AREA_CORE utAreaCore )
	{
		// クリア
		Clear();

		// データ作成
		for( int i = 0; i < CGameData.GetFixedAreaDataNum(); ++i ){
			bool	isFind	= false;

			for( int j = 0; j < utAreaCore.AREA_ID.Length; j++ ){
				// The first match wins because of the break, so a duplicate ID later in AREA_ID is
				// ignored.
				if( i == utAreaCore.AREA_ID[j] ){
					CAreaData data	= new CAreaData();
					// STATE is read at the same index j as AREA_ID, so the two arrays are treated
					// as parallel. The raw value is cast to the enum with no range check.
					data.Init( utAreaCore.AREA_ID[j], (DefsFixEnum.E_FIX_DEFS_AREA_STATE)utAreaCore.STATE[j] );
					Add( data );
					isFind	= true;
					break;
				}
			}

			// An area the server did not send keeps the HIDDEN state set by the constructor's
			// Clear.
			if( isFind == false ){
				CAreaData data	= new CAreaData();
				data.SetAreaID( (UInt16)i );
				Add( data );
			}
		}
	}
	
	/// エリアを追加
	public void Add( CAreaData data )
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
	private List<CAreaData>	m_list;	// リスト
}
