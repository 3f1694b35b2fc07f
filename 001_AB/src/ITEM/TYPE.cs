namespace ITEM
{
	/// <summary>
	/// アイテムのプロパティ種別（コンテナのプロパティ番号）
	/// </summary>
	public enum TYPE
	{
		EVOLUTION_COUNT		= 0,	// 進化回数
		EVOLUTION_LIMIT		= 1,	// 進化上限
		EXTEND_SKILL_COUNT	= 2,	// 拡張スキル数
	}
}
