/*
 * Downloads a zlib-compressed asset bundle, inflates it into a versioned file under the temporary
 * cache folder, and exposes the bundle's main asset. StartLoading, StartCaching or StartReading
 * only stores one of three coroutines. Nothing runs until WaitLoading is called repeatedly, and
 * each call advances the coroutine one step. The coroutine writes progress and assetObject, and
 * GetProgress and GetContent read them. Dispose releases the held asset.
 */
using UnityEngine;
using System.Collections;
using Ionic.Zlib;

public class CFastSingleAssetBundleLoader {
	protected IEnumerator loadEnumerator = null;
	
	private Object assetObject = null;
	private float progress = 0.0f;
	
	public CFastSingleAssetBundleLoader() {}
	
	private IEnumerator LoadCoroutine(string url, int version){
		// The offset is added before naming the file and building the query, so version 5 with an
		// offset of 100 gives the suffix ".105" and "?version=105".
		version += CVersionData.GetCommonOffset();
		progress = 0.0f;
		
		string directoryName = Application.temporaryCachePath + "/AssetBundle";
		if( !System.IO.Directory.Exists( directoryName ) ) {
			System.IO.Directory.CreateDirectory( directoryName );
		}
		
		// The cache file is keyed by the URL's file name without extension, so URLs with the same
		// base name share one cache file.
		string fileName = directoryName + "/" + System.IO.Path.GetFileNameWithoutExtension(url);
		string pathName = fileName + "." + version.ToString("000");
		
		// This loop runs at most once because every path leaves it. A cached file that fails to
		// open falls through to a fresh download.
		while ( System.IO.File.Exists ( pathName ) ) {
			AssetBundle bundle = AssetBundle.CreateFromFile( pathName );
			if( bundle == null ) {
				Global.Warn();
				break;
			}
			
			assetObject = bundle.mainAsset;
			if ( assetObject == null ) {
				Global.Warn();
				break;
			}
			
			// Unload(false) frees the bundle but keeps the extracted main asset alive in
			// assetObject.
			bundle.Unload(false);
			progress = 1.0f;
			yield break;
		}
		
		// Deletes the cached versions from 000 up to version minus one. Files with a higher suffix
		// are left in place.
		int oldVersion = 0;
		while ( oldVersion < version ) {
			string oldPathName = fileName + "." + oldVersion.ToString("000");
			if ( System.IO.File.Exists ( oldPathName ) ) {
				System.IO.File.Delete( oldPathName );
			}
			++oldVersion;
		}
		
		url = url + "?version=" + version;
		
		// A network error restarts the request with a new WWW, with no limit on retries.
		while (true) {
			using (WWW www = new WWW(url)) {
				www.threadPriority = ThreadPriority.High;
				while (www.isDone != true && string.IsNullOrEmpty(www.error) == true) {
					progress = www.progress;
					yield return (null);
				}
				
				if (!string.IsNullOrEmpty(www.error)) {
					Debug.Log(www.error);
					 continue;
				}
				
				// The downloaded bytes are compressed, so writing them through a Decompress stream
				// stores the inflated bundle on disk. FileMode.Create replaces any existing file.
				using ( System.IO.FileStream outStream = new System.IO.FileStream( pathName, System.IO.FileMode.Create ) ) {
					using ( ZlibStream zLibStream = new ZlibStream( outStream, Ionic.Zlib.CompressionMode.Decompress ) ) {
						zLibStream.Write( www.bytes, 0, www.bytes.Length );
					}
				}
			
				AssetBundle bundle = AssetBundle.CreateFromFile( pathName );
				if( bundle == null ) {
					Debug.Log("oops!");
					
					// ファイルの中身が腐っていた為展開して作りなおす
					using ( System.IO.MemoryStream outStream = new System.IO.MemoryStream() ) {
						using ( ZlibStream zLibStream = new ZlibStream( outStream, Ionic.Zlib.CompressionMode.Decompress ) ) {
							zLibStream.Write( www.bytes, 0, www.bytes.Length );
							
							// The same bytes are inflated again in memory and loaded from there,
							// while the file on disk stays as written.
							AssetBundleCreateRequest bundleRequest = AssetBundle.CreateFromMemory( outStream.ToArray() );
							while (!bundleRequest.isDone) {
								yield return (null);
							}

							bundle = bundleRequest.assetBundle;
							if( bundle == null ) {
								Global.Warn();
								assetObject = null;
								yield break;
							}
						}
					}
				}
				
				assetObject = bundle.mainAsset;
				if ( assetObject == null ) Global.Warn();
				
				bundle.Unload(false);
				progress = 1.0f;
				break;
			}
		}
	}
	
