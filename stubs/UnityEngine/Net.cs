// Stand-in for the Unity engine (UnityEngine.dll): WWW and WWWForm over real HTTP (System.Net),
// asynchronous operations, yield instructions, Caching and AssetBundle. A WWW started in one
// frame is done by the next (the frame waits for it). An asset bundle here is the stand-in's own
// container (see AssetBundle.Build): named TextAssets, ScriptableObjects (their serialized
// fields) and prefabs (placeholders).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		/// <summary>
		/// Unlike Unity, which reports fractional progress while loading, this stub's progress only
		/// jumps from 0 to 1.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
		internal void Complete() { isDone = true; }
	}

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		/// <summary>
		/// Unlike Unity, which sends binary data as a multipart/form-data part with its file name
		/// and MIME type, this stub adds the bytes as a Base64 text field to the URL-encoded body
		/// and ignores fileName and mimeType.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			AddField(fieldName, Convert.ToBase64String(contents));
		}
		/// <summary>application/x-www-form-urlencoded body.</summary>
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); }
		}
		public Hashtable headers { get { return new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}

	public sealed class WWW : IDisposable
	{
		static readonly List<WWW> inFlight = new List<WWW>();
		/// <summary>How long a frame waits for a request before it counts as still running.</summary>
		public static int SettleTimeoutMilliseconds = 30000;
		readonly Task task;
		byte[] body;
		string failure;
		Dictionary<string, string> headersIn = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, (Dictionary<string, string>)null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }
		public WWW(string url, byte[] postData, Hashtable headers)
			: this(url, postData, headers == null ? null : headers.Keys.Cast<object>().ToDictionary(k => k.ToString(), k => Convert.ToString(headers[k]))) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			task = Task.Run(() => Fetch(url, postData, headers));
			lock (inFlight) inFlight.Add(this);
		}

		void Fetch(string address, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (address.StartsWith("file://"))
				{
					body = File.ReadAllBytes(new Uri(address).LocalPath);
					return;
				}
				var request = (HttpWebRequest)WebRequest.Create(address);
				request.Method = postData == null ? "GET" : "POST";
				request.Timeout = SettleTimeoutMilliseconds;
				if (headers != null)
					foreach (var h in headers)
					{
						if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) request.ContentType = h.Value;
						else if (string.Equals(h.Key, "User-Agent", StringComparison.OrdinalIgnoreCase)) request.UserAgent = h.Value;
						else request.Headers[h.Key] = h.Value;
					}
				if (postData != null)
				{
					if (request.ContentType == null) request.ContentType = "application/x-www-form-urlencoded";
					request.ContentLength = postData.Length;
					using (Stream s = request.GetRequestStream()) s.Write(postData, 0, postData.Length);
				}
				HttpWebResponse response;
				try { response = (HttpWebResponse)request.GetResponse(); }
				catch (WebException e) when (e.Response is HttpWebResponse r)
				{
					response = r;
					failure = (int)r.StatusCode + " " + r.StatusDescription;
				}
				using (response)
				{
					var h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (string key in response.Headers.AllKeys) h[key.ToUpperInvariant()] = response.Headers[key];
					h["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.StatusDescription;
					headersIn = h;
					using (var ms = new MemoryStream())
					{
						response.GetResponseStream().CopyTo(ms);
						body = ms.ToArray();
					}
				}
			}
			catch (Exception e)
			{
				failure = e is WebException we ? we.Message : e.GetType().Name + ": " + e.Message;
			}
		}

		/// <summary>The frame waits for the requests started before it (the engine calls this).</summary>
		internal static void SettlePending()
		{
			WWW[] pending;
			lock (inFlight) { pending = inFlight.ToArray(); inFlight.Clear(); }
			foreach (WWW w in pending)
				if (!w.task.Wait(SettleTimeoutMilliseconds)) lock (inFlight) inFlight.Add(w);
		}

		/// <summary>
		/// Unlike Unity, which keeps downloaded bundles in a disk cache keyed by version (and
		/// checks the CRC), this stub ignores version and crc and downloads every time.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

		public string url { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone && failure == null ? body ?? new byte[0] : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public Dictionary<string, string> responseHeaders { get { return isDone ? headersIn : new Dictionary<string, string>(); } }
		public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
		public AssetBundle assetBundle { get { return AssetBundle.Read(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		/// <summary>
		/// Unlike Unity, which decodes the downloaded audio, this stub returns an empty AudioClip
		/// whatever the bytes are.
		/// </summary>
		public AudioClip audioClip { get { return new AudioClip(); } }
		public AudioClip GetAudioClip(bool threeD, bool stream = false, AudioType type = AudioType.UNKNOWN) { return new AudioClip(); }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		/// <summary>
		/// Unlike Unity, where Dispose stops the request and frees it, this stub's Dispose does
		/// nothing.
		/// </summary>
		public void Dispose() { }

		const string Unreserved = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-_.";
		/// <summary>URL-encodes UTF-8 text: unreserved characters stay, spaces become '+'.</summary>
		public static string EscapeURL(string s)
		{
			if (s == null) return null;
			var sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				if (Unreserved.IndexOf((char)b) >= 0) sb.Append((char)b);
				else if (b == (byte)' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}
		public static string UnEscapeURL(string s)
		{
			if (s == null) return null;
			var bytes = new List<byte>();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '+') bytes.Add((byte)' ');
				else if (s[i] == '%' && i + 2 < s.Length) { bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16)); i += 2; }
				else bytes.AddRange(Encoding.UTF8.GetBytes(s[i].ToString()));
			}
			return Encoding.UTF8.GetString(bytes.ToArray());
		}
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static bool enabled { get; set; } = true;
		public static long maximumAvailableDiskSpace { get; set; } = 4L << 30;
		public static bool CleanCache() { return true; }
		/// <summary>
		/// Unlike Unity, this stub keeps no cache, so it never reports a version as cached, and
		/// CleanCache removes nothing.
		/// </summary>
		public static bool IsVersionCached(string url, int version) { return false; }
	}

	public sealed class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}
	public sealed class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	/// <summary>The stand-in's asset bundle: a list of named assets, the first being mainAsset.</summary>
	public sealed partial class AssetBundle : Object
	{
		const string Magic = "UnityStandInBundle1";
		readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		public Object mainAsset { get { return assets.Count == 0 ? null : assets[0].Value; } }
		public bool Contains(string name) { return assets.Any(a => a.Key == name); }
		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type) { return assets.Where(a => a.Key == name && type.IsInstanceOfType(a.Value)).Select(a => a.Value).FirstOrDefault(); }
		public T Load<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
		public Object LoadAsset(string name, Type type) { return Load(name, type); }
		/// <summary>
		/// Unlike Unity, whose request finishes in a later frame, this stub loads the asset and
		/// completes the request before returning it.
		/// </summary>
		public AssetBundleRequest LoadAsync(string name, Type type)
		{
			var request = new AssetBundleRequest { asset = Load(name, type) };
			request.Complete();
			return request;
		}
		public Object[] LoadAll() { return assets.Select(a => a.Value).ToArray(); }
		public Object[] LoadAll(Type type) { return assets.Select(a => a.Value).Where(type.IsInstanceOfType).ToArray(); }
		/// <summary>
		/// Unlike Unity, which frees the bundle (and, when asked, its loaded objects), this stub's
		/// Unload does nothing.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }

		/// <summary>
		/// This stub only reads its own container format, written by Build, not Unity's bundle
		/// files, and it completes the request at once instead of in a later frame.
		/// </summary>
		public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
		{
			var request = new AssetBundleCreateRequest { assetBundle = Read(binary) };
			request.Complete();
			return request;
		}
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return Read(binary); }
		public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? Read(File.ReadAllBytes(path)) : null; }

		/// <summary>Writes a bundle of the given assets (TextAsset, ScriptableObject, GameObject).</summary>
		public static byte[] Build(params KeyValuePair<string, Object>[] content)
		{
			using (var ms = new MemoryStream())
			using (var w = new BinaryWriter(ms, Encoding.UTF8))
			{
				w.Write(Magic);
				w.Write(content.Length);
				foreach (var entry in content)
				{
					w.Write(entry.Key);
					Object asset = entry.Value;
					if (asset is TextAsset text) { w.Write("TextAsset"); w.Write(text.bytes.Length); w.Write(text.bytes); }
					else if (asset is ScriptableObject so) { w.Write(so.GetType().FullName); foreach (FieldInfo f in Serialized.Fields(so.GetType())) ObjectData.Write(w, f.GetValue(so), f.FieldType); }
					else { w.Write("GameObject"); }
				}
				w.Flush();
				return ms.ToArray();
			}
		}

		internal static AssetBundle Read(byte[] binary)
		{
			if (binary == null || binary.Length == 0) return null;
			try
			{
				using (var r = new BinaryReader(new MemoryStream(binary), Encoding.UTF8))
				{
					if (r.ReadString() != Magic) return null;
					var bundle = new AssetBundle();
					int count = r.ReadInt32();
					for (int i = 0; i < count; i++)
					{
						string name = r.ReadString(), kind = r.ReadString();
						Object asset;
						if (kind == "TextAsset") asset = new TextAsset(r.ReadBytes(r.ReadInt32()));
						else if (kind == "GameObject") asset = Resources.CreatePrefab(name);
						else
						{
							Type type = Engine.FindType(kind);
							var so = (ScriptableObject)Activator.CreateInstance(type, true);
							foreach (FieldInfo f in Serialized.Fields(type)) f.SetValue(so, ObjectData.Read(r, null, f.FieldType));
							asset = so;
						}
						asset.name = name;
						bundle.assets.Add(new KeyValuePair<string, Object>(name, asset));
					}
					return bundle;
				}
			}
			catch (EndOfStreamException) { return null; }
			catch (IOException) { return null; }
		}
	}

	/// <summary>Writes and reads an object's serialized fields (the bundle's ScriptableObjects).</summary>
	internal static class ObjectData
	{
		public static void Write(BinaryWriter w, object value, Type type)
		{
			if (type == typeof(string)) { w.Write(value != null); if (value != null) w.Write((string)value); return; }
			if (type.IsEnum) { w.Write(Convert.ToInt64(value)); return; }
			if (type.IsPrimitive)
			{
				switch (Type.GetTypeCode(type))
				{
					case TypeCode.Boolean: w.Write((bool)value); return;
					case TypeCode.Single: w.Write((float)value); return;
					case TypeCode.Double: w.Write((double)value); return;
					case TypeCode.Char: w.Write((char)value); return;
					default: w.Write(Convert.ToInt64(value)); return;
				}
			}
			if (typeof(Object).IsAssignableFrom(type)) { w.Write(value is Object o && o ? o.name : ""); return; }
			if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				var list = value as IList;
				w.Write(list == null ? 0 : list.Count);
				if (list != null) foreach (object item in list) Write(w, item, element);
				return;
			}
			w.Write(value != null);
			if (value == null) return;
			foreach (FieldInfo f in Serialized.Fields(type)) Write(w, f.GetValue(value), f.FieldType);
		}

		public static object Read(BinaryReader r, object into, Type type)
		{
			if (type == typeof(string)) return r.ReadBoolean() ? r.ReadString() : null;
			if (type.IsEnum) return Enum.ToObject(type, r.ReadInt64());
			if (type.IsPrimitive)
			{
				switch (Type.GetTypeCode(type))
				{
					case TypeCode.Boolean: return r.ReadBoolean();
					case TypeCode.Single: return r.ReadSingle();
					case TypeCode.Double: return r.ReadDouble();
					case TypeCode.Char: return r.ReadChar();
					default: return Convert.ChangeType(r.ReadInt64(), type);
				}
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				string name = r.ReadString();
				if (name.Length == 0 || type.IsAbstract) return null;
				if (typeof(GameObject) == type) return Resources.CreatePrefab(name);
				if (typeof(Component).IsAssignableFrom(type)) return Resources.CreatePrefab(name).GetComponent(type);
				var blank = (Object)Activator.CreateInstance(type, true);
				blank.name = name;
				return blank;
			}
			if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				int count = r.ReadInt32();
				IList list = type.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < count; i++)
				{
					object item = Read(r, null, element);
					if (type.IsArray) list[i] = item; else list.Add(item);
				}
				return list;
			}
			if (!r.ReadBoolean()) return null;
			object target = into ?? Activator.CreateInstance(type, true);
			foreach (FieldInfo f in Serialized.Fields(type)) f.SetValue(target, Read(r, null, f.FieldType));
			return target;
		}
	}
}
