// Stand-in for the Unity engine (UnityEngine.dll): the bridge to the device's Java plug-ins and
// the social platform namespace. The device is not rebuilt: a Java object records the calls made
// on it (AndroidJavaObject.Calls) and answers with defaults.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>Every call made on any Java object: "class.method(args)".</summary>
		public static readonly List<string> Calls = new List<string>();
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Record("<init>", args); }
		void Record(string method, object[] args) { Calls.Add(className + "." + method + "(" + string.Join(", ", args ?? new object[0]) + ")"); }
		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return default(T); }
		public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>The social platform API's namespace: no platform is signed in on this device.</summary>
	public interface ISocialPlatform { }
}
