/*
 * A generic selectable list panel: Create builds one list element per id, then lays out the list,
 * up to six tab buttons and the sort and clear buttons around it. OnClick sorts each touch by its
 * user id: element indexes (0 and up), tabs (-11 to -16), sort (-17), clear (-18) and the return
 * from a sort dialog (-100). Touches update the shared selectedIDList, selectID and initFocusID.
 * Every change ends in UpdateButtons, which refreshes the tab and clear buttons. Subclasses supply
 * element setup, selection visuals, tab sprites and filtering through the virtual hooks. Create
 * uses the objects InitSub finds and makes, so InitSub has to run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

// TYPEはIComparable型である必要がある
public class CUISelectList<_TYPE, _LEST_ELEMENT> : CUIListRootV_Panel where _TYPE:IComparable where _LEST_ELEMENT:CUIListElementControllerBase{

	/// <summary>
	/// Builder for Create; each setter changes one field and returns this, so calls chain. The
	/// defaults give single selection of one item, all six tabs hidden (-1), sorting shown and a
	/// 1008 x 763 area.
	/// </summary>
	public class Description{
		public CUIManager.UI_PARTS_ID partsID = CUIManager.UI_PARTS_ID.NUM;
		public List<_TYPE> idList;
		public CUIDescriptionPosSize scr = new CUIDescriptionPosSize( 0f, 0f, 1008f, 763f);
		public List<_TYPE> initSelectedIDList = new List<_TYPE>();
		public int	selectedNum = 1;
		/// <summary>
		/// Create reads indexes 0 to 5 of whatever array TabID supplies, so a replacement array
		/// needs at least six entries.
		/// </summary>
		public int[] tabID = new int[6]{ -1, -1, -1, -1, -1, -1 };
		/// <summary>
		/// Copied into currentTabIndex. OpenSortDialog indexes tabID with it, so it must stay
		/// within 0 to 5.
		/// </summary>
		public int initTabIndex;
		public bool isMultiSelect=false;
		public bool enableSort=true;
		/// <summary>
		/// An index into the base list's itemList, not an id; -1 means no initial focus.
		/// </summary>
		public int initFocusID =-1;
		public bool showContainerNum=true;
		public UI.ANIM_IN animIn = UI.ANIM_IN.SLIDE_FROM_RIGHT;
		public UI.ANIM_OUT animOut = UI.ANIM_OUT.SLIDE_TO_RIGHT;
		public int maxPerLine = 1;

		public Description( CUIManager.UI_PARTS_ID id, List<_TYPE> list){
			this.partsID = id;
			this.idList = list;
		}
		public Description Position( float x, float y){scr.pos.v.Set( x, y); return this;}
		public Description Size( float w, float h){scr.size.v.Set( w, h); return this;}
		/// <summary>
		/// Keeps the caller's list object itself. Create may trim it, and later touches add to and
		/// remove from that same list.
		/// </summary>
		public Description SelectedIDList( List<_TYPE> list){initSelectedIDList = list; return this;}
		public Description SelectedNum( int num){selectedNum = num; return this;}
		public Description TabID( int[] tabID){this.tabID = tabID; return this;}
		public Description InitTabIndex( int id){initTabIndex = id; return this;}
		public Description DisableSort(){enableSort = false; return this;}
		public Description InitFocusID( int id){ initFocusID = id; return this;}
		public Description HiddenContainerNum(){showContainerNum = false; return this;}
		public Description SetSingleSelect() { isMultiSelect = false; return this; }
		public Description SetMultiSelect() { isMultiSelect = true; return this; }
		public Description AnimIn(UI.ANIM_IN a){ animIn = a; return this;}
		public Description AnimOut(UI.ANIM_OUT a){ animOut = a; return this;}
		public Description MaxPerLine(int n){ maxPerLine = n; return this; }

	}
	
	/// <summary>
	/// Indexes into uiPartsList.
	/// </summary>
	enum PARTS{
		LIST = 0,
		SELECT_LIST,
	}
	
	/// <summary>
	/// User ids for the buttons. They are negative so they never collide with element user ids,
	/// which are indexes 0 and up. Tab k gets TAB_0 - k, so tab 2 is -13.
	/// </summary>
	enum COMMAND{
		ID_START	 = 0,
		TAB_0 	=  -11,
		TAB_1	=  -12,
		TAB_2	=  -13,
		TAB_3	=  -14,
		TAB_4	=  -15,
		TAB_5	=  -16,
		SORT		= -17,
		CLEAR		= -18,
		RETURN_SORT_DIALOG = -100,
	}
	
	const int	INVALID_TAB_ID	= -1;
	const int	NUM_TAB_BUTTON = 6;
	const float BASE_HEADER_H = 45.0f;
	const float LIST_HEADER_H = 45.0f+97.0f;	// Debug:CUIListの余計な計算が引かれる　絶対入り量を足して、足している分を引いてる
	const float LIST_FOOTER_H = 109.0f;
	const float DISABLE_TAB_H = 53.0f;
	const float DISABLE_NUM_H = 37.0f;

	protected List<_TYPE>	idListOriginal;	// フィルタを通す前のオリジナルリスト
	protected List<_TYPE>	selectedIDList;
	protected bool			isMultiSelect;		// 複数選択か 単数か
	public const int INVALID_INIT_FORCUS_ID = -1;

	/// <summary>
	/// Its indexes line up with listElementObjectList and with the user ids given to elements in
	/// Create, so a touched user id indexes both directly.
	/// </summary>
	protected List<_TYPE>	idList;				// 現在のリスト

	// UIパーツ
	private List<GameObject> btns = new List<GameObject>();

	protected GameObject goSelectList=null;
	protected GameObject goSelectListBase = null;
	protected UISprite	 sprSelectListBase=null;
	protected GameObject goSprNumBase = null;
	protected UILabel	lblLblNum=null;
	protected UILabel	lblLblNumMax=null;
	protected UILabel	lblLblNumSlash=null;

	protected CUIMenuButtonController[] ctrlTabBtn = new CUIMenuButtonController[NUM_TAB_BUTTON];	
	protected CUIMenuButtonController ctrlSortBtn = null;
	protected CUIMenuButtonController ctrlClearBtn = null;

	/// <summary>
	/// Caps the number of selections in multi-select mode. In single mode the list is replaced on
	/// each new pick instead.
	/// </summary>
	protected int	selectedNum = 1;		// 1つまで選択可能とか3つまでとか
	protected int[]	tabID = new int[6]{ -1, -1, -1, -1, -1, -1 };
	protected bool	allInvalidTab = true;		// すべてのタブが非表示のとき 念の為true

	/// <summary>
	/// Stays -1 until Create copies initTabIndex into it.
	/// </summary>
	protected int					currentTabIndex = -1;

	/// <summary>
	/// The id under the cursor, kept apart from selectedIDList. It starts as default(_TYPE), so a
	/// first touch on an element whose id compares equal to that default skips the cursor step in
	/// TouchListElement.
	/// </summary>
	private _TYPE _selectID = default(_TYPE);


	public _TYPE selectID
	{
		get { return _selectID; }
		protected set { _selectID = value; }
	}

	protected CUIManager.UI_PARTS_ID partsID = CUIManager.UI_PARTS_ID.NUM;

	public int initFocusID=INVALID_INIT_FORCUS_ID;

	/// <summary>
	/// One controller per idList entry, in the order Create made them.
	/// </summary>
	protected List<_LEST_ELEMENT> listElementObjectList = new List<_LEST_ELEMENT>();

	/// <summary>
	/// Non-null only while that dialog is open. OnClick refuses to open another, and the
	/// RETURN_SORT_DIALOG branch nulls it again.
	/// </summary>
	protected CUISortDialog sortDialog = null;
	protected CUISortFilterDialog sortFilterDialog = null;


	public override void OnClick (int userID)
	{
		if( IsIDUserID( userID)){
			TouchListElement( userID);

		}else if( IsTabUserID( userID)){
			
			// Inverts the tab user id; for example userID -13 gives 2.
			int tabIndex = (int)COMMAND.TAB_0 - userID;		// 左から0,1,2...（TAB_0は負の最大）
			Global.Assert( tabIndex < NUM_TAB_BUTTON);
			if( tabIndex != currentTabIndex){
				currentTabIndex = tabIndex;
				
				int tabID = this.tabID[tabIndex];
				// A hidden tab changes currentTabIndex but runs no filter. A real tab refilters
				// with default parameters and scrolls back to the top.
				if( tabID != INVALID_TAB_ID) {
					FilterList( tabID, new CSortFilertDefs.CFilterParam());
					SetScrollbarValue( 0.0f);	// ScrollBarを一番上に戻す
					UpdateButtons();
				}
			}

		}else if( IsSortUserID( userID)){
			if( sortDialog != null || sortFilterDialog != null) { return; }
			OpenSortDialog();
		
		}else if( IsClearUserID( userID)){
			// 選択したIDを選択解除
			foreach( var id in selectedIDList){
				var index = idList.IndexOf( id);
				UnselectListElement( id, listElementObjectList[ index]);
				// The state is only reset if it is still SELECTED, so an UnselectListElement
				// override that already set a state keeps it.
				if( listElementObjectList[ index].GetState() == CUIListElementControllerBase.STATE.SELECTED){
					listElementObjectList[ index].SetState( CUIListElementControllerBase.STATE.NORMAL);
				}
			}
			// The clear happens after the loop, because removing from the list while foreach walks
			// it would throw.
			selectedIDList.Clear();	// 選択したIDをリセット
			UpdateButtons();

		}else if( userID == (int)COMMAND.RETURN_SORT_DIALOG){
			// The dialogs were built with RETURN_SORT_DIALOG as their return id. Their destroy
			// callback turns off the screen mask that OpenSortDialog turned on, and nulling the
			// field lets the sort button open a dialog again.
			if( sortFilterDialog != null){
				sortFilterDialog.callbackDestroyFunc = ()=>{ CUIScreenMask.SetActive( false);};
				sortFilterDialog.DestroyUIParts();
				sortFilterDialog = null;
			}
			if( sortDialog != null){
				sortDialog.callbackDestroyFunc = ()=>{ CUIScreenMask.SetActive( false);};
				sortDialog.DestroyUIParts();
				sortDialog = null;
			}
			
		}
		return ;
	}

	static System.Action callbackListStockReStrict = null;
	static System.Action callbackListStockReWide = null;
	static System.Action<GameObject> callbackListStockPanelSizeSet = null;

	/// <summary>
	/// Finds the base sprite and the number labels under the SELECT_LIST part by child name. It
	/// then clones the menu button prefab eight times: six tabs, sort and clear, each 168 x 100.
	/// All stay hidden until Create decides which to show. Each clone goes into btns so DestroySub
	/// can destroy it.
	/// </summary>
	public override void InitSub()
	{
		base.InitSub();

		goSelectList = uiPartsList[ (int)PARTS.SELECT_LIST];
		goSelectListBase = goSelectList.transform.FindChild( "SprBase").gameObject;
		sprSelectListBase = goSelectListBase.GetComponent<UISprite>();
		goSprNumBase = goSelectList.transform.FindChild( "SprNumBase").gameObject;
		lblLblNum     = goSprNumBase.transform.FindChild("LblNum").GetComponent<UILabel>();
		lblLblNumMax  = goSprNumBase.transform.FindChild("LblNumMax").GetComponent<UILabel>();
		lblLblNumSlash= goSprNumBase.transform.FindChild("LblNumSlash").GetComponent<UILabel>();


		// TAB
		GameObject goMenuButtonPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/MainMenu/MenuButton") as GameObject;
		for( int i = 0; i < NUM_TAB_BUTTON; i++){
			GameObject goMenuButton = CSingleton<CInstanceManager>.Instance.Instantiate( goMenuButtonPrefab) as GameObject;
			CUIUtl.SetChild( goMenuButton, goSelectList);
			CUIMenuButtonController ctrlMenuButton = goMenuButton.GetComponent<CUIMenuButtonController>();
			ctrlTabBtn[i] = ctrlMenuButton;
			ctrlTabBtn[i].SetSize( 168, 100);
			ctrlTabBtn[i].AdjustDepthWidget( 2);

			// 押さないと非表示
			ctrlTabBtn[i].SetActive( false);
			btns.Add (goMenuButton);
		}

		// SortBtn
		GameObject goSortButton = CSingleton<CInstanceManager>.Instance.Instantiate( goMenuButtonPrefab) as GameObject;
		CUIUtl.SetChild( goSortButton, goSelectList);
		CUIMenuButtonController ctrlSortButton = goSortButton.GetComponent<CUIMenuButtonController>();
		ctrlSortBtn = ctrlSortButton;
		ctrlSortBtn.SetSize( 168, 100);
		ctrlSortBtn.AdjustDepthWidget( 2);
		ctrlSortBtn.SetBaseSprite( CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/Common/atlasCommon"), "90_btn_list_hyouji_0", UISprite.Type.Simple);
		//押さないと非表示
		ctrlSortBtn.SetActive( false);
		btns.Add (goSortButton);

		// ClearBtn
		GameObject goClearButton = CSingleton<CInstanceManager>.Instance.Instantiate( goMenuButtonPrefab) as GameObject;
		CUIUtl.SetChild( goClearButton, goSelectList);
		CUIMenuButtonController ctrlClearButton = goClearButton.GetComponent<CUIMenuButtonController>();
		ctrlClearBtn = ctrlClearButton;
		ctrlClearBtn.SetSize( 168, 100);
		ctrlClearBtn.AdjustDepthWidget( 2);
		ctrlClearBtn.SetBaseSprite( CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/Common/atlasCommon"), "90_btn_list_clear_0", UISprite.Type.Simple);

		// 押さないと非表示
		ctrlClearBtn.SetActive( false);
		btns.Add (goClearButton);

	}



	/// <summary>
	/// Destroys the buttons InitSub created and empties btns, so a later InitSub starts from an
	/// empty list.
	/// </summary>
	protected override void DestroySub()
	{
		base.DestroySub();

		// ボタンゲームオブジェクトの破棄
		btns.ForEach( (GameObject go) => {Destroy( go);});
		btns.Clear ();
	}
	
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
		// Only the SELECT_LIST part slides here, in addition to whatever the base animation moves.
		// animIn is set near the end of Create.
		if( animIn == global::UI.ANIM_IN.SLIDE_FROM_RIGHT){
			SetAnimationSlideRight( true, new GameObject[]{ uiPartsList[(int)PARTS.SELECT_LIST]});
		}
	}
	
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
		if( animOut == global::UI.ANIM_OUT.SLIDE_TO_RIGHT){
			SetAnimationSlideRight( false, new GameObject[]{ uiPartsList[(int)PARTS.SELECT_LIST]});
		}
	}
	
	
	/// <summary>
	/// Also toggles the sort and clear button colliders. The tab buttons are not touched here.
	/// </summary>
	public override bool enableTouch{
		set{
			base.enableTouch = value;
			ctrlSortBtn.collider.enabled  = value;
			ctrlClearBtn.collider.enabled = value;
		}
	}

	/// <summary>
	/// Order matters. Selection and tab settings are copied first. Elements are built and the base
	/// list is created. Then the base sprite, tabs and bottom buttons are laid out, the initial
	/// selection and focus are applied, and finally UpdateButtons and the in-animation run.
	/// </summary>
	public void Create( Description description){
		this.partsID = description.partsID;
		this.idListOriginal = description.idList;
		this.selectedIDList = description.initSelectedIDList;
		this.selectedNum    = description.selectedNum;
		// For example, 5 ids with a limit of 3 gives RemoveRange(3, 2), keeping the first three.
		if( this.selectedIDList.Count > this.selectedNum){
			Global.Assert( false);
			this.selectedIDList.RemoveRange( this.selectedNum, this.selectedIDList.Count - this.selectedNum);	// 超過分を消し去る
		}
		
		this.allInvalidTab = true;
		for( int i=0 ; i<NUM_TAB_BUTTON ; i++ ) {
			this.tabID[i] = description.tabID[i];
			if( this.tabID[i] == INVALID_TAB_ID) { continue; }
			this.allInvalidTab = false;
		}

		this.isMultiSelect = description.isMultiSelect;
		// Single mode with more than one allowed pick is switched to multi-select rather than
		// rejected.
		if( !this.isMultiSelect && (this.selectedNum > 1)) {
			// 複数選択でないなら３つ選ばれるはずがない
			Global.Assert( false);
			this.isMultiSelect = true;
		}

		// The always-true predicate produces a new list with the same items, so filtering idList
		// later leaves idListOriginal unchanged.
		this.idList = idListOriginal.FindAll( (_TYPE id) => {
			return true;
		});
		
		// アイテムを作っておく
		List<GameObject> tempItemList = new List<GameObject>();
		// _LEST_ELEMENT must expose a public static, parameterless GetPrefabPath that returns a
		// string. Invoke(null, null) calls it statically, and GetMethod returns null if it is
		// missing.
		var type = typeof(_LEST_ELEMENT);
		MethodInfo method = type.GetMethod( "GetPrefabPath");
		GameObject prefabListElement = CSingleton<CPrefabManager>.Instance.GetPrefab( method.Invoke( null, null) as string) as GameObject;
		int num = idList.Count;
		for( int i=0 ; i<num ; i++) {
			GameObject goListElement = CSingleton<CInstanceManager>.Instance.Instantiate( prefabListElement) as GameObject;
			CUIUtl.ChangeLayerAllChildren( goListElement, "UINormal");
			var ctrlListElement = goListElement.GetComponent<_LEST_ELEMENT>();
			ctrlListElement.SetCallOnClick( CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM);
			SetupListElement( idList[i], ctrlListElement);
			// The user id is the index i, which OnClick later treats as an element touch.
			ctrlListElement.SetPartsUserId( partsID, i);

			listElementObjectList.Add( ctrlListElement);
			tempItemList.Add( goListElement);
		}

		// With the default height 763: listH = 763 - 142 - 109 = 512 and listLocalY = -142 - 256 =
		// -398. With no tabs this becomes 565 and -371.5, growing the list upward.
		float listH = description.scr.size.y - LIST_HEADER_H - LIST_FOOTER_H;
		Global.Assert( listH > 0f);
		float listLocalY = -LIST_HEADER_H - (listH/2f);
		// TAB無しのときリスト上部を下げる
		if( allInvalidTab ) {
			listH += DISABLE_TAB_H;
			listLocalY += DISABLE_TAB_H/2f;
		}
		// 枚数表記がないときリスト下部を上げる
		if( !description.showContainerNum) {
			listH += DISABLE_NUM_H;
			listLocalY += DISABLE_NUM_H/2f;
		}
		// The list is shifted 30 left and made 76 narrower than the whole area.
		CUIListRootV_Panel.Description listDesc = new CUIListRootV_Panel.Description( tempItemList)
				.Position( description.scr.pos.x - 30f, description.scr.pos.y + listLocalY)
				.Size( description.scr.size.x - 76f, listH)
				.ItemPadding( 5f, 5f)
				.MaxPerLine( description.maxPerLine)
				.AdjustDepthWidget( 2)
				;
		// Calls the base class's Create with the list description, not this method.
		Create( listDesc);

		TransformExtensionMethod.SetLocalPosY (goSelectList.transform, description.scr.pos.y);

		// For a height of 763 this is 718. The plain sprite without sort or multi-select drops one
		// 100-high button row, giving 618.
		float baseH = description.scr.size.y - BASE_HEADER_H;
		if( IsMultiSelect() && description.enableSort) {
			sprSelectListBase.spriteName = "90_list_base_2";		// 複数選択かつSortあり
		} else if( IsMultiSelect() || description.enableSort) {
			sprSelectListBase.spriteName = "90_list_base_0";		// Sortか複数かどちらかのみの場合はこちらの基板
		} else {
			sprSelectListBase.spriteName = "90_list_base_1";		// なにもないとき
			baseH -= 100f;					// リストの下段が1つ分消えてるので
		}
		sprSelectListBase.height = (int)baseH;				// 基板SIZEの設定
		// 枚数表記部分
		goSprNumBase.SetActive( description.showContainerNum);
		// The count plate sits at -105, or at -52 when no tab row is shown.
		TransformExtensionMethod.SetLocalPosY( goSprNumBase.transform, -105.0f + ( allInvalidTab ? DISABLE_TAB_H : 0f));

		for( int i=0 ; i<NUM_TAB_BUTTON ; i++ ) {
			if( this.tabID[i] == INVALID_TAB_ID) { continue; }
			this.ctrlTabBtn[i].SetActive(true);
			// Tabs are 168 wide and start at the left edge. For width 1008, tab 0 is at x -420 and
			// tab 5 at x 420.
			this.ctrlTabBtn[i].SetPosition( -description.scr.size.x/2f + 84f + 168*i, -50f);	// 上端下寄せ
			this.ctrlTabBtn[i].SetBaseSprite( CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/Common/atlasCommon"), GetTabSpriteName( this.tabID[i]), UISprite.Type.Simple);
			this.ctrlTabBtn[i].SetPartsUserId( partsID, (int)COMMAND.TAB_0 - i);
			// Tabs whose id IsFilter rejects stay visible but disabled. UpdateButtons then skips
			// them.
			if( IsFilter( this.tabID[i])) {
				this.ctrlTabBtn[i].SetState( CUIMenuButtonController.STATE.NORMAL);
				this.ctrlTabBtn[i].SetEnableTouch( true);
			} else {
				this.ctrlTabBtn[i].SetState( CUIMenuButtonController.STATE.DISABLE);
				this.ctrlTabBtn[i].SetEnableTouch( false);
			}
		}

		// 初期化時に適用したいタブ初期値と非表示ボタンの差を調整するため、真のボタンのインデックスを保持
		this.currentTabIndex = description.initTabIndex;

		// ボタン表示非表示関係
		int xBtnIndex = 0;

		// SortBtn初期化
		ctrlSortBtn.SetActive( description.enableSort);
		// For a 1008 x 763 area, sort sits at (-412, -709). The clear button moves one slot right,
		// to -244, only when sort is shown.
		ctrlSortBtn.SetPosition( -description.scr.size.x/2f + 8f + ( xBtnIndex * 168) + 84f,
		                          -description.scr.size.y + 4f + 50f);	// 下端上寄せ
		ctrlSortBtn.SetPartsUserId( partsID, (int)COMMAND.SORT);
		ctrlSortBtn.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;
		if( description.enableSort)	xBtnIndex++;

		// ClearBtn初期化
		ctrlClearBtn.SetActive( IsMultiSelect());
		ctrlClearBtn.SetPosition( -description.scr.size.x/2f + 8f + ( xBtnIndex * 168) + 84f,
		                           -description.scr.size.y + 4f + 50f);	// 下端上寄せ
		ctrlClearBtn.SetPartsUserId( partsID, (int)COMMAND.CLEAR);
		ctrlClearBtn.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

		// 初期化時に適用したい選択状態
		selectedIDList.ForEach( (_TYPE id) => {
			var index = idList.IndexOf( id);
			SelectListElement( id, listElementObjectList[ index]);
			if( listElementObjectList[ index].GetState() == CUIListElementControllerBase.STATE.NORMAL) {
				listElementObjectList[ index].SetState( CUIListElementControllerBase.STATE.SELECTED);
			}
		});

		// リストをソートしておく
		SortDefault();

		if( description.initFocusID != INVALID_INIT_FORCUS_ID ){
			initFocusID = description.initFocusID;
			// initFocusID indexes the base itemList and puts the cursor on that element.
			CUIListElementControllerBase igl = itemList[ initFocusID].GetComponent<CUIListElementControllerBase>();
			igl.SetCursor( true);
		}
		
		// 更新が必要な場所
		UpdateButtons();
		
		// In-Out
		animIn  = description.animIn;
		animOut = description.animOut;
		
		// Passes the closed generic type so the in-animation setup is keyed to this class.
		SelfClassSetupAnimationIn(typeof(CUISelectList<_TYPE, _LEST_ELEMENT>));
	}

	/// <summary>
	/// Subclass hooks. The base versions assert, so each hook the subclass's lists and tabs reach
	/// has to be overridden.
	/// </summary>
	virtual protected void SetupListElement( _TYPE id, _LEST_ELEMENT ctrlListElement){ Global.Assert( false);}
	virtual protected void SelectListElement( _TYPE id, _LEST_ELEMENT ctrlListElement){ Global.Assert( false);}
	virtual protected void UnselectListElement( _TYPE id, _LEST_ELEMENT ctrlListElement){ Global.Assert( false);}
	
	virtual protected string GetTabSpriteName( int tabID){ Global.Assert( false); return null;}
	
	virtual protected void FilterList( int tabID, CSortFilertDefs.CFilterParam filterParam){ Global.Assert( false);}
	virtual protected bool IsFilter( int tabID){ Global.Assert( false); return false;}
	
	/// <summary>
	/// Called once by Create, after the initial selection is applied.
	/// </summary>
	virtual protected void SortDefault(){

	}
	/// <summary>
	/// Handed to both sort dialogs as their sort callback.
	/// </summary>
	virtual protected void SortFunc( CSortFilertDefs.ORDER_TYPE type, CSortFilertDefs.ORDER_COM com, SORT_OPT opt) {
		Debug.Log( "Dummy SortFunc");
	}


	// 特に重要なこと　初期フォーカスIDを取るには　これを使うこと
	public bool GetIDInitForcusID( ref _TYPE ID){
		if( initFocusID != INVALID_INIT_FORCUS_ID){
			var igl = itemList[initFocusID].GetComponent<CUIListElementControllerBase>();
			var userId = igl.GetUserId ();
			ID	= idList[userId];
			return true;
		}
		return false;
	}

	protected void TouchListElement( int userID){
		// userID is an index into idList; the same index picks the element controller.
		Global.Assert( userID < idList.Count);

		_TYPE id = idList[ userID];
		// Only a different id moves the cursor. It drops any initial focus, removes the old cursor
		// if its id is still listed, and stores the new id.
		if( id.CompareTo( selectID) != 0) {
			// 違うIDのボタンが押下されたらフォーカスしてくる値を消す
			if( initFocusID != INVALID_INIT_FORCUS_ID){
				var igl = itemList[initFocusID].GetComponent<CUIListElementControllerBase>();
				igl.SetCursor( false);
				initFocusID = INVALID_INIT_FORCUS_ID;
			}
			
			var indexPrev = idList.IndexOf( selectID);
			// 選択前のもののカーソルを消す
			if( indexPrev >= 0){
				listElementObjectList[ indexPrev].SetCursor( false);
			}
			// 選択したものにカーソルを出す
			listElementObjectList[ userID].SetCursor( true);
			// 保持していた値を更新する
			selectID = id;
		}

		int indexSelect = selectedIDList.IndexOf( id);
		if( indexSelect == -1) {					// 未選択状態
			
			if( IsMultiSelect()){
				// 複数選択のモード
				if( selectedIDList.Count < selectedNum){		// 選択可能数を超えない
					SelectListElement( id, listElementObjectList[ userID]);
					if( listElementObjectList[ userID].GetState() == CUIListElementControllerBase.STATE.NORMAL) {
						listElementObjectList[ userID].SetState( CUIListElementControllerBase.STATE.SELECTED);
					}
					selectedIDList.Add( id);					// 現在選択中☆
				}
			}else{
				// 単数選択のモード
				// 選択しすぎなので先行選択対象を非選択状態に解除
				if( selectedIDList.Count > 0){
					var SID = selectedIDList[0];
					var index = idList.IndexOf( SID);
					UnselectListElement( SID, listElementObjectList[ index]);
					if( listElementObjectList[ index].GetState() == CUIListElementControllerBase.STATE.SELECTED){
						listElementObjectList[ index].SetState( CUIListElementControllerBase.STATE.NORMAL);
					}
					selectedIDList.Clear();
				}
				SelectListElement( id, listElementObjectList[ userID]);
				if( listElementObjectList[ userID].GetState() == CUIListElementControllerBase.STATE.NORMAL) {
					listElementObjectList[ userID].SetState( CUIListElementControllerBase.STATE.SELECTED);
				}
				selectedIDList.Add( id);					// 現在選択中☆
			}
		} else {									// すでに選択状態
			// A second touch unselects in multi mode. In single mode the one selected item stays
			// selected.
			if( IsMultiSelect()){
				// 複数選択のモードで選択中は選択解除
				UnselectListElement( id, listElementObjectList[ userID]);
				if( listElementObjectList[ userID].GetState() == CUIListElementControllerBase.STATE.SELECTED) {
					listElementObjectList[ userID].SetState( CUIListElementControllerBase.STATE.NORMAL);
				}
				selectedIDList.RemoveAt( indexSelect);
			} else {
				// 単数選択のモードで選択中はなにもしない
			}
		}

		UpdateButtons();
	}



	// TabButtonとClearBUttonのステータスを変更する 下段ボタンは消えてる可能性があるので注意
	protected void UpdateButtons() {
		bool isEnable = selectedIDList.Count > 0;
		for( int i=0 ; i<NUM_TAB_BUTTON ; i++ ) {
			if( this.tabID[i] == INVALID_TAB_ID) { continue; }
			if( ctrlTabBtn[i].GetState() == CUIMenuButtonController.STATE.DISABLE) { continue; }
			if( currentTabIndex == i) {
				ctrlTabBtn[i].SetState( CUIMenuButtonController.STATE.SELECTED);
			} else {
				ctrlTabBtn[i].SetState( CUIMenuButtonController.STATE.NORMAL);
			}
		}
		ctrlClearBtn.SetState( isEnable ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
		ctrlClearBtn.SetEnableTouch( isEnable);
	}
	



	protected bool IsMultiSelect()		{ return isMultiSelect; }
	/// <summary>
	/// Element user ids are 0 and up, tabs fill -16 to -11, and sort and clear are single values.
	/// </summary>
	protected bool IsIDUserID( int userID)		{ return 0        <= userID; }
	protected bool IsTabUserID( int userID)		{ return (int)COMMAND.TAB_5 <= userID && userID <= (int)COMMAND.TAB_0; }
	protected bool IsSortUserID( int userID)	{ return userID == (int)COMMAND.SORT; }
	protected bool IsClearUserID( int userID)	{ return userID == (int)COMMAND.CLEAR; }

	// ソートダイアログを表示
	protected void OpenSortDialog() {
		// An active screen mask means another modal is open, so the dialog is not created.
		if( CUIScreenMask.IsActive()) { return; }
		
		// The global setting picks the filter-capable dialog, which also gets FilterList and the
		// current tab id. Otherwise a sort-only dialog is used.
		if( CSortFilertDefs.IsSortFilter()) {
			int tabID = this.tabID[currentTabIndex];
			sortFilterDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG) as CUISortFilterDialog;
			CUISortFilterDialog.Description dialogDesc = new CUISortFilterDialog.Description( partsID, (int)COMMAND.RETURN_SORT_DIALOG, SortFunc, FilterList, tabID);
			sortFilterDialog.Create ( dialogDesc);
		} else {
			sortDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.SORT_DIALOG) as CUISortDialog;
			CUISortDialog.Description dialogDesc = new CUISortDialog.Description( partsID, (int)COMMAND.RETURN_SORT_DIALOG, SortFunc);
			sortDialog.Create ( dialogDesc);
		}
		// A half-transparent black mask at depth 99 blocks other input until the
		// RETURN_SORT_DIALOG branch clears it on destroy.
		CUIScreenMask.SetActive( true);
		CUIScreenMask.SetDepth(99);
		CUIScreenMask.SetColorColorMask( new Color( 0f, 0f, 0f, 0.5f));
	}
}
