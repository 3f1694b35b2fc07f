/*
 * Switches between the game's scenes by enum value and records the current and previous scene.
 * When Global.HasProLicense() is true, LoadScene starts an asynchronous load that is held before
 * activation, and starts a fade to black at the same time. The fade's completion callback,
 * SetAllowSceneActivation, releases the held load. LoadSceneAsync then updates the scene fields,
 * runs the caller's callbacks and fades back in. A request made while a load is running is kept in
 * delegateReserveLoadScene and started when that load ends; without the license the scene loads at
 * once with no fade.
 */
using UnityEngine;
using System.Collections;
using System;

//シーンを管理するクラス
//いつでもシーン名を取得しシーン管理するため、
//このクラスだけは、CEternalGameObjectに
//直接AddComponentでコンポーネント追加したオブジェクトを親に指定すること
//※GetOrAddComponentでは、Awake()が呼ばれるタイミングに不具合が発生する
public class CSceneManager : MonoBehaviour
{
    /// <summary>
    /// Each value is the index of its scene name in sceneName, so TITLE is 0 and DEBUG_ITEM is 30,
    /// and MM_EDIT (13) loads "Town". NUM (31) is the count and also the "no scene" marker for
    /// currentScene, prevScene and requestScene.
    /// </summary>
    public enum SCENE{
        TITLE = 0,
        USER_SETTING,
        QUEST,
        EVENT,
        MIX,
        MM_MAIN,
        MM_PARTY,
        MM_GACHA,
        MM_GACHA_MACHINE,
        MM_SHOP,
        MM_FRIEND,
        MM_QUEST,
        MM_REQUEST,
        MM_EDIT,
        MM_INFO,
        MM_PRESENT,
        MM_SYSTEM,
        MM_RESULT,
        MM_QUEST_START,
        MM_TIFANA_STORE,
        MM_MEDAL_EXCHANGE,
        MM_PAMELA_STORE,
        MM_QP_EXCHANGE,
        GALLERY_EVENT,
        GALLERY_EVENT_STILL,
        GALLERY_ITEM,
        GALLERY_SKILL_CARD,
        GALLERY_COSTUME,
        LOGIN_BONUS,
        DEBUG_EVENT,
        DEBUG_ITEM,

        NUM,

        /// <summary>
        /// These aliases come after NUM, so they add no new values: MM_TOP equals MM_MAIN (5),
        /// MM_ORIGIN equals MIX (4) and MM_END equals NUM (31).
        /// </summary>
        MM_TOP = MM_MAIN,

        // メインメニューから移れるシーンの範囲(調合から最後のシーンまで)
        MM_ORIGIN = MIX,
        MM_END = NUM,
    };

    /// <summary>
    /// Seconds used both for the fade-out before a load and for the fade-in after it.
    /// </summary>
    private const float LOAD_FADE_TIME = 0.3f;

    /// <summary>
    /// Cached by Instance and null until the first lookup.
    /// </summary>
    static private CSceneManager instance = null;
    // フェードアウト終了後にコールされるDelegate
    protected System.Action delegateAfterFadeOut;
    /// <summary>
    /// Run once in LoadSceneAsync after the new scene is active and before the fade-in, then
    /// cleared.
    /// </summary>
    protected System.Action delegateBeforeFadeIn;

    public SCENE currentScene { get; protected set; }
    public SCENE prevScene { get; protected set; }
    /// <summary>
    /// The scene being loaded; it is reset to NUM when a load finishes.
    /// </summary>
    protected SCENE requestScene = SCENE.NUM;
    protected bool isLoadingFlag = false; //フェードアウト→読み込み途中はON

    /// <summary>
    /// The held asynchronous load. It is set by LoadSceneAsync and cleared when the load completes,
    /// so SetAllowSceneActivation sees null when no load is waiting.
    /// </summary>
    protected AsyncOperation ao = null;

