/*
 * Static helpers that read typed values from, write values into and format non-generic
 * dictionaries and lists, such as parsed JSON or HTTP headers. Every static method accepts a null
 * container and then returns a default (empty string, null or false) or does nothing. The read
 * methods also fall back to the caller's default when the key is absent, and the numeric readers
 * log the exception and fall back when conversion throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Ixdalor.UnitySDK.Sample
{
	public class DicUtil
	{
		public DicUtil()
		{
		}
		
		public static string ToString(IDictionary dic)
		{
			if (dic == null)
			{
				return string.Empty;
			}
			
			StringBuilder strBuilder = new StringBuilder();
			// Enumerating a non-generic IDictionary yields DictionaryEntry items, which is why the
			// cast below holds. Each pair becomes one line, e.g. {a:1,b:2} gives "a=1\nb=2\n" in
			// the dictionary's enumeration order.
			foreach (var temp in dic)
			{
				string strName = temp.ToString();
				string strValue = string.Empty;
					
				DictionaryEntry objValue = (DictionaryEntry)temp;
				strName = objValue.Key.ToString();
				strValue = objValue.Value.ToString();
				
				
				strBuilder.Append(string.Format("{0}={1}\n", strName, strValue));
			}
			
			return strBuilder.ToString();
		}
		
		public static string ToString(IList list)
		{
			if (list == null)
			{
				return string.Empty;
			}
			
			StringBuilder strBuilder = new StringBuilder();
			// Items are joined by commas with no trailing comma, e.g. [1,2,3] gives "1,2,3", and
			// an empty list gives an empty string.
			for(int i = 0; i < list.Count; i++)
			{
				strBuilder.Append(list[i]);
				if(i+1 < list.Count)
				{
					strBuilder.Append(",");
				}
			}
			return strBuilder.ToString();
		}
		
		
		public static int GetInt(IDictionary dic, string name, int defaultVal = 0)
		{
			if (dic == null)
			{
				return defaultVal;
			}
			int val = defaultVal;
			if (dic.Contains(name))
			{
				try
				{
					// Convert.ToInt32 rounds floating values to the nearest integer, with ties
					// going to even, e.g. 2.5 gives 2 and 3.6 gives 4. A string such as "3.5"
					// throws FormatException, which is logged and leaves the default.
					val = Convert.ToInt32(dic[name]);
				}
				catch (Exception exp)
				{
					UnityEngine.Debug.LogError(exp);
				}
			}
			return val;
		}
		
		public static float GetFloat(IDictionary dic, string name, float defaultVal = 0.0f)
		{
			if (dic == null)
			{
				return defaultVal;
			}
			float val = defaultVal;
			if (dic.Contains(name))
			{
				try
				{
					// Parsing goes through the value's text, so both numbers and numeric strings
					// work. The current culture decides the decimal separator.
					val = float.Parse(dic[name].ToString());
				}
				catch (Exception exp)
				{
					UnityEngine.Debug.LogError(exp);
				}
			}
			return val;
		}
		
		
		
		public static string GetStr(IDictionary dic, string name, string defaultVal = "")
		{
			if (dic == null)
			{
				return defaultVal;
			}
			string val = defaultVal;
			if (dic.Contains(name))
			{
				val = dic[name].ToString();
			}
			return val;
		}
		
		public static void AddStr(IDictionary dic, string name, string value)
		{
			if (dic == null)
			{
				return;
			}
			// Removing first turns Add into an overwrite, since IDictionary.Add throws on an
			// existing key.
			if (dic.Contains(name))
			{
				dic.Remove(name);
			}
			dic.Add(name, value);
		}
		
		
		public static void AddInt(IDictionary dic, string name, int value)
		{
			if (dic == null)
			{
				return;
			}
			if (dic.Contains(name))
			{
				dic.Remove(name);
			}
			dic.Add(name, value);
		}
		
		public static IList GetList(IDictionary dic, string name)
		{
			if (dic == null)
			{
				return null;
			}
			IList list = null;
			if(dic.Contains(name))
			{
				// The as cast yields null when the value is not a list, so callers cannot tell a
				// missing key from a wrong type.
				list = dic[name] as IList;
			}
			return list;
		}
		
		public static IDictionary GetDic(IDictionary dic, string name)
		{
			if (dic == null)
			{
				return null;
			}
			IDictionary tempDic = null;
			if(dic.Contains(name))
			{
				tempDic = dic[name] as IDictionary;
			}
			return tempDic;
		}
		
		public static bool Has(IDictionary dic, string name)
		{
			if (dic == null)
			{
				return false;
			}
			return dic.Contains(name);
		}
		
		
		public static bool GetBool(IDictionary dic, string name, bool defaultVal = false)
		{
			if (dic == null)
			{
				return defaultVal;
			}
			object val = defaultVal;
			if (dic.Contains(name))
			{
				val = dic[name];
			}
			// A value counts as true when its text is "true" in any case, e.g. the bool true or
			// the string "TRUE". A number such as 1 gives false, and a missing key falls back to
			// the text of defaultVal.
			return val.ToString().ToLower() == ("true");
		}
		
	}
}
