/*
 * Gives the town camera drag-and-release inertia. While a touch is held, each frame's touch
 * position is recorded and turned into a ground-plane displacement. On release, the last
 * displacement becomes a velocity that is added to Camera.main and shrunk every frame until it
 * snaps to zero. The public constructor attaches the component to a GameObject and passes it the
 * computed camera offset; Update then picks StartRecord, Recording, MemoryLastData or InertiaMove
 * from the base class's touch state. Each move is limited so the camera position minus that offset
 * stays inside the domain given to SetDomain, and On/Off and CameraSwitch gate the whole process.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// TownScene中でのカメラ操作（スクロール）に対しての慣性
/// </summary>
public partial class CTownCameraInertiaScroll : CInertiaScrollBase<CTownCameraInertiaScroll>
{
    /// <summary>
    /// 定数郡
    /// </summary>
    class define
    {
        /// <summary>
        /// A per-axis speed below this counts as stopped; with INERTIAL_RESIST each frame divides x
        /// or z by 1.25, so 0.1 becomes 0.08, 0.064, 0.0512, 0.041, 0.0328, 0.0262 and is set to
        /// zero on the next frame.
        /// </summary>
        public const float THRESHOLD = 0.03f;             // 0と見ていい閾値
        public const float INVALID_VALUE = -1;            // 無効値
        public const float INITIALIZE_TIME = 0;           // 時間の初期化値
        public const float INERTIAL_RESIST = 1.25f;       // 慣性攻撃の抵抗値
        public const int CAMERA_LIMIT_OFFSET = 1;         // カメラの制限値オフセット
        public const float CAMERA_ROTATION_X = 40;        // カメラの傾き角度X
        public const float CAMERA_ROTATION_Y = 45;        // カメラの傾き角度Y
        public const float CAMERA_DISTANCE = 100;         // カメラとキャラクタまでの距離
        /// <summary>
        /// Maximum number of samples Psycology keeps; the oldest ones are removed first.
        /// </summary>
        public const int MEMORY_NUM = 50;                 // 保存数
    }

    /// <summary>
    /// よく使う値をまとめたクラス
    /// </summary>
    class value : CSingleton<value>
    {
        /// <summary>
        /// All three return the zero vector; the name only tells which kind of reset the zero is
        /// used for.
        /// </summary>
        public Vector3 INITIALIZE_SPEED { get { return new Vector3(0, 0, 0); } }        // スピードの初期化値
        public Vector3 INITIALIZE_DISTANCE { get { return new Vector3(0, 0, 0); } }     // 距離の初期化値
        public Vector3 INITIALIZE_POSITION { get { return new Vector3(0, 0, 0); } }     // 位置の初期化値
    }

    private CTouchEvent touchEvent;                                                     // タッチイベント
    private Vector3 cameraOffset;                                                       // カメラのオフセット
    private Psycology psycologist;                                                      // 記録係
    private Psycology.DischargeSite last;                                               // 最後のデータ
    private Vector3 inertiaVeclocity;                                                   // 慣性スピード
    private float inertiaPassTime;                                                      // 経過時間
    private bool isUse;                                                                 // 使用中か
    private bool isCameraOK;                                                            // 慣性適応可能か
    /// <summary>
    /// Both bounds stay at zero until SetDomain is called.
    /// </summary>
    private Vector3 minDomain = value.Instance.INITIALIZE_POSITION;                     // 移動領域の最小値
    private Vector3 maxDomain = value.Instance.INITIALIZE_POSITION;                     // 移動領域の最大値

    /// <summary>
    /// The component itself, as AddComponent makes it (Unity builds components through the
    /// parameterless constructor; the one below only wraps the component it adds).
    /// </summary>
    private CTownCameraInertiaScroll()
    {
    }

    /// <summary>
    /// カメラの操作をするクラス
    /// </summary>
    public CTownCameraInertiaScroll(GameObject touchEvent)
    {
        // The component is added only when the GameObject exists and has none yet; otherwise
        // nothing is attached and no offset is computed.
        if (touchEvent != null && (touchEvent.GetComponent("CTownCameraInertiaScroll") as CTownCameraInertiaScroll) == null)
        {
            CTownCameraInertiaScroll script = touchEvent.AddComponent("CTownCameraInertiaScroll") as CTownCameraInertiaScroll;

            // With a 40° tilt, a 45° turn and distance 100: z = 100·cos40° ≈ 76.6, giving an
            // offset of about (-54.2, 64.3, -54.2), so the camera sits up and back from its focus
            // along the turn direction.
            float xValue = define.CAMERA_ROTATION_X * Mathf.Deg2Rad;
            float yValue = define.CAMERA_ROTATION_Y * Mathf.Deg2Rad;

            float z = define.CAMERA_DISTANCE * Mathf.Cos(xValue);
            cameraOffset = new Vector3(-z * Mathf.Sin(yValue), define.CAMERA_DISTANCE * Mathf.Sin(xValue), -z * Mathf.Cos(yValue));

            // The added component, not this wrapper, is initialized with the offset; the wrapper
            // only keeps a reference to it in script.
            script.Initialize(touchEvent, cameraOffset);
            this.script = script;
        }
    }

    /// <summary>
    /// スクリーン座標でのタッチの位置
    /// </summary>
    private Vector3 GetTouchPosition { get { return touchEvent != null ? new Vector3(touchEvent.touchPosition.x, touchEvent.touchPosition.y, 0) : value.Instance.INITIALIZE_POSITION; } }

    /// <summary>
    /// 初期化
    /// </summary>
    void Initialize(GameObject touch, Vector3 cameraOffset)
    {
        // The component starts active, but Update still does nothing until CameraSwitch(true) sets
        // isCameraOK.
        isUse = true;
        touchEvent = touch.GetComponent("CTouchEvent") as CTouchEvent;

        this.cameraOffset = cameraOffset;
        psycologist = new Psycology();

        // The recorder must exist before the parameterless Initialize runs.
        Initialize();
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // Both flags must be set: Off clears isUse and CameraSwitch(false) clears isCameraOK.
        if (isUse && isCameraOK)
        {
            checker.UpdateState();

            // Exactly one step runs per frame. NON applies inertia, TOUCH restarts recording,
            // TOUCHING appends a sample, and RELEASE turns the last sample into the velocity.
            switch (checker.GetState)
            {
                case CInertiaScrollBase<CTownCameraInertiaScroll>.STATE.NON:
                    InertiaMove();

                    break;
                case CInertiaScrollBase<CTownCameraInertiaScroll>.STATE.TOUCH:
                    StartRecord();

                    break;
                case CInertiaScrollBase<CTownCameraInertiaScroll>.STATE.TOUCHING:
                    Recording();

                    break;
                case CInertiaScrollBase<CTownCameraInertiaScroll>.STATE.RELEASE:
                    MemoryLastData();

                    break;
            }
        }
    }

    /// <summary>
    /// 慣性移動
    /// </summary>
    protected override void InertiaMove()
    {
        // Movement stops once x and z have both been snapped to zero; y is never decayed here, and
        // recorded velocities always have y set to zero.
        if (inertiaVeclocity != value.Instance.INITIALIZE_SPEED)
        {
            if (Mathf.Abs(inertiaVeclocity.x) < define.THRESHOLD)
            {
                inertiaVeclocity.x = value.Instance.INITIALIZE_SPEED.x;
            }
            else
            {
                inertiaVeclocity.x /= define.INERTIAL_RESIST;
            }

            if (Mathf.Abs(inertiaVeclocity.z) < define.THRESHOLD)
            {
                inertiaVeclocity.z = value.Instance.INITIALIZE_SPEED.z;
            }
            else
            {
                inertiaVeclocity.z /= define.INERTIAL_RESIST;
            }

            // The velocity is a per-frame world displacement added as is, not scaled by
            // Time.deltaTime.
            Camera.main.transform.position += inertiaVeclocity;

            Vector3 newPos = Camera.main.transform.position;
            // The limit is applied after the move, so the position is pulled back into the domain
            // every frame while the velocity itself keeps decaying unchanged.
            AdjustmentValue(ref newPos);
            Camera.main.transform.position = newPos;
        }
    }

    /// <summary>
    /// データが入ったらメモリをクリアして記録を開始する
    /// </summary>
    protected override void StartRecord()
    {
        // A new touch drops any running inertia and the old history; the first sample is stored at
        // time 0 and carries no motion.
        inertiaPassTime = define.INITIALIZE_TIME;
        inertiaVeclocity = value.Instance.INITIALIZE_SPEED;

        psycologist.Clear();
        psycologist.Record(touchEvent.touchPosition, inertiaPassTime);
    }

    /// <summary>
    /// 記録
    /// </summary>
    protected override void Recording()
    {
        // Time accumulates from the touch start, and DischargeSite takes the gap between two
        // samples from these values.
        inertiaPassTime += Time.deltaTime;
        psycologist.Record(touchEvent.touchPosition, inertiaPassTime);
    }

    /// <summary>
    /// 最後のデータを保存
    /// </summary>
    protected override void MemoryLastData()
    {
        // Last is null unless at least two samples exist, so a touch released without a second
        // sample leaves the camera still.
        last = psycologist.Last;

        inertiaPassTime = define.INITIALIZE_TIME;
        // Only the final sample's displacement is used, that is, the motion between the last two
        // recorded frames.
        inertiaVeclocity = last != null ? last.v : value.Instance.INITIALIZE_SPEED;
    }

    /// <summary>
    /// 移動制限を更新
    /// </summary>
    /// <param name="max">移動領域の最大値</param>
    /// <param name="min">移動領域の最小値</param>
    public void SetDomain(Vector3 max, Vector3 min)
    {
        // The argument order is maximum first, then minimum.
        maxDomain = max;
        minDomain = min;
    }

    /// <summary>
    /// 移動制限をかける（カメラの注視点を移動領域に収める）
    /// </summary>
    void AdjustmentValue(ref Vector3 position)
    {
        // The camera position minus cameraOffset has its x and z limited by Global.Range against
        // the domain, then the offset is added back; y is left unchanged.
        Vector3 focus = position - cameraOffset;
        focus.x = Global.Range(focus.x, minDomain.x, maxDomain.x);
        focus.z = Global.Range(focus.z, minDomain.z, maxDomain.z);
        position = focus + cameraOffset;
    }

    /// <summary>
    /// OFF
    /// </summary>
    public void Off()
    {
        // Stops the inertia, discards the samples and resets the touch state through StateRefresh
        // before disabling.
        inertiaVeclocity = value.Instance.INITIALIZE_SPEED;
        psycologist.Clear();
        checker.StateRefresh();

        isUse = false;
    }

    /// <summary>
    /// ON
    /// </summary>
    public void On()
    {
        // Only sets the flag; the velocity and history were already cleared by Off.
        isUse = true;
    }

	/// <summary>
	/// カメラ切り替え（trueが慣性適応、falseは不可）
	/// </summary>
    public void CameraSwitch(bool now)
	{
		// The body is skipped only when the camera is already enabled and true is passed again. In
		// every case isCameraOK ends equal to now, and passing false also clears the velocity,
		// samples and touch state.
		if(!(isCameraOK)||!(now))
		{
            if (!now)
            {
                inertiaVeclocity = value.Instance.INITIALIZE_SPEED;
                psycologist.Clear();
                checker.StateRefresh();
            }

			isCameraOK = now;
		}
	}

    /// <summary>
    /// 異次元の底なしストックしとくよげんしゃ
    /// </summary>
    class Psycology
    {
        /// <summary>
        /// データ
        /// </summary>
        public class DischargeSite
        {
            /// <summary>
            /// t is the time gap to the previous sample, and d and v are the ground-plane
            /// displacement from it; all three are zero for a sample with no predecessor.
            /// </summary>
            public float t { get { return deltaTime; } }            // 得たいの知れない値
            public Vector3 d { get { return deltaDistance; } }      // 差分ベクトル
            public Vector3 v { get { return deltaVelocity; } }      // スピード

            float time;
            float deltaTime;
            Vector3 distance = value.Instance.INITIALIZE_DISTANCE;
            Vector3 deltaDistance = value.Instance.INITIALIZE_DISTANCE;
            Vector3 deltaVelocity = value.Instance.INITIALIZE_SPEED;

            public DischargeSite(Vector3 distance, float time, DischargeSite past = null) 
            {
                this.distance = distance;

                this.time = time;

                if (past != null)
                {
                    // The touch position reaches ScreenToWorldPoint with z = 0. Each world point
                    // is then slid along the camera's forward axis by its height divided by
                    // forward.y, which lands it on the y = 0 plane. If forward.y is zero, the
                    // sample keeps a zero displacement.
                    if (Camera.main.transform.forward.y != 0)
                    {
                        // 今回の
                        float a0 = Camera.main.ScreenToWorldPoint(distance).y / Camera.main.transform.forward.y;
                        Vector3 deltaPast = Camera.main.ScreenToWorldPoint(distance) - a0 * Camera.main.transform.forward;

                        // 前回の
                        a0 = Camera.main.ScreenToWorldPoint(past.distance).y / Camera.main.transform.forward.y;
                        Vector3 deltaNow = Camera.main.ScreenToWorldPoint(past.distance) - a0 * Camera.main.transform.forward;

                        // The displacement is the previous sample's ground point minus the current
                        // one, so the camera moves opposite to the finger's drag across the
                        // ground.
                        deltaDistance = deltaNow - deltaPast;
                        deltaDistance.y = 0;                                         // 高さは無関係
                        deltaTime = time - past.time;

                        // The velocity equals the per-sample displacement; deltaTime is stored but
                        // does not scale it.
                        deltaVelocity = deltaDistance;
                    }
                }
            }
        }

        List<DischargeSite> list = new List<DischargeSite>();

        /// <summary>
        /// 記録（必ずタッチしていることを前提に）
        /// </summary>
        public void Record(Vector2 distance, float time)
        {
            // The first sample after a clear has no predecessor; each later one is measured
            // against the newest stored sample.
            if (IsSetStart)
            {
                // 新率 = (今回 - 前回) / 時間
                list.Add(new DischargeSite(distance, time, list.Last<DischargeSite>()));

                // Trims from the oldest end: with 51 entries and MEMORY_NUM 50, one is removed; a
                // zero or negative count removes nothing.
                Clear(list.Count - define.MEMORY_NUM);      // 保存数を超えたら消していくよ
            }
            else
            {
                // 最初のデータは平常心…致し方しありませぬ
                list.Add(new DischargeSite(distance, time));
            }
        }

        /// <summary>
        /// スタートしている？
        /// </summary>
        bool IsSetStart { get { return list.Count > 0; } }

        /// <summary>
        /// 消去（全て）
        /// </summary>
        public void Clear() { list.Clear(); }

        /// <summary>
        /// 指定数だけ消去
        /// </summary>
        private void Clear(int num)
        {
            int count = 0;

            while (count < num && list.Count > 0)
            {
                list.RemoveAt(0); count++;
            }
        }

        /// <summary>
        /// 最新のデータを返す
        /// </summary>
        public DischargeSite Last { get { return list.Count > 1 ? list.Last<DischargeSite>() : null; } }
    }
}
