/*
 * Runs the three-step load of the RewardGroupData table through CManager and sets CManager's flags
 * alongside its own. Load requests the load, StartLoad gives CManager the bundle URL and the
 * REWARDGROUP version, and CompleteProccess turns the downloaded bytes into rewardGroupData and
 * its length in dataNum.
 */
namespace AB
{
    public static class CRewardGroupDataManager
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
            // The URL is FixedData/RewardGroupData.unity3d, the version number comes from
            // CVersionDataManager, and progress restarts at 0.
            CManager.SetUrl(PATH + "RewardGroupData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.REWARDGROUP, 0));
            
            _isLoading = true;
            _isWaiting = false;
        }
        public static void CompleteProccess(byte[] cipherBytes)
        {
            rewardGroupData = CGameData.ReadEncodedData<CFixedRewardGroupData[]>(cipherBytes);
            // dataNum is set and _isLoading cleared only when decoding yields an array; otherwise
            // rewardGroupData becomes null while dataNum keeps its previous value.
            if(rewardGroupData != null)
            {
                dataNum = rewardGroupData.Length;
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
        public static CFixedRewardGroupData[] rewardGroupData;
        public static int dataNum;
    }
}
