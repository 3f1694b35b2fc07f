/*
 * Sends the quest (or hunt) acceptance request to the server after the scene starts, and moves on
 * to the quest scene only after a successful reply. Start records quest history and resets the
 * request flags. The first Update then registers the success and failure callbacks for the
 * matching protocol and sends the request. CB_QUEST_FIX_S and CB_QUEST_FIX_F set the two public
 * flags that Update polls every frame. On failure a dialog opens, and closing it either resets the
 * flags so the next Update sends again, or returns to the title screen.
 */
using UnityEngine;

public class CMMQuestStartScene : MonoBehaviour
{
	public bool	IsEndWaitingServer;
	
	public bool	IsSuccessSeverConfirm;
	
	private enum E_SERVER_ERROR
	{
		
		CONNECTING = 0,
		
		CRITICAL = 1,
	}
	
	/// <summary>
	/// Decides what closing the failure dialog does: CONNECTING (no reply data) resends the
	/// request, and CRITICAL (reply data carrying an error) returns to the title.
	/// </summary>
	private CMMQuestStartScene.E_SERVER_ERROR eServerError = CMMQuestStartScene.E_SERVER_ERROR.CONNECTING;
	
	public bool bOnce = true;
	
	private bool bServerOnce = true;
	
	private bool bServerEndOnce = true;
	
	private CUIUtl.CUIMsgDialogOK serverDialogOK = new CUIUtl.CUIMsgDialogOK();
	
	/// <summary>
	/// Start adds the unlock and history entries only when this is positive; Start does not reset
	/// it.
	/// </summary>
	public static int historyActiveQuestID = 0;
	
	private void Awake()
	{
	}

	private void Start()
	{
		// Must run before the first Update, because bServerOnce = true is what makes Update
		// register the callbacks and send the request.
		this.ResetServerParams();

		// クエストのリストに追加
		if (CMMQuestStartScene.historyActiveQuestID > 0)
		{
			CGameData.SetUnlockedQuestID(CGameData.GetActiveQuestID());
			// Zero when not in extended mode, otherwise the active quest ID.
			CUIMapController.extendedQuestID = CGameData.IsExtendedQuestMode() ? CGameData.GetActiveQuestID() : 0;
			CGameData.AddHistoryList(new CHistoryListItem(CGameData.GetActiveAreaID(), CMMQuestStartScene.historyActiveQuestID, CGameData.IsExtendedQuestMode()));
		}

		CMMQuestScene.perusalQuestID = 0;
		CSortFilertDefs.ClearFilter();
	}
	
	private void Update()
	{
		if (this.bOnce)
		{
			this.bOnce = false;
		}
		// Both branches register the same two callbacks, so the callbacks check IsSubjugateQuest
		// again to know which reply type _param holds.
		if (this.bServerOnce)
		{
			if (CGameData.IsSubjugateQuest())
			{
				//	クエスト受注応答
				CProtocolMgr.RegCallBack(E_PROTO.HUNT_FIX, new CProtocolMgr.CallBackProtocol(this.CB_QUEST_FIX_S), new CProtocolMgr.CallBackProtocol(this.CB_QUEST_FIX_F));

				// 送信開始
				S_SEND_HUNT_FIX_DATA sendData = new S_SEND_HUNT_FIX_DATA();
				sendData.HUNT_REQUEST_ID = (ushort)CGameData.GetActiveHuntRequestID();
				sendData.QUEST_ID = (ushort)CGameData.GetSelectedQuestID();
				CFriendData friendData = CGameData.GetAssistFriendData();
				// Without an assist friend, the string "0" is sent as the friend ID.
				sendData.FRIEND_ID = (friendData == null ) ? "0" : friendData.GetFriendID();
				sendData.IS_HUNT_FREE	= CMMTownScene.isHuntFree;
                CProtocolMgr.Send(E_PROTO.HUNT_FIX, sendData);
			}
			else
			{
				//	クエスト受注応答
				CProtocolMgr.RegCallBack(E_PROTO.QUEST_FIX, new CProtocolMgr.CallBackProtocol(this.CB_QUEST_FIX_S), new CProtocolMgr.CallBackProtocol(this.CB_QUEST_FIX_F));

				// 送信開始
				S_SEND_QUEST_FIX_DATA sendData = new S_SEND_QUEST_FIX_DATA();
				sendData.QUEST_ID = (ushort)CGameData.GetSelectedQuestID();
				CFriendData friendData = CGameData.GetAssistFriendData();
				sendData.FRIEND_ID = (friendData == null ) ? "0" : friendData.GetFriendID();
				sendData.IS_REVERSE = CGameData.IsExtendedQuestMode();

				CProtocolMgr.Send(E_PROTO.QUEST_FIX, sendData);
			}
			this.bServerOnce = false;
		}
		// bServerEndOnce stops LoadScene from being called again on later frames while this object
		// still exists.
		if (this.IsEndWaitingServer && this.IsSuccessSeverConfirm && this.bServerEndOnce)
		{
			CSceneManager.Instance.LoadScene(CSceneManager.SCENE.QUEST);
			this.bServerEndOnce = false;
		}
	}
	
