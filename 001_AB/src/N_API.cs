/// <summary>
/// Declares field-only classes: the S_SEND_ classes derive from JSONPack and contain nothing but
/// public fields, while the S_UT_ classes stand alone and each adds a Print method that passes
/// every field, in declaration order, to UnityEngine.Debug.Log. Several S_SEND_ classes repeat the
/// field set of an S_UT_ class as prefixed arrays with the same element types and order, for
/// example CONTAINER_CORE_ mirrors S_UT_CONTAINER_CORE and BASKET_CORE_ mirrors S_UT_BASKET_CORE.
/// None of these classes has constructors or checks, so nothing here enforces that the arrays of
/// one group have equal lengths.
/// </summary>
public class S_SEND_SYNC_PLAYER_DATA : JSONPack
{
	public int SYNC_LEVEL;
	public bool MOBAGE_DELETE_NAME;
}

public class S_SEND_SIGN_IN_DATA : JSONPack
{ 
	public string NAME;
	/// <summary>
	/// OS_ID is a byte here, in S_SEND_LOG_IN_DATA and in S_SEND_VERSION_DATA, but an int in
	/// S_SEND_BUY_VIRTUAL_MONEY_DATA, so a value above 255 fits only the int one.
	/// </summary>
	public byte OS_ID;
	public string DEVICE_UNIQUE;
	public string DEVICE_MODEL;
	public string OPERATING_SYSTEM;
	public string MBGA_ID;
	public string SOCIAL_ID;
	public byte FLAG;
}

public class S_SEND_LOG_IN_DATA : JSONPack
{
	public byte OS_ID;
	public string DEVICE_UNIQUE;
	public string DEVICE_MODEL;
	public string OPERATING_SYSTEM;
}

public class S_SEND_NAME_CHANGE_DATA : JSONPack
{
	public string NAME;
}

public class S_SEND_ADD_CONTAINER_DATA : JSONPack
{
	/// <summary>
	/// Thirteen arrays that repeat the fields of S_UT_CONTAINER_CORE under a CONTAINER_CORE_
	/// prefix; the same block appears in S_SEND_QUEST_CLEAR_DATA, S_SEND_REQUEST_DELIVERY_DATA and
	/// S_SEND_CHALLENGE_ACHIEVEMENT_DATA, so a change to one copy leaves the others as they were.
	/// </summary>
	public string[] CONTAINER_CORE_CONTAINER_ID;
	public ushort[] CONTAINER_CORE_ITEM_ID;
	public byte[] CONTAINER_CORE_LEVEL;
	/// <summary>
	/// EXPERIENCE uses uint, unlike the byte and ushort arrays beside it, so values past 65535
	/// still fit.
	/// </summary>
	public uint[] CONTAINER_CORE_EXPERIENCE;
	public byte[] CONTAINER_CORE_LIMIT_BREAK;
	/// <summary>
	/// The PROPERTY arrays are numbered 0 to 4; adding a sixth would mean a new field in every copy
	/// of this block and in S_UT_CONTAINER_CORE.
	/// </summary>
	public ushort[] CONTAINER_CORE_PROPERTY_0;
	public ushort[] CONTAINER_CORE_PROPERTY_1;
	public ushort[] CONTAINER_CORE_PROPERTY_2;
	public ushort[] CONTAINER_CORE_PROPERTY_3;
	public ushort[] CONTAINER_CORE_PROPERTY_4;
	/// <summary>
	/// ACQUIRED is held as text, so no date parsing takes place in these classes.
	/// </summary>
	public string[] CONTAINER_CORE_ACQUIRED;
	public byte[] CONTAINER_CORE_FAVORITE_FLAG;
	public byte[] CONTAINER_CORE_COSTUME_ID;
}

public class S_SEND_DEL_CONTAINER_DATA : JSONPack
{
	/// <summary>
	/// Container ids are strings here and in the CONTAINER_CORE_ arrays, but
	/// S_SEND_UPDATE_LOCK_DATA carries its single CONTAINER_ID as a ulong.
	/// </summary>
	public string[] CONTAINER_ID;
}

