/*
 * Loads the SortListData table from the FixedData bundle folder. Load sets waiting on this manager
 * and on CManager. If CManager is idle, StartLoad sets CManager's start and loading flags, resets
 * its progress and URL, and marks this manager loading. CompleteProccess stores the decoded
 * sortListData and its count.
 */
namespace AB
{
    public static class CSortListDataManager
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
            CManager.SetUrl(PATH + "SortListData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.SORTLIST, 0));
            
            _isLoading = true;
            _isWaiting = false;
        }
        public static void CompleteProccess(byte[] cipherBytes)
        {
            // A null result from ReadEncodedData counts as failure: loading is not cleared, and if
            // a local cache file exists it is removed and waiting is set again.
            sortListData = CGameData.ReadEncodedData<CFixedSortListData[]>(cipherBytes);
            if(sortListData != null)
            {
                dataNum = sortListData.Length;
                _isLoading = false;
            }else
            {
                if(System.IO.File.Exists(CManager.LocalCachePath))
                {
                    System.IO.File.Delete(CManager.LocalCachePath);
                    _isWaiting = true;
                }
            }
        }
        
        private const string PATH = "FixedData/";
        public static CFixedSortListData[] sortListData;
        public static int dataNum;
    }
}
