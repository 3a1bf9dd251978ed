// The host's part, as Unity's player would play it: builds a level scene's objects when the scene
// loads, loads level_1, then reads one command a line from standard input and prints the game's
// state after each.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// What the game saves through persistentDataPath, such as the PlayerPrefs file, goes to a save
// folder beside the program, so it carries over from one run to the next.
Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
// MainMenu, MapSelection, Credits and level_1 to level_90.
SceneManager.sceneCountInBuildSettings = 93;
// The handler is registered before the first LoadScene because the load raises sceneLoaded once,
// inside that call. Substring(6) skips the six characters of level_, so level_12 builds level 12,
// while MainMenu, MapSelection and Credits build nothing.
SceneManager.sceneLoaded += scene =>
{
	if (scene.name.StartsWith("level_")) Level.Build(int.Parse(scene.name.Substring(6)));
};
SceneManager.LoadScene("level_1");
// One frame runs so that every built script has had Start before the first status is printed.
Level.Wait(1);
Console.WriteLine(Level.Status());

string line;
// Reading stops at the end of input or once the game calls Application.Quit.
while (!Engine.QuitAsked && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Blank or space-only lines are skipped without printing a status.
	if (words.Length == 0) continue;
	// int.Parse throws on a count that is not a whole number, which ends the program. Only left,
	// right and wait use the count: "left 30" holds the left arrow for 30 frames, while up, space
	// and escape always last one frame.
	int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
	switch (words[0])
	{
		case "left": Level.Hold(KeyCode.LeftArrow, frames); break;
		case "right": Level.Hold(KeyCode.RightArrow, frames); break;
		case "up": Level.Hold(KeyCode.UpArrow, 1); break;
		case "space": Level.Hold(KeyCode.Space, 1); break;
		case "escape": Level.Hold(KeyCode.Escape, 1); break;
		case "wait": Level.Wait(frames); break;
		case "star":
		case "wall":
		case "nest": Level.Touch(words[0]); break;
		// continue skips the status line, so an unknown command prints only the error.
		default: Console.WriteLine("unknown command: " + words[0]); continue;
	}
	Console.WriteLine(Level.Status());
}

