/*
 * Two asset-bundle loaders fetch a world's background textures and area-name textures from
 * per-world bundles whose URLs contain the zero-padded world ID. CUIWorldStlLoader keeps one of
 * each in static fields. The expected order is Initialize, then LoadAll repeated until it returns
 * false, then the Get methods, then Terminate to dispose and clear.
 */
using UnityEngine;

/// <summary>
/// ワールド背景ロード
/// </summary>
public class CUIWorldBGStlAssetBundleLoader : CAssetBundleLoader {
  public CUIWorldBGStlAssetBundleLoader() : base(3) {
  }

  public override string GetFileName(int index) {
    // ワールド背景はそのワールドIDを渡してあげるように呼び出し側で処理している
    return "bg_worldmap_0_" + index;
  }

  public override System.Type GetContentType(int index) {
    return typeof(Texture2D);
  }


  public void StartLoading(int wordID, int stillABV) {
    // World 7 yields ".../World/007/BGStill007.unity3d"; stillABV is handed to the base loader
    // unchanged.
    StartLoading(CAssetBundleURLManager.GetURL() + "World/" + wordID.ToString("000") + "/BGStill" + wordID.ToString("000") + ".unity3d", stillABV);
  }
}

/// <summary>
/// エリア名ロード
/// </summary>
public class CUIWorldNameStlAssetBundleLoader : CAssetBundleLoader {
  public CUIWorldNameStlAssetBundleLoader(int num) : base(num) {
  }

  public override string GetFileName(int index) {
    // エリア名はそのワールドIDを渡してあげるように呼び出し側で処理している
    return string.Format("03_font_area_name_{0:00}", index);
  }

  public override System.Type GetContentType(int index) {
    return typeof(Texture2D);
  }


  public void StartLoading(int wordID, int stillABV) {
    StartLoading(CAssetBundleURLManager.GetURL() + "World/" + wordID.ToString("000") + "/NameStill" + wordID.ToString("000") + ".unity3d", stillABV);
  }
}

/// <summary>
/// ワールド背景、ワールドエリア名をロード
/// ※１シーンだけの使い捨て
/// </summary>
public static class CUIWorldStlLoader {
  private static int loadWorldID;
  private static int stillABV;
  private static CUIWorldBGStlAssetBundleLoader bgLoader;
  private static CUIWorldNameStlAssetBundleLoader nameLoader;
  private static bool loading;

  static CUIWorldStlLoader() {
  }

  /// <summary>
  /// An invalid ID warns and falls back to world 1. If the fixed world data is null, the Assert
  /// path sets stillABV to 0.
  /// </summary>
  public static void Initialize(int worldID) {
    if(!CGameData.IsWorldIDValid(worldID)) {
      Global.Warn();
      worldID = 1;
    }
    loadWorldID = worldID;
    CFixedWorldData fixedWorldData = CGameData.GetFixedWorldData(worldID);
    stillABV = Global.Assert(!(fixedWorldData ==null)) ? fixedWorldData.stillABV : 0;

    // ロード対象となるListを探査

    int listCount = 0;
    for(int i=0;i<CGameData.GetFixedRegionDataNum();i++) {
      if(!CGameData.IsRegionIDValid(i)) {
        continue;
      }
      CFixedRegionData fixedRegionData = CGameData.GetFixedRegionData(i);
      if(fixedRegionData.worldID!=worldID) {
        continue;
      }
      listCount++;
    }

    bgLoader = new CUIWorldBGStlAssetBundleLoader();
    nameLoader = new CUIWorldNameStlAssetBundleLoader(listCount);
    loading = false;
  }

  /// <summary>
  /// Returns false if either loader is missing. The first call starts both loads and returns true.
  /// Later calls return true while the background loader, then the name loader, still waits. The
  /// call that finds both done resets loading and returns false, so a further call would start
  /// loading again.
  /// </summary>
  public static bool LoadAll() {
    if(bgLoader == null) {
      Global.Warn();
      return false;
    }
    if(nameLoader == null) {
      Global.Warn();
      return false;
    }

    if(! loading) {
      bgLoader.StartLoading(loadWorldID,stillABV);
      nameLoader.StartLoading(loadWorldID,stillABV);
      loading = true;
      return true;
    }

    if(bgLoader.WaitLoading()) {
      return true;
    }
    if(nameLoader.WaitLoading()) {
      return true;
    }
    loading = false;
    return false;
   }

  public static Texture2D GetBGTexture(int stillID) {
    if(nameLoader == null) {
      Global.Warn();
      return null;
    }
    return (Texture2D)bgLoader.GetContent(stillID);
  }

  public static Texture2D GetNameTexture(int stillID) {
    if(nameLoader == null) {
      Global.Warn();
      return null;
    }
    return (Texture2D)nameLoader.GetContent(stillID);
  }

  /// <summary>
  /// Disposes and nulls both loaders and forces a collection. Afterwards the Get methods warn and
  /// return null, and LoadAll returns false until Initialize runs again.
  /// </summary>
  public static void Terminate() {
    loading = false;
    if(bgLoader!=null) {
      bgLoader.Dispose();
      bgLoader = null;
    }
    if(nameLoader!=null) {
      nameLoader.Dispose();
      nameLoader = null;
    }

    System.GC.Collect();
  }
}
