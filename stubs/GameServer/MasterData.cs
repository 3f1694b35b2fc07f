// Stand-in for the game's server: its master data. Each table is a plain data file
// (MasterData/<table>.json: a version and its rows, row n holding ID n) that is filled into the
// game's own CFixed*Data classes (found by name in the game's assembly), as the server's tools
// made them. AssetBundles.cs hands them to the client. Other parts add the rows their screens
// need to these files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using LitJson;

namespace GameServer
{
	/// <summary>One table: its version (a new version makes the client download it again) and rows.</summary>
	public sealed class MasterTable
	{
		public readonly string Name;
		public int Version;
		public readonly JsonData Rows;

		public MasterTable(string name, int version, JsonData rows)
		{
			Name = name;
			Version = version;
			Rows = rows;
		}

		public int Count { get { return Rows == null ? 0 : Rows.Count; } }
	}

	public static class MasterData
	{
		const string ResourcePrefix = "GameServer.MasterData.";
		static readonly object sync = new object();	// the server answers on several threads
		static Dictionary<string, MasterTable> tables;
		static JsonData documents;

		/// <summary>The tables by name ("FixedAreaData", ...), read from the data files once.</summary>
		public static IDictionary<string, MasterTable> Tables
		{
			get
			{
				lock (sync) if (tables == null) Read();
				return tables;
			}
		}

		/// <summary>A table by name; a table with no data file has one blank row (ID 0).</summary>
		public static MasterTable Table(string name)
		{
			MasterTable table;
			lock (sync) if (!Tables.TryGetValue(name, out table))
			{
				JsonData rows = new JsonData();
				rows.SetJsonType(JsonType.Array);
				rows.Add(null);
				table = new MasterTable(name, 1, rows);
				tables[name] = table;
			}
			return table;
		}

		/// <summary>A data file that is not a table (Messages, Versions).</summary>
		public static JsonData Document(string name)
		{
			lock (sync) if (tables == null) Read();
			return documents.Keys.Contains(name) ? documents[name] : null;
		}

