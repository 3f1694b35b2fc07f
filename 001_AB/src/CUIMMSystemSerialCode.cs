/*
 * Serial-code entry screen driven by a phase state machine in Update. In PHASE_INPUT the decide
 * button is enabled only while the typed text passes IsCorrectSerial. A click makes OnClick lock
 * navigation and move to PHASE_TRANSMISSION_START, where Update sends the SERIAL_NUMBER request
 * and waits. The success or failure callback fills listMessage and sets confirmReturnPhase. The
 * confirm phases then show each message in an OK dialog in turn and finally jump to
 * confirmReturnPhase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CUIMMSystemSerialCode : CUIParts 
{
	/// <summary>
	/// These values are compared with the server's PROTO_RESULT in ProtocolCallbackFailure; NONE
	/// and NO_DB_HANDLE have no case there and fall into the default branch.
	/// </summary>
	public enum ERROR
	{
		NONE = 0,					// エラーなし
		SQL_FAILURE,				// SQLのエラー（ローカル）
		INVALID_USER,				// プレイヤーが無効
		NO_DB_HANDLE,				// DBハンドルが取得できない（ローカル）
		EXPIRED,					// 期限切れ
		INVALID_SERIAL,				// 無効なシリアルコード
		INVALID_NUM_EXCEEDED,		// プレイヤーが受け取れるシリアルを超えている
		ALREADY_USED,				// 使用済みのシリアルコード
		MISSING_FIXED_DATA,			// 必要な固定データがない
		MISSING_COMMON_CACHE,		// プレイヤー情報がない
		OSID_DIFFERS,				// [会社で決められた仕様] 契約中の端末と異なる端末を使用しています
	}
	
	public class Description
	{
	}
	/// <summary>
	/// A valid code either has ten uppercase letters followed by five digits (15 characters), or
	/// has 16 characters with no letters in the first ten and digits in the last six.
	/// </summary>
	private const int CODE_LENGTH_ALPHABET = 15;	// シリアルコードの長さ（アルファベットあり）
	private const int CODE_LENGTH_NUMERIC  = 16;	// シリアルコードの長さ（アルファベットなし）
	private const int ALPHABET_LENGTH      = 10;	// アルファベットの桁数

	private enum PHASE : int
	{
		PHASE_INPUT = 0,						// 入力中
		PHASE_TRANSMISSION_START,				// 通信開始
		PHASE_TRANSMISSION_WAIT,				// 通信待ち
		PHASE_TRANSMISSION_ERROR,				// 通信エラー
		PHASE_CONFIRM_START,					// 確認ダイアログ開始
		PHASE_CONFIRM_WAIT,						// 確認ダイアログ結果待ち
		PHASE_CONFIRM_FINISH,					// 確認ダイアログ終了
		PHASE_ERROR,							// エラー
	}
	
	private PHASE phase;
	/// <summary>
	/// Holds the phase to enter after the last dialog closes; PHASE_ERROR is the "not set" sentinel
	/// and is restored after each use.
	/// </summary>
	private PHASE confirmReturnPhase;
	/// <summary>
	/// Index into listMessage of the dialog currently shown; each callback resets it.
	/// </summary>
	private int messageIndex;
	private List<string> listMessage;			// 表示するメッセージリスト
	private UIInput uiInputSerialCode;
	private CUIMenuButtonController btnCtrl;
	private CUIMsgDialog_Panel confirmDialog;

	public CUIMMSystemSerialCode()
	{
	}
	
	/// <summary>
	/// 通信成功時
	/// </summary>
	private bool ProtocolCallbackSuccess(E_PROTO protocol, System.Object param)
	{
		// メッセージリストを作成する
		messageIndex = 0;
		listMessage.Clear();
		
		// The response fields are read as arrays indexed by prize. Only the last entry's message
		// is queued, so one dialog appears however many prizes arrive.
		S_RECV_SERIAL_NUMBER_DATA recvData = param as S_RECV_SERIAL_NUMBER_DATA;
		
		int itemCount = recvData.PRIZE_PRIZE_TYPE.Length;
		for (int i = 0; i < itemCount; i++)
		{
			// Each prize adds a CPresentData with the SERIAL category to the present list.
			CPresentData presentData = new CPresentData();
			presentData.SetCategory(DefsFixEnum.E_FIX_DEFS_PRIZE.SERIAL);
			CValiableDataMgr.PRESENT.LIST.Add(presentData);
			
			CNetMgr.PRESENT_RENEW_COUNT = recvData.PROTO_PRESENT;
			
			if (i == itemCount - 1) {
				listMessage.Add(WebUtil.GetConvertString(recvData.PRIZE_MESSAGE[i]));
			}
		}
		
		// 確認ダイアログを表示する
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
		// Undoes the locks set in OnClick; after the dialog closes, the screen returns to input so
		// another code can be entered.
		EnableReturnButton(true);
		phase = CUIMMSystemSerialCode.PHASE.PHASE_CONFIRM_START;
		confirmReturnPhase = CUIMMSystemSerialCode.PHASE.PHASE_INPUT;
		
		return true;
	}
	
	/// <summary>
	/// 通信失敗時
	/// </summary>
	private bool ProtocolCallbackFailure(E_PROTO protocol, System.Object param)
	{
		// メッセージリストを作成する
		messageIndex = 0;
		listMessage.Clear();
		
		// 確認ダイアログを表示する
		phase = CUIMMSystemSerialCode.PHASE.PHASE_CONFIRM_START;
		confirmReturnPhase = CUIMMSystemSerialCode.PHASE.PHASE_INPUT;
		
		// With no response data, the dialog shows a loading error and then the same request is
		// resent. Navigation stays locked because transmission restarts.
		if (param == null) {
			listMessage.Add(CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true));
			confirmReturnPhase = CUIMMSystemSerialCode.PHASE.PHASE_TRANSMISSION_START;
			return true;
		}

		S_RECV_SERIAL_NUMBER_DATA recvData = param as S_RECV_SERIAL_NUMBER_DATA;
		
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
		EnableReturnButton(true);
		
		// Known result codes get a fixed message and return to input. Any other code shows a
		// generic error text and then moves to PHASE_TRANSMISSION_ERROR, which returns to the
		// title.
		switch ((CUIMMSystemSerialCode.ERROR)recvData.PROTO_RESULT) {
		case CUIMMSystemSerialCode.ERROR.SQL_FAILURE:
			listMessage.Add("データベースエラーです");
			break;
			
		case CUIMMSystemSerialCode.ERROR.INVALID_USER:
			listMessage.Add("無効なユーザーです");
			break;
			
		case CUIMMSystemSerialCode.ERROR.EXPIRED:
			listMessage.Add("期限が切れています");
			break;
			
		case CUIMMSystemSerialCode.ERROR.INVALID_SERIAL:
			listMessage.Add("無効なシリアル番号です");
			break;

		case CUIMMSystemSerialCode.ERROR.ALREADY_USED:
			listMessage.Add("このシリアル番号は使用済みです");
			break;
			
		case CUIMMSystemSerialCode.ERROR.INVALID_NUM_EXCEEDED:
			listMessage.Add("受け取り可能個数を超えています");
			break;
			
		case CUIMMSystemSerialCode.ERROR.OSID_DIFFERS:
			listMessage.Add("利用中の端末では受け取れません");
			break;
			
		case CUIMMSystemSerialCode.ERROR.MISSING_FIXED_DATA:
			listMessage.Add("プレゼントデータが無効です");
			break;
			
		case CUIMMSystemSerialCode.ERROR.MISSING_COMMON_CACHE:
			listMessage.Add("プレイヤーが見つかりませんでした");
			break;
			
		default:
			listMessage.Add(WebUtil.GetErrorString(35, recvData.PROTO_RESULT));
			confirmReturnPhase = CUIMMSystemSerialCode.PHASE.PHASE_TRANSMISSION_ERROR;
			break;
		}
		
		return true;
	}

	public override void OnClick(int userId) {
		// 各種検査
		if (phase != CUIMMSystemSerialCode.PHASE.PHASE_INPUT)	return;
		// Only the decide button, registered with user ID 0 in Create, can start a send; the
		// return button's -1 is ignored here.
		if (userId != 0)		return;		//決定以外クリックは無視する
		if (btnCtrl.GetState() != CUIMenuButtonController.STATE.NORMAL) return;		//ボタンの状態が押下可能以外ではクリックは無視する
		
		// 通信を開始する
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(true);
		// Locking main commands and the return button keeps the user on this screen while the
		// request is in flight; the callbacks undo both.
		EnableReturnButton(false);
		phase = CUIMMSystemSerialCode.PHASE.PHASE_TRANSMISSION_START;
	}

	/// <summary>
	/// 生成処理
	/// </summary>
	public override void InitSub()
	{
	}
	
	/// <summary>
	/// in演出が開始する直前に実行される
	/// </summary>
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
		// 外部からパーツが侵入
		SetAnimationSlideRight(true, new GameObject[]{uiPartsList[1]});
	}
	
	/// <summary>
	/// out演出が開始する直前に実行される
	/// </summary>
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
		// A dialog still open when the screen leaves is destroyed along with it.
		if (confirmDialog != null) {
			confirmDialog.DestroyUIParts();
		}
		// 外部にパーツが移動する
		SetAnimationSlideRight(false, new GameObject[]{uiPartsList[1]});
	}
	

	/// <summary>
	/// シリアルコード画面を生成する
	/// </summary>
	public virtual void Create(Description description)
	{
		// Phases and the message list are initialised here, so Create must run before Update or
		// the callbacks use listMessage.
		phase = PHASE.PHASE_INPUT;
		confirmReturnPhase = CUIMMSystemSerialCode.PHASE.PHASE_ERROR;
		messageIndex = 0;
		listMessage = new List<string>();
		
		CUIMainHeader header = uiPartsList[0].GetComponent<CUIMainHeader>();
		
		// ④ ヘッダー
		CUIMainHeader.Description hdel = new CUIMainHeader.Description("シリアルコード")
			.AddReturn(CUIManager.UI_PARTS_ID.MM_SYSTEM_SERIAL_CODE, -1)
				.SetPosition(new Vector3(0f, 404f, 0f));
		
		header.Create(hdel);
		
		Transform child = uiPartsList[1].transform.FindChild("BaseSprite"); 
		
		Transform trans = null;
		
		trans = child.FindChild("ExplanationLabel");
		UILabel lbl = trans.GetComponent<UILabel>();
		lbl.text = CMessageManager.GetMessage(MSG_ID.MENU_SERIALCODE, FONT_COLOR.NONE, true);
		lbl.color = FontColor.Normal;
		
		trans = child.FindChild("SerialCodeInput");
		uiInputSerialCode = trans.GetComponent<UIInput>();
		
		// ボタン
		trans = child.FindChild("DecideButton");
		btnCtrl = trans.GetComponent<CUIMenuButtonController>();
		// The button starts disabled, and Update enables it once the input is valid.
		btnCtrl.SetState(CUIMenuButtonController.STATE.DISABLE);
		btnCtrl.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_SYSTEM_SERIAL_CODE, 0);
		
		confirmDialog = null;
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	public override void Update() {
		
		switch (phase)
		{
		case CUIMMSystemSerialCode.PHASE.PHASE_INPUT:
		{
			// Checked every frame, so the button follows each edit.
			btnCtrl.SetState(IsCorrectSerial(uiInputSerialCode.value) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
		}	break;
			
		// 通信開始
		case CUIMMSystemSerialCode.PHASE.PHASE_TRANSMISSION_START:
		{
			S_SEND_SERIAL_NUMBER_DATA send_param = new S_SEND_SERIAL_NUMBER_DATA();
			send_param.SERIAL = GetInputSerial();
			
			// Callbacks are registered before Send each time this phase is entered, including a
			// resend after a failure with no data.
			CProtocolMgr.RegCallBack(E_PROTO.SERIAL_NUMBER,
		                           new CProtocolMgr.CallBackProtocol(ProtocolCallbackSuccess), 
		                           new CProtocolMgr.CallBackProtocol(ProtocolCallbackFailure));
			CProtocolMgr.Send(E_PROTO.SERIAL_NUMBER, send_param);
			// No case handles PHASE_TRANSMISSION_WAIT, so Update idles in default until a callback
			// changes the phase.
			phase = CUIMMSystemSerialCode.PHASE.PHASE_TRANSMISSION_WAIT;
		}	break;
			
		// 通信失敗UI
		case CUIMMSystemSerialCode.PHASE.PHASE_TRANSMISSION_ERROR:
			// Runs on every Update while in this phase, since nothing here changes the phase.
			CSingleton<CMainMenuManager>.Instance.ReturnTitle();
			break;
			
		// 確認ダイアログ開始
		case CUIMMSystemSerialCode.PHASE.PHASE_CONFIRM_START:
		{
			confirmDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
			
			CUIMsgDialog_Panel.Description description = new CUIMsgDialog_Panel.Description()
				.SetupDialogOK(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0)
					.Msg(listMessage[messageIndex])
					.MsgPivot(UIWidget.Pivot.Center)
					.AnimIn(UI.ANIM_IN.OPEN)
					.AnimOut(UI.ANIM_OUT.CLOSE);
			
			confirmDialog.Create(description);
			// A half-transparent black mask at depth 99 stays on while messages are shown, until
			// PHASE_CONFIRM_FINISH turns it off.
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetDepth(99);
			CUIScreenMask.SetColorColorMask(new Color(0f, 0f, 0f, 0.5f));
			
			phase = PHASE.PHASE_CONFIRM_WAIT;
		}	break;
			
		// 確認ダイアログ結果待ち
		case PHASE.PHASE_CONFIRM_WAIT:
		{
			// If the dialog is missing, the remaining messages are skipped and the state machine
			// goes straight to finishing.
			if (confirmDialog == null) {
				Global.Warn();
				phase = PHASE.PHASE_CONFIRM_FINISH;
				break;
			}
			
			if (!confirmDialog.isValidSelectedButton()) {
				break;
			}
			
			confirmDialog.DestroyUIParts();
			confirmDialog = null;
			
			messageIndex++;
			// With two queued messages, index 0 going to 1 reopens the dialog for the second
			// message, and 1 going to 2 ends the sequence.
			phase = (messageIndex < listMessage.Count) ? PHASE.PHASE_CONFIRM_START : PHASE.PHASE_CONFIRM_FINISH;
		}	break;
			
		// 確認ダイアログ終了
		case PHASE.PHASE_CONFIRM_FINISH:
		{
			CUIScreenMask.SetActive(false);
			
			// Reaching the end without a callback having chosen a destination falls back to input.
			if (confirmReturnPhase == PHASE.PHASE_ERROR) {
				Global.Warn();
				confirmReturnPhase = PHASE.PHASE_INPUT;
			}
			
			phase = confirmReturnPhase;
			// Resetting to the sentinel ensures a stale destination is never reused.
			confirmReturnPhase = PHASE.PHASE_ERROR;
		}	break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// 入力シリアルコード取得
	/// </summary>
	private string GetInputSerial()
	{
		// Reads the displayed text of the input's Label child instead of uiInputSerialCode.value.
		Transform trans = uiPartsList[1].transform.FindChild("BaseSprite").transform.FindChild("SerialCodeInput").transform.FindChild("Label");
		
		if (trans == null) {
			Global.Assert(false);
			return null;
		}
		
		return trans.GetComponent<UILabel>().text;
	}
	
	/// <summary>
	/// 正しいシリアルコードかどうか
	/// </summary>
	private bool IsCorrectSerial(string _serial)
	{
		bool isNumeric   = true;	// 数値のみ
		int alphabetNum = 0;	// アルファベットの数
		
		// 長さ（最初の一度は必ず行う）
		if (_serial.Length < ALPHABET_LENGTH) {
			return false;
		}
		
		// アルファベットチェック
		for(int i = 0; i < ALPHABET_LENGTH; ++i){
			// Lowercase in the first ten characters rejects the code, and uppercase counts toward
			// the letter form. Digits and other characters leave isNumeric true.
			if(_serial[i] >= 'a' && _serial[i] <= 'z'){
				return false;
			}
			else if(_serial[i] >= 'A' && _serial[i] <= 'Z'){
				isNumeric = false;
				++alphabetNum;
			}
		}
		
		// Numeric form: "1234567890123456" passes, while "123456789012345" fails because its
		// length is 15.
		if(isNumeric == true) {
			if (_serial.Length != CUIMMSystemSerialCode.CODE_LENGTH_NUMERIC) {
				return false;
			}
			
			// 数字チェック
			for(int i = CUIMMSystemSerialCode.ALPHABET_LENGTH; i < CUIMMSystemSerialCode.CODE_LENGTH_NUMERIC; ++i) {
				if(_serial[i] < '0' || _serial[i] > '9'){
					return false;
				}
			}
		}
		else{
			if (_serial.Length != CUIMMSystemSerialCode.CODE_LENGTH_ALPHABET) {
				return false;
			}
			
			// Letter form needs all ten leading characters uppercase: "ABCDEFGHIJ12345" passes,
			// while "ABCDEFGHI012345" fails with only nine letters.
			if (alphabetNum != CUIMMSystemSerialCode.ALPHABET_LENGTH) {
				return false;
			}
			
			// 数字チェック
			for(int i = CUIMMSystemSerialCode.ALPHABET_LENGTH; i < CUIMMSystemSerialCode.CODE_LENGTH_ALPHABET; ++i){
				if(_serial[i] < '0' || _serial[i] > '9'){
					return false;
				}
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// 戻るボタン有効無効切替
	/// </summary>
	private void EnableReturnButton(bool on)
	{
		// Uses the header's left button, which Create set up as the return button.
		CUIMainHeader header = uiPartsList[0].GetComponent<CUIMainHeader>();
		GameObject returnButton = header.GetLeftButton();
		
		CUIButtonControllerNew returnButtonController = returnButton.GetComponent<CUIButtonControllerNew>();
		returnButtonController.enableTouch = on;
	}
}
