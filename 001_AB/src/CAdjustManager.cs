/*
 * Wraps the Adjust SDK for the game: a persistent MonoBehaviour starts it once, and static methods
 * send tracking events through it. Awake of the first instance builds an AdjustConfig from the
 * fields below and calls AdjustStart, which creates the Android bridge and keeps it in
 * m_sAdjustInstance. Every other static method logs ERROR_MESSAGE and returns while that field is
 * still null. Game code sends events by enum: SendEvent and SendPurchase turn an enum ordinal into
 * an event token, and a purchase also carries a fixed JPY revenue. Attribution data that arrives
 * as a string or dictionary is rebuilt and passed to the delegate stored at start.
 */
using UnityEngine;
using com.adjust.sdk;
using System.Collections.Generic;

public class CAdjustManager : MonoBehaviour
{
    /// <summary>
    /// Each ordinal indexes m_strActionKey, so a new key needs a matching token appended there at
    /// the same position; NUM is the count, not a sendable key.
    /// </summary>
    public enum ACTION_KEY
    {
        TUTORIAL_END = 0,

        NUM
    }

    /// <summary>
    /// Each ordinal indexes both m_strGemKey and m_fGem, so all three must keep the same order and
    /// length; GEM_05 is ordinal 1 and thus uses the second token and a revenue of 100.
    /// </summary>
    public enum GEM_NUM
    {
        GEM_01 = 0,
        GEM_05,
        GEM_25,
        GEM_56,
        GEM_120,
        GEM_250,
        GEM_350,

        NUM
    }

    private const string ERROR_MESSAGE = "adjust: SDK not started. Start it manually using the 'start' method.";

    #region Adjust ID
    private const string appToken = "YOUR_ADJUST_APP_TOKEN";
    #endregion

    /// <summary>
    /// Non-null only after AdjustStart has succeeded; it also blocks a second start, and every
    /// static wrapper below refuses to work while it is null.
    /// </summary>
    private static CAdjustManager m_sInstance = null;
    private static IAdjust m_sAdjustInstance = null;
    /// <summary>
    /// Taken from the config at start and called by both runAttributionChanged methods, which log
    /// and return if no delegate was set.
    /// </summary>
    private static System.Action<AdjustAttribution> m_sAttributionChangedDelegate = null;

    /// <summary>
    /// These three are private and never assigned elsewhere, so Awake always starts the SDK itself,
    /// without event buffering and without the logging attribution delegate.
    /// </summary>
    private bool startManually = false;
    private bool eventBuffering = false;
    private bool printAttribution = false;

    /// <summary>
    /// Public so they can be set on the component before Awake copies them into the config.
    /// </summary>
    public AdjustLogLevel logLevel = AdjustLogLevel.Error;
    public AdjustEnvironment environment = AdjustEnvironment.Production;

    private static string[] m_strActionKey = new string[] {
        "cpy14h",   // チュートリアル終了

    };

    private static string[] m_strGemKey = new string[]
    {
        "mmnqts",   // 20個
        "3b1be1",   // 100個
        "xdnuay",   // 500個
        "wahkbx",   // 1000個
        "23129p",   // 2000個
        "pwjlc5",   // 4000個
        "61hzjw"    // 5000個
    };

    private static double[] m_fGem = new double[]
    {
    20f,      // 20個
    100f,     // 100個
    500f,     // 500個
    1000f,    // 1000個
    2000f,    // 2000個
    4000f,    // 4000個
    5000f     // 5000個
    };

    public static CAdjustManager Instance
    {
        get
        {
            if(m_sInstance == null)
            {
                m_sInstance = FindObjectOfType(typeof(CAdjustManager)) as CAdjustManager;

                if(m_sInstance == null)
                {
                    Debug.Log("No instance " + typeof(CAdjustManager).ToString());

                    // Adding the component runs its Awake at once, while m_sInstance is still
                    // null, so that Awake registers it, marks it persistent and starts the SDK
                    // before this assignment.
                    m_sInstance = new GameObject("Adjust", typeof(CAdjustManager)).GetComponent<CAdjustManager>();
                    if(m_sInstance == null)
                    {
                        Global.Assert(false, "Creation failure " + typeof(CAdjustManager).ToString());
                    }
                }

                // Init is empty, so this call has no effect.
                m_sInstance.Init();
            }

            return m_sInstance;
        }
    }

