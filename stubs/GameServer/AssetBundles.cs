// Stand-in for the game's server: the asset bundles it serves (master data, messages, event
// scripts). Part data fills this in; the HTTP side (part net) asks it for each bundle path.
// A bundle is the engine stand-in's container (UnityEngine.AssetBundle.Build). The tables in it
// are the game's own classes (MasterData.cs) serialized with BinaryFormatter and encrypted with
// the game's own cipher (CDataCoder: 256-bit-block Rijndael) under CodeKey / InitializationVector,
// which the VERSION reply hands to the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;

namespace GameServer
{
	public static partial class AssetBundles
	{
		const string KeyFile = "GameServer/MasterDataKey.bin";

		/// <summary>The key the tables are encrypted with (the VERSION reply's CODE_KEY).</summary>
		public static byte[] CodeKey;
		/// <summary>The IV the tables are encrypted with (the VERSION reply's INITIALIZATION_VECTOR).</summary>
		public static byte[] InitializationVector;

		/// <summary>The master data's version (the common version table's DATA_VER), which the
		/// client compares with every reply's PROTO_AB_PREFAB_VER.</summary>
		public static int DataVersion = CommonVersion("DATA_VER", 1);

		/// <summary>The login-bonus cycle: one day a row of the login-bonus table (row 0 is day 1).</summary>
		public static int LoginBonusDays { get { return MasterData.Table("FixedLoginBonusData").Count; } }

		/// <summary>Other bundles (another part's) by the path they answer; null passes the path on.</summary>
		public static readonly List<Func<string, byte[]>> Builders = new List<Func<string, byte[]>> { EventBundles.Serve, MenuBundles.Serve };

		/// <summary>
		/// Made at server start, and kept in the server's folder so that the tables a client cached
		/// under an earlier start stay readable.
		/// </summary>
		static AssetBundles()
		{
			string file = Path.Combine(Users.Folder() ?? ".", KeyFile);
			byte[] stored = File.Exists(file) ? File.ReadAllBytes(file) : null;
			if (stored == null || stored.Length != CDataCoder.KEY_LENGTH + CDataCoder.BLOCK_SIZE)
			{
				stored = new byte[CDataCoder.KEY_LENGTH + CDataCoder.BLOCK_SIZE];
				using (var random = RandomNumberGenerator.Create()) random.GetBytes(stored);
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllBytes(file, stored);
			}
			CodeKey = stored.Take(CDataCoder.KEY_LENGTH).ToArray();
			InitializationVector = stored.Skip(CDataCoder.KEY_LENGTH).ToArray();
		}

		/// <summary>The bundle at a path under the asset-bundle URL, or null (404).</summary>
		public static byte[] Serve(string path)
		{
			path = path.Split('?')[0].TrimStart('/');
			foreach (Func<string, byte[]> builder in Builders)
			{
				byte[] built = builder(path);
				if (built != null) return built;
			}
			Match match;
			switch (path)
			{
				case "VersionData.unity3d": return VersionData();
				case "FixedData2.unity3d": return FixedData();
				case "VersionData2.unity3d": return Main(Encode(TableVersions()));
				case "MessageData2.unity3d": return Messages();
			}
			if ((match = Regex.Match(path, @"^Map/MapData(\d+)\.unity3d$")).Success)
				return Maps(int.Parse(match.Groups[1].Value));
			if (IsArt(path))
				return Art(path);
			if ((match = Regex.Match(path, @"^FixedData/(Quest|Monster)/\1Data(All|\d+)\.unity3d$")).Success)
				return Main(Encode(ByArea(match.Groups[1].Value, match.Groups[2].Value)));
			if ((match = Regex.Match(path, @"^FixedData/(\w+)\.unity3d$")).Success && ManagerType("Fixed" + match.Groups[1].Value) != null)
				return Main(Encode(Rows("Fixed" + match.Groups[1].Value)));
			return null;
		}

		/// <summary>The maps of a map bundle (CMapDataAssetBundleLoader: ten maps a bundle, each the
		/// TextAsset "MapData<id>" holding a CFixedMapData), from the FixedMapData table.</summary>
		static byte[] Maps(int offset)
		{
			const int PerBundle = 10;
			Type mapType = MasterData.GameType("CFixedMapData");
			MasterTable table = MasterData.Table("FixedMapData");
			var maps = new List<KeyValuePair<string, byte[]>>();
			for (int id = offset * PerBundle; id < (offset + 1) * PerBundle; id++)
			{
				JsonData row = id < table.Count ? table.Rows[id] : null;
				maps.Add(new KeyValuePair<string, byte[]>(string.Format("MapData{0:000}", id), Encode(MasterData.Build(mapType, row, null))));
			}
			return Bundle(maps);
		}

