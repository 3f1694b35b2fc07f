/*
 * Thin wrappers over Json that turn objects into JSON text and JSON text into a string-keyed
 * dictionary.
 */
using System;


namespace Ixdalor.UnitySDK.Sample
{
	public class JSONUtil
	{
		public JSONUtil()
		{
		}
		
		
		public static string Serialize(object obj)
		{
			return Json.Serialize(obj);
		}
		
		public static string SerializeDebug(object obj)
		{
			string jStr = Json.Serialize(obj);
			return jStr.Replace(",",",\n");
		}
		
		public static System.Collections.Generic.Dictionary<string,object> Deserialize(string jsonStr)
		{
			// Gives null when the top-level value is not an object, e.g. a JSON array.
			return Json.Deserialize(jsonStr) as System.Collections.Generic.Dictionary<string,object>;
		}
		
	}
}
