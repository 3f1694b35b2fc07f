/*
 * Adds a click response to a UI button: an accepted click plays a short grow-and-shrink scale
 * tween, plays a sound effect, and forwards the click to a CUIOnClick either at once or when the
 * tween ends. Awake sets defaults and wires up the button's own CUIOnClick and CUIButton. Update
 * removes finished tweeners, and OnClickAnimation ignores clicks while any remain. One static flag
 * is shared by every instance, so a pending after-animation call on any button blocks
 * BIG_TO_NORMAL clicks on all of them until CallUIOnClick or OnDestroy clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUIButtonClickAnimation : MonoBehaviour
{
    /// <summary>
    /// onClickで呼ぶタイミング
    /// </summary>
    public enum CALL_ONCLICK
    {
        BEFORE_ANIM = 0,
        AFTER_ANIM  = 1,
        DEFAULT     = AFTER_ANIM,   // デフォルトはアニメーション終了後に設定
    }

    /// <summary>
    /// Multiplies baseLocalScale at the peak of the click tween; with the default (1, 1) the button
    /// grows to (1.1, 1.1).
    /// </summary>
    private static readonly float BIG_ANIM_SCALE    = 1.1f; // 拡大時の大きさ

    // オンクリック
    public   CUIOnClick     onClick = null; 

    public BUTTON_CLICK_ANIMATION   clickAnim { get; set; }
    private List<UITweener>         tweenerList = null;        // アニメオブジェクト

    // スケールの設定
    public Vector2                  baseLocalScale = Vector2.one;

    public CALL_ONCLICK             callOnClick { get; set; }   // クリック時にonClickを呼ぶタイミング

    public SE_ID                    clickSE { get; set; }  

    /// <summary>
    /// Static, so it is shared by all instances; set when a BIG_TO_NORMAL click defers its onClick
    /// call and cleared when that call runs.
    /// </summary>
    private static bool             isAnimBigToNormal = false;      // 何もしてないor大小アニメーション中

    // ---------------------------------------
    // MonoBehaviour標準関数
    // ---------------------------------------
    void Awake()
    {
        AwakeAnim();
    }

    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
        UpdateAnim();
	}

    void OnDestroy()
    {
        // A button destroyed before its second tween finishes never reaches CallUIOnClick, so
        // without this reset every BIG_TO_NORMAL button would keep ignoring clicks.
        isAnimBigToNormal = false;
    }

    // ---------------------------------------
    // 各種設定関数
    // ---------------------------------------
    // ClickにセットするPartsが変わったら再セット
    public void SetPartsUserId(CUIManager.UI_PARTS_ID partsId, int userId)
    {
        if (onClick != null)
        {
            onClick.uiPartsId = partsId;
            onClick.userId = userId;
        }
    }

    // ---------------------------------------
    // アニメーション制御
    // ---------------------------------------
    // 初期化
    protected void AwakeAnim()
    {
        clickAnim = BUTTON_CLICK_ANIMATION.BIG_TO_NORMAL;
        callOnClick = CALL_ONCLICK.AFTER_ANIM;
        tweenerList = new List<UITweener>();
        clickSE = SE_ID.CURSOR01;

        isAnimBigToNormal = false;

        // The button prefabs link the click to the button's own CUIOnClick (the one the screens set
        // up through GetComponent, as a placeholder hands it out) and have their CUIButton's click
        // call OnClickAnimation; a button without those links gets them here.
        CUIOnClick own = GetComponent<CUIOnClick>();
        if (own != null)
        {
            onClick = own;
        }
        CUIButton button = GetComponent<CUIButton>();
        // The delegate is added only when the list is empty, so a prefab that already wires the
        // click is not called twice.
        if (button != null && button.onClick.Count == 0)
        {
            button.onClick.Add(new EventDelegate(this, "OnClickAnimation"));
        }
    }

    // アニメーションの更新
    protected void UpdateAnim()
    {
        // アニメーション削除
        CUIUtl.AutoDelete(tweenerList);
    }

    // アニメーション中か
    protected bool IsAnim()
    {
        return (tweenerList.Count > 0);
    }

    // OnClick時の反応
    public void OnClickAnimation()
    {
        // アニメーション中は処理しない
        if (IsAnim())
        {
            return;
        }

        // アニメーション設定
        if (clickAnim == BUTTON_CLICK_ANIMATION.BIG_TO_NORMAL)
        {
            if( isAnimBigToNormal )
            {
                return;
            }
            ClickAnimBigToNormal();
        }
        else if(callOnClick == CALL_ONCLICK.AFTER_ANIM)
        {
            CallUIOnClick();
        }

        // onClickを呼ぶ場合は、アニメーション前に呼ぶ
        if (callOnClick == CALL_ONCLICK.BEFORE_ANIM)
        {
            CallUIOnClick();
        }

        // 効果音を鳴らす
        CSoundManager.Instance.PlaySE(clickSE);
    }

    // 大から小アニメーション
    private void ClickAnimBigToNormal()
    {
        // 大きく
        TweenScale tween = gameObject.AddComponent<TweenScale>();
        tween.from = baseLocalScale;
        tween.to = baseLocalScale * BIG_ANIM_SCALE;
        tween.duration = 0.15f;
        tween.delay = 0.0f;
        tweenerList.Add(tween);

        // 戻す
        tween = gameObject.AddComponent<TweenScale>();
        tween.from = baseLocalScale * BIG_ANIM_SCALE;
        tween.to = baseLocalScale;
        tween.duration = 0.15f;
        // Starts as the first tween ends, so the whole effect takes 0.3 seconds: up over 0 to
        // 0.15, back down over 0.15 to 0.3.
        tween.delay = 0.15f;
        tweenerList.Add(tween);

        // アニメーション終了時のコールバック関数登録
        if (callOnClick == CALL_ONCLICK.AFTER_ANIM)
        {
            // Hooked to the second tween so onClick runs once the scale is back at baseLocalScale.
            EventDelegate.Add(tween.onFinished, CallUIOnClick);
            isAnimBigToNormal = true;
        }
    }

    // UIOnClick関数を呼ぶ
    private void CallUIOnClick()
    {
        if (onClick != null)
        {
            onClick.UIOnClick();
        }

        isAnimBigToNormal = false;
    }
}
