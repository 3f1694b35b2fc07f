/*
 * Loads the URLData table through the shared CManager loader and keeps its own waiting and loading
 * flags in step with CManager's. Load sets waiting, StartLoad starts fetching the URL bundle at
 * its listed version, and CompleteProccess decodes the bytes and stores uRLData and its length.
 */
namespace AB
{
    public static class CURLDataManager
    {
        public static bool IsLoading { get{ return(_isLoading); } }
        public static bool IsWaiting { get{ return(_isWaiting); } }

        private static bool _isLoading = false;
        private static bool _isWaiting = false;

        public static void Load()
        {
            CManager._isWaiting = true;
            _isWaiting = true;
        }
        public static void StartLoad()
        {
            if(CManager._isLoading)
            {
                Global.Warn("Already Load <color=red>" + CManager.www.url + "</color>");
                return;
            }
            CManager._isLoadStart = true;
            CManager._isLoading   = true;
            
            CManager.progress = 0.0f;
            CManager.SetUrl(PATH + "URLData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.URL, 0));
            
            _isLoading = true;
            // Clearing waiting here ends the Load stage; IsLoading now stays true until a decode
            // yields a non-null array.
            _isWaiting = false;
        }
        public static void CompleteProccess(byte[] cipherBytes)
        {
            uRLData = CGameData.ReadEncodedData<CFixedURLData[]>(cipherBytes);
            if(uRLData != null)
            {
                dataNum = uRLData.Length;
                _isLoading = false;
            }else
            {
                // After a bad decode, the cached bytes that failed to decode are deleted before
                // waiting is set again.
                if(System.IO.File.Exists(CManager.LocalCachePath))
                {
                    System.IO.File.Delete(CManager.LocalCachePath);
                    _isWaiting = true;
                }
            }
        }
        
        private const string PATH = "FixedData/";
        public static CFixedURLData[] uRLData;
        public static int dataNum;
    }
}
