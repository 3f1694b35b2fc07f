/*
 * Loads monster model prefabs through a queue: Add records each ID once, and Load is polled until
 * it returns false. Load fetches one bundle at a time through a single shared loader and caches
 * each result by ID for GetPrefab. The bundle version comes from the monster model data table, and
 * IDs with no data row are skipped with a warning. Initialize must run first, and Terminate
 * disposes the loader and drops the cache.
 */
using UnityEngine;
using System.Collections.Generic;

/// モンスターモデル.
public static class CMonsterModelLoader
{
#region internal	
	/// モデルローダー.
	private static CFastSingleAssetBundleLoader loader;

	/// ロード中.
	private static bool loading;

	/// ロード中のインデックス.
	private static int loadingIndex;

    /// ロードキューID一覧.
    private static List<int> listQueue;

	/// キャラロードキャッシュ.
	private static Dictionary<int, GameObject> dictionaryPrefab;
#endregion
	
#region 管理
	/// 初期化.
	public static void Initialize()
	{
		loader = new CFastSingleAssetBundleLoader();
		loading = false;
		loadingIndex = 0;
		listQueue = new List<int>();
		dictionaryPrefab = new Dictionary<int, GameObject>();
	}

	/// 終了.
	public static void Terminate()
	{
		if (listQueue != null) {
			listQueue.Clear();
			listQueue = null;
		}
		if (Global.Assert(loader != null)) {
			loader.Dispose();
		}
		foreach(KeyValuePair<int, GameObject> a_kvp in dictionaryPrefab)
		{
			GameObject go = a_kvp.Value;
			if (go == null)
			{
				continue;
			}
			go = null;
		}
        dictionaryPrefab.Clear();
        dictionaryPrefab = null;
		
        Resources.UnloadUnusedAssets();        
        System.GC.Collect();
	}
#endregion
	
#region ロード
	/// キューへ追加.
	/// @param	monsterModelId
	public static void Add(int monsterModelId)
	{
        // IDs are used as given, with no normalization; duplicates are dropped only while they are
        // still queued.
        if (listQueue.Contains(monsterModelId))
        {
            return;
        }

        listQueue.Add(monsterModelId);
	}

	/// キューを元にロード.
	public static bool Load()
	{
		// Follows the same per-frame contract as the character loader: true while a download is in
		// progress, false once the whole queue has been processed.
		while (loadingIndex < listQueue.Count) {
			int monsterModelId = listQueue[loadingIndex];
			if (!loading) {
				CFixedMonsterModelData data = CGameData.GetFixedMonsterModelData(monsterModelId);
				// An ID with no data row is passed over without a download, so GetPrefab later
				// throws for it.
				if (data == null) {
					Global.Warn();
					++loadingIndex;
					continue;
				}
				// {0:000} pads to at least three digits: model 7 requests monstermdl_007.unity3d,
				// while 1234 keeps all four digits.
				loader.StartLoading(CAssetBundleURLManager.GetURL() + string.Format("Model/Monster/monstermdl_{0:000}.unity3d", monsterModelId), data.assetBundleVersion);
				loading = true;
			}
			if (loader.WaitLoading()) {
				return true;
			}
			GameObject prefab = loader.GetContent() as GameObject;
			dictionaryPrefab.Add(monsterModelId, prefab);
			loading = false;
			loadingIndex++;
		}
		// Resetting here lets the next batch start at zero; cached prefabs are kept.
		loadingIndex = 0;
		listQueue.Clear();
		return false;
	}
	
	/// ロード済みのプレハブアセットを取得.
	public static GameObject GetPrefab(int charaModelID)
	{
		// Throws for any ID that Load has not stored, including skipped ones.
		return dictionaryPrefab[charaModelID];
	}
#endregion
}
