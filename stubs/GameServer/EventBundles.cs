// Stand-in for the game's server: the event asset bundles (part event). The client loads its
// event tables from Event/EventCheckData2.unity3d (CEventAssetBundleLoader), each event's script
// from Event/EventData2.unity3d (asset "Event_<id>", CEvent), and portraits, backgrounds and
// stills from Event/BUC, Event/BG and Event/Still (art: served as empty bundles, the textures are
// placeholders). The bundles hold the client's own ScriptableObject classes, built here.
//
// The events served: 49 (the opening: CEventManager hands it to the "Monologue" scene, which then
// reserves 50) and one plain event, 50, due at the next opening check (the game's start, before the
// main menu) once the opening has been seen: a few message lines, a character sliding in and out,
// one choice that branches the script; its end processes set its own flag (seen) and the opening's
// (which the monologue sets on the client only) and give money. And the tutorial's end, 43
// (EVENT.ID.TT01_310, which the client follows with the login bonus: CEventScene, CEventManager),
// as plain: due while the tutorial runs, at the clear of quest 103, which opens the town
// (CUIMMMain.IsEnableEdit), so that the town's own tutorial, which waits for a customer the town
// doesn't have, never starts (or at the game's next start, when that clear's event scene was
// left); its end processes set its own flag, the tutorial count to its end (TUTORIAL_COUNT_END) and
// flags 21 (the town's requests) and 54 (the town's companionship and event buttons).
using System.Collections.Generic;
using EVENT;
using UnityEngine;

namespace GameServer
{
	public static class EventBundles
	{
		/// <summary>The plain event's ID.</summary>
		public const int PlainEventID = 50;
		/// <summary>The opening (played as the monologue).</summary>
		public const int OpeningEventID = 49;
		/// <summary>Money given by the plain event's end process.</summary>
		public const int PlainEventMoney = 300;
		/// <summary>The tutorial's end, and the quest whose clear makes it due.</summary>
		public const int TutorialEndEventID = (int)ID.TT01_310;
		public const int TutorialLastQuestID = 103;
		/// <summary>The flags the tutorial's end sets: customers ask (CGameData.LocalSave), the town's menu is whole (CUIMMEditTownMain).</summary>
		public const int RequestsFlag = 21, TownMenuFlag = 54;
		/// <summary>Event characters (entries of the appear and fixed character tables).</summary>
		const int CharacterNum = 23;

		/// <summary>The bundle at a path under the asset-bundle URL, or null when it is not an event bundle.</summary>
		public static byte[] Serve(string path)
		{
			int query = path.IndexOf('?');
			if (query >= 0) path = path.Substring(0, query);
			path = path.TrimStart('/');
			if (path == "Event/EventCheckData2.unity3d") return CheckBundle();
			if (path == "Event/EventData2.unity3d") return ScriptBundle();
			if (path.StartsWith("Event/BUC/") || path.StartsWith("Event/BG/") || path.StartsWith("Event/Still/")) return AssetBundle.Build();
			return null;
		}

