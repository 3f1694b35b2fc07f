// Stand-in for the game's server: the protocols of part town (the town: its customers and their
// requests, buildings and challenges; the event requests; the hunt (subjugate) requests; the stores:
// Tifana, G medal exchange, Pamela, QP exchange). The client works the town out itself and sends what
// changed (UPDATE_EDIT); the server keeps it, and checks and books what costs or gives something
// (deliveries, challenge rewards, purchases) against the player's record and the master data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LitJson;

namespace GameServer
{
	/// <summary>A customer (or event customer) of the town as the client keeps it.</summary>
	public sealed class TownCustomer
	{
		public int Id;
		public int State;
		public int DeliverCount;
		public string LastDeliverDate = string.Empty;
	}

	/// <summary>One of the town's request slots (CUSTOMER_AVAILABLE): who asks, since when, for what.</summary>
	public sealed class TownRequestSlot
	{
		public int SlotId;
		public int CustomerId;
		public string AppearTime = string.Empty;
		public string ClearTime = string.Empty;
		public int DeliverId;
	}

	public sealed class TownBuilding
	{
		public int Id;
		public int State;
	}

	public sealed class TownChallenge
	{
		public int Id;
		public int State;
		public string ClearDate = string.Empty;
	}

	/// <summary>How often a store commodity was bought, and when last.</summary>
	public sealed class StorePurchase
	{
		public int Id;
		public int Count;
		public string Date = string.Empty;
	}

	public sealed partial class User
	{
		public List<TownCustomer> Customers = new List<TownCustomer>();
		public List<TownRequestSlot> RequestSlots = new List<TownRequestSlot>();
		public List<TownCustomer> EventCustomers = new List<TownCustomer>();
		public List<TownRequestSlot> EventRequestSlots = new List<TownRequestSlot>();
		/// <summary>Null until the first sync; each sync gives the player the facilities that exist from the
		/// start that the record lacks (a record kept before the master data had them), and their customers.</summary>
		public List<TownBuilding> Buildings;
		public List<TownChallenge> Challenges = new List<TownChallenge>();
		public List<StorePurchase> TifanaPurchases = new List<StorePurchase>();
		public List<StorePurchase> QpExchangePurchases = new List<StorePurchase>();
		public int QP;
		/// <summary>Requests (not event requests) delivered: the challenges' request count.</summary>
		public int CustomerClearNum;
		/// <summary>The event request running in each of the three slots (-1: none).</summary>
		public int[] EventRequests = { -1, -1, -1 };
		/// <summary>Hunt points of the running hunt event, and the hunts played (added by the hunt's end).</summary>
		/// <summary>End times of the effects bought in the stores (exp boost, LP saving, quality up).</summary>
		public string ExpBoostEnd = string.Empty;
		public string LPSavingEnd = string.Empty;
		public string QualityBoostEnd = string.Empty;
	}

	public static class TownHandlers
	{
		/// <summary>The G medal (the medal exchange's currency, one container a medal).</summary>
		public const int MedalItemId = 425;
		/// <summary>How long an effect bought in a store lasts, per item.</summary>
		public static readonly TimeSpan EffectTerm = TimeSpan.FromDays(1);
		/// <summary>The first event command of UPDATE_EDIT (CGameData.CUSTOMER_COMMAND.E_EMPTY).</summary>
		const int EventCommand = 4;
		/// <summary>The hunt ranking's group every player is in (a FixedHuntGradeData row).</summary>
		internal const int HuntPartition = 1;

		/// <summary>The challenges the player has cleared (CGameData.GetChallengeClearNum).</summary>
		internal static int ChallengeClearNum(User user)
		{
			return user.Challenges.Count(c => c.State == (int)DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED);
		}

		/// <summary>The player's grade (CGameData.GetNowDegreeID): the last FixedDegreeData row whose
		/// required result the challenges cleared reach.</summary>
		internal static int Grade(User user)
		{
			int cleared = ChallengeClearNum(user);
			return Enumerable.Range(0, Master.Count("FixedDegreeData")).LastOrDefault(n => cleared >= Master.Int(Master.Row("FixedDegreeData", n), "requiredResult"));
		}

		static T Keep<T>(List<T> list, Func<T, bool> match, Func<T> make)
		{
			T found = list.FirstOrDefault(match);
			if (found == null)
			{
				found = make();
				list.Add(found);
			}
			return found;
		}

