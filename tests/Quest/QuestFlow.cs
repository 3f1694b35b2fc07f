using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServer;
using UnityEngine;

// Test helper of part quest: a returning player who is past the opening and today's login bonus
// (so the title leads to the main menu), the quest screens' controls, and the quest scene's state
// (CQuest keeps its phase and its pieces to itself).
static class QuestFlow
{
	const string Panel = "UI Root (2D)/Camera/Anchor/Panel/";
	public const string DetailsButton = Panel + "QuestDetails(Clone)/MenuButton(Clone)";
	public const string AssistItem = Panel + "ListRootV_Panel(Clone)/DragPanel/AssistListItem(Clone)";
	public const string StartButton = Panel + "ListRootH_Panel(Clone)/StartConfirm(Clone)/MenuButton(Clone)";
	const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

	public static string Scene { get { return Application.loadedLevelName; } }

	/// <summary>The scene and what it shows (a failed wait's message).</summary>
	public static string Screen() { return Scene + ": " + string.Join(" | ", Session.Labels()); }

	/// <summary>A player of the server stand-in whose client has signed in before, past the
	/// story events due so far and the tutorial count, with today's login bonus taken; the game is
	/// started and run to the main menu. The setup may change the player first.</summary>
	public static User ReturningPlayer(Action<User> setup = null)
	{
		User user = TownSession.NewPlayer(u =>
		{
			u.Name = "クエスター";
			u.Birthday = "2000-01-01";
			u.LastBonusDay = DateTime.Now.ToString("yyyy-MM-dd");
			foreach (int seen in new[] { EventBundles.OpeningEventID, EventBundles.PlainEventID }) u.EventFlags[seen >> 3] |= 1 << (seen & 7);
			if (setup != null) setup(u);
		});
		Session.RunUntil(() => { Player.Host.Tap("CTitle"); return Scene == "MMMainScene"; }, 1500);
		return Server(user.LLID);
	}

	/// <summary>What the player's client sent the server of one protocol, oldest first.</summary>
	public static List<T> Sent<T>(E_PROTO proto, User user) where T : JSONPack
	{
		return GameServer.Server.Requests(proto).Where(r => r.PROTO_LLID == user.LLID).Cast<T>().ToList();
	}

	/// <summary>The server's record of the player (as saved after the last protocol).</summary>
	public static User Server(string llid) { return Users.Open().Find(llid); }

