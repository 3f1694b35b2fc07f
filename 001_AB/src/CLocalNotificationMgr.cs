/*
 * Schedules and cancels Android local notifications through a Java helper object created in Awake.
 * Mix notifications use the pot ID as their notification ID, so the same ID clears them, while the
 * LP notice uses the fixed ID ACTION_ID.LP. Delays are computed in seconds from fixed game data
 * and passed to the helper together with a message from CMessageManager. Every call returns
 * quietly while the Java object is null.
 */
using UnityEngine;

public class CLocalNotificationMgr : MonoBehaviour
{
    private enum ACTION_ID
    {
        LP = 100,
        NUM = 255,
    }

    #region static

    private static CLocalNotificationMgr m_sInstance;

    private static AndroidJavaObject m_oClient = null;

    public static CLocalNotificationMgr Instance
    {
        get
        {
            // Uses an existing component if there is one, otherwise creates a new persistent
            // GameObject for it; a component found in the scene is not marked persistent here.
            if(m_sInstance == null)
            {
                m_sInstance = FindObjectOfType(typeof(CLocalNotificationMgr)) as CLocalNotificationMgr;

                if(m_sInstance == null)
                {
                    Debug.Log("No instance " + typeof(CLocalNotificationMgr).ToString());
                    
                    m_sInstance = new GameObject("CLocalNotificationMgr", typeof(CLocalNotificationMgr)).GetComponent<CLocalNotificationMgr>();
                    if(m_sInstance == null)
                    {
                        Global.Assert(false, "Creation failure " + typeof(CLocalNotificationMgr).ToString());
                    }
                    DontDestroyOnLoad(m_sInstance);
                }
            }

            return m_sInstance;
        }
    }

    #endregion static

    #region MonoBehaviour

    public void Awake()
    {
        // Creates the Java-side helper that all the scheduling and cancelling below call into.
        m_oClient = new AndroidJavaObject("com.zenrefen.aqblocalnotification.ZENREFENLocalNotificationExecuter");
    }

    #endregion MonoBehaviour

    #region 初期化

    public void Init()
    {
    }

    public void InitAfter()
    {
        m_sInstance.gameObject.SetActive(true);
    }

    #endregion 初期化

    #region 調合

    public void SetLocalNotificationForMix(int potID, CMixData data)
    {
        if (data == null) { return; }

        CFixedRecipeData recipeData = CGameData.GetFixedRecipeData(data.GetRecipeID());
        if (recipeData == null) { return; }
        CFixedItemData itemData = CGameData.GetFixedItemData(recipeData.itemID);

        if (recipeData == null || itemData == null) { return; }

        // term is in minutes and counts per item, so term 10 with 3 items gives 1800 seconds;
        // TIME_HALF makes that 900 and TIME_QUARTER 450, with integer division dropping any
        // remainder.
        int seconds = recipeData.term * 60 * data.GetNum();

        switch ((MIX.POT_KIND)data.GetPotKind())
        {
            case MIX.POT_KIND.TIME_HALF:
                seconds = seconds / 2;
                break;
            case MIX.POT_KIND.TIME_QUARTER:
                seconds = seconds / 4;
                break;
        }

        string message = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOCAL_MESSAGE_MIX, itemData.name);
        
        //通知登録
        if (m_oClient == null) { return; }

        // potID doubles as the notification ID, which CancelNotificationForMix uses to clear it.
        m_oClient.Call("SendNotificationAddSeconds", seconds, potID, message);

        Debug.Log ("[Android]Send Notification id : " + potID);
    }

    public void CancelNotificationForMix(int potID)
    {
        if (m_oClient == null) { return; }

        m_oClient = new AndroidJavaObject("com.zenrefen.aqblocalnotification.ZENREFENLocalNotificationExecuter");

        m_oClient.Call("ClearNotification", potID);

        Debug.Log("[Android]Cancel Notification id : " + potID);
    }

#endregion 調合

    #region LP
    
    public void SetNotificationForLP(int reduceLP)
    {
        CFixedParameterData lpData = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LP_RECOVER_TIME);

        if (lpData == null) { return; }

        // reduceLP times the parameter read under LP_RECOVER_TIME; for example, 5 times 300 gives
        // 1500 seconds.
        int seconds = reduceLP * lpData.intValue;

        string message = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOCAL_MESSAGE_LP);

        //通知登録
        if (m_oClient == null) { return; }

        // All LP notices share ID 100, so CancelNotificationForLP clears whichever one was set
        // last under that ID.
        m_oClient.Call("SendNotificationAddSeconds", seconds, (int)ACTION_ID.LP, message);

        Debug.Log("[Android]Send Notification id : " + (int)ACTION_ID.LP);
    }

    public void CancelNotificationForLP()
    {
        if (m_oClient == null) { return; }

        m_oClient = new AndroidJavaObject("com.zenrefen.aqblocalnotification.ZENREFENLocalNotificationExecuter");

        m_oClient.Call("ClearNotification", (int)ACTION_ID.LP);

        Debug.Log("[Android]Cancel Notification id : " + (int)ACTION_ID.LP);
    }

    #endregion LP
}