	private IEnumerator CacheCoroutine(string url, int version){
		version += CVersionData.GetCommonOffset();
		progress = 0.0f;
		
		string directoryName = Application.temporaryCachePath + "/AssetBundle";
		if( !System.IO.Directory.Exists( directoryName ) ) {
			System.IO.Directory.CreateDirectory( directoryName );
		}
		
		string fileName = directoryName + "/" + System.IO.Path.GetFileNameWithoutExtension(url);
		string pathName = fileName + "." + version.ToString("000");
		
		// An existing file for this version means caching is done. Nothing is loaded, and
		// assetObject keeps its previous value.
		while ( System.IO.File.Exists ( pathName ) ) {
			progress = 1.0f;
			yield break;
		}
		
		int oldVersion = 0;
		while ( oldVersion < version ) {
			string oldPathName = fileName + "." + oldVersion.ToString("000");
			if ( System.IO.File.Exists ( oldPathName ) ) {
				System.IO.File.Delete( oldPathName );
			}
			++oldVersion;
		}
		
		url = url + "?version=" + version;
		
		while (true) {
			using (WWW www = new WWW(url)) {
				www.threadPriority = ThreadPriority.High;
				while (www.isDone != true && string.IsNullOrEmpty(www.error) == true) {
					progress = www.progress;
					yield return (null);
				}
				
				if (!string.IsNullOrEmpty(www.error)) {
					Debug.Log(www.error);
					continue;
				}
				
				using ( System.IO.FileStream outStream = new System.IO.FileStream( pathName, System.IO.FileMode.Create ) ) {
					using ( ZlibStream zLibStream = new ZlibStream( outStream, Ionic.Zlib.CompressionMode.Decompress ) ) {
						zLibStream.Write( www.bytes, 0, www.bytes.Length );
					}
				}
				
				// ロードはしない
				progress = 1.0f;
				break;
			}
		}
	}
	
	private IEnumerator ReadCoroutine(string url){
		assetObject = null;
		progress = 0.0f;
		
		string directoryName = Application.temporaryCachePath + "/AssetBundle";
		if( !System.IO.Directory.Exists( directoryName ) ) {
			progress = 1.0f;
			yield break;
		}
		
		// Finds the cached file without knowing its version, because the ".???" pattern matches
		// any three-character suffix such as ".105".
		string[] arrayFilename = System.IO.Directory.GetFiles( directoryName, System.IO.Path.GetFileNameWithoutExtension( url ) + ".???" );
		// With no match the assertion holds and the coroutine ends with progress 0 and a null
		// asset. With more than one match the assertion fails.
		if ( arrayFilename.Length != 1 ) {
			Global.Assert( arrayFilename.Length == 0 );
			yield break;
		}
		
		string pathName = arrayFilename[ 0 ];
		
		if ( !System.IO.File.Exists ( pathName ) ) {
			Global.Warn();
			yield break;
		}
		
		AssetBundle bundle = AssetBundle.CreateFromFile( pathName );
		if( bundle == null ) {
			Global.Warn();
			yield break;
		}
		
		assetObject = bundle.mainAsset;
		if ( assetObject == null ) {
			Global.Warn();
			yield break;
		}
		
		bundle.Unload(false);
		progress = 1.0f;
	}
	
	/// <summary>
	/// Replaces any unfinished enumerator, which is then dropped without running further.
	/// </summary>
	public void StartLoading(string url, int version) {
		loadEnumerator = LoadCoroutine(url, version);
	}
	
	public void StartCaching(string url, int version) {
		loadEnumerator = CacheCoroutine(url, version);
	}
	
	public void StartReading(string url) {
		loadEnumerator = ReadCoroutine(url);
	}
	
	/// <summary>
	/// Returns true while the coroutine has steps left. When it finishes, loadEnumerator is cleared
	/// so later calls return false at once.
	/// </summary>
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
			// Resources.UnloadAsset does not accept GameObjects, so those are only dropped from
			// the field.
			if ( !(assetObject is GameObject ) ) {
				Resources.UnloadAsset(assetObject);
			}
			assetObject = null;
		}
	}
}