		static T At<T>(T[] array, int i, T otherwise)
		{
			return array != null && i < array.Length ? array[i] : otherwise;
		}

		/// <summary>A time the client sent (its DateTime text) in the server's form, which the client reads
		/// back (STimeStamp.Parse); text that is no time becomes the empty time.</summary>
		static string Norm(string text)
		{
			DateTime time = Master.Time(text, DateTime.MinValue);
			return time == DateTime.MinValue ? "0000-00-00 00:00:00" : Session.Time(time);
		}

		static bool InTerm(JsonData row, string start, string end, DateTime now)
		{
			return Master.Time(Master.Text(row, start), DateTime.MaxValue) <= now && now < Master.Time(Master.Text(row, end), DateTime.MinValue);
		}

		/// <summary>Containers the client made (a request's CONTAINER_CORE_* arrays: a reward's, or the
		/// protocol test screen's), given ids of the player's.</summary>
		static string[] AddContainers(User user, JSONPack request, DateTime now)
		{
			Func<string, Array> core = name => (Array)request.GetType().GetField("CONTAINER_CORE_" + name).GetValue(request);
			ushort[] items = (ushort[])core("ITEM_ID");
			int count = items == null ? 0 : items.Length;
			var result = new string[count];
			for (int i = 0; i < count; i++)
			{
				Container container = user.AddContainer(items[i], now);
				container.Level = At((byte[])core("LEVEL"), i, (byte)0);
				container.Experience = (int)At((uint[])core("EXPERIENCE"), i, 0u);
				container.LimitBreak = At((byte[])core("LIMIT_BREAK"), i, (byte)0);
				for (int p = 0; p < container.Properties.Length; p++) container.Properties[p] = At((ushort[])core("PROPERTY_" + p), i, (ushort)0);
				container.Favorite = At((byte[])core("FAVORITE_FLAG"), i, (byte)0) != 0;
				user.Wear(container, At((byte[])core("COSTUME_ID"), i, (byte)0));
				result[i] = container.Id;
			}
			return result;
		}

		//------------------------------------------------------------------
		// 同期

