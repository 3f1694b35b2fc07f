namespace ITEM
{
	/// <summary>
	/// アイテムID（アイテム固定データの行番号。イベントビューアーの初期データ用）
	/// </summary>
	public enum ID
	{
		MIER		= 1,	// 武器（杖）
		HP_L		= 7,	// 回復薬
		NUFUDA00	= 8,	// 武器（剣）
		MP_L		= 9,	// 回復薬（MP）
	}
}
