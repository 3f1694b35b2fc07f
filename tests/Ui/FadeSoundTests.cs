using UnityEngine;
using Xunit;

// Part ui, job "fade, loading overlay, sound": the title's fade-out runs CFade over its 0.3 s
// before the version check shows the connecting overlay, which CNetMgr then shows while a request
// is out; a scene change through CSceneManager takes the free path (no Pro licence: no fade). The
// volumes kept across a restart: SystemTests (the system menu's options).
public class FadeSoundTests
{
	[Fact] public void TheTitleFadesOutOverItsTimeThenShowsConnecting() { Isolated.Run(TheTitleFadesOutOverItsTimeThenShowsConnectingBody); }
	static void TheTitleFadesOutOverItsTimeThenShowsConnectingBody()
	{
		Session.Start();
		PlayerPrefsManager.SetPPInt("USER_POLICY", 1);
		// Touches until the title takes one: its fade-out starts (from clear).
		Assert.True(Session.RunUntil(() => Player.Host.Tap("CTitle") && CFade.Instance.IsFadeOut() && CFade.Instance.IsFade(), 300));
		UISprite fade = CUIRoot2DTop.Instance.GetGoUIRoot2DTopPanel().transform.FindChild("SprFade").GetComponent<UISprite>();
		Assert.True(fade.color.a < 0.5f);

		// 0.3 s at 30 frames a second: still fading after 8 frames, done (black) after 10.
		Player.Host.Frames(8);
		Assert.True(CFade.Instance.IsFade());
		Player.Host.Frames(2);
		Assert.False(CFade.Instance.IsFade());
		Assert.True(CFade.Instance.IsFadeOut());
		Assert.Equal(1f, fade.color.a);

		CUILoadingController loading = CUIRoot2DTop.Instance.GetUILoading();
		Assert.True(Session.RunUntil(() => loading.IsActive() && loading.currentType == CUILoadingController.TYPE.CONNECTING, 30));

		// Once the version reply has let the game in, the overlay is CNetMgr's: put away when no
		// request is out, shown again while the title's next one (the sign-in's) is.
		Assert.True(Session.RunUntil(() => CNetMgr.Instance.IsAppEntry() && !loading.IsActive(), 120));
		Assert.True(Session.RunUntil(() => loading.IsActive() || Application.loadedLevelName != "Title", 120));
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(CUILoadingController.TYPE.CONNECTING, loading.currentType);
	}

	[Fact] public void ASceneChangeTakesTheFreePathWithoutAFade() { Isolated.Run(ASceneChangeTakesTheFreePathWithoutAFadeBody); }
	static void ASceneChangeTakesTheFreePathWithoutAFadeBody()
	{
		Session.Start();
		// The title's own fade-in first; then the change: with a fade CSceneManager would start
		// one at once (LoadScene fades out before it activates the scene).
		Assert.True(Session.RunUntil(() => CFade.Instance.IsFade(), 30));
		Assert.True(Session.RunUntil(() => !CFade.Instance.IsFade(), 60));
		CSceneManager.Instance.LoadScene(CSceneManager.SCENE.LOGIN_BONUS);
		Assert.False(CFade.Instance.IsFade());
		Player.Host.Frames(1);
		Assert.Equal("LoginBonus", Application.loadedLevelName);
		Assert.Equal(CSceneManager.SCENE.LOGIN_BONUS, CSceneManager.Instance.GetCurrentScene());
	}

	[Fact] public void AnInstantFadeEndsTheRunningOne() { Isolated.Run(AnInstantFadeEndsTheRunningOneBody); }
	static void AnInstantFadeEndsTheRunningOneBody()
	{
		Session.Start();
		// The title's fade-in is running when a zero-length fade-out makes the screen opaque at once.
		Assert.True(Session.RunUntil(() => CFade.Instance.IsFade(), 30));
		CFade.Instance.StartFade(Color.black, false, 0f);
		Assert.False(CFade.Instance.IsFade());
		Player.Host.Frames(15);
		UISprite fade = CUIRoot2DTop.Instance.GetGoUIRoot2DTopPanel().transform.FindChild("SprFade").GetComponent<UISprite>();
		Assert.Equal(1f, fade.color.a);
	}
}
