using System;
using System.Linq;
using GameServer;
using Xunit;

// The party: a member chosen from the characters who joined, a weapon chosen from the ones that
// character can hold (another character's weapon is not offered); leaving the screen sends the
// parties and equipment to the server (UPDATE_PARTY) before the next scene loads.
public class PartyTests
{
	const CUIManager.UI_PARTS_ID Party = CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_PARTY;
	const int Decide = -1000;

	[Fact] public void AChosenMemberAndWeaponReachTheServerWhenTheScreenIsLeft() { Isolated.Run(AChosenMemberAndWeaponReachTheServerWhenTheScreenIsLeftBody); }
	static void AChosenMemberAndWeaponReachTheServerWhenTheScreenIsLeftBody()
	{
		string staff = null;
		User user = MenuFlow.Login(u =>
		{
			u.Characters.Add(new Character { Id = 2 });
			staff = u.AddContainer(1, DateTime.Now).Id;		// 木の杖, ロロナ's
			u.AddContainer(8, DateTime.Now);				// 騎士の剣, ステルク's
		});
		MenuFlow.Open(CSceneManager.SCENE.MM_PARTY, 0, "MMPartyScene");
		Assert.Equal("ロロナ", MenuFlow.Label("/Member0/LblCharaName"));

		// Member 1 of party 1: the joined characters are offered; the second is ステルク.
		MenuFlow.Click(Party, 1);
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_CHARACTER, 1);
		Assert.Equal("ステルク", MenuFlow.Label("SelectCharacter(Clone)/LblCharaName"));
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_CHARACTER, Decide);
		MenuFlow.RunToState(0);
		Assert.Equal("ステルク", MenuFlow.Label("/Member1/LblCharaName"));

		// Member 0's weapon slot (party 0, member 0, slot 0: user id 3): ロロナ's staff alone.
		MenuFlow.Click(Party, 3);
		Assert.NotNull(MenuFlow.Button(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT, 0));
		Assert.Null(MenuFlow.Button(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT, 1));
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT, 0);
		Assert.Equal("木の杖", MenuFlow.Label("SelectEquipment(Clone)/LblEquipName"));
		MenuFlow.Press(CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_EQUIPMENT, Decide);
		MenuFlow.RunToState(0);
		Assert.Empty(MenuFlow.Sent(user, E_PROTO.UPDATE_PARTY));

		// What the main command does: back to the main menu.
		CMainMenuManager.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_MAIN);
		Assert.True(Session.RunUntil(() => MenuFlow.Scene == "MMMainScene", MenuFlow.Patience), MenuFlow.Screen());
		Assert.Single(MenuFlow.Sent(user, E_PROTO.UPDATE_PARTY));
		User server = MenuFlow.Server(user);
		Assert.Equal(new[] { 1, 2, 0 }, server.Parties.First(p => p.Id == 0).Characters);
		Assert.Equal(staff, server.EquipmentOf(1).Weapon);
		Assert.Equal(staff, server.Parties.First(p => p.Id == 0).Weapons[0]);
	}
}
