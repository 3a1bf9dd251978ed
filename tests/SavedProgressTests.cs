/*
 * Checks PlayerData persistence: the JSON save in data.dat, reading it back, padding short saves,
 * ignoring unreadable ones, clearing on Reset Game, and the single surviving instance.
 * LoadWithPlayerData loads a scene with a new PlayerData and returns it, and DataFile points at
 * the save inside dataPath.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SavedProgressTests : EngineTest
{
	string DataFile { get { return Path.Combine(dataPath, "data.dat"); } }

	static PlayerData LoadWithPlayerData(string scene)
	{
		PlayerData data = null;
		Load(scene, () => data = Make("UnlockManager").AddComponent<PlayerData>());
		return data;
	}

	[Fact]
	public void ProgressIsSavedAndReadBackByAFreshPlayerData()
	{
		PlayerData first = LoadWithPlayerData("MainMenu");
		string saved = File.ReadAllText(DataFile);
		Assert.Contains("\"levelProgress\":1", saved);
		Assert.Contains("\"versionNum\":2", saved);
		// A new save holds 93 level scores, all zero.
		Assert.Equal(93, first.Scores.Count(s => s == 0));

		first.unlockedLevels = 4;
		first.Scores[2] = 3;
		first.Save();
		// Clearing the static reference lets the next PlayerData act as the first one and read the
		// file.
		PlayerData.reference = null;
		PlayerData fresh = LoadWithPlayerData("MainMenu");

		Assert.Equal(4, fresh.unlockedLevels);
		Assert.Equal(3, fresh.Scores[2]);
	}

	[Fact]
	public void AShortSaveIsPaddedAndAMalformedOneIsIgnored()
	{
		// A save with one score, an empty bonus list and no version is padded to 93 scores and 93
		// bonus scores, with the stored values kept in front.
		File.WriteAllText(DataFile, "{\"levelProgress\":7,\"scores\":[2],\"bonusScores\":[]}");
		PlayerData data = LoadWithPlayerData("MainMenu");
		Assert.Equal(7, data.unlockedLevels);
		Assert.Equal(93, data.Scores.Count);
		Assert.Equal(2, data.Scores[0]);
		Assert.Equal(93, data.bonusScores.Count);

		File.WriteAllText(DataFile, "{not json");
		// An unreadable file leaves the loaded values as they were.
		data.Load();
		Assert.Equal(7, data.unlockedLevels);
		Assert.Equal(2, data.Scores[0]);
	}

	[Fact]
	public void ResetGameInTheSettingsBoxClearsPreferencesAndProgress()
	{
		GameSettings settings = null;
		Load("MainMenu", () =>
		{
			Make("UnlockManager").AddComponent<PlayerData>();
			settings = Make("Settings").AddComponent<GameSettings>();
		});
		PlayerPrefs.SetInt("graffiti", 1);
		PlayerData.reference.unlockedLevels = 9;
		PlayerData.reference.Scores[4] = 2;
		settings.show = true;
		// Reset Game clears PlayerPrefs, sets progress back to 1 with zero scores and rewrites the
		// file.
		Engine.Click("Reset Game");
		Engine.Frame();

		Assert.Equal(0, PlayerPrefs.GetInt("graffiti"));
		Assert.Equal(1, PlayerData.reference.unlockedLevels);
		Assert.All(PlayerData.reference.Scores, s => Assert.Equal(0, s));
		Assert.Contains("\"levelProgress\":1", File.ReadAllText(DataFile));
	}

	[Fact]
	public void TheFirstPlayerDataSurvivesSceneLoadsAndASecondDestroysItself()
	{
		PlayerData first = LoadWithPlayerData("MainMenu");
		PlayerData second = LoadWithPlayerData("level_1");

		Assert.True(first);
		// The second copy destroys itself, so it compares false under Unity's object equality.
		Assert.False(second);
		Assert.Same(first, PlayerData.reference);
		Assert.Single(Object.FindObjectsOfType<PlayerData>());
	}
}
