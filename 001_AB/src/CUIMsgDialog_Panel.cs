/*
 * Builds and runs a modal message dialog: a message area that can scroll, up to three action
 * buttons, and an optional extra button that opens a document. Callers fill a nested Description
 * through chained setters or one of its preset Setup methods, then pass it to Create. Create sizes
 * the window and message area, spawns the buttons, and keeps everything hidden until one late
 * update has passed; only then does the entry animation run. OnClick records the id of the pressed
 * button so callers can poll it. DestroySub and CleanupReuse undo what Create did, so the panel
 * can be reused.
 */
using System.Text;
using System;
using UnityEngine;

public class CUIMsgDialog_Panel : CUIParts
{
    /// <summary>
    /// Holds the spawned dialog buttons by slot. Slot 0 is leftmost. Slots are filled only by
    /// AddButton and cleared in DestroySub, and the animation loops skip null slots.
    /// </summary>
    protected CUIDialogButtonController[] btnCtrl = new CUIDialogButtonController[NUM_BUTTONS];
    /// <summary>
    /// A mutable builder for the layout. Each setter writes one field and returns the same
    /// instance, so calls can be chained. Create only reads it.
    /// </summary>
    public class Description
    {
        /// <summary>
        /// Both rectangles default to the values most presets use. The window height is overwritten
        /// by every Setup method.
        /// </summary>
        public CUIDescriptionPosSize win = new CUIDescriptionPosSize(0f, 0f, 1060f, 568f);
        public CUIDescriptionPosSize msg = new CUIDescriptionPosSize(0f, 0f, 900f, 460f);
        public CUIDescriptionUILabel label = new CUIDescriptionUILabel(string.Empty, UIWidget.Pivot.TopLeft, 60, FontStyle.Normal, FontColor.Normal, UILabel.Effect.None, Vector2.zero);
        /// <summary>
        /// Has one entry per dialog slot, matching NUM_BUTTONS. AddBtn asserts the index is below
        /// that count.
        /// </summary>
        public Btn[] addBtn = { new Btn(), new Btn(), new Btn() };
        public CUIDescriptionVec2 btnSize = new CUIDescriptionVec2(300f, 144f);
        public int btnFontSize = 60;
        /// <summary>
        /// When true, Create shows the message background sprite behind the label; when false it
        /// hides it.
        /// </summary>
        public bool enableMsgBg = false;
        /// <summary>
        /// Settings for one button: its label text, the part id and user id reported on click, the
        /// base sprite, and the click sound. A button is drawn only when enable is set.
        /// </summary>
        public class Btn
        {
            public bool enable;
            public string name = "ボタン";
            public CUIManager.UI_PARTS_ID partsid = CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL;
            public int userid;
			public string btnBaseSpriteName = "90_btn_base_0";
			public SE_ID clickSE = SE_ID.CURSOR01;
        }
        /// <summary>
        /// A separate button placed below the normal buttons. It is configured only through
        /// AddLegalBtn.
        /// </summary>
        public Btn legalBtn = new Btn();

        public UI.ANIM_IN animIn;
        public UI.ANIM_OUT animOut;

        // 振る舞いのメソッド
        public Description Position(Vector2 p) { win.pos.v = p; return this; }
        public Description Size(Vector2 s) { win.size.v = s; return this; }

        public Description MsgPosition(Vector2 p) { msg.pos.v = p; return this; }
        public Description MsgSize(Vector2 s) { msg.size.v = s; return this; }
        public Description Msg(string m) { label.msg = m; return this; }
        public Description MsgPivot(UIWidget.Pivot p) { label.pivot = p; return this; }
        public Description MsgFontSize(int s) { label.fontSize = s; return this; }
        public Description MsgFontStyle(FontStyle s) { label.fontStyle = s; return this; }
        public Description MsgFontColor(Color c) { label.fontColor = c; return this; }
        public Description MsgEffectStyle(UILabel.Effect s) { label.effectStyle = s; return this; }
        public Description MsgEffectDistance(Vector2 d) { label.effectDistance = d; return this; }
        public Description EnableMsgBg(bool b) { enableMsgBg = b; return this;  }
        public Description AnimIn(UI.ANIM_IN a) { animIn = a; return this; }
        public Description AnimOut(UI.ANIM_OUT a) { animOut = a; return this; }

