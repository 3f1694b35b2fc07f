/*
 * Singleton MonoBehaviour that holds the game's variable data containers, each exposed as a static
 * property that reads or writes through Instance. On first access, Instance looks for an existing
 * component in the scene, then on the object named CValiableDataMgrController, and finally creates
 * a new GameObject. It then runs InitInternal, which keeps the object alive across scene loads and
 * creates every container empty. Start launches two timer coroutines on this object, and Update
 * runs two CGameData checks every frame.
 */
using UnityEngine;

public class CValiableDataMgr : MonoBehaviour
{
	private CPlayerData m_playerData;
	/// <summary>
	/// Every static property works this way: the first touch of any of them locates or creates the
	/// manager and builds fresh containers. A setter swaps out the whole container object, and
	/// later reads return the new one.
	/// </summary>
	public static CPlayerData PLAYER {
		get {
			return Instance.m_playerData;
		}
		set {
			Instance.m_playerData = value;
		}
	}
	
	private CPartyList m_partyList;
	public static CPartyList PARTY {
		get {
			return Instance.m_partyList;
		}
		set {
			Instance.m_partyList = value;
		}
	}
	
	private CContainerList m_containerList;
	public static CContainerList CONTAINER {
		get {
			return Instance.m_containerList;
		}
		set {
			Instance.m_containerList = value;
		}
	}
	
	private CBasketList m_basketList;
	public static CBasketList BASKET {
		get {
			return Instance.m_basketList;
		}
		set {
			Instance.m_basketList = value;
		}
	}
	
	private CCharacterList m_characterList;
	public static CCharacterList CHARACTER {
		get {
			return Instance.m_characterList;
		}
		set {
			Instance.m_characterList = value;
		}
	}
	
	private CRecipeData m_recipeData;
	public static CRecipeData RECIPE {
		get {
			return Instance.m_recipeData;
		}
		set {
			Instance.m_recipeData = value;
		}
	}
	
	private CRecipeBookList m_recipeBookList;
	public static CRecipeBookList RECIPE_BOOK {
		get {
			return Instance.m_recipeBookList;
		}
		set {
			Instance.m_recipeBookList = value;
		}
	}
	
	private CQuestList m_questList;
	public static CQuestList QUEST {
		get {
			return Instance.m_questList;
		}
		set {
			Instance.m_questList = value;
		}
	}

	private CMixList m_mixList;
	public static CMixList MIX {
		get {
			return Instance.m_mixList;
		}
		set {
			Instance.m_mixList = value;
		}
	}
	
	private CEventData m_eventData;
	public static CEventData EVENT {
		get {
			return Instance.m_eventData;
		}
		set {
			Instance.m_eventData = value;
		}
	}

	private CAreaList m_areaList;
	public static CAreaList AREA {
		get {
			return Instance.m_areaList;
		}
		set {
			Instance.m_areaList = value;
		}
	}
	
	private CWorldList m_worldList;
	public static CWorldList WORLD {
		get {
			return Instance.m_worldList;
		}
		set {
			Instance.m_worldList = value;
		}
	}
	
	private CCustomerList m_customerList;
	public static CCustomerList CUSTOMER {
		get {
			return Instance.m_customerList;
		}
		set {
			Instance.m_customerList = value;
		}
	}

	private CCustomerAvailableList m_customerAvailableList;
	public static CCustomerAvailableList CUSTOMER_AVAILABLE {
		get {
			return Instance.m_customerAvailableList;
		}
		set {
			Instance.m_customerAvailableList = value;
		}
	}


	private CBuildingList m_buildingList;
	public static CBuildingList BUILDING {
		get {
			return Instance.m_buildingList;
		}
		set {
			Instance.m_buildingList = value;
		}
	}
	
	private CChallengeList m_challengeList;
	public static CChallengeList CHALLENGE {
		get {
			return Instance.m_challengeList;
		}
		set {
			Instance.m_challengeList = value;
		}
	}
	
	private CSupportList m_supportList;
	public static CSupportList SUPPORT {
		get {
			return Instance.m_supportList;
		}
		set {
			Instance.m_supportList = value;
		}
	}
	
	private CDevelopmentData m_developmentData;
	public static CDevelopmentData DEVELOPMENT {
		get {
			return Instance.m_developmentData;
		}
		set {
			Instance.m_developmentData = value;
		}
	}

	private CFriendList m_friendList;
	public static CFriendList FRIEND
	{
		get {
			return Instance.m_friendList;
		}
		set {
			Instance.m_friendList = value;
		}
	}

	private CPresentList m_presentList;
	public static CPresentList PRESENT
	{
		get {
			return Instance.m_presentList;
		}
		set
		{
			Instance.m_presentList = value;
		}
	}

	private CCostumeGalleryData m_costumeGalleryData;
	public static CCostumeGalleryData COSTUME_GALLERY {
		get {
			return Instance.m_costumeGalleryData;
		}
		set {
			Instance.m_costumeGalleryData = value;
		}
	}

	private CItemData m_itemData;
	public static CItemData ITEM {
		get {
			return Instance.m_itemData;
		}
		set {
			Instance.m_itemData = value;
		}
	}

	private CMonsterList m_monsterList;
	public static CMonsterList MONSTER {
		get {
			return Instance.m_monsterList;
		}
		set {
			Instance.m_monsterList = value;
		}
	}
	
	private CEventCustomerList m_eventCustomerList;
	public static CEventCustomerList EVENT_CUSTOMER {
		get {
			return Instance.m_eventCustomerList;
		}
		set {
			Instance.m_eventCustomerList = value;
		}
	}
	