public class S_SEND_UPDATE_BASKET_DATA : JSONPack
{
	/// <summary>
	/// Both arrays mirror S_UT_BASKET_CORE under a BASKET_CORE_ prefix; the same pair recurs in
	/// S_SEND_QUEST_CLEAR_DATA and S_SEND_QUEST_INTERRUPT_DATA.
	/// </summary>
	public byte[] BASKET_CORE_BASKET_ID;
	public string[] BASKET_CORE_CONTAINER_ID;
}

public class S_SEND_LOTTERY_DATA : JSONPack
{
	/// <summary>
	/// LOT_TYPE is a single int here, while S_SEND_CHECK_LOTTERY_AVAILABLE_DATA declares an int
	/// array of the same name.
	/// </summary>
	public int LOT_TYPE;
	public int LOT_COUNT;
	public bool LOT_DISCOUNT;
	public bool LOT_USE_TICKET;
}

public class S_SEND_START_QUEST_DATA : JSONPack
{
	/// <summary>
	/// S_SEND_START_INTERCEPT_DATA consists of these same four fields in this order;
	/// S_SEND_QUEST_FIX_DATA keeps all of them but PARTY_ID.
	/// </summary>
	public ushort QUEST_ID;
	public byte PARTY_ID;
	public string FRIEND_ID;
	public bool IS_REVERSE;
}

public class S_SEND_END_QUEST_DATA : JSONPack
{
	public int TEST;
}

public class S_SEND_MIX_DATA : JSONPack
{
	public byte MIX_ALL_TYPE;
	public byte MIX_ALL_POT_ID;
	/// <summary>
	/// MIX_ALL_RECIPE_ID and MIX_ALL_BOOK_ID are ushort, while the type and pot ids are bytes
	/// limited to 0 to 255.
	/// </summary>
	public ushort MIX_ALL_RECIPE_ID;
	public string[] MIX_ALL_MATERIAL_ID;
	public ushort[] MIX_ALL_PROPERTY_ID;
	/// <summary>
	/// As a byte, MIX_ALL_CREATE_NUM holds at most 255; assigning 256 through an explicit cast in
	/// an unchecked context stores 0.
	/// </summary>
	public byte MIX_ALL_CREATE_NUM;
	/// <summary>
	/// MIX_ALL_BASE_ID is a single ulong, whereas MIX_ALL_MATERIAL_ID holds ids as strings, so the
	/// two id kinds in this class come in different types.
	/// </summary>
	public ulong MIX_ALL_BASE_ID;
	public ushort MIX_ALL_BOOK_ID;
}

public class S_SEND_UPDATE_EVENT_DATA : JSONPack
{
	/// <summary>
	/// One event id is paired with four arrays; nothing here keeps the PROCESS_ID and three PARAM
	/// arrays at the same length.
	/// </summary>
	public ushort EVENT_PROCESS_EVENT_ID;
	public byte[] EVENT_PROCESS_PROCESS_ID;
	public int[] EVENT_PROCESS_PARAM_0;
	public int[] EVENT_PROCESS_PARAM_1;
	public int[] EVENT_PROCESS_PARAM_2;
}

public class S_SEND_UPDATE_PARTY_DATA : JSONPack
{
	/// <summary>
	/// S_SEND_TUTORIAL_UPDATE_PARTY_DATA declares exactly these nine fields in the same order.
	/// Unlike S_UT_PARTY_CORE, which splits gear into numbered slots 0 to 2, gear here is one array
	/// per kind alongside a CHARACTER_ID array.
	/// </summary>
	public byte UPDATE_PARTY_ALL_CURRENT_PARTY_ID;
	public byte[] UPDATE_PARTY_ALL_PARTY_ID;
	public byte[] UPDATE_PARTY_ALL_CHARACTER_0;
	public byte[] UPDATE_PARTY_ALL_CHARACTER_1;
	public byte[] UPDATE_PARTY_ALL_CHARACTER_2;
	public byte[] UPDATE_PARTY_ALL_CHARACTER_ID;
	public string[] UPDATE_PARTY_ALL_WEAPON;
	public string[] UPDATE_PARTY_ALL_PROTECTOR;
	public string[] UPDATE_PARTY_ALL_ACCESSORY;
}

