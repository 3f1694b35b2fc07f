/*
 * Builds a vertical scroll list of collaboration banners, or shows a notice dialog when there are
 * none, and keeps each banner's remaining-time label current. Create takes the banner and
 * serial-code ID lists from a Description, instantiates one item per banner and hands the items to
 * the base list panel. The owner calls UpdateLocal repeatedly, and it recomputes the countdowns
 * against the game clock. Both methods treat confirmDialog as the mode flag: null means the banner
 * list is showing, and non-null means the empty-list dialog is waiting for its button.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CUICollaborationList : CUIListRootV_Panel {

	/// <summary>
	/// Banner buttons use their banner index as the user ID, and UpdateLocal switches an ended
	/// banner's button to UNSELECTED.
	/// </summary>
	public enum COMMAND{
		UNSELECTED = -2,	// 未選択状態.
		RETURN = -1, //コラボ設定を行うUIへ遷移.
		SELECT_AREA = 0,	//スクロール可能エリアのタッチ操作.
	}

	private List<int> bannerIDList;
	private List<int> scerialCodeIDList;

	/// <summary>
	/// Holds one entry per bannerIDList position, with null where the banner had no fixed data, so
	/// UpdateLocal can index it with the same i.
	/// </summary>
	private List<UILabel> bannerLastNumList = new List<UILabel>();

	private CUIMsgDialog_Panel confirmDialog = null;
	
	public CUICollaborationList() {

	}

	public override void OnClick(int userId) {}

	/// <summary>
	/// 生成処理.
	/// </summary>
	public override void InitSub()
	{	
		base.InitSub();
	}

	protected override void DestroySub() {
		base.DestroySub();

		// Pairs with the CUIBannerStlLoader.GetTexture calls made in Create.
		CUIBannerStlLoader.Terminate();
	}

	/// <summary>
	/// in演出が開始する直前に実行される.
	/// </summary>
	public override void ExecuteAnimIn() {
		base.ExecuteAnimIn();
	}
	

	/// <summary>
	/// out演出が開始する直前に実行される.
	/// </summary>
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}

	/// <summary>
	/// Both lists are stored by reference. Create reads bannerIDList.Count, so it must be non-null,
	/// and UpdateLocal reads scerialCodeIDList.Count whenever banners exist.
	/// </summary>
	public class Description{
		public List<int> bannerIDList = null;
		public List<int> scerialCodeIDList = null;

		public Description(List<int> bannerIDList, List<int> scerialCodeIDList){
			this.bannerIDList = bannerIDList;
			this.scerialCodeIDList = scerialCodeIDList;
		}
	}

	public void Create(CUICollaborationList.Description description) {

		bannerIDList = description.bannerIDList;
		int bannerNum = bannerIDList.Count;
		scerialCodeIDList = description.scerialCodeIDList;
		
		if (bannerIDList.Count > 0) {
			// Clearing the dialog marks list mode, which tells UpdateLocal to run the countdown
			// branch.
			confirmDialog = null;

			GameObject itemPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/System/CollaborationListItem") as GameObject;
			
			List<GameObject> itemList = new List<GameObject>();

			for (int i = 0; i < bannerNum; i++) {
				
				CFixedCollaborationData collaborationData = CGameData.GetFixedCollaborationData(bannerIDList[i]);

				if( null == collaborationData )
				{
					Global.Warn();
					// The null placeholder keeps label indices aligned with bannerIDList, but no
					// item is created, so the scroll list can be shorter than bannerIDList.
					bannerLastNumList.Add(null);
					continue;
				}

				int bannerID = collaborationData.bannerID;

				// インスタンス生成.
				GameObject uiItem = CSingleton<CInstanceManager>.Instance.Instantiate(itemPrefab) as GameObject;

				//ボタンタッチのイベント追加
				CUIButtonClickAnimation buttonClickController = uiItem.GetComponent<CUIButtonClickAnimation>();
				// The click user ID is the position i in bannerIDList, not the bannerID read from
				// fixed data.
				buttonClickController.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_SYSTEM_COLLABORATION_LIST, i);

				//バナー残り時間
				UILabel lblLastNum = uiItem.transform.FindChild("LblLastNum").GetComponent<UILabel>();
				bannerLastNumList.Add(lblLastNum);

				//バナー画像ロード
				UITexture uiTexture = uiItem.transform.FindChild("stlBanner").GetComponent<UITexture>();
				uiTexture.mainTexture = CUIBannerStlLoader.GetTexture(bannerID); 

				itemList.Add(uiItem);
			}

			//スクロールリスト生成
			CUIListRootV_Panel.Description create_param = new CUIListRootV_Panel.Description(itemList)
				.Position(-24f, -53f)		//一番上にあるアイテムのセンター.
				.Size(1024f, 1200f)			//スクロールエリアの全体サイズ.
				.ItemPadding(0f, 0f)		//アイテム同士の間隔.
				.MaxPerLine(1);				//1列に並べる最大数.

			base.Create(create_param);

			//アニメーション有効.
			SelfClassSetupAnimationIn(typeof(CUICollaborationList));

		} else {

			//告知無しの場合の表示
			confirmDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL) as CUIMsgDialog_Panel;
			
			// Shows a single OK dialog, and confirmDialog stays set until UpdateLocal sees its
			// button pressed.
			CUIMsgDialog_Panel.Description dialogDescription = new CUIMsgDialog_Panel.Description()
				.SetupDialogOK(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0)
					.Msg(CMessageManager.GetMessage(MSG_ID.MENU_COLLABO_NOTHING, FONT_COLOR.NONE, true))
					.MsgPivot(UIWidget.Pivot.Left)
					.AnimIn(UI.ANIM_IN.OPEN)
					.AnimOut(UI.ANIM_OUT.CLOSE);

			confirmDialog.Create(dialogDescription);
		}
	}

	/// <summary>
	/// Returns true only on the call where the empty-list dialog's button has been pressed, after
	/// destroying the dialog; in list mode it only refreshes labels and returns false.
	/// </summary>
	public bool UpdateLocal() {

		if (confirmDialog == null) {
			DateTime currentTime = CGameData.GetCurrentTime();
			int bannerNum = bannerIDList.Count;
			int codeNum = scerialCodeIDList.Count;

			for (int i = 0; i < bannerNum; i++) {
				int bannerID = bannerIDList[i];
				
				//告知終了時間
				CFixedCollaborationData collaborationData = CGameData.GetFixedCollaborationData(bannerID);

				if( null == collaborationData )
				{
					Global.Warn();
					continue;
				}

				DateTime limitTime = STimeStamp.Parse(collaborationData.endTime);

				//シリアルコード終了時間で最大の時間
				DateTime scerialCodeTime = DateTime.MinValue;

				// The countdown target is the latest end time among serial codes whose
				// collaborationID equals this banner ID, and MinValue means none matched.
				for (int j = 0; j < codeNum; j++) {

					CFixedCollaborationSerialCodeData collaborationSerialData = CGameData.GetFixedCollaborationSerialCodeData(scerialCodeIDList[j]);

					if( null == collaborationSerialData )
					{
						Global.Warn();
						continue;
					}

					if (collaborationSerialData.collaborationID != bannerID ) {
						continue;
					}

					DateTime serialCodeLimitTime = STimeStamp.Parse(collaborationSerialData.endTime);

					if (serialCodeLimitTime < scerialCodeTime) {
						continue;
					}

					scerialCodeTime = serialCodeLimitTime;
				}

				// When no serial code matches, the countdown falls back to the banner's own end
				// time.
				if (scerialCodeTime == DateTime.MinValue) {
					Global.Warn();
					scerialCodeTime = limitTime;
				}

				// This becomes negative once the target time has passed.
				TimeSpan ts = scerialCodeTime - currentTime;

				UILabel lblLastNum = bannerLastNumList[i];
				// Only the largest nonzero unit is shown, truncated: 2 days 23 hours shows "2日", 5
				// hours 59 minutes shows "5時間", and 40 seconds shows "40秒"; zero or negative shows
				// "終了".
				if (ts.Days > 0) {
					lblLastNum.text = ts.Days + "日";
				}
				else if (ts.Hours > 0) {
					lblLastNum.text = ts.Hours + "時間";
				}
				else if (ts.Minutes > 0) {
					lblLastNum.text = ts.Minutes + "分";
				}
				else if (ts.Ticks > 0) {
					lblLastNum.text = ts.Seconds + "秒";
				}
				else {
					lblLastNum.text = "終了";

					// The label can read "終了" while the banner itself is still open. Only after
					// the banner's own end time passes does the item root (the label's parent) get
					// UNSELECTED instead of its index.
					if (currentTime >= limitTime) {
						lblLastNum.transform.parent.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_SYSTEM_COLLABORATION_LIST, (int)COMMAND.UNSELECTED);
					}
				}
			}
		}
		else if (confirmDialog.isValidSelectedButton()) {
			confirmDialog.DestroyUIParts();
			confirmDialog = null;
			return true;
		}

		return false;
	}
}
