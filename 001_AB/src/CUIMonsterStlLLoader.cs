/*
 * Queues monster still IDs and downloads each one's asset bundle in turn, keeping the textures in
 * an array indexed by ID. The two static loaders share the same logic and differ only in bundle
 * folder and file prefix. CUIMonsterStlManager hands the large set to SetupTexture and the small
 * set to SetupQuestTexture. A loader needs Initialize before Add, Load or GetTexture, and Load is
 * polled each frame until it returns false. Terminate nulls the queue and array, so Initialize
 * must run again after it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


#region CUIMonsterStlSLoader

public static class CUIMonsterStlSLoader
{
	static CSingleAssetBundleLoader	loader;
	static List<int>			listQueue;
	static bool				loading;
	static int				loadingIndex;
	/// <summary>
	/// Sized to the fixed monster model count, so every ID passed to Add must be in 0 to that count
	/// minus one; a slot stays null until its bundle has loaded.
	/// </summary>
	static Texture2D[]			arrayTexture;
	
	public static void Initialize()
	{
		loader = new CSingleAssetBundleLoader();
		
		listQueue = new List<int>();
		
		loading = false;
		loadingIndex = 0;
		
		arrayTexture = new Texture2D[CGameData.GetFixedMonsterModelDataNum()];
	}
	
	/// <summary>
	/// Unloads each texture that finished loading, drops the queue and array, then asks Unity to
	/// unload unused assets and runs a garbage collection.
	/// </summary>
	public static void Terminate()
	{
		if(Global.Assert(loader != null)) {
			loader.Dispose();
		}
		
		if(listQueue != null) {
			listQueue.Clear();
			listQueue = null;
		}
		
		loading = false;
		loadingIndex = 0;
		
		{
			foreach(Texture2D	texture in arrayTexture) {
				if(texture == null) continue;
				
				Resources.UnloadAsset(texture);
			}
			
			Array.Clear(arrayTexture, 0, arrayTexture.Length);
			arrayTexture = null;
		}
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public static void Add(int stillID)
	{
		// Duplicates are ignored, so an ID is fetched once per batch; IDs added mid-batch are
		// still reached because Load rereads Count on each pass.
		if(listQueue.Contains(stillID)) return;
		
		listQueue.Add(stillID);
	}
	
	/// <summary>
	/// Call once per frame. Returns true while a download is still in progress and false once the
	/// queue is drained; an ID with no model data is skipped. On completion the index and the queue
	/// are reset so new IDs can be queued.
	/// </summary>
	public static bool Load()
	{
		// With a queue of [5, 9], the first call starts bundle 5 and returns true while it is
		// busy; a later call skips the restart, stores texture 5 and starts bundle 9 in the same
		// call.
		while(loadingIndex < listQueue.Count) {
			int	stillID = listQueue[loadingIndex];
			
			if(loading == false) {
				CFixedMonsterModelData	monsterModelData		= CGameData.GetFixedMonsterModelData(stillID);
				
				if(monsterModelData == null) {
					Global.Warn();
					// The ID is skipped, so the IDs after it still load.
					++loadingIndex;
					continue;
				}
				
				// The ID is zero-padded to three digits: ID 7 gives MonsterStillS007.unity3d, ID
				// 1234 gives MonsterStillS1234.unity3d.
				string				assetBundlePath			= CAssetBundleURLManager.GetURL() + String.Format("Still/MonsterS/MonsterStillS{0:000}.unity3d", stillID);
				
				loader.StartLoading(
					assetBundlePath	,
					monsterModelData.assetBundleVersion
				);
				
				loading = true;
			}
			if(loader.WaitLoading() == true) {
				//まだロード続行
				return true;
			}
			
			arrayTexture[stillID] = (Texture2D)loader.GetContent();
			
			loading = false;
			
			++loadingIndex;
		}
		
		loadingIndex = 0;
		
		listQueue.Clear();
		
		return false;
	}
	
	public static Texture2D GetTexture(int stillID)
	{
		return arrayTexture[stillID];
	}
}			

/// <summary>
/// Same as CUIMonsterStlSLoader but reads from Still/MonsterL with the MonsterStillL prefix, with
/// its own queue, loader and textures.
/// </summary>
public static class CUIMonsterStlLLoader
{
	static CSingleAssetBundleLoader	loader;
	static List<int>			listQueue;
	static bool				loading;
	static int				loadingIndex;
	static Texture2D[]			arrayTexture;
	
	public static void Initialize()
	{
		loader = new CSingleAssetBundleLoader();
		
		listQueue = new List<int>();
		
		loading = false;
		loadingIndex = 0;
		
		arrayTexture = new Texture2D[CGameData.GetFixedMonsterModelDataNum()];
	}
	
	public static void Terminate()
	{
		if(Global.Assert(loader != null)) {
			loader.Dispose();
		}
		
		if(listQueue != null) {
			listQueue.Clear();
			listQueue = null;
		}
		
		loading = false;
		loadingIndex = 0;
		
		{
			foreach(Texture2D	texture in arrayTexture) {
				if(texture == null) continue;
				
				Resources.UnloadAsset(texture);
			}
			
			Array.Clear(arrayTexture, 0, arrayTexture.Length);
			arrayTexture = null;
		}
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public static void Add(int stillID)
	{
		if(listQueue.Contains(stillID)) return;
		
		listQueue.Add(stillID);
	}
	
	public static bool Load()
	{
		// Same per-frame contract as the small loader. Returns true while busy and false when done.
		while(loadingIndex < listQueue.Count) {
			int	stillID = listQueue[loadingIndex];
			
			if(loading == false) {
				CFixedMonsterModelData	monsterModelData		= CGameData.GetFixedMonsterModelData(stillID);
				
				if(monsterModelData == null) {
					Global.Warn();
					++loadingIndex;
					continue;
				}
				
				//フォルダ名
				string				assetBundlePath			= CAssetBundleURLManager.GetURL() + String.Format("Still/MonsterL/MonsterStillL{0:000}.unity3d", stillID);
				
				loader.StartLoading(
					assetBundlePath	,
					monsterModelData.assetBundleVersion
				);
				
				loading = true;
			}
			if(loader.WaitLoading() == true) {
				//まだロード続行
				return true;
			}
			
			arrayTexture[stillID] = (Texture2D)loader.GetContent();
			
			loading = false;
			
			++loadingIndex;
		}
		
		loadingIndex = 0;
		
		listQueue.Clear();
		
		return false;
	}
	
	public static Texture2D GetTexture(int stillID)
	{
		return arrayTexture[stillID];
	}
}			
#endregion

public class CUIMonsterStlManager : CSingleton<CUIMonsterStlManager>
{
	/// <summary>
	/// If the large loader has not yet loaded this ID, the UITexture's main texture is set to null.
	/// </summary>
	public void SetupTexture(UITexture texture, int monsterModelID) {
		Global.Assert(texture != null);
		texture.mainTexture	= CUIMonsterStlLLoader.GetTexture(monsterModelID);
	}
	
	public void SetupQuestTexture(UITexture texture, int monsterModelID) {
		Global.Assert(texture != null);
		texture.mainTexture	= CUIMonsterStlSLoader.GetTexture(monsterModelID);
	}
}
