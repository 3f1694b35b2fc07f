// Stand-in for the game's server: the protocols of part quest (quest select, start, result, hunts).
// Plain: the player's progress (quests, areas, worlds, baskets, hunt records) kept beside the rest
// of its record (Store.cs), changed by the same rules the client applies to its own copy, so that
// the player sync after a quest (CMMPostQuestScene) finds both sides alike:
//   SYNC_PLAYER        the progress records (a new player starts as CGameData's new game does:
//                      quests and areas unlocked by default, world 1), the baskets, the hunt points;
//   AREA_OPEN          the areas a cleared quest unlocked that were not announced yet;
//   FRIEND_CANDIDACY   the other players of the server, friends aside, as assist candidates
//                      (with none, the stand-in's own: see OwnCandidates);
//   START_CAMPAIGN     the area and world banners live now;
//   UPDATE_BASKET      the items taken on the next quest;
//   START_QUEST        refused when the quest is not open or LP is short, else LP is spent (as
//                      CMMQuestScene.DoStartQuest does; less while 元気が出る薬 works) and the
//                      quest becomes the one played;
//   HUNT_START         the same for a hunt request (its LP, or its gems unless free);
//   QUEST_CLEAR        the result the client sends (clear record, items, money, baskets), with
//                      the rank points, quest/area/character unlocks worked out here as
//                      CPostQuest.Apply does; a hunt's clear is recorded with its hunt points;
//   QUEST_INTERRUPT    the baskets used up on a failed or given-up quest;
//   END_QUEST          the quest played ends, nothing found;
//   QUEST_FIX          the quest is ordered: the one START_QUEST started, or (an event's quest,
//                      which sends this alone) started here as START_QUEST starts it;
//   QUEST_CONTINUE     the quest played goes on after a defeat, for gems;
//   HUNT_HISTORY       the player's last five hunts;  HUNT_RANKING  the players by hunt points.
// The master data is read by Master (the rows' JSON, by field name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LitJson;
using static DefsFixEnum;
using static GameServer.Master;

namespace GameServer
{
	/// <summary>A quest's progress, as QUEST_CORE carries it.</summary>
	public sealed class QuestRecord
	{
		public int Id;
		public int ClearRank;
		public int SubQuestState;
		/// <summary>A quest with no replay yet reads as replayed through (CQuestData.Clear).</summary>
		public int ReplyClearRank = (int)E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED;
		public int ReplySubQuestState = Global.REPLY_SUB_QUEST_NUM_MAX_TRUE_FLAG;
	}

	/// <summary>An area's or a world's state.</summary>
	public sealed class StateRecord
	{
		public int Id;
		public int State;
	}

	/// <summary>One hunt played through.</summary>
	public sealed class HuntRecord
	{
		public int RequestId;
		public int QuestId;
		public int Point;
		public int[] Characters = new int[3];
		public string Date;
	}

	public sealed partial class User
	{
		/// <summary>Whether the progress records were started (the first sync after sign-in).</summary>
		public bool ProgressStarted;
		public List<QuestRecord> Quests = new List<QuestRecord>();
		public List<StateRecord> Areas = new List<StateRecord>();
		public List<StateRecord> Worlds = new List<StateRecord>();
		/// <summary>Areas AREA_OPEN has announced.</summary>
		public List<int> AnnouncedAreas = new List<int>();
		/// <summary>Container ids (as text) in the five baskets.</summary>
		public string[] Baskets = Enumerable.Repeat(Equipment.None, DefsConst.MAX_BASKET_DATA).ToArray();
		/// <summary>The quest being played (0: none), its mode, party and hunt request.</summary>
		public int PlayingQuestId;
		public bool PlayingExtended;
		public int PlayingPartyId;
		public int PlayingHuntRequestId;
		public int HuntPoint;
		public List<HuntRecord> Hunts = new List<HuntRecord>();
	}

	static class QuestHandlers
	{
		// CGameData.UNLOCK_CONDITION
		const int UnlockNone = 0, UnlockQuest = 1, UnlockRank = 2;
		// CFixedBannerData.LINK_CATEGORY
		const int LinkArea = 2, LinkWorld = 8;
		/// <summary>The result START_QUEST and HUNT_START give when LP is short (the client names it in CB_START_QUEST_F).</summary>
		const int ShortLP = 1000;
		const int CandidateNum = 10;
		/// <summary>CHuntRequestHistoryData.MAX_HISTORY_NUM: the client always reads five entries.</summary>
		const int HistoryNum = 5;

		//------------------------------------------------------------------
		// Master data
		//------------------------------------------------------------------

