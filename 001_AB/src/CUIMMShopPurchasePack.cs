/*
 * Shows the shop screen for buying one pack. InitSub places the window, the legal-notice button
 * and the purchase button, and Create then fills in the pack image and price for the given pack
 * and starts the countdown. The pack ID stored by Create is the state that UpdateTime,
 * GetPackEndTime and IsBeginnersPack all read, so the countdown refreshed by Update depends on
 * Create having run. Clicks reach OnClick with COMMAND values as user IDs. ExecuteAnimIn and
 * ExecuteAnimOut animate the header and slide and fade the other parts.
 */
using UnityEngine;



/// <summary>
/// メインメニュー：ショップのワンコインパック購入処理
/// </summary>
public class CUIMMShopPurchasePack : CUIParts
{
    // =========================================================================
    // 構造体/クラス
    // =========================================================================
    /// <summary>
    /// 構成パーツ
    /// </summary>
    public enum PARTS
    {
        /// <summary>
        /// These values index uiPartsList, so their order must match the order of that list.
        /// </summary>
        WINDOW = 0,     // ウィンドウ
        LEFT_TIME,      // 残り時間
        PURCHASE,       // 購入ボタン
        LEGAL,          // 取引法に基づく表示
        HEADER,         // ヘッダー
    };

    /// <summary>
    /// COMMAND ID.
    /// </summary>
    public enum COMMAND
    {
        PURCHASE = 0,   // 購入
        RETURN,

        /// <summary>
        /// Used as the legal button's user ID in InitSub and matched in OnClick.
        /// </summary>
        LEGAL = 50000,  // 取引法に基づく表記
    }

    /// <summary>
    /// 記述データ：パック購入
    /// </summary>
    public class Description
    {
        public int packId;
        public int price;

        public Description(int _packId, int _price)
        {
            packId = _packId;
            price = _price;
        }
    }

    /// <summary>
    /// ステート.
    /// </summary>
    public enum STATE
    {
        TOP = 0,
        CONFIRM,
        CONTAINER_MAX,
        END,                // 終了.
    };

    // =========================================================================
    // メンバ変数
    // =========================================================================
    // データ
    private int m_packId;                                       // ワンコインパックID．
    /// <summary>
    /// Stays true while the legal document is open, so repeated clicks do not open it again until
    /// the document's callback clears it.
    /// </summary>
    private bool m_isLegalOpened;                               // 取引法に基づく表記を読んだ？
    private STATE m_state;                                      // 画面の状態
    private CUIUtl.CUIMsgDialogYesNo m_dialogYesNo = new CUIUtl.CUIMsgDialogYesNo();
    private CUIUtl.CUIMsgDialogOK m_dialogOK = new CUIUtl.CUIMsgDialogOK();


    // =========================================================================
    // 関数
    // =========================================================================
    public void Create(Description description)
    {
        // Stored first because the texture lookup below and UpdateTime both read it.
        m_packId = description.packId;

        // 背景画像.
        GameObject window = uiPartsList[(int)PARTS.WINDOW];

        // 画像設定
        UITexture still = window.transform.FindChild("Still").GetComponent<UITexture>();
        still.mainTexture = CBannerStillLLoader.GetTexture(m_packId);

        // お値段.
        UILabel priceLabel = window.transform.FindChild("LblPrice").GetComponent<UILabel>();
        priceLabel.text = description.price.ToString();

        // 残り時間.
        GameObject goLeftTime = uiPartsList[(int)PARTS.LEFT_TIME];
        CUIUtl.SetChild(goLeftTime, window);
        goLeftTime.SetActive(true);
        goLeftTime.transform.SetLocalPosXY(58, -426);

        // Called once here so the remaining time shows before the first Update.
        UpdateTime();

        // ヘッダー.
        var goHeader = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
        // The return button reports COMMAND.RETURN under this screen's parts ID. Automatic
        // animation is disabled because ExecuteAnimIn starts the header animation itself.
        CUIMainHeader.Description headerDescription = new CUIMainHeader.Description("パック購入").AddReturn(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_PACK, (int)COMMAND.RETURN).DisableAutoAnimIn();
        goHeader.Create(headerDescription);
    }


    // ---------------------------------------------------------
    // 初期化関連

    /// <summary>
    /// ユーザーデータクラスの初期化です．
    /// </summary>
    public override void InitSub()
    {
        base.InitSub();

        // ウィンドウ.
        GameObject window = uiPartsList[(int)PARTS.WINDOW];
        window.SetActive(true);
        window.transform.SetLocalPosXY(0, 18);

        // 取引法に基づく表示.
        var goLegal = uiPartsList[(int)PARTS.LEGAL].GetComponent<CUIMenuButtonController>();
        goLegal.SetPosition(0, -586);
        goLegal.SetSize(738, 135);
        goLegal.SetBaseSprite(CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon"), "08_btn_torihikihou_0", UISprite.Type.Advanced);
        goLegal.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_PACK, (int)COMMAND.LEGAL);
        goLegal.AdjustDepthWidget(1);

        // 購入ボタン.
        var goPurchase = uiPartsList[(int)PARTS.PURCHASE].GetComponent<CUIMenuButtonController>();

        CUIUtl.SetChild(goPurchase.gameObject, window);

        goPurchase.SetPosition(222, -353);
        goPurchase.SetSize(300, 144);
        goPurchase.SetBaseSprite(CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMShop"), "08_btn_kama_kounyuu_0", UISprite.Type.Simple);
        goPurchase.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_SHOP_PURCHASE_PACK, (int)COMMAND.PURCHASE);
        goPurchase.AdjustDepthWidget(1);
    }

