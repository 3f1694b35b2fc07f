// Stand-in for the game's server: its players. One small record a player (what the protocols of
// the title, sign-in and log-in flow need, and what other parts' handlers add), kept in memory and
// saved as JSON in the server's folder (GameServer.json; the Player's data folder unless the Player
// names another), so that a second start of the Player, or another Player (its own data folder) on
// the same server folder, finds the players again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;

namespace GameServer
{
	public static class Equipment
	{
		/// <summary>The container id text of an empty equipment slot.</summary>
		public const string None = "18446744073709551615";
	}

	public sealed class Party
	{
		public int Id;
		/// <summary>Character ids of the three members (0: none).</summary>
		public int[] Characters = new int[3];
		/// <summary>Container ids (as text) of each member's weapon, protector, accessory.</summary>
		public string[] Weapons = { Equipment.None, Equipment.None, Equipment.None };
		public string[] Protectors = { Equipment.None, Equipment.None, Equipment.None };
		public string[] Accessories = { Equipment.None, Equipment.None, Equipment.None };
	}

	public sealed class Character
	{
		public int Id;
		public int Level = 1;
		/// <summary>Whether the character has joined (a record may hold only what deliveries gave it).</summary>
		public bool Joined = true;
		public int Companionship;
		/// <summary>Event points of the three event request slots (sameTimeEventNo).</summary>
		public int[] EventPoints = new int[3];
	}

	public sealed class Container
	{
		public string Id;
		public int ItemId;
		/// <summary>From 0 (the client shows 1 + level).</summary>
		public int Level;
		public int Experience;
		public int LimitBreak;
		public int[] Properties = new int[5];
		public string Acquired;
		public bool Favorite;
		public int CostumeId;
	}

	public sealed class Present
	{
		public int SlotId;
		public string Time;
		public string Name;
		public int Type;
		public int Param0;
		public int Amount;
		public int TableId;
		public string Comment;
	}

	/// <summary>A player. Partial: other parts add the fields their protocols keep in files of their own
	/// (public fields are saved with the rest).</summary>
	public sealed partial class User
	{
		public string LLID;
		public string FriendId;
		public string MobageId;
		public string SocialId;
		public string DeviceUnique;
		public string Name;
		public string Birthday = string.Empty;
		public string EntryTime;
		public string LoginTime;
		public int LoginRand;
		/// <summary>The day (yyyy-MM-dd) of the last LOG_IN, and of the last login bonus taken.</summary>
		public string LastLoginDay = string.Empty;
		public string LastBonusDay = string.Empty;
		/// <summary>How many login bonuses were taken.</summary>
		public int BonusCount;
		public bool ViaMyGC;

		public int Rank = 1;
		public int Exp;
		public int GameMoney = 1000;
		public int VirtualMoney;
		public int GachaPoint;
		public int LP = 20;
		public int ContainerCapacity = 100;
		public int PartyId;
		public List<Party> Parties = new List<Party>();
		public List<Character> Characters = new List<Character>();
		public List<Container> Containers = new List<Container>();
		public long NextContainerId = 1;
		public List<Present> Presents = new List<Present>();
		public int NextPresentSlot = 1;
		/// <summary>Event flag bytes (250) and values (16), as the client keeps them.</summary>
		public int[] EventFlags = new int[250];
		public int[] EventValues = new int[16];

		/// <summary>A new container of the item, the player's own (the item gallery marks the item).</summary>
		public Container AddContainer(int itemId, DateTime now)
		{
			var container = new Container { Id = (NextContainerId++).ToString(), ItemId = itemId, Acquired = Session.Time(now) };
			Containers.Add(container);
			GalleryHandlers.Mark(GalleryItems, new[] { itemId });
			return container;
		}

		/// <summary>The character's record; one not met yet gets a record, not joined.</summary>
		public Character CharacterOf(int id)
		{
			Character character = Characters.FirstOrDefault(c => c.Id == id);
			if (character == null) Characters.Add(character = new Character { Id = id, Joined = false });
			return character;
		}

		/// <summary>A present put into the player's box.</summary>
		public Present AddPresent(int type, int param0, int amount, int tableId, string name, string comment, DateTime now)
		{
			var present = new Present { SlotId = NextPresentSlot++, Time = Session.Time(now), Name = name, Type = type, Param0 = param0, Amount = amount, TableId = tableId, Comment = comment };
			Presents.Add(present);
			return present;
		}
	}

	/// <summary>The server's players, saved in the server's folder.</summary>
	public sealed class Users
	{
		public List<User> All = new List<User>();
		public int NextFriendId = 100000001;

		static readonly object gate = new object();
		static Users current;
		static string currentFile;
		static readonly Random random = new Random();

		static string folder;

		/// <summary>The server's folder (its players and its master data key): the one the Player
		/// named, else its data folder. (Not a public member: the save writes those.)</summary>
		public static string Folder()
		{
			return folder ?? UnityEngine.Application.DataFolder;
		}

		/// <summary>The Player's start: the server's folder (null: the data folder), whose players the
		/// next Open reads from disk.</summary>
		public static void Use(string serverFolder)
		{
			lock (gate)
			{
				folder = serverFolder;
				current = null;
			}
		}

		static string FileName()
		{
			return Path.Combine(Folder(), "GameServer.json");
		}

		/// <summary>The players of the server's folder.</summary>
		public static Users Open()
		{
			lock (gate)
			{
				string file = FileName();
				if (current != null && currentFile == file) return current;
				current = File.Exists(file) ? JsonMapper.ToObject<Users>(File.ReadAllText(file)) : new Users();
				currentFile = file;
				return current;
			}
		}

		public void Save()
		{
			lock (gate)
			{
				if (this != current) return;
				Directory.CreateDirectory(Path.GetDirectoryName(currentFile));
				File.WriteAllText(currentFile, JsonMapper.ToJson(this));
			}
		}

		public User Find(string llid)
		{
			if (string.IsNullOrEmpty(llid)) return null;
			return All.FirstOrDefault(u => u.LLID == llid);
		}

		/// <summary>A new player with a fresh login id and friend id, its first character in its first party.</summary>
		public User Add(string name, DateTime now)
		{
			string llid;
			do llid = "LL" + random.Next(100000000, int.MaxValue); while (Find(llid) != null);
			var user = new User { LLID = llid, FriendId = (NextFriendId++).ToString(), Name = name, EntryTime = Session.Time(now) };
			user.Characters.Add(new Character { Id = 1 });
			var party = new Party { Id = 0 };
			party.Characters[0] = 1;
			user.Parties.Add(party);
			All.Add(user);
			return user;
		}
	}
}
