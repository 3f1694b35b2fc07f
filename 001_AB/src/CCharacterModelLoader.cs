/*
 * Loads character model prefabs from asset bundles through a queue that is polled a step at a
 * time. Add normalizes each model ID, skips IDs already queued and records a bundle version beside
 * each one. Load or Cache is then polled until it returns false. All state is static and shared,
 * so Initialize must run before Add, and Terminate disposes the single loader and drops the prefab
 * cache. Load keeps each finished prefab in a dictionary that GetPrefab reads by the normalized
 * ID, while Cache fetches the same bundles without keeping their content.
 */
using UnityEngine;
using System.Collections.Generic;

/// キャラクターモデル.
public static class CCharacterModelLoader
{
	/// ホレホレの沼のモデルID.
	public const int HOLOHOLO_MODEL_ID = 9800;

	/// アラグナの瞬間移動モデルID.
	public const int ALAGNA_MODEL_ID = 9900;

#region internal	
	/// キャラローダー.
	private static CFastSingleAssetBundleLoader loader;

	/// ロード中.
	private static bool loading;

	/// ロード中のインデックス.
	private static int loadingIndex;

    /// ロードキューID一覧.
    private static List<int> listQueue;

    /// ロードキューVERSION一覧.
    private static List<int> listVersion;

	/// キャラロードキャッシュ.
	private static Dictionary<int, GameObject> dictionaryPrefab;
#endregion
	
#region 管理
	/// 初期化.
	public static void Initialize()
	{
		// Creates a fresh loader, an empty queue, an empty version list and an empty cache; every
		// other method dereferences these fields, so they must exist first.
		loader = new CFastSingleAssetBundleLoader();
		loading = false;
		loadingIndex = 0;
		listQueue = new List<int>();
		listVersion = new List<int>();
		dictionaryPrefab = new Dictionary<int, GameObject>();
	}