public class S_SEND_PRESENT_GET_DATA : JSONPack
{
	public int[] PRESENT_INDEX;
}

public class S_SEND_PRESENT_FORCE_SET_DATA : JSONPack
{
	public int TABLE_ID;
	public int TABLE_ROW;
}

public class S_SEND_PRESENT_FORCE_SET_MULTI_DATA : JSONPack
{
	/// <summary>
	/// The multi form replaces the two int fields of S_SEND_PRESENT_FORCE_SET_DATA with two int
	/// arrays, which nothing here requires to be of equal length.
	/// </summary>
	public int[] TABLE_ID;
	public int[] TABLE_ROW;
}

public class S_SEND_FRIEND_COMMAND_DATA : JSONPack
{
	public int COMMAND;
	public string FRIEND_ID;
}

public class S_SEND_FRIEND_SEARCH_DATA : JSONPack
{
	public string FRIEND_ID;
}

public class S_SEND_SHOP_COMMAND_DATA : JSONPack
{
	/// <summary>
	/// COMMAND_ID is an int here, but S_SEND_UPDATE_EDIT_DATA declares a field of the same name as
	/// a byte array.
	/// </summary>
	public int COMMAND_ID;
	public int COUNT;
	public bool USE_TICKET;
}

public class S_SEND_BUY_VIRTUAL_MONEY_DATA : JSONPack
{
	/// <summary>
	/// Ids, results and prices are ints in this class while RECEIPT, IAID and SIGNATURE are
	/// strings; IAID also appears on its own in S_SEND_PURCHASE_START_DATA.
	/// </summary>
	public int VIRTUAL_MONEY_ID;
	public string RECEIPT;
	public string IAID;
	public int RESULT;
	public string SIGNATURE;
	public int OS_ID;
	public int PRICE;
}

public class S_SEND_PURCHASE_START_DATA : JSONPack
{
	public string IAID;
}

public class S_SEND_SET_BIRTHDAY_DATA : JSONPack
{
	/// <summary>
	/// BIRTHDAY is free text; this class checks no format.
	/// </summary>
	public string BIRTHDAY;
}

public class S_SEND_VERSION_DATA : JSONPack
{
	public byte OS_ID;
}

public class S_SEND_SERIAL_NUMBER_DATA : JSONPack
{
	public string SERIAL;
}

public class S_SEND_QUEST_FIX_DATA : JSONPack
{
	public ushort QUEST_ID;
	public string FRIEND_ID;
	public bool IS_REVERSE;
}

public class S_SEND_QUEST_CONTINUE_DATA : JSONPack
{
	/// <summary>
	/// REMAIN_MONSTER is an int here and in the quest clear and interrupt classes, so all three
	/// accept the same range.
	/// </summary>
	public ushort QUEST_ID;
	public bool IS_EXTENDED;
	public int REMAIN_MONSTER;
}