	private void ResetServerParams()
	{
		this.IsEndWaitingServer = false;
		this.IsSuccessSeverConfirm = false;
		this.eServerError = CMMQuestStartScene.E_SERVER_ERROR.CONNECTING;
		this.bServerOnce = true;
		this.bServerEndOnce = true;
	}
	
	//-----------------------------------------------------
	
	/** QUEST_FIX (クエスト受注　成功 )
	 * 
	 * */
	protected bool CB_QUEST_FIX_S(E_PROTO _proto, object _param)
	{
		if (CGameData.IsSubjugateQuest())
		{
			Debug.Log("HUNT_FIX:Success");

			// 受け取りデータ確認
			S_RECV_HUNT_FIX_DATA qfData = _param as S_RECV_HUNT_FIX_DATA;
			//  アイテム品質ブースト状態を保存
			CGameData.SetItemQualityBoost(qfData.IS_ITEM_QUALITY_BOOST);						
		}
		else
		{
			Debug.Log("QUEST_FIX:Success");
			
			// 受け取りデータ確認
			S_RECV_QUEST_FIX_DATA qfData = _param as S_RECV_QUEST_FIX_DATA;
			//  アイテム品質ブースト状態を保存
			CGameData.SetItemQualityBoost(qfData.IS_ITEM_QUALITY_BOOST);			
		}

		// With both flags set, the next Update loads the quest scene.
		this.IsEndWaitingServer = true;
		this.IsSuccessSeverConfirm = true;
		return true;
	}
	
	/** QUEST_FIX (クエスト受注　失敗 )
	 * 
	 * */
	protected bool CB_QUEST_FIX_F(E_PROTO _proto, object _param)
	{
		if (CGameData.IsSubjugateQuest())
		{
			Debug.Log("HUNT_FIX:Failure");
		}
		else
		{
			Debug.Log("QUEST_FIX:Failure");
		}

		string resultMsg = string.Empty;

		// A null _param takes the retry path; any reply data takes the critical path.
		if( _param == null )
		{
			resultMsg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
			this.eServerError = CMMQuestStartScene.E_SERVER_ERROR.CONNECTING;
		}
		else
		{
			// 指定クエストは受けられません。
			if( CGameData.IsSubjugateQuest() )
			{
				S_RECV_HUNT_FIX_DATA qfData = _param as S_RECV_HUNT_FIX_DATA;
				resultMsg = WebUtil.GetErrorString(59, qfData.PROTO_RESULT );
			}
			else
			{
				S_RECV_QUEST_FIX_DATA qfData = _param as S_RECV_QUEST_FIX_DATA;
				// 元気が出る薬が切れたので、LPが足りません。タイトル画面に戻ります。
				if (CMMQuestScene.isLPSaving && qfData.PROTO_RESULT == 1000)
				{
					resultMsg = "元気が出る薬が切れたので\nLPが足りません\nタイトル画面に戻ります";
				}
				else
				{
					resultMsg = WebUtil.GetErrorString(37, qfData.PROTO_RESULT );
				}
			}
			this.eServerError = CMMQuestStartScene.E_SERVER_ERROR.CRITICAL;
		}
		
		
		this.serverDialogOK.OpenDialog(
			resultMsg, 
			CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL,
			0, 
			(userID)=>{
				this.serverDialogOK.CloseDialog(
					()=>{
						if (this.eServerError == E_SERVER_ERROR.CONNECTING) 
						{
							// Resetting sets bServerOnce again, so the next Update registers the
							// callbacks again and resends the request.
							this.ResetServerParams();
						}else 
						{
							CSingleton<CMainMenuManager>.Instance.ReturnTitle();
						}
					},
					true
				);
			}
		);

		this.IsEndWaitingServer = true;
		// Leaving IsSuccessSeverConfirm false keeps Update from loading the quest scene while the
		// dialog is shown.
		this.IsSuccessSeverConfirm = false;
		return true;
	}
}
