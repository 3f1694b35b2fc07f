/*
 * Drives a full-screen fade by tinting the SprFade sprite under the top 2D UI panel. StartFade
 * sets a target colour, a per-second colour change and a delay. Update then moves the colour
 * toward the target each frame until the duration runs out, snaps to the target and runs the
 * finish callbacks. fadeState records the direction of the last request, and other code such as
 * CEternalUtility reads it through IsFadeOut and IsFadeIn. SetColor is the only writer of the
 * sprite colour and of currentColor, so every step passes through its alpha range and its colour
 * inversion.
 */
using UnityEngine;

public class CFade : MonoBehaviour
{
    private static CFade instance = null;

    private UISprite _sprSprFade = null;

    public const float DEFULAT_FADE_TIME = 0.3f;

    public enum STATE
    {
        NONE = 0,   // 何もしてない
        IN,         // フェードイン
        OUT,        // フェードアウト
    }

    /// <summary>
    /// Starts as NONE, so the first request in either direction is never treated as a repeat.
    /// </summary>
    private STATE fadeState;        // フェードの状態
    private Color currentColor = new Color( 0, 0, 0, 0 );    // 現在の状態
    private float fadeDuration;     // フェードにかかる時間

    private Color targetColor 
        = new Color( 0, 0, 0, 0 ),  // 目標のカラー
        deltaColor 
        = new Color( 0, 0, 0, 0 );  // 毎秒の変化量
    private Texture2D fadeTexture;  // フェードに使うテクスチャ
    private float fadeDelay;        // フェードするまでにかかる時間
    /// <summary>
    /// Callbacks for the running fade; later requests in the same direction are added to it.
    /// </summary>
    private System.Action onFadeFinish = null;

    private bool isFade = false;    // フェード状態かどうか

    public bool isFadeIned = true;
    private bool isBlack = false;
    /// <summary>Fadeを取得する</summary>
    public static CFade Instance
    {
        get {
            if( null == instance )
            {
                instance = (CFade)FindObjectOfType( typeof(CFade) );

                if( null == instance )
                {
                    instance = CEternalGameObject.GetEternalGameObject().AddComponent<CFade>();
                }
            }

            return instance;
        }
    }

    /// <summary>Fadeを取得する</summary>
    public UISprite sprSprFade {
        get {
            // ロード時にNullチェック
            if(_sprSprFade == null) {
                // Looked up once and cached, so CUIRoot2DTop must already have its panel with a
                // child named SprFade when the first colour is set.
                GameObject goUIRoot = CUIRoot2DTop.Instance.GetGoUIRoot2DTopPanel();

                GameObject go = goUIRoot.transform.FindChild("SprFade").gameObject;
                if(go == null) {
                    Global.Assert(false);
                    return null;
                }
                _sprSprFade = go.GetComponent<UISprite>();
                if(_sprSprFade == null) {
                    Global.Assert( false );
                    return null;
                }
            }
            return _sprSprFade;
        }
    }

    /// <summary>マネージャ初期化</summary>
    protected void Awake()
    {        
    }

    /// <summary>フェード</summary>
    private void Update()
    {
        // Nothing moves until Time.time passes the delay set by StartFade, and fadeDuration counts
        // down only from then.
        if( Time.time > fadeDelay && isFade )
        {
            fadeDuration -= Time.deltaTime;
            if( fadeDuration <= 0 )
            {
                // The last step snaps to the target, so frame-time rounding never leaves the fade
                // slightly short.
                currentColor = targetColor;
                SetColor( currentColor );
                deltaColor = new Color(0, 0, 0, 0);
                if(onFadeFinish != null) {
                    onFadeFinish();
                }
                fadeDuration = 0;
                isFade = false;
            }
            else
            {
                // SetColor stores the result back in currentColor, so the change accumulates frame
                // by frame; with deltaColor.a at 2, a 1/60 second frame adds about 0.033 alpha.
                SetColor(currentColor + deltaColor * Time.deltaTime);
            }
        }
    }

