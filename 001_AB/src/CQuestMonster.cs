/*
 * Builds and holds the battle state of one quest monster from the fixed monster data for its ID.
 * Either initializer must run first: it works out HP, attack and defense, and copies in up to two
 * property effects, the color charge and one model. It then hands position, direction and model to
 * the base creature. Initialize scales stats by a level multiplier, while InitializeRequest adds a
 * per-level increment. The getters choose between normal and second stats by the extended flag or
 * night, and attack and defense also take in parameter changes and terrain. UpdateAtTurnEnd
 * applies poison damage before the base turn-end work.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

/*--class--------------------------------------------------------------------------------
	クエストのモンスター
--------------------------------------------------------------------------------------*/
public class CQuestMonster : CQuestCreature
{

    /// <summary>
    /// Sets up a monster whose stats grow as a multiple of level, as (10 + level) / 10. It has to
    /// run before any getter, because it fills monsterData and allocates the effect arrays that the
    /// getters index into.
    /// </summary>
    public void Initialize(
        int characterID,
        int level,
        CQuestMap map,
        int nX, int nZ,
        DIRECTION direction,
        bool isQuestConditionTarget,
        int generation,
        bool isExtended,
        bool isColorChargeValid 
        )
    {
        // An unknown ID is flagged by the assertion and replaced by ID 1, so that the fixed-data
        // lookup below still receives an ID that passed the validity check.
        if( !CGameData.IsMonsterIDValid( characterID ) )
        {
            Global.Assert( false );
            characterID = 1;
        }
        this.characterID = characterID;

        this.level = level;
        this.generation = generation;

        this.isExtended = isExtended;

        // 固定データ
        this.monsterData = CGameData.GetFixedMonsterData( this.characterID );

        // 最大HP
        if( isExtended )
        {
            // Extended HP is used only when it is positive. For example, an extended HP of 0 with
            // a base hp of 80 gives 80 before level scaling.
            maxHitPoint = (this.monsterData.GetExtendedHP() > 0) ? this.monsterData.GetExtendedHP() : this.monsterData.hp;
        }
        else
        {
            maxHitPoint = this.monsterData.hp;
        }

        // 攻撃力/防御力
        this.attack = this.monsterData.attack;
        // The second attack comes from the level field of the first drop item entry. A value of
        // zero or less falls back to the normal attack, so an extended or night monster still has
        // a usable attack.
        this.attack2 = this.monsterData.arrayDropItem[0].level;
        if( attack2 <= 0 )
        {
            attack2 = attack;
        }

        this.defense = this.monsterData.defense;
        // The second defense comes the same way from the second drop item entry and falls back to
        // the normal defense.
        this.defense2 = this.monsterData.arrayDropItem[1].level;
        if( defense2 <= 0 )
        {
            defense2 = defense;
        }

        // The value is multiplied before it is divided, so integer division loses as little as
        // possible. For example, hp 50 at level 3 gives 50 * 13 = 650, then 65, which then passes
        // through the monster data's level-up HP adjustment.
        this.maxHitPoint *= (10 + level);
        this.maxHitPoint /= 10;
        this.maxHitPoint = this.monsterData.AddCalcLevelupQuestHPValue( maxHitPoint );

        // All four attack and defense values go through the same (10 + level) / 10 scaling, each
        // followed by the matching level-up adjustment on the monster data.
        this.attack *= (10 + level);
        this.attack /= 10;
        this.attack = this.monsterData.AddCalcLevelupQuestAttackValue( attack );

        this.attack2 *= (10 + level);
        this.attack2 /= 10;
        this.attack2 = this.monsterData.AddCalcLevelupQuestAttackValue( attack2 );

        this.defense *= (10 + level);
        this.defense /= 10;
        this.defense = this.monsterData.AddCalcLevelupQuestDefenseValue( defense );

        this.defense2 *= (10 + level);
        this.defense2 /= 10;
        this.defense2 = this.monsterData.AddCalcLevelupQuestDefenseValue( defense2 );

        // HP starts full, and it is set only after all scaling so that it equals the final
        // maximum.
        this.hitPoint = this.maxHitPoint;

        // 納品レアリティ
        RequestPoint = this.monsterData.GetGeneralParameter();

        // Every effect value is zeroed, and the arrays are reallocated on each call. This matters
        // because the property loop asserts that each slot is still zero before writing, and a
        // reused object must not keep values from an earlier initialization.
        this.reactingCount = 0;

        this.dodgeProbability = 0;
        this.criticalProbability = 0;

        this.damageAbsorbRate = 0;
        this.damageDecoilRate = 0;

        this.resistanceRate = 0;

        // The arrays are sized 6 and 10 and indexed by casting STATUS and PARAMETER values. The
        // loop and the getters index them only after the matching validity check.
        this.arrayStatusAilmentProbability = new int[6];
        this.arrayStatusAilmentTerm = new int[6];

        this.arrayParameterChangeValue = new int[10];
        this.arrayParameterChangeValueImmediate = new int[10];

        this.arrayParameterChangeTerm = new int[10];
        this.arrayParameterChangeTermImmediate = new int[10];

        // If the monster has no property record, the lookup gives null and every effect stays at
        // zero.
        CFixedPropertyData propertyData = CGameData.GetFixedPropertyData( monsterData.propertyID );
        if( propertyData != null )
        {
            // Exactly two effect slots are read. A slot whose category fails the validity check is
            // skipped and leaves no trace.
            for( int i = 0; i < 2; ++i )
            {
                CFixedPropertyData.PROPERTY_CATEGORY category = propertyData.arrayEffect[i].category;
                if( !CFixedPropertyData.IsPropertyCategoryIDValid( category ) )
                {
                    continue;
                }

                if( category == CFixedPropertyData.PROPERTY_CATEGORY.DODGE_PROBABILITY )
                {
                    // Each zero assertion flags a property that lists the same category in both
                    // slots.
                    Global.Assert( this.dodgeProbability == 0 );
                    this.dodgeProbability = propertyData.arrayEffect[i].param1;
                }
                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.CRITICAL )
                {
                    Global.Assert( this.criticalProbability == 0 );
                    this.criticalProbability = propertyData.arrayEffect[i].param1;
                }
                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.ABSORB_DAMAGE )
                {
                    Global.Assert( this.damageAbsorbRate == 0 );
                    this.damageAbsorbRate = propertyData.arrayEffect[i].param1;
                }

                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.DECOIL_DAMAGE )
                {
                    Global.Assert( this.damageDecoilRate == 0 );
                    this.damageDecoilRate = propertyData.arrayEffect[i].param1;
                }

                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.STATUS_RESISTANCE )
                {
                    Global.Assert( this.resistanceRate == 0 );
                    this.resistanceRate = propertyData.arrayEffect[i].param1;
                }

                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_STATUS )
                {
                    // In a status effect, param1 names the ailment, param2 is its chance and
                    // param3 is its term. The status value is cast straight from the data, so the
                    // validity check guards the array index.
                    CGameData.STATUS statusAilment = (CGameData.STATUS)propertyData.arrayEffect[i].param1;
                    if( !CGameData.IsStatusAilmentEffectValid( statusAilment ) )
                    {
                        // An invalid ailment is only asserted, and both status arrays stay
                        // untouched.
                        Global.Assert( false );
                    }
                    else
                    {
                        Global.Assert( this.arrayStatusAilmentProbability[(int)statusAilment] == 0 );
                        this.arrayStatusAilmentProbability[(int)statusAilment] = propertyData.arrayEffect[i].param2;
                        Global.Assert( this.arrayStatusAilmentTerm[(int)statusAilment] == 0 );
                        this.arrayStatusAilmentTerm[(int)statusAilment] = propertyData.arrayEffect[i].param3;
                    }
                }

                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY )
                {
                    // Parameter effects use the same layout: param1 is the parameter, param2 the
                    // value and param3 the term. This category fills the ordinary arrays, while
                    // the FIX category below fills the Immediate arrays.
                    CGameData.PARAMETER parameter = (CGameData.PARAMETER)propertyData.arrayEffect[i].param1;
                    if( !CGameData.IsParameterEffectValid( parameter ) )
                    {
                        Global.Assert( false );
                    }
                    else
                    {
                        Global.Assert( this.arrayParameterChangeValue[(int)parameter] == 0 );
                        this.arrayParameterChangeValue[(int)parameter] = propertyData.arrayEffect[i].param2;
                        Global.Assert( this.arrayParameterChangeTerm[(int)parameter] == 0 );
                        this.arrayParameterChangeTerm[(int)parameter] = propertyData.arrayEffect[i].param3;
                    }

                }
                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY_FIX )
                {
                    // Same handling as above, but it writes the Immediate value and term arrays.
                    CGameData.PARAMETER parameter = (CGameData.PARAMETER)propertyData.arrayEffect[i].param1;
                    if( !CGameData.IsParameterEffectValid( parameter ) )
                    {
                        Global.Assert( false );
                    }
                    else
                    {
                        Global.Assert( this.arrayParameterChangeValueImmediate[(int)parameter] == 0 );
                        this.arrayParameterChangeValueImmediate[(int)parameter] = propertyData.arrayEffect[i].param2;
                        Global.Assert( this.arrayParameterChangeTermImmediate[(int)parameter] == 0 );
                        this.arrayParameterChangeTermImmediate[(int)parameter] = propertyData.arrayEffect[i].param3;
                    }

                }
            }
        }

        // 属性帯電
        if (isColorChargeValid)
        {
            // The monster keeps its data's color charge only when the caller allows charges;
            // otherwise it is NONE.
            this.colorCharge = this.monsterData.GetColorCharge();
        }
        else
        {
            this.colorCharge = CGameData.COLOR_CHARGE.NONE;
        }

		// Model
        CModel[] modelArray = new CModel[1];
        int modelID = this.monsterData.modelID;
        // The monster always gets exactly one model. A quest-condition target additionally starts
        // a color animation toward a grey of 0.7 per channel.
        modelArray[0] = CSingleton<CModelManager>.Instance.CreateMonsterModel( modelID );
        if( isQuestConditionTarget )
        {
            modelArray[0].StartColorAnimation( new Color( 0.7f, 0.7f, 0.7f ), 2.0f );
        }

        // The base class receives the one-element model array, the grid position as nX and nZ, and
        // the flags and level set above.
        base.Initialize( CQuestCreature.TYPE.MONSTER, this.characterID, map, nX, nZ, direction, modelArray, true,
                    isExtended, isColorChargeValid, this.level );

        // The move target is cleared last, so a freshly initialized monster never carries an old
        // destination.
        ClearTargetLocation();
    }

    /// <summary>
    /// Forwards location.x as nX and location.y as nZ to the coordinate overload.
    /// </summary>
    public void Initialize(
        int characterID,
        int level,
        CQuestMap map,
        SVectorI2 location,
        DIRECTION direction,
        bool isQuestConditionTarget,
        int generation,
        bool isExtended,
        bool isColorChargeValid
        )
    {
        Initialize( characterID, level, map, location.x, location.y, direction,
            isQuestConditionTarget, generation,
            isExtended,
            isColorChargeValid
            );
    }

    /// <summary>
    /// Sets up a monster whose stats grow linearly with level. Max HP is hp + extendedHP * level:
    /// for example hp 40, extended HP 5 and level 4 give 60. Attack and defense add their drop item
    /// level times level in the same way. The delivery value adds the third drop item level times
    /// level to the general parameter. The effect, charge and model steps match Initialize.
    /// </summary>
    public void InitializeRequest(
        int characterID,
        int level,
        CQuestMap map,
        int nX, int nZ,
        DIRECTION direction,
        bool isQuestConditionTarget,
        int generation,
        bool isExtended,
        bool isColorChargeValid 
        )
    {
        if( !CGameData.IsMonsterIDValid( characterID ) )
        {
            Global.Assert( false );
            characterID = 1;
        }
        this.characterID = characterID;

        this.level = level;
        this.generation = generation;

        this.isExtended = isExtended;

        // 固定データ
        this.monsterData = CGameData.GetFixedMonsterData( this.characterID );

        // 最大HP
        this.maxHitPoint = this.monsterData.hp + (this.monsterData.GetExtendedHP() * level);

        // 攻撃力/防御力
        this.attack = this.monsterData.attack + (this.monsterData.arrayDropItem[0].level * level);
        if (attack2 <= 0)
        {
            attack2 = attack;
        }
        this.defense = this.monsterData.defense + (this.monsterData.arrayDropItem[1].level * level);
        if (defense2 <= 0)
        {
            defense2 = defense;
        }

        // 負の値では困るかもしれないので制限しておきます
        this.maxHitPoint = Mathf.Max(this.maxHitPoint, 1);
        // Attack and defense are floored at 0 while max HP is floored at 1. Because of that, HP
        // can start above zero and GetHPRate's guard against a zero divisor is not hit after this
        // initializer.
        this.attack = Mathf.Max(this.attack, 0);
        this.attack2 = Mathf.Max(this.attack2, 0);
        this.defense = Mathf.Max(this.defense, 0);
        this.defense2 = Mathf.Max(this.defense2, 0);

        // HP starts at the clamped maximum.
        this.hitPoint = this.maxHitPoint;

        // 納品レアリティ
        RequestPoint = this.monsterData.GetGeneralParameter() + (this.monsterData.arrayDropItem[2].level * level);

        this.reactingCount = 0;

        this.dodgeProbability = 0;
        this.criticalProbability = 0;

        this.damageAbsorbRate = 0;
        this.damageDecoilRate = 0;

        this.resistanceRate = 0;

        this.arrayStatusAilmentProbability = new int[6];
        this.arrayStatusAilmentTerm = new int[6];

        this.arrayParameterChangeValue = new int[10];
        this.arrayParameterChangeValueImmediate = new int[10];

        this.arrayParameterChangeTerm = new int[10];
        this.arrayParameterChangeTermImmediate = new int[10];

        // Property effects are read exactly as in Initialize, with the same zero assertions and
        // the same validity checks before array indexing.
        CFixedPropertyData propertyData = CGameData.GetFixedPropertyData( monsterData.propertyID );
        if( propertyData != null )
        {
            for( int i = 0; i < 2; ++i )
            {
                CFixedPropertyData.PROPERTY_CATEGORY category = propertyData.arrayEffect[i].category;
                if( !CFixedPropertyData.IsPropertyCategoryIDValid( category ) )
                {
                    continue;
                }

                if (category == CFixedPropertyData.PROPERTY_CATEGORY.DODGE_PROBABILITY)
                {
                    Global.Assert(this.dodgeProbability == 0);
                    this.dodgeProbability = propertyData.arrayEffect[i].param1;
                }

                if( category == CFixedPropertyData.PROPERTY_CATEGORY.CRITICAL )
                {
                    Global.Assert( this.criticalProbability == 0 );
                    this.criticalProbability = propertyData.arrayEffect[i].param1;
                }

                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.ABSORB_DAMAGE )
                {
                    Global.Assert( this.damageAbsorbRate == 0 );
                    this.damageAbsorbRate = propertyData.arrayEffect[i].param1;
                }

                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.DECOIL_DAMAGE )
                {
                    Global.Assert( this.damageDecoilRate == 0 );
                    this.damageDecoilRate = propertyData.arrayEffect[i].param1;
                }

                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.STATUS_RESISTANCE )
                {
                    Global.Assert( this.resistanceRate == 0 );
                    this.resistanceRate = propertyData.arrayEffect[i].param1;
                }

                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_STATUS )
                {
                    CGameData.STATUS statusAilment = (CGameData.STATUS)propertyData.arrayEffect[i].param1;
                    if( !CGameData.IsStatusAilmentEffectValid( statusAilment ) )
                    {
                        Global.Assert( false );
                    }
                    else
                    {
                        Global.Assert( this.arrayStatusAilmentProbability[(int)statusAilment] == 0 );
                        this.arrayStatusAilmentProbability[(int)statusAilment] = propertyData.arrayEffect[i].param2;
                        Global.Assert( this.arrayStatusAilmentTerm[(int)statusAilment] == 0 );
                        this.arrayStatusAilmentTerm[(int)statusAilment] = propertyData.arrayEffect[i].param3;
                    }
                }

                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY )
                {
                    CGameData.PARAMETER parameter = (CGameData.PARAMETER)propertyData.arrayEffect[i].param1;
                    if( !CGameData.IsParameterEffectValid( parameter ) )
                    {
                        Global.Assert( false );
                    }
                    else
                    {
                        Global.Assert( this.arrayParameterChangeValue[(int)parameter] == 0 );
                        this.arrayParameterChangeValue[(int)parameter] = propertyData.arrayEffect[i].param2;
                        Global.Assert( this.arrayParameterChangeTerm[(int)parameter] == 0 );
                        this.arrayParameterChangeTerm[(int)parameter] = propertyData.arrayEffect[i].param3;
                    }

                }
                else if( category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY_FIX )
                {
                    CGameData.PARAMETER parameter = (CGameData.PARAMETER)propertyData.arrayEffect[i].param1;
                    if( !CGameData.IsParameterEffectValid( parameter ) )
                    {
                        Global.Assert( false );
                    }
                    else
                    {
                        Global.Assert( this.arrayParameterChangeValueImmediate[(int)parameter] == 0 );
                        this.arrayParameterChangeValueImmediate[(int)parameter] = propertyData.arrayEffect[i].param2;
                        Global.Assert( this.arrayParameterChangeTermImmediate[(int)parameter] == 0 );
                        this.arrayParameterChangeTermImmediate[(int)parameter] = propertyData.arrayEffect[i].param3;
                    }

                }
            }
        }

        // 属性帯電
        if (isColorChargeValid)
        {
            this.colorCharge = this.monsterData.GetColorCharge();
        }
        else
        {
            this.colorCharge = CGameData.COLOR_CHARGE.NONE;
        }

		// Model
        CModel[] modelArray = new CModel[1];
        int modelID = this.monsterData.modelID;
        // As in Initialize, one model is created and tinted when the monster is a quest-condition
        // target.
        modelArray[0] = CSingleton<CModelManager>.Instance.CreateMonsterModel( modelID );
        if( isQuestConditionTarget )
        {
            modelArray[0].StartColorAnimation( new Color( 0.7f, 0.7f, 0.7f ), 2.0f );
        }

        base.Initialize( CQuestCreature.TYPE.MONSTER, this.characterID, map, nX, nZ, direction, modelArray, true,
                    isExtended, isColorChargeValid, this.level );

        // The move target is cleared after the base setup, as in Initialize.
        ClearTargetLocation();
    }

    public void InitializeRequest(
        int characterID,
        int level,
        CQuestMap map,
        SVectorI2 location,
        DIRECTION direction,
        bool isQuestConditionTarget,
        int generation,
        bool isExtended,
        bool isColorChargeValid
        )
    {
        // Forwards location.x as nX and location.y as nZ.
        InitializeRequest( characterID, level, map, location.x, location.y, direction,
            isQuestConditionTarget, generation,
            isExtended,
            isColorChargeValid
            );
    }

    public override int GetCharacterID()
    {
        return this.characterID;
    }
    public int GetLevel()
    {
        return this.level;
    }
    public int GetGeneration()
    {
        return this.generation;
    }
    public bool IsGenerated()
    {
        // A generation of zero or less counts as not generated.
        return (this.generation > 0);
    }
    public bool IsExtended() 
    {
        return this.isExtended;
    }
    public override int GetReactingCount()
    {
        return this.reactingCount;
    }
    public override int GetAntiBadCount()
    {
        return 0;
    }
    public override int GetAwaked()
    {
        return -1;
    }
    public int GetRequestPoint()
    {
        return this.RequestPoint;
    }
    public override int GetMaxHitPoint()
    {
        return this.maxHitPoint;
    }
    public override int GetHitPoint()
    {
        return this.hitPoint;
    }
    /// <summary>
    /// The requested value is clamped to 0..maxHitPoint before it is stored, and the clamped value
    /// is returned. For example, 500 with a max of 120 stores and returns 120.
    /// </summary>
    public override int SetHitPoint( int value )
    {
        // HPの範囲を制限する
        value = Global.Range( value, 0, this.maxHitPoint );
        this.hitPoint = value;

        return value;
    }
    public override void AddHitPoint( int addValue )
    {
        // The bounds are passed as maxHitPoint and 0, matching SetHitPoint's range.
        Global.LimAdd( ref this.hitPoint, addValue, this.maxHitPoint, 0 );
    }
    public override void SubHitPoint( int subValue )
    {
        // Uses the same bounds as AddHitPoint, with 0 as the floor, unlike the poison step in
        // UpdateAtTurnEnd.
        Global.LimSub( ref this.hitPoint, subValue, this.maxHitPoint, 0 );
    }
    public float GetHPRate()
    {
        // A max of zero or less would divide by zero, so the method asserts and returns 0 instead.
        if( maxHitPoint <= 0 )
        {
            Global.Assert( false );
            return 0.0f;
        }

        // For example, 30 HP of 120 gives 0.25.
        return (float)hitPoint / (float)maxHitPoint;
    }
    public override int GetAttack( bool isNight )
    {
        // The percentage change starts from the creature's parameter difference for CHANGEABLE_TOP
        // and may then gain a terrain bonus.
        int difference = GetParameterDifference( CGameData.PARAMETER.CHANGEABLE_TOP );

        // 地形：モンスター専用
        CFixedPanelData panel = CGameData.GetFixedPanelData( (ushort)map.GetMapPartType( location ) );
        // The terrain bonus is read from the panel type at the monster's current location. The
        // block runs only when the assertion on the panel lookup returns true.
        if( Global.Assert( panel != null ) )
        {
            int influenceID = panel.influenceID;
            if( CGameData.IsInfluenceIDValid( influenceID ) )
            {
                CFixedInfluenceData terrainInfluence = CGameData.GetFixedInfluenceData( influenceID );
                // Only a terrain-effect influence whose first power equals 2 affects attack;
                // GetDefense looks for 3 instead. The matching influence's second power is added
                // to the difference.
                if( Global.Assert( terrainInfluence != null )
                    && (terrainInfluence.category == CFixedInfluenceData.CATEGORY.TERRAIN_EFFECT)
                    && (terrainInfluence.arrayPower[0] == 2)
                    )
                {
                    difference += terrainInfluence.arrayPower[1];
                }
            }
        }

        // Extended monsters always use the second attack, and other monsters use it only at night.
        // The chosen base value and the summed difference then go to Global.AddPercentage.
        return Global.AddPercentage( (isExtended || isNight) ? attack2 : attack, difference );
    }

    public int GetOriginalAttack( bool isNight )
    {
        // Returns the same base value as GetAttack picks, without parameter changes or terrain.
        return (isExtended || isNight) ? attack2 : attack;
    }

    public override int GetDefense( bool isNight )
    {
        // Defense takes its parameter difference from DEFENSE, and its terrain bonus applies only
        // when the first power equals 3.
        int difference = GetParameterDifference( CGameData.PARAMETER.DEFENSE );

        // 地形：モンスター専用
        CFixedPanelData panel = CGameData.GetFixedPanelData( (ushort)map.GetMapPartType( location ) );
        if( Global.Assert( panel != null ) )
        {
            int influenceID = panel.influenceID;
            if( CGameData.IsInfluenceIDValid( influenceID ) )
            {
                CFixedInfluenceData terrainInfluence = CGameData.GetFixedInfluenceData( influenceID );
                if( Global.Assert( terrainInfluence != null )
                    && (terrainInfluence.category == CFixedInfluenceData.CATEGORY.TERRAIN_EFFECT)
                    && (terrainInfluence.arrayPower[0] == 3)
                    )
                {
                    difference += terrainInfluence.arrayPower[1];
                }
            }
        }

        // The second defense is used when the monster is extended or it is night.
        return Global.AddPercentage( (isExtended || isNight) ? defense2 : defense, difference );
    }
    public int GetOriginalDefense( bool isNight )
    {
        // Returns the unadjusted base defense under the same extended-or-night rule.
        return (isExtended || isNight) ? defense2 : defense;
    }

    /// <summary>
    /// Shows a move value picked like GetMove's, but it skips GetMove's cap of 6 before the
    /// fallback and its halving under SLOW.
    /// </summary>
    public override void UpdateMoveSpriteUI( UISprite moveSpriteUI, bool isNight )
    {
        int move;
        if (isExtended || isNight)
        {
            move = this.monsterData.arrayDropItem[2].level;
            if( move <= 0 )
            {
                move = this.monsterData.move;
            }
        }
        else
        {
            move = this.monsterData.move;
        }
        // The value is clamped to 0..6 before the sprite name is built. For example, a move of 8
        // displays as 6.
        move = Global.Range(move, 0, 6);
        // The sprite name is the fixed prefix with the clamped number appended.
        moveSpriteUI.spriteName = "04_prt_map_num_" + move;
    }

    public int GetdodgeProbability()
    {
        return dodgeProbability;
    }
    public override int GetCriticalProbability()
    {
        return this.criticalProbability;
    }

    public override int GetDamageAbsorbRate()
    {
        return this.damageAbsorbRate;
    }

    public override int GetDamageDecoilRate()
    {
        return this.damageDecoilRate;
    }

    public int GetResistanceRate()
    {
        return this.resistanceRate;
    }

    public override int GetStatusAilmentProbability( CGameData.STATUS status )
    {
        // The status is checked before it indexes the six-slot array; an invalid status asserts
        // and reads as 0.
        if( !CGameData.IsStatusAilmentEffectValid( status ) )
        {
            Global.Assert( false );
            return 0;
        }

        return this.arrayStatusAilmentProbability[(int)status];
    }
    public override int GetStatusAilmentTerm( CGameData.STATUS status )
    {
        if( !CGameData.IsStatusAilmentEffectValid( status ) )
        {
            Global.Assert( false );
            return 0;
        }

        return this.arrayStatusAilmentTerm[(int)status];
    }

    public override int GetParameterChangeValue( CGameData.PARAMETER parameter )
    {
        // Each parameter getter checks validity before indexing its ten-slot array; an invalid
        // parameter asserts and returns 0.
        if( !CGameData.IsParameterEffectValid( parameter ) )
        {
            Global.Assert( false );
            return 0;
        }

        return this.arrayParameterChangeValue[(int)parameter];
    }
    public override int GetParameterChangeValueImmediate( CGameData.PARAMETER parameter )
    {
        if( !CGameData.IsParameterEffectValid( parameter ) )
        {
            Global.Assert( false );
            return 0;
        }

        return this.arrayParameterChangeValueImmediate[(int)parameter];
    }
    public override int GetParameterChangeTerm( CGameData.PARAMETER parameter )
    {
        if( !CGameData.IsParameterEffectValid( parameter ) )
        {
            Global.Assert( false );
            return 0;
        }

        return this.arrayParameterChangeTerm[(int)parameter];
    }
    public override int GetParameterChangeTermImmediate( CGameData.PARAMETER parameter )
    {
        if( !CGameData.IsParameterEffectValid( parameter ) )
        {
            Global.Assert( false );
            return 0;
        }

        return this.arrayParameterChangeTermImmediate[(int)parameter];
    }

    public SVectorI2 GetTargetLocation() 
    {
        return this.targetLocation;
    }
    public void SetTargetLocation( SVectorI2 targetLocation ) 
    {
        this.targetLocation = targetLocation;
    }
    public void ClearTargetLocation()
    {
        // (-1, -1) is the value both initializers leave the target in.
        targetLocation.Set( -1, -1 );
    }

    public override CGameData.COLOR_CHARGE GetColorCharge()
    {
        return this.colorCharge;
    }
    public CFixedMonsterData GetMonsterData()
    {
        return this.monsterData;
    }
    public int GetSearchRange()
    {
        return this.monsterData.searchRange;
    }
    /// <summary>
    /// Move range: an extended monster, or any monster at night, uses the third drop item level.
    /// </summary>
    public int GetMove( bool isNight )
    {
        int move;
        if (isExtended ||  isNight)
        {
            move = this.monsterData.arrayDropItem[2].level;
            // The cap of 6 is applied before the fallback. So a level of 9 becomes 6, while a
            // level of 0 or less falls back to the base move, which is not capped here.
            move = Mathf.Min(move, 6);
            if( move <= 0 )
            {
                move = this.monsterData.move;
            }
        }
        else
        {
            move = this.monsterData.move;
        }

        // SLOW halves the result through Global.DivRoundUp, after the night and extended choice.
        if( GetStatus() == CGameData.STATUS.SLOW )
        {
            move = Global.DivRoundUp( move, 2 );
        }

        return move;
    }
    public bool GetInterruptFlag()
    {
        return this.monsterData.interruptFlag;
    }
    public override CGameData.SPECIES GetSpecies()
    {
        return this.monsterData.species;
    }
    public CGameData.ATTRIBUTE GetStrongAttribute()
    {
        return this.monsterData.strongAttribute;
    }
    public CGameData.ATTRIBUTE GetWeakAttribute()
    {
        return this.monsterData.weakAttribute;
    }

    public CFixedMonsterData.MOVE_ALGO_TYPE GetNormalCautiousAlgo()
    {
        return monsterData.cautiousAlgorithmID;
    }

    public CFixedMonsterData.MOVE_ALGO_TYPE GetNormalUsualAlgo()
    {
        return monsterData.usualAlgorithmID;
    }

    public override void SetMotionID( MOTION_ID motionID )
    {
        // Motions go only to the first inherited model. The initializers pass a one-element model
        // array to the base class.
        this.arrayModel[0].SetMotionID( motionID );
    }

    public override void UpdateAtTurnEnd()
    {
        // Poison removes a twentieth of the current HP, at least 1. For example, 130 HP loses 6,
        // and 15 HP loses 1 because 15 / 20 is 0.
        if( GetStatus() == CGameData.STATUS.POISON )
        {
            int damageValue = this.hitPoint / 20;
            damageValue = Mathf.Max( damageValue, 1 );
            // The floor passed here is 1 rather than the 0 that SubHitPoint uses.
            Global.LimSub( ref this.hitPoint, damageValue, this.maxHitPoint, 1 );
        }

        // The base turn-end update runs after poison damage has been applied.
        base.UpdateAtTurnEnd();
    }

    /*--variable--------------------------------------------------------------------------*/
    private int characterID;                        // モンスターID
    private int level;                              // LORD関係
    private int generation;
    /// <summary>
    /// Set by both initializers. It picks extended HP and it makes the second attack, second
    /// defense and second move apply even outside night.
    /// </summary>
    private bool isExtended;

    private CFixedMonsterData monsterData;          // モンスター固定データ

    private int maxHitPoint;                        // 最大HP
    private int hitPoint;                           // HP

    private int attack;                             // 攻撃力
    private int attack2;							// 攻撃力大地上 or 凶暴
    private int defense;                            // 防御力
    private int defense2;							// 防御力水中 or 頑強

    private int RequestPoint;                       // 納品レアリティ

    /// <summary>
    /// Reset to 0 by both initializers and returned by GetReactingCount.
    /// </summary>
    private int reactingCount;
    private int dodgeProbability;                   // 回避率
    private int criticalProbability;                // クリティカル確率

    private int damageAbsorbRate;                   // ダメージ吸収発生率
    private int damageDecoilRate;                   // ダメージ軽減発生率

    private int resistanceRate;                     // 異常状態抵抗率

    private int[] arrayStatusAilmentProbability;    // 異常が発動する確率（[状態異常種類]で要素アクセス）
    private int[] arrayStatusAilmentTerm;           // 異常状態継続ターン（[状態異常種類]で要素アクセス）

    private int[] arrayParameterChangeValue;	    // 効果による能力値の変動値（[パラメータ種類]で要素アクセス）
    private int[] arrayParameterChangeValueImmediate;  // 効果による能力値の変動値固定（[パラメータ種類]で要素アクセス）

    private int[] arrayParameterChangeTerm;		    // 効果による能力値の変動の継続ターン数（[パラメータ種類]で要素アクセス）
    private int[] arrayParameterChangeTermImmediate;	// 効果による能力値の変動の継続ターン数（[パラメータ種類]で要素アクセス）

    private SVectorI2 targetLocation;               // AI移動ルーチンで設定される、移動先（到達地点）のロケーション

    private CGameData.COLOR_CHARGE colorCharge;     // 属性装備帯電
}