        // 複数のプロパティを設定する便利機能
        public Description AddBtn(int id, string name, int userid) { Global.Assert(id < NUM_BUTTONS); addBtn[id].enable = true; addBtn[id].name = name; addBtn[id].userid = userid; return this; }
        public Description AddBtn(int id, string name, CUIManager.UI_PARTS_ID partsid, int userid) { Global.Assert(id < NUM_BUTTONS); addBtn[id].enable = true; addBtn[id].name = name; addBtn[id].partsid = partsid; addBtn[id].userid = userid; return this; }
		public Description AddBtn(int id, string name, CUIManager.UI_PARTS_ID partsid, int userid, SE_ID clickSE) { Global.Assert(id < NUM_BUTTONS); addBtn[id].enable = true; addBtn[id].name = name; addBtn[id].partsid = partsid; addBtn[id].userid = userid; addBtn[id].clickSE = clickSE; return this; }
		/// <summary>
		/// This overload shows a sprite-only button: it clears the label text and uses spriteName
		/// as the base sprite.
		/// </summary>
		public Description AddBtn(int id, CUIManager.UI_PARTS_ID partsid, int userid, string spriteName, SE_ID clickSE) { Global.Assert(id < NUM_BUTTONS); addBtn[id].enable = true; addBtn[id].name = string.Empty; addBtn[id].partsid = partsid; addBtn[id].userid = userid; addBtn[id].btnBaseSpriteName = spriteName; addBtn[id].clickSE = clickSE; return this; }

		public Description BtnSize(Vector2 s) { btnSize.v = s; return this;}
		public Description BtnFontSize(int s) { btnFontSize = s; return this; }
		/// <summary>
		/// The user id is set to LEGAL_DIALOG_COMMAND, which is the value OnClick checks to open
		/// the document.
		/// </summary>
		public Description AddLegalBtn(CUIManager.UI_PARTS_ID partsid) { legalBtn.enable = true; legalBtn.name = string.Empty; legalBtn.partsid = partsid; legalBtn.userid = LEGAL_DIALOG_COMMAND; legalBtn.btnBaseSpriteName = "90_btn_hyouki_0"; return this; }

        /// <summary>
        /// A message-only layout with no buttons. The window is shorter than the button presets,
        /// and the message is centred.
        /// </summary>
        public Description SetupDialog()
        {
            Size(new Vector2(1060f, 468f));
            MsgPosition(new Vector2(0f, 0f));
            MsgSize(new Vector2(900f, 400f));
            MsgFontSize(60);
            return this;
        }

        /// <summary>
        /// A single centred button. The message is moved up 70 to make room for the button row
        /// below it.
        /// </summary>
        public Description SetupDialogOK(CUIManager.UI_PARTS_ID partsid, int userid)
        {
            Size(new Vector2(1060f, 628f));
            MsgPosition(new Vector2(0f, 70f));
            MsgSize(new Vector2(900f, 400f));
            MsgFontSize(60);
			AddBtn(0, partsid, userid, "90_btn_kettei_0", SE_ID.DECIDE);
            BtnSize(new Vector2(300f, 144f));
            BtnFontSize(60);
            return this;
        }
        /// <summary>
        /// Uses the decide sound for yes and the first cancel sound for no.
        /// </summary>
        public Description SetupDialogYesNo(CUIManager.UI_PARTS_ID partsid, int userid_yes, int userid_no)
        {
			SetupDialogYesNo(partsid, userid_yes, userid_no, SE_ID.DECIDE, SE_ID.CANCEL01);
			return this;
		}

		public Description SetupDialogYesNo(CUIManager.UI_PARTS_ID partsid, int userid_yes, int userid_no, SE_ID se_yes, SE_ID se_no)
		{
			Size(new Vector2(1060f, 628f));
			MsgPosition(new Vector2(0f, 70f));
			MsgSize(new Vector2(900f, 400f));
			MsgFontSize(60);
			AddBtn(0, partsid, userid_yes, "90_btn_yes_0", se_yes);
			AddBtn(1, partsid, userid_no, "90_btn_no_0", se_no);
			BtnSize(new Vector2(300f, 144f));
			BtnFontSize(60);
			return this;
		}
		/// <summary>
		/// Same as SetupDialogYesNo, but the slots are swapped so that no sits on the left.
		/// </summary>
		public Description SetupDialogNoYes(CUIManager.UI_PARTS_ID partsid, int userid_yes, int userid_no)
		{
			SetupDialogNoYes(partsid, userid_yes, userid_no, SE_ID.DECIDE, SE_ID.CANCEL01);
			return this;
		}

