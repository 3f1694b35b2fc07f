// Stand-in for the game's server (there is no server here): HTTP on 127.0.0.1 at the port of the
// URL in the NetConfig resource (001_AB/Resources/Net/External/NetConfig.txt), started by the
// Player. It answers
//   POST /api/<E_PROTO>   the game's protocol (WebProtocol): the request's JSONPack in, the
//                         protocol's S_RECV_<E_PROTO>_DATA reply out (see Handles below);
//   GET  /ab/<path>       the asset bundles (master data...): AssetBundles.Serve(path), part data;
//   the Mobage relay pages (MobageRelay.cs) and the via-MyGC page (ViaMyGC.cs).
// Its players live in Users (Store.cs), saved in the server's folder. Several Players (each its own
// data folder) share one server folder: the first to start listens and answers them all; a Player
// that finds the port taken leaves its game to that server.
//
// Adding the handler of a protocol (every part, for its own protocols): in a file of your own,
// stubs/GameServer/<Part>Handlers.cs, write in any class a static method marked with the protocol:
//
//     [Handles(E_PROTO.LOTTERY)]
//     static void Lottery(S_SEND_LOTTERY_DATA request, S_RECV_LOTTERY_DATA reply, Session session)
//
// The first parameter is the request read from the client's JSON (JSONPack where the client sends
// a plain one), the second the reply to fill (its arrays already empty, not null), the third the
// request's Session: its User (null when the login id is unknown: `if (session.Refused(reply))
// return;` answers INVALID_USER), Users, Now. The envelope
// (PROTO_RESULT 0, versions, server time, LP...) is filled before the handler runs; set
// reply.PROTO_RESULT to refuse. The player's LP first comes back with the time passed since its
// last recovery (Master.RecoverLP), and the reply carries the LP and that time. A protocol without
// a handler gets that default reply. The server finds the methods itself: nothing else to
// register; a method marked twice handles both protocols. A protocol may have several handlers (each
// part fills its own fields of a reply, e.g. of SYNC_PLAYER): part net's (NetHandlers.cs, the
// player's base record) run first, the others in the order of their classes' and methods' names;
// they share the request type and reply type. Parts keep their own
// player fields in a partial of User (Store.cs). Handlers run one at a time on the server's
// thread; Server.Received lists what the server was sent (for tests).
//
// Settings for playing the client's rules in the Player (environment, read at the start):
// GAMESERVER_APP_VERSION=1.491 (the app version the server expects), GAMESERVER_MAINTENANCE=1,
// GAMESERVER_OFF=1 (nothing listens: every exchange fails).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
	/// <summary>Marks a static method as the handler of a protocol (see the top of Server.cs).</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class HandlesAttribute : Attribute
	{
		public readonly E_PROTO Proto;
		public HandlesAttribute(E_PROTO proto) { Proto = proto; }
	}

	/// <summary>What a handler gets besides the request and the reply.</summary>
	public sealed class Session
	{
		public readonly Users Users;
		/// <summary>The player the request's login id (PROTO_LLID) names; null when unknown.</summary>
		public readonly User User;
		public readonly DateTime Now;

		internal Session(Users users, User user, DateTime now)
		{
			Users = users;
			User = user;
			Now = now;
		}

		/// <summary>Refuses a request whose login id names no player (INVALID_USER): true then.</summary>
		public bool Refused(JSONPack reply)
		{
			if (User != null) return false;
			reply.PROTO_RESULT = (int)E_PROTO_RESULT.INVALID_USER;
			return true;
		}

		/// <summary>The server's time text (as the client reads it: yyyy-MM-dd HH:mm:ss).</summary>
		public static string Time(DateTime time) { return time.ToString("yyyy-MM-dd HH:mm:ss"); }
	}

	/// <summary>One request the server was sent.</summary>
	public sealed class Received
	{
		public readonly string Path;
		public readonly string Body;
		/// <summary>The protocol request as read (null for other pages).</summary>
		public readonly JSONPack Request;

		internal Received(string path, string body, JSONPack request)
		{
			Path = path;
			Body = body;
			Request = request;
		}
	}

	public static class Server
	{
		/// <summary>The app version the server expects (the client checks 1.490).</summary>
		public static int AppMajorVersion = 1;
		public static int AppMinorVersion = 490;
		/// <summary>Maintenance: every reply says so.</summary>
		public static bool Maintenance;

		static HttpListener listener;
		static Thread thread;
		static readonly List<Received> received = new List<Received>();
		static readonly Random random = new Random();
		static Dictionary<E_PROTO, List<MethodInfo>> handlers;

		public static int Port { get; private set; }
		public static bool Running { get { return listener != null && listener.IsListening; } }

		/// <summary>What the server was sent, oldest first.</summary>
		public static List<Received> Received
		{
			get { lock (received) return received.ToList(); }
		}

		/// <summary>The protocol requests of one kind the server was sent, oldest first.</summary>
		public static List<JSONPack> Requests(E_PROTO proto)
		{
			return Received.Where(r => r.Path == "/api/" + proto).Select(r => r.Request).ToList();
		}

		/// <summary>Starts listening at the port of NetConfig's URL (once; later calls do nothing).</summary>
		public static void Start()
		{
			if (listener != null) return;
			string version = Environment.GetEnvironmentVariable("GAMESERVER_APP_VERSION");
			if (version != null && version.Contains("."))
			{
				AppMajorVersion = int.Parse(version.Split('.')[0]);
				AppMinorVersion = int.Parse(version.Split('.')[1]);
			}
			if (Environment.GetEnvironmentVariable("GAMESERVER_MAINTENANCE") == "1") Maintenance = true;
			if (Environment.GetEnvironmentVariable("GAMESERVER_OFF") == "1") return;
			var config = UnityEngine.Resources.Load("Net/External/NetConfig") as UnityEngine.TextAsset;
			string url = config == null ? null : config.text.Split('\n').Select(l => l.Trim())
				.Where(l => l.StartsWith("URL=")).Select(l => l.Substring(4)).FirstOrDefault();
			if (url == null)
			{
				Console.WriteLine("[GameServer] no URL in Net/External/NetConfig");
				return;
			}
			Port = new Uri(url).Port;
			handlers = FindHandlers();
			// The device's part is this Player's, whichever Player's server answers.
			UnityEngine.Engine.BeforeFrame -= ViaMyGC.Device;
			UnityEngine.Engine.BeforeFrame += ViaMyGC.Device;
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			try
			{
				listener.Start();
			}
			catch (Exception e) when (e is HttpListenerException || e is System.Net.Sockets.SocketException)
			{
				// Another Player's server (it saves the one record) answers this Player's game too.
				Console.WriteLine("[GameServer] cannot listen at 127.0.0.1:" + Port + ": " + e.Message + " (the game talks to the server there)");
				listener = null;
				return;
			}
			thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
			thread.Start();
			Console.WriteLine("[GameServer] listening at http://127.0.0.1:" + Port + "/");
		}

		public static void Stop()
		{
			if (listener == null) return;
			HttpListener stopping = listener;
			listener = null;
			UnityEngine.Engine.BeforeFrame -= ViaMyGC.Device;
			stopping.Close();
		}

		static Dictionary<E_PROTO, List<MethodInfo>> FindHandlers()
		{
			var found = new Dictionary<E_PROTO, List<MethodInfo>>();
			foreach (Type type in typeof(Server).Assembly.GetTypes().OrderBy(t => t == typeof(NetHandlers) ? 0 : 1).ThenBy(t => t.FullName, StringComparer.Ordinal))
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(m => m.Name, StringComparer.Ordinal))
					foreach (HandlesAttribute mark in method.GetCustomAttributes(typeof(HandlesAttribute), false))
					{
						List<MethodInfo> list;
						if (!found.TryGetValue(mark.Proto, out list)) found[mark.Proto] = list = new List<MethodInfo>();
						list.Add(method);
					}
			return found;
		}

		static void Serve()
		{
			HttpListener current = listener;
			while (current != null && current.IsListening)
			{
				HttpListenerContext context;
				try { context = current.GetContext(); }
				catch (HttpListenerException) { break; }
				catch (ObjectDisposedException) { break; }
				catch (InvalidOperationException) { break; }
				try
				{
					Answer(context);
				}
				catch (Exception e)
				{
					Console.WriteLine("[GameServer] " + context.Request.Url.AbsolutePath + ": " + e);
					Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
				}
			}
		}

		static void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string body;
			using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();

			if (path.StartsWith("/ab/"))
			{
				Record(path, body, null);
				byte[] bundle = AssetBundles.Serve(path.Substring(4));
				if (bundle == null) Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("no bundle " + path));
				else Reply(context, 200, "application/octet-stream", bundle);
				return;
			}
			if (path.StartsWith("/api/"))
			{
				E_PROTO proto;
				string name = path.Substring(5);
				if (!Enum.TryParse(name, out proto) || !Enum.IsDefined(typeof(E_PROTO), proto) || proto.ToString() != name)
				{
					Record(path, body, null);
					Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("no protocol " + name));
					return;
				}
				Reply(context, 200, "application/json", Encoding.UTF8.GetBytes(Protocol(proto, path, body)));
				return;
			}
			Record(path, body, null);
			string page = MobageRelay.Answer(path, context.Request.QueryString, Form(body)) ?? ViaMyGC.Answer(path, context);
			if (page == null) Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("no page " + path));
			else if (page.Length > 0) Reply(context, 200, "application/json", Encoding.UTF8.GetBytes(page));
		}

		/// <summary>A protocol exchange: the reply's JSON.</summary>
		static string Protocol(E_PROTO proto, string path, string body)
		{
			List<MethodInfo> protoHandlers;
			handlers.TryGetValue(proto, out protoHandlers);
			MethodInfo first = protoHandlers == null ? null : protoHandlers[0];
			Type requestType = first != null ? first.GetParameters()[0].ParameterType : typeof(JSONPack);
			Type replyType = first != null ? first.GetParameters()[1].ParameterType
				: typeof(JSONPack).Assembly.GetType("S_RECV_" + proto + "_DATA") ?? typeof(JSONPack);

			var request = (JSONPack)JsonMapper.ToObject(body, requestType);
			Record(path, body, request);

			Users users = Users.Open();
			User user = users.Find(request.PROTO_LLID);
			var session = new Session(users, user, DateTime.Now);
			var reply = (JSONPack)Activator.CreateInstance(replyType);
			Blank(reply);
			// LP that came back with the time passed counts before the handlers spend any.
			if (user != null) Master.RecoverLP(user, session.Now);
			Envelope(reply, session, request);
			if (protoHandlers != null)
				foreach (MethodInfo handler in protoHandlers) handler.Invoke(null, new object[] { request, reply, session });
			User player = users.Find(reply.PROTO_LLID);
			if (player != null)
			{
				reply.PROTO_SUB_RECOVER_TIME = Master.RecoverLP(player, session.Now);
				reply.PROTO_LP = player.LP;
				// The client takes the ends of the effects bought in the stores from every reply.
				reply.PROTO_EXP_BOOST_TIME = player.ExpBoostEnd;
				reply.PROTO_LP_SAVING_TIME = player.LPSavingEnd;
				reply.PROTO_ITEM_QUALITY_BOOST_TIME = player.QualityBoostEnd;
			}
			if (protoHandlers != null || player != null) users.Save();
			return JsonMapper.ToJson(reply);
		}

		/// <summary>Empty arrays and texts where the reply's fields are null (the client reads them
		/// as lists).</summary>
		static void Blank(object reply)
		{
			foreach (FieldInfo field in reply.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.GetValue(reply) != null) continue;
				if (field.FieldType.IsArray) field.SetValue(reply, Array.CreateInstance(field.FieldType.GetElementType(), 0));
				else if (field.FieldType == typeof(string)) field.SetValue(reply, string.Empty);
			}
		}

		static void Envelope(JSONPack reply, Session session, JSONPack request)
		{
			reply.PROTO_LLID = session.User != null ? session.User.LLID : request.PROTO_LLID;
			reply.PROTO_SRAND = random.Next(1, int.MaxValue);
			reply.PROTO_PRESENT = session.User != null ? session.User.Presents.Count : 0;
			reply.PROTO_LP = session.User != null ? session.User.LP : 0;
			reply.PROTO_APP_MAJOR_VER = AppMajorVersion;
			reply.PROTO_APP_MINOR_VER = AppMinorVersion;
			reply.PROTO_AB_PREFAB_VER = AssetBundles.DataVersion;
			reply.PROTO_SERVER_TIME = Session.Time(session.Now);
			reply.PROTO_MAINTENANCE = Maintenance ? 1 : 0;
			reply.PROTO_RESULT = (int)E_PROTO_RESULT.SUCCESS;
		}

		static Dictionary<string, string> Form(string body)
		{
			var form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0) form[Uri.UnescapeDataString(pair.Substring(0, eq).Replace('+', ' '))] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
			}
			return form;
		}

		static void Record(string path, string body, JSONPack request)
		{
			lock (received) received.Add(new Received(path, body, request));
		}

		internal static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.OutputStream.Close();
		}
	}
}