    void Awake()
    {
        // Only the first instance to wake registers itself and starts the SDK; a later copy, for
        // example one loaded with another scene, does not start Adjust again.
        if(m_sInstance == null)
        {
            m_sInstance = this;
            m_sInstance.Init();

            DontDestroyOnLoad(gameObject);

            if(!this.startManually)
            {
                AdjustConfig adjustConfig = new AdjustConfig(appToken, this.environment);
                adjustConfig.setLogLevel(this.logLevel);
                adjustConfig.setEventBufferingEnabled(this.eventBuffering);

                if(this.printAttribution)
                {
                    // The second argument names a GameObject; it matches the name of the object
                    // that Instance creates.
                    adjustConfig.setAttributionChangedDelegate(this.responseDelegate, "Adjust");
                }

                AdjustStart(adjustConfig);
            }
        }

        if(m_sInstance == null)
        {
            return;
        }
    }

    public void Init()
    {
    }

    public void InitAfter()
    {
        m_sInstance.gameObject.SetActive(true);
    }

    // Notify adjust of app pause/resume state changes.
    void OnApplicationPause(bool pauseStatus)
    {
        // Pause and resume events that arrive before AdjustStart are dropped.
        if (m_sAdjustInstance == null)
        {
            return;
        }

        if (pauseStatus)
            m_sAdjustInstance.onPause();
        else
            m_sAdjustInstance.onResume();
    }

    public static void AdjustStart(AdjustConfig adjustConfig)
    {
        // A second call, whether from Awake or from code that starts the SDK itself, is rejected
        // with a log, so the first configuration stays in effect.
        if (m_sAdjustInstance != null)
        {
            Debug.Log("adjust: Error, SDK already started.");
            return;
        }

        if (adjustConfig == null)
        {
            Debug.Log("adjust: Missing config to start.");
            return;
        }

        // Create Adjust instance.
        m_sAdjustInstance = new AdjustAndroid();

        if (m_sAdjustInstance == null)
        {
            Debug.Log("adjust: SDK can only be used in Android, iOS, Windows Phone 8 or Windows Store apps.");
            return;
        }

        // The delegate is copied out before start so that the runAttributionChanged methods can
        // call it later without the config.
        m_sAttributionChangedDelegate = adjustConfig.getAttributionChangedDelegate();
        m_sAdjustInstance.start(adjustConfig);
    }

    public static void SendEvent(ACTION_KEY actionKey)
    {
        if (m_sAdjustInstance == null)
        {
            Debug.Log(ERROR_MESSAGE);
            return;
        }

        // TUTORIAL_END is ordinal 0 and so uses the first token; an ordinal with no entry in the
        // array, such as NUM, throws IndexOutOfRangeException.
        AdjustEvent adjustEvent = new AdjustEvent(m_strActionKey[(int)actionKey]);
        CAdjustManager.trackEvent(adjustEvent);
    }

    public static void SendPurchase(GEM_NUM gemNum)
    {
        if (m_sAdjustInstance == null)
        {
            Debug.Log(ERROR_MESSAGE);
            return;
        }

        AdjustEvent adjustEvent = new AdjustEvent(m_strGemKey[(int)gemNum]);
        // Revenue comes from the table, not from a store receipt, and is always reported in JPY;
        // for GEM_250, ordinal 5, that is 4000.
        adjustEvent.setRevenue(m_fGem[(int)gemNum], "JPY");
        CAdjustManager.trackEvent(adjustEvent);
    }

