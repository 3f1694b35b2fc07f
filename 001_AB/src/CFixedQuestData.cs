/*
 * Describes one quest and serves its values in normal or extended mode. Raw fields are narrow
 * sbyte and short values that the properties widen to int, and a few pack several values. Each
 * method taking isExtendedQuestMode returns the plain value when that flag is false. When it is
 * true, the method either overrides the value from a negated cell of the 2-D arrayPrizeID table or
 * scales the base value by a fixed parameter read through CGameData. GetQPValue and
 * GetCharacterLimit read that same table for their own values.
 */
using System;
using UnityEngine;

[Serializable]
public class CFixedQuestData
{
	/// <summary>
	/// Because the _TOP and _END aliases reuse member values, the treasure boxes are 0 to 2,
	/// HIDDEN_TREASURE_BOX is 3, NORMAL is 4 to 6 and RARE is 7 to 8. NUM is therefore 9, and it
	/// sizes arrayRewardID.
	/// </summary>
	public enum REWARD_TYPE
	{
		TREASURE_BOX_TOP,
		TREASURE_BOX_1 = TREASURE_BOX_TOP,
		TREASURE_BOX_2,
		TREASURE_BOX_3,
		TREASURE_BOX_END = TREASURE_BOX_3,
		
		HIDDEN_TREASURE_BOX,
		
		NORMAL_TOP,
		NORMAL_1 = NORMAL_TOP,
		NORMAL_2,
		NORMAL_3,
		NORMAL_END = NORMAL_3,
		
		RARE_TOP,
		RARE_1 = RARE_TOP,
		RARE_2,
		RARE_END = RARE_2,
		
		NUM
	}
	
	/// <summary>
	/// The enum has no NUM member, so HIGH_TREASURE (3) + 1 sizes arrayPrizeCategory,
	/// arrayPrizeValue and the first dimension of arrayPrizeID.
	/// </summary>
	public enum QP_VALUE_TYPE
	{
		REMAINS_TURN,
		GATHER,
		TREASURE,
		HIGH_TREASURE,
	}
	
	public enum CLEAR_CONDITION
	{
		DEFEAT,
		GATHER,
		REACH,
		CIRCULATE,
		FLAG,
		OCCUPY,
		FLAG2,
		ANNIHILATE,
		HUNT,
		REQUEST,
		REQUEST2,
		NUM,
	};
	
	public enum SUB_CLEAR_CONDITION
	{
		NONE,
		DEFEAT_ALL_MONSTER,
		SUFFER_NO_DAMAGE,
		USE_NO_SKILL,
		USE_NO_ITEM,
		DEFEAT_NO_MONSTER,
		GET_ALL_TREASURE,
		REMAIN_TURN,
		GET_ALL_NORMAL_ITEM,
		GET_ALL_RARE_ITEM,
		DEFEAT_CERTAIN_NUMBER_OF_MONSTER,
		GET_ALL_CONQUEST,
		SUFFER_NO_VICTIM,
		CRITICAL_TIMES,
		SUFFER_NO_VICTIM_SPECIFIED_CHARACTER,
		SUFFER_NO_DAMAGE_SPECIFIED_CHARACTER,
		CHOOSE_ABOVE_ADJUSTLEVEL_N,
		DEFEAT_ALL_MONSTER_AT_ABOVE_ADJUSTLEVEL_N,
		NUM,
	}
	
	
	public const int NUM_TREASURE_BOX_TYPE = 3;
	public const int MIN_MOVE_CARD_NUM = 1;
	public const int MAX_MOVE_CARD_NUM = 5;
	public const int NUM_SUB_QUEST = 3;
	public const int NUM_PRIZE_ITEM = 5;
	public const int NUM_INITIAL_MONSTER = 5;
	public const int CHARACTER_LIMIT_MALE = 98;
	public const int CHARACTER_LIMIT_FEMALE = 99;
	public const int ADJUST_QUEST_LEVEL_DIFFICULTY = -2;


