/*
 * Runs a paged grid of list elements in which the user moves a cursor and picks one or several
 * IDs, with up to six tab buttons, a sort button and a clear button around it. Create copies the
 * Description's ID list, lays out one reusable element controller per grid slot and derives the
 * list area from fixed header and footer heights. InitSub must run first, because Create uses the
 * buttons and labels it builds. Clicks arrive in OnClick as user IDs: non-negative values are slot
 * indices and negative ones are COMMAND values. Page changes go through Reposition and ChangePage,
 * which rebind slots from idListCopy starting at topPage and redraw cursor and selection from
 * selectID and selectedIDList, while per-item setup, selection visuals, tab sprites and filtering
 * come from virtual methods that derived pages replace.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 単純なリストの他に追加された機能のあるリストです。
/// 子要素のListElementも_LEST_ELEMENTを生成する事でここで管理になります。
/// </summary>
public class CUISelectListPage<_TYPE, _LEST_ELEMENT> : CUIListRoot_Page<_TYPE>
    where _TYPE : IComparable
    where _LEST_ELEMENT : CUIListElementControllerBase
{
    /// <summary>
    /// User IDs sent by the buttons: slot indices are 0 and up, tab i sends TAB_0 - i (so -11 down
    /// to -16), and the remaining commands sit below that range, so the Is...UserID checks never
    /// overlap.
    /// </summary>
    private enum COMMAND
    {
        ID_START = 0,
        TAB_0 = -11,
        TAB_1 = -12,
        TAB_2 = -13,
        TAB_3 = -14,
        TAB_4 = -15,
        TAB_5 = -16,

        SORT = -17,
        CLEAR = -18,

        RETURN_SORT_DIALOG = -100,
        RETURN_SELPAGE_DIALOG = -110,
        OK_SELPAGE_DIALOG = -111,
    }

    /// <summary>
    /// Indexes into uiPartsList; SELECT_LIST is the frame that holds the tabs, the count labels and
    /// the bottom buttons.
    /// </summary>
    private enum PARTS
    {
        LIST = 0,
        SELECT_LIST,
    }

    /// <summary>
    /// Settings for Create; each setter returns the same instance, so calls can be chained after
    /// the constructor.
    /// </summary>
    public class Description
    {
        public CUIManager.UI_PARTS_ID partsID = CUIManager.UI_PARTS_ID.NUM;
        /// <summary>
        /// Default frame position and size; Create derives the list area height and every button
        /// position from this size.
        /// </summary>
        public CUIDescriptionPosSize scr = new CUIDescriptionPosSize(0, 0, 1008, 763);
        public List<_TYPE> idList;
        /// <summary>
        /// Create keeps a reference to this list, so its truncation and all later taps edit this
        /// same list object.
        /// </summary>
        public List<_TYPE> initSelectedIDList = new List<_TYPE>();
        /// <summary>
        /// Upper limit on selected IDs; a value above 1 makes Create switch to multi-select.
        /// </summary>
        public int selectedNum = 1;
        /// <summary>
        /// One entry per tab button; INVALID_TAB_ID hides that button, and if all six are invalid
        /// the list grows into the tab row.
        /// </summary>
        public int[] tabID = new int[] { INVALID_TAB_ID, INVALID_TAB_ID, INVALID_TAB_ID, INVALID_TAB_ID, INVALID_TAB_ID, INVALID_TAB_ID };
        public int initTabIndex = 0;
        public bool isMultiSelect = false;
        public bool enableSort = true;
        /// <summary>
        /// Index into idList of the element that gets the first cursor, or INVALID_INIT_FORCUS_ID
        /// for none.
        /// </summary>
        public int initFocusID = INVALID_INIT_FORCUS_ID;
        public bool showContainerNum = true;
        public UI.ANIM_IN animIn = UI.ANIM_IN.SLIDE_FROM_RIGHT;
        public UI.ANIM_OUT animOut = UI.ANIM_OUT.SLIDE_TO_RIGHT;
        /// <summary>
        /// Columns and rows of the grid; their product is the slots per page used in all the page
        /// arithmetic.
        /// </summary>
        public SVectorI2 itemWH = new SVectorI2(0, 0);
        /// <summary>
        /// When false, the creation loop skips SetupListElement; Reposition still rebinds elements
        /// on later page changes.
        /// </summary>
        public bool isSetupListElement = true;
        public Description(CUIManager.UI_PARTS_ID id, List<_TYPE> list)
        {
            partsID = id;
            idList = list;
        }
        public Description Position(float x, float y)
        {
            scr.pos.v.Set(x, y);
            return this;
        }
        public Description Size(float w, float h)
        {
            scr.size.v.Set(w, h);
            return this;
        }
        public Description SelectedIDList(List<_TYPE> list)
        {
            initSelectedIDList = list;
            return this;
        }
        public Description SelectedNum(int num)
        {
            selectedNum = num;
            return this;
        }
        public Description TabID(int[] tabID)
        {
            this.tabID = tabID;
            return this;
        }
        public Description InitTabIndex(int id)
        {
            initTabIndex = id;
            return this;
        }
        public Description DisableSort()
        {
            enableSort = false;
            return this;
        }
        public Description InitFocusID(int id)
        {
            initFocusID = id;
            return this;
        }
        public Description HiddenContainerNum()
        {
            showContainerNum = false;
            return this;
        }
        public Description SetSingleSelect()
        {
            isMultiSelect = false;
            return this;
        }
        public Description SetMultiSelect()
        {
            isMultiSelect = true;
            return this;
        }
        public Description AnimIn(UI.ANIM_IN a)
        {
            animIn = a;
            return this;
        }
        public Description AnimOut(UI.ANIM_OUT a)
        {
            animOut = a;
            return this;
        }
        public Description ItemWH(int w, int h)
        {
            itemWH.Set(w, h);
            return this;
        }

        public Description DisableSetupListElement()
        {
            isSetupListElement = false;
            return this;
        }
    };

    private const int INVALID_TAB_ID = -1;
    private const int NUM_TAB_BUTTON = 6;
    /// <summary>
    /// BASE_HEADER_H shrinks the base sprite, while LIST_HEADER_H and LIST_FOOTER_H are cut from
    /// the frame height to get the list area.
    /// </summary>
    private const float BASE_HEADER_H = 45;
    private const float LIST_HEADER_H = 142;
    private const float LIST_FOOTER_H = 109;
    private const float DISABLE_TAB_H = 53; // タブ非表示時に調整する必要な大きさ
    private const float DISABLE_NUM_H = 37; // 所持数表示非表示時に調整する必要な大きさ

    public const int INVALID_INIT_FORCUS_ID = -1;
    protected GameObject prefabListElement;
    protected List<_TYPE> selectedIDList;
    protected bool isMultiSelect;
    protected Vector2 itemSize = Vector2.zero;

    protected CUIManager.UI_PARTS_ID partsID = CUIManager.UI_PARTS_ID.NUM;
    protected int selectedNum = 1;

    protected int[] tabID = new int[] { INVALID_TAB_ID, INVALID_TAB_ID, INVALID_TAB_ID
        , INVALID_TAB_ID, INVALID_TAB_ID, INVALID_TAB_ID };

    /// <summary>
    /// True when every tabID entry is INVALID_TAB_ID; Create then enlarges the list area and moves
    /// the count label up.
    /// </summary>
    protected bool allInvalidTab = true;
    /// <summary>
    /// Index into tabID of the highlighted tab; OnClick ignores a repeated tap on the same tab, and
    /// OpenSortDialog reads tabID at this index.
    /// </summary>
    protected int currentTabIndex = -1;
    /// <summary>
    /// Set by TouchListElement to the tapped ID; ChangePage and ChangeFilter compare list entries
    /// with it to place the cursor.
    /// </summary>
    private _TYPE _selectID = default(_TYPE);
    public _TYPE selectID
    {
        get { return _selectID; }
        protected set { _selectID = value; }
    }
    /// <summary>
    /// Stays set until the first tap on a different element, which clears it together with the
    /// cursor it drew.
    /// </summary>
    public int initFocusID = INVALID_INIT_FORCUS_ID;
    public _TYPE initFocusContainerID = default(_TYPE);

    /// <summary>
    /// Controls whether Reposition calls SetupListElement; Create clears it for one Reposition call
    /// because its own loop has just set the elements up.
    /// </summary>
    protected bool isSetup = true;
    protected bool isSetupListElement = true;
    /// <summary>
    /// One controller per grid slot, created once in Create and rebound as topPage moves; slot i
    /// shows idListCopy[topPage + i].
    /// </summary>
    protected List<_LEST_ELEMENT> listElementObjectList = new List<_LEST_ELEMENT>();
    /// <summary>
    /// A separate list with the same elements as Description.idList; paging, IndexOf lookups and
    /// taps all work on this copy.
    /// </summary>
    protected List<_TYPE> idListCopy;
    protected CUIMenuButtonController[] ctrlTabBtn = new CUIMenuButtonController[NUM_TAB_BUTTON];
    protected GameObject goSelectList;
    protected GameObject goSelectListBase;
    protected UISprite sprSelectListBase;
    protected GameObject goSprNumBase;
    protected UILabel lblLblNum;
    protected UILabel lblLblNumMax;
    protected UILabel lblLblNumSlash;
    protected CUIMenuButtonController ctrlSortBtn;
    protected CUIMenuButtonController ctrlClearBtn;
    protected CUISortFilterDialog sortFilterDialog;
    protected CUISortDialog sortDialog;
    protected CUISelectPage selectPage;
    /// <summary>
    /// Every button made in InitSub, kept so DestroySub can destroy them.
    /// </summary>
    private List<GameObject> btns = new List<GameObject>();

    /// <summary>
    /// Calls the base handler first, then dispatches on the range of userID; only one branch runs
    /// per click.
    /// </summary>
    public override void OnClick(int userID)
    {
        base.OnClick(userID);

        if (IsIDUserID(userID))
        {
            TouchListElement(userID);
        }
        else
            if (IsTabUserID(userID))
            {
                // Maps the tab user ID back to its index: userID -13 gives -(-13 - (-11)) = 2.
                // currentTabIndex changes before the validity check, but FilterList and the button
                // refresh run only for a valid tab ID.
                int index = -(userID - (int)COMMAND.TAB_0);
                Global.Assert(index < NUM_TAB_BUTTON);
                if (index != currentTabIndex)
                {
                    currentTabIndex = index;
                    int tabID = this.tabID[index];
                    if (tabID != INVALID_TAB_ID)
                    {
                        // Filters with a default filter parameter, then refreshes the tabs so the
                        // tapped one shows SELECTED.
                        FilterList(tabID, new CSortFilertDefs.CFilterParam());
                        UpdateButtons();
                    }
                }
            }
            else
                if (IsSortUserID(userID))
                {
                    // An open dialog of either kind blocks a second one; OpenSortDialog also
                    // returns early while the screen mask is up.
                    if (sortDialog == null
                        && sortFilterDialog == null)
                    {
                        OpenSortDialog();
                    }
                }
                else
                    if (IsSelectPageUserID(userID))
                    {
                        // The page picker opens only when there is more than one page to choose
                        // from.
                        if (selectPage == null
                            && maxPage > 1)
                        {
                            OpenSelectPage();
                        }
                    }
                    else
                        if (IsClearUserID(userID))
                        {
                            // Only selected IDs whose index falls on the current page have a live
                            // slot to reset; e.g. with 12 slots per page and topPage 12, index 15
                            // maps to slot 15 % 12 = 3. Off-page selections are simply removed by
                            // the Clear below.
                            int numInPage = itemWH.x * itemWH.y;
                            foreach (_TYPE v in selectedIDList)
                            {
                                int idxInList = idListCopy.IndexOf(v);
                                if (topPage <= idxInList && idxInList < topPage + numInPage)
                                {
                                    UnselectListElement(v, listElementObjectList[idxInList % numInPage]);
                                    if (listElementObjectList[idxInList % numInPage].GetState() == CUIListElementControllerBase.STATE.SELECTED)
                                    {
                                        listElementObjectList[idxInList % numInPage].SetState(CUIListElementControllerBase.STATE.NORMAL);
                                    }
                                }
                            }

                            selectedIDList.Clear();
                            UpdateButtons();
                        }
                        else
                            if (userID == (int)COMMAND.RETURN_SORT_DIALOG)
                            {
                                if (sortFilterDialog != null)
                                {
                                    sortFilterDialog.callbackDestroyFunc = () =>
                                    {
                                        CUIScreenMask.SetActive(false);
                                    };
                                    sortFilterDialog.DestroyUIParts();
                                    sortFilterDialog = null;
                                }
                                if (sortDialog != null)
                                {
                                    sortDialog.callbackDestroyFunc = () =>
                                    {
                                        CUIScreenMask.SetActive(false);
                                    };
                                    sortDialog.DestroyUIParts();
                                    sortDialog = null;
                                }
                            }
                            else
                                if (userID == (int)COMMAND.RETURN_SELPAGE_DIALOG
                                    || userID == (int)COMMAND.OK_SELPAGE_DIALOG)
                                {
                                    if (selectPage != null)
                                    {
                                        // Only OK adopts the picked page; e.g. with a 4 x 3 grid
                                        // and numPage 2, topPage becomes 12 * 2 = 24. Slots are
                                        // rebound before ChangePage reads their state, then the
                                        // page display is updated.
                                        if (userID == (int)COMMAND.OK_SELPAGE_DIALOG)
                                        {
                                            numPage = selectPage.numPage;
                                            topPage = itemWH.x * itemWH.y * numPage;
                                            Reposition();
                                            ChangePage();
                                            DispPage();
                                        }
                                        selectPage.callbackDestroyFunc = () =>
                                        {
                                            CUIScreenMask.SetActive(false);
                                        };
                                        selectPage.DestroyUIParts();
                                        selectPage = null;
                                    }
                                }
    }

    /// <summary>
    /// Builds the fixed parts of the frame once; Create and UpdateButtons assume these fields are
    /// filled, so this has to run before them.
    /// </summary>
    public override void InitSub()
    {
        base.InitSub();

        goSelectList = uiPartsList[(int)PARTS.SELECT_LIST];
        // Children are found by name, so the SELECT_LIST prefab must contain these names;
        // FindChild returns null otherwise and the following calls throw.
        goSelectListBase = goSelectList.transform.FindChild("SprBase").gameObject;
        sprSelectListBase = goSelectListBase.GetComponent<UISprite>();
        goSprNumBase = goSelectList.transform.FindChild("SprNumBase").gameObject;
        lblLblNum = goSprNumBase.transform.FindChild("LblNum").GetComponent<UILabel>();
        lblLblNumMax = goSprNumBase.transform.FindChild("LblNumMax").GetComponent<UILabel>();
        lblLblNumSlash = goSprNumBase.transform.FindChild("LblNumSlash").GetComponent<UILabel>();

        GameObject prefabBtnObj = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/MenuButton") as GameObject;

        // All six tab buttons are created hidden; Create shows only those with a valid tab ID.
        for (int i = 0; i < NUM_TAB_BUTTON; ++i)
        {
            GameObject subObj = CSingleton<CInstanceManager>.Instance.Instantiate(prefabBtnObj) as GameObject;
            CUIUtl.SetChild(subObj, goSelectList);
            ctrlTabBtn[i] = subObj.GetComponent<CUIMenuButtonController>();
            ctrlTabBtn[i].SetSize(168, 100);
            ctrlTabBtn[i].AdjustDepthWidget(2);
            ctrlTabBtn[i].SetActive(false);

            btns.Add(subObj);
        }

        UIAtlas atlasCommon = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon");

        {
            // Sort and clear reuse the tab button prefab and size but get their own sprites; both
            // stay hidden until Create decides.
            GameObject obj = CSingleton<CInstanceManager>.Instance.Instantiate(prefabBtnObj) as GameObject;
            CUIUtl.SetChild(obj, goSelectList);
            ctrlSortBtn = obj.GetComponent<CUIMenuButtonController>();
            ctrlSortBtn.SetSize(168, 100);
            ctrlSortBtn.AdjustDepthWidget(2);
            ctrlSortBtn.SetBaseSprite(atlasCommon, "90_btn_list_hyouji_0", UISprite.Type.Simple);
            ctrlSortBtn.SetActive(false);
            btns.Add(obj);
        }

        {
            GameObject obj = CSingleton<CInstanceManager>.Instance.Instantiate(prefabBtnObj) as GameObject;
            CUIUtl.SetChild(obj, goSelectList);
            ctrlClearBtn = obj.GetComponent<CUIMenuButtonController>();
            ctrlClearBtn.SetSize(168, 100);
            ctrlClearBtn.AdjustDepthWidget(2);
            ctrlClearBtn.SetBaseSprite(atlasCommon, "90_btn_list_clear_0", UISprite.Type.Simple);
            ctrlClearBtn.SetActive(false);
            btns.Add(obj);
        }
    }

    /// <summary>
    /// Destroys the buttons made in InitSub and empties btns, so a second DestroySub touches
    /// nothing.
    /// </summary>
    protected override void DestroySub()
    {
        base.DestroySub();
        btns.ForEach((GameObject go) =>
        {
            GameObject.Destroy(go);
        });
        btns.Clear();
    }

    /// <summary>
    /// Adds a slide for the SELECT_LIST frame only for the slide-from-right mode; other modes are
    /// left to the base.
    /// </summary>
    public override void ExecuteAnimIn()
    {
        base.ExecuteAnimIn();
        if (animIn == UI.ANIM_IN.SLIDE_FROM_RIGHT)
        {
            SetAnimationSlideRight(true, new GameObject[] { uiPartsList[(int)PARTS.SELECT_LIST] });
        }
    }

    public override void ExecuteAnimOut()
    {
        base.ExecuteAnimOut();
        if (animOut == UI.ANIM_OUT.SLIDE_TO_RIGHT)
        {
            SetAnimationSlideRight(false, new GameObject[] { uiPartsList[(int)PARTS.SELECT_LIST] });
        }
    }

    /// <summary>
    /// The touch lock covers each slot's BoxCollider and the sort and clear buttons, not the tab
    /// buttons. Setting it before InitSub throws, since the two button controllers are still null.
    /// </summary>
    public override bool enableTouch
    {
        set
        {
            base.enableTouch = value;
            foreach (_LEST_ELEMENT obj in listElementObjectList)
            {
                if (obj.GetComponent<BoxCollider>())
                {
                    obj.GetComponent<BoxCollider>().enabled = value;
                }
            }

            ctrlSortBtn.collider.enabled = value;
            ctrlClearBtn.collider.enabled = value;
        }
    }

    /// <summary>
    /// Copies the settings, builds the base list, lays out the slots, positions the frame and
    /// buttons, restores the first selection and focus, then prepares the slide-in.
    /// </summary>
    public void Create(Description description)
    {
        partsID = description.partsID;
        selectedIDList = description.initSelectedIDList;
        selectedNum = description.selectedNum;
        // More initial selections than the limit trips the assert and cuts the tail, e.g. 3 IDs
        // with selectedNum 2 keep the first two.
        if (selectedIDList.Count > selectedNum)
        {
            Global.Assert(false);
            selectedIDList.RemoveRange(selectedNum, selectedIDList.Count - selectedNum);
        }

        // FindAll with an always-true predicate returns a new list with every element in the same
        // order.
        idListCopy = description.idList.FindAll(id => { return true; });

        allInvalidTab = true;
        for (int i = 0; i < NUM_TAB_BUTTON; ++i)
        {
            tabID[i] = description.tabID[i];
            if (tabID[i] == INVALID_TAB_ID)
            {
                continue;
            }
            allInvalidTab = false;
        }

        isMultiSelect = description.isMultiSelect;
        // A single-select page cannot hold more than one ID, so a limit above 1 trips the assert
        // and switches to multi-select.
        if (!isMultiSelect
            && selectedNum > 1)
        {
            Global.Assert(false);
            isMultiSelect = true;
        }

        // The list area lies between header and footer and is centred below the header; with the
        // default height 763, listH = 763 - 142 - 109 = 512 and listYoffset = -142 - 256 = -398.
        float listH = description.scr.size.y - LIST_HEADER_H - LIST_FOOTER_H;
        Global.Assert(listH > 0);
        float listYoffset = -LIST_HEADER_H - listH / 2;
        // Hidden rows give their space to the list: no tabs turns the example into listH 565 and
        // offset -371.5, and hiding the count adds 37 and 18.5 more.
        if (allInvalidTab)
        {
            listH += DISABLE_TAB_H;
            listYoffset += DISABLE_TAB_H / 2;
        }
        if (!description.showContainerNum)
        {
            listH += DISABLE_NUM_H;
            listYoffset += DISABLE_NUM_H / 2;
        }

        CUIListRoot_Page<_TYPE>.Description desc = new CUIListRoot_Page<_TYPE>.Description(description.partsID, description.idList)
            .Position(description.scr.pos.x, (description.scr.pos.y + listYoffset))
            .Size(description.scr.size.x, listH)
            .ItemPadding(4, 4)
            .ItemWH(description.itemWH.x, description.itemWH.y);

        // The base list receives Description.idList itself, not idListCopy.
        Create(desc);

        isSetupListElement = description.isSetupListElement;

        // Loads the prefab once; GetObjectListElement instantiates a copy of it for each slot.
        GetPrefabListElement();

        bool first = true;
        float leftTopX = 0f;
        float leftTopY = 0f;

        // Creates at most one page of slots; when the ID list is shorter, later slots are never
        // made, so listElementObjectList can hold fewer than itemWH.x * itemWH.y entries.
        for (int y = 0; y < description.itemWH.y; ++y)
        {
            for (int x = 0; x < description.itemWH.x; ++x)
            {
                int index = description.itemWH.x * y + x;
                if (index >= idListCopy.Count)
                {
                    continue;
                }
                GameObject listElementObject = GetObjectListElement(index);
                Global.Assert(listElementObject != null);

                CUIUtl.ChangeLayerAllChildren(listElementObject, "UINormal"); // これをしないとボタンが入らない
                listElementObject.transform.parent = uiParts.transform;
                listElementObject.transform.localPosition = Vector3.zero;
                listElementObject.transform.localScale = Vector3.one;
                listElementObject.SetActive(true);

                // The first element's widget bounds fix the cell size for every slot. Columns
                // start 74 units in from the left edge, and cells are spaced by their size plus 8.
                if (first)
                {
                    Bounds b = NGUIMath.CalculateRelativeWidgetBounds(listElementObject.transform);
                    itemSize.x = b.size.x;
                    itemSize.y = b.size.y;
                    leftTopX = -description.scr.size.x / 2 + 74 + itemSize.x / 2;
                    // With the default offset of -398, the top row's centre lands at y 199.
                    leftTopY = -listYoffset / 2;
                    first = false;
                }
                listElementObject.transform.SetLocalPosXY(leftTopX + (itemSize.x + 8) * x,
                    leftTopY - (itemSize.y + 8) * y);

                _LEST_ELEMENT ctrlListElement = listElementObject.GetComponent<_LEST_ELEMENT>();
                ctrlListElement.SetCallOnClick(CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM);
                if (isSetupListElement)
                    SetupListElement(idListCopy[index], ctrlListElement);
                // The slot index becomes the user ID, which is how OnClick recognises a tap on an
                // element.
                ctrlListElement.SetPartsUserId(partsID, index);

                listElementObjectList.Add(ctrlListElement);
            }
        }
        CUIUtl.AdjustDepthWidget(uiParts, 2);

        goSelectList.transform.SetLocalPosY(description.scr.pos.y);
        // The base sprite covers the frame minus the top header. Sort shows only with enableSort
        // and Clear only in multi-select, so with both off there is no bottom button row and the
        // sprite is 100 shorter.
        float sprH = description.scr.size.y - BASE_HEADER_H;
        if (IsMultiSelect() && description.enableSort)
        {
            sprSelectListBase.spriteName = "90_list_base_2";
        }
        else
            if (IsMultiSelect() || description.enableSort)
            {
                sprSelectListBase.spriteName = "90_list_base_0";
            }
            else
            {
                sprSelectListBase.spriteName = "90_list_base_1";
                sprH -= 100;
            }
        sprSelectListBase.height = (int)sprH;

        goSprNumBase.SetActive(description.showContainerNum);
        // The count label sits at y -105 and moves up 53 into the unused tab row when there are no
        // tabs.
        goSprNumBase.transform.SetLocalPosY(-105 + (allInvalidTab ? DISABLE_TAB_H : 0));

        UIAtlas atlasCommon = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon");

        for (int i = 0; i < NUM_TAB_BUTTON; ++i)
        {
            if (tabID[i] == INVALID_TAB_ID)
            {
                continue;
            }
            ctrlTabBtn[i].SetActive(true);
            // Tabs are 168 wide and start 84 from the left edge, so tab i is centred at -width/2 +
            // 84 + 168 * i, 50 below the top.
            ctrlTabBtn[i].SetPosition(-description.scr.size.x / 2 + 84 + 168 * i, -50f);
            ctrlTabBtn[i].SetBaseSprite(atlasCommon, GetTabSpriteName(tabID[i]), UISprite.Type.Simple);
            ctrlTabBtn[i].SetPartsUserId(partsID, (int)COMMAND.TAB_0 - i);
            // IsFilter decides whether a tab can be used; a disabled tab keeps its DISABLE state
            // because UpdateButtons skips it.
            if (IsFilter(tabID[i]))
            {
                ctrlTabBtn[i].SetState(CUIMenuButtonController.STATE.NORMAL);
                ctrlTabBtn[i].SetEnableTouch(true);
            }
            else
            {
                ctrlTabBtn[i].SetState(CUIMenuButtonController.STATE.DISABLE);
                ctrlTabBtn[i].SetEnableTouch(false);
            }
        }
        // The first tab index is only stored here; its highlight appears when UpdateButtons runs
        // further down.
        currentTabIndex = description.initTabIndex;

        // btnNum counts the bottom buttons already placed; Clear moves one 168-wide slot right
        // when Sort is shown, and both sit 54 above the frame bottom.
        int btnNum = 0;
        ctrlSortBtn.SetActive(description.enableSort);
        ctrlSortBtn.SetPosition(-description.scr.size.x / 2 + 8 + (btnNum) * 168 + 84,
            -description.scr.size.y + 4 + 50);
        ctrlSortBtn.SetPartsUserId(partsID, (int)COMMAND.SORT);
        ctrlSortBtn.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;
        if (description.enableSort) btnNum++;
        ctrlClearBtn.SetActive(IsMultiSelect());
        ctrlClearBtn.SetPosition(-description.scr.size.x / 2 + 8 + (btnNum) * 168 + 84,
            -description.scr.size.y + 4 + 50);
        ctrlClearBtn.SetPartsUserId(partsID, (int)COMMAND.CLEAR);
        ctrlClearBtn.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;

        // Marks initially selected IDs whose index is on the current page with the derived select
        // visual, and with SELECTED if the slot is still NORMAL.
        selectedIDList.ForEach(id =>
        {
            int idxInList = idListCopy.IndexOf(id);
            if (topPage <= idxInList && idxInList < topPage + (itemWH.x * itemWH.y))
            {
                SelectListElement(id, listElementObjectList[idxInList]);
                if (listElementObjectList[idxInList].GetState() == CUIListElementControllerBase.STATE.NORMAL)
                {
                    listElementObjectList[idxInList].SetState(CUIListElementControllerBase.STATE.SELECTED);
                }
            }
        }
        );

        // Lets a derived page apply its default order; the base does nothing.
        SortDefault();

        // The focus ID is an index into idListCopy; the element at that index is remembered, so
        // the cursor can follow it across pages.
        if (description.initFocusID != CUISelectListPage<_TYPE, _LEST_ELEMENT>.INVALID_INIT_FORCUS_ID)
        {
            this.initFocusID = description.initFocusID;
            this.initFocusContainerID = idListCopy[this.initFocusID];
            if (topPage <= this.initFocusID
                && this.initFocusID < topPage + (this.itemWH.x * this.itemWH.y))
            {
                int numInPage = this.itemWH.x * this.itemWH.y;
                listElementObjectList[(this.initFocusID) % numInPage].SetCursor(true);
            }
        }

        // Reposition runs with isSetup cleared, so slots are only shown or hidden, without a
        // second SetupListElement call.
        UpdateButtons();
        isSetup = false;
        Reposition();
        isSetup = true;

        animIn = description.animIn;
        animOut = description.animOut;
        SelfClassSetupAnimationIn(typeof(CUISelectList<_TYPE, _LEST_ELEMENT>));
    }

    /// <summary>
    /// Shows each created slot whose index topPage + index is in range and hides the rest; e.g. 30
    /// IDs, 12 slots and topPage 24 leave slots 0 to 5 visible and 6 to 11 hidden.
    /// </summary>
    protected override void Reposition()
    {
        for (int y = 0; y < itemWH.y; ++y)
        {
            for (int x = 0; x < itemWH.x; ++x)
            {
                int index = itemWH.x * y + x;
                if (index >= listElementObjectList.Count)
                {
                    continue;
                }
                int currentIndex = topPage + index;
                if (currentIndex < idListCopy.Count)
                {
                    listElementObjectList[index].gameObject.SetActive(true);
                    if (isSetup)
                        SetupListElement(idListCopy[currentIndex], listElementObjectList[index]);
                }
                else
                {
                    listElementObjectList[index].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Redraws cursor and selection after topPage changes; Reposition is expected to have rebound
    /// the slots first.
    /// </summary>
    protected override void ChangePage()
    {
        int numInPage = itemWH.x * itemWH.y;
        // While the first focus is still set, the cursor goes to the slot whose ID matches it and
        // is cleared on the others.
        if (initFocusID != INVALID_INIT_FORCUS_ID)
        {
            for (int i = topPage; i < topPage + numInPage && i < idListCopy.Count; ++i)
            {
                if (initFocusContainerID.CompareTo(idListCopy[i]) == 0)
                {
                    listElementObjectList[i - topPage].SetCursor(true);
                }
                else
                {
                    listElementObjectList[i - topPage].SetCursor(false);
                }
            }
        }
        // フォーカス表示・非表示
        int idxInList = idListCopy.IndexOf(selectID);
        // The tapped ID's cursor is shown when its index is on this page; otherwise the slot its
        // index maps to by idx % numInPage loses its cursor.
        if (idxInList >= 0)
        {
            if (topPage <= idxInList && idxInList < topPage + numInPage)
            {
                listElementObjectList[(idxInList) % numInPage].SetCursor(true);
            }
            else
            {
                listElementObjectList[(idxInList) % numInPage].SetCursor(false);
            }
        }

        // 選択状態表示
        for (int i = 0; i < selectedIDList.Count; ++i)
        {
            // Selected IDs that are off this page reset the slot their index maps to by idx %
            // numInPage.
            _TYPE id = selectedIDList[i];
            int idx = idListCopy.IndexOf(id);
            if (idx >= 0)
            {
                if (topPage > idx || idx >= topPage + numInPage)
                {
                    if (listElementObjectList[(idx) % numInPage].GetState() == CUIListElementControllerBase.STATE.SELECTED)
                    {
                        listElementObjectList[(idx) % numInPage].SetState(CUIListElementControllerBase.STATE.NORMAL);
                    }
                    UnselectListElement(id, listElementObjectList[(idx) % numInPage]);
                }
            }
        }
        // The reset pass runs before this select pass, so a slot shared by an off-page and an
        // on-page ID ends up selected; e.g. with 12 slots and topPage 12, index 3 clears slot 3,
        // then index 15 marks slot 3 again.
        for (int i = 0; i < selectedIDList.Count; ++i)
        {
            _TYPE id = selectedIDList[i];
            int idx = idListCopy.IndexOf(id);
            if (idx >= 0
                && topPage <= idx && idx < topPage + numInPage)
            {
                if (listElementObjectList[(idx) % numInPage].GetState() != CUIListElementControllerBase.STATE.SELECTED)
                {
                    listElementObjectList[(idx) % numInPage].SetState(CUIListElementControllerBase.STATE.SELECTED);
                }
                SelectListElement(id, listElementObjectList[(idx) % numInPage]);
            }
        }
    }

    /// <summary>
    /// For each visible slot after filtering, resets cursors and removes the selection visual from
    /// IDs not in selectedIDList; selected IDs are left as they are here.
    /// </summary>
    protected override void ChangeFilter()
    {
        int numInPage = itemWH.x * itemWH.y;
        for (int y = 0; y < itemWH.y; ++y)
        {
            for (int x = 0; x < itemWH.x; ++x)
            {
                int inPageIdx = itemWH.x * y + x;
                int idx = topPage + inPageIdx;
                if (idx < idListCopy.Count)
                {
                    _TYPE id = idListCopy[topPage + inPageIdx];
                    // With the first focus set, the whole page's cursors are recomputed for each
                    // visible slot; otherwise only a slot not holding selectID loses its cursor.
                    if (initFocusID != INVALID_INIT_FORCUS_ID)
                    {
                        for (int i = topPage; i < topPage + numInPage && i < idListCopy.Count; ++i)
                        {
                            if (initFocusContainerID.CompareTo(idListCopy[i]) == 0)
                            {
                                listElementObjectList[i - topPage].SetCursor(true);
                            }
                            else
                            {
                                listElementObjectList[i - topPage].SetCursor(false);
                            }
                        }
                    }
                    else if (selectID.CompareTo(id) != 0)
                    {
                        listElementObjectList[inPageIdx].SetCursor(false);
                    }

                    // Exists compares with CompareTo, so IDs that compare equal count as selected
                    // even if they are different objects.
                    if (!selectedIDList.Exists(selID => selID.CompareTo(id) == 0))
                    {
                        UnselectListElement(id, listElementObjectList[inPageIdx]);
                        if (listElementObjectList[inPageIdx].GetState() == CUIListElementControllerBase.STATE.SELECTED)
                        {
                            listElementObjectList[inPageIdx].SetState(CUIListElementControllerBase.STATE.NORMAL);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sorting reaches the list through SortFunc from the dialogs; this override adds nothing.
    /// </summary>
    protected override void ChangeSort()
    {
    }

    /// <summary>
    /// Base paging works on idListCopy, so it matches the order used by the slots.
    /// </summary>
    protected override void UpdatePage(CUIListRoot_Page<_TYPE>.COMMAND com)
    {
        UpdatePageIntenal(idListCopy, com);
    }

    protected override void ResetPage()
    {
        ResetPageInternal(idListCopy);
    }

    /// <summary>
    /// Binds an ID to a slot and is called from Create and Reposition; this body only fails the
    /// assert, so a derived page provides it.
    /// </summary>
    protected virtual void SetupListElement(_TYPE id, _LEST_ELEMENT ctrlListElement)
    {
        Global.Assert(false);
    }

    /// <summary>
    /// Applies the derived selected visual; each caller also moves a NORMAL slot to SELECTED next
    /// to this call.
    /// </summary>
    protected virtual void SelectListElement(_TYPE id, _LEST_ELEMENT ctrlListElement)
    {
        Global.Assert(false);
    }

    /// <summary>
    /// Reverse of SelectListElement; callers also move a SELECTED slot back to NORMAL.
    /// </summary>
    protected virtual void UnselectListElement(_TYPE id, _LEST_ELEMENT ctrlListElement)
    {
        Global.Assert(false);
    }

    /// <summary>
    /// Sprite for a tab ID, asked for by Create for each valid tab.
    /// </summary>
    protected virtual string GetTabSpriteName(int tabID)
    {
        Global.Assert(false);
        return null;
    }

    /// <summary>
    /// Called on tab taps and handed to the sort/filter dialog as a callback.
    /// </summary>
    protected virtual void FilterList(int tabID, CSortFilertDefs.CFilterParam filterParam)
    {
        Global.Assert(false);
    }

    /// <summary>
    /// Whether a tab ID can be used; false leaves its button disabled.
    /// </summary>
    protected virtual bool IsFilter(int tabID)
    {
        Global.Assert(false);
        return false;
    }

    protected virtual void SortDefault()
    {

    }
    /// <summary>
    /// Callback passed to both sort dialogs; the base only logs.
    /// </summary>
    protected virtual void SortFunc(CSortFilertDefs.ORDER_TYPE type, CSortFilertDefs.ORDER_COM com, SORT_OPT opt)
    {
        Debug.Log("Dummy SortFunc");
    }

    /// <summary>
    /// Reflection looks up a public static parameterless GetPrefabPath on the element type and
    /// invokes it with no instance; its string is the prefab path. Without such a method GetMethod
    /// returns null and the call throws.
    /// </summary>
    protected virtual void GetPrefabListElement()
    {
        prefabListElement = CSingleton<CPrefabManager>.Instance.GetPrefab(typeof(_LEST_ELEMENT).GetMethod("GetPrefabPath").Invoke(null, null) as string) as GameObject;
    }

    /// <summary>
    /// Makes a new instance of the loaded prefab for each slot; index is not used here.
    /// </summary>
    protected virtual GameObject GetObjectListElement(int index)
    {
        return CSingleton<CInstanceManager>.Instance.Instantiate(prefabListElement) as GameObject;
    }

    /// <summary>
    /// While a first focus is set, writes its remembered ID into ID and returns true; otherwise
    /// leaves ID unchanged and returns false.
    /// </summary>
    public bool GetIDInitForcusID(ref _TYPE ID)
    {
        if (initFocusID != CUISelectListPage<_TYPE, _LEST_ELEMENT>.INVALID_INIT_FORCUS_ID)
        {
            ID = initFocusContainerID;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// userID is the slot index on the current page, so topPage + userID is the tapped ID's index
    /// in idListCopy. Moves the cursor, toggles selection by single or multi mode, then refreshes
    /// the clear button.
    /// </summary>
    protected void TouchListElement(int userID)
    {
        Global.Assert(userID < itemWH.x * itemWH.y);
        _TYPE idInPage = idListCopy[topPage + userID];

        if (idInPage.CompareTo(selectID) != 0)
        {
            // The first tap on another element ends the first focus: every slot's cursor is
            // cleared and the focus is forgotten, so ChangePage and ChangeFilter stop drawing it.
            if (initFocusID != INVALID_INIT_FORCUS_ID)
            {
                ((List<_LEST_ELEMENT>)listElementObjectList).ForEach(data =>
                    {
                        data.SetCursor(false);
                    }
                );
                initFocusContainerID = default(_TYPE);
                initFocusID = INVALID_INIT_FORCUS_ID;
            }
            // フォーカスを変更
            int idxInList = idListCopy.IndexOf(selectID);
            // The old cursor is cleared only when its ID is on this page; ChangePage redraws
            // cursors for other pages.
            if (topPage <= idxInList
                && idxInList < topPage + (itemWH.x * itemWH.y))
            {
                listElementObjectList[idxInList - topPage].SetCursor(false);
            }
            listElementObjectList[userID].SetCursor(true);

            selectID = idInPage;
        }

        // Position in selectedIDList, -1 when not selected; it picks between the two branches
        // below.
        int idxInListElementList = selectedIDList.IndexOf(idInPage);

        // In multi-select a new ID is added only below the limit; e.g. with selectedNum 3 and
        // three IDs chosen, a tap on a fourth only moves the cursor.
        if (idxInListElementList == -1)
        {
            // 未選択の場合、        

            if (IsMultiSelect())
            {
                // 複数選択の場合、
                if (selectedIDList.Count < selectedNum)
                {
                    // 選択数がlimitを超えない場合のみ選択する
                    SelectListElement(idInPage, listElementObjectList[userID]);
                    if (listElementObjectList[userID].GetState() == CUIListElementControllerBase.STATE.NORMAL)
                    {
                        listElementObjectList[userID].SetState(CUIListElementControllerBase.STATE.SELECTED);
                    }
                    selectedIDList.Add(idInPage);
                }
            }
            else
            {
                // 単一選択の場合、現在選択しているものの選択解除をして、新しく選択する

                // 前の選択を解除
                if (selectedIDList.Count > 0)
                {
                    // Single-select keeps at most one ID, so entry 0 is the previous choice; its
                    // slot is reset only if on this page, and the list is emptied either way.
                    _TYPE idInListElement = selectedIDList[0];
                    int idxInList = idListCopy.IndexOf(idInListElement);
                    if (topPage <= idxInList
                        && idxInList < topPage + (itemWH.x * itemWH.y))
                    {
                        UnselectListElement(idInListElement, listElementObjectList[idxInList - topPage]);
                        if (listElementObjectList[idxInList - topPage].GetState() == CUIListElementControllerBase.STATE.SELECTED)
                        {
                            listElementObjectList[idxInList - topPage].SetState(CUIListElementControllerBase.STATE.NORMAL);
                        }
                    }
                    selectedIDList.Clear();
                }

                // 選択
                SelectListElement(idInPage, listElementObjectList[userID]);
                if (listElementObjectList[userID].GetState() == CUIListElementControllerBase.STATE.NORMAL)
                {
                    listElementObjectList[userID].SetState(CUIListElementControllerBase.STATE.SELECTED);
                }
                selectedIDList.Add(idInPage);
            }
        }
        else
        {
            // 選択中の場合
            if (IsMultiSelect())
            {
                // 複数選択の場合、
                UnselectListElement(idInPage, listElementObjectList[userID]);
                if (listElementObjectList[userID].GetState() == CUIListElementControllerBase.STATE.SELECTED)
                {
                    listElementObjectList[userID].SetState(CUIListElementControllerBase.STATE.NORMAL);
                }
                // 選択解除
                selectedIDList.RemoveAt(idxInListElementList);
            }
            else
            {
                // 単一選択の場合、何もしない。
            }
        }
        // Runs after every tap, so the clear button follows the selection count.
        UpdateButtons();
    }

    /// <summary>
    /// Sets each usable tab to SELECTED or NORMAL by currentTabIndex, leaving hidden and disabled
    /// tabs alone, and enables Clear only when at least one ID is selected.
    /// </summary>
    protected void UpdateButtons()
    {
        bool isActive = selectedIDList.Count > 0;
        for (int i = 0; i < NUM_TAB_BUTTON; ++i)
        {
            if (tabID[i] == INVALID_TAB_ID)
            {
                continue;
            }
            if (ctrlTabBtn[i].GetState() == CUIMenuButtonController.STATE.DISABLE)
            {
                continue;
            }
            if (currentTabIndex == i)
            {
                ctrlTabBtn[i].SetState(CUIMenuButtonController.STATE.SELECTED);
            }
            else
            {
                ctrlTabBtn[i].SetState(CUIMenuButtonController.STATE.NORMAL);
            }
        }
        ctrlClearBtn.SetState(isActive ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
        ctrlClearBtn.SetEnableTouch(isActive);
    }

    protected bool IsMultiSelect()
    {
        return isMultiSelect;
    }

    /// <summary>
    /// Slot indices start at ID_START, so any non-negative user ID is an element tap.
    /// </summary>
    protected bool IsIDUserID(int userID)
    {
        return userID >= (int)COMMAND.ID_START;
    }

    /// <summary>
    /// Accepts -16 through -11, the IDs Create gives to the six tabs.
    /// </summary>
    protected bool IsTabUserID(int userID)
    {
        return ((int)COMMAND.TAB_5 <= userID && userID <= (int)COMMAND.TAB_0);
    }

    protected bool IsSortUserID(int userID)
    {
        return (userID == (int)COMMAND.SORT);
    }

    protected bool IsClearUserID(int userID)
    {
        return (userID == (int)COMMAND.CLEAR);
    }

    /// <summary>
    /// The mask check stops a dialog from opening over another; the dialog gets this page's parts
    /// ID and RETURN_SORT_DIALOG, so closing it arrives in OnClick, which destroys it and hides the
    /// mask.
    /// </summary>
    protected void OpenSortDialog()
    {
        if (CUIScreenMask.IsActive())
        {
            return;
        }
        if (CSortFilertDefs.IsSortFilter())
        {
            // The sort/filter dialog is given the current tab's ID plus SortFunc and FilterList as
            // callbacks; the plain sort dialog gets SortFunc only.
            int tabId = tabID[currentTabIndex];
            sortFilterDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SORTFILTER_DIALOG) as CUISortFilterDialog;
            CUISortFilterDialog.Description desc = new CUISortFilterDialog.Description(partsID, (int)COMMAND.RETURN_SORT_DIALOG, SortFunc, FilterList, tabId);
            sortFilterDialog.Create(desc);
        }
        else
        {
            sortDialog = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SORT_DIALOG) as CUISortDialog;
            CUISortDialog.Description desc = new CUISortDialog.Description(partsID, (int)COMMAND.RETURN_SORT_DIALOG, SortFunc);
            sortDialog.Create(desc);
        }
        // Dims the screen behind the dialog with half-transparent black at depth 99.
        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(99);
        CUIScreenMask.SetColorColorMask(new Color(0.0f, 0.0f, 0.0f, 0.5f));
    }

    /// <summary>
    /// Opens the page picker with the current and last page; RETURN and OK both come back to
    /// OnClick, where only OK applies numPage.
    /// </summary>
    protected void OpenSelectPage()
    {
        if (CUIScreenMask.IsActive())
        {
            return;
        }
        selectPage = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SELECT_PAGE) as CUISelectPage;
        CUISelectPage.Description desc = new CUISelectPage.Description(partsID, (int)COMMAND.RETURN_SELPAGE_DIALOG, (int)COMMAND.OK_SELPAGE_DIALOG, numPage, maxPage);
        selectPage.Create(desc);
        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(99);
        CUIScreenMask.SetColorColorMask(new Color(0.0f, 0.0f, 0.0f, 0.5f));
    }

}