    /// <summary>
    /// Holds at most one request made during a load, and a later request replaces an earlier one.
    /// It is run and cleared at the end of LoadSceneAsync.
    /// </summary>
    protected System.Action delegateReserveLoadScene;

    //シーン名はSCENE順で指定する
    private string[] sceneName = { "Title"
                                 , "UserSetting"
                                 , "Quest"
                                 , "Event"
                                 , "Mix"
                                 , "MMMainScene"
                                 , "MMPartyScene"
                                 , "MMGachaScene"
                                 , "MMGachaMachineScene"
                                 , "MMShopScene"
                                 , "MMFriendScene"
                                 , "MMQuestScene"
                                 , "MMRequestScene"
                                 , "Town"
                                 , "MMInfoScene"
                                 , "MMPresentScene"
                                 , "MMSystemScene"
                                 , "PostQuest"
                                 , "MMQuestStartScene"
                                 , "MMTifanaStoreScene"
                                 , "MMMedalExchangeScene"
                                 , "MMPamelaStoreScene"
                                 , "MMQpExchangeScene"
                                 , "EventGallery"
                                 , "EventStillGallery"
                                 , "ItemGallery"
                                 , "SkillGallery"
                                 , "CostumeGallery"
                                 , "LoginBonus"
                                 , "DebugEvent"
                                 , "DebugItem"
                               };

