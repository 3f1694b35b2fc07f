/*
 * Builds and owns a 20×20 quest or town map. It loads map data, ground textures, scenery locators
 * and facility models, then creates ground tiles, roads, billboard scenery and town facilities as
 * Unity objects. After Initialize, SyncInitialize must be called repeatedly; it advances at most
 * one phase per call and returns false once it reaches FINISH. arrayMapParts is a working copy of
 * the fixed map that SetPanelRandomly rewrites and later lookups read, while GetFixedMapPartType
 * still reads the unmodified data. After loading, the facility methods let callers queue model
 * loads and build, destroy and remove facilities by ID, and Terminate releases the loaders.
 */
using static DefsFixEnum;
using System;
using UnityEngine;

public class CQuestMap
{
	/// <summary>
	/// Phases of SyncInitialize in the order they are normally visited. Some are skipped:
	/// non-battle maps jump from INITIALIZE_ROAD straight to LOAD_FACILITY_START, and town ground
	/// (groundID of 0 or less) skips the scenery phases.
	/// </summary>
	private enum INITIALIZE_PHASE
	{
		START,
		LOAD_MAP_DATA_START,
		LOAD_MAP_DATA_WAIT,
		INITIALIZE_MAP_DATA,
		LOAD_GROUND_START,
		LOAD_GROUND_WAIT,
		INITIALIZE_GROUND,
		INITIALIZE_PANEL,
		INITIALIZE_ROAD,
		LOAD_SOL_START,
		LOAD_SOL_WAIT,
		INITIALIZE_OBJECT,
		LOAD_FACILITY_START,
		LOAD_FACILITY_WAIT,
		INITIALIZE_FACILITY,
		FINISH
	}

	/// <summary>
	/// Its five real entries line up with the five rows of arraySceneryObjectName and
	/// arraySceneryObjectTextureInfo, and NUM holds the count.
	/// </summary>
	private enum SCENERY_OBJECT_TYPE
	{
		NARROW_A,
		NARROW_B,
		NARROW_C,
		HIGH,
		WIDE,
		NUM
	}

	public const float PANEL_SIZE = 1f;

	/// <summary>
	/// Works out to about 1.8385, which is 1.3 × √2, and PANEL_RADIUS is half of that, about 0.919.
	/// The diameter is the overlap distance used when culling scenery, and the radius pads the
	/// wide-camera bounds.
	/// </summary>
	public static readonly float PANEL_DIAMETER = Mathf.Sqrt(3.37999964f);

	public static readonly float PANEL_RADIUS = CQuestMap.PANEL_DIAMETER / 2f;

	public const float PANEL_WIDTH = 1f;

	public const float PANEL_HEIGHT = 1f;

	/// <summary>
	/// Spacing between neighbouring panel centres in world units. GetPanelPosition multiplies grid
	/// indices by this same value written as a literal, so changing one without the other would
	/// misalign panels.
	/// </summary>
	public const float PANEL_RANGE = 1.29999995f;

	public const float PANEL_RANGE_WIDTH = 1.29999995f;

	public const float PANEL_RANGE_HEIGHT = 1.29999995f;

	/// <summary>
	/// Panel atlas layout: 10 cells per row, each cell 0.08984375 wide and 0.136718747 tall in UV
	/// space, matching GetPanelRect.
	/// </summary>
	private const int PANEL_STILL_NX = 10;

	private const float PANEL_WU = 0.08984375f;

	private const float PANEL_WV = 0.136718747f;

	public const int POP_UP_PANEL_STILL_ID = 1;

	public const int MASKED_PANEL_STILL_ID = 2;

	public const int TARGET_POP_UP_STILL_ID = 5;

	/// <summary>
	/// The area mask atlas is 3 columns by 2 rows, so each cell is a third wide and half tall.
	/// </summary>
	private const int AREA_MASK_STILL_NX = 3;

	private const int AREA_MASK_STILL_NY = 2;

	private const float AREA_MASK_WU = 0.333333343f;

	private const float AREA_MASK_WV = 0.5f;

	/// <summary>
	/// These are bit flags. GetAreaMaskRect and GetAreaMaskRotation take their OR, for example
	/// UP|LEFT = 6.
	/// </summary>
	public const int AREA_MASK_TYPE_NONE = 1;

	public const int AREA_MASK_TYPE_UP = 2;

	public const int AREA_MASK_TYPE_LEFT = 4;

	public const int AREA_MASK_TYPE_DOWN = 8;

	public const int AREA_MASK_TYPE_RIGHT = 16;

	/// <summary>
	/// The pop-up atlas has 8 columns 0.125 wide, and its rows are 0.25 tall.
	/// </summary>
	private const int POP_UP_STILL_NX = 8;

	private const float POP_UP_WU = 0.125f;

	private const float POP_UP_WV = 0.25f;

	private const int NUM_GROUND_RX = 2;

	private const int NUM_GROUND_RY = 2;

	/// <summary>
	/// The ground is a 5×5 grid of tiles, each 10 by 14.14214 units, laid out from −2 to +2 tile
	/// steps around the map centre. NUM_GROUND_RX and NUM_GROUND_RY are that half-extent of 2.
	/// </summary>
	private const int NUM_GROUND_X = 5;

	private const int NUM_GROUND_Y = 5;

	private const float GROUND_WIDTH = 10f;

	private const float GROUND_HEIGHT = 14.14214f;

	/// <summary>
	/// Used instead of the tiled ground when groundID is 0 or less: one tile at (11, 0, 12.3)
	/// scaled to 24.8 × 35.07249.
	/// </summary>
	public const float TOWN_GROUND_CENTER_X = 11f;

	public const float TOWN_GROUND_CENTER_Z = 12.3f;

	public const float TOWN_GROUND_SCALE_X = 24.8f;

	public const float TOWN_GROUND_SCALE_Z = 35.07249f;

	/// <summary>
	/// Each entry is a format string filled with a 1-based locator index padded to two digits. Type
	/// 0 with index 0 gives "obj_plain_a_01:obj_plain_a_01", which is then looked up as a child of
	/// SceneryObjectRoot.
	/// </summary>
	private static readonly string[] arraySceneryObjectName = new string[]
	{
		"obj_plain_a_{0:00}:obj_plain_a_{0:00}",
		"obj_plain_b_{0:00}:obj_plain_b_{0:00}",
		"obj_plain_c_{0:00}:obj_plain_c_{0:00}",
		"obj_plain_d_{0:00}:obj_plain_d_{0:00}",
		"obj_plain_e_{0:00}:obj_plain_e_{0:00}"
	};

	/// <summary>
	/// For each scenery type: the first cell in the 4×4 object atlas, then how many consecutive
	/// cells to choose from. Type 0 picks from cells 12 to 15, and type 3 from cells 0 and 1.
	/// </summary>
	private static readonly int[,] arraySceneryObjectTextureInfo = new int[,]
	{
		{
			12,
			4
		},
		{
			8,
			4
		},
		{
			4,
			4
		},
		{
			0,
			2
		},
		{
			2,
			2
		}
	};