    public static void trackEvent(AdjustEvent adjustEvent)
    {
        // SendEvent and SendPurchase already check the start state, so this check matters for
        // callers that pass their own event; a null event is logged and dropped.
        if (m_sAdjustInstance == null)
        {
            Debug.Log(ERROR_MESSAGE);
            return;
        }
        if (adjustEvent == null)
        {
            Debug.Log("adjustf: Missing event to track.");
            return;
        }
        m_sAdjustInstance.trackEvent(adjustEvent);
    }
    public static void setEnabled(bool enabled)
    {
        if (m_sAdjustInstance == null)
        {
            Debug.Log(ERROR_MESSAGE);
            return;
        }
        m_sAdjustInstance.setEnabled(enabled);
    }

    /// <summary>
    /// Returns false, not an error, when the SDK has not started, so callers cannot tell that case
    /// from a disabled SDK.
    /// </summary>
    public static bool isEnabled()
    {
        if (m_sAdjustInstance == null)
        {
            Debug.Log(ERROR_MESSAGE);
            return false;
        }
        return m_sAdjustInstance.isEnabled();
    }

    public static void setOfflineMode(bool enabled)
    {
        if (m_sAdjustInstance == null)
        {
            Debug.Log(ERROR_MESSAGE);
            return;
        }
        m_sAdjustInstance.setOfflineMode(enabled);
    }

    public static void setReferrer(string referrer)
    {
        if (m_sAdjustInstance == null)
        {
            Debug.Log(ERROR_MESSAGE);
            return;
        }
        m_sAdjustInstance.setReferrer(referrer);
    }

    // Gets a serialized AdjustAttribution object as the string and creates the
    // AdjustAttribution object on the Unity-layer and launches the AttributionChangeDelegate.
    // The purpose of this method is for Android to access the AdjustAttribution object.
    public void getNativeMesseage(string sAttributionData)
    {
        runAttributionChangedString(sAttributionData);
    }

    // Allow for the AdjustAttribution object to be pseudo serialized for the purpose of
    // sending the object to Android.
    public static void runAttributionChangedString(string sAttributionData)
    {
        if (m_sAdjustInstance == null)
        {
            Debug.Log(ERROR_MESSAGE);
            return;
        }
        if (m_sAttributionChangedDelegate == null)
        {
            Debug.Log("adjust: Attribution changed delegate was not set.");
            return;
        }

        AdjustAttribution attribution = new AdjustAttribution(sAttributionData);
        m_sAttributionChangedDelegate(attribution);
    }

    // Creates an AdjustAttribution object (from a Dictionary) and launches 
    // the AttributionChangeDelegate.
    public static void runAttributionChangedDictionary(Dictionary<string, string> dicAttributionData)
    {
        if (m_sAdjustInstance == null)
        {
            Debug.Log(ERROR_MESSAGE);
            return;
        }
        if (m_sAttributionChangedDelegate == null)
        {
            Debug.Log("adjust: Attribution changed delegate was not set.");
            return;
        }

        AdjustAttribution attribution = new AdjustAttribution(dicAttributionData);
        m_sAttributionChangedDelegate(attribution);
    }

    /// <summary>
    /// Registered only when printAttribution is true; it logs each attribution field that is not
    /// null and changes nothing else.
    /// </summary>
    private void responseDelegate(AdjustAttribution responseData)
    {
        Debug.Log("Attribution changed!");
        if (responseData.trackerName != null)
        {
            Debug.Log("trackerName " + responseData.trackerName);
        }
        if (responseData.trackerToken != null)
        {
            Debug.Log("trackerToken " + responseData.trackerToken);
        }
        if (responseData.network != null)
        {
            Debug.Log("network " + responseData.network);
        }
        if (responseData.campaign != null)
        {
            Debug.Log("campaign " + responseData.campaign);
        }
        if (responseData.adgroup != null)
        {
            Debug.Log("adgroup " + responseData.adgroup);
        }
        if (responseData.creative != null)
        {
            Debug.Log("creative " + responseData.creative);
        }
        if (responseData.clickLabel != null)
        {
            Debug.Log("clickLabel" + responseData.clickLabel);
        }
    }
}
