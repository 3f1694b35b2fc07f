/*
 * Holds the userId values that mixing-screen buttons send, each taken from a USER_ID member.
 */
using UnityEngine;

namespace MIX
{
	/// <summary>
	/// 錬成画面のボタンが送るトリガー(CUIOnClickのuserId)
	/// </summary>
	public class CUITrigger
	{
		public class TRIGGER
		{
			public const int MIX_OPEN_EQUIP_DETAIL_INFO_WINDOW = (int)USER_ID.SKILL_CARD;	// 装備品詳細(スキルカード)
			/// <summary>
			/// Shares its value with MIX_CATEGORY_EDIT_01, so the userId alone does not separate
			/// the two.
			/// </summary>
			public const int MIX_HELP_01 = (int)USER_ID.CATEGORY_0;							// 素材のヘルプ(素材0～3)
			public const int MIX_CATEGORY_EDIT_01 = (int)USER_ID.CATEGORY_0;				// 素材カテゴリー(素材0～3)
		}
	}
}
