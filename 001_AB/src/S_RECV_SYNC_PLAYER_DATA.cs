/*
 * Carries one sync of player state as flat public fields on a JSONPack subclass, each named with
 * the prefix of the group it belongs to, and offers one GET_ method per group that builds a fresh
 * S_UT_ object from that group's fields. Some groups are scalars copied one to one; most are sets
 * of arrays whose references are handed over as they stand. A few groups have no getter at all.
 * The getters only read fields, so they can be called in any order and as often as needed.
 */
using UnityEngine;

/// <summary>
/// Each getter reads only the fields with its own prefix. A field added to a group therefore also
/// needs a line in the matching object initializer; otherwise that member of the S_UT_ object is
/// left as its constructor set it.
/// </summary>
public class S_RECV_SYNC_PLAYER_DATA : JSONPack
{
	#region PlayerBase
	/// <summary>
	/// Strings and arrays in this class that were never assigned stay null, the default for
	/// reference fields, and every getter passes such a null on unchanged.
	/// </summary>
	public string PLAYER_BASE_NAME;
	/// <summary>
	/// RANK fits 0 to 255 as a byte; numeric fields that were never assigned stay 0 and are copied
	/// as 0.
	/// </summary>
	public byte PLAYER_BASE_RANK;
	public uint PLAYER_BASE_EXP;
	public ushort PLAYER_BASE_CONTAINER_CAPACITY;
	public ushort PLAYER_BASE_FRIEND_CAPACITY;
	/// <summary>
	/// FRIEND_CAPACITY_ADD is kept apart from FRIEND_CAPACITY and copied separately; no sum of the
	/// two is formed here.
	/// </summary>
	public ushort PLAYER_BASE_FRIEND_CAPACITY_ADD;
	
	/// <summary>
	/// Builds a new S_UT_PLAYER_BASE on every call, so two calls give two separate objects. The
	/// result gets no reference back to this instance, and its values are numbers or an immutable
	/// string.
	/// </summary>
	public S_UT_PLAYER_BASE GET_PLAYER_BASE()
	{
		return new S_UT_PLAYER_BASE()
		{ 
			NAME = PLAYER_BASE_NAME,
			RANK = PLAYER_BASE_RANK,
			EXP = PLAYER_BASE_EXP,
			CONTAINER_CAPACITY = PLAYER_BASE_CONTAINER_CAPACITY,
			FRIEND_CAPACITY = PLAYER_BASE_FRIEND_CAPACITY,
			FRIEND_CAPACITY_ADD = PLAYER_BASE_FRIEND_CAPACITY_ADD
		};
	}
	#endregion
	
	#region PlayerFluctuate
	/// <summary>
	/// Money and point totals are unsigned 32-bit, 0 to 4,294,967,295, and cannot be negative here.
	/// </summary>
	public uint PLAYER_FLUCTUATE_GAME_MONEY;
	public uint PLAYER_FLUCTUATE_VIRTUAL_MONEY;
	public uint PLAYER_FLUCTUATE_GACHA_POINT;
	public byte PLAYER_FLUCTUATE_PARTY_ID;
	public ushort PLAYER_FLUCTUATE_NORMAL_BOX_NUM;
	public ushort PLAYER_FLUCTUATE_RARE_BOX_NUM;
	/// <summary>
	/// The three LAST_DELIVER_EVENT_ID slots are separate byte fields, not an array, so each is
	/// copied by name; a fourth slot would need its own field and initializer line.
	/// </summary>
	public byte PLAYER_FLUCTUATE_LAST_DELIVER_EVENT_ID_0;
	public byte PLAYER_FLUCTUATE_LAST_DELIVER_EVENT_ID_1;
	public byte PLAYER_FLUCTUATE_LAST_DELIVER_EVENT_ID_2;
	/// <summary>
	/// These counts are signed 16-bit, from -32,768 to 32,767, unlike the unsigned counters around
	/// them, and a negative value is carried through as it stands.
	/// </summary>
	public short PLAYER_FLUCTUATE_CHALLENGE_CLEAR_NUM;
	public short PLAYER_FLUCTUATE_ITEM_NUM;
	public short PLAYER_FLUCTUATE_EVENT_NUM;
	public short PLAYER_FLUCTUATE_DRESS_UP_NUM;
	/// <summary>
	/// Skill counts are split into six fields by letter suffix and copied one to one; no total is
	/// computed.
	/// </summary>
	public short PLAYER_FLUCTUATE_SKILL_NUM_SSS;
	public short PLAYER_FLUCTUATE_SKILL_NUM_SS;
	public short PLAYER_FLUCTUATE_SKILL_NUM_S;
	public short PLAYER_FLUCTUATE_SKILL_NUM_A;
	public short PLAYER_FLUCTUATE_SKILL_NUM_B;
	public short PLAYER_FLUCTUATE_SKILL_NUM_C;
	public ushort PLAYER_FLUCTUATE_LAST_MAIN_QUEST;
	public ushort PLAYER_FLUCTUATE_LOTTERY_TICKET;
	public ushort PLAYER_FLUCTUATE_LP_TICKET;
	public ushort PLAYER_FLUCTUATE_RANKING;
	public byte PLAYER_FLUCTUATE_RANKING_GROUP;
	public ushort PLAYER_FLUCTUATE_PLAYING_REQUEST_ID;
	public ushort PLAYER_FLUCTUATE_PRE_TERM_RANKING;
	public byte PLAYER_FLUCTUATE_PRE_TERM_GROUP;
	public ushort PLAYER_FLUCTUATE_PRE_TERM_REQUEST_ID;
	public uint PLAYER_FLUCTUATE_PAMELA_POINT;
	public uint PLAYER_FLUCTUATE_QP;
	
