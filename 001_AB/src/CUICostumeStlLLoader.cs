/*
 * Loads one large costume still texture from an asset bundle through a static loader shared by all
 * callers. Initialize creates the loader, Set picks the costume, Load is called repeatedly while
 * it returns true, GetTexture reads the result, and Terminate disposes the loader and resets the
 * state.
 */
using UnityEngine;

//衣装スチル(大)
//Setで指定した1着分のスチルを読み込む
public static class CUICostumeStlLLoader
{
    static CSingleAssetBundleLoader loader = null;
    static bool loading;
    static int costumeID;

    public static void Initialize()
    {
        loader = new CSingleAssetBundleLoader();

        loading = false;
        costumeID = 0;
    }

    public static void Terminate()
    {
        if (loader != null)
        {
            loader.Dispose();
            loader = null;
        }

        System.GC.Collect();

        loading = false;
        costumeID = 0;
    }

    // 読み込む衣装を指定する(次のLoadで読み込む)
    static public void Set(int _costumeID)
    {
        costumeID = _costumeID;
    }

    // 最初の呼び出しで読み込みを始めてtrue、以降は読み込み中ならtrue
    static public bool Load()
    {
        if (loading)
        {
            return loader.WaitLoading();
        }

        CFixedCostumeData data = CGameData.GetFixedCostumeData(costumeID);
        // An unknown costume ID warns and returns false without starting a load.
        if (data == null)
        {
            Global.Warn();
            return false;
        }

        // モデルID 3 は "Still/CostumeL/CostumeStillL0003.unity3d"
        loader.StartLoading(CAssetBundleURLManager.GetURL() + string.Format("Still/CostumeL/CostumeStillL{0:0000}.unity3d", data.modelID), CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.COSTUME_STILL));
        // loading stays true after the first start, so a later Set only takes effect after
        // Initialize or Terminate resets it.
        loading = true;
        return true;
    }

    static public Texture2D GetTexture()
    {
        if (loader == null)
        {
            Global.Warn();
            return null;
        }

        // Returns null when the content is not a Texture2D.
        return loader.GetContent() as Texture2D;
    }
}