public class S_SEND_QUEST_CLEAR_DATA : JSONPack
{
	/// <summary>
	/// QUEST_CORE_QUEST_ID uses short, while every other quest id field in this file is ushort; an
	/// id of 40000 fits a ushort but not a short.
	/// </summary>
	public short[] QUEST_CORE_QUEST_ID;
	public byte[] QUEST_CORE_CLEAR_RANK;
	public byte[] QUEST_CORE_SUBQUEST_STATE;
	public byte[] QUEST_CORE_REPLY_CLEAR_RANK;
	public byte[] QUEST_CORE_REPLY_SUBQUEST_STATE;
	public byte[] BASKET_CORE_BASKET_ID;
	public string[] BASKET_CORE_CONTAINER_ID;
	public string[] CONTAINER_CORE_CONTAINER_ID;
	public ushort[] CONTAINER_CORE_ITEM_ID;
	public byte[] CONTAINER_CORE_LEVEL;
	public uint[] CONTAINER_CORE_EXPERIENCE;
	public byte[] CONTAINER_CORE_LIMIT_BREAK;
	public ushort[] CONTAINER_CORE_PROPERTY_0;
	public ushort[] CONTAINER_CORE_PROPERTY_1;
	public ushort[] CONTAINER_CORE_PROPERTY_2;
	public ushort[] CONTAINER_CORE_PROPERTY_3;
	public ushort[] CONTAINER_CORE_PROPERTY_4;
	public string[] CONTAINER_CORE_ACQUIRED;
	public byte[] CONTAINER_CORE_FAVORITE_FLAG;
	public byte[] CONTAINER_CORE_COSTUME_ID;
	/// <summary>
	/// The three BOOTY amounts are int scalars, whereas BOOTY_QP_VALUES below is a ushort array.
	/// </summary>
	public int BOOTY_GAME_MONEY;
	public int BOOTY_VIRTUAL_MONEY;
	public int BOOTY_GACHA_POINT;
	public int REMAIN_MONSTER;
	/// <summary>
	/// Defeated monsters and treasure boxes are separate ushort arrays, not part of the container
	/// block.
	/// </summary>
	public ushort[] DEFEATED_MONSTER;
	public ushort[] GOT_TREASURE_BOX;
	public ushort[] BOOTY_QP_VALUES;
}

public class S_SEND_QUEST_INTERRUPT_DATA : JSONPack
{
	public byte[] BASKET_CORE_BASKET_ID;
	public string[] BASKET_CORE_CONTAINER_ID;
	public int REMAIN_MONSTER;
}

public class S_SEND_UPDATE_EDIT_DATA : JSONPack
{
	public byte[] COMMAND_ID;
	/// <summary>
	/// These five arrays repeat the fields of S_UT_CUSTOMER_AVAILABLE_CORE, and the CUSTOMER_CORE_
	/// arrays below repeat the four of S_UT_CUSTOMER_CORE.
	/// </summary>
	public byte[] CUSTOMER_AVAILABLE_CORE_CUSTOMER_AVAILABLE_ID;
	public byte[] CUSTOMER_AVAILABLE_CORE_CUSTOMER_ID;
	public string[] CUSTOMER_AVAILABLE_CORE_APPEAR_TIME;
	public string[] CUSTOMER_AVAILABLE_CORE_CLEAR_TIME;
	public ushort[] CUSTOMER_AVAILABLE_CORE_DELIVER_ID;
	/// <summary>
	/// The INTERCEPT fields are scalars, so this class carries at most one intercept record next to
	/// the customer arrays.
	/// </summary>
	public ushort INTERCEPT_QUEST_ID;
	public string INTERCEPT_APPEAR_DATE;
	public uint INTERCEPT_PROGRESS;
	public byte INTERCEPT_SCORE;
	public byte[] CUSTOMER_CORE_CUSTOMER_ID;
	public byte[] CUSTOMER_CORE_STATE;
	public byte[] CUSTOMER_CORE_DELIVER_COUNT;
	public string[] CUSTOMER_CORE_LAST_DELIVER_DATE;
	/// <summary>
	/// E_CUSTOMER_CORE_ has the customer block's fields except STATE, giving three arrays instead
	/// of four.
	/// </summary>
	public byte[] E_CUSTOMER_CORE_E_CUSTOMER_ID;
	public byte[] E_CUSTOMER_CORE_DELIVER_COUNT;
	public string[] E_CUSTOMER_CORE_LAST_DELIVER_DATE;
	public bool IS_EVENT_REQUEST;
}

