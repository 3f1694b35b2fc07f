/*
 * Builds the scrolling list for the item gallery in one of two layouts: a top page with one button
 * column per item category, or a grid of item cells. One of the Constructor overloads stores the
 * data source and returns this, then Create picks the layout by whether itemList is null. Create
 * builds the GameObjects, adds them, and lays them out through the base Create(desc); some setup
 * has to come after that call, once the items have a parent. Cells and columns get their click
 * handling from ButtonSetting and SetButtonSize. CGalleryItemList maps each category state to its
 * sprite size and sprite-name part.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CMExtensions;
using CMExtension.TransformExtension;
using Regulation.ItemGallery;

public class CUIItemGalleryList : CUIListRootV_Panel {
	private class define {
		public class GalleryTop {
			/// <summary>
			/// ON and OFF are added as a digit to sprite names: 0 for an open category and 3 for a
			/// closed one.
			/// </summary>
			public const int ON = 0;
			public const int OFF = 3;
			public const int ROW = 1;
			/// <summary>
			/// CreateGalleryTopList counts from 1 up to but not including this value, so 7 gives
			/// six columns for states 1 to 6.
			/// </summary>
			public const int COLUMN = 7;

			public const float CLICK_POSITION_X = -145f;
			public const float CLICK_POSITION_Y = 120f;

			public const float LIST_POSITION_X = -5f;
			public const float LIST_POSITION_Y = -46f;
			public const float LIST_WIDTH = 1055f;
			public const float LIST_HEIGHT = 1180f;

			public const float COLUMN_WIDTH = 760f;
			public const float COLUMN_HEIGHT = 220f;
			public const float COLUMN_SPACING_WIDTH = 0f;
			public const float COLUMN_SPACING_HEIGHT = 10f;

			public const string SPRITE_COLUMN_BACK_NAME = "15_btn_gacha_point_";
			public const string SPRITE_COMMON_NAME = "13_btn_gallery_font_";
		}

		public class ItemGallery {
			public const int ADJUSTMENT_DEPTH = 3;
			/// <summary>
			/// Gallery numbers are right-aligned: the "NO" sprite moves right by CHAR_NUMBER_WIDTH
			/// for each digit short of this count.
			/// </summary>
			public const int MAX_DIGITS = 3;
			public const int ROW = 5;
			public const int COLUMN = 5;

			public const float LIST_POSITION_X = 0f;
			public const float LIST_POSITION_Y = -80f;
			public const float LIST_WIDTH = 860f;
			public const float LIST_HEIGHT = 1074f;
			public const float SCROLL_BAR_DISTANCE = 36f;

			public const float ONE_CELL_SIZE = 164f;
			public const float CELL_SPACING_WIDTH = 5f;
			public const float CELL_SPACING_HEIGHT = 4f;

			public const float CHAR_NUMBER_WIDTH = 26f;
			public const string SPRITE_NUMBER_NAME = "90_font_lv_num";
		}
	}

	// リストデータ
	private List<CMMItemGalleryScene.CItemGalleryData>	oneItemList;
	/// <summary>
	/// Read only by the top page: FindCount(state) gives the number obtained in a category and
	/// Count(state) gives its total.
	/// </summary>
	private CMMItemGalleryScene.GalleryHash				hashList;

	// ページ送り
	private static System.Action<GameObject>			ls;

	public CUIItemGalleryList()
	{
	}

	/// <summary>
	/// The grid path reads oneItemList and the top path reads hashList, so the overload that
	/// matches the layout must be called before Create.
	/// </summary>
	public CUIItemGalleryList Constructor(List<CMMItemGalleryScene.CItemGalleryData> list)
	{
		oneItemList = list;
		
		return this;
	}

	public CUIItemGalleryList Constructor(CMMItemGalleryScene.GalleryHash hash)
	{
		hashList = hash;

		return this;
	}

	public override void OnClick(int userId) {
	}

	public override void InitSub() {
		base.InitSub();
	}

	public override void ExecuteAnimIn() {
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut() {
		base.ExecuteAnimOut();
	}

	// 生成
	public void Create()
	{
		CUIListRootV_Panel.Description desc = null;

		// itemList == nullならばtrueなのでギャラリーTOPことGalleryTopリストを作る
		if(itemList == null) {
			List<GameObject> columnList = CreateGalleryTopList();

			desc = new Description(columnList)
						.Position(define.GalleryTop.LIST_POSITION_X, define.GalleryTop.LIST_POSITION_Y)
						.Size(define.GalleryTop.LIST_WIDTH, define.GalleryTop.LIST_HEIGHT)
						.ItemPadding(define.GalleryTop.COLUMN_SPACING_WIDTH, define.GalleryTop.COLUMN_SPACING_HEIGHT)
						.MaxPerLine(define.GalleryTop.ROW);

			// Columns are added before Create(desc) lays them out; the loop below needs them
			// placed under their parent.
			columnList.ForEach((column) => {
				AddItem(column);
			});

			// 表示
			Create(desc);

			columnList.ForEach((column) => {
				UIDragPanelContents panel = column.GetComponent<UIDragPanelContents>();

				// Each column's drag contents are tied to the draggable panel on its parent, which
				// exists only after Create(desc) has placed the column.
				panel.draggablePanel = column.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
				
				// 制覇prefabの親の親
				column.transform.FindChild("Complete").parent = column.transform.parent; // 親を付け替えることで、removeしたときに消えないようにして表示し続けるように
			});

			// ウィンドウのコリジョンを下げる()
			GameObject obj = columnList[0].transform.parent.parent.FindChild("Window/Outline").gameObject;
			BoxCollider boxColl = obj.GetComponent<BoxCollider>();
			boxColl.center = new Vector3(0, 480f, 0);

			// アニメーション登録
			SelfClassSetupAnimationIn(typeof(CUIItemGalleryList));
		}
		else  {
			// ひとつリストを作る
			List<GameObject> columnList = CreateGalleryList();
			
			// Unlike the top page, the grid gets a scroll bar margin and a widget depth
			// adjustment.
			desc = new Description(columnList)
						.Position(define.ItemGallery.LIST_POSITION_X, define.ItemGallery.LIST_POSITION_Y)
						.Size(define.ItemGallery.LIST_WIDTH, define.ItemGallery.LIST_HEIGHT)
						.ItemPadding(define.ItemGallery.CELL_SPACING_WIDTH, define.ItemGallery.CELL_SPACING_HEIGHT)
						.MaxPerLine(define.ItemGallery.ROW)
						.ScrollBarXMargin(define.ItemGallery.SCROLL_BAR_DISTANCE)
						.AdjustDepthWidget(define.ItemGallery.ADJUSTMENT_DEPTH);

			columnList.ForEach((column) => {
				AddItem(column);
			});

			Create(desc);

		}
	}

	public void InitPosition() {
	}

	public void ChangeActive() {
	}

	private List<GameObject> CreateGalleryList()
	{
		List<GameObject> columns = new List<GameObject>();

		oneItemList.ForEach((item) => {		
			columns.Add(CreateOneCell(item));
		});

		return columns;
	}
	
	private GameObject CreateOneCell(CMMItemGalleryScene.CItemGalleryData itemData)
	{
		GameObject prefab = CPrefabManager.Instance.GetPrefab("UI/MainMenu/Gallery/ItemCell") as GameObject;
		GameObject cell   = CInstanceManager.Instance.Instantiate(prefab) as GameObject;
		
		int galleryID = itemData.galleryID;
		int galleryDigit = 1;
		// Counts digits by dividing by 10 while the value is above 9: for 123, i goes 123, 12, 1,
		// giving 3 digits.
		for( int i = galleryID; i > 9; i /= 10 ) {
			galleryDigit++;
		}
		// colorType holds the ones digit, so 123 gives 3, and picks the SprOne sprite.
		int colorType = galleryID % 10;

		// galleryIDに対するもの
		GameObject itemText = cell.transform.FindChild("Item/TxtItem").gameObject;
		GameObject numOne   = cell.transform.FindChild("NO/SprOne").gameObject;
		GameObject numTen   = cell.transform.FindChild("NO/SprTen").gameObject;
		GameObject numHund  = cell.transform.FindChild("NO/SprHundred").gameObject;
		GameObject numNO    = cell.transform.FindChild("NO/SprNO").gameObject;

		GameObject numHide  = cell.transform.FindChild("SprHide").gameObject;

		// テクスチャ変更
		CSingleton<CUIItemStlManager>.Instance.SetupTexture((itemText.GetComponent<UITexture>() as UITexture), itemData.stillID);
		
		// もしゲットしているならクリックをセット
		if(itemData.IsGet) {
			// Only obtained items become clickable; the item's ID is passed as userId for the
			// click callback.
			ButtonSetting(cell, CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST, itemData.ID, true, BUTTON_CLICK_ANIMATION.NONE);		// クリック登録処理
			SetButtonSize(cell, define.ItemGallery.ONE_CELL_SIZE, define.ItemGallery.ONE_CELL_SIZE);
		}

		numOne.GetComponent<UISprite>().spriteName = CUIItemGalleryList.define.ItemGallery.SPRITE_NUMBER_NAME + colorType.ToString("0");

		// 10, 100の位を調整する
		if(galleryDigit > 1) {
			// Tens digit: 123 % 100 / 10 gives 2.
			int numberTen = Mathf.FloorToInt( galleryID % 100 / 10 );
			numTen.GetComponent<UISprite>().spriteName = CUIItemGalleryList.define.ItemGallery.SPRITE_NUMBER_NAME + numberTen.ToString("0");
		}
		else {
			// Unused digit sprites are destroyed, so a one-digit ID keeps only SprOne.
			GameObject.Destroy(numTen);
		}

		if(galleryDigit > 2) {
			// Hundreds digit: 123 / 100 gives 1.
			int numberHund = Mathf.FloorToInt( galleryID / 100 );
			numHund.GetComponent<UISprite>().spriteName = CUIItemGalleryList.define.ItemGallery.SPRITE_NUMBER_NAME + numberHund.ToString("0");
		}
		else {
			GameObject.Destroy(numHund);
		}

		// no
		numNO.transform.SetLocalPosX(numNO.transform.localPosition.x + define.ItemGallery.CHAR_NUMBER_WIDTH * (CUIItemGalleryList.define.ItemGallery.MAX_DIGITS - galleryDigit));

		// ゲットしているなら解放
		if(itemData.IsGet) {
			// Items not yet obtained keep the SprHide cover and get no click.
			GameObject.Destroy(numHide);
		}
		
		return cell;
	}

	private List<GameObject> CreateGalleryTopList()
	{
		List<GameObject> columns = new List<GameObject>();
		
		for (int i = 1; i < define.GalleryTop.COLUMN; i++) {
			columns.Add(CreateGalleryTopListColumn(i));
		}

		return columns;
	}

	private GameObject CreateGalleryTopListColumn(int state)
	{
		// Obtained count for this category; zero makes the column closed and unclickable.
		int itemNum = hashList.FindCount(state);

		GameObject prefab = CPrefabManager.Instance.GetPrefab("UI/MainMenu/Gallery/ItemGalleryColumn") as GameObject;
		GameObject column = CInstanceManager.Instance.Instantiate(prefab) as GameObject;

		column.layer = (int)Def.LAYER.UI_2D; // colliderくっつけるのにlayer変わってしまうからいおく

		/* メンバ */
		GameObject button     = column.transform.FindChild("Button").gameObject;
		GameObject columnBack = column.transform.FindChild("Button/SprGalleryColumnBase").gameObject;
		GameObject font       = column.transform.FindChild("Button/SprGalleryType").gameObject;
		GameObject allCount   = column.transform.FindChild("Complete/LblAllCount").gameObject;
		GameObject getsCount  = column.transform.FindChild("Complete/LblMyCount").gameObject;

		UISprite backSprite = columnBack.GetComponent<UISprite>() as UISprite;
		UISprite fontSprite = font.GetComponent<UISprite>() as UISprite;

		// サイズ
		Vector2 spriteSize = CSingleton<CUIItemGalleryList.CGalleryItemList>.Instance.GetSize(state);

		fontSprite.width  = (int)spriteSize.x;
		fontSprite.height = (int)spriteSize.y;
		
		// 開けるか否か
		int clickable = define.GalleryTop.ON;

		// Close
		if(itemNum == 0) {
			clickable = define.GalleryTop.OFF;
		}
		
		// fontとcolumnbackの差し替え
		fontSprite.spriteName = define.GalleryTop.SPRITE_COMMON_NAME + CSingleton<CUIItemGalleryList.CGalleryItemList>.Instance.GetName(state) + clickable.ToString("0");

		// open
		if(itemNum != 0) {
			ButtonSetting(column, CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_TOP, state, true, BUTTON_CLICK_ANIMATION.BIG_TO_NORMAL);
			// The collider is 760 by 220, with its center offset to x -285 and y 120.
			SetButtonSize(column, define.GalleryTop.COLUMN_WIDTH, define.GalleryTop.COLUMN_HEIGHT, -285f, define.GalleryTop.CLICK_POSITION_Y);
		}
		// close
		else {
			// A closed column also gets its background sprite swapped to the suffix 3 form.
			columnBack.GetComponent<UISprite>().spriteName = define.GalleryTop.SPRITE_COLUMN_BACK_NAME + clickable.ToString("0"); // backのclose
		}
		
		/* 制覇 */
		UILabel allLabel   = allCount.GetComponent<UILabel>() as UILabel;
		UILabel getsLabel  = getsCount.GetComponent<UILabel>() as UILabel;
		// The complete labels show the category total and the obtained count.
		allLabel.text  = hashList.Count(state).ToString();
		getsLabel.text =  itemNum.ToString();

		return column;
	}

	/// <summary>
	/// Adds any missing collider and click components, then sets up the click. With anime true, the
	/// click goes through the click animation, which holds cls; otherwise it goes straight to
	/// UIOnClick on cls.
	/// </summary>
	private void ButtonSetting(GameObject go, CUIManager.UI_PARTS_ID callbackID, int userID, bool anime = true, BUTTON_CLICK_ANIMATION animeType = default(BUTTON_CLICK_ANIMATION)) {
		BoxCollider	coll  = go.GetComponent<BoxCollider>() as BoxCollider;
		CUIOnClick cls    = go.GetComponent<CUIOnClick>() as CUIOnClick;
		CUIOnClickMonoBehaviour clsMono = go.GetComponent<CUIOnClickMonoBehaviour>() as CUIOnClickMonoBehaviour;
		CUIButtonClickAnimation clickAnimation = go.GetComponent<CUIButtonClickAnimation>() as CUIButtonClickAnimation;
		
		if(coll == null) {
			coll = go.AddComponent<BoxCollider>() as BoxCollider;
		}
		if(cls == null) {
			cls = go.AddComponent<CUIOnClick>() as CUIOnClick;
		}
		if(clsMono == null) {
			clsMono = go.AddComponent<CUIOnClickMonoBehaviour>() as CUIOnClickMonoBehaviour;
		}
		// アニメーションをセット
		if(anime && clickAnimation == null) {
			clickAnimation = go.AddComponent<CUIButtonClickAnimation>() as CUIButtonClickAnimation;
		}
		// With anime false, an existing click animation is left as it is and not wired in.
		if(anime) {
			clickAnimation.onClick = cls;
			clickAnimation.clickAnim = animeType;
		}

		go.layer = (int)Def.LAYER.UI_2D;
		
		// The collider is a trigger, so it only takes UI hits.
		coll.isTrigger = true;
		
		// コールバック設定
		if(anime) {
			clsMono.onClick.Add(new EventDelegate(clickAnimation, "OnClickAnimation"));
		}
		else {
			clsMono.onClick.Add(new EventDelegate(cls, "UIOnClick"));
		}
		
		// These are the values the click handler receives: which UI part was clicked, plus the
		// state or item ID.
		cls.uiPartsId = callbackID;
		cls.userId = userID;
		cls.gameObject.SetActive(true); // 一応
	}
	
	/// <summary>
	/// Adds a collider if there is none, then sets its size with depth 1 and its center from x and
	/// y (both 0 by default).
	/// </summary>
	private void SetButtonSize(GameObject go, float width, float height, float x = 0, float y = 0) {
		BoxCollider	coll = go.GetComponent<BoxCollider>() as BoxCollider;
		
		if(coll == null) {
			coll = go.AddComponent<BoxCollider>() as BoxCollider;
		}
		
		coll.size = new Vector3(width, height, 1f);
		coll.center = new Vector3(x, y, 0);
	}

	// 制覇prefabをSet
	public void SetCompletePrefab(GameObject itemGalleryListBG, int gets, int all) {
		UILabel getsLabel = itemGalleryListBG.transform.FindChild("Complete/LblMyCount").gameObject.GetComponent<UILabel>() as UILabel;
		UILabel allLabel  = itemGalleryListBG.transform.FindChild("Complete/LblAllCount").gameObject.GetComponent<UILabel>() as UILabel;
	
		getsLabel.text =  gets.ToString();
		allLabel.text  = all.ToString();
	}
	
	// ItemGalleryColumnをどの程度描くか
	private class CGalleryItemList : CSingleton<CGalleryItemList> {
		public CGalleryItemList() {
		}

		public Vector2 GetSize(int type) {
			return GetSize((CMMItemGalleryScene.STATE)type);
		}

		// サイズ　ギャラリーTOP
		public Vector2 GetSize(CMMItemGalleryScene.STATE type) {
			switch(type) {
			case CMMItemGalleryScene.STATE.MATERIAL:
			case CMMItemGalleryScene.STATE.WEAPON:
			case CMMItemGalleryScene.STATE.PROTECTOR:
			case CMMItemGalleryScene.STATE.ACCESSORY:
				// MATERIAL, WEAPON, PROTECTOR and ACCESSORY share one width; SUPPLY and PARTNER
				// are wider.
				return new Vector2(249, 90);

			case CMMItemGalleryScene.STATE.SUPPLY:
				return new Vector2(465, 90);

			case CMMItemGalleryScene.STATE.PARTNER:
				return new Vector2(370, 90);
			}
			return new Vector2(0, 0);
		}

		public string GetName(int type) {
			return GetName((CMMItemGalleryScene.STATE)type);
		}

		// 名前取得
		public string GetName(CMMItemGalleryScene.STATE type) {
			switch(type) {
			case CMMItemGalleryScene.STATE.MATERIAL:
				return "sozai_";

			case CMMItemGalleryScene.STATE.WEAPON:
				return "buki_";

			case CMMItemGalleryScene.STATE.PROTECTOR:
				return "bougu_";

			case CMMItemGalleryScene.STATE.ACCESSORY:
				return "soushoku_";

			case CMMItemGalleryScene.STATE.SUPPLY:
				return "shiyouitem_";

			case CMMItemGalleryScene.STATE.PARTNER:
				return "partner_";
			}
			// A state with no case gives null, which string concatenation in the caller adds as
			// nothing.
			return null;
		}
	}
}