	/// <summary>
	/// Every PLAYER_FLUCTUATE_ field maps to the member of the same name with the prefix dropped;
	/// for example, PLAYER_FLUCTUATE_QP becomes QP.
	/// </summary>
	public S_UT_PLAYER_FLUCTUATE GET_PLAYER_FLUCTUATE()
	{
		return new S_UT_PLAYER_FLUCTUATE()
		{ 
			GAME_MONEY = PLAYER_FLUCTUATE_GAME_MONEY,
			VIRTUAL_MONEY = PLAYER_FLUCTUATE_VIRTUAL_MONEY,
			GACHA_POINT = PLAYER_FLUCTUATE_GACHA_POINT,
			PARTY_ID = PLAYER_FLUCTUATE_PARTY_ID,
			NORMAL_BOX_NUM = PLAYER_FLUCTUATE_NORMAL_BOX_NUM,
			RARE_BOX_NUM = PLAYER_FLUCTUATE_RARE_BOX_NUM,
			LAST_DELIVER_EVENT_ID_0 = PLAYER_FLUCTUATE_LAST_DELIVER_EVENT_ID_0,
			LAST_DELIVER_EVENT_ID_1 = PLAYER_FLUCTUATE_LAST_DELIVER_EVENT_ID_1,
			LAST_DELIVER_EVENT_ID_2 = PLAYER_FLUCTUATE_LAST_DELIVER_EVENT_ID_2,
			CHALLENGE_CLEAR_NUM = PLAYER_FLUCTUATE_CHALLENGE_CLEAR_NUM,
			ITEM_NUM = PLAYER_FLUCTUATE_ITEM_NUM,
			EVENT_NUM = PLAYER_FLUCTUATE_EVENT_NUM,
			DRESS_UP_NUM = PLAYER_FLUCTUATE_DRESS_UP_NUM,
			SKILL_NUM_SSS = PLAYER_FLUCTUATE_SKILL_NUM_SSS,
			SKILL_NUM_SS = PLAYER_FLUCTUATE_SKILL_NUM_SS,
			SKILL_NUM_S = PLAYER_FLUCTUATE_SKILL_NUM_S,
			SKILL_NUM_A = PLAYER_FLUCTUATE_SKILL_NUM_A,
			SKILL_NUM_B = PLAYER_FLUCTUATE_SKILL_NUM_B,
			SKILL_NUM_C = PLAYER_FLUCTUATE_SKILL_NUM_C,
			LAST_MAIN_QUEST = PLAYER_FLUCTUATE_LAST_MAIN_QUEST,
			LOTTERY_TICKET = PLAYER_FLUCTUATE_LOTTERY_TICKET,
			LP_TICKET = PLAYER_FLUCTUATE_LP_TICKET,
			RANKING = PLAYER_FLUCTUATE_RANKING,
			RANKING_GROUP = PLAYER_FLUCTUATE_RANKING_GROUP,
			PLAYING_REQUEST_ID = PLAYER_FLUCTUATE_PLAYING_REQUEST_ID,
			PRE_TERM_RANKING = PLAYER_FLUCTUATE_PRE_TERM_RANKING,
			PRE_TERM_GROUP = PLAYER_FLUCTUATE_PRE_TERM_GROUP,
			PRE_TERM_REQUEST_ID = PLAYER_FLUCTUATE_PRE_TERM_REQUEST_ID,
			PAMELA_POINT = PLAYER_FLUCTUATE_PAMELA_POINT,
			QP = PLAYER_FLUCTUATE_QP
		};
	}
	#endregion
	
	#region PartyCore
	/// <summary>
	/// PartyCore is a set of arrays, and nothing here checks that they are non-null or of equal
	/// length.
	/// </summary>
	public byte[] PARTY_CORE_PARTY_ID;
	public byte[] PARTY_CORE_CHARACTER_0;
	public byte[] PARTY_CORE_CHARACTER_1;
	public byte[] PARTY_CORE_CHARACTER_2;
	public string[] PARTY_CORE_WEAPON_0;
	public string[] PARTY_CORE_WEAPON_1;
	public string[] PARTY_CORE_WEAPON_2;
	public string[] PARTY_CORE_PROTECTOR_0;
	public string[] PARTY_CORE_PROTECTOR_1;
	public string[] PARTY_CORE_PROTECTOR_2;
	public string[] PARTY_CORE_ACCESSORY_0;
	public string[] PARTY_CORE_ACCESSORY_1;
	public string[] PARTY_CORE_ACCESSORY_2;
	
