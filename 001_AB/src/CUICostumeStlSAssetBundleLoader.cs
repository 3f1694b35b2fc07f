/*
 * Loads costume still textures from one shared asset bundle and hands them to UI textures.
 * CUICostumeStlSAssetBundleLoader maps a costume index to an entry name and sets the content type.
 * CUICostumeStlSLoader keeps one such loader in static state between Initialize and Terminate, and
 * CUICostumeStlManager looks textures up by costume ID through it. Initialize must run before
 * LoadAll or GetTexture, which warn and fail while the loader is null.
 */
using UnityEngine;
using System.Collections.Generic;

//************************************************************
//衣装スチル
//************************************************************
public class CUICostumeStlSAssetBundleLoader : CAssetBundleLoader
{
    public CUICostumeStlSAssetBundleLoader(int num)
        : base(num)
    {
    }

    public override string GetFileName(int index)
    {
        // The entry name comes from the costume's modelID, not from the index itself; with no data
        // for the index the method returns null.
        var data = CGameData.GetFixedCostumeData(index);

        if (data == null)
            return null;

        // The format pads to four digits, so modelID 7 gives "dressstl_0007".
        return string.Format("dressstl_{0:0000}", data.modelID);
    }

    public override System.Type GetContentType(int index)
    {
        return typeof(UnityEngine.Texture2D);
    }

    public void StartLoading(List<int> listIndex)
    {
        StartLoading(CAssetBundleURLManager.GetURL() + "CostumeStill.unity3d", CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.COSTUME_STILL), listIndex.ToArray());
    }

    public void StartLoading()
    {
        StartLoading(CAssetBundleURLManager.GetURL() + "CostumeStill.unity3d", CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.COSTUME_STILL));
    }
}

//衣装スチル
public static class CUICostumeStlSLoader
{
    static CUICostumeStlSAssetBundleLoader loader = null;
    static List<int> listQueue = null;
    static bool loading = false;

    static CUICostumeStlSLoader()
    {
    }

    public static void Initialize()
    {
        // There is one slot per fixed costume data entry, so the costume ID passed to GetTexture
        // is also the slot index.
        loader = new CUICostumeStlSAssetBundleLoader(CGameData.GetFixedCostumeDataNum());

        listQueue = new List<int>();

        loading = false;
    }

    public static void Terminate()
    {
        loading = false;

        if (listQueue != null)
        {
            listQueue.Clear();
            listQueue = null;
        }

        if (loader != null)
        {
            loader.Dispose();
            loader = null;
        }

        System.GC.Collect();
    }

    //全データ読み込み
    public static bool LoadAll()
    {
        if (loader == null)
        {
            Global.Warn();
            return false;
        }

        // loading persists across calls, so only the first call of a run starts the download;
        // later calls just return what WaitLoading reports.
        if (!loading)
        {
            loader.StartLoading();
            loading = true;
        }

        if (loader.WaitLoading())
            return true;

        // Clearing the flag once WaitLoading returns false lets a later LoadAll start a fresh
        // load.
        loading = false;

        return false;
    }

    public static float GetProgress()
    {
        return loader.GetProgress();
    }

    public static Texture2D GetTexture(int costumeID)
    {
        // An invalid ID returns null before the loader is touched, so no warning is raised for it.
        if (!CGameData.IsCostumeIDValid(costumeID))
            return null;

        if (loader == null)
        {
            Global.Warn();
            return null;
        }

        return loader.GetContent(costumeID) as Texture2D;
    }
}

//衣装スチル管理クラス
public class CUICostumeStlManager : CSingleton<CUICostumeStlManager>
{
    // テクスチャセットアップ
    public void SetupTexture(UITexture texture, int costumeID)
    {
        Global.Assert(texture != null);

        texture.mainTexture = CUICostumeStlSLoader.GetTexture(costumeID);
    }
}
