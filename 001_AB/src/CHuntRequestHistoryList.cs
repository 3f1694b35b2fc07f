/*
 * Builds the list of hunt request history entries from a received S_RECV_HUNT_HISTORY_DATA, whose
 * fields are parallel arrays indexed by entry. Init clears the list, then adds exactly
 * MAX_HISTORY_NUM (5) entries in array order. The other members pass straight through to the
 * underlying List.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

[Serializable]
public class CHuntRequestHistoryList
{
	// ハンター履歴リスト
	private List<CHuntRequestHistoryData> m_list;
	public List<CHuntRequestHistoryData> LIST { get { return m_list; } }

	public CHuntRequestHistoryList()
	{
		// コレクションを初期化
		m_list = new List<CHuntRequestHistoryData>();
	}

	public void Init( S_RECV_HUNT_HISTORY_DATA utHuntRequestHistory )
	{
		// リストを消去
		Clear();

		// The loop count comes from MAX_HISTORY_NUM, not from the arrays' lengths. Every received
		// array must therefore have at least 5 elements, or indexing throws
		// IndexOutOfRangeException.
		for ( int i = 0; i < CHuntRequestHistoryData.MAX_HISTORY_NUM; i++ )
		{
			// Each entry is built new, so if SetQuestID rejects a received QUEST_ID, that entry's
			// quest ID stays 0.
			CHuntRequestHistoryData huntRequestHistoryData = new CHuntRequestHistoryData();
			// 獲得ハントポイント
			huntRequestHistoryData.SetHuntPoint( utHuntRequestHistory.HUNT_POINT[i] );
			// クエスト ID
			huntRequestHistoryData.SetQuestID( utHuntRequestHistory.QUEST_ID[i] );
			// 選択済みキャラクター ID0
			huntRequestHistoryData.SetPartyMemberID( utHuntRequestHistory.CHARACTER0[i], CPartyData.MEMBER.MEMBER_0 );
			// 選択済みキャラクター ID1
			huntRequestHistoryData.SetPartyMemberID( utHuntRequestHistory.CHARACTER1[i], CPartyData.MEMBER.MEMBER_1 );
			// 選択済みキャラクター ID2
			huntRequestHistoryData.SetPartyMemberID( utHuntRequestHistory.CHARACTER2[i], CPartyData.MEMBER.MEMBER_2 );
			// 日時
			huntRequestHistoryData.SetDate( STimeStamp.Parse( utHuntRequestHistory.DATE[i] ) );

			//データを追加
			Add( huntRequestHistoryData );
		}
	}

	// リストにデータを追加
	public void Add( CHuntRequestHistoryData data )
	{
		m_list.Add( data );
	}
	// リストを消去
	public void Clear()
	{
		// リストを空にする
		m_list.Clear();
	}
	// 指定Indexのデータを削除
	public void RemoveAt( int index )
	{
		// 指定Indexの部分を削除
		m_list.RemoveAt( index );
	}
	// リストの要素数を取得
	public int Count()
	{
		return m_list.Count;
	}
}