		/// <summary>
		/// The no button takes slot 0 and yes takes slot 1. Because AddButton lays slot 0 out on
		/// the left, this order sets which answer appears on which side.
		/// </summary>
		public Description SetupDialogNoYes(CUIManager.UI_PARTS_ID partsid, int userid_yes, int userid_no, SE_ID se_yes, SE_ID se_no)
        {
			Size(new Vector2(1060f, 628f));
            MsgPosition(new Vector2(0f, 70f));
            MsgSize(new Vector2(900f, 400f));
            MsgFontSize(60);
			AddBtn(0, partsid, userid_no, "90_btn_no_0", se_no);
			AddBtn(1, partsid, userid_yes, "90_btn_yes_0", se_yes);
            BtnSize(new Vector2(300f, 144f));
            BtnFontSize(60);
            return this;
        }

		/// <summary>
		/// Uses the same click sound on both buttons.
		/// </summary>
		public Description SetupDialogSel2(string btn0, string btn1, CUIManager.UI_PARTS_ID partsid, int userid0, int userid1)
		{
			SetupDialogSel2(btn0, btn1, partsid, userid0, userid1, SE_ID.CLICK01, SE_ID.CLICK01);
			return this;
		}

        // SE指定あり
        public Description SetupDialogSel2(string btn0, string btn1, CUIManager.UI_PARTS_ID partsid, int userid0, int userid1, SE_ID se0, SE_ID se1)
        {
            // Every button shares one width, taken from the longest label. For example, for "Yes"
            // and a six-character full-width label: 90 and 360, plus 60 padding gives 420. That is
            // above 300, so (420+100)/100 = 5, and the width becomes 500.
            int fontSize = 60;
            int btn0Length = GetButtonLength(btn0, fontSize);
            int btn1Length = GetButtonLength(btn1, fontSize);
            int maxLength = Mathf.Max(btn0Length,btn1Length);
            maxLength += 60;

            // Any width of 300 or less becomes exactly 300, the minimum used by every preset. A
            // larger width is raised to a whole hundred, which is always above it; for example 400
            // becomes 500.
            if (maxLength > 300)
            {
                int mod = (maxLength + 100)/100;
                maxLength = mod * 100;
            }
            else
            {
                maxLength = 300;
            }

            Size(new Vector2(1060f, 628f));
            MsgPosition(new Vector2(0f, 70f));
            MsgSize(new Vector2(900f, 400f));
            MsgFontSize(60);
            AddBtn(0,btn0, partsid, userid0,se0);
            AddBtn(1,btn1, partsid, userid1,se1);
            BtnSize(new Vector2((float)maxLength, 144f));
            BtnFontSize(fontSize);
            return this;
        }

        /// <summary>
        /// Sizes the buttons the same way as SetupDialogSel2, but uses the AddBtn overload without
        /// a sound. Each button keeps whatever clickSE its slot already held.
        /// </summary>
        public Description SetupDialogSel3(string btn0, string btn1, string btn2, CUIManager.UI_PARTS_ID partsid, int userid0, int userid1, int userid2)
        {
            int fontSize = 60;
            int btn0Length = GetButtonLength(btn0, fontSize);
            int btn1Length = GetButtonLength(btn1, fontSize);
            int btn2Length = GetButtonLength(btn2, fontSize);
            int maxLength = Mathf.Max(btn0Length,Mathf.Max(btn1Length,btn2Length));
            maxLength += 60;
            if (maxLength > 300)
            {
                int mod = (maxLength + 100)/100;
                maxLength = mod * 100;
            }
            else
            {
                maxLength = 300;
            }
            Size(new Vector2(1060f, 628f));
            MsgPosition(new Vector2(0f, 70f));
            MsgSize(new Vector2(900f, 400f));
            MsgFontSize(60);
            AddBtn(0, btn0, partsid, userid0);
            AddBtn(1, btn1, partsid, userid1);
            AddBtn(2, btn2, partsid, userid2);
            BtnSize(new Vector2((float)maxLength, 144f));
            BtnFontSize(fontSize);
            return this;
        }

		/// <summary>
		/// Here btn0 to btn2 are sprite names, not labels: the overload used clears the text, and
		/// the width stays at the fixed 300.
		/// </summary>
		public Description SetupDialogSel3Btn(string btn0, string btn1, string btn2, CUIManager.UI_PARTS_ID partsid, int userid0, int userid1, int userid2, SE_ID se0, SE_ID se1, SE_ID se2)
		{
			Size(new Vector2(1060f, 628f));
			MsgPosition(new Vector2(0f, 70f));
			MsgSize(new Vector2(900f, 400f));
			MsgFontSize(60);
			AddBtn(0, partsid, userid0, btn0, se0);
			AddBtn(1, partsid, userid1, btn1, se1);
			AddBtn(2, partsid, userid2, btn2, se2);
			BtnSize(new Vector2(300f, 144f));
			BtnFontSize(60);
			return this;
		}