	/// <summary>
	/// The accessors below assume these lengths: arrayPrizeID is 4 rows by NUM_PRIZE_ITEM (5)
	/// columns, so row indices run 0 to 3 and column indices 0 to 4.
	/// </summary>
	public CFixedQuestData()
	{
		arrayTreasureBoxMoneyProbability	= new sbyte[ NUM_TREASURE_BOX_TYPE ];
		arrayRewardID						= new short[ (int)REWARD_TYPE.NUM ];
		arraySubCondition					= new SUB_CLEAR_CONDITION[ NUM_SUB_QUEST ];
		arraySubConditionTargetNumber		= new sbyte[ NUM_SUB_QUEST ];
		arrayPrizeCategory					= new CGameData.REWARD_CATEGORY[ (int)QP_VALUE_TYPE.HIGH_TREASURE + 1 ];
		arrayPrizeValue						= new short[ (int)QP_VALUE_TYPE.HIGH_TREASURE + 1 ];
		arrayPrizeID						= new short[ (int)QP_VALUE_TYPE.HIGH_TREASURE + 1, NUM_PRIZE_ITEM ];
		arrayInitialMonster					= new SFixedQuestInitialMonsterData[ NUM_INITIAL_MONSTER ];
	}


	public static bool IsRewardTypeValid( REWARD_TYPE type )
	{
		return ( type >= (REWARD_TYPE)0 && (int)type < (int)REWARD_TYPE.NUM );
	}
	
	public static bool IsClearConditionValid( CLEAR_CONDITION condition )
	{
		return ( condition >= (CLEAR_CONDITION)0 && (int)condition < (int)CLEAR_CONDITION.NUM );
	}
	
	public static bool IsSubClearConditionValid( SUB_CLEAR_CONDITION condition )
	{
		// Unlike IsClearConditionValid, this check rejects 0, so NONE counts as invalid.
		return ( condition > (SUB_CLEAR_CONDITION)0 && (int)condition < (int)SUB_CLEAR_CONDITION.NUM );
	}
	
	public static bool IsSubQuestIndexValid( int index )
	{
		return ( index >= 0 && index < NUM_SUB_QUEST );
	}
	
	
	public int areaID {
		get {
			return _areaID;
		}
	}

	public int groundID {
		get {
			return _groundID;
		}
	}
	
	public int bgmNo {
		get {
			return _bgmNo;
		}
	}
	
	public CGameData.UNLOCK_CONDITION unlockCondition {
		get {
			return (CGameData.UNLOCK_CONDITION)_unlockCondition;
		}
	}

	public int unlockConditionTargetID {
		get {
			return _unlockConditionTargetID;
		}
	}

	public int unlockConditionTargetNumber {
		get {
			return _unlockConditionTargetNumber;
		}
	}

	public int	difficulty {
		get {
			return _difficulty;
		}
	}

	public int lpCost {
		get {
			return _lpCost;
		}
	}
	
	public int mapID {
		get {
			return _mapID;
		}
	}
	
	public int nextQuestID {
		get {
			return _nextQuestID;
		}
	}
	
	public int money {
		get {
			return _money;
		}
	}
	
	public CGameData.REWARD_CATEGORY hiddenTreasureBoxRewardCategory {
		get {
			return (CGameData.REWARD_CATEGORY)_hiddenTreasureBoxRewardCategory;
		}
	}

	public int monsterFaunaID {
		get {
			return _monsterFaunaID;
		}
	}
	
	public int monsterRank {
		get {
			return _monsterRank;
		}
	}

	public int monsterDensity {
		get {
			return _monsterDensity;
		}
	}

	public int additionalMonsterFaunaID {
		get {
			return _additionalMonsterFaunaID;
		}
	}
	
