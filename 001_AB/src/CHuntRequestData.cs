/*
 * Holds the player's hunt request point total and the reward count for hunt requests. Init fills
 * both from a received S_UT_HUNT_REQUEST_CORE, and Clear sets both to zero.
 */
using UnityEngine;
using System;

[Serializable]
public class CHuntRequestData
{
	// クエストハント依頼ポイント
	// 読み取り：○
	// 書き込み：○
	private uint requestPoint;
	// ハント依頼による報酬獲得済みステージ
	// 読み取り：○
	// 書き込み：○
	private ushort rewardCount;

	/// <summary>
	/// The object starts zeroed through Clear, so it can be used before Init copies received values
	/// in.
	/// </summary>
	public CHuntRequestData()
	{
		// データを消去
		Clear();
	}

	// 初期化
	public void Init( S_UT_HUNT_REQUEST_CORE utHuntRequestCore )
	{
		requestPoint = utHuntRequestCore.REQUEST_POINT;
		rewardCount = utHuntRequestCore.REWARD_COUNT;
	}
	// データを消去
	public void Clear()
	{
		requestPoint = 0;
		rewardCount = 0;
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

	// ハント依頼による報酬獲得済みステージ関連
	public ushort GetRewardCount()
	{
		return rewardCount;
	}
	public void SetRewardCount( ushort _rewardCount )
	{
		rewardCount = _rewardCount;
	}
}