		/// <summary>The town, the stores' counts and the hunt in the player's record (after part net's
		/// handler, which fills the rest).</summary>
		[Handles(E_PROTO.SYNC_PLAYER)]
		static void SyncPlayer(S_SEND_SYNC_PLAYER_DATA request, S_RECV_SYNC_PLAYER_DATA reply, Session session)
		{
			User user = session.User;
			if (user == null) return;
			if (user.Buildings == null) user.Buildings = new List<TownBuilding>();
			Func<int, bool> fromStart = id => (bool)Master.Field(typeof(bool), Master.Row("FixedFacilityData", id), "initialExistenceFlag");
			for (int id = 1; id < Master.Count("FixedFacilityData"); id++)
				if (fromStart(id) && !user.Buildings.Any(b => b.Id == id))
					user.Buildings.Add(new TownBuilding { Id = id, State = (int)DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1 });
			// The new game's customers at LV1 (CGameData's new game): customer 3 and each of a facility that stands from the start.
			for (int id = 1; id < Master.Count("FixedCustomerData"); id++)
			{
				JsonData customer = Master.Row("FixedCustomerData", id);
				bool facility = Master.Enum<CFixedCustomerData.CATEGORY>(customer, "category") == CFixedCustomerData.CATEGORY.FACILITY;
				if ((id == 3 || facility && fromStart(Master.Int(customer, "facilityID"))) && !user.Customers.Any(c => c.Id == id))
					user.Customers.Add(new TownCustomer { Id = id, State = (int)DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1 });
			}

			reply.CUSTOMER_CORE_CUSTOMER_ID = user.Customers.Select(c => (byte)c.Id).ToArray();
			reply.CUSTOMER_CORE_STATE = user.Customers.Select(c => (byte)c.State).ToArray();
			reply.CUSTOMER_CORE_DELIVER_COUNT = user.Customers.Select(c => (byte)c.DeliverCount).ToArray();
			reply.CUSTOMER_CORE_LAST_DELIVER_DATE = user.Customers.Select(c => c.LastDeliverDate).ToArray();
			reply.CUSTOMER_AVAILABLE_CORE_CUSTOMER_AVAILABLE_ID = user.RequestSlots.Select(s => (byte)s.SlotId).ToArray();
			reply.CUSTOMER_AVAILABLE_CORE_CUSTOMER_ID = user.RequestSlots.Select(s => (byte)s.CustomerId).ToArray();
			reply.CUSTOMER_AVAILABLE_CORE_APPEAR_TIME = user.RequestSlots.Select(s => s.AppearTime).ToArray();
			reply.CUSTOMER_AVAILABLE_CORE_CLEAR_TIME = user.RequestSlots.Select(s => s.ClearTime).ToArray();
			reply.CUSTOMER_AVAILABLE_CORE_DELIVER_ID = user.RequestSlots.Select(s => (ushort)s.DeliverId).ToArray();
			reply.E_CUSTOMER_CORE_E_CUSTOMER_ID = user.EventCustomers.Select(c => (byte)c.Id).ToArray();
			reply.E_CUSTOMER_CORE_DELIVER_COUNT = user.EventCustomers.Select(c => (byte)c.DeliverCount).ToArray();
			reply.E_CUSTOMER_CORE_LAST_DELIVER_DATE = user.EventCustomers.Select(c => c.LastDeliverDate).ToArray();
			reply.E_CUSTOMER_AVAILABLE_CORE_E_CUSTOMER_AVAILABLE_ID = user.EventRequestSlots.Select(s => (byte)s.SlotId).ToArray();
			reply.E_CUSTOMER_AVAILABLE_CORE_E_CUSTOMER_ID = user.EventRequestSlots.Select(s => (byte)s.CustomerId).ToArray();
			reply.E_CUSTOMER_AVAILABLE_CORE_APPEAR_TIME = user.EventRequestSlots.Select(s => s.AppearTime).ToArray();
			reply.E_CUSTOMER_AVAILABLE_CORE_CLEAR_TIME = user.EventRequestSlots.Select(s => s.ClearTime).ToArray();
			reply.E_CUSTOMER_AVAILABLE_CORE_DELIVER_ID = user.EventRequestSlots.Select(s => (ushort)s.DeliverId).ToArray();
			reply.BUILDING_CORE_BUILDING_ID = user.Buildings.Select(b => (byte)b.Id).ToArray();
			reply.BUILDING_CORE_STATE = user.Buildings.Select(b => (byte)b.State).ToArray();
			reply.CHALLENGE_CORE_CHALLENGE_ID = user.Challenges.Select(c => (ushort)c.Id).ToArray();
			reply.CHALLENGE_CORE_STATE = user.Challenges.Select(c => (byte)c.State).ToArray();
			reply.CHALLENGE_CORE_CLEAR_DATE = user.Challenges.Select(c => c.ClearDate).ToArray();
			reply.TIFANAS_CORE_TIFANAS_ID = user.TifanaPurchases.Select(p => (byte)p.Id).ToArray();
			reply.TIFANAS_CORE_BUY_COUNT = user.TifanaPurchases.Select(p => (ushort)p.Count).ToArray();
			reply.TIFANAS_CORE_BUY_DATE = user.TifanaPurchases.Select(p => p.Date).ToArray();
			reply.QPEXCHANGE_CORE_QPEXCHANGE_ID = user.QpExchangePurchases.Select(p => (byte)p.Id).ToArray();
			reply.QPEXCHANGE_CORE_BUY_COUNT = user.QpExchangePurchases.Select(p => (ushort)p.Count).ToArray();
			reply.QPEXCHANGE_CORE_BUY_DATE = user.QpExchangePurchases.Select(p => p.Date).ToArray();
			// The player's own figures, as the friend screens show a friend's.
			foreach (FieldInfo field in reply.GetType().GetFields())
			{
				int? figure = field.Name.StartsWith("PLAYER_FLUCTUATE_") ? FriendHandlers.Figure(field.Name.Substring(17), user, session.Users) : null;
				if (figure != null) field.SetValue(reply, Convert.ChangeType(figure.Value, field.FieldType));
			}
			reply.PLAYER_FLUCTUATE_PAMELA_POINT = (uint)user.PamelaPoint;
			reply.PLAYER_FLUCTUATE_QP = (uint)user.QP;
			reply.DEVELOPMENT_CORE_CUSTOMER_CLEAR_NUM = (ushort)user.CustomerClearNum;
			reply.HUNT_PARTITION = HuntPartition;

			// The main menu's top banners: those shown now (in their term, on today's day bits).
			var banners = new List<int>();
			for (int id = 0; id < Master.Count("FixedBannerData"); id++)
			{
				JsonData banner = Master.Row("FixedBannerData", id);
				if (banner == null || !InTerm(banner, "startTime", "endTime", session.Now)) continue;
				if (banner.Keys.Contains("dayLimit") && (Master.Int(banner, "dayLimit") & Master.DayBit(session.Now)) == 0) continue;
				banners.Add(id);
			}
			reply.TOP_BANNER = banners.ToArray();
		}

