// Stand-in for the game's server: the protocols of the title, sign-in and log-in flow (part net):
// the version check and the master data's key, the user check, sign-in, log-in, name and
// birthday, the player sync, the present list and the login bonus (the day's row put into the
// present box). Plain: the player's record
// (Store.cs) in, the client's reply out, no game rules beyond what lets the client go on.
using System;
using System.Linq;

namespace GameServer
{
	static class NetHandlers
	{
		static readonly Random random = new Random();

		static string Day(DateTime time) { return time.ToString("yyyy-MM-dd"); }

		[Handles(E_PROTO.VERSION)]
		static void Version(S_SEND_VERSION_DATA request, S_RECV_VERSION_DATA reply, Session session)
		{
			reply.CODE_KEY = AssetBundles.CodeKey;
			reply.INITIALIZATION_VECTOR = AssetBundles.InitializationVector;
		}

		[Handles(E_PROTO.GET_CODE_DATA)]
		static void GetCodeData(JSONPack request, S_RECV_GET_CODE_DATA_DATA reply, Session session)
		{
			reply.CODE_KEY = AssetBundles.CodeKey;
			reply.INITIALIZATION_VECTOR = AssetBundles.InitializationVector;
		}

		/// <summary>Whether the login id the client keeps names a player (RESULT 1) or not (0).</summary>
		[Handles(E_PROTO.CHECK_USER)]
		static void CheckUser(JSONPack request, S_RECV_CHECK_USER_DATA reply, Session session)
		{
			reply.RESULT = session.User != null ? 1 : 0;
		}

		static bool NameValid(string name)
		{
			return !string.IsNullOrEmpty(name) && name.Trim().Length > 0;
		}

		static void LoggedIn(User user, DateTime now)
		{
			user.LoginTime = Session.Time(now);
			user.LoginRand = random.Next(1, int.MaxValue);
		}

		/// <summary>A new player with the name given; the login id comes back in PROTO_LLID.</summary>
		[Handles(E_PROTO.SIGN_IN)]
		static void SignIn(S_SEND_SIGN_IN_DATA request, S_RECV_SIGN_IN_DATA reply, Session session)
		{
			if (!NameValid(request.NAME))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.NAME_INVALID;
				return;
			}
			User user = session.Users.Add(request.NAME, session.Now);
			user.MobageId = request.MBGA_ID;
			user.SocialId = request.SOCIAL_ID;
			user.DeviceUnique = request.DEVICE_UNIQUE;
			user.ViaMyGC = (request.FLAG & (1 << (int)DefsFixEnum.E_FIX_DEFS_PLAYER_FLAG_ID.VIA_MYGC)) != 0;
			LoggedIn(user, session.Now);
			user.LastLoginDay = Day(session.Now);

			reply.PROTO_LLID = user.LLID;
			reply.LG_TIMESTAMP = user.LoginTime;
			reply.LG_RAND = (ulong)user.LoginRand;
			reply.FID = user.FriendId;
			reply.ENTRY_TIME = user.EntryTime;
		}

		static int Age(string birthday, DateTime now)
		{
			DateTime born;
			if (!DateTime.TryParseExact(birthday, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out born)) return 0;
			int age = now.Year - born.Year;
			if (now < born.AddYears(age)) age--;
			return age;
		}

		[Handles(E_PROTO.LOG_IN)]
		static void LogIn(S_SEND_LOG_IN_DATA request, S_RECV_LOG_IN_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			LoggedIn(user, session.Now);
			user.LastLoginDay = Day(session.Now);

			reply.IS_LOGINBONUS = user.LastBonusDay != Day(session.Now);
			reply.LG_TIMESTAMP = user.LoginTime;
			reply.LG_RAND = (ulong)user.LoginRand;
			reply.USER_AGE = Age(user.Birthday, session.Now);
			reply.FID = user.FriendId;
			reply.ENTRY_TIME = user.EntryTime;
		}

		[Handles(E_PROTO.NAME_CHANGE)]
		static void NameChange(S_SEND_NAME_CHANGE_DATA request, S_RECV_NAME_CHANGE_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			if (!NameValid(request.NAME)) reply.PROTO_RESULT = (int)E_PROTO_RESULT.NAME_INVALID;
			else session.User.Name = request.NAME;
		}

		[Handles(E_PROTO.SET_BIRTHDAY)]
		static void SetBirthday(S_SEND_SET_BIRTHDAY_DATA request, S_RECV_SET_BIRTHDAY_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			if (Age(request.BIRTHDAY, session.Now) <= 0) reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
			else
			{
				session.User.Birthday = request.BIRTHDAY;
				reply.USER_AGE = Age(request.BIRTHDAY, session.Now);
			}
		}