		/// <summary>The tables CEventManager reads (CEventAssetBundleLoader's file names).</summary>
		static byte[] CheckBundle()
		{
			var check = ScriptableObject.CreateInstance<CEventCheckData3>();
			check.CheckList.Add(Check(OpeningEventID, TRIGGER_TYPE.OPENING, "オープニング", false));
			CEventCheckData3.CheckData plain = Check(PlainEventID, TRIGGER_TYPE.OPENING, "はじめての依頼", true);
			plain.ConditionData.ConditionList.Add(new CEventConditionData.Condition { ConditioID = (int)CHECK_ID.FLAG_ON, Param_0 = OpeningEventID });
			check.CheckList.Add(plain);
			foreach (TRIGGER_TYPE trigger in new[] { TRIGGER_TYPE.QUEST_CLEAR, TRIGGER_TYPE.OPENING })
			{
				CEventCheckData3.CheckData end = Check(TutorialEndEventID, trigger, "ひとり立ち", false);
				end.ConditionData.ConditionList.Add(new CEventConditionData.Condition { ConditioID = (int)CHECK_ID.QUEST_CLEARED, Param_0 = TutorialLastQuestID });
				end.ConditionData.ConditionList.Add(new CEventConditionData.Condition { ConditioID = (int)CHECK_ID.WORK_LT, Param_0 = DefsConst.EVENT_VALUE_TUTORIAL_ID, Param_1 = TutorialCountEnd() });
				check.CheckList.Add(end);
			}

			var process = ScriptableObject.CreateInstance<CEventProcessData>();
			var processData = new CEventProcessData.ProcessData { EventID = PlainEventID, Trigger = TRIGGER_TYPE.OPENING };
			processData.SimpleData.SimpleList.Add(new CEventProcessSimpleData.Simple { ProcessID = (int)PROCESS_ID.FLAG_ON, Param_0 = PlainEventID });
			// The opening sets its flag on the client only (CMonologue): the server learns it here.
			processData.SimpleData.SimpleList.Add(new CEventProcessSimpleData.Simple { ProcessID = (int)PROCESS_ID.FLAG_ON, Param_0 = OpeningEventID });
			processData.SimpleData.SimpleList.Add(new CEventProcessSimpleData.Simple { ProcessID = (int)PROCESS_ID.MONEY_GET, Param_0 = PlainEventMoney });
			process.ProcessList.Add(processData);
			var endData = new CEventProcessData.ProcessData { EventID = TutorialEndEventID, Trigger = TRIGGER_TYPE.QUEST_CLEAR };
			foreach (int flag in new[] { TutorialEndEventID, RequestsFlag, TownMenuFlag })
				endData.SimpleData.SimpleList.Add(new CEventProcessSimpleData.Simple { ProcessID = (int)PROCESS_ID.FLAG_ON, Param_0 = flag });
			endData.SimpleData.SimpleList.Add(new CEventProcessSimpleData.Simple { ProcessID = (int)PROCESS_ID.WORK_FORCE_VALUE,
				Param_0 = DefsConst.EVENT_VALUE_TUTORIAL_ID, Param_1 = TutorialCountEnd() });
			process.ProcessList.Add(endData);

			var appear = ScriptableObject.CreateInstance<CEventAppearData2>();
			foreach (int eventID in new[] { PlainEventID, TutorialEndEventID })
			{
				var appearData = new CEventAppearData2.AppearData { EventID = eventID };
				for (int i = 0; i < CharacterNum; i++) appearData.bFlagList.SimpleList.Add(new CEventAppearFlagData.Simple { bAppear = i == 1 });
				appear.AppearDataList.Add(appearData);
			}

			var fixedData = ScriptableObject.CreateInstance<CEventFixedData>();
			for (int i = 0; i < CharacterNum; i++) fixedData.CharacterData.SimpleList.Add(new CEventFixedCharacterData.Simple { FixedID = i, bBUC = true });
			fixedData.StillTexData.FileNameList.Add("dummy");
			fixedData.StillData.SimpleList.Add(new CEventFixedStillData.Simple());
			// The still gallery's one still (part gallery): shown once the plain event was seen.
			fixedData.StillData.SimpleList.Add(new CEventFixedStillData.Simple { TriggerEventID = PlainEventID, SortNo = 1 });

			var fixedCheck = ScriptableObject.CreateInstance<CEventFixedCheckData>();
			fixedCheck.MainStoryData.EpisodeNameList.AddRange(new[] { "", "第1話" });
			fixedCheck.ManagementStoryData.CampaignNameList.Add("");
			fixedCheck.ManagementStoryData.CampaignNameListS.Add("");

			return AssetBundle.Build(
				Asset("EventCheck3", check), Asset("EventProcess", process), Asset("EventAppear2", appear),
				Asset("EventFixed", fixedData), Asset("EventFixedCheck", fixedCheck));
		}

		static int TutorialCountEnd() { return Master.Parameter(DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.TUTORIAL_COUNT_END); }

		static CEventCheckData3.CheckData Check(int eventID, TRIGGER_TYPE trigger, string title, bool gallery)
		{
			var data = new CEventCheckData3.CheckData();
			data.Clear();
			data.EventID = eventID;
			data.Trigger = trigger;
			data.ReleaseType = RELEASE_TYPE.PUBLICATION;
			data.bGallery = gallery;
			data.GalleryType = gallery ? GALLERY_TYPE.MAIN : GALLERY_TYPE.NONE;
			data.Title = title;
			data.SortNo = eventID;
			data.SecondListNo = gallery ? 1 : 0;
			return data;
		}

