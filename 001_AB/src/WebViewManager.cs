// --------------------------------------------------
//          C#用のWebViewクラス
// --------------------------------------------------

using UnityEngine;

// ==================================================
public class WebViewManager
{
	/// <summary>
	/// The single UniWebView component, created on a new GameObject in the constructor; every
	/// method here drives this instance.
	/// </summary>
	private UniWebView webViewObject;
	/// <summary>
	/// Only ActivateWebView and DeactiveWebView change this flag, and StartWebView, EndWebView,
	/// Show, Hide and Update all check it first.
	/// </summary>
	private bool isVisible;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public WebViewManager()
	{
		// UniWebViewの追加
		GameObject webViewObj = new GameObject("UniWebView");
		webViewObject = webViewObj.AddComponent<UniWebView>();
		// Add a OnReceivedMessage delegate for listening on the message from native code.
		webViewObject.OnReceivedMessage += OnReceivedMessage;

		webViewObject.backButtonEnable = false;
		isVisible = false;
	}
	/// <summary>
	/// ウェブページ表示
	/// </summary>
	/// <param name="url"></param>
	void ActivateWebView( string url , int left , int top , int right , int bottom )
	{
		// The insets constructor takes top, left, bottom, right, so the arguments are reordered
		// from this method's left, top, right, bottom.
		webViewObject.insets = new UniWebViewEdgeInsets(top, left, bottom, right);
		// loadから表示するようにする
		webViewObject.Load(url);	
		// WebView表示
		webViewObject.Show();
		isVisible = true;
	}
	/// <summary>
	/// ウェブページ非表示
	/// </summary>
	void DeactiveWebView()
	{
		webViewObject.Stop();
		webViewObject.Load( "about:blank" );	
		webViewObject.Hide();
		isVisible = false;
	}
	/// <summary>
	/// ウェブページ表示フラグ問い合わせ
	/// </summary>
	/// <returns></returns>
	bool IsVisible()
	{
		return isVisible;
	}
	/// <summary>
	/// JavaScriptからUnityへのメッセージ処理
	/// </summary>
	void ProcessMessages()
	{
	}
	/// <summary>
	/// JavaScriptからUnityへのメッセージ受け取りイベント
	/// </summary>
	/// <param name="webView"></param>
	/// <param name="message"></param>
	private void OnReceivedMessage( UniWebView webView , UniWebViewMessage message )
	{
		// Every message is logged raw, but only messages with the path "open" lead to any action.
		Debug.Log( message.rawMessage );

		if ( string.Equals( message.path , "open" ) )
		{
			// The "url" argument is checked first, so when a message carries both "url" and
			// "urlid", the "urlid" is ignored.
			string url = string.Empty;
			// 外部のブラウザに遷移するURLをargsから取得
			if ( message.args.TryGetValue( "url" , out url ) )
			{
				if ( url == null )
				{
					Global.Warn();
					return;
				}

				if ( url.Length == 0 )
				{
					Global.Warn();
					return;
				}
				Debug.Log( url );
				
				// 外部のブラウザを起動
				Application.OpenURL( url );
			}
			// 外部のURLをargsから取得
			else if ( message.args.TryGetValue( "urlid" , out url ) )
			{
				if ( url == null )
				{
					Global.Warn();
					return;
				}
				
				if ( url.Length == 0 )
				{
					Global.Warn();
					return;
				}
				Debug.Log( url );
				
				int id = 0;
				// The id must parse as an int: "12" gives 12, while "abc" or "1.5" warns and opens
				// nothing.
				if ( !int.TryParse( url , out id ) )
				{
					Global.Warn();
					return;
				}
				// The browser opens the URL stored in the game data for this id, not any text from
				// the message.
				CFixedURLData data = CGameData.GetFixedURLData( id );
				if ( data == null )
				{
					Global.Warn();
					return;
				}
				
				// 外部のブラウザを起動
				Application.OpenURL( data.url );
			}
		}
	}
	
	/// <summary>
	/// 開始
	/// </summary>
	public void StartWebView( string url , float topMargin , float bottomMargin , float leftMargin , float rightMargin )
	{
		// Calling StartWebView while the view is already shown is ignored, so the page and margins
		// stay as they are until EndWebView.
		if ( IsVisible() )
		{
			return;
		}
		
		// 仮想スクリーン上のマージンを求める
		Vector2 v_top_left     = new Vector2( -Global.ScreenSize.x/2 + leftMargin , Global.ScreenSize.y/2 - topMargin );
		// Margins are taken inward from the edges of a centered virtual screen; with a 640×960
		// size and the default margins, the top-left is (-310, 44) and the bottom-right is (310,
		// -156).
		Vector2 v_bottom_right = new Vector2( Global.ScreenSize.x/2 - rightMargin , -Global.ScreenSize.y/2 + bottomMargin );
		
		// 仮想スクリーンから実際の画面座標に変換
		Vector2 s_top_left     = CoordinateTransformation.VSToScreen( v_top_left );
		Vector2 s_bottom_right = CoordinateTransformation.VSToScreen( v_bottom_right );
		
		// UniWebView用にCSとの上下左右を逆にする
		leftMargin   = (int)s_top_left.x;
		// Top is Screen.height minus the converted y, while bottom uses y directly, so y here
		// counts up from the bottom; the int casts drop fractional pixels.
		topMargin    = Screen.height - (int)s_top_left.y;
		rightMargin  = Screen.width - (int)s_bottom_right.x;
		bottomMargin = (int)s_bottom_right.y;
		
		// Retina対応
		float scale_w = (float)UniWebViewHelper.screenWidth/(float)Screen.width;
		// These ratios convert Unity pixels to UniWebViewHelper's screen units; for example, a
		// helper width of 320 on a 640-pixel screen halves every horizontal inset.
		float scale_h = (float)UniWebViewHelper.screenHeight/(float)Screen.height;
		ActivateWebView( url , (int)(leftMargin * scale_w) , (int)(topMargin * scale_h) , (int)(rightMargin * scale_w) , (int)(bottomMargin * scale_h) );
	}
	public void StartWebView( string url )
	{
		// The default margins are in virtual-screen units, in this overload's order of top 436,
		// bottom 324, left 10, right 10.
		StartWebView( url , 436 , 324 , 10 , 10 );
	}
	
	/// <summary>
	/// 終わり
	/// </summary>
	public void EndWebView()
	{
		if ( !IsVisible() )
		{
			return;	
		}
		
		// Only a visible view is stopped, blanked and hidden, and isVisible is reset so that
		// StartWebView works again.
		DeactiveWebView();
	}
	/// <summary>
	/// アップデート
	/// </summary>
	void Update()
	{
		if ( !IsVisible() )
		{
			return;
		}
		
		ProcessMessages();
	}
	/// <summary>
	/// 表示
	/// </summary>
	public void Show()
	{
		if ( !IsVisible() )
		{
			return ;
		}
		// Show and Hide leave isVisible unchanged, so a view hidden this way still blocks
		// StartWebView until EndWebView.
		webViewObject.Show();
	}
	/// <summary>
	/// 非表示
	/// </summary>
	public void Hide()
	{
		if ( !IsVisible() )
		{
			return ;
		}
		webViewObject.Hide();
	}
}