	/// <summary>
	/// Hands each array reference to the new S_UT_PARTY_CORE without copying it or checking its
	/// length. Suppose a caller indexes several of these arrays with one index, PARTY_ID has 3
	/// entries and CHARACTER_0 has 2: index 2 then throws IndexOutOfRangeException on the shorter
	/// array.
	/// </summary>
	public S_UT_PARTY_CORE GET_PARTY_CORE()
	{
		return new S_UT_PARTY_CORE()
		{ 
			PARTY_ID = PARTY_CORE_PARTY_ID,
			CHARACTER_0 = PARTY_CORE_CHARACTER_0,
			CHARACTER_1 = PARTY_CORE_CHARACTER_1,
			CHARACTER_2 = PARTY_CORE_CHARACTER_2,
			WEAPON_0 = PARTY_CORE_WEAPON_0,
			WEAPON_1 = PARTY_CORE_WEAPON_1,
			WEAPON_2 = PARTY_CORE_WEAPON_2,
			PROTECTOR_0 = PARTY_CORE_PROTECTOR_0,
			PROTECTOR_1 = PARTY_CORE_PROTECTOR_1,
			PROTECTOR_2 = PARTY_CORE_PROTECTOR_2,
			ACCESSORY_0 = PARTY_CORE_ACCESSORY_0,
			ACCESSORY_1 = PARTY_CORE_ACCESSORY_1,
			ACCESSORY_2 = PARTY_CORE_ACCESSORY_2
		};
	}
	#endregion
	
	#region ContainerCore
	/// <summary>
	/// Container ids are strings, while ITEM_ID values are unsigned 16-bit, 0 to 65,535.
	/// </summary>
	public string[] CONTAINER_CORE_CONTAINER_ID;
	public ushort[] CONTAINER_CORE_ITEM_ID;
	public byte[] CONTAINER_CORE_LEVEL;
	public uint[] CONTAINER_CORE_EXPERIENCE;
	public byte[] CONTAINER_CORE_LIMIT_BREAK;
	/// <summary>
	/// The five PROPERTY slots are five separate arrays, not one two-dimensional array, so each is
	/// assigned on its own line in the getter.
	/// </summary>
	public ushort[] CONTAINER_CORE_PROPERTY_0;
	public ushort[] CONTAINER_CORE_PROPERTY_1;
	public ushort[] CONTAINER_CORE_PROPERTY_2;
	public ushort[] CONTAINER_CORE_PROPERTY_3;
	public ushort[] CONTAINER_CORE_PROPERTY_4;
	/// <summary>
	/// ACQUIRED stays as text; no date parsing or validation happens in this class.
	/// </summary>
	public string[] CONTAINER_CORE_ACQUIRED;
	public byte[] CONTAINER_CORE_FAVORITE_FLAG;
	public byte[] CONTAINER_CORE_COSTUME_ID;
	
	/// <summary>
	/// Follows the same pattern as the other array getters: each call builds a fresh wrapper over
	/// the existing arrays.
	/// </summary>
	public S_UT_CONTAINER_CORE GET_CONTAINER_CORE()
	{
		return new S_UT_CONTAINER_CORE()
		{ 
			CONTAINER_ID = CONTAINER_CORE_CONTAINER_ID,
			ITEM_ID = CONTAINER_CORE_ITEM_ID,
			LEVEL = CONTAINER_CORE_LEVEL,
			EXPERIENCE = CONTAINER_CORE_EXPERIENCE,
			LIMIT_BREAK = CONTAINER_CORE_LIMIT_BREAK,
			PROPERTY_0 = CONTAINER_CORE_PROPERTY_0,
			PROPERTY_1 = CONTAINER_CORE_PROPERTY_1,
			PROPERTY_2 = CONTAINER_CORE_PROPERTY_2,
			PROPERTY_3 = CONTAINER_CORE_PROPERTY_3,
			PROPERTY_4 = CONTAINER_CORE_PROPERTY_4,
			ACQUIRED = CONTAINER_CORE_ACQUIRED,
			FAVORITE_FLAG = CONTAINER_CORE_FAVORITE_FLAG,
			COSTUME_ID = CONTAINER_CORE_COSTUME_ID
		};
	}
	#endregion
	
	#region BasketCore
	/// <summary>
	/// BasketCore pairs a byte id array with a string array, and the getter copies both references
	/// as received.
	/// </summary>
	public byte[] BASKET_CORE_BASKET_ID;
	public string[] BASKET_CORE_CONTAINER_ID;
	
	public S_UT_BASKET_CORE GET_BASKET_CORE()
	{
		return new S_UT_BASKET_CORE()
		{ 
			BASKET_ID = BASKET_CORE_BASKET_ID,
			CONTAINER_ID = BASKET_CORE_CONTAINER_ID
		};
	}
	#endregion
	
	#region CharacterCore
	public byte[] CHARACTER_CORE_CHARACTER_ID;
	/// <summary>
	/// Character LEVEL and FLAG are bytes, so each entry lies between 0 and 255.
	/// </summary>
	public byte[] CHARACTER_CORE_LEVEL;
	public byte[] CHARACTER_CORE_FLAG;
	public ushort[] CHARACTER_CORE_COMPANIONSHIP;
	public string[] CHARACTER_CORE_WEAPON;
	public string[] CHARACTER_CORE_PROTECTOR;
	public string[] CHARACTER_CORE_ACCESSORY;
	/// <summary>
	/// The three EVENT_POINT arrays are separate fields, so GET_CHARACTER_CORE assigns each one on
	/// its own.
	/// </summary>
	public ushort[] CHARACTER_CORE_EVENT_POINT_0;
	public ushort[] CHARACTER_CORE_EVENT_POINT_1;
	public ushort[] CHARACTER_CORE_EVENT_POINT_2;
	
