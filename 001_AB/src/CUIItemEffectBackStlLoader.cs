/*
 * Caches one background texture per equipment special category that has an item effect back.
 * Initialize must run first, since it creates the loader and the texture array. Load is meant to
 * be polled every frame: it loads one bundle at a time, returns true while a download is pending,
 * and resumes from lastLoaded on the next call. It returns false once the remaining categories are
 * done, and GetTexture then reads the cached texture by category.
 */
using UnityEngine;
using System;

public static class CUIItemEffectBackStlLoader
{
    private static bool loading;
    private static CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY lastLoaded;
    private static CSingleAssetBundleLoader singleLoader;
    private static Texture2D[]              itemBackEffectArray;


    public static void Initialize()
    {
        loading = false;
        lastLoaded = CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.NONE;
        singleLoader = new CSingleAssetBundleLoader();

        itemBackEffectArray = new Texture2D[(int)CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.NUM];
        for( CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY i = CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.NONE ; i < CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.NUM ; i++ )
        {
            itemBackEffectArray[ (int)i ] = null;
        }
    }

    public static bool Load()
    {
        CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY num = CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.NUM;
        for (CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY i = lastLoaded; i < num; i++)
        {
            if (CGameData.isItemEffectBack((int)i) == false)
            {
                continue;
            }

            if (!loading)
            {
                // The bundle name uses the category number in three digits, so category 5 requests
                // ItemBackEffect005.unity3d.
                singleLoader.StartLoading(CAssetBundleURLManager.GetURL() + string.Format("Still/ItemBackEffect/ItemBackEffect{0:000}.unity3d", (int)i), CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.EVENT_DATA));
                lastLoaded = i;
                loading = true;
            }
            // Returning true leaves loading set, so the next call skips StartLoading and keeps
            // waiting on the same bundle.
            if (singleLoader.WaitLoading())
            {
                return true;
            }

            Texture2D texture = singleLoader.GetContent() as Texture2D;
            itemBackEffectArray[ (int)i ] = texture;
            
            loading = false;
        }
        return false;
    }

    public static Texture2D GetTexture(int effectID)
    {
        if (CGameData.isItemEffectBack(effectID) == false)
        {
            Global.Assert(false, "CUIItemEffectBackStlLoader" + (CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY)effectID + " has no ItemEffectBack!");
        }
        Texture2D texture = null;
        try
        {
            texture = itemBackEffectArray[effectID];
        }
        catch (NullReferenceException e)
        {
            // The null-array case, when Initialize has not run, is caught and reported here, and
            // null is returned.
            if (e.Message != null)
            {
                Global.Assert(false, "itemBackEffectArray[" + (CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY)effectID + "] is null.");
            }
        }
        return texture;
    }
}
