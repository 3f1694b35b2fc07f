// Stand-in for the JSON helper that comes with the Mobage SDK's samples (Json): JSON text to
// Dictionary<string, object> (objects), List<object> (arrays), string, long (whole numbers),
// double, bool or null, and back; null for text that is not JSON. Parsing and writing are
// LitJson's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LitJson;

public static class Json
{
	public static object Deserialize(string json)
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
			var table = new Dictionary<string, object>();
			foreach (string key in data.Keys) table[key] = Convert(data[key]);
			return table;
		}
		if (data.IsArray)
		{
			var list = new List<object>();
			for (int i = 0; i < data.Count; i++) list.Add(Convert(data[i]));
			return list;
		}
		if (data.IsString) return (string)data;
		if (data.IsInt) return (long)(int)data;
		if (data.IsLong) return (long)data;
		if (data.IsDouble) return (double)data;
		if (data.IsBoolean) return (bool)data;
		return null;
	}

	public static string Serialize(object obj)
	{
		var text = new StringWriter(CultureInfo.InvariantCulture);
		Write(new JsonWriter(text), obj);
		return text.ToString();
	}

	static void Write(JsonWriter writer, object value)
	{
		if (value == null) writer.Write((string)null);
		else if (value is string || value is char) writer.Write(value.ToString());
		else if (value is bool) writer.Write((bool)value);
		else if (value is IDictionary)
		{
			writer.WriteObjectStart();
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				writer.WritePropertyName(entry.Key.ToString());
				Write(writer, entry.Value);
			}
			writer.WriteObjectEnd();
		}
		else if (value is IEnumerable)
		{
			writer.WriteArrayStart();
			foreach (object item in (IEnumerable)value) Write(writer, item);
			writer.WriteArrayEnd();
		}
		else if (value is float || value is double || value is decimal) writer.Write(System.Convert.ToDouble(value));
		else if (value is IConvertible) writer.Write(System.Convert.ToInt64(value));
		else writer.Write(value.ToString());
	}
}
