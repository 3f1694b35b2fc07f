using System.IO;
using UnityEngine;
using Xunit;

// Job 2, save data: what the player did survives a restart of the Player. The quest strength
// levels are kept in an encrypted save file (CGameData.SaveGameData, under the key of the VERSION
// reply); the terms agreement in PlayerPrefs (PlayerPrefsManager). A damaged save file goes down
// the code's own path: it is deleted and reads as not saved.
public class SaveDataTests
{
	[Fact]
	public void QuestLevelsSurviveARestartAndADamagedSaveIsDropped() { Isolated.Run(QuestLevelsSurviveARestartAndADamagedSaveIsDroppedBody); }

	static void QuestLevelsSurviveARestartAndADamagedSaveIsDroppedBody()
	{
		string folder = MasterDataTests.LogIn(null);
		CGameData.SaveQuestLevel(100, 3);
		string save = Path.Combine(Application.persistentDataPath, "ADJUST_QUEST_LEVEL.sav");
		Assert.True(File.Exists(save));

		MasterDataTests.LogIn(folder);
		Assert.Equal(1, PlayerPrefsManager.GetPPInt("USER_POLICY"));
		Assert.Equal(3, CGameData.GetQuestLevel(100, 1));

		File.WriteAllBytes(save, new byte[] { 1, 2, 3, 4, 5 });
		MasterDataTests.LogIn(folder);
		Assert.Equal(1, CGameData.GetQuestLevel(100, 1));
	}
}
