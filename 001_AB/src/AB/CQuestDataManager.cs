/*
 * Loads quest data in two stages through CManager. An "All" bundle of per-quest minimum info
 * (area, unlock condition, sub-quest bits) sizes questData with empty slots. Per-area bundles then
 * fill the slots of each area's quests. Load() queues the All bundle and Load(areaID) queues one
 * area. StartLoad turns the queued number into a download, skipping loaded areas and moving to
 * areas still wanted. CompleteProccess stores the decoded rows. The per-area arrays take their
 * size from CAreaDataManager.dataNum, so that count must be set before the first StartLoad.
 */
using System;
using System.IO;

namespace AB
{
    public static class CQuestDataManager {
        /// <summary>
        /// One row of the All bundle, kept for every quest even before its area bundle is loaded.
        /// </summary>
        [Serializable]
        public class CQuestMinimumInfo {
            public ushort areaID;
            public CGameData.UNLOCK_CONDITION unlockCondition;   // ノーマルクエストのアンロック条件
            public byte subQuestExistFlag;    // サブクエストが存在するか

            public CQuestMinimumInfo() {
                areaID = 0;
                unlockCondition = CGameData.UNLOCK_CONDITION.NONE;
                subQuestExistFlag = 0;
            }

            /// <summary>
            /// Tests bit num of subQuestExistFlag. Example: flag 5 (binary 101) gives true for 0
            /// and 2 and false for 1; for num 8 through 31 the result is false, since a byte holds
            /// only bits 0 to 7.
            /// </summary>
            public bool GetSubQuestExistFlag(int num) {
                return (subQuestExistFlag & (1 << num)) > 0;
            }
        }

        // const
        private const string PATH = "FixedData/Quest/";
        /// <summary>
        /// Marks the All bundle. It gives the file suffix "All" and version index 0, because the
        /// version index is bundle number plus one.
        /// </summary>
        private const int ALL_MINIMUM_INFO_BUNDLE_NO = -1;

        // member
        private static bool _isWaiting = false;
        private static bool _isLoading;

        /// <summary>
        /// Bundle currently downloading; CompleteProccess uses it to choose the decode type and the
        /// area whose slots it fills.
        /// </summary>
        private static int loadBundleNo;
        /// <summary>
        /// Bundle the next StartLoad will request; set by Load and advanced by StartLoad and
        /// CompleteProccess.
        /// </summary>
        private static int nextLoadBundleNo;
        /// <summary>
        /// Per area: whether its bundle has decoded, and whether it is still wanted. An area stays
        /// wanted until its bundle decodes.
        /// </summary>
        private static bool[] isLoadedArray;
        private static bool[] isLoadTargetArray;

        public static CFixedQuestData[] questData;
        public static int dataNum;

        public static CQuestMinimumInfo[] questMinimumData;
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

        public static CFixedQuestData GetData(int id) {
            // Returns the slot directly. It is null until the area bundle holding that quest has
            // decoded, and id must lie in 0 to dataNum-1.
            return questData[id];
        }

        // 読み込み
        public static void Load()
		{
			CManager._isWaiting = true;
			_isWaiting = true;

            nextLoadBundleNo = ALL_MINIMUM_INFO_BUNDLE_NO;
		}

        // 読み込み
        public static void Load(int loadAreaID)
        {
            CManager._isWaiting = true;
            _isWaiting = true;

            // The area ID serves directly as the bundle number and as an index into the per-area
            // arrays.
            nextLoadBundleNo = loadAreaID;
        }

