/*
 * Fills the reserve friend list with the currently selected friends plus up to three candidates
 * from a server response, and works out how many basket slots a player rank unlocks from fixed
 * parameters 1 to 5. It also gathers container IDs for basket and supply items, then writes a list
 * of IDs both into the local basket slots and into an outgoing update packet, in slot order. It
 * scales levelup quest values by growth curves. It also declares shared enums, several of which
 * alias members so that implicit values continue from the alias, and small data holders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static partial class CGameData
{
	/// <summary>
	/// Entries are only appended to whatever the reserve list already holds; the list is not
	/// cleared here, so the caller decides whether earlier contents stay.
	/// </summary>
	public static void SetupReserveFriendList(S_RECV_FRIEND_CANDIDACY_DATA sRecv)
	{
		//	候補者付近用仮データ
		List<CFriendData> selectFriend = CGameData.GetSelectFriend();
		// Selected friends are added first, so they always come before any server candidate in the
		// reserve list.
		foreach(CFriendData data in selectFriend)
		{
			CGameData.GetReserveFriendList().Add(data);
		}

		// With an empty friend ID array, no candidate is added and only the selected friends end
		// up in the list.
		if (0 < sRecv.FRIEND_LIST_FRIEND_ID.Length)
		{
			//フレンド登録可能の場合
			if(CValiableDataMgr.FRIEND.Count() < CGameData.GetFriendCapacity() || CGameData.GetReserveFriendList().Count() < 3)
			{

				// num counts candidates actually added, and the loop stops at three. Candidates
				// are added only if the player's own friend count is below capacity or the reserve
				// list holds fewer than three entries.
				int num = 0;					// フレンド数の制御
				// Login age is measured against the protocol's server time rather than the device
				// clock; DateTime.Parse throws a FormatException if the string cannot be parsed.
				DateTime recvtime = DateTime.Parse(sRecv.PROTO_SERVER_TIME);	//	プロトコルの日付を使う

				// All FRIEND_LIST_* and FRIEND_CHARACTER_* arrays are read in parallel at index i,
				// so each one must be at least as long as the friend ID array for the indices
				// reached.
				for (int i = 0; i < sRecv.FRIEND_LIST_FRIEND_ID.Length; ++i)
				{ 
					//	カウント終了条件
					if (3 <= num)
					{
						break;
					}

					DateTime loginTime = DateTime.Parse(sRecv.FRIEND_LIST_LOGIN_TIME[i]);
					// Elapsed time since the friend's last login; it is negative if the login time
					// is later than the server time.
					TimeSpan dataDate = (TimeSpan)(recvtime).Subtract(loginTime);
					
					//	CFriendData 作成
					CFriendData setData = new CFriendData();
					// Clear resets the object, so any optional field skipped below keeps its
					// cleared value.
					setData.Clear();
					setData.SetUserName(sRecv.FRIEND_LIST_NAME[i]);
					setData.SetPlayerRank(sRecv.FRIEND_LIST_RANK[i]);
					setData.SetCharacterID(sRecv.FRIEND_CHARACTER_CHARACTER_ID[i]);
					// Item IDs, levels and properties 0 to 4 are copied for each of the three
					// equipment slots: weapon, protector and accessory.
					setData.SetItemID(sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_W[i], CCharacterData.EQUIPMENT.WEAPON);
					setData.SetItemID(sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_P[i], CCharacterData.EQUIPMENT.PROTECTOR);
					setData.SetItemID(sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_A[i], CCharacterData.EQUIPMENT.ACCESSORY);
					setData.SetItemLevel(sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_W[i], CCharacterData.EQUIPMENT.WEAPON);
					setData.SetItemLevel(sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_P[i], CCharacterData.EQUIPMENT.PROTECTOR);
					setData.SetItemLevel(sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_A[i], CCharacterData.EQUIPMENT.ACCESSORY);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W0[i], CCharacterData.EQUIPMENT.WEAPON, 0);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P0[i], CCharacterData.EQUIPMENT.PROTECTOR, 0);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A0[i], CCharacterData.EQUIPMENT.ACCESSORY, 0);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W1[i], CCharacterData.EQUIPMENT.WEAPON, 1);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P1[i], CCharacterData.EQUIPMENT.PROTECTOR, 1);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A1[i], CCharacterData.EQUIPMENT.ACCESSORY, 1);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W2[i], CCharacterData.EQUIPMENT.WEAPON, 2);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P2[i], CCharacterData.EQUIPMENT.PROTECTOR, 2);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A2[i], CCharacterData.EQUIPMENT.ACCESSORY, 2);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W3[i], CCharacterData.EQUIPMENT.WEAPON, 3);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P3[i], CCharacterData.EQUIPMENT.PROTECTOR, 3);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A3[i], CCharacterData.EQUIPMENT.ACCESSORY, 3);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W4[i], CCharacterData.EQUIPMENT.WEAPON, 4);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P4[i], CCharacterData.EQUIPMENT.PROTECTOR, 4);
					setData.SetItemProperty(sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A4[i], CCharacterData.EQUIPMENT.ACCESSORY, 4);

					//	ログインからの時間を設定 上限チェック
					int inputTime = CGameData.GetFriendLoginLimitTime();

					// Login age is capped at the limit. For example, with a limit of 86400 an age
					// of 100000 s is stored as 86400, while 3600 s is stored as is. A negative age
					// is below the limit and is stored unchanged.
					if ((dataDate).TotalSeconds < CGameData.GetFriendLoginLimitTime())
					{
						//	プロトコル時間内
						inputTime = (int)(dataDate).TotalSeconds;
					}

					setData.SetFriendID(sRecv.FRIEND_LIST_FRIEND_ID[i]);
					setData.SetLoginTime(inputTime);
					setData.SetfFriendCount(sRecv.FRIEND_LIST_COUNT[i]);
					setData.SetfFriendCapacity(sRecv.FRIEND_LIST_CAPACITY[i]);

					// These arrays are optional; when one is null, its setter is skipped for every
					// candidate.
					if(sRecv.FRIEND_LIST_CHALLENGE_CLEAR_NUM != null)
					{
						setData.SetChallengeClearNum(sRecv.FRIEND_LIST_CHALLENGE_CLEAR_NUM[i]);
					}

					if(sRecv.FRIEND_LIST_ITEM_NUM != null)
					{
						setData.SetItemNum(sRecv.FRIEND_LIST_ITEM_NUM[i]);
					}

					if(sRecv.FRIEND_LIST_EVENT_NUM != null)
					{
						setData.SetEventNum(sRecv.FRIEND_LIST_EVENT_NUM[i]);
					}

					if(sRecv.FRIEND_LIST_DRESSUP_NUM != null)
					{
						setData.SetDressUpNum(sRecv.FRIEND_LIST_DRESSUP_NUM[i]);
					}

					if(sRecv.FRIEND_LIST_SKILL_NUM_SSS != null)
					{
						setData.SetSkillNumSSS(sRecv.FRIEND_LIST_SKILL_NUM_SSS[i]);
					}
					
					if(sRecv.FRIEND_LIST_SKILL_NUM_SS != null)
					{
						setData.SetSkillNumSS(sRecv.FRIEND_LIST_SKILL_NUM_SS[i]);
					}
					
					if(sRecv.FRIEND_LIST_SKILL_NUM_S != null)
					{
						setData.SetSkillNumS(sRecv.FRIEND_LIST_SKILL_NUM_S[i]);
					}
					
					if(sRecv.FRIEND_LIST_SKILL_NUM_A != null)
					{
						setData.SetSkillNumA(sRecv.FRIEND_LIST_SKILL_NUM_A[i]);
					}
					
					if(sRecv.FRIEND_LIST_SKILL_NUM_B != null)
					{
						setData.SetSkillNumB(sRecv.FRIEND_LIST_SKILL_NUM_B[i]);
					}
					
					if(sRecv.FRIEND_LIST_SKILL_NUM_C != null)
					{
						setData.SetSkillNumC(sRecv.FRIEND_LIST_SKILL_NUM_C[i]);
					}

					CGameData.GetReserveFriendList().Add(setData);

					// Incremented only after a candidate is added, so exactly min(3, array length)
					// candidates are appended.
					++num;
				}
			}
		}
	}

	/// <summary>
	/// Checks basket IDs 5 down to 1 and returns the first whose fixed parameter intValue is at or
	/// below rank, or 0 if none is. For example, if the thresholds for IDs 1 to 5 were 1, 10, 20,
	/// 30 and 40, rank 15 fails 5, 4 and 3 and returns 2. Fixed parameters 1 to 5 must exist, or
	/// data.intValue throws.
	/// </summary>
	public static int GetUnlockedBasketNum(int rank)
	{
		int basketNum = 0;

		for (int i = 0; i < 5; ++i)
		{
			int id = 5 - i;
			CFixedParameterData data = GetFixedParameterData(id);
			if (rank >= data.intValue)
			{
				basketNum = id;
				break;
			}
		}
		return basketNum;
	}
	/// <summary>
	/// Same lookup using the current player's rank.
	/// </summary>
	public static int GetUnlockedBasketNum()
	{
		int rank = GetPlayerData().GetRank();
		return GetUnlockedBasketNum(rank);
	}
	/// <summary>
	/// Walks the basket slots in index order and skips invalid container IDs, so positions in the
	/// result need not match slot indices.
	/// </summary>
	public static List<ulong> GetContainerIDListItemInBasket()
	{
		List<ulong> list = new List<ulong>();
		for (int i = 0; i < CGameData.GetBasketDataNum(); ++i )
		{
            CBasketData data = CGameData.GetBasketData(i);
            ulong id = data.GetContainerID();
			if (!CValiableDataMgr.IsValidContainerID(id))
			{
				continue;
			}
			list.Add(id);
		}
		return list;
	}
	/// <summary>
	/// Keeps containers whose item ID is valid, has fixed item data and is in the SUPPLY category,
	/// in container list order.
	/// </summary>
	public static List<ulong> GetContainerIDListSupplyItem()
	{
		List<ulong> ContainerIDList = new List<ulong>();
		CValiableDataMgr.CONTAINER.LIST.ForEach(delegate(CContainerData data)
		{
			int id = data.GetItemID();
			if (IsItemIDValid(id) == false)
			{
				return;
			}
			CFixedItemData fixedItemData = GetFixedItemData(id);
			if (fixedItemData == null)
			{
				return;
			}
			if (fixedItemData.category != CFixedItemData.ITEM_CATEGORY_TAG.SUPPLY)
			{
				return;
			}
			ContainerIDList.Add(data.GetContainerID());
		});
		return ContainerIDList;
	}
	/// <summary>
	/// Every slot is cleared first. Then at most GetBasketDataNum() IDs are passed to AddBasketData
	/// in list order, and any extra IDs are dropped.
	/// </summary>
	public static void SetBasketContainerID(List<ulong> containerIDList)
	{
		for (int i = 0; i < CGameData.GetBasketDataNum(); ++i)
		{
			CGameData.ClearBasketData(i);
		}
		for (int i = 0; i < containerIDList.Count && i < CGameData.GetBasketDataNum(); ++i)
		{
			CGameData.AddBasketData(containerIDList[i]);
		}
	}
	/// <summary>
	/// Builds one entry per basket slot, with the basket ID equal to the slot index. Slots beyond
	/// the list are filled with ulong.MaxValue. For example, with 3 slots and the list [42], the
	/// container IDs are "42", "18446744073709551615" and "18446744073709551615".
	/// </summary>
	public static S_SEND_UPDATE_BASKET_DATA CreateUpdateBasketData(List<ulong> containerIDList)
	{
		S_SEND_UPDATE_BASKET_DATA sd = new S_SEND_UPDATE_BASKET_DATA();
		sd.BASKET_CORE_BASKET_ID = new byte[GetBasketDataNum()];
		sd.BASKET_CORE_CONTAINER_ID = new string[GetBasketDataNum()];
		for (int i = 0; i < GetBasketDataNum(); ++i )
		{
			sd.BASKET_CORE_BASKET_ID[i] = (byte)i;
			if(i < containerIDList.Count)
			{
				sd.BASKET_CORE_CONTAINER_ID[i] = containerIDList[i].ToString();
			}
			else
			{
				sd.BASKET_CORE_CONTAINER_ID[i] = ulong.MaxValue.ToString();
			}
		}
		return sd;
	}
	/// <summary>
	/// Returns true only for the eleven legend, masterpiece, memorial and awaken categories listed.
	/// Any other value, including integers not defined in the enum, returns false.
	/// </summary>
	public static bool isItemEffectBack(int equipSpecialCategory)
	{
		switch ((CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY)(equipSpecialCategory))
		{
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.LEGEND:
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.LEGEND_PLUS:
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.LEGEND_SUPER:
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.MASTERPIECE:
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.MASTERPIECE_SUPER:
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.MEMORIAL:
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.MEMORIAL_PLUS:
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.MEMORIAL_SUPER:
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.AWAKING:
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.AWAKEN_PLUS:
		case CFixedItemData.EQUIPMENT_SPECIAL_CATEGORY.AWAKEN_SUPER:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Only the four levelup quest growth types are accepted; for any other type the method asserts
	/// and returns value unchanged. The result is value × curve[level] / 100 with integer
	/// truncation: value 250 at 120 gives 300, and value 10 at 33 gives 3.
	/// </summary>
	public static int CalcLevelupQuestRiseStatus(int value, CFixedGrowthCurveData.ID growthType, int level)
	{
		if( growthType != CFixedGrowthCurveData.ID.LEVELUP_QUEST_QP_VALUE &&
			growthType != CFixedGrowthCurveData.ID.LEVELUP_QUEST_MONSTER_HP_VALUE &&
			growthType != CFixedGrowthCurveData.ID.LEVELUP_QUEST_MONSTER_ATTACK_VALUE &&
			growthType != CFixedGrowthCurveData.ID.LEVELUP_QUEST_MONSTER_DEFENCE_VALUE)
		{
			Global.Assert(false);
			return value;
		}
		
		CFixedGrowthCurveData fixedGrowthCurveData = GetFixedGrowthCurveData( (int)growthType);
		Global.Assert(fixedGrowthCurveData != null);
		Global.Assert(CFixedGrowthCurveData.IsExperienceIndexValid(level));
		int experience = fixedGrowthCurveData.arrayExperience[level];
		return (value * experience) / 100;
	}

	private enum INITIALIZE_PHASE
	{
		CHECK = 0,
		LOAD_VERSION_DATA,
		LOAD_FIXED_DATA,
		INITIALIZE,
	}

	/// <summary>
	/// Because CHANGEABLE_END equals GATHER (4), MOVE continues at 5, and the combinations follow
	/// from 6 to 9 with NUM at 10. NUM_SINGLE equals ATTACK_DEFENSE (6), and
	/// CHANGEABLE_TOP..CHANGEABLE_END spans ATTACK through GATHER (2 to 4).
	/// </summary>
	public enum PARAMETER
	{
		NONE = 0,
		HP = 1,
		ATTACK,
		DEFENSE,
		GATHER,
		CHANGEABLE_TOP = ATTACK,
		CHANGEABLE_END = GATHER,
		MOVE,
		ATTACK_DEFENSE,
		ATTACK_GATHER,
		DEFENSE_GATHER,
		ALL,
		NUM,
		NUM_SINGLE = ATTACK_DEFENSE,
		NON = NONE,
		AT = ATTACK,
		TP = GATHER,
		NUM_ADD = NUM_SINGLE,
	}
	private enum GROWTH_TYPE_OFFSET
	{
		ATTACK = 0,
		DEFENSE,
		HP
	}
	/// <summary>
	/// FIRE through THUNDER are 1 to 4; NUM_SINGLE equals ALL (5) and NUM is 6.
	/// </summary>
	public enum ATTRIBUTE
	{
		NONE = 0,
		FIRE,
		ICE,
		EARTH,
		THUNDER,
		ALL,
		NUM,
		NUM_SINGLE = ALL,
		NON = NONE,
	}
	/// <summary>
	/// Colours run from 1 (BLUE) to 5 (BROWN), and NUM follows MAX at 6; WHITE and BLACK alias the
	/// same values as BLUE and BROWN.
	/// </summary>
	public enum COLOR_CHARGE
	{
		NONE = 0,
		MIN,
		BLUE = MIN,      //	青
		GREEN,      //	緑
		YELLOW,     //	黄
		RED,        //	赤
		BROWN,      //	茶
		MAX = BROWN,
		NUM,
		NON = NONE,
		WHITE = MIN,
		BLACK = MAX,
	}
    /// <summary>
    /// NUM_SINGLE and TEMP_ADD_NUM both equal ALL (4), which counts NONE through SLOW; INVALID is
    /// 5.
    /// </summary>
    public enum STATUS
    {
        NONE = 0,
        SLEEP,
        POISON,
        SLOW,
        ALL,
        INVALID,
        NUM,
        NUM_SINGLE = ALL,
        NON = NONE,
        TEMP_ADD_NUM = NUM_SINGLE,
    }
    public enum STRENGTHENING
    {
        NONE = 0,
        ATTACK,
        DEFENSE,
        NUM,
        NON = NONE,
        RESIST_POISON = ATTACK,
    }
    /// <summary>
    /// INVALID is -1, outside the 0 to NUM-1 range of real categories.
    /// </summary>
    public enum REWARD_CATEGORY
    {
        NONE = 0,
        ITEM,
        MONEY,
        GEM,
        GP,
        QUEST,
        LOTTRY_TICKET,
        LP_TICKET,
        UPGRADE,
        QP,
		PP,
        NUM,
        INVALID = -1,
    }

	/// <summary>
	/// Each constructor sets exactly one of the two availability references and leaves the other
	/// null, matching the command kind.
	/// </summary>
	public class CCustomerCommandData
	{
		public CUSTOMER_COMMAND com;
		public CCustomerAvailableData customerAvailableData;
		public CEventCustomerAvailableData eventCustomerAvailableData;

		public CCustomerCommandData(CUSTOMER_COMMAND com, CCustomerAvailableData customerAvailableData)
		{
			this.com = com;
			this.customerAvailableData = customerAvailableData;
			eventCustomerAvailableData = null;
		}

		public CCustomerCommandData(CUSTOMER_COMMAND com, CEventCustomerAvailableData eventCustomerAvailableData)
		{
			this.com = com;
			customerAvailableData = null;
			this.eventCustomerAvailableData = eventCustomerAvailableData;
		}

		/// <summary>
		/// Relies on every E_ command being declared after REQUEST (E_EMPTY is 4), so reordering
		/// CUSTOMER_COMMAND changes this result.
		/// </summary>
		public bool IsEvent()
		{
			return com >= CUSTOMER_COMMAND.E_EMPTY;
		}
	}

	/// <summary>
	/// Backed by byte, so values must stay within 0 to 255.
	/// </summary>
	public enum SAVE_DATA_TYPE : byte
	{
		TEST = 0,
		ASSET_BUNDLE,

		PARTY_EQUIPMENT,
		CACHE_CLEAR,
		REPLY_BANNER, //	バナーの表示後の返答
		REPLY_EVENT_FLAG, // IDの表示状態非表示
		ADJUST_QUEST_LEVEL,	// 見クエストレベルの難易度調整

		NUM,
	}

	public enum CUSTOMER_COMMAND
	{
		EMPTY = 0,
		END,
		EMPTY_REQUEST,
		REQUEST,
		E_EMPTY,
		E_EMPTY_REQUEST,
		E_REQUEST,
	}

	/// <summary>
	/// BRONZE shares value 0 with NONE, so the grades are 0 to 3 and NUM is 4.
	/// </summary>
	public enum HUNT_GRADE
	{
		NONE = 0,
		BRONZE = NONE,
		SILVER,
		GOLD,
		PLATINUM,
		NUM,
	}

	/// <summary>
	/// DEFAULT_UNLOCKED is the same value as NONE (0); INVALID is -1.
	/// </summary>
	public enum UNLOCK_CONDITION
	{
		NONE = 0	,
		QUEST,
		RANK,
		CHARACTER,
		NUM,
		NON = NONE,
		DEFAULT_UNLOCKED = NONE,
		INVALID = -1,
	}

    public enum SPECIES
    {
        NONE = 0,
        SLIME,
        WOLF,
        BIRD,
        HUMAN,
        GIANT,
        GRIFFIN,
        BEHEMOTH,
        DRAGON,
        LIZARD,
        DEMON,
        FAMILIAR,
        ELEMENTAL,
        GHOST,
        SQUIRREL,
        PLANT,
        WHALE,
        BEAST,
        INSECT,
        CRYPTID,

        NUM,
        INVALID = -1,
    }

    /// <summary>
    /// HP aliases DUMMY (1), so code compares HP and DUMMY as the same effect.
    /// </summary>
    public enum TERRAIN_EFFECT
    {
        NONE = 0,
        DUMMY,
        ATTACK,
        DEFENSE,
        NUM,
        NON = NONE,
        HP = DUMMY,
    }

    public enum REACTING
    {
        NONE = 0,
        STATUS_REACT,

        NUM,
        NON = NONE,
        HIGH_TEMP = STATUS_REACT,
    }

    public enum QUEST_END_CONDITION
    {
        NONE = 0,
        CLEAR,
        INTERRUPT,
        NOT_CLEAR,

        NUM,
    }

	// アイテムのカテゴリ(CFixedItemData.ITEM_CATEGORY_TAG)
	public static class ITEM_CATEGORY
	{
		/// <summary>
		/// Lets callers write ITEM_CATEGORY.NONE instead of the fully qualified tag.
		/// </summary>
		public const CFixedItemData.ITEM_CATEGORY_TAG NONE = CFixedItemData.ITEM_CATEGORY_TAG.NONE;
	}

	//	イベントコードとマッチング
	public class CEventRequestIDLink
	{
		public int ID = 0;
		public int Link = 0;
		public CEventRequestIDLink( int id , int link)
		{
			ID = id;
			Link = link;
		}
	}
}
