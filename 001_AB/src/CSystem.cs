/*
 * Holds process-wide static state: Initialize caps the frame rate once, and a flag records whether
 * a version check is in progress.
 */
using UnityEngine;

//システム
//汎用のstaticメソッドなどを用意する
public static class CSystem
{
    public const int NORMAL_FPS = 30;
    public const int FAST_FPS   = -1;		// 無制限

    private static bool isInitialized;
    private static bool isCheckingVersion;

    // クラスのコンストラクタ
    static CSystem() 
    {
        isInitialized = false;
        isCheckingVersion = false;
    }

    public static void Initialize()
    {
        // Repeated calls return here, so only the first call sets the frame rate.
        if( isInitialized ){ return; }

        SetFPSNormal();

        isInitialized = true;
        isCheckingVersion = false;
    }
    
    public static bool IsInitialized()
    {
        return isInitialized;
    }

    public static bool IsCheckingVersion()
    {
        return isCheckingVersion;
    }

    public static void SetCheckingVersion(bool on)
    {
        isCheckingVersion = on;
    }

    /// <summary>
    /// Scales a frame count written for 60 FPS to NORMAL_FPS using integer division. For example,
    /// 45 gives 1350 / 60 = 22, and 1 gives 0.
    /// </summary>
    public static int GetFrame(int frameAt60FPS)
    {
        return frameAt60FPS * NORMAL_FPS / 60;
    }

    public static void SetFPSNormal()
    {
        Application.targetFrameRate = NORMAL_FPS;
    }

    public static void SetFPSFast()
    {
        // 4.5.0では速度向上なし
    }
}
