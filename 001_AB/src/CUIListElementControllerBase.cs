/*
 * Defines the state set and the contract that list element controllers share, so list code can
 * drive focus, selection, the cursor and click wiring without knowing the concrete element.
 */
using UnityEngine;

public abstract class CUIListElementControllerBase : MonoBehaviour
{
	public enum STATE
	{
		NORMAL,
		FORCUS,			// フォーカス
		SELECTED,		// セレクトされている状態
		DISABLE,
		NUM
	}


	// 抽象メソッド

	public abstract void SetState(STATE state);
	public abstract STATE GetState();
	public abstract void SetPartsUserId(CUIManager.UI_PARTS_ID partsId, int userId);
	public abstract int GetUserId();
	public abstract void SetCallOnClick(CUIButtonClickAnimation.CALL_ONCLICK callOnClick);
	public abstract void SetCursor(bool value);

	// 基底メソッド

	public static string GetPrefabPath()
	{
		// Subclasses hide this with their own static version. Reaching this one asserts.
		Global.Assert(false);
		return null;
	}
}
