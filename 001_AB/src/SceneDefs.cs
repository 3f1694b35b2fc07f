using UnityEngine;

/**
 * @class　SceneDefs
 * @brief  シーン定義
 */
static public class SceneDefs
{
	/**
	 * シーン
	 * @note Level.csのものと揃えておく事
	 */
	public enum SCENE_ID : int
	{
		START = 0,
		TITLE,
		MAIN_MENU,
		QUEST,	// クエスト
		DEBUG_DORRIMEX,
		EVENT_VIEWER,
		GAME_IMAGE_TEST,
		DEBUG_RALVILOR,
		MAKE_EFFECT_EDITOR,
        DEBUG_PELLETO,

		/// <summary>
		/// Must stay last so it equals the scene count; add new scenes above it.
		/// </summary>
		NUM,		// シーンの数
	};

	/**
	 * シーンIDが有効かどうか 
	 * @retval false 範囲外のID
	 */
	public static bool isValidGameState(SCENE_ID sceneID)
	{
		// Also rejects values cast from ints outside the enum, e.g. -1 or NUM.
		return (0 <= sceneID && sceneID < SCENE_ID.NUM);
	}
};
