	/// <summary>
	/// Plain data classes, each deriving from JSONPack, that hold values as public fields and have
	/// no logic apart from a few GET_ methods. Where a class stores related values as parallel
	/// arrays sharing a prefix, such as PRIZE_ or PRESENT_, its GET_ method builds a fresh S_UT_
	/// object and copies each array reference into the matching field, so callers can take the
	/// group as one value. No method here checks lengths, nulls or ranges, so whatever the fields
	/// hold is passed on as it is.
	/// </summary>
	public class S_RECV_LOGIN_RESUME_DATA : JSONPack
	{
		/* LOGIN_BONUS */ public int LOGIN_BONUS;
	}

	/// <summary>
	/// Declares no fields, so any data it carries is what it inherits from JSONPack; the same holds
	/// for the other empty classes below.
	/// </summary>
	public class S_RECV_COMMENT_DATA : JSONPack
	{
	}

	public class S_RECV_SHOP_COMMAND_DATA : JSONPack
	{
		/* CURRENT_NUM */ public int CURRENT_NUM;
		/* CURRENT_VIRTUAL_MONEY */ public int CURRENT_VIRTUAL_MONEY;
	}

	public class S_RECV_BUY_VIRTUAL_MONEY_DATA : JSONPack
	{
		/* CURRENT_VIRTUAL_MONEY */ public int CURRENT_VIRTUAL_MONEY;
		/* TOTAL_COST */ public int TOTAL_COST;
		/* RESULT */ public int RESULT;
	}

	public class S_RECV_GET_PURCHASE_ID_DATA : JSONPack
	{
		/* IAID */ public string IAID;
		/* TOTAL_PRICE */ public int TOTAL_PRICE;
		/* LIMIT_PRICE */ public int LIMIT_PRICE;
	}

	public class S_RECV_PURCHASE_START_DATA : JSONPack
	{
	}

	public class S_RECV_SET_BIRTHDAY_DATA : JSONPack
	{
		/* USER_AGE */ public int USER_AGE;
		/* LIMIT_PRICE */ public int LIMIT_PRICE;
	}

	/// <summary>
	/// CODE_KEY and INITIALIZATION_VECTOR are kept as raw byte arrays, the same pair of fields that
	/// S_RECV_GET_CODE_DATA_DATA declares.
	/// </summary>
	public class S_RECV_VERSION_DATA : JSONPack
	{
		/* CODE_KEY */ public byte[] CODE_KEY;
		/* INITIALIZATION_VECTOR */ public byte[] INITIALIZATION_VECTOR;
		/* NO_VOICE */ public byte NO_VOICE;
	}

	public class S_RECV_GET_CODE_DATA_DATA : JSONPack
	{
		/* CODE_KEY */ public byte[] CODE_KEY;
		/* INITIALIZATION_VECTOR */ public byte[] INITIALIZATION_VECTOR;
	}

	public class S_RECV_LOTTERY_SP_VALID_DATA : JSONPack
	{
	}

	public class S_RECV_SERIAL_NUMBER_DATA : JSONPack
	{
		/* PRIZE_PRIZE_TYPE */ public int[] PRIZE_PRIZE_TYPE;
		/* PRIZE_TABLE_ID */ public int[] PRIZE_TABLE_ID;
		/* PRIZE_TABLE_ROW */ public int[] PRIZE_TABLE_ROW;
		/* PRIZE_MESSAGE */ public string[] PRIZE_MESSAGE;
	
		/* PRIZE */
		public S_UT_PRIZE GET_PRIZE()
		{
			// Each call makes a new S_UT_PRIZE, but the four arrays are assigned by reference, so
			// the result shares them with this object and a change to an element through either
			// one shows in the other. Null fields stay null, and arrays of unequal length are
			// passed on unchecked.
			S_UT_PRIZE obj = new S_UT_PRIZE();
			obj.PRIZE_TYPE = this.PRIZE_PRIZE_TYPE;
			obj.TABLE_ID = this.PRIZE_TABLE_ID;
			obj.TABLE_ROW = this.PRIZE_TABLE_ROW;
			obj.MESSAGE = this.PRIZE_MESSAGE;
			return obj;
		}
	}

	public class S_RECV_QUEST_SELECT_DATA : JSONPack
	{
		/* TOP_INFO */ public string[] TOP_INFO;
		/* LOGIN_BONUS */ public int LOGIN_BONUS;
	}

	public class S_RECV_QUEST_FIX_DATA : JSONPack
	{
		/* IS_ITEM_QUALITY_BOOST */ public bool IS_ITEM_QUALITY_BOOST;
	}

	public class S_RECV_AREA_OPEN_DATA : JSONPack
	{
		/* AREA_ID */ public ushort[] AREA_ID;
		/* REVERSE_AREA_ID */ public ushort[] REVERSE_AREA_ID;
	}

	public class S_RECV_QUEST_CONTINUE_DATA : JSONPack
	{
		/* CURRENT_VIRTUAL_MONEY */ public int CURRENT_VIRTUAL_MONEY;
	}

	public class S_RECV_QUEST_CLEAR_DATA : JSONPack
	{
		/* NEXT_QUEST */ public int NEXT_QUEST;
		/* PRESENT_NUM */ public int PRESENT_NUM;
	}

	public class S_RECV_QUEST_INTERRUPT_DATA : JSONPack
	{
	}

	public class S_RECV_UPDATE_EDIT_DATA : JSONPack
	{
	}

	public class S_RECV_REQUEST_DELIVERY_DATA : JSONPack
	{
		/* CONTAINER_ID */ public string[] CONTAINER_ID;
	}

	public class S_RECV_CHALLENGE_ACHIEVEMENT_DATA : JSONPack
	{
		/* CONTAINER_ID */ public string[] CONTAINER_ID;
	}

	public class S_RECV_START_INTERCEPT_DATA : JSONPack
	{
	}

	public class S_RECV_CLEAR_INTERCEPT_DATA : JSONPack
	{
	}

	public class S_RECV_PRESENT_CODE_DATA : JSONPack
	{
		/* PRIZE_PRIZE_TYPE */ public int[] PRIZE_PRIZE_TYPE;
		/* PRIZE_TABLE_ID */ public int[] PRIZE_TABLE_ID;
		/* PRIZE_TABLE_ROW */ public int[] PRIZE_TABLE_ROW;
		/* PRIZE_MESSAGE */ public string[] PRIZE_MESSAGE;
	
		/* PRIZE */
		public S_UT_PRIZE GET_PRIZE()
		{
			// Same mapping as the GET_PRIZE of S_RECV_SERIAL_NUMBER_DATA: a fresh S_UT_PRIZE whose
			// arrays are the very arrays of this object, not copies.
			S_UT_PRIZE obj = new S_UT_PRIZE();
			obj.PRIZE_TYPE = this.PRIZE_PRIZE_TYPE;
			obj.TABLE_ID = this.PRIZE_TABLE_ID;
			obj.TABLE_ROW = this.PRIZE_TABLE_ROW;
			obj.MESSAGE = this.PRIZE_MESSAGE;
			return obj;
		}
	}

	public class S_RECV_UPDATE_LOCK_DATA : JSONPack
	{
	}

	public class S_RECV_START_CAMPAIGN_DATA : JSONPack
	{
		/* TOP_BANNER */ public int[] TOP_BANNER;
	}

	public class S_RECV_CHECK_USER_DATA : JSONPack
	{
		/* RESULT */ public int RESULT;
	}

	public class S_RECV_CHECK_EVENTREQUEST_DATA : JSONPack
	{
		/* EVENT_REQUEST_ID_ID */ public int[] EVENT_REQUEST_ID_ID;
		/* EVENT_REQUEST_ID_LINK */ public int[] EVENT_REQUEST_ID_LINK;
		/* EVENT_REQUEST_ID_EP */ public int[] EVENT_REQUEST_ID_EP;
	
		/* EVENT_REQUEST_ID */
		public S_UT_EVENT_REQUEST_ID GET_EVENT_REQUEST_ID()
		{
			// The three EVENT_REQUEST_ID_ arrays are handed over by reference into a new
			// S_UT_EVENT_REQUEST_ID; for example, if ID has three entries and EP has two, the
			// result keeps both lengths as they are.
			S_UT_EVENT_REQUEST_ID obj = new S_UT_EVENT_REQUEST_ID();
			obj.ID = this.EVENT_REQUEST_ID_ID;
			obj.LINK = this.EVENT_REQUEST_ID_LINK;
			obj.EP = this.EVENT_REQUEST_ID_EP;
			return obj;
		}
	}

	public class S_RECV_TIFANA_STORE_DATA : JSONPack
	{
		/* CONTAINER_ID_PURCHASE */ public string[] CONTAINER_ID_PURCHASE;
		/* CURRENT_VIRTUAL_MONEY */ public int CURRENT_VIRTUAL_MONEY;
		/* CURRENT_PAMELA_POINT */ public int CURRENT_PAMELA_POINT;
		/* CURRENT_QP */ public int CURRENT_QP;
	}

	public class S_RECV_CHECK_LOTTERY_AVAILABLE_DATA : JSONPack
	{
		/* IS_AVAILABLE */ public byte[] IS_AVAILABLE;
	}

	public class S_RECV_LIMITED_SHOP_DATA : JSONPack
	{
		/* PRESENT_TIME */ public string[] PRESENT_TIME;
		/* PRESENT_SERVER_TIME */ public string PRESENT_SERVER_TIME;
		/* PRESENT_NAME */ public string[] PRESENT_NAME;
		/* PRESENT_TYPE */ public byte[] PRESENT_TYPE;
		/* PRESENT_SLOT_ID */ public uint[] PRESENT_SLOT_ID;
		/* PRESENT_PARAM0 */ public ushort[] PRESENT_PARAM0;
		/* PRESENT_AMOUNT */ public uint[] PRESENT_AMOUNT;
		/* PRESENT_TABLE_ID */ public int[] PRESENT_TABLE_ID;
		/* PRESENT_COMMENT */ public string[] PRESENT_COMMENT;
		/* LIMITED_SHOP_FLAG */ public byte LIMITED_SHOP_FLAG;
		/* CONTAINER_CAPACITY */ public ushort CONTAINER_CAPACITY;
	
		/* PRESENT */
		public S_UT_PRESENT GET_PRESENT()
		{
			// Nine PRESENT_ fields go into the new S_UT_PRESENT. PRESENT_SERVER_TIME is a single
			// string rather than an array, so SERVER_TIME is one value for the whole set.
			// LIMITED_SHOP_FLAG and CONTAINER_CAPACITY are not carried over and must be read from
			// this object directly.
			S_UT_PRESENT obj = new S_UT_PRESENT();
			obj.TIME = this.PRESENT_TIME;
			obj.SERVER_TIME = this.PRESENT_SERVER_TIME;
			obj.NAME = this.PRESENT_NAME;
			obj.TYPE = this.PRESENT_TYPE;
			obj.SLOT_ID = this.PRESENT_SLOT_ID;
			obj.PARAM0 = this.PRESENT_PARAM0;
			obj.AMOUNT = this.PRESENT_AMOUNT;
			obj.TABLE_ID = this.PRESENT_TABLE_ID;
			obj.COMMENT = this.PRESENT_COMMENT;
			return obj;
		}
	}

	public class S_RECV_TUTORIAL_UPDATE_PARTY_DATA : JSONPack
	{
	}

	public class S_RECV_COLLABORATION_DATA : JSONPack
	{
		/* COLLABO_SERIAL_ID */ public ushort[] COLLABO_SERIAL_ID;
		/* COLLABO_SERIAL_KEY */ public string[] COLLABO_SERIAL_KEY;
		/* BANNER_ID */ public int[] BANNER_ID;
	}

	public class S_RECV_HUNT_FREE_CHECK_DATA : JSONPack
	{
		/* IS_HUNT_FREE */ public bool IS_HUNT_FREE;
		/* IS_HUNT_TIME_OVER */ public bool IS_HUNT_TIME_OVER;
	}

	public class S_RECV_HUNT_START_DATA : JSONPack
	{
	}

	public class S_RECV_HUNT_FIX_DATA : JSONPack
	{
		/* IS_ITEM_QUALITY_BOOST */ public bool IS_ITEM_QUALITY_BOOST;
	}
