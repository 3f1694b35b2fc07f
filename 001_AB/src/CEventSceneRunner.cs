/*
 * Loads event still images from asset bundles, and loads character portraits from Resources.
 * CUIEventStillManager holds the fixed event data given to SetFixedData. Still IDs are turned into
 * texture numbers through that data and the protagonist's sex, and those numbers index both the
 * file name list and the loader slots. CUIEventStillLoader sizes its loader to the number of
 * texture names, so SetFixedData must be called before Initialize, and Initialize before Load or
 * IsLoading. Load and GetTexture both convert the still ID with GetIndex, so a texture loaded for
 * an ID is read back by that same ID. CUIEventBUCManager builds a Resources path from character
 * and face numbers and loads it at once.
 */
using System;
using UnityEngine;

/// <summary>
/// スチルローダー（アセットバンドルによるロードを行います）
/// </summary>
public class CEventStillAssetBundleLoader : CAssetBundleLoader
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CEventStillAssetBundleLoader(int numContent)
        : base(numContent)
    {
    }

    /// <summary>
    /// アセットへのパスの取得
    /// </summary>
    /// <param name="index">index</param>
    /// <returns>アセットへのパス</returns>
    public override string GetFileName(int index)
    {
        // The file name comes from the fixed data's texture name list at this index, so it is null
        // until SetFixedData has supplied data.
        return CUIEventStillManager.GetName(index);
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
    /// <param name="index">読み込むデータのインデックス</param>
    public void StartLoading(int index)
    {
        // The URL uses the texture index, not the still ID, padded to two digits: index 3 fetches
        // EVENT_STILL_03.unity3d with the version looked up for index 3.
        this.StartLoading(CAssetBundleURLManager.GetURL() + "Event/Still/EVENT_STILL_" + index.ToString("00") + ".unity3d",
            CVersionData.GetEventStillVersion(index),
            index);
    }
};

/// <summary>
/// スチルローダー
/// </summary>
public static class CUIEventStillLoader
{
    // スチルローダー
    private static CEventStillAssetBundleLoader loader = null;

    /// <summary>
    /// 初期化
    /// </summary>
    public static void Initialize()
    {
        // One slot per texture file name; this reads the fixed data, so SetFixedData has to have
        // been called first.
        loader = new CEventStillAssetBundleLoader(CUIEventStillManager.GetStillTexNum());
    }

