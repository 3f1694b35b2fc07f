/*
 * Loads character voices from a static queue of character IDs, one character at a time, across
 * repeated calls. Initialize must run before Add or Load because it creates the queue. Load is
 * polled: true means a load is still running, false means the queue is finished or an ID was
 * invalid. Terminate drops the queue and disposes the loaded voices.
 */
using System.Collections.Generic;


#region CVoiceLoader
/// <summary>
/// ボイス.
/// </summary>
public static class CVoiceLoader
{
	// 定数
	public enum TYPE
	{
		ATTACK_TOP			= 0,	// アタック開始(3種類)

		WEAPON_SKILL_TOP	= 3,	// 武器スキル開始(3種類)
	
		ACCESSORY_SKILL_TOP	= 6,	// アクセサリスキル開始(3種類)

		RESULT_NORMAL		= 9,	// リザルト（並）
		RESULT_BARE			= 10,	// リザルト（ダメ）
		RESULT_GOOD			= 11,	// リザルト（良）

		DAMAGE_SLIGHT		= 12,	// 被ダメ(軽)
		DAMAGE_NORMAL		= 13,	// 被ダメ(中)
		DAMAGE_SERIOUS		= 14,	// 被ダメ(重)

		DEAD				= 15,	// 死亡ボイス
	}

	public const	int		NUM_TYPE_ATTACK						= 3;					// タイプ:アタック
	public const	int		NUM_TYPE_SKILL						= 3;					// タイプ:スキル

	// 変数
	private static bool	loading;					// ロード中か？
	private static int	loadingIndex;				// ロード状態のインデックス;
	private static List<int> listQueue;				// キャラクターIDリスト.

	static CVoiceLoader()
	{
	}

	// 初期化.
	public static void Initialize()
	{
		loading		= false;
		loadingIndex = 0;
		listQueue = new List<int>();
	}

	// 終了.
	public static void Terminate()
	{
		if (listQueue != null)
		{
			listQueue.Clear();
			listQueue = null;
		}

		CSoundManager.Instance.DisposeCharacterVoice();
	}

	// 登録.
	public static void Add(int characterID)
	{
		// Duplicates are ignored, so each character is loaded once per batch.
		if (listQueue.Contains(characterID)) return;
		listQueue.Add(characterID);
	}

	// ロード.
	public static bool Load()
	{
		// loadingIndex and loading persist between calls, so each poll resumes at the entry it
		// left off.
		while (loadingIndex < listQueue.Count)
		{
			int characterID = listQueue[loadingIndex];

			// The flag keeps StartLoadingVoice to one call per entry, however many polls it takes
			// for that entry to finish.
			if (!loading)
			{
				if (!CGameData.IsCharacterIDValid(characterID))
				{
					Global.Warn();
					// This returns the same false as completion, and the queue and index stay as
					// they are.
					return false;
				}
				CSoundManager.StartLoadingVoice(characterID);

				loading = true;
			}

			// ロードが終わるまで待つ
			if (CSoundManager.WaitLoadingVoice())
			{
				// WaitLoadingVoice returning true means the load is still busy; the caller polls
				// again later.
				return true;
			}

			CSoundManager.FinishLoadingVoice();

			loading = false;
			loadingIndex++;
		}

		// Reset so a new batch of Add calls starts from the first entry.
		loadingIndex = 0;
		listQueue.Clear();
		return false;
	}
}
#endregion
