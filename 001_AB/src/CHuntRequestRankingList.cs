/*
 * Turns a received S_UT_HUNT_REQUEST_RANKING, held as parallel arrays, into a list of
 * CHuntRequestRankingData rows in the order received. Init clears any earlier rows first, so
 * calling it again replaces the list rather than adding to it.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

[Serializable]
public class CHuntRequestRankingList
{
	// UTハントランキングリスト
	private List<CHuntRequestRankingData> m_list;
	public List<CHuntRequestRankingData> LIST { get { return m_list; } }

	public CHuntRequestRankingList()
	{
		// コレクションを初期化
		m_list = new List<CHuntRequestRankingData>();
	}

	public void Init( S_UT_HUNT_REQUEST_RANKING utHuntRequestRanking )
	{
		// リストを消去
		Clear();

		// The row count follows REQUEST_POINT.Length, so NAME and RANK must be at least as long.
		// If REQUEST_POINT is empty, the list stays empty.
		for ( int i = 0; i < utHuntRequestRanking.REQUEST_POINT.Length; i++ )
		{
			CHuntRequestRankingData huntRequestRankingData = new CHuntRequestRankingData();
			// 狩猟依頼ポイント
			huntRequestRankingData.SetHuntRequestPoint( utHuntRequestRanking.REQUEST_POINT[i] );
			// ハンター名
			huntRequestRankingData.SetName( utHuntRequestRanking.NAME[i] );
			// ランキング順位
			huntRequestRankingData.SetRank( utHuntRequestRanking.RANK[i] );

			//データを追加
			Add( huntRequestRankingData );
		}
	}

	// リストにデータを追加
	public void Add( CHuntRequestRankingData data )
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
