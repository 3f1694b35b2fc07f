/*
 * Keeps the quest-map camera gliding after a drag and slows it down until it stops. The public
 * constructor attaches the component to the touch object with a fixed camera offset. Update runs
 * the touch state machine only while both isUse and isCameraOK are set. Each frame records the
 * screen touch position, and each new sample turns the screen movement into a ground-plane
 * displacement through Camera.main. On release, the last displacement becomes the velocity. Idle
 * frames add it to the camera position, decay it on x and z, and clamp the position so the point
 * the camera looks at stays inside the domain. Off, On and CameraSwitch let callers pause the
 * scrolling and stop any running inertia.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/*
 * クエスト画面の慣性
 * スクロールして離すとだんだん減速して止まる
 * 
 */ 
public partial class CQuestInertiaScroll : CInertiaScrollBase<CQuestInertiaScroll>
{
	private class define
	{
		/// <summary>
		/// Inertia decays on x and z each idle frame. A velocity of 0.3 becomes 0.2, 0.133, 0.089,
		/// 0.059, 0.040, then 0.026, and the frame after that finds it below 0.03 and sets it to
		/// zero.
		/// </summary>
		public const float			THRESHOLD				= 0.03f;				// この値以下ならスクロール中とはみなさない

		public const float			INVALID_VALUE			= -1f;					// 無効値
		public const float			INITIALIZE_TIME			= 0f;					// 時間初期値
		public const float			INERTIAL_RESIST			= 1.5f;					// 徐々に減速させる

		/* CAMERA RELATION*/
		public const int			CAMERA_LIMIT_OFFSET		= 0;					// カメラ移動制限のオフセット
		/// <summary>
		/// These three values build cameraOffset in the public constructor.
		/// </summary>
		public const float			CAMERA_ROTATION_X		= 40f;					// カメラのX回転
		public const float			CAMERA_ROTATION_Y		= 45f;					// カメラのY回転
		public const float			CAMERA_DISTANCE			= 100f;					// カメラとの距離

		public const int			MEMORY_NUM				= 50;					// 記録しておくデータの数
	}
	private class value : CSingleton<value>
	{
		public Vector3		INITIALIZE_SPEED			{get{return new Vector3(0f, 0f, 0f);}}
		public Vector3		INITIALIZE_DISTANCE			{get{return new Vector3(0f, 0f, 0f);}}
		public Vector3		INITIALIZE_POSITION			{get{return new Vector3(0f, 0f, 0f);}}
	}
	private class Psycology
	{
		public class DischargeSite
		{
			private float			time;
			private float			deltaTime;
			private	Vector3			distance		= CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_DISTANCE;
			private	Vector3			deltaDistance	= CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_DISTANCE;
			private	Vector3			deltaVelocity	= CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_SPEED;
			
