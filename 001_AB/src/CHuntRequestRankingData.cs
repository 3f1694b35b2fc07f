/*
 * Holds one hunt request ranking row: a player name, that player's hunt request point total and
 * their rank. Clear sets the numbers to zero and empties the name.
 */
using UnityEngine;
using System;

[Serializable]
public class CHuntRequestRankingData
{
	// クエストハント依頼ポイント
	// 読み取り：○
	// 書き込み：○
	private uint requestPoint;
	// ハンター名
	// 読み取り：○
	// 書き込み：○
	private string name;
	// ランキング順位
	// 16bit
	// 読み取り：○
	// 書き込み：○
	private ushort rank;

	public CHuntRequestRankingData()
	{
		// データを消去
		Clear();
	}
	// データを消去
	public void Clear()
	{
		requestPoint = 0;
		name = string.Empty;
		rank = 0;
	}

	/// <summary>
	/// Copies every field from data. Because name is a string, both objects then hold the same
	/// immutable value.
	/// </summary>
	public void Copy( CHuntRequestRankingData data )
	{
		requestPoint = data.requestPoint;
		name = data.name;
		rank = data.rank;
	}
	// ハント依頼ポイントを取得
	public uint GetHuntRequestPoint()
	{
		return requestPoint;
	}
	// ハント依頼ポイントを設定
	public void SetHuntRequestPoint( uint _requestPoint )
	{
		requestPoint = _requestPoint;
	}
	// プレイヤー名を取得
	public string GetName()
	{
		return name;
	}
	// プレイヤー名を設定
	public void SetName( string _name )
	{
		name = _name;
	}
	// ランキング順位を取得
	public ushort GetRank()
	{
		return rank;
	}
	// ランキング順位を設定
	public void SetRank( ushort _rank )
	{
		rank = _rank;
	}
}