public class S_SEND_REQUEST_DELIVERY_DATA : JSONPack
{
	public string[] CONTAINER_ID;
	/// <summary>
	/// CUSTOMER_AVAILABLE_ID is one byte, matching the element type in
	/// S_UT_CUSTOMER_AVAILABLE_CORE, but DELIVER_ID is an int here and a ushort there.
	/// </summary>
	public byte CUSTOMER_AVAILABLE_ID;
	public ushort COMPANIONSHIP;
	public int DELIVER_ID;
	public bool IS_TUTORIAL;
	public string[] CONTAINER_CORE_CONTAINER_ID;
	public ushort[] CONTAINER_CORE_ITEM_ID;
	public byte[] CONTAINER_CORE_LEVEL;
	public uint[] CONTAINER_CORE_EXPERIENCE;
	public byte[] CONTAINER_CORE_LIMIT_BREAK;
	public ushort[] CONTAINER_CORE_PROPERTY_0;
	public ushort[] CONTAINER_CORE_PROPERTY_1;
	public ushort[] CONTAINER_CORE_PROPERTY_2;
	public ushort[] CONTAINER_CORE_PROPERTY_3;
	public ushort[] CONTAINER_CORE_PROPERTY_4;
	public string[] CONTAINER_CORE_ACQUIRED;
	public byte[] CONTAINER_CORE_FAVORITE_FLAG;
	public byte[] CONTAINER_CORE_COSTUME_ID;
	public bool IS_EVENT;
}

public class S_SEND_CHALLENGE_ACHIEVEMENT_DATA : JSONPack
{
	public ushort CHALLENGE_ID;
	public string[] CONTAINER_CORE_CONTAINER_ID;
	public ushort[] CONTAINER_CORE_ITEM_ID;
	public byte[] CONTAINER_CORE_LEVEL;
	public uint[] CONTAINER_CORE_EXPERIENCE;
	public byte[] CONTAINER_CORE_LIMIT_BREAK;
	public ushort[] CONTAINER_CORE_PROPERTY_0;
	public ushort[] CONTAINER_CORE_PROPERTY_1;
	public ushort[] CONTAINER_CORE_PROPERTY_2;
	public ushort[] CONTAINER_CORE_PROPERTY_3;
	public ushort[] CONTAINER_CORE_PROPERTY_4;
	public string[] CONTAINER_CORE_ACQUIRED;
	public byte[] CONTAINER_CORE_FAVORITE_FLAG;
	public byte[] CONTAINER_CORE_COSTUME_ID;
}

public class S_SEND_START_INTERCEPT_DATA : JSONPack
{
	public ushort QUEST_ID;
	public byte PARTY_ID;
	public string FRIEND_ID;
	public bool IS_REVERSE;
}

public class S_SEND_PRESENT_CODE_DATA : JSONPack
{
	public string PRESENT_CODE;
}

public class S_SEND_UPDATE_LOCK_DATA : JSONPack
{
	public ulong CONTAINER_ID;
	public bool LOCK_STATE;
}

public class S_SEND_TIFANA_STORE_DATA : JSONPack
{
	public int STORE_TYPE;
	public int COMMODITY_ID;
	/// <summary>
	/// Payment is listed as container ids in string form, the same form the CONTAINER_CORE_ arrays
	/// use.
	/// </summary>
	public string[] CONTAINER_ID_PAY;
}

public class S_SEND_CHECK_LOTTERY_AVAILABLE_DATA : JSONPack
{
	public int[] LOT_TYPE;
	public int LOT_NUM;
}

public class S_SEND_LIMITED_SHOP_DATA : JSONPack
{
	public byte LIMITED_SHOP_ID;
}

