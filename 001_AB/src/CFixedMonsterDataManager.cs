/*
 * Describes one monster's fixed parameters and the lookups derived from them, plus a manager array
 * that returns a monster by ID. Many stats are stored in narrow sbyte or short fields and exposed
 * through int or enum properties that only widen or cast them. The species value indexes three
 * static tables for color charge, attack effect and attack sound. The packed experience field
 * carries two values, read by GetGeneralParameter and GetExtendedHP. The AddCalcLevelupQuest
 * methods change a base stat only when CGameData reports a quest level adjustment.
 */
using UnityEngine;

[System.Serializable]
public class CFixedMonsterData
{
	//==================================================
	// 外部預かりデータの定義
	//==================================================
	public enum DROP_ITEM : int
	{
		/// <summary>
		/// Slots 0 to 2 hold normal drops, 3 to 4 rare drops and 5 the super-rare drop, matching
		/// the counts 3, 2 and 1 in the NUM_DROP_ITEM_TYPE constants. NUM (6) sizes arrayDropItem.
		/// </summary>
		NORMAL_TOP				= 0	,																	// 通常素材開始
		NORMAL_END				= 2	,																	// 通常素材終了
		RARE_TOP				= 3	,																	// レア素材開始
		RARE_END				= 4	,																	// レア素材終了
		SUPER_RARE_TOP			= 5	,																	// 超レア素材開始
		SUPER_RARE_END			= 5	,																	// 超レア素材終了
		NUM						=	6																	// ドロップ素材の数
	};
	
	//==================================================
	// ドロップ素材の種類フラグ
	//==================================================
	
	//--------------------------------------------------
	// ［モンスターデータ：ドロップ素材の種類フラグ］
	//--------------------------------------------------
	#region -- Comment --
	// ~en:Monster data drop material
	#endregion
	
	public enum DROP_ITEM_TYPE : int
	{		
		NORMAL				= 0	,																	// 通常素材
		RARE				= 1	,																	// レア素材
		SUPER_RARE			= 2	,																	// 超レア素材
		NUM					=	3																	// 種類の数
	};
	

	//==================================================
	// モンスターの追加情報
	//==================================================
	public const int NUM_DROP_ITEM_TYPE_NORMAL		= 3;					// 通常素材の数
	public const int NUM_DROP_ITEM_TYPE_RARE		= 2;					// レア素材の数
	public const int NUM_DROP_ITEM_TYPE_SUPER_RARE	= 1;					// 超レア素材の数

	// 素材量定義
	public const int EXPERIENCE_MASK_GENERAL_PARAMETER	= (0x3ff << 16);	// 素材量マスク
	public const int EXPERIENCE_MASK_EXTENDED_HP		= 0X0000ffff;		// 拡張HP値
	
	//==================================================
	// 追加パラメータ
	//==================================================
	
	public string name;													// モンスター名				CMonsterParameter.NAMENUM
	public sbyte _modelID;												// モデル番号				CMonsterParameter.EXT
	/// <summary>
	/// These properties widen the signed byte, so a stored -1 reads as -1, and the stored value
	/// itself is limited to -128 to 127.
	/// </summary>
	public int modelID { get { return _modelID; } }
	public sbyte _species;												// 種族						CMonsterParameter.TYPE
	public CGameData.SPECIES species { get { return (CGameData.SPECIES)_species; } }
	public sbyte _strongAttribute;										// 属性の強さTOP			CMonsterParameter.ATTRIBUTE
	public CGameData.ATTRIBUTE strongAttribute { get { return (CGameData.ATTRIBUTE)_strongAttribute; } }
	public sbyte _weakAttribute;										// 属性の弱さTOP			CMonsterParameter.VULNERNUM
	public CGameData.ATTRIBUTE weakAttribute { get { return (CGameData.ATTRIBUTE)_weakAttribute; } }
	public int experience;												// 撃破経験地				CMonsterParameter.EXPRIENCE