	public S_UT_CHARACTER_CORE GET_CHARACTER_CORE()
	{
		return new S_UT_CHARACTER_CORE()
		{ 
			CHARACTER_ID = CHARACTER_CORE_CHARACTER_ID,
			LEVEL = CHARACTER_CORE_LEVEL,
			FLAG = CHARACTER_CORE_FLAG,
			COMPANIONSHIP = CHARACTER_CORE_COMPANIONSHIP,
			WEAPON = CHARACTER_CORE_WEAPON,
			PROTECTOR = CHARACTER_CORE_PROTECTOR,
			ACCESSORY = CHARACTER_CORE_ACCESSORY,
			EVENT_POINT_0 = CHARACTER_CORE_EVENT_POINT_0,
			EVENT_POINT_1 = CHARACTER_CORE_EVENT_POINT_1,
			EVENT_POINT_2 = CHARACTER_CORE_EVENT_POINT_2
		};
	}
	#endregion
	
	#region RecipeCore
	/// <summary>
	/// RecipeCore holds only one array, so its getter wraps a single reference.
	/// </summary>
	public byte[] RECIPE_CORE_FLAG;
	
	public S_UT_RECIPE_CORE GET_RECIPE_CORE()
	{
		return new S_UT_RECIPE_CORE()
		{ 
			FLAG = RECIPE_CORE_FLAG
		};
	}
	#endregion
	
	#region RecipeBookCore
	public ushort[] RECIPE_BOOK_CORE_RECIPE_BOOK_ID;
	public byte[] RECIPE_BOOK_CORE_STATE;
	
	public S_UT_RECIPE_BOOK_CORE GET_RECIPE_BOOK_CORE()
	{
		return new S_UT_RECIPE_BOOK_CORE()
		{ 
			RECIPE_BOOK_ID = RECIPE_BOOK_CORE_RECIPE_BOOK_ID,
			STATE = RECIPE_BOOK_CORE_STATE
		};
	}
	#endregion
	
	#region QuestCore
	/// <summary>
	/// Quest ids are signed 16-bit, unlike the other id arrays, which are unsigned or text, so a
	/// negative entry can be stored and is passed on unchanged.
	/// </summary>
	public short[] QUEST_CORE_QUEST_ID;
	public byte[] QUEST_CORE_CLEAR_RANK;
	public byte[] QUEST_CORE_SUBQUEST_STATE;
	/// <summary>
	/// The REPLY_ fields are held beside CLEAR_RANK and SUBQUEST_STATE and copied under their own
	/// members, so neither pair overwrites the other here.
	/// </summary>
	public byte[] QUEST_CORE_REPLY_CLEAR_RANK;
	public byte[] QUEST_CORE_REPLY_SUBQUEST_STATE;
	
	public S_UT_QUEST_CORE GET_QUEST_CORE()
	{
		return new S_UT_QUEST_CORE()
		{ 
			QUEST_ID = QUEST_CORE_QUEST_ID,
			CLEAR_RANK = QUEST_CORE_CLEAR_RANK,
			SUBQUEST_STATE = QUEST_CORE_SUBQUEST_STATE,
			REPLY_CLEAR_RANK = QUEST_CORE_REPLY_CLEAR_RANK,
			REPLY_SUBQUEST_STATE = QUEST_CORE_REPLY_SUBQUEST_STATE
		};
	}
	#endregion
	
	#region MixCore
	public byte[] MIX_CORE_MIX_ID;
	public byte[] MIX_CORE_KIND;
	public byte[] MIX_CORE_STATE;
	public ushort[] MIX_CORE_RECIPE_ID;
	/// <summary>
	/// START_TIME is kept as text and is not parsed here.
	/// </summary>
	public string[] MIX_CORE_START_TIME;
	public byte[] MIX_CORE_QUALITY;
	public ushort[] MIX_CORE_PROPERTY_0;
	public ushort[] MIX_CORE_PROPERTY_1;
	public ushort[] MIX_CORE_PROPERTY_2;
	public ushort[] MIX_CORE_PROPERTY_3;
	public ushort[] MIX_CORE_PROPERTY_4;
	public byte[] MIX_CORE_NUM;
	public byte[] MIX_CORE_SUCCESS;
	
	public S_UT_MIX_CORE GET_MIX_CORE()
	{
		return new S_UT_MIX_CORE()
		{ 
			MIX_ID = MIX_CORE_MIX_ID,
			KIND = MIX_CORE_KIND,
			STATE = MIX_CORE_STATE,
			RECIPE_ID = MIX_CORE_RECIPE_ID,
			START_TIME = MIX_CORE_START_TIME,
			QUALITY = MIX_CORE_QUALITY,
			PROPERTY_0 = MIX_CORE_PROPERTY_0,
			PROPERTY_1 = MIX_CORE_PROPERTY_1,
			PROPERTY_2 = MIX_CORE_PROPERTY_2,
			PROPERTY_3 = MIX_CORE_PROPERTY_3,
			PROPERTY_4 = MIX_CORE_PROPERTY_4,
			NUM = MIX_CORE_NUM,
			SUCCESS = MIX_CORE_SUCCESS
		};
	}
	#endregion
	
	#region EventCore
	/// <summary>
	/// EventCore mixes two arrays with one scalar, HOM_SEX, a single byte copied by value.
	/// </summary>
	public byte[] EVENT_CORE_FLAG;
	/// <summary>
	/// VALUE entries are signed 32-bit ints, so they can hold negative values.
	/// </summary>
	public int[] EVENT_CORE_VALUE;
	public byte EVENT_CORE_HOM_SEX;
	
