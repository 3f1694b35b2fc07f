// Stand-in for the via-MyGC round trip of a first start: the title opens the VIAMYGC page of the
// NetConfig resource in the device's browser; the page sends the browser back into the app with
// the referral it found ("app://viamygc?VIAMYGC=<referral>"), and the app's URL-scheme receiver
// (native code) keeps it in PlayerPrefs "VIAMYGC". Here the page is this server's /viamygc, which
// finds no referral (the app came from the store), and the device's part is done before each
// frame for the pages the game opened (Application.OpenURL).
using System;
using System.Net;
using UnityEngine;

namespace GameServer
{
	static class ViaMyGC
	{
		const string Page = "/viamygc";
		static int opened;

		/// <summary>The page: a redirect into the app with the referral (none).</summary>
		public static string Answer(string path, HttpListenerContext context)
		{
			if (path != Page) return null;
			context.Response.StatusCode = 302;
			context.Response.RedirectLocation = "app://viamygc?VIAMYGC=";
			context.Response.ContentLength64 = 0;
			context.Response.OutputStream.Close();
			return string.Empty;
		}

		/// <summary>The device: a page of this server the game opened is visited, and where it sends
		/// the browser back into the app, the referral is kept.</summary>
		internal static void Device()
		{
			while (opened < Application.OpenedURLs.Count)
			{
				string url = Application.OpenedURLs[opened++];
				if (!url.StartsWith("http://127.0.0.1:" + Server.Port + Page)) continue;
				var request = (HttpWebRequest)WebRequest.Create(url);
				request.AllowAutoRedirect = false;
				string location;
				try
				{
					using (var response = (HttpWebResponse)request.GetResponse()) location = response.Headers["Location"];
				}
				catch (WebException)
				{
					continue;
				}
				const string key = "VIAMYGC=";
				int at = location == null ? -1 : location.IndexOf(key, StringComparison.Ordinal);
				if (location == null || !location.StartsWith("app://") || at < 0) continue;
				PlayerPrefs.SetString("VIAMYGC", Uri.UnescapeDataString(location.Substring(at + key.Length)));
				PlayerPrefs.Save();
			}
		}
	}
}