		//------------------------------------------------------------------
		// 街

		/// <summary>The town as the client worked it out: the request slots its commands touched, the
		/// customers and the event customers.</summary>
		[Handles(E_PROTO.UPDATE_EDIT)]
		static void UpdateEdit(S_SEND_UPDATE_EDIT_DATA request, S_RECV_UPDATE_EDIT_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			User user = session.User;
			for (int i = 0; request.COMMAND_ID != null && i < request.COMMAND_ID.Length; i++)
			{
				bool isEvent = request.COMMAND_ID[i] >= EventCommand;
				List<TownRequestSlot> slots = isEvent ? user.EventRequestSlots : user.RequestSlots;
				int slotId = At(request.CUSTOMER_AVAILABLE_CORE_CUSTOMER_AVAILABLE_ID, i, (byte)0);
				TownRequestSlot slot = Keep(slots, s => s.SlotId == slotId, () => new TownRequestSlot { SlotId = slotId });
				slot.CustomerId = At(request.CUSTOMER_AVAILABLE_CORE_CUSTOMER_ID, i, (byte)0);
				slot.AppearTime = Norm(At(request.CUSTOMER_AVAILABLE_CORE_APPEAR_TIME, i, string.Empty));
				slot.ClearTime = Norm(At(request.CUSTOMER_AVAILABLE_CORE_CLEAR_TIME, i, string.Empty));
				slot.DeliverId = At(request.CUSTOMER_AVAILABLE_CORE_DELIVER_ID, i, (ushort)0);
			}
			for (int i = 0; request.CUSTOMER_CORE_CUSTOMER_ID != null && i < request.CUSTOMER_CORE_CUSTOMER_ID.Length; i++)
			{
				int id = request.CUSTOMER_CORE_CUSTOMER_ID[i];
				TownCustomer customer = Keep(user.Customers, c => c.Id == id, () => new TownCustomer { Id = id });
				customer.State = At(request.CUSTOMER_CORE_STATE, i, (byte)0);
				customer.DeliverCount = At(request.CUSTOMER_CORE_DELIVER_COUNT, i, (byte)0);
				customer.LastDeliverDate = Norm(At(request.CUSTOMER_CORE_LAST_DELIVER_DATE, i, string.Empty));
			}
			for (int i = 0; request.E_CUSTOMER_CORE_E_CUSTOMER_ID != null && i < request.E_CUSTOMER_CORE_E_CUSTOMER_ID.Length; i++)
			{
				int id = request.E_CUSTOMER_CORE_E_CUSTOMER_ID[i];
				TownCustomer customer = Keep(user.EventCustomers, c => c.Id == id, () => new TownCustomer { Id = id });
				customer.DeliverCount = At(request.E_CUSTOMER_CORE_DELIVER_COUNT, i, (byte)0);
				customer.LastDeliverDate = Norm(At(request.E_CUSTOMER_CORE_LAST_DELIVER_DATE, i, string.Empty));
			}
		}

		/// <summary>Gives a reward of the request and event request tables and of presents
		/// (CGameData.REWARD_CATEGORY); items come as containers made elsewhere.</summary>
		internal static void GiveReward(User user, string category, int amount)
		{
			switch (category)
			{
			case "MONEY": user.GameMoney += amount; break;
			case "GEM": user.VirtualMoney += amount; break;
			case "GP": user.GachaPoint += amount; break;
			case "QP": user.QP += amount; break;
			case "PP": user.PamelaPoint += amount; break;
			case "LOTTRY_TICKET": user.GachaTicket += amount; break;
			case "LP_TICKET": user.LPTicket += amount; break;
			}
		}

