/*
 * Drives a gem purchase with a three-value state. Taps are acted on only in SELECT with no message
 * open. A valid row index moves to CONNECTING and starts the server and Mobage bank calls, and
 * every ending of those calls goes through EndPurchase, whose message dialog sets SELECT again
 * once it is closed. The chosen row index and the server-issued IAID are kept between the
 * asynchronous callbacks in m_itemIndex and CConnectionMgr. Both server requests share CB_FAILURE,
 * and the legal document and settlement page open without leaving SELECT.
 */
using UnityEngine;
using System.Collections.Generic;
using Mobage.Bank;

/// <summary>
/// メインメニュー：ショップのジェム購入（課金）
/// Lists the gem packs of the purchase item data. Buying one asks the game server for a purchase
/// id (GET_PURCHASE_ID), pays through the Mobage bank, and on a paid transaction reports it with
/// BUY_VIRTUAL_MONEY, whose reply holds the new gem total. A cancelled or failed payment only shows
/// its message and returns to the list. IsEnd turns true once the header's return is pressed.
/// </summary>
public class CUIMMShopPurchaseGem : CUIListRootV_Panel
{
	/// <summary>
	/// 構成パーツ
	/// </summary>
	public enum PARTS
	{
		LIST = 0,			// リスト
		WINDOW,				// ウィンドウ
		LEGAL,				// 特定商取引法に基づく表記
		ACT_ON_SETTLEMENT,	// 資金決済法に基づく表記
		HEADER,				// ヘッダー
	};

	/// <summary>
	/// COMMAND ID（0 からはリストの行 = 課金アイテムの番号）
	/// </summary>
	public enum COMMAND
	{
		RETURN = -1,
		OK = 40000,
		LEGAL = 50000,
		ACT_ON_SETTLEMENT,
	}

	/// <summary>
	/// 購入の状態
	/// </summary>
	private enum STATE
	{
		SELECT,				// 選択中
		CONNECTING,			// 通信中・決済中
		END,				// 終了
	};

	private STATE m_state = STATE.SELECT;
	/// <summary>
	/// Set when a row is tapped, then read by the bank request and by BUY_VIRTUAL_MONEY for the
	/// product ID, the sent ID and the amount.
	/// </summary>
	private int m_itemIndex = -1;
	/// <summary>
	/// Blocks a second openDocument until its callback clears the flag.
	/// </summary>
	private bool m_isLegalOpened;
	private WebViewManager m_webView;
	private CUIUtl.CUIMsgDialogOK m_dialogOK = new CUIUtl.CUIMsgDialogOK();

	// ---------------------------------------------------------
	// 初期化関連

	public override void InitSub()
	{
		base.InitSub();

		// 課金アイテムの一覧
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Shop/ShopPurchaseGemItem") as GameObject;
		List<GameObject> itemList = new List<GameObject>();
		for (int i = 0; i < CGameData.GetFixedPurchaseItemDataNum(); i++)
		{
			CFixedPurchaseItemData data = CGameData.GetFixedPurchaseItemData(i);
			GameObject item = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
			item.name = "GemItem" + i;
			// The row's user ID is its purchase item index, which OnClick checks with
			// IsPurchaseItemIDValid.
			item.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_GEM, i);
			CUIUtl.SetUILabel(item.transform, "LblName", data.AndroidName, FontColor.NormalWhite);
			CUIUtl.SetUILabel(item.transform, "LblNum", data.amount.ToString(), FontColor.NormalWhite);
			itemList.Add(item);
		}
		Create(new CUIListRootV_Panel.Description(itemList)
			.Position(-24f, -120f)
			.Size(1024f, 900f)
			.ItemPadding(0f, 0f)
			.MaxPerLine(1));

		// ウィンドウ（所持ジェム）
		GameObject window = uiPartsList[(int)PARTS.WINDOW];
		// Shows the gem total held when the screen opens; a successful purchase overwrites it.
		CUIUtl.SetUILabel(window.transform, "LblCurrent", CGameData.GetPlayerData().GetVirtualMoney().ToString(), FontColor.NormalWhite);
		CUIUtl.SetUILabel(window.transform, "LblMessage", CMessageManager.GetMessage(MSG_ID.MENU_SHOP_COIN_ANDROID), FontColor.NormalWhite);