	/// <summary>
	/// The short backing fields limit stored values to -32768 to 32767, even though the properties
	/// return int.
	/// </summary>
	public short _attack;												// 攻撃力_LV01				CMonsterParameter.ATK
	public int attack { get { return _attack; } }
	public short _defense;												// 防御力_LV01				CMonsterParameter.DEF
	public int defense { get { return _defense; } }
	
	public sbyte _move;													// 機動力					CMonsterParameter.MOVE
	public int move { get { return _move; } }
	public short _hp;													// HP__LV01					CMonsterParameter.HP
	public int hp { get { return _hp; } }
	public sbyte _searchRange;											// 探索距離					CMonsterParameter.SEARCHDISSTANCE
	public int searchRange { get { return _searchRange; } }
	
	public enum MOVE_ALGO_TYPE : int									// 移動パターン(列挙子)		CMonsterParameter.ALGO
	{  
		NONE							= 0																///< なし
		, GO_AND_RETURN_AND_TURN_LEFT									///< 直進+反転+左回転
		, GO_AND_RETURN_AND_TURN_RIGHT									///< 直進+反転+右回転
		, GO_STRAIGHT_AND_TURN_LEFT										///< 直進+左回転
		, GO_STRAIGHT_AND_TURN_RIGHT									///< 直進+右回転
		, TURN_LEFT														///< 左回転
		, TURN_RIGHT													///< 右回転
		, APPROACH_TREASURE												///< 宝箱接近
		, RETURN														///< 巣回帰
		, APPROACH_PLAYER												///< プレイヤー接近
		, ESCAPE														///< 逃走
		, ESCAPE_BUT_ATTACK												///< 逃走＋反撃
		, APPROACH_MONSTER												///< モンスター接近
		, APPROACH_SAME_MONSTER											///< 同種族接近
		, AMBUSH														///< 待ち伏せ
		, APPROACH_NEAR_FLAG											///< 近くのフラグに接近
		, APPROACH_EASY_FLAG											///< 倒しやすいフラグに接近
		, APPROACH_NEAR_MONSTER_CONQUEST								///< 近くのモンスター拠点に接近
		, APPROACH_EASY_MONSTER_CONQUEST								///< 倒しやすいモンスター拠点に接近
		, APPROACH_NEAR_NEUTRAL_CONQUEST								///< 近くの中立拠点に接近
		, APPROACH_EASY_NEUTRAL_CONQUEST								///< 倒しやすい中立拠点に接近
		, APPROACH_NEAR_PLAYER_CONQUEST									///< 近くのプレイヤー拠点に接近
		, APPROACH_EASY_PLAYER_CONQUEST									///< 倒しやすいプレイヤー拠点に接近
		, NUM															///< 移動パターンの数
	};
	public sbyte _cautiousAlgorithmID;									// 警視時の移動パターン		CMonsterParameter.WARYALGO
	/// <summary>
	/// The cast does not check the range; IsMoveAlgorithmIDValid is the check for 0 to 22.
	/// </summary>
	public CFixedMonsterData.MOVE_ALGO_TYPE cautiousAlgorithmID { get { return (CFixedMonsterData.MOVE_ALGO_TYPE)_cautiousAlgorithmID; } }
	public sbyte _usualAlgorithmID;										// 通常時の移動パターン		CMonsterParameter.ALGO
	public CFixedMonsterData.MOVE_ALGO_TYPE usualAlgorithmID { get { return (CFixedMonsterData.MOVE_ALGO_TYPE)_usualAlgorithmID; } }
	public bool		bossFlag;											// ボスフラグ				CMonsterParameter.BOSSFLAG
	public bool		interruptFlag;										// 中断フラグ
	
