/*
 * Lists the properties that can be combined into a mix or a quality-up and lets the player tick up
 * to a computed maximum. Create picks the candidate list by TYPE and builds one row per property,
 * using the row index as the click userId. It also wires the header (1000, 1002), OK (1001) and
 * Clear (1011) buttons. OnClick toggles rows, keeps m_CheckNum and the counter label in step, and
 * on OK copies every ticked property into MIX.CMix. Tick state lives only in each row's check-icon
 * sprite name, which IsCheck reads back.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CUIMixPropertyList : CUIListRootV_Panel
{
	private enum PARTS
	{
		LIST,			//リスト
		HEADER,			//ヘッダー
		PROPERTY_SELECT,
		OK,
		CLEAR,

		NUM,
	}

	/// <summary>
	/// Candidate property ids; row i of itemList shows m_PropertyList[i].
	/// </summary>
	private List<UInt16> m_PropertyList;
	/// <summary>
	/// Row whose cursor is shown. It starts at 0, so the first SetFocus hides row 0's cursor.
	/// </summary>
	private int m_LastFocusID;
	/// <summary>
	/// Number of ticked rows, kept equal to the rows IsCheck reports as true; reset by InitSub and
	/// by Clear.
	/// </summary>
	private int m_CheckNum;
	/// <summary>
	/// Upper limit from GetSelectMaxNum, at most 5.
	/// </summary>
	private int m_CheckMaxNum;
	/// <summary>
	/// True when built for TYPE.MIX; only then can the add-property-ball recipe lock the OK button.
	/// </summary>
	private bool isMix;
	
	public enum TYPE
	{
		MIX,
		QUALITY_UP,
	};

	// CMixに届く入力
	public class LIST_INPUT
	{
		public const int YES = (int)MIX.USER_ID.YES;			// しょうたいする(決定)
		public const int MSG_YES = (int)MIX.USER_ID.YES2;		// メッセージ はい
		public const int MSG_NO = (int)MIX.USER_ID.NO;			// メッセージ いいえ
		public const int BACK = (int)MIX.USER_ID.RETURN;		// 戻る
		public const int TOP_MENU = (int)MIX.USER_ID.MIX;		// TOPメニュー
	}

	public class Description
	{
		public TYPE m_Type;

		public Description( TYPE type )
		{
			m_Type = type;
		}
	}

	public override void OnClick(int userId)
	{
		// OK: the selection held by MIX.CMix is cleared and rebuilt from the ticked rows in list
		// order.
		if (userId == 1001)
		{
			MIX.CMix.ClearProperty();
			for (int i = 0; i < itemList.Count; i++)
			{
				if (IsCheck(i))
				{
					MIX.CMix.AddProperty(m_PropertyList[i]);
				}
			}
		}
		else if (userId == 1000 || userId == 1002 || userId == 1012 || userId == 1013)
		{
			//不正な値の場合スルー
		}
		else if (userId == 1011)
		{
			// Clear: unticks every row and resets the counter. With the add-property-ball recipe
			// in mix mode, the OK button is locked again because nothing is ticked.
			for (int i = 0; i < itemList.Count; i++)
			{
				SetCheck(i, false);
			}
			GameObject objSelect = uiPartsList[(int)PARTS.PROPERTY_SELECT].transform.FindChild("Select").gameObject;
			MIX.CMix.SetUILabelNum(objSelect, "Numer", 0, FontColor.Normal);
			m_CheckNum = 0;
			if (MIX.CMix.IsAddPropertyBallRecipe() && this.isMix)
			{
				CUIMenuButtonController btnOK = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
				btnOK.enableTouch = false;
				btnOK.SetState(CUIMenuButtonController.STATE.DISABLE);
			}
		}
		else
		{
			// Any other id is a row index: the row gets the cursor and then toggles. Unticking
			// always works, but ticking needs a free slot, so with a maximum of 3 and 3 ticked,
			// tapping a fourth row only moves the cursor and shows its text.
			SetFocus(userId);
			if (IsCheck(userId))
			{
				SetCheck(userId, false);
				m_CheckNum--;
			}
			else if (m_CheckNum < m_CheckMaxNum)
			{
				SetCheck(userId, true);
				m_CheckNum++;
			}
			// The tapped row's explanation is shown whether or not its tick changed.
			string addText = CGameData.GetFixedPropertyData( m_PropertyList[userId] ).explanation;
			CMessageManager.ReplaceColor( ref addText );
			MIX.CMix.SetUILabel(uiPartsList[(int)PARTS.PROPERTY_SELECT], "Label", addText, FontColor.Normal);
			GameObject objSelect = uiPartsList[(int)PARTS.PROPERTY_SELECT].transform.FindChild("Select").gameObject;
			MIX.CMix.SetUILabelNum(objSelect, "Numer", m_CheckNum, FontColor.Normal);
			if ( MIX.CMix.IsAddPropertyBallRecipe() && this.isMix )
			{
				CUIMenuButtonController btnOK = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
				// In that mode OK needs at least one ticked row.
				btnOK.enableTouch = (m_CheckNum > 0);
				btnOK.SetState( (m_CheckNum > 0) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE );
			}
		}
	}
	
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}
	
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
		CUIMainHeader header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		header.ExecuteAnimOut();
		// The selection panel slides out together with the base list and the header.
		SetAnimationSlideRight(false, uiPartsList[(int)PARTS.PROPERTY_SELECT]);
	}
	
	public override void InitSub()
	{
		base.InitSub();
		m_CheckNum = 0;
	}

	/// <summary>
	/// 最大選択数取得
	/// </summary>
	/// <param name="itemID"></param>
	/// <returns></returns>
	private int GetSelectMaxNum(int itemID)
	{
		// アイテムデータからマックス数取得
		CFixedItemData itemData = CGameData.GetFixedItemData( itemID );
		// The limit is the item rank's maxProperty plus param1 of the first candidate whose first
		// effect is ADD_PROPERTY_COST; later matches are ignored. The result is capped at 5: a
		// rank limit of 4 plus 2 gives 6, which asserts and returns 5.
		int propertyMaxNum = CGameData.GetFixedItemRankData( itemData.rank ).maxProperty;

		// 追加特性の存在チェック
		for( int i = 0; i < m_PropertyList.Count; ++i )
		{
			CFixedPropertyData propertyData = CGameData.GetFixedPropertyData( m_PropertyList[i] );
			if( propertyData.arrayEffect[0].category == CFixedPropertyData.PROPERTY_CATEGORY.ADD_PROPERTY_COST )
			{
				propertyMaxNum += propertyData.arrayEffect[0].param1;
				Global.Assert( propertyData.arrayEffect[0].param1 <= 2, "特性枠追加は現状+2まで" );
				break;
			}
		}

		Global.Assert( propertyMaxNum <= 5, "特性選択数が不正です" );
		if( propertyMaxNum > 5 )
			propertyMaxNum = 5;
		return propertyMaxNum;
	}

	/// <summary>
	/// 生成
	/// </summary>
	/// <param name="description"></param>
	public void Create( Description description ) 
	{
		// 組み合わせ可能特性リスト取得
		if( (int)description.m_Type == (int)TYPE.MIX )
			m_PropertyList = MIX.CMix.GetCombinePropertyList();
		else
			m_PropertyList = MIX.CMix.GetQUCombinePropertyList();
	
		List<GameObject> list = new List<GameObject>();
		GameObject obj = Resources.Load("UI/Mix/MixPropertyList") as GameObject;
		// The row index doubles as the click userId, which OnClick uses to index itemList and
		// m_PropertyList.
		for( int i = 0; i < m_PropertyList.Count; i++ )
		{
			GameObject item = GameObject.Instantiate(obj) as GameObject;
			CUIUtl.ChangeLayerAllChildren(item, "UINormal");

			CFixedPropertyData propertyData = CGameData.GetFixedPropertyData( m_PropertyList[i] );
			MIX.CMix.SetUILabel(item, "Label", propertyData.name, FontColor.NormalWhite);

			GameObject inheritCategory = item.transform.FindChild("Inherit").gameObject;
			MIX.CMix.SetInheritCategoryInfo( inheritCategory, propertyData.arrayInheritableCategory );

			item.GetComponent<CUIOnClick>().userId = i;
			item.transform.FindChild("Cursor").gameObject.SetActive(false);

			list.Add(item);
		}

		CUIListRootV_Panel.Description desc = new CUIListRootV_Panel.Description(list)
			.Position(-36.0f, -300.0f)
			.Size(1080.0f, 860.0f)
			.ItemPadding(0.0f, 10.0f)
			.MaxPerLine(1);
		
		// Passes the list description to the base class's Create overload, which fills itemList;
		// SetFocus and the tick helpers depend on it.
		Create(desc);
		CUIUtl.AdjustDepthWidget( scrollbar, 3 );

		// uiPartsList[1] is the HEADER part.
		CUIMainHeader header = uiPartsList[1].GetComponent<CUIMainHeader>();
		CUIMainHeader.Description desc2 = new CUIMainHeader.Description( "06_caption_02" );
		// The return and right buttons send 1000 and 1002, which OnClick ignores.
		desc2.AddReturn(CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, 1000);
		desc2.SetRightBtn( CUIMainHeader.RIGHT_BTN.MIX, CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, 1002 );
		desc2.SetPosition(new Vector3(0, 750f, 0));
		header.Create(desc2);
		UIAtlas atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMix");

		CUIMenuButtonController btnOK = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
		btnOK.SetParent(uiPartsList[(int)PARTS.PROPERTY_SELECT]);
		btnOK.SetPartsUserId(CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, 1001);
		btnOK.SetSize(300.0f, 144.0f);
		btnOK.AdjustDepthWidget(2);
		btnOK.SetBaseSprite(atlas, (description.m_Type == TYPE.MIX) ? "06_btn_chougou_0" : "06_btn_kyouka_0", UISprite.Type.Simple);
		btnOK.SetPosition(359.0f, -848.0f);
		this.isMix = (description.m_Type == TYPE.MIX);
		// With the add-property-ball recipe in mix mode, OK starts locked because nothing is
		// ticked yet.
		bool check = MIX.CMix.IsAddPropertyBallRecipe() && this.isMix;
		btnOK.enableTouch = !check;
		btnOK.SetState( (check) ? CUIMenuButtonController.STATE.DISABLE : CUIMenuButtonController.STATE.NORMAL );
		btnOK.clickSE = SE_ID.DECIDE;
		UIAtlas atlasClear = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon");
		CUIMenuButtonController btnClear = uiPartsList[(int)PARTS.CLEAR].GetComponent<CUIMenuButtonController>();
		btnClear.SetParent(uiPartsList[(int)PARTS.PROPERTY_SELECT]);
		btnClear.SetPartsUserId(CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST, 1011);
		btnClear.SetPosition(-412.0f, -802.0f);
		btnClear.SetBaseSprite(atlasClear, "90_btn_list_clear_0", UISprite.Type.Simple);
		btnClear.SetSize(168.0f, 100.0f);
		btnClear.AdjustDepthWidget(2);
		// Create expects at least one candidate, because SetFocus(0) and m_PropertyList[0] read
		// the first row.
		SetFocus(0);
		
		{
			//説明文
			string addText = CGameData.GetFixedPropertyData( m_PropertyList[0] ).explanation;
			CMessageManager.ReplaceColor( ref addText );
			MIX.CMix.SetUILabel(uiPartsList[(int)PARTS.PROPERTY_SELECT], "Label", addText, FontColor.Normal);
			//候補数
			MIX.CMix.SetUILabelNum(uiPartsList[(int)PARTS.PROPERTY_SELECT], "KouhoNum", m_PropertyList.Count, FontColor.NormalWhite);
			//候補フォント
			MIX.CMix.SetFontColor( uiPartsList[(int)PARTS.PROPERTY_SELECT], "kouho_label", FontColor.NormalWhite );

			// For MIX the limit comes from the mix result item; for QUALITY_UP it comes from the
			// quality-up base item.
			int itemID = ( description.m_Type == TYPE.MIX ) ? MIX.CMix.GetItemID() : MIX.CMix.GetQUBaseItemID();
			m_CheckMaxNum = GetSelectMaxNum( itemID );

			//選択済み表示
			GameObject objSelect = uiPartsList[(int)PARTS.PROPERTY_SELECT].transform.FindChild("Select").gameObject;
			// The counter starts at 0 of m_CheckMaxNum.
			MIX.CMix.SetFractionNum(objSelect, 0, m_CheckMaxNum, FontColor.Normal, FontColor.Normal);
			MIX.CMix.SetFontColor(objSelect, "label", FontColor.Normal);
			MIX.CMix.SetFontColor(objSelect, "slash", FontColor.Normal);
			MIX.CMix.SetItemName(uiPartsList[(int)PARTS.PROPERTY_SELECT], (UInt16)itemID, FontColor.NormalWhite);
		}
		
		SetAnimationSlideRight(true, uiPartsList[(int)PARTS.LIST]);
		SetAnimationSlideRight(true, uiPartsList[(int)PARTS.PROPERTY_SELECT]);
	}

	/// <summary>
	/// フォーカスされているリストを更新する
	/// </summary>
	/// <param name="focusListID"></param>
	private void SetFocus(int focusListID)
	{
		// Only one cursor is visible, because the previous row's cursor is hidden before the new
		// one is shown.
		itemList[m_LastFocusID].transform.FindChild("Cursor").gameObject.SetActive(false);
		itemList[focusListID].transform.FindChild("Cursor").gameObject.SetActive(true);

		m_LastFocusID = focusListID;
	}

	/// <summary>
	/// チェック状態を更新する
	/// </summary>
	/// <param name="listIndex"></param>
	/// <param name="bCheck"></param>
	private void SetCheck(int listIndex, bool bCheck)
	{
		// Only the upper bound is asserted. The tick exists purely as these sprite names, which
		// IsCheck reads back.
		Global.Assert(listIndex < itemList.Count, "指定の番号はリストサイズを超えています");

		UISprite checkIcon = itemList[listIndex].transform.FindChild("Check").GetComponent<UISprite>();
		checkIcon.spriteName = (bCheck) ? "90_prt_check_on" : "90_prt_check_off";
		
		UISprite frameBg = itemList[listIndex].transform.FindChild("btn_list").GetComponent<UISprite>();
		frameBg.spriteName = (bCheck) ? "90_btn_list_2" : "90_btn_list_0";
	}

	/// <summary>
	/// チェック状態を判定する
	/// </summary>
	/// <param name="listIndex"></param>
	/// <returns></returns>
	private bool IsCheck(int listIndex)
	{
		Global.Assert(listIndex < itemList.Count, "指定の番号はリストサイズを超えています");

		UISprite checkIcon = itemList[listIndex].transform.FindChild("Check").GetComponent<UISprite>();
		// A row counts as ticked only when its icon has exactly the name that SetCheck writes for
		// true.
		if (checkIcon.spriteName == "90_prt_check_on")
		{
			return true;
		}
		return false;
	}
}
