/*
 * Builds the top page of the system menu. It creates one list row for each COMMAND entry and
 * labels each row from arrayMenuName at the same index. The rows are laid out in a single vertical
 * column. It then gives the HEADER part its caption and starts the slide-in set up for this class.
 * OnClick here does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// システムメニューのトップ（項目の一覧）
/// Each row sends its COMMAND value as the user id to CMMSystemScene.
/// </summary>
public class CUIMMSystemMain : CUIListRootV_Panel
{
	/// <summary>
	/// 構成パーツ
	/// </summary>
	public enum PARTS
	{
		LIST = 0,	// リスト
		HEADER,		// ヘッダー
	};

	/// <summary>
	/// COMMAND ID
	/// </summary>
	public enum COMMAND
	{
		OPTION = 0,		// オプション
		SERIAL_CODE,	// シリアルコード
		NEWS,			// お知らせ
		HOW_TO_PLAY,	// 遊び方
		WEB_VIEW,		// 規約・クレジット
		COLLABORATION,	// コラボ

		NUM
	};

	private static readonly string[] arrayMenuName = new string[]
	{
		"オプション",
		"シリアルコード",
		"お知らせ",
		"遊び方",
		"規約・クレジット",
		"コラボ",
	};

	public override void OnClick(int userId)
	{
	}

	public override void InitSub()
	{
		base.InitSub();

		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/System/SystemMenuItem") as GameObject;
		List<GameObject> itemList = new List<GameObject>();
		// arrayMenuName must hold at least NUM entries in COMMAND order, or the label lookup below
		// runs past its end.
		for (int i = 0; i < (int)COMMAND.NUM; i++)
		{
			GameObject item = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
			item.name = "MenuButton" + i;
			// The row index is the user id, so row 0 reports OPTION and row 5 reports
			// COLLABORATION.
			item.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_SYSTEM_MAIN, i);
			CUIUtl.SetUILabel(item.transform, "LblName", arrayMenuName[i], FontColor.NormalWhite);
			itemList.Add(item);
		}
		Create(new CUIListRootV_Panel.Description(itemList)
			.Position(-24f, -53f)
			.Size(1024f, 1200f)
			.ItemPadding(0f, 0f)
			.MaxPerLine(1));

		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		header.Create(new CUIMainHeader.Description("システム"));

		SelfClassSetupAnimationIn(typeof(CUIMMSystemMain));
	}
}
