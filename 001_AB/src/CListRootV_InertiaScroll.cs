/*
 * Adds inertia to an NGUI scroll bar. While the left button is held it records the bar value each
 * frame; after release it keeps moving the bar by the last per-frame change, shrinking that step
 * every frame until it stops. The constructor attaches the component to the bar object and exposes
 * it through Instance. Psycology keeps up to MEMORY_NUM samples, each with its difference from the
 * previous one. The state hooks clear, fill and read that history and drive BarValue.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


/// パラメータイメージ.
/// D : 距離. T : 時間. V : 速さ
///								V1			V2			   V3
///	 D1（D2-D1）   D2（D3-D2）   D3　（D4-D3)	   D4
/// 0 ----------T1------------T2-------------T3--------------T4	（過去分のログ）
///			t1			t2			t3			t4
/// % 記憶するのは今だけで、あとは消えちゃう.

/// パラメータ
/// t,	連鎖関数を記録する変数.たまった時間
/// 	移動する瞬間のタイム.
/// 　最後に動かした瞬間の時間を記憶するわけではな無い.

/// d,	移動距離.
///		たまっていく移動距離.
///		毎回初期化を行いますから.


public class CListRootV_InertiaScroll : CInertiaScrollBase<CListRootV_InertiaScroll>
{        
	/// 定数.
	private class define
	{
		/// 閾値.
		public const float THRESHOLD = 0.001f;

		/// ゲーム中の適応できない値.
		public const float INVALID_VALUE = -1.0f;


		/// 初期距離.
		public const float INITIALIZE_DISTANCE = 0.0f;

		/// 初期時間.
		public const float INITIALIZE_TIME = 0.0f;

		/// 初期スピード.
		public const float INITIALIZE_SPEED = 0.0f;


		/// 慣性値の抵抗値.
		public const float INERTIAL_RESIST = 1.125f;


		/// メモリ数.
		public const int MEMORY_NUM = 50;
	}



	/// インスタンスを行うには、引数は、バーを渡す.
	/// 他は不要.
	/// CSS_Menuが持っているバーのみ、このクラスの管理が置かれるので.(メニューミニの時も含めて.)

	/// コンストラクタ
	public CListRootV_InertiaScroll(GameObject scrollBar)
	{
		// If the bar already has this component, nothing is added and script stays null, so
		// Instance returns null for that wrapper.
		if (scrollBar == null)
			return;


		// スクロールバーに既存のコンポーネントを参考に.(2回行わないように.)
		if (scrollBar.GetComponent("CListRootV_InertiaScroll") as CListRootV_InertiaScroll == null)
		{

			CListRootV_InertiaScroll newScript = scrollBar.AddComponent("CListRootV_InertiaScroll") as CListRootV_InertiaScroll;
			newScript.Initialize(scrollBar);	// 初期化.

			this.script = newScript;	// 自身が管理するのと、渡しちゃう.
		}
	}


	GameObject scrollBar = null;


	private float BarValue
	{
		get
		{
			// Returns INVALID_VALUE (-1) when no bar is set, and the setter then does nothing.
			return scrollBar != null ? (scrollBar.GetComponent("UIScrollBar") as UIScrollBar).value : define.INVALID_VALUE;
		}

		set
		{
			if (scrollBar != null)
			{
				(scrollBar.GetComponent("UIScrollBar") as UIScrollBar).value = value;
			}
		}
	}


	/// 移動距離と、移動時間を記録して使用てな感じ.
	class Psycology
	{
		public class DischargeSite
		{
			float distance;			// 距離.
			float time;				// 時間.

			float deltaDistance;	// 距離.
			float deltaTime;		// 時間.
			float deltaVelocity;	// 速さ.


			/// distance - 距離. time - 時間.
			public DischargeSite(float distance, float time, DischargeSite past = null)
			{
				this.distance = distance;
				this.time = time;
				if (past != null)
				{
					deltaDistance = distance - past.distance;
					deltaTime = time - past.time;

					// v equals the change in bar value since the previous sample, and the stored
					// time is not used in it, so inertia speed is bar value per frame. A first
					// sample built without past keeps all deltas at 0.
					deltaVelocity = deltaDistance;
				}
			}

			public float t
			{
				get
				{
					return deltaTime;
				}
			}

			public float d
			{
				get
				{
					return deltaDistance;
				}
			}

			public float v
			{
				get
				{
					return deltaVelocity;
				}
			}
		}


		public void Record(float distance, float time)
		{
			// ポイントを記録
			if (IsSetStart)
			{
				list.Add(new DischargeSite(distance, time, list.Last()));
				// Removes the oldest samples so at most MEMORY_NUM remain. With 51 samples, num is
				// 1 and the first entry goes; a zero or negative num removes nothing.
				Clear(list.Count - define.MEMORY_NUM);
			}
			else
			{
				// 開始のみ.
				list.Add(new DischargeSite(distance, time));
			}
		}




		List<DischargeSite> list = new List<DischargeSite>();


		bool IsSetStart
		{
			get
			{
				return list.Count > 0;
			}
		}

		public void Clear()
		{
			list.Clear();
		}

		// 範囲の更新.
		private void Clear(int num)
		{
			// わざとこうして、1つずつ減っていくように.
			int count = 0;
			// ForEach runs over a copy, so removing from the list does not change the
			// sequence being enumerated.
			list.ToList().ForEach((DischargeSite point) =>
			{
				// 区間が大きくならないように.
				if (count < num)
				{
					list.Remove(point);
					count++;
				}
			});
		}

		/// <summary>
		/// Null when only the starting sample exists, such as a press and a release on consecutive
		/// frames, so MemoryLastData then sets zero speed.
		/// </summary>
		public DischargeSite Last
		{
			get
			{
				// 最初のポイントに関して特別扱い.
				return list.Count > 1 ? list.Last() : null;
			}
		}
	}




	Psycology psycologist;



	//ポイントの区間.
	Psycology.DischargeSite last;

	float inertiaVeclocity = 0.0f;		// 慣性速度をメモリー.
	float inertiaPassTime = 0.0f;		// 慣性の起動までの経過時間.



	/// Startは呼ばれないと思うので、コンストラクタ.
	private void Initialize(GameObject scrollBar)
	{
		psycologist = new Psycology();

		// バーの位置を渡す.
		this.scrollBar = scrollBar;


		Initialize();
	}



	/// オブジェクトか、スクロールバーなのかは機能事態は変わらない.(直接座標移動では無く、値を移動してるし.)
	new void Update()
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

	/// <summary>
	/// Each frame divides the speed by INERTIAL_RESIST (1.125) and sets it to zero once it falls
	/// under THRESHOLD. For example, a speed of 0.01 moves the bar for 19 frames and is zeroed on
	/// the 20th, since 1.125^20 is about 10.5.
	/// </summary>
	protected override void InertiaMove()
	{
		// 慣性値がない場合は動かさない.
		if (inertiaVeclocity != 0.0f)
		{
			// 抵抗を増やして、徐々に停止するように.
			inertiaVeclocity /= define.INERTIAL_RESIST;

			// 閾値未満の場合は、起動しなくなったものとみなし、0で停止させる.
			if (Mathf.Abs(inertiaVeclocity) < define.THRESHOLD)
			{
				// 慣性停止.
				inertiaVeclocity = define.INITIALIZE_SPEED;
			}

			BarValue += inertiaVeclocity;
		}
	}

	protected override void StartRecord()
	{
		// A new touch stops any running inertia and restarts the history from the current bar
		// value at time 0.
		inertiaPassTime = define.INITIALIZE_TIME;
		inertiaVeclocity = define.INITIALIZE_SPEED;
		psycologist.Clear();

		// 記録開始時は0.
		psycologist.Record(BarValue, inertiaPassTime);
	}

	protected override void Recording()
	{
		inertiaPassTime += Time.deltaTime;
		psycologist.Record(BarValue, inertiaPassTime);
	}

	// 終了データの出力.
	// ついでに慣性動作も組み入れちゃう.
	protected override void MemoryLastData()
	{
		last = psycologist.Last;

		inertiaPassTime = define.INITIALIZE_TIME;

		// 再生成後のLast取得の際に、nullの時があるので条件分岐.
		inertiaVeclocity = (last != null ? last.v : 0.0f);
	}
}
