/*
 * Sends one GET or POST request per component through Unity's WWW, waits for it in a coroutine,
 * and reports the outcome through OnSuccess or OnError. Create builds the component on a new
 * GameObject. Get or Post then builds the request, adds the stored cookie and starts the
 * coroutine. When the response arrives, the coroutine derives a status code and raises one event.
 * It then stores any Set-Cookie value in a static property shared by all instances, disposes the
 * request and destroys the GameObject, so each instance serves a single request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Ixdalor.UnitySDK.Sample
{
	public class HttpError
	{
		public const int SUCCESS				= 200;
		public const int NETWORK_CONNECT_ERROR 	= -9000;
		public const int SERVER_ERROR 			= 400;
		
		public string Description;
		public int Code = -1;
		public HttpError(int code, string description)
		{
			Code = code;
			Description = description;
		}
		
	}

	public class HttpClient : MonoBehaviour
	{
		public enum RequestType{
			GET,
			POST,
		}
		
		/// <summary>
		/// Instances come from Create, which adds the component to a fresh GameObject, because
		/// MonoBehaviours are not constructed with new.
		/// </summary>
		private HttpClient(){}
	
		public delegate void ResponseOnSuccessDelegate(int statsu, string content);
		public delegate void ResponseOnErrorDelegate(int statsu, string content);
	
		public event ResponseOnSuccessDelegate OnSuccess;
		public event ResponseOnErrorDelegate  OnError;
		
		
		public Hashtable Headers {get;set;}
		public string UserAgent {get;set;}
		public string ContentType {get;set;}
	
		private WWW www;
		
		/// <summary>
		/// Static, so the last Set-Cookie value received by any instance is sent with every later
		/// request from any instance.
		/// </summary>
		private static string CookieString{get;set;}
	
		public static HttpClient Create()
		{
			var client = new GameObject().AddComponent<HttpClient>();
			client.name = client.GetType().Name + client.GetHashCode();
			client.Headers = new Hashtable();
			return client;
		}
	
	
		public void Get(string url)
		{
			Execute(RequestType.GET,url,null);
		}	
		
		public void Post(string url , IDictionary<string,string> requestParams )
		{	
			Execute(RequestType.POST,url,requestParams);
		}  
		
		private void Execute(RequestType type, string url , IDictionary<string,string> requestParams)
		{
			Debug.Log("==============================\tHTTP");
			Debug.Log(type + " " + url);
			
			var form = new WWWForm();
			// Runs before the WWW is built so that the COOKIE entry is already in Headers when the
			// request is sent.
			setCookie();
			
			switch(type)
			{
			case RequestType.GET:
				// Null post data makes WWW send a GET.
				www = new WWW(url, null, Headers);
				break;
			case RequestType.POST:
				if (requestParams != null)
				{
					if (requestParams != null)
					{
						foreach(KeyValuePair<string,string> pair in requestParams)
						{
							// Keys and values are passed as they are; WWWForm applies the
							// encoding.
							form.AddField(pair.Key,pair.Value);
						}
					}
				}
				www = new WWW(url, form.data, Headers);
				break;
			default :
				throw new Exception("not implements.");
			}
			
			
			Debug.Log("Headers :");
			Debug.Log(DicUtil.ToString(Headers));
			startRequest(www);
		}
		
		private void startRequest(WWW www)
		{
			try
			{
				StartCoroutine(WaitForRequest(www));
			}
			catch (Exception exp)
			{
				Debug.LogError(exp);
				if (OnError != null)
				{
					// Status 0 marks a failure to start the coroutine, as distinct from HTTP or
					// network codes.
					OnError(0, exp.Message);
				}
			}
		}
		private IEnumerator WaitForRequest(WWW www)
		{
			yield return www;
			var resHeaders = www.responseHeaders;
			// Starts at 200 when WWW reports no error and -9000 otherwise. Only the error path
			// below tries to replace it with a real code, so OnSuccess always receives 200.
			int status = string.IsNullOrEmpty(www.error)? HttpError.SUCCESS : HttpError.NETWORK_CONNECT_ERROR;
			
			try
			{
				string statusLine = DicUtil.GetStr(resHeaders, "STATUS",string.Empty);
				
				
				if (status != HttpError.SUCCESS)
        			{
					// On iPhone, the code is read from the error text before the first colon, e.g.
					// "404: Not Found" gives 404. Without a colon the status stays -9000, and
					// int.TryParse sets it to 0 when the prefix is not a number.
					if(Application.platform == RuntimePlatform.IPhonePlayer)
					{
						statusLine = www.error;
						if(statusLine.Contains(":"))
						{
							string[] arry = statusLine.Split(':');
							int.TryParse(arry[0], out status);
						}
					}
					else
					{
						//Key : STATUS-LINE
						if(string.IsNullOrEmpty(statusLine))
						{
							statusLine = DicUtil.GetStr(resHeaders, "NULL",string.Empty);
						}
						//return HTTP/1.0 200 OK
						string[] arry = statusLine.Split(' ');
						// The second space-separated field is the code, e.g. "HTTP/1.1 404 Not
						// Found" gives 404. An empty or space-free line throws here, which is
						// caught and leaves -9000, and a non-numeric field gives 0.
						int.TryParse(arry[1],out status);
					}
				}
			}
			catch (Exception exp)
			{
				Debug.Log(exp.Message);
			}
			
			
			string content = www.text;
			Debug.Log("HTTP - status    = " + status);
			Debug.Log("HTTP - content   = " + content);
			
			
			
			if(string.IsNullOrEmpty(www.error))
			{
				if (OnSuccess != null)
				{
					OnSuccess(status,content);
				}
			}
			else
			{
				Debug.Log("HTTP - error     = " + www.error);
				// On the error path, handlers receive the WWW error text instead of the response
				// body.
				content = www.error;
				if (OnError != null)
				{
					OnError(status, content);
				}
			}
			// Cookies are read before Dispose, while the response headers are still available.
			// Destroying the GameObject then ends this instance.
			getCookie(www);
			www.Dispose();
			Destroy(gameObject);
		}
		
		private void setCookie()
		{
			if (!string.IsNullOrEmpty(CookieString))
			{
				Headers["COOKIE"] = CookieString;
				Debug.Log("set COOKIE");
    			}
		}
		private void getCookie(WWW www)
		{
			// Only the SET-COOKIE value is kept, and it replaces any earlier one.
			if (www.responseHeaders.ContainsKey("SET-COOKIE"))
			{
				string cookie = www.responseHeaders["SET-COOKIE"];
				CookieString = cookie;
				Debug.Log("get SET-COOKIE");
			}
		}
	
	}
}
