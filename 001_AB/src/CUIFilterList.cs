/*
 * Shows a vertical list of text rows, one per string in a Description's list, and reports a pick
 * back to whoever opened it. Create builds a row per string, tags each row with its index, and
 * hands the rows to the base list panel. OnClick records and highlights the tapped index.
 * UpdateMain, added to the surrogate's update callback, forwards the click to the stored return
 * parts ID and user ID once RETURN_TIME has run out. A RETURN command forwards at once and leaves
 * the selection at -1.
 */
using UnityEngine;
using System.Collections.Generic;

// 汎用フィルターリスト

public class CUIFilterList : CUIListRootV_Panel 
{
	public class Description
	{
		public CUIManager.UI_PARTS_ID returnPartsID = CUIManager.UI_PARTS_ID.NUM;
		public int returnUserID = -1;
		public List<string> list;               // リスト名

		public Description(CUIManager.UI_PARTS_ID retPartsID, int retUserID, List<string> list)
		{
			returnPartsID = retPartsID;         // クリック結果戻り先情報
			returnUserID = retUserID;

			this.list = list;
		}
	}

	enum PARTS
	{
		LIST,
		MAIN
	}

	enum COMMAND
	{
		LIST,

		RETURN = -100
	}


	/// <summary>
	/// Delay in seconds between highlighting a tapped row and forwarding the click, so the
	/// highlight shows for a moment first.
	/// </summary>
	const float RETURN_TIME = 0.2f;
	int selectedID = 0;
	float returnTimer = 0;
	CUIManager.UI_PARTS_ID returnPartsID = CUIManager.UI_PARTS_ID.NUM;
	int returnUserID = -1;

	// 選択中のIDを取得する
	public int GetSelectedID()
	{
		return selectedID;
	}

	//-----------------------------------------
	// CallOnClick関数
	public override void OnClick( int userId )
	{
		// Non-negative IDs are row indices set in Create. The row's SprBG sprite is switched on
		// and tinted (1, 0.5, 0.5), and the countdown starts instead of forwarding here.
		if (userId >= 0) 
		{
			selectedID = userId;
			itemList[selectedID].transform.FindChild("SprBG").gameObject.SetActive(true);
			itemList[selectedID].transform.FindChild("SprBG").GetComponent<UISprite>().color = new Color(1,0.5f,0.5f);
			returnTimer = RETURN_TIME;
		}
		else if(userId == (int)COMMAND.RETURN)
		{
			selectedID = -1;
			CSingleton<CUIManager>.Instance.CallOnClick(returnPartsID,returnUserID);
		}
	}

	//-----------------------------------------
	// Init関数
	public override void InitSub()
	{
		base.InitSub();

		//	UIの位置を調整する
		Transform listTrans = uiPartsList[(int)PARTS.MAIN].transform;
		// Shifts the MAIN part to local Y 25 after the base setup.
		TransformExtensionMethod.SetLocalPosY(listTrans, 25);
	}

	//-----------------------------------------
	// AnimIn関数
	public override void ExecuteAnimIn(){}
	
	//-----------------------------------------
	// AnimOut関数
	public override void ExecuteAnimOut(){}


	public void Create( Description description )
	{
		returnPartsID = description.returnPartsID;
		returnUserID = description.returnUserID;


		GameObject I_Item = CSingleton < CPrefabManager >.Instance.GetPrefab("UI/Common/FilterListItem") as GameObject;
		var itemList = new List<GameObject>();

		for (int i = 0; i < description.list.Count; ++i)
		{
			GameObject item = CSingleton < CInstanceManager >.Instance.Instantiate(I_Item) as GameObject;
			item.transform.FindChild("LblName").GetComponent<UILabel>().text = description.list[i];

			CUIButtonClickAnimation clickAnim = item.GetComponent<CUIButtonClickAnimation>();
			clickAnim.clickAnim = BUTTON_CLICK_ANIMATION.NONE;
			clickAnim.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

			CUIOnClick onClick = item.GetComponent<CUIOnClick>();
			onClick.uiPartsId = CUIManager.UI_PARTS_ID.FILTER_LIST;
			// The row index becomes the userId passed to OnClick, which uses it both as selectedID
			// and as the index into itemList.
			onClick.userId = i;

			itemList.Add(item);
		}
		

		CUIListRootV_Panel.Description listDesc =
			new CUIListRootV_Panel.Description(itemList)
				.Position(0,0)
				.Size(800,960)
				.ItemPadding(0,5)
				.MaxPerLine(1)
				.AdjustDepthWidget(180);
		

		Create(listDesc);

		// 更新処理関数ポインタ登録
		if (surrogate.callbackUpdateFunc == null)
		{
			surrogate.callbackUpdateFunc = UpdateMain;
		}
		else
		{
			surrogate.callbackUpdateFunc += UpdateMain;
		}


		SelfClassSetupAnimationIn(typeof(CUIFilterList));
	}


	// 更新
	void UpdateMain()
	{
		// Runs every frame. For example, at 60 fps a 0.2 s timer reaches zero after about 12
		// frames; the click is then forwarded once, and the timer is clamped to 0 so it does not
		// fire again.
		if (returnTimer > 0)
		{
			returnTimer -= Time.deltaTime;
			if (returnTimer <= 0)
			{
				CSingleton<CUIManager>.Instance.CallOnClick(returnPartsID,returnUserID);
				returnTimer = 0;
			}
		}
	}


}