    // ---------------------------------------------------------
    // コマンド関連
    /// <summary>
    /// ボタンが押されたとき.
    /// </summary>
    public override void OnClick(int userId)
    {
        base.OnClick(userId);

        if(userId == (int)COMMAND.LEGAL)
        {
            if (!m_isLegalOpened)
            {
                // The flag is set right after this call, and the callback clears it again so the
                // document can be reopened later.
                MobageJPService.openDocument(0, () =>
                {
                    m_isLegalOpened = false;
                });
                m_isLegalOpened = true;
            }
        }
    }

    /// <summary>
    /// アニメーションを開始します．
    /// </summary>
    public override void ExecuteAnimIn()
    {
        Debug.Log("ExecuteAnimIn");
        base.ExecuteAnimIn();

        var header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
        header.ExecuteAnimIn();

        StartWindowAnim(true);
    }

    /// <summary>
    /// アニメーションを終了します．
    /// </summary>
    public override void ExecuteAnimOut()
    {
        Debug.Log("ExecuteAnimOut");
        base.ExecuteAnimOut();

        var header = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
        header.ExecuteAnimOut();

        StartWindowAnim(false);
    }

    private void StartWindowAnim(bool isOpen)
    {
        // Every tween lasts 0.3 seconds, and progress 0 is the alpha the fades head toward.
        float time = 0.3f;
        float progress = 0.0f;

        for (int i = 0; i < uiPartsList.Count; i++)
        {
            // The header is animated separately, through its own ExecuteAnimIn and ExecuteAnimOut.
            if (i == (int)PARTS.HEADER)
            {
                // Can not move header.
                continue;
            }

            GameObject goWindow = uiPartsList[i];

            if (i == (int)PARTS.WINDOW || i == (int)PARTS.LEGAL)
            {
                // TweenPosition.Begin runs from the current position to one offset by
                // SLIDE_ANIM_MOVEMENT, so closing slides the part away. On open, swapping from and
                // to makes the part start at the offset and slide back into place.
                Vector3 position = goWindow.transform.localPosition + UI.SLIDE_ANIM_MOVEMENT;
                TweenPosition tween = TweenPosition.Begin(goWindow, time, position);

                if (isOpen)
                {
                    CUIUtl.Swap(ref tween.from, ref tween.to);
                }

                tween.PlayForward();
                // Each tween is added to the inherited tweener list, together with the fades
                // below.
                tweenerMgr.tweenerList.Add(tween);
            }



            // Every part except the header and the purchase button fades. On close the alpha goes
            // to 0; on open the swap makes it fade in from 0.
            if (i != (int)PARTS.PURCHASE)
            {
                var tween = CUITweenAlphaChildren.Begin(goWindow, time, progress);
                if (isOpen)
                {
                    CUIUtl.Swap(ref tween.from, ref tween.to);
                }
                tween.PlayForward();
                tweenerMgr.tweenerList.Add(tween);
            }
        }
    }


    public override void Update()
    {
        base.Update();
        // Refreshes the countdown every frame.
        UpdateTime();
    }

    private void UpdateTime()
    {
        // Calc time.
        System.DateTime now = CGameData.GetCurrentTime();

        // Remaining time is the end time minus now. The result becomes negative once the end time
        // has passed.
        CUIMMShop.SetupTimeInformation(uiPartsList[(int)PARTS.LEFT_TIME], GetPackEndTime() - now);
    }

    System.DateTime GetPackEndTime()
    {
        if (CGameData.IsPurchaseLimitedIDValid(m_packId))
        {
            CFixedPurchaseLimitedData fixedPurchaseLimitedData = CGameData.GetFixedPurchaseLimitedData(m_packId);
            if(fixedPurchaseLimitedData == null)
            {
                // If the data is missing, the method asserts and returns a default DateTime, which
                // makes the remaining time negative.
                Global.Assert(fixedPurchaseLimitedData != null);
                return new System.DateTime();
            }

            // A beginner pack's period is counted from the entry time. Other packs use a fixed end
            // timestamp.
            if (IsBeginnersPack())
            {
                // 期間限定の場合.
                System.DateTime entryTime = CNetMgr.ENTRY_TIME;
                // For example, a term of 7 ends the pack 7 days after CNetMgr.ENTRY_TIME.
                return entryTime.AddDays(fixedPurchaseLimitedData.term);
            }
            else
            {
                // 日時が決まっている場合.
                return STimeStamp.Parse(fixedPurchaseLimitedData.endTime);
            }
        }
        else
        {
            Global.Assert(false);
            return new System.DateTime(2015, 3, 10);
        }
    }

    bool IsBeginnersPack()
    {
        if (CGameData.IsPurchaseLimitedIDValid(m_packId))
        {
            CFixedPurchaseLimitedData fixedPurchaseLimitedData = CGameData.GetFixedPurchaseLimitedData(m_packId);
            if (fixedPurchaseLimitedData != null)
            {
                // Category 0 marks a beginner pack.
                return (fixedPurchaseLimitedData.category == 0);
            }
        }

        // An invalid ID or missing data also counts as a beginner pack.
        return true;
    }
}
