/*
 * Drives a counted tutorial. It reads a progress count from the event data and the current scene,
 * and it hands the limit list to the CTutorialCountData singleton to start, update or rebuild the
 * tutorial's limits. CStateChecker decides each frame whether the tutorial is finished, needs its
 * limits rebuilt, or runs normally. A finished tutorial sets the TutorialCountEvent label to End,
 * clears state and removes this component.
 */
using UnityEngine;

public class CTutorialCount : MonoBehaviour
{
	class define
	{
		public const int RESET_MANAGER_ID = -1;
		public const int START_MANAGER_ID = -100;
	}


	enum STATE
	{
		NORMAL = 0,
		REFRESH,
		FINISH,
		NUM,
	}


	class CStateChecker
	{
		int Manager_ID=define.START_MANAGER_ID;
		int pastManager_ID=define.START_MANAGER_ID;


		public CStateChecker()
		{
			
		}


		/// <summary>
		/// FINISH is tested first, so a finished tutorial is never reported as REFRESH.
		/// </summary>
		public STATE state(TUTORIAL_COUNT.CLimitList limitter, int count, CSceneManager.SCENE scene)
		{
			if (IsTutorialFinish(count, scene))
				return STATE.FINISH;
			if(IsNeedRefresh(limitter,count,scene))
				return STATE.REFRESH;

			return STATE.NORMAL;
		}


		public void Clear()
		{
			pastManager_ID = define.RESET_MANAGER_ID;
		}


		bool IsNeedRefresh(TUTORIAL_COUNT.CLimitList limitter, int count, CSceneManager.SCENE scene)
		{
			Manager_ID = CSingleton<TUTORIAL_COUNT.CTutorialCountData>.Instance.GetManagerID(count, scene);


			// beginで初期化されてるかどうか.
			if (pastManager_ID == define.START_MANAGER_ID)		// 判定するようになってから初めての扱い.
			{
				// The first check after construction only adopts the manager ID. After that, a
				// changed ID reports REFRESH once and is then remembered. Clear stores
				// RESET_MANAGER_ID instead, so the next check compares against -1.
				pastManager_ID = Manager_ID;					// 初期化しちゃう.
			}
			else
			{
				// 現在と一昔前が一致していなかったら更新する.
				if (pastManager_ID != Manager_ID)
				{
					// 記憶しちゃう.
					pastManager_ID = Manager_ID;
					return true;
				}
			}

			// A failing CheckConnect also forces REFRESH, on every call for as long as it keeps
			// failing.
			if (!limitter.CheckConnect())
				return true;


			return false;
		}


		bool IsTutorialFinish(int count, CSceneManager.SCENE scene)
		{
			return CSingleton<TUTORIAL_COUNT.CTutorialCountData>.Instance.IsFinish(count, scene);
		}
	}


	CStateChecker checker = new CStateChecker();

	TUTORIAL_COUNT.CLimitList limitter = new TUTORIAL_COUNT.CLimitList();



	private int Count
	{
		get
		{
			return CGameData.GetEventData().GetValue(3);
		}
	}

	private CSceneManager.SCENE Scene
	{
		get
		{
			return CSceneManager.Instance.GetCurrentScene();
		}
	}



	void Start()
	{
		// This call also seeds pastManager_ID, so the first Update compares against the ID seen
		// here.
		STATE s = checker.state(limitter, Count, Scene);

		if (s == STATE.FINISH)
			End();
		else
			LimitStart();

	}


	void Update()
	{
		int count = Count;
		CSceneManager.SCENE crrentScene = Scene;

		// チュートリアルにシステムを起用した場合.
		if (crrentScene == CSceneManager.SCENE.MM_SYSTEM)
		{
			GameObject EventC = GameObject.Find("TutorialCountEvent");
			if (EventC != null)
			{
				Transform childTrans = EventC.transform.FindChild("Label");
				if (childTrans != null)
				{
					childTrans.gameObject.GetComponent<UILabel>().text = "End";
				}
			}

			CSingleton<TUTORIAL_COUNT.CTutorialCountData>.Instance.SystemSpecialTutorial(ref limitter, count);
		}
		else	// 通常のチュートリアル.
		{

			// Outside MM_SYSTEM, the invisible wall's CInvisibleSetting is turned off every frame
			// before the state is checked.
			if (limitter.invisibleWall != null && limitter.invisibleWall.GetComponent<CInvisibleSetting>() != null)
			{
				limitter.invisibleWall.GetComponent<CInvisibleSetting>().SetActive(false);
			}
			// ステートをチェック.
			switch (checker.state(limitter, count, crrentScene))
			{
				case STATE.FINISH:
					End();
					break;

				case STATE.REFRESH:
					LimitReset();
					break;

				case STATE.NORMAL:
				default:
					CSingleton<TUTORIAL_COUNT.CTutorialCountData>.Instance.TutorialUpdate(ref limitter, count, crrentScene);
					break;
			}

		}


	}



	// 最初に読み込むパラメータ.
	private void LimitStart()
	{
		limitter.Clear();
		CSingleton<TUTORIAL_COUNT.CTutorialCountData>.Instance.TutorialStart(ref limitter, Count, Scene);
	}

	private void LimitSet()
	{
		CSingleton<TUTORIAL_COUNT.CTutorialCountData>.Instance.TutorialStart(ref limitter, Count, Scene);
	}

	private void LimitClear()
	{
		limitter.Clear();
	}


	private void DestroyMe()
	{
		// Destroy(this) removes only this component; the GameObject and its label stay.
		Destroy(this);
	}

	private void End()
	{
		if (GameObject.Find("TutorialCountEvent") != null)
		{
			((GameObject.Find("TutorialCountEvent").gameObject.transform.FindChild("Label")).gameObject.GetComponent("UILabel") as UILabel).text = "End";
		}

		// Checkerのクリア.
		if (checker != null)
		{
			checker.Clear();
		}

		// Limitterのクリア.
		LimitClear();


		// 自身が破棄される.
		DestroyMe();
	}



	void LimitReset()
	{
		LimitSet();
	}


	/// リセットボタンの処理の項目に登録する.
	public void Destroy()
	{
		// This parameterless public method ends the tutorial through End; Object.Destroy with an
		// argument is a separate method.
		End();
	}

	public void Reset()
	{
		limitter.Clear();
	}



}
