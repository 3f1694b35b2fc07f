/*
 * Runs one scrollable world-map screen on an NGUI panel. It draws the map from up to three texture
 * tiles, places episode buttons, region name plates and route markers from fixed game data,
 * centers the map on a chosen area and shows or hides per-side scroll indicators. Init, run from
 * Awake or lazily, resolves the child objects. Setup stores the world and starts
 * CUIWorldStlLoader, and SetupAfterLoad then sizes the tiles, measures the scroll range and spawns
 * the markers. The edge fields leftX, rightX, topY and bottomY are shared by the clamping code,
 * the inertia scroll domain and the indicator checks. Release destroys everything spawned and ends
 * the loader.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIMapController : MonoBehaviour
{
	/// <summary>
	/// Holds every spawned episode button, greyed ones included; Release destroys them through this
	/// list, while dictCtrlEpiBtns holds only the buttons of unlocked areas, keyed by area ID.
	/// </summary>
	private List<CUIEpisodeButtonController> ctrlEpiBtns = new List<CUIEpisodeButtonController>();
	private List<GameObject> goRegions = new List<GameObject>();
	private List<GameObject> goRoutes = new List<GameObject>();

	public const int NUM_MAP						= 3;
	/// <summary>
	/// The map must sit more than one unit inside a scroll limit before that side's indicator turns
	/// on, so a map resting exactly on the clamped edge counts as not scrollable.
	/// </summary>
	private const float SCROLLABLE_EPSILON			= 1.0f;
	/// <summary>
	/// Scale of goMap in the near view; GetMapScale returns MAP_SCALE_FAR instead when isMapFar is
	/// set.
	/// </summary>
	private const float MAP_SCALE					= 1.5f;
	private const float MAP_SCALE_FAR				= 1.0f;
	/// <summary>
	/// Reset to 0 and then set by SetupArea to the area the map was centered on.
	/// </summary>
	private static int	_initAreaID					= 0;
	
	/// <summary>
	/// Indexes into scrollableGameObject; NUM is the count, so the array given to
	/// SetScrollableGameObjects needs at least four entries or OnDrag indexes past its end.
	/// </summary>
	public enum	SCROLLABLE
	{
		TOP,
		BOTTOM,
		LEFT,
		RIGHT,
		NUM,
	}
	
	/// <summary>
	/// When nonzero and extended quest mode is on, SetupArea and MoveMapCenterAreaLast center on
	/// this quest's area before trying any other choice.
	/// </summary>
	private static int _extendedQuestID = 0;
	public static int extendedQuestID {
		set	{
			_extendedQuestID = value;
		}
		get {
			return _extendedQuestID;
		}
	}

	public static int initAreaID {
		set	{
			_initAreaID = value;
		}
		get {
			return _initAreaID;
		}
	}

	private UIPanel						panelMapPanel;
	private CMapInertiaScroll			inertiaScroll;
	private GameObject					goMap;
	private UITexture					texMap;
	private GameObject					goMap01;
	private UITexture					texMap01;
	private GameObject					goMap02;
	private UITexture					texMap02;
	/// <summary>
	/// Stays null until SetScrollableGameObjects is called; OnDrag checks for that.
	/// </summary>
	private GameObject[]				scrollableGameObject;
	private GameObject					goMapMask;

	private GameObject					goSprEpisodeName;
	private UILabel						lblLblEpisodeName;

	public Dictionary<int, CUIEpisodeButtonController>	dictCtrlEpiBtns = new Dictionary<int, CUIEpisodeButtonController>();
	
	/// <summary>
	/// Lets Awake, Setup and GetGoMap all call Init while only the first call does the work.
	/// </summary>
	private bool						isInited			= false;
	private int							worldID				= 0;
	private bool						isMapFar			= false;
	/// <summary>
	/// Set by SetupMapTexture to the center of the first tile in NGUI coordinates, e.g. (1024,
	/// -1024) for a 2048x2048 tile; AdjustMapPosition subtracts it, so it must be set before any
	/// marker is placed.
	/// </summary>
	private Vector2						mapCenter			= Vector2.zero;
	/// <summary>
	/// Allowed range of goMap's local position, filled by SetupCoordEdge: x runs from rightX up to
	/// leftX and y from topY up to bottomY.
	/// </summary>
	private float						topY				= 0.0f;
	private float						bottomY				= 0.0f;
	private float						leftX				= 0.0f;
	private float						rightX				= 0.0f;
	/// <summary>
	/// IDs of locked areas whose episodeID names an unlocked area that got a button; SetupArea
	/// gives each one a greyed button at the end.
	/// </summary>
	private List<int>					diableEpiList 		= new List<int>();
	
	#region MonoBehavior functions

	void Awake()
	{
		Init();
	}

	void Start()
	{
		
	}

	void	Update()
	{
		
	}

	#endregion

	#region Event Method

	/// <summary>
	/// Callback for the inertia scroll and for CUIMapOnDrag, and also called with Vector2.one to
	/// refresh both axes at once. Only an axis with a nonzero delta is re-evaluated, and a pair is
	/// updated only when both of its indicator objects exist.
	/// </summary>
	private void	OnDrag(Vector2 delta)
	{
		//-----------------------------------//
		// ボタンの表示
		//-----------------------------------//

		if (scrollableGameObject != null) {
			if (delta.x != 0) {
				if (scrollableGameObject[(int)SCROLLABLE.LEFT] != null && scrollableGameObject[(int)SCROLLABLE.RIGHT] != null) {
					scrollableGameObject[(int)SCROLLABLE.LEFT].SetActive(IsScrollableLeft());
					scrollableGameObject[(int)SCROLLABLE.RIGHT].SetActive(IsScrollableRight());
				}
			}
			if (delta.y != 0) {
				if (scrollableGameObject[(int)SCROLLABLE.TOP] != null && scrollableGameObject[(int)SCROLLABLE.BOTTOM] != null) {
					scrollableGameObject[(int)SCROLLABLE.TOP].SetActive(IsScrollableTop());
					scrollableGameObject[(int)SCROLLABLE.BOTTOM].SetActive(IsScrollableBottom());
				}
			}
		}
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Finds the children Map, Map01, Map02, SprEpisodeName, LblEpisodeName and MapMask by name and
	/// dereferences each result, so the prefab must contain all of them. The lists are cleared only
	/// on the first call, because later calls return at once.
	/// </summary>
	public void	Init()
	{
		if (isInited == true) {
			return;
		}
		panelMapPanel		= this.GetComponent<UIPanel>();
		// The inertia scroll is bound to this panel's object and reports movement through OnDrag,
		// the same method the map's own drag handler calls below.
		inertiaScroll		= new CMapInertiaScroll(panelMapPanel.gameObject, OnDrag).Instance;
		goMap				= transform.FindChild("Map").gameObject;
		texMap				= goMap.GetComponent<UITexture>();
		goMap01				= goMap.transform.FindChild("Map01").gameObject;
		texMap01			= goMap01.GetComponent<UITexture>();
		goMap02				= goMap.transform.FindChild("Map02").gameObject;
		texMap02			= goMap02.GetComponent<UITexture>();
		goSprEpisodeName	= goMap.transform.FindChild("SprEpisodeName").gameObject;
		lblLblEpisodeName	= goSprEpisodeName.transform.FindChild("LblEpisodeName").GetComponent<UILabel>();
		goMap.GetComponent<CUIMapOnDrag>().onDrag = OnDrag;
		goMapMask			= transform.FindChild("MapMask").gameObject;
		ctrlEpiBtns.Clear();
		goRegions.Clear();
		goRoutes.Clear();
		dictCtrlEpiBtns.Clear();
		isInited			= true;
	}
	
	/// <summary>
	/// Calls Init in case Awake has not run yet. SetupAfterLoad reads the textures from
	/// CUIWorldStlLoader, so it is called after this.
	/// </summary>
	public void	Setup(int worldID)
	{
		Global.Assert(CGameData.IsWorldIDValid(worldID));
		this.worldID = worldID;
		Init();
		// ステージレコード情報取得
		CUIWorldStlLoader.Initialize(worldID);
	}
	
	public void	SetupAfterLoad()
	{
		// Order matters: the tile sizes and position must be set before SetupCoordEdge measures
		// the widget bounds, and mapCenter must be set before SetupArea converts data positions.
		SetupMapTexture();
		SetupCoordEdge();
		SetupArea();
	}
	
	/// <summary>
	/// Destroys only the objects SetupArea spawned; the tile textures, scale and map position stay
	/// as they are.
	/// </summary>
	public void	Release()
	{
		// エピソードボタン
		ctrlEpiBtns.ForEach(c => {
			CSingleton<CInstanceManager>.Instance.Destroy(c.gameObject);
		});
		ctrlEpiBtns.Clear();
		// エリア名プレート
		goRegions.ForEach(go => {
			CSingleton<CInstanceManager>.Instance.Destroy(go);
		});
		goRegions.Clear();
		// ゲートウェイ
		goRoutes.ForEach(go => {
			CSingleton<CInstanceManager>.Instance.Destroy(go);
		});
		goRoutes.Clear();
		
		dictCtrlEpiBtns.Clear();

		// ステージレコード情報消去
		CUIWorldStlLoader.Terminate();

	}

	/// <summary>
	/// Rebuilds nothing visible by itself: the map content returns only after SetupAfterLoad is
	/// called again.
	/// </summary>
	public void	Reflesh()
	{
		Release();
		Setup(worldID);
	}

	public void	SetScrollableGameObjects(GameObject[] gameObjects)
	{
		this.scrollableGameObject = gameObjects;
		// Vector2.one is nonzero on both axes, so all four indicators are set right away.
		OnDrag(Vector2.one);
	}

	/// <summary>
	/// 当たり判定を有効にするか
	/// </summary>
	/// <param name="value"></param>
	public void EnableCollider(bool value)
	{
	    // Buttons get touch back only when their state is NORMAL, so greyed buttons stay
	    // untouchable even when value is true.
	    goMap.collider.enabled = value;
		ctrlEpiBtns.ForEach(c => {
			c.EnableTouch(value && c.GetBtnState() == CUIEpisodeButtonController.BTN_STATE.NORMAL);
		});
		goMap.GetComponent<UIDragObject>().enabled = value;
	}

	/// <summary>
	/// 再描画を有効にするか
	/// </summary>
	/// <param name="value"></param>
	public void EnableStatic(bool value)
	{
		panelMapPanel.widgetsAreStatic = value;
	}

	public void EnableMapMask(bool value)
	{
		goMapMask.SetActive(value);
	}

	public Vector3 GetMapLocalPosition()
	{
		return goMap.transform.localPosition;
	}

	public void SetMapLocalPosition(Vector3 pos)
	{
		goMap.transform.localPosition = pos;
	}

	/// <summary>
	/// Turns an area's data position into the goMap local position that brings the area to the
	/// panel center. Example: with mapCenter (1024, -1024), data (1224, 1224) adjusts to (200,
	/// -200), the hero offset gives (230, -230), scale 1.5 gives (345, -345), and negating gives
	/// (-345, 345) before the clamp.
	/// </summary>
	public Vector3	GetMapPosition(SVectorI2 areaPosOrg, int characterID)
	{
		// エリア位置から降りてくるのはXY逆になっている
		Vector2 areaPos = AdjustMapPosition(areaPosOrg);

		// 主人公と主人公以外でのアイコンサイズに対応(決め打ち。フォトショップの素材の中心どうしを合わせる)
		if (characterID == 0) {
			// Offsets for characterID 0 differ from those for every other ID.
			areaPos.x += 30;
			areaPos.y -= 30;
		}
		else {
			areaPos.x += 70;
			areaPos.y -= 67;
		}

		areaPos *= GetMapScale();
		// Negation moves the map the opposite way to the area; the clamp keeps the map inside the
		// range found by SetupCoordEdge so no empty space shows past its edges.
		areaPos.x = Mathf.Clamp(-areaPos.x, rightX, leftX);
		areaPos.y = Mathf.Clamp(-areaPos.y, topY, bottomY);
		return areaPos;
	}

	public void	MoveMapCenterArea(SVectorI2 areaPosOrg, int characterID)
	{
		// The characterID argument is not passed on; 0 is always sent, so the hero offsets apply.
		goMap.transform.localPosition = GetMapPosition(areaPosOrg, 0);
	}
	
	/// <summary>
	/// Returns the area ID it centered on. Apart from the extended-quest case, it picks the
	/// highest-numbered unlocked main-story area in this world's valid regions; lastStage starts at
	/// 1, so area 1 is used when none is found.
	/// </summary>
	public int	MoveMapCenterAreaLast()
	{
		// ステージ2クリアかつ、伝説クエスト経由
		if (CGameData.IsExtendedQuestMode() == true && extendedQuestID != 0) {
			CFixedQuestData fixQuestDataEx = CGameData.GetFixedQuestData(extendedQuestID);
			if (fixQuestDataEx != null && CGameData.IsAreaIDValid(fixQuestDataEx.areaID) == true) {
				CFixedAreaData	fixAreaDataEx = CGameData.GetFixedAreaData(fixQuestDataEx.areaID);
				MoveMapCenterArea(fixAreaDataEx.displayPosition, 0);
				return fixQuestDataEx.areaID;
			}
		}

		//最終ステージへ移動
		// 最終ステージの取得
		int lastStage = 1;

		int fixRegionNum = CGameData.GetFixedRegionDataNum();
		for(int cnt = 0; cnt < fixRegionNum; cnt++)
		{
			if(CGameData.IsRegionIDValid(cnt) == false)
				continue;

			CFixedRegionData fixRegionData = CGameData.GetFixedRegionData(cnt);
			if(fixRegionData.worldID != worldID)
				continue;
			
			int fixAreaNum = CGameData.GetFixedAreaDataNum();
			// Area IDs start at 1 here and in SetupArea, so ID 0 is never treated as an area.
			for(int cntArea = 1; cntArea < fixAreaNum; cntArea++)
			{
				CFixedAreaData fixAreaData = CGameData.GetFixedAreaData(cntArea);
				if(fixAreaData.regionID != cnt)
					continue;

				DefsFixEnum.E_FIX_DEFS_AREA_STATE areaState = CGameData.GetAreaData(cntArea).GetState();
				if(areaState == DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED)
					continue;

				if(fixAreaData.isMainStory == true)
				{
					if(lastStage < cntArea)
						lastStage = cntArea;
				}
			}
		}

		CFixedAreaData fixAreaData2 = CGameData.GetFixedAreaData(lastStage);

		MoveMapCenterArea(fixAreaData2.displayPosition, 0);

		return lastStage;
	}
	

	public GameObject	GetGoMap()
	{
		// Init first so goMap is resolved even when this is called before Awake.
		Init();
		return goMap;
	}

	/// <summary>
	/// Toggles between the two scales and keeps the current local offset, clamped to the new range.
	/// The position is zeroed before rescaling because SetupCoordEdge measures bounds relative to
	/// this transform, which includes goMap's offset.
	/// </summary>
	public void ChangeMapScale()
	{
		isMapFar = !isMapFar;

		Vector3 pos = goMap.transform.localPosition;
		
		goMap.transform.localPosition = Vector3.zero;
		goMap.transform.localScale = Vector3.one * GetMapScale();

		SetupCoordEdge();

		if (pos.x > leftX) {
			pos.x = leftX;
		}
		if (pos.x < rightX) {
			pos.x = rightX;
		}
		if (pos.y < topY) {
			pos.y = topY;
		}
		if (pos.y > bottomY) {
			pos.y = bottomY;
		}

		goMap.transform.localPosition = pos;

		// Refreshes all four indicators for the new range.
		OnDrag(Vector2.one);
	}

	/// <summary>
	/// Places the name plate just above and right of the area, then shifts it sideways so that a
	/// span of 250 on each side of its x stays within the map. Example: with mapCenter.x 1024, data
	/// x 100 adjusts to -924 and becomes -894; -894 - 250 = -1144 lies past mapMin.x -1024, so x
	/// moves right by 120 to -774.
	/// </summary>
	public void	ShowEpisodeName(int areaID)
	{
		CFixedAreaData fixAreaData						= CGameData.GetFixedAreaData(areaID);
		Vector2 areaPos 								= AdjustMapPosition(fixAreaData.displayPosition);

		// 主人公と主人公以外でのアイコンサイズに対応(決め打ち。フォトショップの素材の中心どうしを合わせる)
		areaPos.x += 30;
		areaPos.y += 62;
		
		CFixedWorldData worldData = CGameData.GetFixedWorldData(worldID);
		Vector2 mapMin = AdjustMapPosition(new SVectorI2(0, 0));
		// The right edge uses the world's full mapWidth, which covers the extra tiles, while
		// mapCenter comes from the first tile only.
		Vector2 mapMax = AdjustMapPosition(worldData.mapWidth);

		if (areaPos.x - 250.0f < mapMin.x) {
			areaPos.x += mapMin.x - (areaPos.x - 250.0f);
		}
		if (areaPos.x + 250.0f > mapMax.x) {
			areaPos.x += mapMax.x - (areaPos.x + 250.0f);
		}
		
		goSprEpisodeName.SetActive(true);
		goSprEpisodeName.transform.SetLocalPosXY(areaPos.x, areaPos.y);
		lblLblEpisodeName.text = fixAreaData.name;
	}

	public void	HideEpisodeName()
	{
		goSprEpisodeName.SetActive(false);
	}

	#endregion

	#region Private Methods

	private float	GetMapScale()
	{
		return isMapFar ? MAP_SCALE_FAR : MAP_SCALE;
	}

	private bool	IsScrollableTop()
	{
		// Example: with topY -300, a y of -298.5 is past -299, so the top indicator shows; at
		// -299.5 it does not.
		return (goMap.transform.localPosition.y > topY + SCROLLABLE_EPSILON);
	}

	private bool	IsScrollableBottom()
	{
		return (goMap.transform.localPosition.y < bottomY - SCROLLABLE_EPSILON);
	}

	private bool	IsScrollableLeft()
	{
		return (goMap.transform.localPosition.x < leftX - SCROLLABLE_EPSILON);
	}

	private bool	IsScrollableRight()
	{
		return (goMap.transform.localPosition.x > rightX + SCROLLABLE_EPSILON);
	}

	/// <summary>
	/// マップテクスチャの設定（3分割してもよい様に用意している）
	/// </summary>
	private void SetupMapTexture()
	{
		CFixedWorldData pFixedWorldData = CGameData.GetFixedWorldData(worldID);
		if (pFixedWorldData == null)
		{
			Global.Assert(false);
			return;
		}
		
		if (pFixedWorldData.mapWidth.x > 4096 || pFixedWorldData.mapWidth.y > 2048)
		{
			Global.Assert(false);
			return;
		}
		
		

		Vector2[] mapSize	= new Vector2[]{ Vector2.zero, Vector2.zero, Vector2.zero};

		bool isOn02			= false;
		if (pFixedWorldData.mapWidth.x <= 2048) {
			mapSize[0]		= new Vector2(pFixedWorldData.mapWidth.x, pFixedWorldData.mapWidth.y);
		}
		else {
			isOn02			= true;
			mapSize[0]		= new Vector2(2048		, pFixedWorldData.mapWidth.y);
			mapSize[1]		= new Vector2(pFixedWorldData.mapWidth.x - 2048, 1024);
			mapSize[2]		= new Vector2(pFixedWorldData.mapWidth.x - 2048, pFixedWorldData.mapWidth.y - 1024);
		}

		goMap.transform.localPosition	= Vector3.zero;
		goMap.transform.localScale		= Vector3.one * GetMapScale();
		texMap.width					= (int)mapSize[0].x;
		texMap.height					= (int)mapSize[0].y;

		// Textures 1 and 2 are assigned even when their tiles are hidden.
		texMap.mainTexture				= CUIWorldStlLoader.GetBGTexture(0);
		
		goMap01.SetActive(isOn02);
		if (isOn02 == true) {
			goMap01.transform.localPosition	= new Vector3(mapSize[0].x / 2, mapSize[0].y / 2, 0);	
		}
		texMap01.width					= (int)mapSize[1].x;
		texMap01.height					= (int)mapSize[1].y;
		texMap01.mainTexture			= CUIWorldStlLoader.GetBGTexture(1);

		goMap02.SetActive(isOn02);
		if (isOn02 == true) {
			goMap02.transform.localPosition	= new Vector3(mapSize[0].x / 2, -mapSize[0].y / 2, 0);	
		}
		texMap02.width					= (int)mapSize[2].x;
		texMap02.height					= (int)mapSize[2].y;
		texMap02.mainTexture			= CUIWorldStlLoader.GetBGTexture(2);

		BoxCollider box					= goMap.collider as BoxCollider;
		// Covers the first tile plus the right strip: for 2048 + 1024 wide, a center of 512 spans
		// from -1024 to 2048.
		box.size						= new Vector3(mapSize[0].x + mapSize[1].x, mapSize[0].y, 0);
		box.center						= new Vector3(mapSize[1].x / 2, 0, 0);

		
		// クリップレンジの幅をmagnificationの余白のぶんだけ増やす
		float magnification				= Global.MagnificationToStandardClamp();
		Vector4	clipRange				= panelMapPanel.clipRange;
		// Only the clip width changes; the clip center and height stay as they are.
		clipRange.z						= Global.ScreenSize.x * magnification + 2; // 端のゴミ対策で +2
		panelMapPanel.clipRange			= clipRange;
		
		// With this, AdjustMapPosition sends data (0, 0) to the first tile's top-left corner at
		// (-w/2, h/2).
		mapCenter						= new Vector2(mapSize[0].x / 2, -mapSize[0].y / 2);// NGUIの座標系が逆のため。ちょっと面倒くさい。
	}
	
	/// <summary>
	/// スクロール範囲設定
	/// </summary>
	private void SetupCoordEdge()
	{
		Vector2 clipRangeMargin			= new Vector2(panelMapPanel.clipRange.z / 2 - panelMapPanel.clipSoftness.x, panelMapPanel.clipRange.w / 2 - panelMapPanel.clipSoftness.y);
		
		// 全体境界値(落下防止のため)
		Bounds totalBounds				= NGUIMath.CalculateRelativeWidgetBounds(transform, false);

		topY							= -totalBounds.max.y + (panelMapPanel.clipRange.y + clipRangeMargin.y);
		bottomY							= -totalBounds.min.y + (panelMapPanel.clipRange.y - clipRangeMargin.y);
		leftX							= -totalBounds.min.x + (panelMapPanel.clipRange.x - clipRangeMargin.x);
		rightX							= -totalBounds.max.x + (panelMapPanel.clipRange.x + clipRangeMargin.x);
		
		// スクロール領域の設定
		inertiaScroll.SetDomain(new Vector2(rightX, topY), new Vector2(leftX, bottomY));
	}

	/// <summary>
	/// エリアボタン配置
	/// </summary>
	private void SetupArea()
	{
		List<int>	regionIDs		= new List<int>();
		ctrlEpiBtns.Clear();
		dictCtrlEpiBtns.Clear();
		diableEpiList.Clear();
		// Highest unlocked main-story area ID; stays 0 if there is none.
		int 		mainStageID		= 0;

		GameObject prefabEpisodeButton	= CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Quest/EpisodeButton") as GameObject;
		GameObject prefabEpisodeRoute	= CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Quest/EpisodeRoute") as GameObject;
		GameObject prefabRegionName		= CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Quest/RegionName") as GameObject;

		// area

		int fixRegionNum = CGameData.GetFixedRegionDataNum();
		int fixAreaNum = CGameData.GetFixedAreaDataNum();
		int fixQuestNum = CGameData.GetFixedQuestDataNum();
		
		for(int cnt = 0; cnt < fixRegionNum; cnt++)
		{
			if(CGameData.IsRegionIDValid(cnt) == false)
				continue;
			
			CFixedRegionData fixRegionData = CGameData.GetFixedRegionData(cnt);
			if(fixRegionData.worldID != this.worldID)
				continue;

			#region 時分エリアか伝説エリアの表示する/しない判定を行い、表示する場合はエピソードボタンを作成

			bool hasArea = false;
			// エリアのループ
			
			for(int cntArea = 1; cntArea < fixAreaNum; cntArea++)
			{
				// 渡されたデータが現在のエリアのデータでないなら
				CFixedAreaData fixAreaData = CGameData.GetFixedAreaData(cntArea);
				if(fixAreaData.regionID != cnt)
					continue;
				
				DefsFixEnum.E_FIX_DEFS_AREA_STATE areaState = CGameData.GetAreaData(cntArea).GetState();
				if(areaState == DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED)
					continue;

				CUIEpisodeButtonController.STATE state = CUIEpisodeButtonController.STATE.NONE;

				bool isCleared				= false;
				bool isUncleard				= false;
				bool isCompleted			= false;
				bool isBossCleared			= true;
				bool isSubEpiClear			= true;
				// A hard area, one whose normal quests and their sub conditions are all cleared,
				// has its state read from the hard-mode clear ranks instead.
				bool isNormalEpisode		= isHardArea ( cntArea ) ? false : true;
				for(int cntQuest = 1; cntQuest < fixQuestNum; cntQuest++)
				{
					// 渡されたデータが現在のエリアのものでないなら
					CFixedQuestData fixQuestData = CGameData.GetFixedQuestData(cntQuest);
					CQuestData		questData	 = CGameData.GetQuestData(cntQuest);
					if(fixQuestData.areaID != cntArea)
						continue;
					
					#region エンシェントエリアを除外

					// Quests that are some other quest's nextQuestID are skipped, here and in
					// isHardArea.
					if (IsBossNextQuest ( cntQuest ))
						continue;

					#endregion

					//ノーマルモードクリア状態でのボス開放チェック
					if ( isNormalEpisode )
					{
						// An UNLOCKED quest ends the scan and makes the button NEW; an uncleared
						// quest only sets a flag, so a later UNLOCKED quest still wins.
						if(questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED)
						{
							isCleared = true;
							isBossCleared = false;
							break;
						}
						else if(questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNCLEARED 
							|| questData.GetClearRank() == 0)
						{
							isUncleard = true;
							isBossCleared = false;
						}
						//ニューフラグ情報
						else if (questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED)
						{
							// Each quest has three sub condition slots, and slots set to NONE are
							// not checked.
							for(int i = 0; i < 3; i++)
							{
								if(fixQuestData.arraySubCondition[i] == CFixedQuestData.SUB_CLEAR_CONDITION.NONE)
									continue;
				
								if(!questData.IsSubQuestCleared(i))
								{
									isSubEpiClear = false;
									break;
								}
							}
						}
					}

					// 表示用ノーマルエピソードを持っている
					else
					{
						// 表示対象エピソードだった場合は抜ける
						if(questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED)
						{
							isCleared = true;
							isBossCleared = false;
							isCompleted = true;
							break;
						}
						else if(questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_UNCLEARED)
						{
							isUncleard = true;
							isBossCleared = false;
							isCompleted = true;
						}
							
						else if(questData.GetClearRank() == DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED)
						{
							for(int i = 0; i < 3; i++)
							{
								if(fixQuestData.arraySubCondition[i] == CFixedQuestData.SUB_CLEAR_CONDITION.NONE)
									continue;
					
								if(!questData.IsSubQuestCleared(i, true))
								{
									isSubEpiClear = false;
									isCompleted = true;
									break;
								}
							}
						}
					}
				}
				
				// BOSS を倒していることによりサブエピソードを無効にしているかどうかの判定
				if ( isCompleted )
				{
					state = CUIEpisodeButtonController.STATE.SECRET;
				}
				else if(isCleared == true)
				{
					state = CUIEpisodeButtonController.STATE.NEW;
				}
				else if(isBossCleared == true)
				{
					state = isSubEpiClear ? CUIEpisodeButtonController.STATE.PERFECT : CUIEpisodeButtonController.STATE.CLEAR;
				}
				else if(isUncleard == true)
				{
					state = CUIEpisodeButtonController.STATE.NONE;
				}
				else
				{
					Global.Warn();
				}
				
				// エピソードボタン
				GameObject goEpisode = Instantiate(prefabEpisodeButton) as GameObject;
				CUIUtl.SetChild(goEpisode, GetGoMap());
				CUIEpisodeButtonController ctrlEpisodeBtn = goEpisode.GetComponent<CUIEpisodeButtonController>();
				ctrlEpisodeBtn.Setup(AdjustMapPosition(fixAreaData.displayPosition), cntArea, 0, state, CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_AREA, cntArea, goMap.transform);
				// Character episodes use their character's background; other areas use 0 for
				// normal and -1 for hard.
				if(fixAreaData.IsEpisodeCategoryCharacter() == true) {
					ctrlEpisodeBtn.SetNormalBtnSprBG(fixAreaData.characterID);
				}
				else {
					if ( isNormalEpisode )
					{
						ctrlEpisodeBtn.SetNormalBtnSprBG(0);
					}
					else
					{
						ctrlEpisodeBtn.SetNormalBtnSprBG(-1);
					}
				}
				ctrlEpiBtns.Add(ctrlEpisodeBtn);

				// Each area matches one region and so is visited once, which keeps this Add from
				// meeting a duplicate key.
				dictCtrlEpiBtns.Add ( cntArea, ctrlEpisodeBtn );

				//すでに表示できないエピソード等の情報取得
				for ( int i = 1 ; i < CGameData.GetFixedAreaDataNum () ; i++ )
				{
					CFixedAreaData fixAreaDataDis = CGameData.GetFixedAreaData ( i );
					if(CGameData.GetAreaData(i).GetState() != DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED)
						continue;
					
					if ( fixAreaDataDis.episodeID == cntArea )
					{
						// The list stores i, the locked area's own ID, and the Exists test compares
						// against that ID, so a locked area is listed once even when several
						// unlocked areas lead to it. The list is cleared at the top of this method.
						if ( !diableEpiList.Exists ( id => id == i ) )
						{
							diableEpiList.Add ( i );
						}
					}
				}
				
				// エリアのボタンが１つでもあったら
				hasArea = true;
				
				// Only unlocked areas reach this point, so mainStageID is the highest unlocked
				// main-story area seen so far.
				if(fixAreaData.isMainStory == true)
				{
					if(mainStageID < cntArea)
						mainStageID = cntArea;
				}
			}
			#endregion
			
			if(hasArea == true)
			{
				int iconIndex = cnt - 1; // ダウンロードするテクスチャに合わせて、-1する
				
				regionIDs.Add(cnt);

				// region
				GameObject goRegion = Instantiate(prefabRegionName) as GameObject;
				CUIUtl.SetChild(goRegion, GetGoMap());
				goRegion.transform.localPosition = AdjustMapPosition(fixRegionData.nameDisplayPosition);
				UISprite bgSprite = goRegion.GetComponent<UISprite>();
				bgSprite.width = fixRegionData.nameDisplayWidth;
				UITexture spTexture = goRegion.transform.FindChild("StlRegionName").GetComponent<UITexture>();
				spTexture.mainTexture = CUIWorldStlLoader.GetNameTexture(iconIndex);

				goRegions.Add(goRegion);
			}
		}
		// 情報が取れているクエストを見て最終ステージを決める

		// 遷移先エリアの初期位置情報初期化
		initAreaID = 0;

		// ステージ2クリアかつ、伝説クエスト経由
		if (CGameData.IsExtendedQuestMode() == true && extendedQuestID != 0) {
			CFixedQuestData fixQuestDataEx = CGameData.GetFixedQuestData(extendedQuestID);
			if (fixQuestDataEx != null && CGameData.IsAreaIDValid(fixQuestDataEx.areaID) == true) {
				CFixedAreaData	fixAreaDataEx = CGameData.GetFixedAreaData(fixQuestDataEx.areaID);
				MoveMapCenterArea(fixAreaDataEx.displayPosition, 0);
				initAreaID = fixQuestDataEx.areaID;
			}
			else {
				CFixedAreaData	fixAreaData = CGameData.GetFixedAreaData(mainStageID);
				MoveMapCenterArea(fixAreaData.displayPosition, 0);
				initAreaID = mainStageID;
			}
		}
		// 直前前にプレイをしたクエスト
		// または、解放クエストが存在する
		else if (CGameData.GetUnlockedQuestID() > 0 || CMMQuestScene.perusalQuestID > 0) {
			CFixedQuestData fixQuestData = null;
			if (CGameData.GetUnlockedQuestID() > 0) {
				fixQuestData = CGameData.GetFixedQuestData(CGameData.GetUnlockedQuestID());
			}
			else {
				fixQuestData = CGameData.GetFixedQuestData(CMMQuestScene.perusalQuestID);
			}
			int areaID = fixQuestData.areaID;
			CAreaData			areaData	= CGameData.GetAreaData ( areaID );
			if ( areaData == null || areaData.GetState () == DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED )
			{
				initAreaID = MoveMapCenterAreaLast();
			}
			else
			{
				CFixedAreaData	fixAreaData		= CGameData.GetFixedAreaData ( areaID );
				MoveMapCenterArea(fixAreaData.displayPosition, 0);
				initAreaID = areaID;
			}
		}
		else {
			CFixedAreaData	fixAreaData	= CGameData.GetFixedAreaData(mainStageID);
			MoveMapCenterArea(fixAreaData.displayPosition, 0);
			initAreaID = mainStageID;
		}

		//Route配置
		int fixHighwayNum = CGameData.GetFixedHighwayDataNum();
		// A route is placed only when it belongs to an area (areaID not 0) and that area is
		// unlocked; a missing area record fails the assert and is skipped.
		for(int cntGW = 0; cntGW < fixHighwayNum; cntGW++)
		{
			if(CGameData.IsHighwayIDValid(cntGW) == false)
				continue;
			
			CFixedHighwayData fixHighwayData = CGameData.GetFixedHighwayData(cntGW);
			// 渡されたデータがエリアに属していないなら
			if(fixHighwayData.areaID == 0)
				continue;

			// エリアデータが取れていないなら
			CAreaData areaData = CGameData.GetAreaData(fixHighwayData.areaID);
			if (areaData == null) {
				Global.Assert(false);
				continue;
			}
			// ロックされているなら
			if (areaData.GetState() == DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED)
				continue;
			
			GameObject goRoute = Instantiate(prefabEpisodeRoute) as GameObject;
			CUIUtl.SetChild(goRoute, GetGoMap());
			goRoute.transform.localPosition = AdjustMapPosition(fixHighwayData.displayPosition);
			
			goRoutes.Add(goRoute);

		}

		//Disableエリアボタン配置
		if (diableEpiList.Count > 0) {
			for ( int i = 0 ; i < diableEpiList.Count ; i ++ )
			{
				// Greyed buttons go into ctrlEpiBtns so Release destroys them, but not into
				// dictCtrlEpiBtns.
				int areaID = diableEpiList[i];
				CFixedAreaData fixAreaData = CGameData.GetFixedAreaData ( areaID );
				
				// The state is checked again before the button is placed; an unlocked area has its
				// own button from the loop above.
				if(CGameData.GetAreaData(areaID).GetState() != DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED)
					continue;
				
				// エピソードボタン
				GameObject goEpisode = Instantiate(prefabEpisodeButton) as GameObject;
				CUIUtl.SetChild(goEpisode, GetGoMap());
				CUIEpisodeButtonController ctrlEpisodeBtn = goEpisode.GetComponent<CUIEpisodeButtonController>();
				ctrlEpisodeBtn.Setup(AdjustMapPosition(fixAreaData.displayPosition), areaID, 0, CUIEpisodeButtonController.STATE.NONE, CUIManager.UI_PARTS_ID.MM_QUEST_SELECT_AREA, areaID, goMap.transform);
				if(fixAreaData.IsEpisodeCategoryCharacter() == true) {
					ctrlEpisodeBtn.SetNormalBtnSprBG(fixAreaData.characterID);
				}
				else {
					ctrlEpisodeBtn.SetNormalBtnSprBG(0);
				}

				ctrlEpisodeBtn.SetBtnState ( CUIEpisodeButtonController.BTN_STATE.DISABLE );
				// Touch is off at creation as well, and EnableCollider leaves it off because the
				// state is not NORMAL.
				ctrlEpisodeBtn.EnableTouch ( false );

				ctrlEpiBtns.Add(ctrlEpisodeBtn);
				
				//Route配置
				int fixHighwayNumDis = CGameData.GetFixedHighwayDataNum();
				for(int cntGW = 0; cntGW < fixHighwayNumDis; cntGW++)
				{
					if(CGameData.IsHighwayIDValid(cntGW) == false)
						continue;
					
					CFixedHighwayData fixHighwayData = CGameData.GetFixedHighwayData(cntGW);
					// 渡されたデータが対象エリアのものでないなら
					if(fixHighwayData.areaID != areaID)
						continue;
					
					GameObject goRoute = Instantiate(prefabEpisodeRoute) as GameObject;
					// Routes leading to locked areas are tinted grey, unlike the routes placed
					// above.
					goRoute.GetComponent<UISprite>().color = Color.gray;
					CUIUtl.SetChild(goRoute, GetGoMap());
					goRoute.transform.localPosition = AdjustMapPosition(fixHighwayData.displayPosition);
					
					goRoutes.Add(goRoute);
					
				}
				
				// A locked area in a region with no unlocked areas still gets that region's name
				// plate, and regionIDs stops it from being added twice.
				if ( !regionIDs.Exists ( id => id == fixAreaData.regionID ) )
				{
					CFixedRegionData fixRegionData = CGameData.GetFixedRegionData(fixAreaData.regionID);
					int iconIndex = fixAreaData.regionID - 1; // ダウンロードするテクスチャに合わせて、-1する
					
					regionIDs.Add(fixAreaData.regionID);

					// region
					GameObject goRegion = Instantiate(prefabRegionName) as GameObject;
					CUIUtl.SetChild(goRegion, GetGoMap());
					goRegion.transform.localPosition = AdjustMapPosition(fixRegionData.nameDisplayPosition);
					UISprite bgSprite = goRegion.GetComponent<UISprite>();
					bgSprite.width = fixRegionData.nameDisplayWidth;
					UITexture spTexture = goRegion.transform.FindChild("StlRegionName").GetComponent<UITexture>();
					spTexture.mainTexture = CUIWorldStlLoader.GetNameTexture(iconIndex);
					
					goRegions.Add(goRegion);
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// Flips y, since data y grows downward while NGUI y grows upward, and moves the origin to the
	/// first tile's center. Example: with mapCenter (1024, -1024), data (0, 0) becomes (-1024,
	/// 1024), the top-left corner.
	/// </summary>
	private Vector2 AdjustMapPosition(SVectorI2 org)
	{
		return new Vector2(org.x, -org.y) - mapCenter;
	}

	#endregion

	/// <summary>
	/// エンシェント前か確認
	/// </summary>
	public static bool IsBossNextQuest ( int questID )
	{
		// クエスト最大件数から
		for ( int i = CGameData.GetFixedQuestDataNum () - 1; i >= 1; i -- )
		{
			CFixedQuestData fixQuestData = CGameData.GetFixedQuestData ( i );
			if ( fixQuestData == null )
				continue;
			
			// 一致する次クエストがあれば
			if ( fixQuestData.nextQuestID == questID  )
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// 高難易度の条件を確認
	/// </summary>
	public static bool isHardArea ( int areaID )
	{
		// エリアが無効な場合
		if ( !CGameData.IsAreaIDValid ( areaID ) )
			return false;
		
		CFixedAreaData fixAreaData = CGameData.GetFixedAreaData ( areaID );
		
		// 別モード専用エリアの場合
		if ( !fixAreaData.IsExtendedQuestValid () )
			return false;
		
		// メインストーリーか特別エピソードでない場合はfalse
		if ( fixAreaData.episodeCategory != DefsFixEnum.E_FIX_DEFS_VARIETY_ID.MAINSTORY
			&& fixAreaData.episodeCategory != DefsFixEnum.E_FIX_DEFS_VARIETY_ID.SPECIAL ) 
			return false;
		
		bool questCountFlag = false;
		for(int cntQuest = 1, fixQuestDataNum = CGameData.GetFixedQuestDataNum(); cntQuest < fixQuestDataNum; cntQuest++)
		{
			// 渡されたデータが現在のエリアのものでないなら
			CFixedQuestData fixQuestData	= CGameData.GetFixedQuestData(cntQuest);
			CQuestData		questData		= CGameData.GetQuestData ( cntQuest );

			if ( fixQuestData.areaID != areaID ) continue;

			#region エンシェントエリアを除外
			if ( IsBossNextQuest ( cntQuest ) ) continue;
			#endregion

			// ノーマルモードのクリア状態
			if ( ( int )questData.GetClearRank () <= 2 )
				return false;
			
			// サブクエチェック
			for ( int i = 0 ; i < 3 ; i ++ )
			{
				if( fixQuestData.arraySubCondition[i] == 0 ) continue;

				// クリアしてない場合はfalse
				if( questData.IsSubQuestCleared( i ) == false )
					return false;
			}

			questCountFlag = true;
		}

		// クエストが１つもなかった場合はfalse
		if ( questCountFlag == false )
			return false;

		return true;
	}
}
