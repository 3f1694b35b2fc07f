/*
 * Loads weapon model prefabs through a queue. Add first runs each ID through
 * CModelManager.CorrectWeaponModelID for the owning character, then drops 0 and IDs already
 * queued. Load or Cache is then polled until it returns false, with one shared loader handling one
 * bundle at a time and taking the version from CVersionData. Load keeps each prefab by weapon ID
 * for GetPrefab, while Cache only fetches the bundles. GetProgress reports the fraction done
 * across the queue.
 */
using UnityEngine;
using System.Collections.Generic;

/// 武器モデル.
public static class CWeaponModelLoader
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
	/// @param	characterID 紐づくキャラクターのID
	/// @param	weaponModelID データベース上のID
	public static void Add(int characterID, int weaponModelID)
	{
		// Normalizing with the character makes the queue hold the ID that CreateCharacterModel
		// will later ask GetPrefab for; a character outside the keep-list with a nonzero weapon
		// queues that character's default weapon instead.
		weaponModelID = CModelManager.CorrectWeaponModelID(characterID, weaponModelID);
		//ダミー武器モデルを作った
		if (weaponModelID == 0)
		{
			// 0 means the character shows no weapon, so nothing is queued.
			return;
		}

        if (listQueue.Contains(weaponModelID))
        {
            return;
        }

        listQueue.Add(weaponModelID);
	}

	/// キューを元にロード.
	public static bool Load()
	{
		// Returns true while the current download runs; each entry is started once, because
		// loading stays set until WaitLoading reports completion.
		while (loadingIndex < listQueue.Count) {
			int wpnModelID = listQueue[loadingIndex];
			if (!loading) {
				// Weapon 40 requests weaponmdl_040.unity3d, at the version CVersionData gives for
				// that weapon model.
				loader.StartLoading(CAssetBundleURLManager.GetURL() + string.Format("Model/Weapon/weaponmdl_{0:000}.unity3d", wpnModelID), CVersionData.GetWeaponModelVersion(wpnModelID));
				loading = true;
			}
			if (loader.WaitLoading()) {
				return true;
			}
			// The prefab is stored under the normalized weapon ID.
			GameObject prefab = loader.GetContent() as GameObject;
			dictionaryPrefab.Add(wpnModelID, prefab);
			loading = false;
			loadingIndex++;
		}
		// The queue is cleared for the next batch; stored prefabs stay until Terminate.
		loadingIndex = 0;
		listQueue.Clear();
		return false;
	}
	
	/// ロード済みのプレハブアセットを取得.
	public static GameObject GetPrefab(int charaModelID)
	{
		// Throws for an ID that Load has not stored.
		return dictionaryPrefab[charaModelID];
	}

	/// キューを元にキャッシュ.
	public static bool Cache()
	{
		// Fetches the same bundles as Load through StartCaching but stores nothing, so GetPrefab
		// cannot serve these models afterward.
		while (loadingIndex < listQueue.Count) {
			int wpnModelID = listQueue[loadingIndex];
			if (!loading) {
				loader.StartCaching(CAssetBundleURLManager.GetURL() + string.Format("Model/Weapon/weaponmdl_{0:000}.unity3d", wpnModelID), CVersionData.GetWeaponModelVersion(wpnModelID));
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
		// A null or empty queue reads as complete.
		if (listQueue == null) {
			return 1.0f;
		}
		if (listQueue.Count <= 0) {
			return 1.0f;
		}
		// With 5 queued, 2 done and the loader at 0.25, the result is 2.25 / 5 = 0.45.
		return (loadingIndex + loader.GetProgress()) / listQueue.Count;
	}
#endregion
}
