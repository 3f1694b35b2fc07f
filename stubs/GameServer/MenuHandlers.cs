// Stand-in for the game's server: the protocols of part menu (party, gacha, shop, gem purchase,
// friends, presents, serial codes, collaborations). Each reply is worked out from the request, the
// master data (MasterData/*.json) and the players' records (Store.cs, and the fields below). The
// gem purchase only credits gems for a payment the client reports as paid (the billing itself is
// the Mobage stand-in's, which answers unpaid).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using LitJson;

// The tests read the friend states (FriendLink's constants are internal).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace GameServer
{
	/// <summary>One friend relation of a player (the other player's friend id and the state).</summary>
	public sealed class FriendLink
	{
		/// <summary>The states of FRIEND_LIST_STATE (internal: the save writes a record's public
		/// fields, and the read can't set a constant).</summary>
		internal const int BeRequested = 0, Requested = 1, Friend = 2;
		public string FriendId;
		public int State;
		public string Time;
		public string ApprovalTime = string.Empty;
	}

	/// <summary>A character's equipment (container ids as text).</summary>
	public sealed class CharacterEquipment
	{
		public int CharacterId;
		public string Weapon = Equipment.None;
		public string Protector = Equipment.None;
		public string Accessory = Equipment.None;
	}

	/// <summary>A serial code handed to a player (by COLLABORATION) and the prize code it gives.</summary>
	public sealed class SerialCode
	{
		public string Code;
		public int PrizeCodeId;
		public bool Used;
	}

	public sealed partial class User
	{
		public List<FriendLink> Friends = new List<FriendLink>();
		public List<CharacterEquipment> Equipments = new List<CharacterEquipment>();
		public int GachaTicket;
		public int LPTicket;
		/// <summary>Friend places bought in the shop (on top of the places of the player's rank).</summary>
		public int FriendCapacityExt;
		/// <summary>When LP last came back (the recovery timer's start; empty: not counted yet).</summary>
		public string LPRecovered = string.Empty;
		public List<int> BoughtPacks = new List<int>();
		public List<SerialCode> SerialCodes = new List<SerialCode>();
		/// <summary>Purchase ids handed out by GET_PURCHASE_ID and not yet reported.</summary>
		public List<string> PurchaseIds = new List<string>();
		/// <summary>Those of them whose purchase has started (PURCHASE_START).</summary>
		public List<string> StartedPurchaseIds = new List<string>();

		public CharacterEquipment EquipmentOf(int characterId)
		{
			CharacterEquipment equipment = Equipments.FirstOrDefault(e => e.CharacterId == characterId);
			if (equipment == null)
			{
				equipment = new CharacterEquipment { CharacterId = characterId };
				if (characterId != 0) Equipments.Add(equipment);	// 0: an empty member slot
			}
			return equipment;
		}

		public Container ContainerOf(string id)
		{
			return Containers.FirstOrDefault(c => c.Id == id);
		}

		public FriendLink LinkTo(string friendId)
		{
			return Friends.FirstOrDefault(f => f.FriendId == friendId);
		}

		/// <summary>Whether the player of that friend id is this player's friend (a request is not).</summary>
		public bool IsFriend(string friendId)
		{
			FriendLink link = LinkTo(friendId);
			return link != null && link.State == FriendLink.Friend;
		}
	}

	/// <summary>Reading the master data's rows (every part's handlers): a row the table leaves blank
	/// is null, and a field the row leaves out reads as 0, an empty text or array.</summary>
	static class Master
	{
		public static JsonData Row(string table, int id)
		{
			JsonData rows = MasterData.Table(table).Rows;
			return id >= 0 && rows != null && id < rows.Count ? rows[id] : null;
		}

		public static int Count(string table)
		{
			return MasterData.Table(table).Count;
		}

		/// <summary>A field as a value of the type (MasterData.Build: an enum by name or number).</summary>
		public static object Field(Type type, JsonData row, string field)
		{
			return MasterData.Build(type, row != null && row.Keys.Contains(field) ? row[field] : null, null);
		}

		public static int Int(JsonData row, string field) { return (int)Field(typeof(int), row, field); }

		public static string Text(JsonData row, string field) { return (string)Field(typeof(string), row, field); }

		public static int[] Ints(JsonData row, string field) { return (int[])Field(typeof(int[]), row, field); }

		public static T Enum<T>(JsonData row, string field) { return (T)Field(typeof(T), row, field); }

		public static DateTime Time(string text, DateTime otherwise)
		{
			DateTime time;
			return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out time) ? time : otherwise;
		}

		/// <summary>The day-of-week bit of the day limits (dayLimit and the like: Monday 2 ... Saturday
		/// 64, Sunday 128, as CMMQuestScene builds it).</summary>
		public static int DayBit(DateTime time)
		{
			return time.DayOfWeek == DayOfWeek.Sunday ? 128 : 1 << (int)time.DayOfWeek;
		}

		/// <summary>The name of a reward category (CGameData.REWARD_CATEGORY) by its number.</summary>
		public static string Reward(int category)
		{
			return System.Enum.GetName(MasterData.GameType("CGameData+REWARD_CATEGORY"), category) ?? string.Empty;
		}

		/// <summary>A purchase service row (DefsFixEnum.E_FIX_DEFS_SHOP).</summary>
		public static JsonData Service(DefsFixEnum.E_FIX_DEFS_SHOP id)
		{
			return Row("FixedPurchaseServiceData", (int)id);
		}

		/// <summary>A parameter's intValue (FixedParameterData); otherwise where the table has no row.</summary>
		public static int Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID id, int otherwise = 0)
		{
			JsonData row = Row("FixedParameterData", (int)id);
			return row == null ? otherwise : Int(row, "intValue");
		}

		/// <summary>The player's LP limit: the LP growth curve at its rank (20 without one).</summary>
		public static int MaxLP(User user)
		{
			int[] curve = Ints(Row("FixedGrowthCurveData", (int)DefsFixEnum.E_FIX_DEFS_GROWTHCURVE_ID.LP), "arrayExperience");
			return user.Rank >= 1 && user.Rank < curve.Length ? curve[user.Rank - 1] : 20;
		}

		/// <summary>LP come back with the time since the last recovery, as the client counts them
		/// (LP_RECOVER_VALUE each LP_RECOVER_TIME seconds, up to the limit; at the limit the timer
		/// waits at its start): the seconds now counted towards the next recovery.</summary>
		public static int RecoverLP(User user, DateTime now)
		{
			int max = MaxLP(user), interval = Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LP_RECOVER_TIME);
			DateTime since = Time(user.LPRecovered, now);
			if (since > now) since = now;
			if (user.LP < max && interval > 0)
			{
				long steps = (long)(now - since).TotalSeconds / interval;
				user.LP = (int)Math.Min(max, user.LP + steps * Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LP_RECOVER_VALUE));
				since = since.AddSeconds(steps * interval);
			}
			if (user.LP >= max) since = now;
			user.LPRecovered = Session.Time(since);
			return (int)(now - since).TotalSeconds;
		}

		/// <summary>The friend places of the player's rank: the FRIEND_CAPACITY growth curve at the
		/// rank held to 1..MAX_PLAYER_RANK (CGameData.GetFixFriendCapacityRank).</summary>
		public static int RankFriendCapacity(User user)
		{
			int[] curve = Ints(Row("FixedGrowthCurveData", (int)DefsFixEnum.E_FIX_DEFS_GROWTHCURVE_ID.FRIEND_CAPACITY), "arrayExperience");
			int rank = Math.Max(1, Math.Min(user.Rank, Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_PLAYER_RANK)));
			return rank <= curve.Length ? curve[rank - 1] : 0;
		}
	}

	/// <summary>Party: the parties and each character's equipment (UPDATE_PARTY, and the same request
	/// under TUTORIAL_UPDATE_PARTY, which story event 35 sends; both replies are the envelope), and
	/// the characters and tickets of the SYNC_PLAYER reply (after part net's handler, which fills the rest).</summary>
	static class PartyHandlers
	{
		[Handles(E_PROTO.UPDATE_PARTY)]
		[Handles(E_PROTO.TUTORIAL_UPDATE_PARTY)]
		static void UpdateParty(S_SEND_UPDATE_PARTY_DATA request, JSONPack reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			// Only the player's own characters and containers may be put in a party.
			byte[][] members = { request.UPDATE_PARTY_ALL_CHARACTER_0, request.UPDATE_PARTY_ALL_CHARACTER_1, request.UPDATE_PARTY_ALL_CHARACTER_2 };
			bool ownCharacters = members.All(m => m.All(id => id == 0 || user.Characters.Any(c => c.Id == id && c.Joined)))
				&& request.UPDATE_PARTY_ALL_CHARACTER_ID.All(id => user.Characters.Any(c => c.Id == id && c.Joined));
			bool ownContainers = request.UPDATE_PARTY_ALL_WEAPON.Concat(request.UPDATE_PARTY_ALL_PROTECTOR).Concat(request.UPDATE_PARTY_ALL_ACCESSORY)
				.All(id => id == Equipment.None || user.ContainerOf(id) != null);
			if (!ownCharacters || !ownContainers)
			{
				reply.PROTO_RESULT = (int)(ownCharacters ? E_PROTO_RESULT.INVALID_CONTANER_ID : E_PROTO_RESULT.INVALID_DATA);
				return;
			}

			for (int i = 0; i < request.UPDATE_PARTY_ALL_CHARACTER_ID.Length; i++)
			{
				CharacterEquipment equipment = user.EquipmentOf(request.UPDATE_PARTY_ALL_CHARACTER_ID[i]);
				equipment.Weapon = request.UPDATE_PARTY_ALL_WEAPON[i];
				equipment.Protector = request.UPDATE_PARTY_ALL_PROTECTOR[i];
				equipment.Accessory = request.UPDATE_PARTY_ALL_ACCESSORY[i];
			}
			for (int i = 0; i < request.UPDATE_PARTY_ALL_PARTY_ID.Length; i++)
			{
				int partyId = request.UPDATE_PARTY_ALL_PARTY_ID[i];
				Party party = user.Parties.FirstOrDefault(p => p.Id == partyId);
				if (party == null)
				{
					party = new Party { Id = partyId };
					user.Parties.Add(party);
				}
				for (int m = 0; m < 3; m++)
				{
					party.Characters[m] = members[m][i];
					CharacterEquipment equipment = user.EquipmentOf(party.Characters[m]);
					party.Weapons[m] = equipment.Weapon;
					party.Protectors[m] = equipment.Protector;
					party.Accessories[m] = equipment.Accessory;
				}
			}
			user.Parties.Sort((a, b) => a.Id.CompareTo(b.Id));
			user.PartyId = request.UPDATE_PARTY_ALL_CURRENT_PARTY_ID;
		}

		[Handles(E_PROTO.SYNC_PLAYER)]
		static void SyncPlayer(S_SEND_SYNC_PLAYER_DATA request, S_RECV_SYNC_PLAYER_DATA reply, Session session)
		{
			User user = session.User;
			if (user == null) return;
			reply.CHARACTER_CORE_WEAPON = user.Characters.Select(c => user.EquipmentOf(c.Id).Weapon).ToArray();
			reply.CHARACTER_CORE_PROTECTOR = user.Characters.Select(c => user.EquipmentOf(c.Id).Protector).ToArray();
			reply.CHARACTER_CORE_ACCESSORY = user.Characters.Select(c => user.EquipmentOf(c.Id).Accessory).ToArray();
			reply.PLAYER_BASE_FRIEND_CAPACITY_ADD = (ushort)user.FriendCapacityExt;
			reply.PLAYER_FLUCTUATE_LOTTERY_TICKET = (ushort)user.GachaTicket;
			reply.PLAYER_FLUCTUATE_LP_TICKET = (ushort)user.LPTicket;
		}
	}

	/// <summary>Gacha: the draw (LOTTERY) and which special gachas are on (CHECK_LOTTERY_AVAILABLE).</summary>
	static class GachaHandlers
	{
		static readonly Random random = new Random();

		static bool OnSale(JsonData gacha, DateTime now)
		{
			return gacha != null && Master.Time(Master.Text(gacha, "startDate"), DateTime.MinValue) <= now && now <= Master.Time(Master.Text(gacha, "endDate"), DateTime.MaxValue);
		}

		/// <summary>What a draw costs in gems: a discounted ten, a ten at its own price, or n singles
		/// (the client's own rule, CMMGachaScene.GetConsumedVirtualMoney).</summary>
		static int GemCost(bool discount, int count, JsonData discountRow, JsonData normalRow)
		{
			int tenCost = Master.Int(normalRow, "effectValue");
			if (discount) return Master.Int(discountRow, "costValue");
			if (count == 10 && tenCost > 0) return tenCost;
			return Master.Int(normalRow, "costValue") * count;
		}

		[Handles(E_PROTO.LOTTERY)]
		static void Lottery(S_SEND_LOTTERY_DATA request, S_RECV_LOTTERY_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			JsonData gacha = Master.Row("FixedGachaData", request.LOT_TYPE);
			if (!OnSale(gacha, session.Now))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.LOTTERY_OVER_TIME;
				return;
			}
			int count = request.LOT_COUNT;
			if (count < 1 || count > 10)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.LOTTERY_COUNT_OVER;
				return;
			}
			// The client's rule (CMMGachaScene.IsEnoughContainer): a draw goes while the containers held
			// and the draw's count are no more than the capacity.
			if (user.Containers.Count + count > user.ContainerCapacity)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.CONTAINER_FULL;
				return;
			}

			// The price by category, as the client shows it.
			var category = Master.Enum<DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY>(gacha, "category");
			DefsFixEnum.E_FIX_DEFS_SHOP normal, discount, ticket;
			switch (category)
			{
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP: normal = discount = ticket = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE; break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP: normal = discount = ticket = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE_HIGH; break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY:
				normal = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID; discount = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_DISCOUNT; ticket = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID_TICKETCOST; break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL:
				normal = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL; discount = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_DISCOUNT; ticket = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL_TICKETCOST; break;
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1:
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2:
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3:
			case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4:
				int n = category - DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1;
				normal = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1 + n;
				discount = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1_DISCOUNT + n;
				ticket = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1_TICKETCOST + n;
				break;
			default:	// GEM, TUTORIAL, DAILY
				normal = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID; discount = normal; ticket = DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID_TICKETCOST; break;
			}
			if (category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP || category == DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP)
			{
				int cost = Master.Int(Master.Service(normal), "costValue") * count;
				if (user.GachaPoint < cost)
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.SHORT_GACHA_POINT;
					return;
				}
				user.GachaPoint -= cost;
				reply.COST_TYPE = 1;
				reply.CURRENT_CURRENCY = user.GachaPoint;
			}
			else if (request.LOT_USE_TICKET)
			{
				int cost = Master.Int(Master.Service(ticket), "costValue");
				if (user.GachaTicket < cost)
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_COST_TYPE;
					return;
				}
				user.GachaTicket -= cost;
				reply.COST_TYPE = 2;
				reply.CURRENT_CURRENCY = user.GachaTicket;
			}
			else
			{
				int cost = GemCost(request.LOT_DISCOUNT, count, Master.Service(discount), Master.Service(normal));
				if (user.VirtualMoney < cost)
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.SHORT_VIRTUAL_MONEY;
					return;
				}
				user.VirtualMoney -= cost;
				reply.COST_TYPE = 0;
				reply.CURRENT_CURRENCY = user.VirtualMoney;
			}

			// Each draw: one of the gacha's items by their weights, rolled as the game rolls a draw's item.
			int[] items = Master.Ints(gacha, "arrayItemID");
			int[] weights = Master.Ints(gacha, "arrayItemProbability");
			var drawn = new List<Container>();
			int[] live = weights.Take(items.Length).Select((weight, k) => items[k] > 0 ? weight : 0).ToArray();
			for (int i = 0; i < count; i++)
			{
				int item = live.Sum() > 0 ? items[ItemRolls.Pick(live, random)] : items.FirstOrDefault(id => id > 0);
				if (item <= 0)
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.NOT_FOUND_LOTTERY_ITEM;
					return;
				}
				drawn.Add(ItemRolls.Drawn(user, gacha, item, session.Now));
			}
			reply.LOT_CONTAINER_ID = drawn.Select(c => c.Id).ToArray();
			reply.LOT_ITEM_ID = drawn.Select(c => (ushort)c.ItemId).ToArray();
			reply.LOT_LEVEL = drawn.Select(c => (byte)c.Level).ToArray();
			reply.LOT_PROPERTY_0 = drawn.Select(c => (ushort)c.Properties[0]).ToArray();
			reply.LOT_PROPERTY_1 = drawn.Select(c => (ushort)c.Properties[1]).ToArray();
			reply.LOT_PROPERTY_2 = drawn.Select(c => (ushort)c.Properties[2]).ToArray();
			reply.LOT_PROPERTY_3 = drawn.Select(c => (ushort)c.Properties[3]).ToArray();
			reply.LOT_PROPERTY_4 = drawn.Select(c => (ushort)c.Properties[4]).ToArray();
			reply.LOT_COSTUME_ID = drawn.Select(c => (byte)c.CostumeId).ToArray();
			reply.LOT_EXT_EXPERIENCE = drawn.Select(c => (uint)c.Experience).ToArray();
			reply.LOT_EXT_LIMIT_BREAK = drawn.Select(c => (byte)c.LimitBreak).ToArray();
			reply.EXTRA_MSG = "-1";
		}

		[Handles(E_PROTO.CHECK_LOTTERY_AVAILABLE)]
		static void CheckLotteryAvailable(S_SEND_CHECK_LOTTERY_AVAILABLE_DATA request, S_RECV_CHECK_LOTTERY_AVAILABLE_DATA reply, Session session)
		{
			reply.IS_AVAILABLE = request.LOT_TYPE.Select(id => (byte)(OnSale(Master.Row("FixedGachaData", id), session.Now) ? 1 : 0)).ToArray();
		}
	}

	/// <summary>Shop: gem services (SHOP_COMMAND), packs (LIMITED_SHOP, and which packs a player
	/// sees at LOG_IN), and the gem purchase (GET_PURCHASE_ID, BUY_VIRTUAL_MONEY).</summary>
	static class ShopHandlers
	{
		static readonly Random random = new Random();

		[Handles(E_PROTO.SHOP_COMMAND)]
		static void ShopCommand(S_SEND_SHOP_COMMAND_DATA request, S_RECV_SHOP_COMMAND_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			var command = (DefsFixEnum.E_FIX_DEFS_SHOP)request.COMMAND_ID;
			JsonData service = Master.Service(command);
			int count = Math.Max(1, request.COUNT);
			int cost = Master.Int(service, "costValue") * count;
			int effect = Master.Int(service, "effectValue") * count;
			// A pot costs the shop's price (CMMShopScene.AddPotData): the pot table's row of the pot bought.
			if (command == DefsFixEnum.E_FIX_DEFS_SHOP.ADD_POT)
				cost = Master.Int(Master.Row("FixedPotData", Math.Max(user.Pots.Count, Master.Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.DEFAULT_POT_NUM)) + 1), "gemPrice");
			if (service == null)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			if (command == DefsFixEnum.E_FIX_DEFS_SHOP.RECOVER_LP && request.USE_TICKET)
			{
				if (user.LPTicket < 1 || user.LP >= Master.MaxLP(user))
				{
					reply.PROTO_RESULT = (int)(user.LPTicket < 1 ? E_PROTO_RESULT.INVALID_COST_TYPE : E_PROTO_RESULT.LP_ALREADY_FULL);
					return;
				}
				user.LPTicket--;
				user.LP = Master.MaxLP(user);
				reply.CURRENT_VIRTUAL_MONEY = user.LPTicket;	// the client reads the tickets left here
				return;
			}
			if (user.VirtualMoney < cost)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.SHORT_VIRTUAL_MONEY;
				return;
			}
			switch (command)
			{
			case DefsFixEnum.E_FIX_DEFS_SHOP.RECOVER_LP:
				if (user.LP >= Master.MaxLP(user))
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.LP_ALREADY_FULL;
					return;
				}
				user.LP = Master.MaxLP(user);
				reply.CURRENT_NUM = user.LP;
				break;
			case DefsFixEnum.E_FIX_DEFS_SHOP.EXPAND_CONTAINER:
				if (user.ContainerCapacity + effect > Master.Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_CONTAINER_CAPACITY, int.MaxValue))
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.CONTAINER_FULL;
					return;
				}
				user.ContainerCapacity += effect;
				reply.CURRENT_NUM = user.ContainerCapacity;
				break;
			case DefsFixEnum.E_FIX_DEFS_SHOP.EXPAND_FRIEND:
				if (user.FriendCapacityExt + effect > Master.Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_FRIEND_CAPACITY_ADD, int.MaxValue))
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.FRIEND_O_FULL;
					return;
				}
				user.FriendCapacityExt += effect;
				reply.CURRENT_NUM = user.FriendCapacityExt;
				break;
			case DefsFixEnum.E_FIX_DEFS_SHOP.ADD_POT:
				// One more pot (part mix's pots: the default ones first, then one a purchase).
				int defaultPots = Master.Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.DEFAULT_POT_NUM, 0);
				int maxPots = Master.Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MIXPOT_MAX, 0);
				for (int id = user.Pots.Count; id < Math.Min(defaultPots, maxPots); id++) user.Pots.Add(new Pot { Id = id });
				if (user.Pots.Count >= maxPots)
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.POT_FULL;
					return;
				}
				user.Pots.Add(new Pot { Id = user.Pots.Count });
				reply.CURRENT_NUM = user.Pots.Count;
				break;
			default:
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			user.VirtualMoney -= cost;
			reply.CURRENT_VIRTUAL_MONEY = user.VirtualMoney;
		}

		/// <summary>The packs a player sees (bit n: pack n): on sale, and not bought unless it may be
		/// bought again.</summary>
		static byte PackFlags(User user, DateTime now)
		{
			int flags = 0;
			for (int id = 0; id < Math.Min(8, Master.Count("FixedPurchaseLimitedData")); id++)
			{
				JsonData pack = Master.Row("FixedPurchaseLimitedData", id);
				if (pack == null) continue;
				bool onSale = Master.Int(pack, "category") == 0
					? now < Master.Time(user.EntryTime, now).AddDays(Master.Int(pack, "term"))
					: Master.Time(Master.Text(pack, "startTime"), DateTime.MaxValue) <= now && now <= Master.Time(Master.Text(pack, "endTime"), DateTime.MinValue);
				bool repeat = pack.Keys.Contains("repeatFlag") && (bool)MasterData.Build(typeof(bool), pack["repeatFlag"], null);
				if (onSale && (repeat || !user.BoughtPacks.Contains(id))) flags |= 1 << id;
			}
			return (byte)flags;
		}

		[Handles(E_PROTO.LOG_IN)]
		static void LogIn(S_SEND_LOG_IN_DATA request, S_RECV_LOG_IN_DATA reply, Session session)
		{
			User user = session.Users.Find(reply.PROTO_LLID);
			if (user != null) reply.LIMITED_SHOP_FLAG = PackFlags(user, session.Now);
		}

		[Handles(E_PROTO.LIMITED_SHOP)]
		static void LimitedShop(S_SEND_LIMITED_SHOP_DATA request, S_RECV_LIMITED_SHOP_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			int id = request.LIMITED_SHOP_ID;
			JsonData pack = Master.Row("FixedPurchaseLimitedData", id);
			if (pack == null || ((PackFlags(user, session.Now) >> id) & 1) == 0)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			if (user.VirtualMoney < Master.Int(pack, "cost"))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.SHORT_VIRTUAL_MONEY;
				return;
			}
			user.VirtualMoney -= Master.Int(pack, "cost");
			user.ContainerCapacity += Master.Int(pack, "container");
			user.BoughtPacks.Add(id);
			foreach (int prizeCode in Master.Ints(pack, "arrayPresentCodeID").Where(c => c > 0))
				SystemHandlers.GivePrizeCode(user, prizeCode, 4, session.Now);

			reply.LIMITED_SHOP_FLAG = PackFlags(user, session.Now);
			reply.CONTAINER_CAPACITY = (ushort)user.ContainerCapacity;
			NetHandlers.SetPresents(reply, user, session.Now);
			reply.PROTO_PRESENT = user.Presents.Count;
		}

		[Handles(E_PROTO.GET_PURCHASE_ID)]
		static void GetPurchaseId(JSONPack request, S_RECV_GET_PURCHASE_ID_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			reply.IAID = "IA" + random.Next(100000000, int.MaxValue);
			user.PurchaseIds.Add(reply.IAID);
		}

		/// <summary>A purchase's start, for a purchase id handed out here and not started yet: kept
		/// as started (nothing is credited: gems come only with BUY_VIRTUAL_MONEY's paid report).</summary>
		[Handles(E_PROTO.PURCHASE_START)]
		static void PurchaseStart(S_SEND_PURCHASE_START_DATA request, S_RECV_PURCHASE_START_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			if (!user.PurchaseIds.Contains(request.IAID ?? string.Empty) || user.StartedPurchaseIds.Contains(request.IAID))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_TRANSACTION;
				return;
			}
			user.StartedPurchaseIds.Add(request.IAID);
		}

		/// <summary>A purchase's end: gems only for a purchase id handed out here and a payment the
		/// client reports as paid, with the store's receipt.</summary>
		[Handles(E_PROTO.BUY_VIRTUAL_MONEY)]
		static void BuyVirtualMoney(S_SEND_BUY_VIRTUAL_MONEY_DATA request, S_RECV_BUY_VIRTUAL_MONEY_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			user.StartedPurchaseIds.Remove(request.IAID ?? string.Empty);
			if (!user.PurchaseIds.Remove(request.IAID ?? string.Empty))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_TRANSACTION;
				return;
			}
			JsonData item = Master.Row("FixedPurchaseItemData", request.VIRTUAL_MONEY_ID);
			if (request.RESULT != (int)DefsFixEnum.E_FIX_DEFS_PURCHASE_SEND.SUCCESS || string.IsNullOrEmpty(request.RECEIPT) || item == null)
			{
				reply.RESULT = (int)(request.RESULT == (int)DefsFixEnum.E_FIX_DEFS_PURCHASE_SEND.CANCEL ? DefsFixEnum.E_FIX_DEFS_PURCHASE_RECV.CANCEL : DefsFixEnum.E_FIX_DEFS_PURCHASE_RECV.ERROR);
				reply.CURRENT_VIRTUAL_MONEY = user.VirtualMoney;
				return;
			}
			user.VirtualMoney += Master.Int(item, "amount");
			reply.RESULT = (int)DefsFixEnum.E_FIX_DEFS_PURCHASE_RECV.SUCCESS;
			reply.CURRENT_VIRTUAL_MONEY = user.VirtualMoney;
		}
	}

	/// <summary>Friends: the list, search by friend id, and the commands between two players.</summary>
	static class FriendHandlers
	{
		/// <summary>The places a player has for friends and requests.</summary>
		static int Capacity(User user) { return Master.RankFriendCapacity(user) + user.FriendCapacityExt; }

		/// <summary>Fills every FRIEND_LIST_* and FRIEND_CHARACTER_* array of a reply, one entry a
		/// row: the other player, and its relation to the asking player (the friend list's layout,
		/// which FRIEND_CANDIDACY's reply shares).</summary>
		internal static void Fill(JSONPack reply, List<KeyValuePair<User, FriendLink>> rows, Users users)
		{
			foreach (FieldInfo field in reply.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!field.FieldType.IsArray || !(field.Name.StartsWith("FRIEND_LIST_") || field.Name.StartsWith("FRIEND_CHARACTER_"))) continue;
				Type element = field.FieldType.GetElementType();
				Array values = Array.CreateInstance(element, rows.Count);
				for (int i = 0; i < rows.Count; i++)
					values.SetValue(Convert.ChangeType(Value(field.Name, rows[i].Key, rows[i].Value, users), element, CultureInfo.InvariantCulture), i);
				field.SetValue(reply, values);
			}
		}

		/// <summary>A player's figure that the friend screens show, by its FRIEND_LIST_* name (or the
		/// PLAYER_FLUCTUATE_* name of SYNC_PLAYER, which carries the player's own): the challenges
		/// cleared, the galleries' counts, the last main quest cleared, the hunt ranking's place, its
		/// group (the FixedHuntGradeData row) and the hunt request played; null for the others.</summary>
		internal static int? Figure(string name, User user, Users users)
		{
			switch (name)
			{
			case "CHALLENGE_CLEAR_NUM": return TownHandlers.ChallengeClearNum(user);
			case "ITEM_NUM": return GalleryHandlers.ItemNum(user);
			case "DRESSUP_NUM":
			case "DRESS_UP_NUM": return GalleryHandlers.CostumeNum(user);
			case "LAST_MAIN_QUEST": return QuestHandlers.LastMainQuest(user);
			case "RANKING": return QuestHandlers.HuntPlace(user, users);
			case "RANKING_GROUP": return QuestHandlers.HuntPlace(user, users) > 0 ? TownHandlers.HuntPartition : 0;
			case "PLAYING_REQUEST_ID": return user.Hunts.Count > 0 ? user.Hunts[0].RequestId : 0;
			}
			if (name.StartsWith("SKILL_NUM_")) return GalleryHandlers.SkillNum(user, (int)Enum.Parse(typeof(DefsFixEnum.E_FIX_DEFS_ITEM_RANK), name.Substring(10)));
			return null;
		}

		static object Value(string name, User friend, FriendLink link, Users users)
		{
			switch (name)
			{
			case "FRIEND_LIST_FRIEND_ID": return friend.FriendId;
			case "FRIEND_LIST_NAME": return friend.Name ?? string.Empty;
			case "FRIEND_LIST_RANK": return friend.Rank;
			case "FRIEND_LIST_TIME": return link.Time;
			case "FRIEND_LIST_STATE": return link.State;
			case "FRIEND_LIST_APPROVAL_TIME": return string.IsNullOrEmpty(link.ApprovalTime) ? link.Time : link.ApprovalTime;
			case "FRIEND_LIST_LOGIN_TIME": return friend.LoginTime ?? friend.EntryTime;
			case "FRIEND_LIST_COUNT": return friend.Friends.Count(f => f.State == FriendLink.Friend);
			case "FRIEND_LIST_CAPACITY": return Capacity(friend);
			}
			if (name.StartsWith("FRIEND_LIST_")) return Figure(name.Substring(12), friend, users) ?? 0;
			if (!name.StartsWith("FRIEND_CHARACTER_")) return 0;

			// The friend's current party: member 0 has no suffix, members 1 and 2 end in _1 and _2.
			int member = name.EndsWith("_1") ? 1 : name.EndsWith("_2") ? 2 : 0;
			string key = member == 0 ? name.Substring(17) : name.Substring(17, name.Length - 19);
			Party party = friend.Parties.FirstOrDefault(p => p.Id == friend.PartyId) ?? friend.Parties.FirstOrDefault();
			int characterId = party == null ? 0 : party.Characters[member];
			if (key == "CHARACTER_ID") return characterId;
			Character character = friend.Characters.FirstOrDefault(c => c.Id == characterId);
			// Character 1's level is the player's grade (as CGameData.GetMyselfFriendData sets it).
			if (key == "LEVEL") return characterId == 1 ? TownHandlers.Grade(friend) : character == null ? 0 : character.Level;
			CharacterEquipment equipment = friend.EquipmentOf(characterId);
			if (key == "COSTUME_ID")
			{
				Container protector = friend.ContainerOf(equipment.Protector);
				return protector == null ? 0 : protector.CostumeId;
			}
			if (!key.StartsWith("CONTAINER_")) return 0;
			// CONTAINER_<what>_<W|P|A>[n]
			string[] parts = key.Split('_');
			string slot = parts[parts.Length - 1];
			Container container = friend.ContainerOf(slot[0] == 'W' ? equipment.Weapon : slot[0] == 'P' ? equipment.Protector : equipment.Accessory);
			if (container == null) return 0;
			switch (parts[1])
			{
			case "ITEM": return container.ItemId;
			case "LEVEL": return container.Level;
			case "EXP": return container.Experience;
			case "LIMITBREAK": return container.LimitBreak;
			case "PROPERTY": return container.Properties[slot[1] - '0'];
			}
			return 0;
		}

		[Handles(E_PROTO.FRIEND_LIST)]
		static void FriendList(JSONPack request, S_RECV_FRIEND_LIST_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			var rows = new List<KeyValuePair<User, FriendLink>>();
			foreach (FriendLink link in user.Friends)
			{
				User other = session.Users.All.FirstOrDefault(u => u.FriendId == link.FriendId);
				if (other != null) rows.Add(new KeyValuePair<User, FriendLink>(other, link));
			}
			Fill(reply, rows, session.Users);
		}

		[Handles(E_PROTO.FRIEND_SEARCH)]
		static void FriendSearch(S_SEND_FRIEND_SEARCH_DATA request, S_RECV_FRIEND_SEARCH_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			User other = string.IsNullOrEmpty(request.FRIEND_ID) ? null : session.Users.All.FirstOrDefault(u => u.FriendId == request.FRIEND_ID);
			if (other == null || other == user)
			{
				reply.PROTO_RESULT = 13;	// not found (CMMFriendScene.CB_FRIEND_SEARCH_FAILURE)
				return;
			}
			FriendLink link = user.LinkTo(other.FriendId) ?? new FriendLink { FriendId = other.FriendId, State = -1, Time = Session.Time(session.Now) };
			Fill(reply, new List<KeyValuePair<User, FriendLink>> { new KeyValuePair<User, FriendLink>(other, link) }, session.Users);
		}

		[Handles(E_PROTO.FRIEND_COMMAND)]
		static void FriendCommand(S_SEND_FRIEND_COMMAND_DATA request, S_RECV_FRIEND_COMMAND_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			User other = session.Users.All.FirstOrDefault(u => u.FriendId == request.FRIEND_ID);
			if (other == null || other == user)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			FriendLink mine = user.LinkTo(other.FriendId);
			FriendLink theirs = other.LinkTo(user.FriendId);
			string now = Session.Time(session.Now);
			switch ((DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND)request.COMMAND)
			{
			case DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.REQUEST:
				if (mine != null)
				{
					reply.PROTO_RESULT = (int)(mine.State == FriendLink.Friend ? E_PROTO_RESULT.ALREADY_APPROVED : E_PROTO_RESULT.ALREADY_REQUESTED);
					return;
				}
				if (user.Friends.Count >= Capacity(user) || other.Friends.Count >= Capacity(other))
				{
					reply.PROTO_RESULT = (int)(user.Friends.Count >= Capacity(user) ? E_PROTO_RESULT.FRIEND_O_FULL : E_PROTO_RESULT.FRIEND_T_FULL);
					return;
				}
				user.Friends.Add(new FriendLink { FriendId = other.FriendId, State = FriendLink.Requested, Time = now });
				other.Friends.Add(new FriendLink { FriendId = user.FriendId, State = FriendLink.BeRequested, Time = now });
				break;
			case DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.APPROVE:
				if (mine == null || mine.State != FriendLink.BeRequested || theirs == null)
				{
					reply.PROTO_RESULT = (int)(mine != null && mine.State == FriendLink.Friend ? E_PROTO_RESULT.ALREADY_APPROVED : E_PROTO_RESULT.NOT_IN_FRIEND_YET);
					return;
				}
				mine.State = theirs.State = FriendLink.Friend;
				mine.ApprovalTime = theirs.ApprovalTime = now;
				break;
			case DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.REJECT:
			case DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.CANCEL:
			case DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.LIFTING:
				// Refusing a request received, taking back a request sent, ending a friendship.
				int expected = request.COMMAND == (int)DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.REJECT ? FriendLink.BeRequested
					: request.COMMAND == (int)DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.CANCEL ? FriendLink.Requested : FriendLink.Friend;
				if (mine == null || mine.State != expected)
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.NOT_IN_FRIEND_YET;
					return;
				}
				user.Friends.Remove(mine);
				if (theirs != null) other.Friends.Remove(theirs);
				break;
			default:
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
		}
	}

	/// <summary>Presents: taking presents out of the box into the player's belongings (PRESENT_GET;
	/// the list itself is part net's PRESENT_LIST), and presents of a table's rows put into the box
	/// (PRESENT_FORCE_SET, PRESENT_FORCE_SET_MULTI).</summary>
	static class PresentHandlers
	{
		/// <summary>The present table of the item rewards (the DB's 3, as CPresentList reads PRESENT_TABLE_ID).</summary>
		const int ItemRewardTable = 3;

		/// <summary>Puts a present of each table's row into the box: table 0 is the item table (the
		/// reward rows a present's PARAM0 names, one item each); refused (INVALID_ITEM_TABLE), and
		/// none put, when a table is another or a row gives no item.</summary>
		static void ForceSet(int[] tables, int[] rows, JSONPack reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			JsonData[] items = (rows ?? new int[0]).Select(row => Master.Row("FixedItemData", Master.Int(Master.Row("FixedRewardData", row), "regularItemID"))).ToArray();
			if (tables == null || tables.Length == 0 || tables.Length != items.Length || tables.Any(table => table != 0) || items.Any(item => item == null))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_ITEM_TABLE;
				return;
			}
			SystemHandlers.SetPrizes(reply, user, rows.Select((row, i) => user.AddPresent((int)CGameData.REWARD_CATEGORY.ITEM, row, 1, ItemRewardTable,
				Master.Text(items[i], "name"), string.Empty, session.Now)).ToList());
		}

		[Handles(E_PROTO.PRESENT_FORCE_SET)]
		static void PresentForceSet(S_SEND_PRESENT_FORCE_SET_DATA request, S_RECV_PRESENT_FORCE_SET_DATA reply, Session session)
		{
			ForceSet(new[] { request.TABLE_ID }, new[] { request.TABLE_ROW }, reply, session);
		}

		[Handles(E_PROTO.PRESENT_FORCE_SET_MULTI)]
		static void PresentForceSetMulti(S_SEND_PRESENT_FORCE_SET_MULTI_DATA request, S_RECV_PRESENT_FORCE_SET_MULTI_DATA reply, Session session)
		{
			ForceSet(request.TABLE_ID, request.TABLE_ROW, reply, session);
		}

		[Handles(E_PROTO.PRESENT_GET)]
		static void PresentGet(S_SEND_PRESENT_GET_DATA request, S_RECV_PRESENT_GET_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			List<Present> taken = request.PRESENT_INDEX.Select(slot => user.Presents.FirstOrDefault(p => p.SlotId == slot)).ToList();
			if (taken.Any(p => p == null))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.EXPIRATION_PRESENT;
				return;
			}
			int newContainers = taken.Where(p => Master.Reward(p.Type) == "ITEM").Sum(p => Math.Max(1, p.Amount));
			if (user.Containers.Count + newContainers > user.ContainerCapacity)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.CONTAINER_FULL;
				return;
			}

			var containers = new List<Container>();
			foreach (Present present in taken)
			{
				switch (Master.Reward(present.Type))
				{
				case "ITEM":
					// Param0 names the reward row whose item is given, one container a unit.
					for (int i = 0; i < Math.Max(1, present.Amount); i++) containers.Add(ItemRolls.Reward(user, present.Param0, session.Now));
					break;
				default: TownHandlers.GiveReward(user, Master.Reward(present.Type), present.Amount); break;
				}
				user.Presents.Remove(present);
			}
			reply.SUPPLY_GAME_MONEY = user.GameMoney;
			reply.SUPPLY_VIRTUAL_MONEY = user.VirtualMoney;
			reply.SUPPLY_GACHA_POINT = user.GachaPoint;
			NetHandlers.SetContainers(reply, containers);
			reply.PROTO_PRESENT = user.Presents.Count;
		}
	}

	/// <summary>The containers the server makes for a present's or a draw's item, rolled by the
	/// game's own rules (CGameData.RewardAndUnlock.cs): a reward row's item as SetRewardContainerData rolls it (a
	/// present's, with no quality window), a draw's item as the game's own draw makes it
	/// (CMMGachaScene.LotteryOneTime: SetItemContainerData with no quality base, then
	/// SetCostumeContainerData). The game's rules are followed here, not called: they read the
	/// client's tables and draw from the client's UnityEngine.Random, on the Player's thread.</summary>
	static class ItemRolls
	{
		static readonly Random random = new Random();
		const int Protector = (int)CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR;

		/// <summary>A new container of the reward row's item: where the row names a quality row, that
		/// row's quality, properties and (a protector's) costume; else a quality rolled from the row's
		/// quality at the item's rank and the item's own properties.</summary>
		public static Container Reward(User user, int rewardId, DateTime now)
		{
			JsonData reward = Master.Row("FixedRewardData", rewardId);
			int qualityId = Master.Int(reward, "property");
			bool fixedQuality = qualityId > 0 && qualityId < Master.Count("FixedQualityData");
			return Make(user, Master.Int(reward, "regularItemID"), fixedQuality ? Master.Row("FixedQualityData", qualityId) : null, fixedQuality, Master.Int(reward, "quality"), now);
		}

		/// <summary>A new container of a draw's item: its quality rolled with no base, its properties,
		/// and a protector's costume at the gacha's costume rate (costumeProbability, a percentage):
		/// one of the costumes of the item's character that the gacha's kind gives
		/// (CGameData.CheckGachaFlag on the costume's gem, GP and special flags), where the game's
		/// SetCostumeContainerData dresses every protector (at 10000 in 10000) with any of them.</summary>
		public static Container Drawn(User user, JsonData gacha, int itemId, DateTime now)
		{
			Container container = Make(user, itemId, null, false, 0, now);
			container.Experience = 0;	// SetItemContainerData: a drawn item starts at experience 0.
			JsonData item = Master.Row("FixedItemData", itemId);
			if (Category(item) != Protector || random.Next(100) >= Master.Int(gacha, "costumeProbability")) return container;
			var kind = Master.Enum<DefsFixEnum.E_FIX_DEFS_GACHA_ITEM_FLAG>(gacha, "paymentCategory");
			Func<JsonData, string, bool> flag = (costume, name) => (bool)Master.Field(typeof(bool), costume, name);
			int[] costumes = Enumerable.Range(1, Master.Count("FixedCostumeData") - 1).Where(id =>
			{
				JsonData costume = Master.Row("FixedCostumeData", id);
				return Master.Int(costume, "characterID") == Master.Int(item, "character")
					&& CGameData.CheckGachaFlag(kind, flag(costume, "gemGachaFlag"), flag(costume, "gpGachaFlag"), flag(costume, "specialGachaFlag"));
			}).ToArray();
			if (costumes.Length > 0) user.Wear(container, costumes[random.Next(costumes.Length)]);
			return container;
		}

		static int Category(JsonData item) { return (int)Master.Enum<CFixedItemData.ITEM_CATEGORY_TAG>(item, "category"); }

		/// <summary>CGameData.CalculateRewardItemQualityAndExperience with the reward's data: the
		/// quality row's quality, else 0 for equipment, else the base at the rank's rate; equipment
		/// is held to the rank's maxLevel, at its growth curve's experience for that level, other
		/// items to 0..120. Then the properties.</summary>
		static Container Make(User user, int itemId, JsonData quality, bool fixedQuality, int qualityBase, DateTime now)
		{
			JsonData item = Master.Row("FixedItemData", itemId), rank = Master.Row("FixedItemRankData", Master.Int(item, "rank"));
			bool equipment = CFixedItemData.IsItemCategoryEquipment((CFixedItemData.ITEM_CATEGORY_TAG)Category(item));
			int level = fixedQuality ? Master.Int(quality, "quality") : equipment ? 0 : RateRoll(qualityBase, 100 - Master.Int(rank, "qualityParameter"));
			Container container = user.AddContainer(itemId, now);
			container.Level = Math.Max(0, Math.Min(level, equipment ? Master.Int(rank, "maxLevel") : 120));
			int[] curve = Master.Ints(Master.Row("FixedGrowthCurveData", Master.Int(item, "levelGrowthType")), "arrayExperience");
			container.Experience = equipment && container.Level < curve.Length ? curve[container.Level] : 0;
			int max = Master.Int(rank, "maxProperty");
			container.Properties = fixedQuality
				? Properties(Master.Ints(quality, "arrayPropertyID"), Master.Ints(quality, "arrayProbability"), max, false)
				: Properties(Master.Ints(item, "arrayPropertyCategoryID"), Master.Ints(item, "arrayPropertyProbability"), max, true);
			if (fixedQuality && Category(item) == Protector) user.Wear(container, Master.Int(quality, "costumeID"));
			return container;
		}

		/// <summary>CGameData.CalculateRewardItemQuality: the base at the rate, taken as the
		/// PRODUCE_HIT_RATE_BONUS parameter's mode says (314: 0 to that, up to 60; 271: 0 to that;
		/// else that, up to 60), plus 0 to 60.</summary>
		static int RateRoll(int qualityBase, int rate)
		{
			int quality = Global.GetPercentage(qualityBase, Math.Max(0, rate));
			int mode = (int)(float)Master.Field(typeof(float), Master.Row("FixedParameterData", (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.PRODUCE_HIT_RATE_BONUS), "floatValue");
			if (mode == 314 || mode == 271) quality = random.Next(quality + 1);
			if (mode != 271) quality = Math.Min(quality, 60);
			return quality + random.Next(60 + 1);
		}

		/// <summary>Up to max properties, at most one an exclusive category, each entry taken at its
		/// chance in ten thousand: by category (CGameData.CalculatePropertyCategory: the item's
		/// categories in a shuffled order, each giving one property of that category by the
		/// properties' probabilities), or the entries themselves in order (CalculatePropertyDirect: a
		/// quality row's properties).</summary>
		static int[] Properties(int[] ids, int[] chances, int max, bool byCategory)
		{
			var properties = new int[5];
			if (ids.Length != chances.Length || max > properties.Length) return properties;
			int[] order = Enumerable.Range(0, ids.Length).ToArray();
			for (int n = byCategory ? order.Length : 0; n > 1; n--)
			{
				int k = random.Next(n), swap = order[k];
				order[k] = order[n - 1];
				order[n - 1] = swap;
			}
			Func<int, int> exclusive = id => Master.Int(Master.Row("FixedPropertyData", id), "exclusiveCategory");
			Func<int, int> weight = id => Master.Int(Master.Row("FixedPropertyData", id), "probability");
			var taken = new List<int>();
			int count = 0, rows = Master.Count("FixedPropertyData");
			foreach (int i in order)
			{
				if (count >= max) break;
				if (chances[i] <= random.Next(10000)) continue;
				int id = ids[i];
				if (byCategory)
				{
					int[] candidates = Enumerable.Range(1, rows - 1).Where(p => weight(p) > 0 && exclusive(p) == ids[i]).ToArray();
					if (ids[i] == 0 || candidates.Length == 0) continue;
					id = candidates[Pick(candidates.Select(weight).ToArray(), random)];
				}
				else if (id <= 0 || id >= rows) continue;
				if (taken.Contains(exclusive(id))) continue;
				taken.Add(exclusive(id));
				properties[count++] = id;
			}
			return properties;
		}

		/// <summary>An index drawn by the weights (Global.SelectProbabilityTable); the last when they
		/// add up to nothing.</summary>
		public static int Pick(int[] weights, Random random)
		{
			int pick = random.Next(Math.Max(1, weights.Sum())), i = 0;
			while (i < weights.Length - 1 && pick >= weights[i]) pick -= weights[i++];
			return i;
		}
	}

	/// <summary>System menu: serial codes (SERIAL_NUMBER) and the collaborations with the codes they
	/// hand the player (COLLABORATION).</summary>
	static class SystemHandlers
	{
		static readonly Random random = new Random();

		/// <summary>The SERIAL_NUMBER results (CUIMMSystemSerialCode.ERROR).</summary>
		const int InvalidSerial = 5, AlreadyUsed = 7, MissingFixedData = 8;

		/// <summary>Puts a prize code's rewards into the player's present box; the rewards given.</summary>
		public static List<Present> GivePrizeCode(User user, int prizeCode, int tableId, DateTime now)
		{
			var given = new List<Present>();
			JsonData row = Master.Row("FixedPrizeCodeData", prizeCode);
			if (row == null) return given;
			Type rewardType = MasterData.GameType("CGameData+REWARD_CATEGORY");
			int[] categories = row.Keys.Contains("arrayRewardCategory")
				? ((Array)MasterData.Build(rewardType.MakeArrayType(), row["arrayRewardCategory"], null)).Cast<object>().Select(c => Convert.ToInt32(c)).ToArray()
				: new int[0];
			int[] ids = Master.Ints(row, "arrayRewardID");
			int[] nums = Master.Ints(row, "arrayRewardNum");
			for (int i = 0; i < categories.Length && i < nums.Length; i++)
			{
				if (categories[i] <= 0 || nums[i] <= 0) continue;
				given.Add(user.AddPresent(categories[i], i < ids.Length ? ids[i] : 0, nums[i], tableId, Master.Text(row, "explanation"), Master.Text(row, "comment"), now));
			}
			return given;
		}

		[Handles(E_PROTO.SERIAL_NUMBER)]
		static void SerialNumber(S_SEND_SERIAL_NUMBER_DATA request, S_RECV_SERIAL_NUMBER_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			SerialCode code = user.SerialCodes.FirstOrDefault(c => c.Code == request.SERIAL);
			if (code == null || code.Used)
			{
				reply.PROTO_RESULT = code == null ? InvalidSerial : AlreadyUsed;
				return;
			}
			List<Present> given = GivePrizeCode(user, code.PrizeCodeId, 2, session.Now);
			if (given.Count == 0)
			{
				reply.PROTO_RESULT = MissingFixedData;
				return;
			}
			code.Used = true;
			SetPrizes(reply, user, given);
		}

		/// <summary>The presents given as a reply's PRIZE_* fields, and the box's count.</summary>
		internal static void SetPrizes(JSONPack reply, User user, List<Present> given)
		{
			NetHandlers.Set(reply, "PRIZE_", new Dictionary<string, object>
			{
				{ "PRIZE_TYPE", given.Select(p => p.Type).ToArray() },
				{ "TABLE_ID", given.Select(p => p.TableId).ToArray() },
				{ "TABLE_ROW", given.Select(p => p.Param0).ToArray() },
				{ "MESSAGE", given.Select(p => p.Comment).ToArray() },
			});
			reply.PROTO_PRESENT = user.Presents.Count;
		}

		/// <summary>The collaborations on now, and for each of their serial codes the player's own code
		/// ("-2" once the code's time is over). A code gives the prize code of the same number.</summary>
		[Handles(E_PROTO.COLLABORATION)]
		static void Collaboration(JSONPack request, S_RECV_COLLABORATION_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			var collaborations = new List<int>();
			for (int id = 0; id < Master.Count("FixedCollaborationData"); id++)
			{
				JsonData row = Master.Row("FixedCollaborationData", id);
				if (row != null && Master.Time(Master.Text(row, "startTime"), DateTime.MaxValue) <= session.Now && session.Now <= Master.Time(Master.Text(row, "endTime"), DateTime.MinValue))
					collaborations.Add(id);
			}
			var serialIds = new List<ushort>();
			var keys = new List<string>();
			for (int id = 0; id < Master.Count("FixedCollaborationSerialCodeData"); id++)
			{
				JsonData row = Master.Row("FixedCollaborationSerialCodeData", id);
				if (row == null || !collaborations.Contains(Master.Int(row, "collaborationID"))) continue;
				if (Master.Time(Master.Text(row, "startTime"), DateTime.MaxValue) > session.Now) continue;
				serialIds.Add((ushort)id);
				if (session.Now > Master.Time(Master.Text(row, "endTime"), DateTime.MaxValue))
				{
					keys.Add("-2");
					continue;
				}
				SerialCode code = user.SerialCodes.FirstOrDefault(c => c.PrizeCodeId == id);
				if (code == null)
				{
					// Ten capital letters and five digits, as the serial code screen takes them.
					char[] text = new char[15];
					for (int i = 0; i < 10; i++) text[i] = (char)('A' + random.Next(26));
					for (int i = 10; i < 15; i++) text[i] = (char)('0' + random.Next(10));
					code = new SerialCode { Code = new string(text), PrizeCodeId = id };
					user.SerialCodes.Add(code);
				}
				keys.Add(code.Code);
			}
			reply.BANNER_ID = collaborations.ToArray();
			reply.COLLABO_SERIAL_ID = serialIds.ToArray();
			reply.COLLABO_SERIAL_KEY = keys.ToArray();
		}
	}
}