	public sbyte _skillProbability;										// スキル出現率				CMonsterParameter.SKILLRATE
	public int skillProbability { get { return _skillProbability; } }
	public short _skillID;												// スキルID					CMonsterParameter.SKILLNUM
	public int skillID { get { return _skillID; } }
	public short _propertyID;											// プロパティID				CMonsterParameter.PROPERTYNUM
	public int propertyID { get { return _propertyID; } }

	// EXFドロップ素材の追加
	public int[]						arrayDropItemProbability	= new int[NUM_DROP_ITEM_TYPE_NORMAL];
	public SFixedMonsterDropItemData[]	arrayDropItem				= new SFixedMonsterDropItemData[(int)DROP_ITEM.NUM];


	/// <summary>
	/// The table has twenty rows in the order named by their trailing comments, one per species
	/// value from 0 to 19. A species outside that range throws IndexOutOfRangeException when
	/// indexed. The effect and sound tables below have the same order and size.
	/// </summary>
	private static readonly CGameData.COLOR_CHARGE[] arrayColorCharge = {
		CGameData.COLOR_CHARGE.NONE,	// SPECIES_NONE
		CGameData.COLOR_CHARGE.MIN,		// SPECIES_PLAYER
		CGameData.COLOR_CHARGE.BROWN,	// SPECIES_BIRD
		CGameData.COLOR_CHARGE.BROWN,	// SPECIES_ANIMAL
		CGameData.COLOR_CHARGE.BROWN,	// SPECIES_BUG
		CGameData.COLOR_CHARGE.RED,		// SPECIES_FISH
		CGameData.COLOR_CHARGE.BROWN,	// SPECIES_PLANT
		CGameData.COLOR_CHARGE.RED,		// SPECIES_FLOWER
		CGameData.COLOR_CHARGE.RED,		// SPECIES_STONE
		CGameData.COLOR_CHARGE.GREEN,	// SPECIES_HUMANOID
		CGameData.COLOR_CHARGE.YELLOW,	// SPECIES_QUEENBEE
		CGameData.COLOR_CHARGE.YELLOW,	// SPECIES_GHOST
		CGameData.COLOR_CHARGE.YELLOW,	// SPECIES_FAIRY
		CGameData.COLOR_CHARGE.YELLOW,	// SPECIES_SLIME
		CGameData.COLOR_CHARGE.BROWN,	// SPECIES_BEAST
		CGameData.COLOR_CHARGE.GREEN,	// SPECIES_INSECT
		CGameData.COLOR_CHARGE.RED,		// SPECIES_REPTILE
		CGameData.COLOR_CHARGE.BROWN,	// SPECIES_TREE
		CGameData.COLOR_CHARGE.GREEN,	// SPECIES_BOSS
		CGameData.COLOR_CHARGE.NONE,	// SPECIES_HINT
	};
	public CGameData.COLOR_CHARGE GetColorCharge()
	{
		// When fixed parameter 86 has intValue 0, every monster returns NONE regardless of
		// species.
		if(CGameData.GetFixedParameterData(86).intValue == 0)
		{
			return CGameData.COLOR_CHARGE.NONE;
		}
		
		return arrayColorCharge[(int)species];
	}
	
