/*
 * Loads menu and level scenes with the menu, settings, volume, music, easter-egg, credits and
 * performance components, runs frames, and checks what each one shows, plays or stores. Persistent
 * values go through PlayerPrefs and the Restart helper, which lets a test check what carries over
 * to the next start. Several tests load a second scene on purpose to see which copy of a singleton
 * (Jukebox, menu music or game music) is kept and which is destroyed. BuildCamera sets up the
 * camera for the two frame-rate tests.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// Creates a scene object named VolumeSlider, which Get and the settings code find by name.
	/// </summary>
	static Slider VolumeSlider() { return Make("VolumeSlider").AddComponent<Slider>(); }

	[Fact]
	public void TheOptionsMenuStartsHiddenAndTheButtonFlipsIt()
	{
		displayOptionsMenu button = null;
		Load("level_1", () =>
		{
			(button = Make("OptionsButton").AddComponent<displayOptionsMenu>()).menu = Make("optionMenu");
			Make("background").AddComponent<panZoomHandler>();
		});
		// The first frame hides the options menu, even though it was created active.
		Engine.Frame();
		Assert.False(button.menu.activeSelf);
		button.showMenu();
		Assert.True(button.menu.activeSelf);
		button.showMenu();
		Assert.False(button.menu.activeSelf);

		// The back key closes the menu behind the button's back; the next press opens it again.
		button.showMenu();
		Level.Hold(KeyCode.Escape, 1);
		Assert.False(button.menu.activeSelf);
		button.showMenu();
		Assert.True(button.menu.activeSelf);
	}

	[Fact]
	public void TheSettingsBoxSetsTheVolumeLiveAndCloseSavesItForTheNextStart()
	{
		GameSettings settings = null;
		Load("MainMenu", () => { settings = Make("Settings").AddComponent<GameSettings>(); VolumeSlider(); });
		Engine.Frame();
		// With no saved preference the volume starts at 0.3, on both the slider and the listener.
		Assert.Equal(0.3f, Get<Slider>("VolumeSlider").value);
		Assert.Equal(0.3f, AudioListener.volume);

		settings.show = true;
		// The slider change reaches AudioListener.volume on the next frame. The box is drawn with
		// its title, label, reset and close controls in that order.
		Engine.Slide(0.7f);
		Engine.Frame();
		Assert.Equal(new[] { "", "Settings", "Volume:", "Reset Game", "Close" }, GUI.drawn.ConvertAll(d => d.text).ToArray());
		Assert.Equal(0.7f, AudioListener.volume);
		Engine.Click("Close");
		Engine.Frame();
		Assert.False(settings.show);

		// After Restart, the 0.7 chosen before Close is back in effect.
		Restart();
		Load("MainMenu", () => { settings = Make("Settings").AddComponent<GameSettings>(); VolumeSlider(); });
		Engine.Frame();
		Assert.Equal(0.7f, AudioListener.volume);
		Get<Slider>("VolumeSlider").value = 0.1f;
		// displaySettings puts the saved 0.7 back on the slider and discards the unsaved 0.1.
		settings.displaySettings();
		Assert.Equal(0.7f, Get<Slider>("VolumeSlider").value);
		Get<Slider>("VolumeSlider").value = 0.2f;
		// updateVolume, by contrast, reads the slider and applies 0.2 at once.
		settings.updateVolume();
		Assert.Equal(0.2f, AudioListener.volume);
	}

	[Fact]
	public void TheVolumeSliderStartsFromTheSavedVolumeAndSavesWhenHidden()
	{
		PlayerPrefs.SetFloat("volume", 0.4f);
		Load("MainMenu", () => VolumeSlider().gameObject.AddComponent<VolumeHandler>());
		Engine.Frame();
		Assert.Equal(0.4f, Get<Slider>("VolumeSlider").value);
		Get<Slider>("VolumeSlider").value = 0.9f;
		// The 0.9 expected after Restart is the value the slider held when it was hidden.
		GameObject.Find("VolumeSlider").SetActive(false);
		PlayerPrefs.SetFloat("volume", 0);
		Restart();
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("volume"));
	}

	[Fact]
	public void TheJukeboxPlaysTrackAfterTrackAndOneSurvivesSceneLoads()
	{
		// Two half-second clips, so 40 frames are enough for both to have been played.
		AudioClip[] music = { new AudioClip { name = "a", length = 0.5f }, new AudioClip { name = "b", length = 0.5f } };
		Jukebox first = null;
		Load("MainMenu", () =>
		{
			GameObject box = Make("Jukebox");
			box.AddComponent<AudioSource>();
			(first = box.AddComponent<Jukebox>()).myMusic = music;
		});
		Engine.Frame();
		AudioSource player = first.GetComponent<AudioSource>();
		Assert.True(player.isPlaying);
		Assert.False(player.loop);
		Assert.Contains(player.clip, music);
		Frames(40);
		Assert.Equal(2, player.played.Count);

		// The new scene brings its own Jukebox, which is expected to be destroyed so that the
		// first instance stays the only one.
		Load("level_1", () =>
		{
			GameObject box = Make("Jukebox");
			box.AddComponent<AudioSource>();
			box.AddComponent<Jukebox>().myMusic = music;
		});
		Assert.Single(Object.FindObjectsOfType<Jukebox>());
		Assert.Same(first, Jukebox.Instance);
	}

	[Fact]
	public void GameAndMenuMusicReplaceEachOtherAndOneOfEachSurvivesLoads()
	{
		System.Action menu = () => Make("MenuMusic").AddComponent<s_MenuMusic>();
		System.Action game = () =>
		{
			GameObject music = Make("GameMusic");
			music.AddComponent<AudioSource>();
			music.AddComponent<s_GameMusic>();
		};
		Load("MainMenu", menu);
		// Loading MapSelection with another MenuMusic still leaves a single copy.
		Load("MapSelection", menu);
		Assert.Single(Object.FindObjectsOfType<s_MenuMusic>());
		// Entering a level removes the menu music.
		Load("level_1", game);
		Assert.Null(GameObject.Find("MenuMusic"));
		Engine.Frame();
		s_GameMusic kept = s_GameMusic.Instance;
		Assert.True(kept.GetComponent<AudioSource>().loop);
		// A second level keeps the first GameMusic instance and discards the new one. Returning to
		// MainMenu then removes the game music.
		Load("level_2", game);
		Assert.Same(kept, Object.FindObjectsOfType<s_GameMusic>()[0]);
		Assert.Single(Object.FindObjectsOfType<s_GameMusic>());
		Load("MainMenu", menu);
		Assert.Null(GameObject.Find("GameMusic"));
		Assert.NotNull(GameObject.Find("MenuMusic"));
	}

	[Fact]
	public void TheFlowerSequenceUnlocksTheGraffiti()
	{
		FlowerInteraction flowers = null;
		Load("MainMenu", () =>
		{
			flowers = Make("Flowers").AddComponent<FlowerInteraction>();
			foreach (string name in new[] { "GraffitiEnabled", "Graffiti", "Graffiti (1)" }) Make(name).AddComponent<Text>().enabled = false;
		});
		Engine.Frame();
		// The nineteen inputs, entered in one run, set the graffiti preference and enable the
		// graffiti texts.
		foreach (string input in "u u d d l r l r b u u d d l r l r b a".Split(' ')) flowers.Clicked(input);
		Assert.Equal(1, PlayerPrefs.GetInt("graffiti"));
		Assert.True(Get<Text>("GraffitiEnabled").enabled);
		Assert.True(Get<Text>("Graffiti (1)").enabled);
	}

	[Fact]
	public void AWrongFlowerStartsOverAndTheGraffitiShowsOnlyWhileUnlocked()
	{
		FlowerInteraction flowers = null;
		GameModifiers modifiers = null;
		Load("MainMenu", () =>
		{
			flowers = Make("Flowers").AddComponent<FlowerInteraction>();
			Make("GraffitiEnabled").AddComponent<Text>();
			Make("Graffiti").AddComponent<Text>().gameObject.AddComponent<Graffiti>();
			modifiers = Make("Modifiers").AddComponent<GameModifiers>();
		});
		Engine.Frame();
		Assert.False(Get<Text>("Graffiti").enabled);
		// The x input breaks the sequence, so the inputs after it do not complete it and the
		// preference stays 0.
		foreach (string input in "u u d x d l r l r b a".Split(' ')) flowers.Clicked(input);
		Assert.Equal(0, PlayerPrefs.GetInt("graffiti"));

		PlayerPrefs.SetInt("graffiti", 1);
		// With the preference at 1, a freshly loaded Graffiti text shows itself.
		Load("MainMenu", () => Make("Graffiti").AddComponent<Text>().gameObject.AddComponent<Graffiti>());
		Engine.Frame();
		Assert.True(Get<Text>("Graffiti").enabled);

		// toggleGlowHax flips the glowHax preference between 1 and 0, and setGlowHax sets it
		// directly.
		modifiers.toggleGlowHax();
		Assert.Equal(1, PlayerPrefs.GetInt("glowHax"));
		modifiers.toggleGlowHax();
		Assert.Equal(0, PlayerPrefs.GetInt("glowHax"));
		modifiers.setGlowHax(1);
		Assert.Equal(1, PlayerPrefs.GetInt("glowHax"));
	}

	[Fact]
	public void GameModifiersClearTheGraffitiAndTheGlowHaxTextFadesAway()
	{
		GlowHaxText text = null;
		PlayerPrefs.SetInt("graffiti", 1);
		PlayerPrefs.SetInt("glowHax", 1);
		Load("MainMenu", () =>
		{
			Make("Modifiers").AddComponent<GameModifiers>();
			text = Make("GlowHaxText").AddComponent<Text>().gameObject.AddComponent<GlowHaxText>();
		});
		// On start, GameModifiers clears the graffiti preference, and the glow text starts hidden.
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("graffiti"));
		Assert.False(text.GetComponent<Text>().enabled);

		// With glowHax at 1 the message reads enabled. Then 25 frames of 0.1 s bring its alpha to
		// 0.5, and 26 more hide it.
		text.toggleText();
		Assert.Equal("Glow HAX enabled.", text.GetComponent<Text>().text);
		Frames(25, 0.1f);
		Assert.Equal(0.5f, text.GetComponent<Text>().color.a, 2);
		Frames(26, 0.1f);
		Assert.False(text.GetComponent<Text>().enabled);

		PlayerPrefs.SetInt("glowHax", 0);
		// Toggling again shows the disabled message at full alpha, and setText replaces the text
		// as given.
		text.toggleText();
		Assert.Equal("Glow HAX disabled.", text.GetComponent<Text>().text);
		Assert.Equal(1, text.GetComponent<Text>().color.a);
		text.setText("hello");
		Assert.Equal("hello", text.GetComponent<Text>().text);
	}

	[Fact]
	public void TheCreditsScrollThenReturnToTheMainMenu()
	{
		Credits credits = null;
		Load("Credits", () => (credits = Make("Credits").AddComponent<Credits>()).style = new GUIStyle());
		// After 60 frames the credits use 48-point text, with the block's top at y 972 on its way
		// up.
		Frames(60);
		Assert.Equal(48, credits.style.fontSize);
		Assert.Equal(972, GUI.drawn[0].rect.y, 1);
		Assert.Contains("THANK YOU FOR PLAYING", GUI.drawn[0].text);
		// The credits last beyond 14 × 60 more frames and hand over to MainMenu within two frames
		// after that.
		Frames(14 * 60);
		Assert.Equal("Credits", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Frames(2);
		Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

		Load("Credits", () => (credits = Make("Credits").AddComponent<Credits>()).style = new GUIStyle());
		// backToMainMenu leaves at once, without waiting for the scroll.
		credits.backToMainMenu();
		Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	/// <summary>A level whose main camera has antialiasing and the performance monitor, with or without the frame limiter.</summary>
	static Antialiasing BuildCamera(bool limiter)
	{
		Load("level_1", () =>
		{
			GameObject camera = Make("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<Antialiasing>();
			if (limiter) camera.AddComponent<FPSLimiter>();
			camera.AddComponent<PerformanceMonitor>();
		});
		return Get<Antialiasing>("Main Camera");
	}

	[Fact]
	public void SlowFramesPileUpUntilAntialiasingGoesOffForGood()
	{
		Antialiasing antialiasing = BuildCamera(true);
		// With the limiter the target rate is 60. Twenty-nine slow 0.05 s frames, one fast 0.01 s
		// frame and three more slow ones leave antialiasing on, and the next slow frame turns it
		// off.
		Frames(29, 0.05f);
		Assert.Equal(60, Application.targetFrameRate);
		Engine.Frame(0.01f);
		Frames(3, 0.05f);
		Assert.True(antialiasing.enabled);
		Engine.Frame(0.05f);
		Assert.False(antialiasing.enabled);
		// Fast frames afterwards do not turn it back on.
		Frames(20, 0.01f);
		Assert.False(antialiasing.enabled);
	}

	[Fact]
	public void WithoutALimiterFramesAreMeasuredAgainstThirtyPerSecond()
	{
		Antialiasing antialiasing = BuildCamera(false);
		// Without a limiter, 0.05 s frames are slower than 1/30 s, so thirty of them turn
		// antialiasing off, while thirty 0.001 s frames keep it on.
		Frames(30, 0.001f);
		Assert.True(antialiasing.enabled);
		Frames(30, 0.05f);
		Assert.False(antialiasing.enabled);
	}
}
