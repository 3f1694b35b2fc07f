/*
 * Downloads banner still textures from asset bundles, one bundle at a time, in two size variants
 * that differ only in the bundle path (BannerM and BannerL). Each class keeps static state: one
 * bundle loader, a queue of banner IDs, an index into that queue, a flag telling whether the
 * current item's download has started, and a dictionary of loaded textures. Callers run
 * Initialize, queue IDs with Add, and call Load (or Cache) once per frame until it returns false.
 * They then read results with GetTexture and finish with Terminate. Load and Cache share the same
 * queue and index, so one batch should finish before the other is started.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public static class CBannerStillMLoader
{
	//----------------------------------------
	// static読込処理用

	static CFastSingleAssetBundleLoader loader;

	static bool loading;
	static int loadingIndex;

	static List<int> listQueue;
	static Dictionary<int, Texture2D> dictionaryTexture;


	static CBannerStillMLoader()
	{
	}

	/// <summary>
	/// Must run before the other members, because Add, Load, Cache and GetTexture use the queue,
	/// loader and dictionary created here without null checks.
	/// </summary>
	public static void Initialize()
	{
		loader = new CFastSingleAssetBundleLoader();

		loading = false;
		loadingIndex = 0;

		listQueue = new List<int>();
		dictionaryTexture = new Dictionary<int, Texture2D>();
	}

	public static void Terminate()
	{
		if (listQueue != null)
		{
			listQueue.Clear();
			listQueue = null;
		}

		// The return value of Global.Assert gates Dispose, so a null loader is reported and
		// skipped.
		if (Global.Assert(loader != null))
		{
			loader.Dispose();
		}

		// キャラ達を全開放.
		foreach (KeyValuePair<int, Texture2D> p in dictionaryTexture)
		{
			Texture2D texture = p.Value;
			if (texture == null)
				continue;
			texture = null;
		}
		// dictionaryTexture is used here without a null check, so Terminate needs Initialize to
		// have run since the last Terminate.
		dictionaryTexture.Clear();
		dictionaryTexture = null;

		// メモリ開放.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/// キューを追加する
	public static void Add(int bannerID)
	{
		// IDチェック
		if (!CGameData.IsBannerIDValid(bannerID))
		{
			Global.Assert(false);
			return;
		}

		// キューを追加処理
		if (listQueue.Contains(bannerID))
		{
			return;
		}
		// Duplicates are dropped only within the current queue, and the queue is emptied after
		// each finished batch. An ID stored by an earlier Load batch can therefore be queued
		// again, and loading it again would make dictionaryTexture.Add throw on the existing key.
		listQueue.Add(bannerID);
	}

	/// 読込処理
	public static bool Load()
	{
		// Each call resumes from loadingIndex. The loading flag makes StartLoading run once per
		// item, even though WaitLoading is polled over many calls.
		while (loadingIndex < listQueue.Count)
		{
			int crr = listQueue[loadingIndex];

			// 読込中でなければ読み込み開始.
			if (!loading)
			{
				// The ID is padded to four digits, so ID 12 becomes
				// Still/BannerM/BannerStillM0012.unity3d after the base URL.
				loader.StartLoading(CAssetBundleURLManager.GetURL() + string.Format("Still/BannerM/BannerStillM{0:0000}.unity3d", crr),
									CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.BANNER_STILL));
				loading = true;
			}

			// 読込処理.
			if (loader.WaitLoading())
			{
				// While the download is still in progress, the method reports busy and keeps
				// loadingIndex and loading, so the next call waits on the same item.
				return true;
			}

			// キャッシュ取得.
			Texture2D texture = loader.GetContent() as Texture2D;


			// ここで辞書に記録しておく.
			dictionaryTexture.Add(crr, texture);


			loading = false;
			++loadingIndex;
		}

		// 初期化.
		loadingIndex = 0;
		// Every queued item is done at this point. Resetting the index and the queue lets
		// GetProgress report 1 and lets a new batch start from zero.
		listQueue.Clear();
		return false;               // 全部読み込み終わった
	}

	public static Texture2D GetTexture(int bannerID)
	{
		// The indexer throws KeyNotFoundException for a banner that Load has not stored, and Cache
		// never stores anything here.
		return dictionaryTexture[bannerID];
	}



	/// キャッシュ処理
	public static bool Cache()
	{
		// This is the same resumable walk as Load, but it uses StartCaching and reads no content,
		// so nothing is added to dictionaryTexture.
		while (loadingIndex < listQueue.Count)
		{
			int crr = listQueue[loadingIndex];

			// 読込中でなければ読み込み開始
			if (!loading)
			{
				loader.StartCaching(CAssetBundleURLManager.GetURL() + string.Format("Still/BannerM/BannerStillM{0:0000}.unity3d", crr),
									CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.BANNER_STILL));
				loading = true;
			}

			// 読込処理.
			if (loader.WaitLoading())
			{
				return true;
			}

			loading = false;
			++loadingIndex;
		}

		// 初期化
		loadingIndex = 0;
		listQueue.Clear();

		return false;               // 全部読み込み終わった
	}

	/// 読込中の進捗率を返却する
	public static float GetProgress()
	{
		if (listQueue == null)
		{
			return 1.0f;
		}
		if (listQueue.Count <= 0)
		{
			return 1.0f;
		}
		// Finished items plus the fraction of the current one. For example, 4 queued, loadingIndex
		// 1 and loader progress 0.5 give (1 + 0.5) / 4 = 0.375. A null or empty queue, such as
		// after Terminate or a finished batch, reports 1.
		return (float)(loadingIndex + loader.GetProgress()) / (float)listQueue.Count;
	}
}






/// <summary>
/// Works the same as CBannerStillMLoader, and the same rules hold; only the bundle path uses
/// BannerL and BannerStillL.
/// </summary>
public static class CBannerStillLLoader
{
	//----------------------------------------
	// static読込処理用

	static CFastSingleAssetBundleLoader loader;

	static bool loading;
	static int loadingIndex;

	static List<int> listQueue;
	static Dictionary<int, Texture2D> dictionaryTexture;


	static CBannerStillLLoader()
	{
	}

	public static void Initialize()
	{
		loader = new CFastSingleAssetBundleLoader();

		loading = false;
		loadingIndex = 0;

		listQueue = new List<int>();
		dictionaryTexture = new Dictionary<int, Texture2D>();
	}

	public static void Terminate()
	{
		if (listQueue != null)
		{
			listQueue.Clear();
			listQueue = null;
		}

		if (Global.Assert(loader != null))
		{
			loader.Dispose();
		}

		// キャラ達を全開放.
		foreach (KeyValuePair<int, Texture2D> p in dictionaryTexture)
		{
			Texture2D texture = p.Value;
			if (texture == null)
				continue;
			texture = null;

		}
		dictionaryTexture.Clear();
		dictionaryTexture = null;

		// メモリ開放.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/// キューを追加する
	public static void Add(int bannerID)
	{
		// IDチェック
		if (!CGameData.IsBannerIDValid(bannerID))
		{
			Global.Assert(false);
			return;
		}

		// キューを追加処理
		if (listQueue.Contains(bannerID))
		{
			return;
		}
		listQueue.Add(bannerID);
	}

	/// 読込処理
	public static bool Load()
	{
		while (loadingIndex < listQueue.Count)
		{
			int crr = listQueue[loadingIndex];

			// 読込中でなければ読み込み開始
			if (!loading)
			{
				// For example, ID 7 becomes Still/BannerL/BannerStillL0007.unity3d.
				loader.StartLoading(CAssetBundleURLManager.GetURL() + string.Format("Still/BannerL/BannerStillL{0:0000}.unity3d", crr),
									CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.BANNER_STILL));
				loading = true;
			}

			// 読込処理.
			if (loader.WaitLoading())
			{
				return true;
			}

			// キャッシュ取得.
			Texture2D texture = loader.GetContent() as Texture2D;


			// ここで辞書に記録しておく.
			dictionaryTexture.Add(crr, texture);


			loading = false;
			++loadingIndex;
		}

		// 初期化.
		loadingIndex = 0;
		listQueue.Clear();
		return false;               // 全部読み込み終わった
	}

	public static Texture2D GetTexture(int bannerID)
	{
		return dictionaryTexture[bannerID];
	}


	/// キャッシュ処理
	public static bool Cache()
	{
		while (loadingIndex < listQueue.Count)
		{
			int crr = listQueue[loadingIndex];

			// 読込中でなければ読み込み開始
			if (!loading)
			{
				loader.StartCaching(CAssetBundleURLManager.GetURL() + string.Format("Still/BannerL/BannerStillL{0:0000}.unity3d", crr),
									CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.BANNER_STILL));
				loading = true;
			}

			// 読込処理
			if (loader.WaitLoading())
			{
				return true;
			}

			loading = false;
			++loadingIndex;
		}

		// 初期化
		loadingIndex = 0;
		listQueue.Clear();

		return false;               // 全部読み込み終わった
	}

	/// 読込中の進捗率を返却する
	public static float GetProgress()
	{
		if (listQueue == null)
		{
			return 1.0f;
		}
		if (listQueue.Count <= 0)
		{
			return 1.0f;
		}
		return (float)(loadingIndex + loader.GetProgress()) / (float)listQueue.Count;
	}
}
