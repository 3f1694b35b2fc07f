/*
 * Fetches and decodes the SkillData table, with CManager as the single shared loader. The order is
 * Load, then StartLoad, then CompleteProccess with the downloaded bytes. IsWaiting and IsLoading
 * show which stage this manager is in, and a successful decode leaves skillData filled and dataNum
 * set to its length.
 */
namespace AB
{
    public static class CSkillDataManager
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
            // Every StartLoad shown checks CManager._isLoading first, so setting it here keeps
            // other managers from starting a load on top of this one.
            CManager._isLoading   = true;
            
            CManager.progress = 0.0f;
            CManager.SetUrl(PATH + "SkillData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.SKILL, 0));
            
            _isLoading = true;
            _isWaiting = false;
        }
        public static void CompleteProccess(byte[] cipherBytes)
        {
            skillData = CGameData.ReadEncodedData<CFixedSkillData[]>(cipherBytes);
            if(skillData != null)
            {
                dataNum = skillData.Length;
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
        public static CFixedSkillData[] skillData;
        public static int dataNum;
    }
}
