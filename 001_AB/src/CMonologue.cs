/*
 * Plays the opening monologue and then hands control to the event scene. Update drives a STATE
 * machine in this order: load background 3, fade in from white, wait briefly, show six pages of
 * text, show the logo for four seconds, and fade out. At the end it sets event flag 49, reserves
 * event NW01_020 with NextScene QUEST in CEventScene, and loads the Event scene. The PAGE state
 * hands off to UpdatePage, whose PAGE_STATE machine fades each page's lines in, waits, and fades
 * them out. SetNextPage, SetAlphaIn, SetAlphaOut, IsOdd and GetLineNo all read m_PageCnt, so it
 * must point at the page being shown before they are called. The skip button jumps straight to the
 * fade-out state.
 */
using UnityEngine;

// モノローグ演出クラス
public class CMonologue : MonoBehaviour
{
    // グローバル状態
    enum STATE
    {
        LOAD_BG,        // 背景読み込み
        FADE_IN,        // ブラックからフェードイン
        START_WAIT,     // フェードスキップなどを可能にするためのウェイト
        PAGE,           // ページめくり
        LOGO,           // ロゴ表示
        FADE_OUT,       // 次のシーンへを開始する
        END,            // 終わり
    };
    // ページ状態
    enum PAGE_STATE
    {
        SET,        // 状態セット中
        ALPHA_IN,   // フェードイン中
        WAIT,       // ウェイト中
        ALPHA_OUT,  // フェードアウト中
        NUM,
    }

    // ページ毎の行数
    int[] m_PageLineNum = new int[] 
    { 
        4,      // Page1
        3,      // Page2
        4,      // Page3
        4,      // Page4
        5,      // Page5
        4,      // Page6
    };
    // テクスチャ番号の最初
    int[] m_TexNoTbl = new int[]
    { 
        0,      // Page1
        4,      // Page2
        0+4+3,  // Page3
        4+3+4,  // Page4
        11+4,   // Page5
        15+5,   // Page6
    };

    // 定数
    const int PAGE_NUM = 6;                         // 最大ページ数
    /// <summary>
    /// Used for the fade-in from white, for the fade-out after the logo, and as the BGM stop time
    /// in that fade-out, so sound and picture end together.
    /// </summary>
    const float SCREEN_FADE_TIME = 2.2f;     // ブラックフェード時間
    const float START_WAIT = 0.2f;                  // フェードスキップなどを可能な状態になるまでのウェイト
    const float LOGO_WAIT = 4.0f;                  // ロゴ表示ウェイト時間
    const float MSG_ALPHA_IN_TIME = 1.6f;           // メッセージのフェードインする長さ
    /// <summary>
    /// Line i of a page starts fading in at i × 2.0 s, and the ALPHA_IN state lasts 2.0 s per line.
    /// For a 4-line page the last line starts at 6.0 s, is opaque at 7.6 s, and the page moves to
    /// WAIT at 8.0 s.
    /// </summary>
    const float MSG_ALPHA_IN_INTERVAL = 2.0f;       // メッセージ行のフェードイン間隔
    const float MSG_ALPHA_OUT_TIME = 0.5f;          // メッセージ行のフェードアウトする長さ
    /// <summary>
    /// The fade-out counterpart: line i starts at i × 0.25 s, and the ALPHA_OUT state lasts 0.25 s
    /// per line, for example 1.0 s for 4 lines.
    /// </summary>
    const float MSG_ALPHA_OUT_INTERVAL = 0.25f;      // メッセージ行のフェードアウト間隔
    const float MSG_WAIT_TIME = 0.8f;               // フェードアウトまでのウェイト
    
    // 変数
    STATE       m_State = STATE.START_WAIT; // 状態
    /// <summary>
    /// NUM means no page is running. UpdatePage does nothing in this state until SetAlphaIn
    /// switches it to ALPHA_IN.
    /// </summary>
    PAGE_STATE  m_PageState = PAGE_STATE.NUM;// ページ状態
    CUIEvent    m_UIEvent;                  // イベントUI
    GameObject  m_MonologueUI;              // モノローグのUI
    int         m_PageCnt;                  // 現在のページ
    GameObject  m_objLogo;                  // ロゴ表示

