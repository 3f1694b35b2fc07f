// Stand-in for the game's server: its Mobage pages (the paths CMobageMgr builds from the
// MobageConfig resource's URL): the sign-in token exchange (mobage_api.php), the player name and
// its word check (player_name.php) and the bank (mobage_purchase_sv.php). Each answers JSON with
// "error" ("0": done) and "statusCode". The token exchange trusts the verifier of the Mobage
// stand-in, which names the signed-in user. Billing answers unpaid (a purchase is never closed)
// unless a test's own call sets MobageBankDebit.Paid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LitJson;

namespace GameServer
{
	static class MobageRelay
	{
		static readonly object gate = new object();
		/// <summary>Temporary credentials handed out, the sessions they became, and who each session is.</summary>
		static readonly HashSet<string> temporary = new HashSet<string>();
		static readonly Dictionary<string, string> sessionUsers = new Dictionary<string, string>();
		/// <summary>Each Mobage user's player name.</summary>
		static readonly Dictionary<string, string> names = new Dictionary<string, string>();
		static readonly Random random = new Random();
		static int nextTransaction = 1;

		static string Token() { return random.Next(100000000, int.MaxValue).ToString("x"); }

		static string Json(int status, params object[] fields)
		{
			var data = new JsonData();
			data["error"] = status == 200 ? "0" : status.ToString();
			data["statusCode"] = status;
			for (int i = 0; i + 1 < fields.Length; i += 2)
			{
				object value = fields[i + 1];
				data[(string)fields[i]] = value is JsonData ? (JsonData)value : new JsonData(value);
			}
			return data.ToJson();
		}

		static int Command(NameValueCollection query, Dictionary<string, string> form)
		{
			string text = query["cmd"];
			if (text == null) form.TryGetValue("cmd", out text);
			int cmd;
			return int.TryParse(text, out cmd) ? cmd : -1;
		}

		/// <summary>The page's JSON, or null when the path is not a Mobage page.</summary>
		public static string Answer(string path, NameValueCollection query, Dictionary<string, string> form)
		{
			lock (gate)
			{
				switch (path)
				{
					case "/mobage_api.php": return Auth((DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID)Command(query, form), query);
					case "/player_name.php": return PlayerName((DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID)Command(query, form), query);
					case "/mobage_purchase_sv.php": return Bank((DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID)Command(query, form));
					default: return null;
				}
			}
		}

		static string SessionUser(string sid)
		{
			string user;
			return sid != null && sessionUsers.TryGetValue(sid, out user) ? user : null;
		}

		static string Auth(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID cmd, NameValueCollection query)
		{
			switch (cmd)
			{
				case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TEMP_CREDENTIAL:
				{
					string session = Token();
					string credential = Token() + ":" + session;
					temporary.Add(session);
					return Json(200, "oauth_token", credential);
				}
				case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.TOKEN_CREDENTIAL:
				{
					string session = query["mbga_sid"], verifier = query["verifier"] ?? string.Empty;
					const string prefix = "verifier-";
					if (session == null || !temporary.Remove(session) || !verifier.StartsWith(prefix)) return Json(401);
					string sid = Token();
					sessionUsers[sid] = verifier.Substring(prefix.Length);
					return Json(200, "mbgaSid", sid);
				}
				case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_MOBAGE_USER_ID:
				{
					string user = SessionUser(query["mbg_sid"]);
					return user == null ? Json(401) : Json(200, "mobage_user_id", user);
				}
				default:
					return Json(400);
			}
		}

		static string PlayerName(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID cmd, NameValueCollection query)
		{
			string user = SessionUser(query["mbg_sid"]);
			if (user == null) return Json(401);
			string name = query["name"] ?? string.Empty;
			switch (cmd)
			{
				// No word is listed as unfit: any name passes.
				case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.CHECK_NGWORD:
					return Json(200);
				case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.SET_PLAYER_NAME:
					if (name.Length == 0) return Json(400);
					names[user] = name;
					return Json(200);
				case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.GET_PLAYER_NAME:
				{
					var entries = new JsonData();
					entries.SetJsonType(JsonType.Array);
					string saved;
					if (names.TryGetValue(user, out saved))
					{
						var entry = new JsonData();
						entry["data"] = saved;
						entries.Add(entry);
					}
					return Json(200, "entries", entries);
				}
				default:
					return Json(400);
			}
		}

		static string Bank(DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID cmd)
		{
			switch (cmd)
			{
				case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.BANK_GET_ITEMS:
				{
					var items = new JsonData();
					items.SetJsonType(JsonType.Array);
					return Json(200, "items", items);
				}
				case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.BANK_CREATE_TRANSACTION:
					return Json(200, "transaction_id", "tr" + nextTransaction++);
				case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.BANK_CLOSE_TRANSACTION:
				case DefsFixEnum.E_FIX_DEFS_MOBAGE_CMD_ID.BANK_FORCE_PURCHASE:
					// 402: the user did not pay.
					return MobageBankDebit.Paid ? Json(200) : Json(402);
				default:
					return Json(400);
			}
		}
	}
}
