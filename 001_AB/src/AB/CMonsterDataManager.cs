/*
 * Loads monster data in two stages through CManager. First comes one "All" bundle of per-monster
 * minimum info, whose areaID tells which area bundle holds each monster; it sizes monsterData with
 * empty slots. Then one bundle per area fills that area's slots. Load() queues the All bundle and
 * Load(areaID) queues an area. StartLoad turns the queued number into a download, skips areas
 * already loaded and picks the next wanted area. CompleteProccess stores the decoded rows. The
 * per-area arrays are sized from CAreaDataManager.dataNum, so that count must be known before the
 * first StartLoad.
 */
using System;
using System.IO;

namespace AB
{
    public static class CMonsterDataManager {
        /// <summary>
        /// One row of the All bundle; CompleteProccess and MonsterBelongToAreaLoop compare areaID
        /// with a bundle or area number to find the monster's slots.
        /// </summary>
        [Serializable]
        public class CMonsterMinimumInfo {
            public ushort areaID;

            public CMonsterMinimumInfo() {
                areaID = 0;
            }
        }

        // const
        private const string PATH = "FixedData/Monster/";
        /// <summary>
        /// Marks the All bundle. It gives the file suffix "All" and version index 0, because the
        /// version index is bundle number plus one.
        /// </summary>
        private const int ALL_MINIMUM_INFO_BUNDLE_NO = -1;

        // member
        private static bool _isWaiting = false;
        private static bool _isLoading;
        /// <summary>
        /// Bundle being downloaded now; CompleteProccess reads it to choose between decoding
        /// minimum info and decoding area rows.
        /// </summary>
        private static int loadBundleNo;
        /// <summary>
        /// Bundle the next StartLoad will request; set by both Load overloads and moved on by
        /// StartLoad and CompleteProccess.
        /// </summary>
        private static int nextLoadBundleNo;
        /// <summary>
        /// Per area: whether its bundle has decoded, and whether it is still wanted. An area is
        /// wanted from StartLoad until its bundle decodes.
        /// </summary>
        private static bool[] isLoadedArray;
        private static bool[] isLoadTargetArray;

        public static CFixedMonsterData[] monsterData;
        public static int dataNum;

        public static CMonsterMinimumInfo[] monsterMinimumData;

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

            // The area ID is used directly as the bundle number, so it must be a valid index into
            // the per-area arrays.
            nextLoadBundleNo = loadAreaID;
        }

		// 読み込み
		public static void StartLoad()
		{
            // The first call only allocates the arrays and marks no area as wanted; the queued
            // bundle is still requested below.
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
                // A loaded area needs no download. Waiting moves to the first area still wanted,
                // or ends if none is left. Example: area 3 is queued but loaded and area 5 is
                // wanted, so nextLoadBundleNo becomes 5 and IsWaiting stays true.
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
                    // The mark stays set even if CManager is busy below, so the area is still
                    // found by later scans.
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

			// Example: bundle 3 requests FixedData/Monster/MonsterData3.unity3d with version index
			// 4, and the All bundle requests MonsterDataAll.unity3d with index 0.
			CManager.SetUrl(PATH + "MonsterData" + (loadBundleNo == ALL_MINIMUM_INFO_BUNDLE_NO ? "All" : loadBundleNo.ToString()) + ".unity3d", CVersionDataManager.GetVersion(CVersionDataManager.VERSION_DATA.MONSTER, (ushort)(loadBundleNo + 1)));

			_isLoading = true;
			_isWaiting = false;

            // The current bundle is skipped because its wanted mark is cleared only when its bytes
            // decode.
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
                // A successful "All" decode sizes monsterData to the full monster count with every
                // slot null. Area bundles fill it later.
                monsterMinimumData = CGameData.ReadEncodedData<CMonsterMinimumInfo[]>(cipherBytes);
                if( monsterMinimumData != null)
                {
                    dataNum = monsterMinimumData.Length;

                    monsterData = new CFixedMonsterData[dataNum];
                    for (int i = 0; i < dataNum; ++i )
                    {
                        monsterData[i] = null;
                    }
                }
                else
                {
                    // A failed decode of either kind deletes any cached file and queues the All
                    // bundle again, so loading resumes from the minimum info.
                    if (File.Exists(CManager.LocalCachePath)) { File.Delete(CManager.LocalCachePath); }
                    nextLoadBundleNo = ALL_MINIMUM_INFO_BUNDLE_NO;
                    _isWaiting = true;
                }
            }
            else
            {
                CFixedMonsterData[] fixedMonsterData = CGameData.ReadEncodedData<CFixedMonsterData[]>(cipherBytes);
                if (fixedMonsterData != null)
                {
                    // The area's rows come in the order of the minimum info and fill the slots of
                    // this area.
                    for (int i = 0, j = 0; i < dataNum; ++i)
                    {
                        // Example: with areaIDs [0,2,1,2] and bundle 2 holding two rows, row 0
                        // fills slot 1 and row 1 fills slot 3.
                        if (monsterMinimumData[i].areaID == loadBundleNo) { monsterData[i] = fixedMonsterData[j++]; }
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
            // Loading ends on both outcomes; a failure shows only through IsWaiting being raised.
            _isLoading = false;
        }

        /// <summary>
        /// Calls func on each monster whose minimum info has this areaID, scanning from index 1. A
        /// slot still null because its area bundle has not decoded is reported by the assert and is
        /// then passed to func anyway. dataNum of 0 means the All bundle has not decoded yet.
        /// </summary>
        public static void MonsterBelongToAreaLoop(int areaID, System.Action<CFixedMonsterData> func)
        {
            if (func == null)
            {
                Global.Assert(false, "function not set.");
                return;
            }
            if (dataNum == 0)
            {
                Global.Assert(false, "Need to read Monster datas.");
                return;
            }

            CFixedMonsterData monsterInfo = null;
            for (int i = 1; i < dataNum; ++i)
            {
                if (areaID != monsterMinimumData[i].areaID) { continue; }
                monsterInfo = monsterData[i];
                if (monsterInfo == null) { 
                    Global.Assert(false, "No Data Monster( no.<color=yellow>" + i + "</color> ) belong to Area( no.<color=yellow>" + areaID + "</color> )"); 
                }
                func(monsterInfo);
            }
        }

    }
}