	public S_UT_EVENT_CORE GET_EVENT_CORE()
	{
		return new S_UT_EVENT_CORE()
		{ 
			FLAG = EVENT_CORE_FLAG,
			VALUE = EVENT_CORE_VALUE,
			HOM_SEX = EVENT_CORE_HOM_SEX
		};
	}
	#endregion
	
	#region AreaCore
	/// <summary>
	/// AreaCore, WorldCore and BuildingCore each pair an id array with a STATE byte array; they
	/// differ only in the element type of the id array.
	/// </summary>
	public ushort[] AREA_CORE_AREA_ID;
	public byte[] AREA_CORE_STATE;
	
	public S_UT_AREA_CORE GET_AREA_CORE()
	{
		return new S_UT_AREA_CORE()
		{ 
			AREA_ID = AREA_CORE_AREA_ID,
			STATE = AREA_CORE_STATE
		};
	}
	#endregion
	
	#region WorldCore
	public byte[] WORLD_CORE_WORLD_ID;
	public byte[] WORLD_CORE_STATE;
	
	public S_UT_WORLD_CORE GET_WORLD_CORE()
	{
		return new S_UT_WORLD_CORE()
		{ 
			WORLD_ID = WORLD_CORE_WORLD_ID,
			STATE = WORLD_CORE_STATE
		};
	}
	#endregion
	
	#region CustomerCore
	public byte[] CUSTOMER_CORE_CUSTOMER_ID;
	public byte[] CUSTOMER_CORE_STATE;
	public byte[] CUSTOMER_CORE_DELIVER_COUNT;
	/// <summary>
	/// LAST_DELIVER_DATE is an array of text dates that are not parsed here.
	/// </summary>
	public string[] CUSTOMER_CORE_LAST_DELIVER_DATE;
	
	public S_UT_CUSTOMER_CORE GET_CUSTOMER_CORE()
	{
		return new S_UT_CUSTOMER_CORE()
		{ 
			CUSTOMER_ID = CUSTOMER_CORE_CUSTOMER_ID,
			STATE = CUSTOMER_CORE_STATE,
			DELIVER_COUNT = CUSTOMER_CORE_DELIVER_COUNT,
			LAST_DELIVER_DATE = CUSTOMER_CORE_LAST_DELIVER_DATE
		};
	}
	#endregion
	
	#region CustomerAvailableCore
	/// <summary>
	/// CustomerAvailableCore is a set of five arrays whose references pass to the wrapper as
	/// received.
	/// </summary>
	public byte[] CUSTOMER_AVAILABLE_CORE_CUSTOMER_AVAILABLE_ID;
	public byte[] CUSTOMER_AVAILABLE_CORE_CUSTOMER_ID;
	public string[] CUSTOMER_AVAILABLE_CORE_APPEAR_TIME;
	public string[] CUSTOMER_AVAILABLE_CORE_CLEAR_TIME;
	public ushort[] CUSTOMER_AVAILABLE_CORE_DELIVER_ID;
	
	public S_UT_CUSTOMER_AVAILABLE_CORE GET_CUSTOMER_AVAILABLE_CORE()
	{
		return new S_UT_CUSTOMER_AVAILABLE_CORE()
		{ 
			CUSTOMER_AVAILABLE_ID = CUSTOMER_AVAILABLE_CORE_CUSTOMER_AVAILABLE_ID,
			CUSTOMER_ID = CUSTOMER_AVAILABLE_CORE_CUSTOMER_ID,
			APPEAR_TIME = CUSTOMER_AVAILABLE_CORE_APPEAR_TIME,
			CLEAR_TIME = CUSTOMER_AVAILABLE_CORE_CLEAR_TIME,
			DELIVER_ID = CUSTOMER_AVAILABLE_CORE_DELIVER_ID
		};
	}
	#endregion
	
	#region ItemCore
	/// <summary>
	/// ItemCore, like RecipeCore and CostumeGalleryCore, wraps a single FLAG byte array.
	/// </summary>
	public byte[] ITEM_CORE_FLAG;
	
	public S_UT_ITEM_CORE GET_ITEM_CORE()
	{
		return new S_UT_ITEM_CORE()
		{ 
			FLAG = ITEM_CORE_FLAG
		};
	}
	#endregion
	
	#region BuildingCore
	public byte[] BUILDING_CORE_BUILDING_ID;
	public byte[] BUILDING_CORE_STATE;
	
	public S_UT_BUILDING_CORE GET_BUILDING_CORE()
	{
		return new S_UT_BUILDING_CORE()
		{ 
			BUILDING_ID = BUILDING_CORE_BUILDING_ID,
			STATE = BUILDING_CORE_STATE
		};
	}
	#endregion
	
	#region ChallengeCore
	/// <summary>
	/// CHALLENGE_ID is unsigned 16-bit, while several other groups use byte ids.
	/// </summary>
	public ushort[] CHALLENGE_CORE_CHALLENGE_ID;
	public byte[] CHALLENGE_CORE_STATE;
	public string[] CHALLENGE_CORE_CLEAR_DATE;
	
	public S_UT_CHALLENGE_CORE GET_CHALLENGE_CORE()
	{
		return new S_UT_CHALLENGE_CORE()
		{ 
			CHALLENGE_ID = CHALLENGE_CORE_CHALLENGE_ID,
			STATE = CHALLENGE_CORE_STATE,
			CLEAR_DATE = CHALLENGE_CORE_CLEAR_DATE
		};
	}
	#endregion
	
