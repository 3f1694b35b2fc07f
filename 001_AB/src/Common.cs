/*
 * Loads Unity asset bundles into fixed-size arrays of objects, and encrypts or decrypts byte
 * arrays with Rijndael. A loader's Start call only builds an iterator. The caller then calls
 * WaitLoading repeatedly, reading GetProgress between calls, until it returns false; after that
 * GetContent or GetContents hand out the loaded objects and Dispose releases them. Subclasses map
 * each slot index to an asset name and type through GetFileName and GetContentType.
 * CAssetBundleLoader relies on Unity's download cache, while CFastAssetBundleLoader keeps its own
 * zlib-decompressed copy of each bundle under the temporary cache path, named by version.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

/// <summary>
/// Base loader that fills one array slot per asset through Unity's LoadFromCacheOrDownload;
/// subclasses say which asset and type each slot holds.
/// </summary>
public abstract class CAssetBundleLoader
{
	/// <summary>
	/// The pending load iterator, advanced only by WaitLoading; null when nothing is running.
	/// </summary>
	private	IEnumerator			loadEnumerator;
	/// <summary>
	/// One slot per asset index, sized once in the constructor; a slot is null when not loaded,
	/// disposed, or when GetFileName returns null for it.
	/// </summary>
	private	UnityEngine.Object[]	arrayContent;
	/// <summary>
	/// Value from 0 to 1, reset when a load starts, copied from the request while downloading and
	/// set to 1 only on success.
	/// </summary>
	private	float				progress;

	//----------------------------------------------------------------

	public abstract string GetFileName( int index );
	/// <summary>
	/// Both abstract methods are queried with the same index, so the name and type for a slot must
	/// describe the same asset.
	/// </summary>
	public abstract Type GetContentType( int index );

	//----------------------------------------------------------------

	protected CAssetBundleLoader( int numContent )
    {
		loadEnumerator = null;

		// A zero-sized loader is rejected, so the slot array always has at least one entry.
		Global.Assert( numContent > 0 );

        arrayContent = new UnityEngine.Object[numContent];
		progress = 0f;

	}

	//----------------------------------------------------------------

	private IEnumerator LoadCoroutine( string url, int version, int[] arrayContentIndex )
	{
		// The shared offset is added before both the URL and the cache version are built, so every
		// bundle's effective version moves together; e.g. version 3 with an offset of 100 becomes
		// 103.
		version += CVersionData.GetCommonOffset();

		progress = 0f;

		// LoadFromCacheOrDownload needs the cache to be ready, so each poll yields until it is.
		while ( !UnityEngine.Caching.ready ) {
			yield return null;
		}

		// The query string makes the URL differ per version, e.g. "x.unity3d?version=103".
		url = url + "?version=" + version;

		// The loop leaves only on success or when the bundle is null; a download error logs and
		// repeats the request with a fresh WWW, with no retry count.
		while ( true ) {
			using ( UnityEngine.WWW www = UnityEngine.WWW.LoadFromCacheOrDownload (url, version) ) {
				www.threadPriority = UnityEngine.ThreadPriority.High;

				// Waits until the request finishes or reports an error; each yield returns control
				// to the caller's WaitLoading.
				while ( !(www.isDone || !String.IsNullOrEmpty( www.error )) ) {
					progress = www.progress;
					yield return null;
				}

				if ( !String.IsNullOrEmpty( www.error ) ) {
					UnityEngine.Debug.Log (www.error);
					// Leaving the using block disposes this request before the next attempt
					// starts.
					continue;
				}

				UnityEngine.AssetBundle	bundle = www.assetBundle;
				if ( bundle == null ) {
					Global.Warn();
					yield break;
				}

				// A null index list loads every slot; otherwise only the listed slots change and
				// the others keep their previous objects.
				if ( arrayContentIndex == null ) {
					for ( int contentIndex = 0; contentIndex < arrayContent.Length; contentIndex++ ) {
						string fileName = GetFileName( contentIndex );

						if ( fileName == null ) {
							arrayContent[contentIndex] = null;
						}
						else {
							arrayContent[contentIndex] = bundle.Load( fileName, GetContentType( contentIndex ) );
						}
					}
				}
				else {
					for ( int index = 0; index < arrayContentIndex.Length; index++ ) {
						int			contentIndex = arrayContentIndex[index];
						string	fileName = GetFileName( contentIndex );

						if ( fileName == null ) {
							arrayContent[contentIndex] = null;
						}
						else {
							arrayContent[contentIndex] = bundle.Load( fileName, GetContentType( contentIndex ) );
						}
					}
				}

				// Passing false frees the bundle's own data but keeps the objects just loaded, so
				// the slots stay usable.
				bundle.Unload (false);

				progress = 1.0f;
				break;
			}
		}
	}

	//----------------------------------------------------------------

	public void StartLoading( string url, int version, int[] arrayContentIndex )
	{
		// Replaces any running iterator without finishing it; no work happens until WaitLoading is
		// called.
		loadEnumerator = LoadCoroutine( url, version, arrayContentIndex );
	}

	//----------------------------------------------------------------

	public void StartLoading( string url, int version, int contentIndex )
	{
		// Wraps the single index in a one-element list so only that slot is loaded.
		StartLoading( url, version, new int[1]{ contentIndex } );
	}

	//----------------------------------------------------------------

	public void StartLoading( string url, int version )
	{
		loadEnumerator = LoadCoroutine( url, version, null );
	}

	//----------------------------------------------------------------

	public bool WaitLoading()
	{
		// Returns true while work remains; once the iterator finishes it is cleared, so later
		// calls return false until a new Start call.
		if ( loadEnumerator == null ) {
			return false;
		}

		if ( loadEnumerator.MoveNext() ) {
			return true;
		}

		loadEnumerator = null;
		return false;
	}

	//----------------------------------------------------------------

	public float GetProgress()
	{
		return progress;
	}

	//----------------------------------------------------------------

	public UnityEngine.Object[] GetContents()
	{
		// Returns the internal array itself, so writes by the caller change the loader's slots.
		return arrayContent;
	}

	//----------------------------------------------------------------

	public UnityEngine.Object GetContent( int index )
	{
		return arrayContent[index];
	}

	//----------------------------------------------------------------

	public void Dispose( int index )
	{
		if ( arrayContent == null ) {
			Global.Warn();
			return;
		}

		UnityEngine.Object content = arrayContent[index];
		if ( content == null ) {
			Global.Warn();
			return;
		}

		// GameObjects such as prefabs are not accepted by Resources.UnloadAsset, so for them only
		// the reference in the slot is dropped.
		if ( !(content is UnityEngine.GameObject) ) {
			UnityEngine.Resources.UnloadAsset( content );
		}
		arrayContent[index] = null;
	}

	//----------------------------------------------------------------

	public void Dispose()
	{
		if ( arrayContent == null ) {
			Global.Warn();
			return;
		}

		// Unlike Dispose(int), empty slots are skipped without a warning.
		for ( int index = 0; index < arrayContent.Length; index++ ) {
			UnityEngine.Object		content = arrayContent[index];

			if ( content == null ) {
				continue;
			}

			if ( !(content is UnityEngine.GameObject) ) {
				UnityEngine.Resources.UnloadAsset( content );
			}
			arrayContent[index] = null;
		}
	}

}

//------------------------------------------------------------------------------------------------

public abstract class CFastAssetBundleLoader
{
	/// <summary>
	/// Same slot, iterator and progress rules as in CAssetBundleLoader.
	/// </summary>
	private	IEnumerator			loadEnumerator;
	private	UnityEngine.Object[]	arrayContent;
	private	float				progress;

	//----------------------------------------------------------------

	public abstract string GetFileName( int index );
	public abstract Type GetContentType( int index );

	//----------------------------------------------------------------

	protected CFastAssetBundleLoader( int numContent )
    {
		loadEnumerator = null;

		Global.Assert( numContent > 0 );

        arrayContent = new UnityEngine.Object[numContent];
		progress = 0f;
    }

	//----------------------------------------------------------------

	private IEnumerator LoadCoroutine( string url, int version, int[] arrayContentIndex )
	{
		version += CVersionData.GetCommonOffset();

		progress = 0f;

		// Bundles are stored as "<temporaryCachePath>/AssetBundle/<url file name without
		// extension>.<version>".
		string	directoryName = UnityEngine.Application.temporaryCachePath + "/AssetBundle";
		if ( !Directory.Exists( directoryName ) ) {
			Directory.CreateDirectory( directoryName );
		}

		string	fileName = directoryName + "/" + Path.GetFileNameWithoutExtension( url );

		{
			// Version 103 gives the suffix ".103" and version 7 gives ".007"; values of 1000 or
			// more give four digits.
			string	pathName = fileName + "." + version.ToString("000");

			// The body always leaves the loop, so it acts as a single check. If the stored file
			// fails to open, break falls through to a fresh download that overwrites it.
			while ( File.Exists( pathName ) ) {
				UnityEngine.AssetBundle	bundle = UnityEngine.AssetBundle.CreateFromFile( pathName );
				if ( bundle == null ) {
					Global.Warn();
					break;
				}

				if ( arrayContentIndex == null ) {
					for ( int contentIndex = 0; contentIndex < arrayContent.Length; contentIndex++ ) {
						string localFileName = GetFileName( contentIndex );

						if ( localFileName == null ) {
							arrayContent[contentIndex] = null;
						}
						else {
							arrayContent[contentIndex] = bundle.Load( localFileName, GetContentType( contentIndex ) );
						}
					}
				}
				else {
					for ( int index = 0; index < arrayContentIndex.Length; index++ ) {
						int			contentIndex = arrayContentIndex[index];
						string	localFileName = GetFileName( contentIndex );

						if ( localFileName == null ) {
							arrayContent[contentIndex] = null;
						}
						else {
							arrayContent[contentIndex] = bundle.Load( localFileName, GetContentType( contentIndex ) );
						}
					}
				}

				bundle.Unload (false);

				progress = 1.0f;

				yield break;
			}
		}

		{
			int		oldVersion = 0;

			// Deletes stored files for versions 0 through version-1, e.g. ".000" to ".102" for
			// version 103; the current version's file is left for FileMode.Create to overwrite.
			while ( oldVersion < version ) {
				string	oldPathName = fileName + "." + oldVersion.ToString("000");

				if ( File.Exists( oldPathName ) ) {
					File.Delete( oldPathName );
				}

				oldVersion++;
			}
		}

		url = url + "?version=" + version;

		while ( true ) {
			// A plain request is used here, since caching is done by the file written below rather
			// than by Unity.
			using ( UnityEngine.WWW www = new UnityEngine.WWW (url) ) {
				www.threadPriority = UnityEngine.ThreadPriority.High;

				while ( !(www.isDone || !String.IsNullOrEmpty( www.error )) ) {
					progress = www.progress;
					yield return null;
				}

				if ( !String.IsNullOrEmpty( www.error ) ) {
					UnityEngine.Debug.Log (www.error);
					continue;
				}

				// Writing into a decompressing ZlibStream inflates the downloaded zlib data, so
				// the file holds the uncompressed bundle.
				using ( FileStream outStream = new FileStream( fileName + "." + version.ToString("000"), FileMode.Create ) ) {
					using ( ZlibStream zLibStream = new ZlibStream( outStream, Ionic.Zlib.CompressionMode.Decompress ) )
					{
						zLibStream.Write( www.bytes, 0, www.bytes.Length );
					}
				}

				// Opens the file just written, so on later runs the existing-file check at the top
				// can load it without downloading.
				UnityEngine.AssetBundle	bundle = UnityEngine.AssetBundle.CreateFromFile( fileName + "." + version.ToString("000") );

				if ( bundle == null ) {
					UnityEngine.Debug.Log ("oops!");

					// Fallback when the written file cannot be opened: the download is inflated
					// again into memory and loaded asynchronously, yielding until the request
					// completes.
					using ( MemoryStream outStream = new MemoryStream() ) {
						using ( ZlibStream zLibStream = new ZlibStream( outStream, Ionic.Zlib.CompressionMode.Decompress ) )
						{
							zLibStream.Write( www.bytes, 0, www.bytes.Length );

							UnityEngine.AssetBundleCreateRequest	bundleRequest = UnityEngine.AssetBundle.CreateFromMemory( outStream.ToArray() );
							while ( !bundleRequest.isDone ) {
								yield return null;
							}
							bundle = bundleRequest.assetBundle;
							if ( bundle == null ) {
								Global.Warn();
								yield break;
							}
						}
					}
				}

				// Slot filling follows the same rules as the other loaders: null list means all
				// slots, and a null name clears the slot.
				if ( arrayContentIndex == null ) {
					for ( int contentIndex = 0; contentIndex < arrayContent.Length; contentIndex++ ) {
						string localFileName = GetFileName( contentIndex );

						if ( localFileName == null ) {
							arrayContent[contentIndex] = null;
						}
						else {
							arrayContent[contentIndex] = bundle.Load( localFileName, GetContentType( contentIndex ) );
						}
					}
				}
				else {
					for ( int index = 0; index < arrayContentIndex.Length; index++ ) {
						int			contentIndex = arrayContentIndex[index];
						string	localFileName = GetFileName( contentIndex );

						if ( localFileName == null ) {
							arrayContent[contentIndex] = null;
						}
						else {
							arrayContent[contentIndex] = bundle.Load( localFileName, GetContentType( contentIndex ) );
						}
					}
				}

				bundle.Unload (false);

				progress = 1.0f;
				break;
			}
		}
	}

	//----------------------------------------------------------------

	private IEnumerator CacheCoroutine( string url, int version )
	{
		version += CVersionData.GetCommonOffset();

		progress = 0f;

		string	directoryName = UnityEngine.Application.temporaryCachePath + "/AssetBundle";
		if ( !Directory.Exists( directoryName ) ) {
			Directory.CreateDirectory( directoryName );
		}

		string	fileName = directoryName + "/" + Path.GetFileNameWithoutExtension( url );

		{
			string	pathName = fileName + "." + version.ToString("000");

			while ( File.Exists( pathName ) ) {
				progress = 1.0f;

				yield break;
			}
		}

		{
			int		oldVersion = 0;

			while ( oldVersion < version ) {
				string	oldPathName = fileName + "." + oldVersion.ToString("000");

				if ( File.Exists( oldPathName ) ) {
					File.Delete( oldPathName );
				}

				oldVersion++;
			}
		}

		url = url + "?version=" + version;

		while ( true ) {
			using ( UnityEngine.WWW www = new UnityEngine.WWW (url) ) {
				www.threadPriority = UnityEngine.ThreadPriority.High;

				while ( !(www.isDone || !String.IsNullOrEmpty( www.error )) ) {
					progress = www.progress;
					yield return null;
				}

				if ( !String.IsNullOrEmpty( www.error ) ) {
					UnityEngine.Debug.Log (www.error);
					continue;
				}

				using ( FileStream outStream = new FileStream( fileName + "." + version.ToString("000"), FileMode.Create ) ) {
					using ( ZlibStream zLibStream = new ZlibStream( outStream, Ionic.Zlib.CompressionMode.Decompress ) )
					{
						zLibStream.Write( www.bytes, 0, www.bytes.Length );
					}
				}

				progress = 1.0f;
				break;
			}
		}
	}

	//----------------------------------------------------------------

	private IEnumerator ReadCoroutine( string url, int[] arrayContentIndex )
	{
		// All slots are cleared first, so slots not listed below end up null.
		for ( int contentIndex = 0; contentIndex < arrayContent.Length; contentIndex++ ) {
			arrayContent[contentIndex] = null;
		}

		progress = 0f;

		string	directoryName = UnityEngine.Application.temporaryCachePath + "/AssetBundle";
		if ( !Directory.Exists( directoryName ) ) {
			// No cache directory means nothing was ever stored; the read ends with empty slots.
			progress = 1.0f;

			yield break;
		}

		// Searches for the three-digit version suffix first, then a four-character one, needing
		// exactly one match.
		string[]	arrayFilename = Directory.GetFiles( directoryName, Path.GetFileNameWithoutExtension( url ) + ".???" );
		if ( arrayFilename.Length != 1 ) {
			arrayFilename = Directory.GetFiles( directoryName, Path.GetFileNameWithoutExtension( url ) + ".????" );
		}
		if ( arrayFilename.Length != 1 ) {
			// Zero matches is accepted, and then all slots stay null and progress stays 0; more
			// than one match fails the assertion.
			Global.Assert( arrayFilename.Length == 0 );

			yield break;
		}
		string	pathName = arrayFilename[0];

		if ( !File.Exists( pathName ) ) {
			Global.Warn();

			yield break;
		}

		UnityEngine.AssetBundle	bundle = UnityEngine.AssetBundle.CreateFromFile( pathName );
		if ( bundle == null ) {
			Global.Warn();

			yield break;
		}

		if ( arrayContentIndex == null ) {
			for ( int contentIndex = 0; contentIndex < arrayContent.Length; contentIndex++ ) {
				string localFileName = GetFileName( contentIndex );

				if ( localFileName == null ) {
					arrayContent[contentIndex] = null;
				}
				else {
					arrayContent[contentIndex] = bundle.Load( localFileName, GetContentType( contentIndex ) );
				}
			}
		}
		else {
			for ( int index = 0; index < arrayContentIndex.Length; index++ ) {
				int			contentIndex = arrayContentIndex[index];
				string	localFileName = GetFileName( contentIndex );

				if ( localFileName == null ) {
					arrayContent[contentIndex] = null;
				}
				else {
					arrayContent[contentIndex] = bundle.Load( localFileName, GetContentType( contentIndex ) );
				}
			}
		}

		// As in the other loaders, unloading with false keeps the objects read into the slots.
		bundle.Unload (false);

		progress = 1.0f;
	}

	//----------------------------------------------------------------

	public void StartLoading( string url, int version, int[] arrayContentIndex )
	{
		loadEnumerator = LoadCoroutine( url, version, arrayContentIndex );
	}

	//----------------------------------------------------------------

	public void StartLoading( string url, int version, int contentIndex )
	{
		StartLoading( url, version, new int[1]{ contentIndex } );
	}

	//----------------------------------------------------------------

	public void StartLoading( string url, int version )
	{
		loadEnumerator = LoadCoroutine( url, version, null );
	}

	//----------------------------------------------------------------

	public void StartCaching( string url, int version )
	{
		// After the iterator finishes, the slots are unchanged; use StartReading to load from the
		// stored file.
		loadEnumerator = CacheCoroutine( url, version );
	}

	//----------------------------------------------------------------

	public void StartReading( string url, int[] arrayContentIndex )
	{
		// Takes no version, because ReadCoroutine picks the single stored file whatever its
		// suffix.
		loadEnumerator = ReadCoroutine( url, arrayContentIndex );
	}

	//----------------------------------------------------------------

	public void StartReading( string url, int contentIndex )
	{
		StartReading( url, new int[1]{ contentIndex } );
	}

	//----------------------------------------------------------------

	public void StartReading( string url )
	{
		loadEnumerator = ReadCoroutine( url, null );
	}

	//----------------------------------------------------------------

	public bool WaitLoading()
	{
		if ( loadEnumerator == null ) {
			return false;
		}

		if ( loadEnumerator.MoveNext() ) {
			return true;
		}

		loadEnumerator = null;
		return false;
	}

	//----------------------------------------------------------------

	public float GetProgress()
	{
		return progress;
	}

	//----------------------------------------------------------------

	public UnityEngine.Object[] GetContents()
	{
		return arrayContent;
	}

	//----------------------------------------------------------------
	
	public UnityEngine.Object GetContent( int index )
	{
		return arrayContent[index];
	}

	//----------------------------------------------------------------

	public void Dispose( int index )
	{
		if ( arrayContent == null ) {
			Global.Warn();
			return;
		}

		UnityEngine.Object content = arrayContent[index];
		if ( content == null ) {
			Global.Warn();
			return;
		}

		if ( !(content is UnityEngine.GameObject) ) {
			UnityEngine.Resources.UnloadAsset( content );
		}
		arrayContent[index] = null;
	}

	//----------------------------------------------------------------

	public void Dispose()
	{
		if ( arrayContent == null ) {
			Global.Warn();
			return;
		}

		for ( int index = 0; index < arrayContent.Length; index++ ) {
			UnityEngine.Object		content = arrayContent[index];

			if ( content == null ) {
				continue;
			}

			if ( !(content is UnityEngine.GameObject) ) {
				UnityEngine.Resources.UnloadAsset( content );
			}
			arrayContent[index] = null;
		}
	}
}

//------------------------------------------------------------------------------------------------

public static class CDataCoder
{
	/// <summary>
	/// A 32-byte block is 256 bits, larger than the 128-bit block of AES, so the IV must also be 32
	/// bytes.
	/// </summary>
	public const int			BLOCK_SIZE = 32;			//32*8=256Bit
	/// <summary>
	/// Key length in bytes, giving a 256-bit key.
	/// </summary>
	public const int			KEY_LENGTH = 32;
	public const CipherMode		CIPHER_MODE = CipherMode.CBC;
	/// <summary>
	/// With PKCS7 and 32-byte blocks, a 40-byte input becomes 64 bytes of ciphertext, and a 32-byte
	/// input also becomes 64 because a full padding block is added.
	/// </summary>
	public const PaddingMode	PADDING_MODE = PaddingMode.PKCS7;

	//-------------------------------------------------------------------------

	public static byte[]	RijndaelEncode( byte[] srcData, byte[] codeKey, byte[] initializationVector )
	{
		using ( MemoryStream cipherStream = new MemoryStream() ) {
			using ( RijndaelManaged rijndael = new RijndaelManaged() ) {
				{
					// Sizes are set in bits, so the byte constants are multiplied by 8.
					rijndael.BlockSize = BLOCK_SIZE * 8;
					rijndael.KeySize = KEY_LENGTH * 8;

					rijndael.Mode = CIPHER_MODE;
					rijndael.Padding = PADDING_MODE;
				}

				using ( ICryptoTransform encryptor = rijndael.CreateEncryptor( codeKey, initializationVector ) ) {
					// The CryptoStream is disposed before ToArray so the final padded block is
					// flushed into cipherStream.
					using ( CryptoStream cryptStream = new CryptoStream( cipherStream, encryptor, CryptoStreamMode.Write ) ) {
						cryptStream.Write( srcData, 0, srcData.Length );
					}
				}

				return cipherStream.ToArray();
			}
		}
	}

	//--------------------------------------------------------------------------

	public static byte[]	RijndaelDecode( byte[] srcData, byte[] codeKey, byte[] initializationVector )
	{
		using ( MemoryStream cipherStream = new MemoryStream( srcData ) ) {
			using ( RijndaelManaged rijndael = new RijndaelManaged() ) {
				{
					rijndael.BlockSize = BLOCK_SIZE * 8;
					rijndael.KeySize = KEY_LENGTH * 8;

					rijndael.Mode = CIPHER_MODE;
					rijndael.Padding = PADDING_MODE;
				}

				// The plaintext after padding is removed is never longer than the ciphertext, so a
				// buffer of the input length can hold it; the array is returned at that length.
				byte[]		outImage = new byte[srcData.Length];

				using ( ICryptoTransform decryptor = rijndael.CreateDecryptor( codeKey, initializationVector ) ) {
					// Reading through the CryptoStream decrypts srcData and removes the PKCS7
					// padding.
					using ( CryptoStream cryptStream = new CryptoStream( cipherStream, decryptor, CryptoStreamMode.Read ) ) {
						cryptStream.Read( outImage, 0, outImage.Length );
					}
				}

				return outImage;
			}
		}
	}
}
