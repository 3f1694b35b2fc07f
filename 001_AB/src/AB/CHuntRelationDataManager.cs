/*
 * Loads the hunt relation table via CManager and holds the decoded CFixedHuntRelationData array
 * and its count. Load marks waiting, StartLoad gives CManager the versioned file and moves from
 * waiting to loading, and CompleteProccess decodes the received bytes.
 */
using System.IO;
using UnityEngine;


namespace AB
{
	public static class CHuntRelationDataManager
	{
		private const string PATH = ( "FixedData/" );
		
		
		private static bool _isLoading;
		private static bool _isWaiting = false;

		public static CFixedHuntRelationData[] huntRelationData;
		public static int dataNum;
		
		public static bool IsLoading { get { return _isLoading; } }
		public static bool IsWaiting { get { return _isWaiting; } }

		public static void Load () {
			CManager._isWaiting = true;
			_isWaiting = true;
		}


		public static void StartLoad () {
			// Warns and leaves every flag unchanged while CManager already reports a load.
			if ( CManager._isLoading ) {
				Global.Warn( "Already Load <color=red>" + CManager.www.url + "</color>" );
				return;
			}
			
			// クラスリセット
			CManager._isLoadStart = true;	
			CManager._isLoading = true;
			CManager.progress = 0.0f;
			
			// データ設定
			CManager.SetUrl ( ( PATH + "HuntRelationData.unity3d" ) , CVersionDataManager.GetVersion ( CVersionDataManager.VERSION_DATA.HUNTRELATION , 0 ) );
			
			// Remains true from here until a decode in CompleteProccess returns non-null.
			_isLoading = true;
			_isWaiting = false;
		}
		
		
		public static void CompleteProccess ( byte[] cipherBytes ) {
			huntRelationData = ( CFixedHuntRelationData[] )CGameData.ReadEncodedData<CFixedHuntRelationData[]>( cipherBytes );

			if ( huntRelationData != null ) {
				dataNum = huntRelationData.Length;
				_isLoading = false;
			}
			else if( File.Exists ( CManager.LocalCachePath ) )
			{
				// A null decode with a cached file deletes the file and raises waiting again;
				// otherwise both flags stay.
				File.Delete ( CManager.LocalCachePath );
				_isWaiting = true;
			}
		}
	}
}
