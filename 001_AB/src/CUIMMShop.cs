using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// メインメニュー：ショップのトップ（買い物の一覧）
/// Each row sends its COMMAND value as the user id to CMMShopScene.OnClickShop. The two pack rows
/// appear only while a pack can be bought, with the time left shown beside them.
/// </summary>
public class CUIMMShop : CUIListRootV_Panel
{
	/// <summary>
	/// 構成パーツ（CMMShopScene.PARTS と同じ並び）
	/// </summary>
	public enum PARTS
	{
		LIST = 0,		// リスト
		BEGINNER,		// ビギナーズパックの残り時間
		LIMITED_SHOP,	// 期間限定パックの残り時間
		NOAH_BTN,		// Noahバナー
	};

	/// <summary>
	/// COMMAND ID（CMMShopScene.OnClickShop が受け取る番号）
	/// </summary>
	public enum COMMAND
	{
		PURCHASE_GEM = 0,	// ゲーム内通貨
		BEGINNERS_PACK,		// ビギナーズパック
		LIMITED_PACK,		// 期間限定3点セット
		TIFANA_STORE,		// ティファナのお店
		MEDAL_EXCHANGE,		// 勲章交換所
		RECOVER_LP,			// LPを回復する
		EXPAND_CONTAINER,	// 装備数を増やす
		EXPAND_FRIEND,		// 友達枠を増やす
		ADD_POT,			// 調合釜増築
		PAMELA_STORE,		// パメラのお店
		LEGAL,				// 特定商取引法に基づく表記
		QP_EXCHANGE,		// QP交換所
		NOAH,				// Noahバナー

		NUM
	};

	private static readonly string[] arrayMenuName = new string[]
	{
		"ジェム購入",
		"ビギナーズパック",
		"期間限定パック",
		"ティファナのお店",
		"勲章交換所",
		"LP回復",
		"装備数を増やす",
		"友達枠を増やす",
		"調合釜を増やす",
		"パメラのお店",
		"特定商取引法に基づく表記",
		"QP交換所",
	};

	private int beginnersPackId = -1;
	private int limitedPackId = -1;

	public override void OnClick(int userId)
	{
	}

	public override void InitSub()
	{
		base.InitSub();

		beginnersPackId = FindBeginnersPackID();
		limitedPackId = FindLimitedPackID();

		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Shop/ShopListItem") as GameObject;
		List<GameObject> itemList = new List<GameObject>();
		for (int i = 0; i < arrayMenuName.Length; i++)
		{
			// Pack rows are listed only while their pack is on sale.
			if ((i == (int)COMMAND.BEGINNERS_PACK && beginnersPackId < 0) || (i == (int)COMMAND.LIMITED_PACK && limitedPackId < 0))
			{
				continue;
			}

			GameObject item = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
			item.name = "ShopItem" + i;
			item.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_SHOP, i);
			CUIUtl.SetUILabel(item.transform, "LblName", arrayMenuName[i], FontColor.NormalWhite);
			itemList.Add(item);

			if (i == (int)COMMAND.BEGINNERS_PACK)
			{
				CUIUtl.SetChild(uiPartsList[(int)PARTS.BEGINNER], item);
			}
			else if (i == (int)COMMAND.LIMITED_PACK)
			{
				CUIUtl.SetChild(uiPartsList[(int)PARTS.LIMITED_SHOP], item);
			}
		}
		uiPartsList[(int)PARTS.BEGINNER].SetActive(beginnersPackId >= 0);
		uiPartsList[(int)PARTS.LIMITED_SHOP].SetActive(limitedPackId >= 0);

		// Noahバナー（CMMShopScene がタップ時の番号を設定する）
		uiPartsList[(int)PARTS.NOAH_BTN].transform.FindChild("SprBase").GetComponent<CUIOnClick>().uiPartsId = CUIManager.UI_PARTS_ID.MM_SHOP;

