/*
 * Loads the fixed mix result table. Load raises the waiting flag on CManager and on this class.
 * StartLoad gives CManager the bundle path and its version and switches both flags to loading.
 * CompleteProccess then decodes the returned bytes into mixResultData. Callers poll IsWaiting and
 * IsLoading to follow the load through those three steps.
 */
using System.IO;

namespace AB
{
	public static class CMixResultDataManager {
		// const
		#region CONST_MEMBER
		private const string  PATH	                = "FixedData/";
		#endregion
	
		// member
		#region MEMBER
		private static bool     _isLoading  = false;
		private static bool     _isWaiting  = false;

        public static CFixedMixResultData[] mixResultData;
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
			// CManager runs one download at a time, so a busy CManager leaves everything unchanged
			// and _isWaiting stays true from Load.
			if(CManager._isLoading)
			{
				Global.Warn("Already Load <color=red>"+CManager.www.url+"</color>");
				return;
			}
						
			CManager._isLoadStart = true;
			CManager._isLoading = true;
			CManager.progress = 0;
			
			CManager.SetUrl(PATH + "MixResultData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.MIXRESULT, 0));

			_isLoading = true;
			_isWaiting = false;
		}

		public static void CompleteProccess(byte[] cipherBytes)
		{
			mixResultData	= CGameData.ReadEncodedData<CFixedMixResultData[]>(cipherBytes);

		    // Null means the bytes did not decode into rows. Only when a cached file exists is it
		    // deleted and IsWaiting raised again. On success dataNum takes the row count and
		    // loading ends.
		    if (mixResultData != null)
		    {
		        dataNum = mixResultData.Length;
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
