/*
 * Runs the system menu as a state machine on CMainMenuSceneBase: Awake registers one UI-building
 * function per STATE, TransitionsState switches to a state, and each screen's click callback picks
 * the next one. Web pages share one WebViewManager and remember the state they return to. Choosing
 * collaborations sends a COLLABORATION request; its success handler stores parallel ID and serial
 * code lists and starts banner loading, which Update polls before opening the list. ReturnTop goes
 * back to TOP, or to the recorded returnState scene when this scene was opened directly at a
 * non-TOP state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// システムメニュー（オプション、シリアルコード、お知らせなどのWebページ、コラボ）
/// A banner of the SYSTEM_MENU link category opens this scene at the STATE named by its link
/// number; a screen opened that way returns to the scene recorded in returnState.
/// </summary>
public class CMMSystemScene : CMainMenuSceneBase
{
	/// <summary>
	/// 実行時ステート（createStateFuncs と同じ並び）
	/// </summary>
	public enum STATE
	{
		TOP,								// トップ
		OPTION,								// オプション
		SERIAL_CODE,						// シリアルコード
		WEB_VIEW,							// 規約・クレジット
		WEB_VIEW_COMMON,					// Webページ
		COLLABORATION_LIST,					// コラボ一覧
		COLLABORATION_SERIAL_CODE_LIST,		// コラボのシリアルコード一覧
		NUM
	};

	// Webページの種類
	private CUIMMSystemWebViewCommon.WEB_VIEW_TYPE webViewType = CUIMMSystemWebViewCommon.WEB_VIEW_TYPE.NEWS;
	private STATE webViewReturnState = STATE.TOP;
	private WebViewManager webViewManager;

	// コラボ（サーバから受け取ったもの）
	private List<int> collaborationIDList = new List<int>();
	private List<int> serialCodeIDList = new List<int>();
	private List<string> serialCodeList = new List<string>();
	private int selectCollaborationIndex = 0;
	// コラボのバナー（読み込み中は null でない）
	private List<int> loadingBannerIDList = null;

	private bool legalOpened = false;

	/// <summary>
	/// The list index must equal the STATE value, so each Add follows the enum order; the assert
	/// catches a count mismatch after a state is added.
	/// </summary>
	void Awake()
	{
		createStateFuncs = new List<Action>();
		createStateFuncs.Add(CreateTop);
		createStateFuncs.Add(CreateOption);
		createStateFuncs.Add(CreateSerialCode);
		createStateFuncs.Add(CreateWebView);
		createStateFuncs.Add(CreateWebViewCommon);
		createStateFuncs.Add(CreateCollaborationList);
		createStateFuncs.Add(CreateCollaborationSerialCodeList);
		Global.Assert(createStateFuncs.Count == (int)STATE.NUM);
		base.Awake();
	}

	void Update()
	{
		base.Update();

		// コラボのバナーを読み込んでから一覧へ
		if (loadingBannerIDList != null && !CUIBannerStlLoader.Load(loadingBannerIDList))
		{
			// The field is cleared before switching so the list opens once; while it stays
			// non-null, Load is polled every frame until it returns false.
			loadingBannerIDList = null;
			TransitionsState((int)STATE.COLLABORATION_LIST);
		}

		// コラボ一覧（残り時間の更新、告知無しのダイアログを閉じたらトップへ）
		if (currentState == (int)STATE.COLLABORATION_LIST && mainParts != null && requestState == INVALID_STATE)
		{
			// UpdateLocal returning true sends the player back through ReturnTop; the requestState
			// check skips this while another transition is pending.
			if ((mainParts as CUICollaborationList).UpdateLocal())
			{
				ReturnTop();
			}
		}
	}

	public override void Create()
	{
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
		CSingleton<CMainMenuManager>.Instance.SetUIBG(CUIBgStlManager.BG.ATELIER);
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);

		// Created here and ended in Destroy, so any web view opened from this scene is closed when
		// the scene goes away.
		webViewManager = new WebViewManager();

		// startState is set when a banner opens this scene at a given state; otherwise it is
		// INVALID_STATE and the scene opens at TOP.
		if (startState == INVALID_STATE)
		{
			TransitionsState((int)STATE.TOP);
		}
		else
		{
			TransitionsState(startState);
		}
	}

	public override void Destroy()
	{
		if (webViewManager != null)
		{
			webViewManager.EndWebView();
		}
		base.Destroy();
	}

	public override void ForceTransitionsTop()
	{
		TransitionsState((int)STATE.TOP);
	}

	/// <summary>
	/// トップへ戻る。バナーから直接開いた画面なら、開いた元のシーンへ戻る。
	/// </summary>
	private void ReturnTop()
	{
		// Only a scene opened directly at a non-TOP state with a valid returnState leaves the
		// scene; returnState is cleared after use so a later return goes to TOP. Example: a screen
		// opened at OPTION from a banner goes back to the recorded scene instead of this scene's
		// top.
		if (startState != INVALID_STATE && startState != (int)STATE.TOP && CMainMenuSceneBase.returnState.IsValid())
		{
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CMainMenuSceneBase.returnState.scene, CMainMenuSceneBase.returnState.state);
			CMainMenuSceneBase.returnState.Clear();
			return;
		}
		TransitionsState((int)STATE.TOP);
	}

	//------------------------------
	// トップ
	//------------------------------
	private void CreateTop()
	{
		mainParts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SYSTEM_MAIN);
		mainParts.callbackOnClickFunc = OnClickTop;
	}

	private void OnClickTop(int userId)
	{
		// userId is cast to the top menu's COMMAND; an unlisted value does nothing.
		switch ((CUIMMSystemMain.COMMAND)userId)
		{
		case CUIMMSystemMain.COMMAND.OPTION:
			TransitionsState((int)STATE.OPTION);
			break;
		case CUIMMSystemMain.COMMAND.SERIAL_CODE:
			TransitionsState((int)STATE.SERIAL_CODE);
			break;
		case CUIMMSystemMain.COMMAND.NEWS:
			// News and how-to-play pages come back to TOP when closed.
			OpenWebViewCommon(CUIMMSystemWebViewCommon.WEB_VIEW_TYPE.NEWS, STATE.TOP);
			break;
		case CUIMMSystemMain.COMMAND.HOW_TO_PLAY:
			OpenWebViewCommon(CUIMMSystemWebViewCommon.WEB_VIEW_TYPE.HOW_TO_PLAY, STATE.TOP);
			break;
		case CUIMMSystemMain.COMMAND.WEB_VIEW:
			TransitionsState((int)STATE.WEB_VIEW);
			break;
		case CUIMMSystemMain.COMMAND.COLLABORATION:
			SendCollaboration();
			break;
		}
	}

	//------------------------------
	// オプション
	//------------------------------
	private void CreateOption()
	{
		CUIMMSystemOption parts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SYSTEM_OPTION) as CUIMMSystemOption;
		parts.Create(new CUIMMSystemOption.Description());
		mainParts = parts;
		// The option and serial code screens react only to the header's back button.
		mainParts.callbackOnClickFunc = OnClickReturnTop;
	}

	//------------------------------
	// シリアルコード
	//------------------------------
	private void CreateSerialCode()
	{
		CUIMMSystemSerialCode parts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SYSTEM_SERIAL_CODE) as CUIMMSystemSerialCode;
		parts.Create(new CUIMMSystemSerialCode.Description());
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickReturnTop;
	}

	// ヘッダーの戻る（-1）でトップへ
	private void OnClickReturnTop(int userId)
	{
		// Negative IDs are the header's back button; any non-negative ID is ignored here.
		if (userId < 0)
		{
			ReturnTop();
		}
	}

	//------------------------------
	// 規約・クレジット
	//------------------------------
	private void CreateWebView()
	{
		CUIMMSystemWebView parts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SYSTEM_WEB_VIEW) as CUIMMSystemWebView;
		parts.Create(new CUIMMSystemWebView.Description());
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickWebView;
	}

	private void OnClickWebView(int userId)
	{
		if (userId < 0)
		{
			ReturnTop();
		}
		else if (userId == (int)CUIMMSystemWebView.COMMAND.TERM_OF_SERVICE)
		{
			// Pages opened from this screen come back to WEB_VIEW, not TOP.
			OpenWebViewCommon(CUIMMSystemWebViewCommon.WEB_VIEW_TYPE.TERM_OF_SERVICE, STATE.WEB_VIEW);
		}
		else if (userId == (int)CUIMMSystemWebView.COMMAND.AOSCT)
		{
			// 特定商取引法に基づく表記はモバゲーの文書
			if (!legalOpened)
			{
				// legalOpened stops a second document from opening while one is shown; the
				// callback clears it when the document closes.
				MobageJPService.openDocument(0, delegate { legalOpened = false; });
				legalOpened = true;
			}
		}
		else if (userId == (int)CUIMMSystemWebView.COMMAND.ACT_ON_SETTLEMENT)
		{
			OpenWebViewCommon(CUIMMSystemWebViewCommon.WEB_VIEW_TYPE.ACT_ON_SETTLEMENT, STATE.WEB_VIEW);
		}
		else if (userId == (int)CUIMMSystemWebView.COMMAND.CREDIT)
		{
			OpenWebViewCommon(CUIMMSystemWebViewCommon.WEB_VIEW_TYPE.CREDIT, STATE.WEB_VIEW);
		}
	}

	//------------------------------
	// Webページ
	//------------------------------
	private void OpenWebViewCommon(CUIMMSystemWebViewCommon.WEB_VIEW_TYPE type, STATE returnState)
	{
		// The type and return state are stored before the transition because CreateWebViewCommon
		// and OnClickWebViewCommon read them.
		webViewType = type;
		webViewReturnState = returnState;
		TransitionsState((int)STATE.WEB_VIEW_COMMON);
	}

	private void CreateWebViewCommon()
	{
		CUIMMSystemWebViewCommon parts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SYSTEM_WEB_VIEW_COMMON) as CUIMMSystemWebViewCommon;
		parts.Create(new CUIMMSystemWebViewCommon.Description(webViewManager, webViewType));
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickWebViewCommon;
	}

	private void OnClickWebViewCommon(int userId)
	{
		// The part itself closes the web view on return.
		if (userId < 0)
		{
			// TOP goes through ReturnTop so a banner-opened page can leave the scene; other return
			// states switch directly.
			if (webViewReturnState == STATE.TOP)
			{
				ReturnTop();
			}
			else
			{
				TransitionsState((int)webViewReturnState);
			}
		}
	}

	//------------------------------
	// コラボ
	//------------------------------
	private void SendCollaboration()
	{
		// The mask blocks input while the request is out; the success handler removes it.
		CUIScreenMask.SetActive(true);
		CProtocolMgr.RegCallBack(E_PROTO.COLLABORATION, CB_COLLABORATION_SUCCESS, CB_COLLABORATION_FAILURE);
		CProtocolMgr.Send(E_PROTO.COLLABORATION, new JSONPack());
	}

	private bool CB_COLLABORATION_SUCCESS(E_PROTO _proto, object _param)
	{
		CUIScreenMask.SetActive(false);
		S_RECV_COLLABORATION_DATA recv = _param as S_RECV_COLLABORATION_DATA;
		// serialCodeIDList[i] and serialCodeList[i] describe the same code; all three lists are
		// replaced on every successful reply.
		collaborationIDList = new List<int>(recv.BANNER_ID);
		serialCodeIDList.Clear();
		// Each ushort serial ID is widened to int.
		foreach (ushort id in recv.COLLABO_SERIAL_ID)
		{
			serialCodeIDList.Add(id);
		}
		serialCodeList = new List<string>(recv.COLLABO_SERIAL_KEY);

		// The list shows each collaboration's banner (and releases the loader when it closes).
		CUIBannerStlLoader.Initialize();
		// Making this list non-null is what makes Update poll the loader and open
		// COLLABORATION_LIST when loading ends; no state change happens here.
		loadingBannerIDList = new List<int>();
		foreach (int id in collaborationIDList)
		{
			// A collaboration without fixed data loads no banner but stays in collaborationIDList.
			CFixedCollaborationData data = CGameData.GetFixedCollaborationData(id);
			if (data != null)
			{
				loadingBannerIDList.Add(data.bannerID);
			}
		}
		return true;
	}

	private bool CB_COLLABORATION_FAILURE(E_PROTO _proto, object _param)
	{
		JSONPack recv = _param as JSONPack;
		// A null or non-JSONPack parameter shows the generic loading error; otherwise the message
		// comes from the protocol and its result code.
		string msg = (recv == null) ? CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR) : WebUtil.GetErrorString((int)_proto, recv.PROTO_RESULT);
		CUIUtl.CUIMsgDialogOK dialog = new CUIUtl.CUIMsgDialogOK();
		// Any button just closes the dialog, and the scene stays where it was.
		dialog.OpenDialog(msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, (int userId) => {
			dialog.CloseDialog(() => { }, true);
		});
		return true;
	}

	private void CreateCollaborationList()
	{
		CUICollaborationList parts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SYSTEM_COLLABORATION_LIST) as CUICollaborationList;
		// mainParts and its callback are set before Create, and SetupHeader runs after them
		// because it adds the header to mainParts.uiPartsList.
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickCollaborationList;
		parts.Create(new CUICollaborationList.Description(collaborationIDList, serialCodeIDList));
		SetupHeader(CUIManager.UI_PARTS_ID.MM_SYSTEM_COLLABORATION_LIST, "コラボ");
	}

	private void OnClickCollaborationList(int userId)
	{
		if (userId == (int)CUICollaborationList.COMMAND.RETURN)
		{
			ReturnTop();
		}
		else if (userId >= (int)CUICollaborationList.COMMAND.SELECT_AREA && userId < collaborationIDList.Count)
		{
			// The user ID doubles as the index into collaborationIDList, so only IDs below its
			// count are accepted.
			selectCollaborationIndex = userId;
			TransitionsState((int)STATE.COLLABORATION_SERIAL_CODE_LIST);
		}
	}

	private void CreateCollaborationSerialCodeList()
	{
		// 選んだコラボのシリアルコードだけを並べる
		List<int> listID = new List<int>();
		List<string> listSerialCode = new List<string>();
		// Example: serial IDs [10, 11, 12] whose fixed data name collaborations [A, B, A], with A
		// selected, give listID [10, 12] and their codes at the same positions.
		int collaborationID = collaborationIDList[selectCollaborationIndex];
		for (int i = 0; i < serialCodeIDList.Count; i++)
		{
			CFixedCollaborationSerialCodeData data = CGameData.GetFixedCollaborationSerialCodeData(serialCodeIDList[i]);
			if (data != null && data.collaborationID == collaborationID)
			{
				listID.Add(serialCodeIDList[i]);
				// Index i reads both parallel lists, so serialCodeList has to be at least as long
				// as serialCodeIDList.
				listSerialCode.Add(serialCodeList[i]);
			}
		}

		CUICollaborationSerialCodeList parts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_SYSTEM_COLLABORATION_SERIAL_CODE_LIST) as CUICollaborationSerialCodeList;
		mainParts = parts;
		mainParts.callbackOnClickFunc = OnClickCollaborationSerialCodeList;
		parts.Create(new CUICollaborationSerialCodeList.Description(listID, listSerialCode));
		// The header caption is the selected collaboration's name from fixed data.
		SetupHeader(CUIManager.UI_PARTS_ID.MM_SYSTEM_COLLABORATION_SERIAL_CODE_LIST, CGameData.GetFixedCollaborationData(collaborationID).name);
	}

	private void OnClickCollaborationSerialCodeList(int userId)
	{
		if (userId == (int)CUICollaborationSerialCodeList.COMMAND.RETURN)
		{
			// Back returns to the collaboration list, not to TOP.
			TransitionsState((int)STATE.COLLABORATION_LIST);
		}
	}

	// ヘッダー（戻るは -1）
	private void SetupHeader(CUIManager.UI_PARTS_ID partsId, string caption)
	{
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		// The header is instantiated from a prefab, put under the 2D UI root and registered in
		// mainParts.uiPartsList so it belongs to the current screen.
		GameObject obj = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(obj);
		mainHeader = obj.GetComponent<CUIMainHeader>();
		// The return button is given user ID -1 for the screen named by partsId.
		mainHeader.Create(new CUIMainHeader.Description(caption).AddReturn(partsId, -1));
		mainParts.uiPartsList.Add(obj);
	}
}
