/*
 * Shows a grid of item containers for picking up to a set number of them, with a detail pane for
 * the last touched item. Create builds one list element per container ID, each with a hidden check
 * sprite, and hands them to the base vertical list. A non-negative click ID is the element's
 * position in the ID list; it toggles that element's check and refreshes the buttons, the
 * remaining count and the details. CLEAR unchecks everything. The selection is the same list
 * object passed in the Description, which GetSelectedItemList returns. In info mode picking is off
 * and only details change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CUISelectItem : CUIListRootV_Panel {
	/// <summary>
	/// The negative values cannot collide with element IDs, which are list positions starting at 0.
	/// </summary>
	public enum COMMAND {
		CANCEL	= -1,
		CLEAR	= -2,
		OK		= -3,
		ITEM	= 0
	}
	private enum PARTS {
		LIST,
		SELECT_ITEM,
		HEADER,
		BTN_CLEAR,
		BTN_OK,
	}
	/// <summary>
	/// Create adds the check sprite as the last child, so GetChild(1) finds it only if the prefab
	/// element has exactly one child of its own.
	/// </summary>
	private enum ITEM_CHILD {
		CHECK			= 1,
	}
	public new class Description {
		public List<ulong>		item;
		public CUIDescriptionPosSize scr = new CUIDescriptionPosSize( 0.0f, 0.0f, 600, 500 );
		public List<ulong> selectedItem = new List<ulong>();
		public int numSelected = 1;
		public bool isInfo = false;
		public Description( List<ulong> _item ) {
			item = _item;
		}
		public Description Position( float x, float y ) {
			scr.pos.v.Set( x, y );
			return this;
		}
		public Description Size( float w, float h ) {
			scr.size.v.Set( w, h );
			return this;
		}
		public Description SelectedItem(List<ulong> selected) {
			selectedItem = selected;
			return this;
		}
		public Description NumSelected(int num) {
			numSelected = num;
			return this;
		}
		public Description IsInfo() {
			isInfo = true;
			return this;
		}
	}
	
	private List<ulong> itemIdList;
	/// <summary>
	/// Holds the element objects in the same order as itemIdList, so one position maps an ID to its
	/// object.
	/// </summary>
	private List<GameObject> itemObjectListOriginal = new List<GameObject>();
	private int numSelected = 1;
	private List<ulong> selectedItem = new List<ulong>();
	
	private bool isInfo = false; 
	
	override public void OnClick( int userId ) {
		if (userId >= 0) {
			if (!isInfo) {
				ChangeCheckItem(userId);
				UpdateButtons();
				UpdateRest();
			}
			// Details update even in info mode, where touching only browses.
			UpdateDetailes(userId);
		} else if( userId == (int)COMMAND.CLEAR ) {
			ClearCheckItem();
			UpdateButtons();
			UpdateRest();
		}
	}

	protected GameObject selectItem;
	protected UILabel rest;
	protected UILabel itemName;
	protected UILabel itemIconName;
	protected UILabel effect;
	protected UILabel special;
	protected UITexture itemIcon;

	override public void InitSub() {
		base.InitSub();
		
		selectItem = uiPartsList[(int)PARTS.SELECT_ITEM];
		rest = selectItem.transform.FindChild("Rest/Rest").gameObject.GetComponent<UILabel>();
		Transform dParent = selectItem.transform.FindChild("Detailes");
		itemName = dParent.FindChild("ItemName").GetComponent<UILabel>();
		itemIconName = dParent.FindChild("Item/Name").GetComponent<UILabel>();
		effect = dParent.FindChild("Effect").GetComponent<UILabel>();
		special = dParent.FindChild("Special").GetComponent<UILabel>();
		itemIcon = dParent.FindChild("Item/BG").GetComponent<UITexture>();
		GameObject bParent = selectItem.transform.FindChild("BottomBase").gameObject;
		var btn = uiPartsList[(int)PARTS.BTN_CLEAR].GetComponent<CUIButtonController>();
		btn.SetParent( bParent );
		btn.SetSize( 350, 80 );
		btn.SetPosition( -240, 0 );
		btn.SetPartsUserId( CUIManager.UI_PARTS_ID.SELECT_ITEM, (int)COMMAND.CLEAR );
		btn.AddDepth( 1 );
		var label = btn.GetLabel();
		label.fontSize = 52;
		label.text = "選択をクリア";
		label.effectStyle = UILabel.Effect.Shadow;
		label.effectDistance = new Vector2(3, 3);
		label.effectColor = Color.black;
		btn = uiPartsList[(int)PARTS.BTN_OK].GetComponent<CUIButtonController>();
		btn.SetParent( bParent );
		btn.SetSize( 350, 80 );
		btn.SetPosition( 240, 0 );
		btn.SetPartsUserId( CUIManager.UI_PARTS_ID.SELECT_ITEM, (int)COMMAND.OK );
		btn.AddDepth( 1 );
		label = btn.GetLabel();
		label.fontSize = 52;
		label.text = "ＯＫ";
		label.effectStyle = UILabel.Effect.Shadow;
		label.effectDistance = new Vector2(3, 3);
		label.effectColor = Color.black;
	}
	override public void ExecuteAnimIn() {
		base.ExecuteAnimIn();
		SetAnimationSlideRight( true, new GameObject[]{ selectItem } );
	}
	override public void ExecuteAnimOut() {
		base.ExecuteAnimOut();
		var mainHeader = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		mainHeader.ExecuteAnimOut();
		SetAnimationSlideRight( false, new GameObject[]{ selectItem } );
	}

	public void Create( Description description ){
		this.itemIdList = description.item;
		numSelected = description.numSelected;
		selectedItem = description.selectedItem;
		// If more items arrive preselected than the limit allows, it asserts and then trims the
		// extras from the end; for example, 3 preselected with a limit of 2 keeps the first 2.
		if (selectedItem.Count > numSelected) {
			Global.Assert(false);
			selectedItem.RemoveRange(numSelected, selectedItem.Count - numSelected);
		}
		isInfo = description.isInfo;

		var atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/Common/atlasCommon" );
		var list = new List<GameObject>();
		var originalGO = UnityEngine.Resources.Load( "UI/Common/ItemListItem" ) as GameObject;
		// Each element's user ID is its index i, which OnClick and the check helpers use to index
		// both itemIdList and itemObjectListOriginal.
		for( int i = 0, length = itemIdList.Count; i != length; ++i ) {
			GameObject go = Instantiate( originalGO ) as GameObject;
			CUIUtl.ChangeLayerAllChildren(go, "UINormal");
			CContainerData containerData = CGameData.GetContainerData(itemIdList[i]);
			Global.Assert( containerData != null );
			if( !CGameData.IsItemIDValid( containerData.GetItemID() ) ) {
				Debug.Log( "containerID "+containerData.GetContainerID()+" : itemID "+containerData.GetItemID() );
				Global.Assert(false);
			}
			CFixedItemData fixedItemData = GetItemData( containerData.GetItemID() );
			UITexture icon = go.transform.FindChild("StlItem").GetComponent<UITexture>();
			CSingleton<CUIItemStlManager>.Instance.SetupTexture( icon, fixedItemData.stillID );
			CUIButtonClickAnimation clickAnimation = go.GetComponent<CUIButtonClickAnimation>();
			clickAnimation.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;
			clickAnimation.SetPartsUserId( CUIManager.UI_PARTS_ID.SELECT_ITEM, i );
			itemObjectListOriginal.Add(go);
			GameObject check = new GameObject( "Check" );
			check.transform.parent = go.transform;
			// The check sprite sits 55 units up and right of the element centre, is 50x50 at depth
			// 3, and stays hidden until the item is selected.
			check.transform.localPosition = new Vector3( 55, 55, 0 );
			check.transform.localScale = Vector3.one;
			CUIUtl.ChangeLayerAllChildren(check, "UINormal");
			UISprite sprite = check.AddComponent<UISprite>();
			sprite.atlas = atlas;
			sprite.spriteName = "90_icon_check";
			sprite.width = 50;
			sprite.height = 50;
			sprite.depth = 3;
			check.SetActive(false);
			list.Add( go );
		}
		float listY = isInfo ? -380 : -380;
		float listH = isInfo ? 380 : 380;
		var listDescription = new CUIListRootV_Panel.Description( list )
			.Position( 0, listY )
			.Size( 1000, listH )
			.ItemPadding( 16, 10 )
			.MaxPerLine( 5 );
		// Calls the base class's Create with the element list; this is a different overload,
		// chosen by its parameter type.
		Create( listDescription );
		var header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
		if (isInfo) {
			var headerDescription = new CUIMainHeader.Description( "アイテム確認" );
			header.Create( headerDescription );
			UpdateButtons();
			selectItem.transform.FindChild("Rest").gameObject.SetActive( false );
		} else {
			var headerDescription = new CUIMainHeader.Description( "アイテム選択" )
				.AddReturn( CUIManager.UI_PARTS_ID.SELECT_ITEM, (int)COMMAND.CANCEL );
			header.Create( headerDescription );
			// Restores checks for the preselected IDs. Each ID must be in itemIdList, because
			// IndexOf returns -1 otherwise and the list index then throws.
			SetCheckItem();
			UpdateButtons();
			UpdateRest();
		}
		// Details start on the first element, so the ID list must not be empty.
		UpdateDetailes(0);
		SelfClassSetupAnimationIn(typeof(CUISelectItem));
		return;
	}
	
	public List<ulong> GetSelectedItemList() {
		return selectedItem;
	}

	private CFixedItemData GetItemData( int index ) {
		return CGameData.GetFixedItemData(index);
	}

	void SetCheckItem() {
		foreach(var id in selectedItem) {
			int original = itemIdList.IndexOf(id);
			var original_go = itemObjectListOriginal[original];
			original_go.transform.GetChild((int)ITEM_CHILD.CHECK).gameObject.SetActive( true );
		}
	}
	void ClearCheckItem() {
		// The check marks are hidden before the list is cleared. This also empties the caller's
		// list, since it is the same object.
		foreach(var id in selectedItem) {
			int original = itemIdList.IndexOf(id);
			var original_go = itemObjectListOriginal[original];
			original_go.transform.GetChild((int)ITEM_CHILD.CHECK).gameObject.SetActive( false );
		}
		selectedItem.Clear();
	}
	/// <summary>
	/// An unselected item is added only while the count is below the limit, so with numSelected 1 a
	/// second pick is ignored until the first is removed. A selected item is removed.
	/// </summary>
	void ChangeCheckItem( int originalId ) {
		ulong id = itemIdList[originalId];
		int index = selectedItem.IndexOf( id );
		var go = itemObjectListOriginal[originalId];
		if( index == -1 ) {
			if( selectedItem.Count < numSelected ) {
				selectedItem.Add( id );
				go.transform.GetChild((int)ITEM_CHILD.CHECK).gameObject.SetActive( true );
			}
		} else {
			selectedItem.RemoveAt( index );
			go.transform.GetChild((int)ITEM_CHILD.CHECK).gameObject.SetActive( false );
		}
	}
	void UpdateButtons() {
		// Buttons are coloured white when anything is selected or in info mode, and grey
		// otherwise; only colours change here.
		bool isActive = isInfo || selectedItem.Count > 0;
		var color = isActive ? Color.white : Color.gray;
		var btn = uiPartsList[(int)PARTS.BTN_CLEAR].GetComponent<CUIButtonController>();
		// The clear button is hidden in info mode, since nothing can be selected there.
		if( isInfo ) {
			btn.SetActive(false);
		} else {
			btn.SetSpriteColor( color );
			btn.GetLabel().color = color;
		}
		btn = uiPartsList[(int)PARTS.BTN_OK].GetComponent<CUIButtonController>();
		btn.SetSpriteColor( color );
		btn.GetLabel().color = color;
	}
	void UpdateRest() {
		// For example, a limit of 3 with 1 selected shows あと2個.
		rest.text = string.Format( "あと{0}個", numSelected - selectedItem.Count );
	}
	void UpdateDetailes(int originalId) {
		ulong id = itemIdList[originalId];
		CContainerData containerData = CGameData.GetContainerData( id );
		Global.Assert( containerData != null );
		var item = GetItemData(containerData.GetItemID());
		itemName.text = item.name;
		itemIconName.text = string.Empty;
		effect.text = item.explanation;
		CSingleton<CUIItemStlManager>.Instance.SetupTexture( itemIcon, CUIItemStlManager.TYPE.ITEM_256x256, item.stillID );
		string text = string.Empty;
		// Names of valid properties among the five slots are joined, each followed by a newline,
		// and なし is shown when none are valid.
		for( int i = 0; i < 5; ++i ) {
			int propertyID = containerData.GetProperty( i );
			if( !CGameData.IsPropertyIDValid( propertyID ) ) {
				continue;
			}
			var property = CGameData.GetFixedPropertyData( propertyID );
			text += property.name + "\n";
		}
		special.text = text == string.Empty ? "なし" : text;
	}
}
