// Stand-in for the game's server: the alchemy (part mix) protocols. MIX in each of its types
// (MIX.SERVER_TYPE: sync, start, complete, finish now, cancel, quality up, sale, recipe book) and
// UPDATE_LOCK (the item list's lock), plus the pots and recipe books of the SYNC_PLAYER reply.
// Each reply is worked out from the request, the master data (MasterData/*.json) and the player's
// record: its pots, the recipe books it bought, its containers and money (Store.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using static GameServer.Master;

namespace GameServer
{
	/// <summary>One pot of a player, as the MIX_CORE arrays carry it.</summary>
	public sealed class Pot
	{
		public int Id;
		public int Kind;
		public int State = (int)DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT;
		public int RecipeId;
		public string StartTime = string.Empty;
		public int Quality;
		public int[] Properties = new int[5];
		public int Num;
		public int Costume;
	}

	public sealed partial class User
	{
		/// <summary>The pots the player owns (made with the default count at its first mix request).</summary>
		public List<Pot> Pots = new List<Pot>();
		/// <summary>The recipe books the player bought.</summary>
		public List<int> RecipeBooks = new List<int>();
		public int PamelaPoint;
	}

	public static class MixHandlers
	{
		const int MaterialSlots = 4;			// CFixedRecipeData.NUM_MATERIAL
		const int QualityUpMaterialMax = 10;	// MIX.CMix.QUALITY_UP_MATERIAL_MAX
		const int LimitBreakItemId = 754;		// MIX.CMix.LIMIT_BREAK_ITEM_ID
		const int TotalProbability = 10000;		// the mix result rows' probabilities add up to this
		const string ItemCategory = "CFixedItemData+ITEM_CATEGORY_TAG";
		const string MaterialCategory = "CFixedItemData+MATERIAL_CATEGORY_TAG";
		const string PropertyCategory = "CFixedPropertyData+PROPERTY_CATEGORY";

		static readonly System.Random random = new System.Random();

		[Handles(E_PROTO.MIX)]
		static void Mix(S_SEND_MIX_DATA request, S_RECV_MIX_DATA reply, Session session)
		{
			User user = session.User;
			if (session.Refused(reply)) return;
			OwnPots(user);

			E_PROTO_RESULT result;
			switch ((MIX.SERVER_TYPE)request.MIX_ALL_TYPE)
			{
				case MIX.SERVER_TYPE.SYNC: result = E_PROTO_RESULT.SUCCESS; break;
				case MIX.SERVER_TYPE.MIX_START: result = Start(user, request, false, session.Now); break;
				case MIX.SERVER_TYPE.MIX_START_COSTUME: result = Start(user, request, true, session.Now); break;
				case MIX.SERVER_TYPE.MIX_COMPLETE: result = Complete(user, request, false, reply, session.Now); break;
				case MIX.SERVER_TYPE.MIX_RIGHT_NOW: result = Complete(user, request, true, reply, session.Now); break;
				case MIX.SERVER_TYPE.MIX_CANCEL: result = Cancel(user, request); break;
				case MIX.SERVER_TYPE.QUALITY_UP: result = QualityUp(user, request, false, reply); break;
				case MIX.SERVER_TYPE.QUALITY_UP_BONUS: result = QualityUp(user, request, true, reply); break;
				case MIX.SERVER_TYPE.SALE: result = Sale(user, request); break;
				case MIX.SERVER_TYPE.RECIPE_BOOK: result = BuyRecipeBook(user, request); break;
				default: result = E_PROTO_RESULT.INVALID_DATA; break;
			}
			reply.PROTO_RESULT = (int)result;

			SetPots(user, reply);
			reply.CURRENT_GAME_MONEY = (uint)user.GameMoney;
			reply.CURRENT_VIRTUAL_MONEY = user.VirtualMoney;
			reply.CURRENT_PAMELA_POINT = user.PamelaPoint;
		}