	/// 終了.
	public static void Terminate()
	{
		if (listVersion != null) {
			listVersion.Clear();
			listVersion = null;
		}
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
		
        // With the cache dropped, unloading unused assets and forcing a collection lets Unity
        // release prefabs that nothing else still references.
        Resources.UnloadUnusedAssets();        
        System.GC.Collect();
	}
#endregion
	
#region ロード
	/// キューへ追加.
	public static void Add(int charaModelID)
	{
		// The two special IDs bypass normalization because CorrectCharaModelID would split them
		// like any other ID: 9800 gives row 98, past the end of its 64-entry table.
		if (charaModelID != HOLOHOLO_MODEL_ID
		&& charaModelID != ALAGNA_MODEL_ID)
		{
			int characterID;
			charaModelID = CModelManager.CorrectCharaModelID(charaModelID, out characterID);
		}

        // Duplicates are checked only against the pending queue and by normalized ID, so two raw
        // IDs that normalize to the same model are queued once.
        if (listQueue.Contains(charaModelID))
        {
            return;
        }

        listQueue.Add(charaModelID);

        // add version to list	
        int version = -1;
        // The HOLOHOLO and ALAGNA IDs take shared versions; any other ID scans the costume table
        // for rows with this model ID.
        if (charaModelID == HOLOHOLO_MODEL_ID) {
            version = CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.HOLOHOLO_MODEL);
        }
        else if (charaModelID == ALAGNA_MODEL_ID) {
            version = CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.ALAGNA_MODEL);
        }
        else {
            // The scan starts at index 1 and does not stop at a match, so when several costumes
            // share the model, the version from the last matching row wins.
            for (int index = 1; index < CGameData.GetFixedCostumeDataNum(); index++) {
                CFixedCostumeData fixed_costume = CGameData.GetFixedCostumeData(index);
                if (fixed_costume == null) {
                    Global.Warn();
                    continue;
                }
                if (fixed_costume.modelID != charaModelID) {
                    continue;
                }
                version = fixed_costume.ModelAssetBundleVersion();
            }
        }
		
        // If nothing matched, version is still -1; it is warned about and replaced with 0 so that
        // listVersion still gains one entry for the ID just queued.
        if (version < 0) {
            Global.Warn();
            version = 0;
        }
	
        listVersion.Add(version);
	}

	/// キューを元にロード.
	public static bool Load()
	{
		// Polled once per frame: it returns true while a download is pending and false once every
		// queued entry has been stored, resuming at loadingIndex on each call.
		while (loadingIndex < listQueue.Count) {
			int charaModelID = listQueue[loadingIndex];
			// Only the first poll for an entry builds the URL and starts the download; later polls
			// just wait.
			if (!loading) {
				// url.
				string url = CAssetBundleURLManager.GetURL() + "Model/Character/charamdl_";
				if (charaModelID == HOLOHOLO_MODEL_ID) {
					url += "0700_12";
				}
                else if (charaModelID == ALAGNA_MODEL_ID) {
					url += "0700_13";
				}
				else {
					// Other IDs are zero-padded to four digits, so model 305 requests
					// charamdl_0305.unity3d.
					url += charaModelID.ToString("0000");
				}
				url += ".unity3d";
				
			    loader.StartLoading(url, listVersion[loadingIndex]);
				loading = true;
			}
			// True means the download has not finished, so control returns to the caller with
			// loading still set.
			if (loader.WaitLoading()) {
				return true;
			}
			// The as cast yields null if the content is not a GameObject, and that null is cached
			// all the same.
			GameObject prefab = loader.GetContent() as GameObject;
			dictionaryPrefab.Add(charaModelID, prefab);
			loading = false;
			loadingIndex++;
		}
		// Once the queue is drained, the index resets and the queue empties so that the next batch
		// of Add calls starts from zero; the cached prefabs stay.
		loadingIndex = 0;
		listQueue.Clear();
		return false;
	}
	
	/// ロード済みのプレハブアセットを取得.
	public static GameObject GetPrefab(int charaModelID)
	{
		// Indexing the dictionary throws KeyNotFoundException for an ID that Load has not stored,
		// so callers must pass the normalized ID after Load has returned false.
		return dictionaryPrefab[charaModelID];
	}

	/// キューを元にキャッシュ.
	public static bool Cache()
	{
		// Follows the same polling contract as Load, but uses StartCaching and puts nothing into
		// dictionaryPrefab, so this pass adds nothing that GetPrefab can read.
		while (loadingIndex < listQueue.Count) {
			int charaModelID = listQueue[loadingIndex];
			if (!loading) {
				// url.
				string url = CAssetBundleURLManager.GetURL() + "Model/Character/charamdl_";
				if (charaModelID == HOLOHOLO_MODEL_ID) {
					url += "0700_12";
				}
                else if (charaModelID == ALAGNA_MODEL_ID) {
					url += "0700_13";
				}
				else {
					url += charaModelID.ToString("0000");
				}
				url += ".unity3d";
				loader.StartCaching(url, listVersion[loadingIndex]);
				loading = true;
			}
			if (loader.WaitLoading()) {
				return true;
			}
			loading = false;
			loadingIndex++;
		}
		loadingIndex = 0;
		listQueue.Clear();
		return false;
	}
	
	/// 進捗度状況取得.
	public static float GetProgress()
	{
		// A null or empty queue reports complete, which covers the time before Initialize, after
		// Terminate, and after Load or Cache has cleared the queue.
		if (listQueue == null) {
			return 1.0f;
		}
		if (listQueue.Count <= 0) {
			return 1.0f;
		}
		// Finished entries count as whole units, plus the current download's fraction: with 4
		// queued, loadingIndex 1 and the loader at 0.5, the result is 1.5 / 4 = 0.375.
		return (loadingIndex + loader.GetProgress()) / listQueue.Count;
	}
#endregion
}
