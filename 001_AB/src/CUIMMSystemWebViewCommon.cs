/*
 * UI part that opens one in-app web page chosen by WEB_VIEW_TYPE. Create titles the header and
 * looks up the fixed URL record by indexing two parallel tables with the type. It then starts the
 * given WebViewManager on that URL with the login id appended. The header's return button reports
 * user id -1, which OnClick turns into ending the web view.
 */
using UnityEngine;

public class CUIMMSystemWebViewCommon : CUIParts
{
	public enum WEB_VIEW_TYPE
	{
		NEWS,
		HOW_TO_PLAY,
		TERM_OF_SERVICE,
		ACT_ON_SETTLEMENT,
		CREDIT,

		NUM
	}
	
	/// <summary>
	/// Both tables are indexed by WEB_VIEW_TYPE, so their entries must stay in enum order with one
	/// per value; for example, CREDIT (4) picks the fifth entry of each.
	/// </summary>
	private static readonly string[] arraySpriteName = new string[]
	{
		"お知らせ",
		"遊び方",
		"利用規約",
		"資金決済法に基づく表記",
		"クレジット",
	};
	
	private static readonly URL[] arrayURL = new URL[]
	{
		URL.NEWS,
		URL.MANUAL,
		URL.TERM_OF_SERVICE,
		URL.ACT_ON_SETTLEMENT,
		URL.CREDIT,
	};

	public class Description
	{
		public WebViewManager			webViewManager;
		public WEB_VIEW_TYPE			type;

		public Description(WebViewManager webViewManager, WEB_VIEW_TYPE type)
		{
			this.webViewManager = webViewManager;
			this.type = type;
		}
	}

	public WebViewManager webViewManager;
	
	public override void OnClick(int userId)
	{
		if (userId < 0)
		{
			webViewManager.EndWebView();
		}
	}

	public override void InitSub()
	{
	}

	public virtual void Create(Description description)
	{
		CUIMainHeader mainHeader = uiPartsList[0].GetComponent<CUIMainHeader>();
		CUIMainHeader.Description mainHeaderDescription = new CUIMainHeader.Description(arraySpriteName[(int)description.type]).AddReturn(CUIManager.UI_PARTS_ID.MM_SYSTEM_WEB_VIEW_COMMON, -1).SetPosition(new Vector3(0.0f, 594.0f, 0.0f));
		mainHeader.Create(mainHeaderDescription);
		
		webViewManager = description.webViewManager;
		
		CFixedURLData fixedUrlData = CGameData.GetFixedURLData((int)arrayURL[(int)description.type]);
		webViewManager.StartWebView(fixedUrlData.url + "?LLID=" + CConnectionMgr.Instance.LOGIN_ID);
	}
};
