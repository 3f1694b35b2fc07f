// Stand-in for the UniWebView plugin (a native web view over the game screen), beside the project's
// UniWebViewHelper, UniWebViewMessage and UniWebViewEdgeInsets. Nothing is drawn or fetched: it
// keeps the URL it was asked to load, its insets and whether it is shown. A page's message to the
// game (a "uniwebview://path?key=value" link) reaches OnReceivedMessage through ReceiveMessage.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event ReceivedMessageDelegate OnReceivedMessage;

	public bool backButtonEnable = true;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	/// <summary>The page asked for last, and whether it is loading or shown.</summary>
	public string url { get; private set; }
	public bool loading { get; private set; }
	public bool shown { get; private set; }

	public void Load(string address)
	{
		url = address;
		loading = true;
	}

	public void Stop()
	{
		loading = false;
	}

	public void Show()
	{
		shown = true;
	}

	public void Hide()
	{
		shown = false;
	}

	/// <summary>What the native view does when the page opens a "uniwebview://" link.</summary>
	public void ReceiveMessage(string rawMessage)
	{
		if (OnReceivedMessage != null) OnReceivedMessage(this, new UniWebViewMessage(rawMessage));
	}
}