		static void Read()
		{
			tables = new Dictionary<string, MasterTable>();
			documents = new JsonData();
			documents.SetJsonType(JsonType.Object);
			Assembly assembly = typeof(MasterData).Assembly;
			foreach (string resource in assembly.GetManifestResourceNames().Where(r => r.StartsWith(ResourcePrefix) && r.EndsWith(".json")))
			{
				string name = resource.Substring(ResourcePrefix.Length, resource.Length - ResourcePrefix.Length - ".json".Length);
				JsonData json;
				using (var reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
					json = JsonMapper.ToObject(reader.ReadToEnd());
				if (json.IsObject && json.Keys.Contains("rows"))
					tables[name] = new MasterTable(name, json.Keys.Contains("version") ? (int)json["version"] : 1, RowList(json));
				else
					documents[name] = json;
			}
		}

		/// <summary>The rows as a list, row n holding ID n. "rows" is either that list, or an object
		/// whose keys are IDs: numbers, or the member names of the enum named by "idEnum" (e.g. the
		/// parameter table keyed by DefsFixEnum+E_FIX_DEFS_ADJUST_PARAM_ID); "count" gives the
		/// least number of rows. IDs with no row get a blank one.</summary>
		static JsonData RowList(JsonData json)
		{
			JsonData rows = json["rows"];
			if (rows.IsArray) return rows;
			Type ids = json.Keys.Contains("idEnum") ? GameType((string)json["idEnum"]) : null;
			var byId = new SortedDictionary<int, JsonData>();
			foreach (string key in rows.Keys)
			{
				int id;
				if (!int.TryParse(key, out id)) id = Convert.ToInt32(Enum.Parse(ids, key));
				byId[id] = rows[key];
			}
			int count = Math.Max(json.Keys.Contains("count") ? (int)json["count"] : 0, byId.Count == 0 ? 1 : byId.Keys.Max() + 1);
			JsonData list = new JsonData();
			list.SetJsonType(JsonType.Array);
			for (int i = 0; i < count; i++) list.Add(byId.ContainsKey(i) ? byId[i] : null);
			return list;
		}

		/// <summary>A type of the game's assembly by name, or null when the build does not hold it.</summary>
		public static Type GameType(string name)
		{
			return Assembly.Load("AB").GetType(name, false);
		}

		/// <summary>The rows of a table as an array of the game's row class.</summary>
		public static Array Rows(string table, Type elementType)
		{
			try { return (Array)Build(elementType.MakeArrayType(), Table(table).Rows, null); }
			catch (InvalidDataException e) { throw new InvalidDataException(table + ".json: " + e.Message); }
		}

		/// <summary>The game's table manager (CFixed*DataManager) holding the rows of a table.</summary>
		public static object Manager(string table, Type managerType)
		{
			FieldInfo field = managerType.GetField("arrayData", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			object manager = FormatterServices.GetUninitializedObject(managerType);
			field.SetValue(manager, Rows(table, field.FieldType.GetElementType()));
			return manager;
		}

		/// <summary>Fills a value of the given type from JSON: numbers, strings, enums (by name or
		/// number), arrays (nested lists for [,]), lists and classes (by field or property name).
		/// Fields the row leaves out keep what the class's constructor gives them; strings and
		/// arrays left null become empty, as the game's data tools wrote them.</summary>
		public static object Build(Type type, JsonData json, object into)
		{
			if (type == typeof(string)) return json == null ? "" : json.IsString ? (string)json : json.ToJson();
			if (type.IsEnum)
			{
				if (json == null) return Enum.ToObject(type, 0);
				return json.IsString ? Enum.Parse(type, (string)json) : Enum.ToObject(type, Number(json));
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				if (json == null) return Activator.CreateInstance(type);
				if (type == typeof(bool)) return json.IsBoolean ? (bool)json : Number(json) != 0;
				if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
					return Convert.ChangeType(json.IsDouble ? (double)json : Number(json), type);
				return Convert.ChangeType(Number(json), type);
			}
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				int rank = type.GetArrayRank();
				if (rank == 1)
				{
					Array existing = into as Array;
					int count = json == null ? 0 : json.Count;
					Array array = existing != null && existing.Length >= count ? existing : Array.CreateInstance(element, count);
					for (int i = 0; i < count; i++) array.SetValue(Build(element, json[i], array.GetValue(i)), i);
					for (int i = count; i < array.Length; i++) array.SetValue(Build(element, null, array.GetValue(i)), i);
					return array;
				}
				Array grid = into as Array;
				if (grid == null)
				{
					int[] lengths = new int[rank];
					for (JsonData level = json; level != null && level.IsArray && level.Count > 0; level = level[0])
						lengths[Array.IndexOf(lengths, 0)] = level.Count;
					grid = Array.CreateInstance(element, lengths);
				}
				FillGrid(grid, element, json, new int[rank], 0);
				return grid;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				Type element = type.GetGenericArguments()[0];
				for (int i = 0; json != null && i < json.Count; i++) list.Add(Build(element, json[i], null));
				return list;
			}
			object value = into ?? New(type);
			foreach (FieldInfo field in Fields(type))
			{
				object current = field.GetValue(value);
				if (json != null && json.IsObject && json.Keys.Contains(field.Name))
				{
					try { field.SetValue(value, Build(field.FieldType, json[field.Name], current)); }
					catch (Exception e) when (!(e is InvalidDataException)) { throw new InvalidDataException(type.Name + "." + field.Name + ": " + e.Message + " (" + json[field.Name].ToJson() + ")"); }
				}
				else if (current == null && (field.FieldType == typeof(string) || field.FieldType.IsArray))
					field.SetValue(value, field.FieldType == typeof(string) ? "" : Array.CreateInstance(field.FieldType.GetElementType(), new int[field.FieldType.GetArrayRank()]));
			}
			if (json != null && json.IsObject)
				foreach (string key in json.Keys)
				{
					if (type.GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) continue;
					PropertyInfo property = type.GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (property == null || !property.CanWrite)
						throw new InvalidDataException(type.Name + " has no field or property '" + key + "'");
					property.SetValue(value, Build(property.PropertyType, json[key], null), null);
				}
			return value;
		}

		static void FillGrid(Array grid, Type element, JsonData json, int[] index, int dimension)
		{
			for (int i = 0; i < grid.GetLength(dimension); i++)
			{
				index[dimension] = i;
				JsonData item = json != null && json.IsArray && i < json.Count ? json[i] : null;
				if (dimension + 1 < grid.Rank) FillGrid(grid, element, item, index, dimension + 1);
				else grid.SetValue(Build(element, item, grid.GetValue(index)), index);
			}
		}

		static object New(Type type)
		{
			if (type.IsValueType) return Activator.CreateInstance(type);
			ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return constructor != null ? constructor.Invoke(null) : FormatterServices.GetUninitializedObject(type);
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsNotSerialized && !field.IsInitOnly) yield return field;
		}

		static long Number(JsonData json)
		{
			if (json.IsInt) return (int)json;
			if (json.IsLong) return (long)json;
			if (json.IsDouble) return (long)(double)json;
			if (json.IsBoolean) return (bool)json ? 1 : 0;
			if (json.IsString) return long.Parse((string)json);
			throw new InvalidDataException("not a number: " + json.ToJson());
		}
	}
}