		static readonly string[] ArtFolders = { "Sound/", "Still/", "World/", "MoveCard/", "SkillBG/", "SkillCard/", "QuestGround/", "Model/", "SOL/" };
		static readonly string[] ArtFiles = { "CharacterStill", "BannerStill", "ItemStill", "CostumeStill", "SkillThumbnail" };

		static bool IsArt(string path)
		{
			return ArtFolders.Any(path.StartsWith) || ArtFiles.Any(path.StartsWith);
		}

		/// <summary>
		/// Art: the stand-in holds no textures or sounds, so their bundles are empty; a model or
		/// scenery bundle holds a placeholder prefab named after its file (its main asset). The
		/// loaders that keep a decompressed copy (CFastSingleAssetBundleLoader: models, scenery and
		/// the banner stills) download zlib data.
		/// </summary>
		static byte[] Art(string path)
		{
			byte[] bundle = path.StartsWith("Model/") || path.StartsWith("SOL/")
				? AssetBundle.Build(new KeyValuePair<string, UnityEngine.Object>(Path.GetFileNameWithoutExtension(path), new UnityEngine.Object()))
				: AssetBundle.Build();
			bool zlib = path.StartsWith("Model/") || path.StartsWith("SOL/") || path.StartsWith("Still/BannerM/") || path.StartsWith("Still/BannerL/");
			return zlib ? Ionic.Zlib.ZlibStream.CompressBuffer(bundle) : bundle;
		}

		/// <summary>A table as the client reads it: BinaryFormatter, then the game's cipher.</summary>
		public static byte[] Encode(object value)
		{
			using (var stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, value);
				return CDataCoder.RijndaelEncode(stream.ToArray(), CodeKey, InitializationVector);
			}
		}

		static byte[] Main(byte[] content)
		{
			return AssetBundle.Build(new KeyValuePair<string, UnityEngine.Object>("data", new TextAsset(content)));
		}

		static byte[] Bundle(IEnumerable<KeyValuePair<string, byte[]>> named)
		{
			return AssetBundle.Build(named.Select(n => new KeyValuePair<string, UnityEngine.Object>(n.Key, new TextAsset(n.Value))).ToArray());
		}

		/// <summary>The per-asset versions (CVersionData): the common table by ASSET_BUNDLE_VERSION
		/// name, and one version for every map, weapon, facility, SOL, BGM and event asset.</summary>
		static byte[] VersionData()
		{
			JsonData versions = MasterData.Document("Versions");
			int Value(string key, int fallback) { return versions != null && versions.Keys.Contains(key) ? (int)versions[key] : fallback; }
			int[] commonVersions = Enum.GetNames(typeof(ASSET_BUNDLE_VERSION)).Select(n => n == "DATA_VER" ? DataVersion : CommonVersion(n, n == "COMMON_OFFSET" ? 0 : 1)).ToArray();
			int count = Value("AssetCount", 256), version = Value("AssetVersion", 1);
			int[] Each() { return Enumerable.Repeat(version, count).ToArray(); }
			int[,] facility = new int[count, 4];
			for (int i = 0; i < count; i++) for (int j = 0; j < 4; j++) facility[i, j] = version;
			return Bundle(new[]
			{
				new KeyValuePair<string, byte[]>("CommonVersionData", Encode(commonVersions)),
				new KeyValuePair<string, byte[]>("MapVersionData", Encode(Each())),
				new KeyValuePair<string, byte[]>("WeaponVersionData", Encode(Each())),
				new KeyValuePair<string, byte[]>("FacilityVersionData", Encode(facility)),
				new KeyValuePair<string, byte[]>("SOLVersionData", Encode(Each())),
				new KeyValuePair<string, byte[]>("BGMVersionData", Encode(Each())),
				new KeyValuePair<string, byte[]>("EventBGVersionData", Encode(Each())),
				new KeyValuePair<string, byte[]>("EventBUCVersionData", Encode(Each())),
				new KeyValuePair<string, byte[]>("EventStillVersionData", Encode(Each())),
			});
		}

		/// <summary>An entry of the common version table (ASSET_BUNDLE_VERSION) in Versions.json.</summary>
		static int CommonVersion(string name, int fallback)
		{
			JsonData versions = MasterData.Document("Versions");
			JsonData common = versions != null && versions.Keys.Contains("Common") ? versions["Common"] : null;
			return common != null && common.Keys.Contains(name) ? (int)common[name] : fallback;
		}

		/// <summary>Every table the game reads at log-in (CGameData.fixedDataFileName), each as its
		/// CFixed*DataManager.</summary>
		static byte[] FixedData()
		{
			string[] names = (string[])MasterData.GameType("CGameData").GetField("fixedDataFileName").GetValue(null);
			return Bundle(names.Select(name => new KeyValuePair<string, byte[]>(name, Encode(MasterData.Manager(name, ManagerType(name))))));
		}