    /// <summary>
    /// Returns the CSceneManager already in the scene if there is one; otherwise it adds one to the
    /// object returned by CEternalGameObject.GetEternalGameObject(). The result is cached either
    /// way.
    /// </summary>
    static public CSceneManager Instance {
        get {
            if( instance == null ){
                instance = (CSceneManager)FindObjectOfType( typeof( CSceneManager ) );
                if( instance == null ){
                    //削除されないゲームオブジェクトの子にアタッチする
                    instance = CEternalGameObject.GetEternalGameObject().AddComponent<CSceneManager>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Matches Application.loadedLevelName against sceneName to find the scene that is already
    /// open; if no name matches, currentScene stays NUM.
    /// </summary>
    void Awake()
    {
        //最初のシーン指定
        currentScene = SCENE.NUM;
        prevScene    = SCENE.NUM;
        for( int i = 0; i < sceneName.Length; i++ ){
            if( Application.loadedLevelName == sceneName[i] ){
                currentScene = (SCENE)i;
                break;
            }
        }
    }

    // Use this for initialization
    void Start ()
    {
    
    }
	
	// Update is called once per frame
	void Update ()
    {
    
    }

    /// <summary>
    /// When the license check fails, the request loads immediately through LoadSceneFree, whatever
    /// forceShift is and even if nextScene is the current scene. Otherwise a request for the
    /// current scene is ignored unless forceShift is true. nextScene must be below NUM because it
    /// indexes sceneName.
    /// </summary>
    public void LoadScene(SCENE nextScene, System.Action afterFadeOut, System.Action beforeFadeIn, bool forceShift)
    {
        // Pro権利がない場合はsceneShiftのエフェクトを表示しない
        if(!Global.HasProLicense() )
        {
            requestScene = nextScene;
            delegateAfterFadeOut = afterFadeOut;
            delegateBeforeFadeIn = beforeFadeIn;

			LoadSceneFree();
            return;
        }

        // forceShiftがtrueなら現在のシーンと同じでも処理を行う
        if( forceShift || currentScene != nextScene ){
            // StartCoroutine runs LoadSceneAsync up to its first yield, so ao is already set
            // before the fade starts. The load therefore cannot activate until the fade-out ends
            // and calls SetAllowSceneActivation.
            if( !isLoadingFlag ){
                requestScene = nextScene;
                delegateAfterFadeOut = afterFadeOut;
                delegateBeforeFadeIn = beforeFadeIn;

				StartCoroutine(LoadSceneAsync());

                CFade.Instance.StartFade(
                    Color.black, 
                    false,
                    LOAD_FADE_TIME,
                    SetAllowSceneActivation );
            }
            else if( requestScene != nextScene ){
                delegateReserveLoadScene = () => {
                    requestScene = nextScene;
                    delegateAfterFadeOut = afterFadeOut;
                    delegateBeforeFadeIn = beforeFadeIn;

                    StartCoroutine(LoadSceneAsync());

                    CFade.Instance.StartFade(
                        Color.black, 
                        false,
                        LOAD_FADE_TIME,
                        SetAllowSceneActivation );
                };
            }
        }
    }

    public void LoadScene(SCENE nextScene)
    {
        // Passes no callbacks and does not force, so asking for the current scene does nothing
        // when the license check passes.
        LoadScene(nextScene, null, null, false);
    }

    // ロード中かどうかを返す
    public bool isLoading()
    {
        return isLoadingFlag;
    }

    // 現在のシーンを返す
    public SCENE GetCurrentScene()
    {
        return currentScene;
    }

    /// <summary>
    /// Called by CFade when the fade to black ends. It runs the after-fade-out callback once, then
    /// lets the held load activate if one is waiting. Unused assets are unloaded and a collection
    /// is forced in both cases.
    /// </summary>
    void SetAllowSceneActivation()    
    {
        if( delegateAfterFadeOut != null ){
            delegateAfterFadeOut();
            delegateAfterFadeOut = null;
        }

        // 切り替えがないなら終了
        AsyncOperation tmp = ao;
        if ( null == tmp ) {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            return;
        }

        ao.allowSceneActivation = true;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// The yield on ao does not finish until allowSceneActivation becomes true, so everything after
    /// it runs only after the fade-out.
    /// </summary>
    IEnumerator LoadSceneAsync()
    {
        isLoadingFlag = true;

        ao = Application.LoadLevelAsync( sceneName[(int)requestScene] );
        ao.allowSceneActivation = false;

        yield return ao;

        ao = null;

        prevScene = currentScene;
        currentScene = requestScene;

        // ここでGC呼ぶと古いシーンのリソース解放される
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();

        if( delegateBeforeFadeIn != null ){
            delegateBeforeFadeIn();
            delegateBeforeFadeIn = null;
        }
        // This method starts no fade-in for the scenes listed here.
        if( currentScene != SCENE.QUEST &&
            currentScene != SCENE.MIX &&
            currentScene != SCENE.EVENT &&
            currentScene != SCENE.MM_MAIN &&
            currentScene != SCENE.MM_PARTY &&
            currentScene != SCENE.MM_GACHA &&
            currentScene != SCENE.MM_GACHA_MACHINE &&
            currentScene != SCENE.MM_FRIEND &&
            currentScene != SCENE.MM_QUEST &&
            currentScene != SCENE.MM_EDIT &&
            currentScene != SCENE.MM_RESULT &&
            currentScene != SCENE.LOGIN_BONUS ){
            CFade.Instance.StartFade(
                Color.black, 
                true, // フェードイン
                LOAD_FADE_TIME
            );
        }

        // These are cleared before the queued request runs. That request sets the flag and
        // requestScene again, so clearing them afterwards would mark the new load as finished.
        isLoadingFlag = false;
        requestScene  = SCENE.NUM;

        if (delegateReserveLoadScene != null)
        {
            delegateReserveLoadScene();
            delegateReserveLoadScene = null;
        }
    }

    /// <summary>
    /// Loads the scene synchronously with no fade and updates the scene fields straight away.
    /// </summary>
    private void LoadSceneFree()
    {
        if( delegateAfterFadeOut != null ){
            delegateAfterFadeOut();
            delegateAfterFadeOut = null;
        }
        
        Application.LoadLevel( sceneName[(int)requestScene] );
        prevScene = currentScene;
        currentScene = requestScene;
        requestScene  = SCENE.NUM;
    }
}
