using UnityEngine;

/// <summary>
/// Attached to a clickable object; forwards the click to CUIManager with the stored part id and
/// user id.
/// </summary>
public class CUIOnClick : MonoBehaviour
{
    // 共通で使うユーザーID
    public enum E_DEFAULT_USER_ID
    {
        YES = 1002,
        NO = 1003,
        FIRST_BUTTON = 1004,
    }

    public int userId;
    public CUIManager.UI_PARTS_ID uiPartsId = CUIManager.UI_PARTS_ID.NUM;
    void Awake()
    {
        // The prefabs put a clickable's CUIOnClick behind a button that calls it; a placeholder's
        // gets its CUIButton calling it (a click animation on the object links its own call).
        CUIButton button = GetComponent<CUIButton>();
        if (button != null && button.onClick.Count == 0 && GetComponents<CUIButtonClickAnimation>().Length == 0)
        {
            button.onClick.Add(new EventDelegate(this, "UIOnClick"));
        }
    }

    //------------------------
    // クリック時に呼ば れる
    //------------------------
    public void UIOnClick()
    {
        // The prefabs give a clickable the id of the part it belongs to; one left at NUM (a
        // placeholder prefab's) takes the part whose objects it was made under.
        CUIManager.UI_PARTS_ID partsId = uiPartsId != CUIManager.UI_PARTS_ID.NUM ? uiPartsId : CSingleton<CUIManager>.Instance.FindPartsId(gameObject);
        CSingleton<CUIManager>.Instance.CallOnClick(partsId, userId);
    }
}