	private const int NUM_SCENERY_OBJECT_PER_TYPE = 100;

	/// <summary>
	/// Hard cap on placed scenery objects across all types, even though five types with up to 100
	/// locators each could yield 500.
	/// </summary>
	private const int NUM_SCENERY_OBJECT = 300;

	private const float SCENERY_OBJECT_WU = 0.25f;

	private const float SCENERY_OBJECT_WV = 0.25f;

	public const byte CLOSED_GOAL_COLOR_R = 128;

	public const byte CLOSED_GOAL_COLOR_G = 192;

	public const byte CLOSED_GOAL_COLOR_B = 255;

	/// <summary>
	/// Current step of SyncInitialize; Initialize resets it to START.
	/// </summary>
	private CQuestMap.INITIALIZE_PHASE initializePhase;

	private int questID;

	private int groundID;

	private int mapID;

	private bool isBattle;

	private float cameraRotationY;

	private CMapDataAssetBundleLoader mapDataLoader;

	private CQuestGroundAssetBundleLoader groundLoader;

	private CFastSingleAssetBundleLoader solLoader;

	private CFacilityModelLoader facilityModelLoader;

	private CFixedMapData fixedMapData;

	/// <summary>
	/// Working copy of the map part types, indexed [x, z]. INITIALIZE_PANEL fills it from
	/// fixedMapData, and SetPanelRandomly and SetMapPartType then change it.
	/// </summary>
	private CFixedMapData.MAP_PART_TYPE[,] arrayMapParts = new CFixedMapData.MAP_PART_TYPE[20, 20];

	/// <summary>
	/// Inclusive bounding box of the cells that are not NO_ENTRY. INITIALIZE_PANEL sets it, and it
	/// limits the later panel, road and scenery loops.
	/// </summary>
	private int validMapPartXMin;

	private int validMapPartZMin;

	private int validMapPartXMax;

	private int validMapPartZMax;

	/// <summary>
	/// Centre and size for a view that frames every valid panel, computed in INITIALIZE_PANEL.
	/// </summary>
	private Vector3 wideCameraCenter;

	private float wideCameraSize;

	/// <summary>
	/// Tiled ground fills it as [x, z]; town ground only uses [0, 0] and leaves the rest null.
	/// </summary>
	private GameObject[,] arrayGroundModel = new GameObject[5, 5];

	/// <summary>
	/// Road pieces are keyed by the lower cell of the pair they join: arrayRoadModelX[n, m] links
	/// (n, m) to (n+1, m), and arrayRoadModelZ[n, m] links (n, m) to (n, m+1).
	/// </summary>
	private GameObject[,] arrayRoadModelX = new GameObject[20, 20];

	private GameObject[,] arrayRoadModelZ = new GameObject[20, 20];

	/// <summary>
	/// State of the scenery texture random sequence. It is reset to mapID before placement, so the
	/// same map gives the same texture choices.
	/// </summary>
	private int sceneryObjectRandSeed;

	/// <summary>
	/// Placed scenery objects in placement order; slots past the last one stay null.
	/// </summary>
	private GameObject[] arraySceneryObject = new GameObject[300];

	/// <summary>
	/// Indexed directly by facility ID and sized by the facility table count, so it holds at most
	/// one facility per ID.
	/// </summary>
	private CTownFacility[] arrayFacility = new CTownFacility[CGameData.GetFixedFacilityDataNum()];

	/// <summary>
	/// Maps grid indices to world space on the y = 0 plane with 1.3 spacing, so (2, 3) gives (2.6,
	/// 0, 3.9). The result is not rotated by cameraRotationY.
	/// </summary>
	public static Vector3 GetPanelPosition(int nX, int nY)
	{
		return new Vector3((float)nX * 1.29999995f, 0f, (float)nY * 1.29999995f);
	}

	public static Vector3 GetPanelPosition(SVectorI2 location)
	{
		return CQuestMap.GetPanelPosition(location.x, location.y);
	}

	/// <summary>
	/// Cells of these two types never get a road attached on either side.
	/// </summary>
	private static bool IsMapPartTypeNoRoad(CFixedMapData.MAP_PART_TYPE mapPartType)
	{
		return mapPartType == CFixedMapData.MAP_PART_TYPE.NO_ENTRY || mapPartType == CFixedMapData.MAP_PART_TYPE.MONSTER_PATH;
	}

	/// <summary>
	/// Picks a cell from the 10-column panel atlas: the column is stillID % 10 and the row is
	/// stillID / 10. For stillID 12, column 2 and row 1 give x ≈ 0.1797 and y ≈ 0.1367.
	/// </summary>
	public static Rect GetPanelRect(int stillID)
	{
		return new Rect(0.08984375f * (float)(stillID % 10), 0.136718747f * (float)(stillID / 10), 0.08984375f, 0.136718747f);
	}

	/// <summary>
	/// 0.2421875 − 0.0625 is 0.1796875, twice the cell width, so this equals
	/// GetPanelRect(MASKED_PANEL_STILL_ID).
	/// </summary>
	public static Rect GetMaskedPanelRect()
	{
		return new Rect(0.2421875f - 0.0625f, 0f, 0.08984375f, 0.136718747f);
	}

	public static Rect GetPopUpRect(int popUpID)
	{
		// Shifting by one row of 8 means popUpID 0 lands at column 0, row 1. PopUpID 3 becomes 11,
		// giving x 0.375 and y 0.25.
		popUpID += 8;
		return new Rect(0.125f * (float)(popUpID % 8), 0.25f * (float)(popUpID / 8), 0.125f, 0.25f);
	}

	/// <summary>
	/// Picks the atlas cell by how many direction bits are set and how they relate. One bit uses
	/// cell 4, two adjacent bits (6, 12, 18, 24) use cell 5, two opposite bits (10, 20) use cell 0,
	/// three bits use cell 1, all four (30) use cell 2, and NONE uses cell 3. GetAreaMaskRotation
	/// then turns that shared cell to the right orientation.
	/// </summary>
	public static Rect GetAreaMaskRect(int areaMaskType)
	{
		int stillIndex = 3;
		switch (areaMaskType)
		{
		case 1:
			stillIndex = 3;
			break;
		case 2:
		case 4:
		case 8:
		case 16:
			stillIndex = 4;
			break;
		case 6:
		case 12:
		case 18:
		case 24:
			stillIndex = 5;
			break;
		case 10:
		case 20:
			stillIndex = 0;
			break;
		case 14:
		case 22:
		case 26:
		case 28:
			stillIndex = 1;
			break;
		case 30:
			stillIndex = 2;
			break;
		// Any unlisted value, including one that mixes NONE with a direction bit, warns and falls
		// back to the NONE cell.
		default:
			Global.Warn();
			stillIndex = 3;
			break;
		}
		// Cell index to UV: the column is index % 3 and the row is index / 3, so cell 5 gives
		// (0.667, 0.5).
		return new Rect(0.333333343f * (float)(stillIndex % 3), 0.5f * (float)(stillIndex / 3), 0.333333343f, 0.5f);
	}