	private static readonly EFFECT_ID[] arrayAttackEffectID= {
		EFFECT_ID.SLASH_A_00,	// SPECIES_NONE
		EFFECT_ID.SHOCK_A_00,	// SPECIES_PLAYER
		EFFECT_ID.SLASH_A_00,	// SPECIES_BIRD
		EFFECT_ID.SLASH_A_00,	// SPECIES_ANIMAL
		EFFECT_ID.SHOCK_A_00,	// SPECIES_BUG
		EFFECT_ID.SHOCK_A_00,	// SPECIES_FISH
		EFFECT_ID.SLASH_A_00,	// SPECIES_PLANT
		EFFECT_ID.SHOCK_A_00,	// SPECIES_FLOWER
		EFFECT_ID.SLASH_A_00,	// SPECIES_STONE
		EFFECT_ID.SHOCK_A_00,	// SPECIES_HUMANOID
		EFFECT_ID.AURA_A_00,	// SPECIES_QUEENBEE
		EFFECT_ID.AURA_A_00,	// SPECIES_GHOST
		EFFECT_ID.AURA_A_00,	// SPECIES_FAIRY
		EFFECT_ID.AURA_A_00,	// SPECIES_SLIME
		EFFECT_ID.SHOCK_A_00,	// SPECIES_BEAST
		EFFECT_ID.SHOCK_A_00,	// SPECIES_INSECT
		EFFECT_ID.SHOCK_A_00,	// SPECIES_REPTILE
		EFFECT_ID.SHOCK_A_00,	// SPECIES_TREE
		EFFECT_ID.SHOCK_A_00,	// SPECIES_BOSS
		EFFECT_ID.SLASH_A_00,	// SPECIES_HINT
	};
	public int GetAttackEffectID()
	{
		// Returns the table effect's position counted from EFF_BATTLE_BOTTOM_LINE, where that
		// value itself gives 1. For example, an effect three values above it gives 4.
		return (int)arrayAttackEffectID[(int)species] - (int)EFFECT_ID.EFF_BATTLE_BOTTOM_LINE + 1;
	}


	private static readonly SE_ID[] arrayAttackSoundEffectID= {
		SE_ID.CLICK01,	// SPECIES_NONE
		SE_ID.PUNI01,	// SPECIES_PLAYER
		SE_ID.CUT02,	// SPECIES_BIRD
		SE_ID.CUT02,	// SPECIES_ANIMAL
		SE_ID.HIT01,	// SPECIES_BUG
		SE_ID.ZUSHIN01,	// SPECIES_FISH
		SE_ID.CUT02,	// SPECIES_PLANT
		SE_ID.ZUSHIN01,	// SPECIES_FLOWER
		SE_ID.CUT02,	// SPECIES_STONE
		SE_ID.HIT01,	// SPECIES_HUMANOID
		SE_ID.AURA01,	// SPECIES_QUEENBEE
		SE_ID.AURA01,	// SPECIES_GHOST
		SE_ID.AURA01,	// SPECIES_FAIRY
		SE_ID.AURA01,	// SPECIES_SLIME
		SE_ID.HIT01,	// SPECIES_BEAST
		SE_ID.HIT01,	// SPECIES_INSECT
		SE_ID.ZUSHIN01,	// SPECIES_REPTILE
		SE_ID.HIT01,	// SPECIES_TREE
		SE_ID.HIT01,	// SPECIES_BOSS
		SE_ID.CUT02,	// SPECIES_HINT
	};
	public SE_ID GetAttackSoundEffectID()
	{
		return arrayAttackSoundEffectID[(int)species];
	}

	//--------------------------------------------------
	// 移動アルゴリズムIDは正しいかどうか
	//--------------------------------------------------
	public static bool IsMoveAlgorithmIDValid(int id)
	{
		// Accepts 0 to 22, the members before NUM.
		return (id >= 0 && id <(int)CFixedMonsterData.MOVE_ALGO_TYPE.NUM);
	}
	
	//--------------------------------------------------
	// ドロップ素材の種類が正しいかどうか
	//--------------------------------------------------
	public static bool IsDropItemTypeValid(CFixedMonsterData.DROP_ITEM_TYPE value)
	{
		return ((int)CFixedMonsterData.DROP_ITEM_TYPE.NORMAL <= (int)value) && 
				((int)value < (int)CFixedMonsterData.DROP_ITEM_TYPE.NUM);
	}

	// 素材量はデータから得る
	public int GetGeneralParameter()
	{
		// The multiplier is read again from fixed parameter 109 on every call.
		int calc = CGameData.GetFixedParameterData(109).intValue;
		
		// Masks bits 16 to 25, shifts them down and multiplies. With experience 0x00050064 and a
		// multiplier of 10, the result is 5 × 10 = 50.
		return (((experience& EXPERIENCE_MASK_GENERAL_PARAMETER) >> 16) * calc);
	}
	
