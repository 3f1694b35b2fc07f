using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The system menu: the volumes set in the options are kept across a restart; the serial code screen
// takes no empty code, and a code sent (SERIAL_NUMBER) puts its prize into the present box.
public class SystemTests
{
	const string Menu = "ListRootV_Panel(Clone)/DragPanel/";
	const string Serial = "SystemSerialCode(Clone)/BaseSprite/";
	const string Code = "ABCDEFGHIJ12345";

	[Fact] public void AVolumeIsKeptAndASerialCodeGivesItsPrize() { Isolated.Run(AVolumeIsKeptAndASerialCodeGivesItsPrizeBody); }
	static void AVolumeIsKeptAndASerialCodeGivesItsPrizeBody()
	{
		User user = MenuFlow.Login(u => u.SerialCodes.Add(new SerialCode { Code = Code, PrizeCodeId = 1 }));
		MenuFlow.OpenShowing(CSceneManager.SCENE.MM_SYSTEM, "MMSystemScene", "MenuButton0/LblName");

		// Options: the music slider down to 3, the effects' off, then back (the screen saves on leaving).
		MenuFlow.Tap(Menu + "MenuButton0");
		Player.Host.Find(MenuFlow.Panel + "SystemOption(Clone)/BaseSprite/BGMVolumeSlider").GetComponent<UISlider>().value = 0.3f;
		Player.Host.Find(MenuFlow.Panel + "SystemOption(Clone)/BaseSprite/SEVolumeSlider").GetComponent<UISlider>().value = 0f;
		Player.Host.Frames(1);
		Assert.Equal("3", MenuFlow.Label("SystemOption(Clone)/BaseSprite/BGMValueLabel"));
		Assert.Equal("OFF", MenuFlow.Label("SystemOption(Clone)/BaseSprite/SEValueLabel"));
		Assert.Equal(VOLUME.LV_3, CSoundManager.Instance.GetVolumeBGM());
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_SYSTEM_OPTION, -1);

		// Serial code: nothing typed, the decide button takes no press; the code typed is sent.
		MenuFlow.Tap(Menu + "MenuButton1");
		UICamera.Tap(Player.Host.Find(MenuFlow.Panel + Serial + "DecideButton"));
		MenuFlow.Settle();
		Assert.Empty(MenuFlow.Sent(user, E_PROTO.SERIAL_NUMBER));
		Assert.True(Player.Host.Type(Serial + "SerialCodeInput/Label", Code));
		MenuFlow.Tap(Serial + "DecideButton");
		Assert.Single(MenuFlow.Sent(user, E_PROTO.SERIAL_NUMBER));
		User server = MenuFlow.Server(user);
		Assert.True(server.SerialCodes.Single().Used);
		Assert.NotEmpty(server.Presents);
		Assert.Equal(server.Presents.Last().Comment, MenuFlow.Dialog());	// after the day's login bonus

		// A restart on the same data folder: the sound manager starts at the saved volume.
		Session.Start(Player.Host.FirstScene, Application.DataFolder);
		Player.Host.Frames(5);
		Assert.Equal(VOLUME.LV_3, CSoundManager.Instance.GetVolumeBGM());
		Assert.Equal(VOLUME.MUTE, CSoundManager.Instance.GetVolumeSE());
		Assert.Equal(VOLUME.MAX, CSoundManager.Instance.GetVolumeVoice());
	}
}