    /// <summary>
    /// ロード処理
    /// </summary>
    public static void Load(int stillID)
    {
        var stillNum = CUIEventStillManager.GetStillTexNum();
        var index = CUIEventStillManager.GetIndex(stillID);

        // Index 0 is excluded, as is anything at or past the slot count, so a still that maps to
        // texture 0 never starts a load; with 37 names, indices 1 to 36 load.
        if (0 < index && index < stillNum)
        {
            loader.StartLoading(index);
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
    public static Texture2D GetTexture(int stillID)
    {
        if (loader == null)
        {
            Global.Warn();
            return null;
        }

        // Converted the same way as in Load, so the slot read here is the one Load filled; the
        // mapping depends on the current protagonist sex, so that sex must not change between Load
        // and this call.
        var index = CUIEventStillManager.GetIndex(stillID);

        return (Texture2D)loader.GetContent(index);
    }

    /// <summary>
    /// 終了処理
    /// </summary>
    public static void Terminate()
    {
        if (loader != null)
        {
            loader.Dispose();
            loader = null;
        }
    }
};

/// <summary>
/// スチル名テーブル管理クラス
/// </summary>
public class CUIEventStillManager : CSingleton<CUIEventStillManager>
{
    /// <summary>
    /// スチル名テーブル
    /// </summary>
    private static string[] m_StillNameIndex =
    {   
		"dummy",	// 0	
		"EVENT_MA01_060",	// 1	
		"EVENT_MZ02_070",	// 2	
		"EVENT_QC01_140",	// 3	
		"EVENT_QC02_140",	// 4	
		"EVENT_QC03_150",	// 5	
		"EVENT_QC04_010",	// 6	
		"EVENT_QC04_150",	// 7	
		"EVENT_QC05_010",	// 8	
		"EVENT_QC05_160",	// 9	
		"EVENT_QC06_060",	// 10	
		"EVENT_QN02_060M",	// 11	
		"EVENT_QN02_060F",	// 12	
		"EVENT_QN02_070M",	// 13	
		"EVENT_QN02_070F",	// 14	
		"EVENT_QN04_070",	// 15	
		"EVENT_QN05_040",	// 16	
		"EVENT_QC01_015",	// 17	
		"EVENT_QC01_045",	// 18	
		"EVENT_QC02_025",	// 19	
		"EVENT_QC02_035",	// 20	
		"EVENT_QC03_035",	// 21	
		"EVENT_QC03_055",	// 22	
		"EVENT_QC04_035",	// 23	
		"EVENT_QC04_075",	// 24	
		"EVENT_QC06_045",	// 25	
		"EVENT_QC06_095",	// 26	

		"EVENT_27",         //27
		"EVENT_28",         //28
		"EVENT_29",         //29
		"EVENT_30",         //30
		"EVENT_31",         //31
		"EVENT_32",         //32
		"EVENT_33",         //33
		"EVENT_34",         //34
        "EVENT_35",         //35
        "EVENT_36",         //36
	};

    /// <summary>
    /// イベント固定データ
    /// </summary>
    private static EVENT.CEventFixedData  m_EventFixedData = null;

    /// <summary>
    /// シナリオ未対応のスチル名を取得する、単なる変換
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static string GetConvertName(int index)
    {
        // No bounds check: the index must be within the 37-entry table, 0 to 36, where entry 0 is
        // a placeholder.
        return m_StillNameIndex[index];
    }

    /// <summary>
    /// 固定データ
    /// </summary>
    /// <param name="data">固定データ</param>
    public static void SetFixedData(EVENT.CEventFixedData data)
    {
        m_EventFixedData = data;
    }

    /// <summary>
    /// スチル名取得
    /// </summary>   
    public static string GetName(int index)
	{
        // The bool cast on a Unity object is false both for null and for a destroyed object, so
        // either case returns null.
        if ((bool)m_EventFixedData)
        {
            return m_EventFixedData.StillTexData.FileNameList[index];
        }
        return null;
	}

    /// <summary>
    /// スチル名取得
    /// </summary>   
    public static string GetNameFromID(int stillID)
    {
        if( ! (bool)m_EventFixedData)
        {
            return null;
        }

        // The still ID is mapped to a texture number for the current protagonist sex; GetTexNo
        // indexes its list directly, so stillID must be a valid still entry.
        var index = m_EventFixedData.StillData.GetTexNo(stillID, CGameData.GetEventData().GetHomSex());

        // A texture number past the end of the name list asserts and returns null instead of
        // throwing.
        if (m_EventFixedData.StillTexData.FileNameList.Count <= index)
        {
            Global.Assert(false);
            return null;
        }

        return m_EventFixedData.StillTexData.FileNameList[index];
    }

    /// <summary>
    /// ロード、テクスチャ取得に使えるインデックスを取得する
    /// </summary>   
    public static int GetIndex(int stillID)
    {   
        // Needs SetFixedData to have run; the texture number returned serves as both file-name
        // index and loader slot.
        return m_EventFixedData.StillData.GetTexNo(stillID, CGameData.GetEventData().GetHomSex());
    }

    /// <summary>
    /// スチル数を取得する
    /// </summary>
    public static int GetStillTexNum()
    {
        return m_EventFixedData.StillTexData.FileNameList.Count;
    }

    /// <summary>
    /// テクスチャ設定
    /// </summary>
    public void SetupTexture(UITexture texture, int stillID)
    {
        if(stillID <= 0)
        {
            //idが不正な場合はスチルを貼らない
            return;
        }

        Debug.Log("表示するスチルの番号：" + stillID);

        // スチルテクスチャ表示
        texture.mainTexture = CUIEventStillLoader.GetTexture(stillID);
    }
}



/// <summary>
/// 立ち絵BUCテーブル管理クラス
/// </summary>
public class CUIEventBUCManager : CSingleton<CUIEventBUCManager>
{
    /// <summary>
    /// Builds a Resources path from the character and face numbers and assigns what loads; the as
    /// cast leaves the texture null when the path holds no Texture2D.
    /// </summary>
    public void SetupTexture(UITexture texture, int characterID, int faceID)
    {
        Global.Assert(texture != null);

        // IDs below 100 use two digits and others three: character 7 with face 2 gives
        // UI/Texture/Event/BUC/BUC_07_02, character 123 with face 2 gives BUC_123_02.
        string filePath = "UI/Texture/Event/BUC/BUC_";

        // キャラ切り分け
        if (characterID < 100)
        {
            filePath += characterID.ToString("00");
        }
        else
        {
            filePath += characterID.ToString("000");
        }

        // 表情切り分け
        filePath = filePath + "_" + faceID.ToString("00");

        // 立ち絵表示
        texture.mainTexture = Resources.Load(filePath) as Texture2D;
    }
}