		/// <summary>An ID within the table (a blank row too: it reads as a row of zeros).</summary>
		static bool InTable(string table, int id)
		{
			return id >= 0 && id < Count(table);
		}

		/// <summary>An area's or a character's unlock condition (CGameData.UNLOCK_CONDITION, by name).</summary>
		static int Unlock(JsonData row)
		{
			return (int)Enum<CGameData.UNLOCK_CONDITION>(row, "unlockCondition");
		}

		/// <summary>A growth curve as the game's row holds it (CFixedGrowthCurveData.NUM_LEVEL entries,
		/// zeros past the table's).</summary>
		static int[] Curve(E_FIX_DEFS_GROWTHCURVE_ID id)
		{
			return ((CFixedGrowthCurveData)MasterData.Build(typeof(CFixedGrowthCurveData), Row("FixedGrowthCurveData", (int)id), null)).arrayExperience;
		}

		//------------------------------------------------------------------
		// Progress
		//------------------------------------------------------------------

		/// <summary>A row of the quest table that is a quest (the table's unused IDs have no area).</summary>
		static bool IsQuest(JsonData row)
		{
			return row != null && Int(row, "_areaID") != 0;
		}

		static QuestRecord Quest(User user, int id)
		{
			QuestRecord record = user.Quests.FirstOrDefault(q => q.Id == id);
			if (record == null) user.Quests.Add(record = new QuestRecord { Id = id });
			return record;
		}

		static int ClearRank(User user, int id)
		{
			QuestRecord record = user.Quests.FirstOrDefault(q => q.Id == id);
			return record == null ? (int)E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED : record.ClearRank;
		}

		static int AreaState(User user, int id)
		{
			StateRecord record = user.Areas.FirstOrDefault(a => a.Id == id);
			return record == null ? (int)E_FIX_DEFS_AREA_STATE.HIDDEN : record.State;
		}

		static void SetState(List<StateRecord> records, int id, int state)
		{
			StateRecord record = records.FirstOrDefault(a => a.Id == id);
			if (record == null) records.Add(record = new StateRecord { Id = id });
			record.State = state;
		}

		/// <summary>A new player's progress, as CGameData starts a new game: the quests and areas
		/// unlocked by default, area 1 and world 1 open.</summary>
		static void StartProgress(User user)
		{
			if (user.ProgressStarted) return;
			user.ProgressStarted = true;
			for (int id = 1; id < Count("FixedQuestData"); id++)
				if (IsQuest(Row("FixedQuestData", id)) && Int(Row("FixedQuestData", id), "_unlockCondition") == UnlockNone)
					Quest(user, id).ClearRank = (int)E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED;
			for (int id = 1; id < Count("FixedAreaData"); id++)
				if (id == 1 || Unlock(Row("FixedAreaData", id)) == UnlockNone)
					SetState(user.Areas, id, (int)E_FIX_DEFS_AREA_STATE.UNLOCKED);
			SetState(user.Worlds, 1, (int)E_FIX_DEFS_WORLD_STATE.UNLOCKED);
		}

		/// <summary>Quests whose unlock condition is now met (CGameData.UnlockQuest).</summary>
		static void UnlockQuests(User user)
		{
			for (int id = 1; id < Count("FixedQuestData"); id++)
			{
				JsonData row = Row("FixedQuestData", id);
				if (!IsQuest(row) || ClearRank(user, id) != (int)E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED) continue;
				int condition = Int(row, "_unlockCondition");
				bool met = condition == UnlockQuest ? ClearRank(user, Int(row, "_unlockConditionTargetID")) >= (int)E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED
					: condition == UnlockRank && user.Rank >= Int(row, "_unlockConditionTargetNumber");
				if (!met) continue;
				QuestRecord record = Quest(user, id);
				record.ClearRank = (int)E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED;
				if (record.ReplyClearRank == (int)E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED) record.ReplyClearRank = (int)E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED;
			}
		}

		//------------------------------------------------------------------
		// Protocols
		//------------------------------------------------------------------

