/*
 * Runs the item gallery menu: a top screen that picks a category, and six category list screens
 * that page through items and show one item's detail. Each STATE value has a builder, and Awake
 * registers them in enum order. Each builder sets the background and narration, creates the UI
 * parts and a header, and points the click callback at GalleryTopOnClick or GalleryOnClick. Item
 * data comes from one cached GalleryHash. The list screens share parts, the swipe delegates,
 * selectPage, itemID and itemDetail. A detail opens in two steps: a click starts loading the still
 * image, and Update builds the detail once the loader reports it is done.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CMMItemGalleryScene : CMainMenuSceneBase
{

	public const int PAGE_CELL_NUM_WIDTH = 5;
	public const int PAGE_CELL_NUM_HEIGHT = 5;
	/// <summary>
	/// Cells on one list page: 5 × 5 = 25.
	/// </summary>
	public const int PAGE_CELL_NUM = PAGE_CELL_NUM_WIDTH * PAGE_CELL_NUM_HEIGHT;


	/// <summary>
	/// Click id for the return button. The headers register it, and the Esc path in Update passes
	/// it too.
	/// </summary>
	private const int RETURN_BTN = -1;
	/// <summary>
	/// The name Unity gives an instance of the GalleryBack prefab. The list builders look for it in
	/// uiPartsList to show the owned count and the total count.
	/// </summary>
	private const string GALLERY_LIST_PREFAB = "GalleryBack(Clone)";

	/// <summary>
	/// Value of itemID while no detail is requested. It differs from RETURN_BTN, so the two never
	/// meet in GalleryOnClick.
	/// </summary>
	private const int INVALID_VALUE = -1000;

	/// <summary>
	/// Set by each list builder to forward calls to the current parts. They are null on the top
	/// screen and are cleared again when returning to it.
	/// </summary>
	private System.Action<bool> swipSwitch = null;
	private System.Action swipUpdate = null;

	//メイン画面のステートマシーン
	public enum STATE {
		ITEM_GALLERY = 0,
		MATERIAL,
		SUPPLY,
		WEAPON,
		PROTECTOR,
		ACCESSORY,
		PARTNER,

		/// <summary>
		/// Number of states. It equals the number of builders registered in Awake.
		/// </summary>
		NUM,

		/// <summary>
		/// An alias, so TOP and ITEM_GALLERY compare equal.
		/// </summary>
		TOP = ITEM_GALLERY,
	}

	/// <summary>
	/// A snapshot of one gallery item. Its index in the fixed item table is used as the item ID.
	/// The ownership flag is read once, in the constructor, so later changes show only in a newly
	/// built GalleryHash.
	/// </summary>
	public class CItemGalleryData
	{
		private int id;
		private bool isGet;
		private bool isEffect;
		private bool isFrameEffect;

		private CFixedItemData data;

		public CItemGalleryData(CFixedItemData Data, int Id) {
			id = Id;
			data = Data;
			isGet = CValiableDataMgr.ITEM.GetFlag(id);
			isEffect = Data.extraFlag;
			isFrameEffect = (CGameData.IsDerivedItem(id));
		}

		public int ID {
			get { return id; }
		}

		public bool IsGet {
			get { return isGet; }
		}

		public int stillID {
			get { return data.stillID; }
		}

		public int galleryID {
			get { return data.galleryNo; }
		}

		public bool IsEffect {
			get { return isEffect; }
		}

		public bool IsFrameEffect {
			get { return isFrameEffect; }
		}

		public int EquipSpecialCategory {
			get { return data.GetEquipSpecialCategory(); }
		}
	}
	
	/// <summary>
	/// Holds the gallery items, split into one list per category and sorted by gallery number.
	/// </summary>
	public class GalleryHash
	{
		private List<CItemGalleryData> materials = new List<CItemGalleryData>();
		private List<CItemGalleryData> supplies = new List<CItemGalleryData>();
		private List<CItemGalleryData> weapons = new List<CItemGalleryData>();
		private List<CItemGalleryData> protectors = new List<CItemGalleryData>();
		private List<CItemGalleryData> accessories = new List<CItemGalleryData>();
		private List<CItemGalleryData> partners = new List<CItemGalleryData>();
	
		public GalleryHash() {
			int itemDataNum = CGameData.GetFixedItemDataNum();
			for(int n = 0; n < itemDataNum; n++) {
				CFixedItemData data = CGameData.GetFixedItemData(n);
				// Null entries and entries with galleryNo 0 are left out. Categories not matched
				// by the switch below are dropped as well.
				if(data == null || data.galleryNo == 0) { continue; }
	
				switch(data.category) {
				case CFixedItemData.ITEM_CATEGORY_TAG.OTHER:
					materials.Add( new CItemGalleryData(data, n) );
					break;
				case CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY:
					supplies.Add( new CItemGalleryData(data, n) );
					break;
				case CFixedItemData.ITEM_CATEGORY_TAG.EQUIPMENT_TOP:
					weapons.Add( new CItemGalleryData(data, n) );
					break;
				case CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR:
					protectors.Add( new CItemGalleryData(data, n) );
					break;
				case CFixedItemData.ITEM_CATEGORY_TAG.ACCESSORY:
					accessories.Add( new CItemGalleryData(data, n) );
					break;
				case CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA:
					partners.Add( new CItemGalleryData(data, n) );
					break;
				}
			}

			// Sorts ascending by gallery number: a negative difference puts data1 first. List.Sort
			// is not stable, so items with equal numbers may appear in any order.
			materials.Sort((data1, data2) => {
				return data1.galleryID - data2.galleryID;
			});
			supplies.Sort((data1, data2) => {
				return data1.galleryID - data2.galleryID;
			});
			weapons.Sort((data1, data2) => {
				return data1.galleryID - data2.galleryID;
			});
			protectors.Sort((data1, data2) => {
				return data1.galleryID - data2.galleryID;
			});
			accessories.Sort((data1, data2) => {
				return data1.galleryID - data2.galleryID;
			});
			partners.Sort((data1, data2) => {
				return data1.galleryID - data2.galleryID;
			});
		}
	
		/// <summary>
		/// Returns the live list, not a copy. ITEM_GALLERY, NUM and any other key give null.
		/// </summary>
		public List<CItemGalleryData> List(STATE key) {
			switch(key) {
			case STATE.MATERIAL:
				return materials;
			case STATE.SUPPLY:
				return supplies;
			case STATE.WEAPON:
				return weapons;
			case STATE.PROTECTOR:
				return protectors;
			case STATE.ACCESSORY:
				return accessories;
			case STATE.PARTNER:
				return partners;
			default:
				return null;
			}
		}
	
		/// <summary>
		/// Returns -1 for any key that is not a category state.
		/// </summary>
		public int Count(STATE key) {
			switch(key) {
			case STATE.MATERIAL:
				return materials != null ? materials.Count : 0;
			case STATE.SUPPLY:
				return supplies != null ? supplies.Count : 0;
			case STATE.WEAPON:
				return weapons != null ? weapons.Count : 0;
			case STATE.PROTECTOR:
				return protectors != null ? protectors.Count : 0;
			case STATE.ACCESSORY:
				return accessories != null ? accessories.Count : 0;
			case STATE.PARTNER:
				return partners != null ? partners.Count : 0;
			default:
				return -1;
			}
		}
	
		public int Count(int key) {
			return Count((STATE)key);
		}
	
		/// <summary>
		/// Counts the items flagged as owned. The key must be a category state, because List
		/// returns null for every other key.
		/// </summary>
		public int FindCount(STATE key) {
			int count = 0;
			List(key).ForEach((item) => {
				if(item.IsGet) {
					++count;
				}
			});
			return count;
		}
	
		public int FindCount(int key) {
			return FindCount((STATE)key);
		}

		/// <summary>
		/// Integer division by 25. For example, 30 items give 1 and 24 items give 0. A key that is
		/// not a category gives -1 / 25, which is 0.
		/// </summary>
		public int GetMaxPage(STATE key) {
			return Count(key) / PAGE_CELL_NUM;
		}

		public int GetMaxPage(int key) {
			return Count(key) / PAGE_CELL_NUM;
		}
	}



	/// <summary>
	/// Built the first time the top screen is created, then reused for the rest of this scene's
	/// life.
	/// </summary>
	private GalleryHash hashData;

	/// <summary>
	/// The list page of the category currently shown. Each category builder replaces it.
	/// </summary>
	private CUIItemGalleryPage parts;
	/// <summary>
	/// The item whose detail was requested. It is INVALID_VALUE while none is pending or shown.
	/// </summary>
	private int itemID = INVALID_VALUE;
	private GameObject itemDetail;
	/// <summary>
	/// Not null only while the page selector is open.
	/// </summary>
	private CUISelectPage selectPage;

	void Awake()
	{
		// The index of each builder matches its STATE value. For example, index 3 is
		// CreateWeaponGallery for STATE.WEAPON.
		createStateFuncs = new List<Action>();
		createStateFuncs.Add(CreateItemGalleryTop);
		createStateFuncs.Add(CreateMaterialGallery);
		createStateFuncs.Add(CreateSupplyGallery);
		createStateFuncs.Add(CreateWeaponGallery);
		createStateFuncs.Add(CreateProtectorGallery);
		createStateFuncs.Add(CreateAccessoryGallery);
		createStateFuncs.Add(CreatePartnerGallery);

		base.Awake();
	}

	void Update()
	{
		base.Update();

		// While a list screen is shown, this calls StoppingSwip on its page every frame.
		if(swipUpdate != null) {
			swipUpdate();
		}

		//デバッグ用：Escキーでリターンボタンと（ほぼ）同じ動作
		if(Global.IsReturn()) {
			// The Esc key is routed to the handler of the current screen, as if the return button
			// had been clicked.
			STATE status = (STATE)GetCurrentState();
			switch(status) {
			case STATE.ITEM_GALLERY:
				GalleryTopOnClick(RETURN_BTN);
				break;
			default:
				GalleryOnClick(RETURN_BTN);
				break;
			}
		}

		// 詳細画面の更新(ロードが終わったら詳細画面を作成)
		if(itemID != INVALID_VALUE && CUIItemStlLLoader.Load() == false && itemDetail == null) {
			// The detail is built once the loader is no longer loading. The itemDetail null check
			// keeps it from being built again on later frames.
			itemDetail = CUIItemGalleryItemDetail.Instance.MakeDetailPrefab(itemID);
		}
	}

	//初期化
	public override void Create()
	{
		// メインヘッダの作成と非表示
		CMainMenuManager.Instance.SetActiveMainPlayerInfo(true);
		CMainMenuManager.Instance.ChangeMainPlayerInfo(true);
		CMainMenuManager.Instance.SetActiveMainCommand(true);
		CMainMenuManager.Instance.SetActiveUIBG(true);

		// The scene always starts on the top screen.
		TransitionsState((int)STATE.ITEM_GALLERY);
	}

	private void CreateItemGalleryTop() {
		CMainMenuManager.Instance.SetUIBG(CUIBgStlManager.BG.LIBRARY);
		CMainMenuManager.Instance.SetActiveUIBG(true);
		CMainMenuManager.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_ITEM_CATEGORY_ONE, FONT_COLOR.NONE, true));
		
		// The hash is reused when coming back to the top screen, so ownership flags stay as they
		// were when it was first built.
		if(hashData == null) {
			hashData = new GalleryHash();
		}
		var UIPartsObj = CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_TOP);
		((CUIItemGalleryList)UIPartsObj).Constructor(hashData);
		((CUIItemGalleryList)UIPartsObj).Create();

		mainParts = ((CUIItemGalleryList)UIPartsObj);
		// Ids clicked on the top list go to GalleryTopOnClick.
		mainParts.callbackOnClickFunc = GalleryTopOnClick;

		//ヘッダー作成
		GameObject mainHeaderPrefab = CPrefabManager.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject instance = CInstanceManager.Instance.Instantiate(mainHeaderPrefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(instance);
		// The header's return entry is registered with RETURN_BTN as its id.
		var headerDesc = new CUIMainHeader.Description("アイテム").AddReturn(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_TOP, RETURN_BTN);
		mainHeader = instance.GetComponent<CUIMainHeader>();
		mainHeader.Create(headerDesc);
		
		// パーツリストに積む
		mainParts.uiPartsList.Add(instance);
	}


	/// <summary>
	/// The six category builders differ only in the STATE key and the header title. Each one hands
	/// the category list to a new page, wires the swipe delegates, finds the GalleryBack object to
	/// show the completion counts, and adds a header.
	/// </summary>
	private void CreateMaterialGallery() {
		CMainMenuManager.Instance.SetUIBG(CUIBgStlManager.BG.LIBRARY);
		CMainMenuManager.Instance.SetActiveUIBG(true);
		CMainMenuManager.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_ITEM_LIST_ONE, FONT_COLOR.NONE, true));

		parts = CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST) as CUIItemGalleryPage;
		parts.Constructor(hashData.List(STATE.MATERIAL));

		// These lambdas read the field parts when they run, not when they are created, so they
		// always act on the page held at that moment.
		swipSwitch = (bool value) => {
			parts.SwipSwitch(value);
		};
		swipUpdate = () => {
			parts.StoppingSwip();
		};

		parts.Create();

		mainParts = parts;
		mainParts.callbackOnClickFunc = GalleryOnClick;

		parts.uiPartsList.ForEach((go) => {
			// Passes the owned count, then the total count, to the completion display.
			if(go.name == GALLERY_LIST_PREFAB) {
				((CUIItemGalleryPage)parts).SetCompletePrefab(go
				,hashData.FindCount(STATE.MATERIAL), hashData.Count(STATE.MATERIAL));
			}
		});

		//ヘッダー作成
		GameObject mainHeaderPrefab = CPrefabManager.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject instance = CInstanceManager.Instance.Instantiate(mainHeaderPrefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(instance);
		var headerDesc = new CUIMainHeader.Description("素材").AddReturn(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST, RETURN_BTN);
		mainHeader = instance.GetComponent<CUIMainHeader>();
		mainHeader.Create(headerDesc);


		// パーツリストに積む
		mainParts.uiPartsList.Add(instance);
	}


	/// <summary>
	/// Same steps as CreateMaterialGallery, for supplies.
	/// </summary>
	private void CreateSupplyGallery() {
		CMainMenuManager.Instance.SetUIBG(CUIBgStlManager.BG.LIBRARY);
		CMainMenuManager.Instance.SetActiveUIBG(true);
		CMainMenuManager.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_ITEM_LIST_ONE, FONT_COLOR.NONE, true));

		parts = CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST) as CUIItemGalleryPage;
		parts.Constructor(hashData.List(STATE.SUPPLY));

		swipSwitch = (bool value) => {
			parts.SwipSwitch(value);
		};
		swipUpdate = () => {
			parts.StoppingSwip();
		};

		parts.Create();

		mainParts = parts;
		mainParts.callbackOnClickFunc = GalleryOnClick;

		parts.uiPartsList.ForEach((go) => {
			if(go.name == GALLERY_LIST_PREFAB) {
				((CUIItemGalleryPage)parts).SetCompletePrefab(go
				,hashData.FindCount(STATE.SUPPLY), hashData.Count(STATE.SUPPLY));
			}
		});

		//ヘッダー作成
		GameObject mainHeaderPrefab = CPrefabManager.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject instance = CInstanceManager.Instance.Instantiate(mainHeaderPrefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(instance);
		var headerDesc = new CUIMainHeader.Description("使用アイテム").AddReturn(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST, RETURN_BTN);
		mainHeader = instance.GetComponent<CUIMainHeader>();
		mainHeader.Create(headerDesc);


		// パーツリストに積む
		mainParts.uiPartsList.Add(instance);
	}


	/// <summary>
	/// Same steps as CreateMaterialGallery, for weapons.
	/// </summary>
	private void CreateWeaponGallery() {
		CMainMenuManager.Instance.SetUIBG(CUIBgStlManager.BG.LIBRARY);
		CMainMenuManager.Instance.SetActiveUIBG(true);
		CMainMenuManager.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_ITEM_LIST_ONE, FONT_COLOR.NONE, true));

		parts = CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST) as CUIItemGalleryPage;
		parts.Constructor(hashData.List(STATE.WEAPON));

		swipSwitch = (bool value) => {
			parts.SwipSwitch(value);
		};
		swipUpdate = () => {
			parts.StoppingSwip();
		};

		parts.Create();

		mainParts = parts;
		mainParts.callbackOnClickFunc = GalleryOnClick;

		parts.uiPartsList.ForEach((go) => {
			if(go.name == GALLERY_LIST_PREFAB) {
				((CUIItemGalleryPage)parts).SetCompletePrefab(go
				,hashData.FindCount(STATE.WEAPON), hashData.Count(STATE.WEAPON));
			}
		});

		//ヘッダー作成
		GameObject mainHeaderPrefab = CPrefabManager.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject instance = CInstanceManager.Instance.Instantiate(mainHeaderPrefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(instance);
		var headerDesc = new CUIMainHeader.Description("武器").AddReturn(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST, RETURN_BTN);
		mainHeader = instance.GetComponent<CUIMainHeader>();
		mainHeader.Create(headerDesc);


		// パーツリストに積む
		mainParts.uiPartsList.Add(instance);
	}


	/// <summary>
	/// Same steps as CreateMaterialGallery, for protectors.
	/// </summary>
	private void CreateProtectorGallery() {
		CMainMenuManager.Instance.SetUIBG(CUIBgStlManager.BG.LIBRARY);
		CMainMenuManager.Instance.SetActiveUIBG(true);
		CMainMenuManager.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_ITEM_LIST_ONE, FONT_COLOR.NONE, true));

		parts = CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST) as CUIItemGalleryPage;
		parts.Constructor(hashData.List(STATE.PROTECTOR));

		swipSwitch = (bool value) => {
			parts.SwipSwitch(value);
		};
		swipUpdate = () => {
			parts.StoppingSwip();
		};

		parts.Create();

		mainParts = parts;
		mainParts.callbackOnClickFunc = GalleryOnClick;

		parts.uiPartsList.ForEach((go) => {
			if(go.name == GALLERY_LIST_PREFAB) {
				((CUIItemGalleryPage)parts).SetCompletePrefab(go
				,hashData.FindCount(STATE.PROTECTOR), hashData.Count(STATE.PROTECTOR));
			}
		});

		//ヘッダー作成
		GameObject mainHeaderPrefab = CPrefabManager.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject instance = CInstanceManager.Instance.Instantiate(mainHeaderPrefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(instance);
		var headerDesc = new CUIMainHeader.Description("防具").AddReturn(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST, RETURN_BTN);
		mainHeader = instance.GetComponent<CUIMainHeader>();
		mainHeader.Create(headerDesc);


		// パーツリストに積む
		mainParts.uiPartsList.Add(instance);
	}


	/// <summary>
	/// Same steps as CreateMaterialGallery, for accessories.
	/// </summary>
	private void CreateAccessoryGallery() {
		CMainMenuManager.Instance.SetUIBG(CUIBgStlManager.BG.LIBRARY);
		CMainMenuManager.Instance.SetActiveUIBG(true);
		CMainMenuManager.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_ITEM_LIST_ONE, FONT_COLOR.NONE, true));

		parts = CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST) as CUIItemGalleryPage;
		parts.Constructor(hashData.List(STATE.ACCESSORY));

		swipSwitch = (bool value) => {
			parts.SwipSwitch(value);
		};
		swipUpdate = () => {
			parts.StoppingSwip();
		};

		parts.Create();

		mainParts = parts;
		mainParts.callbackOnClickFunc = GalleryOnClick;

		parts.uiPartsList.ForEach((go) => {
			if(go.name == GALLERY_LIST_PREFAB) {
				((CUIItemGalleryPage)parts).SetCompletePrefab(go
				,hashData.FindCount(STATE.ACCESSORY), hashData.Count(STATE.ACCESSORY));
			}
		});

		//ヘッダー作成
		GameObject mainHeaderPrefab = CPrefabManager.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject instance = CInstanceManager.Instance.Instantiate(mainHeaderPrefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(instance);
		var headerDesc = new CUIMainHeader.Description("装飾品").AddReturn(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST, RETURN_BTN);
		mainHeader = instance.GetComponent<CUIMainHeader>();
		mainHeader.Create(headerDesc);


		// パーツリストに積む
		mainParts.uiPartsList.Add(instance);
	}


	/// <summary>
	/// Same steps as CreateMaterialGallery, for partners.
	/// </summary>
	private void CreatePartnerGallery() {
		CMainMenuManager.Instance.SetUIBG(CUIBgStlManager.BG.LIBRARY);
		CMainMenuManager.Instance.SetActiveUIBG(true);
		CMainMenuManager.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.MENU_GALLERY_ITEM_LIST_ONE, FONT_COLOR.NONE, true));

		parts = CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST) as CUIItemGalleryPage;
		parts.Constructor(hashData.List(STATE.PARTNER));

		swipSwitch = (bool value) => {
			parts.SwipSwitch(value);
		};
		swipUpdate = () => {
			parts.StoppingSwip();
		};

		parts.Create();

		mainParts = parts;
		mainParts.callbackOnClickFunc = GalleryOnClick;

		parts.uiPartsList.ForEach((go) => {
			if(go.name == GALLERY_LIST_PREFAB) {
				((CUIItemGalleryPage)parts).SetCompletePrefab(go
				,hashData.FindCount(STATE.PARTNER), hashData.Count(STATE.PARTNER));
			}
		});

		//ヘッダー作成
		GameObject mainHeaderPrefab = CPrefabManager.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
		GameObject instance = CInstanceManager.Instance.Instantiate(mainHeaderPrefab) as GameObject;
		CUIUtl.SetChildUIRoot2D(instance);
		var headerDesc = new CUIMainHeader.Description("パートナー").AddReturn(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST, RETURN_BTN);
		mainHeader = instance.GetComponent<CUIMainHeader>();
		mainHeader.Create(headerDesc);


		// パーツリストに積む
		mainParts.uiPartsList.Add(instance);
	}




	/// <summary>
	/// Any id other than RETURN_BTN is taken as a STATE value, so the top list's click ids must be
	/// category state numbers. Return sets the town scene flag and switches to the edit menu scene.
	/// </summary>
	private void GalleryTopOnClick(int userId) {
		if (userId == RETURN_BTN) {
			CMMTownScene.suspendGalleryList=true;
			CMainMenuManager.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_EDIT);
		} else {
			TransitionsState(userId);
		}
	}



	// アイテムギャラリークリック
	private void GalleryOnClick(int userId) {
		switch(userId) {
		case CUISelectPage.SHOW:
			// A second SHOW while the selector is open does nothing.
			if(selectPage == null) {
				selectPage = CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SELECT_PAGE) as CUISelectPage;
				var desc = new CUISelectPage.Description(CUIManager.UI_PARTS_ID.MM_ITEM_GALLERY_LIST
					, CUISelectPage.PAGE_CLOSE, CUISelectPage.DECIDE, parts.DisplayPage, parts.DisplayMaxPage);
				selectPage.Create(desc);
				parts.SwipSwitch(false);
				CUIScreenMask.SetActive(true);
				// Dims everything behind the selector with a half-transparent black mask at depth
				// 99.
				CUIScreenMask.SetDepth(99);
				CUIScreenMask.SetColorColorMask(new Color(0,0,0,0.5f));
			}
			break;
		case CUISelectPage.PAGE_CLOSE:
		case CUISelectPage.DECIDE:
			// Only DECIDE jumps to the chosen page. Both ids turn swiping back on, hide the mask
			// and destroy the selector.
			if(userId == CUISelectPage.DECIDE) {
				parts.SkipPage(selectPage.numPage);
			}
			parts.SwipSwitch(true);
			CUIScreenMask.SetActive(false);
			selectPage.DestroyUIParts();
			selectPage = null;
			break;
		default:
			// Ids that are neither valid items nor RETURN_BTN are ignored.
			if(CGameData.IsItemIDValid(userId) == false && userId != RETURN_BTN) {
				return;
			}

			// Clicks are ignored while a requested still is still loading.
			if(itemID == INVALID_VALUE || CUIItemStlLLoader.Load() == false) {
				// 詳細画面がすでに生成されていたら消す
				if(itemDetail == null) {
					// Return with no detail open goes back to the top screen. The swipe delegates
					// are cleared first so Update stops calling the old page.
					if(userId == RETURN_BTN) {
						swipSwitch = null;
						swipUpdate = null;
						TransitionsState((int)STATE.ITEM_GALLERY);	// ステートを戻す
					}
					else {
						if(swipSwitch != null) {
							swipSwitch(false);
						}

						// Starts loading the item's still image and records the item. Update then
						// builds the detail when loading ends.
						CUIItemStlLLoader.Initialize();
						CUIItemStlLLoader.Set(CGameData.GetFixedItemData(userId).stillID, CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.ITEM_STILL));

						itemID = userId;
					}
				}
				else {
					// While a detail is shown, any valid click closes it, including return, which
					// does not leave the screen. Swiping is turned back on and the loader is
					// released.
					if(swipSwitch != null) {
						swipSwitch(true);
					}

					GameObject.Destroy(itemDetail);
					itemDetail = null;
					CUIItemStlLLoader.Terminate();

					itemID = INVALID_VALUE;
				}
			}
			break;
		}
	}


}