	/// <summary>
	/// Returns the yaw in degrees for the cell chosen by GetAreaMaskRect. A lone LEFT (4) uses 270,
	/// a lone DOWN (8) uses 180 and a lone RIGHT (16) uses 90, while 1, 2, 6, 10, 22 and 30 use 0.
	/// Unlisted values warn and return 0.
	/// </summary>
	public static float GetAreaMaskRotation(int areaMaskType)
	{
		switch (areaMaskType)
		{
		case 1:
		case 2:
		case 6:
		case 10:
		case 22:
		case 30:
			return 0f;
		case 4:
		case 12:
		case 14:
		case 20:
			return 270f;
		case 8:
		case 24:
		case 28:
			return 180f;
		case 16:
		case 18:
		case 26:
			return 90f;
		default:
			Global.Warn();
			return 0f;
		}
	}

	/// <summary>
	/// Only stores the parameters and rewinds to START; no loading happens until SyncInitialize is
	/// called repeatedly.
	/// </summary>
	public void Initialize(int questID, int groundID, int mapID, bool isBattle, float cameraRotationY)
	{
		this.initializePhase = CQuestMap.INITIALIZE_PHASE.START;
		this.questID = questID;
		this.groundID = groundID;
		this.mapID = mapID;
		Debug.Log("mapID" + mapID);
		this.isBattle = isBattle;
		this.cameraRotationY = cameraRotationY;
	}

	/// <summary>
	/// Needs SyncInitialize to have run at least its START phase, which creates all four loaders
	/// released here.
	/// </summary>
	public void Terminate()
	{
		this.facilityModelLoader.Terminate();
		this.solLoader.Dispose();
		this.groundLoader.Dispose();
		this.mapDataLoader.Dispose();
		GC.Collect();
	}

	/// <summary>
	/// Replaces each PLANE cell in the valid bounding box with a part type drawn from a randomly
	/// chosen map composition that matches the quest's area and difficulty. Non-PLANE types are
	/// repeated by their counts, padded with type 2 up to numPlane, shuffled and assigned in row
	/// order. Three of A and two of B with numPlane 8 give AAABB plus three 2s. With numPlane 3,
	/// the array keeps 5 entries and only the first 3 after shuffling are used. Any failed lookup
	/// returns early and leaves the PLANE cells unchanged.
	/// </summary>
	private void SetPanelRandomly(int numPlane)
	{
		if (!CGameData.IsQuestIDValid(this.questID))
		{
			return;
		}
		CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(this.questID);
		if (fixedQuestData == null)
		{
			Global.Assert(false);
			return;
		}
		if (!CGameData.IsAreaIDValid(fixedQuestData.areaID))
		{
			return;
		}
		CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(fixedQuestData.areaID);
		if (fixedAreaData == null)
		{
			Global.Assert(false);
			return;
		}
		int fixedMapCompositionDataNum = CGameData.GetFixedMapCompositionDataNum();
		if (fixedMapCompositionDataNum <= 0)
		{
			Global.Assert(false);
			return;
		}
		CFixedMapCompositionData fixedMapCompositionData = null;
		int numCandidates = 0;
		// Sized for every composition, but only the first numCandidates slots are filled.
		int[] candidateIDs = new int[fixedMapCompositionDataNum];
		for (int i = 0; i < fixedMapCompositionDataNum; i++)
		{
			fixedMapCompositionData = CGameData.GetFixedMapCompositionData(i);
			if (fixedMapCompositionData == null)
			{
				Global.Assert(false);
			}
			else
			{
				if (fixedMapCompositionData.areaID != fixedQuestData.areaID)
				{
					continue;
				}
				if (fixedMapCompositionData.difficulty != fixedQuestData.difficulty)
				{
					continue;
				}
				candidateIDs[numCandidates] = i;
				numCandidates++;
			}
		}
		if (numCandidates <= 0)
		{
			// Finding no matching composition is expected only for areas without a day limit; the
			// map then keeps its PLANE cells.
			Global.Assert(fixedAreaData.GetDayLimit() == 0);
			return;
		}
		int fixedMapCompositionID = candidateIDs[Global.Rand(numCandidates)];
		fixedMapCompositionData = CGameData.GetFixedMapCompositionData(fixedMapCompositionID);
		if (fixedMapCompositionData == null)
		{
			Global.Assert(false);
			return;
		}
		int numPanels = 0;
		// Compositions hold 15 panel slots; this first pass only counts panels to size the array.
		for (int j = 0; j < 15; j++)
		{
			CFixedMapData.MAP_PART_TYPE panelType = (CFixedMapData.MAP_PART_TYPE)fixedMapCompositionData.arrayPanelID[j];
			if (CFixedMapData.IsMapPartTypeValid(panelType))
			{
				if (panelType != CFixedMapData.MAP_PART_TYPE.PLANE)
				{
					numPanels += fixedMapCompositionData.arrayNumPanel[j];
				}
			}
		}
		if (numPanels == 0)
		{
			Global.Assert(false);
			return;
		}
		int panelIndex = 0;
		// The array must hold at least one entry per PLANE cell, because the assignment loop below
		// reads one entry per PLANE cell in the bounding box. The bounds cover every PLANE cell,
		// since PLANE is not NO_ENTRY.
		if (numPlane > numPanels)
		{
			numPanels = numPlane;
		}
		int[] panelTypes = new int[numPanels];
		for (int k = 0; k < 15; k++)
		{
			CFixedMapData.MAP_PART_TYPE panelType = (CFixedMapData.MAP_PART_TYPE)fixedMapCompositionData.arrayPanelID[k];
			if (CFixedMapData.IsMapPartTypeValid(panelType))
			{
				if (panelType != CFixedMapData.MAP_PART_TYPE.PLANE)
				{
					int numPanel = fixedMapCompositionData.arrayNumPanel[k];
					if (numPanel != 0)
					{
						for (int l = 0; l < numPanel; l++)
						{
							if (panelIndex >= numPanels)
							{
								Global.Assert(false);
								break;
							}
							panelTypes[panelIndex] = (int)panelType;
							panelIndex++;
						}
					}
				}
			}
		}
		while (panelIndex < numPlane)
		{
			if (panelIndex >= numPanels)
			{
				Global.Assert(false);
				break;
			}
			panelTypes[panelIndex] = 2;
			panelIndex++;
		}
		// Shuffling before assignment is what randomises placement; the row-major walk below is
		// fixed.
		Global.Shuffle<int>(panelTypes);
		panelIndex = 0;
		for (int m = this.validMapPartZMin; m <= this.validMapPartZMax; m++)
		{
			for (int n = this.validMapPartXMin; n <= this.validMapPartXMax; n++)
			{
				CFixedMapData.MAP_PART_TYPE mapPartType = this.GetMapPartType(n, m);
				if (mapPartType == CFixedMapData.MAP_PART_TYPE.PLANE)
				{
					this.SetMapPartType(n, m, (CFixedMapData.MAP_PART_TYPE)panelTypes[panelIndex]);
					panelIndex++;
				}
			}
		}
	}

