/*
 * Gives each MonoBehaviour subclass T one instance that lasts for the whole process and survives
 * scene loads. The instance accessor finds an existing component or creates a GameObject named
 * Noah that carries it, while Awake registers the first instance to wake. Term and
 * OnApplicationQuit clear the static reference.
 */
using UnityEngine;

public abstract class CNoahSingleton<T> : MonoBehaviour
    where T : CNoahSingleton<T>
{
    protected CNoahSingleton() { }

    private static T m_sInstance = null;
	
	/// <summary>
	/// Static fields of a generic class exist separately for each T, so this flag belongs to one
	/// singleton type.
	/// </summary>
	protected static bool sm_bGameObjectPause = false;
	public static bool GAME_OBJECT_PAUSE
	{
		get
		{
			return sm_bGameObjectPause;
		}
		set
		{
			sm_bGameObjectPause = value;
		}
	}

    public static T instance
    {
        get
        {
            if (m_sInstance == null)
            {
                m_sInstance = FindObjectOfType(typeof(T)) as T;
                if (m_sInstance == null)
                {
                    Debug.Log("No instance " + typeof(T).ToString());

                    // Adding the component this way runs its Awake at once, which registers it and
                    // marks it to persist across scenes.
                    m_sInstance = new GameObject("Noah", typeof(T)).GetComponent<T>();
                    if (m_sInstance == null)
                    {
                        Global.Assert(false, "Creation failure " + typeof(T).ToString());
                    }
                }
                m_sInstance.Init();
            }
            return m_sInstance;
        }
    }

    void Awake()
    {
        if (m_sInstance == null)
        {
            m_sInstance = this as T;
            m_sInstance.Init();
            DontDestroyOnLoad(gameObject);
        }
    }
    public virtual void Init()
    {

    }
	
	public virtual void InitAfter()
	{
        m_sInstance.gameObject.SetActive(true);	
	}

    void OnApplicationQuit()
    {
        m_sInstance = null;
    }
    public virtual void Term()
    {
        m_sInstance.gameObject.SetActive(false);
		Destroy(gameObject);
        m_sInstance = null;
    }
	
	protected bool IsEnableUpdate()
	{
		return true;
	}
}
