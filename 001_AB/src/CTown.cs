/*
 * Runs the town scene as a per-frame state machine in Update. It first asks the server which event
 * requests are active and then sends updated customer data; only after both server callbacks
 * succeed does it build the map, load NPC character, weapon and portrait assets, place NPCs and
 * facility requests, and set up the camera, messages and events. After the fade-in and any town
 * event, it plays the queued appearances of newly unlocked characters and facilities, with a
 * camera pan, a destroy and rebuild animation and a timed pause. It then waits in the main loop,
 * where CTouchEvent callbacks drag the camera and a tap raycasts against balloon objects to open
 * menus through CMMTownScene. The phase field and the touch fields are shared by Update, the touch
 * callbacks, the server callbacks and the menu callbacks, so a phase set by a callback takes
 * effect on the next Update. LateUpdate redraws facilities and NPCs scaled to the camera size, and
 * OnDestroy releases the model loaders and the map.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

//! タウンシーン
public class CTown : MonoBehaviour
{
	// 定数
	public const int DELIVER_TUTORIAL_END_VALUE = 200;		//!< お つかいチュートリアルの区切り

	/// <summary>
	/// Orthographic size used while isCameraSizeDefault is true. LateUpdate divides this by the
	/// current size to get the NPC scale: 1.0 at the default size and 5.5 / 15 ≈ 0.367 in the wide
	/// view.
	/// </summary>
	public const float DEFAULT_CAMERA_SIZE = 5.5f;		//!< 通常時のカメラサイズ
	/// <summary>
	/// Size used after a double tap switches to the wide view; in this size dragging does not move
	/// the camera and the inertia camera is switched off.
	/// </summary>
	public const float WIDE_CAMERA_SIZE = 15.0f;		//!< 広域時のカメラサイズ

	/// <summary>
	/// Number of panels trimmed from each edge of the valid map area when CorrectCameraPosition
	/// clamps the camera after a drag.
	/// </summary>
	private const int CAMERA_LIMIT_OFFSET = 1;			//!< カメラ移動範囲のサイズ

	//! フェーズ
	private enum PHASE
	{
		/// <summary>
		/// The order of these members matters because LateUpdate compares phases with &lt;=, and
		/// every phase up to PHASE_INITIALIZE_EVENT counts as not yet ready to draw. The first two
		/// phases send the event request check and wait; only CB_CHECK_EVENTREQUEST_S or its
		/// failure dialog moves on.
		/// </summary>
		PHASE_CHK_EVENTQUEST_TRANSMISSION_START = 0,	//!< イベント配信有効チェック開始
		PHASE_CHK_EVENTQUEST_TRANSMISSION_WAIT,			//!< イベント配信有効チェック終了待ち

		/// <summary>
		/// Entered from CB_CHECK_EVENTREQUEST_S; it updates customer data locally before the result
		/// is sent to the server.
		/// </summary>
		PHASE_UPDATE_CUSTOMER,							//!< お客開始
		PHASE_CUSTOMER_TRANSMISSION_START,				//!< お客開始
		/// <summary>
		/// Left only by CB_UPDATE_EDIT_S, which moves to PHASE_INITIALIZE, or by the retry closure
		/// of CB_UPDATE_EDIT_F.
		/// </summary>
		PHASE_CUSTOMER_TRANSMISSION_WAIT,				//!< お客開始

		PHASE_INITIALIZE,								//!< 初期化
		/// <summary>
		/// Map setup, then model loading for characters, weapons and portraits in that order, each
		/// step polled until its loader reports it is done.
		/// </summary>
		PHASE_INITIALIZE_MAP_COMMON_START,				//!< マップ初期化開始
		PHASE_INITIALIZE_MAP_COMMON_WAIT,				//!< マップ初期化終了待ち
		PHASE_INITIALIZE_MAP_PARTICULAR_START,			//!< マップ初期化後処理開始
		PHASE_LOAD_NPC_START,							//!< NPC 読み込み開始
		PHASE_LOAD_NPC_CHARACTER_WAIT,					//!< NPC 読み込み終了待ち（キャラクター）
		PHASE_LOAD_NPC_WEAPON_WAIT,						//!< NPC 読み込み終了待ち（武器）
		PHASE_LOAD_NPC_STILL_WAIT,						//!< NPC 読み込み終了待ち（立ち絵）
		/// <summary>
		/// From here on questMap, listNPC and the camera exist, which LateUpdate relies on once the
		/// phase is past PHASE_INITIALIZE_EVENT.
		/// </summary>
		PHASE_INITIALIZE_CREATURE,						//!< 登場体初期化
		PHASE_INITIALIZE_CAMERA,						//!< カメラ初期化
		PHASE_INITIALIZE_MESSAGE,						//!< メッセージ初期化
		PHASE_INITIALIZE_EVENT,							//!< イベント初期化

		PHASE_START,									//!< 開始
		PHASE_EVENT_START,								//!< イベント開始
		PHASE_EVENT_WAIT,								//!< イベント終了待ち
		PHASE_EVENT_FINISH,								//!< イベント終了
		/// <summary>
		/// The tutorial path goes straight to the main loop and so skips PHASE_APPEAR for that
		/// visit.
		/// </summary>
		PHASE_TUTORIAL,									//!< ミニチュートリアル開始
		/// <summary>
		/// Takes one entry from listUnlockedCustomer and branches to the character or facility
		/// sequence; both sequences end back here until the list is empty.
		/// </summary>
		PHASE_APPEAR,									//!< 登場判定
		PHASE_MAIN_LOOP_START,							//!< メインルーチン開始
		PHASE_MAIN_LOOP_WAIT,							//!< メインルーチン終了待ち

		/// <summary>
		/// New character sequence: pan the camera to its map slot, spawn it with a sound and
		/// effect, then pause before the next appearance.
		/// </summary>
		PHASE_APPEAR_NEW_CHARACTER_START,				//!< NPC 登場開始
		PHASE_APPEAR_NEW_CHARACTER_CAMERA_WAIT,			//!< NPC 登場終了待ち（カメラ移動）
		PHASE_APPEAR_NEW_CHARACTER_DISPLAY_WAIT,		//!< NPC 登場終了待ち（ポップアップ表示）
		PHASE_APPEAR_NEW_CHARACTER_FINISH,				//!< NPC 登場終了

		/// <summary>
		/// Facility sequence: pan, play the destroy animation of the old building if there is one,
		/// load and build the new level, attach any pending request, then pause.
		/// </summary>
		PHASE_BUILD_NEW_FACILITY_START,					//!< 施設建設開始
		PHASE_BUILD_NEW_FACILITY_CAMERA_WAIT,			//!< 施設建設終了待ち（カメラ移動）
		PHASE_BUILD_NEW_FACILITY_DESTROY_WAIT,			//!< 施設建設終了待ち（現在の施設の破壊）
		PHASE_BUILD_NEW_FACILITY_LOAD_START,			//!< 施設建設終了待ち（次の施設の読み込み開始）
		PHASE_BUILD_NEW_FACILITY_LOAD_WAIT,				//!< 施設建設終了待ち（次の施設の読み込み終了待ち）
		PHASE_BUILD_NEW_FACILITY_BUILD_START,			//!< 施設建設終了待ち（次の施設の建設開始）
		PHASE_BUILD_NEW_FACILITY_BUILD_WAIT,			//!< 施設建設終了待ち（次の施設の建設終了待ち）
		PHASE_BUILD_NEW_FACILITY_DISPLAY_WAIT,			//!< 施設建設終了待ち（ポップアップ表示）
		PHASE_BUILD_NEW_FACILITY_FINISH,				//!< 施設建設終了

		/// <summary>
		/// Entered through DisableBalloonTouch while a dialog from the menu scene is open; tap
		/// handling in the main loop is paused until EnableBalloonTouch sets the main wait phase
		/// again.
		/// </summary>
		PHASE_COMMON_CONFIRM_WAIT,						//!< 確認画面表示終了待ち

		PHASE_ERROR,									//!< エラー
	};

	/// <summary>
	/// Created in Initialize, so it is still null during the server phases; OnDestroy checks for
	/// that.
	/// </summary>
	CQuestMap questMap;							//!< マップ情報

	//! マップの移動範囲
	int validMapPartXMin;
	/// <summary>
	/// Inclusive panel index bounds of the playable area, copied from questMap by ConstructMapInfo;
	/// SearchNPCLocation, GetTouchedLocation and CorrectCameraPosition all scan or clamp within
	/// them.
	/// </summary>
	int validMapPartZMin;
	int validMapPartXMax;
	int validMapPartZMax;

	//! シーン内状態
	PHASE phase = PHASE.PHASE_CHK_EVENTQUEST_TRANSMISSION_START;

	//! 新規登場キャラクターリスト
	List<int> listUnlockedCustomer;

	//! UI
	private Camera uiCamera;				//!< UI カメラ

	//! カメラ
	CMoveCamera moveCamera;					//!< 移動カメラ
	
	//! 登場体
	List<CTownCreature> listNPC;			//!< 拠点 NPC リスト

	//! カメラ調整用
	public float cameraRotationX = 0.0f;	//!< カメラ回転 X
	/// <summary>
	/// Euler angles in degrees, read by ResetCamera for both the camera rotation and the offset
	/// that places the camera back from its focus point.
	/// </summary>
	public float cameraRotationY = 0.0f;	//!< カメラ回転 Y
	/// <summary>
	/// Unit forward vector of the camera, set by ResetCamera and used by GetTouchedLocation to
	/// project a touch down onto the ground plane.
	/// </summary>
	Vector3 cameraDirection;				//!< カメラの方向
	/// <summary>
	/// Distance from the focus point to the camera along its view direction; ResetCamera splits it
	/// into the cameraOffset components.
	/// </summary>
	public float cameraDistance = 0.0f;		//!< カメラとマップの距離
	/// <summary>
	/// Offset from the focus point to the camera. CorrectCameraPosition adds it to its limits so
	/// that the focus, not the camera itself, stays inside the map, and CMoveCamera receives it
	/// when it is created.
	/// </summary>
	Vector3 cameraOffset;					//!< カメラのオフセット
	/// <summary>
	/// Flipped by a double tap in the main loop. It chooses the orthographic size and focus in
	/// ResetCamera, and dragging only moves the camera while it is true.
	/// </summary>
	bool isCameraSizeDefault;				//!< カメラサイズが通常

	//! タッチ操作
	ulong timeCounter;						//!< 時間カウンタ
	/// <summary>
	/// Comes from the same GameObject; its begin, move and end callbacks are set by InitializeTouch
	/// and cleared by TerminateTouch. timeCounter above counts Update calls and gives tap times in
	/// frames.
	/// </summary>
	CTouchEvent touchEvent;					//!< タッチイベント取得
	CTownCameraInertiaScroll inertiaScroll;	//!< カメラのイナーシャ
	/// <summary>
	/// Sum of squared drag steps in world units since the touch began; once it passes 0.1,
	/// touchMoved is set and the release no longer counts as a tap.
	/// </summary>
	float totalMove;						//!< 移動量トータル
	bool touchMoved;						//!< タッチで動かされたか
	/// <summary>
	/// Counts consecutive TouchMoved calls in which the position did not change; reset by any
	/// movement.
	/// </summary>
	int touchCounter;						//!< カウンタ
	/// <summary>
	/// Set by TouchEnded for a touch that was not a drag, and cleared by the main loop once it has
	/// handled that tap.
	/// </summary>
	bool touchFinished;						//!< タップ終了フラグ
	/// <summary>
	/// Screen position from the previous touch callback; both the drag delta and the tap position
	/// come from it.
	/// </summary>
	Vector2 oldTouchPos;					//!< 最後のタッチ位置
	/// <summary>
	/// Position of the released tap. Update zeroes it at the end of every frame and the main loop
	/// skips the raycast for a zero position, so only the first Update after TouchEnded can hit a
	/// balloon with it.
	/// </summary>
	Vector2 lastTouchPos;					//!< 最後のタップ位置
	/// <summary>
	/// Frame stamps of the previous and latest taps; the main loop compares them to detect a double
	/// tap, with 0 meaning no earlier tap.
	/// </summary>
	ulong lastTouchCounter;					//!< 前回のタップ時間カウンタ
	ulong nowTouchCounter;					//!< 現在のタップ時間カウンタ

	//! イベントチェック用
	CEventManager eventManager;				//!< イベント管理

	//! チュートリアル
	bool isInTutorial;						//!< 新規プレーヤー判定
	/// <summary>
	/// Parent object of the tutorial arrow, created in PHASE_TUTORIAL; LateUpdate moves it over the
	/// tutorial NPC and UpdateRequestCleared hides it.
	/// </summary>
	GameObject tutorialArrowRoot;			//!< チュートリアル用矢印ルート

	//! ミニチュートリアル
	int[] arrayMobCandidateCharacter;		//!< 拠点に案内人を増やすための候補

	/// <summary>
	/// Number of extra characters to place: the CUSTOMER_MAX_NUM parameter minus the count of
	/// characters already loaded, clamped to the number of candidates. For example, with a maximum
	/// of 8 and 3 loaded it wants 5, and with only 2 candidates it ends at 2. It may stay zero or
	/// negative, in which case no extras are placed.
	/// </summary>
	int numMobCharacter;					//!< 案内人の数

	//! 施設建設作業用
	int newCharacterID;						//!< 新規キャラクターの ID
	/// <summary>
	/// Target facility ID and building level for the build sequence, set by CheckNewFacility or
	/// PHASE_APPEAR before the phase moves to PHASE_BUILD_NEW_FACILITY_START.
	/// </summary>
	int newFacilityID;						//!< 新規施設の ID

	DefsFixEnum.E_FIX_DEFS_BUILDING_STATE newFacilityState;	//!< 新規施設の状態

	/// <summary>
	/// Map panel of the current appearance or build; (-1, -1) marks that none has been found.
	/// </summary>
	SVectorI2 newLocation;					//!< 新規登場場所

	/// <summary>
	/// Holds the facility being destroyed and then the one being built across several frames, so
	/// the animation wait phases can poll it.
	/// </summary>
	CTownFacility workFacility;				//!< 作業用施設

	//! 本体作業用
	int workCounter;									//!< 作業用カウンタ

	//! ダイアログ
	CUIMsgDialog_Panel confirmDialog;	//!< 確認ダイアログ

	/// <summary>
	/// Shared by both server failure callbacks; its close callback either retries the request or
	/// returns to the title.
	/// </summary>
	CUIUtl.CUIMsgDialogOK serverDialogOK = new CUIUtl.CUIMsgDialogOK();	// サーバー更新エラー時用ダイアログ

	/// <summary>
	/// Cache for the MMTownScene property; stays null until an object named "MMScene" is found.
	/// </summary>
	CMMTownScene _MMTownScene;				//!< メニューシーンの MonoBehavior

	//! @brief マップ情報を更新する
	public void ConstructMapInfo()
	{
		// Needs a finished questMap. Because inertiaScroll is created in Initialize, the null
		// check lets this run safely before scrolling exists. SetDomain receives the maximum
		// corner first and the minimum corner second, on the ground plane with y at 0.
		validMapPartXMin = questMap.GetValidMapPartXMin();
		validMapPartZMin = questMap.GetValidMapPartZMin();
		validMapPartXMax = questMap.GetValidMapPartXMax();
		validMapPartZMax = questMap.GetValidMapPartZMax();

		// カメラ移動の制限範囲をマップに合わせる
		if( inertiaScroll != null)
		{
			inertiaScroll.SetDomain( new Vector3( (float)validMapPartXMax, 0.0f, (float)validMapPartZMax), new Vector3( (float)validMapPartXMin, 0.0f, (float)validMapPartZMin));
		}
	}
	
	/// <summary>
	/// Looks up the "MMScene" object only until a component is found and then reuses the cache; if
	/// it is missing, the property returns null and tries again on the next access. Callers in this
	/// class use the result without a null check.
	/// </summary>
	CMMTownScene MMTownScene
	{
		get
		{
			if (_MMTownScene == null)
			{
				GameObject gobj = GameObject.Find("MMScene");
				if (gobj != null)
				{
					_MMTownScene = gobj.GetComponent<CMMTownScene>();	
				}
			}
			return _MMTownScene;
		}
	}

	//! @brief 方向の有効判定
	public static bool IsDirectionValid(DIRECTION direction)
	{
		// Range check that accepts DIRECTION_NONE and every value below NUM_DIRECTION.
		return direction >= DIRECTION.DIRECTION_NONE && direction < DIRECTION.NUM_DIRECTION;
	}

	//! @brief 方向の取得（直線）
	public static DIRECTION GetDirection(int originX, int originY, int targetX, int targetY)
	{
		// Gives a direction only for points on the same row or column, with growing y as UP. For
		// example, (2,3)→(2,5) is UP, (2,3)→(0,3) is LEFT, the same point is NONE, and (2,3)→(4,5)
		// is DIRECTION_ERROR.
		if (originX == targetX)
		{
			if (originY > targetY)
			{
				return DIRECTION.DIRECTION_DOWN;
			}
			else if (originY < targetY)
			{
				return DIRECTION.DIRECTION_UP;
			}
			else
			{
				return DIRECTION.DIRECTION_NONE;
			}
		}
		else if (originY == targetY)
		{
			if (originX > targetX)
			{
				return DIRECTION.DIRECTION_LEFT;
			}
			else if (originX < targetX)
			{
				return DIRECTION.DIRECTION_RIGHT;
			}
			else
			{
				Global.Assert(false);
				return DIRECTION.DIRECTION_NONE;
			}
		}
		else
		{
			return DIRECTION.DIRECTION_ERROR;
		}
	}

	//! @brief 方向の取得（直線）
	public static DIRECTION GetDirection(SVectorI2 originLocation, SVectorI2 targetLocation)
	{
		// Same result as the integer overload, using x and y of each location.
		return GetDirection(originLocation.x, originLocation.y, targetLocation.x, targetLocation.y);
	}

	//! @brief パネル位置座標の取得
	public static Vector3 GetPanelPosition(int nX, int nY)
	{
		// Panel world positions come from CQuestMap, so both overloads stay consistent with the
		// map layout.
		return CQuestMap.GetPanelPosition(nX, nY);
	}

	//! @brief パネル位置座標の取得
	public static Vector3 GetPanelPosition(SVectorI2 location)
	{
		return GetPanelPosition(location.x, location.y);
	}

	//! @brief 初期化
	void Start()
	{
		// Only resets the phase to the first server check; the real setup in Initialize runs after
		// both server round trips have succeeded.
		phase = PHASE.PHASE_CHK_EVENTQUEST_TRANSMISSION_START;
	}

	//! @brief 初期化
	void Initialize()
	{
		// Gives the menu scene the callbacks that switch between the main wait and the confirm
		// wait phases. Both this line and the UI camera lookup below assume that the "MMScene"
		// object and "/UI Root (2D)/Camera" exist; otherwise they throw.
		MMTownScene.SetFunc( new Action(EnableBalloonTouch) ,new Action( DisableBalloonTouch ) , this );

		// 変数の初期化
		listUnlockedCustomer = new List<int>();

		questMap = new CQuestMap();

		GameObject uiCameraObj = GameObject.Find("/UI Root (2D)/Camera");
		uiCamera = uiCameraObj.GetComponent<Camera>();

		timeCounter = 0;
		touchEvent = GetComponent<CTouchEvent>();
		// Uses the Instance of a newly made CTownCameraInertiaScroll attached to the touch object;
		// ConstructMapInfo later sets its bounds.
		inertiaScroll = new CTownCameraInertiaScroll( touchEvent.gameObject).Instance;
		totalMove = 0.0f;
		touchMoved = false;
		touchCounter = 0;
		touchFinished = false;
		oldTouchPos = Vector2.zero;
		lastTouchPos = Vector2.zero;
		lastTouchCounter = 0;
		nowTouchCounter = 0;
		newFacilityID = 0;
		newFacilityState = DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN;
		// (-1, -1) marks that no appearance or build location has been chosen yet.
		newLocation.Set( -1, -1);
		workFacility = null;
		workCounter = 0;
	}

	//! @brief カメラサイズ取得
	float GetCameraSize()
	{
		// Picks between the two constants from isCameraSizeDefault; LateUpdate and the inertia
		// switch both depend on this result.
		return isCameraSizeDefault ? DEFAULT_CAMERA_SIZE : WIDE_CAMERA_SIZE;
	}

	//! @brief カメラを適切な位置に初期化する
	void ResetCamera(bool subjugateRequest)
	{
		// Sets the camera rotation from the Euler angles and stores the forward vector for touch
		// projection.
		Quaternion rotation = Quaternion.Euler(new Vector3(cameraRotationX, cameraRotationY, 0.0f));
		cameraDirection = rotation * Vector3.forward;

		Camera.main.transform.rotation = rotation;

		// カメラの位置をチャレンジ施設に合わせる、「挑め」がある時には討伐要請
		Vector3 position = questMap.GetFacility(CFixedFacilityData.FACILITY_ATELIER).GetPosition();
		if (subjugateRequest)
		{
			position = questMap.GetFacility(CFixedFacilityData.FACILITY_PALACE).GetPosition();
			position.x += 1.0f;
			position.z += 1.0f;
		}

		// The wide view always looks at the fixed point (11, 0, 12.3) instead of a facility.
		Camera.main.transform.position = isCameraSizeDefault ? position: new Vector3(11.0f, 0.0f, 12.3f);

		// Converts the angles from degrees to radians. Worked case: rotation X 30, rotation Y 0
		// and distance 10 give planeDistance 8.66 and an offset of (0, 5, -8.66), so the camera
		// sits above and behind its focus point.
		float tempRotationX = cameraRotationX * Mathf.PI / 180.0f;
		float tempRotationY = cameraRotationY * Mathf.PI / 180.0f;
		float planeDistance = cameraDistance * Mathf.Cos(tempRotationX);
		cameraOffset = new Vector3(-planeDistance * Mathf.Sin(tempRotationY), cameraDistance * Mathf.Sin(tempRotationX), -planeDistance * Mathf.Cos(tempRotationY));
		Camera.main.transform.position += cameraOffset;

		// Applied last so that the size matches the view chosen above.
		Camera.main.orthographicSize = GetCameraSize();
	}

	//! @brief 画面内に表示しているか
	static bool IsInView(SVectorI2 location)
	{
		// Projects the panel centre into viewport space and tests only x and y against 0..1.
		Vector3 position = GetPanelPosition(location);
		Vector3 position2 = Camera.main.WorldToViewportPoint(position);
		return position2.x >= 0.0f && position2.x <= 1.0f && position2.y >= 0.0f && position2.y <= 1.0f;
	}

	//! @brief 3D空間の座標を2D空間に射影する
	//! @param camera 「対象のカメラ」
	//! @param worldPos 「3D空間上に存在する座標」
	//! @return その戻り値は 2D 上の場所となる座標を返します。
	public static Vector3 ConvertWorldToScreenPosition(Camera camera, Vector3 worldPos)
	{
		// Moves viewport coordinates so that the screen centre is 0, then scales them so the
		// height spans Global.ScreenSize.y and the width spans that times the aspect. For example,
		// viewport (0.75, 0.5) with a height of 640 and aspect 1.5 gives (240, 0). z keeps the
		// viewport depth, so callers that need a flat position clear it.
		Vector3 pos = camera.WorldToViewportPoint( worldPos );
		pos.x -= 0.5f;
		pos.y -= 0.5f;
		pos.x *= Global.ScreenSize.y * camera.aspect;
		pos.y *= Global.ScreenSize.y;
		return pos;
	}

	//! @brief 3D空間の座標をメインカメラで2D空間に射影する
	public static Vector3 ConvertWorldToScreenPosition(Vector3 worldPos)
	{
		return ConvertWorldToScreenPosition( Camera.main , worldPos );
	}

	//! @brief タッチ時のマップパートのパネルの座標を求める
	void GetTouchedLocation(out int nX, out int nY)
	{
		// Casts the touch along cameraDirection onto the ground plane y = 0, then finds the panel
		// column and row whose centre 1.3 * n is within 0.5. For example, 2.7 falls in 2.1..3.1
		// and gives n = 2. A point in the gap between panels or outside the range runs the loop
		// out and leaves the index at max + 1.
		Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(oldTouchPos.x, oldTouchPos.y, 0.0f));

		float temp = world.y / cameraDirection.y;
		float temp0 = world.x - cameraDirection.x * temp;
		for (nX = validMapPartXMin; nX <= validMapPartXMax; ++nX)
		{
			 if (temp0 >= 1.3f * nX - 0.5f && temp0 <= 1.3f * nX + 0.5f)
		   {
		   	break;
		   }
		}
		
		float temp1 = world.z - cameraDirection.z * temp;
		for (nY = validMapPartZMin; nY <= validMapPartZMax; ++nY)
		{
			if (temp1 >= 1.3f * nY - 0.5f && temp1 <= 1.3f * nY + 0.5f)
		   {
		   	break;
		   }
		}
	}

	//! @brief カメラ位置の補正
	void CorrectCameraPosition()
	{
		 // Clamps the camera so that its focus stays one panel in from each edge. For example,
		 // with min 0, max 10 and a zero offset, x is held between 1.3 * 1 + 0.65 = 1.95 and 1.3 *
		 // 9 + 0.65 = 12.35. The camera height is kept unchanged.
		 float cameraX = Camera.main.transform.position.x;
	    cameraX = Global.Range(cameraX, 1.3f * (validMapPartXMin + CAMERA_LIMIT_OFFSET) + 0.65f + cameraOffset.x, 1.3f * (validMapPartXMax - CAMERA_LIMIT_OFFSET) + 0.65f + cameraOffset.x);
		float cameraZ = Camera.main.transform.position.z;
		cameraZ = Global.Range(cameraZ, 1.3f * (validMapPartZMin + CAMERA_LIMIT_OFFSET) + 0.65f + cameraOffset.z, 1.3f * (validMapPartZMax - CAMERA_LIMIT_OFFSET) + 0.65f + cameraOffset.z);
		Camera.main.transform.position = new Vector3(cameraX, Camera.main.transform.position.y, cameraZ);
	}

	//! @brief タッチイベントの登録
	void InitializeTouch(bool checkMoved)
	{
		// With checkMoved false no drag callback is set, so touches can only be taps. All tap and
		// drag state is cleared so that an earlier touch cannot be seen as a new tap or a double
		// tap.
		touchEvent.touchBeganFunction = TouchBegan;
		touchEvent.touchMovedFunction = checkMoved ? TouchMoved : (Action)null;
		touchEvent.touchEndedFunction = TouchEnded;

		totalMove = 0.0f;
		touchMoved = false;
		touchCounter = 0;
		touchFinished = false;
		oldTouchPos = Vector3.zero;
		lastTouchPos = Vector2.zero;
		lastTouchCounter = 0;
		nowTouchCounter = 0;
	}

	//! @brief タッチイベントの解除
	void TerminateTouch()
	{
		// Removes every callback so that touches no longer reach this scene, and clears the same
		// state that InitializeTouch resets.
		touchEvent.touchBeganFunction = null;
		touchEvent.touchMovedFunction = null;
		touchEvent.touchEndedFunction = null;

		totalMove = 0.0f;
		touchMoved = false;
		touchCounter = 0;
		touchFinished = false;
		oldTouchPos = Vector3.zero;
		lastTouchPos = Vector2.zero;
		lastTouchCounter = 0;
		nowTouchCounter = 0;
	}

	//! @brief タッチ開始時の処理
	void TouchBegan()
	{
		// Every new touch starts as a possible tap; its start position is both the drag origin and
		// the tap position.
		totalMove = 0.0f;
		touchMoved = false;
		touchCounter = 0;
		touchFinished = false;
		oldTouchPos = touchEvent.touchPosition;
	}

	//! @brief ドラッグ中の処理
	void TouchMoved()
	{
		// While the menu scene is not in its town main state (a banner or list is shown), dragging
		// is ignored and the inertia camera is switched off.
		if( !MMTownScene.IsStateTownMain())
		{
			// バナー表示中・リスト表示中はカメラの当たり判定を解除する
			if( inertiaScroll != null)
			{
				inertiaScroll.Off();
			}
			return;
		}

		// カメラの当たり判定を有効にする
		if( inertiaScroll != null)
		{
			inertiaScroll.On();
		}
		
		Vector2 touchPos = touchEvent.touchPosition;
		// An unchanged position only counts a stationary frame; the camera moves only when the
		// finger moves.
		if (touchPos == oldTouchPos)
		{
			touchCounter++;
		}
		else
		{
			touchCounter = 0;
			// Dragging moves the camera only in the default size, but oldTouchPos is still updated
			// so that a later drag does not jump.
			if (isCameraSizeDefault)
			{
				Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(oldTouchPos.x, oldTouchPos.y, 0.0f));
				Vector3 world2 = Camera.main.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, 0.0f));
				
				// A horizontal forward vector cannot be intersected with the ground plane, so the
				// projection below is skipped and the raw points are used.
				if (Camera.main.transform.forward.y == 0.0f)
				{
					Global.Assert(false);
				}
				else
				{
					// Slides each point along the camera forward vector down to y = 0, so that the
					// ground point under the finger follows the finger.
					float temp = world.y / Camera.main.transform.forward.y;
					world -= Camera.main.transform.forward * temp;
					
					temp = world2.y / Camera.main.transform.forward.y;
					world2 -= Camera.main.transform.forward * temp;
				}
				
				// Only the horizontal part of the difference moves the camera, and
				// CorrectCameraPosition then clamps it inside the map.
				Vector3 move = world - world2;
				move.y = 0.0f;
				
	            Camera.main.transform.position += move;

				CorrectCameraPosition();
				
				// Squared length of each step adds up; for example, three steps of 0.2 units give
				// 0.12 and mark the touch as a drag.
				totalMove += move.sqrMagnitude;
				
				if (totalMove > 0.1f)
				{
					touchMoved = true;
				}
			}
			oldTouchPos = touchPos;
		}
	}

	//! @brief タッチ終了時の処理
	void TouchEnded()
	{
		// Only a touch that was not a drag becomes a tap. The stamps shift so that
		// lastTouchCounter keeps the previous tap's frame for double tap detection.
		if (!touchMoved)
		{
			touchFinished = true;

			lastTouchCounter = nowTouchCounter;
			nowTouchCounter = timeCounter;
		}
		// The release position is kept for both taps and drags; for a drag, touchFinished stays
		// false, so the main loop ignores it.
		lastTouchPos = oldTouchPos;
	}

	//! @brief　確認ダイアログを初期化する
	void InitializeConfirmDialog(string message, PHASE returnPhase, float posY, float widthY)
	{
	}

	//! @brief　確認ダイアログを更新する
	bool UpdateConfirmDialog()
	{
		// As shown, this always returns false, so PHASE_COMMON_CONFIRM_WAIT is left through
		// EnableBalloonTouch.
		return false;
	}

	//! @brief 新規建設施設を抽出する
	void CheckNewFacility()
	{
		// Clears the targets first, so that when nothing is found the fields are reset and the
		// phase is left unchanged.
		newFacilityID = 0;
		newFacilityState = DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN;
		newLocation.Set( -1, -1);
		// Walks challenge IDs from 1. The first challenge with a state at or after UNCLEARED whose
		// reward is a facility that is missing or below the rewarded level sets the targets and
		// jumps to the build sequence; later matches wait for a later call.
		for (int nChallengeID = 1; nChallengeID < CGameData.GetChallengeDataNum(); ++nChallengeID)
		{
			CChallengeData challengeData = CGameData.GetChallengeData(nChallengeID);
			if (challengeData == null)
			{
				Global.Assert(false);
			}
			else
			{
				DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE state = challengeData.GetState();
				if (state >= DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.UNCLEARED)
				{
					CFixedChallengeData fixedChallengeData = CGameData.GetFixedChallengeData(nChallengeID);
					if (fixedChallengeData == null)
					{
						Global.Assert(false);
					}
					else
					{
						if (fixedChallengeData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.FACILITY)
						{
							int nFacilityID = fixedChallengeData.rewardID;
							if (CGameData.IsFacilityIDValid(nFacilityID))
							{
								CTownFacility facility = questMap.GetFacility(nFacilityID);
								// rewardValue is cast to a building level, and the compare relies
								// on the enum order of the levels.
								if (facility == null || facility.GetState() < (DefsFixEnum.E_FIX_DEFS_BUILDING_STATE)fixedChallengeData.rewardValue)
								{
									newFacilityID = nFacilityID;
									newFacilityState = (DefsFixEnum.E_FIX_DEFS_BUILDING_STATE)fixedChallengeData.rewardValue;
									phase = PHASE.PHASE_BUILD_NEW_FACILITY_START;
									break;
								}
							}
						}
					}
				}
			}
		}
	}

	//! @brief NPC の場所を探す
	SVectorI2 SearchNPCLocation(int characterID)
	{
		// Character IDs map to map markers counting from NPC_1; for example, ID 3 becomes NPC_1 +
		// 2. IDs outside NPC_1..NPC_MAX return (-1, -1).
		CFixedMapData.ADDITIONAL_INFORMATION nAdditionalInformation = (CFixedMapData.ADDITIONAL_INFORMATION) ((byte)CFixedMapData.ADDITIONAL_INFORMATION.NPC_1 + (characterID - 1));

		if (nAdditionalInformation < CFixedMapData.ADDITIONAL_INFORMATION.NPC_1 || nAdditionalInformation > CFixedMapData.ADDITIONAL_INFORMATION.NPC_MAX)
		{
			Global.Assert(false);
			return new SVectorI2( -1, -1);
		}

		// Scans row by row within the valid bounds, skips facility panels and returns the first
		// panel that carries the marker; (-1, -1) means the marker is not on the map.
		for (int nY = validMapPartZMin; nY <= validMapPartZMax; ++nY)
		{
			for (int nX = validMapPartXMin; nX <= validMapPartXMax; ++nX)
			{
				CFixedMapData.MAP_PART_TYPE nFixedMapPartType = questMap.GetFixedMapPartType(nX, nY);
				if (nFixedMapPartType == CFixedMapData.MAP_PART_TYPE.FACILITY)
				{
					continue;
				}

				if (questMap.GetAdditionalInformation(nX, nY) != nAdditionalInformation)
				{
					continue;
				}

				return new SVectorI2( nX, nY);
			}
		}

		Global.Assert(false);

		return new SVectorI2( -1, -1);
	}

	/// <summary>
	/// One case runs per frame; most steps change phase and leave the next step to the following
	/// frame. Shared work after the switch runs on every frame that does not return early.
	/// </summary>
	void Update()
	{
		switch (phase)
		{
			case PHASE.PHASE_CHK_EVENTQUEST_TRANSMISSION_START:  // イベントクエスト配信期間有効チェック開始フェーズ

				JSONPack dataSend = new JSONPack();
				// The callbacks are registered before Send so that the reply is handled; the
				// request body is empty.
				CProtocolMgr.RegCallBack( E_PROTO.CHECK_EVENTREQUEST, CB_CHECK_EVENTREQUEST_S, CB_CHECK_EVENTREQUEST_F);
				CProtocolMgr.Send( E_PROTO.CHECK_EVENTREQUEST, dataSend);

				phase = PHASE.PHASE_CHK_EVENTQUEST_TRANSMISSION_WAIT;
				break;

			// Nothing runs here; CB_CHECK_EVENTREQUEST_S moves to PHASE_UPDATE_CUSTOMER, and the
			// failure dialog may restart the check.
			case PHASE.PHASE_CHK_EVENTQUEST_TRANSMISSION_WAIT:  // イベントクエスト配信期間有効チェック終了待ちフェーズ
			
				break;

			case PHASE.PHASE_UPDATE_CUSTOMER:
				// Updates customer data with the field quest flag false before the state is sent
				// to the server.
				CGameData.UpdateCustomer( /* bFieldQuestCleared =*/ false);
				phase = PHASE.PHASE_CUSTOMER_TRANSMISSION_START;
				break;

			case PHASE.PHASE_CUSTOMER_TRANSMISSION_START:
				S_SEND_UPDATE_EDIT_DATA sendData = new S_SEND_UPDATE_EDIT_DATA();
				// Fills the send data from the current game data; CB_UPDATE_EDIT_S then starts
				// local setup with PHASE_INITIALIZE.
				CGameData.SetupSendUpdateEditData(sendData, false);

				CProtocolMgr.RegCallBack(E_PROTO.UPDATE_EDIT, CB_UPDATE_EDIT_S, CB_UPDATE_EDIT_F);
				CProtocolMgr.Send(E_PROTO.UPDATE_EDIT, sendData);

				phase = PHASE.PHASE_CUSTOMER_TRANSMISSION_WAIT;
				break;

			// Waits for the update callback; a failure keeps the scene here until the dialog is
			// closed.
			case PHASE.PHASE_CUSTOMER_TRANSMISSION_WAIT:

				break;

			case PHASE.PHASE_INITIALIZE:
				// Speeds up the frame rate for loading; PHASE_START restores it.
				CSystem.SetFPSFast();

				Initialize();

				phase = PHASE.PHASE_INITIALIZE_MAP_COMMON_START;
				break;
			case PHASE.PHASE_INITIALIZE_MAP_COMMON_START:
				// マップの初期化
				questMap.Initialize(0, 0, 1 , false ,cameraRotationY);

				// Map setup spans several frames; SyncInitialize is polled below until it returns
				// false.
				phase = PHASE.PHASE_INITIALIZE_MAP_COMMON_WAIT;
				break;
			case PHASE.PHASE_INITIALIZE_MAP_COMMON_WAIT:
				if (!questMap.SyncInitialize())
				{
					phase = PHASE.PHASE_INITIALIZE_MAP_PARTICULAR_START;
				}
				break;
			case PHASE.PHASE_INITIALIZE_MAP_PARTICULAR_START:
				// Must come after the map has finished so that the bounds and the scroll domain
				// are real.
				ConstructMapInfo();

				phase = PHASE.PHASE_LOAD_NPC_START;
				break;

			case PHASE.PHASE_LOAD_NPC_START:
				{
					// キャラクターの読み込み
					int nFixedCharacterDataNum = CGameData.GetFixedCharacterDataNum();
					// Indexed by character ID; it records which characters already get models, so
					// that the extra characters below skip them and their count is known.
					bool[] abCharaLoaded = new bool[nFixedCharacterDataNum];

					// The loaders are reset before any Add; the queued entries are loaded in the
					// wait phases that follow.
					CCharacterModelLoader.Initialize();
					CWeaponModelLoader.Initialize();

					// 逮捕クエスト情報と王都内施設を矛盾のないようにしておく

					for (uint nCustomerAvailableIndex = 0; nCustomerAvailableIndex < 10 ; ++nCustomerAvailableIndex)
					{
						// Goes through the first ten available customer slots and skips empty ones
						// and those without an active request.
						CCustomerAvailableData customerAvailableData = CValiableDataMgr.CUSTOMER_AVAILABLE.LIST[(int)nCustomerAvailableIndex];
						if (CGameData.IsEmptyCustomerAvailableData(customerAvailableData))
						{
							continue;
						}

						if (!CGameData.IsRequestingCustomerAvailableData(customerAvailableData))
						{
							continue;
						}

						CFixedCustomerData fixedCustomerData = CGameData.GetFixedCustomerData(customerAvailableData.GetCustomerID());
						if (fixedCustomerData == null)
						{
							Global.Assert(false);
							continue;
						}

						switch (fixedCustomerData.category)
						{
							// For a requesting character, its model and weapon are queued after
							// checking that the ID is valid, that fixed data exists and that the
							// character is playable.
							case CFixedCustomerData.CATEGORY.CHARACTER:
								{
									int nCharacterID = fixedCustomerData.characterID;
									if (!CGameData.IsCharacterIDValid(nCharacterID))
									{
										Global.Assert(false);
										continue;
									}

									CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(nCharacterID);
									if (fixedCharacterData == null)
									{
										Global.Assert(false);
										continue;
									}

									if (!fixedCharacterData.playable)
									{
										Global.Assert(false);
										continue;
									}

									if (!abCharaLoaded[nCharacterID])
									{
										abCharaLoaded[nCharacterID] = true;
									}

									CCharacterModelLoader.Add(CGameData.GetCharaModelID(nCharacterID));

									// 皇子追加対応
									if( nCharacterID == 7)
									{
										// 皇子専用素材追加
										CCharacterModelLoader.Add(9800);
										CCharacterModelLoader.Add(9900);
									}

									CWeaponModelLoader.Add(nCharacterID, CGameData.GetWeaponModelID(nCharacterID));
								}
								break;
							// Facility customers queue nothing. The character ID falls back to 10
							// when invalid and is only checked for fixed data.
							case CFixedCustomerData.CATEGORY.FACILITY:
								{
									// 脱獄犯騒動の対策を持っていないユーザのサーバ照合対策
									int nCharacterID = fixedCustomerData.characterID;
									if (!CGameData.IsCharacterIDValid(nCharacterID))
									{
										nCharacterID = 10;
									}
									CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(nCharacterID);
									if (fixedCharacterData == null)
									{
										Global.Assert(false);
										continue;
									}
								}
								break;
							default:
								Global.Warn();
								break;
						}
					}
					// Unlocks hidden customers from index 1 whose condition is met: a cleared
					// quest, or a joined character. Any other condition is skipped.
					for (int nCustomerDataIndex = 1; nCustomerDataIndex < CGameData.GetCustomerDataNum(); ++nCustomerDataIndex)
					{
						CCustomerData customerData = CGameData.GetCustomerData(nCustomerDataIndex);
						if (customerData == null)
						{
							Global.Warn();
							continue;
						}

						if (customerData.GetState() != DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN)
						{
							continue;
						}

						// Fixed customer data is read with the same index as the customer data.
						CFixedCustomerData fixedCustomerData = CGameData.GetFixedCustomerData(nCustomerDataIndex);
						if (fixedCustomerData == null)
						{
							Global.Warn();
							continue;
						}

						if (fixedCustomerData.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST)
						{
							CQuestData questData = CGameData.GetQuestData(fixedCustomerData.unlockConditionTargetValue);
							if (questData == null)
							{
								Global.Warn();
								continue;
							}

							if (questData.GetClearRank() < DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED)
							{
								continue;
							}
						}
						else if (fixedCustomerData.unlockCondition == CGameData.UNLOCK_CONDITION.CHARACTER)
						{
							int nCharacterDataIndex = fixedCustomerData.unlockConditionTargetValue;
							if (!CGameData.IsCharacterDataIndexValid(nCharacterDataIndex))
							{
								Global.Warn();
								continue;
							}

							CCharacterData characterData = CGameData.GetCharacterData(nCharacterDataIndex);
							if (characterData == null)
							{
								Global.Warn();
								continue;
							}

							if (!characterData.GetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED))
							{
								continue;
							}
						}
						else
						{
							continue;
						}

						// The customer is queued for PHASE_APPEAR and set to LV1, so on a later
						// visit it is no longer HIDDEN and is not unlocked again.
						listUnlockedCustomer.Add(nCustomerDataIndex);

						customerData.SetState(DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1);

						if (fixedCustomerData.category == CFixedCustomerData.CATEGORY.CHARACTER)
						{
							int nCharacterID = fixedCustomerData.characterID;
							if (!CGameData.IsCharacterIDValid(nCharacterID))
							{
								Global.Warn();
								continue;
							}

							if (!abCharaLoaded[nCharacterID])
							{
								abCharaLoaded[nCharacterID] = true;
							}

							CCharacterModelLoader.Add(CGameData.GetCharaModelID(nCharacterID));

							// 皇子追加対応
							if( nCharacterID == 7)
							{
								// 皇子専用素材追加
								CCharacterModelLoader.Add(9800);
								CCharacterModelLoader.Add(9900);
							}

							CWeaponModelLoader.Add(nCharacterID, CGameData.GetWeaponModelID(nCharacterID));
						}
						else if (fixedCustomerData.category == CFixedCustomerData.CATEGORY.FACILITY)
						{
							// For a facility customer, the building itself is raised to LV1 so
							// that the build sequence has a level to construct.
							int facilityID = fixedCustomerData.facilityID;
							if (!CGameData.IsFacilityIDValid(facilityID))
							{
								Global.Warn();
							}
							else
							{
								CBuildingData buildingData = CGameData.GetBuildingData(facilityID);
								if (buildingData == null)
								{
									Global.Warn();
								}
								else
								{
									buildingData.SetState(DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1);
								}
							}
						}
						else
						{
							Global.Warn();
						}
					}

					// 登場できるメモリーを数える
					int nPlayableCharaClassNum = 0;
					// Counts the characters marked in abCharaLoaded.
					for (int nCharaClass = 0; nCharaClass < abCharaLoaded.Length; nCharaClass++)
					{
						if (abCharaLoaded[nCharaClass])
						{
							++nPlayableCharaClassNum;
						}
					}

					// 足りないメモリーを要求する
					arrayMobCandidateCharacter = new int[nFixedCharacterDataNum];
					// How many extra characters are needed to reach the configured customer
					// maximum.
					numMobCharacter = (CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.CUSTOMER_MAX_NUM).intValue - nPlayableCharaClassNum);

					if( numMobCharacter > 0)
					{
						// 該当するキャラクターを列挙する
						int numCandidate = 0;
						{
							// Candidates are characters not already loaded that are playable, have
							// a portrait bundle (version at least 0) and have joined.
							for (int nFixedCharacterDataIndex = 1; nFixedCharacterDataIndex < nFixedCharacterDataNum; ++nFixedCharacterDataIndex)
							{
								if (abCharaLoaded[nFixedCharacterDataIndex])
								{
									continue;
								}

								CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(nFixedCharacterDataIndex);
								if (fixedCharacterData == null)
								{
									Global.Assert(false);
									continue;
								}

								if (!fixedCharacterData.playable)
								{
									continue;
								}

								//立ち絵がユーザーイベント以外で存在しないキャラを省く
								if (fixedCharacterData.stillAssetBundleVersion < 0)
								{
									continue;
								}
								
								CCharacterData characterData = CGameData.GetCharacterData(nFixedCharacterDataIndex);
								if (characterData == null)
								{
									Global.Assert(false);
									continue;
								}
								
								if (!characterData.GetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED))
								{
									continue;
								}

								arrayMobCandidateCharacter[numCandidate] = nFixedCharacterDataIndex;
								++numCandidate;
							}
						}

						// ランダム性を高めて必要なキャラを選択する
						numMobCharacter = Mathf.Min(numMobCharacter, numCandidate);
	
						if( numMobCharacter > 0)
						{
							Global.Shuffle(  arrayMobCandidateCharacter, numCandidate);

							for (int i = 0; i < numMobCharacter; ++i)
							{
								int nFixedCharacterDataIndex = arrayMobCandidateCharacter[i];
								// The chosen extra characters get their models and weapons queued
								// like the requesting ones.
								CCharacterModelLoader.Add(CGameData.GetCharaModelID(nFixedCharacterDataIndex));

								// 皇子追加対応
								if( nFixedCharacterDataIndex == 7)
								{
									// 皇子専用素材追加
									CCharacterModelLoader.Add(9800);
									CCharacterModelLoader.Add(9900);
								}
								CWeaponModelLoader.Add(nFixedCharacterDataIndex, CGameData.GetWeaponModelID(nFixedCharacterDataIndex));
							}
						}
					}
				}
				// All models are queued by this point, so the load phases can start.
				phase = PHASE.PHASE_LOAD_NPC_CHARACTER_WAIT;
				break;
			case PHASE.PHASE_LOAD_NPC_CHARACTER_WAIT:
				// Load returns true while work remains, so each phase stays put until its loader
				// finishes.
				if (CCharacterModelLoader.Load())
				{
					break;
				}
				phase = PHASE.PHASE_LOAD_NPC_WEAPON_WAIT;
				break;
			case PHASE.PHASE_LOAD_NPC_WEAPON_WAIT:
				if (CWeaponModelLoader.Load())
				{
					break;
				}
				phase = PHASE.PHASE_LOAD_NPC_STILL_WAIT;
				break;
			case PHASE.PHASE_LOAD_NPC_STILL_WAIT:
				// Portrait loading is polled last, after the weapon models.
				if( CUICharacterStlLoader.Load())
				{
					break;
				}
				phase = PHASE.PHASE_INITIALIZE_CREATURE;
				break;

			case PHASE.PHASE_INITIALIZE_CREATURE:
				// 初期化
				CQuestCreatureUIDepth.Initialize();

				// Global.Assert returns its condition, so the number is only set when the atelier
				// exists; the number shown is the achievable challenge count.
				if (Global.Assert(questMap.GetFacility(CFixedFacilityData.FACILITY_ATELIER) != null))
				{
					questMap.GetFacility(CFixedFacilityData.FACILITY_ATELIER).SetNumber(CGameData.GetAchievableChallengeNum());
				}
				// The palace shows the battle balloon while a subjugation request or its result is
				// pending.
				if (SubjugateRequestUtility.IsSubjugateRequest() || SubjugateRequestUtility.IsSubjugateRequestResult())
				{
					if (Global.Assert(questMap.GetFacility(CFixedFacilityData.FACILITY_PALACE) != null))
					{
						questMap.GetFacility(CFixedFacilityData.FACILITY_PALACE).SetBattle();
					}
				}
				// These facilities are optional; each one present gets its balloon type.
				if (questMap.GetFacility(CFixedFacilityData.FACILITY_LIBRARY) != null)
				{
					questMap.GetFacility(CFixedFacilityData.FACILITY_LIBRARY).SetGallery();
				}

				if (questMap.GetFacility(CFixedFacilityData.FACILITY_G_MEDAL) != null)
				{
					questMap.GetFacility(CFixedFacilityData.FACILITY_G_MEDAL).SetGMedal();
				}

				if (questMap.GetFacility(CFixedFacilityData.FACILITY_QP_ENTRANCE) != null)
				{
					questMap.GetFacility(CFixedFacilityData.FACILITY_QP_ENTRANCE).SetQpEntrance();
				}

				// Holds the NPCs with requests, and later the newly spawned characters and built
				// facilities; LateUpdate updates them and the tap handler checks their balloons.
				listNPC = new List<CTownCreature>();

				// Second pass over the same ten slots. Each requesting character is placed at its
				// marker with its request attached, and each facility customer attaches its
				// request to the facility.
				for (uint nCustomerAvailableIndex = 0; nCustomerAvailableIndex < 10 ; ++nCustomerAvailableIndex)
				{
					CCustomerAvailableData customerAvailableData = CValiableDataMgr.CUSTOMER_AVAILABLE.LIST[(int)nCustomerAvailableIndex];
					if (CGameData.IsEmptyCustomerAvailableData(customerAvailableData))
					{
						continue;
					}

					if (!CGameData.IsRequestingCustomerAvailableData(customerAvailableData))
					{
						continue;
					}

					CFixedCustomerData fixedCustomerData = CGameData.GetFixedCustomerData(customerAvailableData.GetCustomerID());
					if (fixedCustomerData == null)
					{
						Global.Assert(false);
						continue;
					}

					switch (fixedCustomerData.category)
					{
						case CFixedCustomerData.CATEGORY.CHARACTER:
							{
								int nCharacterID = fixedCustomerData.characterID;
								if (!CGameData.IsCharacterIDValid(nCharacterID))
								{
									Global.Assert(false);
									continue;
								}

								CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(nCharacterID);
								if (fixedCharacterData == null)
								{
									Global.Assert(false);
									continue;
								}

								if (!fixedCharacterData.playable)
								{
									Global.Assert(false);
									continue;
								}

								// A character whose marker is not on the map is skipped.
								SVectorI2 svecLocation = SearchNPCLocation(nCharacterID);
								if (!CFixedMapData.IsLocationValid(svecLocation))
								{
									Global.Assert(false);
									continue;
								}
								
								CTownNonPlayer townNonPlayer = new CTownNonPlayer();
								townNonPlayer.Initialize(nCharacterID, questMap, svecLocation);
								townNonPlayer.SetRequest(customerAvailableData);
								listNPC.Add(townNonPlayer);
							}
							break;
						case CFixedCustomerData.CATEGORY.FACILITY:
							{
								int facilityID = fixedCustomerData.facilityID;
								if (!CGameData.IsFacilityIDValid(facilityID))
								{
									Global.Assert(false);
									continue;
								}

								CTownCreature facility = questMap.GetFacility(facilityID);
								if (facility == null)
								{
									Global.Assert(false);
									continue;
								}

								facility.SetRequest(customerAvailableData);
							}
							break;
						default:
							Global.Assert(false);
							continue;
					}
				}

				// The extra characters are placed at their markers without a request.
				for (int i = 0; i < numMobCharacter; ++i)
				{
					int nCharacterID = arrayMobCandidateCharacter[i];
					SVectorI2 svecLocation = SearchNPCLocation(nCharacterID);
					if (!CFixedMapData.IsLocationValid(svecLocation))
					{
						Global.Assert(false);
						continue;
					}
					
					CTownNonPlayer townNonPlayer = new CTownNonPlayer();
					townNonPlayer.Initialize(nCharacterID, questMap, svecLocation);
				}

				phase = PHASE.PHASE_INITIALIZE_CAMERA;
				break;

			case PHASE.PHASE_INITIALIZE_CAMERA:
				// 初期化
				isCameraSizeDefault = true;
				// isCameraSizeDefault is set first because ResetCamera reads it. ResetCamera must
				// also run before CMoveCamera is made, since it computes the cameraOffset passed
				// to it.
				ResetCamera(SubjugateRequestUtility.IsSubjugateRequest() );
				moveCamera = new CMoveCamera(cameraOffset);

				phase = PHASE.PHASE_INITIALIZE_MESSAGE;
				break;

			case PHASE.PHASE_INITIALIZE_MESSAGE:
				// メッセージの読み込み
				CMessageManager.Load(MSG_DATA_TYPE.QUEST);

				// Messages for quests are loaded before the events that use them.
				phase = PHASE.PHASE_INITIALIZE_EVENT;
				break;
			case PHASE.PHASE_INITIALIZE_EVENT:
				// The event manager must be ready before PHASE_EVENT_START checks town triggers.
				eventManager = new CEventManager();
				eventManager.Init();

				// チュートリアルのチェック
				{
					CEventData eventData = CGameData.GetEventData();
					// The tutorial is active while the tutorial event value is below
					// DELIVER_TUTORIAL_END_VALUE. A null eventData fails the assert and counts as
					// no tutorial.
					if (Global.Assert(eventData != null) && eventData.GetValue(DefsConst.EVENT_VALUE_TUTORIAL_ID) < DELIVER_TUTORIAL_END_VALUE)
					{
						isInTutorial = true;
						CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(true);
					}
					else
					{
						isInTutorial = false;
					}
				}

				tutorialArrowRoot = null;
				
				phase = PHASE.PHASE_START;
				break;

			case PHASE.PHASE_START:
				// Loading is over, so the frame rate returns to normal, and the world BGM and a
				// fade-in start.
				CSystem.SetFPSNormal();
				
				CSoundManager.Instance.PlayBGM(BGM_ID.WORLD_MAP, /*fPitch =*/ 0.3f, /*fDelay =*/ 0.0f);
				CFade.Instance.StartFade(Color.black, /*bFadeIn =*/ true, /*fFadeTime =*/ 0.3f);
				phase = PHASE.PHASE_EVENT_START;
				break;

			case PHASE.PHASE_EVENT_START:
				{
					// A result above 0 is the index of a town event to run; otherwise the event
					// step is skipped.
					int nEventIndex = eventManager.Check(EVENT.TRIGGER_TYPE.TOWN);
					if (nEventIndex > 0)
					{
						eventManager.Run(nEventIndex, /*bReverse*/ false);
						phase = PHASE.PHASE_EVENT_WAIT;
					}
					else
					{
						phase = PHASE.PHASE_EVENT_FINISH;
					}
				}
				break;

			case PHASE.PHASE_EVENT_WAIT:
				// Update returns true while the event plays. When it ends, a new fade-in covers
				// the return to the town.
				if (!eventManager.Update())
				{
					CFade.Instance.StartFade(Color.black, /*bFadeIn =*/ true, /*fFadeTime =*/ 0.3f);
					phase = PHASE.PHASE_EVENT_FINISH;
				}
				break;

			case PHASE.PHASE_EVENT_FINISH:
				// A tutorial player goes to the tutorial setup instead of the appearance queue.
				phase = isInTutorial ? PHASE.PHASE_TUTORIAL : PHASE.PHASE_APPEAR;
				break;

			case PHASE.PHASE_TUTORIAL:
				//お使いチュートリアル開始前にアイテムを付与しておく
				CGameData.AddTemporaryContainerData( (int)CContainerData.TEMPORARY_CONTAINER_ITEM.TUTORIAL1_Potion1, 50);

				// 建物の吹き出しを消す
				for (int nBuildingIndex = 1; nBuildingIndex < CGameData.GetFixedFacilityDataNum(); ++nBuildingIndex)
				{
					// Hides every facility balloon so that only the tutorial NPC can be tapped.
					CTownFacility townFacility = questMap.GetFacility(nBuildingIndex);
					if (townFacility == null)
					{
						continue;
					}

					townFacility.GetBalloonObject().SetActive(false);
				}

				// 登場体
				foreach (CTownCreature townCreature in listNPC)
				{
					// The PRIEST character is moved to panel (6, 6) and keeps its request balloon;
					// every other NPC balloon is hidden.
					if (townCreature.GetCharacterID() == (uint)CFixedCharacterData.CHARACTER_ID.PRIEST)
					{
						// アレスだけ表示する
						townCreature.SetLocation(new SVectorI2(6, 6));
						townCreature.UpdateRequest();
					}
					else
					{
						townCreature.GetBalloonObject().SetActive(false);
					}
				}

				{
					// Creates the arrow under the UI panel; LateUpdate moves the root over the
					// PRIEST NPC each frame.
					GameObject gameobjectPanel = GameObject.Find("/UI Root (2D)/Camera/Anchor/Panel");
					tutorialArrowRoot = NGUITools.AddChild(gameobjectPanel);
					GameObject gameobjectArrow = NGUITools.AddChild(tutorialArrowRoot, (GameObject)Resources.Load("UI/Common/Arrow", typeof(GameObject)));
					UISprite uiSprite = gameobjectArrow.GetComponent<UISprite>();
					uiSprite.depth = 0;
				}

				// The main command and player info are disabled for the tutorial;
				// UpdateRequestCleared turns the command back on.
				CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(true);
				CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainPlayerInfo(true);

				phase = PHASE.PHASE_MAIN_LOOP_START;
				break;

			case PHASE.PHASE_APPEAR:
				// An empty queue ends the appearances and starts the main loop.
				if (listUnlockedCustomer.Count <= 0)
				{
					phase = PHASE.PHASE_MAIN_LOOP_START;
				}
				else
				{
					int nIndex = listUnlockedCustomer[0];
					CFixedCustomerData fixedCustomerData = CGameData.GetFixedCustomerData(nIndex);
					if (fixedCustomerData == null)
					{
						Global.Warn();
						phase = PHASE.PHASE_MAIN_LOOP_START;
						break;
					}

					// The entry is removed only after its fixed data was found; if the data is
					// missing, the entry stays and the scene goes to the main loop.
					listUnlockedCustomer.RemoveAt(0);

					int nFacilityID = fixedCustomerData.facilityID;
					// A valid facility ID takes precedence: the facility is built at LV1.
					// Otherwise a valid character ID starts the character sequence.
					if (CGameData.IsFacilityIDValid(nFacilityID))
					{
						newFacilityID = nFacilityID;
						newFacilityState = DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1;
						phase = PHASE.PHASE_BUILD_NEW_FACILITY_START;
					}
					else
					{
						int nCharacterID = fixedCustomerData.characterID;
						if (CGameData.IsCharacterIDValid(nCharacterID))
						{
							newCharacterID = nCharacterID;
							phase = PHASE.PHASE_APPEAR_NEW_CHARACTER_START;
						}
						else
						{
							Global.Warn();
							phase = PHASE.PHASE_MAIN_LOOP_START;
							break;
						}
					}
				}
				break;

			case PHASE.PHASE_MAIN_LOOP_START:
				// Enables dragging and clears the tap state before taps are accepted.
				InitializeTouch(true);

				// ループ中に魔法学習から戻る可能性もあるのでアップデートして反映
				if (questMap.GetFacility(CFixedFacilityData.FACILITY_TIFANA_ENTRANCE) != null)
				{
					questMap.GetFacility(CFixedFacilityData.FACILITY_TIFANA_ENTRANCE).SetTifanaEntrance();
				}
				
				if (questMap.GetFacility(CFixedFacilityData.FACILITY_PAMELA_ENTRANCE) != null)
				{
					questMap.GetFacility(CFixedFacilityData.FACILITY_PAMELA_ENTRANCE).SetPamelaEntrance();
				}
				phase = PHASE.PHASE_MAIN_LOOP_WAIT;
				break;
			
			case PHASE.PHASE_MAIN_LOOP_WAIT:
				// チャレンジリストから戻った時に新規建設施設を確認する
				if( MMTownScene.IsStateTownChallengeWait())
				{
					CheckNewFacility();
				}

				// The branches are exclusive and ordered: nothing is done while the menu scene is
				// not in its main state. A pending challenge or gallery list is reopened first,
				// and only then is a tap handled.
				if( !MMTownScene.IsStateTownMain())
				{
					// 表示が別状態になっている場合は処理を戻す
				}
				// チャレンジリストを抜けた直後
				else if( CMMTownScene.suspendChallengeList)
				{
					// The flag is set by PHASE_BUILD_NEW_FACILITY_FINISH before it loads the event
					// scene; it is cleared here so the list reopens only once.
					CMMTownScene.suspendChallengeList = false;
					MMTownScene.OpenChallenge( delegate()
					{
						questMap.GetFacility(CFixedFacilityData.FACILITY_ATELIER).SetNumber(CGameData.GetAchievableChallengeNum());
					});
				}
				// ギャラリをリストを抜けた直後
				else if( CMMTownScene.suspendGalleryList)
				{
					CMMTownScene.suspendGalleryList = false;
					MMTownScene.OpenGalleryList();
				}
				else if (touchFinished)
				{
					// The tap is consumed even if it hits nothing.
					touchFinished = false;

					// Raycasts from the UI camera at the tap position against the UINormal layer
					// up to 100 units, so only balloon colliders can be hit.
					Ray ray = uiCamera.ScreenPointToRay(lastTouchPos);
					RaycastHit hit;
					if (lastTouchPos != Vector2.zero && Physics.Raycast(ray, out hit, 100.0f, 1 << LayerMask.NameToLayer("UINormal")))
					{
						 // Finds the facility whose balloon was hit and opens the menu that
						 // matches its balloon type.
						 for (int nFacilityIndex = 1; nFacilityIndex < CGameData.GetFixedFacilityDataNum(); ++nFacilityIndex)
						{
							CTownCreature facility = questMap.GetFacility(nFacilityIndex);
							if (facility != null)
							{
								if (facility.GetBalloonObject() == hit.collider.gameObject)
								{
									if (facility.GetBalloonType() == CTownCreature.BALLOON_TYPE.REQUEST)
									{
										// The completion callback refreshes requests through
										// UpdateRequestCleared once the request is done.
										MMTownScene.OpenRequest(facility.GetRequest().GetCustomerAvailableID(),delegate()
										{
											UpdateRequestCleared(facility);
										});
									}
									else if (facility.GetBalloonType() == CTownCreature.BALLOON_TYPE.BATTLE)
									{
										MMTownScene.OpenHuntRequest();
									}
									else if (facility.GetBalloonType() == CTownCreature.BALLOON_TYPE.CHALLENGE_LIST)
									{
										MMTownScene.OpenChallenge( delegate()
										{
											questMap.GetFacility(CFixedFacilityData.FACILITY_ATELIER).SetNumber(CGameData.GetAchievableChallengeNum());
										});
									}
									else if (facility.GetBalloonType() == CTownCreature.BALLOON_TYPE.SOS_LIST)
									{
										Debug.Log("入ってます：援助依頼リスト");
									}
									else if( facility.GetBalloonType() == CTownCreature.BALLOON_TYPE.GALLERY_LIST)
									{
										MMTownScene.OpenGalleryList();
									}
									else if( facility.GetBalloonType() == CTownCreature.BALLOON_TYPE.G_MEDAL)
									{
										MMTownScene.OpenGMedal();
									}
									else if( facility.GetBalloonType() == CTownCreature.BALLOON_TYPE.TIFANA_ENTRANCE)
									{
										MMTownScene.OpenTifanaStore();
									}
									else if( facility.GetBalloonType() == CTownCreature.BALLOON_TYPE.PAMELA_ENTRANCE)
									{
										MMTownScene.OpenPamelaStore();
									}
									else if (facility.GetBalloonType() == CTownCreature.BALLOON_TYPE.QP_ENTRANCE)
									{
										MMTownScene.OpenQpExchange();
									}
									else
									{
										Global.Assert(false);
									}
									break;
								}
							}
						}
						// NPC balloons are checked too, and a match opens that NPC's request.
						for(int cnt = 0 ; cnt < listNPC.Count ; ++cnt)
						{
							if(listNPC[cnt].GetBalloonObject() == hit.collider.gameObject)
							{
								MMTownScene.OpenRequest(listNPC[cnt].GetRequest().GetCustomerAvailableID(),delegate()
								{
									UpdateRequestCleared(listNPC[cnt]);
								});
								break;
							}
						}
					}
					
					// A second tap within CSystem.GetFrame(20) frames of the previous one switches
					// the camera size. For example, taps at frames 100 and 112 with a 20-frame
					// limit toggle the size. A previous stamp of 0 counts as no earlier tap.
					if ((lastTouchCounter != 0) && (nowTouchCounter - lastTouchCounter <= (ulong)(long)CSystem.GetFrame(20)))
					{
						// ダブルタップしたらカメラのサイズを変える
						 isCameraSizeDefault = !isCameraSizeDefault;
						 ResetCamera(false);
					}
				}
				break;

			case PHASE.PHASE_APPEAR_NEW_CHARACTER_START:
				// A character without a marker on the map is skipped; otherwise the camera pans to
				// it in 15 steps.
				newLocation = SearchNPCLocation(newCharacterID);
				if (!CFixedMapData.IsLocationValid(newLocation))
				{
					Global.Warn();
					phase = PHASE.PHASE_APPEAR_NEW_CHARACTER_FINISH;
				}
				else
				{
					moveCamera.Initialize(GetPanelPosition(newLocation), /*nStep =*/ 15);

					phase = PHASE.PHASE_APPEAR_NEW_CHARACTER_CAMERA_WAIT;
				}
				break;

			case PHASE.PHASE_APPEAR_NEW_CHARACTER_CAMERA_WAIT:

				// Update returns false while the pan is still moving.
				if (!moveCamera.Update())
				{
					break;
				}

				if (!CGameData.IsCharacterIDValid(newCharacterID))
				{
					Global.Warn();
					phase = PHASE.PHASE_APPEAR_NEW_CHARACTER_FINISH;
				}
				else
				{
					// The new NPC is spawned only after the pan ends, so its effect plays on
					// screen.
					CTownNonPlayer townNonPlayer = new CTownNonPlayer();
					townNonPlayer.Initialize(newCharacterID, questMap, newLocation);
				
					listNPC.Add(townNonPlayer);

					// 効果音
					CSoundManager.Instance.PlaySE(SE_ID.AURA07);
					CSingleton<CEffectManager>.Instance.CreateEffect(EFFECT_ID.WARP_A_00, GetPanelPosition(newLocation), Quaternion.identity);

					workCounter = 0;
					phase = PHASE.PHASE_APPEAR_NEW_CHARACTER_DISPLAY_WAIT;
				}
				break;
			
			case PHASE.PHASE_APPEAR_NEW_CHARACTER_DISPLAY_WAIT:
				// Holds for CSystem.GetFrame(60) frames so the appearance stays visible before the
				// next queue entry.
				if (workCounter < CSystem.GetFrame(60))
				{
					++workCounter;
				}
				else
				{
					phase = PHASE.PHASE_APPEAR_NEW_CHARACTER_FINISH;
				}
				break;

			case PHASE.PHASE_APPEAR_NEW_CHARACTER_FINISH:
				phase = PHASE.PHASE_APPEAR;
				break;

			case PHASE.PHASE_BUILD_NEW_FACILITY_START:
				// The level must lie strictly between HIDDEN and NUM.
				if (!CGameData.IsFacilityIDValid(newFacilityID))
				{
					Global.Assert(false);
					phase = PHASE.PHASE_BUILD_NEW_FACILITY_FINISH;
				}
				else if (newFacilityState <= DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN || newFacilityState >= DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.NUM)
				{
					Global.Assert(false);
					phase = PHASE.PHASE_BUILD_NEW_FACILITY_FINISH;
				}
				else
				{
					// Scans a fixed 20 by 20 panel grid for the facility panel whose marker byte
					// equals the facility ID. Returning here ends Update for this frame, so the
					// touch reset, timeCounter and the inertia switch at the bottom are skipped
					// once.
					for (int nY = 0; nY < 20; ++nY)
					{
						for (int nX = 0; nX < 20; ++nX)
						{
							CFixedMapData.MAP_PART_TYPE nFixedMapPartType = questMap.GetFixedMapPartType(nX, nY);
							if (nFixedMapPartType != CFixedMapData.MAP_PART_TYPE.FACILITY)
							{
								continue;
							}

							CFixedMapData.ADDITIONAL_INFORMATION nAdditionalInformation = questMap.GetAdditionalInformation(nX, nY);
							if ((byte)nAdditionalInformation != newFacilityID)
							{
								continue;
							}

							newLocation.Set(nX, nY);

							moveCamera.Initialize(GetPanelPosition(newLocation), /*nStep =*/ 15);

							phase = PHASE.PHASE_BUILD_NEW_FACILITY_CAMERA_WAIT;
							return;
						}
					}

					Global.Assert(false);
					phase = PHASE.PHASE_BUILD_NEW_FACILITY_FINISH;
				}
				break;

			case PHASE.PHASE_BUILD_NEW_FACILITY_CAMERA_WAIT:
				// In the wide view the pan is not waited for.
				if (isCameraSizeDefault && !moveCamera.Update())
				{
					break;
				}

				// If there is no current building, the destroy animation is skipped and loading
				// starts at once.
				workFacility = questMap.DestroyFacility(newFacilityID);
				if (workFacility != null)
				{
					// 効果音
					CSoundManager.Instance.PlaySE(SE_ID.PANEL_POPUP01);
					CSingleton<CEffectManager>.Instance.CreateEffect(EFFECT_ID.MONSTER_VANISH_A_00, GetPanelPosition(newLocation), Quaternion.identity);

					phase = PHASE.PHASE_BUILD_NEW_FACILITY_DESTROY_WAIT;
				}
				else
				{
					phase = PHASE.PHASE_BUILD_NEW_FACILITY_LOAD_START;
				}
				break;

			case PHASE.PHASE_BUILD_NEW_FACILITY_DESTROY_WAIT:
				// UpdateAnimation returns true when the destroy animation has finished; only then
				// is the old facility released and the reference cleared.
				if (!workFacility.UpdateAnimation())
				{
					break;
				}

				questMap.TerminateFacility(newFacilityID);
                workFacility = null;
                phase = PHASE.PHASE_BUILD_NEW_FACILITY_LOAD_START;
				break;

			case PHASE.PHASE_BUILD_NEW_FACILITY_LOAD_START:
				// A true result means assets must load first, and LoadFacility is polled until it
				// returns false.
				if (questMap.InitializeFacility(newFacilityID, newFacilityState))
				{
					phase = PHASE.PHASE_BUILD_NEW_FACILITY_LOAD_WAIT;
				}
				else
				{
					phase = PHASE.PHASE_BUILD_NEW_FACILITY_BUILD_START;
				}
				break;

			case PHASE.PHASE_BUILD_NEW_FACILITY_LOAD_WAIT:
				if (!questMap.LoadFacility())
				{
					phase = PHASE.PHASE_BUILD_NEW_FACILITY_BUILD_START;
				}
				break;

			case PHASE.PHASE_BUILD_NEW_FACILITY_BUILD_START:
				workFacility = questMap.BuildFacility(newFacilityID, newFacilityState, newLocation);
				if (workFacility == null)
				{
					Global.Assert(false);
					phase = PHASE.PHASE_BUILD_NEW_FACILITY_FINISH;
				}
				else
				{
					// The built facility is added to listNPC so that LateUpdate animates it and
					// its balloon can be tapped.
					listNPC.Add(workFacility);

					// 効果音
					CSoundManager.Instance.PlaySE(SE_ID.KAITAKU01);
					CSingleton<CEffectManager>.Instance.CreateEffect(EFFECT_ID.CHIP_GET_B_00, GetPanelPosition(newLocation), Quaternion.identity);

					phase = PHASE.PHASE_BUILD_NEW_FACILITY_BUILD_WAIT;
				}
				break;

			case PHASE.PHASE_BUILD_NEW_FACILITY_BUILD_WAIT:
				// After the build animation, the atelier count is refreshed and the first pending
				// request for this facility is attached to it.
				if (!workFacility.UpdateAnimation())
				{
					break;
				}

				questMap.GetFacility(CFixedFacilityData.FACILITY_ATELIER).SetNumber(CGameData.GetAchievableChallengeNum());

				for (uint nCustomerAvailableIndex = 0; nCustomerAvailableIndex < 10 ; ++nCustomerAvailableIndex)
				{
					CCustomerAvailableData customerAvailableData = CValiableDataMgr.CUSTOMER_AVAILABLE.LIST[(int)nCustomerAvailableIndex];
					if (CGameData.IsEmptyCustomerAvailableData(customerAvailableData))
					{
						continue;
					}

					if (!CGameData.IsRequestingCustomerAvailableData(customerAvailableData))
					{
						continue;
					}

					CFixedCustomerData fixedCustomerData = CGameData.GetFixedCustomerData(customerAvailableData.GetCustomerID());
					if (fixedCustomerData == null)
					{
						Global.Assert(false);
						continue;
					}

					if (fixedCustomerData.category == CFixedCustomerData.CATEGORY.FACILITY)
					{
						int facilityID = fixedCustomerData.facilityID;
						if (!CGameData.IsFacilityIDValid(facilityID))
						{
							Global.Assert(false);
							continue;
						}
						else if (facilityID == newFacilityID)
						{
							workFacility.SetRequest(customerAvailableData);
							break;
						}
					}
				}
				workCounter = 0;
				phase = PHASE.PHASE_BUILD_NEW_FACILITY_DISPLAY_WAIT;
				break;

			case PHASE.PHASE_BUILD_NEW_FACILITY_DISPLAY_WAIT:
				// Holds for CSystem.GetFrame(60) frames before the build is considered finished.
				if (workCounter < CSystem.GetFrame(60))
				{
					++workCounter;
				}
				else
				{
					phase = PHASE.PHASE_BUILD_NEW_FACILITY_FINISH;
				}
				break;

			case PHASE.PHASE_BUILD_NEW_FACILITY_FINISH:
				// A build that came from the challenge list flags the list for reopening and loads
				// the event scene with the challenge clear trigger. Otherwise the appearance queue
				// goes on.
				if (MMTownScene.IsStateTownChallengeWait())
				{
					CMMTownScene.suspendChallengeList = true;
					CEventScene.Trigger = EVENT.TRIGGER_TYPE.CHALLEMGE_CLEAR;
					CSceneManager.Instance.LoadScene(CSceneManager.SCENE.EVENT,
						delegate()
						{
							CSingleton<CMainMenuManager>.Instance.CleanupLoadScene();
						}, null, false);

					phase = PHASE.PHASE_MAIN_LOOP_WAIT;
				}
				else
				{
					phase = PHASE.PHASE_APPEAR;
				}
				break;

			case PHASE.PHASE_COMMON_CONFIRM_WAIT:
				// Leaves the confirm wait when UpdateConfirmDialog reports true.
				if (UpdateConfirmDialog())
				{
					phase = PHASE.PHASE_MAIN_LOOP_WAIT;
				}

				break;

			default:
				break;
		}

		// Clears the tap position every frame, which limits a tap to the Update right after its
		// release.
		lastTouchPos = Vector2.zero;
		++timeCounter;


		// カメラの有効調整
		if( inertiaScroll != null)
		{
			// The inertia camera is active only in the default size, matching the drag rule in
			// TouchMoved.
			inertiaScroll.CameraSwitch( GetCameraSize() != WIDE_CAMERA_SIZE);
		}
	}

	void LateUpdate()
	{
		// Nothing is drawn until the phase is past PHASE_INITIALIZE_EVENT, since questMap and
		// listNPC do not exist during the server phases.
		if (phase <= PHASE.PHASE_INITIALIZE_EVENT)
		{
			return;
		}

		// Scales NPCs against the default size; the wide view gives 5.5 / 15 ≈ 0.367.
		float fMobSizeScale = 1.0f;
		if (GetCameraSize() > 0)
		{
			fMobSizeScale = DEFAULT_CAMERA_SIZE / GetCameraSize();
		}

		// 施設を更新する
		questMap.UpdateFacility(fMobSizeScale);

		foreach (CTownCreature townCreature in listNPC)
		{
			if (townCreature == null)
			{
				Global.Assert(false);
				continue;
			}

			// Each NPC or facility in the list is updated with the current scale and no drop
			// shadow.
			townCreature.Update(fMobSizeScale, /*bDropShadow =*/ false);

			// チュートリアル用矢印
			if (isInTutorial && (townCreature.GetCharacterID() == (uint)CFixedCharacterData.CHARACTER_ID.PRIEST) && tutorialArrowRoot != null)
			{
				// During the tutorial the arrow tracks a point 4 units above and 0.45 units ahead
				// of the PRIEST NPC in screen space, with z cleared and the NPC scale applied.
				Vector3 tempPosition = ConvertWorldToScreenPosition(townCreature.GetPosition() + new Vector3(0.0f, 4.0f, 0.45f));
				tempPosition.z = 0.0f;
				tutorialArrowRoot.transform.localPosition = tempPosition;
				tutorialArrowRoot.transform.SetLocalScale(fMobSizeScale);
			}
		}
	}

	void OnDestroy()
	{
		// The loaders are released first. questMap is null if the scene was left before
		// PHASE_INITIALIZE.
		CWeaponModelLoader.Terminate();
		CCharacterModelLoader.Terminate();
		if (questMap != null)
		{
			questMap.Terminate();
		}
	}

	////////////////

	private void EnableBalloonTouch()
	{
		// Called from the menu scene through the Action registered in Initialize; it returns to
		// the main wait so that taps are handled again.
		phase = PHASE.PHASE_MAIN_LOOP_WAIT;
	}

	private void DisableBalloonTouch()
	{
		// Called from the menu scene; it parks the scene in the confirm wait so the main loop
		// ignores taps.
		phase = PHASE.PHASE_COMMON_CONFIRM_WAIT;
	}

	//! チャレンジクリア時にリクエスト施設等のクリア処理を行う
	private void UpdateRequestCleared( CTownCreature creatureClient)
	{
		// Clears the finished request, refreshes the atelier count, every listed NPC that still
		// has a request and the map's facility requests, and then ends any tutorial.
		Global.Assert( creatureClient != null);

		// アクセスポイントの状態も反映
		creatureClient.ClearRequest();
		questMap.GetFacility(CFixedFacilityData.FACILITY_ATELIER).SetNumber(CGameData.GetAchievableChallengeNum());
		
		for (int nIndex = 0 ; nIndex < listNPC.Count ; ++nIndex)
		{
			if( listNPC[nIndex].GetRequest() != null)
			{
				listNPC[nIndex].UpdateRequest();
			}
		}
		
		questMap.UpdateFacilityRequest();

		// Clearing any request ends the tutorial, hides the arrow and enables the main command
		// again.
		isInTutorial = false;
		if (tutorialArrowRoot != null)
		{
			tutorialArrowRoot.SetActive(false);
		}
		CSingleton<CMainMenuManager>.Instance.SetExtraDisableMainCommand(false);
	}
	/// <summary>
	/// True from PHASE_INITIALIZE_EVENT while the tutorial value is below the limit, until a
	/// request is cleared.
	/// </summary>
	public bool IsInTutorial()
	{
		return isInTutorial;
	}
	
	protected bool CB_UPDATE_EDIT_S(E_PROTO _proto, object _param)
	{
		Debug.Log( "UPDATE_EDIT:Success");

		// The server accepted the customer update, so local setup starts on the next frame.
		phase = CTown.PHASE.PHASE_INITIALIZE;
		return true;
	}

	protected bool CB_UPDATE_EDIT_F(E_PROTO _proto, object _param)
	{
		Debug.Log("UPDATE_EDIT:Failure");
		CFade.Instance.StartFade( Color.black, /*bFadeIn =*/ true, /*fFadeTime =*/ 0.3f);

		// A null parameter is treated as a loading error that can be retried; a server response
		// shows its result error and returns to the title.
		bool isCritical = false;
		string message = string.Empty;
		if (_param == null)
		{
			message = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR);
			isCritical = false;
		}
		else
		{
			S_RECV_UPDATE_EDIT_DATA responseData = _param as S_RECV_UPDATE_EDIT_DATA;
			message = WebUtil.GetErrorString( (int)_proto, responseData.PROTO_RESULT);
			isCritical = true;
		}
		// The dialog close callback either resends the update or returns to the title; until then,
		// the phase below keeps the scene waiting.
		serverDialogOK.OpenDialog(message, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate(int userID)
		{
			serverDialogOK.CloseDialog(delegate()
			{
				if (isCritical)
				{
					CSingleton<CMainMenuManager>.Instance.ReturnTitle();
				}
				else
				{
					phase = CTown.PHASE.PHASE_CUSTOMER_TRANSMISSION_START;
				}
			},true);
		});

		phase = PHASE.PHASE_CUSTOMER_TRANSMISSION_WAIT;
		
		return true;
	}
	protected bool CB_CHECK_EVENTREQUEST_S( E_PROTO _proto, object _param)
	{
		Debug.Log( "CHECK_EVENTREQUEST:Success");
		// Assumes a non-null response of this type; the ID, LINK and EP arrays are read as
		// parallel lists.
		S_RECV_CHECK_EVENTREQUEST_DATA responseData = _param as S_RECV_CHECK_EVENTREQUEST_DATA;

	
		// Clears the links and sets the last delivered event ID of all three slots to 255 before
		// the new list is applied.
		CGameData.eventRequestIDLinkList.Clear();

		for( int idx=0; idx<3; ++idx )
		{
			CGameData.GetPlayerData().SetLastDeliverEventID( (byte)255, idx );
		}

		// Each returned ID is recorded with its link, and the link value is used as the slot index
		// for the last delivered event ID.
		for( int idx=0; idx<responseData.EVENT_REQUEST_ID_ID.Length; ++idx )
		{
			CGameData.eventRequestIDLinkList.Add(new CGameData.CEventRequestIDLink( responseData.EVENT_REQUEST_ID_ID[idx], responseData.EVENT_REQUEST_ID_LINK[idx] ));
			CGameData.GetPlayerData().SetLastDeliverEventID( (byte)responseData.EVENT_REQUEST_ID_ID[idx], responseData.EVENT_REQUEST_ID_LINK[idx] );

		}

		// For each EP entry equal to 1, every character's event points in that slot are reset to
		// 0.
		if (responseData.EVENT_REQUEST_ID_EP != null)
		{
			for (int idx = 0; idx < responseData.EVENT_REQUEST_ID_EP.Length; ++idx)
			{
				if (responseData.EVENT_REQUEST_ID_EP[idx] == 1)
				{
					for (int nCharacterDataIndex=0; nCharacterDataIndex < CGameData.GetCharacterDataNum(); ++nCharacterDataIndex)
					{
						CGameData.GetCharacterData(nCharacterDataIndex).SetEventPoint(0, idx );
					}
				}
			}
		}
		
		// The customer update begins only after the event data is applied.
		phase = PHASE.PHASE_UPDATE_CUSTOMER;
		
		return true;
	}

	protected bool CB_CHECK_EVENTREQUEST_F( E_PROTO _proto, object _param)
	{
		Debug.Log("CHECK_EVENTREQUEST:Failure");
		CFade.Instance.StartFade( Color.black, /*bFadeIn =*/ true, /*fFadeTime =*/ 0.3f);

		// The same retry rule as the update failure: a null parameter restarts the event check
		// after the dialog closes, and a server error returns to the title.
		bool isCritical = false;
		string message = string.Empty;
		if (_param == null)
		{
			message = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR);
			isCritical = false;
		}
		else
		{
			S_RECV_CHECK_EVENTREQUEST_DATA responseData = _param as S_RECV_CHECK_EVENTREQUEST_DATA;
			message = WebUtil.GetErrorString( (int)_proto, responseData.PROTO_RESULT);
			isCritical = true;
		}

		serverDialogOK.OpenDialog(message, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, delegate(int userID)
		{
		serverDialogOK.CloseDialog(delegate()
		{
				if (isCritical)
				{
					CSingleton<CMainMenuManager>.Instance.ReturnTitle();
				}
				else
				{
					phase = CTown.PHASE.PHASE_CHK_EVENTQUEST_TRANSMISSION_START;
				}
			},true);
			});
		
		// Keeps the scene waiting until the dialog's close callback decides the next step.
		phase = PHASE.PHASE_CHK_EVENTQUEST_TRANSMISSION_WAIT;
		return true;
	}
	
}