		/// <summary>The player's record as the client keeps it.</summary>
		[Handles(E_PROTO.SYNC_PLAYER)]
		static void SyncPlayer(S_SEND_SYNC_PLAYER_DATA request, S_RECV_SYNC_PLAYER_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			reply.PLAYER_BASE_NAME = user.Name;
			reply.PLAYER_BASE_RANK = (byte)user.Rank;
			reply.PLAYER_BASE_EXP = (uint)user.Exp;
			reply.PLAYER_BASE_CONTAINER_CAPACITY = (ushort)user.ContainerCapacity;
			reply.PLAYER_BASE_FRIEND_CAPACITY = (ushort)user.FriendCapacity;
			reply.PLAYER_FLUCTUATE_GAME_MONEY = (uint)user.GameMoney;
			reply.PLAYER_FLUCTUATE_VIRTUAL_MONEY = (uint)user.VirtualMoney;
			reply.PLAYER_FLUCTUATE_GACHA_POINT = (uint)user.GachaPoint;
			reply.PLAYER_FLUCTUATE_PARTY_ID = (byte)user.PartyId;

			reply.PARTY_CORE_PARTY_ID = user.Parties.Select(p => (byte)p.Id).ToArray();
			reply.PARTY_CORE_CHARACTER_0 = user.Parties.Select(p => (byte)p.Characters[0]).ToArray();
			reply.PARTY_CORE_CHARACTER_1 = user.Parties.Select(p => (byte)p.Characters[1]).ToArray();
			reply.PARTY_CORE_CHARACTER_2 = user.Parties.Select(p => (byte)p.Characters[2]).ToArray();
			reply.PARTY_CORE_WEAPON_0 = user.Parties.Select(p => p.Weapons[0]).ToArray();
			reply.PARTY_CORE_WEAPON_1 = user.Parties.Select(p => p.Weapons[1]).ToArray();
			reply.PARTY_CORE_WEAPON_2 = user.Parties.Select(p => p.Weapons[2]).ToArray();
			reply.PARTY_CORE_PROTECTOR_0 = user.Parties.Select(p => p.Protectors[0]).ToArray();
			reply.PARTY_CORE_PROTECTOR_1 = user.Parties.Select(p => p.Protectors[1]).ToArray();
			reply.PARTY_CORE_PROTECTOR_2 = user.Parties.Select(p => p.Protectors[2]).ToArray();
			reply.PARTY_CORE_ACCESSORY_0 = user.Parties.Select(p => p.Accessories[0]).ToArray();
			reply.PARTY_CORE_ACCESSORY_1 = user.Parties.Select(p => p.Accessories[1]).ToArray();
			reply.PARTY_CORE_ACCESSORY_2 = user.Parties.Select(p => p.Accessories[2]).ToArray();

			reply.CONTAINER_CORE_CONTAINER_ID = user.Containers.Select(c => c.Id).ToArray();
			reply.CONTAINER_CORE_ITEM_ID = user.Containers.Select(c => (ushort)c.ItemId).ToArray();
			reply.CONTAINER_CORE_LEVEL = user.Containers.Select(c => (byte)c.Level).ToArray();
			reply.CONTAINER_CORE_EXPERIENCE = user.Containers.Select(c => (uint)c.Experience).ToArray();
			reply.CONTAINER_CORE_LIMIT_BREAK = user.Containers.Select(c => (byte)c.LimitBreak).ToArray();
			reply.CONTAINER_CORE_PROPERTY_0 = user.Containers.Select(c => (ushort)c.Properties[0]).ToArray();
			reply.CONTAINER_CORE_PROPERTY_1 = user.Containers.Select(c => (ushort)c.Properties[1]).ToArray();
			reply.CONTAINER_CORE_PROPERTY_2 = user.Containers.Select(c => (ushort)c.Properties[2]).ToArray();
			reply.CONTAINER_CORE_PROPERTY_3 = user.Containers.Select(c => (ushort)c.Properties[3]).ToArray();
			reply.CONTAINER_CORE_PROPERTY_4 = user.Containers.Select(c => (ushort)c.Properties[4]).ToArray();
			reply.CONTAINER_CORE_ACQUIRED = user.Containers.Select(c => c.Acquired).ToArray();
			reply.CONTAINER_CORE_FAVORITE_FLAG = user.Containers.Select(c => (byte)(c.Favorite ? 1 : 0)).ToArray();
			reply.CONTAINER_CORE_COSTUME_ID = user.Containers.Select(c => (byte)c.CostumeId).ToArray();

			reply.CHARACTER_CORE_CHARACTER_ID = user.Characters.Select(c => (byte)c.Id).ToArray();
			reply.CHARACTER_CORE_LEVEL = user.Characters.Select(c => (byte)c.Level).ToArray();
			reply.CHARACTER_CORE_FLAG = user.Characters.Select(c => (byte)(c.Joined ? 1 << (int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED : 0)).ToArray();
			reply.CHARACTER_CORE_COMPANIONSHIP = user.Characters.Select(c => (ushort)c.Companionship).ToArray();
			reply.CHARACTER_CORE_WEAPON = user.Characters.Select(c => Equipment.None).ToArray();
			reply.CHARACTER_CORE_PROTECTOR = user.Characters.Select(c => Equipment.None).ToArray();
			reply.CHARACTER_CORE_ACCESSORY = user.Characters.Select(c => Equipment.None).ToArray();
			reply.CHARACTER_CORE_EVENT_POINT_0 = user.Characters.Select(c => (ushort)c.EventPoints[0]).ToArray();
			reply.CHARACTER_CORE_EVENT_POINT_1 = user.Characters.Select(c => (ushort)c.EventPoints[1]).ToArray();
			reply.CHARACTER_CORE_EVENT_POINT_2 = user.Characters.Select(c => (ushort)c.EventPoints[2]).ToArray();

			// The flag sets the client reads whole: events (250 bytes, 16 values), recipes and items
			// (250 bytes each), costumes (38 bytes).
			reply.EVENT_CORE_FLAG = user.EventFlags.Select(f => (byte)f).ToArray();
			reply.EVENT_CORE_VALUE = user.EventValues.ToArray();
			reply.RECIPE_CORE_FLAG = new byte[250];
			reply.ITEM_CORE_FLAG = new byte[250];
			reply.COSTUME_GALLERY_CORE_FLAG = new byte[38];
		}

		[Handles(E_PROTO.PRESENT_LIST)]
		static void PresentList(JSONPack request, S_RECV_PRESENT_LIST_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			reply.PRESENT_SERVER_TIME = Session.Time(session.Now);
			reply.PRESENT_TIME = user.Presents.Select(p => p.Time).ToArray();
			reply.PRESENT_NAME = user.Presents.Select(p => p.Name).ToArray();
			reply.PRESENT_TYPE = user.Presents.Select(p => (byte)p.Type).ToArray();
			reply.PRESENT_SLOT_ID = user.Presents.Select(p => (uint)p.SlotId).ToArray();
			reply.PRESENT_PARAM0 = user.Presents.Select(p => (ushort)p.Param0).ToArray();
			reply.PRESENT_AMOUNT = user.Presents.Select(p => (uint)p.Amount).ToArray();
			reply.PRESENT_TABLE_ID = user.Presents.Select(p => p.TableId).ToArray();
			reply.PRESENT_COMMENT = user.Presents.Select(p => p.Comment).ToArray();
		}

		/// <summary>Today's login bonus, once a day: the day of the cycle (0 first).</summary>
		[Handles(E_PROTO.LOGIN_BONUS)]
		static void LoginBonus(JSONPack request, S_RECV_LOGIN_BONUS_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			if (user.LastBonusDay == Day(session.Now))
			{
				reply.PROTO_RESULT = 7;		// 受け取り済み (CLoginBonus: N_ERR_NO_BONUS_THIS_TIME)
				return;
			}
			reply.LOGIN_BONUS_TODAY_ID = user.BonusCount % AssetBundles.LoginBonusDays;
			user.BonusCount++;
			user.LastBonusDay = Day(session.Now);
			// The day's row goes into the present box (the client reads the presents' count; table 1:
			// login rewards, see CPresentList's read of PRESENT_TABLE_ID).
			LitJson.JsonData bonus = Master.Row("FixedLoginBonusData", reply.LOGIN_BONUS_TODAY_ID);
			user.AddPresent((int)Master.Enum<CGameData.REWARD_CATEGORY>(bonus, "rewardCategory"), Master.Int(bonus, "itemTable"), Master.Int(bonus, "rewardValue"), 1,
				Master.Text(bonus, "explanation"), Master.Text(bonus, "message"), session.Now);
			reply.PROTO_PRESENT = user.Presents.Count;
		}
	}
}
