/// <summary>
/// Buttons of the friend menu (CUIMMFriendMain). Each value is the number of its "Menu_N" child
/// and the user id that CMMFriendScene.OnClickFriendMain receives from it: 0 friend list, 1
/// requests received, 2 requests sent, 3 search by id. NUM bounds the buttons that are switched
/// on and off; the ranking button (Menu_4) is not among them.
/// </summary>
public enum BUTTON_ID
{
	SEARCH = 0,		// フレンド一覧
	BE_REQUESTED,	// 申請されている一覧
	REQUEST,		// 申請中一覧
	SHOP,			// ID検索

	NUM
}
