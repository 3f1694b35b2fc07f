// Stand-in for the game's server: the protocols of the title, sign-in and log-in flow (part net):
// the version check and the master data's key, the user check, sign-in, log-in, name and
// birthday, the player sync, the present list and the login bonus (the day's row put into the
// present box), and the deletion of containers. Plain: the player's record
// (Store.cs) in, the client's reply out, no game rules beyond what lets the client go on.
using System;
using System.Collections.Generic;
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
			reply.PLAYER_BASE_FRIEND_CAPACITY = (ushort)Master.RankFriendCapacity(user);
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

			SetContainers(reply, user.Containers);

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
			SetPresents(reply, user, session.Now);
		}

		/// <summary>Sets a reply's fields by name: the replies of several protocols hold the same
		/// blocks, each in a class of its own.</summary>
		internal static void Set(JSONPack reply, string prefix, Dictionary<string, object> fields)
		{
			foreach (KeyValuePair<string, object> field in fields) reply.GetType().GetField(prefix + field.Key).SetValue(reply, field.Value);
		}

		/// <summary>The present box as a reply's PRESENT_* fields (PRESENT_LIST, LIMITED_SHOP).</summary>
		internal static void SetPresents(JSONPack reply, User user, DateTime now)
		{
			Set(reply, "PRESENT_", new Dictionary<string, object>
			{
				{ "SERVER_TIME", Session.Time(now) },
				{ "TIME", user.Presents.Select(p => p.Time).ToArray() },
				{ "NAME", user.Presents.Select(p => p.Name).ToArray() },
				{ "TYPE", user.Presents.Select(p => (byte)p.Type).ToArray() },
				{ "SLOT_ID", user.Presents.Select(p => (uint)p.SlotId).ToArray() },
				{ "PARAM0", user.Presents.Select(p => (ushort)p.Param0).ToArray() },
				{ "AMOUNT", user.Presents.Select(p => (uint)p.Amount).ToArray() },
				{ "TABLE_ID", user.Presents.Select(p => p.TableId).ToArray() },
				{ "COMMENT", user.Presents.Select(p => p.Comment).ToArray() },
			});
		}

		/// <summary>Containers as a reply's CONTAINER_CORE_* fields (SYNC_PLAYER, PRESENT_GET).</summary>
		internal static void SetContainers(JSONPack reply, List<Container> containers)
		{
			Set(reply, "CONTAINER_CORE_", new Dictionary<string, object>
			{
				{ "CONTAINER_ID", containers.Select(c => c.Id).ToArray() },
				{ "ITEM_ID", containers.Select(c => (ushort)c.ItemId).ToArray() },
				{ "LEVEL", containers.Select(c => (byte)c.Level).ToArray() },
				{ "EXPERIENCE", containers.Select(c => (uint)c.Experience).ToArray() },
				{ "LIMIT_BREAK", containers.Select(c => (byte)c.LimitBreak).ToArray() },
				{ "PROPERTY_0", containers.Select(c => (ushort)c.Properties[0]).ToArray() },
				{ "PROPERTY_1", containers.Select(c => (ushort)c.Properties[1]).ToArray() },
				{ "PROPERTY_2", containers.Select(c => (ushort)c.Properties[2]).ToArray() },
				{ "PROPERTY_3", containers.Select(c => (ushort)c.Properties[3]).ToArray() },
				{ "PROPERTY_4", containers.Select(c => (ushort)c.Properties[4]).ToArray() },
				{ "ACQUIRED", containers.Select(c => c.Acquired).ToArray() },
				{ "FAVORITE_FLAG", containers.Select(c => (byte)(c.Favorite ? 1 : 0)).ToArray() },
				{ "COSTUME_ID", containers.Select(c => (byte)c.CostumeId).ToArray() },
			});
		}

		/// <summary>The player's containers named go; refused when one is not the player's
		/// (INVALID_CONTANER_ID) or is worn or in a basket (INVALID_CONTANER_DATA), and then none goes.</summary>
		[Handles(E_PROTO.DEL_CONTAINER)]
		static void DelContainer(S_SEND_DEL_CONTAINER_DATA request, S_RECV_DEL_CONTAINER_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			string[] ids = request.CONTAINER_ID ?? new string[0];
			if (ids.Length == 0 || ids.Any(id => user.ContainerOf(id) == null))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_CONTANER_ID;
				return;
			}
			if (ids.Any(id => user.Baskets.Contains(id) || user.Equipments.Any(e => e.Weapon == id || e.Protector == id || e.Accessory == id)))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_CONTANER_DATA;
				return;
			}
			user.Containers.RemoveAll(c => ids.Contains(c.Id));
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