		CUIListRootV_Panel.Description desc = new CUIListRootV_Panel.Description(itemList)
			.Position(-24f, -53f)
			.Size(1024f, 1200f)
			.ItemPadding(0f, 0f)
			.MaxPerLine(1);
		Create(desc);

		UpdateTime();

		SelfClassSetupAnimationIn(typeof(CUIMMShop));
	}

	public override void Update()
	{
		base.Update();
		UpdateTime();
	}

	private void UpdateTime()
	{
		System.DateTime now = CGameData.GetCurrentTime();
		if (beginnersPackId >= 0)
		{
			CFixedPurchaseLimitedData data = CGameData.GetFixedPurchaseLimitedData(beginnersPackId);
			SetupTimeInformation(uiPartsList[(int)PARTS.BEGINNER], CNetMgr.ENTRY_TIME.AddDays(data.term) - now);
		}
		if (limitedPackId >= 0)
		{
			CFixedPurchaseLimitedData data = CGameData.GetFixedPurchaseLimitedData(limitedPackId);
			SetupTimeInformation(uiPartsList[(int)PARTS.LIMITED_SHOP], STimeStamp.Parse(data.endTime) - now);
		}
	}

	/// <summary>
	/// 残り時間を表示する（LimitedPackLeftTime）
	/// One day or more shows days and hours, less shows hours and minutes; a part minute counts as
	/// a whole one.
	/// </summary>
	public static void SetupTimeInformation(GameObject goLeftTime, System.TimeSpan span)
	{
		if (goLeftTime == null)
		{
			return;
		}
		if (span.Ticks < 0)
		{
			span = System.TimeSpan.Zero;
		}

		Transform objDay = goLeftTime.transform.FindChild("ObjDay");
		Transform objHour = goLeftTime.transform.FindChild("ObjHour");
		objDay.gameObject.SetActive(0 < span.Days);
		objHour.gameObject.SetActive(0 >= span.Days);
		if (0 < span.Days)
		{
			CUIUtl.SetUILabel(objDay, "LblDayNum", span.Days.ToString(), FontColor.NormalWhite);
			CUIUtl.SetUILabel(objDay, "LblHourNum", span.Hours.ToString(), FontColor.NormalWhite);
		}
		else
		{
			CUIUtl.SetUILabel(objHour, "LblHourNum", span.Hours.ToString(), FontColor.NormalWhite);
			CUIUtl.SetUILabel(objHour, "LblMinuteNum", (span.Minutes + (1 > span.Minutes && 0 < span.Seconds ? 1 : 0)).ToString(), FontColor.NormalWhite);
		}
	}

	/// <summary>
	/// 購入できるビギナーズパック（CMMShopScene が買うものと同じ条件）、無ければ -1
	/// </summary>
	private static int FindBeginnersPackID()
	{
		for (int i = 0; i < CGameData.GetFixedPurchaseLimitedDataNum(); ++i)
		{
			CFixedPurchaseLimitedData data = CGameData.GetFixedPurchaseLimitedData(i);
			if (data == null || data.category != 0 || ((CNetMgr.LIMITED_SHOP_FLAG >> i) & 0x1) != 1)
			{
				continue;
			}
			if (CGameData.GetCurrentTime() < CNetMgr.ENTRY_TIME.AddDays(data.term))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// 販売期間中の期間限定パック（CMMShopScene が買うものと同じ条件）、無ければ -1
	/// </summary>
	private static int FindLimitedPackID()
	{
		for (int i = 0; i < CGameData.GetFixedPurchaseLimitedDataNum(); ++i)
		{
			CFixedPurchaseLimitedData data = CGameData.GetFixedPurchaseLimitedData(i);
			if (data == null || data.category == 0)
			{
				continue;
			}
			System.DateTime current = CGameData.GetCurrentTime();
			if (STimeStamp.Parse(data.startTime) <= current && current <= STimeStamp.Parse(data.endTime))
			{
				return i;
			}
		}
		return -1;
	}
}