	/// <summary>
	/// The low 6 bits hold the card count (0 to 63) and bit 0x40 marks a character power-up quest.
	/// A _moveCardNum of 0x43 gives 3 cards with the flag set.
	/// </summary>
	public int moveCardNum {
		get {
			return _moveCardNum & 0x3f;
		}
	}
	
	public bool isCharaPowerUpQuest {
		get {
			return ( _moveCardNum & 0x40 ) != 0;
		}
	}

	public CLEAR_CONDITION condition {
		get {
			return (CLEAR_CONDITION)_condition;
		}
	}
	
	public int conditionTargetID {
		get {
			return _conditionTargetID;
		}
	}
	
	public int conditionTargetNumber {
		get {
			return _conditionTargetNumber;
		}
	}
	
	public int turn {
		get {
			return _turn;
		}
	}
	
	public int rewardRankPoint {
		get {
			return _rewardRankPoint;
		}
	}
	
	/// <summary>
	/// In extended mode on an area whose episodeCategory is SPECIAL or EXTRA_SPECIAL, the category
	/// comes from bits 8 to 15 of arrayPrizeCategory[index]. Other extended areas get a fixed
	/// category by index: 1 is GP, 2 is MONEY, anything else is GEM. Normal mode uses the low 8
	/// bits. Every path that reads the array needs an index from 0 to 3.
	/// </summary>
	public CGameData.REWARD_CATEGORY GetClearRewardType( int index, bool isExtendedQuestMode )
	{
		if ( isExtendedQuestMode )
		{
			DefsFixEnum.E_FIX_DEFS_VARIETY_ID igniteValueType = CGameData.GetFixedAreaData( areaID ).episodeCategory;
			if (	igniteValueType == DefsFixEnum.E_FIX_DEFS_VARIETY_ID.SPECIAL
				||	igniteValueType == DefsFixEnum.E_FIX_DEFS_VARIETY_ID.EXTRA_SPECIAL )
			{
				return (CGameData.REWARD_CATEGORY)( ( (int)arrayPrizeCategory[ index ] & 0xff00 ) >> 8 );
			}
			if ( index == 1 )
			{
				return CGameData.REWARD_CATEGORY.GP;
			}
			else if ( index == 2 )
			{
				return CGameData.REWARD_CATEGORY.MONEY;
			}
			return CGameData.REWARD_CATEGORY.GEM;
		}
		
		return ( arrayPrizeCategory[ index ] & (CGameData.REWARD_CATEGORY)0xff );
	}
	
	/// <summary>
	/// Follows the same cases as GetClearRewardType so that type and value stay paired. For
	/// non-special extended areas, index 1 gives 100, index 2 gives the extended GetRewardMoney,
	/// and any other index gives 1.
	/// </summary>
	public int GetClearRewardValue( int index, bool isExtendedQuestMode )
	{
		if ( isExtendedQuestMode )
		{
			DefsFixEnum.E_FIX_DEFS_VARIETY_ID igniteValueType = CGameData.GetFixedAreaData( areaID ).episodeCategory;
			if (	igniteValueType == DefsFixEnum.E_FIX_DEFS_VARIETY_ID.SPECIAL
				||	igniteValueType == DefsFixEnum.E_FIX_DEFS_VARIETY_ID.EXTRA_SPECIAL )
			{
				// Bits 16 to 30 carry the amount. A packed 0x00320502 yields 50 here, 5 as the
				// special category and 2 as the normal category.
				return ( (int)arrayPrizeCategory[ index ] & 0x7fff0000 ) >> 16;
			}
			if ( index == 1 )
			{
				return 100;
			}
			else if ( index == 2 )
			{
				return GetRewardMoney( isExtendedQuestMode );
			}
			return 1;
		}
		
		// An ITEM reward reports column 0 of its arrayPrizeID row instead of arrayPrizeValue, so
		// the result is then an ID rather than an amount.
		return ( arrayPrizeCategory[ index ] & (CGameData.REWARD_CATEGORY)0xff ) == CGameData.REWARD_CATEGORY.ITEM
		? arrayPrizeID[ index, 0 ] : arrayPrizeValue[ index ];
	}
	