    /// <summary>指定した色でフェードアウトさせる</summary>
    /// <param name="newColor">変更後の色</param>
    /// <param name="duration">フェードにかかる時間</param>
    public void StartFade(Color newColor, bool isFadeIn, float duration, float delay, System.Action onFinish, bool isBlack) {
        this.isBlack = isBlack;

        STATE state = CFade.STATE.NONE;
        if(isFadeIn) {
            state = CFade.STATE.IN;
        } else {
            state = CFade.STATE.OUT;
        }

        // A request in the direction already recorded is not restarted: a running fade gets the
        // callback appended, and a finished one calls it at once.
        if ( fadeState == state )
        {
            if (isFade)
            {
                if (onFinish != null)
                {
                    if (onFadeFinish == null)
                    {
                        onFadeFinish = onFinish;
                    }
                    else
                    {
                        onFadeFinish += onFinish;
                    }
                }
            }
            else
            {
                if(onFinish != null) {
                    onFinish();
                }
            }
            return;
        }

        // A zero or negative duration jumps straight to the end colour; a fade still running has
        // its pending callbacks run first.
        if( duration <= 0 )
        {
            if(isFade && (null != onFadeFinish)) {
                onFadeFinish();
            }
            isFade = false;

            if(isFadeIn) {
                // Fading in keeps the previous rgb and only drops the alpha, so newColor is
                // ignored in that direction.
                SetColor(new Color(targetColor.r, targetColor.g, targetColor.b, 0));
            }
            else {
                SetColor(new Color(newColor.r, newColor.g, newColor.b, 1));
            }

            if(onFinish != null) {
                onFinish();
            }

            fadeState = state;
            return;
        }

        onFadeFinish = onFinish;
        fadeDelay = Time.time + delay;

        if(isFadeIn) {
            // A fade-in goes from alpha 1 to 0 in the previous colour, and a fade-out goes from
            // alpha 0 to 1 in newColor; in both cases SetColor sets the start colour before
            // deltaColor is computed from it.
            targetColor = new Color(targetColor.r, targetColor.g, targetColor.b, 0);
            SetColor(new Color(targetColor.r, targetColor.g, targetColor.b, 1));
        }
        else {
            targetColor = new Color(newColor.r, newColor.g, newColor.b, 1);
            SetColor(new Color(newColor.r, newColor.g, newColor.b, 0));
        }

        // Example: a fade-out over 0.5 seconds starts at alpha 0 with target alpha 1, giving
        // deltaColor.a = 2 per second.
        deltaColor = (targetColor - currentColor) / duration;
        fadeState = state;

        fadeDuration = duration;

        isFade = true;
    }

    /// <summary>指定した色でフェードアウトさせる</summary>
    /// <param name="newColor">変更後の色</param>
    /// <param name="duration">フェードにかかる時間</param>
    public void StartFade(Color newColor, bool isFadeIn, float duration, System.Action onFinish)
    {
        StartFade(newColor, isFadeIn, duration, 0, onFinish, false);
    }

    /// <summary>指定した色でフェードアウトさせる</summary>
    /// <param name="newColor">変更後の色</param>
    /// <param name="duration">フェードにかかる時間</param>
    public void StartFade(Color newColor, bool isFadeIn, float duration)
    {
        StartFade(newColor, isFadeIn, duration, 0, null, false);
    }

    public void StartBlackFade(Color newColor, bool isFadeIn, float duration) {
        StartFade(newColor, isFadeIn, duration, 0, null, true);
    }

    /// <summary>フェード中かどうか</summary>
    /// <returns>フェード中か</returns>
    public bool IsFade ()
    {
        return isFade;
    }

    public void ForceFadeOut ()
    {
        // Jumps to fully transparent and records OUT without running any pending callbacks.
        SetColor(new Color( 0, 0, 0, 0 ) );
        isFade = false;     // フェード停止
        fadeState = STATE.OUT;
    }
    
    public bool IsFadeOut()
    {
        return fadeState == STATE.OUT;
    }
    
    public bool IsFadeIn()
    {
        return fadeState == STATE.IN;
    }

    private void SetColor(Color newColor)
    {
        // With isBlack the rgb is forced to zero and the inversion below is skipped, so the sprite
        // shows plain black at the requested alpha.
        if(isBlack) {
            // 黒しかNG
            newColor.r = 0;
            newColor.g = 0;
            newColor.b = 0;
        }

        newColor.a = Global.Range(newColor.a, 0, 1);
        currentColor = newColor;

        if(isBlack) {
            //黒フェード
            sprSprFade.color = newColor;
        }
        else {
            // 色反転
            Color c = Color.white - newColor;
            // Otherwise the sprite shows the inverse of the requested rgb, so a requested white
            // (1,1,1) becomes a black sprite, while alpha is kept as requested rather than
            // inverted.
            c.a = newColor.a;
            sprSprFade.color = c;
        }
    }
}