		[Handles(E_PROTO.SYNC_PLAYER)]
		static void SyncPlayer(S_SEND_SYNC_PLAYER_DATA request, S_RECV_SYNC_PLAYER_DATA reply, Session session)
		{
			User user = session.User;
			if (user == null) return;
			StartProgress(user);
			List<QuestRecord> quests = user.Quests.OrderBy(q => q.Id).ToList();
			reply.QUEST_CORE_QUEST_ID = quests.Select(q => (short)q.Id).ToArray();
			reply.QUEST_CORE_CLEAR_RANK = quests.Select(q => (byte)q.ClearRank).ToArray();
			reply.QUEST_CORE_SUBQUEST_STATE = quests.Select(q => (byte)q.SubQuestState).ToArray();
			reply.QUEST_CORE_REPLY_CLEAR_RANK = quests.Select(q => (byte)q.ReplyClearRank).ToArray();
			reply.QUEST_CORE_REPLY_SUBQUEST_STATE = quests.Select(q => (byte)q.ReplySubQuestState).ToArray();
			reply.AREA_CORE_AREA_ID = user.Areas.Select(a => (ushort)a.Id).ToArray();
			reply.AREA_CORE_STATE = user.Areas.Select(a => (byte)a.State).ToArray();
			reply.WORLD_CORE_WORLD_ID = user.Worlds.Select(w => (byte)w.Id).ToArray();
			reply.WORLD_CORE_STATE = user.Worlds.Select(w => (byte)w.State).ToArray();
			reply.BASKET_CORE_BASKET_ID = Enumerable.Range(0, user.Baskets.Length).Select(i => (byte)i).ToArray();
			reply.BASKET_CORE_CONTAINER_ID = user.Baskets.ToArray();
			reply.HUNT_POINT = user.HuntPoint;
			reply.HUNT_RANK = HuntPlace(user, session.Users);
			reply.HUNT_REQUEST_CORE_REQUEST_POINT = (uint)user.HuntPoint;
		}

		/// <summary>The areas a cleared quest unlocked (LOCKED: reachable, not yet announced).</summary>
		[Handles(E_PROTO.AREA_OPEN)]
		static void AreaOpen(JSONPack request, S_RECV_AREA_OPEN_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			StartProgress(user);
			List<int> opened = user.Areas.Where(a => a.State == (int)E_FIX_DEFS_AREA_STATE.LOCKED && !user.AnnouncedAreas.Contains(a.Id)).Select(a => a.Id).OrderBy(id => id).ToList();
			user.AnnouncedAreas.AddRange(opened);
			reply.AREA_ID = opened.Select(id => (ushort)id).ToArray();
		}

		/// <summary>The other players who are not the player's friends (the client adds its friends
		/// itself, from its friend list), most recently logged in first, as the friend list lays them out;
		/// with none, the stand-in's own candidates.</summary>
		[Handles(E_PROTO.FRIEND_CANDIDACY)]
		static void FriendCandidacy(JSONPack request, S_RECV_FRIEND_CANDIDACY_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			Func<IEnumerable<User>, List<User>> offered = users => users.Where(u => u != user && u.Name != null && !user.IsFriend(u.FriendId))
				.OrderByDescending(u => u.LoginTime ?? u.EntryTime, StringComparer.Ordinal).Take(CandidateNum).ToList();
			List<User> candidates = offered(session.Users.All.Where(u => u.LLID != null));
			if (candidates.Count == 0) candidates = offered(OwnCandidates(session));
			// Each with its relation to the player: the friend link, else none since its last log-in.
			FriendHandlers.Fill(reply, candidates.Select(c => new KeyValuePair<User, FriendLink>(c,
				user.LinkTo(c.FriendId) ?? new FriendLink { FriendId = c.FriendId, State = -1, Time = c.LoginTime ?? c.EntryTime })).ToList(), session.Users);
		}

		/// <summary>The stand-in's own assist candidates, as a live server always has other players to
		/// offer: one a playable character of the master data that has a weapon to hold, named after
		/// the character, at the rank of the player who first needed them, holding the first such
		/// weapon. Records of the server's folder with no login id (they never log in), made once;
		/// the start, a friend request and a hunt take them as any other player.</summary>
		static IEnumerable<User> OwnCandidates(Session session)
		{
			bool made = session.Users.All.Any(u => u.LLID == null);
			for (int id = 1; !made && id < Count("FixedCharacterData"); id++)
			{
				JsonData character = Row("FixedCharacterData", id);
				int weapon = Enumerable.Range(1, Count("FixedItemData") - 1).FirstOrDefault(i => Text(Row("FixedItemData", i), "category") == "WEAPON" && Int(Row("FixedItemData", i), "character") == id);
				if (!(bool)Field(typeof(bool), character, "playable") || weapon == 0) continue;
				User candidate = session.Users.Add(Text(character, "name"), session.Now);
				candidate.LLID = null;
				candidate.Rank = session.User.Rank;
				candidate.Characters[0].Id = candidate.Parties[0].Characters[0] = id;
				candidate.EquipmentOf(id).Weapon = candidate.AddContainer(weapon, session.Now).Id;
			}
			return session.Users.All.Where(u => u.LLID == null);
		}