	/// <summary>
	/// CGameData.IsAdjustQuestLevel() must be true; otherwise the method asserts and returns 0.
	/// </summary>
	public int GetQPValue( QP_VALUE_TYPE valueType, int remainTurn )
	{
		if ( !CGameData.IsAdjustQuestLevel() )
		{
			Global.Assert( false );
			return 0;
		}
		
		// Row 0, columns 1 to 4 store QP amounts negated. With arrayPrizeID[0,1] = -20 and
		// remainTurn 3, REMAINS_TURN gives 60 before level scaling.
		int qp = 0;
		if ( valueType == QP_VALUE_TYPE.HIGH_TREASURE )
		{
			qp = -arrayPrizeID[ 0, 4 ];
		}
		else if ( valueType == QP_VALUE_TYPE.REMAINS_TURN )
		{
			qp = -arrayPrizeID[ 0, 1 ];
			qp *= remainTurn;
		}
		else if ( valueType == QP_VALUE_TYPE.GATHER )
		{
			qp = -arrayPrizeID[ 0, 2 ];
		}
		else if ( valueType == QP_VALUE_TYPE.TREASURE )
		{
			qp = -arrayPrizeID[ 0, 3 ];
		}
		
		// The amount is scaled along the LEVELUP_QUEST_QP_VALUE growth curve at the adjust level
		// minus one, so adjust level 1 passes step 0.
		qp = CGameData.CalcLevelupQuestRiseStatus
		(
			qp,
			CFixedGrowthCurveData.ID.LEVELUP_QUEST_QP_VALUE,
			( CGameData.GetAdjustQuestLevel() - 1 )
		);
		return qp;
	}
	
	/// <summary>
	/// In extended mode, treasure boxes 1 to 3 read row 0, columns 1 to 3, and normal rewards 1 to
	/// 3 read row 1, columns 1 to 3. A hidden box reads row 0, column 4 when its category is 0 or
	/// ITEM. The negated cell replaces the base ID only when CGameData.IsBootyIDValid accepts it.
	/// RARE types reach the final assert and return 0.
	/// </summary>
	public int GetRewardID( REWARD_TYPE rewardType, bool isExtendedQuestMode )
	{
		int rewardID = arrayRewardID[ (int)rewardType ];
		if ( !isExtendedQuestMode ) return rewardID;
		
		if ( rewardType >= REWARD_TYPE.TREASURE_BOX_TOP && rewardType <= REWARD_TYPE.TREASURE_BOX_END )
		{
			int index = 1 + ( rewardType - REWARD_TYPE.TREASURE_BOX_TOP );
			if ( index < 1 || index >= 5 )
			{
				Global.Assert( false );
				return 0;
			}
			
			int seedID = -arrayPrizeID[ 0, index ];
			return CGameData.IsBootyIDValid( seedID ) ? seedID : rewardID;
		}
		else if ( rewardType == REWARD_TYPE.HIDDEN_TREASURE_BOX )
		{
			if (	hiddenTreasureBoxRewardCategory == (CGameData.REWARD_CATEGORY)0
				||	hiddenTreasureBoxRewardCategory == CGameData.REWARD_CATEGORY.ITEM )
			{
				int seedID = -arrayPrizeID[ 0, 4 ];
				return CGameData.IsBootyIDValid( seedID ) ? seedID : rewardID;
			}
			// A hidden box of any other category keeps its base value, scaled by
			// Global.GetPercentage with fixed parameter 56.
			return Global.GetPercentage
			(
				rewardID,
				CGameData.GetFixedParameterData( 56 ).intValue
			);
		}
		else if ( rewardType >= REWARD_TYPE.NORMAL_TOP && rewardType <= REWARD_TYPE.NORMAL_END )
		{
			int index = 1 + ( rewardType - REWARD_TYPE.NORMAL_TOP );
			if ( index < 1 || index >= 5 )
			{
				Global.Assert( false );
				return 0;
			}
			
			int seedID = -arrayPrizeID[ 1, index ];
			return CGameData.IsBootyIDValid( seedID ) ? seedID : rewardID;
		}
		
		Global.Assert( false );
		return 0;
	}
	