		/// <summary>The player's pots as a reply's MIX_CORE_* arrays (the MIX and SYNC_PLAYER replies
		/// hold the same fields).</summary>
		static void SetPots(User user, object reply)
		{
			var arrays = new Dictionary<string, Array>
			{
				{ "MIX_ID", user.Pots.Select(p => (byte)p.Id).ToArray() },
				{ "KIND", user.Pots.Select(p => (byte)p.Kind).ToArray() },
				{ "STATE", user.Pots.Select(p => (byte)p.State).ToArray() },
				{ "RECIPE_ID", user.Pots.Select(p => (ushort)p.RecipeId).ToArray() },
				{ "START_TIME", user.Pots.Select(p => p.StartTime).ToArray() },
				{ "QUALITY", user.Pots.Select(p => (byte)p.Quality).ToArray() },
				{ "NUM", user.Pots.Select(p => (byte)p.Num).ToArray() },
				{ "SUCCESS", user.Pots.Select(p => (byte)p.Costume).ToArray() },
			};
			for (int i = 0; i < 5; i++)
			{
				int property = i;
				arrays["PROPERTY_" + property] = user.Pots.Select(p => (ushort)p.Properties[property]).ToArray();
			}
			foreach (KeyValuePair<string, Array> array in arrays) reply.GetType().GetField("MIX_CORE_" + array.Key).SetValue(reply, array.Value);
		}

		/// <summary>The favorite (lock) flag of one of the player's containers.</summary>
		[Handles(E_PROTO.UPDATE_LOCK)]
		static void UpdateLock(S_SEND_UPDATE_LOCK_DATA request, S_RECV_UPDATE_LOCK_DATA reply, Session session)
		{
			if (session.Refused(reply)) return;
			Container container = ContainerOf(session.User, request.CONTAINER_ID.ToString());
			if (container == null) reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_CONTANER_ID;
			else container.Favorite = request.LOCK_STATE;
		}

		/// <summary>The player's pots and recipe books in its record.</summary>
		[Handles(E_PROTO.SYNC_PLAYER)]
		static void SyncPlayer(S_SEND_SYNC_PLAYER_DATA request, S_RECV_SYNC_PLAYER_DATA reply, Session session)
		{
			User user = session.User;
			if (user == null) return;
			OwnPots(user);
			SetPots(user, reply);

			int books = MasterData.Table("FixedRecipeBookData").Count;
			reply.RECIPE_BOOK_CORE_RECIPE_BOOK_ID = Enumerable.Range(1, Math.Max(0, books - 1)).Select(b => (ushort)b).ToArray();
			reply.RECIPE_BOOK_CORE_STATE = reply.RECIPE_BOOK_CORE_RECIPE_BOOK_ID.Select(b => (byte)BookState(user, b)).ToArray();
		}

		//------------------------------------------------------------------
		// 調合

		/// <summary>Puts the materials in a vacant pot: they must be the player's, unlocked, and match
		/// the recipe's slots (item or material category, least quality) in the client's order, each
		/// slot's count times the number made; the price is paid.</summary>
		static E_PROTO_RESULT Start(User user, S_SEND_MIX_DATA request, bool inheritCostume, DateTime now)
		{
			Pot pot = user.Pots.FirstOrDefault(p => p.Id == request.MIX_ALL_POT_ID);
			if (pot == null) return E_PROTO_RESULT.INVALID_POT_ID;
			if (pot.State != (int)DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT) return E_PROTO_RESULT.INVALID_POT_STATE;
			JsonData recipe = Row("FixedRecipeData", request.MIX_ALL_RECIPE_ID);
			if (recipe == null || Int(recipe, "itemID") <= 0) return E_PROTO_RESULT.INVALID_RECIPE_ID;
			if (BookState(user, Int(recipe, "bookID")) != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED) return E_PROTO_RESULT.INVALID_RECIPE_ID;
			int num = request.MIX_ALL_CREATE_NUM;
			if (num < 1 || Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MIX_NUMMAX) < num) return E_PROTO_RESULT.INVALID_MIX_NUM;

			List<Container> materials = Materials(user, request.MIX_ALL_MATERIAL_ID);
			if (materials == null) return E_PROTO_RESULT.INVALID_MIX_MATERIAL;
			int next = 0;
			for (int slot = 0; slot < MaterialSlots; slot++)
			{
				int id = IntAt(recipe, "arrayMaterialID", slot);
				int count = IntAt(recipe, "arrayNumMaterial", slot);
				if (id <= 0 || count <= 0) continue;
				bool byItem = EnumAt(recipe, "arrayMaterialType", slot, "CFixedRecipeData+MATERIAL_TYPE") == Const("CFixedRecipeData+MATERIAL_TYPE", "ITEM");
				for (int i = 0; i < count * num; i++, next++)
				{
					if (materials.Count <= next) return E_PROTO_RESULT.INVALID_MIX_MATERIAL;
					Container material = materials[next];
					bool fits = byItem ? material.ItemId == id : MaterialCategories(Item(material.ItemId)).Contains(id);
					if (!fits || material.Level < IntAt(recipe, "arrayMaterialQuality", slot)) return E_PROTO_RESULT.INVALID_MIX_MATERIAL;
				}
			}
			if (next != materials.Count) return E_PROTO_RESULT.INVALID_MIX_MATERIAL;
			int price = Int(recipe, "price") * num;
			if (user.GameMoney < price) return E_PROTO_RESULT.SHORT_GAME_MONEY;

