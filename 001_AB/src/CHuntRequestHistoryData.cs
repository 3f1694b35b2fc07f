/*
 * Holds one hunt request history entry: the quest ID, the hunt points earned, the three party
 * member IDs and a date. MAX_HISTORY_NUM gives how many entries a history holds. The constructor
 * sizes the member array once from CPartyData.MEMBER.NUM (3), and Clear and Copy reuse that array
 * element by element instead of replacing it. The quest ID setter and the single-member setter
 * check their ID or index through CGameData and CPartyData and raise Global.Assert when it is out
 * of range.
 */
using UnityEngine;
using System;

[Serializable]
public class CHuntRequestHistoryData
{
	// クエスト履歴
	public const int MAX_HISTORY_NUM = 5;

	// クエスト ID
	// 16bit
	// 読み取り：○
	// 書き込み：×
	private ushort questID;
	// 獲得ハントポイント
	// 16bit
	// 読み取り：○
	// 書き込み：×
	private ushort huntPoint;
	// 選択済みキャラクター ID
	// 読み取り：○
	// 書き込み：×
	private byte[] partyMemberID;
	// 日時
	// 64bit
	// 読み取り：○
	// 書き込み：×
	private DateTime date;

	public CHuntRequestHistoryData()
	{
		// パーティメンバー初期化
		partyMemberID = new byte[(int)CPartyData.MEMBER.NUM];

		// データを消去
		Clear();
	}
	// データを消去
	public void Clear()
	{
		questID = 0;
		huntPoint = 0;
		for ( int i = 0; i < (int)CPartyData.MEMBER.NUM; i++ )
		{
			partyMemberID[i] = 0;
		}
		// Callers can compare a date against STimeStamp.INVALID_DATE_TIME to tell a cleared entry
		// from a dated one.
		date = STimeStamp.INVALID_DATE_TIME;
	}

	public void Copy( CHuntRequestHistoryData data )
	{
		questID = data.questID;
		huntPoint = data.huntPoint;

		for ( int i = 0; i < (int)CPartyData.MEMBER.NUM; i++ )
		{
			partyMemberID[i] = data.partyMemberID[i];
		}

		date = data.date;
	}

	// クエストID関連
	public ushort GetQuestID()
	{
		return questID;
	}
	public void SetQuestID( ushort _questID )
	{
		// クエストIDが不正
		if ( !CGameData.IsQuestDataIndexValid( _questID ) )
		{
			// An invalid ID keeps the previous quest ID, which is 0 for a new or cleared entry.
			Global.Assert( false, "設定するクエストIDが不正です" );
			return;
		}
		// 指定した値を設定
		questID = _questID;
	}
	public ushort GetHuntPoint()
	{
		return huntPoint;
	}
	public void SetHuntPoint( ushort _huntPoint )
	{
		huntPoint = _huntPoint;
	}
	public byte GetPartyMemberID( CPartyData.MEMBER member )
	{
		// 指定したパーティーメンバーのID値が不正
		if ( !CPartyData.IsMemberIndexValid( member ) ) { Global.Assert( false, "指定したパーティーメンバーのID値が不正です" ); }

		// 指定したパーティーメンバーを取得
		return partyMemberID[(int)member];
	}
	public byte[] GetPartyMemberID()
	{
		return partyMemberID;
	}
	public void SetPartyMemberID( byte _partyMemberID, CPartyData.MEMBER member )
	{
		// 指定したパーティーメンバーのID値が不正
		if ( !CPartyData.IsMemberIndexValid( member ) ) { Global.Assert( false, "指定したパーティーメンバーのID値が不正です" ); }

		// 指定した値を設定
		partyMemberID[(int)member] = _partyMemberID;
	}
	public void SetPartyMemberID( byte[] _partyMemberID, CPartyData.MEMBER member )
	{
		partyMemberID = _partyMemberID;
	}
	public void SetDate( DateTime _date )
	{
		date = _date;
	}
	public DateTime GetDate()
	{
		return date;
	}

	// 指定したインデックスが有効か判定
	public static bool IsHistoryIndexValid( int index )
	{
		// Valid history indices run from 0 to 4, so 5 and -1 both return false.
		return ( ( 0 <= index ) && ( index < MAX_HISTORY_NUM ) );
	}
}