		/// <summary>A delivery: the containers handed over must be the player's and be what the request
		/// asks for (its item, as many as it asks); they are taken, the request slot is done, and the
		/// reward is booked.</summary>
		[Handles(E_PROTO.REQUEST_DELIVERY)]
		static void RequestDelivery(S_SEND_REQUEST_DELIVERY_DATA request, S_RECV_REQUEST_DELIVERY_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			User user = session.User;
			JsonData deliver = Master.Row(request.IS_EVENT ? "FixedEventDeliverData" : "FixedRequestData", request.DELIVER_ID);
			if (deliver == null)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			string[] ids = request.CONTAINER_ID ?? new string[0];
			List<Container> handed = ids.Select(id => user.Containers.FirstOrDefault(c => c.Id == id)).ToList();
			if (handed.Any(c => c == null) || ids.Distinct().Count() != ids.Length)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_CONTANER_ID;
				return;
			}
			int asked = Master.Int(deliver, "requestedNumber") & 0xFFFF;
			if (handed.Count < asked || handed.Any(c => c.ItemId != Master.Int(deliver, "requestedItemID")))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_CONTANER_DATA;
				return;
			}
			foreach (Container container in handed) user.Containers.Remove(container);

			List<TownRequestSlot> slots = request.IS_EVENT ? user.EventRequestSlots : user.RequestSlots;
			TownRequestSlot slot = slots.FirstOrDefault(s => s.SlotId == request.CUSTOMER_AVAILABLE_ID);
			if (slot != null) slot.ClearTime = Session.Time(session.Now);
			// COMPANIONSHIP is what the client added: the customer's character's companionship, or for
			// an event request its event points of the event's slot.
			JsonData customer = slot == null ? null : Master.Row(request.IS_EVENT ? "FixedEventCustomerData" : "FixedCustomerData", slot.CustomerId);
			int characterId = Master.Int(customer, "characterID");
			int link = Master.Int(Master.Row("FixedEventRequestData", Master.Int(customer, "eventID")), "sameTimeEventNo");
			if (characterId > 0 && characterId < Master.Count("FixedCharacterData"))
			{
				Character character = user.CharacterOf(characterId);
				if (!request.IS_EVENT) character.Companionship += request.COMPANIONSHIP;
				else if (link >= 0 && link < character.EventPoints.Length) character.EventPoints[link] += request.COMPANIONSHIP;
			}
			if (!request.IS_EVENT) user.CustomerClearNum++;