	/// <summary>
	/// Only GATHER quests in extended mode are overridden, from row 1, column 4. A cell of 0 or
	/// above keeps conditionTargetID, because its negation is not positive.
	/// </summary>
	public int GetConditionTargetID( bool isExtendedQuestMode )
	{
		if ( !isExtendedQuestMode ) return conditionTargetID;
		if ( condition != CLEAR_CONDITION.GATHER ) return conditionTargetID;
		int seedID = -arrayPrizeID[ 1, 4 ];
		return seedID > 0 ? seedID : conditionTargetID;
	}
	
	public int GetTurn( bool isExtendedQuestMode )
	{
		if ( !isExtendedQuestMode ) return turn;
		
		// Row 2, columns 1 to 4 hold, negated, the extended turn count, the monster rank and the
		// boss and non-boss level offsets. A result that is not positive falls back to the base
		// value, or to 0 for the offsets.
		int seedID = -arrayPrizeID[ 2, 1 ];
		return seedID > 0 ? seedID : turn;
	}
	
	public int GetMonsterRank( bool isExtendedQuestMode )
	{
		if ( !isExtendedQuestMode ) return monsterRank;
		
		int seedID = -arrayPrizeID[ 2, 2 ];
		return seedID > 0 ? seedID : monsterRank;
	}
	
	public int GetFixedMonsterLevelOffset( bool isExtendedQuestMode, bool isBoss )
	{
		if ( !isExtendedQuestMode ) return 0;
		
		int seedID = -arrayPrizeID[ 2, isBoss ? 3 : 4 ];
		return seedID > 0 ? seedID : 0;
	}
	
	/// <summary>
	/// The extended value adds fixed parameter 60. IsAdjustQuestLevel still compares only the
	/// unmodified difficulty field.
	/// </summary>
	public int GetDifficulty( bool isExtendedQuestMode )
	{
		if ( !isExtendedQuestMode ) return difficulty;
		
		return difficulty + CGameData.GetFixedParameterData( 60 ).intValue;
	}
	
	public int GetLPCost( bool isExtendedQuestMode )
	{
		if ( !isExtendedQuestMode ) return lpCost;
		
		return lpCost + CGameData.GetFixedParameterData( 61 ).intValue;
	}
	
	/// <summary>
	/// First adds the extended surcharge from fixed parameter 61. Then, while CGameData reports LP
	/// saving time remaining, it applies a percentage: a savingValue of 50 turns a cost of 15 into
	/// 750 / 100 = 7 by integer division. A savingValue of 0 is replaced by fixed parameter 71, and
	/// the result never drops below 1.
	/// </summary>
	public int GetLPCostAdjusted( bool isExtendedQuestMode )
	{
		int cost = lpCost;
		if ( isExtendedQuestMode )
		{
			cost += CGameData.GetFixedParameterData( 61 ).intValue;
		}
		
		if ( CGameData.GetLPSavingTimeRemain().Ticks > 0 )
		{
			int savingValue = CGameData.GetLPSavingValue();
			if ( savingValue == 0 )
			{
				savingValue = CGameData.GetFixedParameterData( 71 ).intValue;
			}
			cost = cost * savingValue / 100;
			cost = Mathf.Max( 1, cost );
		}
		return cost;
	}
	