	private CEventCustomerAvailableList m_eventCustomerAvailableList;
	public static CEventCustomerAvailableList EVENT_CUSTOMER_AVAILABLE {
		get {
			return Instance.m_eventCustomerAvailableList;
		}
		set {
			Instance.m_eventCustomerAvailableList = value;
		}
	}

	private CTifanasList m_tifanasList;
	public static CTifanasList TIFANAS {
		get {
			return Instance.m_tifanasList;
		}
		set {
			Instance.m_tifanasList = value;
		}
	}
	
	private CHuntRequestData m_huntRequestData;
	public static CHuntRequestData HUNT_REQUEST {
		get {
			return Instance.m_huntRequestData;
		}
		set {
			Instance.m_huntRequestData = value;
		}
	}

	private CReplyEventList m_replyEventList;
	public static CReplyEventList REPLY_EVENT {
		get {
			return Instance.m_replyEventList;
		}
		set {
			Instance.m_replyEventList = value;
		}
	}

	//////////////////////////////////////////////////////////////////////////////
	//------- 祈り
	private CQpExchangeList m_qpExchangeList;
	public static CQpExchangeList QPEXCHANGE {
		get { return Instance.m_qpExchangeList; }
		set { Instance.m_qpExchangeList = value; }
	}

	private CQuestLevelList m_questLevelList;
	public static CQuestLevelList QUEST_LEVEL {
		get { return Instance.m_questLevelList; }
		set { Instance.m_questLevelList = value; }
	}
	
	//////////////////////////////////////////////////////////////////////////////
	//------- メソッド.
	public void Start()
	{
		// These coroutines are tied to this object and stop if it is destroyed or deactivated.
		StartCoroutine(CUIListElementController.EnableTimer());
		StartCoroutine(CUIMMMain.ProfitTimer());
	}
	
	public void Update()
	{
		// Runs every frame while the manager exists.
		CGameData.CheckLPRecoverProc();

		CGameData.UpdateGachaCampaignTimer();
	}
	
	/// <summary>
	/// Has no body; all setup happens in InitInternal, which Instance calls.
	/// </summary>
	public void Init()
	{
	}

	/// <summary>
	/// ulong.MaxValue marks "no container". Every other value, 0 included, counts as valid.
	/// </summary>
	public static bool IsValidContainerID(ulong containerID)
	{
		return containerID != ulong.MaxValue;
	}

	////////////////////////////////////////////////////////////////
	//------- シングルトン.
	private static CValiableDataMgr instance = null;
	/// <summary>
	/// The lookup chain runs only while the cached field is null. Unity's overloaded == also treats
	/// a destroyed component as null, so a destroyed manager is replaced on the next access.
	/// </summary>
	public static CValiableDataMgr Instance {
		get {
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(CValiableDataMgr)) as CValiableDataMgr;
				if (instance == null) { //見つからない!
					GameObject obj;
					obj = GameObject.Find("CValiableDataMgrController");
					if (obj != null) {
						// GetComponent returns null when that object lacks the component, which
						// leads on to creating a new one.
						instance = obj.GetComponent<CValiableDataMgr>();
					}
					if (instance == null) { //それでも見つからない!
						// The new object's name differs from the controller name searched above.
						// Later accesses find it through the cached field, not by that name.
						obj = new GameObject("CValiableDataMgr");
						instance = obj.AddComponent<CValiableDataMgr>();
					}
				}
				
				// Runs for instances found in the scene too, so any containers they held are
				// replaced by new empty ones on first access.
				instance.InitInternal();
			}
			return instance;
		}
	}

	//////////////////////////////////////////////////////////////////////////////
	//------- 内部
	protected void InitInternal()
	{
		// Applies to this component's GameObject, keeping the manager and all its data across
		// scene loads.
		DontDestroyOnLoad(gameObject);
        
		m_playerData = new CPlayerData();

		m_partyList = new CPartyList();
		m_containerList = new CContainerList();
		m_basketList = new CBasketList();
		m_characterList = new CCharacterList();
		m_recipeData = new CRecipeData();
		m_recipeBookList = new CRecipeBookList();
		m_questList = new CQuestList();
		m_mixList = new CMixList();

		m_eventData = new CEventData();
        
		m_areaList = new CAreaList();
		// Starts empty; CWorldList.Init fills it with one entry per world.
		m_worldList = new CWorldList();
		m_customerList = new CCustomerList();
		m_customerAvailableList = new CCustomerAvailableList();
		m_buildingList = new CBuildingList();

		m_challengeList = new CChallengeList();

		m_supportList = new CSupportList();

		m_developmentData = new CDevelopmentData();

		m_costumeGalleryData = new CCostumeGalleryData();

		m_itemData = new CItemData();

		m_monsterList = new CMonsterList();

		m_eventCustomerList = new CEventCustomerList();
		m_eventCustomerAvailableList = new CEventCustomerAvailableList();
		// Starts empty; CTifanasList.Init fills it from the core data.
		m_tifanasList = new CTifanasList();
		m_huntRequestData = new CHuntRequestData();

		//フレンド
		m_friendList = new CFriendList();

		//プレゼントボックス
		m_presentList = new CPresentList();

		//返事イベントデータ
		m_replyEventList = new CReplyEventList();

		//祈り
		m_qpExchangeList = new CQpExchangeList();
		// Every container field is created in this method. A container added to the class needs
		// its creation here too, or its static property returns null until something sets it.
		m_questLevelList = new CQuestLevelList();
	}
}