			GiveReward(user, Master.Text(deliver, "rewardCategory"), Master.Int(deliver, "rewardNumber"));
			reply.CONTAINER_ID = AddContainers(user, request, session.Now);
		}

		/// <summary>A challenge achieved: once only; its reward (CFixedChallengeData.REWARD_CATEGORY) is
		/// booked, a facility reward builds the facility to the level given.</summary>
		[Handles(E_PROTO.CHALLENGE_ACHIEVEMENT)]
		static void ChallengeAchievement(S_SEND_CHALLENGE_ACHIEVEMENT_DATA request, S_RECV_CHALLENGE_ACHIEVEMENT_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			User user = session.User;
			JsonData challenge = request.CHALLENGE_ID > 0 ? Master.Row("FixedChallengeData", request.CHALLENGE_ID) : null;
			TownChallenge record = user.Challenges.FirstOrDefault(c => c.Id == request.CHALLENGE_ID);
			if (challenge == null || (record != null && record.State == (int)DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED)
				|| !Achieved(user, (CFixedChallengeData)MasterData.Build(typeof(CFixedChallengeData), challenge, null)))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			record = Keep(user.Challenges, c => c.Id == request.CHALLENGE_ID, () => new TownChallenge { Id = request.CHALLENGE_ID });
			record.State = (int)DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED;
			record.ClearDate = Session.Time(session.Now);

			int value = Master.Int(challenge, "rewardValue");
			switch (Master.Text(challenge, "rewardCategory"))
			{
			case "MONEY": user.GameMoney += value; break;
			case "GEM": user.VirtualMoney += value; break;
			case "GP": user.GachaPoint += value; break;
			case "GACHA_TICKET": user.GachaTicket += value; break;
			case "LP_TICKET": user.LPTicket += value; break;
			case "FACILITY":
				int facility = Master.Int(challenge, "rewardID");
				if (user.Buildings == null) user.Buildings = new List<TownBuilding>();
				Keep(user.Buildings, b => b.Id == facility, () => new TownBuilding { Id = facility }).State = value;
				break;
			}
			reply.CONTAINER_ID = AddContainers(user, request, session.Now);
		}

		/// <summary>Containers the client made (the protocol test screen's ADD_CONTAINER), given ids of the player's.</summary>
		[Handles(E_PROTO.ADD_CONTAINER)]
		static void AddContainer(S_SEND_ADD_CONTAINER_DATA request, S_RECV_ADD_CONTAINER_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			AddContainers(session.User, request, session.Now);
		}

		/// <summary>Whether the record meets the challenge as the client judges it: its unlock conditions
		/// (CGameData.UnlockChallenge) and its clear condition (CGameData.CheckAchieveChallenge), where the
		/// record keeps what they count (what it doesn't keep is not met).</summary>
		static bool Achieved(User user, CFixedChallengeData challenge)
		{
			for (int i = 0; i < challenge.arrayUnlockConditionCategory.Length; i++)
			{
				int id = challenge.arrayUnlockConditionID[i];
				switch (challenge.arrayUnlockConditionCategory[i])
				{
				case CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.NONE: break;
				case CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.CHALLENGE:
					if (!user.Challenges.Any(c => c.Id == id && c.State == (int)DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED)) return false;
					break;
				case CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.CHARACTER:
					if (!user.Characters.Any(c => c.Id == id && c.Joined)) return false;
					break;
				case CFixedChallengeData.UNLOCK_CONDITION_CATEGORY.QUEST:
					if (!user.Quests.Any(q => q.Id == id && q.ClearRank >= (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED)) return false;
					break;
				default: return false;
				}
			}
			switch (challenge.clearConditionCategory)
			{
			case CFixedChallengeData.CLEAR_CONDITION_CATEGORY.COMPANIONSHIP:
				return user.Characters.Any(c => c.Id == challenge.clearConditionID && c.Companionship >= challenge.clearConditionValue);
			case CFixedChallengeData.CLEAR_CONDITION_CATEGORY.REQUEST_CLEAR_TIMES: return user.CustomerClearNum >= challenge.clearConditionValue;
			case CFixedChallengeData.CLEAR_CONDITION_CATEGORY.BUY_RECIPE_BOOK: return user.RecipeBooks.Contains(challenge.clearConditionID);
			default: return false;
			}
		}

		/// <summary>The event requests running now, one a slot (sameTimeEventNo); EP 1 where the slot's
		/// event changed since the player last asked (its event points start again).</summary>
		[Handles(E_PROTO.CHECK_EVENTREQUEST)]
		static void CheckEventRequest(JSONPack request, S_RECV_CHECK_EVENTREQUEST_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			User user = session.User;
			var ids = new List<int>();
			var links = new List<int>();
			for (int id = 0; id < Master.Count("FixedEventRequestData"); id++)
			{
				JsonData row = Master.Row("FixedEventRequestData", id);
				int link = Master.Int(row, "sameTimeEventNo");
				if (row == null || link < 0 || link >= user.EventRequests.Length || links.Contains(link)) continue;
				if (!InTerm(row, "startTime", "endTime", session.Now)) continue;
				ids.Add(id);
				links.Add(link);
			}
			var ep = new int[user.EventRequests.Length];
			for (int link = 0; link < ep.Length; link++)
			{
				int running = links.Contains(link) ? ids[links.IndexOf(link)] : -1;
				ep[link] = running != user.EventRequests[link] ? 1 : 0;
				user.EventRequests[link] = running;
			}
			reply.EVENT_REQUEST_ID_ID = ids.ToArray();
			reply.EVENT_REQUEST_ID_LINK = links.ToArray();
			reply.EVENT_REQUEST_ID_EP = ep;
		}

		//------------------------------------------------------------------
		// 討伐依頼

		/// <summary>Whether the hunt may start now (its term) and whether it is free (paid in LP, not gems).</summary>
		[Handles(E_PROTO.HUNT_FREE_CHECK)]
		static void HuntFreeCheck(S_SEND_HUNT_FREE_CHECK_DATA request, S_RECV_HUNT_FREE_CHECK_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			JsonData hunt = request.HUNT_REQUEST_ID > 0 ? Master.Row("FixedHuntData", request.HUNT_REQUEST_ID) : null;
			if (hunt == null)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			reply.IS_HUNT_TIME_OVER = !InTerm(hunt, "startTime", "endTime", session.Now);
			reply.IS_HUNT_FREE = Master.Int(hunt, "costType") == (int)CFixedHuntData.COST_TYPE.LP;
		}

		//------------------------------------------------------------------
		// 店 (TIFANA.CTifana.STORE_TYPE: TIFANA, MEDAL_EXCHANGE, PAMELA, QP_EXCHANGE)

		static readonly string[] storeTables = { "FixedGeneralStoreData", "FixedExchangeData", "FixedPamelaShopData", "FixedQpExchangeData" };

		/// <summary>The store's row of a commodity (row 0 of the Tifana store and the QP exchange is not sold).</summary>
		static JsonData Commodity(int store, int id)
		{
			if (store < 0 || store >= storeTables.Length) return null;
			if (id <= 0 && (store == 0 || store == 3)) return null;
			return Master.Row(storeTables[store], id);
		}

		static bool Listed(int store, JsonData row, DateTime now)
		{
			switch (store)
			{
			case 0: return (Master.Int(row, "displayDayLimit") & Master.DayBit(now)) != 0 && InTerm(row, "displayStartTime", "displayEndTime", now);
			case 3: return InTerm(row, "displayStartTime", "displayEndTime", now);
			default: return InTerm(row, "startTime", "endTime", now);
			}
		}

		static bool OnSale(JsonData row, DateTime now)
		{
			return (Master.Int(row, "discountDayLimit") & Master.DayBit(now)) != 0 && InTerm(row, "discountStartTime", "discountEndTime", now);
		}

		/// <summary>Purchases still allowed in the listing (times limit less those bought since it began; a
		/// recipe book none once the player holds it); int.MaxValue without a limit.</summary>
		static int Left(User user, int store, int id, JsonData row, DateTime now)
		{
			int book = store == 1 || store == 2 ? Master.Int(row, "recipeID") : 0;
			if (book > 0) return MixHandlers.BookState(user, book) == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED ? 0 : int.MaxValue;
			int limit = Master.Int(row, "timesLimit");
			if (limit <= 0 || (store != 0 && store != 3)) return int.MaxValue;
			StorePurchase bought = (store == 0 ? user.TifanaPurchases : user.QpExchangePurchases).FirstOrDefault(p => p.Id == id);
			if (bought == null || Master.Time(bought.Date, DateTime.MinValue) < Master.Time(Master.Text(row, "displayStartTime"), DateTime.MinValue)) return limit;
			return limit - bought.Count;
		}

		/// <summary>The stock (COMMODITY_ID -1: for each commodity sent, "0" gone (a recipe book held too),
		/// "1" on offer, "2" on sale; the Tifana store's last entry is its legal notice) or a purchase.</summary>
		[Handles(E_PROTO.TIFANA_STORE)]
		static void TifanaStore(S_SEND_TIFANA_STORE_DATA request, S_RECV_TIFANA_STORE_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			User user = session.User;
			int store = request.STORE_TYPE;
			string[] sent = request.CONTAINER_ID_PAY ?? new string[0];
			if (request.COMMODITY_ID < 0)
			{
				reply.CONTAINER_ID_PURCHASE = new string[sent.Length];
				for (int i = 0; i < sent.Length; i++)
				{
					int id;
					JsonData row = int.TryParse(sent[i], out id) ? Commodity(store, id) : null;
					if (store == 0 && i == sent.Length - 1) reply.CONTAINER_ID_PURCHASE[i] = "1";
					else if (row == null || !Listed(store, row, session.Now) || Left(user, store, id, row, session.Now) <= 0) reply.CONTAINER_ID_PURCHASE[i] = "0";
					else reply.CONTAINER_ID_PURCHASE[i] = store == 0 && OnSale(row, session.Now) ? "2" : "1";
				}
				Balances(user, reply);
				return;
			}

			JsonData commodity = Commodity(store, request.COMMODITY_ID);
			if (commodity == null || !Listed(store, commodity, session.Now) || Left(user, store, request.COMMODITY_ID, commodity, session.Now) <= 0)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			if (!Pay(user, store, commodity, sent, session.Now, reply)) return;

			int count = Master.Int(commodity, "itemNumber") & 0xFF;
			int recipeBook = store == 1 || store == 2 ? Master.Int(commodity, "recipeID") : 0;
			int itemId = Master.Int(commodity, "itemID");
			var bought = new List<string>();
			if (recipeBook > 0)
			{
				if (!user.RecipeBooks.Contains(recipeBook)) user.RecipeBooks.Add(recipeBook);
			}
			else if (!UseOnTheSpot(user, itemId, count, session.Now))
			{
				for (int n = 0; n < Math.Max(1, count); n++)
				{
					Container container = user.AddContainer(itemId, session.Now);
					container.Level = Master.Int(commodity, "itemQuality");
					int[] properties = Master.Ints(commodity, "arrayPropertyID");
					for (int p = 0; p < container.Properties.Length && p < properties.Length; p++) container.Properties[p] = properties[p];
					bought.Add(container.Id);
				}
			}
			if (store == 0 || store == 3)
			{
				StorePurchase purchase = Keep(store == 0 ? user.TifanaPurchases : user.QpExchangePurchases, p => p.Id == request.COMMODITY_ID, () => new StorePurchase { Id = request.COMMODITY_ID });
				bool newListing = Master.Time(purchase.Date, DateTime.MinValue) < Master.Time(Master.Text(commodity, "displayStartTime"), DateTime.MinValue);
				purchase.Count = newListing ? 1 : purchase.Count + 1;
				purchase.Date = Session.Time(session.Now);
			}
			reply.CONTAINER_ID_PURCHASE = bought.ToArray();
			Balances(user, reply);
		}

		/// <summary>The price: gems (the sale price while on sale), the medals sent (containers of the
		/// player's, as many as the price), Pamela points or QP.</summary>
		static bool Pay(User user, int store, JsonData commodity, string[] sent, DateTime now, JSONPack reply)
		{
			int price = Master.Int(commodity, store == 0 && OnSale(commodity, now) ? "impactPrice" : "price");
			switch (store)
			{
			case 0:
				if (user.VirtualMoney < price) { reply.PROTO_RESULT = (int)E_PROTO_RESULT.SHORT_VIRTUAL_MONEY; return false; }
				user.VirtualMoney -= price;
				return true;
			case 1:
				List<Container> medals = sent.Select(id => user.Containers.FirstOrDefault(c => c.Id == id)).ToList();
				if (sent.Length != price || sent.Distinct().Count() != sent.Length || medals.Any(c => c == null || c.ItemId != MedalItemId))
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_CONTANER_ID;
					return false;
				}
				foreach (Container medal in medals) user.Containers.Remove(medal);
				return true;
			case 2:
				if (user.PamelaPoint < price) { reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_COST_TYPE; return false; }
				user.PamelaPoint -= price;
				return true;
			default:
				if (user.QP < price) { reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_COST_TYPE; return false; }
				user.QP -= price;
				return true;
			}
		}

		/// <summary>An item that acts as soon as it is bought (TIFANA.CTifana.IsImmediateUse: an OTHER item
		/// whose influenceID is an effect) lengthens the effect instead of going into the pouch.</summary>
		static bool UseOnTheSpot(User user, int itemId, int count, DateTime now)
		{
			JsonData item = Master.Row("FixedItemData", itemId);
			if (item == null || Master.Text(item, "category") != "OTHER") return false;
			Func<string, string> lengthen = end =>
			{
				DateTime from = Master.Time(end, now);
				if (from < now) from = now;
				return Session.Time(from + TimeSpan.FromTicks(EffectTerm.Ticks * Math.Max(1, count)));
			};
			switch (Master.Int(item, "influenceID"))
			{
			case 1: user.ExpBoostEnd = lengthen(user.ExpBoostEnd); return true;
			case 2: user.LPSavingEnd = lengthen(user.LPSavingEnd); return true;
			case 3: user.QualityBoostEnd = lengthen(user.QualityBoostEnd); return true;
			default: return false;
			}
		}

		static void Balances(User user, S_RECV_TIFANA_STORE_DATA reply)
		{
			reply.CURRENT_VIRTUAL_MONEY = user.VirtualMoney;
			reply.CURRENT_PAMELA_POINT = user.PamelaPoint;
			reply.CURRENT_QP = user.QP;
		}
	}
}