	public static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, Private).GetValue(owner);
	}

	public static int QuestSceneState()
	{
		CMMQuestScene scene = UnityEngine.Object.FindObjectOfType<CMMQuestScene>();
		return scene == null ? -1 : (int)typeof(CMainMenuSceneBase).GetField("currentState", Private).GetValue(scene);
	}

	/// <summary>Waits a second (a screen's parts slide in), until the part at the path is there and
	/// its tweens have ended, then taps it.</summary>
	public static bool TapWhenSettled(string path)
	{
		Player.Host.Frames(30);
		bool settled = Session.RunUntil(() =>
		{
			GameObject go = Player.Host.Find(path);
			return go != null && go.GetComponentsInChildren<UITweener>().All(t => !t.enabled);
		});
		Player.Host.Tap(path);
		return settled;
	}

	/// <summary>A player who has cleared quest 103 (so the quest screens ask for an assist; 104, on
	/// map 3 of gather panels, is open), alone on the server (the server offers its own assist
	/// candidates, OwnCandidate), or with another player, its friend with a weapon (as the client
	/// picks friends); the game is run to the main menu. The setup may change the player first.</summary>
	public static User ReturningPlayerWithAssist(out User friend, bool withFriend = false, Action<User> setup = null)
	{
		User other = null;
		User user = ReturningPlayer(u =>
		{
			u.Quests.Add(new QuestRecord { Id = 103, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED });
			u.Quests.Add(new QuestRecord { Id = 104, ClearRank = (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED });
			if (setup != null) setup(u);
			if (!withFriend) return;
			other = Users.Open().Add(AssistName, DateTime.Now);
			other.LoginTime = GameServer.Session.Time(DateTime.Now);
			other.EquipmentOf(1).Weapon = other.AddContainer(32, DateTime.Now).Id;	// 炎の杖
			u.Friends.Add(new FriendLink { FriendId = other.FriendId, State = FriendLink.Friend, Time = other.LoginTime });
			other.Friends.Add(new FriendLink { FriendId = u.FriendId, State = FriendLink.Friend, Time = other.LoginTime });
		});
		friend = other == null ? null : Server(other.LLID);
		return user;
	}

	/// <summary>The server's own assist candidate of character 1, named after it (a record that
	/// never logs in: no login id), once FRIEND_CANDIDACY has made it.</summary>
	public static User OwnCandidate() { return Users.Open().All.Single(u => u.LLID == null && u.Name == OwnCandidateName); }

	public const string OwnCandidateName = "ロロナ";
	public const string AssistName = "助っ人";

	/// <summary>From the main menu (its quest command): the area's episode button on the map, the
	/// quest of that name in the list, its details' button, the assist of that name (when the
	/// screens ask for one; the list seen is checked first) and the start (extended: the list's switch
	/// first; the details seen are checked first); true once START_QUEST went and the quest scene is there.</summary>
	public static bool StartQuest(int areaId, string questName, string assistName = null, Action assists = null, bool extended = false, Action details = null)
	{
		CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_QUEST);
		if (!Session.RunUntil(() => QuestSceneState() == (int)CMMQuestScene.STATE.SEL_AREA && CMMQuestScene.ctrlMap.dictCtrlEpiBtns.ContainsKey(areaId))) return false;
		Player.Host.Frames(30);
		UICamera.Tap(CMMQuestScene.ctrlMap.dictCtrlEpiBtns[areaId].transform.Find("Normal/Btn").gameObject);
		if (!Session.RunUntil(() => QuestSceneState() == (int)CMMQuestScene.STATE.QUEST_LIST)) return false;
		if (extended) TapWhenSettled(Panel + "ListRootV_Panel(Clone)/MenuButton(Clone)");
		TapItem("QuestListItem(Clone)", questName);
		if (!Session.RunUntil(() => QuestSceneState() == (int)CMMQuestScene.STATE.QUEST_DETAILS)) return false;
		if (details != null) details();
		TapWhenSettled(DetailsButton);
		if (assistName != null)
		{
			if (!Session.RunUntil(() => QuestSceneState() == (int)CMMQuestScene.STATE.SELECT_ASSIST && Session.Shows("LblUserName: " + assistName))) return false;
			if (assists != null) assists();
			TapItem("AssistListItem(Clone)", assistName);
		}
		if (!Session.RunUntil(() => QuestSceneState() == (int)CMMQuestScene.STATE.START_CONFIRM)) return false;
		TapWhenSettled(StartButton);
		return Session.RunUntil(() => Scene == "Quest" && Quest() != null, 1500);
	}

	/// <summary>Waits a second, then taps the list's item of that name that shows the text.</summary>
	static void TapItem(string name, string text)
	{
		GameObject item = null;
		Session.RunUntil(() => (item = Engine.AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name
			&& g.GetComponentsInChildren<UILabel>().Any(l => l.text == text))) != null);
		Player.Host.Frames(30);
		UICamera.Tap(item);
	}

	/// <summary>Taps the item got from the result's treasure, when its popup is open (the popup
	/// closes at the second tap, once its animation has ended); false when none is open.</summary>
	public static bool TapItemGot()
	{
		GameObject got = Player.Host.Find(Panel + "GetItem(Clone)");
		if (got == null) return false;
		UICamera.Tap(got.GetComponentsInChildren<CUIOnClick>().First().gameObject);
		return true;
	}

	public static CQuest Quest() { return UnityEngine.Object.FindObjectOfType<CQuest>(); }
	public static string Phase() { CQuest quest = Quest(); return quest == null ? "" : Field<object>(quest, "phase").ToString(); }
	public static CQuestPlayer QuestPlayer() { return Field<CQuestPlayer>(Quest(), "player"); }

	/// <summary>Waits for the player's turn (a card to choose) or the quest's end.</summary>
	public static bool WaitTurn()
	{
		return Session.RunUntil(() => Phase() == "SELECT_CARD" || Phase().StartsWith("END") || Quest() == null, 1500);
	}

	/// <summary>One turn: the first move card in hand, then the reachable panel the progress
	/// function likes best.</summary>
	public static SVectorI2 PlayTurn(Func<SVectorI2, int> progress)
	{
		GameObject card = Engine.AllGameObjects().First(g => g.activeInHierarchy && g.name.StartsWith("CardMOVE"));
		UICamera.Tap(card);
		Player.Host.Frames(1);
		SVectorI2 best = Field<List<CQuestPath>>(Quest(), "listCandidatePath").Select(p => p.GetLocation(p.GetLength() - 1)).OrderByDescending(progress).First();
		UICamera.Tap(GameObject.Find("QuestPanel/Panel" + best.x + "_" + best.y));
		WaitTurn();
		return best;
	}

	/// <summary>The card tab of that kind, then its first card.</summary>
	public static void UseCard(CQuestCard.TYPE type)
	{
		Player.Host.Tap(Panel + "SelectTab(Clone)/Tab" + (int)type);
		Player.Host.Frames(30);
		UICamera.Tap(GameObject.Find(Panel + "CardUI" + type + "/Card" + type + "0"));
		Player.Host.Frames(1);
	}

	/// <summary>Plays the started quest along map 1's left and lower sides (or the way given) to its
	/// goal; true once QUEST_CLEAR went.</summary>
	public static bool PlayToTheGoal(User user, Func<SVectorI2, int> way = null)
	{
		WaitTurn();
		for (int turn = 0; turn < 20 && Phase() == "SELECT_CARD"; turn++) PlayTurn(way ?? AlongLeftSide);
		return Session.RunUntil(() => Sent<JSONPack>(E_PROTO.QUEST_CLEAR, user).Count > 0);
	}

	/// <summary>Round data's map 1 (a ring from the start at (2,2) to the goal at (8,8)), by its
	/// left and lower sides.</summary>
	public static int AlongLeftSide(SVectorI2 at) { return at.x == 2 ? at.y : at.y == 8 ? 8 + at.x : 0; }

	/// <summary>Map 1 by its upper and right sides, where the monster stands.</summary>
	public static int AlongRightSide(SVectorI2 at) { return at.y == 2 ? at.x : at.x == 8 ? 8 + at.y : 0; }
}
