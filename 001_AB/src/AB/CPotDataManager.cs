/*
 * Loads the fixed pot table. Load marks waiting, StartLoad asks CManager for the bundle with its
 * version and marks loading, and CompleteProccess decodes the result into potData. The accessors
 * let callers follow the load through those steps in order.
 */
using System.IO;

namespace AB
{
	public static class CPotDataManager {
		// const
		#region CONST_MEMBER
		private const string  PATH	                = "FixedData/";
		#endregion
	
		// member
		#region MEMBER
		private static bool     _isWaiting  = false;
		private static bool     _isLoading  = false;

		public static CFixedPotData[] potData;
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
			// A download already running in CManager blocks this start; nothing changes and
			// _isWaiting stays as Load left it.
			if(CManager._isLoading)
			{
				Global.Warn("Already Load <color=red>"+CManager.www.url+"</color>");
				return;
			}
			
			CManager._isLoadStart = true;
			CManager._isLoading = true;
			CManager.progress = 0;
			
			CManager.SetUrl(PATH + "PotData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.POT, 0));

			_isLoading = true;
			_isWaiting = false;
		}

		public static void CompleteProccess(byte[] cipherBytes)
		{
			potData	= CGameData.ReadEncodedData<CFixedPotData[]>(cipherBytes);

		    // On failure, only an existing cached file is deleted, and only then is IsWaiting set
		    // to true. On success dataNum records the row count and loading ends.
		    if (potData != null)
		    {
		        dataNum = potData.Length;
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
