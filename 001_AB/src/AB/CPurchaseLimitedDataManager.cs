/*
 * Loads the fixed purchase limit table. Load raises the waiting flags, StartLoad hands CManager
 * the bundle path and its version and switches to loading, and CompleteProccess decodes the bytes
 * into purchaseLimitedData. The two read-only accessors let callers poll the progress of that
 * sequence.
 */
using System.IO;

namespace AB
{
	public static class CPurchaseLimitedDataManager {
		// const
		#region CONST_MEMBSR
		private const string  PATH	                = "FixedData/";
		#endregion
	
		// member
		#region MEMBER
		private static bool _isWaiting = false;
		private static bool _isLoading;

		public static CFixedPurchaseLimitedData[] purchaseLimitedData;
        public static int dataNum;
		#endregion

		#region ACCESSOR

		public static bool IsLoading
		{
			get { return _isLoading;}
		}
		public static bool IsWaiting
		{
			get { return _isWaiting;}
		}

		#endregion

		// function
		#region FUNCTION
		
		// 読み込み
		public static void Load()
		{
			CManager._isWaiting = true;
			_isWaiting = true;
		}
		
		// 読み込み
		public static void StartLoad()
		{
			// When CManager is already downloading, the start is skipped and the waiting flag set
			// by Load stays true.
			if(CManager._isLoading)
			{
				Global.Warn("Already Load <color=red>"+CManager.www.url+"</color>");
				return;
			}
			
			CManager._isLoadStart = true;
			CManager._isLoading = true;
			CManager.progress = 0;
			
			CManager.SetUrl(PATH + "PurchaseLimitedData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.PURCHASELIMITED, 0));
			
			_isLoading = true;
			_isWaiting = false;
		}
		
		public static void CompleteProccess(byte[] cipherBytes)
		{
			purchaseLimitedData	= CGameData.ReadEncodedData<CFixedPurchaseLimitedData[]>(cipherBytes);

            // A null decode deletes an existing cached file and raises IsWaiting; when no cached
            // file exists, nothing changes. Success sets dataNum to the row count and clears
            // loading.
            if (purchaseLimitedData != null)
            {
                dataNum = purchaseLimitedData.Length;
                _isLoading = false;
            }
            else
            {
                if (File.Exists(CManager.LocalCachePath)) { File.Delete(CManager.LocalCachePath); _isWaiting = true; }
            }
		}

        #endregion
	}
}
