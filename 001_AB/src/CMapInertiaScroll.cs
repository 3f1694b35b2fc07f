/*
 * Keeps a map sliding after a drag and slows it down until it stops. The public constructor
 * attaches and initializes the component on a panel, and each frame Update reads the touch state
 * and runs one of four steps. A touch clears the sample list and records the start position. Each
 * touching frame appends the map position with the elapsed time. Release takes the last
 * frame-to-frame displacement as the velocity, and idle frames apply and decay that velocity,
 * clamp the position to the domain from SetDomain and pass it to edgeAction.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

/*
マップ画面の慣性
スクロールして離すとだんだん減速して止まる
*/
public class CMapInertiaScroll : CInertiaScrollBase<CMapInertiaScroll>
{
	private class define
	{
		public const	float			THRESHOLD			= 30f;				// この値を以下ならスクロール中とはみなさない
		
		public const	float			INVALID_VALUE		= -1f;				// 無効値
		public const	float			INITIALIZE_TIME		= 0f;				// 時間初期値
		/// <summary>
		/// Each idle frame divides any axis still at or above THRESHOLD by this value. A release
		/// speed of 100 moves the map 66.7, then 44.4, then 29.6. The next frame sees 29.6 &lt; 30
		/// and sets that axis to zero, about 140.7 units in all.
		/// </summary>
		public const	float			INERTIAL_RESIST		= 1.5f;				// 徐々に減速させる
		
		/// <summary>
		/// Record keeps at most this many samples and drops the oldest first.
		/// </summary>
		public const 	int				MEMORY_NUM			= 50;				// 記録しておくデータの数
	}
	private class value : CSingleton<value>
	{
		public Vector2 INITIALIZE_DISTANCE		{get{return new Vector2(0f, 0f);}}
		public Vector2 INITIALIZE_SPEED			{get{return new Vector2(0f, 0f);}}
	}
	private class Psycology
	{
		public class DischargeSite
		{
			private float			time;
			private float			deltaTime;
			private Vector2			distance		= CSingleton<CMapInertiaScroll.value>.Instance.INITIALIZE_DISTANCE;
			private Vector2			deltaDistance	= CSingleton<CMapInertiaScroll.value>.Instance.INITIALIZE_DISTANCE;
			private Vector2			deltaVelocity	= CSingleton<CMapInertiaScroll.value>.Instance.INITIALIZE_SPEED;
			
			public DischargeSite(Vector2 distance, float time, DischargeSite past = null)
			{
				this.distance		= distance;
				this.time			= time;
				if (past != null)
				{
					// The velocity is the raw displacement since the previous sample and is not
					// divided by deltaTime, so InertiaMove applies it as a per-frame step.
					this.deltaDistance	= distance - past.distance;
					this.deltaTime		= time - past.time;
					this.deltaVelocity	= this.deltaDistance;
				}
			}
			public float			t {get{return this.deltaTime;}}
			public Vector2			d {get{return this.deltaDistance;}}
			public Vector2			v {get{return this.deltaVelocity;}}
		}
		private List<DischargeSite>	list = new List<DischargeSite>();
		public Psycology(){}
		public void Record(Vector2 distance, float time)
		{
			// ログがなければ起点とする
			if (this.IsSetStart)
			{
				// Each new sample is compared with the newest one already stored.
				list.Add(new DischargeSite(distance, time, list.Last()));
				// 一定数を超えたら古い物を削除
				this.Clear(list.Count - define.MEMORY_NUM);
			}
			else
			{
				list.Add(new DischargeSite(distance, time, null));
			}
		}
		private bool IsSetStart {get{return list.Count > 0;}}
		public void Clear(){list.Clear();}
		private void Clear(int num)
		{
			// Removes the num oldest entries from the front, and none when num ≤ 0. With 51
			// samples, num is 1 and only the first is dropped.
			int i = 0;
			list.ToList().ForEach((point)=>
				{
					if (i < num)
					{
						list.Remove(point);
						i++;
					}
				}
			);
		}
		/// <summary>
		/// Null until at least two samples exist, so a release that comes straight after the touch
		/// frame leaves no inertia.
		/// </summary>
		public DischargeSite Last {get{return list.Count > 1 ? list.Last() : null;}}
	}
	
	private	GameObject					mapPanel;			// マップパネル
	private	GameObject					map;				// マップ

	private	Action<Vector2>				edgeAction;			// 端を超えた場合の実行アクション

	private Psycology					psycologist;
	private	Psycology.DischargeSite		last;				// 離した際に使用する残留思念

	private	Vector2						inertiaVeclocity;	// 慣性移動中の速度
	private	float						inertiaPassTime;	// 慣性移動中の経過時間

	private	Vector2						minDomain = CSingleton<CMapInertiaScroll.value>.Instance.INITIALIZE_DISTANCE;			// 位置の最小値
	private	Vector2						maxDomain = CSingleton<CMapInertiaScroll.value>.Instance.INITIALIZE_DISTANCE;			// 位置の最大値

