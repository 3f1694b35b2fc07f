using System.IO;
using UnityEngine;
using Xunit;

// The game's settings store (PlayerPrefsManager) over the engine's PlayerPrefs file: what it
// saves survives a restart of the player, and text never lies in the file as plain text.
public class PlayerPrefsManagerTests
{
	[Fact]
	public void SavedValuesSurviveARestartAndTextIsEncoded()
	{
		string folder = Path.Combine(Path.GetTempPath(), "ab-tests-prefs-" + Path.GetRandomFileName());
		Application.DataFolder = folder;
		PlayerPrefsManager.SetPPString("UserName", "アトリエ");
		PlayerPrefsManager.SetPPUlong("Seed", 0x0102030405060708ul);
		PlayerPrefsManager.PPSave();

		Application.DataFolder = folder;

		Assert.Equal("アトリエ", PlayerPrefsManager.GetPPString("UserName"));
		Assert.Equal(0x0102030405060708ul, PlayerPrefsManager.GetPPUlong("Seed"));
		Assert.DoesNotContain("アトリエ", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
		Assert.Equal(string.Empty, PlayerPrefsManager.GetPPString("Missing"));
	}
}
