/*
 * Builds a vertical scroll list with one item per collaboration serial code, each showing the
 * code's description, the code or a status message, and its expiry time. Create reads two parallel
 * lists from a Description, where listSerialCode[i] belongs to listID[i]. It fills an instantiated
 * prefab for each entry and passes the finished items to the base list panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CUICollaborationSerialCodeList : CUIListRootV_Panel {

	public enum COMMAND{
		RETURN = -1, //コラボ設定を行うUIへ遷移.
	}

	/// <summary>
	/// Both lists are read with the same index, so listSerialCode needs at least as many entries as
	/// listID.
	/// </summary>
	public class Description{
		public List<int> listID = null;
		public List<string> listSerialCode = null;

		public Description(List<int> listID, List<string> listSerialCode){
			this.listID = listID;
			this.listSerialCode = listSerialCode;
		}
	}

	private List<int> listID;
	private List<string> listSerialCode;

	public CUICollaborationSerialCodeList() {

	}

	/// <summary>
	/// ボタンタッチ
	/// </summary>
	/// <param name="userId">COMMAND</param>
	public override void OnClick(int userId) {
	}

	/// <summary>
	/// 生成処理.
	/// </summary>
	/// <param name="description">Description.</param>
	public virtual void Create(CUICollaborationSerialCodeList.Description description) {

		this.listID = description.listID;
		this.listSerialCode = description.listSerialCode;

		//⑥スクロールリスト.
		List<GameObject> lstItem = new List<GameObject>();

		GameObject itemPrefab = UnityEngine.Resources.Load("UI/MainMenu/System/CollaborationSerialCodeListItem") as GameObject;

		for (int i = 0; i < listID.Count; i++) {

			int serialID = listID[i];		//プレゼント用のID
			CFixedCollaborationSerialCodeData collaborationSerialData = CGameData.GetFixedCollaborationSerialCodeData(serialID);

			// Missing fixed data or a missing child object skips the entry entirely, so lstItem
			// can be shorter than listID and list positions stop matching indices.
			if( null == collaborationSerialData )
			{
				Global.Warn();
				continue;
			}

			GameObject g = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;

			Transform trExplanationLabel = g.transform.FindChild("ExplanationLabel");
			if( null == trExplanationLabel )
			{
				Global.Warn();
				continue;
			}

			UILabel lbl = trExplanationLabel.GetComponent<UILabel>();
			if (lbl == null) {
				Global.Warn();
				continue;
			}

			//全体の説明
			lbl.text = collaborationSerialData.message;

			Transform trCodeLabel = g.transform.FindChild("CodeLabel");
			if( null == trCodeLabel )
			{
				Global.Warn();
				continue;
			}
			lbl = trCodeLabel.GetComponent<UILabel>();
			if (lbl == null) {
				Global.Warn();
				continue;
			}

			Transform trSprMarker = g.transform.FindChild("SprMarker");
			if( null == trSprMarker )
			{
				Global.Warn();
				continue;
			}

			// The marker starts hidden, and only a real code turns it on below.
			trSprMarker.gameObject.SetActive(false);

			string codeStr = listSerialCode[i];

			// The strings "-1", "-2" and "-3" are status values, not codes, and each is replaced
			// by its matching message; any other string is shown as the code itself.
			if (codeStr == "-1") {
				lbl.text = CMessageManager.GetMessage(MSG_ID.MENU_COLLABO_GET, FONT_COLOR.NONE, true);
			}
			else if (codeStr == "-2") {
				lbl.text = CMessageManager.GetMessage(MSG_ID.MENU_COLLABO_END, FONT_COLOR.NONE, true);
			}
			else if (codeStr == "-3") {
				lbl.text = CMessageManager.GetMessage(MSG_ID.MENU_COLLABO_ERROR, FONT_COLOR.NONE, true);
			}
			else {
				lbl.text = listSerialCode[i];
				trSprMarker.gameObject.SetActive(true);
			}

			//期限
			Transform trLimitLabel = g.transform.FindChild("LimitLabel");
			if( null == trLimitLabel )
			{
				Global.Warn();
				continue;
			}
			lbl = trLimitLabel.GetComponent<UILabel>();
			if (lbl == null) {
				Global.Warn();
				continue;
			}

			DateTime endDate = STimeStamp.Parse(collaborationSerialData.endTime);

			// Fields are zero-padded, the year to four digits and the rest to two, so month 3
			// shows as 03 and second 5 as 05.
			lbl.text =  string.Format("期限:{0:0000}/{1:00}/{2:00} {3:00}:{4:00}:{5:00} まで", 
								endDate.Year, 
								endDate.Month, 
								endDate.Day,
								endDate.Hour,
								endDate.Minute,
								endDate.Second);

			lstItem.Add(g);
		}

		//スクロールリスト生成
		CUIListRootV_Panel.Description create_param = new CUIListRootV_Panel.Description(lstItem)
			.Position(-30f, -56f)		//一番上にあるアイテムのセンター.
			.Size(1000f, 1160f)			//スクロールエリアの全体サイズ.
			.ItemPadding(0f, 10f)		//アイテム同士の間隔.
			.MaxPerLine(1);				//1列に並べる最大数.

		base.Create(create_param);

		//バーを一番上に
		CUIUtl.AdjustDepthWidget(scrollbar, 3);
	}
}
