/*
 * Loads the fixed monster model table. Load sets the waiting flags, StartLoad hands CManager the
 * bundle name with version index 0 and switches to loading, and CompleteProccess decodes the bytes
 * into monsterModelData. IsWaiting and IsLoading let callers poll each stage of that order.
 */
using System.IO;

namespace AB
{
    public static class CMonsterModelDataManager {
        // const
        #region CONST_MEMBER
        private const string  PATH	                = "FixedData/";
        #endregion

        // member
        #region MEMBER
        private static bool     _isLoading  = false;
        private static bool     _isWaiting  = false;

        public static CFixedMonsterModelData[] monsterModelData;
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
			// Returns without changes while CManager is already downloading, so _isWaiting keeps
			// the value Load gave it.
			if(CManager._isLoading)
			{
				Global.Warn("Already Load <color=red>"+CManager.www.url+"</color>");
				return;
			}
						
			CManager._isLoadStart = true;
			CManager._isLoading = true;
			CManager.progress = 0;
			
			CManager.SetUrl(PATH + "MonsterModelData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.MONSTERMODEL, 0));

			_isLoading = true;
			_isWaiting = false;
		}

		public static void CompleteProccess(byte[] cipherBytes)
		{
			monsterModelData	= CGameData.ReadEncodedData<CFixedMonsterModelData[]>(cipherBytes);

            // A null decode deletes the cached file only if one exists, and only then raises
            // IsWaiting again. On success dataNum records the row count and loading ends.
            if (monsterModelData != null)
            {
                dataNum = monsterModelData.Length;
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
