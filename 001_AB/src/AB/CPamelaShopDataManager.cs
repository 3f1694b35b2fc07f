/*
 * Loads the PamelaShopData table from a versioned asset bundle and shares its load state with
 * CManager. Load marks both as waiting. StartLoad gives CManager the bundle path and version and
 * switches to loading. CompleteProccess decodes the delivered bytes into pamelaShopData and
 * dataNum.
 */
namespace AB
{
    public static class CPamelaShopDataManager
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
            // A load already running in CManager blocks this one: the warning shows that load's
            // URL, no flag changes, and this manager stays waiting.
            if(CManager._isLoading)
            {
                Global.Warn("Already Load <color=red>" + CManager.www.url + "</color>");
                return;
            }
            CManager._isLoadStart = true;
            CManager._isLoading   = true;
            
            CManager.progress = 0.0f;
            CManager.SetUrl(PATH + "PamelaShopData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.PAMELASHOP, 0));
            
            _isLoading = true;
            _isWaiting = false;
        }
        public static void CompleteProccess(byte[] cipherBytes)
        {
            pamelaShopData = CGameData.ReadEncodedData<CFixedPamelaShopData[]>(cipherBytes);
            if(pamelaShopData != null)
            {
                dataNum = pamelaShopData.Length;
                _isLoading = false;
            }else
            {
                // On a failed decode, a cached file at CManager.LocalCachePath is deleted and the
                // manager returns to waiting; _isLoading is left true.
                if(System.IO.File.Exists(CManager.LocalCachePath))
                {
                    System.IO.File.Delete(CManager.LocalCachePath);
                    _isWaiting = true;
                }
            }
        }
        
        private const string PATH = "FixedData/";
        public static CFixedPamelaShopData[] pamelaShopData;
        public static int dataNum;
    }
}
