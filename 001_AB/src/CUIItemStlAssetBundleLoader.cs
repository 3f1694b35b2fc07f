/*
 * Loads item still textures in two ways: a bundle of small stills addressed by still ID, and a
 * separately downloaded large still for one item at a time. CUIItemStlSLoader sizes its loader
 * from the highest stillID in the fixed item data and serves textures by still ID.
 * CUIItemStlLLoader takes an ID and version through Set and downloads one bundle whose URL is
 * built from them. CUIItemStlManager applies the small stills to UI textures. Each static loader
 * needs Initialize before use, and Terminate disposes it.
 */
using UnityEngine;
using System.Collections.Generic;

//************************************************************
//アイテム
//************************************************************
public class CUIItemStlAssetBundleLoader : CAssetBundleLoader
{
    public CUIItemStlAssetBundleLoader(int num)
        : base(num)
    {
    }

    public override string GetFileName(int index)
    {
        // Unlike the costume loader, the index is used directly as the still ID, so index 12 gives
        // "itemstl_0012".
        return string.Format("itemstl_{0:0000}", index);
    }

    public override System.Type GetContentType(int index)
    {
        return typeof(UnityEngine.Texture2D);
    }

    public void StartLoading(List<int> listIndex)
    {
        StartLoading(CAssetBundleURLManager.GetURL() + "ItemStill.unity3d", CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.ITEM_STILL), listIndex.ToArray());
    }

    public void StartLoading()
    {
        StartLoading(CAssetBundleURLManager.GetURL() + "ItemStill.unity3d", CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.ITEM_STILL));
    }
}

//アイテム
public static class CUIItemStlSLoader
{
    static CUIItemStlAssetBundleLoader loader = null;
    static List<int> listQueue = null;
    static bool loading = false;

    static CUIItemStlSLoader()
    {
    }

    public static void Initialize()
    {
        // itemStillIDの最大値取得
        int fixedItemDataNum = CGameData.GetFixedItemDataNum();
        int maxItemStillID = 0;

        // Scans entries from index 1 up to fixedItemDataNum - 1 and keeps the highest stillID,
        // warning about and skipping null entries. For stillIDs 3, 12 and 5 the maximum is 12,
        // which gives 13 slots numbered 0 through 12.
        for (int fixedItemDataIndex = 1; fixedItemDataIndex < fixedItemDataNum; fixedItemDataIndex++)
        {
            CFixedItemData fixedItemData = CGameData.GetFixedItemData(fixedItemDataIndex);

            if (fixedItemData == null)
            {
                Global.Warn();
                continue;
            }

            if (fixedItemData.stillID <= maxItemStillID)
                continue;

            maxItemStillID = fixedItemData.stillID;
        }

        // The loader is sized by the maximum still ID found above, so every still ID has a slot.
        loader = new CUIItemStlAssetBundleLoader(maxItemStillID + 1);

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

        // This follows the same polling pattern as the costume loader. The first call starts the
        // download, and later calls return WaitLoading until it reports false, which clears the
        // flag.
        if (!loading)
        {
            loader.StartLoading();
            loading = true;
        }

        if (loader.WaitLoading())
            return true;

        loading = false;

        return false;
    }

    public static float GetProgress()
    {
        return loader.GetProgress();
    }

    public static Texture2D GetTexture(int stillID)
    {
        if (loader == null)
        {
            Global.Warn();
            return null;
        }

        return loader.GetContent(stillID) as Texture2D;
    }
}

//アイテムスチル
public static class CUIItemStlLLoader
{
    static CSingleAssetBundleLoader loader = null;
    static bool loading;
    static int itemStillID;
    static int version;

    //静的コンストラクタによる初期化ではなく
    //初期化関数を外部で呼ぶのは、ゲーム起動時にモジュール停止
    //される可能性をゼロにしたいのと、単一モジュールに依存した変数なので
    //外部で呼んでしまって構わないから
    public static void Initialize()
    {
        // Unlike the small-still loader, this one holds a single bundle, so only one large still
        // is available at a time.
        loader = new CSingleAssetBundleLoader();

        loading = false;
        itemStillID = 0;
        version = 0;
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
        itemStillID = 0;
        version = 0;
    }

    /// <summary>
    /// Must be called before the first Load, because Load builds the URL and version from these
    /// values.
    /// </summary>
    static public void Set(int _itemStillID, int _version)
    {
        itemStillID = _itemStillID;
        version = _version;
    }

    static public bool Load()
    {
        // loading is cleared only by Initialize and Terminate. After the first Load, every call
        // just returns WaitLoading, and a later Set does not start another download by itself.
        if (loading)
        {
            return loader.WaitLoading();
        }

        // The first call starts the download and returns true without waiting. With itemStillID 42
        // the path is "Still/ItemL/ItemStillL0042.unity3d".
        loader.StartLoading(CAssetBundleURLManager.GetURL() + string.Format("Still/ItemL/ItemStillL{0:0000}.unity3d", itemStillID), version);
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

        return loader.GetContent() as Texture2D;
    }
}

//アイテムスチル管理クラス
public class CUIItemStlManager : CSingleton<CUIItemStlManager>
{
    public enum TYPE
    {
        ITEM_168x168 = 0,
        ITEM_256x256,

        NUM,
    }

    // テクスチャセットアップ
    public void SetupTexture(UITexture texture, TYPE type, int itemStlID)
    {
        Global.Assert(texture != null);
        // type is only checked against NUM, and both sizes get the same texture from
        // CUIItemStlSLoader.
        Global.Assert((int)type < (int)TYPE.NUM);

        texture.mainTexture = CUIItemStlSLoader.GetTexture(itemStlID);
    }

    // テクスチャセットアップ
    public void SetupTexture(UITexture texture, int itemStlID)
    {
        // The overloads without a type default to ITEM_168x168.
        SetupTexture(texture, TYPE.ITEM_168x168, itemStlID);
    }

    // テクスチャセットアップ
    public Texture SetupTexture(TYPE type, int itemStlID)
    {
        Global.Assert((int)type < (int)TYPE.NUM);

        return CUIItemStlSLoader.GetTexture(itemStlID);
    }

    // テクスチャセットアップ
    public Texture SetupTexture( int itemStlID)
    {
        return this.SetupTexture(TYPE.ITEM_168x168, itemStlID);
    }
}