	#region CostumeGalleryCore
	public byte[] COSTUME_GALLERY_CORE_FLAG;
	
	public S_UT_COSTUME_GALLERY_CORE GET_COSTUME_GALLERY_CORE()
	{
		return new S_UT_COSTUME_GALLERY_CORE()
		{ 
			FLAG = COSTUME_GALLERY_CORE_FLAG
		};
	}
	#endregion
	
	#region MonsterCore
	/// <summary>
	/// SPECIES entries are bytes and DEFEATED entries are unsigned 16-bit, so a DEFEATED entry
	/// above 65,535 cannot be held.
	/// </summary>
	public byte[] MONSTER_CORE_SPECIES;
	public ushort[] MONSTER_CORE_DEFEATED;
	
	public S_UT_MONSTER_CORE GET_MONSTER_CORE()
	{
		return new S_UT_MONSTER_CORE()
		{ 
			SPECIES = MONSTER_CORE_SPECIES,
			DEFEATED = MONSTER_CORE_DEFEATED
		};
	}
	#endregion
	
	#region DevelopmentCore
	/// <summary>
	/// DevelopmentCore is made up entirely of scalars, with its dates kept as text.
	/// </summary>
	public string DEVELOPMENT_CORE_INTERCEPT_APPEAR_DATE;
	public string DEVELOPMENT_CORE_INTERCEPT_CLEAR_DATE;
	public uint DEVELOPMENT_CORE_INTERCEPT_PROGRESS;
	public ushort DEVELOPMENT_CORE_INTERCEPT_CLEAR_NUM;
	/// <summary>
	/// INTERCEPT_SCORE is one byte, 0 to 255, while the clear counts beside it are unsigned 16-bit.
	/// </summary>
	public byte DEVELOPMENT_CORE_INTERCEPT_SCORE;
	public ushort DEVELOPMENT_CORE_SUPPORT_CLEAR_NUM;
	public ushort DEVELOPMENT_CORE_CUSTOMER_CLEAR_NUM;
	/// <summary>
	/// The LIMITED_CHALLENGE ID, DATE and COUNTER fields each come in five numbered copies, 0 to 4,
	/// all scalars. A sixth copy would need three new fields and three new lines in
	/// GET_DEVELOPMENT_CORE.
	/// </summary>
	public ushort DEVELOPMENT_CORE_LIMITED_CHALLENGE_ID_0;
	public ushort DEVELOPMENT_CORE_LIMITED_CHALLENGE_ID_1;
	public ushort DEVELOPMENT_CORE_LIMITED_CHALLENGE_ID_2;
	public ushort DEVELOPMENT_CORE_LIMITED_CHALLENGE_ID_3;
	public ushort DEVELOPMENT_CORE_LIMITED_CHALLENGE_ID_4;
	public string DEVELOPMENT_CORE_LIMITED_CHALLENGE_DATE_0;
	public string DEVELOPMENT_CORE_LIMITED_CHALLENGE_DATE_1;
	public string DEVELOPMENT_CORE_LIMITED_CHALLENGE_DATE_2;
	public string DEVELOPMENT_CORE_LIMITED_CHALLENGE_DATE_3;
	public string DEVELOPMENT_CORE_LIMITED_CHALLENGE_DATE_4;
	public ushort DEVELOPMENT_CORE_LIMITED_CHALLENGE_COUNTER_0;
	public ushort DEVELOPMENT_CORE_LIMITED_CHALLENGE_COUNTER_1;
	public ushort DEVELOPMENT_CORE_LIMITED_CHALLENGE_COUNTER_2;
	public ushort DEVELOPMENT_CORE_LIMITED_CHALLENGE_COUNTER_3;
	public ushort DEVELOPMENT_CORE_LIMITED_CHALLENGE_COUNTER_4;
	/// <summary>
	/// FLAGS is a single byte copied whole; no bits are split out here.
	/// </summary>
	public byte DEVELOPMENT_CORE_FLAGS;
	