        /// <summary>
        /// Adds only the extra button. The window grows to 828 and the message moves to y 170,
        /// while the message size and font stay as they were.
        /// </summary>
        public Description SetupLegalDialog(CUIManager.UI_PARTS_ID partsid)
        {
            Size(new Vector2(1060f, 828f));
            MsgPosition(new Vector2(0f, 170f));
            AddLegalBtn(partsid);
            return this;
        }

        // ボタンの横幅取得
        public int GetButtonLength(string btn, int btnFontSize)
        {
            // Estimates label width from the UTF-8 byte count of each character. A one-byte
            // character counts as half the font size, and anything wider counts as the full size.
            // For example, "OK" at 60 gives 60. A null string throws when Length is read.
            int ret = 0;
            for (int i = 0; i < btn.Length; ++i)
            {
                int byte_num = Encoding.GetEncoding("utf-8").GetByteCount(btn[i].ToString());
                if (byte_num == 1)
                {
                    ret += btnFontSize / 2;
                }
                else if(byte_num >= 2)
                {
                    ret += btnFontSize;
                }
                else
                {
                    Global.Assert(false);
                }
            }
			return ret;
		}
    }

    /// <summary>
    /// Sent as the user id of the extra button, and checked in OnClick. It must not clash with any
    /// user id given to the normal buttons.
    /// </summary>
    public const int LEGAL_DIALOG_COMMAND = 50000;

    protected GameObject dragPanel;
    protected UIPanel dragUIPanel;
    protected GameObject message;
    protected BoxCollider msgBoxCollider;
    protected UISprite msgBgUISprite;
    protected UILabel msgUILabel;
    protected GameObject window;
    protected UISprite winUISprite;
    protected GameObject scrollbar;
    protected UIScrollBar uiScrollbar;
    protected UISprite scrollbarBgUISprite;
    protected UISprite scrollbarUISprite;
    protected CUILabelController msgLabelCtrl;
    protected CUIDialogButtonController legalBtnCtrl;

    /// <summary>
    /// Gap between the right edge of the message area and the scrollbar.
    /// </summary>
    private const float SCROLLBAR_X_MARGIN = 16f;
    private const int NUM_BUTTONS = 3;
    private const int DEFAULT_MARGIN = 50;
    private const int DEFAULT_MARGIN3 = 10;
    private const int DEFAULT_POS_Y = 114;
    private const int DEFAULT_LEGAL_POS_Y_INTERVAL = 200;

    /// <summary>
    /// animIn holds the animation waiting to run, and realAnimIn keeps the one that was asked for
    /// while animIn is parked at INVALID. enableSetAnimIn gates ExecuteAnimIn until Create's
    /// late-update callback sets it.
    /// </summary>
    protected UI.ANIM_IN animIn = UI.ANIM_IN.NONE;
    protected UI.ANIM_OUT animOut = UI.ANIM_OUT.NONE;
    protected UI.ANIM_IN realAnimIn = UI.ANIM_IN.NONE;
    protected bool enableSetAnimIn;
    /// <summary>
    /// True from the moment the document is opened until its close callback runs. While true,
    /// further clicks on the extra button are ignored.
    /// </summary>
    protected bool legalOpened;
    private SELECTED_BUTTON selectedButton = SELECTED_BUTTON.INVALID;

    /// <summary>
    /// Defaults used until Create copies the animations from a Description: no entry animation yet,
    /// a close animation on exit, and an open animation remembered for later.
    /// </summary>
    public CUIMsgDialog_Panel()
    {
        animIn = UI.ANIM_IN.NONE;
        animOut = UI.ANIM_OUT.CLOSE;
        realAnimIn = UI.ANIM_IN.OPEN;
    }

    private GameObject _prefabBtn;
    /// <summary>
    /// Loads the shared button prefab on first use and caches it. Both AddButton and AddLegalButton
    /// instantiate from it.
    /// </summary>
    private GameObject prefabBtn
    {
        get
        {
            if (_prefabBtn == null)
            {
                _prefabBtn = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/DialogButton") as GameObject;
            }
            return _prefabBtn;
        }
    }
    
    // ユーザー操作された時の処理
    public override void OnClick(int userId)
    {
        // Any user id is cast and stored, including the extra button's command, so
        // GetSelectedButton reports it as well.
        selectedButton = (SELECTED_BUTTON)userId;
        // Opens the document only if it is not already open. The delegate clears the flag when it
        // is closed, which allows the button to open it again.
        if (userId == LEGAL_DIALOG_COMMAND && !legalOpened)
        {
            MobageJPService.openDocument(0, delegate{legalOpened = false;});
            legalOpened = true;
        }
    }