			int[] properties = new int[5];
			for (int i = 0; request.MIX_ALL_PROPERTY_ID != null && i < properties.Length && i < request.MIX_ALL_PROPERTY_ID.Length; i++)
				properties[i] = request.MIX_ALL_PROPERTY_ID[i];
			Container costume = inheritCostume ? materials.FirstOrDefault(m => m.CostumeId > 0 && Category(Item(m.ItemId)) == Const(ItemCategory, "PROTECTOR")) : null;

			user.GameMoney -= price;
			foreach (Container material in materials) user.Containers.Remove(material);
			pot.State = (int)DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED;
			pot.Kind = Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.POT_TIME);
			pot.RecipeId = request.MIX_ALL_RECIPE_ID;
			pot.StartTime = Session.Time(now);
			pot.Quality = Quality(request.MIX_ALL_RECIPE_ID, Int(recipe, "itemID"), materials, properties);
			pot.Properties = properties;
			pot.Num = num;
			pot.Costume = costume == null ? 0 : costume.CostumeId;
			return E_PROTO_RESULT.SUCCESS;
		}

		/// <summary>Takes what a pot made out into new containers once its time is up; finishing now
		/// instead costs virtual money for the time left.</summary>
		static E_PROTO_RESULT Complete(User user, S_SEND_MIX_DATA request, bool now, S_RECV_MIX_DATA reply, DateTime time)
		{
			Pot pot = user.Pots.FirstOrDefault(p => p.Id == request.MIX_ALL_POT_ID);
			if (pot == null) return E_PROTO_RESULT.INVALID_POT_ID;
			if (pot.State != (int)DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED) return E_PROTO_RESULT.INVALID_POT_STATE;
			TimeSpan left = CompleteTime(pot) - time;
			int gems = 0;
			if (left > TimeSpan.Zero)
			{
				if (!now) return E_PROTO_RESULT.MIX_UNFINISHED;
				JsonData service = Row("FixedPurchaseServiceData", (int)DefsFixEnum.E_FIX_DEFS_SHOP.MIX_IMMEDIATELY);
				gems = ((int)left.TotalMinutes / Math.Max(1, Int(service, "effectValue")) + 1) * Int(service, "costValue");
				if (user.VirtualMoney < gems) return E_PROTO_RESULT.SHORT_VIRTUAL_MONEY;
			}
			if (user.ContainerCapacity < user.Containers.Count + pot.Num) return E_PROTO_RESULT.CONTAINER_FULL;

			int itemId = Int(Row("FixedRecipeData", pot.RecipeId), "itemID");
			int category = Category(Item(itemId));
			var made = new List<string>();
			for (int i = 0; i < pot.Num; i++)
			{
				Container container = user.AddContainer(itemId, time);
				// 装備品は品質を使わない
				container.Level = Equipment(category) ? 0 : pot.Quality;
				container.Experience = 0;
				container.Properties = pot.Properties.ToArray();
				if (category == Const(ItemCategory, "PROTECTOR")) user.Wear(container, pot.Costume);
				made.Add(container.Id);
			}
			user.VirtualMoney -= gems;
			reply.CONTAINER_ID = made.ToArray();
			Empty(pot);
			return E_PROTO_RESULT.SUCCESS;
		}

		/// <summary>Empties a pot; its materials are gone.</summary>
		static E_PROTO_RESULT Cancel(User user, S_SEND_MIX_DATA request)
		{
			Pot pot = user.Pots.FirstOrDefault(p => p.Id == request.MIX_ALL_POT_ID);
			if (pot == null) return E_PROTO_RESULT.INVALID_POT_ID;
			if (pot.State != (int)DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED) return E_PROTO_RESULT.INVALID_POT_STATE;
			Empty(pot);
			return E_PROTO_RESULT.SUCCESS;
		}

		//------------------------------------------------------------------
		// 品質向上

		/// <summary>Feeds materials to a piece of equipment: the fee, the success drawn from the mix
		/// result rows, the experience and levels it gains (the rules the client checks its own
		/// reckoning against), a limit break, and with the bonus the properties the player chose.</summary>
		static E_PROTO_RESULT QualityUp(User user, S_SEND_MIX_DATA request, bool bonus, S_RECV_MIX_DATA reply)
		{
			Container baseContainer = ContainerOf(user, request.MIX_ALL_BASE_ID.ToString());
			if (baseContainer == null) return E_PROTO_RESULT.INVALID_CONTANER_ID;
			JsonData baseItem = Item(baseContainer.ItemId);
			if (!Equipment(Category(baseItem)) && Category(baseItem) != Const(ItemCategory, "ACCESSORY")) return E_PROTO_RESULT.INVALID_CONTANER_DATA;
			List<Container> materials = Materials(user, request.MIX_ALL_MATERIAL_ID);
			if (materials == null || materials.Count == 0 || QualityUpMaterialMax < materials.Count || materials.Contains(baseContainer))
				return E_PROTO_RESULT.INVALID_MIX_MATERIAL;

			int limitBreaks = materials.Count(m => m.ItemId == LimitBreakItemId);
			long price = (long)(baseContainer.Level + 1) * Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.POWERUP_REQUIRED_MONEY) * (materials.Count - limitBreaks)
				+ (long)Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LVMAX_UP_MONEY) * limitBreaks;
			if (user.GameMoney < price) return E_PROTO_RESULT.SHORT_GAME_MONEY;

			int maxLevel = MaxLevel(baseContainer);
			MIX.RESULT_TYPE success = MIX.RESULT_TYPE.SUCCESS;
			if (baseContainer.Level < maxLevel && limitBreaks == 0 && Category(baseItem) != Const(ItemCategory, "PARTNER_CHARA"))
				success = Draw(materials.Concat(new[] { baseContainer }));
			uint exp = QualityUpExp(baseItem, materials, success);

			if (0 < limitBreaks)
			{
				JsonData rank = Row("FixedItemRankData", Int(baseItem, "rank"));
				if (Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LVMAX_UP_NUM) <= baseContainer.LimitBreak
					|| 99 < Int(rank, "maxLevel") + (baseContainer.LimitBreak + 1) * Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LVMAX_UP_PARAM))
					return E_PROTO_RESULT.LIMIT_BREAK_FAILURE;
				baseContainer.LimitBreak++;
			}
			// The levels reached, up to the cap the item had before any limit break.
			uint experience = (uint)baseContainer.Experience + exp;
			int level = baseContainer.Level;
			while (level < 99 && GrowthExp(level + 1, baseItem) <= experience) level++;
			level = Math.Min(level, maxLevel);
			if (level == maxLevel) experience = (uint)GrowthExp(level, baseItem);
			baseContainer.Level = level;
			baseContainer.Experience = (int)experience;
			if (bonus)
				for (int i = 0; i < baseContainer.Properties.Length; i++)
					baseContainer.Properties[i] = request.MIX_ALL_PROPERTY_ID != null && i < request.MIX_ALL_PROPERTY_ID.Length ? request.MIX_ALL_PROPERTY_ID[i] : 0;
			int costumeItem = Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.COSTUME_INHERITANCE_ITEM_ID);
			if (materials.Count(m => m.ItemId == costumeItem) == 1)
			{
				Container costume = materials.FirstOrDefault(m => m.CostumeId > 0 && Category(Item(m.ItemId)) == Const(ItemCategory, "PROTECTOR")
					&& Int(Item(m.ItemId), "character") == Int(baseItem, "character"));
				if (costume != null) user.Wear(baseContainer, costume.CostumeId);
			}
			user.GameMoney -= (int)price;
			foreach (Container material in materials) user.Containers.Remove(material);
			reply.SUCCESS_TYPE = (byte)success;
			reply.EXP = exp;
			return E_PROTO_RESULT.SUCCESS;
		}

		/// <summary>Draws the success over the mix result rows (row n: MIX.RESULT_TYPE n); a property
		/// of the alchemy-plus kind on the base or a material moves its share from the first row to
		/// the row it names, once for each different property.</summary>
		static MIX.RESULT_TYPE Draw(IEnumerable<Container> containers)
		{
			int rows = MasterData.Table("FixedMixResultData").Count;
			int[] probability = new int[rows];
			for (int i = 0; i < rows; i++) probability[i] = Int(Row("FixedMixResultData", i), "probability");
			foreach (int property in containers.SelectMany(c => c.Properties).Where(p => 0 < p).Distinct())
			{
				JsonData effect = Effect(property, 0);
				if (effect == null || EnumValue(effect, "category", PropertyCategory) != Const(PropertyCategory, "ALCHEMYPLUS")) continue;
				int share = Math.Min(probability[0], Int(effect, "param1"));
				probability[0] -= share;
				int to = Int(effect, "param2");
				if (0 <= to && to < rows) probability[to] += share;
			}
			int roll = random.Next(TotalProbability);
			for (int i = 0; i < rows; i++)
			{
				if (roll < probability[i]) return (MIX.RESULT_TYPE)i;
				roll -= probability[i];
			}
			return MIX.RESULT_TYPE.SUCCESS;
		}

		/// <summary>The experience the materials give the base item, scaled by the result's ratio.</summary>
		static uint QualityUpExp(JsonData baseItem, List<Container> materials, MIX.RESULT_TYPE success)
		{
			uint total = 0;
			foreach (Container material in materials) total += MaterialExp(baseItem, material);
			JsonData result = Row("FixedMixResultData", (int)success);
			if (result != null) total = (uint)Mathf.FloorToInt((float)total * (Int(result, "ratio") / 100f));
			return total;
		}

		static uint MaterialExp(JsonData baseItem, Container material)
		{
			JsonData item = Item(material.ItemId);
			int expProperty = PropertySum(material.Properties, "EXPPLUS");
			float propertyBonus = 1.0f + expProperty / 100f;
			int tmpExp = Int(item, "experience");
			float expRate = Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.POWERUP_GAINED_EXP) / 100f;
			int category = Category(item);
			if (1 <= (int)category && (int)category <= 3)
			{
				// 装備品：属性ボーナス・キャラボーナス
				float attrBonus = (Category(baseItem) == category) ? 0.25f : 0f;
				float charBonus = (Int(baseItem, "character") == Int(item, "character")) ? 0.25f : 0f;
				float subBonus = 1.0f + (attrBonus + charBonus);
				float levelBonus = 1.0f + material.Level / 2f;
				uint expBonus = (uint)Mathf.FloorToInt((tmpExp * levelBonus) * subBonus * propertyBonus);
				return (uint)Mathf.FloorToInt((int)expBonus * expRate);
			}
			if (category == Const(ItemCategory, "PARTNER_CHARA") || IsPartnerWildCard(material.ItemId, Int(item, "rank")))
				return (uint)tmpExp;
			// その他：品質60で等倍
			float level = material.Level;
			float qualityBonus = 60 < level ? 1.0f + (level - 60f) / 20f : level == 60f ? 1.0f : 1.0f - (60f - level) / 100f;
			uint bonusExp = (uint)Mathf.FloorToInt(tmpExp * qualityBonus * propertyBonus);
			return (uint)Mathf.FloorToInt((int)bonusExp * expRate);
		}

		/// <summary>The sum of param1 over the properties (ids above 0) whose effect is of that
		/// category.</summary>
		static int PropertySum(IEnumerable<int> properties, string category)
		{
			int sum = 0;
			foreach (int property in properties.Where(p => 0 < p))
			{
				JsonData effect = Effect(property, 0);
				if (effect != null && EnumValue(effect, "category", PropertyCategory) == Const(PropertyCategory, category))
					sum += Int(effect, "param1");
			}
			return sum;
		}

		static bool IsPartnerWildCard(int itemId, int rank)
		{
			int[] wildCards = { 1437, 1438, 1439, 1440, 1441, 1442, 1442, 1442 };
			return 0 <= rank && rank < wildCards.Length && itemId == wildCards[rank];
		}

		//------------------------------------------------------------------
		// 売却・レシピ本

		/// <summary>Sells the player's unlocked containers for their price and Pamela points.</summary>
		static E_PROTO_RESULT Sale(User user, S_SEND_MIX_DATA request)
		{
			List<Container> items = Materials(user, request.MIX_ALL_MATERIAL_ID);
			if (items == null || items.Count == 0) return E_PROTO_RESULT.INVALID_CONTANER_ID;
			foreach (Container item in items)
			{
				user.GameMoney += (int)SalePrice(item);
				user.PamelaPoint += (int)(((uint)Int(Item(item.ItemId), "equipmentCost") & 0x7FFFFF00) >> 8);
				user.Containers.Remove(item);
			}
			return E_PROTO_RESULT.SUCCESS;
		}

		static uint SalePrice(Container container)
		{
			JsonData item = Item(container.ItemId);
			double rate = PropertySum(container.Properties, "CHANGE_PRICE");
			double price = Int(item, "price");
			int category = Category(item);
			double level = container.Level;
			double itemPrice;
			if ((1 <= (int)category && (int)category <= 3) || category == Const(ItemCategory, "PARTNER_CHARA"))
				itemPrice = price + level * price / 10.0;
			else
				itemPrice = price * (60 < level ? 1.0 + (level - 60) / 20.0 : level == 60 ? 1.0 : 1.0 - (60 - level) / 100.0);
			float sellRate = Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.SELL_PRICE) / 100.0f;
			return (uint)Math.Floor(itemPrice * (rate / 100.0 + 1.0) * sellRate);
		}

		/// <summary>Buys a recipe book the player can see and has not bought.</summary>
		static E_PROTO_RESULT BuyRecipeBook(User user, S_SEND_MIX_DATA request)
		{
			int book = request.MIX_ALL_BOOK_ID;
			if (book <= 0 || MasterData.Table("FixedRecipeBookData").Count <= book) return E_PROTO_RESULT.INVALID_RECIPE_BOOK_ID;
			if (BookState(user, book) != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.LOCKED) return E_PROTO_RESULT.INVALID_RECIPE_BOOK_STATE;
			int price = Int(Row("FixedRecipeBookData", book), "price");
			if (user.GameMoney < price) return E_PROTO_RESULT.SHORT_GAME_MONEY;
			user.GameMoney -= price;
			user.RecipeBooks.Add(book);
			return E_PROTO_RESULT.SUCCESS;
		}

		/// <summary>A book is unlocked once bought (a free one from the start), on sale with no unlock
		/// condition or once one is met (CGameData.UnlockOneRecipeBook: a quest cleared, a character's
		/// companionship; the record keeps no gacha draws, so a gacha's book stays hidden), and hidden otherwise.</summary>
		public static DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE BookState(User user, int book)
		{
			JsonData row = Row("FixedRecipeBookData", book);
			if (row == null) return DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.HIDDEN;
			if (user.RecipeBooks.Contains(book) || Int(row, "price") <= 0) return DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED;
			bool onSale = true;
			for (int i = 0; i < 2; i++)
			{
				var condition = (DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION)EnumAt(row, "arrayUnlockCondition", i, "CGameData+UNLOCK_CONDITION");
				if (condition == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION.NONE) continue;
				int target = IntAt(row, "arrayUnlockConditionTargetValue", i);
				int character = condition - DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION.FRENDSHIP_POINT_0 + 1;
				onSale = condition == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION.QUEST
					? user.Quests.Any(q => q.Id == target && q.ClearRank >= (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED)
					: condition != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION.GACHA && user.Characters.Any(c => c.Id == character && c.Companionship >= target);
				if (onSale) break;
			}
			return onSale ? DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.LOCKED : DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.HIDDEN;
		}

		//------------------------------------------------------------------

		/// <summary>A player's first mix request gives it the default count of vacant pots.</summary>
		static void OwnPots(User user)
		{
			int pots = Math.Min(Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.DEFAULT_POT_NUM), Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MIXPOT_MAX));
			for (int id = user.Pots.Count; id < pots; id++) user.Pots.Add(new Pot { Id = id });
		}

		static void Empty(Pot pot)
		{
			pot.State = (int)DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT;
			pot.RecipeId = 0;
			pot.StartTime = string.Empty;
			pot.Quality = 0;
			pot.Properties = new int[5];
			pot.Num = 0;
			pot.Costume = 0;
		}

		/// <summary>The recipe's time in minutes for each item made, halved or quartered by the pot's kind.</summary>
		static DateTime CompleteTime(Pot pot)
		{
			int seconds = Int(Row("FixedRecipeData", pot.RecipeId), "term") * 60 * pot.Num;
			if (pot.Kind == (int)MIX.POT_KIND.TIME_HALF) seconds /= 2;
			else if (pot.Kind == (int)MIX.POT_KIND.TIME_QUARTER) seconds /= 4;
			return DateTime.ParseExact(pot.StartTime, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture).AddSeconds(seconds);
		}

		/// <summary>The quality of what is made: none for equipment, else the materials' average
		/// quality raised by the quality-changing properties chosen (up to 100%), at most 100.</summary>
		static int Quality(int recipeId, int itemId, List<Container> materials, int[] properties)
		{
			if (recipeId == 872) return 60;
			int category = Category(Item(itemId));
			if (Equipment(category)) return 0;
			float average = materials.Count == 0 ? 0 : (float)materials.Sum(m => m.Level) / materials.Count;
			float raise = PropertySum(properties, "CHANGE_QUALITY");
			average *= 1.0f + Mathf.Clamp(raise, 0f, 100f) * 0.01f;
			return Mathf.Clamp(Mathf.FloorToInt(average), 0, 100);
		}

		/// <summary>Weapons, protectors and partner cards (what the mix makes without a quality).</summary>
		static bool Equipment(int category)
		{
			return category == Const(ItemCategory, "WEAPON") || category == Const(ItemCategory, "PROTECTOR")
				|| category == Const(ItemCategory, "PARTNER_CHARA");
		}

		/// <summary>The rank's level cap raised by each limit break, or 0 when the growth curve does not reach it.</summary>
		static int MaxLevel(Container container)
		{
			JsonData item = Item(container.ItemId);
			int rankMax = Int(Row("FixedItemRankData", Int(item, "rank")), "maxLevel");
			if (rankMax <= 0 || GrowthExp(rankMax - 1, item) == 0) return 0;
			return rankMax + Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LVMAX_UP_PARAM) * container.LimitBreak;
		}

		static int GrowthExp(int level, JsonData item)
		{
			return 250 <= level ? 0 : IntAt(Row("FixedGrowthCurveData", Int(item, "levelGrowthType")), "arrayExperience", level);
		}

		/// <summary>The player's containers named by the request (each once, none locked), or null.</summary>
		static List<Container> Materials(User user, string[] ids)
		{
			var list = new List<Container>();
			foreach (string id in ids ?? new string[0])
			{
				if (id == "0") continue;
				Container container = ContainerOf(user, id);
				if (container == null || container.Favorite || list.Contains(container)) return null;
				list.Add(container);
			}
			return list;
		}

		static Container ContainerOf(User user, string id)
		{
			return user.Containers.FirstOrDefault(c => c.Id == id);
		}

		static IEnumerable<int> MaterialCategories(JsonData item)
		{
			for (int i = 0; i < 5; i++)
			{
				if (3 <= i && Equipment(Category(item))) continue;
				yield return EnumAt(item, "arrayMaterialCategory", i, MaterialCategory);
			}
		}

		static int Category(JsonData item)
		{
			return EnumValue(item, "category", ItemCategory);
		}

		static JsonData Item(int id) { return Row("FixedItemData", id); }

		static JsonData Effect(int property, int index)
		{
			JsonData row = Row("FixedPropertyData", property);
			if (row == null || !row.IsObject || !row.Keys.Contains("arrayEffect") || row["arrayEffect"].Count <= index) return null;
			return row["arrayEffect"][index];
		}

		//------------------------------------------------------------------
		// 行の読み方(Master: 書かれていない値は0)

		static int IntAt(JsonData row, string name, int index)
		{
			int[] values = Ints(row, name);
			return index < values.Length ? values[index] : 0;
		}

		/// <summary>A member of the game's enum.</summary>
		static int Const(string enumType, string member)
		{
			return Convert.ToInt32(System.Enum.Parse(MasterData.GameType(enumType), member));
		}

		/// <summary>An enum value written by name (of the game's enum) or by number.</summary>
		static int EnumValue(JsonData row, string name, string enumType) { return Convert.ToInt32(Field(MasterData.GameType(enumType), row, name)); }

		static int EnumAt(JsonData row, string name, int index, string enumType)
		{
			Array values = (Array)Field(MasterData.GameType(enumType).MakeArrayType(), row, name);
			return index < values.Length ? Convert.ToInt32(values.GetValue(index)) : 0;
		}
	}
}