    /// <summary>
    /// Holds the Time.time at which the current wait began. Each waiting state compares this value
    /// plus its duration against Time.time.
    /// </summary>
    float       m_TimeCounter;              // 時間計測用
    /// <summary>
    /// Set by OnApplicationQuit, so OnDestroy skips destroying the UI parts during application
    /// shutdown.
    /// </summary>
    bool        isApplicationQuit = false;

    void Awake()
    {
        Debug.Log("モノローグシーンが呼ばれました");
        m_PageCnt = 0;

        // UIイベントがなければ（終了すると、イベントもいっしょに終了するので、生成し直す）
        if (m_UIEvent == null)
        {
            // Builds the event UI in monologue mode with skip disabled and routes its clicks to
            // UIEventOnClick. Both text containers and the logo stay hidden until the page and
            // logo states show them.
            m_UIEvent = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.EVENT) as CUIEvent;
            // イベントUIのコールバック登録
            m_UIEvent.callbackOnClickFunc = UIEventOnClick;
            // モノローグ用イベントUIの設定
            m_UIEvent.SetMonologue(true);
            m_UIEvent.SetSkip(false);       // 最初はスキップ不可能
            m_MonologueUI = m_UIEvent.GetMonologue();

            // モノローグは設定
            m_MonologueUI.transform.FindChild("Odd").gameObject.SetActive(false);
            m_MonologueUI.transform.FindChild("Even").gameObject.SetActive(false);
            m_objLogo = m_MonologueUI.transform.FindChild("Logo").gameObject;
            m_objLogo.SetActive(false);
        }

        // Starts loading background 3. The LOAD_BG state polls IsLoading and then applies the same
        // background number, and OnDestroy terminates the loader.
        CUIEventBgLoader.Initialize();
        CUIEventBgLoader.Load(3);

