/*
 * Drives the level-select map, its locked and scored level buttons and the pause-holding
 * ToggleMenu through scene loads and simulated frames, then checks what the tiles, arrows and time
 * scale show. BuildMap builds ten numbered tiles under an inactive canvas that carries LevelLoader
 * and ToggleMenu. Each test writes PlayerData.reference fields before calling toggle, so the page
 * is laid out from that progress. Tile and Part find tiles by name, and they rely on each tile
 * keeping its number, lock and three feather children.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : EngineTest
{
	/// <summary>
	/// Shared default feather sprite. A tile with an unearned feather is expected to show this very
	/// instance, and the test checks it by reference.
	/// </summary>
	static Sprite empty = new Sprite { name = "empty" };

	/// <summary>The map screen: a closed level select of ten tiles with its arrows, over a background.</summary>
	static ToggleMenu BuildMap()
	{
		ToggleMenu menu = null;
		Load("MapSelection", () =>
		{
			Make("UnlockManager").AddComponent<PlayerData>();
			Make("background").AddComponent<panZoomHandler>();
			GameObject canvas = Make("LevelSelectCanvas");
			LevelLoader loader = canvas.AddComponent<LevelLoader>();
			loader.leftButton = Make("left", canvas.transform);
			loader.leftButton.AddComponent<Button>();
			loader.rightButton = Make("right", canvas.transform);
			loader.rightButton.AddComponent<Button>();
			for (int i = 1; i <= 10; i++)
			{
				GameObject tile = Make("tile" + i, canvas.transform);
				LevelThumbInitialise thumb = tile.AddComponent<LevelThumbInitialise>();
				thumb.position = i;
				thumb.defaultSprite = empty;
				tile.AddComponent<Image>();
				tile.AddComponent<Button>();
				Make("number", tile.transform).AddComponent<Text>();
				Make("lock", tile.transform).AddComponent<Image>();
				for (int f = 1; f <= 3; f++) Make("feather" + f, tile.transform).AddComponent<Image>();
			}
			menu = canvas.AddComponent<ToggleMenu>();
			// The canvas starts inactive, so the later toggle call is what opens the menu and
			// fills the tiles.
			canvas.SetActive(false);
		});
		Engine.Frame();
		return menu;
	}

	static GameObject Tile(int position) { return GameObject.Find("tile" + position); }
	static Image Part(int position, string name) { return Tile(position).transform.FindChild(name).GetComponent<Image>(); }

	[Fact]
	public void OpeningTheLevelSelectShowsThePageOfTheLastLevelPlayed()
	{
		ToggleMenu menu = BuildMap();
		// Level 13 lies on the second page of ten, so the tiles show 11 to 20 and tile 3 uses the
		// act_2 picture. Scores[10] is level 11, so tile 1 shows two feathers and the empty sprite
		// in the third slot.
		PlayerData.reference.currentLevel = 13;
		// With 15 levels unlocked, tile 5 (level 15) is playable and tile 6 (level 16) is locked,
		// with its button off and its feathers hidden. At this progress the right arrow is left
		// non-interactable.
		PlayerData.reference.unlockedLevels = 15;
		PlayerData.reference.Scores[10] = 2;
		menu.toggle();

		Assert.Equal("11", Tile(1).GetComponentInChildren<Text>().text);
		Assert.Equal("20", Tile(10).GetComponentInChildren<Text>().text);
		Assert.Equal("act_2", Tile(3).GetComponent<Image>().sprite.name);
		Assert.Equal("feather", Part(1, "feather2").sprite.name);
		Assert.Same(empty, Part(1, "feather3").sprite);
		Assert.False(Part(5, "lock").enabled);
		Assert.True(Tile(5).GetComponent<Button>().enabled);
		Assert.True(Part(6, "lock").enabled);
		Assert.False(Tile(6).GetComponent<Button>().enabled);
		Assert.False(Part(6, "feather1").enabled);
		Assert.False(GameObject.Find("right").GetComponent<Button>().interactable);
		Assert.NotNull(GameObject.Find("left"));

		// Loading from tile 2 on page 2 goes to level 12 and records 12 as the current level.
		Tile(2).GetComponent<LevelThumbInitialise>().LoadLevel();
		Assert.Equal("level_12", SceneManager.GetActiveScene().name);
		Assert.Equal(12, PlayerData.reference.currentLevel);
	}

	[Fact]
	public void TheArrowsTurnPagesWithinOneToNine()
	{
		ToggleMenu menu = BuildMap();
		// The menu opens on page 1 here, where the left arrow is removed and the right one stays
		// usable.
		PlayerData.reference.unlockedLevels = 11;
		menu.toggle();
		LevelLoader loader = menu.GetComponent<LevelLoader>();
		Assert.Null(GameObject.Find("left"));
		Assert.True(GameObject.Find("right").GetComponent<Button>().interactable);

		// Going back from page 1 leaves the page at 1, its lower bound.
		loader.PreviousPage();
		Assert.Equal(1, loader.page);
		// Page 2 starts at level 11, so with eleven levels unlocked only its first tile is
		// unlocked.
		loader.NextPage();
		Assert.Equal("12", Tile(2).GetComponentInChildren<Text>().text);
		Assert.False(Part(1, "lock").enabled);
		Assert.True(Part(2, "lock").enabled);
		// Eight more turns reach page 9, the upper bound, where the right arrow is gone and tile 1
		// shows act_9.
		for (int i = 0; i < 8; i++) loader.NextPage();
		Assert.Equal(9, loader.page);
		Assert.Null(GameObject.Find("right"));
		Assert.Equal("act_9", Tile(1).GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void ALockedLevelButtonIsGreyAndAnUnlockedOneShowsItsHighScore()
	{
		CheckUnlockedLevel second = null, fifth = null;
		Load("MapSelection", () =>
		{
			Make("UnlockManager").AddComponent<PlayerData>();
			Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
			second = Make("level2").AddComponent<CheckUnlockedLevel>();
			second.level = 2;
			second.gameObject.AddComponent<Image>();
			fifth = Make("level5").AddComponent<CheckUnlockedLevel>();
			fifth.level = 5;
			fifth.gameObject.AddComponent<Image>();
		});
		// Progress is set before the frame in which the two buttons are checked.
		PlayerData.reference.unlockedLevels = 2;
		// Scores[1] belongs to level 2. The drawn list must hold exactly one label, so the locked
		// fifth button draws none.
		PlayerData.reference.Scores[1] = 3;
		Engine.Frame();

		Assert.Equal(Color.gray, fifth.GetComponent<Image>().color);
		Assert.Equal(Color.white, second.GetComponent<Image>().color);
		Assert.Equal(new[] { "High Score: 3" }, GUI.drawn.ConvertAll(d => d.text).ToArray());
	}

	[Fact]
	public void ABackgroundClickClosesAMenuThatCanLoseFocusAndPausingMenusHoldTime()
	{
		ToggleMenu options = null, settings = null;
		Load("level_1", () =>
		{
			Make("background").AddComponent<panZoomHandler>();
			options = Make("optionMenu").AddComponent<ToggleMenu>();
			settings = Make("SettingsCanvas").AddComponent<ToggleMenu>();
			// Both menus pause, so time stays at 0 while either of them is open.
			options.pauseWhileActive = settings.pauseWhileActive = true;
			// Only the settings menu refuses to close on a background click.
			settings.canLoseFocus = false;
		});
		Engine.Frame();
		Assert.Equal(0, Time.timeScale);

		Get<panZoomHandler>("background").OnPointerClick(new PointerEventData());
		Assert.False(options.gameObject.activeSelf);
		Assert.True(settings.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);

		// Closing the last pausing menu brings time back to 1.
		settings.closeIfOpen();
		Assert.Equal(1, Time.timeScale);
	}
}