	/// <summary>
	/// Copies every DEVELOPMENT_CORE_ field into a new S_UT_DEVELOPMENT_CORE under the same name
	/// with the prefix dropped.
	/// </summary>
	public S_UT_DEVELOPMENT_CORE GET_DEVELOPMENT_CORE()
	{
		return new S_UT_DEVELOPMENT_CORE()
		{ 
			INTERCEPT_APPEAR_DATE = DEVELOPMENT_CORE_INTERCEPT_APPEAR_DATE,
			INTERCEPT_CLEAR_DATE = DEVELOPMENT_CORE_INTERCEPT_CLEAR_DATE,
			INTERCEPT_PROGRESS = DEVELOPMENT_CORE_INTERCEPT_PROGRESS,
			INTERCEPT_CLEAR_NUM = DEVELOPMENT_CORE_INTERCEPT_CLEAR_NUM,
			INTERCEPT_SCORE = DEVELOPMENT_CORE_INTERCEPT_SCORE,
			SUPPORT_CLEAR_NUM = DEVELOPMENT_CORE_SUPPORT_CLEAR_NUM,
			CUSTOMER_CLEAR_NUM = DEVELOPMENT_CORE_CUSTOMER_CLEAR_NUM,
			LIMITED_CHALLENGE_ID_0 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_ID_0,
			LIMITED_CHALLENGE_ID_1 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_ID_1,
			LIMITED_CHALLENGE_ID_2 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_ID_2,
			LIMITED_CHALLENGE_ID_3 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_ID_3,
			LIMITED_CHALLENGE_ID_4 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_ID_4,
			LIMITED_CHALLENGE_DATE_0 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_DATE_0,
			LIMITED_CHALLENGE_DATE_1 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_DATE_1,
			LIMITED_CHALLENGE_DATE_2 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_DATE_2,
			LIMITED_CHALLENGE_DATE_3 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_DATE_3,
			LIMITED_CHALLENGE_DATE_4 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_DATE_4,
			LIMITED_CHALLENGE_COUNTER_0 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_COUNTER_0,
			LIMITED_CHALLENGE_COUNTER_1 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_COUNTER_1,
			LIMITED_CHALLENGE_COUNTER_2 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_COUNTER_2,
			LIMITED_CHALLENGE_COUNTER_3 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_COUNTER_3,
			LIMITED_CHALLENGE_COUNTER_4 = DEVELOPMENT_CORE_LIMITED_CHALLENGE_COUNTER_4,
			FLAGS = DEVELOPMENT_CORE_FLAGS
		};
	}
	#endregion
	
	#region DevelopmentFluctuate
	/// <summary>
	/// DevelopmentFluctuate holds two bytes, one unsigned 16-bit id and one text date.
	/// </summary>
	public byte DEVELOPMENT_FLUCTUATE_INITIAL_MAP;
	public byte DEVELOPMENT_FLUCTUATE_CHALLENGE_CLEAR_NUM;
	public ushort DEVELOPMENT_FLUCTUATE_INTERCEPT_QUEST_ID;
	public string DEVELOPMENT_FLUCTUATE_SUPPORT_REQUEST_DATE;
	
	/// <summary>
	/// Returns a new object on every call, and none of its four values can reach back into this
	/// instance.
	/// </summary>
	public S_UT_DEVELOPMENT_FLUCTUATE GET_DEVELOPMENT_FLUCTUATE()
	{
		return new S_UT_DEVELOPMENT_FLUCTUATE()
		{ 
			INITIAL_MAP = DEVELOPMENT_FLUCTUATE_INITIAL_MAP,
			CHALLENGE_CLEAR_NUM = DEVELOPMENT_FLUCTUATE_CHALLENGE_CLEAR_NUM,
			INTERCEPT_QUEST_ID = DEVELOPMENT_FLUCTUATE_INTERCEPT_QUEST_ID,
			SUPPORT_REQUEST_DATE = DEVELOPMENT_FLUCTUATE_SUPPORT_REQUEST_DATE
		};
	}
	#endregion
	
	#region ECustomerCore
	/// <summary>
	/// ECustomerCore matches CustomerCore without the STATE array, and its id field keeps the
	/// E_CUSTOMER name.
	/// </summary>
	public byte[] E_CUSTOMER_CORE_E_CUSTOMER_ID;
	public byte[] E_CUSTOMER_CORE_DELIVER_COUNT;
	public string[] E_CUSTOMER_CORE_LAST_DELIVER_DATE;
	
	public S_UT_E_CUSTOMER_CORE GET_E_CUSTOMER_CORE()
	{
		return new S_UT_E_CUSTOMER_CORE()
		{ 
			E_CUSTOMER_ID = E_CUSTOMER_CORE_E_CUSTOMER_ID,
			DELIVER_COUNT = E_CUSTOMER_CORE_DELIVER_COUNT,
			LAST_DELIVER_DATE = E_CUSTOMER_CORE_LAST_DELIVER_DATE
		};
	}
	#endregion
	
	#region ECustomerAvailableCore
	/// <summary>
	/// ECustomerAvailableCore has the same five arrays as CustomerAvailableCore, with the id names
	/// prefixed by E_.
	/// </summary>
	public byte[] E_CUSTOMER_AVAILABLE_CORE_E_CUSTOMER_AVAILABLE_ID;
	public byte[] E_CUSTOMER_AVAILABLE_CORE_E_CUSTOMER_ID;
	public string[] E_CUSTOMER_AVAILABLE_CORE_APPEAR_TIME;
	public string[] E_CUSTOMER_AVAILABLE_CORE_CLEAR_TIME;
	public ushort[] E_CUSTOMER_AVAILABLE_CORE_DELIVER_ID;
	
	public S_UT_E_CUSTOMER_AVAILABLE_CORE GET_E_CUSTOMER_AVAILABLE_CORE()
	{
		return new S_UT_E_CUSTOMER_AVAILABLE_CORE()
		{ 
			E_CUSTOMER_AVAILABLE_ID = E_CUSTOMER_AVAILABLE_CORE_E_CUSTOMER_AVAILABLE_ID,
			E_CUSTOMER_ID = E_CUSTOMER_AVAILABLE_CORE_E_CUSTOMER_ID,
			APPEAR_TIME = E_CUSTOMER_AVAILABLE_CORE_APPEAR_TIME,
			CLEAR_TIME = E_CUSTOMER_AVAILABLE_CORE_CLEAR_TIME,
			DELIVER_ID = E_CUSTOMER_AVAILABLE_CORE_DELIVER_ID
		};
	}
	#endregion
	
