// Stand-in for the JSON decoder that comes with the Noah SDK (NoahUnity): JSON text to Hashtable
// (objects), ArrayList (arrays), string, double, bool or null; null for text that is not JSON.
using System.Collections;
using LitJson;

namespace NoahUnity
{
	public static class NewJSON
	{
		public static object JsonDecode(string json)
		{
			if (string.IsNullOrEmpty(json)) return null;
			try
			{
				return Convert(JsonMapper.ToObject(json));
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Convert(JsonData data)
		{
			if (data == null) return null;
			if (data.IsObject)
			{
				var table = new Hashtable();
				foreach (string key in data.Keys) table[key] = Convert(data[key]);
				return table;
			}
			if (data.IsArray)
			{
				var list = new ArrayList();
				for (int i = 0; i < data.Count; i++) list.Add(Convert(data[i]));
				return list;
			}
			if (data.IsString) return (string)data;
			if (data.IsBoolean) return (bool)data;
			if (data.IsInt) return (double)(int)data;
			if (data.IsLong) return (double)(long)data;
			if (data.IsDouble) return (double)data;
			return null;
		}
	}
}