		/// <summary>The area and world banners live now (their time and, for a day banner, today's
		/// weekday bit as CMMQuestScene builds it: Monday 1 to Saturday 6, Sunday 7).</summary>
		[Handles(E_PROTO.START_CAMPAIGN)]
		static void StartCampaign(JSONPack request, S_RECV_START_CAMPAIGN_DATA reply, Session session)
		{
			int day = DayBit(session.Now);
			var live = new List<int>();
			for (int id = 0; id < Count("FixedBannerData"); id++)
			{
				JsonData banner = Row("FixedBannerData", id);
				int link = (int)Enum<CFixedBannerData.LINK_CATEGORY>(banner, "linkCategory");
				if (banner == null || (link != LinkArea && link != LinkWorld)) continue;
				DateTime start, end;
				if (!Time(Text(banner, "startTime"), out start) || !Time(Text(banner, "endTime"), out end)) continue;
				if (session.Now < start || end < session.Now || (Int(banner, "dayLimit") & day) == 0) continue;
				live.Add(id);
			}
			reply.TOP_BANNER = live.ToArray();
		}

		static bool Time(string text, out DateTime time)
		{
			return DateTime.TryParseExact(text, new[] { "yyyy-MM-dd HH:mm:ss", "yyyy/MM/dd HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
		}

		[Handles(E_PROTO.UPDATE_BASKET)]
		static void UpdateBasket(S_SEND_UPDATE_BASKET_DATA request, S_RECV_UPDATE_BASKET_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			string[] baskets;
			reply.PROTO_RESULT = (int)Baskets(user, request.BASKET_CORE_BASKET_ID, request.BASKET_CORE_CONTAINER_ID, out baskets);
			if (reply.PROTO_RESULT == (int)E_PROTO_RESULT.SUCCESS) user.Baskets = baskets;
		}

		/// <summary>The baskets a request names, each empty or one of the player's containers.</summary>
		static E_PROTO_RESULT Baskets(User user, byte[] ids, string[] containers, out string[] baskets)
		{
			baskets = user.Baskets.ToArray();
			if (ids == null || containers == null || ids.Length != containers.Length) return E_PROTO_RESULT.LESS_PARAMETER;
			for (int i = 0; i < ids.Length; i++)
			{
				if (ids[i] >= baskets.Length) return E_PROTO_RESULT.INVALID_DATA;
				if (containers[i] != Equipment.None && user.Containers.All(c => c.Id != containers[i])) return E_PROTO_RESULT.INVALID_CONTANER_ID;
				baskets[ids[i]] = containers[i];
			}
			return E_PROTO_RESULT.SUCCESS;
		}

		/// <summary>The baskets after a quest: the containers taken out of them were used up.</summary>
		static E_PROTO_RESULT UseBaskets(User user, byte[] ids, string[] containers)
		{
			string[] baskets;
			E_PROTO_RESULT result = Baskets(user, ids, containers, out baskets);
			if (result != E_PROTO_RESULT.SUCCESS) return result;
			foreach (string used in user.Baskets.Where(id => id != Equipment.None && !baskets.Contains(id)))
				user.Containers.RemoveAll(c => c.Id == used);
			user.Baskets = baskets;
			return result;
		}

		[Handles(E_PROTO.START_QUEST)]
		static void StartQuest(S_SEND_START_QUEST_DATA request, S_RECV_START_QUEST_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			StartProgress(user);
			JsonData quest = Row("FixedQuestData", request.QUEST_ID);
			if (quest == null || request.QUEST_ID == 0 || ClearRank(user, request.QUEST_ID) == (int)E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED
				|| AreaState(user, Int(quest, "_areaID")) == (int)E_FIX_DEFS_AREA_STATE.HIDDEN)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			// LP is spent once the tutorial count (event value 3) reaches its end (CMMQuestScene.DoStartQuest).
			if (user.EventValues[DefsConst.EVENT_VALUE_TUTORIAL_ID] >= Parameter(E_FIX_DEFS_ADJUST_PARAM_ID.TUTORIAL_COUNT_END))
			{
				int cost = Int(quest, "_lpCost") + (request.IS_REVERSE ? Parameter((E_FIX_DEFS_ADJUST_PARAM_ID)61) : 0);
				if (!SpendLP(user, Saved(user, cost, session.Now), reply)) return;
			}
			// Played: unlocked becomes uncleared, and a cleared quest played extended hard-uncleared.
			QuestRecord record = Quest(user, request.QUEST_ID);
			record.ClearRank = Started(record.ClearRank, request.IS_REVERSE);
			record.ReplyClearRank = Started(record.ReplyClearRank, request.IS_REVERSE);
			Play(user, request.QUEST_ID, request.IS_REVERSE, request.PARTY_ID, 0, request.FRIEND_ID, session);
		}

		/// <summary>Whether an effect bought in the stores (its end in the record) works now.</summary>
		static bool InEffect(string end, DateTime now)
		{
			return Master.Time(end, DateTime.MinValue) > now;
		}

		/// <summary>The LP a start spends while 元気が出る薬 works: the LP_DECREMENT percent of the cost,
		/// at least 1, as the start confirmation shows it (CFixedQuestData.GetLPCostAdjusted).</summary>
		static int Saved(User user, int cost, DateTime now)
		{
			return InEffect(user.LPSavingEnd, now) ? Math.Max(1, cost * Parameter(E_FIX_DEFS_ADJUST_PARAM_ID.LP_DECREMENT) / 100) : cost;
		}

		/// <summary>Spends the LP, or refuses (ShortLP) when the player has fewer: false then.</summary>
		static bool SpendLP(User user, int cost, JSONPack reply)
		{
			if (user.LP < cost)
			{
				reply.PROTO_RESULT = ShortLP;
				return false;
			}
			user.LP -= cost;
			return true;
		}

		static int Started(int rank, bool extended)
		{
			if (rank == (int)E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED) return (int)E_FIX_DEFS_QUEST_CLEAR_RANK.UNCLEARED;
			if (extended && rank == (int)E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED) return (int)E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_UNCLEARED;
			return rank;
		}

		/// <summary>The quest now played; an assist brings gacha points (more from a friend, as
		/// CMMQuestScene counts them).</summary>
		static void Play(User user, int questId, bool extended, int partyId, int huntRequestId, string assistId, Session session)
		{
			user.PlayingQuestId = questId;
			user.PlayingExtended = extended;
			user.PlayingPartyId = partyId;
			user.PlayingHuntRequestId = huntRequestId;
			if (!string.IsNullOrEmpty(assistId) && assistId != "0" && session.Users.All.Any(u => u != user && u.FriendId == assistId))
				user.GachaPoint += Parameter(user.IsFriend(assistId)
					? E_FIX_DEFS_ADJUST_PARAM_ID.GACHA_POINT_GET_FRIEND : E_FIX_DEFS_ADJUST_PARAM_ID.GACHA_POINT_GET);
		}

		/// <summary>A hunt request's quest: its LP are spent (the start confirmation shows them), or
		/// its gems unless the hunt is free.</summary>
		[Handles(E_PROTO.HUNT_START)]
		static void HuntStart(S_SEND_HUNT_START_DATA request, S_RECV_HUNT_START_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			JsonData hunt = Row("FixedHuntData", request.HUNT_REQUEST_ID);
			if (!InTable("FixedHuntData", request.HUNT_REQUEST_ID) || request.HUNT_REQUEST_ID == 0 || !InTable("FixedQuestData", request.QUEST_ID))
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			if (Int(hunt, "costType") == (int)CFixedHuntData.COST_TYPE.LP && !SpendLP(user, Saved(user, Int(hunt, "cost"), session.Now), reply)) return;
			if (!request.IS_HUNT_FREE && Int(hunt, "costType") == (int)CFixedHuntData.COST_TYPE.GEM)
			{
				int cost = Int(hunt, "cost");
				if (user.VirtualMoney < cost)
				{
					reply.PROTO_RESULT = (int)E_PROTO_RESULT.SHORT_VIRTUAL_MONEY;
					return;
				}
				user.VirtualMoney -= cost;
			}
			Play(user, request.QUEST_ID, false, request.PARTY_ID, request.HUNT_REQUEST_ID, request.FRIEND_ID, session);
		}

		/// <summary>Refuses a request about the quest played when none is (INVALID_DATA): true then.</summary>
		static bool NotPlaying(Session session, JSONPack reply)
		{
			if (session.Refused(reply)) return true;
			if (session.User.PlayingQuestId != 0) return false;
			reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
			return true;
		}

		/// <summary>The quest's order, sent as its scene loads (CMMQuestStartScene). The list's start sent
		/// START_QUEST first, and this names the quest played; an event's quest (CEventScene's
		/// NEXT_SCENE.QUEST) sends this alone, and it starts the quest as START_QUEST does, in the
		/// player's party. The reply tells whether the quality boost is on.</summary>
		[Handles(E_PROTO.QUEST_FIX)]
		static void QuestFix(S_SEND_QUEST_FIX_DATA request, S_RECV_QUEST_FIX_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			if (user.PlayingQuestId != request.QUEST_ID || user.PlayingExtended != request.IS_REVERSE || user.PlayingHuntRequestId != 0)
			{
				var start = new S_SEND_START_QUEST_DATA { QUEST_ID = request.QUEST_ID, PARTY_ID = (byte)user.PartyId, FRIEND_ID = request.FRIEND_ID, IS_REVERSE = request.IS_REVERSE };
				var started = new S_RECV_START_QUEST_DATA();
				StartQuest(start, started, session);
				reply.PROTO_RESULT = started.PROTO_RESULT;
				if (reply.PROTO_RESULT != (int)E_PROTO_RESULT.SUCCESS) return;
			}
			reply.IS_ITEM_QUALITY_BOOST = InEffect(user.QualityBoostEnd, session.Now);
		}

		[Handles(E_PROTO.QUEST_INTERRUPT)]
		static void QuestInterrupt(S_SEND_QUEST_INTERRUPT_DATA request, S_RECV_QUEST_INTERRUPT_DATA reply, Session session)
		{
			User user = session.User;
			if (NotPlaying(session, reply)) return;
			reply.PROTO_RESULT = (int)UseBaskets(user, request.BASKET_CORE_BASKET_ID, request.BASKET_CORE_CONTAINER_ID);
			if (reply.PROTO_RESULT == (int)E_PROTO_RESULT.SUCCESS) user.PlayingQuestId = 0;
		}

		/// <summary>The quest played ends with nothing found and no baskets used.</summary>
		[Handles(E_PROTO.END_QUEST)]
		static void EndQuest(S_SEND_END_QUEST_DATA request, S_RECV_END_QUEST_DATA reply, Session session)
		{
			if (NotPlaying(session, reply)) return;
			session.User.PlayingQuestId = 0;
		}

		/// <summary>The quest played (QUEST_ID) goes on after a defeat, for the gems of the
		/// CONTINUE_QUEST service, unless its area forbids continuing.</summary>
		[Handles(E_PROTO.QUEST_CONTINUE)]
		static void QuestContinue(S_SEND_QUEST_CONTINUE_DATA request, S_RECV_QUEST_CONTINUE_DATA reply, Session session)
		{
			User user = session.User;
			if (NotPlaying(session, reply)) return;
			JsonData area = Row("FixedAreaData", Int(Row("FixedQuestData", user.PlayingQuestId), "_areaID"));
			if (request.QUEST_ID != user.PlayingQuestId || (Int(area, "dayLimit") & CFixedAreaData.DAY_LIMIT_MASK_DISABLE_CONTINUE) != 0)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			int cost = Int(Service(E_FIX_DEFS_SHOP.CONTINUE_QUEST), "costValue");
			if (user.VirtualMoney < cost)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.SHORT_VIRTUAL_MONEY;
				return;
			}
			user.VirtualMoney -= cost;
			reply.CURRENT_VIRTUAL_MONEY = user.VirtualMoney;
		}

		[Handles(E_PROTO.QUEST_CLEAR)]
		static void QuestClear(S_SEND_QUEST_CLEAR_DATA request, S_RECV_QUEST_CLEAR_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			int questId = user.PlayingQuestId;
			JsonData quest = Row("FixedQuestData", questId);
			if (!InTable("FixedQuestData", questId) || questId == 0 || request.QUEST_CORE_QUEST_ID == null || request.QUEST_CORE_QUEST_ID.Length != 1 || request.QUEST_CORE_QUEST_ID[0] != questId)
			{
				reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_DATA;
				return;
			}
			reply.PROTO_RESULT = (int)UseBaskets(user, request.BASKET_CORE_BASKET_ID, request.BASKET_CORE_CONTAINER_ID);
			if (reply.PROTO_RESULT != (int)E_PROTO_RESULT.SUCCESS) return;

			// The quest's clear record, as the client worked it out.
			QuestRecord record = Quest(user, questId);
			record.ClearRank = request.QUEST_CORE_CLEAR_RANK[0];
			record.SubQuestState = request.QUEST_CORE_SUBQUEST_STATE[0];
			record.ReplyClearRank = request.QUEST_CORE_REPLY_CLEAR_RANK[0];
			record.ReplySubQuestState = request.QUEST_CORE_REPLY_SUBQUEST_STATE[0];

			// What was found: new containers of the items, money, gems, gacha points.
			for (int i = 0; request.CONTAINER_CORE_ITEM_ID != null && i < request.CONTAINER_CORE_ITEM_ID.Length; i++)
			{
				Container container = user.AddContainer(request.CONTAINER_CORE_ITEM_ID[i], session.Now);
				container.Level = request.CONTAINER_CORE_LEVEL[i];
				container.Experience = (int)request.CONTAINER_CORE_EXPERIENCE[i];
				container.LimitBreak = request.CONTAINER_CORE_LIMIT_BREAK[i];
				container.Properties = new int[] { request.CONTAINER_CORE_PROPERTY_0[i], request.CONTAINER_CORE_PROPERTY_1[i], request.CONTAINER_CORE_PROPERTY_2[i], request.CONTAINER_CORE_PROPERTY_3[i], request.CONTAINER_CORE_PROPERTY_4[i] };
				user.Wear(container, request.CONTAINER_CORE_COSTUME_ID[i]);
			}
			user.GameMoney += Math.Max(0, request.BOOTY_GAME_MONEY);
			user.VirtualMoney += Math.Max(0, request.BOOTY_VIRTUAL_MONEY);
			user.GachaPoint += Math.Max(0, request.BOOTY_GACHA_POINT);

			GainRankPoints(user, quest, session.Now);
			UnlockQuests(user);
			UnlockAreas(user, questId);
			UnlockCharacters(user, questId);

			if (user.PlayingHuntRequestId != 0)
			{
				// The hunt's points as CQuest adds them: its standard points shared among the quest's
				// monsters, those defeated counted (damage and survival points: none, as the clear
				// carries neither the damage dealt nor the party's HP).
				int defeated = request.DEFEATED_MONSTER == null ? 0 : request.DEFEATED_MONSTER.Length;
				int point = defeated == 0 ? 0 : Int(Row("FixedHuntData", user.PlayingHuntRequestId), "standardPoint") * defeated / (defeated + request.REMAIN_MONSTER);
				Party party = user.Parties.FirstOrDefault(p => p.Id == user.PlayingPartyId) ?? new Party();
				user.Hunts.Insert(0, new HuntRecord { RequestId = user.PlayingHuntRequestId, QuestId = questId, Point = point, Characters = party.Characters.ToArray(), Date = Session.Time(session.Now) });
				user.HuntPoint += point;
			}
			user.PlayingQuestId = 0;
			reply.NEXT_QUEST = Int(quest, "_nextQuestID");
			reply.PRESENT_NUM = user.Presents.Count;
		}

		/// <summary>The quest's rank points (CPostQuest.Apply): raised by the EXP boost's percent (parameter
		/// 11) while it works, experience capped at the maximum, the rank from the player-rank curve, LP
		/// refilled on a rank up.</summary>
		static void GainRankPoints(User user, JsonData quest, DateTime now)
		{
			int points = Int(quest, "_rewardRankPoint");
			if (user.PlayingExtended) points = Global.GetPercentage(points, Parameter((E_FIX_DEFS_ADJUST_PARAM_ID)58));
			if (InEffect(user.ExpBoostEnd, now)) points = points * Parameter(E_FIX_DEFS_ADJUST_PARAM_ID.EXP_INCREMENT) / 100;
			int[] curve = Curve(E_FIX_DEFS_GROWTHCURVE_ID.PLAYER_RANK);
			if (points <= 0 || user.Rank < 1 || user.Rank >= curve.Length) return;
			int oldRank = user.Rank;
			long experience = Math.Min((long)user.Exp + points, Parameter(E_FIX_DEFS_ADJUST_PARAM_ID.MAX_PLAYER_EXP));
			int maxRank = Math.Min(curve.Length - 1, Parameter(E_FIX_DEFS_ADJUST_PARAM_ID.MAX_PLAYER_RANK));
			while (user.Rank < maxRank && experience >= curve[user.Rank]) user.Rank++;
			user.Exp = (int)experience;
			int[] lp = Curve(E_FIX_DEFS_GROWTHCURVE_ID.LP);
			if (user.Rank > oldRank && user.Rank - 1 < lp.Length) user.LP = lp[user.Rank - 1];
		}

		/// <summary>Areas still hidden that this quest unlocks become LOCKED (reachable).</summary>
		static void UnlockAreas(User user, int questId)
		{
			for (int id = 1; id < Count("FixedAreaData"); id++)
			{
				JsonData area = Row("FixedAreaData", id);
				if (area != null && AreaState(user, id) == (int)E_FIX_DEFS_AREA_STATE.HIDDEN
					&& Unlock(area) == UnlockQuest && Int(area, "unlockConditionTargetValue") == questId)
					SetState(user.Areas, id, (int)E_FIX_DEFS_AREA_STATE.LOCKED);
			}
		}

		/// <summary>Characters this quest or the rank reached unlocks join; characters 3 and 4 also
		/// take the first empty place of each party that lacks them.</summary>
		static void UnlockCharacters(User user, int questId)
		{
			for (int id = 1; id < Count("FixedCharacterData"); id++)
			{
				JsonData character = Row("FixedCharacterData", id);
				int condition = Unlock(character);
				int target = Int(character, "unlockConditionTargetValue");
				if (character == null || !((condition == UnlockQuest && target == questId) || (condition == UnlockRank && target == user.Rank))) continue;
				user.CharacterOf(id).Joined = true;
				if (id != 3 && id != 4) continue;
				foreach (Party party in user.Parties.Where(p => !p.Characters.Contains(id)))
				{
					int slot = Array.IndexOf(party.Characters, 0);
					if (slot >= 0) party.Characters[slot] = id;
				}
			}
		}

		/// <summary>Players with hunt points, most first.</summary>
		static List<User> HuntRanking(Users users)
		{
			return users.All.Where(u => u.HuntPoint > 0).OrderByDescending(u => u.HuntPoint).ToList();
		}

		/// <summary>The player's place in the hunt ranking (0: none).</summary>
		internal static int HuntPlace(User user, Users users)
		{
			return HuntRanking(users).IndexOf(user) + 1;
		}

		/// <summary>The last main quest the player has cleared: of the quests cleared in the main
		/// story's areas, one of the last such area (as the map takes the last main-story area,
		/// CUIMapController), the highest ID in it; 0 for none.</summary>
		internal static int LastMainQuest(User user)
		{
			Func<QuestRecord, int> area = q => Int(Row("FixedQuestData", q.Id), "_areaID");
			QuestRecord last = user.Quests.Where(q => q.ClearRank >= (int)E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED && (bool)Field(typeof(bool), Row("FixedAreaData", area(q)), "isMainStory"))
				.OrderBy(area).ThenBy(q => q.Id).LastOrDefault();
			return last == null ? 0 : last.Id;
		}

		[Handles(E_PROTO.HUNT_RANKING)]
		static void HuntRankingList(JSONPack request, S_RECV_HUNT_RANKING_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			List<User> ranking = HuntRanking(session.Users);
			int[][] parties = ranking.Select(u => u.Hunts.Count > 0 ? u.Hunts[0].Characters : new int[3]).ToArray();
			reply.NAME = ranking.Select(u => u.Name).ToArray();
			reply.RANK = ranking.Select(u => (ushort)u.Rank).ToArray();
			reply.HUNT_POINT = ranking.Select(u => u.HuntPoint).ToArray();
			reply.RANKING = ranking.Select((u, i) => (ushort)(i + 1)).ToArray();
			reply.BEST_FLAG = ranking.Select(u => (byte)(u == session.User ? 1 : 0)).ToArray();
			reply.MY_RANKING = (ushort)(ranking.IndexOf(session.User) + 1);
			reply.PARTY_MEMBER0 = parties.Select(p => (ushort)p[0]).ToArray();
			reply.PARTY_MEMBER1 = parties.Select(p => (ushort)p[1]).ToArray();
			reply.PARTY_MEMBER2 = parties.Select(p => (ushort)p[2]).ToArray();
		}

		/// <summary>The last five hunts, newest first; missing ones are blank (quest 0, no date).</summary>
		[Handles(E_PROTO.HUNT_HISTORY)]
		static void HuntHistory(JSONPack request, S_RECV_HUNT_HISTORY_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			HuntRecord[] hunts = Enumerable.Range(0, HistoryNum).Select(i => i < user.Hunts.Count ? user.Hunts[i] : new HuntRecord { Date = string.Empty }).ToArray();
			reply.QUEST_ID = hunts.Select(h => (ushort)h.QuestId).ToArray();
			reply.HUNT_POINT = hunts.Select(h => (ushort)h.Point).ToArray();
			reply.CHARACTER0 = hunts.Select(h => (byte)h.Characters[0]).ToArray();
			reply.CHARACTER1 = hunts.Select(h => (byte)h.Characters[1]).ToArray();
			reply.CHARACTER2 = hunts.Select(h => (byte)h.Characters[2]).ToArray();
			reply.DATE = hunts.Select(h => h.Date).ToArray();
		}
	}
}