		// 読み込み
		public static void StartLoad()
		{
            // The first call only allocates the arrays and marks nothing as wanted; the queued
            // bundle is then requested.
            if (isLoadedArray == null)
            {
                isLoadedArray = new bool[CAreaDataManager.dataNum];
                isLoadTargetArray = new bool[CAreaDataManager.dataNum];
                for (int i = 0; i < CAreaDataManager.dataNum; ++i)
                {
                    isLoadedArray[i] = false;
                }
            }
            else if ( nextLoadBundleNo != ALL_MINIMUM_INFO_BUNDLE_NO )
            {
                // An already loaded area is not downloaded again. Waiting moves to the first
                // wanted area, or ends when none remains. Example: area 2 is queued but loaded and
                // area 6 is wanted, so nextLoadBundleNo becomes 6 and IsWaiting stays true.
                if (isLoadedArray[nextLoadBundleNo])
                {
                    _isWaiting = false;
                    for (int i = 0; i < CAreaDataManager.dataNum; ++i)
                    {
                        if (isLoadTargetArray[i])
                        {
                            _isWaiting = true;
                            nextLoadBundleNo = i;
                            break;
                        }
                    }

                    return;
                }
                else
                {
                    // The mark is kept even if CManager turns out busy below, so later scans still
                    // find the area.
                    isLoadTargetArray[nextLoadBundleNo] = true;
                }
            }
			loadBundleNo = nextLoadBundleNo;

			if (CManager._isLoading)
			{
				Global.Warn("Already Load <color=red>" + CManager.www.url + "</color>");
				return;
			}

			CManager._isLoadStart = true;
			CManager._isLoading = true;
			CManager.progress = 0;

			// Example: bundle 4 requests FixedData/Quest/QuestData4.unity3d with version index 5;
			// the All bundle requests QuestDataAll.unity3d with index 0.
			CManager.SetUrl(PATH + "QuestData" + (loadBundleNo == ALL_MINIMUM_INFO_BUNDLE_NO ? "All" : loadBundleNo.ToString()) + ".unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.QUEST, (ushort)(loadBundleNo + 1)));

			_isLoading = true;
			_isWaiting = false;

            // The bundle just started is skipped, since its wanted mark clears only after a
            // successful decode.
            for (int i = 0; i < CAreaDataManager.dataNum; ++i)
            {
                if (i == loadBundleNo) { continue; }

                // 他にロードしファイルがあるので、ロードが終了したら次のファイルをロードする
                if (isLoadTargetArray[i]) {
                    _isWaiting = true;
                    nextLoadBundleNo = i;
                    break;
                }
            }
		}

        public static void CompleteProccess(byte[] cipherBytes)
        {
            if(loadBundleNo == ALL_MINIMUM_INFO_BUNDLE_NO)
            {
                questMinimumData = CGameData.ReadEncodedData<CQuestMinimumInfo[]>(cipherBytes);
                if( questMinimumData != null) {
                    dataNum = questMinimumData.Length;

                    questData = new CFixedQuestData[dataNum];
                    for (int i = 0; i < dataNum; ++i )
                    {
                        questData[i] = null;
                    }
                }
                else
                {
                    // A failed decode of either kind deletes any cached file and queues the All
                    // bundle again, restarting from the minimum info.
                    if (File.Exists(CManager.LocalCachePath)) { File.Delete(CManager.LocalCachePath); }
                    nextLoadBundleNo = ALL_MINIMUM_INFO_BUNDLE_NO;
                    _isWaiting = true;
                }
            }
            else
            {
                CFixedQuestData[] fixedData = CGameData.ReadEncodedData<CFixedQuestData[]>(cipherBytes);
                if (fixedData != null)
                {
                    // The area's rows come in the order of the minimum info and fill the slots of
                    // this area.
                    for (int i = 0, j = 0; i < dataNum; ++i)
                    {
                        // Example: with areaIDs [1,0,1] and bundle 1 holding two rows, row 0 fills
                        // slot 0 and row 1 fills slot 2.
                        if (questMinimumData[i].areaID == loadBundleNo) { questData[i] = fixedData[j++]; }
                    }
                    isLoadTargetArray[loadBundleNo] = false;
                    isLoadedArray[loadBundleNo] = true;
                }
                else
                {
                    if (File.Exists(CManager.LocalCachePath)) { File.Delete(CManager.LocalCachePath); }
                    nextLoadBundleNo = ALL_MINIMUM_INFO_BUNDLE_NO;
                    _isWaiting = true;
                }
            }
            // Loading ends whether or not decoding succeeded; a failure is reported only through
            // IsWaiting being raised.
            _isLoading = false;
        }

        /// <summary>
        /// Calls func for each quest whose minimum info has this areaID, scanning from index 1. A
        /// slot still null is reported by the assert and then passed to func as null. dataNum of 0
        /// means the All bundle has not decoded.
        /// </summary>
        public static void QuestBelongToAreaLoop(int areaID, System.Action<CFixedQuestData> func)
        {
            if (func == null)
            {
                Global.Assert(false, "function not set.");
                return;
            }
            if (dataNum == 0)
            {
                Global.Assert(false, "Need to read Quest datas.");
                return;
            }

            CFixedQuestData questInfo = null;
            for (int i = 1; i < dataNum; ++i)
            {
                if (areaID != questMinimumData[i].areaID) { continue; }
                questInfo = questData[i];
                if (questInfo == null) { 
                    Global.Assert(false, "No Data Quest( no.<color=yellow>" + i + "</color> ) belong to Area( no.<color=yellow>" + areaID + "</color> )"); 
                }
                func(questInfo);
            }
        }

    }
}
