/*
 * Loads event background textures from asset bundles and assigns them to UI textures. The loader
 * subclass builds each bundle URL from the shared base URL plus a two-digit ID, and takes that
 * ID's version from the version table. A static wrapper owns one loader instance, created by
 * Initialize and released by Terminate. Load only starts downloads for IDs 2 through 70, IsLoading
 * polls, and GetTexture reads the slot with the same ID, which the manager singleton puts on a
 * UITexture. Initialize must run before Load or IsLoading, since neither checks the loader for
 * null.
 */
using System;
using UnityEngine;

/// <summary>
/// イベントBGローダー（アセットバンドルによるロードを行います）
/// </summary>
public class CEventBgAssetBundleLoader : CAssetBundleLoader
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CEventBgAssetBundleLoader()
        : base(71)
    {
    }

    /// <summary>
    /// アセットへのパスの取得
    /// </summary>
    /// <param name="index">index</param>
    /// <returns>アセットへのパス</returns>
    public override string GetFileName(int index)
    {
        // Pads to two digits, so index 5 gives EVENT_BG_05 and index 70 gives EVENT_BG_70.
        return "EVENT_BG_" + index.ToString("00");
    }

    /// <summary>
    /// コンテンツのタイプの取得
    /// </summary>
    /// <param name="index">index</param>
    /// <returns>コンテンツのタイプ</returns>
    public override Type GetContentType(int index)
    {
        return typeof(Texture2D);
    }

    /// <summary>
    /// データ取得を開始する
    /// </summary>
    /// <param name="eventBgID">読み込むデータのインデックス</param>
    public void StartLoading(int eventBgID)
    {
        // The bundle name uses the same two-digit padding as GetFileName, and the ID is also the
        // content slot index passed to the base loader.
        this.StartLoading(CAssetBundleURLManager.GetURL() + "Event/BG/EVENT_BG_" + eventBgID.ToString("00") + ".unity3d",
            CVersionData.GetEventBGVersion(eventBgID),
            eventBgID);
    }
};

/// <summary>
/// BGローダー
/// </summary>
public static class CUIEventBgLoader
{
    // BGローダー
    private static CEventBgAssetBundleLoader loader = null;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Initialize()
    {
        loader = new CEventBgAssetBundleLoader();
    }

    /// <summary>
    /// ロード処理
    /// </summary>
    public static void Load(int eventBgID)
    {
        // index:2番からロードが発生
        if (2 <= eventBgID && eventBgID < 71)
        {
            // IDs outside 2 to 70 are ignored without a message; the upper bound 71 equals the
            // slot count given to the base constructor, so the slot index stays in range.
            loader.StartLoading(eventBgID);
        }
    }

    /// <summary>
    /// ロード中かどうか
    /// </summary>
    public static bool IsLoading()
    {
        if (loader.WaitLoading())
        {
            return true;
        }
        return false;
    }

    // テクスチャ取得
    public static Texture2D GetTexture(int eventBgID)
    {
        if (loader == null)
        {
            Global.Warn();
            return null;
        }

        // Returns what the slot holds for this ID; the cast expects the Texture2D type that
        // GetContentType reports.
        return (Texture2D)loader.GetContent(eventBgID);
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    public static void Terminate()
    {
        if (loader != null)
        {
            loader.Dispose();
            // Clearing the field makes a second Terminate do nothing, and makes GetTexture warn
            // and return null until Initialize runs again.
            loader = null;
        }
    }
};

/// <summary>
/// イベントBGテーブル管理クラス
/// </summary>
public class CUIEventBGManager : CSingleton<CUIEventBGManager>
{
    /// <summary>
    /// テクスチャ設定
    /// </summary>
    public void SetupTexture(UITexture texture, int eventBGID)
    {
        Global.Assert(texture != null);

        // イベントBG表示
        texture.mainTexture = CUIEventBgLoader.GetTexture(eventBGID);
    }
}
