/*
 * A town non-player character built from character data rather than from a party. Initialize reads
 * hit points, base stats and the highest value of each property category for the character ID. It
 * then builds one character model with the weapon hidden and passes it to CTownCreature. The
 * getters serve those cached values. Attack, defense and gather are adjusted by the current
 * parameter difference, and poison drains hit points at turn end.
 */
using UnityEngine;
using System;

public class CTownNonPlayer : CTownCreature {

	int maxHitPoint;
	int hitPoint;

	int attack;
	int defense;
	int gather;

	int reactingCount;

	// partyから持ってくる
	int criticalProbability;
	int skillBonus;
	int healingBonus;
	bool[] arrayForteSpecies;
	int damageAbsorbRate;
	int damageDecoilRate;
	int[] arrayAttributeAttack;
	int[] arrayAttributeDefense;
	int[] arrayStatusAilmentProbability;
	int[] arrayStatusAilmentTerm;
	int[] arrayParameterChangeValue;
	int[] arrayParameterChangeValueImmediate;
	int[] arrayParameterChangeTerm;
	int[] arrayParameterChangeTermImmediate;

	public CTownNonPlayer() {
	}

	public void Initialize( int characterID, CQuestMap map, int nX, int nZ ) {
		// An invalid ID asserts and falls back to character 1.
		if( !CGameData.IsCharacterIDValid( characterID ) ) {
			Global.Assert( false );
			characterID = 1;
		}
		
		maxHitPoint = CGameData.GetCharacterMaxHitPoint( characterID );
		// Starts at full health.
		hitPoint = maxHitPoint;

		attack  = CGameData.GetCharacterAttack( characterID );
		defense = CGameData.GetCharacterDefense( characterID );
		gather  = CGameData.GetCharacterGather( characterID );

		// The reacting count starts at 0, and nothing here changes it.
		reactingCount = 0;

		// キャラパラメータ
		{
			criticalProbability = CGameData.GetCharacterPropertyParam1Max( characterID, CFixedPropertyData.PROPERTY_CATEGORY.CRITICAL );
			skillBonus = CGameData.GetCharacterPropertyParam1Max( characterID, CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_SKILL_POWER );

			healingBonus = CGameData.GetCharacterPropertyParam1Max( characterID, CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_HEALING_POWER );
			
			arrayForteSpecies = new bool[20];
			CGameData.GetCharacterForteSpecies( characterID, arrayForteSpecies );
			
			
			damageAbsorbRate = CGameData.GetCharacterPropertyParam1Max( characterID, CFixedPropertyData.PROPERTY_CATEGORY.ABSORB_DAMAGE );
			
			damageDecoilRate = CGameData.GetCharacterPropertyParam1Max( characterID, CFixedPropertyData.PROPERTY_CATEGORY.DECOIL_DAMAGE );

			arrayAttributeAttack = new int[6];
			arrayAttributeDefense = new int[6];
			int tempParam2;
			// There are six attribute slots for attack and six for defense. Only the first value
			// of each pair is kept; the second goes to tempParam2 and is dropped.
			for( int i = 0; i < 6; i++ ) {
				CGameData.GetCharacterPropertyParam2Max( characterID, CFixedPropertyData.PROPERTY_CATEGORY.ATTRIBUTE_ATTACK,  i, out arrayAttributeAttack[i],  out tempParam2 );
				CGameData.GetCharacterPropertyParam2Max( characterID, CFixedPropertyData.PROPERTY_CATEGORY.ATTRIBUTE_DEFENSE, i, out arrayAttributeDefense[i], out tempParam2 );
			}

			arrayStatusAilmentProbability = new int[6];
			arrayStatusAilmentTerm = new int[6];
			// The status arrays are indexed by the STATUS enum cast to int, with probability and
			// term read as one pair per status.
			for( int i = 0; i < 6; i++ ) {
				CGameData.GetCharacterPropertyParam2Max( characterID, CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_STATUS, i, out arrayStatusAilmentProbability[i], out arrayStatusAilmentTerm[i] );
			}
			
			arrayParameterChangeValue = new int[10];
			arrayParameterChangeValueImmediate = new int[10];
			arrayParameterChangeTerm = new int[10];
			arrayParameterChangeTermImmediate = new int[10];
			// Ten parameter slots: this loop fills value and term from the temporary category, and
			// the next loop fills the Immediate pair from the _FIX category.
			for( int i = 0; i < 10; i++ ) {
				CGameData.GetCharacterPropertyParam2Max( characterID, CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY,     i, out arrayParameterChangeValue[i], out arrayParameterChangeTerm[i] );
			}
			for( int i = 0; i < 10; i++ ) {
				CGameData.GetCharacterPropertyParam2Max( characterID, CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY_FIX, i, out arrayParameterChangeValueImmediate[i], out arrayParameterChangeTermImmediate[i] );
			}
		}

		// ダミー
		CModel[] arrayModel = new CModel[1];
		// A single-model array; the weapon is hidden and the town idle motion set before the base
		// receives it.
		arrayModel[0] = CSingleton<CModelManager>.Instance.CreateCharacterModel( CGameData.GetCharaModelID( characterID ), CGameData.GetWeaponModelID( characterID ), false );
		arrayModel[0].SetActiveWeapon( false );	// 非表示でスタート
		arrayModel[0].SetMotionID( MOTION_ID.WAIT_TOWN );
			
		base.Initialize( CQuestCreature.TYPE.NPC, characterID, map, nX, nZ, DIRECTION.DIRECTION_DOWN, arrayModel );
	}