	/// <summary>
	/// Linear step on a 32-bit seed that wraps on overflow in the default unchecked context, then
	/// takes bits 16 to 31 and reduces them by num. With seed 0, the seed becomes 2531011, the
	/// upper bits give 38, and num 4 yields 2. The caller must pass num greater than zero.
	/// </summary>
	private int GetSceneryObjectRand(int num)
	{
		this.sceneryObjectRandSeed *= 1566083941;
		this.sceneryObjectRandSeed += 2531011;
		return (this.sceneryObjectRandSeed >> 16 & 65535) % num;
	}

	/// <summary>
	/// Advances one phase per call and returns true while work remains, so the caller keeps calling
	/// until it returns false. Wait phases stay put and return true while their loader is busy,
	/// then switch to the next phase on the first call where it is done.
	/// </summary>
	public bool SyncInitialize()
	{
		switch (this.initializePhase)
		{
		case CQuestMap.INITIALIZE_PHASE.START:
			this.mapDataLoader = new CMapDataAssetBundleLoader();
			this.groundLoader = new CQuestGroundAssetBundleLoader();
			this.solLoader = new CFastSingleAssetBundleLoader();
			this.facilityModelLoader = new CFacilityModelLoader();
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_MAP_DATA_START;
			break;
		case CQuestMap.INITIALIZE_PHASE.LOAD_MAP_DATA_START:
			// The version is looked up by mapID / 100 and the content below is picked by mapID %
			// 10, so mapID 1234 uses version group 12 and content index 4.
			this.mapDataLoader.StartLoading(this.mapID, CVersionData.GetMapVersion(this.mapID / 100));
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_MAP_DATA_WAIT;
			break;
		case CQuestMap.INITIALIZE_PHASE.LOAD_MAP_DATA_WAIT:
			if (this.mapDataLoader.WaitLoading())
			{
				return true;
			}
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.INITIALIZE_MAP_DATA;
			break;
		case CQuestMap.INITIALIZE_PHASE.INITIALIZE_MAP_DATA:
		{
			TextAsset textAsset = this.mapDataLoader.GetContent(this.mapID % 10) as TextAsset;
			this.fixedMapData = CGameData.ReadEncodedData<CFixedMapData>(textAsset);
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_GROUND_START;
			break;
		}
		case CQuestMap.INITIALIZE_PHASE.LOAD_GROUND_START:
		{
			CFixedGroundData fixedGroundData = CGameData.GetFixedGroundData(this.groundID);
			// A missing ground record fails the assertion and loads with version 0.
			int version = Global.Assert(fixedGroundData != null) ? fixedGroundData.assetBundleVersion : 0;
			this.groundLoader.StartLoading(this.groundID, version);
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_GROUND_WAIT;
			break;
		}
		case CQuestMap.INITIALIZE_PHASE.LOAD_GROUND_WAIT:
			if (this.groundLoader.WaitLoading())
			{
				return true;
			}
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.INITIALIZE_GROUND;
			break;
		case CQuestMap.INITIALIZE_PHASE.INITIALIZE_GROUND:
		{
			GameObject groundPrefab = (GameObject)Resources.Load("Quest/Ground", typeof(GameObject));
			Texture2D groundTexture = this.groundLoader.GetContent(0) as Texture2D;
			// Centre of the 20×20 grid: both ends are at 0 and 24.7, so the centre is (12.35, 0,
			// 12.35).
			Vector3 mapCenter = (CQuestMap.GetPanelPosition(0, 0) + CQuestMap.GetPanelPosition(19, 19)) / 2f;
			// Positive ground IDs tile a 5×5 grid around the map centre, rotated by the camera
			// yaw; j - 2 and i - 2 give offsets of −2 to +2 tile sizes. For i = 0 and j = 4, the
			// unrotated offset is (20, 0, −28.28).
			if (this.groundID > 0)
			{
				for (int i = 0; i < 5; i++)
				{
					float z = 14.14214f * (float)(i - 2);
					for (int j = 0; j < 5; j++)
					{
						float x = 10f * (float)(j - 2);
						Vector3 offset = new Vector3(x, 0f, z);
						offset = Quaternion.Euler(0f, this.cameraRotationY, 0f) * offset;
						Vector3 position = mapCenter + offset;
						// Pitching 90 degrees lays the prefab flat, and the extra yaw keeps it
						// aligned with the rotated grid.
						this.arrayGroundModel[j, i] = (GameObject)UnityEngine.Object.Instantiate(groundPrefab, position, Quaternion.Euler(90f, this.cameraRotationY, 0f));
						this.arrayGroundModel[j, i].renderer.material.mainTexture = groundTexture;
					}
				}
			}
			else
			{
				// Town ground is a single scaled tile at a fixed centre instead of the tiled
				// layout.
				this.arrayGroundModel[0, 0] = (GameObject)UnityEngine.Object.Instantiate(groundPrefab, new Vector3(11f, 0f, 12.3f), Quaternion.Euler(90f, this.cameraRotationY, 0f));
				this.arrayGroundModel[0, 0].renderer.material.mainTexture = groundTexture;
				this.arrayGroundModel[0, 0].transform.SetLocalScaleXY(24.8f, 35.07249f);
			}
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.INITIALIZE_PANEL;
			break;
		}
		case CQuestMap.INITIALIZE_PHASE.INITIALIZE_PANEL:
		{
			// The minimums start at the top index and the maximums at 0, so the first valid cell
			// overwrites both. If every cell is NO_ENTRY they stay inverted, and the later min..max
			// loops run zero times.
			this.validMapPartXMin = 19;
			this.validMapPartZMin = 19;
			this.validMapPartXMax = 0;
			this.validMapPartZMax = 0;
			float minX = 3.40282347E+38f;
			float minZ = 3.40282347E+38f;
			float maxX = -3.40282347E+38f;
			float maxZ = -3.40282347E+38f;
			int numPlane = 0;
			// Copies every cell of the fixed map into the working array; only non-NO_ENTRY cells
			// widen the bounds and count towards numPlane.
			for (int k = 0; k < 20; k++)
			{
				for (int l = 0; l < 20; l++)
				{
					Vector3 panelPosition = CQuestMap.GetPanelPosition(l, k);
					CFixedMapData.MAP_PART_TYPE fixedMapPartType = this.GetFixedMapPartType(l, k);
					this.arrayMapParts[l, k] = fixedMapPartType;
					if (fixedMapPartType != CFixedMapData.MAP_PART_TYPE.NO_ENTRY)
					{
						if (l < this.validMapPartXMin)
						{
							this.validMapPartXMin = l;
						}
						if (l > this.validMapPartXMax)
						{
							this.validMapPartXMax = l;
						}
						if (k < this.validMapPartZMin)
						{
							this.validMapPartZMin = k;
						}
						if (k > this.validMapPartZMax)
						{
							this.validMapPartZMax = k;
						}
						// Camera bounds are measured in camera-rotated space so the view fits the
						// rotated map. Only x is padded by PANEL_RADIUS here; z gets a single
						// radius added when the size is computed.
						Vector3 rotatedPosition = Quaternion.Euler(0f, this.cameraRotationY, 0f) * panelPosition;
						float x = rotatedPosition.x;
						float left = x - CQuestMap.PANEL_RADIUS;
						if (left < minX)
						{
							minX = left;
						}
						float right = x + CQuestMap.PANEL_RADIUS;
						if (right > maxX)
						{
							maxX = right;
						}
						float z = rotatedPosition.z;
						if (z < minZ)
						{
							minZ = z;
						}
						if (z > maxZ)
						{
							maxZ = z;
						}
						if (fixedMapPartType == CFixedMapData.MAP_PART_TYPE.PLANE)
						{
							numPlane++;
						}
					}
				}
			}
			// Must run after the bounds are known, because it walks the validMapPart range to find
			// PLANE cells.
			this.SetPanelRandomly(numPlane);
			this.wideCameraCenter = new Vector3((maxX + minX) / 2f, 0f, (maxZ + minZ) / 2f);
			// The centre was found in rotated space, so it is rotated back by the opposite yaw to
			// give a world position.
			this.wideCameraCenter = Quaternion.Euler(0f, -this.cameraRotationY, 0f) * this.wideCameraCenter;
			this.wideCameraSize = maxZ - minZ + CQuestMap.PANEL_RADIUS;
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.INITIALIZE_ROAD;
			break;
		}
		case CQuestMap.INITIALIZE_PHASE.INITIALIZE_ROAD:
			// Only battle maps build roads; other maps also skip the scenery phases and go
			// straight to facilities.
			if (!this.isBattle)
			{
				this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_FACILITY_START;
			}
			else
			{
				int roadCount = 0;
				GameObject roadPrefab = (GameObject)Resources.Load("Quest/Road", typeof(GameObject));
				Texture2D roadTexture = this.groundLoader.GetContent(1) as Texture2D;
				for (int m = this.validMapPartZMin; m <= this.validMapPartZMax; m++)
				{
					for (int n = this.validMapPartXMin; n <= this.validMapPartXMax; n++)
					{
						Vector3 panelPosition2 = CQuestMap.GetPanelPosition(n, m);
						CFixedMapData.MAP_PART_TYPE mapPartType = this.GetMapPartType(n, m);
						// A road is placed only when both the cell and its +x or +z neighbour
						// allow roads. At x or z = 19, the neighbour is outside the grid, so
						// GetMapPartType asserts and reports NO_ENTRY, and no road is made.
						if (!CQuestMap.IsMapPartTypeNoRoad(mapPartType))
						{
							mapPartType = this.GetMapPartType(n + 1, m);
							if (!CQuestMap.IsMapPartTypeNoRoad(mapPartType))
							{
								Vector3 position = panelPosition2 + CQuestMap.GetPanelPosition(n + 1, m);
								position /= 2f;
								this.arrayRoadModelX[n, m] = (GameObject)UnityEngine.Object.Instantiate(roadPrefab, position, Quaternion.Euler(90f, 90f, 0f));
								this.arrayRoadModelX[n, m].renderer.material.mainTexture = roadTexture;
								// roadCount % 4 picks one of four quarter-width strips of the road
								// texture, and the column mod 4 mirrors it: 1 flips U, 2 flips V
								// and 3 flips both. For roadCount 5 and n = 6, U starts at 0.25
								// and the strip is drawn with V from 1 and height −1.
								float roadU = 0.25f * (float)(roadCount % 4);
								if (n % 4 == 0)
								{
									GLow.SetMeshUV(this.arrayRoadModelX[n, m], roadU, 0f, 0.25f, 1f);
								}
								else if (n % 4 == 1)
								{
									GLow.SetMeshUV(this.arrayRoadModelX[n, m], roadU + 0.25f, 0f, -0.25f, 1f);
								}
								else if (n % 4 == 2)
								{
									GLow.SetMeshUV(this.arrayRoadModelX[n, m], roadU, 1f, 0.25f, -1f);
								}
								else if (n % 4 == 3)
								{
									GLow.SetMeshUV(this.arrayRoadModelX[n, m], roadU + 0.25f, 1f, -0.25f, -1f);
								}
								roadCount++;
							}
							mapPartType = this.GetMapPartType(n, m + 1);
							if (!CQuestMap.IsMapPartTypeNoRoad(mapPartType))
							{
								Vector3 position2 = panelPosition2 + CQuestMap.GetPanelPosition(n, m + 1);
								position2 /= 2f;
								// Z-direction roads use yaw 0 instead of 90, and their mirroring
								// follows the row m instead of the column.
								this.arrayRoadModelZ[n, m] = (GameObject)UnityEngine.Object.Instantiate(roadPrefab, position2, Quaternion.Euler(90f, 0f, 0f));
								this.arrayRoadModelZ[n, m].renderer.material.mainTexture = roadTexture;
								float roadU2 = 0.25f * (float)(roadCount % 4);
								if (m % 4 == 0)
								{
									GLow.SetMeshUV(this.arrayRoadModelZ[n, m], roadU2, 0f, 0.25f, 1f);
								}
								else if (m % 4 == 1)
								{
									GLow.SetMeshUV(this.arrayRoadModelZ[n, m], roadU2 + 0.25f, 0f, -0.25f, 1f);
								}
								else if (m % 4 == 2)
								{
									GLow.SetMeshUV(this.arrayRoadModelZ[n, m], roadU2, 1f, 0.25f, -1f);
								}
								else if (m % 4 == 3)
								{
									GLow.SetMeshUV(this.arrayRoadModelZ[n, m], roadU2 + 0.25f, 1f, -0.25f, -1f);
								}
								roadCount++;
							}
						}
					}
				}
				// Scenery is only loaded for tiled ground; town ground goes straight to
				// facilities.
				this.initializePhase = ((this.groundID <= 0) ? CQuestMap.INITIALIZE_PHASE.LOAD_FACILITY_START : CQuestMap.INITIALIZE_PHASE.LOAD_SOL_START);
			}
			break;
		case CQuestMap.INITIALIZE_PHASE.LOAD_SOL_START:
		{
			CFixedGroundData fixedGroundData2 = CGameData.GetFixedGroundData(this.groundID);
			if (fixedGroundData2 == null)
			{
				Global.Warn();
				this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_FACILITY_START;
			}
			else
			{
				int sceneryObjectID = fixedGroundData2.sceneryObjectID;
				// An ID of 0 means no scenery; a negative ID asserts and is treated the same way.
				if (sceneryObjectID <= 0)
				{
					Global.Assert(sceneryObjectID == 0);
					this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_FACILITY_START;
				}
				else
				{
					// The bundle path pads the ID to four digits, so 7 gives
					// "SOL/SOL0007.unity3d", and it is appended to the manager's base URL.
					this.solLoader.StartLoading(CAssetBundleURLManager.GetURL() + string.Format("SOL/SOL{0:0000}.unity3d", sceneryObjectID), CVersionData.GetSOLVersion(sceneryObjectID));
					this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_SOL_WAIT;
				}
			}
			break;
		}
		case CQuestMap.INITIALIZE_PHASE.LOAD_SOL_WAIT:
			if (this.solLoader.WaitLoading())
			{
				return true;
			}
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.INITIALIZE_OBJECT;
			break;
		case CQuestMap.INITIALIZE_PHASE.INITIALIZE_OBJECT:
		{
			GameObject sceneryRoot = (GameObject)UnityEngine.Object.Instantiate(this.solLoader.GetContent());
			if (sceneryRoot == null)
			{
				Global.Warn();
				this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_FACILITY_START;
			}
			else
			{
				// The name matters because the locator lookup below searches by the path
				// "/SceneryObjectRoot/...". Placing and rotating the root like the ground keeps
				// the locators aligned with it.
				sceneryRoot.name = "SceneryObjectRoot";
				Vector3 rootPosition = (CQuestMap.GetPanelPosition(0, 0) + CQuestMap.GetPanelPosition(19, 19)) / 2f;
				sceneryRoot.transform.position = rootPosition;
				sceneryRoot.transform.rotation = Quaternion.Euler(0f, this.cameraRotationY, 0f);
				UnityEngine.Object objectPrefab = Resources.Load("Quest/Object", typeof(GameObject));
				Texture2D objectTexture = this.groundLoader.GetContent(2) as Texture2D;
				// Reseeding with mapID makes texture choices repeat for the same map, as long as
				// the same locators survive culling, since a random number is drawn only for each
				// placed object.
				this.sceneryObjectRandSeed = this.mapID;
				int numSceneryObject = 0;
				for (int typeIndex = 0; typeIndex < 5; typeIndex++)
				{
					if (numSceneryObject >= 300)
					{
						Global.Assert(false);
						break;
					}
					for (int objectIndex = 0; objectIndex < 100; objectIndex++)
					{
						if (numSceneryObject >= 300)
						{
							Global.Assert(false);
							break;
						}
						string name = string.Format(CQuestMap.arraySceneryObjectName[typeIndex], objectIndex + 1);
						// Locators that are not found are simply skipped.
						GameObject locator = GameObject.Find("/SceneryObjectRoot/" + name);
						if (!(locator == null))
						{
							Vector3 localScale = locator.transform.localScale;
							bool isOverlapping = false;
							// Tests the locator against every non-NO_ENTRY panel in the bounding
							// box using the fixed map data, so NO_ENTRY cells never block scenery.
							for (int panelZ = this.validMapPartZMin; panelZ <= this.validMapPartZMax; panelZ++)
							{
								for (int panelX = this.validMapPartXMin; panelX <= this.validMapPartXMax; panelX++)
								{
									CFixedMapData.MAP_PART_TYPE fixedMapPartType2 = this.GetFixedMapPartType(panelX, panelZ);
									if (fixedMapPartType2 != CFixedMapData.MAP_PART_TYPE.NO_ENTRY)
									{
										Vector3 panelPosition3 = CQuestMap.GetPanelPosition(panelX, panelZ);
										Vector3 distance = locator.transform.position - panelPosition3;
										// A locator is dropped if it is within a panel diagonal,
										// scaled by its own size, of any non-NO_ENTRY panel. This
										// keeps scenery off the playable grid.
										if (distance.magnitude < CQuestMap.PANEL_DIAMETER * localScale.y || distance.magnitude < CQuestMap.PANEL_DIAMETER * localScale.x * localScale.z)
										{
											isOverlapping = true;
											break;
										}
									}
								}
								if (isOverlapping)
								{
									break;
								}
							}
							if (!isOverlapping)
							{
								// The object is parented to its locator, lifted by half its height
								// so its base sits on the locator, given the locator's scale, and
								// turned to face along the main camera's direction.
								GameObject sceneryObject = (GameObject)UnityEngine.Object.Instantiate(objectPrefab);
								sceneryObject.transform.parent = locator.transform;
								sceneryObject.transform.localPosition = new Vector3(0f, 0.5f * localScale.y, 0f);
								sceneryObject.transform.localScale = localScale;
								sceneryObject.transform.forward = Camera.main.transform.forward;
								sceneryObject.renderer.material.mainTexture = objectTexture;
								// The texture cell is the type's start cell plus a random offset
								// within its count; cell 14, for example, gives u 0.5 and v 0.75.
								int textureIndex = CQuestMap.arraySceneryObjectTextureInfo[typeIndex, 0] + this.GetSceneryObjectRand(CQuestMap.arraySceneryObjectTextureInfo[typeIndex, 1]);
								float u = 0.25f * (float)(textureIndex % 4);
								float v = 0.25f * (float)(textureIndex / 4);
								GLow.SetMeshUV(sceneryObject, u, v, 0.25f, 0.25f);
								this.arraySceneryObject[numSceneryObject] = sceneryObject;
								numSceneryObject++;
							}
						}
					}
				}
				this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_FACILITY_START;
			}
			break;
		}
		case CQuestMap.INITIALIZE_PHASE.LOAD_FACILITY_START:
			// Queues a model load for each facility cell whose building is not HIDDEN and whose
			// appearance for the current state has a non-zero model; the appearance table is
			// indexed by state.
			this.facilityModelLoader.Initialize();
			for (int facilityZ = 0; facilityZ < 20; facilityZ++)
			{
				for (int facilityX = 0; facilityX < 20; facilityX++)
				{
					if (this.GetMapPartType(facilityX, facilityZ) == CFixedMapData.MAP_PART_TYPE.NO_ENTRY)
					{
						// Facilities sit on NO_ENTRY cells, with the facility ID kept in the low
						// byte of the cell's additional information.
						int additionalInformation = (byte)this.GetAdditionalInformation(facilityX, facilityZ);
						if (CGameData.IsFacilityIDValid(additionalInformation))
						{
							CBuildingData buildingData = CGameData.GetBuildingData(additionalInformation);
							if (buildingData == null)
							{
								Global.Assert(false);
							}
							else
							{
								E_FIX_DEFS_BUILDING_STATE state = buildingData.GetState();
								if (!CBuildingData.IsValidState(state))
								{
									Global.Assert(false);
								}
								else if (state != E_FIX_DEFS_BUILDING_STATE.HIDDEN)
								{
									CFixedFacilityData fixedFacilityData = CGameData.GetFixedFacilityData(additionalInformation);
									if (fixedFacilityData == null)
									{
										Global.Assert(false);
									}
									else
									{
										int modelID = fixedFacilityData.arrayAppearance[(int)state].modelID;
										if (modelID != 0)
										{
											this.facilityModelLoader.Add(modelID, state);
										}
									}
								}
							}
						}
					}
				}
			}
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.LOAD_FACILITY_WAIT;
			break;
		case CQuestMap.INITIALIZE_PHASE.LOAD_FACILITY_WAIT:
			// Load returns true while models are still loading, so this phase repeats until it
			// returns false.
			if (this.facilityModelLoader.Load())
			{
				return true;
			}
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.INITIALIZE_FACILITY;
			break;
		case CQuestMap.INITIALIZE_PHASE.INITIALIZE_FACILITY:
			// Repeats the scan from LOAD_FACILITY_START but now creates the facility objects. If
			// one facility ID appears on several cells, only the first in z-then-x order is used,
			// because its slot is then non-null.
			for (int facilityZ2 = 0; facilityZ2 < 20; facilityZ2++)
			{
				for (int facilityX2 = 0; facilityX2 < 20; facilityX2++)
				{
					if (this.GetMapPartType(facilityX2, facilityZ2) == CFixedMapData.MAP_PART_TYPE.NO_ENTRY)
					{
						int additionalInformation2 = (byte)this.GetAdditionalInformation(facilityX2, facilityZ2);
						if (CGameData.IsFacilityIDValid(additionalInformation2))
						{
							CBuildingData buildingData2 = CGameData.GetBuildingData(additionalInformation2);
							if (buildingData2 == null)
							{
								Global.Assert(false);
							}
							else
							{
								E_FIX_DEFS_BUILDING_STATE state2 = buildingData2.GetState();
								if (!CBuildingData.IsValidState(state2))
								{
									Global.Assert(false);
								}
								else if (state2 != E_FIX_DEFS_BUILDING_STATE.HIDDEN)
								{
									CFixedFacilityData fixedFacilityData2 = CGameData.GetFixedFacilityData(additionalInformation2);
									if (fixedFacilityData2 == null)
									{
										Global.Assert(false);
									}
									else if (this.arrayFacility[additionalInformation2] == null)
									{
										int modelID2 = fixedFacilityData2.arrayAppearance[(int)state2].modelID;
										// A zero model ID gets a billboard instead of a 3D model,
										// matching the cells for which no model was queued.
										if (modelID2 == 0)
										{
											CTownFacilityBillboard townFacilityBillboard = new CTownFacilityBillboard();
											townFacilityBillboard.Initialize(additionalInformation2, state2, this, facilityX2, facilityZ2, this.isBattle);
											this.arrayFacility[additionalInformation2] = townFacilityBillboard;
										}
										else
										{
											CTownFacilityModel townFacilityModel = new CTownFacilityModel();
											townFacilityModel.Initialize(additionalInformation2, state2, this, facilityX2, facilityZ2, this.facilityModelLoader.GetPrefab(modelID2, state2), this.isBattle);
											this.arrayFacility[additionalInformation2] = townFacilityModel;
										}
									}
								}
							}
						}
					}
				}
			}
			this.initializePhase = CQuestMap.INITIALIZE_PHASE.FINISH;
			break;
		// Once finished, further calls just return false.
		case CQuestMap.INITIALIZE_PHASE.FINISH:
			return false;
		default:
			Global.Warn();
			return false;
		}
		return true;
	}