    /// <summary>
    /// Caches the child objects and components by their fixed names in the prefab's hierarchy.
    /// Every later method relies on these references, so this must run before Create.
    /// </summary>
    public override void InitSub()
    {
        Transform t = uiParts.transform;
        dragPanel = t.transform.FindChild("DragPanel").gameObject;
        dragUIPanel = dragPanel.GetComponent<UIPanel>();
        message = dragPanel.transform.FindChild("Message").gameObject;
        msgBoxCollider = message.GetComponent<BoxCollider>();
        msgBgUISprite = message.transform.FindChild("MsgBG").gameObject.GetComponent<UISprite>();
        msgUILabel = message.transform.FindChild("MsgLabel").gameObject.GetComponent<UILabel>();
        window = t.FindChild("Window").gameObject;
        winUISprite = window.GetComponent<UISprite>();
        scrollbar = window.transform.FindChild("Scrollbar").gameObject;
        uiScrollbar = scrollbar.GetComponent<UIScrollBar>();
        scrollbarBgUISprite = scrollbar.transform.FindChild("Background").gameObject.GetComponent<UISprite>();
        scrollbarUISprite = scrollbar.transform.FindChild("Foreground").gameObject.GetComponent<UISprite>();
        msgLabelCtrl = msgUILabel.gameObject.GetComponent<CUILabelController>();
    }
    /// <summary>
    /// Destroys the buttons that AddButton and AddLegalButton spawned, and nulls their references,
    /// so that a reused panel starts with no buttons.
    /// </summary>
    protected override void DestroySub()
    {
        base.DestroySub();
        if (legalBtnCtrl)
        {
            CSingleton<CInstanceManager>.Instance.Destroy(legalBtnCtrl.gameObject);
            legalBtnCtrl = null;
        }
        for (int i = 0; i < NUM_BUTTONS; ++i)
        {
            if (btnCtrl[i] != null)
            {
                CSingleton<CInstanceManager>.Instance.Destroy(btnCtrl[i].gameObject);
                btnCtrl[i] = null;
            }
        }
    }

    /// <summary>
    /// Until enableSetAnimIn is set, this call only parks the requested animation in realAnimIn and
    /// marks animIn as INVALID. The late-update callback in Create later restores animIn from
    /// realAnimIn, and then it runs.
    /// </summary>
    public override void ExecuteAnimIn()
    {
        if (!enableSetAnimIn)
        {
            realAnimIn = animIn;
            animIn = UI.ANIM_IN.INVALID;
            return;
        }
        switch (animIn)
        {
            case UI.ANIM_IN.NONE:
                break;
            case UI.ANIM_IN.OPEN:
                SetAnimOpenClose(true);
                break;
            case UI.ANIM_IN.SLIDE_FROM_RIGHT:
                SetAnimSlideRight(true);
                break;
        }
    }

    /// <summary>
    /// Any value that is not listed, such as INVALID, plays nothing.
    /// </summary>
    public override void ExecuteAnimOut()
    {
        switch (animOut)
        {
            case UI.ANIM_OUT.NONE:
                break;
            case UI.ANIM_OUT.CLOSE:
                SetAnimOpenClose(false);
                break;
            case UI.ANIM_OUT.SLIDE_TO_RIGHT:
                SetAnimSlideRight(false);
                break;
        }
    }

    /// <summary>
    /// Touch state reaches only the message collider. The getter is inherited unchanged.
    /// </summary>
    public override bool enableTouch
    {
        set { msgBoxCollider.enabled = value; }
    }

    /// <summary>
    /// Restores a reused panel to fully opaque widgets and fixed depths: window 1, background and
    /// scrollbar base 2, label and scrollbar thumb 3. This way the depth shift from Create starts
    /// from known values.
    /// </summary>
    protected override void SetupReuse()
    {
        dragUIPanel.alpha = 1f;
        // The argument true includes inactive children, so widgets under a window that was hidden
        // are reset too.
        Array.ForEach(window.GetComponentsInChildren<UIWidget>(true), delegate(UIWidget w)
        {
            w.alpha = 1f;
        });
        msgBgUISprite.depth = 2;
        msgUILabel.depth = 3;
        winUISprite.depth = 1;
        scrollbarBgUISprite.depth = 2;
        scrollbarUISprite.depth = 3;
    }

