/*
 * Holds one gacha item's ID and its drop rate together as a value type that is copied on
 * assignment.
 */
using UnityEngine;

public struct DisplayGachaItem
{
	public int 	itemID;		// ガチャ対象アイテム
	public float probability;	// 対象アイテムの排出率

	// コンストラクタ
	public DisplayGachaItem( int _itemID, float _probability )
	{
		itemID = _itemID;
		probability = _probability;
	}
}
