/*
 * Base component for a main-menu scene that runs a small state machine over indexed creation
 * callbacks. Subclasses fill createStateFuncs. TransitionsState destroys the current main UI part
 * and waits 0.3 seconds while a coroutine forces garbage collection, then runs the callback for
 * the new state index. Awake starts the main-menu session through CMainMenuManager. The virtual
 * hooks let that manager ask whether the scene may be left or is waiting on the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CMainMenuSceneBase : MonoBehaviour {
	public const int				INVALID_STATE				= -1;
	public const int				INVALID_PARAMETER			= -1;


	/// <summary>
	/// A scene of NUM marks an empty record, so IsValid stays false until a scene is stored; Clear
	/// restores all three fields to their invalid values.
	/// </summary>
	public class CReturnState {
		public CSceneManager.SCENE	scene		= CSceneManager.SCENE.NUM;
		public int					state		= CMainMenuSceneBase.INVALID_STATE;
		public int					parameter	= CMainMenuSceneBase.INVALID_PARAMETER;
		public void Clear() { scene = CSceneManager.SCENE.NUM; state = CMainMenuSceneBase.INVALID_STATE; parameter = CMainMenuSceneBase.INVALID_PARAMETER; }
		public bool IsValid() { return scene != CSceneManager.SCENE.NUM; }
	}

	// クエスト挑戦に失敗して戻ってきたときのタウン状態を記録.
	// メインメニューまで抱えられるのが少し微妙だが致し方なし…
	public static CReturnState returnState = new CReturnState();


	protected bool				isCreated				= false;
	/// <summary>
	/// CMainMenuManager.SetupLoadScene sets this before calling Create so Create runs once per
	/// load; Destroy resets it.
	/// </summary>
	public bool IsCreated {
		get { return isCreated; }
		set { isCreated = value; }
	}

	protected List<System.Action>	createStateFuncs	= null;
	public List<System.Action>	GetCreateStateFuncs() { return createStateFuncs; }

	// メインメニューの状態操作用ユーティリティ
	protected CUIParts				mainParts				= null;
	protected CUIMainHeader			mainHeader				= null;
	public void SetMainParts(CUIParts mainParts) { this.mainParts = mainParts; }
	public CUIParts GetMainParts() { return mainParts;}
	public void SetMainHeader(CUIMainHeader mainHeader) { this.mainHeader = mainHeader; }
	public CUIMainHeader GetMainHeader() {return mainHeader;}

	/// <summary>
	/// Seconds left before requestState is applied; while it is above zero, new requests are
	/// refused and mainParts is not updated.
	/// </summary>
	protected float				waitTransitions			= 0.0f;
	protected int				currentState			= INVALID_STATE;
	protected int				prevState				= INVALID_STATE;
	protected int				requestState			= INVALID_STATE;
	// リロード時の状態設定用.
	public int					startState				= INVALID_STATE;

	protected void Awake() {
		CSystem.Initialize();
		CGameData.Initialize();
		// SYSTEMメッセージは、他シーンに遷移した影響をシーン内で受けないように、ここで常時読み込む
		CMessageManager.Load(MSG_DATA_TYPE.SYSTEM);

		CMainMenuManager.Instance.StartMainMenuMM();
		// Without a pro license the manager's setup runs here directly, and the screen fades in
		// from black.
		if (!Global.HasProLicense())
		{
			CMainMenuManager.Instance.SetupLoadScene();
			CFade.Instance.StartFade(Color.black, true, 0.3f);
		}

		// Bgm再生 memo:UIを持つ以外もここで制御
		CSoundManager.Instance.PlayBGM(BGM_ID.WORLD_MAP, 0.3f, 0f);
	}

	protected void Start() {
	}

	protected void Update() {
		// When the countdown crosses zero, the pending state is applied once and the timer is
		// reset to exactly zero.
		if (waitTransitions > 0.0f) {
			waitTransitions -= Time.deltaTime;
			if (waitTransitions <= 0.0f) {
				TransitionsStateMain();
				waitTransitions		 = 0.0f;
			}
		} else if (mainParts != null) {
			mainParts.Update();
		}
	}

	public virtual void Create() {
	}

	public virtual void Destroy() {
		if (mainHeader != null) {
			mainHeader.ExecuteAnimOut();
			mainHeader = null;
		}
		if (mainParts != null) {
			mainParts.DestroyUIParts();
			mainParts	 = null;
		}
		IsCreated = false;
	}

	public virtual void ForceTransitionsTop() {
	}

	// サーバコミュニケーション中か否か.
	public virtual bool IsDestroyWaitServer() {
		return false;
	}
	// サーバコミュニケーションなどシーン終了までに時間がかかる場合のコールバック.
	// nextSceneFunc: 続行するときのコールバック.
	// titleSceneFunc: タイトルへ戻るときのコールバック.
	// nextSceneFuncを呼ばずにtitleSceneFuncを呼び出すとメインメニューの処理を中断する感じで.
	public virtual void ExecuteDestroyWaitServer(System.Action nextSceneFunc, System.Action titleSceneFunc) {
		// NOP
	}

	public virtual bool IsChangeMainMunuScene() {
		return true;
	}

	/// <summary>
	/// currentState is invalidated first because TransitionsState ignores a request for the state
	/// that is already current.
	/// </summary>
	public void Refresh() {
		int		state		 = currentState;
		currentState		 = INVALID_STATE;
		TransitionsState(state);
	}

	/// <summary>
	/// Returns false when nextState is already current or a transition is pending. With a main part
	/// present, the part is destroyed and the switch is delayed 0.3 seconds; otherwise the switch
	/// applies at once.
	/// </summary>
	public bool TransitionsState(int nextState) {
		if (currentState == nextState || waitTransitions > 0.0f) {
			return false;
		}

		if (mainParts != null) {
			mainParts.DestroyUIParts();
			mainParts			 = null;
			if (mainHeader != null) {
				mainHeader.ExecuteAnimOut();
				mainHeader		 = null;
			}
			requestState	 = nextState;
			waitTransitions		 = 0.3f;

			StartCoroutine(GCCollect());
		} else {
			requestState	 = nextState;
			TransitionsStateMain();
		}
		return true;
	}

	private void TransitionsStateMain() {
		prevState			 = currentState;
		currentState		 = requestState;
		requestState		 = INVALID_STATE;
		if (createStateFuncs != null) {
			// A state index at or beyond Count runs no callback but still becomes currentState.
			if (currentState < createStateFuncs.Count) {
				createStateFuncs[currentState]();
			}
		}
	}

	// GCを走らせる(不要な通信メモリなどの解放時にも使用).
	private IEnumerator GCCollect()
	{
		yield return null;
		System.GC.Collect();
		yield return null;
		System.GC.WaitForPendingFinalizers();
		yield return null;
		System.GC.Collect();
		yield return null;
	}

	public int GetCurrentState() {
		return currentState;
	}
}