		// 取引法・資金決済法に基づく表記
		SetupButton(PARTS.LEGAL, COMMAND.LEGAL, -200, -586);
		SetupButton(PARTS.ACT_ON_SETTLEMENT, COMMAND.ACT_ON_SETTLEMENT, 200, -586);

		// ヘッダー
		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		header.Create(new CUIMainHeader.Description("ジェム購入").AddReturn(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_GEM, (int)COMMAND.RETURN));

		m_webView = new WebViewManager();

		SelfClassSetupAnimationIn(typeof(CUIMMShopPurchaseGem));
	}

	private void SetupButton(PARTS parts, COMMAND command, float x, float y)
	{
		CUIMenuButtonController button = uiPartsList[(int)parts].GetComponent<CUIMenuButtonController>();
		button.SetPosition(x, y);
		button.SetBaseSprite(CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon"), command == COMMAND.LEGAL ? "08_btn_torihikihou_0" : "08_btn_shikinkessai_0", UISprite.Type.Advanced);
		button.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_GEM, (int)command);
	}

	protected override void DestroySub()
	{
		base.DestroySub();
		// The settlement web view is ended when this screen is destroyed.
		m_webView.EndWebView();
	}

	public override bool IsEnd()
	{
		return m_state == STATE.END;
	}

	// ---------------------------------------------------------
	// コマンド関連

	public override void OnClick(int userId)
	{
		base.OnClick(userId);

		// Taps wait while a purchase is under way or its message is open.
		if (m_state != STATE.SELECT || m_dialogOK.IsOpenDialog())
		{
			return;
		}

		if (userId == (int)COMMAND.RETURN)
		{
			m_state = STATE.END;
		}
		else if (userId == (int)COMMAND.LEGAL)
		{
			if (!m_isLegalOpened)
			{
				MobageJPService.openDocument(0, () => { m_isLegalOpened = false; });
				m_isLegalOpened = true;
			}
		}
		else if (userId == (int)COMMAND.ACT_ON_SETTLEMENT)
		{
			m_webView.StartWebView(CGameData.GetFixedURLData((int)URL.ACT_ON_SETTLEMENT).url);
		}
		else if (CGameData.IsPurchaseItemIDValid(userId))
		{
			m_itemIndex = userId;
			// CONNECTING makes OnClick ignore every tap until EndPurchase's dialog is closed.
			m_state = STATE.CONNECTING;
			SendGetPurchaseID();
		}
	}

	// ---------------------------------------------------------
	// 課金

	private void SendGetPurchaseID()
	{
		// The callbacks are registered before sending, so the reply reaches them.
		CProtocolMgr.RegCallBack(E_PROTO.GET_PURCHASE_ID, CB_GET_PURCHASE_ID_SUCCESS, CB_FAILURE);
		CProtocolMgr.Send(E_PROTO.GET_PURCHASE_ID, new JSONPack());
	}

	private bool CB_GET_PURCHASE_ID_SUCCESS(E_PROTO _proto, object _param)
	{
		S_RECV_GET_PURCHASE_ID_DATA recv = _param as S_RECV_GET_PURCHASE_ID_DATA;
		// Stored so SendBuyVirtualMoney can read the same IAID back.
		CConnectionMgr.Instance.SetIAID(recv.IAID);

		// モバゲーの決済（購入IDをメタデータとして渡す）
		CFixedPurchaseItemData data = CGameData.GetFixedPurchaseItemData(m_itemIndex);
		List<MobageBillingItem> items = new List<MobageBillingItem>();
		MobageBillingItem item = new MobageBillingItem();
		item.quantity = 1;
		MobageItemData itemData = item.item;
		itemData.id = data.AndroidProductID;
		item.item = itemData;
		items.Add(item);

		// The transaction is created, opened and closed in that order. The closed transaction's ID
		// is sent to the server as the receipt. An error at any step shows the payment failure
		// message, and the argument-less delegate shows the cancel message.
		MobageBankDebit.createTransaction(items, recv.IAID, delegate(MobageTransaction transaction) {
			MobageBankDebit.openTransaction(transaction.id, delegate(MobageTransaction opened) {
				MobageBankDebit.closeTransaction(opened.id, delegate(MobageTransaction closed) {
					SendBuyVirtualMoney(closed.id);
				}, delegate(MobageError error) {
					EndPurchase(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_PAYMENT_NG_ANDROID));
				});
			}, delegate(MobageError error) {
				EndPurchase(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_PAYMENT_NG_ANDROID));
			});
		}, delegate(MobageError error) {
			EndPurchase(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_PAYMENT_NG_ANDROID));
		}, delegate() {
			EndPurchase(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_GEMCANCEL_NAR));
		});
		return true;
	}

	private void SendBuyVirtualMoney(string receipt)
	{
		S_SEND_BUY_VIRTUAL_MONEY_DATA protocol = new S_SEND_BUY_VIRTUAL_MONEY_DATA();
		protocol.VIRTUAL_MONEY_ID = m_itemIndex;
		protocol.RECEIPT = receipt;
		protocol.SIGNATURE = string.Empty;
		protocol.IAID = CConnectionMgr.Instance.IAID;
		protocol.RESULT = (int)DefsFixEnum.E_FIX_DEFS_PURCHASE_SEND.SUCCESS;
		protocol.OS_ID = WebUtil.GetOSID();
		protocol.PRICE = CGameData.GetFixedPurchaseItemData(m_itemIndex).amount;

		CProtocolMgr.RegCallBack(E_PROTO.BUY_VIRTUAL_MONEY, CB_BUY_VIRTUAL_MONEY_SUCCESS, CB_FAILURE);
		CProtocolMgr.Send(E_PROTO.BUY_VIRTUAL_MONEY, protocol);
	}

	private bool CB_BUY_VIRTUAL_MONEY_SUCCESS(E_PROTO _proto, object _param)
	{
		S_RECV_BUY_VIRTUAL_MONEY_DATA recv = _param as S_RECV_BUY_VIRTUAL_MONEY_DATA;
		// A non-success result leaves the stored gem total unchanged and only shows the failure
		// message.
		if (recv.RESULT != (int)DefsFixEnum.E_FIX_DEFS_PURCHASE_RECV.SUCCESS)
		{
			EndPurchase(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_ITEM_NG_BUY));
			return true;
		}

		// The new total from the reply goes to both the player data and the window label.
		CGameData.GetPlayerData().SetVirtualMoney((uint)recv.CURRENT_VIRTUAL_MONEY);
		CUIUtl.SetUILabel(uiPartsList[(int)PARTS.WINDOW].transform, "LblCurrent", recv.CURRENT_VIRTUAL_MONEY.ToString(), FontColor.NormalWhite);
		EndPurchase(CMessageManager.GetMessage(MSG_ID.MENU_SHOP_BUY_GEMFINISH_NAR));
		return true;
	}

	private bool CB_FAILURE(E_PROTO _proto, object _param)
	{
		JSONPack recv = _param as JSONPack;
		// Shared by both requests. A parameter that is not a JSONPack shows the generic loading
		// error; otherwise the message comes from the protocol and its result code.
		EndPurchase(recv == null ? CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR) : WebUtil.GetErrorString((int)_proto, recv.PROTO_RESULT));
		return true;
	}

	/// <summary>
	/// 結果のメッセージを出して選択に戻る
	/// </summary>
	private void EndPurchase(string msg)
	{
		Debug.Log("PURCHASE_GEM:" + msg);
		// SELECT is restored only after the dialog has closed.
		m_dialogOK.OpenDialog(msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)COMMAND.OK, (int userId) => {
			m_dialogOK.CloseDialog(() => {
				m_state = STATE.SELECT;
			}, true);
		});
	}
}
