using System.Linq;
using UnityEngine;
using Xunit;

// Info pages: the news screen opens the news page of the master data in the web view (the
// UniWebView stand-in keeps the URL); the system menu's "how to play" opens the manual page.
public class InfoTests
{
	static UniWebView WebView() { return Object.FindObjectsOfType<UniWebView>().LastOrDefault(); }

	[Fact] public void TheNewsAndTheManualOpenTheirPages() { Isolated.Run(TheNewsAndTheManualOpenTheirPagesBody); }
	static void TheNewsAndTheManualOpenTheirPagesBody()
	{
		MenuFlow.Login();
		MenuFlow.OpenShowing(CSceneManager.SCENE.MM_INFO, "MMInfoScene", "MainHeader(Clone)/LblCaption");
		Assert.Equal("お知らせ", MenuFlow.Label("MainHeader(Clone)/LblCaption"));
		Assert.Equal(CGameData.GetFixedURLData((int)URL.NEWS).url, WebView().url);
		Assert.True(WebView().shown);

		MenuFlow.OpenShowing(CSceneManager.SCENE.MM_SYSTEM, "MMSystemScene", "MenuButton3/LblName");
		Assert.Equal("遊び方", MenuFlow.Label("MenuButton3/LblName"));
		MenuFlow.Tap("ListRootV_Panel(Clone)/DragPanel/MenuButton3");
		Assert.StartsWith(CGameData.GetFixedURLData((int)URL.MANUAL).url + "?", WebView().url);	// the player's login id after it
		Assert.True(WebView().shown);
	}
}