	/// <summary>
	/// Tints every ground tile and scenery object with an opaque grey of the given level, skipping
	/// empty slots. Roads and facilities are not touched.
	/// </summary>
	public void SetGroundBrightness(byte brightness)
	{
		GameObject[,] groundModels = this.arrayGroundModel;
		int numX = groundModels.GetLength(0);
		int numZ = groundModels.GetLength(1);
		for (int i = 0; i < numX; i++)
		{
			for (int j = 0; j < numZ; j++)
			{
				GameObject groundModel = groundModels[i, j];
				if (!(groundModel == null))
				{
					GLow.SetMeshColor(groundModel, new Color32(brightness, brightness, brightness, 255));
				}
			}
		}
		GameObject[] sceneryObjects = this.arraySceneryObject;
		for (int k = 0; k < sceneryObjects.Length; k++)
		{
			GameObject sceneryObject = sceneryObjects[k];
			if (!(sceneryObject == null))
			{
				GLow.SetMeshColor(sceneryObject, new Color32(brightness, brightness, brightness, 255));
			}
		}
	}

	/// <summary>
	/// Reads the map as loaded, ignoring changes made by SetPanelRandomly or SetMapPartType.
	/// </summary>
	public CFixedMapData.MAP_PART_TYPE GetFixedMapPartType(int nX, int nY)
	{
		return this.fixedMapData.GetMapPartType(nX, nY);
	}

