/*
 * Maps game actions to event key strings, though Init only returns true and SendEvent does nothing
 * with its key.
 */
using UnityEngine;

public class CGrandSDKManager
{
    public enum ACTION_KEY
    {
        GEM_00 = 0,
        GEM_01,
        GEM_02,
        GEM_03,
        GEM_04,
        GEM_05,
        GEM_06,
        TUTORIAL_END,
        LOGIN,
        NUM
    }

    /// <summary>
    /// One key per ACTION_KEY ordinal in the same order, nine in all, so NUM equals the array
    /// length.
    /// </summary>
    private static string[] m_strActionKey = new string[] {
        "aqbgem00",
        "aqbgem01",
        "aqbgem02",
        "aqbgem03",
        "aqbgem04",
        "aqbgem05",
        "aqbgem06",
        "aqbtutorialend",
        "aqblogin"
    };

    /// <summary>初期化</summary>
    public static bool Init()
    {
        return true;
    }

    public static void SendEvent(ACTION_KEY actionKey)
    {
    }

    // 本番用Access Code
    private const string ACCESS_CODE_FOR_iOS = "YOUR_IOS_ACCESS_CODE";
    private const string ACCESS_CODE_FOR_ANDROID = "YOUR_ANDROID_ACCESS_CODE";
};
