/*
 * Checks the scene changes made by the navigation components: loadLevel's menu buttons, restart,
 * next level and level choice, the beginner button, the timed load screen, the Escape key and the
 * HUD texts. BuildLevel loads level N with PlayerData and loadLevel and sets currentLevel to N
 * after one frame, so calls that depend on the current level start from it. Scene is read from
 * SceneManager right after each call, so each load is expected to be finished when the call
 * returns.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class NavigationTests : EngineTest
{
	static string Scene { get { return SceneManager.GetActiveScene().name; } }

	static loadLevel BuildLevel(int level)
	{
		loadLevel loader = null;
		Load("level_" + level, () =>
		{
			Make("UnlockManager").AddComponent<PlayerData>();
			loader = Make("GameManager").AddComponent<loadLevel>();
		});
		Engine.Frame();
		PlayerData.reference.currentLevel = level;
		return loader;
	}

	[Fact]
	public void TheMenuButtonsLoadTheirScenes()
	{
		loadLevel loader = BuildLevel(5);
		loader.credits();
		Assert.Equal("Credits", Scene);
		loader.mapSelect();
		Assert.Equal("MapSelection", Scene);
		loader.levelOne();
		Assert.Equal("level_1", Scene);
		loader.mainMenu();
		Assert.Equal("MainMenu", Scene);
		// close asks the application to quit instead of loading a scene.
		loader.close();
		Assert.True(Engine.QuitAsked);
	}

	[Fact]
	public void RestartReloadsTheActiveScene()
	{
		loadLevel loader = BuildLevel(5);
		GameObject before = GameObject.Find("GameManager");
		loader.restartLevel();
		Assert.Equal("level_5", Scene);
		// Reloading destroys the old GameManager, and the destroyed object compares false under
		// Unity's object equality.
		Assert.Null(GameObject.Find("GameManager"));
		Assert.False(before);

		// RestartLevel.restart also reloads the active scene, level_5.
		new RestartLevel().restart();
		Assert.Equal("level_5", Scene);
	}

	[Fact]
	public void NextLevelGoesOnUpToTheLastLevel()
	{
		BuildLevel(5).nextLevel();
		Assert.Equal("level_6", Scene);
		Assert.Equal(6, PlayerData.reference.currentLevel);

		// Level 90 is expected to be the last: nextLevel stays on it and leaves currentLevel at
		// 90.
		BuildLevel(90).nextLevel();
		Assert.Equal("level_90", Scene);
		Assert.Equal(90, PlayerData.reference.currentLevel);
	}

	[Fact]
	public void ChooseLevelLoadsOnlyAnUnlockedLevelOrBoss()
	{
		loadLevel loader = BuildLevel(1);
		// With two levels unlocked, level_3 is refused and the scene stays level_1.
		PlayerData.reference.unlockedLevels = 2;
		loader.chooseLevel("level_3");
		Assert.Equal("level_1", Scene);

		// Nineteen unlocked levels allow level_3 but not boss_2, which takes twenty.
		PlayerData.reference.unlockedLevels = 19;
		loader.chooseLevel("level_3");
		Assert.Equal("level_3", Scene);
		loader.chooseLevel("boss_2");
		Assert.Equal("level_3", Scene);

		PlayerData.reference.unlockedLevels = 20;
		loader.chooseLevel("boss_2");
		Assert.Equal("boss_2", Scene);
	}

	[Fact]
	public void ALevelStartReloadsTheSavedProgress()
	{
		BuildLevel(1);
		PlayerData.reference.unlockedLevels = 6;
		// Saving 6 and then setting the in-memory value to 1 shows that starting level 2 reads
		// progress from the save.
		PlayerData.reference.Save();
		PlayerData.reference.unlockedLevels = 1;
		BuildLevel(2);
		Assert.Equal(6, PlayerData.reference.unlockedLevels);
	}

	[Fact]
	public void TheBeginnerButtonAndTheHighlightSwap()
	{
		SwitchBackground button = null;
		Load("MainMenu", () =>
		{
			Make("UnlockManager").AddComponent<PlayerData>();
			GameObject canvas = Make("ButtonCanvas");
			canvas.AddComponent<Image>();
			canvas.AddComponent<TransperancyIMAGE>();
			button = Make("Play").AddComponent<SwitchBackground>();
		});
		Engine.Frame();
		// swapSprite toggles the canvas image between opaque and clear, and turns the fade
		// component off and on in step.
		button.swapSprite();
		Assert.Equal(1, Get<Image>("ButtonCanvas").color.a);
		Assert.False(Get<TransperancyIMAGE>("ButtonCanvas").enabled);
		button.swapSprite();
		Assert.Equal(0, Get<Image>("ButtonCanvas").color.a);
		Assert.True(Get<TransperancyIMAGE>("ButtonCanvas").enabled);

		// The beginner button loads level_1 only while exactly one level is unlocked.
		PlayerData.reference.unlockedLevels = 2;
		button.loadBeginnerLevel();
		Assert.Equal("MainMenu", Scene);
		PlayerData.reference.unlockedLevels = 1;
		button.loadBeginnerLevel();
		Assert.Equal("level_1", Scene);
	}

	[Fact]
	public void TheLoadScreenGoesToTheMainMenuAfterItsWait()
	{
		// With a one-second wait, the scene is still Loading after 50 frames and is MainMenu after
		// 62.
		Load("Loading", () => Make("Loader").AddComponent<LoadScreenTransition>().waitTime = 1);
		Frames(50);
		Assert.Equal("Loading", Scene);
		Frames(12);
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void EscapeClosesTheFirstOpenMenuThenLeavesTheLevelThenQuits()
	{
		Load("level_1", () =>
		{
			Make("GameManager").AddComponent<loadLevel>();
			Make("background").AddComponent<panZoomHandler>();
			Make("LevelSelectCanvas");
			Make("SettingsCanvas");
			Make("optionMenu");
		});
		// Each Escape press closes the first open menu, in this order: options, settings, level
		// select.
		foreach (string menu in new[] { "optionMenu", "SettingsCanvas", "LevelSelectCanvas" })
		{
			Assert.NotNull(GameObject.Find(menu));
			Level.Hold(KeyCode.Escape, 1);
			Assert.Null(GameObject.Find(menu));
		}
		// With no menu open, Escape in a level goes to MainMenu without quitting. In MainMenu it
		// asks to quit.
		Level.Hold(KeyCode.Escape, 1);
		Assert.Equal("MainMenu", Scene);
		Assert.False(Engine.QuitAsked);

		Load("MainMenu", () => Make("background").AddComponent<panZoomHandler>());
		Level.Hold(KeyCode.Escape, 1);
		Assert.True(Engine.QuitAsked);
	}

	[Fact]
	public void TheHudShowsTheLevelNumberAndTheVersion()
	{
		Load("level_7", () =>
		{
			Make("GameManager").AddComponent<gameManager>().level = 7;
			Make("LevelNumber").AddComponent<Text>().gameObject.AddComponent<LevelNumber>();
			Make("Version").AddComponent<Text>().gameObject.AddComponent<VersionText>();
		});
		Engine.Frame();
		Assert.Equal("Lv. 7", Get<Text>("LevelNumber").text);
		Assert.Equal("Version: 1.0", Get<Text>("Version").text);

		// Outside a level, with no gameManager, the level number text is empty.
		Load("MainMenu", () => Make("LevelNumber").AddComponent<Text>().gameObject.AddComponent<LevelNumber>());
		Engine.Frame();
		Assert.Equal("", Get<Text>("LevelNumber").text);
	}
}