    /// <summary>
    /// Stops and unhooks every tweener left by the animations, including those on inactive objects.
    /// </summary>
    protected override void CleanupReuse()
    {
        Array.ForEach(uiParts.GetComponentsInChildren<UITweener>(true), delegate(UITweener t)
        {
            // onFinished.Clear()の前に無効化しておかないと、
            // スクロールビューの更新に使われている
            // ONDRAGFINISHEDでの挙動が狂う
            t.enabled = false;
            t.onFinished.Clear();
        });
        // Passes the negative of the offset that Create applies, so the two calls balance out
        // across one use.
        AdjustDepthWidget(-100);
    }

    /// <summary>
    /// Lays out the panel from description and spawns its buttons. It then hides the message and
    /// the window, and defers the entry animation to the next late update. By then the label
    /// controller has measured the text, and the reset to the top scroll position will apply.
    /// </summary>
    public virtual void Create(Description description)
    {
        uiParts.transform.SetLocalPosXY(description.win.pos.x, description.win.pos.y);
        winUISprite.width = (int)description.win.size.x;
        winUISprite.height = (int)description.win.size.y;
        // Puts the scrollbar just right of the message area, level with its top. For example, a
        // message at (0,70) sized 900x400 gives (466,270).
        scrollbar.transform.SetLocalPosXY(description.msg.pos.x + (description.msg.size.x / 2f) + SCROLLBAR_X_MARGIN, description.msg.pos.y + (description.msg.size.y / 2f));
        scrollbarBgUISprite.height = (int)description.msg.size.y;
        dragPanel.transform.SetLocalPosXY(description.msg.pos.x, description.msg.pos.y);
        // Clip size is the message area plus the soft edge on both sides, so the softened border
        // falls outside the visible message rectangle.
        dragUIPanel.clipRange = new Vector4(0f, 0f, description.msg.size.x + dragUIPanel.clipSoftness.x * 2, description.msg.size.y + dragUIPanel.clipSoftness.y * 2);
        description.label.Setup(msgUILabel);
        // The controller must be initialised with the visible height and given the width before
        // SetText, because GetSizeH below reads the height it measured for the text.
        msgLabelCtrl.Init(description.msg.size.y);
        msgLabelCtrl.SetSize(description.msg.size.x);
        msgLabelCtrl.SetPivot(description.label.pivot);
        msgLabelCtrl.SetText(description.label.msg);
        // The collider and the background follow the measured text height, not the visible height,
        // so dragging covers the full scrolled content.
        msgBoxCollider.size = new Vector3(description.msg.size.x, msgLabelCtrl.GetSizeH(), msgBoxCollider.size.z);
        msgBgUISprite.gameObject.SetActive(description.enableMsgBg);
        msgBgUISprite.width = (int)description.msg.size.x;
        msgBgUISprite.height = (int)msgLabelCtrl.GetSizeH();
        AddButton(description);
        AddLegalButton(description);
        // Raises the depth of all widgets by 100 so the dialog draws over earlier parts.
        // CleanupReuse passes -100 to undo it.
        AdjustDepthWidget(100);
        animIn = description.animIn;
        animOut = description.animOut;
        SetupAnimationIn();
        // Runs once, after layout. It shows the content, resets the scroll to its start, opens the
        // gate in ExecuteAnimIn, and restores the parked animation before asking for the entry
        // animation again.
        surrogate.callbackLateUpdateFuncOnce = delegate()
        {
            dragUIPanel.alpha = 1f;
            window.SetActive(true);
            uiScrollbar.value = 0f;
            enableSetAnimIn = true;
            animIn = realAnimIn;
            SetupAnimationIn();
        };
        // Hidden until the callback above runs, so the layout is never seen before the animation
        // starts.
        dragUIPanel.alpha = 0f;
        window.SetActive(false);
    }

    /// <summary>
    /// Stays false until some button has been clicked.
    /// </summary>
    public bool isValidSelectedButton()
    {
        return selectedButton != SELECTED_BUTTON.INVALID;
    }

    public SELECTED_BUTTON GetSelectedButton()
    {
        return selectedButton;
    }
    public GameObject GetDragPanel()
    {
        return dragPanel;
    }
    public GameObject GetWindow()
    {
        return window;
    }

    public UILabel GetMsgUILabel()
    {
        return msgUILabel;
    }

    public GameObject GetMessage()
    {
        return message;
    }

    public bool IsOpenLegal()
    { 
        return legalOpened;
    }