	/// The component itself, as AddComponent makes it (Unity builds components through the
	/// parameterless constructor; the one below only wraps the component it adds).
	private CMapInertiaScroll()
	{
	}

	///	UnityEngine上のスタートのようなもの
	public CMapInertiaScroll(GameObject mapPanel, Action<Vector2> edgeAction)
	{
		if (mapPanel != null)
		{
			// If the panel already carries the component, nothing is initialized and script is not
			// assigned here.
			CMapInertiaScroll script = mapPanel.GetComponent("CMapInertiaScroll") as CMapInertiaScroll;
			if (script == null)
			{
				script = mapPanel.AddComponent("CMapInertiaScroll") as CMapInertiaScroll;
				// Expects a child named "Map". That child is the object that moves, while the
				// panel holds the component.
				script.Initialize(mapPanel, mapPanel.transform.FindChild("Map").gameObject, edgeAction);
				this.script = script;
			}
		}
	}
	/// 現在の位置を簡単に取ってこれる
	private Vector2 MapPosition
	{ 
		get
		{
			// Only x and y of the local position are read, and the setter keeps the current z.
			return map != null ? new Vector2(map.transform.localPosition.x,map.transform.localPosition.y) : CSingleton<CMapInertiaScroll.value>.Instance.INITIALIZE_DISTANCE;
		}
		set
		{
			if (map != null)
				map.transform.localPosition = new Vector3(value.x, value.y, map.transform.localPosition.z);
		}
	}
	private void Initialize(GameObject mapPanel, GameObject map, Action<Vector2> edgeAction)
	{
		psycologist = new Psycology();
		this.mapPanel	= mapPanel;
		this.map		= map;
		this.edgeAction	= edgeAction;
		this.Initialize();
	}
	
	private void Update()
	{
		// タッチ処理の状態を得る
		this.checker.UpdateState();
		switch (checker.GetState)
		{
			case STATE.NON	:InertiaMove();		break;
			case STATE.TOUCH		:StartRecord();		break;
			case STATE.TOUCHING		:Recording();		break;
			case STATE.RELEASE		:MemoryLastData();	break;
		}
	}
	
	/// 慣性移動	しゅわしゅわーっと移動し続けて止まる
	protected override void InertiaMove()
	{
		// 慣性移動をさせる必要があるなら
		if (inertiaVeclocity != CSingleton<value>.Instance.INITIALIZE_SPEED)
		{
			// 一定値を超えれば、徐々に減速させていく
			if (Mathf.Abs(inertiaVeclocity.x) < define.THRESHOLD)
				inertiaVeclocity.x = CSingleton<value>.Instance.INITIALIZE_SPEED.x;
			else
				inertiaVeclocity.x /= define.INERTIAL_RESIST;

			if (Mathf.Abs(inertiaVeclocity.y) < define.THRESHOLD)
				inertiaVeclocity.y = CSingleton<value>.Instance.INITIALIZE_SPEED.y;
			else
				inertiaVeclocity.y /= define.INERTIAL_RESIST;

			// 加速上げて移動
			this.MapPosition		+= inertiaVeclocity;
			// 移動制限をかける
			this.MapPosition		=  this.AdjustmentValue(MapPosition);
			// Runs only on frames where a nonzero velocity moved the map, and receives the clamped
			// position.
			edgeAction.Invoke(MapPosition);
		}
	}
	
	/// 記録開始
	protected override void StartRecord()
	{
		// 慣性移動をやめて初期化
		inertiaPassTime			= define.INITIALIZE_TIME;
		inertiaVeclocity		= CSingleton<value>.Instance.INITIALIZE_SPEED;
		psycologist.Clear();
		// The start sample has no predecessor, so its deltas stay zero.
		psycologist.Record(this.MapPosition, inertiaPassTime);
	}
	
	/// 記録中
	protected override void Recording()
	{
		// 経過時間をつける
		inertiaPassTime += Time.deltaTime;
		psycologist.Record(this.MapPosition, inertiaPassTime);
	}
	
	/// 最終値を記録
	protected override void MemoryLastData()
	{
		last					= psycologist.Last;
		inertiaPassTime			= define.INITIALIZE_TIME;
		// The time is reset, and the velocity is taken unchanged from the last sample.
		inertiaVeclocity		= (
										(last != null) 
											? last.v 
											: CSingleton<value>.Instance.INITIALIZE_SPEED 
									);
	}
	
	/// 値を制限する
	private Vector2 AdjustmentValue(Vector2 value)
	{
		// Clamps the current map position on each axis between minDomain and maxDomain; until
		// SetDomain is called, both bounds are zero.
		return new Vector2(
			Global.Range(this.MapPosition.x, minDomain.x, maxDomain.x),
			Global.Range(this.MapPosition.y, minDomain.y, maxDomain.y));
	}
	
	/// 移動制限
	public void SetDomain(Vector2 max, Vector2 min)
	{
		// The arguments come max first, then min.
		maxDomain = max;
		minDomain = min;
	}
}
