/*
 * Holds one fixed parameter row as an int and a float value, with ID naming some row indices taken
 * from DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.
 */
using System;


[Serializable]
public class CFixedParameterData
{
	public int				intValue;
	public float			floatValue;

	/// <summary>パラメータ表の行(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID).</summary>
	public static class ID
	{
		public const int USE_COLOR_CHARGE	= (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.USE_COLOR_CHARGE;
		public const int EXP_BOOST_RATE		= (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.EXP_BOOST_RATE;
		public const int LP_SAVING_RATE		= (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LP_SAVING_RATE;
	}
}
