using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Job 2: a start with no saved login id goes from the log-in to the user setting; an empty name
// can't be decided; a typed name, decided and confirmed, signs in at the server with that name and
// goes on to sync the player.
public class SignInTests
{
	const int Decide = 1000, Yes = 1002;

	[Fact]
	public void ANewPlayerTypesANameSignsInWithItAndSyncs() { Isolated.Run(ANewPlayerBody); }

	static void ANewPlayerBody()
	{
		Session.Start(Player.Host.FirstScene, NetFlow.Folder());
		Assert.True(NetFlow.TapTitleUntil(() => NetFlow.Scene == "UserSetting"), NetFlow.Screen());

		Assert.False(NetFlow.Press(CUIManager.UI_PARTS_ID.SCREEN_KEYBOARD_INPUT, Decide));
		Assert.NotNull(NetFlow.Button(CUIManager.UI_PARTS_ID.SCREEN_KEYBOARD_INPUT, Decide));
		Assert.Null(NetFlow.Button(CUIManager.UI_PARTS_ID.SCREEN_KEYBOARD_INPUT, Yes));

		Assert.Equal("名前の入力", TownSession.Label("ScreenKeyboardInput(Clone)/LblCaption"));
		Assert.True(Player.Host.Type("Input", "ロロナ"));
		Assert.True(NetFlow.Press(CUIManager.UI_PARTS_ID.SCREEN_KEYBOARD_INPUT, Decide));
		Assert.Empty(Server.Requests(E_PROTO.SIGN_IN));
		Assert.True(Session.RunUntil(() => TownSession.Label("ScreenKeyboardInput(Clone)/LblCaption") == "名前の確認"), NetFlow.Screen());
		Assert.True(NetFlow.Press(CUIManager.UI_PARTS_ID.SCREEN_KEYBOARD_INPUT, Yes));

		Assert.True(Session.RunUntil(() => NetFlow.Scene == "SyncPlayer"), NetFlow.Screen());
		var signIn = (S_SEND_SIGN_IN_DATA)Server.Requests(E_PROTO.SIGN_IN).Single();
		Assert.Equal("ロロナ", signIn.NAME);
		Assert.Equal(CMobageMgr.Instance.MOBAGE_ID, signIn.MBGA_ID);
		User user = Users.Open().All.Single();
		Assert.Equal("ロロナ", user.Name);
		Assert.Equal(user.LLID, CConnectionMgr.Instance.LOGIN_ID);
	}
}