/// <summary>
/// Same nine fields as S_SEND_UPDATE_PARTY_DATA, but a separate type, so code written for one does
/// not accept the other.
/// </summary>
public class S_SEND_TUTORIAL_UPDATE_PARTY_DATA : JSONPack
{
	public byte UPDATE_PARTY_ALL_CURRENT_PARTY_ID;
	public byte[] UPDATE_PARTY_ALL_PARTY_ID;
	public byte[] UPDATE_PARTY_ALL_CHARACTER_0;
	public byte[] UPDATE_PARTY_ALL_CHARACTER_1;
	public byte[] UPDATE_PARTY_ALL_CHARACTER_2;
	public byte[] UPDATE_PARTY_ALL_CHARACTER_ID;
	public string[] UPDATE_PARTY_ALL_WEAPON;
	public string[] UPDATE_PARTY_ALL_PROTECTOR;
	public string[] UPDATE_PARTY_ALL_ACCESSORY;
}

public class S_SEND_HUNT_FREE_CHECK_DATA : JSONPack
{
	public ushort HUNT_REQUEST_ID;
}

/// <summary>
/// Follows the quest start and fix pair, with HUNT_REQUEST_ID added and IS_HUNT_FREE where those
/// classes have IS_REVERSE.
/// </summary>
public class S_SEND_HUNT_START_DATA : JSONPack
{
	public ushort HUNT_REQUEST_ID;
	public ushort QUEST_ID;
	public byte PARTY_ID;
	public string FRIEND_ID;
	public bool IS_HUNT_FREE;
}

public class S_SEND_HUNT_FIX_DATA : JSONPack
{
	public ushort HUNT_REQUEST_ID;
	public ushort QUEST_ID;
	public string FRIEND_ID;
	public bool IS_HUNT_FREE;
}

public class S_UT_PLAYER_BASE
{
	public string NAME;
	public byte RANK;
	public uint EXP;
	/// <summary>
	/// The capacities and FRIEND_CAPACITY_ADD are ushort, so each tops out at 65535.
	/// </summary>
	public ushort CONTAINER_CAPACITY;
	public ushort FRIEND_CAPACITY;
	public ushort FRIEND_CAPACITY_ADD;

	/// <summary>
	/// Writes one unlabelled log entry per field in declaration order, six in all.
	/// </summary>
	public void Print()
	{
		UnityEngine.Debug.Log(NAME);
		UnityEngine.Debug.Log(RANK);
		UnityEngine.Debug.Log(EXP);
		UnityEngine.Debug.Log(CONTAINER_CAPACITY);
		UnityEngine.Debug.Log(FRIEND_CAPACITY);
		UnityEngine.Debug.Log(FRIEND_CAPACITY_ADD);
	}
}

/// <summary>
/// Gear is split into three numbered slots per kind, matching CHARACTER_0 to CHARACTER_2.
/// </summary>
public class S_UT_PARTY_CORE
{
	public byte[] PARTY_ID;
	public byte[] CHARACTER_0;
	public byte[] CHARACTER_1;
	public byte[] CHARACTER_2;
	public string[] WEAPON_0;
	public string[] WEAPON_1;
	public string[] WEAPON_2;
	public string[] PROTECTOR_0;
	public string[] PROTECTOR_1;
	public string[] PROTECTOR_2;
	public string[] ACCESSORY_0;
	public string[] ACCESSORY_1;
	public string[] ACCESSORY_2;

	/// <summary>
	/// Each array is passed whole to Debug.Log, which logs the argument's ToString result; for an
	/// array that is its type name rather than its elements.
	/// </summary>
	public void Print()
	{
		UnityEngine.Debug.Log(PARTY_ID);
		UnityEngine.Debug.Log(CHARACTER_0);
		UnityEngine.Debug.Log(CHARACTER_1);
		UnityEngine.Debug.Log(CHARACTER_2);
		UnityEngine.Debug.Log(WEAPON_0);
		UnityEngine.Debug.Log(WEAPON_1);
		UnityEngine.Debug.Log(WEAPON_2);
		UnityEngine.Debug.Log(PROTECTOR_0);
		UnityEngine.Debug.Log(PROTECTOR_1);
		UnityEngine.Debug.Log(PROTECTOR_2);
		UnityEngine.Debug.Log(ACCESSORY_0);
		UnityEngine.Debug.Log(ACCESSORY_1);
		UnityEngine.Debug.Log(ACCESSORY_2);
	}
}