        m_State = STATE.LOAD_BG;
        // Turned back on in the FADE_OUT state just before the next scene is loaded.
        CEternalUtility.Instance.ValidLoading = false;
    }

	void Start()
    {
    }

    void OnDestroy()
    {
        // On a normal destroy the UI parts are released here. Terminate runs in both cases.
        if(isApplicationQuit == false)
        {
            // パーツ解放
            if (m_UIEvent != null)
            {
                m_UIEvent.DestroyUIParts();
                m_UIEvent = null;
            }
        }
        CUIEventBgLoader.Terminate();
    }

    void OnApplicationQuit()
    {
        isApplicationQuit = true;
    }

    // クリック処理
    void UIEventOnClick(int UserID)
    {
        // スキップボタン
        if (UserID == 0)
        {

            // スキップボタンの消去
            m_UIEvent.SetSkip(false);
            // フェードアウト開始
            CFade.Instance.StartFade(Color.white, false, 1.1f );
            // 音スキップ
            CSoundManager.Instance.StopBGM(1.1f);

            // スキップ（フェードアウト）状態へ移動
            m_State = STATE.FADE_OUT;
        }
    }

    /// <summary>
    /// Each frame advances at most one state. Waiting states check m_TimeCounter or the fade status
    /// and otherwise leave the state unchanged.
    /// </summary>
    void Update()
    {
        switch (m_State)
        {
            //----------------------------------------------------------
            // 背景読み込み
            case STATE.LOAD_BG:
                if (CUIEventBgLoader.IsLoading() == false)
                {
                    // Applies the loaded background 3 to the EventBG texture before the screen
                    // starts fading in.
                    CSingleton<CUIEventBGManager>.Instance.SetupTexture(m_MonologueUI.transform.FindChild("EventBG").GetComponent<UITexture>(), 3);

                    // フェードイン開始
                    CFade.Instance.StartFade(Color.white, true, SCREEN_FADE_TIME );
                    m_State = STATE.FADE_IN;

                    // 音開始
                    CSoundManager.Instance.PlayBGM( BGM_ID.TITLE, 0.3f, 0.0f );
                }
                break;

            //----------------------------------------------------------
            // フェードイン中
            case STATE.FADE_IN:
                // Skip only becomes possible once the fade-in has finished and the start wait
                // begins.
                if (CFade.Instance.IsFade() == false )
                {
                    // 最初の1回目のテキストはフェードイン中に入れる
                    m_State = STATE.START_WAIT;

                    // ウェイト設定
                    m_TimeCounter = Time.time;

                    // スキップ可能に
                    m_UIEvent.SetSkip(true);
                }
                break;

        // Waits 0.2 s after the fade-in, then shows page 0. The false argument matches IsOdd for
        // that page's four lines, so the Even container is used.
        case STATE.START_WAIT:
                // 入力可能までのウェイト
                if (m_TimeCounter + START_WAIT < Time.time)
                {
                    // 次のページ表示の切り替え
                    SetNextPage(0, false);
                    // 文の開始を指示
                    SetAlphaIn();

                    // 状態ページ切り替えに
                    m_State = STATE.PAGE;
                }
                break;

            //----------------------------------------------------------
            // ページめくりを含むテキスト
            case STATE.PAGE:
                // UpdatePage returns false only after the sixth page has faded out.
                if (!UpdatePage())
                {
                    // ロゴを表示にする
                    m_objLogo.SetActive(true);
                    // ロゴ表示時刻を設定
                    m_TimeCounter = Time.time;

                    // 状態
                    m_State = STATE.LOGO;
                }
                break;


            // ロゴを表示中
            case STATE.LOGO:
                // The logo stays for 4.0 s before the final fade-out and the BGM stop begin.
                if (m_TimeCounter + LOGO_WAIT < Time.time)
                {
                    // フェードアウト開始
                    CFade.Instance.StartFade(Color.white, false, SCREEN_FADE_TIME);
                    // 音終了
                    CSoundManager.Instance.StopBGM(SCREEN_FADE_TIME);

                    // フェードアウト待ち状態へ
                    m_State = STATE.FADE_OUT;
                }
                break;

            //----------------------------------------------------------
            // フェードアウト中
            case STATE.FADE_OUT:
                // Reached both after the logo and from the skip button. The next scene is prepared
                // once the white fade has finished.
                if (CFade.Instance.IsFade() == false)
                {
                    // フェードが終わったら、次のシーンへ
                    CGameData.GetEventData().SetFlag( 49, true );

                    CEternalUtility.Instance.ValidLoading = true;
                    // CEventScene.Start runs this reserved ID directly when its int value is above
                    // zero, and asserts that NextScene is not NONE, so both must be set before the
                    // load.
                    CEventScene.ReserveEventID = EVENT.ID.NW01_020;
                    CEventScene.NextScene = NEXT_SCENE.QUEST;
                    Debug.Log("イベントシーンへ移行します");
                    // The state then moves to END, so later frames do nothing while the level
                    // loads.
                    Application.LoadLevel("Event");

                    // 終了の処理とする
                    m_State = STATE.END;
                }
                break;

            default:
                break;
        }
    }

    //----------------------------------------------------------
    // ページの更新
    // 引数：なし
    // 戻り：全ページ終了でfalse
    //----------------------------------------------------------
    private bool UpdatePage()
    {
        // Read before the switch, so the ALPHA_OUT wait uses the line count of the page that is
        // ending, even though m_PageCnt is incremented inside that case.
        int pgLineNo = m_PageLineNum[m_PageCnt];

        switch (m_PageState)
        {
            // フェードイン演出中
            case PAGE_STATE.ALPHA_IN:
                // For example, a 3-line page moves to WAIT 6.0 s after SetAlphaIn.
                if (m_TimeCounter + (float)(MSG_ALPHA_IN_INTERVAL * pgLineNo) < Time.time)
                {
                    // ウェイト状態
                    m_TimeCounter = Time.time;
                    m_PageState = PAGE_STATE.WAIT;
                }
                break;

            // ウエイト中
            case PAGE_STATE.WAIT:
                // After 0.8 s of full display the page starts fading out.
                if (m_TimeCounter + MSG_WAIT_TIME < Time.time)
                {
                    // 現在のページを消す状態に
                    SetAlphaOut();
                }
                break;

            //----------------------------------------------------------
            // ページアウト
            case PAGE_STATE.ALPHA_OUT:
                if (m_TimeCounter + (float)(MSG_ALPHA_OUT_INTERVAL * pgLineNo) < Time.time)
                {
                    // The PAGE_NUM check comes before SetNextPage, so m_PageLineNum and m_TexNoTbl
                    // are never indexed at 6. The caller leaves the PAGE state on false, so this
                    // method is not called again.
                    m_PageCnt++;

                    // 終了したら
                    if (PAGE_NUM <= m_PageCnt)
                    {
                        // 終了
                        return false;
                    }

                    // テキスト更新
                    SetNextPage( m_PageCnt, IsOdd());

                    // 文の開始を指示
                    SetAlphaIn();
                }
                break;
            default:
                break;
        }
        // 終了していない
        return true;
    }
    //----------------------------------------------------------
    // 奇数かどうかの判定
    // 引数：なし
    // 戻り：奇数はtrue
    //----------------------------------------------------------
    bool IsOdd()
    {
        // Pages with 3 or 5 lines use the Odd container, and pages with 4 lines use the Even
        // container.
        return m_PageLineNum[m_PageCnt] % 2 == 0 ? false : true;
    }
    //----------------------------------------------------------
    // 現在のページのオブジェクトを取得する
    // 引数：なし
    // 戻り：現在ページのオブジェクト
    //----------------------------------------------------------
    GameObject GetCurrentObject()
    {
        // Both containers are looked up on every call. Which one is returned depends on the
        // current page's line count.
        GameObject obj_odd = m_MonologueUI.transform.FindChild("Odd").gameObject;
        GameObject obj_even = m_MonologueUI.transform.FindChild("Even").gameObject;

        return IsOdd() ? obj_odd: obj_even;
    }
    //----------------------------------------------------------
    // テキストのフェードインを開始
    // 引数：なし
    // 戻り：なし
    //----------------------------------------------------------
    void SetAlphaIn()
    {
        // フェードイン開始
        GameObject obj_current = GetCurrentObject();

        // 行の数だけ、ウェイトを打ってフェードインを行う（ローカライズで縦書きの表示の文字数の行によっては、行ごとに遅延のテーブルが異なるため）
        for (int i = 0; i < m_PageLineNum[m_PageCnt]; i++)
        {
            // テキストの表示の行によって、番号の動作を変える
            int i_lineno = GetLineNo(i);

            // 行オブジェクトに対して、アルファアニメを実行
            GameObject obj_line = obj_current.transform.FindChild("Line_" + i_lineno.ToString("") ).gameObject;

            Global.Assert( obj_line != null );

            // The delay grows by MSG_ALPHA_IN_INTERVAL per line, so the lines appear one after
            // another.
            SetAlphaAnime( obj_line, true,  MSG_ALPHA_IN_TIME, (float)(i) * MSG_ALPHA_IN_INTERVAL );
        }

        // フェードイン状態へ
        m_TimeCounter = Time.time;
        // The timer is reset together with starting the tweens, so the ALPHA_IN wait measures from
        // the first line's start.
        m_PageState = PAGE_STATE.ALPHA_IN;
    }

    //----------------------------------------------------------
    // テキストのフェードアウトを開始
    // 引数：なし
    // 戻り：なし
    //----------------------------------------------------------
    void SetAlphaOut()
    {
        // フェードアウト開始
        GameObject obj_current = GetCurrentObject();

        for (int i = 0; i < m_PageLineNum[m_PageCnt]; i++)
        {
            // テキストの表示の行によって、番号の動作を変える
            int i_lineno = GetLineNo(i);

            // 行オブジェクトに対して、アルファアニメを実行
            GameObject obj_line = obj_current.transform.FindChild("Line_" + i_lineno.ToString("")).gameObject;
            Global.Assert(obj_line != null);

            SetAlphaAnime(obj_line, false,  MSG_ALPHA_OUT_TIME,  (float)(i) * MSG_ALPHA_OUT_INTERVAL );
        }

        // フェードアウト状態へ
        m_TimeCounter = Time.time;
        m_PageState = PAGE_STATE.ALPHA_OUT;
    }

    //----------------------------------------------------------
    // フェードアニメーション
    // 引数：オブジェクト、上げるか下げるか、アニメ長さ、アニメ開始遅延
    // 戻り：なし
    //----------------------------------------------------------
    void SetAlphaAnime(GameObject obj, bool bAlphaIn, float duration, float startDelay )
    {
        // The line is activated before tweening, because SetNextPage deactivates every slot of the
        // container.
        obj.SetActive(true);

        TweenAlpha tween = obj.GetComponent<TweenAlpha>();
        tween.from    = bAlphaIn ?    0.0f : 1.0f;
        tween.to      = bAlphaIn ?    1.0f : 0.0f;
        tween.duration = duration;
        tween.delay   = startDelay;
        // Reset followed by PlayForward lets one tween component on each line serve every fade-in
        // and fade-out.
        tween.Reset();
        tween.PlayForward();
    }

    //---------------------------------------------------
    // ページの設定
    // 引数：ページ番号、奇数行のページかどうか
    // 戻り：なし
    //---------------------------------------------------
    void SetNextPage( int pageNo, bool bOdd )
    {
        // pageNo must equal m_PageCnt, because line positions come from GetLineNo, which reads
        // m_PageCnt, while sprite numbers come from pageNo.
        GameObject obj_odd = m_MonologueUI.transform.FindChild("Odd").gameObject;
        GameObject obj_even = m_MonologueUI.transform.FindChild("Even").gameObject;

        //---------------------------------------
        // まず一度表示するテキストの行以外は、非アクティブにしておく（ときどき、行の絵が描かれるため）
        obj_odd.SetActive(bOdd);
        obj_even.SetActive(!bOdd);

        GameObject obj_current = bOdd ? obj_odd : obj_even;

        // 引数で渡されたページに対して、テキストを更新する
        int i_pageLineMax = bOdd ? 5 : 4;
        for (int i = 0; i < i_pageLineMax ; i++)
        {
            GameObject obj_line = obj_current.transform.FindChild("Line_" + i.ToString("") ).gameObject;
            obj_line.SetActive(false);
        }

        //---------------------------------------
        // テキストの設定
        for (int i = 0; i < m_PageLineNum[m_PageCnt]; i++)
        {
            // テキストの表示の行によって、番号の動作を変える
            int i_lineno = GetLineNo(i);

            // 行オブジェクトに対して、テクスチャを設定
            GameObject obj_line = obj_current.transform.FindChild("Line_" + i_lineno.ToString("")).gameObject;

            // 番号によって、テクスチャを切り替え
            obj_line.SetActive(true);   // テクスチャを指定するため、表示にする必要がある

            UISprite UISpLine = obj_line.GetComponent< UISprite >();
            int texNo = m_TexNoTbl[pageNo] + i;
            UISpLine.spriteName = "40_font_op_" + texNo.ToString("00");
        }
    }
    //----------------------------------------------------------
    // 行番号を取得する（ローカライズの行の数によって、初期位置が異なるため）
    // 引数：行番号
    // 戻り：指定行番号の表示に利用する番号
    //----------------------------------------------------------
    int GetLineNo( int lineCnt )
    {
        // Shifts slots by one for 2- and 3-line pages, so a 3-line page uses Line_1 to Line_3 of
        // its container. Other counts start at Line_0, so a 5-line page uses Line_0 to Line_4.
        int lineNo = 0;

        if (m_PageLineNum[m_PageCnt] == 2)
        {
            lineNo = lineCnt + 1;
        }
        else if (m_PageLineNum[m_PageCnt] == 3)
        {
            lineNo = lineCnt + 1;
        }
        else
        {
            lineNo = lineCnt;
        }

        return lineNo;
    }
};
