/*
 * Queues facility model bundles by model number and building state, downloads them one at a time
 * through a single shared loader, and caches each loaded prefab by the same ID. All state is
 * static, so every instance shares it; Initialize must run before the other methods. Load is
 * polled repeatedly and returns true while a download is still pending.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFacilityModelLoader
{
	private static CFastSingleAssetBundleLoader loader;

	private static bool loading;

	private static int loadingIndex;

	private static List<int> listQueue;

	/// <summary>
	/// Version for each queued ID, kept at the same index as listQueue.
	/// </summary>
	private static List<int> listVersion;

	private static Dictionary<int, GameObject> dictionaryPrefab;

	/// <summary>
	/// Model 12 with state value 3 gives 1203; that ID also names the bundle file.
	/// </summary>
	private static int GetModelID(int modelNo, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state)
	{
		return modelNo * 100 + (int)state;
	}

	public void Initialize()
	{
		loader = new CFastSingleAssetBundleLoader();
		loading = false;
		loadingIndex = 0;
		listQueue = new List<int>();
		listVersion = new List<int>();
		dictionaryPrefab = new Dictionary<int, GameObject>();
	}

	public void Terminate()
	{
		if (listVersion != null)
		{
			listVersion.Clear();
			listVersion = null;
		}
		if (listQueue != null)
		{
			listQueue.Clear();
			listQueue = null;
		}
		if (Global.Assert(loader != null))
		{
			loader.Dispose();
		}
		dictionaryPrefab.Clear();
		dictionaryPrefab = null;
		Resources.UnloadUnusedAssets();
	}

	public void Add(int modelNo, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state)
	{
		if (!CBuildingData.IsValidState(state) || state == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN)
		{
			Global.Warn();
			return;
		}
		int modelID = GetModelID(modelNo, state);
		// Duplicates are skipped, which keeps listVersion aligned with listQueue.
		if (!listQueue.Contains(modelID))
		{
			listQueue.Add(modelID);
			listVersion.Add(CVersionData.GetFacilityModelVersion(modelNo, state));
		}
	}

	public bool IsAlreadyLoaded(int modelNo, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state)
	{
		if (!CBuildingData.IsValidState(state) || state == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN)
		{
			Global.Warn();
			return false;
		}
		int modelID = GetModelID(modelNo, state);
		return dictionaryPrefab.ContainsKey(modelID);
	}

	public bool Load()
	{
		while (loadingIndex < listQueue.Count)
		{
			int num = listQueue[loadingIndex];
			// The flag stops the same download from being restarted on later polls.
			if (!loading)
			{
				loader.StartLoading(CAssetBundleURLManager.GetURL() + string.Format("Model/Facility/Facility{0:0000}.unity3d", num), listVersion[loadingIndex]);
				loading = true;
			}
			if (loader.WaitLoading())
			{
				// Still pending: loadingIndex and the flag are kept so the next call resumes here.
				return true;
			}
			GameObject gameObject = loader.GetContent() as GameObject;
			dictionaryPrefab.Add(num, gameObject);
			loading = false;
			loadingIndex++;
		}
		// Reached only when every queued bundle has been cached, so the queue is reset for new Add
		// calls.
		loadingIndex = 0;
		listQueue.Clear();
		listVersion.Clear();
		return false;
	}

	public GameObject GetPrefab(int modelNo, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state)
	{
		if (!CBuildingData.IsValidState(state) || state == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN)
		{
			Global.Warn();
			return null;
		}
		// The indexer throws if this model and state were never loaded.
		return dictionaryPrefab[GetModelID(modelNo, state)];
	}
}
