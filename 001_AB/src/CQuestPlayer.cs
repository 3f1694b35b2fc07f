/*
 * Keeps the whole player party as one quest creature. It holds per-member stat tables for the
 * regular slots plus one friend slot, and a single active member whose values the base-class
 * overrides report. Initialize must run first: it fills every table from party, equipment and
 * property data, builds one model per member and hands them to the base class, and shows only the
 * first valid regular member's model. Most accessors come in two forms, one taking a member index
 * and one that forwards activeMember, so changing the active member redirects every parameterless
 * call. GetAttack, GetDefense and GetGather rebuild their result on each call from the stored base
 * stat plus characteristic, buff, color-charge, terrain, request and event terms.
 */
using UnityEngine;

public class CQuestPlayer : CQuestCreature
{
	// 所持スキルポイント関連
	public const int		NUM_SKILL_POINT_MARKER				= 5;			// マーカーのスキルポイント配置数
	public const int		MAX_SKILL_POINT						= 10;			// スキルポイント最大値

	// 特性「魔力無限」用の強化版
	public const int		NUM_SKILL_POINT_MARKER_CHARACTERISTIC	= 10;			// マーカーのスキルポイント配置数
	public const int		MAX_SKILL_POINT_CHARACTERISTIC			= 20;			// スキルポイント最大値

	//========================================================
	// プレイヤー固有データ

	int						activeMember;							// 行動可能メンバー（出撃パーティー）
	/// <summary>
	/// Also holds the ID of empty slots; validity is tested with IsCharacterIDValid, not with a
	/// sentinel stored here.
	/// </summary>
	int[]					arrayCharacterID;						// 行動可能メンバー（所持キャラクター）				[ID]
	/// <summary>
	/// Set in Initialize and recomputed by GetValidMemberArray, which also takes hit points into
	/// account for regular slots.
	/// </summary>
	bool[]					arrayIsMemberValid;						// 行動可能メンバー（生存メンバーが存在するかどうか）
	bool[,]					arrayHasCharacteristic;					// 行動可能メンバー（保持特性）						[Member][ID]
	/// <summary>
	/// Holds an integer per characteristic from partner data. Any value above zero counts as having
	/// the characteristic, and PropertyCharacteristicPartner returns the raw value.
	/// </summary>
	int[,]					arrayHasCharacteristicPartner;			// 行動可能メンバー（保持特性（パートナー））		[Member][ID]
	int[]					arrayMaxHitPoint;						// 行動可能メンバー（最大ヒットポイント）
	/// <summary>
	/// Current HP per member. The setters keep it between 0 and the matching arrayMaxHitPoint
	/// entry, and Resurrect restores it to that maximum.
	/// </summary>
	int[]					arrayHitPoint;							// 行動可能メンバー
	/// <summary>
	/// Clamping setters cap it at MAX_SKILL_POINT, or at MAX_SKILL_POINT_CHARACTERISTIC when the
	/// member has MP_LIMIT_BREAK from itself or a partner.
	/// </summary>
	int[]					arraySkillPoint;						// 行動可能メンバー
	int[]					arrayAttack;							// 行動可能メンバー
	int[]					arrayDefense;							// 行動可能メンバー
	int[]					arrayGather;							// 行動可能メンバー
	int[]					arrayCriticalProbability;				// 行動可能メンバー（クリティカル確率）
	int[]					arraySPDecreas;							// 行動可能メンバー（SP消費軽減確率）
	int[]					arraySkillBonus;						// 行動可能メンバー（スキルボーナス）
	int[]					arraySkillBonusAlt;						// 行動可能メンバー（スキルボーナス（別枠））
	int[]					arraySkillBonusPartner;					// 行動可能メンバー（スキルボーナス（パートナー側））
	int[]					arrayCriticalBonus;						// 行動可能メンバー（クリティカルボーナス）
	int[]					arrayCriticalBonusPartner;				// 行動可能メンバー（クリティカルボーナス（パートナー側））
	int[]					arrayHealingBonus;						// 行動可能メンバー（回復ボーナス）
	/// <summary>
	/// Jagged so each member owns a separate SPECIES.NUM flag array; the friend slot gets an
	/// all-false one.
	/// </summary>
	bool[][]				arrayForteSpecies;						// 行動可能メンバー（特に得意な種族）				[Member]
	int[]					arrayDamageAbsorbRate;					// 行動可能メンバー（ダメージ吸収確率）
	int[]					arrayDamageRecoilRate;					// 行動可能メンバー（ダメージ跳ね返し確率）
	int[]					arrayNaturalRecoverRate;				// 行動可能メンバー（自然治癒）						[Member]
	int[,]					arrayAttributeAttack;					// 行動可能メンバー（属性攻撃）						[Member][ATTRIBUTE]
	int[,]					arrayAttributeDefense;					// 行動可能メンバー（属性防御）						[Member][ATTRIBUTE]
	int[,]					arrayStatusAilmentProbability;			// 行動可能メンバー（状態異常確率）					[Member][STATUS]
	int[,]					arrayStatusAilmentTerm;					// 行動可能メンバー（状態異常有効ターン数）			[Member][STATUS]
	int[,]					arrayParameterChangeValue;				// 行動可能メンバー									[Member][PARAMETER]// パラメーター変動
	/// <summary>
	/// Written by SetParameterImmediateCharactor and read back by GetParameterChangeValueImmediate.
	/// Unlike the non-immediate setter, its setter does not clamp values below -100.
	/// </summary>
	int[,]					arrayParameterChangeValueImmediate;		// 行動可能メンバー									[Member][PARAMETER]// パラメーター変動
	int[,]					arrayParameterChangeTerm;				// 行動可能メンバー（パラメーター変動ターン数）		[Member][PARAMETER]// パラメーター変動
	int[,]					arrayParameterChangeTermImmediate;		// 行動可能メンバー（パラメーター変動ターン数）		[Member][PARAMETER]// パラメーター変動
	/// <summary>
	/// Columns are drop item types; GetDropProbability reads them for the active member.
	/// </summary>
	int[,]					arrayMonsterDropProbability;			// 行動可能メンバー									[Member][0～2]
	int[]					arrayEffectTermBonus;					// 行動可能メンバー（持続ターン数ボーナス）
	bool[]					arrayIsInfighter;						// 行動可能メンバー（格闘家）
	int[]					arrayRequestPointBonusMul;				// 行動可能メンバー（依頼ポイント増加率）
	int[]					arrayRequestPointBonusPlus;				// 行動可能メンバー（依頼ポイント増加加算値）
	int[]					arrayRequestDamageBonusMul;				// 行動可能メンバー（依頼ダメージ増加率）
	int[]					arrayRequestDamageBonusPlus;			// 行動可能メンバー（依頼ダメージ増加加算値）
	/// <summary>
	/// The stat getters add this only in REQUEST and REQUEST2 quests, while Initialize adds slot 1
	/// into max HP in every case.
	/// </summary>
	int[,]					arrayRequestParameterBonus;				// 行動可能メンバー（依頼パラメータ増加値）			[Member][0～9]
	/// <summary>
	/// The stat getters add this in every quest, and Initialize adds slot 1 into max HP.
	/// </summary>
	int[,]					arrayEventParameterBonus;				// 行動可能メンバー（イベントパラメータ増加値）		[Member][0～9]
	/// <summary>
	/// One table per regular slot (0, 1, 2), indexed [COLOR_CHARGE, PARAMETER]. Only the
	/// CHANGEABLE_TOP to CHANGEABLE_END columns are filled, and the stat getters use a slot's table
	/// only while that slot has HP.
	/// </summary>
	int[,]					arrayColorChargeBonus0;					// 行動可能メンバー（カラーチャージボーナス）
	int[,]					arrayColorChargeBonus1;
	int[,]					arrayColorChargeBonus2;
	/// <summary>
	/// The Min and Max pairs change only through SetMoveCardVariableMin/Max, which keep a value at
	/// least as large with a strictly longer term; the terms count down through the Decrease
	/// methods.
	/// </summary>
	int[]					arrayMoveCardVariableMinValue;			// 行動可能メンバー（移動力カード低下数）
	int[]					arrayMoveCardVariableMaxValue;			// 行動可能メンバー（移動力カード増加数）
	int[]					arrayMoveCardVariableMinTerm;			// 行動可能メンバー（移動力カード低下数ターン数）
	int[]					arrayMoveCardVariableMaxTerm;			// 行動可能メンバー（移動力カード増加数ターン数）
	/// <summary>
	/// Clamped to the same cap as arraySkillPoint when set.
	/// </summary>
	int[]					arrayRecoverSkillPointTurnEnd;			// 行動可能メンバー（ターン終了時に回復するSP）
	int[]					reactingCount;							// リアクションの回数
	/// <summary>
	/// Initialize resets it to false and only SetBossQuest sets it; GetAttack reads it to decide
	/// whether BOLDNESS applies.
	/// </summary>
	bool					isBossQuest;							// テキストや見切れ対象がBoss依頼かどうか
	/// <summary>
	/// Raised by AddGatherCount. GetAttack caps it at 249 before using it as a growth-curve index.
	/// </summary>
	int[]					arrayGatherCount;						// 行動可能メンバー（採集回数）
	int[]					arrayEarnCount;							// 行動可能メンバー（道具収得回数）
	int[]					arrayPasserCount;						// 行動可能メンバー（打たれ回数）
	/// <summary>
	/// Decremented by SubAntiBadCount, which stops at zero. The anti-bad stat bonus applies only
	/// while this is above zero.
	/// </summary>
	int[]					arrayAntiBadCount;						// 行動可能メンバー（対悪アンチバフ残り回数）
	/// <summary>
	/// GetAwaked turns this flag into either the member's index or -1.
	/// </summary>
	bool[]					arrayAwaked;							// 行動可能メンバー（目覚め）
	bool[]					arrayAwakeWeapon;						// 行動可能メンバー（目覚め武器）
	/// <summary>
	/// Color kind per member, worked out from equipment, or NONE when Initialize is told color
	/// charge is off.
	/// </summary>
	CGameData.COLOR_CHARGE[]				arrayColorCharge;				// 行動可能メンバーの色相
	/// <summary>
	/// Template effect object, created once per instance. Each of the first three members gets its
	/// own child copy of it.
	/// </summary>
	protected GameObject awakenEffectChild;
	//========================================================
	// 初期化

	public CQuestPlayer()
	{
	}