	/// <summary>
	/// GetMoney, GetRewardRankPoint and GetRewardMoney follow one pattern: the base value in normal
	/// mode, otherwise Global.GetPercentage of it with fixed parameters 59, 58 and 57 respectively.
	/// </summary>
	public int GetMoney( bool isExtendedQuestMode )
	{
		if ( !isExtendedQuestMode ) return money;
		
		return Global.GetPercentage
		(
			money,
			CGameData.GetFixedParameterData( 59 ).intValue
		);
	}
	
	public int GetRewardRankPoint( bool isExtendedQuestMode )
	{
		if ( !isExtendedQuestMode ) return rewardRankPoint;
		
		return Global.GetPercentage
		(
			rewardRankPoint,
			CGameData.GetFixedParameterData( 58 ).intValue
		);
	}
	
	public int GetRewardMoney( bool isExtendedQuestMode )
	{
		if ( !isExtendedQuestMode ) return rewardMoney;
		
		return Global.GetPercentage
		(
			rewardMoney,
			CGameData.GetFixedParameterData( 57 ).intValue
		);
	}
	
	/// <summary>
	/// Member index 0 reads row 3, column 1, so each member maps to column 1 + memberIndex. A
	/// column above 5 asserts and returns 0.
	/// </summary>
	public int GetCharacterLimit( int memberIndex )
	{
		/* 編成の番号か |memberIndex| が |CPartyData.MEMBER| に対応しているものと仮定している */
		if ( !CPartyData.IsMemberIndexValid( (CPartyData.MEMBER)memberIndex ) )
		{
			Global.Assert( false );
			return 0;
		}
		
		int l = 1 + memberIndex;
		if ( l > 5 )
		{
			Global.Assert( false );
			return 0;
		}
		return arrayPrizeID[ 3, l ];
	}
	
	public short GetFixedInstantTableID()
	{
		return (short)( -arrayPrizeID[ 3, 4 ] );
	}
	
	/// <summary>
	/// True only when the base difficulty equals ADJUST_QUEST_LEVEL_DIFFICULTY (-2); the
	/// extended-mode offset from GetDifficulty is not considered.
	/// </summary>
	public bool IsAdjustQuestLevel()
	{
		return ( difficulty == ADJUST_QUEST_LEVEL_DIFFICULTY ) ? true : false;
	}


	public String			name;
	public short			_areaID;
	public sbyte			_groundID;
	public sbyte			_bgmNo;
	public sbyte			_unlockCondition;
	public short			_unlockConditionTargetID;
	public short			_unlockConditionTargetNumber;
	
	public short			_difficulty;
	public sbyte			_lpCost;

	public short			_mapID;
	public short			_nextQuestID;
	public bool				isMasked;
	public short			_money;
	public sbyte[]			arrayTreasureBoxMoneyProbability;

	public sbyte			_hiddenTreasureBoxRewardCategory;
	public short[]			arrayRewardID;

	public short			_monsterFaunaID;
	public short			_monsterRank;
	public sbyte			_monsterDensity;
	public short			_additionalMonsterFaunaID;

	public sbyte			_moveCardNum;

	public sbyte			_condition;
	public short 			_conditionTargetID;
	public sbyte			_conditionTargetNumber;
	public SUB_CLEAR_CONDITION[]		arraySubCondition;
	public sbyte[]			arraySubConditionTargetNumber;
	public sbyte			_turn;
	public short			_rewardRankPoint;

	public int				rewardMoney;
	/// <summary>
	/// Each element can pack three fields: bits 0 to 7 hold the normal category, bits 8 to 15 the
	/// special-area category and bits 16 to 30 the special-area amount.
	/// </summary>
	public CGameData.REWARD_CATEGORY[]	arrayPrizeCategory;
	public short[]			arrayPrizeValue;
	/// <summary>
	/// The extended-mode accessors negate the cells they read, so override values are stored as
	/// negative numbers.
	/// </summary>
	public short[,]			arrayPrizeID;			/* ID or Value */
	
	public SFixedQuestInitialMonsterData[]	arrayInitialMonster;
}