	public CFixedMapData.MAP_PART_TYPE GetFixedMapPartType(SVectorI2 location)
	{
		return this.GetFixedMapPartType(location.x, location.y);
	}

	/// <summary>
	/// Reads the working copy. Locations rejected by CFixedMapData.IsLocationValid assert and read
	/// as NO_ENTRY, which the road builder relies on at the grid edge.
	/// </summary>
	public CFixedMapData.MAP_PART_TYPE GetMapPartType(int nX, int nY)
	{
		if (!CFixedMapData.IsLocationValid(nX, nY))
		{
			Global.Assert(false);
			return CFixedMapData.MAP_PART_TYPE.NO_ENTRY;
		}
		return this.arrayMapParts[nX, nY];
	}

	public CFixedMapData.MAP_PART_TYPE GetMapPartType(SVectorI2 location)
	{
		return this.GetMapPartType(location.x, location.y);
	}

	/// <summary>
	/// Out-of-range locations and invalid types fail an assertion and leave the cell unchanged.
	/// </summary>
	public void SetMapPartType(int nX, int nY, CFixedMapData.MAP_PART_TYPE type)
	{
		if (!CFixedMapData.IsLocationValid(nX, nY))
		{
			Global.Assert(false);
			return;
		}
		if (!CFixedMapData.IsMapPartTypeValid(type))
		{
			Global.Assert(false);
			return;
		}
		this.arrayMapParts[nX, nY] = type;
	}