	/// <summary>
	/// Allocates every per-member table, fills the regular slots from party data, fills the friend
	/// slot with set defaults, computes the color-charge tables, and finally passes the models to
	/// the base class. A second call replaces every table, so counts, buffs and hit points from
	/// before are lost.
	/// </summary>
	public void Initialize(CQuestMap map, int nX, int nZ, bool isColorChargeValid)
	{
		// -1 means no valid member has been found yet; the first valid regular slot in the loop
		// below claims it.
		activeMember									=   -1;
		arrayCharacterID								=   new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayIsMemberValid								=	new bool[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		// Sized NUM so a characteristic enum value can be used directly as the column. The fill
		// loops start at 1, so column 0 stays false.
		arrayHasCharacteristic							=	new bool[(int)CPartyData.MEMBER.NUM_VIRTUAL, ((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.NUM - 1)+1];
		arrayHasCharacteristicPartner					=	new int [(int)CPartyData.MEMBER.NUM_VIRTUAL, ((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.NUM - 1)+1];
		arrayMaxHitPoint								=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayHitPoint									=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arraySkillPoint									=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayAttack										=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayDefense									=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayGather										=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayCriticalProbability						=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arraySPDecreas									=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arraySkillBonus									=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arraySkillBonusAlt								=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arraySkillBonusPartner							=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayCriticalBonus								=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayCriticalBonusPartner						=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayHealingBonus								=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayForteSpecies								=	new bool[(int)CPartyData.MEMBER.NUM_VIRTUAL][];
		arrayDamageAbsorbRate							=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayDamageRecoilRate							=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayNaturalRecoverRate							=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayAttributeAttack							=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CGameData.ATTRIBUTE.NUM];
		arrayAttributeDefense							=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CGameData.ATTRIBUTE.NUM];
		arrayStatusAilmentProbability					=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CGameData.STATUS.NUM];
		arrayStatusAilmentTerm							=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CGameData.STATUS.NUM];
		arrayParameterChangeValue						=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CGameData.PARAMETER.NUM];
		arrayParameterChangeValueImmediate				=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CGameData.PARAMETER.NUM];
		arrayParameterChangeTerm						=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CGameData.PARAMETER.NUM];
		arrayParameterChangeTermImmediate				=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CGameData.PARAMETER.NUM];
		arrayMonsterDropProbability						=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CFixedMonsterData.DROP_ITEM_TYPE.NUM];
		arrayEffectTermBonus							=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayIsInfighter								=	new bool[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayColorChargeBonus0							=	new int[(int)CGameData.COLOR_CHARGE.NUM, (int)CGameData.PARAMETER.CHANGEABLE_END+1];
		arrayColorChargeBonus1							=	new int[(int)CGameData.COLOR_CHARGE.NUM, (int)CGameData.PARAMETER.CHANGEABLE_END+1];
		arrayColorChargeBonus2							=	new int[(int)CGameData.COLOR_CHARGE.NUM, (int)CGameData.PARAMETER.CHANGEABLE_END+1];
		arrayMoveCardVariableMinValue					=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayMoveCardVariableMaxValue					=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayMoveCardVariableMinTerm					=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayMoveCardVariableMaxTerm					=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayRequestPointBonusMul						=   new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayRequestPointBonusPlus						=   new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayRequestDamageBonusMul						=   new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayRequestDamageBonusPlus						=   new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayRequestParameterBonus						=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CGameData.PARAMETER.NUM];
		arrayEventParameterBonus						=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL, (int)CGameData.PARAMETER.NUM];
		// Local array handed to base.Initialize at the end. Slots skipped by the loops leave their
		// entry null.
		CModel[] arrayModel								=	new CModel[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayRecoverSkillPointTurnEnd					=   new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		reactingCount									=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayGatherCount								=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayEarnCount									=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayPasserCount								=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayAntiBadCount								=	new int[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayColorCharge								=   new CGameData.COLOR_CHARGE[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayAwaked										=   new bool[(int)CPartyData.MEMBER.NUM_VIRTUAL];
		arrayAwakeWeapon								=   new bool[(int)CPartyData.MEMBER.NUM_VIRTUAL];

		// 魔力強化パラメータを取得
		int nCharacteristicBoldness 					=   CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LATEST_HUNT_REQUEST_ID).intValue;

		// Walks only the regular slots. The friend slot at index MEMBER.NUM is filled separately
		// after this loop.
		for (int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i)
		{
			int nCharacter 		=   CGameData.GetActivePartyCharacterID((CPartyData.MEMBER)i);
			arrayCharacterID[i]	=	nCharacter;
			if(CGameData.IsCharacterIDValid(nCharacter))
			{
				if(activeMember < 0)
				{
					activeMember	=	i;
				}
				arrayIsMemberValid[i]=true;
			}
			else
			{
				arrayIsMemberValid[i]=false;
				// Skipping leaves every table entry for this slot at zero or false, and no model
				// is created for it.
				continue;
			}
		
			CFixedCharacterData fixedCharacter = CGameData.GetFixedCharacterData(nCharacter);
			if(fixedCharacter == null)
			{
				// Missing character data asserts and skips the rest of this slot's setup.
				Global.Assert(false);
				continue;
			}

			// 各種ステータス初期化
			for (int j = 1; j <= ((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.NUM - 1); ++j)
			{
				arrayHasCharacteristic[i, j]			=	fixedCharacter.HasCharacteristic((CFixedCharacteristicDataManager.CHARACTERISTIC_ID)j);
				// Partner values come from PARTNER_CHARACTRISTIC properties; zero means no partner
				// grants the characteristic.
				CGameData.GetMemberPartnerParamCharactaristic((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.PARTNER_CHARACTRISTIC, j, out arrayHasCharacteristicPartner[i, j]);
			}


			for(int j = 0; j < (int)CGameData.PARAMETER.NUM; j++)
			{
				CGameData.GetEventParameterBonus((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.EVENT_BONUS, j, out arrayEventParameterBonus[i,j]);
				// Event and request bonuses are read for every parameter. Slot 1 feeds max HP just
				// below, and the stat getters add the other slots on each call.
				CGameData.GetMemberPropertyParamIn2Out1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.REQUEST_PARAMETER_BONUS, nCharacteristicBoldness, j, out arrayRequestParameterBonus[i,j]);
			}
			// 依頼パラメーターボーナス	攻撃力だけは２補填関数を使う
			int nRequestPointAttack = 0;
			// The attack slot also considers REQUEST_POINT_ATTACK and keeps the larger value. For
			// example, 8 from the loop above and 12 here leave 12 in slot 2.
			CGameData.GetMemberPropertyParamIn2Out1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.REQUEST_POINT_ATTACK, nCharacteristicBoldness, 2, out nRequestPointAttack);
			arrayRequestParameterBonus[i,2]	=	Mathf.Max(arrayRequestParameterBonus[i,2], nRequestPointAttack);

			// Max HP is the base value plus the slot 1 event and request bonuses, added here
			// whatever the quest type. For example, 100 + 5 + 10 gives 115, and current HP starts
			// at that full value.
			arrayMaxHitPoint[i]						=	CGameData.GetMemberMaxHitPoint((CPartyData.MEMBER)(i)) + arrayEventParameterBonus[i,1] + arrayRequestParameterBonus[i,1];
			arrayHitPoint[i]						=	arrayMaxHitPoint[i];

			// 特性「魔力無限」を持っていたら初期スキルポイントを確率テーブルから決定
			if(arrayHasCharacteristic[i, (int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.MP_LIMIT_BREAK] || arrayHasCharacteristicPartner[i, (int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.MP_LIMIT_BREAK] > 0)
			{
				// One weight per parameter entry from CHARACTERISTIC_ESTI_START_MP1 through MP5
				// inclusive, read in that order.
				int[] nProbability = new int[((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.CHARACTERISTIC_ESTI_START_MP5 - (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.CHARACTERISTIC_ESTI_START_MP1 + 1)];
				for(int j = 0; j < ((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.CHARACTERISTIC_ESTI_START_MP5 - (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.CHARACTERISTIC_ESTI_START_MP1 + 1); j++)
				{
					nProbability[j]	=	CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.CHARACTERISTIC_ESTI_START_MP1 + j).intValue;
				}
				// Starting SP is twice the chosen table index plus one. For example, index 0 gives
				// 2 and index 3 gives (1 + 3) * 2 = 8.
				arraySkillPoint[i]						=   (1 + Global.SelectProbabilityTable(nProbability))*2;
			}
			else
			{
				// Members without MP_LIMIT_BREAK, from themselves or a partner, start with no
				// skill points.
				arraySkillPoint[i]						=	0;
			}
			arrayAttack[i]								=	CGameData.GetMemberAttack((CPartyData.MEMBER)(i));
			arrayDefense[i]								=	CGameData.GetMemberDefense((CPartyData.MEMBER)(i));
			arrayGather[i]								=	CGameData.GetMemberGather((CPartyData.MEMBER)(i));
			// Sink for second outputs that this method throws away.
			int nDummy									=	0;
			arrayCriticalProbability[i]					=   CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.CRITICAL);
			arraySPDecreas[i]							=   CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.DECREAS_SP);
			arraySkillBonus[i]							=   CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_SKILL_POWER);
			arraySkillBonusAlt[i]						=	CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_SKILL_POWER_ALT);
			arraySkillBonusPartner[i]					=	CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_SKILL_POWER_PARTNER);
			arrayCriticalBonus[i]						=	CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.CRITICAL_POWER);
			arrayCriticalBonusPartner[i]				=	CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.CRITICAL_POWER_PARTNER);
			arrayHealingBonus[i]						=	CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_HEALING_POWER);
			// A new array for each member, so one member's species flags never share storage with
			// another's.
			bool[] bForteSpecies						=	new bool[(int)CGameData.SPECIES.NUM];
			CGameData.GetMemberForteSpecies((CPartyData.MEMBER)(i), bForteSpecies);
			arrayForteSpecies[i]						=	bForteSpecies;			
			arrayDamageAbsorbRate[i]					=   CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.ABSORB_DAMAGE);
			arrayDamageRecoilRate[i]					=   CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.DECOIL_DAMAGE);
			arrayNaturalRecoverRate[i]					=   CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.NATURAL_RECOVERY);
			for (int j = 0; j < (int)CFixedMonsterData.DROP_ITEM_TYPE.NUM; ++j)
			{
				arrayMonsterDropProbability[i, j]	=	CGameData.GetMonsterDropProbability((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.DETECT_MONSTER_DROP, j);
			}
			for (int j = 0; j < (int)CGameData.ATTRIBUTE.NUM; ++j)
			{
				// Only the first output of each attribute lookup is kept; the second goes into
				// nDummy.
				CGameData.GetMemberPropertyParam2Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.ATTRIBUTE_ATTACK,  j, out arrayAttributeAttack [i, j], out nDummy);
				CGameData.GetMemberPropertyParam2Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.ATTRIBUTE_DEFENSE, j, out arrayAttributeDefense[i, j], out nDummy);
			}
			for (int j = 0; j < (int)CGameData.STATUS.NUM; ++j)
			{
				// Probability and term come from one lookup, so each status keeps its two tables
				// paired.
				CGameData.GetMemberPropertyParam2Max((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_STATUS, j, out arrayStatusAilmentProbability[i, j], out arrayStatusAilmentTerm[i, j]);
			}
			for (int j = 0; j < (int)CGameData.PARAMETER.NUM; ++j)
			{
				CGameData.GetMemberPropertyParam2Max((CPartyData.MEMBER)i, CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY, j, out arrayParameterChangeValue[i, j], out arrayParameterChangeTerm[i, j]);
			}
			for (int j = 0; j < (int)CGameData.PARAMETER.NUM; ++j)
			{
				CGameData.GetMemberPropertyParam2Max((CPartyData.MEMBER)i, CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY_FIX, j, out arrayParameterChangeValueImmediate[i, j], out arrayParameterChangeTermImmediate[i, j]);
			}
			arrayEffectTermBonus[i]						=   CGameData.GetMemberPropertyParam1Max((CPartyData.MEMBER)i, CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_TURN);
			arrayIsInfighter[i]							=   CGameData.GetMemberPropertyFlag((CPartyData.MEMBER)(i), CFixedPropertyData.PROPERTY_CATEGORY.INFIGHTER);
			int nDummy2 = 0;
			int nDummy3 = 0;
			int nDummy4 = 0;
			// The Mul and Plus parts of the request point and request damage bonuses each come
			// from a single lookup.
			CGameData.GetMemberPropertyParam2Max((CPartyData.MEMBER)i, CFixedPropertyData.PROPERTY_CATEGORY.REQUEST_POINT_BONUS, nCharacteristicBoldness, out arrayRequestPointBonusMul[i], out arrayRequestPointBonusPlus[i]);
			CGameData.GetMemberPropertyParam2Max((CPartyData.MEMBER)i, CFixedPropertyData.PROPERTY_CATEGORY.REQUEST_DAMAGE_BONUS, nCharacteristicBoldness, out arrayRequestDamageBonusMul[i], out arrayRequestDamageBonusPlus[i]);
			// REQUEST_BONUS and REQUEST_POINT_ATTACK are read into temporaries and merged into the
			// Mul values further down.
			CGameData.GetMemberPropertyParam2Max((CPartyData.MEMBER)i, CFixedPropertyData.PROPERTY_CATEGORY.REQUEST_BONUS, nCharacteristicBoldness, out nDummy2, out nDummy3);
			CGameData.GetMemberPropertyParam2Max((CPartyData.MEMBER)i, CFixedPropertyData.PROPERTY_CATEGORY.REQUEST_POINT_ATTACK, nCharacteristicBoldness, out nDummy4, out nDummy);
			arrayMoveCardVariableMinValue[i]			=   0;
			arrayMoveCardVariableMaxValue[i]			=   0;
			arrayMoveCardVariableMinTerm[i]				=   0;
			arrayMoveCardVariableMaxTerm[i]				=   0;

			// Each Mul keeps its largest source. Point mul also considers REQUEST_BONUS's first
			// output and REQUEST_POINT_ATTACK's first output, and damage mul considers
			// REQUEST_BONUS's second output. With own point mul 10, REQUEST_BONUS outputs 15 and
			// 5, and point-attack 12, point mul becomes 15 and damage mul becomes the larger of
			// its own value and 5.
			arrayRequestPointBonusMul[i] 				=   Mathf.Max(arrayRequestPointBonusMul[i],	nDummy2);
			arrayRequestPointBonusMul[i] 				=   Mathf.Max(arrayRequestPointBonusMul[i],	nDummy4);
			arrayRequestDamageBonusMul[i]				=   Mathf.Max(arrayRequestDamageBonusMul[i],	nDummy3);
			// One model per valid regular member. activeMember is set at the first valid slot and
			// is not changed by this loop, so only that member's model starts visible.
			CModel model								=	CSingleton<CModelManager>.Instance.CreateCharacterModel(CGameData.GetActivePartyCharaModelID((CPartyData.MEMBER)i), CGameData.GetActivePartyWeaponModelID((CPartyData.MEMBER)i),false);
			model.model.SetActive(i == activeMember);
			// The effect is created once and found by its clone name; later members, and later
			// Initialize calls, reuse the cached template.
			if(awakenEffectChild == null)
			{
				CSingleton<CEffectManager>.Instance.CreateEffect(EFFECT_ID.STATUS_UP_000, new Vector3(), Quaternion.identity);
				awakenEffectChild = GameObject.Find("eff_status_up_000(Clone)");
			}
			// Deactivating the template makes each copy below start inactive, because an
			// instantiated copy keeps the active state of its source.
			awakenEffectChild.SetActive(false);
			// Only slots 0, 1 and 2 get a copy, each stored in its own field.
			if(i == 0)
			{
				awakenEffect = NGUITools.AddChild(model.model, awakenEffectChild);
			}
			if(i == 1)
			{
				awakenEffect1 = NGUITools.AddChild(model.model, awakenEffectChild);
			}
			if(i == 2)
			{
				awakenEffect2 = NGUITools.AddChild(model.model, awakenEffectChild);
			}
			arrayAwaked[i]								=	false;
			// Weapon awakening comes from party data, while arrayAwaked itself starts false.
			arrayAwakeWeapon[i]							=	CGameData.IsAwakeWeapon((CPartyData.MEMBER)i);
			arrayModel[i]								=	model;

			arrayGatherCount[i]							=	0;
			arrayEarnCount[i]							=	0;
			arrayPasserCount[i]							=	0;
			arrayAntiBadCount[i]						=	0;
			reactingCount[i]							=	0;

			// カラーチャージボーナスの初期化
			if(isColorChargeValid == true)
			{
				// The color kind is worked out from the member's weapon, protector and accessory
				// together.
				arrayColorCharge[i] = CGameData.GetEquipmentKind(CGameData.GetEquipmentItemID((CPartyData.MEMBER)i, CCharacterData.EQUIPMENT.WEAPON    ),
																 CGameData.GetEquipmentItemID((CPartyData.MEMBER)i, CCharacterData.EQUIPMENT.PROTECTOR ),
																 CGameData.GetEquipmentItemID((CPartyData.MEMBER)i, CCharacterData.EQUIPMENT.ACCESSORY));
			}
			else
			{
				arrayColorCharge[i] = CGameData.COLOR_CHARGE.NONE;	// ボーナスなし
			}

		}

		// カラーチャージボーナス（攻撃、防御、採集）
		for (int k = 0; k < (int)CGameData.COLOR_CHARGE.NUM; ++k)
 		{
			// Only the changeable parameter columns are filled for each color; every other column
			// stays zero.
			for (int j = (int)CGameData.PARAMETER.CHANGEABLE_TOP; j < (int)CGameData.PARAMETER.CHANGEABLE_END + 1; ++j)
			{
				// Each regular slot gets its own table, so GetAttack, GetDefense and GetGather can
				// leave out a slot's contribution when that member has no HP.
				CGameData.GetMemberPropertyParam2SumMax((CPartyData.MEMBER)(CPartyData.MEMBER.MEMBER_0), CFixedPropertyData.PROPERTY_CATEGORY.COLOR_CHARGE_BONUS, k, j, out arrayColorChargeBonus0[k, j]);
			}
			for (int j = (int)CGameData.PARAMETER.CHANGEABLE_TOP; j < (int)CGameData.PARAMETER.CHANGEABLE_END + 1; ++j)
			{
				CGameData.GetMemberPropertyParam2SumMax((CPartyData.MEMBER)(CPartyData.MEMBER.MEMBER_1), CFixedPropertyData.PROPERTY_CATEGORY.COLOR_CHARGE_BONUS, k, j, out arrayColorChargeBonus1[k, j]);
			}
			for (int j = (int)CGameData.PARAMETER.CHANGEABLE_TOP; j < (int)CGameData.PARAMETER.CHANGEABLE_END + 1; ++j)
			{
				CGameData.GetMemberPropertyParam2SumMax((CPartyData.MEMBER)(CPartyData.MEMBER.MEMBER_2), CFixedPropertyData.PROPERTY_CATEGORY.COLOR_CHARGE_BONUS, k, j, out arrayColorChargeBonus2[k, j]);
			}
		}

		//個別フレンド
		while(true)
		{
			// The loop body runs at most once; the while only gives break a way out for the
			// invalid-ID and missing-data cases. The friend uses the slot just past the regular
			// members.
			int nIndex = (int)CPartyData.MEMBER.NUM;
			CFriendCharacterData friendCharacter = CGameData.GetFriendCharacterData();
			int nCharacter		=	friendCharacter.GetCharacterID();
			arrayCharacterID[nIndex]=nCharacter;
			if(CGameData.IsCharacterIDValid(nCharacter))
			{
				arrayIsMemberValid[nIndex]=true;
			}
			else
			{
				arrayIsMemberValid[nIndex]=false;
				// Without a valid friend, the slot stays marked invalid with zero defaults and no
				// model.
				break;
			}
						
			CFixedCharacterData fixedCharacter  = CGameData.GetFixedCharacterData(nCharacter);
			if(fixedCharacter == null)
			{
				Global.Assert(false);
				// Missing fixed data leaves the loop; the friend slot keeps default stats.
				break;
			}

			// 各種ステータス初期化
			for(int j = 1; j <= ((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.NUM - 1); ++j)
			{
				arrayHasCharacteristic[nIndex, j] 		= 	fixedCharacter.HasCharacteristic((CFixedCharacteristicDataManager.CHARACTERISTIC_ID)j);
				// The friend never gets partner characteristics.
				arrayHasCharacteristicPartner[nIndex, j]=	0;
			}
			// The friend uses set stats instead of party data: 10 HP, defense and gather of 1, and
			// zero for every bonus below.
			arrayMaxHitPoint[nIndex]					=	10;
			arrayHitPoint[nIndex]						=	arrayMaxHitPoint[nIndex];
			// The friend starts at the higher cap of 20. Clamping setters later cut this to 10
			// unless the friend's own characteristics include MP_LIMIT_BREAK.
			arraySkillPoint[nIndex]						=	(int)MAX_SKILL_POINT_CHARACTERISTIC;
			// LimSub lowers the player rank by one within the 0 to NUM_LEVEL - 1 range, and the
			// result indexes the FRIEND_ATTACK curve; for example, rank 1 reads entry 0.
			int nRankCurveID							=	Global.LimSub((int)CGameData.GetPlayerData().GetRank(), 1, CFixedGrowthCurveData.NUM_LEVEL - 1, 0);
			arrayAttack[nIndex]							=	CGameData.GetFixedGrowthCurveData((int)CFixedGrowthCurveData.ID.FRIEND_ATTACK).arrayExperience[nRankCurveID];
			arrayDefense[nIndex]						=	1;
			arrayGather[nIndex]							=	1;
			arrayCriticalProbability[nIndex]			=   0;
			arraySPDecreas[nIndex]						=   0;
			arraySkillBonus[nIndex]						=   0;
			arraySkillBonusAlt[nIndex]					=	0;
			arraySkillBonusPartner[nIndex]				=   0;
			arrayCriticalBonus[nIndex]					=   0;
			arrayCriticalBonusPartner[nIndex]			=   0;
			arrayHealingBonus[nIndex]					=   0;
			// An all-false species array, so IsForteSpecies is false for the friend.
			bool[] bForteSpecies						=	new bool[(int)CGameData.SPECIES.NUM];
			arrayForteSpecies[nIndex]					=	bForteSpecies;			
			arrayDamageAbsorbRate[nIndex]				=   0;
			arrayDamageRecoilRate[nIndex]				=   0;
			arrayNaturalRecoverRate[nIndex]				=   0;
			for(int j = 0; j < (int)CFixedMonsterData.DROP_ITEM_TYPE.NUM; ++j)
			{
				arrayMonsterDropProbability[nIndex, j]	=	0;
			}
			for(int j = 0; j < (int)CGameData.ATTRIBUTE.NUM; ++j)
			{
				arrayAttributeAttack [nIndex, j] 		= 	0;
				arrayAttributeDefense[nIndex, j] 		= 	0;
			}
			for(int j = 0; j < (int)CGameData.STATUS.NUM; ++j)
			{
				arrayStatusAilmentProbability[nIndex, j]= 	0;
				arrayStatusAilmentTerm[nIndex, j]		= 	0;
			}
			for(int j = 0; j < (int)CGameData.PARAMETER.NUM; ++j)
			{
				arrayParameterChangeValue[nIndex, j]			=	0;
				arrayParameterChangeValueImmediate[nIndex, j]	=	0;
				arrayParameterChangeTerm[nIndex, j]				=	0;
				arrayParameterChangeTermImmediate[nIndex, j]	=	0;
				arrayRequestParameterBonus[nIndex, j]			=	0;
			}
			arrayRequestPointBonusMul[nIndex]			=   0;
			arrayRequestPointBonusPlus[nIndex]			=   0;
			arrayRequestDamageBonusMul[nIndex]			=   0;
			arrayRequestDamageBonusPlus[nIndex]			=   0;
			arrayEffectTermBonus[nIndex]				=   0;
			arrayIsInfighter[nIndex]					=   false;
			arrayMoveCardVariableMinValue[nIndex]		=   0;
			arrayMoveCardVariableMaxValue[nIndex]		=   0;
			arrayMoveCardVariableMinTerm[nIndex]		=   0;
			arrayMoveCardVariableMaxTerm[nIndex]		=   0;
			// The friend's model IDs are fetched through the same party accessors, using the
			// friend index.
			CModel model								=	CSingleton<CModelManager>.Instance.CreateCharacterModel(CGameData.GetActivePartyCharaModelID((CPartyData.MEMBER)nIndex), CGameData.GetActivePartyWeaponModelID((CPartyData.MEMBER)nIndex), false);
			// Here activeMember is either -1 or a regular slot, so the friend's model starts
			// hidden.
			model.model.SetActive(nIndex == activeMember);
			arrayModel[nIndex]							=	model;

			arrayGatherCount[nIndex]					=	0;
			arrayEarnCount[nIndex]						=	0;
			arrayPasserCount[nIndex]					=	0;
			arrayAntiBadCount[nIndex]					=	0;
			reactingCount[nIndex]						=	0;
			arrayAwaked[nIndex]							=	false;
			// The friend never has an awakened weapon.
			arrayAwakeWeapon[nIndex]					=	false;

			// カラーチャージボーナスの初期化
			if(isColorChargeValid == true)
			{
				arrayColorCharge[nIndex] = CGameData.GetEquipmentKind(CGameData.GetEquipmentItemID((CPartyData.MEMBER)nIndex, CCharacterData.EQUIPMENT.WEAPON    ),
																	  CGameData.GetEquipmentItemID((CPartyData.MEMBER)nIndex, CCharacterData.EQUIPMENT.PROTECTOR ),
																	  CGameData.GetEquipmentItemID((CPartyData.MEMBER)nIndex, CCharacterData.EQUIPMENT.ACCESSORY));
			}
			else
			{
				arrayColorCharge[nIndex] = CGameData.COLOR_CHARGE.NONE;	// ボーナスなし
			}
			break;
		}

		// The base class receives the models, the start cell and a downward facing. isBossQuest is
		// cleared after that call, so a flag from an earlier quest does not carry over.
		base.Initialize( CQuestCreature.TYPE.PLAYER, 0, map, nX, nZ, DIRECTION.DIRECTION_DOWN, arrayModel, true, false, isColorChargeValid, 0 );
		isBossQuest	= false;
	}

	/// <summary>
	/// Convenience overload; location.y becomes the Z coordinate.
	/// </summary>
	public void Initialize(CQuestMap map, SVectorI2 location, bool isColorChargeValid)
	{
		Initialize( map, location.x, location.y, isColorChargeValid );
	}

	//========================================================
	// アクセス
		
	public int	GetActiveMember()								{	return activeMember;							}
	/// <summary>
	/// Asserts and ignores indexes outside the virtual member range. Otherwise it updates
	/// activeMember first, then calls the base SetActive with it.
	/// </summary>
	public void	SetActiveMember(int member)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)member) == false)
		{
			Global.Assert(false);
			return;
		}

		activeMember		=	member;
		SetActive( activeMember );
	}

	// 出撃メンバーの中から順番に生存者を返す、changeは生存者が『見つかる』たびにactiveMemberを切り替える、生存者がいなければ-1
	public int GetNextActiveMember(bool change)
	{
		// The search starts at the current member, so a living active member comes back unchanged;
		// after that, slots are tried cyclically. For example, with three regular slots and
		// activeMember 2, the order is 2, 0, 1.
		int nMember		=	activeMember;
		for (int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i)
		{
			if( CGameData.IsCharacterIDValid(arrayCharacterID[nMember])==true && arrayHitPoint[nMember]>0)
			{
				// With change set, SetActiveMember runs even when the member found is already
				// active.
				if(change)	SetActiveMember(nMember);
				return nMember;
			}

			++nMember;
			nMember	%=	(int)CPartyData.MEMBER.NUM;
		}
		return -1;
	}

	public int GetCharacterID(int memberIndex)
	{
		// Asserts and returns 0 for indexes outside the virtual range; an empty slot returns
		// whatever ID is stored.
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return 0;
		}

		return arrayCharacterID[memberIndex];
	}

	public override int GetCharacterID()
	{
		return arrayCharacterID[activeMember];
	}

	/// <summary>
	/// Searches only the regular slots, so the friend's ID gives -1; if an ID appears more than
	/// once, the lowest slot wins.
	/// </summary>
	public int GetCharacterMemberIndex(int characterID)
	{
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			if(arrayCharacterID[i]==characterID)	return i;
		}
		return -1;
	}

	// 保持特性
	public bool				HasCharacteristic(int memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return false;
		}

		return arrayHasCharacteristic[memberIndex, (int)characteristicID];
	}
	public bool				HasCharacteristic(CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		return HasCharacteristic(activeMember, characteristicID);
	}

	// 保持特性（パートナーから）
	public bool				HasCharacteristicPartner(int memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return false;
		}

		// Any positive partner value counts; zero or below means absent.
		return arrayHasCharacteristicPartner[memberIndex, (int)characteristicID] > 0;
	}
	public bool				HasCharacteristicPartner(CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		return HasCharacteristicPartner(activeMember, characteristicID);
	}

	// 保持特性（パートナーから効果値を取得）
	public int				PropertyCharacteristicPartner(int memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return 0;
		}

		return arrayHasCharacteristicPartner[memberIndex, (int)characteristicID];
	}
	public int				PropertyCharacteristicPartner(CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		return PropertyCharacteristicPartner(activeMember, characteristicID);
	}

	// 保持特性
	public bool				HasCharacteristicMPLimitBreak(int memberIndex)
	{
		// Every skill point clamp uses this test to choose between the two caps.
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return false;
		}

		if(	HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.MP_LIMIT_BREAK)      ||
			HasCharacteristicPartner(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.MP_LIMIT_BREAK)	)
		{
			return true;
		}

		return false;
	}

	// 保持特性
	public bool				HasCharacteristicToUseItem(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return false;
		}

		// アイテムマスターエリアフラグがONならば特性を有していなくても使用可
		CFixedAreaData fixedArea = CGameData.GetFixedAreaData(CGameData.GetActiveAreaID());
		// Global.Assert is used as a guard: a missing area asserts and falls through to the
		// characteristic check. The area flag lets any member use items.
		if(Global.Assert(fixedArea != null) && fixedArea.IsItemMaster())	return true;

		if(	arrayHasCharacteristic[memberIndex, (int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ITEM_MASTER] 			||
			arrayHasCharacteristicPartner[memberIndex, (int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ITEM_MASTER] > 0)
		{
			return true;
		}

		return false;
	}
	public bool				HasCharacteristicToUseItem()
	{
		return HasCharacteristicToUseItem(activeMember);
	}

	// アイテム強化が可能かどうか
	public bool				IsAbleToImproveItem()
	{
		// The area flags decide as soon as the first living valid member is reached.
		// DuplicatePowerItemOn forces true and DuplicatePowerItemOff forces false, so IMPROVE_ITEM
		// matters only when neither is set. With no living regular member the result is false,
		// whatever the area flags.
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			if(CGameData.IsCharacterIDValid(GetCharacterID(i))==false)																		continue;
			if(GetHitPoint(i) <= 0)																											continue;

			// フィールドスキル黄金の腕がONならば特性を有していなくても使用可
			CFixedAreaData fixedArea = CGameData.GetFixedAreaData(CGameData.GetActiveAreaID());
			if(Global.Assert(fixedArea != null))
			{
				if(fixedArea.IsDuplicatePowerItemOn()) return true;
				if(fixedArea.IsDuplicatePowerItemOff()) return false;
			}
			
			if(HasCharacteristic(i, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.IMPROVE_ITEM)==false)									continue;
			else																															return true;
		}
		return false;
	}
	// 保持特性
	public bool SetCharacteristic(int memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		// Changes only the member's own table. Setting a characteristic the member already has
		// asserts and returns false.
		if(HasCharacteristic(memberIndex, characteristicID) == true)
		{
			Global.Assert(false);
			return false;
		}

		arrayHasCharacteristic[memberIndex, (int)characteristicID]	=	true;
		return true;
	}
	public bool SetCharacteristic(CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		return SetCharacteristic(activeMember, characteristicID);
	}

	// 保持特性
	public bool ClearCharacteristic(int memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		// Clearing a characteristic the member does not have asserts and returns false. Partner
		// values are never touched.
		if(HasCharacteristic(memberIndex, characteristicID) == true)
		{
			arrayHasCharacteristic[memberIndex, (int)characteristicID]	=	false;
			return true;
		}

		Global.Assert(false);
		return false;
	}
	public bool ClearCharacteristic(CFixedCharacteristicDataManager.CHARACTERISTIC_ID characteristicID)
	{
		return ClearCharacteristic(activeMember, characteristicID);
	}
	// リアクション回数を取得
	public override int GetReactingCount()
	{
		return reactingCount[activeMember];
	}
	// リアクション回数を取得
	public int GetReactingCountCharactor(int memberIndex)
	{
		// memberIndex is not range-checked.
		return reactingCount[memberIndex];
	}

	// リアクション回数のセット
	public void SetReactingCharactor(CGameData.REACTING reactID, int reactingCount)
	{
		// reactID is only validated; the count is stored for the active member whichever reaction
		// it was.
		if(CGameData.IsReactingValid(reactID) == false)
		{
			Global.Assert(false);
			return;
		}
		this.reactingCount[activeMember]	= reactingCount;
	}
	// リアクション回数のセット
	public void SetReactingCharactorOther(CGameData.REACTING reactID, int reactingCount, int memberIndex)
	{
		if(CGameData.IsReactingValid(reactID) == false)
		{
			Global.Assert(false);
			return;
		}
		// memberIndex is used without a range check.
		this.reactingCount[memberIndex]	= reactingCount;
	}

	// リアクション回数のクリア
	public void ClearReactingCharactor()
	{
		reactingCount[activeMember]			=	0;
	}

	// 最大ヒットポイント
	public override int GetMaxHitPoint()
	{
		return arrayMaxHitPoint[activeMember];
	}
	public int GetMaxHitPoint(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return 0;
		}
		
		// Empty slots report 0 whatever is stored, so to callers they look like members with no
		// HP.
		if(CGameData.IsCharacterIDValid(arrayCharacterID[memberIndex]) == false)
		{
			return 0;
		}
		
		return arrayMaxHitPoint[memberIndex];
	}
	public int GetDifferenceMaxHitPoint(int memberIndex)
	{
		// Returns only the event part of the HP bonus, the same slot 1 value that Initialize added
		// into max HP.
		return arrayEventParameterBonus[memberIndex,1];
	}
	// ヒットポイント
	public override int GetHitPoint()
	{
		return arrayHitPoint[activeMember];
	}
	public int GetHitPoint(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return 0;
		}

		if(CGameData.IsCharacterIDValid(arrayCharacterID[memberIndex]) == false)
		{
			return 0;
		}
		return arrayHitPoint[memberIndex];
	}
	public override int SetHitPoint(int value)
	{
		// Clamped to 0..max; for example, 150 against a max of 115 stores and returns 115.
		value								=	Global.Range(value, 0, arrayMaxHitPoint[activeMember]);
		arrayHitPoint[activeMember]			=	value;
		return value;
	}
	public int SetHitPoint(int memberIndex, int value)
	{
		value								=	Global.Range(value, 0, arrayMaxHitPoint[memberIndex]);
		arrayHitPoint[memberIndex]			=	value;
		return value;
	}
	public override void AddHitPoint(int addValue)
	{
		// A member at 0 HP cannot be healed here; Resurrect is the way back. This version also
		// does nothing when activeMember fails IsMemberIndexValid.
		if(arrayHitPoint[activeMember] <= 0)	return;

		if(CPartyData.IsMemberIndexValid((CPartyData.MEMBER)activeMember) == false)	return;

		// LimAdd keeps HP within 0 and the max; for example, 100 + 30 with a max of 115 stores
		// 115.
		Global.LimAdd(ref arrayHitPoint[activeMember], addValue, arrayMaxHitPoint[activeMember], 0);
	}
	public void AddHitPoint(int memberIndex, int addValue)
	{
		// Indexes outside the virtual range assert. Indexes inside it that fail IsMemberIndexValid
		// return without a warning.
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)	
		{
			Global.Assert(false);
			return;
		}

		if(CPartyData.IsMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)	return;
		if(arrayHitPoint[memberIndex] <= 0)	return;

		Global.LimAdd(ref arrayHitPoint[memberIndex], addValue, arrayMaxHitPoint[memberIndex], 0);
	}
	
	
	/// <summary>
	/// Skips empty and dead regular slots; the friend slot is not touched.
	/// </summary>
	public void AddHitPointAll(int addValue)
	{
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			if(CGameData.IsCharacterIDValid(arrayCharacterID[i])==false)	continue;
			if(arrayHitPoint[i] <= 0)	continue;

			Global.LimAdd(ref arrayHitPoint[i], addValue, arrayMaxHitPoint[i], 0);
		}
	}


	public override void SubHitPoint(int subValue)
	{
		// Damage to a dead active member is ignored. LimSub stops HP at 0, so 20 - 50 stores 0.
		if(arrayHitPoint[activeMember] <= 0)	return;
		if(CPartyData.IsMemberIndexValid((CPartyData.MEMBER)activeMember) == false)	return;

		Global.LimSub(ref arrayHitPoint[activeMember], subValue, arrayMaxHitPoint[activeMember], 0);
	}
	public void SubHitPoint(int memberIndex, int subValue)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false) 
		{
			Global.Assert(false);
			return;
		}

		if(CPartyData.IsMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)	return;

		// Unlike the active-member version, this one does not skip dead members, but LimSub still
		// stops at 0.
		Global.LimSub(ref arrayHitPoint[memberIndex], subValue, arrayMaxHitPoint[memberIndex], 0);
	}

	public void SubHitPointAll(int subValue)
	{
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			if(CGameData.IsCharacterIDValid(arrayCharacterID[i])==false)	continue;
			if(arrayHitPoint[i] <= 0)	continue;

			Global.LimSub(ref arrayHitPoint[i], subValue, arrayMaxHitPoint[i], 0);
		}
	}

	// ヒットポイントの現在値と最大値の比率
	public float GetHPRate()
	{
		// A max of 0 or below would divide by zero, so it asserts and returns 0. Otherwise, for
		// example, 30 of 40 gives 0.75.
		if(arrayMaxHitPoint[activeMember] <= 0)
		{
			Global.Assert(false);
			return 0.0f;
		}
		return ((float)(arrayHitPoint[activeMember])) / ((float)(arrayMaxHitPoint[activeMember]));
	}

	public float GetHPRate(int memberIndex)
	{
		if(arrayMaxHitPoint[memberIndex] <= 0)
		{
			Global.Assert(false);
			return 0.0f;
		}
		return ((float)(arrayHitPoint[memberIndex])) / ((float)(arrayMaxHitPoint[memberIndex]));
	}

	public void Resurrect()
	{
		// Restores full HP to the active member without any validity check.
		arrayHitPoint[activeMember]		=	arrayMaxHitPoint[activeMember];
	}
	public void Resurrect(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false) 
		{
			Global.Assert(false);
			return;
		}

		if(CPartyData.IsMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)	return;
		arrayHitPoint[memberIndex]		=	arrayMaxHitPoint[memberIndex];
	}

	public void ResurrectAll()
	{
		// Restores every valid regular slot, alive or dead; the friend slot is skipped.
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			if(CGameData.IsCharacterIDValid(arrayCharacterID[i])==false)	continue;

			arrayHitPoint[i]	=	arrayMaxHitPoint[i];
		}
	}

	// スキルポイント
	public int GetSkillPoint()
	{
		return arraySkillPoint[activeMember];
	}
	public int GetSkillPoint(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return 0;
		}

		return arraySkillPoint[memberIndex];
	}
	public void SetSkillPoint(int value)
	{
		// The cap is 20 with MP_LIMIT_BREAK and 10 otherwise; for example, setting 15 stores 15 or
		// 10 respectively.
		arraySkillPoint[activeMember]	=   Global.Range(value, 0, HasCharacteristicMPLimitBreak(activeMember) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT);
	}
	public void SetSkillPoint(int memberIndex, int value)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return;
		}
													
		arraySkillPoint[memberIndex]	=   Global.Range(value, 0, HasCharacteristicMPLimitBreak(memberIndex) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT);
	}
	public void SetSkillPointAll(int value)
	{
		// Only valid regular slots are set, each against its own cap.
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			if(CGameData.IsCharacterIDValid(arrayCharacterID[i])==false)	continue;

			arraySkillPoint[i]	=	Global.Range(value, 0, HasCharacteristicMPLimitBreak(i) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT);
		}
	}

	public void AddSkillPoint(int addValue)
	{
		// LimAdd keeps the result between 0 and the member's cap; 8 + 5 without MP_LIMIT_BREAK
		// stores 10.
		Global.LimAdd(ref arraySkillPoint[activeMember], addValue, HasCharacteristicMPLimitBreak(activeMember) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT, 0);
	}
	public void AddSkillPoint(int memberIndex, int addValue)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return;
		}

		if(CPartyData.IsMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)	return;
		Global.LimAdd(ref arraySkillPoint[memberIndex], addValue, HasCharacteristicMPLimitBreak(memberIndex) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT, 0);
	}
	public void AddSkillPointAll(int addValue)
	{
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			if(CGameData.IsCharacterIDValid(arrayCharacterID[i])==false)	continue;
			
			Global.LimAdd(ref arraySkillPoint[i], addValue, HasCharacteristicMPLimitBreak(i) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT, 0);
		}
	}

	public void SubSkillPoint(int subValue)
	{
		// LimSub stops at 0, so spending more SP than the member holds leaves 0 instead of a
		// negative value.
		Global.LimSub(ref arraySkillPoint[activeMember], subValue, HasCharacteristicMPLimitBreak(activeMember) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT, 0);
	}
	public void SubSkillPoint(int memberIndex, int subValue)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return;
		}

		if(CPartyData.IsMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)	return;
		Global.LimSub(ref arraySkillPoint[memberIndex], subValue, HasCharacteristicMPLimitBreak(memberIndex) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT, 0);
	}
	
	public void SubSkillPointAll(int subValue)
	{
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			if(CGameData.IsCharacterIDValid(arrayCharacterID[i])==false)	continue;
			
			Global.LimSub(ref arraySkillPoint[i], subValue, HasCharacteristicMPLimitBreak(i) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT, 0);
		}
	}

	public void SetRecoverSkillPointTurnEnd(int memberIndex, int value)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return;
		}

		if(CPartyData.IsMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)	return;
		
		// Uses the same cap as skill points, so a turn-end recovery value never exceeds what the
		// member can hold.
		arrayRecoverSkillPointTurnEnd[memberIndex]	=   Global.Range(value, 0, HasCharacteristicMPLimitBreak(memberIndex) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT);
	}
	public void SetRecoverSkillPointTurnEndAll(int value)
	{
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			if(CGameData.IsCharacterIDValid(arrayCharacterID[i])==false)	continue;

			arrayRecoverSkillPointTurnEnd[i]	=	Global.Range(value, 0, HasCharacteristicMPLimitBreak(i) ? MAX_SKILL_POINT_CHARACTERISTIC : MAX_SKILL_POINT);
		}
	}
	public int GetRecoverSkillPointTurnEnd(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Assert(false);
			return 0;
		}

		return arrayRecoverSkillPointTurnEnd[memberIndex];
	}

	public bool IsPretentious(int memberIndex)
	{
		// True only when the member has PRETENTIOUSNESS and some other valid regular member, other
		// than character ID 1, is not male. Members are scanned in slot order, and the first
		// non-male decides.
		if(HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.PRETENTIOUSNESS)==false)				return false;
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			int nCharacter	=	arrayCharacterID[i];
			if(CGameData.IsCharacterIDValid(nCharacter)==false)	continue;
			if(i == memberIndex)	continue;
			if(nCharacter == 1)	continue;
			
			CFixedCharacterData character = CGameData.GetFixedCharacterData(nCharacter);
			if(character == null)
			{
				Global.Assert(false);
				continue;
			}

			// Male members are passed over; members with missing character data assert and are
			// passed over too.
			if(character.male)	continue;
			else				return true;
		}
		return false;
	}

	// 攻撃力
	public int GetAttack(int memberIndex)
	{
		// Three accumulators feed the result. nRateVale collects rates that Global.GetPercentage
		// turns into an amount, the two parameter differences carry timed buffs, and nPlusValue
		// collects flat additions. Everything is recomputed from current HP, counts and map
		// position on each call.
		int nRateVale			=	0;
		int nParmeterDiff		=	GetParameterDifference(CGameData.PARAMETER.CHANGEABLE_TOP);
		int nParmeterDiffI		=	GetParameterDifferenceImmediate(CGameData.PARAMETER.CHANGEABLE_TOP);
		int nPlusValue			=	0;

		// KKDだったら瀕死状態なら攻撃力UP
		if(HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.KKD) || HasCharacteristicPartner(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.KKD))
		{
			CFixedCharacteristicData characteristicData	=	CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.KKD);
			// Integer form of HP <= max * p0 / 100. For example, if parameter 0 were 25 and max HP
			// 120, the bonus would apply at 30 HP or less.
			if(GetHitPoint(memberIndex) * 100<= GetMaxHitPoint(memberIndex) * characteristicData.arrayParameter[0])
			{
				nRateVale	+=	characteristicData.arrayParameter[1];
			}
		}

		// 度胸だったら、ボスには攻撃力UP
		if(isBossQuest)
		{
			// Applies only after SetBossQuest has been called since the last Initialize.
			if(HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.BOLDNESS) || HasCharacteristicPartner(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.BOLDNESS))
			{
				nRateVale	+=	CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.BOLDNESS).arrayParameter[0];
			}
		}

		// 見得を切る
		if(IsPretentious(memberIndex))
		{
			// Adds parameter 0 of the PRETENTIOUSNESS data as a rate; GetDefense and GetGather add
			// the same rate.
			CFixedCharacteristicData characteristicData	=	CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.PRETENTIOUSNESS);
			nRateVale	+=	characteristicData.arrayParameter[0];
		}

		// 採集して強くなる
		if(HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.GATHER_AND_STRENGTHEN))
		{
			// The count is capped at 249 before indexing the curve, so 300 gathers read the same
			// entry as 249.
			int num	=	Mathf.Min(249, arrayGatherCount[memberIndex]);
			nRateVale				+=	CGameData.GetFixedGrowthCurveData((int)CFixedGrowthCurveData.ID.GATHER_AND_STRENGTHEN).arrayExperience[num];
		}
		// 道具手に入れると強くなる
		if(HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.EARN_AND_STRENGTHEN))
		{
			int num	=	Mathf.Min(249, arrayEarnCount[memberIndex]);
			// Uses the same 249 cap; attack, defense and gather each read their own
			// EARN_AND_STRENGTHEN curve.
			nRateVale				+=	CGameData.GetFixedGrowthCurveData((int)CFixedGrowthCurveData.ID.EARN_AND_STRENGTHEN_ATTACK).arrayExperience[num];
		}

		// 対悪アンチバフ
		bool bAntiBadX											=	HasCharacteristic(CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT_ANOTHER) || HasCharacteristicPartner(CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT_ANOTHER);
		// The ANOTHER variant is looked up on the active member rather than memberIndex, and when
		// present its data is used in place of the regular variant's. The bonus needs a positive
		// anti-bad count and a true arraySingleParameter cell at the row given by parameter 0,
		// column 0 here. In this method the bonus is added flat to nPlusValue, whereas GetDefense
		// and GetGather add it to the rate.
		if(HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT) || HasCharacteristicPartner(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT) || bAntiBadX)
		{
			if(arrayAntiBadCount[memberIndex]>0)
			{
				CFixedCharacteristicData characteristicData	=	bAntiBadX ? CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT_ANOTHER) : CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT);
				if(arraySingleParameter[characteristicData.arrayParameter[0],0])
				{
					nPlusValue	+=	characteristicData.arrayParameter[1];
				}
			}
		}

		// 目覚めて攻撃力アップ
		if(GetAwaked(memberIndex) >= 0 && GetAwakeWeapon(memberIndex))
		{
			// GetAwaked returns the index or -1, so >= 0 means awakened; together with an awakened
			// weapon, a flat amount from parameter data is added.
			CFixedParameterData fixedParam =	CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.AWAKEWEAPON_ATTACK);
			nPlusValue					   +=	fixedParam.intValue;
		}

		// The color kind comes from this member's character. Each living regular slot then adds
		// its own table entry for that kind, and a dead or empty slot adds nothing because
		// GetHitPoint returns 0 for it.
		CGameData.COLOR_CHARGE kind 						=	CGameData.GetEquipmentKind(CGameData.GetActivePartyCharacterID((CPartyData.MEMBER)(memberIndex)));
		for (int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i)
		{
			if(GetHitPoint(i) > 0 && i == (int)CPartyData.MEMBER.MEMBER_0)
			{
				nPlusValue		=   nPlusValue + arrayColorChargeBonus0[(int)kind, (int)CGameData.PARAMETER.ATTACK];
			}
			if(GetHitPoint(i) > 0 && i == (int)CPartyData.MEMBER.MEMBER_1)
			{
				nPlusValue		=   nPlusValue + arrayColorChargeBonus1[(int)kind, (int)CGameData.PARAMETER.ATTACK];
			}
			if(GetHitPoint(i) > 0 && i == (int)CPartyData.MEMBER.MEMBER_2)
			{
				nPlusValue		=   nPlusValue + arrayColorChargeBonus2[(int)kind, (int)CGameData.PARAMETER.ATTACK];
			}
		}

		// 地形効果
		CFixedPanelData fixedPanel 	= 	
			CGameData.GetFixedPanelData((ushort)map.GetMapPartType(location) );
		// A missing panel asserts and skips the terrain term completely.
		if( Global.Assert( fixedPanel != null ) )
		{
			int nInfluenceID			=	((CFixedPanelData)fixedPanel).influenceID;
			if( CGameData.IsInfluenceIDValid( nInfluenceID ) )
			{
				CFixedInfluenceData fixedInfluence 	= CGameData.GetFixedInfluenceData( nInfluenceID );
				if( Global.Assert( fixedInfluence != null ) &&
					fixedInfluence.category == CFixedInfluenceData.CATEGORY.TERRAIN_EFFECT )
				{
					// Only terrain influences whose arrayPower[0] is 2 add arrayPower[1] to the
					// rate here; GetDefense checks 3 instead.
					if( fixedInfluence.arrayPower[0] == 2 )
					{
						nRateVale			+=	fixedInfluence.arrayPower[1];
					}
				}
			}
		}

		// ボーナス適用前の攻撃力を取得
		int nAttack	=	arrayAttack[memberIndex];
		// Request bonuses count only in quests whose clear condition is REQUEST or REQUEST2; the
		// event bonus below is added in every quest.
		int nQuestID = CGameData.GetActiveQuestID();
		CFixedQuestData fixedQuest 	= CGameData.GetFixedQuestData( nQuestID );
		if( fixedQuest.condition == CFixedQuestData.CLEAR_CONDITION.REQUEST ||
			fixedQuest.condition == CFixedQuestData.CLEAR_CONDITION.REQUEST2)
		{
			nPlusValue	+=	arrayRequestParameterBonus[memberIndex,(int)CGameData.PARAMETER.ATTACK];
		}
		nPlusValue		+=	arrayEventParameterBonus[memberIndex, (int)CGameData.PARAMETER.ATTACK];

		// 差分が無ければボーナス前のステ
		if(nRateVale == 0 && nParmeterDiff == 0 && nParmeterDiffI == 0 && nPlusValue==0)	return nAttack;

		// 現在のレートと決められた補正値を加算し、パーセンテージを計算
		int nRate	=	Global.GetPercentage(nAttack, nRateVale);

		// 加・減を厳しいほうに(カラーチャージ、スキル、アイテムの効果は被らない)
		if(nParmeterDiff<=0 && nParmeterDiffI<=0)
		{
			// When both buffs are zero or negative, the harsher one wins (Min); otherwise the
			// larger one wins (Max). The immediate difference is compared as a flat amount, while
			// the other goes through GetPercentage against the base stat.
			nRate	+=	Mathf.Min(Global.GetPercentage(nAttack, nParmeterDiff), nParmeterDiffI);
		}
		else
		{
			nRate	+=	Mathf.Max(Global.GetPercentage(nAttack, nParmeterDiff), nParmeterDiffI);
		}

		// Flat additions from color charge, anti-bad, awakening, request and event come after the
		// percentage parts.
		nRate	+=	nPlusValue;
		// When some term was non-zero but the total nets to 0, the stat still moves by one: up
		// when nParmeterDiff is 0 or more, down otherwise. For example, base 10 becomes 11, or 9
		// under a debuff.
		if(nRate == 0)	nRate = nParmeterDiff>=0 ? 1 : -1;

		// The sum is then floored at 0, so base 5 with a total of -8 returns 0.
		nAttack	+=	nRate;

		// ０以下なら０に
		return Mathf.Max(nAttack, 0);
	}

	public override int GetAttack(bool isNight)
	{
		// isNight is ignored; the active member's value is returned.
		return GetAttack(activeMember);
	}

	public int GetOriginalAttack(int memberIndex)
	{
		// Base value with no bonus applied, as stored by Initialize.
		return arrayAttack[memberIndex];
	}

	// 防御力
	public int GetDefense(int memberIndex)
	{
		// Same steps as GetAttack, but without the KKD, BOLDNESS, gather-count and awakened-weapon
		// terms. Anti-bad adds to the rate here, and terrain matches arrayPower[0] of 3.
		int nRateVale			=	0;
		int nParmeterDiff		=	GetParameterDifference	(CGameData.PARAMETER.DEFENSE);
		int nParmeterDiffI		=	GetParameterDifferenceImmediate	(CGameData.PARAMETER.DEFENSE);
		int nPlusValue			=	0;

		// 見得を切る
		if(IsPretentious(memberIndex))
		{
			CFixedCharacteristicData characteristicData	=	CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.PRETENTIOUSNESS);
			nRateVale	+=	characteristicData.arrayParameter[0];
		}

		// 道具手に入れると強くなる
		if(HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.EARN_AND_STRENGTHEN))
		{
			int num	=	Mathf.Min(249, arrayEarnCount[memberIndex]);
			nRateVale				+=	CGameData.GetFixedGrowthCurveData((int)CFixedGrowthCurveData.ID.EARN_AND_STRENGTHEN_DEFENCE).arrayExperience[num];
		}

		// 対悪アンチバフ
		bool bAntiBadX											=	HasCharacteristic(CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT_ANOTHER) || HasCharacteristicPartner(CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT_ANOTHER);
		if(HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT) || HasCharacteristicPartner(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT) || bAntiBadX)
		{
			if(arrayAntiBadCount[memberIndex]>0)
			{
				CFixedCharacteristicData characteristicData	=	bAntiBadX ? CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT_ANOTHER) : CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT);
				// Column 1 of arraySingleParameter gates the defense bonus.
				if(arraySingleParameter[characteristicData.arrayParameter[0],1])
				{
					nRateVale	+=	characteristicData.arrayParameter[1];
				}
			}
		}

		CGameData.COLOR_CHARGE kind 						=	CGameData.GetEquipmentKind(CGameData.GetActivePartyCharacterID((CPartyData.MEMBER)(memberIndex)));
		for (int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i)
		{
			if(GetHitPoint(i) > 0 && i == (int)CPartyData.MEMBER.MEMBER_0)
			{
				nPlusValue		=   nPlusValue + arrayColorChargeBonus0[(int)kind, (int)CGameData.PARAMETER.DEFENSE];
			}
			if(GetHitPoint(i) > 0 && i == (int)CPartyData.MEMBER.MEMBER_1)
			{
				nPlusValue		=   nPlusValue + arrayColorChargeBonus1[(int)kind, (int)CGameData.PARAMETER.DEFENSE];
			}
			if(GetHitPoint(i) > 0 && i == (int)CPartyData.MEMBER.MEMBER_2)
			{
				nPlusValue		=   nPlusValue + arrayColorChargeBonus2[(int)kind, (int)CGameData.PARAMETER.DEFENSE];
			}
		}

		// 地形効果
		CFixedPanelData fixedPanel 	= 	
			CGameData.GetFixedPanelData((ushort)map.GetMapPartType(location) );
		if( Global.Assert( fixedPanel != null ) )
		{
			int nInfluenceID			=	((CFixedPanelData)fixedPanel).influenceID;
			if( CGameData.IsInfluenceIDValid( nInfluenceID ) )
			{
				CFixedInfluenceData fixedInfluence 	= CGameData.GetFixedInfluenceData( nInfluenceID );
				if( Global.Assert( fixedInfluence != null ) &&
					fixedInfluence.category == CFixedInfluenceData.CATEGORY.TERRAIN_EFFECT )
				{
					if( fixedInfluence.arrayPower[0] == 3 )
					{
						nRateVale			+=	fixedInfluence.arrayPower[1];
					}
				}
			}
		}

		// ボーナス適用前の防御力を取得
		int nDefense	=	arrayDefense[memberIndex];
		int nQuestID = CGameData.GetActiveQuestID();
		CFixedQuestData fixedQuest 	= CGameData.GetFixedQuestData( nQuestID );
		if( fixedQuest.condition == CFixedQuestData.CLEAR_CONDITION.REQUEST ||
			fixedQuest.condition == CFixedQuestData.CLEAR_CONDITION.REQUEST2)
		{
			nPlusValue	+=	arrayRequestParameterBonus[memberIndex,(int)CGameData.PARAMETER.DEFENSE];
		}
		nPlusValue		+=	arrayEventParameterBonus[memberIndex, (int)CGameData.PARAMETER.DEFENSE];

		// 差分が無ければボーナス前のステ
		if(nRateVale == 0 && nParmeterDiff == 0 && nParmeterDiffI == 0 && nPlusValue == 0)	return nDefense;

		// 現在のレートと決められた補正値を加算し、パーセンテージを計算
		int nRate	=	Global.GetPercentage(nDefense, nRateVale);

		// 加・減を厳しいほうに(カラーチャージ、スキル、アイテムの効果は被らない)
		if(nParmeterDiff<=0 && nParmeterDiffI<=0)
		{
			nRate	+=	Mathf.Min(Global.GetPercentage(nDefense, nParmeterDiff), nParmeterDiffI);
		}
		else
		{
			nRate	+=	Mathf.Max(Global.GetPercentage(nDefense, nParmeterDiff), nParmeterDiffI);
		}

		nRate	+=	nPlusValue;
		if(nRate == 0)	nRate = nParmeterDiff>=0 ? 1 : -1;

		nDefense	+=	nRate;

		// ０以下なら０に
		return Mathf.Max(nDefense, 0);
	}

	public override int GetDefense(bool isNight)
	{
		return GetDefense(activeMember);
	}

	public int GetOriginalDefense(int memberIndex)
	{
		return arrayDefense[memberIndex];
	}

	// 採集力
	public int GetGather(int memberIndex)
	{
		// Same steps again, but with no terrain term; anti-bad uses column 2 and adds to the rate.
		int nRateVale			=	0;
		int nParmeterDiff		=	GetParameterDifference	(CGameData.PARAMETER.GATHER);
		int nParmeterDiffI		=	GetParameterDifferenceImmediate	(CGameData.PARAMETER.GATHER);
		int nPlusValue			=	0;

		// 見得を切る
		if(IsPretentious(memberIndex))
		{
			CFixedCharacteristicData characteristicData	=	CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.PRETENTIOUSNESS);
			nRateVale	+=	characteristicData.arrayParameter[0];
		}

		// 道具手に入れると強くなる
		if(HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.EARN_AND_STRENGTHEN))
		{
			int num	=	Mathf.Min(249, arrayEarnCount[memberIndex]);
			nRateVale				+=	CGameData.GetFixedGrowthCurveData((int)CFixedGrowthCurveData.ID.EARN_AND_STRENGTHEN_GATHER).arrayExperience[num];
		}

		// 対悪アンチバフ
		bool bAntiBadX											=	HasCharacteristic(CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT_ANOTHER) || HasCharacteristicPartner(CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT_ANOTHER);
		if(HasCharacteristic(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT) || HasCharacteristicPartner(memberIndex, CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT) || bAntiBadX)
		{
			if(arrayAntiBadCount[memberIndex]>0)
			{
				CFixedCharacteristicData characteristicData	=	bAntiBadX ? CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT_ANOTHER) : CGameData.GetFixedCharacteristicData((int)CFixedCharacteristicDataManager.CHARACTERISTIC_ID.ANTI_BAD_AND_REACT);
				if(arraySingleParameter[characteristicData.arrayParameter[0],2])
				{
					nRateVale	+=	characteristicData.arrayParameter[1];
				}
			}
		}

		CGameData.COLOR_CHARGE kind 						=	CGameData.GetEquipmentKind(CGameData.GetActivePartyCharacterID((CPartyData.MEMBER)(memberIndex)));
		for (int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i)
		{
			if(GetHitPoint(i) > 0 && i == (int)CPartyData.MEMBER.MEMBER_0)
			{
				nPlusValue		=   nPlusValue + arrayColorChargeBonus0[(int)kind, (int)CGameData.PARAMETER.GATHER];
			}
			if(GetHitPoint(i) > 0 && i == (int)CPartyData.MEMBER.MEMBER_1)
			{
				nPlusValue		=   nPlusValue + arrayColorChargeBonus1[(int)kind, (int)CGameData.PARAMETER.GATHER];
			}
			if(GetHitPoint(i) > 0 && i == (int)CPartyData.MEMBER.MEMBER_2)
			{
				nPlusValue		=   nPlusValue + arrayColorChargeBonus2[(int)kind, (int)CGameData.PARAMETER.GATHER];
			}
		}

		// ボーナス適用前の採集力を取得
		int nGather	=	arrayGather[memberIndex];
		int nQuestID = CGameData.GetActiveQuestID();
		CFixedQuestData fixedQuest 	= CGameData.GetFixedQuestData( nQuestID );
		if( fixedQuest.condition == CFixedQuestData.CLEAR_CONDITION.REQUEST ||
			fixedQuest.condition == CFixedQuestData.CLEAR_CONDITION.REQUEST2)
		{
			nPlusValue	+=	arrayRequestParameterBonus[memberIndex,(int)CGameData.PARAMETER.GATHER];
		}
		nPlusValue		+=	arrayEventParameterBonus[memberIndex, (int)CGameData.PARAMETER.GATHER];

		// 差分が無ければボーナス前のステ
		if(nRateVale == 0 && nParmeterDiff == 0 && nParmeterDiffI == 0 && nPlusValue == 0)	return nGather;

		// 現在のレートと決められた補正値を加算し、パーセンテージを計算
		int nRate	=	Global.GetPercentage(nGather, nRateVale);

		// 加・減を厳しいほうに(カラーチャージ、スキル、アイテムの効果は被らない)
		if(nParmeterDiff<=0 && nParmeterDiffI<=0)
		{
			nRate	+=	Mathf.Min(Global.GetPercentage(nGather, nParmeterDiff), nParmeterDiffI);
		}
		else
		{
			nRate	+=	Mathf.Max(Global.GetPercentage(nGather, nParmeterDiff), nParmeterDiffI);
		}

		nRate	+=	nPlusValue;
		if(nRate == 0)	nRate = nParmeterDiff>=0 ? 1 : -1;

		nGather	+=	nRate;

		// ０以下なら０に
		return Mathf.Max(nGather, 0);
	}

	public int GetGather()
	{
		return GetGather(activeMember);
	}

	public int GetOriginalGather(int memberIndex)
	{
		return arrayGather[memberIndex];
	}

	/// <summary>
	/// Empty for the player.
	/// </summary>
	public override void UpdateMoveSpriteUI( UISprite moveSpriteUI, bool isNight ){
	}

	// 会心の一撃発生確率
	public override int GetCriticalProbability()
	{
		return arrayCriticalProbability[activeMember];
	}

	public int GetSPDecreas()
	{
		return arraySPDecreas[activeMember];
	}
	// SP消費軽減確率
	public int GetSPDecreas(int menber)
	{
		// menber is not range-checked.
		return arraySPDecreas[menber];
	}
	
	// モンスタードロップ確率
	public int GetDropProbability(int index)
	{
		// index picks a drop type column, 0 to DROP_ITEM_TYPE.NUM - 1.
		return arrayMonsterDropProbability[activeMember, index];
	}

	// スキルボーナス
	public int GetSkillBonus()
	{
		return arraySkillBonus[activeMember];
	}

	public int GetSkillBonusAlt()
	{
		return arraySkillBonusAlt[activeMember];
	}
	
	public int GetSkillBonusPartner()
	{
		return arraySkillBonusPartner[activeMember];
	}

	public int GetCriticalBonus()
	{
		return arrayCriticalBonus[activeMember];
	}
	public int GetCriticalBonusPartner()
	{
		return arrayCriticalBonusPartner[activeMember];
	}

	// 回復ボーナス
	public int GetHealingBonus()
	{
		return arrayHealingBonus[activeMember];
	}

	// 得意な種族
	public bool				IsForteSpecies(CGameData.SPECIES species)
	{
		if(CGameData.IsSpeciesIDValid(species)==false)
		{
			Global.Assert(false);
			return false;
		}

		// Reads the active member's own species array, which is all false for the friend.
		return arrayForteSpecies[activeMember][(int)species];
	}

	// ダメージ吸収確率
	public override int GetDamageAbsorbRate()
	{
		return arrayDamageAbsorbRate[activeMember];
	}

	// ダメージ跳ね返し確率
	public override int GetDamageDecoilRate()
	{
		return arrayDamageRecoilRate[activeMember];
	}

	// 自然治癒
	// [Member] 単体のキャラクターのメンバー作りたかったので追加しました
	public int				GetNaturalRecoverRate(int member)
	{
		// member is used without a range check.
		return arrayNaturalRecoverRate[member];
	}

	// 属性攻撃ボーナス
	public int GetAttributeAttack(CGameData.ATTRIBUTE attribute)
	{
		if(CGameData.IsAttributeValid(attribute)==false)
		{
			Global.Assert(false);
			return 0;
		}

		return arrayAttributeAttack[activeMember, (int)attribute];
	}

	// 属性防御ボーナス
	public int GetAttributeDefense(CGameData.ATTRIBUTE attribute)
	{
		if(CGameData.IsAttributeValid(attribute)==false)
		{
			Global.Assert(false);
			return 0;
		}

		return arrayAttributeDefense[activeMember, (int)attribute];
	}

	// 状態異常確率
	public override int GetStatusAilmentProbability(CGameData.STATUS status)
	{
		if(CGameData.IsStatusAilmentEffectValid(status)==false)
		{
			Global.Assert(false);
			return 0;
		}

		return arrayStatusAilmentProbability[activeMember,(int)status];
	}

	// 状態異常有効時間
	public override int GetStatusAilmentTerm(CGameData.STATUS status)
	{
		if(CGameData.IsStatusAilmentEffectValid(status)==false)
		{
			Global.Assert(false);
			return 0;
		}

		return arrayStatusAilmentTerm[activeMember, (int)status];
	}

	// パラメーター変動
	public bool SetParameterCharactor(int menberIndex,CGameData.PARAMETER parameterID, int parameterDifference, int parameterTerm)
	{
		// An invalid parameter, a zero difference or a non-positive term asserts and returns
		// false. A difference below -100 asserts but is clamped to -100 and still stored. The new
		// value and term overwrite any buff already stored for that member and parameter.
		if(CGameData.IsParameterEffectValid(parameterID)==false)
		{
			Global.Assert(false);
			return false;
		}

		if(parameterDifference == 0)
		{
			Global.Assert(false);
			return false;
		}
		if(parameterDifference<-100)
		{
			Global.Assert(false);
			parameterDifference		=	-100;
		}

		if(parameterTerm <= 0)
		{
			Global.Assert(false);
			return false;
		}
		
		bool isValid	=	false;
		for ( int ii = 0; ii < ( int )CPartyData.MEMBER.NUM; ++ii ) 
		{
			isValid	=	true;
			arrayParameterChangeValue[menberIndex, (int)parameterID]	  =	parameterDifference;
			arrayParameterChangeTerm[menberIndex, (int)parameterID]		  =	parameterTerm;
		}
		return isValid;
	}
	
	public bool SetParameterImmediateCharactor(int menberIndex,CGameData.PARAMETER parameterID, int parameterDifference, int parameterTerm)
	{
		// Same checks as SetParameterCharactor, except that the difference gets no lower clamp.
		if(CGameData.IsParameterEffectValid(parameterID)==false)
		{
			Global.Assert(false);
			return false;
		}
		if(parameterDifference == 0)
		{
			Global.Assert(false);
			return false;
		}
		if(parameterTerm <= 0)
		{
			Global.Assert(false);
			return false;
		}
		
		bool isValid = false;
		for ( int ii = 0; ii < ( int )CPartyData.MEMBER.NUM; ++ii ) 
		{
			isValid	=	true;
			arrayParameterChangeValueImmediate[menberIndex, (int)parameterID]	=	parameterDifference;
			arrayParameterChangeTermImmediate[menberIndex, (int)parameterID]		=	parameterTerm;
		}
		return isValid;
	}
	public override int GetParameterChangeValue(CGameData.PARAMETER parameter)
	{
		if(CGameData.IsParameterEffectValid(parameter)==false)
		{
			Global.Assert(false);
			return 0;
		}

		// Reads only the active member's entry.
		return arrayParameterChangeValue[activeMember, (int)parameter];
	}

	public override int GetParameterChangeValueImmediate(CGameData.PARAMETER parameter)
	{
		if(CGameData.IsParameterEffectValid(parameter)==false)
		{
			Global.Assert(false);
			return 0;
		}

		return arrayParameterChangeValueImmediate[activeMember, (int)parameter];
	}

	public override int GetParameterChangeTerm(CGameData.PARAMETER parameter)
	{
		if(CGameData.IsParameterEffectValid(parameter)==false)
		{
			Global.Assert(false);
			return 0;
		}

		return arrayParameterChangeTerm[activeMember, (int)parameter];
	}

	public override int GetParameterChangeTermImmediate(CGameData.PARAMETER parameter)
	{
		if(CGameData.IsParameterEffectValid(parameter)==false)
		{
			Global.Assert(false);
			return 0;
		}

		return arrayParameterChangeTermImmediate[activeMember, (int)parameter];
	}

	public bool SetMoveCardVariableMin(int menberIndex,int MoveCardVariableMinValue,int MoveCardVariableMinTerm)
	{
		// A zero value is ignored without a warning, and a negative one asserts and is made
		// positive, so the table holds magnitudes. A new effect replaces the stored one only if
		// its value is at least as large and its term strictly longer. For example, stored 2 for 3
		// turns accepts 2 for 4 but rejects 3 for 3.
		if(MoveCardVariableMinValue == 0)
		{
			return false;
		}
		
		if(MoveCardVariableMinValue <  0)
		{
			Global.Assert(false);
			MoveCardVariableMinValue *= -1;
		}

		if(MoveCardVariableMinValue <  arrayMoveCardVariableMinValue[menberIndex])
		{
			return false;
		}
		if(MoveCardVariableMinTerm <= arrayMoveCardVariableMinTerm[menberIndex])
		{
			return false;
		}

		// Checked after the term comparison, so it is reached only when the stored term has been
		// counted down below zero.
		if(MoveCardVariableMinTerm <= 0)
		{
			Global.Assert(false);
			return false;
		}
		
		arrayMoveCardVariableMinValue[menberIndex]	=	MoveCardVariableMinValue;
		arrayMoveCardVariableMinTerm[menberIndex]	  =	MoveCardVariableMinTerm;
		
		return true;
	}
	public bool SetMoveCardVariableMax(int menberIndex,int MoveCardVariableMaxValue,int MoveCardVariableMaxTerm)
	{
		// Mirrors SetMoveCardVariableMin for the increase side, with the same acceptance rules.
		if(MoveCardVariableMaxValue == 0)
		{
			return false;
		}

		if(MoveCardVariableMaxValue <  0)
		{
			Global.Assert(false);
			MoveCardVariableMaxValue *= -1;
		}

		if(MoveCardVariableMaxValue <  arrayMoveCardVariableMaxValue[menberIndex])
		{
			return false;
		}
		if(MoveCardVariableMaxTerm <= arrayMoveCardVariableMaxTerm[menberIndex])
		{
			return false;
		}

		if(MoveCardVariableMaxTerm <= 0)
		{
			Global.Assert(false);
			return false;
		}

		arrayMoveCardVariableMaxValue[menberIndex]	=	MoveCardVariableMaxValue;
		arrayMoveCardVariableMaxTerm[menberIndex]	  =	MoveCardVariableMaxTerm;

		return true;
	}
	
	public bool SetMoveCardVariableMinTermDecrease(int menberIndex)
	{
		// Counts the term down by one with no lower limit and reports true;
		// ClearMoveCardVariableMin resets it.
		arrayMoveCardVariableMinTerm[menberIndex]--;
		return true;
	}
	public bool SetMoveCardVariableMaxTermDecrease(int menberIndex)
	{
		arrayMoveCardVariableMaxTerm[menberIndex]--;
		return true;
	}
	
	public int GetMoveCardVariableMinValue()
	{
		return arrayMoveCardVariableMinValue[activeMember];
	}
	public int GetMoveCardVariableMaxValue()
	{
		return arrayMoveCardVariableMaxValue[activeMember];
	}
	public int GetMoveCardVariableMinTerm()
	{
		return arrayMoveCardVariableMinTerm[activeMember];
	}
	public int GetMoveCardVariableMaxTerm()
	{
		return arrayMoveCardVariableMaxTerm[activeMember];
	}
	
	public int GetMoveCardVariableMinValue(int menberIndex)
	{
		// menberIndex is not range-checked in these overloads.
		return arrayMoveCardVariableMinValue[menberIndex];
	}
	public int GetMoveCardVariableMaxValue(int menberIndex)
	{
		return arrayMoveCardVariableMaxValue[menberIndex];
	}
	public int GetMoveCardVariableMinTerm(int menberIndex)
	{
		return arrayMoveCardVariableMinTerm[menberIndex];
	}
	public int GetMoveCardVariableMaxTerm(int menberIndex)
	{
		return arrayMoveCardVariableMaxTerm[menberIndex];
	}

	public bool ClearMoveCardVariableMin(int menberIndex)
	{
		// Resetting both value and term to 0 means any later positive effect passes the acceptance
		// checks in the setter.
		arrayMoveCardVariableMinValue[menberIndex]	=	0;
		arrayMoveCardVariableMinTerm[menberIndex]	=	0;

		return true;
	}
	public bool ClearMoveCardVariableMax(int menberIndex)
	{
		arrayMoveCardVariableMaxValue[menberIndex]	=	0;
		arrayMoveCardVariableMaxTerm[menberIndex]	=	0;

		return true;
	}

	public int GetEffectTermBonus()
	{
		return arrayEffectTermBonus[activeMember];
	}
	public bool GetIsInfighter()
	{
		return arrayIsInfighter[activeMember];
	}
	public int GetRequestPointBonusMul()
	{
		return arrayRequestPointBonusMul[activeMember];
	}
	public int GetRequestPointBonusPlus()
	{
		return arrayRequestPointBonusPlus[activeMember];
	}
	public int GetRequestDamageBonusMul()
	{
		return arrayRequestDamageBonusMul[activeMember];
	}
	public int GetRequestDamageBonusPlus()
	{
		return arrayRequestDamageBonusPlus[activeMember];
	}

	public void							SetBossQuest()
	{
		// Stays set until the next Initialize.
		isBossQuest = true;
	}
	public int GetGatherCount(int memberIndex)
	{
		// Out-of-range indexes warn and return 0 instead of asserting.
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return 0;
		}
		return arrayGatherCount[memberIndex];
	}
	public int GetGatherCount()
	{
		return GetGatherCount(activeMember);
	}
	public void AddGatherCount(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return;
		}
		// No upper limit here; GetAttack caps the count at 249 when it uses it.
		++arrayGatherCount[memberIndex];
	}

	public void AddGatherCount()
	{
		AddGatherCount(activeMember);
	}

	public int GetEarnCount(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return 0;
		}
		return arrayEarnCount[memberIndex];
	}
	public int GetEarnCount()
	{
		return GetEarnCount(activeMember);
	}
	public void AddEarnCount(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return;
		}
		++arrayEarnCount[memberIndex];
	}

	public void AddEarnCount()
	{
		AddEarnCount(activeMember);
	}


	public int GetPasserCount(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return 0;
		}
		return arrayPasserCount[memberIndex];
	}
	
	public int GetPasserCount()
	{
		return GetPasserCount(activeMember);
	}
	
	public void SetPasserCount(int memberIndex, int passerCount)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return;
		}
		// Stored as given; the count itself is not checked.
		arrayPasserCount[memberIndex] = passerCount;
	}
	
	public void SetPasserCount(int passerCount)
	{
		SetPasserCount(activeMember, passerCount);
	}
	
	public void AddPasserCount(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return;
		}
		++arrayPasserCount[memberIndex];
	}
	
	public void AddPasserCount()
	{
		AddPasserCount(activeMember);
	}
	
	public int GetAntiBadCount(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return 0;
		}
		return arrayAntiBadCount[memberIndex];
	}

	public override int GetAntiBadCount()
	{
		return GetAntiBadCount(activeMember);
	}

	public void SetAntiBadCount(int memberIndex, int antiBadCount)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return;
		}
		arrayAntiBadCount[memberIndex]	= antiBadCount;
	}

	public void SetAntiBadCount(int antiBadCount)
	{
		SetAntiBadCount(activeMember, antiBadCount);
	}

	public void SubAntiBadCount(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return;
		}

		// Stops at zero with a warning, so this path never makes the count negative.
		if( arrayAntiBadCount[memberIndex] <= 0 )
		{
			Global.Warn();
			return;
		}
		--arrayAntiBadCount[memberIndex];
	}

	public void SubAntiBadCount()
	{
		SubAntiBadCount(activeMember);
	}

	public int GetAwaked(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return -1;
		}
		// Returns the member's own index when awakened and -1 otherwise, so callers test for >= 0.
		if(arrayAwaked[memberIndex]) return memberIndex;
		return -1;
	}

	public override int GetAwaked()
	{
		return GetAwaked(activeMember);
	}

	public void SetAwaked(int memberIndex, bool awaked)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return;
		}
		arrayAwaked[memberIndex]	= awaked;
	}

	public void SetAwaked(bool awaked)
	{
		SetAwaked(activeMember, awaked);
	}

	public void ClearAwaked()
	{
		SetAwaked(activeMember, false);
	}
	public bool GetAwakeWeapon(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return false;
		}
		return arrayAwakeWeapon[memberIndex];
	}
	public bool GetAwakeWeapon()
	{
		return GetAwakeWeapon(activeMember);
	}
	// 種族
	public override CGameData.SPECIES GetSpecies()
	{
		// The party as a whole reports no species.
		return CGameData.SPECIES.NONE;
	}

	// チャージ状態
	public CGameData.COLOR_CHARGE GetColorCharge(int memberIndex)
	{
		if(CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex) == false)
		{
			Global.Warn();
			return CGameData.COLOR_CHARGE.NONE;
		}
		return arrayColorCharge[memberIndex];
	}
	// カラーチャージ
	public override CGameData.COLOR_CHARGE GetColorCharge()
	{
		return GetColorCharge(activeMember);
	}

	// アクションモーション
	public override void SetMotionID(MOTION_ID motionID)
	{
		// Motion, weapon and doll calls act only on the active member's model.
		arrayModel[activeMember].SetMotionID(motionID);
	}

	// 武器 有効・無効設定
	public void				SetActiveWeapon(bool on)
	{
		arrayModel[activeMember].SetActiveWeapon(on);
	}

	// ドール 有効・無効設定
	public void				SetActiveDolls(bool on)
	{
		arrayModel[activeMember].SetActiveDolls(on);
	}

		
	// メンバー有効状態の取得
	public bool[] GetValidMemberArray()
	{
		// Refreshes the flags before returning. A regular slot counts when its character is valid
		// and its HP is above 0; the friend slot only needs a valid character. The internal array
		// itself is returned, so later refreshes show up in the caller's reference.
		for(int i=0;i<(int)CPartyData.MEMBER.NUM;++i)
		{
			arrayIsMemberValid[i]	=	CGameData.IsCharacterIDValid(arrayCharacterID[i]) && arrayHitPoint[i] > 0;
		}

		arrayIsMemberValid[(int)CPartyData.MEMBER.MEMBER_FRIEND] = CGameData.IsCharacterIDValid(arrayCharacterID[(int)CPartyData.MEMBER.MEMBER_FRIEND]);

		return arrayIsMemberValid;
	}
	public bool GetDifferenceEventBonus()
	{
		// True when the active member has any positive event bonus; negative bonuses do not count.
		for( int i = 0; i < (int)CGameData.PARAMETER.NUM; i++ )
		{
			if( arrayEventParameterBonus[activeMember, i] > 0 )
			{
				return true;
			}
		}
		return false;
	}
}