/// <summary>
/// Field names and element types match the CONTAINER_CORE_ blocks of the S_SEND_ classes with the
/// prefix removed.
/// </summary>
public class S_UT_CONTAINER_CORE
{
	public string[] CONTAINER_ID;
	public ushort[] ITEM_ID;
	public byte[] LEVEL;
	public uint[] EXPERIENCE;
	public byte[] LIMIT_BREAK;
	public ushort[] PROPERTY_0;
	public ushort[] PROPERTY_1;
	public ushort[] PROPERTY_2;
	public ushort[] PROPERTY_3;
	public ushort[] PROPERTY_4;
	public string[] ACQUIRED;
	public byte[] FAVORITE_FLAG;
	public byte[] COSTUME_ID;

	public void Print()
	{
		UnityEngine.Debug.Log(CONTAINER_ID);
		UnityEngine.Debug.Log(ITEM_ID);
		UnityEngine.Debug.Log(LEVEL);
		UnityEngine.Debug.Log(EXPERIENCE);
		UnityEngine.Debug.Log(LIMIT_BREAK);
		UnityEngine.Debug.Log(PROPERTY_0);
		UnityEngine.Debug.Log(PROPERTY_1);
		UnityEngine.Debug.Log(PROPERTY_2);
		UnityEngine.Debug.Log(PROPERTY_3);
		UnityEngine.Debug.Log(PROPERTY_4);
		UnityEngine.Debug.Log(ACQUIRED);
		UnityEngine.Debug.Log(FAVORITE_FLAG);
		UnityEngine.Debug.Log(COSTUME_ID);
	}
}

public class S_UT_BASKET_CORE
{
	public byte[] BASKET_ID;
	public string[] CONTAINER_ID;

	public void Print()
	{
		UnityEngine.Debug.Log(BASKET_ID);
		UnityEngine.Debug.Log(CONTAINER_ID);
	}
}

public class S_UT_CHARACTER_CORE
{
	public byte[] CHARACTER_ID;
	public byte[] LEVEL;
	public byte[] FLAG;
	/// <summary>
	/// COMPANIONSHIP is a ushort array here, matching the single ushort COMPANIONSHIP in
	/// S_SEND_REQUEST_DELIVERY_DATA.
	/// </summary>
	public ushort[] COMPANIONSHIP;
	public string[] WEAPON;
	public string[] PROTECTOR;
	public string[] ACCESSORY;
	public ushort[] EVENT_POINT_0;
	public ushort[] EVENT_POINT_1;
	public ushort[] EVENT_POINT_2;

	public void Print()
	{
		UnityEngine.Debug.Log(CHARACTER_ID);
		UnityEngine.Debug.Log(LEVEL);
		UnityEngine.Debug.Log(FLAG);
		UnityEngine.Debug.Log(COMPANIONSHIP);
		UnityEngine.Debug.Log(WEAPON);
		UnityEngine.Debug.Log(PROTECTOR);
		UnityEngine.Debug.Log(ACCESSORY);
		UnityEngine.Debug.Log(EVENT_POINT_0);
		UnityEngine.Debug.Log(EVENT_POINT_1);
		UnityEngine.Debug.Log(EVENT_POINT_2);
	}
}

public class S_UT_RECIPE_CORE
{
	public byte[] FLAG;

	public void Print()
	{
		UnityEngine.Debug.Log(FLAG);
	}
}

public class S_UT_RECIPE_BOOK_CORE
{
	public ushort[] RECIPE_BOOK_ID;
	public byte[] STATE;

	public void Print()
	{
		UnityEngine.Debug.Log(RECIPE_BOOK_ID);
		UnityEngine.Debug.Log(STATE);
	}
}