	#region TifanasCore
	/// <summary>
	/// TifanasCore and QpexchangeCore share one layout: byte ids, unsigned 16-bit BUY_COUNT values
	/// and text BUY_DATE entries.
	/// </summary>
	public byte[] TIFANAS_CORE_TIFANAS_ID;
	public ushort[] TIFANAS_CORE_BUY_COUNT;
	public string[] TIFANAS_CORE_BUY_DATE;
	
	public S_UT_TIFANAS_CORE GET_TIFANAS_CORE()
	{
		return new S_UT_TIFANAS_CORE()
		{ 
			TIFANAS_ID = TIFANAS_CORE_TIFANAS_ID,
			BUY_COUNT = TIFANAS_CORE_BUY_COUNT,
			BUY_DATE = TIFANAS_CORE_BUY_DATE
		};
	}
	#endregion
	
	#region StorageCore
	/// <summary>
	/// StorageCore uses unsigned 16-bit STORAGE_ID values where ContainerCore uses text ids, and it
	/// has no LIMIT_BREAK or FAVORITE_FLAG arrays.
	/// </summary>
	public ushort[] STORAGE_CORE_STORAGE_ID;
	public ushort[] STORAGE_CORE_ITEM_ID;
	public byte[] STORAGE_CORE_LEVEL;
	public uint[] STORAGE_CORE_EXPERIENCE;
	public ushort[] STORAGE_CORE_PROPERTY_0;
	public ushort[] STORAGE_CORE_PROPERTY_1;
	public ushort[] STORAGE_CORE_PROPERTY_2;
	public ushort[] STORAGE_CORE_PROPERTY_3;
	public ushort[] STORAGE_CORE_PROPERTY_4;
	public string[] STORAGE_CORE_ACQUIRED;
	public byte[] STORAGE_CORE_COSTUME_ID;
	
	/// <summary>
	/// Builds the wrapper from the eleven StorageCore arrays, passing each reference through.
	/// </summary>
	public S_UT_STORAGE_CORE GET_STORAGE_CORE()
	{
		return new S_UT_STORAGE_CORE()
		{ 
			STORAGE_ID = STORAGE_CORE_STORAGE_ID,
			ITEM_ID = STORAGE_CORE_ITEM_ID,
			LEVEL = STORAGE_CORE_LEVEL,
			EXPERIENCE = STORAGE_CORE_EXPERIENCE,
			PROPERTY_0 = STORAGE_CORE_PROPERTY_0,
			PROPERTY_1 = STORAGE_CORE_PROPERTY_1,
			PROPERTY_2 = STORAGE_CORE_PROPERTY_2,
			PROPERTY_3 = STORAGE_CORE_PROPERTY_3,
			PROPERTY_4 = STORAGE_CORE_PROPERTY_4,
			ACQUIRED = STORAGE_CORE_ACQUIRED,
			COSTUME_ID = STORAGE_CORE_COSTUME_ID
		};
	}
	#endregion
	
	#region HuntRequestCore
	/// <summary>
	/// HuntRequestCore is two scalars, copied by value into a new object on every call.
	/// </summary>
	public uint HUNT_REQUEST_CORE_REQUEST_POINT;
	public ushort HUNT_REQUEST_CORE_REWARD_COUNT;
	
	public S_UT_HUNT_REQUEST_CORE GET_HUNT_REQUEST_CORE()
	{
		return new S_UT_HUNT_REQUEST_CORE()
		{ 
			REQUEST_POINT = HUNT_REQUEST_CORE_REQUEST_POINT,
			REWARD_COUNT = HUNT_REQUEST_CORE_REWARD_COUNT
		};
	}
	#endregion
	
	#region Hunt
	/// <summary>
	/// Hunt, Playing and TopBanner have no getter in this class, so their values are reached only
	/// through these public fields.
	/// </summary>
	public int HUNT_RANK;
	/// <summary>
	/// HUNT_RANK and HUNT_POINT are signed ints, so they can hold negative values.
	/// </summary>
	public int HUNT_POINT;
	public byte HUNT_PARTITION;
	#endregion
	
	#region Playing
	public ushort PLAYING_ID;
	#endregion
	
	#region TopBanner
	/// <summary>
	/// TOP_BANNER is a signed int array, and with no getter it is reached as the same array
	/// reference held here.
	/// </summary>
	public int[] TOP_BANNER;
	#endregion

	#region QpexchangeCore
	/// <summary>
	/// Each QPEXCHANGE_CORE_ array keeps its own length; nothing here ties the BUY_COUNT or
	/// BUY_DATE entries to the id array.
	/// </summary>
	public byte[] QPEXCHANGE_CORE_QPEXCHANGE_ID;
	public ushort[] QPEXCHANGE_CORE_BUY_COUNT;
	public string[] QPEXCHANGE_CORE_BUY_DATE;
	
	/// <summary>
	/// Like the other getters, this one only regroups fields and never changes them, so calling it
	/// leaves this instance as it was.
	/// </summary>
	public S_UT_QPEXCHANGE_CORE GET_QPEXCHANGE_CORE()
	{
		return new S_UT_QPEXCHANGE_CORE()
		{ 
			QPEXCHANGE_ID = QPEXCHANGE_CORE_QPEXCHANGE_ID,
			BUY_COUNT = QPEXCHANGE_CORE_BUY_COUNT,
			BUY_DATE = QPEXCHANGE_CORE_BUY_DATE
		};
	}
	#endregion

}
