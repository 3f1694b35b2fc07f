using UnityEngine;

namespace MIX
{
	/// <summary>
	/// The values from 0 to 999 are item list slots. Buttons start at 1000, so a list index never
	/// collides with a button ID.
	/// </summary>
	public enum USER_ID {
		LIST_START,		// アイテムリスト開始
		LIST_END = 999,	// アイテムリスト終了
		RETURN = 1000,
		YES,
		MIX,
		SKILL_CARD,
		SKILL_CARD_RETURN,
		EASY_MIX,		// おまかせ調合
		CATEGORY_0,
		CATEGORY_1,
		CATEGORY_2,
		CATEGORY_3,
		CATEGORY_4,		// 材料に使わない
		CLEAR,
		YES2,
		NO,
		NUM_DEC,
		NUM_INC,
		CLOSE,

		TOP_QUALITY_UP,	// 品質向上
		TOP_SALE,		// 出品
		TOP_CONTAINER,	// 出品棚
		TOP_BUY_RECIPE_BOOK,	// レシピ本を買う
		TOP_RECIPE,		// 調合リスト
		TOP_DEBUG_0,
		TOP_DEBUG_1,
		TOP_DEBUG_2,
		TOP_DEBUG_3,
		QUEST,		// クエスト
		EDIT,		// 編集
		HELP,		// ヘルプ
		QUEST_0,	// クエスト0
		QUEST_1,	// クエスト1
		QUEST_2,	// クエスト2
		QUEST_3,	// クエスト3
		QUEST_4,	// クエスト4
	}

	public enum TAB_TYPE {
		ALL,
		USE,
		WEAPON,
		PROTECTOR,
		ACCESSORY,
	}

	// 釜の数
	public enum POT_KIND {
		NONE,	// 通常
		TIME_HALF,	// 時間短縮(半分)
		TIME_QUARTER,	// 時間短縮(1/4)

		NUM,
	}

	/// <summary>
	/// The values rise with the grade of success, from 0 for SUCCESS to 2 for SUPER.
	/// </summary>
	public enum RESULT_TYPE {
		SUCCESS,	// 通常成功
		GREAT,		// 大成功
		SUPER,		// 超成功

		NUM,
	}

	//------------------------------
	// サーバータイプ
	public enum SERVER_TYPE {
		SYNC,
		MIX_START,				// 調合開始
		MIX_COMPLETE,			// 調合終了
		MIX_RIGHT_NOW,			// 即時終了
		MIX_CANCEL,				// 調合キャンセル(エラー終了もこちらを使用する)
		QUALITY_UP,				// 品質向上ログボ
		QUALITY_UP_BONUS,		// 品質向上ログボ
		SALE,					// 出品
		RECIPE_BOOK,			// レシピ本
		TUTORIAL,				// チュートリアル終了
		MIX_START_COSTUME,		// 調合開始の時にそーごーしょうを返す
		
		NUM,
	}

	public enum OBJECT {
		RECIPE_CATEGORY_ELEMENT_0,
		RECIPE_CATEGORY_ELEMENT_1,
		RECIPE_CATEGORY_ELEMENT_2,
		RECIPE_CATEGORY_ELEMENT_3,
		
		NUM,
	}

	// アイテム自動選択のタイプ
	public enum AUTO_TYPE {
		ID,				// 指定IDで選択
		QUALITY_HIGH,	// 品質がいい物を選択
		QUALITY_LOW,	// 品質が低い物を選択
		MANY,			// 個数が多い物を選択

		NUM,
	};
}
