/*
 * Loads the WorldData table through CManager in the same three steps as the other table managers.
 * Load flags a request, StartLoad starts the bundle fetch if CManager is free, and
 * CompleteProccess decodes the result into worldData and dataNum.
 */
namespace AB
{
    public static class CWorldDataManager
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
            // CVersionDataManager supplies the WORLD version, with 0 as its second argument, and
            // CManager.SetUrl receives it with the bundle path FixedData/WorldData.unity3d.
            CManager.SetUrl(PATH + "WorldData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.WORLD, 0));
            
            _isLoading = true;
            _isWaiting = false;
        }
        public static void CompleteProccess(byte[] cipherBytes)
        {
            worldData = CGameData.ReadEncodedData<CFixedWorldData[]>(cipherBytes);
            // Success means a non-null array: an empty array still counts, giving dataNum 0 and
            // clearing loading.
            if(worldData != null)
            {
                dataNum = worldData.Length;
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
        public static CFixedWorldData[] worldData;
        public static int dataNum;
    }
}
