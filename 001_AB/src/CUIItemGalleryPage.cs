/*
 * Shows the item gallery as a paged 5×5 grid built on a paging list base class. Create copies the
 * first page's entries, builds 25 cell objects once, and gives the base class one cell-less dummy
 * element per item. On a page change, ChangePage refills pageItemDatas from itemList. Reposition
 * then updates a cell for each entry and hides the rest, so the same 25 cells serve every page.
 * CItemGalleryCellManager wraps one cell prefab: it finds the child objects, adds any missing
 * click components, and redraws the still, the effects, the three-digit number and the click user
 * ID from an item's data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// アイテム図鑑一覧表示用CUI
public class CUIItemGalleryPage : CUIListRoot_Page<CItemGalleryPageElement>
{
	/*
	 * アイテムギャラリーの定義値
	 */
	private class define
	{
		public class ItemGallery
		{
			/// <summary>
			/// MAX_DIGITS is the digit count each cell's number layout starts with.
			/// CHAR_NUMBER_WIDTH is how far ChangeGalleryNO moves the number's label per digit of
			/// difference.
			/// </summary>
			public const Int32 MAX_DIGITS = 3; // ギャラリー番号の最大桁数
			public const float CHAR_NUMBER_WIDTH = 26.0f; // フォントの幅
		}
	}

	/*
	 * 一覧の統括値
	 */
	private class value : CSingleton<value>
	{
		/// <summary>
		/// Each layout value is built new on every access. POSITION offsets the whole grid from the
		/// list center.
		/// </summary>
		public Vector2 POSITION { get { return new Vector2(0.0f, -60.0f); } } // 一覧の位置
		public Vector2 SIZE { get { return new Vector2(860.0f, 1074.0f); } } // 一覧の大きさ

		public Vector2 CELL_SIZE { get { return new Vector2(164.0f, 164.0f); } } // 一覧の各セルの大きさ
		public Vector2 CELL_SPACING { get { return new Vector2(10.0f, 8.0f); } } // 一覧の各セルの間隔
		/// <summary>
		/// Half the spacing, which gives (5, 4).
		/// </summary>
		public Vector2 CELL_PADDING { get { return new Vector2(CELL_SPACING.x * 0.5f, CELL_SPACING.y * 0.5f); } } // 一覧の各セルのパディング
		/// <summary>
		/// 5 columns by 5 rows, so 25 cells per page.
		/// </summary>
		public SVectorI2 CELL_NUM { get { return new SVectorI2(5, 5); } } // 一覧の各セルの数

		/// <summary>
		/// Appends the digit to a fixed sprite prefix; callers pass one digit from 0 to 9.
		/// </summary>
		public string NUMBER_SPRITE(Int32 num) { return "90_font_lv_num" + num.ToString("0"); }
	}

	// 一覧の各セルのコマンド一覧
	public enum COMMAND : Int32
	{
		PAGE	= -3000,	// ページ送り
		TOP		= -3001,	// 先頭ページへ
		LAST	= -3002,	// 最終ページへ
		LEFT	= -3003,	// 前ページへ
		RIGHT	= -3004,	// 次ページへ。

		RETURN_SELPAGE_DIALOG = -1001,	// ページング選択ダイアログセル用のコマンド値。
		OK_SELPAGE_DIALOG = -1002		// ページング選択ダイアログセル用のコマンド値。
	}

	/*
	 * アイテムギャラリーの一覧のセル制御
	 */
	public class CItemGalleryCellManager
	{
		// 一覧のセルの定義
		private GameObject cell;		// 本体
		private GameObject item;		// アイテムスチル
		private GameObject one;			// スプライト：ギャラリー番号.1の位
		private GameObject ten;			// スプライト：ギャラリー番号.10の位
		private GameObject hundred;		// スプライト：ギャラリー番号.100の位
		/// <summary>
		/// ChangeGalleryNO moves this sideways whenever the number of visible digits changes.
		/// </summary>
		private GameObject no;			// スプライト：N.O.オブジェクト（主に座標で使う）
		private GameObject hide;		// スプライト：隠す用オブジェクト
		private GameObject effect;		// スプライト：エフェクト（設定によって出たり出なかったりする）
		private GameObject frameEffect;	// スプライト：フレームエフェクト（設定によって出たり出なかったりする）
		private GameObject effectBack;	// 背景エフェクト（設定によって出たり出なかったりする）

		// コンポーネント系
		private BoxCollider boxCollider;		// ボックスコライダー（タッチ判定用）
		/// <summary>
		/// Its uiPartsId and userId, set in ChangeUserID, are what a tap on the cell reports.
		/// </summary>
		private CUIOnClick cuiOnClick;			// CUIOnClick（アイテム詳細に飛ぶ用）
		private CUIOnClickMonoBehaviour cuiOnClickMonoBehaviour;	// CUIOnClickMonoBehaviour（いじるなここに飛ばす用）
		private CUIButtonClickAnimation cuiButtonClickAnimation;	// CUIButtonClickAnimation（エフェクト飛ばす用）

		// アイテムデータ
		private CMMItemGalleryScene.CItemGalleryData data = null;

		// 桁数
		private Int32 digits = 0;

		// コンストラクタ
		public CItemGalleryCellManager( GameObject cell )
		{
			// 本体
			this.cell = cell;

			// アイテムスチル
			this.item = cell.transform.FindChild("Item/TxtItem").gameObject;

			// エフェクト
			this.frameEffect = cell.transform.FindChild("Item/SprFrameEffect").gameObject;
			this.effectBack = cell.transform.FindChild("Item/TxtEffectBack").gameObject;
			this.effect = cell.transform.FindChild("Item/SprEffect").gameObject;

			// NOなど
			this.one = cell.transform.FindChild("NO/SprOne").gameObject;
			this.ten = cell.transform.FindChild("NO/SprTen").gameObject;
			this.hundred = cell.transform.FindChild("NO/SprHundred").gameObject;
			this.no = cell.transform.FindChild("NO/SprNO").gameObject;

			// 非表示用
			this.hide = cell.transform.FindChild("SprHide").gameObject;

			// コンポーネント系
			this.boxCollider = cell.GetComponent("BoxCollider") as BoxCollider;
			// Components are looked up by type name, and any missing one is added below so every
			// cell has the full click chain.
			this.cuiOnClick = cell.GetComponent("CUIOnClick") as CUIOnClick;
			this.cuiOnClickMonoBehaviour = cell.GetComponent("CUIOnClickMonoBehaviour") as CUIOnClickMonoBehaviour;
			this.cuiButtonClickAnimation = cell.GetComponent("CUIButtonClickAnimation") as CUIButtonClickAnimation;

			// コンポーネントが無いのならくっつける
			if( this.boxCollider == null ) { this.boxCollider = cell.AddComponent("BoxCollider") as BoxCollider; }
			if( this.cuiOnClick == null ) { this.cuiOnClick = cell.AddComponent("CUIOnClick") as CUIOnClick; }
			if( this.cuiOnClickMonoBehaviour == null ) { this.cuiOnClickMonoBehaviour = cell.AddComponent("CUIOnClickMonoBehaviour") as CUIOnClickMonoBehaviour; }
			if( this.cuiButtonClickAnimation == null ) { this.cuiButtonClickAnimation = cell.AddComponent("CUIButtonClickAnimation") as CUIButtonClickAnimation; }
			
			// 当たり判定の大きさ
			this.boxCollider.size = new Vector3(
				value.Instance.CELL_SIZE.x,
				value.Instance.CELL_SIZE.y,
				1.0f
			);

			// 桁数
			this.digits = define.ItemGallery.MAX_DIGITS;
		}

		public GameObject gameObject { get { return this.cell; } } // ゲームオブジェクト

		public void SetActive( bool flag ) { this.cell.SetActive(flag); } // アクティブ切り替え

		public Transform transform { get { return this.cell.transform; } } // トランスフォーム

		public Vector2 position { // 位置
			// The setter changes only x and y and keeps the cell's current z.
			get { return new Vector2( this.cell.transform.localPosition.x, this.cell.transform.localPosition.y ); }
			set { this.cell.transform.localPosition = new Vector3( value.x, value.y, this.cell.transform.localPosition.z ); }
		}

		public Transform parent { // 親
			get { return this.cell.transform.parent; }
			set { this.cell.transform.parent = value; }
		}

		/// <summary>
		/// Called after reparenting, so the position setter starts from a local origin with unit
		/// scale.
		/// </summary>
		public void ResetParameter() {
			this.cell.transform.localPosition = Vector3.zero;
			this.cell.transform.localScale = Vector3.one;
		}
	
		/*
		 * アイテムのデータのセッター
		 */
		public void SetItemData( CMMItemGalleryScene.CItemGalleryData data )
		{
			// データのセット
			this.data = data;

			// 各パラメータ設定
			this.ChangeEffect( data.IsEffect, data.IsFrameEffect, data.EquipSpecialCategory );
			// An item that is not obtained gets the hide sprite and a disabled collider, so it
			// cannot be tapped, but ChangeUserID still gives it a user ID.
			this.ChangeStill( data.stillID, data.IsGet );
			this.ChangeGalleryNO( data.galleryID );
			this.ChangeUserID( data.ID );
		}

		/*
		 * エフェクトの表示切替
		 */
		private void ChangeEffect( Boolean effectFlag, Boolean frameEffectFlag, Int32 specialEquipCategory = 0 ) {
			// These flags come straight from the item data, and specialEquipCategory defaults to
			// 0.
			this.effect.SetActive(effectFlag);
			this.frameEffect.SetActive(frameEffectFlag);

			// 背景エフェクトの表示
			if (CGameData.isItemEffectBack(specialEquipCategory))
			{
				this.effectBack.SetActive(true);
				Texture2D effectBackTexture = CUIItemEffectBackStlLoader.GetTexture(specialEquipCategory);
				if (effectBackTexture != null)
				{
					this.effectBack.GetComponent<UITexture>().mainTexture = effectBackTexture;
				}
			} else {
				this.effectBack.SetActive(false);
			}
		}

		/*
		 * 画像の表示・非表示
		 */
		private void ChangeStill( Int32 stillID, Boolean isGet )
		{
			if( isGet ) {
				// フラグが立っているなら画像を表示する
				this.hide.SetActive(false);
				this.item.SetActive(true);
				this.boxCollider.enabled = true;
				// The still texture is loaded only for obtained items; hidden cells keep their old
				// texture, which is inactive.
				CSingleton<CUIItemStlManager>.Instance.SetupTexture( this.item.GetComponent("UITexture") as UITexture, stillID );
			} else {
				// フラグが立っていないなら非表示。
				this.hide.SetActive(true);
				this.item.SetActive(false);
				this.boxCollider.enabled = false;
			}
		}

		/*
		 * ギャラリー番号の表示切替
		 */
		private void ChangeGalleryNO( Int32 galleryNO )
		{
			// 桁数を求める
			Int32 realDigit = 1;
			// Counts digits by dividing by 10: 7 gives 1, 42 gives 2, 105 gives 3.
			Int32 wkGalleryNo = galleryNO;
			while(wkGalleryNo > 9) {
				realDigit++;
				wkGalleryNo /= 10;
			}

			// ギャラリー番号の各桁のスプライトをセット
			Int32 iten = galleryNO % 10; // 1の位の数値を出す
			(this.one.GetComponent("UISprite") as UISprite).spriteName = value.Instance.NUMBER_SPRITE(iten); // 値に合わせて変更

			// 10のスプライトを調整
			if (realDigit > 1) {
				// Tens digit: 142 % 100 is 42, and 42 / 10 is 4. For 105 the result is 0, so the
				// tens sprite shows 0.
				Int32 jyuu = Mathf.FloorToInt(galleryNO % ( 10 * 10 )) / 10; // 10の位の数値を出す
				this.ten.SetActive(true);
				(this.ten.GetComponent("UISprite") as UISprite).spriteName = value.Instance.NUMBER_SPRITE(jyuu); // 値に合わせて変更
			} else {
				this.ten.SetActive(false);
			}
			
			// 100のスプライトを調整
			if (realDigit > 2) {
				// Hundreds digit by integer division: 142 / 100 is 1.
				Int32 hyaku = Mathf.FloorToInt(galleryNO / ( 10 * 10 )); // 100の位の数値を出す
				this.hundred.SetActive(true);
				(this.hundred.GetComponent("UISprite") as UISprite).spriteName = value.Instance.NUMBER_SPRITE(hyaku); // 値に合わせて変更
			} else {
				this.hundred.SetActive(false);
			}

			// No.の位置調整
			this.no.transform.SetLocalPosX(( this.no.transform.localPosition.x ) + ( define.ItemGallery.CHAR_NUMBER_WIDTH * ( this.digits - realDigit ) ) );
			// digits records the count now shown, so the next call moves the label relative to
			// where it already is. Starting from 3, the number 7 moves it by (3-1)×26 = +52, and a
			// later 42 moves it by (1-2)×26 = -26.
			this.digits = realDigit;
		}

		/*
		 * ボタンの処理を調整
		 */
		private void ChangeUserID( Int32 userID ) {
			// Click chain: the collider's tap goes to cuiOnClickMonoBehaviour, which calls
			// OnClickAnimation, which fires cuiOnClick with MM_ITEM_GALLERY_LIST and this userID.
			// The list is cleared first so reusing a cell does not stack delegates.
			this.cuiButtonClickAnimation.onClick = this.cuiOnClick;
			this.cuiButtonClickAnimation.clickAnim = BUTTON_CLICK_ANIMATION.NONE; // これが無いとエフェクトがずれる。
			this.cell.layer = 8;		// なんとこれでタッチ判定がでるんだなぁ・・・
			this.boxCollider.isTrigger = true;
			this.cuiOnClickMonoBehaviour.onClick.Clear();
			this.cuiOnClickMonoBehaviour.onClick.Add( new EventDelegate( this.cuiButtonClickAnimation, "OnClickAnimation" ) );
			this.cuiOnClick.uiPartsId = CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST;
			this.cuiOnClick.userId = userID;
			this.cuiOnClick.gameObject.SetActive(true);
		}
	}
	
	// 現在表示しているアイテムの情報のリスト
	private List<CMMItemGalleryScene.CItemGalleryData> itemList = null;
	
	// 一覧のページのイベントリスト
	private List<CMMItemGalleryScene.CItemGalleryData> pageItemDatas = new List<CMMItemGalleryScene.CItemGalleryData>();

	// 一覧の各セル
	private List<CItemGalleryPageElement> cells = new List<CItemGalleryPageElement>();

	// スワイプの操作を受け付けるかどうか
	private bool stopSwip = false;

	// コンストラクタ
	public CUIItemGalleryPage Constructor( List<CMMItemGalleryScene.CItemGalleryData> list )
	{
		// Must be called before Create, which reads this list; it returns this so it can be
		// chained.
		this.itemList = list;
		return this;
	}
	
	// 一覧の作成
	public void Create()
	{
		this.pageItemDatas.Clear();
		
		// 最初のページの分のデータを取り出す
		for (int i = 0; i < value.Instance.CELL_NUM.x * value.Instance.CELL_NUM.y; ++i) {
			// With fewer than 25 items, pageItemDatas stays shorter than the grid.
			if (i < this.itemList.Count) {
				this.pageItemDatas.Add(this.itemList[i]);
			}
		}
		
		// Cells are filled from itemList rather than pageItemDatas. Grid positions past the end of
		// the list reuse itemList[0], so all 25 cells always exist.
		this.CreateItemGalleryPage();

		// ダミーリストを作る
		List<CItemGalleryPageElement> dummy = new List<CItemGalleryPageElement>();
		// One element per item with no cell attached, handed to the base class through the
		// Description.
		itemList.ForEach(itemData => dummy.Add(new CItemGalleryPageElement(itemData, null)));
		
		// 書式に設定する。
		CUIListRoot_Page<CItemGalleryPageElement>.Description d = new CUIListRoot_Page<CItemGalleryPageElement>.Description(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST, dummy)
			.Position( value.Instance.POSITION.x, value.Instance.POSITION.y )
			.Size( value.Instance.SIZE.x, value.Instance.SIZE.y )
			.ItemPadding(value.Instance.CELL_PADDING.x, value.Instance.CELL_PADDING.y)
			.ItemWH(value.Instance.CELL_NUM.x, value.Instance.CELL_NUM.y);

		// 一覧作成
		base.Create(d);
	}

	// 一覧の各セルを実際にギャラリーに反映させる。
	private void CreateItemGalleryPage()
	{
		// Cell centers are computed from the list size: with width 860 and cell step 174, column 0
		// sits at -430+82 = -348 and column 4 at 348. With height 1074, row step 172 and y offset
		// -60, row 0 sits at 537-82-60 = 395 and row 4 at -293.
		for (Int32 y = 0; y < value.Instance.CELL_NUM.y; ++y)
		{
			// 各行の作成
			for (Int32 x = 0; x < value.Instance.CELL_NUM.x; ++x)
			{
				// 各セルの作成
				CMMItemGalleryScene.CItemGalleryData itemGalleryData = this.itemList.Count > y * value.Instance.CELL_NUM.x + x ?
					this.itemList[( y * value.Instance.CELL_NUM.x ) + x] :
					this.itemList[0];

				//一覧の各セル生成
				CItemGalleryCellManager cell = this.CreateOneCell( itemGalleryData );
				cell.parent = uiParts.transform;
				cell.ResetParameter();
				uiPartsList.Add(cell.gameObject);

				// サブ画面での各アイテム表示パレットの配置位置
				cell.position = new Vector2(
					value.Instance.SIZE.x * -0.5f + ( ( value.Instance.CELL_SIZE.x + value.Instance.CELL_SPACING.x ) * x ) + ( value.Instance.CELL_SIZE.x * 0.5f ) + value.Instance.POSITION.x,
					value.Instance.SIZE.y * 0.5f - ( ( value.Instance.CELL_SIZE.y + value.Instance.CELL_SPACING.y ) * y ) - ( value.Instance.CELL_SIZE.y * 0.5f ) + value.Instance.POSITION.y
				);
				
				//タッチできるかってのを制御したいので、これで飛ばす。
				this.cells.Add(new CItemGalleryPageElement(itemGalleryData, cell));
			}
		}
	}

	//一覧の各セル生成
	private CItemGalleryCellManager CreateOneCell( CMMItemGalleryScene.CItemGalleryData itemData )
	{
		// The prefab is fetched and instantiated once per cell, so 25 times in total.
		GameObject prefab = ( CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Gallery/ItemCell") as GameObject );
		GameObject go = ( CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject );

		// 各一覧の挿入
		CItemGalleryCellManager itemGalleryCellManager = new CItemGalleryCellManager(go);
		itemGalleryCellManager.SetItemData(itemData);

		return itemGalleryCellManager;
	}

	// スワイプさせるタイミングでの更新
	protected override void Reposition()
	{
		// Each of the first pageNum cells is updated with its entry and activated, or hidden if
		// the current page has no entry for it.
		for (Int32 i = 0; i < this.pageNum; ++i) {
			if (i < this.pageItemDatas.Count) {
				// セルを有効にして、
				this.cells[i].SetActive(true);

				//	ページ表示
				this.cells[i].ResetData(this.pageItemDatas[i]);
			}
			else {
				// リストにイベントデータない場合
				this.cells[i].SetActive(false);
			}
		}
	}

	// ページを変更するときのイベント
	protected override void ChangePage()
	{
		this.pageItemDatas.Clear();
		
		// Page n covers itemList from pageNum×n up to but not including pageNum×(n+1). With
		// pageNum 25 and numPage 2 that is 50..74; the last page may have fewer entries.
		for (Int32 i = ( this.pageNum * this.numPage ); i < ( this.pageNum * ( this.numPage + 1 ) ); ++i) {
			if (i < this.itemList.Count) {
				this.pageItemDatas.Add(this.itemList[i]);
			}
		}
	}

	// アイテム情報の表示数＆全所持数
	public void SetCompletePrefab( GameObject itemGalleryListBG, Int32 gets, Int32 all )
	{
		// Labels are looked up by path under the given background object and take the two counts
		// as plain integers.
		UILabel getsLabel = ( itemGalleryListBG.transform.FindChild("Complete/LblMyCount").gameObject.GetComponent("UILabel") as UILabel );
		UILabel allLabel = ( itemGalleryListBG.transform.FindChild("Complete/LblAllCount").gameObject.GetComponent("UILabel") as UILabel );
		getsLabel.text = gets.ToString();
		allLabel.text = all.ToString();
	}

	// スワイプを止める
	public void StoppingSwip(){ if (stopSwip) { this.bSwipeStart = false; } }
	
	// スワイプ切替
	public void SwipSwitch( Boolean isOn ) { stopSwip = !isOn; }

	// 外部からそのページにスキップさせるための関数
	public void SkipPage( Int32 page )
	{
		// The order matters: set the page, refill the data, update the cells, then display the
		// page. Swiping is switched back on at the end. The page number is not range-checked here.
		this.numPage = page;
		this.ChangePage();
		this.Reposition();
		this.DispPage();
		this.SwipSwitch(true);
	}

	// ページを取る用
	public Int32 DisplayPage { get { return numPage; } }
	/// <summary>
	/// maxPage comes from the base class.
	/// </summary>
	public Int32 DisplayMaxPage { get { return maxPage; } }
}