/// <summary>
/// Carries the same five PROPERTY arrays as the container block, with START_TIME held as text.
/// </summary>
public class S_UT_MIX_CORE
{
	public byte[] MIX_ID;
	public byte[] KIND;
	public byte[] STATE;
	public ushort[] RECIPE_ID;
	public string[] START_TIME;
	public byte[] QUALITY;
	public ushort[] PROPERTY_0;
	public ushort[] PROPERTY_1;
	public ushort[] PROPERTY_2;
	public ushort[] PROPERTY_3;
	public ushort[] PROPERTY_4;
	public byte[] NUM;
	public byte[] SUCCESS;

	public void Print()
	{
		UnityEngine.Debug.Log(MIX_ID);
		UnityEngine.Debug.Log(KIND);
		UnityEngine.Debug.Log(STATE);
		UnityEngine.Debug.Log(RECIPE_ID);
		UnityEngine.Debug.Log(START_TIME);
		UnityEngine.Debug.Log(QUALITY);
		UnityEngine.Debug.Log(PROPERTY_0);
		UnityEngine.Debug.Log(PROPERTY_1);
		UnityEngine.Debug.Log(PROPERTY_2);
		UnityEngine.Debug.Log(PROPERTY_3);
		UnityEngine.Debug.Log(PROPERTY_4);
		UnityEngine.Debug.Log(NUM);
		UnityEngine.Debug.Log(SUCCESS);
	}
}

public class S_UT_EVENT_CORE
{
	public byte[] FLAG;
	public int[] VALUE;
	/// <summary>
	/// HOM_SEX is a single byte beside two arrays, so Print logs its number while the arrays go
	/// through as objects.
	/// </summary>
	public byte HOM_SEX;

	public void Print()
	{
		UnityEngine.Debug.Log(FLAG);
		UnityEngine.Debug.Log(VALUE);
		UnityEngine.Debug.Log(HOM_SEX);
	}
}

public class S_UT_WORLD_CORE
{
	public byte[] WORLD_ID;
	public byte[] STATE;

	public void Print()
	{
		UnityEngine.Debug.Log(WORLD_ID);
		UnityEngine.Debug.Log(STATE);
	}
}

public class S_UT_CUSTOMER_CORE
{
	public byte[] CUSTOMER_ID;
	public byte[] STATE;
	public byte[] DELIVER_COUNT;
	public string[] LAST_DELIVER_DATE;

	public void Print()
	{
		UnityEngine.Debug.Log(CUSTOMER_ID);
		UnityEngine.Debug.Log(STATE);
		UnityEngine.Debug.Log(DELIVER_COUNT);
		UnityEngine.Debug.Log(LAST_DELIVER_DATE);
	}
}

public class S_UT_CUSTOMER_AVAILABLE_CORE
{
	public byte[] CUSTOMER_AVAILABLE_ID;
	public byte[] CUSTOMER_ID;
	public string[] APPEAR_TIME;
	public string[] CLEAR_TIME;
	public ushort[] DELIVER_ID;

	public void Print()
	{
		UnityEngine.Debug.Log(CUSTOMER_AVAILABLE_ID);
		UnityEngine.Debug.Log(CUSTOMER_ID);
		UnityEngine.Debug.Log(APPEAR_TIME);
		UnityEngine.Debug.Log(CLEAR_TIME);
		UnityEngine.Debug.Log(DELIVER_ID);
	}
}

public class S_UT_BUILDING_CORE
{
	public byte[] BUILDING_ID;
	public byte[] STATE;

	public void Print()
	{
		UnityEngine.Debug.Log(BUILDING_ID);
		UnityEngine.Debug.Log(STATE);
	}
}

public class S_UT_CHALLENGE_CORE
{
	public ushort[] CHALLENGE_ID;
	public byte[] STATE;
	/// <summary>
	/// CLEAR_DATE is text, like the other date and time fields in these classes.
	/// </summary>
	public string[] CLEAR_DATE;

	public void Print()
	{
		UnityEngine.Debug.Log(CHALLENGE_ID);
		UnityEngine.Debug.Log(STATE);
		UnityEngine.Debug.Log(CLEAR_DATE);
	}
}
