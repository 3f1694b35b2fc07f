/*
 * Holds the client-side copy of one player's state: profile and currency values, gifts (presents),
 * QP exchange purchase records, quest progress, per-quest chosen levels, recipe book states and
 * recipe completion flags, all marked Serializable. CPlayerData and the list classes fill
 * themselves from server-side structures through their Init methods. The quest, QP exchange and
 * recipe book lists rebuild themselves from scratch: for every fixed ID from 0 up to the
 * master-data count, they add either the server's record for that ID or a default entry. As a
 * result, list position equals fixed ID. Present entries turn absolute server timestamps into
 * seconds remaining, and quest entries pack sub-quest clear flags into bits of a byte.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using Ionic.Zlib;

//-----------------------------------------
// プレイヤー情報
//-----------------------------------------
[System.Serializable]
public class CPlayerData
{
	/// <summary>
	/// Length of lastDeliverEventID; the index checks and the array copy setter both test against
	/// this value.
	/// </summary>
	public const int LAST_DELIVER_EVENT_NUM = 3;		// 最終配信時のイベント回数配列の数
	/// <summary>
	/// Fits in one byte, so it can be stored in an element of lastDeliverEventID.
	/// </summary>
	public const int INVALID_LAST_DELIVER_EVENT_ID = 255;	// 最終配信時のイベント回数配列番号として存在しない番号

	private uint					    playerID;			// プレイヤー（ユーザー)ID
	private string						playerName;		    // プレイヤー（ユーザー)名
	private string						friendID;			// フレンドID
	private byte						rank;				// ランク(0～255)
	private uint						experience;			// 経験値(0～99,999,999)
	private byte						lp;					// LP(0～255)
	private uint						gameMoney;			// 所持ゴールド(0～999,999,999)
	private uint						virtualMoney;		// 所持クリスタル(0～99,999,999)
	private uint						gachaPoint;			// ガチャポイント(0～99,999,999)
	private ushort						containerCapacity;	// アイテム所持可能数(0～512)
	private ushort						friendCapacityExt;	// フレンド上限増加数(0～65535)
	private byte						partyID;			// パーティー番号(0～5)
	private ushort						normalBoxNum;		// ノーマルBOX残り使用可能回数(0～)
	private ushort						rareBoxNum;			// レアBOX残り使用可能回数(0～)
	protected float 					lpRecoverTimer;	    // LP回復用タイマー
	protected float 					partyGachaCampaignTimer;	// パーティガチャキャンペーン用タイマー
	/// <summary>
	/// Fixed at LAST_DELIVER_EVENT_NUM elements by the constructor; the element setters check the
	/// index, and the array setter checks the length, before writing.
	/// </summary>
	private byte[]						lastDeliverEventID;	// 最終配信時のイベント回数
	private short						challengeClearNum;	// 挑戦エリアクリア数(0～32767)
	private short						itemNum;			// アイテム所持数(0～512)
	private short						eventNum;			// イベントシーン視聴数(0～32767)
	private short						dressUpNum;			// コーデ着回し数(0～32767)
	/// <summary>
	/// Eight slots indexed by the integer value of E_FIX_DEFS_ITEM_RANK; IsSkillRankValid accepts
	/// indices 0 to 7.
	/// </summary>
	private short[]						aSkillNum;			// スキル所持数(0～32767、C～SSS)
	private ushort						lastMainQuest;		// 解放済みのメインクエスト(-1～)
	private ushort						gachaTicket;		// ガチャチケ所持数(0～65535）
	private ushort						lpTicket;			// LPチケ所持数(0～65535)
	private uint						qp;					// QP所持数(0～)
	private ushort						ranking;			// ランキング
	private byte						rankingGrade;		// ランカーランク
	private ushort						playingRequestID;	// フレンドヘルプ参加しているときの依頼ID
	private uint						pamelaPoint;		// パメラポイント所持数(0～99999999)

	// コンストラクタ
	public CPlayerData()
	{
		// playerID is set only here and in SetPlayerID, so Clear and Init leave it unchanged.
		playerID = 0;
		// Both arrays must exist before Clear runs, because Clear writes into every element of
		// each.
		lastDeliverEventID = new byte[LAST_DELIVER_EVENT_NUM];
		aSkillNum = new short[8];

		Clear();
	}

	// 初期化
	public void Init(S_UT_PLAYER_BASE utPlayerBase, S_UT_PLAYER_FLUCTUATE utPlayerFluctuate)
	{
		// Copies the two server structures field by field; lp, the two timers, playerID and
		// friendID are not touched here and keep their current values.
		playerName = utPlayerBase.NAME;
		rank = utPlayerBase.RANK;
		experience = utPlayerBase.EXP;
		gameMoney = utPlayerFluctuate.GAME_MONEY;
		virtualMoney = utPlayerFluctuate.VIRTUAL_MONEY;
		gachaPoint = utPlayerFluctuate.GACHA_POINT;
		containerCapacity = utPlayerBase.CONTAINER_CAPACITY;
		friendCapacityExt = utPlayerBase.FRIEND_CAPACITY_ADD;
		partyID = utPlayerFluctuate.PARTY_ID;
		normalBoxNum = utPlayerFluctuate.NORMAL_BOX_NUM;
		rareBoxNum = utPlayerFluctuate.RARE_BOX_NUM;
		// Each of the three slots is assigned directly, so the index check in
		// SetLastDeliverEventID is not involved.
		lastDeliverEventID[0] = utPlayerFluctuate.LAST_DELIVER_EVENT_ID_0;
		lastDeliverEventID[1] = utPlayerFluctuate.LAST_DELIVER_EVENT_ID_1;
		lastDeliverEventID[2] = utPlayerFluctuate.LAST_DELIVER_EVENT_ID_2;
		challengeClearNum = utPlayerFluctuate.CHALLENGE_CLEAR_NUM;
		itemNum = utPlayerFluctuate.ITEM_NUM;
		eventNum = utPlayerFluctuate.EVENT_NUM;
		dressUpNum = utPlayerFluctuate.DRESS_UP_NUM;
		// Only six of the eight slots are written, one per rank from C to SSS, at the rank's enum
		// value; any other slot keeps its earlier value.
		aSkillNum[(int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.SSS] = utPlayerFluctuate.SKILL_NUM_SSS;
		aSkillNum[(int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.SS] = utPlayerFluctuate.SKILL_NUM_SS;
		aSkillNum[(int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.S] = utPlayerFluctuate.SKILL_NUM_S;
		aSkillNum[(int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.A] = utPlayerFluctuate.SKILL_NUM_A;
		aSkillNum[(int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.B] = utPlayerFluctuate.SKILL_NUM_B;
		aSkillNum[(int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.C] = utPlayerFluctuate.SKILL_NUM_C;
		lastMainQuest = utPlayerFluctuate.LAST_MAIN_QUEST;
		gachaTicket = utPlayerFluctuate.LOTTERY_TICKET;
		lpTicket = utPlayerFluctuate.LP_TICKET;
		qp = utPlayerFluctuate.QP;
		ranking = utPlayerFluctuate.RANKING;
		rankingGrade = utPlayerFluctuate.RANKING_GROUP;
		playingRequestID = utPlayerFluctuate.PLAYING_REQUEST_ID;
		pamelaPoint = utPlayerFluctuate.PAMELA_POINT;
		return;
	}

	// クリア
	public void Clear()
	{
		// Resets every counter and the name, but not playerID or friendID, so a cleared object
		// still identifies the same player.
		playerName = string.Empty;
		rank = 0;
		experience = 0;
		lp = 0;
		gameMoney = 0;
		virtualMoney = 0;
		gachaPoint = 0;
		containerCapacity = 0;
		friendCapacityExt = 0;
		partyID = 0;
		normalBoxNum = 0;
		rareBoxNum = 0;
		lpRecoverTimer = 0;
		partyGachaCampaignTimer = 0;
		for (int i = 0; i < LAST_DELIVER_EVENT_NUM; ++i)
		{
			lastDeliverEventID[i] = 0;
		}
		challengeClearNum = 0;
		itemNum = 0;
		eventNum = 0;
		dressUpNum = 0;
		// Loops to the literal 8, which matches the array size created in the constructor; a
		// shorter array passed through SetSkillNum(short[]) would make this loop throw.
		for (int i = 0; i < 8; ++i)
		{
			aSkillNum[i] = 0;
		}
		lastMainQuest = 0;
		gachaTicket = 0;
		lpTicket = 0;
		qp = 0;
		ranking = 0;
		rankingGrade = 0;
		playingRequestID = 0;
		pamelaPoint = 0;
		return;
	}

	// プレイヤー（ユーザー)ID取得
	public uint GetPlayerID()
	{
		return playerID;
	}

	// プレイヤー（ユーザー)ID設定
	public void SetPlayerID(uint _playerID)
	{
		playerID = _playerID;

		return;
	}

	// プレイヤー（ユーザー)名取得
	public string GetPlayerName()
	{
		return playerName;
	}

	// プレイヤー（ユーザー)名設定
	public void SetPlayerName(string _playerName)
	{
		// A rejected name triggers an assert and leaves the stored name unchanged.
		if (_playerName == null)
		{
			Global.Assert(false);
			return;
		}

		// The limit is counted in UTF-16 chars; a 6-char name is accepted, and a 7-char name such
		// as "ABCDEFG" is rejected.
		if (_playerName.Length > 6)
		{
			Global.Assert(false);
			return;
		}

		playerName = _playerName;

		return;
	}

	// フレンドID取得
	public string GetFriendID()
	{
		return friendID;
	}

	// フレンドID設定
	public void SetFriendID(string _friendID)
	{
		friendID = _friendID;

		return;
	}

	// ランク取得
	public byte GetRank()
	{
		return rank;
	}

	// ランク設定
	public void SetRank(byte _rank)
	{
		rank = _rank;

		return;
	}

	// 経験値取得
	public uint GetExperience()
	{
		return experience;
	}

	// 経験値設定
	public void SetExperience(uint _experience)
	{
		experience = _experience;

		return;
	}

	// 経験値加算
	public void AddExperience(uint _experience)
	{
		// Delegates to Global.LimAdd and passes uint.MaxValue as the limit; the same pattern is
		// used for the other uint Add methods below.
		Global.LimAdd(ref experience, _experience, uint.MaxValue);
	}

	// LP取得
	public byte GetLP()
	{
		return lp;
	}

	// LP設定
	public void SetLP(byte _lp)
	{
		lp = _lp;

		return;
	}

	// 所持ゴールド取得
	public uint GetGameMoney()
	{
		return gameMoney;
	}

	// 所持ゴールド設定
	public void SetGameMoney(uint _gameMoney)
	{
		gameMoney = _gameMoney;

		return;
	}

	// 所持ゴールド加算
	public void AddGameMoney(uint _addMoney)
	{
		Global.LimAdd(ref gameMoney, _addMoney, uint.MaxValue);
	}

	// 所持ゴールド減算
	public void SubGameMoney(uint _subMoney)
	{
		// Delegates to Global.LimSub and passes 0 as the limit; the other uint Sub methods that
		// call LimSub follow the same pattern.
		Global.LimSub(ref gameMoney, _subMoney, 0);
	}

	// 所持クリスタル取得
	public uint GetVirtualMoney()
	{
		return virtualMoney;
	}

	// 所持クリスタル設定
	public void SetVirtualMoney(uint _virtualMoney)
	{
		virtualMoney = _virtualMoney;

		return;
	}

	// 所持クリスタル加算
	public void AddVirtualMoney(uint _addVirtualMoney)
	{
		Global.LimAdd(ref virtualMoney, _addVirtualMoney, uint.MaxValue);
	}

	// 所持クリスタル減算
	public void SubVirtualMoney(uint _subVirtualMoney)
	{
		Global.LimSub(ref virtualMoney, _subVirtualMoney, 0);
	}

	// 所持ガチャポイント取得
	public uint GetGachaPoint()
	{
		return gachaPoint;
	}

	// 所持ガチャポイント設定
	public void SetGachaPoint(uint _gachaPoint)
	{
		gachaPoint = _gachaPoint;

		return;
	}

	// 所持ガチャポイント加算
	public void AddGachaPoint(uint _addGachaPoint)
	{
		Global.LimAdd(ref gachaPoint, _addGachaPoint, uint.MaxValue);
	}

	// 所持ガチャポイント減算
	public void SubGachaPoint(uint _subGachaPoint)
	{
		Global.LimSub(ref gachaPoint, _subGachaPoint, 0);
	}

	// アイテム所持可能数取得
	public ushort GetContainerCapacity()
	{
		return containerCapacity;
	}

	// アイテム所持可能数設定
	public void SetContainerCapacity(ushort _containerCapacity)
	{
		containerCapacity = _containerCapacity;

		return;
	}

	// フレンド上限増加数取得
	public ushort GetFriendCapacityExt()
	{
		return friendCapacityExt;
	}

	// フレンド上限増加数設定
	public void SetFriendCapacityExt(ushort _friendCapacityExt)
	{
		friendCapacityExt = _friendCapacityExt;

		return;
	}

	// 現在のパーティ番号取得
	public byte GetPartyID()
	{
		return partyID;
	}

	// 現在のパーティ番号設定
	public void SetPartyID(byte _partyID)
	{
		partyID = _partyID;

		return;
	}

	// ノーマルBOX残り使用可能回数取得
	public ushort GetNormalBoxNum()
	{
		return normalBoxNum;
	}

	// ノーマルBOX残り使用可能回数設定
	public void SetNormalBoxNum(ushort _normalBoxNum)
	{
		normalBoxNum = _normalBoxNum;

		return;
	}

	// レアBOX残り使用可能回数取得
	public ushort GetRareBoxNum()
	{
		return rareBoxNum;
	}

	// レアBOX残り使用可能回数設定
	public void SetRareBoxNum(ushort _rareBoxNum)
	{
		rareBoxNum = _rareBoxNum;

		return;
	}

	// LP回復用タイマー取得
	public float GetLPRecoverTimer()
	{
		return lpRecoverTimer;
	}

	// LP回復用タイマー設定
	public void SetLPRecoverTimer(float _lpRecoverTimer)
	{
		lpRecoverTimer = _lpRecoverTimer;

		return;
	}

	// パーティガチャキャンペーン用タイマー取得
	public float GetPartyGachaCampaignTimer()
	{
		return partyGachaCampaignTimer;
	}

	// パーティガチャキャンペーン用タイマー設定
	public void SetPartyGachaCampaignTimer(float _partyGachaCampaignTimer)
	{
		partyGachaCampaignTimer = _partyGachaCampaignTimer;

		return;
	}

	// 最終配信時のイベント回数取得
	public byte[] GetLastDeliverEventID()
	{
		// Returns the internal array itself, not a copy, so writes through the result change this
		// object without any index check.
		return lastDeliverEventID;
	}
	/// <summary>
	/// An index outside 0..LAST_DELIVER_EVENT_NUM-1 asserts and returns 0, so callers cannot tell a
	/// failed read from a stored 0.
	/// </summary>
	public byte GetLastDeliverEventID(int _eventPointIndex)
	{
		if (IsLastDeliverEventIDIndexValid(_eventPointIndex) == false)
		{
			Global.Assert(false);
			return 0;
		}

		return lastDeliverEventID[_eventPointIndex];
	}

	// 最終配信時のイベント回数設定
	public void SetLastDeliverEventID(byte[] _aEventPoint)
	{
		// The array must have exactly LAST_DELIVER_EVENT_NUM elements; with any other length the
		// call asserts and nothing is copied. A null argument throws at .Length.
		if (_aEventPoint.Length != LAST_DELIVER_EVENT_NUM)
		{
			Global.Assert(false);
			return;
		}

		// Copies element by element, so the internal array object is kept, and references handed
		// out earlier by GetLastDeliverEventID() still see the new values.
		for (int i = 0; i < _aEventPoint.Length; ++i)
		{
			SetLastDeliverEventID(_aEventPoint[i], i);
		}

		return;
	}
	// 最終配信時のイベント回数設定
	public void SetLastDeliverEventID(byte _eventPoint, int _eventPointIndex)
	{
		// An invalid index asserts and leaves the array unchanged.
		if (IsLastDeliverEventIDIndexValid(_eventPointIndex) == false)
		{
			Global.Assert(false);
			return;
		}

		lastDeliverEventID[_eventPointIndex] = _eventPoint;

		return;
	}

	// イベントポイントインデックスが有効かチェック
	public static bool IsLastDeliverEventIDIndexValid(int index)
	{
		// With LAST_DELIVER_EVENT_NUM = 3, indices 0, 1 and 2 are valid, while -1 and 3 are not.
		return index >= 0 && index < LAST_DELIVER_EVENT_NUM;
	}

	// 挑戦エリアクリア数取得
	public short GetChallengeClearNum()
	{
		return challengeClearNum;
	}

	// 挑戦エリアクリア数設定
	public void SetChallengeClearNum(short _challengeClearNum)
	{
		challengeClearNum = _challengeClearNum;

		return;
	}

	// アイテム所持数取得
	public short GetItemNum()
	{
		return itemNum;
	}

	// アイテム所持数設定
	public void SetItemNum(short _itemNum)
	{
		itemNum = _itemNum;

		return;
	}

	// イベントシーン視聴数取得
	public short GetEventNum()
	{
		return eventNum;
	}

	// イベントシーン視聴数設定
	public void SetEventNum(short _eventNum)
	{
		eventNum = _eventNum;

		return;
	}

	// コーデ着回し数取得
	public short GetDressUpNum()
	{
		return dressUpNum;
	}

	// コーデ着回し数設定
	public void SetDressUpNum(short _dressUpNum)
	{
		dressUpNum = _dressUpNum;

		return;
	}

	// スキル所持数取得
	public short[] GetSkillNum()
	{
		// Returns the live array, the same one that GetSkillNum(int) and SetSkillNum(int, short)
		// read and write.
		return aSkillNum;
	}
	/// <summary>
	/// A rank outside 0..7 asserts and returns 0.
	/// </summary>
	public short GetSkillNum(int rank)
	{
		if (IsSkillRankValid(rank) == false)
		{
			Global.Assert(false);
			return 0;
		}

		return aSkillNum[rank];
	}

	// スキル所持数設定
	public void SetSkillNum(short[] _aSkillNum)
	{
		// Stores the caller's array reference, so later edits to that array by the caller change
		// this object. The array's length is not checked, while IsSkillRankValid still allows
		// indices up to 7.
		aSkillNum = _aSkillNum;

		return;
	}
	public void SetSkillNum(int rank, short _skillNum)
	{
		if (IsSkillRankValid(rank) == false)
		{
			Global.Assert(false);
			return;
		}

		aSkillNum[rank] = _skillNum;

		return;
	}

	// スキルランクが有効かチェック
	public static bool IsSkillRankValid(int rank)
	{
		// Bound 8 matches the size allocated in the constructor.
		return rank >= 0 && rank < 8;
	}

	// 解放済みのメインクエスト取得
	public ushort GetLastMainQuest()
	{
		return lastMainQuest;
	}

	// 解放済みのメインクエスト設定
	public void SetLastMainQuest(ushort _lastMainQuest)
	{
		lastMainQuest = _lastMainQuest;

		return;
	}

	// ガチャチケ所持数取得
	public ushort GetGachaTicket()
	{
		return gachaTicket;
	}

	// ガチャチケ所持数設定
	public void SetGachaTicket(ushort _gachaTicket)
	{
		gachaTicket = _gachaTicket;

		return;
	}
	public void AddGachaTicket(uint _addGachaTicket)
	{
		// The sum is computed in uint so it can exceed 65535 before the clamp; for example, 65000
		// + 1000 = 66000, which is stored as 65535.
		uint num = gachaTicket + _addGachaTicket;

		if (num > ushort.MaxValue)
		{
			num = ushort.MaxValue;
		}

		gachaTicket = (ushort)num;
	}
	public void SubGachaTicket(uint _subGachaTicket)
	{
		// When the amount exceeds the current count, the uint subtraction wraps around, and the
		// check below replaces that result with 0. For example, 5 - 8 becomes 0, and 8 - 5 gives
		// 3.
		uint num = gachaTicket - _subGachaTicket;

		if (_subGachaTicket > gachaTicket)
		{
			num = 0;
		}

		gachaTicket = (ushort)num;
	}

	// LPチケ所持数取得
	public ushort GetLPTicket()
	{
		return lpTicket;
	}

	// LPチケ所持数設定
	public void SetLPTicket(ushort _lpTicket)
	{
		lpTicket = _lpTicket;

		return;
	}
	public void AddLPTicket(uint _addlpTicket)
	{
		uint num = lpTicket + _addlpTicket;

		if (num > ushort.MaxValue)
		{
			num = ushort.MaxValue;
		}

		lpTicket = (ushort)num;
	}
	public void SubLPTicket(uint _sublpTicket)
	{
		// Clamps the same way as SubGachaTicket: 2 - 3 gives 0, and 3 - 2 gives 1.
		uint num = lpTicket - _sublpTicket;

		if (_sublpTicket > lpTicket)
		{
			num = 0;
		}

		lpTicket = (ushort)num;
	}

	// QP所持数取得
	public uint GetQP()
	{
		return qp;
	}

	// QP所持数設定
	public void SetQP(uint _qp)
	{
		qp = _qp;

		return;
	}
	public void AddQP(uint _addqp)
	{
		uint num = qp + _addqp;

		if (num > uint.MaxValue)
		{
			num = uint.MaxValue;
		}

		qp = num;
	}
	public void SubQP(uint _subqp)
	{
		// A wrapped result is replaced by 0 when _subqp exceeds qp; for example, qp 10 minus 25
		// leaves 0.
		uint num = qp - _subqp;

		if (_subqp > qp)
		{
			num = 0;
		}

		qp = num;
	}

	//--------------------------------------------
	//　ランキング
	//--------------------------------------------
	// ランキング取得
	public ushort GetRanking()
	{
		return ranking;
	}
	//ランキング設定
	public void setRanking(ushort _ranking)
	{
		ranking = _ranking;
	}

	//ランキングランク取得
	public byte GetRankingGrade()
	{
		return rankingGrade;
	}
	//ランキングランク設定
	public void SetRankingGrade(byte _rankingGrade)
	{
		rankingGrade = _rankingGrade;
	}
	//-------------------------------------------
	//		フレンドヘルプ
	//-------------------------------------------
	//　フレンドヘルプ参加しているときの依頼ID
	public ushort GetPlayingRequestID()
	{
		return playingRequestID;
	}
	//フレンドヘルプ参加しているときの依頼ID
	public void SetPlayingRequestID(ushort _playingRequestID)
	{
		playingRequestID = _playingRequestID;
	}

	//-------------------------------------------
	//	パメラポイント
	//-------------------------------------------
	// パメラポイント取得
	public uint GetPamelaPoint()
	{
		return pamelaPoint;
	}

	// パメラポイント設定
	public void SetPamelaPoint(uint _pamelaPoint)
	{
		pamelaPoint = _pamelaPoint;

		return;
	}

	// パメラポイント加算
	public void AddPamelaPoint(uint _addpamelaPoint)
	{
		Global.LimAdd(ref pamelaPoint, _addpamelaPoint, uint.MaxValue);
	}

	// パメラポイント減算
	public void SubPamelaPoint(uint _subpamelaPoint)
	{
		Global.LimSub(ref pamelaPoint, _subpamelaPoint, 0);
	}

}

//-----------------------------------------
// プレゼント情報
//-----------------------------------------
[System.Serializable]
public class CPresentData
{
	/// <summary>
	/// Rebuilt in CPresentList.Init from the server table ID minus one.
	/// </summary>
	private DefsFixEnum.E_FIX_DEFS_PRIZE	category;		// カテゴリー(E_FIX_DEFS_PRIZE)
	private uint							regID;			// 登録ID(0～99999)
	private uint							rewardType;		// エクストラ報酬フラグ(0：禁止,1：許可)
	/// <summary>
	/// Can be negative if the present's timestamp is earlier than the server time used in
	/// CPresentList.Init; it is 0 when the server sends no valid timestamp.
	/// </summary>
	private float							restTime;		// 残り時間(秒, 0～9999999)※サーバーからは時、分、秒で来る
	private uint							ammount;		// 数量(1～99999)※XPは個数じゃなくてエクス値
	private uint							itemTable;		// 項目テーブル(E_FIX_DEFS_ITEM または E_FIX_DEFS_GEAR)
	private string							name;			// 名称
	private string							comment;		// メッセージ

	public CPresentData()
	{
		Clear();
	}

	public void Clear()
	{
		// The default category is LOGIN, which is also where CPresentList.Init places table IDs 0
		// and 1 after the subtraction and clamp.
		category = DefsFixEnum.E_FIX_DEFS_PRIZE.LOGIN;
		regID = 0;
		rewardType = 0;
		restTime = 0.0f;
		ammount = 0;
		itemTable = 0;
		name = string.Empty;
		comment = string.Empty;
	}

	/// <summary>
	/// Copies every field; the strings are shared by reference, and .NET strings are immutable.
	/// </summary>
	public void Copy(CPresentData data)
	{
		category	= data.category;
		regID		= data.regID;
		rewardType	= data.rewardType;
		restTime	= data.restTime;
		ammount		= data.ammount;
		itemTable	= data.itemTable;
		name		= data.name;
		comment		= data.comment;
	}

	public DefsFixEnum.E_FIX_DEFS_PRIZE		GetCategory()				{	return category;	}
	public void								SetCategory(DefsFixEnum.E_FIX_DEFS_PRIZE _category)	{	category = _category;	return;	}

	public uint								GetRegID()					{	return regID;	}
	public void								SetRegID(uint _regID)		{	regID = _regID;	return;	}

	public uint								GetRewardType()				{	return rewardType;	}
	public void								SetRewardType(uint _rewardType) {	rewardType = _rewardType;	return;	}

	public float							GetRestTime()				{	return restTime;	}
	public void								SetRestTime(float _restTime)	{	restTime = _restTime;	return;	}

	public uint								GetAmmount()				{	return ammount;	}
	public void								SetAmmount(uint _ammount)	{	ammount = _ammount;	return;	}

	public uint								GetItemTable()				{	return itemTable;	}
	public void								SetItemTable(uint _itemTable) {	itemTable = _itemTable;	return;	}

	public string							GetName()					{	return name;	}
	public void								SetName(string _name)	{	name = _name;	return;	}

	public string							GetComment()				{	return comment;	}
	public void								SetComment(string _comment)	{	comment = _comment;	return;	}
}

[System.Serializable]
public class CPresentList
{
	private List<CPresentData>	m_list;
	public CPresentList()
	{
		m_list = new List<CPresentData>();
	}

	public List<CPresentData> LIST
	{ 
		get { return m_list;  }
	}

	public void Init(S_RECV_PRESENT_LIST_DATA sRecv)
	{
		Clear();
		// Every remaining time is measured against this single server timestamp, not against the
		// device clock, so all entries share one reference point.
		System.DateTime serverTime = STimeStamp.Parse(sRecv.PRESENT_SERVER_TIME);
		// Loops over PRESENT_TIME.Length and reads the other PRESENT_* arrays at the same index,
		// so each of those arrays must be at least as long or an IndexOutOfRangeException is
		// thrown.
		for (int i = 0; i < sRecv.PRESENT_TIME.Length; ++i)
		{
			float deltaSecond = 0.0f;
			if (STimeStamp.IsInvalidTimeStr(sRecv.PRESENT_TIME[i]))
			{
				// プレゼントの有効期限が無い場合は0とする。
				deltaSecond = 0.0f;
			}
			else
			{
				// For example, a present time 90 minutes after the server time gives 5400 seconds;
				// a time in the past gives a negative value.
				System.DateTime presentTime = STimeStamp.Parse(sRecv.PRESENT_TIME[i]);
				TimeSpan deltaTime = presentTime.Subtract(serverTime);
				deltaSecond = (float)deltaTime.TotalSeconds;
			}

			// DB上の[0:空き,1:ログイン報酬,2:イベント/メンテナンス報酬,3:アイテム報酬,4:ガチャ、ｸｴｽｷｬﾝﾍﾟｰﾝ,5:遠征報酬,6:パメラ報酬]
			// Client上の[LOGIN, LOGIN_UNSTABLE, EVENT, PREORDER, PLAYER_EVENT]
			// なので-1して調整
			int table = Math.Max(((int)sRecv.PRESENT_TABLE_ID[i]) - 1, 0);

			// The category is the server table ID minus one, clamped at 0: table ID 3 becomes
			// category 2, and table IDs 1 and 0 both become 0. The integer is cast to
			// E_FIX_DEFS_PRIZE without a range check.
			CPresentData data = new CPresentData();
			data.SetCategory((DefsFixEnum.E_FIX_DEFS_PRIZE)table);
			data.SetRegID(sRecv.PRESENT_SLOT_ID[i]);
			data.SetRewardType(sRecv.PRESENT_TYPE[i]);
			data.SetRestTime(deltaSecond);
			data.SetAmmount(sRecv.PRESENT_AMOUNT[i]);
			data.SetItemTable(sRecv.PRESENT_PARAM0[i]);
			data.SetName(sRecv.PRESENT_NAME[i]);
			data.SetComment(sRecv.PRESENT_COMMENT[i]);

			// Entries are appended in the server's order; Clear at the start of Init ensures that
			// a repeated Init does not produce duplicates.
			Add(data);
		}
	}

	public void Add(CPresentData data)	// 追加
	{
		m_list.Add(data);
	}

	public void Clear()		// クリア
	{
		m_list.Clear();
	}

	/// <summary>
	/// Uses List&lt;T&gt;.RemoveAt, which throws ArgumentOutOfRangeException for an index outside
	/// 0..Count-1 and shifts the later entries down by one.
	/// </summary>
	public void RemoveAt(int index)	// インデックスで指定して削除
	{
		m_list.RemoveAt(index);
	}

	public int Count()		// 登録してる個数
	{
		return m_list.Count;
	}
}

//-----------------------------------------------
// プレイヤーのQPエクスチェンジ情報
//-----------------------------------------------
[System.Serializable]
public class CQpExchangeData
{
	byte					QpExchangeID;				// QPﾊﾟﾜｰｱｯﾌﾟ商品IDを格納します (FixDefs.QPEXCHANGE_ID_*)(0～127)
	int						buyCount;					// 購入数
	System.DateTime			buyDateTime;				// 購入日時
	
	public CQpExchangeData()
	{
		QpExchangeID = 0;

		// Clear leaves QpExchangeID unchanged, so the ID is set separately, before Clear runs.
		Clear();
	}

	// 初期化
	public void Init(byte _QpExchangeID, int _buyCount, System.DateTime _buyDateTime)
	{
		// Stores the values directly without calling Clear first, so all three fields come only
		// from the arguments.
		QpExchangeID = _QpExchangeID;
        buyCount = _buyCount;
        buyDateTime = _buyDateTime;
	}

	// クリア
	public void Clear()
	{
		buyCount = 0;	// buyCountがクライアント側の実際のQP購入回数の役割を持つ
		buyDateTime = STimeStamp.INVALID_DATE_TIME; 	// 初期化
    }

	// コピー
	public void Copy(CQpExchangeData data)
	{
		// DateTime is a value type, so buyDateTime is copied and not shared.
		QpExchangeID = data.QpExchangeID;
		buyCount = data.buyCount;
		buyDateTime = data.buyDateTime;
	}

	// QPエクスチェンジID取得
	public byte GetQpExchangeID()
	{
		return QpExchangeID;
	}

	// QPエクスチェンジID設定
	public void SetQpExchangeID(byte _QpExchangeID)
	{
		QpExchangeID = _QpExchangeID;

		return;
	}
	
	// 回購入回数を取得
	public int GetBuyCount()
	{
		return buyCount;
	}

	// 回購入回数を設定
	public void SetBuyCount(int _buyCount)
	{
		buyCount = _buyCount;

		return;
	}

	// 購入日時を取得
	public System.DateTime GetBuyDateTime()
	{
		return buyDateTime;
	}

	// 購入日時を設定
	public void SetBuyDateTime(System.DateTime _buyDateTime)
	{
		buyDateTime = _buyDateTime;

		return;
	}
}

//-----------------------------------------------
// プレイヤーのQPエクスチェンジリスト情報
//-----------------------------------------------
[System.Serializable]
public class CQpExchangeList
{
    private List<CQpExchangeData> m_list;	//<QPエクスチェンジ情報

    //-----------------------------------------
    // 初期化
    //-----------------------------------------
    public CQpExchangeList()
	{
		m_list = new List<CQpExchangeData>();
	}

    //-----------------------------------------
    // QPエクスチェンジリスト取得
    //-----------------------------------------
    public List<CQpExchangeData> LIST
	{ 
        get { return m_list;  }
	}

    //-----------------------------------------
    // 取得したQPエクスチェンジ情報を参照して、QPエクスチェンジリスト作成
    // ※接続時に1回だけ実行する
    //-----------------------------------------
    public void Init(S_UT_QPEXCHANGE_CORE utQpExchangeCore)
    {
        // Empties the list first, so every call rebuilds it with one entry per fixed QP exchange
        // ID.
        Clear();
        // ユーザが持つ、購入回数情報をリストに設定
        for (int fixID = 0; fixID < CGameData.GetFixedQpExchangeDataNum(); ++fixID)
        {
            bool bFind = false;
            // ユーザが持つ場合
            for (int qpExchangeID = 0; qpExchangeID < utQpExchangeCore.QPEXCHANGE_ID.Length; ++qpExchangeID)
            {
                // Linear search through the server arrays for this fixed ID; the break means only
                // the first matching server record is used. Server IDs at or above the fixed count
                // are never matched, so they are dropped.
                if (fixID == utQpExchangeCore.QPEXCHANGE_ID[qpExchangeID])
                {
                    CQpExchangeData data = new CQpExchangeData();
                    // BUY_COUNT and BUY_DATE are read at the same index as QPEXCHANGE_ID, so these
                    // arrays are treated as parallel.
                    data.Init(utQpExchangeCore.QPEXCHANGE_ID[qpExchangeID],
                                     utQpExchangeCore.BUY_COUNT[qpExchangeID],
                                     STimeStamp.Parse(utQpExchangeCore.BUY_DATE[qpExchangeID]));
                    Add(data);
                    bFind = true;
					break;
                }
            }
            // ユーザが持たない場合
            if(!bFind)
            {
                // Default entry: count 0 and buy date INVALID_DATE_TIME from Clear, with only the
                // ID set. This keeps list index equal to the fixed ID; for example, LIST[4] is
                // always product 4.
                CQpExchangeData data = new CQpExchangeData();
                data.SetQpExchangeID((byte)fixID);
                Add(data);
            }
        }
    }

    //-----------------------------------------
    // 追加
    //-----------------------------------------
    public void Add(CQpExchangeData data)
	{
		m_list.Add(data);
	}

    //-----------------------------------------
    // クリア
    //-----------------------------------------
    public void Clear()
	{
		m_list.Clear();
	}

    //-----------------------------------------
    // インデックスで指定して削除
    //-----------------------------------------
    public void RemoveAt(int index)
	{
		m_list.RemoveAt(index);
	}

    //-----------------------------------------
    // 登録してる個数
    //-----------------------------------------
    public int Count()
	{
		return m_list.Count;
	}

	
}

//-----------------------------------------------
// プレイヤーのクエスト情報
//-----------------------------------------------
[System.Serializable]
public class CQuestData
{
	private short						questID;			// クエストID(0～999)
	private DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK	clearRank;			// クリアランク(E_FIX_DEFS_QUEST_CLEAR_RANK)
	private byte						subQuestState;		// サブクエスト状態
	private DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK	replyClearRank;			// 再戦クリアランク (E_FIX_DEFS_QUEST_CLEAR_RANK)
	private byte						replySubQuestState;		// 再戦サブクエスト状態

	// コンストラクタ
	public CQuestData()
	{
		questID = 0;

		Clear();
	}

	// 初期化
	public void Init(short _questID, DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK _clearRank, byte _subQuestState, DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK _replyClearRank, byte _replySubQuestState)
	{
		// Clear runs first, but every field it resets is overwritten below. The server's ranks are
		// stored directly here, so the forward-only check in SetClearRank and SetReplyClearRank
		// does not apply.
		Clear();

		questID = _questID;
		clearRank = _clearRank;
		subQuestState = _subQuestState;
		replyClearRank = _replyClearRank;
		replySubQuestState = _replySubQuestState;

		return;
	}

	// クリア
	public void Clear()
	{
		// LOCKED is the starting clear rank, so SetClearRank can move forward from it.
		clearRank = DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED;
		subQuestState = 0;
		// A default entry starts with replay rank HARD_CLEARED and the full replay flag value. For
		// such an entry IsReplyQuest returns false: it returns true unless both of these values
		// are present.
		replyClearRank = DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED;
		replySubQuestState = Global.REPLY_SUB_QUEST_NUM_MAX_TRUE_FLAG;
	}

	// コピー
	public void Copy(CQuestData data)
	{
		questID = data.questID;
		clearRank = data.clearRank;
		subQuestState = data.subQuestState;
		replyClearRank = data.replyClearRank;
		replySubQuestState = data.replySubQuestState;
	}

	// クエストID取得
	public short GetQuestID()
	{
		return questID;
	}

	// クエストID設定
	public void SetQuestID(short _questID)
	{
		questID = _questID;

		return;
	}

	// クリアランク取得
	public DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK GetClearRank()
	{
		return clearRank;
	}

	// クリアランク設定(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.＊＊＊でセットすること。同じ値で上書きすることで、クリアランクの前進チェックは行われます。)
	public void SetClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK _clearRank)
	{
		// END is the upper bound of the enum, so it and anything above it are rejected with an
		// assert.
		if (_clearRank >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.END)
		{
			Global.Assert(false);
			return;
		}

		// The rank only moves forward: a value equal to or below the current rank is ignored
		// without an assert. For example, setting LOCKED on a cleared quest changes nothing.
		if (_clearRank <= clearRank)
		{
			return;
		}

		clearRank = _clearRank;

		return;
	}

	// サブクエストがクリアしたかチェック
	public bool IsSubQuestCleared(int subID, bool extended = false)
	{
		// subID must lie in 0..NUM_SUB_QUEST-1; outside that range the method asserts and reports
		// not cleared.
		if (subID < 0 || subID >= CFixedQuestData.NUM_SUB_QUEST)
		{
			Global.Assert(false);
			return false;
		}

		if (extended == false)
		{
			// The normal flags use bit positions 0..NUM_SUB_QUEST-1; subID 1 tests mask 2.
			return ((subQuestState >> subID) & 1) > 0;
		}
		else
		{
			// The extended flags sit directly above the normal ones, so extended subID 1 tests bit
			// 1 + NUM_SUB_QUEST.
			return ((subQuestState >> (subID + CFixedQuestData.NUM_SUB_QUEST)) & 1) > 0;
		}
	}

	// サブクエストをクリア状態にセット
	public void SetSubQuestCleared(int subID, bool extended = false)
	{
		if (subID < 0 || subID >= CFixedQuestData.NUM_SUB_QUEST)
		{
			Global.Assert(false);
			return;
		}

		if (extended == false)
		{
			// The bits are OR-ed in, so setting a flag never clears another one, and setting the
			// same flag twice has no further effect.
			subQuestState |= (byte)(1 << subID);
		}
		else
		{
			subQuestState |= (byte)(1 << (subID + CFixedQuestData.NUM_SUB_QUEST));
		}
	}
	/// <summary>
	/// Overwrites all the flags at once, with no check; this is the only way shown to clear bits in
	/// subQuestState.
	/// </summary>
	public void SetSubQuestStateByte(byte _subQuestState)
	{
		subQuestState = _subQuestState;
	}

	// 再戦クリアランク取得
	public DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK GetReplyClearRank()
	{
		return replyClearRank;
	}

	// 再戦クリアランク設定(SetClearRankと同じこと)
	public void SetReplyClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK _replyClearRank)
	{
		// Same rules as SetClearRank: values at or above END assert, and a value that is not above
		// the current replay rank is ignored.
		if (_replyClearRank >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.END)
		{
			Global.Assert(false);
			return;
		}

		if (_replyClearRank <= replyClearRank)
		{
			return;
		}

		replyClearRank = _replyClearRank;

		return;
	}

	// 全クリアチェック
	public bool IsAllClearReplySubQuest()
	{
		// Compares the whole byte with the full-flag constant, so any extra bit set beyond that
		// value also makes the result false.
		return replySubQuestState == Global.REPLY_SUB_QUEST_NUM_MAX_TRUE_FLAG ? true : false;
	}

	// 再戦サブクエストがクリアしたかチェック
	public bool IsReplySubQuestCleared(int subID, bool extended = false)
	{
		if (subID < 0 || subID >= CFixedQuestData.NUM_SUB_QUEST)
		{
			Global.Assert(false);
			return false;
		}

		if (extended == false)
		{
			return ((replySubQuestState >> subID) & 1) > 0;
		}
		else
		{
			return ((replySubQuestState >> (subID + CFixedQuestData.NUM_SUB_QUEST)) & 1) > 0;
		}
	}

	// 再戦サブクエストをクリア状態にセット
	public void SetReplySubQuestCleared(int subID, bool extended = false)
	{
		// The same bit layout as SetSubQuestCleared, applied to replySubQuestState.
		if (subID < 0 || subID >= CFixedQuestData.NUM_SUB_QUEST)
		{
			Global.Assert(false);
			return;
		}

		if (extended == false)
		{
			replySubQuestState |= (byte)(1 << subID);
		}
		else
		{
			replySubQuestState |= (byte)(1 << (subID + CFixedQuestData.NUM_SUB_QUEST));
		}
	}
	/// <summary>
	/// Replaces all the replay flags at once, without any check.
	/// </summary>
	public void SetReplySubQuestStateByte(byte _replySubQuestState)
	{
		replySubQuestState = _replySubQuestState;
	}

	// ユーザが持つクエストが再戦の状態かチェック
	public bool IsReplyQuest()
	{
		// クリアランクがハードクリアかつ再戦サブクエストがすべてクリアしているならfalse
		return replyClearRank == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED &&
						replySubQuestState == Global.REPLY_SUB_QUEST_NUM_MAX_TRUE_FLAG ? false : true;
	}
}

//-------------------------------------------
// プレイヤーのクエストレベルリスト情報
//-------------------------------------------
[System.Serializable]
public class CQuestLevelList
{
	private List<levelData>	m_list;	//<クエストレベル情報

	//----------------------------------
	// 初期化
	//----------------------------------
	public CQuestLevelList()
	{
		m_list = new List<levelData>();
	}

	//----------------------------------
	// クエストリスト取得
	//----------------------------------
	public List<levelData> LIST
	{
		get { return m_list; }
	}

	//-----------------------------------------
	// 作成したクエストのレベル情報を参照して、クエストレベル情報を更新する
	//-----------------------------------------
	public void Update(List<CQuestLevelList.levelData> data)
	{
		// Clear empties the list object held before, and then the caller's list is kept by
		// reference. Any other holder of the old list therefore sees it empty, and later Add or
		// RemoveAll calls change the caller's list.
		Clear();
		m_list = data;
	}

	//-----------------------------------------
	// 追加
	//-----------------------------------------
	public void Add(levelData data)
	{
		m_list.Add(data);
	}

	//----------------------------------
	// クリア
	//----------------------------------
	public void Clear()
	{
		m_list.Clear();
	}

	//----------------------------------
	// ランダムクエストの設定クリア
	//----------------------------------
	public void RemoveAll(int questID)
	{
		// Removes every entry with this questID, not only the first; nothing happens if none
		// match.
		m_list.RemoveAll(data => data.questID == questID);
	}

	//----------------------------------
	// 登録してる個数
	//----------------------------------
	public int Count()
	{
		return m_list.Count;
	}

	//-------------------------------------------------
	//		ランダムクエストレベル情報
	//-------------------------------------------------
	[System.Serializable]
	public class levelData
	{
		public int questID;								// クエストID
		public int level;								// 設定したレベル

		//-----------------------------------------
		//	レベル設定
		//-----------------------------------------
		public levelData()
		{
			Init();
		}

		//-----------------------------------------
		//	レベル情報の初期化
		//-----------------------------------------
		public void Init()
		{
			questID = 0;
			level = 0;
		}

		//-----------------------------------------
		//	レベル情報のコピー
		//-----------------------------------------
		public void copy(levelData data)
		{
			// Copies both ints; Init and Clear reset the same two fields to 0.
			questID = data.questID;
			level = data.level;
		}
		//-----------------------------------------
		//	レベル情報のクリア
		//-----------------------------------------
		public void Clear()
		{
			questID = 0;
			level = 0;
		}
	}
}

//-----------------------------------------------
// プレイヤーのクエスト情報
//-----------------------------------------------
[System.Serializable]
public class CQuestList
{
	private List<CQuestData>	m_list;	//<クエスト情報

	//-----------------------------------------
	// 初期化
	//-----------------------------------------
	public CQuestList()
	{
		m_list = new List<CQuestData>();
	}

	//-----------------------------------------
	// クエストリスト取得
	//-----------------------------------------
	public List<CQuestData> LIST
	{ 
		get { return m_list;  }
	}

	//-----------------------------------------
	// 取得したクエスト情報を参照して、クエストリスト作成
	// ※接続時に1回だけ実行する
	//-----------------------------------------
	public void Init(S_UT_QUEST_CORE utQuestCore)
	{
		// Rebuilds the list from empty, so LIST[i] holds quest i for i from 0 to
		// GetFixedQuestDataNum()-1.
		Clear();
		// ユーザが持つクエスト情報をリストに設定
		for (int fixID = 0; fixID < CGameData.GetFixedQuestDataNum() ; ++fixID)
		{
			bool bFind = false;
			// ユーザが持つ場合
			for (int questID = 0; questID < utQuestCore.QUEST_ID.Length; ++questID)
			{
				// Linear search through the server's QUEST_ID array; the first match wins because
				// of the break, and server IDs beyond the fixed count are dropped.
				if (fixID == utQuestCore.QUEST_ID[questID])
				{
					CQuestData data = new CQuestData();
					// The clear-rank bytes are cast straight to the enum, and Init bypasses the
					// forward-only and END checks of the setters.
					data.Init(	utQuestCore.QUEST_ID[questID],
								(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK)utQuestCore.CLEAR_RANK[questID],
								utQuestCore.SUBQUEST_STATE[questID],
								(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK)utQuestCore.REPLY_CLEAR_RANK[questID],
								utQuestCore.REPLY_SUBQUEST_STATE[questID] );
					Add(data);
					bFind = true;
					break;

				}
			}
			// ユーザが持たない場合
			if (!bFind)
			{
				// Quests the server did not send get the defaults from Clear: LOCKED, no sub-quest
				// flags, and a replay state for which IsReplyQuest returns false.
				CQuestData data = new CQuestData();
				data.SetQuestID((short)fixID);
				Add(data);
			}
		}

	}

	//-----------------------------------------
	// 追加
	//-----------------------------------------
	public void Add(CQuestData data)
	{
		m_list.Add(data);
	}

	//-----------------------------------------
	// クリア
	//-----------------------------------------
	public void Clear()
	{
		m_list.Clear();
	}

	//-----------------------------------------
	// インデックスで指定して削除
	//-----------------------------------------
	public void RemoveAt(int index)
	{
		m_list.RemoveAt(index);
	}

	//-----------------------------------------
	// 登録してる個数
	//-----------------------------------------
	public int Count()
	{
		return m_list.Count;
	}
}

//-----------------------------------------------
// プレイヤーのレシピブック情報
//-----------------------------------------------
[System.Serializable]
public class CRecipeBookData
{
	private ushort								recipeBookID;	// レシピブックID(0～999)
	private DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE	state;			// 状態(E_FIX_DEFS_RECIPE_BOOK_STATE)

	// コンストラクタ
	public CRecipeBookData()
	{
		recipeBookID = 0;
		// Clear only resets state, so recipeBookID is set to 0 separately.
		Clear();
	}

	// 初期化
	public void Init(ushort _recipeBookID, DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE _state)
	{
		// Stores state without IsValidState, unlike SetState, so values from the server are not
		// range-checked.
		recipeBookID = _recipeBookID;
		state = _state;
		return;
	}

	// クリア
	public void Clear()
	{
		state = DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.HIDDEN;

		return;
	}

	// コピー
	public void Copy(CRecipeBookData data)
	{
		recipeBookID = data.recipeBookID;
		state = data.state;

		return;
	}

	// レシピブックID取得
	public ushort GetRecipeBookID()
	{
		return recipeBookID;
	}

	// レシピブックID設定
	public void SetRecipeBookID(ushort _recipeBookID)
	{
		recipeBookID = _recipeBookID;

		return;
	}

	// 状態取得
	public DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE GetState()
	{
		return state;
	}

	// 状態設定
	public void SetState(DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE _state)
	{
		// An out-of-range state asserts and keeps the old state.
		if (IsValidState(_state) == false)
		{
			Global.Assert(false);
			return;
		}

		state = _state;

		return;
	}

	// レシピブック状態が有効かチェック
	public static bool IsValidState(DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE _state)
	{
		// Accepts values from HIDDEN up to, but not including, END.
		return _state >= DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.HIDDEN && _state < DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.END;
	}
}

//-----------------------------------------------
// プレイヤーのレシピブック情報
//-----------------------------------------------
[System.Serializable]
public class CRecipeBookList
{
	private List<CRecipeBookData>	m_list;	//<レシピブック情報

	//-----------------------------------------
	// 初期化
	//-----------------------------------------
	public CRecipeBookList()
	{
		m_list = new List<CRecipeBookData>();
	}

	//-----------------------------------------
	// レシピブックリスト取得
	//-----------------------------------------
	public List<CRecipeBookData> LIST
	{ 
		get { return m_list;  }
	}

	//-----------------------------------------
	// 取得したレシピブック情報を参照して、レシピブックリスト作成
	// ※接続時に1回だけ実行する
	//-----------------------------------------
	public void Init(S_UT_RECIPE_BOOK_CORE utRecipeBookCore)
	{
		// Same rebuild as CQuestList.Init: one entry per fixed recipe book ID, in ID order,
		// starting empty.
		Clear();
		// ユーザが持つレシピブック情報をリストに設定
		for (int fixID = 0; fixID < CGameData.GetFixedRecipeBookDataNum() ; ++fixID)
		{
			bool bFind = false;
			// ユーザが持つ場合
			for (int questID = 0; questID < utRecipeBookCore.RECIPE_BOOK_ID.Length; ++questID)
			{
				// The inner loop variable is an index into the parallel RECIPE_BOOK_ID and STATE
				// arrays; the first match wins, because of the break.
				if (fixID == utRecipeBookCore.RECIPE_BOOK_ID[questID])
				{
					CRecipeBookData data = new CRecipeBookData();
					data.Init(	utRecipeBookCore.RECIPE_BOOK_ID[questID],
								(DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE)utRecipeBookCore.STATE[questID]);
					Add(data);
					bFind = true;
					break;

				}
			}
			// ユーザが持たない場合
			if (!bFind)
			{
				// Books the server did not send stay HIDDEN, as set by Clear, and carry the fixed
				// ID.
				CRecipeBookData data = new CRecipeBookData();
				data.SetRecipeBookID((ushort)fixID);
				Add(data);
			}
		}

	}

	//-----------------------------------------
	// 追加
	//-----------------------------------------
	public void Add(CRecipeBookData data)
	{
		m_list.Add(data);
	}

	//-----------------------------------------
	// クリア
	//-----------------------------------------
	public void Clear()
	{
		m_list.Clear();
	}

	//-----------------------------------------
	// インデックスで指定して削除
	//-----------------------------------------
	public void RemoveAt(int index)
	{
		m_list.RemoveAt(index);
	}

	//-----------------------------------------
	// 登録してる個数
	//-----------------------------------------
	public int Count()
	{
		return m_list.Count;
	}
}

//-----------------------------------------------
// プレイヤーのレシピ情報
//-----------------------------------------------
[System.Serializable]
public class CRecipeData
{
	/// <summary>
	/// 250 bytes of 8 bits each give 2000 flags, which matches the 2000 used for sDoneFlag and for
	/// the ID checks below.
	/// </summary>
	public const int NUM_RECIPE_BYTE = 250;	// 錬成のビットフラグをサーバから受け取る場合のバイト数

	SFlag	sDoneFlag;		// 錬成済みか？

	// コンストラクタ
	public CRecipeData()
	{
		// Sized to 2000 flags, so valid recipe IDs are 0 to 1999.
		sDoneFlag = new SFlag(2000);
		Clear();
	}

	// クリア
	public void Clear()
	{
		sDoneFlag.Clear();
	}

	// 初期化
	public void Init(S_UT_RECIPE_CORE utRecipeCore)
	{
		Clear();
		// Clear runs first, and then all 250 server bytes are written, so the result depends only
		// on utRecipeCore.FLAG. That array must have at least 250 elements or the loop throws.
		for (int i = 0; i < NUM_RECIPE_BYTE; ++i)
		{
			// Goes through SetDoneByte, so every position still passes the 0..249 range check.
			SetDoneByte(i, utRecipeCore.FLAG[i]);
		}
	}

	// 錬成済みかどうかビットフラグをセット
	public void SetDoneFlag(int ID, bool b)
	{
		// IDs outside 0..1999 assert and leave the flags unchanged; GetDoneFlag returns false for
		// the same range.
		if (ID < 0 || 2000 <= ID)
		{
			Global.Assert(false);
			return;
		}
		sDoneFlag.Set(ID, b);
	}

	// 錬成済みかどうかビットフラグを取得
	public bool GetDoneFlag(int ID)
	{
		if (ID < 0 || 2000 <= ID)
		{
			Global.Assert(false);
			return false;
		}
		return sDoneFlag.Get(ID);
	}

	// 錬成済みかどうかビットフラグをセット（IDテーブルのバイト版）
	public void SetDoneByte(int bytePos, byte flag)
	{
		// Byte positions outside 0..249 assert; GetDoneByte returns 0 for the same range.
		if (bytePos < 0 || NUM_RECIPE_BYTE <= bytePos)
		{
			Global.Assert(false);
			return;
		}
		sDoneFlag.SetByte(bytePos, flag);
	}

	// 錬成済みかどうかビットフラグを取得
	public byte GetDoneByte(int bytePos)
	{
		if (bytePos < 0 || NUM_RECIPE_BYTE <= bytePos)
		{
			Global.Assert(false);
			return 0;
		}
		return sDoneFlag.GetByte(bytePos);
	}
}
