/*
 * One row of pot data: display text, an unlock rank, two prices, and an effect with an optional
 * condition, each paired with an int value.
 */
using System;
using UnityEngine;

[Serializable]
public class CFixedPotData
{
	public enum EFFECT
	{
		NONE,
		TIME,
		PROPERTY,
		QUALITY,
		NUM,
	}
	
	public enum EFFECT_CONDITION
	{
		NONE,
		CATEGORY,
		RANK,
		NUM,
	}


	public static bool IsEffectValid( EFFECT value )
	{
		// Accepts NONE (0) through QUALITY (3); NUM (4) is the count and itself fails.
		return ( value >= (EFFECT)0 && (int)value < (int)EFFECT.NUM );
	}

	public static bool IsEffectConditionValid( EFFECT_CONDITION value )
	{
		return ( value >= (EFFECT_CONDITION)0 && (int)value < (int)EFFECT_CONDITION.NUM );
	}


	public string					name;
	public string					explanation;

	public int						unlockRank;
	public int						callPrice;
	public int						gemPrice;

	public EFFECT					effect;
	public int						effectValue;

	public EFFECT_CONDITION			effectCondition;
	public int						effectConditionValue;
}
