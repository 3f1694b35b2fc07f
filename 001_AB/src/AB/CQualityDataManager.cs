/*
 * Loads the fixed quality table. Load raises the waiting flags on CManager and this class,
 * StartLoad sets CManager's URL and version and marks loading, and CompleteProccess decodes the
 * downloaded bytes into qualityData. IsWaiting and IsLoading let callers follow the load through
 * those three calls in order.
 */
using System.IO;

namespace AB
{
    public static class CQualityDataManager {
        // const
        #region CONST_MEMBER
        private const string  PATH	                = "FixedData/";
        #endregion
	
        // member
        #region MEMBER
        private static bool _isWaiting = false;
        private static bool _isLoading;

        public static CFixedQualityData[] qualityData;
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
            // While CManager is busy with another download, this returns at once and the waiting
            // flag from Load stays true.
            if(CManager._isLoading)
            {
                Global.Warn("Already Load <color=red>"+CManager.www.url+"</color>");
                return;
            }

            CManager._isLoadStart = true;
            CManager._isLoading = true;
            CManager.progress = 0;
			
            // The version is looked up under index 0, the single-bundle index used by every table
            // of this kind.
            CManager.SetUrl(PATH + "QualityData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.QUALITY, 0));
			
            _isLoading = true;
            _isWaiting = false;
        }
		
        public static void CompleteProccess(byte[] cipherBytes)
        {
            qualityData	= CGameData.ReadEncodedData<CFixedQualityData[]>(cipherBytes);

            // Null means the bytes did not decode. A cached file, if any, is deleted and IsWaiting
            // is raised again; on success dataNum records the row count.
            if (qualityData != null) {
                dataNum = qualityData.Length;
                _isLoading = false;
            }
            else
            {
                if (File.Exists(CManager.LocalCachePath)) { File.Delete(CManager.LocalCachePath); _isWaiting = true; }
            }
		}
	}

        #endregion

}
