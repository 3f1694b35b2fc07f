/*
 * Loads an asset bundle's main asset through Unity's versioned download cache. StartLoading stores
 * the coroutine, and WaitLoading advances it until it returns false, after which GetContent holds
 * the result.
 */
using UnityEngine;
using System.Collections;

public class CSingleAssetBundleLoader {
	protected IEnumerator loadEnumerator = null;
	
	private Object assetObject = null;
	private float progress = 0.0f;
	
	public void StartLoading(string url, int version){
		loadEnumerator = LoadCoroutine(url, version);
	}
	
	private IEnumerator LoadCoroutine(string url, int version){
		version += CVersionData.GetCommonOffset();
		progress = 0.0f;
		// LoadFromCacheOrDownload needs the cache system ready, so the coroutine waits frame by
		// frame until it is.
		while (!Caching.ready) {
			yield return (null);
		}
		
		url = url + "?version=" + version;
		while (true) {
			// The offset-adjusted version is used both in the query and as the cache version, so a
			// different value is treated as a separate cached entry.
			using (WWW www = WWW.LoadFromCacheOrDownload(url, version)) {
				www.threadPriority = ThreadPriority.High;
				while (www.isDone != true && string.IsNullOrEmpty(www.error) == true) {
					progress = www.progress;
					yield return (null);
				}
			
				if (!string.IsNullOrEmpty(www.error)) {
					Debug.Log(www.error);
					// A network error restarts the request, with no limit on retries.
					continue;
				}
			
				AssetBundle bundle = www.assetBundle;
				if( bundle == null ) {
					Global.Warn();
					assetObject = null;
					break;
				}
				assetObject = bundle.mainAsset;
				if (assetObject == null) Global.Warn();
				
				bundle.Unload(false);
				break;
			}
		}
		
		// Progress reaches 1 whether or not a bundle was obtained.
		progress = 1.0f;
	}
	
	public bool WaitLoading(){
		
		if (loadEnumerator == null) {
			return (false);
		}
		if (loadEnumerator.MoveNext() == true) {
			return (true);
		}
		
		loadEnumerator = null;
		return (false);
	}
	
	public float GetProgress(){
		return (progress);
	}
	
	public Object GetContent(){
		return ( assetObject );
	}
	
	public void Dispose(){
		if (assetObject != null) {
			if ( !(assetObject is GameObject ) ) {
				Resources.UnloadAsset(assetObject);
			}
			assetObject = null;
		}
	}
}
