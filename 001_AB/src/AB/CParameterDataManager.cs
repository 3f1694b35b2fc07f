/*
 * Loads the fixed parameter table. Load raises the waiting flags here and on CManager, StartLoad
 * sets CManager's URL and version and moves to loading, and CompleteProccess decodes the
 * downloaded bytes into parameterData. Callers poll IsWaiting and IsLoading between those steps.
 */
using System.IO;

namespace AB
{
	public static class CParameterDataManager {
		// const
		#region CONST_MEMBER
		private const string  PATH	                = "FixedData/";
		#endregion
		
		// member
		#region MEMBER
		private static bool _isWaiting = false;
		private static bool _isLoading;
		
		public static CFixedParameterData[] parameterData;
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
			// If CManager is already downloading, this returns and the waiting flag set by Load
			// stays true.
			if(CManager._isLoading)
			{
				Global.Warn("Already Load <color=red>"+CManager.www.url+"</color>");
				return;
			}
			
			CManager._isLoadStart = true;
			CManager._isLoading = true;
			CManager.progress = 0;
			
			CManager.SetUrl(PATH + "ParameterData.unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.PARAMETER, 0));
			
			_isLoading = true;
			_isWaiting = false;
		}
		
		public static void CompleteProccess(byte[] cipherBytes)
		{
			parameterData	= CGameData.ReadEncodedData<CFixedParameterData[]>(cipherBytes);

            // Null means decoding failed. The cached file is removed if present, which also raises
            // IsWaiting. On success dataNum holds the row count and IsLoading becomes false.
            if (parameterData != null)
            {
                dataNum = parameterData.Length;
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