		static Type ManagerType(string table)
		{
			// The request table is read into the deliver data manager.
			return MasterData.GameType(table == "FixedRequestData" ? "CFixedDeliverDataManager" : "C" + table + "Manager");
		}

		static Type RowType(string table)
		{
			return ManagerType(table).GetField("arrayData", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).FieldType.GetElementType();
		}

		static Array Rows(string table)
		{
			return MasterData.Rows(table, RowType(table));
		}

		/// <summary>The versions of the per-table bundles (AB.CVersionDataManager.CVersionData):
		/// one a table, and for the quest and monster tables one for the "All" bundle and one an area.</summary>
		static object TableVersions()
		{
			Type kinds = MasterData.GameType("AB.CVersionDataManager+VERSION_DATA");
			Type dataType = MasterData.GameType("AB.CVersionDataManager+CVersionData");
			string[] names = Enum.GetNames(kinds).Where(n => n != "NUM").ToArray();
			int areas = MasterData.Table("FixedAreaData").Count;
			var top = new int[names.Length + 1];
			var versions = new List<ushort>();
			for (int i = 0; i < names.Length; i++)
			{
				top[i] = versions.Count;
				MasterTable table = MasterData.Tables.Values.FirstOrDefault(t => string.Equals(t.Name, "Fixed" + names[i] + "Data", StringComparison.OrdinalIgnoreCase));
				int version = table == null ? 1 : table.Version;
				int details = names[i] == "QUEST" || names[i] == "MONSTER" ? 1 + areas : 1;
				for (int d = 0; d < details; d++) versions.Add((ushort)version);
			}
			top[names.Length] = versions.Count;
			object data = Activator.CreateInstance(dataType);
			dataType.GetField("topPosition", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(data, top);
			dataType.GetField("version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(data, versions.ToArray());
			return data;
		}

		/// <summary>Quest and monster tables by area: "All" holds each row's minimum info (its area,
		/// and for quests the unlock condition and which sub quests exist); bundle n the rows of area n.</summary>
		static object ByArea(string kind, string which)
		{
			string table = kind == "Quest" ? "FixedQuestData" : "FixedMonsterData";
			Array rows = Rows(table);
			Func<object, int> areaOf = row => row == null ? 0 : Convert.ToInt32(Get(row, "areaID") ?? 0);
			if (which != "All")
			{
				int area = int.Parse(which);
				Type rowType = RowType(table);
				object[] inArea = rows.Cast<object>().Where(r => areaOf(r) == area).ToArray();
				Array result = Array.CreateInstance(rowType, inArea.Length);
				Array.Copy(inArea, result, inArea.Length);
				return result;
			}
			Type infoType = MasterData.GameType("AB.C" + kind + "DataManager+C" + kind + "MinimumInfo");
			Array infos = Array.CreateInstance(infoType, rows.Length);
			for (int i = 0; i < rows.Length; i++)
			{
				object row = rows.GetValue(i), info = Activator.CreateInstance(infoType);
				infoType.GetField("areaID").SetValue(info, (ushort)areaOf(row));
				if (kind == "Quest" && row != null)
				{
					infoType.GetField("unlockCondition").SetValue(info, Enum.ToObject(infoType.GetField("unlockCondition").FieldType, Convert.ToInt32(Get(row, "unlockCondition"))));
					Array subConditions = (Array)Get(row, "arraySubCondition");
					byte flags = 0;
					for (int s = 0; s < subConditions.Length; s++) if (Convert.ToInt32(subConditions.GetValue(s)) != 0) flags |= (byte)(1 << s);
					infoType.GetField("subQuestExistFlag").SetValue(info, flags);
				}
				infos.SetValue(info, i);
			}
			return infos;
		}

		static object Get(object row, string name)
		{
			Type type = row.GetType();
			PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (property != null) return property.GetValue(row, null);
			FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return field == null ? null : field.GetValue(row);
		}

		/// <summary>The message texts (CMessageData "AllMessage"), one a MSG_ID; an ID the data file
		/// leaves out reads as an empty text.</summary>
		static byte[] Messages()
		{
			JsonData texts = MasterData.Document("Messages");
			int count = Enum.GetValues(typeof(MSG_ID)).Cast<int>().Max() + 1;
			var list = new List<string>(Enumerable.Repeat("", count));
			if (texts != null)
				foreach (string key in texts.Keys)
					list[(int)Enum.Parse(typeof(MSG_ID), key)] = (string)texts[key];
			CMessageData data = ScriptableObject.CreateInstance<CMessageData>();
			data.MessageData.Type = MSG_DATA_TYPE.ALL;
			data.MessageData.MessageList = list;
			return AssetBundle.Build(new KeyValuePair<string, UnityEngine.Object>("AllMessage", data));
		}
	}
}
