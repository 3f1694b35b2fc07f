using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Job 1, master data on start: after the VERSION check every table downloads from the server
// stand-in, decodes and is cached under the persistent data path; a second start reads the cache
// for the tables whose version is unchanged and downloads again the one whose version changed.
public class MasterDataTests
{
	[Fact]
	public void TablesAreCachedAndOnlyAChangedOneDownloadsAgain() { Isolated.Run(TablesAreCachedAndOnlyAChangedOneDownloadsAgainBody); }

	static void TablesAreCachedAndOnlyAChangedOneDownloadsAgainBody()
	{
		string folder = LogIn(null);
		string cache = Path.Combine(Application.persistentDataPath, "AssetBundle");
		int itemVersion = MasterData.Table("FixedItemData").Version;
		Assert.True(File.Exists(Path.Combine(cache, "ItemData." + itemVersion.ToString("000"))));
		Assert.True(File.Exists(Path.Combine(cache, "QuestDataAll." + MasterData.Table("FixedQuestData").Version.ToString("000"))));
		Assert.Equal((string)MasterData.Table("FixedCharacterData").Rows[1]["name"], CGameData.GetFixedCharacterData(1).name);
		Assert.Equal(MasterData.Table("FixedLoginBonusData").Count, AB.CLoginBonusDataManager.dataNum);

		int before = TableDownloads().Length;
		LogIn(folder);
		Assert.Equal(before, TableDownloads().Length);

		MasterData.Table("FixedItemData").Version = itemVersion + 1;
		try
		{
			before = TableDownloads().Length;
			LogIn(folder);
			Assert.Equal(new[] { "/ab/FixedData/ItemData.unity3d" }, TableDownloads().Skip(before).ToArray());
			Assert.True(File.Exists(Path.Combine(cache, "ItemData." + (itemVersion + 1).ToString("000"))));
			Assert.False(File.Exists(Path.Combine(cache, "ItemData." + itemVersion.ToString("000"))));
		}
		finally
		{
			MasterData.Table("FixedItemData").Version = itemVersion;
		}
	}

	// A first answer that is no bundle (the version table's, a table's) is asked for again.
	[Fact]
	public void AnAnswerThatIsNoBundleIsFetchedAgain() { Isolated.Run(AnAnswerThatIsNoBundleIsFetchedAgainBody); }

	static void AnAnswerThatIsNoBundleIsFetchedAgainBody()
	{
		var spoilt = new System.Collections.Generic.List<string> { "VersionData.unity3d", "FixedData/MixResultData.unity3d" };
		AssetBundles.Builders.Insert(0, path => spoilt.Remove(path) ? new byte[] { 0 } : null);
		LogIn(null);
		Assert.Empty(spoilt);
		Assert.Equal(MasterData.Table("FixedMixResultData").Count, AB.CMixResultDataManager.dataNum);
	}

	// An area's bundle (monsters, quests) fills the rows of that area, which the area's loop hands out.
	[Fact]
	public void AnAreaBundleFillsTheRowsOfItsArea() { Isolated.Run(AnAreaBundleFillsTheRowsOfItsAreaBody); }

	static void AnAreaBundleFillsTheRowsOfItsAreaBody()
	{
		LogIn(null);
		AB.CMonsterDataManager.Load(0);
		AB.CQuestDataManager.Load(1);
		Assert.True(Session.RunUntil(() => !AB.CManager.IsWaiting && !AB.CManager.IsLoading), "the area bundles did not load");
		var monsters = new System.Collections.Generic.List<string>();
		AB.CMonsterDataManager.MonsterBelongToAreaLoop(0, m => monsters.Add(m == null ? null : m.name));
		Assert.Equal(new[] { CGameData.GetFixedMonsterData(1).name, CGameData.GetFixedMonsterData(2).name }, monsters);
		var quests = new System.Collections.Generic.List<string>();
		AB.CQuestDataManager.QuestBelongToAreaLoop(1, q => quests.Add(q == null ? null : q.name));
		Assert.Equal(Enumerable.Range(1, AB.CQuestDataManager.dataNum - 1).Select(CGameData.GetFixedQuestData).Where(q => q != null && q.areaID == 1).Select(q => q.name), quests);
	}

	/// <summary>Starts the Player (a new data folder, or the given one), starts the game from the
	/// title as a player who has agreed to the terms, and runs until every table is read.</summary>
	public static string LogIn(string folder)
	{
		folder = Session.Start(dataFolder: folder);
		PlayerPrefsManager.SetPPInt("USER_POLICY", 1);
		Assert.True(Session.RunUntil(() =>
		{
			if (GameObject.Find("CTitle") != null) Player.Host.Tap("CTitle");
			return CGameData.IsInitialized() && !AB.CManager.IsWaiting && !AB.CManager.IsLoading && AB.CWorldDataManager.dataNum > 0;
		}), "the log-in did not read every table");
		return folder;
	}

	static string[] TableDownloads()
	{
		return Server.Received.Select(r => r.Path).Where(p => p.StartsWith("/ab/FixedData/")).ToArray();
	}
}