    /// <summary>
    /// Counts the enabled slots from 0 up to the first gap. It spawns that many buttons, then
    /// spreads them across the window's bottom row.
    /// </summary>
    void AddButton(Description description)
    {
        int btnNum = 0;
        for (int i = 0; i < description.addBtn.Length; ++i)
        {
            if (!description.addBtn[i].enable)
            {
                break;
            }
            ++btnNum;
        }

        // With no enabled slot, no button is spawned and btnCtrl stays untouched.
        if (btnNum == 0)
        {
            return;
        }

        for (int i = 0; i < btnNum; ++i)
        {
            GameObject newBtn = CSingleton<CInstanceManager>.Instance.Instantiate(prefabBtn) as GameObject;
            CUIUtl.ChangeLayerAllChildren(newBtn, "UINormal");
            CUIDialogButtonController btnController = newBtn.GetComponent<CUIDialogButtonController>();
            btnController.SetParent(window);
            btnController.SetSize(description.btnSize.x, description.btnSize.y);
            btnController.SetPartsUserId(description.addBtn[i].partsid, description.addBtn[i].userid);
            btnController.AdjustDepthWidget(1);
            btnController.SetNameString(description.addBtn[i].name);
            btnController.SetBaseSprite(description.addBtn[i].btnBaseSpriteName, UISprite.Type.Sliced);
            btnController.clickSE = description.addBtn[i].clickSE;
            btnCtrl[i] = btnController;

        }

        // One button is centred. Two are placed 50 either side of centre, leaving a gap of 100.
        // Three put the outer buttons one width plus 10 from centre, which leaves a gap of 10 when
        // the widths are equal.
        float[] posX = new float[btnNum];
        if (btnNum == 1)
        {
            posX[0] = 0;
        }
        else if(btnNum == 2)
        {
            posX[0] = -(btnCtrl[0].GetWidth() / 2 + 50f);
            posX[1] = btnCtrl[1].GetWidth() / 2 + 50f;
        }
        else
        {
            posX[0] = -(btnCtrl[0].GetWidth() + 10f);
            posX[1] = 0;
            posX[2] = btnCtrl[2].GetWidth() + 10f;
        }

        // Places the row 114 above the bottom edge. For example, a window height of 628 gives -314
        // + 114 = -200.
        float posY = -(description.win.size.y / 2);
        posY += DEFAULT_POS_Y;
        // When the extra button is shown it takes the bottom position, and the row moves up 200.
        // In a window of height 828 that puts the row at -100.
        if (description.legalBtn.enable)
        {
            posY += DEFAULT_LEGAL_POS_Y_INTERVAL;
        }
        for (int i = 0; i < btnNum; ++i)
        {
            btnCtrl[i].SetPosition(posX[i], posY);
        }
    }

    /// <summary>
    /// Spawns the extra button at a fixed 540x114 size, centred at the same bottom position that
    /// the normal row would take without it.
    /// </summary>
    void AddLegalButton(Description description)
    {
        if (!description.legalBtn.enable)
        {
            return;
        }

        GameObject newBtn = CSingleton<CInstanceManager>.Instance.Instantiate(prefabBtn) as GameObject;
        CUIUtl.ChangeLayerAllChildren(newBtn, "UINormal");
        CUIDialogButtonController btnController = newBtn.GetComponent<CUIDialogButtonController>();
        btnController.SetParent(window);
        btnController.SetSize(540f, 114f);
        btnController.SetPartsUserId(description.legalBtn.partsid, description.legalBtn.userid);
        btnController.AdjustDepthWidget(1);
        btnController.SetNameString(description.legalBtn.name);
        btnController.SetBaseSprite(description.legalBtn.btnBaseSpriteName, UISprite.Type.Simple);
        btnController.clickSE = description.legalBtn.clickSE;

        float posY = -(description.win.size.y / 2);
        posY += DEFAULT_POS_Y;
        btnController.SetPosition(0, posY);
        legalBtnCtrl = btnController;

        return;
    }

