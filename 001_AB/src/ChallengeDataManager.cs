/*
 * Keeps each challenge quest's state and clear time. CChallengeData holds an ID, a state and a
 * clear DateTime; Clear sets these to HIDDEN and STimeStamp.INVALID_DATE_TIME. CChallengeList.Init
 * first clears the list, then creates an entry for every ID from 0 up to
 * CGameData.GetFixedChallengeDataNum(). An ID found in the server record's CHALLENGE_ID array
 * takes the STATE and parsed CLEAR_DATE at the same index, and any other ID keeps the cleared
 * defaults. List index i therefore holds challenge i.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


///
/// 挑戦クエスト１個のデータ
///
[System.Serializable]
public class CChallengeData
{
	/// コンストラクタ
	public CChallengeData()
	{
		challengeID	= 0;
		Clear();
	}
	
	/// 初期化
	public void Init( UInt16 _challengeID, DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE _state, DateTime _clearDateTime )
	{
		challengeID	= _challengeID;
		state		= _state;
		// Init stores state and time as given, with no IsValidState check.
		clearDateTime	= _clearDateTime;
	}
	
	/// クリア
	public void Clear()
	{
		state		= DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.HIDDEN;
		// An entry that never gets a time keeps STimeStamp.INVALID_DATE_TIME, so a caller can
		// compare against it to tell an unset clear date.
		clearDateTime	= STimeStamp.INVALID_DATE_TIME;
	}
	
	/// コピー
	public void Copy( CChallengeData data )
	{
		challengeID		= data.challengeID;
		state		= data.state;
		clearDateTime	= data.clearDateTime;
	}

	/// 挑戦クエストIDを取得
	public UInt16 GetChallengeID()
	{
		return this.challengeID;
	}

	/// 挑戦クエストIDを設定
	public void SetChallengeID( UInt16 _challengeID )
	{
		this.challengeID	= _challengeID;
	}

	/// 開放状態を取得
	public DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE GetState()
	{
		return this.state;
	}

	/// 開放状態を設定
	public void SetState( DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE _state )
	{
		// A state below HIDDEN or at NUM or above fails the assertion, and the current state is
		// kept.
		if( !IsValidState( _state ) ){
			Global.Assert( false );
			return;
		}

		state	= _state;
	}
	
	/// 状態が有効かどうかを判定する
	public static bool IsValidState( DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE _state ){ return( _state >= DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.HIDDEN && _state < DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.NUM ); }

	/// クリア日時を取得
	public DateTime GetClearDateTime()
	{
		return this.clearDateTime;
	}

	/// クリア日時を設定
	public void SetClearDateTime( DateTime _clearDateTime )
	{
		// Any DateTime is accepted here, including STimeStamp.INVALID_DATE_TIME.
		this.clearDateTime	= _clearDateTime;
	}

	//////////////////////////////////
	// メンバ変数
	//////////////////////////////////

	UInt16	challengeID;	// 挑戦クエストID
	DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE	state;	// 開放状態
	DateTime	 	clearDateTime;		//クリア日時
}


///
/// 挑戦クエスト開放状態リスト
/// サーバーから取得できる挑戦クエスト開放状態の配列を保持
///
[System.Serializable]
public class CChallengeList
{
	/// コンストラクタ
	public CChallengeList()
	{
		m_list	= new List<CChallengeData>();
	}

	/// リストを取得
	public List<CChallengeData> LIST { get { return m_list; } }

	/// リストを初期化
	public void Init( S_UT_CHALLENGE_CORE utChallengeCore )
	{
		// クリア
		Clear();

		// 全部作成しておく
		int	max_challenge_data_num	= CGameData.GetFixedChallengeDataNum();
		// データ作成
		for( int i = 0; i < max_challenge_data_num; ++i ){
			bool	isFind	= false;

			for( int j = 0; j < utChallengeCore.CHALLENGE_ID.Length; j++ ){
				// The first match ends the search, so later duplicate IDs are never read.
				if( i == utChallengeCore.CHALLENGE_ID[j] ){
					CChallengeData data	= new CChallengeData();
					// CHALLENGE_ID, STATE and CLEAR_DATE are read at the same index j, and the
					// date string goes through STimeStamp.Parse.
					data.Init( utChallengeCore.CHALLENGE_ID[j], (DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE)utChallengeCore.STATE[j], STimeStamp.Parse( utChallengeCore.CLEAR_DATE[j] ) );
					Add( data );
					isFind	= true;
					break;
				}
			}

			if( isFind == false ){
				CChallengeData data	= new CChallengeData();
				// Only the ID is set, so the entry stays HIDDEN with the invalid clear date.
				data.SetChallengeID( (UInt16)i );
				Add( data );
			}
		}
	}
	
	/// 挑戦クエストを追加
	public void Add( CChallengeData data )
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
	private List<CChallengeData>	m_list;	// リスト
}