	public void SetMapPartType(SVectorI2 location, CFixedMapData.MAP_PART_TYPE type)
	{
		this.SetMapPartType(location.x, location.y, type);
	}

	public CFixedMapData.ADDITIONAL_INFORMATION GetAdditionalInformation(int nX, int nY)
	{
		return this.fixedMapData.GetAdditionalInformation(nX, nY);
	}

	public CFixedMapData.ADDITIONAL_INFORMATION GetAdditionalInformation(SVectorI2 location)
	{
		return this.GetAdditionalInformation(location.x, location.y);
	}

	/// <summary>
	/// These bounds are only meaningful after INITIALIZE_PANEL; if no cell is valid, the minimum
	/// stays 19 and the maximum 0.
	/// </summary>
	public int GetValidMapPartXMin()
	{
		return this.validMapPartXMin;
	}

	public int GetValidMapPartZMin()
	{
		return this.validMapPartZMin;
	}

	public int GetValidMapPartXMax()
	{
		return this.validMapPartXMax;
	}

	public int GetValidMapPartZMax()
	{
		return this.validMapPartZMax;
	}

	public Vector3 GetWideCameraCenter()
	{
		return this.wideCameraCenter;
	}

	public float GetWideCameraSize()
	{
		return this.wideCameraSize;
	}