    /// <summary>
    /// Each tween is begun toward the closed state: a zero clip, zero scale and alpha 0. When
    /// opening, from and to are swapped, so the tween plays from closed to the current values.
    /// </summary>
    void SetAnimOpenClose(bool isOpen)
    {
        // キャンバス移動
        Vector4 dragPanelClip = Vector4.zero;
        Vector3 windowScale = Vector3.zero;
        float a = 0.0f;
        float time = 0.3f;

        // Collapses or expands the clip of the message area, so the text is revealed from the
        // centre outward.
        CUITweenClipRange clip = CUITweenClipRange.Begin(dragPanel, time, dragPanelClip, isOpen);
        if (isOpen)
        {
            CUIUtl.Swap(ref clip.from, ref clip.to);
        }

        clip.PlayForward();
        tweenerMgr.tweenerList.Add(clip);

        // アルファ設定
        TweenAlpha alpha = TweenAlpha.Begin(dragPanel, time, a);
        if (isOpen)
        {
            CUIUtl.Swap(ref alpha.from, ref alpha.to);
        }
        alpha.PlayForward();
        tweenerMgr.tweenerList.Add(alpha);

        // Scales both the message and the window from zero, so they grow in place.
        TweenScale scale = TweenScale.Begin(message, time, windowScale);
        if (isOpen)
        {
            CUIUtl.Swap(ref scale.from, ref scale.to);
        }
        scale.PlayForward();
        tweenerMgr.tweenerList.Add(scale);

        scale = TweenScale.Begin(window, time, windowScale);
        if (isOpen)
        {
            CUIUtl.Swap(ref scale.from, ref scale.to);
        }
        scale.PlayForward();
        tweenerMgr.tweenerList.Add(scale);

        alpha = TweenAlpha.Begin(window, time, a);
        if (isOpen)
        {
            CUIUtl.Swap(ref alpha.from, ref alpha.to);
        }
        alpha.PlayForward();
        tweenerMgr.tweenerList.Add(alpha);

        // ボタンのアルファ設定
        for (int i = 0; i < NUM_BUTTONS; ++i)
        {
            // Slots that were never filled, or were cleared by DestroySub, are skipped.
            if (btnCtrl[i] == null)
            {
                continue;
            }
            alpha = TweenAlpha.Begin(btnCtrl[i].gameObject, time, a);
            if (isOpen)
            {
                CUIUtl.Swap(ref alpha.from, ref alpha.to);
            }
            alpha.PlayForward();
            tweenerMgr.tweenerList.Add(alpha);
        }

        if (legalBtnCtrl)
        {
            alpha = TweenAlpha.Begin(legalBtnCtrl.gameObject, time, a);
            if (isOpen)
            {
                CUIUtl.Swap(ref alpha.from, ref alpha.to);
            }
            alpha.PlayForward();
            tweenerMgr.tweenerList.Add(alpha);
        }
    }

    /// <summary>
    /// Slides the whole part sideways by the shared slide offset and fades its content. Closing
    /// moves it out to the offset; opening swaps the tween so it comes in from the offset.
    /// </summary>
    void SetAnimSlideRight(bool isOpen)
    {
        float time = 0.3f;

        // The target is the current position plus the shared offset. It is taken before the tween
        // starts, so the position at open time is the resting point.
        Vector3 uiPartsPosition = this.uiParts.transform.localPosition + UI.SLIDE_ANIM_MOVEMENT;
        float toAlpha = 0f;

        TweenPosition tweenPos = TweenPosition.Begin(this.uiParts, time, uiPartsPosition);
        if (isOpen)
        {
            CUIUtl.Swap(ref tweenPos.from, ref tweenPos.to);
        }
        tweenPos.PlayForward();
        this.tweenerMgr.tweenerList.Add(tweenPos);

        TweenAlpha tweenAlpha = TweenAlpha.Begin(dragPanel, time, toAlpha);
        if (isOpen)
        {
            CUIUtl.Swap(ref tweenAlpha.from, ref tweenAlpha.to);
        }
        tweenerMgr.tweenerList.Add(tweenAlpha);

        // Window
        tweenAlpha = TweenAlpha.Begin(window, time, toAlpha);
        if (isOpen)
        {
            CUIUtl.Swap(ref tweenAlpha.from, ref tweenAlpha.to);
        }
        tweenAlpha.PlayForward();
        tweenerMgr.tweenerList.Add(tweenAlpha);

        // ボタンのアルファ設定
        for (int i = 0; i < NUM_BUTTONS; ++i)
        {
            if (btnCtrl[i] == null)
            {
                continue;
            }
            tweenAlpha = TweenAlpha.Begin(btnCtrl[i].gameObject, time, toAlpha);
            if (isOpen)
            {
                CUIUtl.Swap(ref tweenAlpha.from, ref tweenAlpha.to);
            }
            tweenAlpha.PlayForward();
            tweenerMgr.tweenerList.Add(tweenAlpha);
        }

        if (legalBtnCtrl)
        {
            tweenAlpha = TweenAlpha.Begin(legalBtnCtrl.gameObject, time, toAlpha);
            if (isOpen)
            {
                CUIUtl.Swap(ref tweenAlpha.from, ref tweenAlpha.to);
            }
            tweenAlpha.PlayForward();
            tweenerMgr.tweenerList.Add(tweenAlpha);
        }
    }
}