	// 拡張HP取得関数追加
	public int GetExtendedHP()
	{
		// Keeps only the low 16 bits, so the same 0x00050064 gives 0x64, which is 100.
		return (experience & EXPERIENCE_MASK_EXTENDED_HP);
	}
	
	public int AddCalcLevelupQuestHPValue(int defaultHP)
	{
		if (CGameData.IsAdjustQuestLevel()) {
				
			// The adjusted level is passed minus one, so a level of 1 reaches
			// CalcLevelupQuestRiseStatus as 0. Without an adjustment, the input is returned
			// unchanged.
			defaultHP = CGameData.CalcLevelupQuestRiseStatus(defaultHP, CFixedGrowthCurveData.ID.LEVELUP_QUEST_MONSTER_HP_VALUE, CGameData.GetAdjustQuestLevel() - 1);
		}
		
		return defaultHP;
	}
	
	public int AddCalcLevelupQuestAttackValue(int defaultAttack)
	{
		if (CGameData.IsAdjustQuestLevel()) {
				
			// This follows the same pattern as the HP method, using the attack growth-curve ID.
			defaultAttack = CGameData.CalcLevelupQuestRiseStatus(defaultAttack, CFixedGrowthCurveData.ID.LEVELUP_QUEST_MONSTER_ATTACK_VALUE, CGameData.GetAdjustQuestLevel() - 1);
		}

		return defaultAttack;
	}

	public int AddCalcLevelupQuestDefenseValue(int defaultDefense)
	{
		if (CGameData.IsAdjustQuestLevel()) {
				
			// This follows the same pattern again, using the defense growth-curve ID.
			defaultDefense = CGameData.CalcLevelupQuestRiseStatus(defaultDefense, CFixedGrowthCurveData.ID.LEVELUP_QUEST_MONSTER_DEFENCE_VALUE, CGameData.GetAdjustQuestLevel() - 1);
		}

		return defaultDefense;
	}

	//--------------------------------------------------
	// 初期化
	//--------------------------------------------------
	public CFixedMonsterData()
	{
	}
}

[System.Serializable]
public class CFixedMonsterDataManager
{
	private CFixedMonsterData[] arrayData;
	
	
	
	//==================================================
	// データを作る
	//==================================================
	public CFixedMonsterDataManager(int num)
	{
		if( num < 0 )
		{
			Global.Assert(false);
			return;
		}
		// Slots stay null until records are stored, so GetData can return null even for an
		// accepted ID.
		arrayData = new CFixedMonsterData[num];
		
	}
	
	//==================================================
	// チェック
	//==================================================
	//--------------------------------------------------
	// INDEXは正しいかどうか
	//--------------------------------------------------
	private bool IsIndexValid(int index)
	{
		return index >=0 && index < arrayData.Length;
	}
	//--------------------------------------------------
	// IDは正しいかどうか
	//--------------------------------------------------
	private bool IsIDValid(int id)
	{
		return id > 0 && id <arrayData.Length;
	}

	
	//==================================================
	// Public関数
	//==================================================
	//--------------------------------------------------
	// データ数を取得する
	//--------------------------------------------------
	public int GetNum()
	{
		if( arrayData == null )
		{
			Global.Assert(false);
			return 0;
		}
		return arrayData.Length;
	}
	//--------------------------------------------------
	// IDを渡してデータを取得する
	//--------------------------------------------------
	public CFixedMonsterData GetData(int index)
	{
		if(arrayData==null)
		{
			Global.Assert(false);
			return null;
		}
		// Only IDs 1 to Length-1 are served. ID 0 returns null while the assert still receives
		// true, because IsIndexValid accepts 0.
		if( !IsIDValid(index))
		{
			Global.Assert(IsIndexValid(index));
			return null;
		}
		return arrayData[index];
	}
}
