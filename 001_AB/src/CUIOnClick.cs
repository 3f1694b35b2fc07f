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
    //------------------------
    // クリック時に呼ば れる
    //------------------------
    public void UIOnClick()
    {
        CSingleton<CUIManager>.Instance.CallOnClick(uiPartsId, userId);
    }
}
