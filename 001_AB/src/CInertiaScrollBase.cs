/*
 * Generic MonoBehaviour base for inertia scrolling that turns left mouse button input into a
 * four-state cycle and calls one virtual hook per frame for the current state. StateChecker
 * remembers whether the button is held. It moves from NON to TOUCH on the press frame, stays in
 * TOUCHING while the button is held, goes to RELEASE on the release frame, then returns to NON.
 * Update maps these states to InertiaMove, StartRecord, Recording and MemoryLastData, which
 * derived classes override.
 */
using UnityEngine;


/// この手のスクロールバーの管理クラスのベース.
public class CInertiaScrollBase<MyType> : MonoBehaviour
{
	/// 流用・後継者のスクリプトを認識させるもの.
	protected MyType script;


	/// 列挙子.
	protected enum STATE
	{
		NON = 0,			// 通常.

		TOUCH,				// 最初に触れた.
		TOUCHING,			// さわり続けている.
		RELEASE,			// 離した.

		NUM,
	}


	/// カウンター：泊を出させるクラス.
	///		初回のみの更新を利用.(Start()と同等)
	protected class StateChecker
	{
		/// 画面をさわってるか.
		private bool isTouch = false;


		// 列挙子.
		private STATE state = STATE.NUM;


		/// コンストラク
		public StateChecker()
		{
			state = STATE.NON;
		}


		/// ステート取得.
		public STATE GetState
		{
			get
			{
				return state;
			}
		}


		/// ステートを更新する.
		public void StateRefresh()
		{
			state = STATE.NON;
		}


		/// タッチしてるか確認して、ステート情報更新.
		public void UpdateState()
		{
			// タッチしてる場合.
			if (isTouch)
			{
				// A release is checked only in TOUCH or TOUCHING, and a press only in NON or
				// RELEASE. Each button edge is therefore counted once, and RELEASE lasts a single
				// frame.
				CheckRelease();

				if (isTouch)
					state = STATE.TOUCHING;
				else
					state = STATE.RELEASE;
			}
			// タッチしてない場合.
			else
			{
				CheckTouch();

				if (isTouch)
					state = STATE.TOUCH;
				else
					state = STATE.NON;
			}
		}


		/// タッチを確認 触れた瞬間確認できる.
		private void CheckTouch()
		{
			// タッチしてない(Stateからしても.)場合限定.
			if (state == STATE.NON || state == STATE.RELEASE)
			{
				if (Input.GetMouseButtonDown(0))
				{
					isTouch = true;
				}
			}
		}


		/// 離すのを確認　離した瞬間確認できる.
		private void CheckRelease()
		{
			// タッチしてる場合.
			if (state == STATE.TOUCH || state == STATE.TOUCHING)
			{
				if (Input.GetMouseButtonUp(0))
				{
					isTouch = false;
				}
			}
		}
	}


	/// <summary>
	/// Initialize replaces this checker, which drops any held-touch state.
	/// </summary>
	protected StateChecker checker = new StateChecker();


	/// それぞれ継承させる.
	protected void Initialize()
	{
		checker = new StateChecker();
	}


	public MyType Instance { get { return script; } }

	// オブジェクトか、スクロールバーなのかは機能事態は変わらない.(直接座標移動では無く、値を移動してるし.)
	private void Update()
	{
		// ステート更新
		checker.UpdateState();


		// ステートに応じた処理をさせる.
		switch (checker.GetState)
		{
			case STATE.NON:
				InertiaMove();
				break;

			case STATE.TOUCH:
				StartRecord();
				break;

			case STATE.TOUCHING:
				Recording();
				break;

			case STATE.RELEASE:
				MemoryLastData();
				break;

			case STATE.NUM:
				break;
		}
	}


	/// 仮想関数：以下を派生先で実装してくれ.
	protected virtual void InertiaMove() { }
	protected virtual void StartRecord() { }
	protected virtual void Recording() { }
	protected virtual void MemoryLastData() { }

	// それぞれの継承先で動作部分を実装.
}