	/// <summary>
	/// Returns null for IDs with no facility built yet.
	/// </summary>
	public CTownFacility GetFacility(int facilityID)
	{
		if (!CGameData.IsFacilityIDValid(facilityID))
		{
			Global.Assert(false);
			return null;
		}
		return this.arrayFacility[facilityID];
	}

	public void UpdateFacility(float cameraSizeRate)
	{
		CTownFacility[] facilities = this.arrayFacility;
		for (int i = 0; i < facilities.Length; i++)
		{
			CTownFacility facility = facilities[i];
			if (facility != null)
			{
				facility.Update(cameraSizeRate, false);
			}
		}
	}

	/// <summary>
	/// Only facilities that currently have a request are updated.
	/// </summary>
	public void UpdateFacilityRequest()
	{
		CTownFacility[] facilities = this.arrayFacility;
		for (int i = 0; i < facilities.Length; i++)
		{
			CTownFacility facility = facilities[i];
			if (facility != null)
			{
				if (facility.GetRequest() != null)
				{
					facility.UpdateRequest();
				}
			}
		}
	}

	/// <summary>
	/// Queues the model needed to show a facility in the given state and returns true only when a
	/// new load was queued; the caller then calls LoadFacility until it returns false. False means
	/// nothing was queued: the state uses a billboard, the model is already loaded, or the input
	/// was invalid. An existing facility is expected to move to a higher state.
	/// </summary>
	public bool InitializeFacility(int facilityID, E_FIX_DEFS_BUILDING_STATE state)
	{
		if (!CGameData.IsFacilityIDValid(facilityID))
		{
			Global.Assert(false);
			return false;
		}
		CFixedFacilityData fixedFacilityData = CGameData.GetFixedFacilityData(facilityID);
		if (fixedFacilityData == null)
		{
			Global.Assert(false);
			return false;
		}
		if (!CBuildingData.IsValidState(state))
		{
			Global.Assert(false);
			return false;
		}
		SFixedFacilityAppearanceData appearance = fixedFacilityData.arrayAppearance[(int)state];
		CTownFacility facility = this.arrayFacility[facilityID];
		if (facility != null)
		{
			Global.Assert((int)state > (int)facility.GetState());
		}
		int modelID = appearance.modelID;
		if (modelID == 0)
		{
			return false;
		}
		if (this.facilityModelLoader.IsAlreadyLoaded(modelID, state))
		{
			return false;
		}
		this.facilityModelLoader.Add(modelID, state);
		return true;
	}

	/// <summary>
	/// Returns true while queued models are still loading, as in LOAD_FACILITY_WAIT.
	/// </summary>
	public bool LoadFacility()
	{
		return this.facilityModelLoader.Load();
	}

	/// <summary>
	/// Creates a billboard or a model from the appearance for the state, stores it under its ID in
	/// place of any previous entry, and calls Build on it. The model prefab is taken from
	/// facilityModelLoader, which InitializeFacility and LoadFacility fill. Unlike facilities made
	/// during SyncInitialize, it passes false as the last Initialize argument.
	/// </summary>
	public CTownFacility BuildFacility(int facilityID, E_FIX_DEFS_BUILDING_STATE state, SVectorI2 location)
	{
		if (!CGameData.IsFacilityIDValid(facilityID))
		{
			Global.Assert(false);
			return null;
		}
		CFixedFacilityData fixedFacilityData = CGameData.GetFixedFacilityData(facilityID);
		if (fixedFacilityData == null)
		{
			Global.Assert(false);
			return null;
		}
		if (!CBuildingData.IsValidState(state))
		{
			Global.Assert(false);
			return null;
		}
		SFixedFacilityAppearanceData appearance = fixedFacilityData.arrayAppearance[(int)state];
		CTownFacility facility = this.arrayFacility[facilityID];
		if (facility != null)
		{
			Global.Assert((int)state > (int)facility.GetState());
		}
		int modelID = appearance.modelID;
		if (modelID == 0)
		{
			CTownFacilityBillboard billboard = new CTownFacilityBillboard();
			if (billboard == null)
			{
				Global.Assert(false);
				return null;
			}
			billboard.Initialize(facilityID, state, this, location, false);
			this.arrayFacility[facilityID] = billboard;
		}
		else
		{
			CTownFacilityModel model = new CTownFacilityModel();
			if (model == null)
			{
				Global.Assert(false);
				return null;
			}
			model.Initialize(facilityID, state, this, location, this.facilityModelLoader.GetPrefab(modelID, state), false);
			this.arrayFacility[facilityID] = model;
		}
		this.arrayFacility[facilityID].Build();
		return this.arrayFacility[facilityID];
	}

	/// <summary>
	/// Calls Destroy but keeps the facility in its slot and returns it; TerminateFacility is what
	/// clears the slot. Returns null when no facility exists for the ID.
	/// </summary>
	public CTownFacility DestroyFacility(int facilityID)
	{
		if (!CGameData.IsFacilityIDValid(facilityID))
		{
			Global.Assert(false);
			return null;
		}
		CTownFacility facility = this.arrayFacility[facilityID];
		if (facility == null)
		{
			return null;
		}
		this.arrayFacility[facilityID].Destroy();
		return this.arrayFacility[facilityID];
	}

	/// <summary>
	/// Does not validate the ID and expects a facility in the slot; it calls Remove, then clears
	/// the slot so the ID can be built again.
	/// </summary>
	public void TerminateFacility(int facilityID)
	{
		this.arrayFacility[facilityID].Remove();
		this.arrayFacility[facilityID] = null;
	}
}