		/// <summary>The event scripts (one CEventMessageData a line list).</summary>
		static byte[] ScriptBundle()
		{
			var script = ScriptableObject.CreateInstance<CEventMessageData>();
			// 背景（最初の背景はロード済みで表示される）
			script.list.Add(Line(SPECIAL.BACKGROUND, WINDOW_TYPE.NORMAL, "", "", 0, BUC_DISP.INVALID, (int)BG_ID.ATELIER_IN));
			// キャラクター登場
			script.list.Add(Line(SPECIAL.NONE, WINDOW_TYPE.NORMAL, "ロロナ", "おはよう！　今日からアトリエを開くよ。", 1, BUC_DISP.SLIDE_IN_C));
			script.list.Add(Line(SPECIAL.NONE, WINDOW_TYPE.NORMAL, "ロロナ", "最初の依頼、どれにしようかな？", 1, BUC_DISP.INVALID));
			// 選択肢と分岐
			script.list.Add(Line(SPECIAL.SELECT, WINDOW_TYPE.SAME, "", "薬を作る\n材料を集める", 0, BUC_DISP.INVALID));
			script.list.Add(Line(SPECIAL.JUMP_0, WINDOW_TYPE.NORMAL, "ロロナ", "薬を作ろう。調合の準備をしなくちゃ。", 1, BUC_DISP.INVALID));
			script.list.Add(Line(SPECIAL.JUMP_1, WINDOW_TYPE.NORMAL, "ロロナ", "まずは材料集めだね。外へ出かけよう。", 1, BUC_DISP.INVALID));
			script.list.Add(Line(SPECIAL.SELECT_END, WINDOW_TYPE.NORMAL, "ロロナ", "よし、がんばるぞ！", 1, BUC_DISP.INVALID));
			// キャラクター退場
			script.list.Add(Line(SPECIAL.NONE, WINDOW_TYPE.NORMAL, "ロロナ", "それじゃあ、行ってきます！", 1, BUC_DISP.SLIDE_OUT_C));
			script.list.Add(Line(SPECIAL.BUC_ANM_WAIT, WINDOW_TYPE.HIDE, "", "", 0, BUC_DISP.INVALID));
			script.list.Add(Line(SPECIAL.NONE, WINDOW_TYPE.SYSTEM, "", "依頼に挑戦できるようになりました。", 0, BUC_DISP.INVALID));

			var end = ScriptableObject.CreateInstance<CEventMessageData>();
			end.list.Add(Line(SPECIAL.BACKGROUND, WINDOW_TYPE.NORMAL, "", "", 0, BUC_DISP.INVALID, (int)BG_ID.ATELIER_IN));
			end.list.Add(Line(SPECIAL.NONE, WINDOW_TYPE.NORMAL, "ロロナ", "街のみんなにも、アトリエのことが知られてきたみたい。", 1, BUC_DISP.SLIDE_IN_C));
			end.list.Add(Line(SPECIAL.NONE, WINDOW_TYPE.NORMAL, "ロロナ", "これからは街の人の依頼も受けられるよ！", 1, BUC_DISP.SLIDE_OUT_C));
			end.list.Add(Line(SPECIAL.BUC_ANM_WAIT, WINDOW_TYPE.HIDE, "", "", 0, BUC_DISP.INVALID));
			end.list.Add(Line(SPECIAL.NONE, WINDOW_TYPE.SYSTEM, "", "チュートリアルが終わりました。", 0, BUC_DISP.INVALID));
			return AssetBundle.Build(Asset("Event_" + PlainEventID, script), Asset("Event_" + TutorialEndEventID, end));
		}

		/// <summary>One script line; lines without a character keep the shown faces (BUC -1).</summary>
		static CEventMessageData.Param Line(SPECIAL special, WINDOW_TYPE window, string name, string message, int characterID, BUC_DISP buc, int param0 = 0)
		{
			return new CEventMessageData.Param
			{
				Name = name, Message = message, WindowType = (byte)window, CharacterID = characterID,
				DispBUC = (int)buc, BUC = characterID == 0 ? -1 : 0, Special = (int)special, Param_0 = param0, Param_1 = 0,
			};
		}

		static KeyValuePair<string, Object> Asset(string name, Object asset)
		{
			return new KeyValuePair<string, Object>(name, asset);
		}
	}
}
