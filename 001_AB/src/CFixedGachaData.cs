/*
 * Holds one gacha definition: display text, category, payment kind, validity window, and item and
 * character tables whose sizes are set in the constructor, plus static bounds checks for indexing
 * those tables.
 */
using System;

[Serializable]
public class	CFixedGachaData
{
	public const int	NUM_ITEM = 8;
	public const int	NUM_CHARACTER = 64;
	public const int	ORDER_MASK = 63;
	
	public string	name;
	public DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY	category;
	public DefsFixEnum.E_FIX_DEFS_GACHA_ITEM_FLAG	paymentCategory; 
	public int		special;				// 種別
	public int		costumeProbability;		// 着せ替え率(パーセント)
	public string	startDate;				// 有効開始日時
	public string	endDate;				// 有効終了日時
	public int		day;					// スムーズ開始までの期間(日)
	public string	explanation;			// 説明分
	public bool		discountFlag;

	public int[]	arrayItemCategoryProbability;
	public int[]	arrayItemID;
	public int[]	arrayItemProbability;

	public bool[]	arrayCharacterFlag;
	
	public CFixedGachaData()
	{
		arrayItemCategoryProbability = new int[7];
		arrayItemID = new int[NUM_ITEM];
		arrayItemProbability = new int[NUM_ITEM];
		
		arrayCharacterFlag = new bool[NUM_CHARACTER];
	}
	
	/// <summary>
	/// True only for 0 to 7, the length given to arrayItemID and arrayItemProbability.
	/// </summary>
	static public bool IsItemIndexValid(int index)
	{
		if ((index < 0) || (index >= NUM_ITEM))
		{
			return false;
		}
		return true;
	}
	
	static public bool IsCharacterIndexValid(int index)
	{
		if ((index < 0) || (index >= NUM_CHARACTER))
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Keeps only the low six bits of special, so 70 gives 70 &amp; 63 = 6 and results range from 0
	/// to 63.
	/// </summary>
	public int	GetOrder()
	{
		return special & ORDER_MASK;
	}
};