			public DischargeSite(Vector3 distance, float time, DischargeSite past = null)
			{
				this.distance		= distance;
				this.time			= time;
				if (past != null)
				{
					// Applies only when the camera's view is not horizontal. Otherwise the deltas
					// stay zero and the sample carries no velocity.
					if (Camera.main.transform.forward.y != 0f)
					{
						// Each sample is slid along the view direction down to y = 0 by its own
						// world height, as CTown does for a drag.
						float cameraOffsetScale = Camera.main.ScreenToWorldPoint(distance).y / Camera.main.transform.forward.y;
						// Example: for a world point at y = 10 with forward.y = -0.5, the scale is
						// -20, so the point moves 20 along forward and reaches y = 10 + 20 × -0.5
						// = 0.
						Vector3 nowPosition = Camera.main.ScreenToWorldPoint(distance) - cameraOffsetScale * Camera.main.transform.forward;
						
						cameraOffsetScale = Camera.main.ScreenToWorldPoint(past.distance).y / Camera.main.transform.forward.y;
						Vector3 pastPosition = Camera.main.ScreenToWorldPoint(past.distance) - cameraOffsetScale * Camera.main.transform.forward;
						
						// The delta is past minus now, so the camera moves opposite to the ground
						// movement under the finger.
						this.deltaDistance	= pastPosition - nowPosition;
						// y is zeroed, so inertia only moves the camera horizontally.
						this.deltaDistance.y = 0f;
						this.deltaTime		= time - past.time;
						this.deltaVelocity	= this.deltaDistance;
					}
				}
			}
			public float			t {get{return this.deltaTime;}}
			public Vector3			d {get{return this.deltaDistance;}}
			public Vector3			v {get{return this.deltaVelocity;}}
		}
		private List<DischargeSite>	list = new List<DischargeSite>();
		public Psycology(){}
		public void Record(Vector2 distance, float time)
		{
			// ログがなければ起点とする
			if (this.IsSetStart)
			{
				// Screen positions arrive as Vector2 and become a Vector3 with z = 0 when passed
				// to DischargeSite.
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
			// Drops the num oldest samples, and none when num ≤ 0. With 51 stored and MEMORY_NUM
			// at 50, only the first is removed.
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
		/// Fewer than two samples gives null, and so a zero release velocity.
		/// </summary>
		public DischargeSite Last {get{return list.Count > 1 ? list.Last() : null;}}
	}

	private	CTouchEvent					touchEvent;			// タッチイベント
	private	Vector3						cameraOffset;		// 慣性移動が終わった後でのカメラ補正値
	private	Psycology					psycologist;
	private	Psycology.DischargeSite		last;				// 離した際に使用する残留思念
	
	private	Vector3						inertiaVeclocity;	// 慣性移動中の速度
	private	float						inertiaPassTime;	// 慣性移動中の経過時間

	private CQuestMap					questMap;

	private	bool						isUse;
	private	bool						isCameraOK;			// カメラの準備は整ってるか

	private	Vector3						minDomain = CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_POSITION;			// 位置の最小値
	private	Vector3						maxDomain = CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_POSITION;			// 位置の最大値

	/// The component itself, as AddComponent makes it (Unity builds components through the
	/// parameterless constructor; the one below only wraps the component it adds).
	private CQuestInertiaScroll()
	{
	}

	///	UnityEngine上のスタートのようなもの
	public CQuestInertiaScroll(GameObject touchEvent, CQuestMap questMap)
	{
		if (touchEvent != null)
		{
			CQuestInertiaScroll script = touchEvent.GetComponent("CQuestInertiaScroll") as CQuestInertiaScroll;
			if (script == null)
			{
				// Only a newly added component is initialized; if one already exists, script is
				// left unassigned here.
				script = touchEvent.AddComponent("CQuestInertiaScroll") as CQuestInertiaScroll;
				// カメラ位置補正
				float RotationX = define.CAMERA_ROTATION_X * Mathf.Deg2Rad;
				float RotationY = define.CAMERA_ROTATION_Y * Mathf.Deg2Rad;
				
				// With distance 100, rotation X 40° and rotation Y 45°, vectorXZ is about 76.6, so
				// the offset from the focus point to the camera is about (-54.2, 64.3, -54.2).
				float vectorXZ = CQuestInertiaScroll.define.CAMERA_DISTANCE * Mathf.Cos(RotationX);
				
				float x = -vectorXZ * Mathf.Sin(RotationY);
				float y = CQuestInertiaScroll.define.CAMERA_DISTANCE * Mathf.Sin(RotationX);
				float z = -vectorXZ * Mathf.Cos(RotationY);
				
				cameraOffset = new Vector3(x,y,z);
				
				script.Initialize(touchEvent, questMap, cameraOffset);
				this.script = script;
			}
		}
	}
	/// 現在タッチされている位置を簡単に取ってこれる
	private Vector3 GetTouchPosition
	{ 
		get
		{
			return touchEvent != null
				? new Vector3(touchEvent.touchPosition.x, touchEvent.touchPosition.y, 0f)
				: CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_POSITION;
		}
	}
	private void Initialize(GameObject touch, CQuestMap questMap, Vector3 cameraOffset)
	{
		this.questMap		= questMap;
		// StartRecord and Recording read touch positions from the CTouchEvent on this object, so
		// the object must carry one.
		this.touchEvent		= touch.GetComponent("CTouchEvent") as CTouchEvent;
		this.cameraOffset	= cameraOffset;
		psycologist			= new Psycology();
		isUse				= true;
		this.Initialize();
	}
	
	private void Update()
	{
		// Both flags gate the whole state machine, so touches made while paused are not recorded.
		if (isUse && isCameraOK)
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
	}
	
	/// 慣性移動	しゅわしゅわーっと移動し続けて止まる
	protected override void InertiaMove()
	{
		// 慣性移動をさせる必要があるなら
		if (inertiaVeclocity != CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_SPEED)
		{
			// 一定値を超えれば、徐々に減速させていく
			if (Mathf.Abs(inertiaVeclocity.x) < define.THRESHOLD)
				inertiaVeclocity.x = CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_SPEED.x;
			else
				inertiaVeclocity.x /= define.INERTIAL_RESIST;

			// Only x and z decay, because the velocity's y is always zero from DischargeSite or
			// from the reset.
			if (Mathf.Abs(inertiaVeclocity.z) < define.THRESHOLD)
				inertiaVeclocity.z = CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_SPEED.z;
			else
				inertiaVeclocity.z /= define.INERTIAL_RESIST;
			
			// 加速上げて移動
			Camera.main.transform.position		+= inertiaVeclocity;
			// 移動制限をかける
			Vector3 position = Camera.main.transform.position;
			// The camera is moved first and then pulled back inside the domain.
			this.AdjustmentValue(ref position);
			Camera.main.transform.position		=  position;
		}
	}
	
	/// 記録開始
	protected override void StartRecord()
	{
		// 慣性移動をやめて初期化
		inertiaPassTime			= define.INITIALIZE_TIME;
		inertiaVeclocity		= CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_SPEED;
		psycologist.Clear();
		// Samples are screen touch positions; the conversion to ground movement happens when the
		// next sample is added.
		psycologist.Record(touchEvent.touchPosition, inertiaPassTime);
	}
	
	/// 記録中
	protected override void Recording()
	{
		// 経過時間をつける
		inertiaPassTime			+= Time.deltaTime;
		psycologist.Record(touchEvent.touchPosition, inertiaPassTime);
	}
	
	/// 最終値を記録
	protected override void MemoryLastData()
	{
		last					= psycologist.Last;
		inertiaPassTime			= define.INITIALIZE_TIME;
		inertiaVeclocity		= (
										(last != null) 
											? last.v
											: CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_SPEED 
									);
	}
	
	/// 移動制限　カメラの注視点（位置－オフセット）を領域内に収める
	private void AdjustmentValue(ref Vector3 position)
	{
		// Only x and z of the focus point are clamped, and y stays as it is. Example: with offset
		// x -54.2, camera x 100 and max x 120, focus x 154.2 is clamped to 120, so the camera x
		// becomes 65.8.
		Vector3 focus = position - cameraOffset;
		focus.x = Global.Range(focus.x, minDomain.x, maxDomain.x);
		focus.z = Global.Range(focus.z, minDomain.z, maxDomain.z);
		position = focus + cameraOffset;
	}

	/// 移動制限
	public void SetDomain(Vector3 max, Vector3 min)
	{
		// The arguments come max first, then min; the clamp uses only x and z.
		maxDomain = max;
		minDomain = min;
	}
	
	/// 処理のオフ
	public void Off()
	{
		// Stops any running inertia as well as pausing, and On does not restore it.
		inertiaVeclocity	= CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_SPEED;
		isUse				= false;
	}
	/// 処理のオン
	public void On()
	{
		isUse				= true;
	}
	
	/// カメラの準備が完了してるか
	public void CameraSwitch(bool now)
	{
		// Passing false always sets the velocity to zero and pauses; passing true changes
		// something only when the camera was not ready.
		if (isCameraOK == false || now == false)
		{
			// カメラ移動から復活の時は慣性を止める
			if (now == false)
				inertiaVeclocity = CSingleton<CQuestInertiaScroll.value>.Instance.INITIALIZE_SPEED;
			isCameraOK = now;
		}
	}
}
