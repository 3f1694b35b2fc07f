/*
 * Keeps per-asset version tables: common, map, weapon, facility, SOL, BGM, event BG, event BUC and
 * event still versions. Initialize reads them from local encoded data. LoadVersionDataAssetBundle
 * is a coroutine that downloads a VersionData bundle and replaces every table from it. The Get
 * methods index these tables directly, so one of the two loaders must have run before any of them
 * is called.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

public static class CVersionData
{
    private static int[] arrayCommonVersionNo = null;
    private static int[] arrayMapVersionNo = null;
    private static int[] arrayWeaponVersionNo = null;
    /// <summary>
    /// Two-dimensional: [model number, building state − 1].
    /// </summary>
    private static int[,] arrayFacilityVersionNo = null;
    private static int[] arraySOLVersionNo = null;
    private static int[] arrayBGMVersionNo = null;
    private static int[] arrayEventBGVersionNo = null;
    private static int[] arrayEventBUCVersionNo = null;
    private static int[] arrayEventStillVersionNo = null;


    /// <summary>
    /// Each table comes from a path under VersionData/ passed to CGameData.ReadEncodedData.
    /// </summary>
    public static void Initialize()
    {
        arrayCommonVersionNo = CGameData.ReadEncodedData<int[]>("VersionData/CommonVersionData");

        arrayMapVersionNo = CGameData.ReadEncodedData<int[]>("VersionData/MapVersionData");

        arrayWeaponVersionNo = CGameData.ReadEncodedData<int[]>("VersionData/WeaponVersionData");

        arrayFacilityVersionNo = CGameData.ReadEncodedData<int[,]>("VersionData/FacilityVersionData");

        arraySOLVersionNo = CGameData.ReadEncodedData<int[]>("VersionData/SOLVersionData");

        arrayBGMVersionNo = CGameData.ReadEncodedData<int[]>("VersionData/BGMVersionData");

        arrayEventBGVersionNo = CGameData.ReadEncodedData<int[]>("VersionData/EventBGVersionData");

        arrayEventBUCVersionNo = CGameData.ReadEncodedData<int[]>("VersionData/EventBUCVersionData");

        arrayEventStillVersionNo = CGameData.ReadEncodedData<int[]>("VersionData/EventStillVersionData");
    }


    public static IEnumerator LoadVersionDataAssetBundle()
    {
        // Waits one frame at a time until Unity's cache system is ready.
        while(!Caching.ready)
        {
            yield return null;
        }

        // The URL is built once, with a time query from DateTime.Now.ToFileTime, so each run of
        // the coroutine asks for a distinct URL; the retries below reuse this same URL.
        string url = CAssetBundleURLManager.GetURL()+"VersionData.unity3d"+"?time="+System.DateTime.Now.ToFileTime();
        Debug.Log("-----version = "+url);
        // There is no retry limit: the loop exits only through yield break, after a bundle has
        // been read.
        while(true){
            // using disposes each WWW before the next attempt, including when continue jumps back
            // to the loop.
            using(WWW www = new WWW(url))
            {
                // Yields while the download is running and no error has appeared.
                while(!www.isDone && string.IsNullOrEmpty(www.error))
                {
                    yield return www;
                }
                if(!string.IsNullOrEmpty(www.error))
                {
                    Debug.Log(www.error);
                    continue;
                }
                else
                {
                    AssetBundle bundle = www.assetBundle;
                    if(bundle == null)
                    {
                        // Logs a warning and requests the same URL again, as for a download error.
                        Global.Warn();
                        continue;
                    }
    
                    TextAsset textAsset = null;
    
                    // CommonVersionData.
                    textAsset = (TextAsset)bundle.Load("CommonVersionData");
                    // A missing asset only logs a warning; the result of ReadEncodedData is still
                    // assigned.
                    if(textAsset == null)
                    {
                        Global.Warn();
                    }
                    arrayCommonVersionNo = CGameData.ReadEncodedData<int[]>(textAsset);
                    // Logs element 0 of the common table, the value GetDataVersion returns.
                    Debug.Log("-----version = "+arrayCommonVersionNo[0]);
                    // MapVersionData.
                    textAsset = (TextAsset)bundle.Load("MapVersionData");
                    if(textAsset == null)
                    {
                        Global.Warn();
                    }
                    arrayMapVersionNo = CGameData.ReadEncodedData<int[]>(textAsset);
    
                    // WeaponVersionData.
                    textAsset = (TextAsset)bundle.Load("WeaponVersionData");
                    if(textAsset == null)
                    {
                        Global.Warn();
                    }
                    arrayWeaponVersionNo = CGameData.ReadEncodedData<int[]>(textAsset);
    
                    // FacilityVersionData.
                    textAsset = (TextAsset)bundle.Load("FacilityVersionData");
                    if(textAsset == null)
                    {
                        Global.Warn();
                    }
                    arrayFacilityVersionNo = CGameData.ReadEncodedData<int[,]>(textAsset);
    
                    // SOLVersionData.
                    textAsset = (TextAsset)bundle.Load("SOLVersionData");
                    if(textAsset == null)
                    {
                        Global.Warn();
                    }
                    arraySOLVersionNo = CGameData.ReadEncodedData<int[]>(textAsset);
    
                    // BGMVersionData.
                    textAsset = (TextAsset)bundle.Load("BGMVersionData");
                    if(textAsset == null)
                    {
                        Global.Warn();
                    }
                    arrayBGMVersionNo = CGameData.ReadEncodedData<int[]>(textAsset);
    
                    // EventBGVersionData.
                    textAsset = (TextAsset)bundle.Load("EventBGVersionData");
                    if(textAsset == null)
                    {
                        Global.Warn();
                    }
                    arrayEventBGVersionNo = CGameData.ReadEncodedData<int[]>(textAsset);
    
                    // EventBUCVersionData.
                    textAsset = (TextAsset)bundle.Load("EventBUCVersionData");
                    if(textAsset == null)
                    {
                        Global.Warn();
                    }
                    arrayEventBUCVersionNo = CGameData.ReadEncodedData<int[]>(textAsset);
    
                    // EventStillVersionData.
                    textAsset = (TextAsset)bundle.Load("EventStillVersionData");
                    if(textAsset == null)
                    {
                        Global.Warn();
                    }
                    arrayEventStillVersionNo = CGameData.ReadEncodedData<int[]>(textAsset);
    
                    // Unload(false) frees the bundle but keeps objects already loaded from it.
                    bundle.Unload(false);
    
                    // Ends the coroutine, which happens only after all nine tables are assigned.
                    yield break;
                }
            }
        }
    }

    public static int GetDataVersion()
    {
        // Reads element 0, so the common table must have at least one entry.
        return(arrayCommonVersionNo[0]);
    }

    public static int GetCommonOffset()
    {
        // Element 1 plus one: a stored 7 gives 8.
        return(arrayCommonVersionNo[1] + 1);
    }

    public static int GetCommonVersion(ASSET_BUNDLE_VERSION no)
    {
        // The enum is compared against the table length, so negative values or values past the end
        // warn and return 0. For example, with a 5-entry table, value 5 returns 0 and value 4
        // reads the last entry.
        if(no < 0 || no >= (ASSET_BUNDLE_VERSION)arrayCommonVersionNo.Length)
        {
            Global.Warn();
            return(0);
        }

        return(arrayCommonVersionNo[(int)no]);
    }

    public static int GetMapVersion(int id)
    {
        // No bounds check: an id outside the map table throws IndexOutOfRangeException, and the
        // same holds for the weapon, SOL, BGM and event getters below.
        return(arrayMapVersionNo[id]);
    }

    public static int GetWeaponModelVersion(int id)
    {
        return(arrayWeaponVersionNo[id]);
    }

    public static int GetFacilityModelVersion(int modelNo, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state)
    {
        // Invalid states and HIDDEN warn and return 0 without reading the table.
        if(!CBuildingData.IsValidState(state) || state == DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN)
        {
            Global.Warn();
            return(0);
        }

        // Columns are shifted by one, so a state of value 3 reads column 2; modelNo is not range
        // checked.
        return(arrayFacilityVersionNo[modelNo, (int)state - 1]);
    }

    public static int GetSOLVersion(int id)
    {
        return(arraySOLVersionNo[id]);
    }

    public static int GetBGMVersion(int id)
    {
        return(arrayBGMVersionNo[id]);
    }

    public static int GetEventBGVersion(int id)
    {
        return(arrayEventBGVersionNo[id]);
    }

    public static int GetEventBUCVersion(int id)
    {
        return(arrayEventBUCVersionNo[id]);
    }

    public static int GetEventStillVersion(int id)
    {
        return(arrayEventStillVersionNo[id]);
    }
}
