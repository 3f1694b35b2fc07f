/*
 * Runs one asset-bundle download at a time for the fixed-data managers, which read and write its
 * public flags. A manager's StartLoad fills url and ver through SetUrl. DownloadAssetBundle then
 * reads persistentDataPath/AssetBundle/name.ver if it exists, or else downloads the bundle, takes
 * its main TextAsset bytes, prunes lower-version caches and writes the new one. The bytes go to
 * the first manager in a fixed chain whose IsLoading is set, and the bundle is unloaded.
 * AssetBundleClear empties the same cache folder.
 */
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace AB
{
	public static class CManager
	{
		/// <summary>
		/// CVersionDataManager passes this version to bypass the cache: with it the file is always
		/// downloaded and never written to disk.
		/// </summary>
		public const int DEFINITLY_LOAD_VER = -1111;

		public static bool _isWaiting = false;
		/// <summary>
		/// Raised by every StartLoad and again after a failed or non-bundle download.
		/// </summary>
		public static bool _isLoadStart = false;
		/// <summary>
		/// Current request; managers read its url in their "Already Load" warning.
		/// </summary>
		public static WWW www = null;
		static string url = null;
		static string path = null;
		static string localCachePath = null;
		/// <summary>
		/// Suffix of the cache file and upper bound of the pruning loop; set by SetUrl.
		/// </summary>
		public static int ver = 0;
		/// <summary>
		/// Reset to 0 by StartLoad and assigned only after the request has finished.
		/// </summary>
		public static float progress = 0.0f;
		
		/// <summary>
		/// Set by StartLoad to block another StartLoad. It is cleared on a cache hit, on a
		/// successful download, and at the end of DownloadAssetBundle.
		/// </summary>
		public static bool _isLoading = false;
		public static bool IsLoading { get { return _isLoading; } }
		public static bool IsWaiting { get { return _isWaiting; } }
	
		/// <summary>
		/// Set when DownloadAssetBundle starts; managers delete this file when its bytes fail to
		/// decode.
		/// </summary>
		public static string LocalCachePath { get { return (localCachePath); } }


		/// <summary>
		/// Example: _path "FixedData/AreaData.unity3d" with version 7 gives url = GetURL() + that
		/// path, which later maps to the cache file AreaData.007.
		/// </summary>
		public static void SetUrl(string _path, int version = 0)
		{
			path = _path;
			ver = version;
			url = CAssetBundleURLManager.GetURL () + path;
		}

		public static void AssetBundleClear()
		{
			string _dir = ( Application.persistentDataPath + "/AssetBundle" );
			
			if( Directory.Exists( _dir ) )
			{
				// Directory.Delete without the recursive flag throws IOException while files
				// remain, so the catch removes them one by one and leaves the emptied folder in
				// place.
				try {
					Directory.Delete ( _dir );
				} catch( IOException _e ){
					if( _e.Message != null )
					{
						string[] assetList = Directory.GetFiles( _dir );
						foreach( string file in assetList )
						  File.Delete( file );
					}
				}
			}
		}
		
		/// <summary>
		/// Reads url and ver, so SetUrl must have run first. It yields while WWW downloads and
		/// finishes by handing the bytes to the loading manager.
		/// </summary>
		public static IEnumerator DownloadAssetBundle () {
			byte[] cipherBytes = null;
			AssetBundle bundle = null;
			string cacheDirectory  = (Application.persistentDataPath + "/AssetBundle");
			// GetFileNameWithoutExtension drops the folder and ".unity3d", so
			// ".../FixedData/AreaData.unity3d" with ver 7 gives .../AssetBundle/AreaData.007,
			// because ToString("000") pads to three digits.
			string cacheFileName = cacheDirectory + "/" + Path.GetFileNameWithoutExtension(url);
			localCachePath = (cacheFileName + "." + ver.ToString("000"));
			
			bool isNotLoadFromCache = true;
			// False only for DEFINITLY_LOAD_VER, in which case the cache is neither read nor
			// written.
			bool isDefinitlyLoad = !(ver==DEFINITLY_LOAD_VER);

			// キャッシュがあればローカルデータから読み込み
			if ( isDefinitlyLoad ) {
				if ( !Directory.Exists( cacheDirectory ) ) {
					Directory.CreateDirectory( cacheDirectory );
				}

				if( File.Exists( localCachePath ) ) {
					// Load data from cache.
					cipherBytes = File.ReadAllBytes(localCachePath);
					// Skips the download loop. bundle stays null, so nothing is unloaded below.
					isNotLoadFromCache = false;
					_isLoading = false;
				}
			}

			// The body runs at most once, because every path ends in yield break or break.
			while ( isNotLoadFromCache ) {
				// Start a download of the given URL
				using (www = new WWW (url)) {
					www.threadPriority = ThreadPriority.High;
					// Wait for download to complete
					yield return www;
					progress = www.progress;
					
					// On error the coroutine stops before dispatch, so no CompleteProccess runs
					// and the final _isLoading reset is skipped.
					if ( www.error != null ) {
						_isLoadStart = true;
						Global.Assert( false , "WWW download had an error:" + www.error);
						yield break;
					}
					
					bundle = www.assetBundle;
					
					// A response that is no bundle is requested again, as after a download error.
					if (bundle == null) {
						_isLoadStart = true;
						yield break;
					} else {
						// The main asset is cast to TextAsset, which throws InvalidCastException
						// for any other type; its raw bytes are the encoded table.
						TextAsset _asset = (TextAsset)www.assetBundle.mainAsset;
						cipherBytes = _asset.bytes;
						
						if ( isDefinitlyLoad ) {
							ushort fileVersion = 0;
							// Deletes cache files for every lower version: ver 3 removes .000,
							// .001 and .002 before .003 is written, and ver 0 deletes nothing.
							while( fileVersion < ver )
							{
								string oldCacheFilePath = (cacheFileName + "." + fileVersion.ToString("000"));
								if( File.Exists( oldCacheFilePath ) ){
									File.Delete( oldCacheFilePath );
								}
								fileVersion++;
							}
							File.WriteAllBytes( localCachePath , cipherBytes );
						}
						
						_isLoading = false;
						break;
					}
				}
			}
			
			// Only the first manager in this chain with IsLoading set receives the bytes, so the
			// order decides which one wins if several flags are set.
			if ( CAreaDataManager.IsLoading ) {
				CAreaDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CBannerDataManager.IsLoading ) {
				CBannerDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CBootyDataManager.IsLoading ) {
				CBootyDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CChallengeDataManager.IsLoading ) {
				CChallengeDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CCharacterDataManager.IsLoading ) {
				CCharacterDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CCharacteristicDataManager.IsLoading ) {
				CCharacteristicDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CCostumeDataManager.IsLoading ) {
				CCostumeDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CCustomerDataManager.IsLoading ) {
				CCustomerDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CDegreeDataManager.IsLoading ) {
				CDegreeDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CEventCharacterDataManager.IsLoading ) {
				CEventCharacterDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CEventCustomerDataManager.IsLoading ) {
				CEventCustomerDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CEventDeliverDataManager.IsLoading ) {
				CEventDeliverDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CEventRequestDataManager.IsLoading ) {
				CEventRequestDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CExchangeDataManager.IsLoading ) {
				CExchangeDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CFacilityDataManager.IsLoading ) {
				CFacilityDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CFaunaDataManager.IsLoading ) {
				CFaunaDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CGachaDataManager.IsLoading ) {
				CGachaDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CGachaRankDataManager.IsLoading ) {
				CGachaRankDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CGeneralStoreDataManager.IsLoading ) {
				CGeneralStoreDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CGroundDataManager.IsLoading ) {
				CGroundDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CGrowthCurveDataManager.IsLoading ) {
				CGrowthCurveDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CGuerrillaScheduleDataManager.IsLoading ) {
				CGuerrillaScheduleDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CHighwayDataManager.IsLoading ) {
				CHighwayDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CHuntDataManager.IsLoading ) {
				CHuntDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CHuntGradeDataManager.IsLoading ) {
				CHuntGradeDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CHuntPointRewardDataManager.IsLoading ) {
				CHuntPointRewardDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CHuntRankingRewardDataManager.IsLoading ) {
				CHuntRankingRewardDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CHuntRelationDataManager.IsLoading ) {
				CHuntRelationDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CInfluenceDataManager.IsLoading ) {
				CInfluenceDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CItemDataManager.IsLoading ) {
				CItemDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CItemRankDataManager.IsLoading ) {
				CItemRankDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CLoginBonusDataManager.IsLoading ) {
				CLoginBonusDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CMapCompositionDataManager.IsLoading ) {
				CMapCompositionDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CMapProductDataManager.IsLoading ) {
				CMapProductDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CMixResultDataManager.IsLoading ) {
				CMixResultDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CMonsterDataManager.IsLoading ) {
				CMonsterDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CMonsterModelDataManager.IsLoading ) {
				CMonsterModelDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CPamelaShopDataManager.IsLoading ) {
				CPamelaShopDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CPanelDataManager.IsLoading ) {
				CPanelDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CParameterDataManager.IsLoading ) {
				CParameterDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CPotDataManager.IsLoading ) {
				CPotDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CPrizeCodeDataManager.IsLoading ) {
				CPrizeCodeDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CPropertyDataManager.IsLoading ) {
				CPropertyDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CPurchaseLimitedDataManager.IsLoading ) {
				CPurchaseLimitedDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CPurchaseServiceDataManager.IsLoading ) {
				CPurchaseServiceDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CQualityDataManager.IsLoading ) {
				CQualityDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CQuestDataManager.IsLoading ) {
				CQuestDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CRecipeBookDataManager.IsLoading ) {
				CRecipeBookDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CRecipeDataManager.IsLoading ) {
				CRecipeDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CRegionDataManager.IsLoading ) {
				CRegionDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CRequestDataManager.IsLoading ) {
				CRequestDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CRewardDataManager.IsLoading ) {
				CRewardDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CRewardGroupDataManager.IsLoading ) {
				CRewardGroupDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CSkillDataManager.IsLoading ) {
				CSkillDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CSortListDataManager.IsLoading ) {
				CSortListDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CSortPropertyDataManager.IsLoading ) {
				CSortPropertyDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CURLDataManager.IsLoading ) {
				CURLDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CWorldDataManager.IsLoading ) {
				CWorldDataManager.CompleteProccess( cipherBytes );
			}
			else if ( CVersionDataManager.IsLoading ) {
				CVersionDataManager.CompleteProccess( cipherBytes );
			}
			
			// Unload to save memory
			if (bundle != null) {
				bundle.Unload(false);
			}
			// Clearing this lets the next manager's StartLoad pass its busy check.
			_isLoading = false;
		}
	}
}
