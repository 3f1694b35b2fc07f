/*
 * Downloads and decodes the SortPropertyData table through CManager; IsWaiting and IsLoading
 * report progress. The flags expect Load, StartLoad and CompleteProccess in that order. StartLoad
 * targets FixedData/SortPropertyData.unity3d at the SORTPROPERTY version, and CompleteProccess
 * fills sortPropertyData and dataNum.
 */
namespace AB
{
    public static class CSortPropertyDataManager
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
            // While CManager._isLoading is true, the call only warns with the current URL, so
            // _isWaiting stays true and nothing else changes.
            if(CManager._isLoading)
            {
                Global.Warn("Already Load <color=red>" + CManager.www.url + "</color>");
                return;
            }
            CManager._isLoadStart = true;
            CManager._isLoading   = true;
            
            CManager.progress = 0.0f;
            CManager.SetUrl(PATH + "SortPropertyData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.SORTPROPERTY, 0));
            
            _isLoading = true;
            _isWaiting = false;
        }
        public static void CompleteProccess(byte[] cipherBytes)
        {
            sortPropertyData = CGameData.ReadEncodedData<CFixedSortPropertyData[]>(cipherBytes);
            if(sortPropertyData != null)
            {
                dataNum = sortPropertyData.Length;
                _isLoading = false;
            }else
            {
                // If no cache file is present, a failed decode changes no flag: _isLoading stays
                // true and _isWaiting stays false.
                if(System.IO.File.Exists(CManager.LocalCachePath))
                {
                    System.IO.File.Delete(CManager.LocalCachePath);
                    _isWaiting = true;
                }
            }
        }
        
        private const string PATH = "FixedData/";
        public static CFixedSortPropertyData[] sortPropertyData;
        public static int dataNum;
    }
}