/// <summary>A level scene as the editor would hold it, and the player's input on it.</summary>
public static class Level
{
	public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>Builds the objects of level_N, with the inspector values the scripts need.</summary>
	public static void Build(int level)
	{
		GameObject manager = Make("GameManager");
		gameManager game = manager.AddComponent<gameManager>();
		game.level = level;
		game.lives = 3;
		game.winSound = Clip("win");
		manager.AddComponent<LevelScore>();
		manager.AddComponent<loadLevel>();
		Make("UnlockManager").AddComponent<PlayerData>();
		GameObject music = Make("GameMusic");
		music.AddComponent<s_GameMusic>();
		music.AddComponent<SoundEffects>();

		Transform ui = Make("UI").transform;
		for (int i = 1; i <= 3; i++) Make("Lives" + i, ui).AddComponent<Image>();
		for (int i = 1; i <= 3; i++) Make("Score" + i, ui).AddComponent<Image>().enabled = false;
		Make("ScoreNumber", ui).AddComponent<Text>();
		Make("OptionsButton", ui).AddComponent<Button>();
		GameObject win = Make("winScreen", ui);
		WinScreenScore winScore = win.AddComponent<WinScreenScore>();
		// Resources.Load gives null when no feather file sits under Resources/Images in the build
		// output.
		winScore.feather = Resources.Load("Images/feather", typeof(Sprite)) as Sprite;
		winScore.featherSound = Clip("feather");
		for (int i = 1; i <= 3; i++)
		{
			Make("feather" + i, win.transform).AddComponent<Image>();
			GameObject glow = Make("ScoreGlow" + i, win.transform);
			glow.AddComponent<Image>().enabled = false;
			glow.AddComponent<ScoreGlow>();
		}
		Make("ScoreNumberWin", win.transform).AddComponent<Text>().enabled = false;
		// Status reports the win and loss screens by whether GameObject.Find sees them, and Find
		// only finds active objects, so both screens start out reported as hidden.
		win.SetActive(false);
		Make("lossScreen", ui).SetActive(false);

		GameObject camera = Make("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraScaling>();
		Make("EventSystem").AddComponent<EventSystem>();
		((RectTransform)Make("gameAreaCanvas").transform).sizeDelta = new Vector2(4000, 2000);
		Make("background").AddComponent<panZoomHandler>();

		GameObject egg = Make("Egg", null, -500, -300);
		egg.tag = "Player";
		egg.AddComponent<eggMovement>();
		egg.AddComponent<SpriteRenderer>();
		egg.AddComponent<Animator>();
		egg.AddComponent<Rigidbody2D>();
		egg.AddComponent<CircleCollider2D>();
		Make("eggMesh", egg.transform).AddComponent<MeshRenderer>();
		GameObject touch = Make("touch", egg.transform);
		touch.AddComponent<eggTouchResponder>();
		touch.AddComponent<CircleCollider2D>();
		touch.AddComponent<Rigidbody2D>();

		GameObject nest = Make("Nest", null, 500, 300);
		nest.tag = "Finish";
		nest.AddComponent<BoxCollider2D>();
		GameObject star = Make("Star", null, 0, 100);
		star.AddComponent<CollideStar>().impact = Clip("star");
		star.AddComponent<CircleCollider2D>();
		GameObject wall = Make("Wall", null, -500, 0);
		wall.tag = "InteriorWall";
		wall.AddComponent<BoxCollider2D>();
	}

	public static void Wait(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	public static void Hold(KeyCode key, int frames)
	{
		// Press marks the key as going down on the next frame, so GetKeyDown is true only in the
		// first held frame, while GetKey is true in all of them. With 0 frames no frame runs, and
		// no script sees the key.
		Engine.Press(key);
		Wait(frames);
		Engine.Release(key);
	}

	/// <summary>Delivers the contact the physics engine would report between the egg and the Star, Wall or Nest, then runs a frame.</summary>
	public static void Touch(string name)
	{
		// The first letter is capitalized, so star finds Star. Find skips inactive and destroyed
		// objects; if either object is missing, nothing is sent, but the frame still runs.
		GameObject egg = GameObject.Find("Egg"), other = GameObject.Find(char.ToUpper(name[0]) + name.Substring(1));
		if (egg != null && other != null)
		{
			// The wall gets collision messages, with the other collider wrapped in a Collision2D;
			// star and nest get trigger messages with the bare collider. Each side gets one
			// message, the egg first.
			if (other.tag == "InteriorWall")
			{
				egg.SendMessage("OnCollisionEnter2D", new Collision2D(other.GetComponent<Collider2D>()));
				other.SendMessage("OnCollisionEnter2D", new Collision2D(egg.GetComponent<Collider2D>()));
			}
			else
			{
				egg.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
				other.SendMessage("OnTriggerEnter2D", egg.GetComponent<Collider2D>());
			}
		}
		Wait(1);
	}

	public static string Status()
	{
		string status = "scene " + SceneManager.GetActiveScene().name;
		// A destroyed object tests false, so each part drops out once its object is gone, for
		// example after a scene change.
		if (eggMovement.reference) status += " | egg " + eggMovement.reference.getState() + ", health " + eggMovement.reference.health;
		if (gameManager.reference) status += " | lives " + gameManager.reference.lives + " | score " + gameManager.reference.GetComponent<LevelScore>().getScore();
		if (PlayerData.reference) status += " | unlocked " + PlayerData.reference.unlockedLevels;
		status += " | win screen " + (GameObject.Find("winScreen") ? "shown" : "hidden");
		return status + " | loss screen " + (GameObject.Find("lossScreen") ? "shown" : "hidden");
	}
}
