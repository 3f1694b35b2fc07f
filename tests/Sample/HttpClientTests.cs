using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Ixdalor.UnitySDK.Sample;
using UnityEngine;
using Xunit;

// Job 3: the sample's HttpClient (the SDK samples' server flow) against a local HTTP server: a GET
// and a POST report status and content to OnSuccess, the cookie the previous response set goes
// back with the next request, a server's error status comes to OnError, and a URL nothing answers
// ends in OnError with NETWORK_CONNECT_ERROR.
public class HttpClientTests
{
	/// <summary>A local server for the test: answers each request with its status and text, sets a
	/// cookie on the first, and keeps what it was sent (method, path, Cookie header, body).</summary>
	sealed class LocalServer
	{
		readonly HttpListener listener = new HttpListener();
		public readonly string Url;
		public readonly List<string> Received = new List<string>();
		public int Status = 200;

		public LocalServer()
		{
			Url = "http://127.0.0.1:" + FreePort() + "/";
			listener.Prefixes.Add(Url);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			try
			{
				while (listener.IsListening)
				{
					HttpListenerContext context = listener.GetContext();
					string body = new StreamReader(context.Request.InputStream).ReadToEnd();
					lock (Received) Received.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " cookie=" + context.Request.Headers["Cookie"] + " body=" + body);
					if (Received.Count == 1) context.Response.AddHeader("Set-Cookie", "sid=abc123");
					context.Response.StatusCode = Status;
					byte[] text = Encoding.UTF8.GetBytes("answer " + Received.Count);
					context.Response.OutputStream.Write(text, 0, text.Length);
					context.Response.Close();
				}
			}
			catch (HttpListenerException) { }
			catch (System.ObjectDisposedException) { }
		}

		public void Stop() { listener.Close(); }
	}

	static int FreePort()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>Runs one request through a new client; "success|error status content".</summary>
	static string Request(string url, IDictionary<string, string> form = null)
	{
		string result = null;
		HttpClient client = HttpClient.Create();
		client.OnSuccess += (status, content) => result = "success " + status + " " + content;
		client.OnError += (status, content) => result = "error " + status + " " + content;
		if (form == null) client.Get(url);
		else client.Post(url, form);
		for (int i = 0; i < 10 && result == null; i++) Player.Host.Frames(1);
		return result;
	}

	[Fact]
	public void GetAndPostReportTheAnswerAndSendBackTheCookieAndAnUnreachableUrlIsAConnectError() { Isolated.Run(GetPostCookieBody); }

	static void GetPostCookieBody()
	{
		Engine.Reset();
		var server = new LocalServer();
		try
		{
			Assert.Equal("success 200 answer 1", Request(server.Url + "first"));
			Assert.Equal("success 200 answer 2", Request(server.Url + "second", new Dictionary<string, string> { { "item", "item_1" } }));
			Assert.Equal("GET /first cookie= body=", server.Received[0]);
			Assert.Equal("POST /second cookie=sid=abc123 body=item=item_1", server.Received[1]);
			// A value is URL-encoded once, by the form: the server reads "a b" back, not "a+b".
			Request(server.Url + "third", new Dictionary<string, string> { { "name", "a b" } });
			Assert.Equal("POST /third cookie=sid=abc123 body=name=a+b", server.Received[2]);
		}
		finally { server.Stop(); }
		Assert.StartsWith("error " + HttpError.NETWORK_CONNECT_ERROR + " ", Request("http://127.0.0.1:" + FreePort() + "/"));
	}

	[Fact]
	public void AServersErrorStatusComesToOnErrorWithThatStatus() { Isolated.Run(ErrorStatusBody); }

	static void ErrorStatusBody()
	{
		Engine.Reset();
		var server = new LocalServer { Status = 500 };
		try { Assert.StartsWith("error 500 ", Request(server.Url + "broken")); }
		finally { server.Stop(); }
	}
}
