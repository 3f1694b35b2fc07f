/*
 * Loads the fixed request table, decoded as CFixedDeliverData rows. Load raises the waiting flags,
 * StartLoad hands CManager the bundle path and version and marks loading, and CompleteProccess
 * fills requestData. The accessors report progress to polling callers.
 */
using System.IO;

namespace AB
{
	public static class CRequestDataManager {
		// const
		#region CONST_MEMBER
		private const string  PATH	                = "FixedData/";
		#endregion
	
		// member
		#region MEMBER
		private static bool     _isLoading  = false;
		private static bool     _isWaiting  = false;

        public static CFixedDeliverData[] requestData;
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
			// Only one CManager download runs at once; an active one makes this return with no
			// state changed.
			if(CManager._isLoading)
			{
				Global.Warn("Already Load <color=red>"+CManager.www.url+"</color>");
				return;
			}
						
			CManager._isLoadStart = true;
			CManager._isLoading = true;
			CManager.progress = 0;
			
			CManager.SetUrl(PATH + "RequestData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.REQUEST, 0));

			_isLoading = true;
			_isWaiting = false;
		}

		public static void CompleteProccess(byte[] cipherBytes)
		{
			requestData	= CGameData.ReadEncodedData<CFixedDeliverData[]>(cipherBytes);

		    // A null decode deletes any cached file and then sets IsWaiting again. A successful
		    // decode records the row count and ends loading.
		    if (requestData != null)
		    {
		        dataNum = requestData.Length;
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
