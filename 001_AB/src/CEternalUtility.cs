/*
 * Shows and hides the loading indicator in step with the screen fade. Each frame, Update asks
 * CFade whether the screen is in its faded-out state. If it is and the loading UI is not active,
 * Update shows the tips loading type and records in m_bLoading that it did so; once the fade
 * leaves that state, it hides only a UI it showed itself. Setting ValidLoading to false stops this
 * and hides the UI at once.
 */
using UnityEngine;

public class CEternalUtility : MonoBehaviour
{
    private static CEternalUtility instance = null;
    private bool m_bLoading = false;
    private bool m_bValidLading = true;
    public static CEternalUtility Instance {
        get {
            if (null == instance) {
                instance = (CEternalUtility)FindObjectOfType(typeof(CEternalUtility));
                if (null == instance) {
                    instance = CEternalGameObject.GetEternalGameObject().AddComponent<CEternalUtility>();
                }
            }

            return instance;
        }
    }

    public bool ValidLoading {
        get {
            return m_bValidLading;
        }
        set {
            m_bValidLading = value;

            // Turning the flag off hides the loading UI and clears m_bLoading immediately, so no
            // indicator is left on screen while Update stops managing it.
            if(!m_bValidLading) {
                CUILoadingController uiLoading = CUIRoot2DTop.Instance.GetUILoading();
                uiLoading.SetActive(false);
                uiLoading.SetType(CUILoadingController.TYPE.NONE);
                m_bLoading = false;
            }
        }
    }

    //
    // MonoBehaviour methods
    //
    public void Initialize ()
    {
        ValidLoading = true;
    }

    protected void Start ()
    {

    }

    protected void Update ()
    {
        if(ValidLoading) {
            CUILoadingController uiLoading = CUIRoot2DTop.Instance.GetUILoading();

            if (CFade.Instance.IsFadeOut())
            {
                if( uiLoading && !uiLoading.IsActive() ) {
                    uiLoading.SetType (CUILoadingController.TYPE.TIPS_LOADING);
                    uiLoading.SetActive(true);
                    m_bLoading = true;
                }
            }
            else
            {
                // m_bLoading keeps this from closing a loading UI that other code opened.
                if(uiLoading && m_bLoading) {
                    uiLoading.SetActive(false);
                    uiLoading.SetType(CUILoadingController.TYPE.NONE);
                }
                m_bLoading = false;
            }
        }
    }
}