	public void Initialize( int characterID, CQuestMap map, SVectorI2 location ) {
		Initialize( characterID, map, location.x, location.y );
	}
	
	public override int GetMaxHitPoint() {
		return maxHitPoint;
	}
		
	public override int GetHitPoint() {
		return hitPoint;
	}
	public override int SetHitPoint( int value ) {
		// Clamped to 0..maxHitPoint, and the stored value is returned. With a max of 80, 120
		// stores and returns 80, and -5 gives 0.
		value = Global.Range( value, 0, maxHitPoint );
		hitPoint = value;
		return value;
	}
	public override void AddHitPoint( int addValue ) {
		// Passes maxHitPoint and 0 as the limits, the same bounds SetHitPoint clamps to.
		Global.LimAdd( ref hitPoint, addValue, maxHitPoint, 0 );
	}
	public override void SubHitPoint( int subValue ) {
		Global.LimSub( ref hitPoint, subValue, maxHitPoint, 0 );
	}

	public override int GetReactingCount() {
		return reactingCount;
	}
	
	public override int GetAntiBadCount() {
		return 0;
	}
	
	public override int GetAwaked() {
		return -1;
	}

	public override int GetAttack( bool isNight ) {
		// isNight is ignored here and in GetDefense. The stored base value is scaled by
		// Global.AddPercentage with the parameter difference, as GetGather does too.
		return Global.AddPercentage( attack, GetParameterDifference( CGameData.PARAMETER.CHANGEABLE_TOP ) );
	}

	public override int GetDefense( bool isNight ) {
		return Global.AddPercentage( defense, GetParameterDifference( CGameData.PARAMETER.DEFENSE ) );
	}

	public int GetGather() {
		return Global.AddPercentage( gather, GetParameterDifference( CGameData.PARAMETER.GATHER ) );
	}

	public override void UpdateMoveSpriteUI( UISprite moveSpriteUI, bool isNight ) {
	}

	public override int GetCriticalProbability() {
		return criticalProbability;
	}
	
	public int GetSkillBonus() {
		return skillBonus;
	}

	public int GetHealingBonus() {
		return healingBonus;
	}

	public override int GetDamageAbsorbRate() {
		return damageAbsorbRate;
	}
	
	public override int GetDamageDecoilRate() {
		return damageDecoilRate;
	}

	public override int GetStatusAilmentProbability( CGameData.STATUS status ) {
		// A status outside the accepted range asserts and returns 0 instead of indexing the
		// six-slot arrays.
		if( !CGameData.IsStatusAilmentEffectValid( status ) ) {
			Global.Assert( false );
			return 0;
		}
		return arrayStatusAilmentProbability[(int)status];
	}
	public override int GetStatusAilmentTerm( CGameData.STATUS status ) {
		if( !CGameData.IsStatusAilmentEffectValid( status ) ) {
			Global.Assert( false );
			return 0;
		}
		return arrayStatusAilmentTerm[(int)status];
	}

	public override int GetParameterChangeValue( CGameData.PARAMETER parameter ) {
		// Each parameter getter checks IsParameterEffectValid before indexing its ten-slot array
		// and returns 0 on a bad parameter.
		if( !CGameData.IsParameterEffectValid( parameter ) ) {
			Global.Assert( false );
			return 0;
		}
		return arrayParameterChangeValue[(int)parameter];
	}
	public override int GetParameterChangeValueImmediate( CGameData.PARAMETER parameter ) {
		if( !CGameData.IsParameterEffectValid( parameter ) ) {
			Global.Assert( false );
			return 0;
		}
		return arrayParameterChangeValueImmediate[(int)parameter];
	}
	public override int GetParameterChangeTerm( CGameData.PARAMETER parameter ) {
		if( !CGameData.IsParameterEffectValid( parameter ) ) {
			Global.Assert( false );
			return 0;
		}
		return arrayParameterChangeTerm[(int)parameter];
	}
	public override int GetParameterChangeTermImmediate( CGameData.PARAMETER parameter ) {
		if( !CGameData.IsParameterEffectValid( parameter ) ) {
			Global.Assert( false );
			return 0;
		}
		return arrayParameterChangeTermImmediate[(int)parameter];
	}

	/// <summary>
	/// NPCs report no species and a NONE colour charge, whatever the character data says.
	/// </summary>
	public override CGameData.SPECIES GetSpecies() {
		return CGameData.SPECIES.NONE;
	}

	public override CGameData.COLOR_CHARGE GetColorCharge() {
		return CGameData.COLOR_CHARGE.NONE;
	}
	
	public override void SetMotionID( MOTION_ID motionID ) {
		// Uses the inherited arrayModel field; the array built in Initialize was a local that was
		// passed to the base.
		arrayModel[0].SetMotionID( motionID );
	}

	public override void UpdateAtTurnEnd() {
		if( GetStatus() == CGameData.STATUS.POISON ) {
			// Poison takes 5 percent of max hit points, at least 1. A max of 80 loses 4, and a max
			// of 15 loses 1.
			int damage = maxHitPoint/20;
			damage = Mathf.Max( damage, 1 );

			// Passes 1 as the lower limit, where SubHitPoint passes 0.
			Global.LimSub( ref hitPoint, damage, maxHitPoint, 1 );
		}

		// The base turn-end update runs after the poison tick.
		base.UpdateAtTurnEnd();
	}
}
