using System;
using System.Linq;
using GameServer;
using UnityEngine;

// Test helper of part gallery: a returning player (tutorial done) who holds the given items logs in
// from the title; then a gallery scene is loaded from the scene table, as the town's gallery list
// does. Buttons of the placeholder prefabs are pressed by calling what the prefab wires their click
// to (CUIButtonClickAnimation.OnClickAnimation, or CUIManager.CallOnClick with the part's id).
static class GalleryFlow
{
	public const string Panel = "UI Root (2D)/Camera/Anchor/Panel/";

	/// <summary>Logs in as a new returning player holding a container of each item (a costume
	/// worn by a protector: item id and costume id); returns the player's record.</summary>
	public static User LogIn(int[] items, int[] wornCostumes = null)
	{
		string folder = NetFlow.Folder();
		Users users = Users.Open();
		User user = users.Add("ロロナ", DateTime.Now);
		user.EventValues[DefsConst.EVENT_VALUE_TUTORIAL_ID] = (int)DefsConst.TUTORIAL_END_VALUE;
		foreach (int item in items) user.AddContainer(item, DateTime.Now);
		foreach (int costume in wornCostumes ?? new int[0]) user.AddContainer(2, DateTime.Now).CostumeId = costume;
		users.Save();
		NetFlow.SignedIn(user.LLID);
		Session.Start(Player.Host.FirstScene, folder);
		if (!NetFlow.TapTitleUntil(() => NetFlow.Scene == "LoginBonus")) throw new Exception("no log-in: " + NetFlow.Screen());
		return user;
	}

	/// <summary>Loads the scene and runs until its state's screen is up.</summary>
	public static void Open(string scene)
	{
		Application.LoadLevel(scene);
		Player.Host.Frames(30);
	}

	public static string Label(string path)
	{
		GameObject go = Player.Host.Find(Panel + path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	/// <summary>The labels of that name under the path, in order.</summary>
	public static string[] Labels(string parent, string name)
	{
		GameObject go = Player.Host.Find(Panel + parent);
		return go == null ? new string[0] : go.GetComponentsInChildren<UILabel>().Where(l => l.name == name).Select(l => l.text).ToArray();
	}

	/// <summary>The active button of the placeholder prefabs reporting that part and user id.</summary>
	public static CUIButtonClickAnimation Button(CUIManager.UI_PARTS_ID parts, int userId)
	{
		return UnityEngine.Object.FindObjectsOfType<CUIButtonClickAnimation>().FirstOrDefault(b => b.gameObject.activeInHierarchy
			&& b.onClick != null && b.onClick.uiPartsId == parts && b.onClick.userId == userId);
	}

	public static void Press(CUIManager.UI_PARTS_ID parts, int userId)
	{
		CUIButtonClickAnimation button = Button(parts, userId);
		if (button == null) throw new Exception("no button " + parts + " " + userId + ": " + NetFlow.Screen());
		button.OnClickAnimation();
		Player.Host.Frames(30);
	}

	/// <summary>A row of the galleries' character / category menu (CUIEventGalleryMenuList), whose
	/// prefab reports the menu's part id.</summary>
	public static void PressMenu(int row)
	{
		CSingleton<CUIManager>.Instance.CallOnClick(CUIManager.UI_PARTS_ID.EVENT_GALLERY_MENU_LIST, row);
		Player.Host.Frames(30);
	}
}
