using UnityEngine;

/*************************************

ガチャが並び変え(ガチャ表示画面で)したりするので、
並び順のために利用

*************************************/

internal struct SortGacha 
{

	/// <summary>
	/// These fields are set only by the constructor and read only through the getters, so a value
	/// never changes once built.
	/// </summary>
	private int gachaID;
	private DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY category;
	private bool discountFlag;
	private int ranking;
	private int index;

	/// <summary>
	/// Arguments are stored as given, with no range, sign or duplicate checks. Ranking and index
	/// may be any int, and two entries may share one.
	/// </summary>
	public SortGacha( int _gachaID, DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY _category, bool _discountFlag, int _ranking, int _index )
	{
		gachaID = _gachaID;
		category = _category;
		discountFlag = _discountFlag;
		ranking = _ranking;
		index = _index;
	}

	/************************************
	* 	@names	: GetGacahaID
	*	@param  : void
	*	@Nullable : gachaID
	*
	*	@content : ガチャIDを返します
	*
	*************************************/

	public int GetGacahaID()
	{
		return this.gachaID;
	}

	/************************************
	* 	@names	: GetCategory
	*	@param  : void
	*	@Nullable : category
	*
	*	@content : ガチャのカテゴリを返します
	*
	*************************************/

	public DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY GetCategory()
	{
		return this.category;
	}

	/************************************
	* 	@names	: GetDiscountFlag
	*	@param  : void
	*	@Nullable : discountFlag
	*
	*	@content : ガチャの割引フラグを返します
	*
	*************************************/

	public bool GetDiscountFlag()
	{
		return this.discountFlag;
	}

	/************************************
	* 	@names	: GetRanking
	*	@param  : void
	*	@Nullable : ranking
	*
	*	@content : ガチャのランキングを返します
	*
	*************************************/

	public int GetRanking()
	{
		return this.ranking;
	}

	/************************************
	* 	@names	: GetIndex
	*	@param  : void
	*	@Nullable : index
	*
	*	@content : ガチャの表示順を返します
	*
	*************************************/
	public int GetIndex()
	{
		// This is the display position passed in at construction, not a position worked out here.
		return this.index;
	}

}
