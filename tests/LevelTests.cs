/*
 * Plays level 1, and once level 4, through key holds, touches and waits, then checks the egg's
 * state, heading, health, lives, score and the win screen that follow. The Egg and Heading helpers
 * read eggMovement.reference and a transform's facing, and most assertions build on them. The
 * steps in each test depend on order. The egg must be rolled with UpArrow before walls, stars or
 * the nest have any effect, and lives are checked only after Level.Wait has let a splat play out.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : EngineTest
{
	static eggMovement Egg { get { return eggMovement.reference; } }

	/// <summary>
	/// Angle of the transform's up vector from world +y in degrees, positive counter-clockwise: up
	/// (0,1) gives 0 and up (1,0) gives -90.
	/// </summary>
	static float Heading(Transform t) { return Mathf.Atan2(-t.up.x, t.up.y) * Mathf.Rad2Deg; }

	[Fact]
	public void TheKeysTurnRollAndSplatTheEgg()
	{
		PlayLevel(1);
		Assert.Equal(EggState.Idle, Egg.getState());
		Assert.Equal(new Vector2(-500, -300), (Vector2)Camera.main.transform.position);

		// Sixty frames of LeftArrow turn the egg to +50 degrees. The 120 frames of RightArrow that
		// follow swing it 100 degrees, to -50.
		Level.Hold(KeyCode.LeftArrow, 60);
		Assert.Equal(50, Heading(Egg.transform), 1);
		Level.Hold(KeyCode.RightArrow, 120);
		Assert.Equal(-50, Heading(Egg.transform), 1);

		// One UpArrow frame throws the egg along its heading at speed 20. It also swaps the sprite
		// for the 3D mesh and makes the camera follow the egg.
		Level.Hold(KeyCode.UpArrow, 1);
		Vector2 v = Egg.GetComponent<Rigidbody2D>().velocity;
		Assert.Equal(EggState.Rolled, Egg.getState());
		Assert.Equal(20, v.magnitude, 2);
		Assert.Equal(-50, Mathf.Atan2(-v.x, v.y) * Mathf.Rad2Deg, 1);
		Assert.True(Get<MeshRenderer>("eggMesh").enabled);
		Assert.False(Egg.GetComponent<SpriteRenderer>().enabled);
		Assert.Same(Egg.gameObject, Camera.main.GetComponent<CameraScaling>().cameraTarget);

		// Moving right at (10,0) gives Atan2(-10,0) = -90, so the egg is expected to turn and face
		// its velocity on the next frame.
		Egg.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
		Engine.Frame();
		Assert.Equal(-90, Heading(Egg.transform), 1);

		Level.Hold(KeyCode.Space, 1);
		Assert.Equal(EggState.Splat, Egg.getState());
	}

	[Fact]
	public void WallsCrackTheEggAndEachSplatCostsALife()
	{
		PlayLevel(1);
		// An idle egg takes no wall damage, so health stays at 5.
		Level.Touch("wall");
		Assert.Equal(5u, Egg.health);

		Level.Hold(KeyCode.UpArrow, 1);
		// Each wall hit on a rolled egg costs one health point and shows the next crack texture.
		// After this hit, four more take health from 4 to 0 and splat the egg.
		Level.Touch("wall");
		Assert.Equal(4u, Egg.health);
		Assert.Equal("crack_1_egg_med_1024", Get<MeshRenderer>("eggMesh").material.mainTexture.name);
		for (int i = 0; i < 4; i++) Level.Touch("wall");
		Assert.Equal(EggState.Splat, Egg.getState());
		Assert.True(Played("GameMusic", "Dead"));
		Assert.True(Egg.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BigSplat"));
		Assert.Equal(Vector2.zero, Egg.GetComponent<Rigidbody2D>().velocity);

		// After 62 frames the splat resolves: one of three lives is gone and its icon hidden, and
		// the egg is back at the start with full health and the uncracked texture.
		Level.Wait(62);
		Assert.Equal(2, gameManager.reference.lives);
		Assert.False(Get<Image>("Lives3").enabled);
		Assert.Equal(EggState.Idle, Egg.getState());
		Assert.Equal(5u, Egg.health);
		Assert.Equal(new Vector3(-500, -300, 0), Egg.transform.position);
		Assert.Equal("crack_0_egg_small_1024", Get<MeshRenderer>("eggMesh").material.mainTexture.name);
		Level.Hold(KeyCode.UpArrow, 1);
		Assert.Equal(20, Egg.GetComponent<Rigidbody2D>().velocity.magnitude, 2);

		// Two more thrown-and-tapped splats use up lives 2 and 1. That leaves the loss screen up
		// and the options button disabled.
		for (int life = 2; life >= 1; life--)
		{
			Level.Hold(KeyCode.UpArrow, 1);
			Level.Hold(KeyCode.Space, 1);
			Level.Wait(62);
		}
		Assert.False(Get<Image>("Lives2").enabled);
		Assert.False(Get<Image>("Lives1").enabled);
		Assert.NotNull(GameObject.Find("lossScreen"));
		Assert.False(Get<Button>("OptionsButton").enabled);
		Assert.Equal(EggState.Splat, Egg.getState());
	}

	[Fact]
	public void TheNestWinsTheLevelAndTheWinScreenShowsTheFeathers()
	{
		PlayLevel(1);
		// The nest ignores an idle egg.
		Level.Touch("nest");
		Assert.Equal(EggState.Idle, Egg.getState());

		Level.Hold(KeyCode.UpArrow, 1);
		Level.Touch("star");
		// A rolled egg reaching the nest with one star is snapped to the nest position. The win
		// unlocks level 2, records score 1 for level 1 and writes it to data.dat.
		Level.Touch("nest");
		Assert.Equal(EggState.Nested, Egg.getState());
		Assert.Equal(new Vector3(500, 312, 0), Egg.transform.position);
		Assert.True(Played("GameMusic", "win"));
		Assert.Equal(2, PlayerData.reference.unlockedLevels);
		Assert.Equal(1, PlayerData.reference.Scores[0]);
		Assert.Contains("\"levelProgress\":2,\"versionNum\":2,\"scores\":[1,", System.IO.File.ReadAllText(dataPath + "/data.dat"));
		Assert.NotNull(GameObject.Find("winScreen"));
		Assert.False(Get<Button>("OptionsButton").enabled);

		// The win screen reveals feathers over 0.1-second frames. The first feather and its sound
		// come after one frame and its glow is scaled up by the next. The third feather shows
		// after four more frames, by which point the unearned second slot has no sprite and the
		// first glow has given way to the second.
		Engine.Frame(0.1f);
		Assert.True(Get<Image>("feather1").enabled);
		Assert.Equal("feather", Get<Image>("feather1").sprite.name);
		Assert.True(Played("GameMusic", "feather"));
		Assert.False(Get<Image>("feather2").enabled);
		Engine.Frame(0.1f);
		Assert.True(Get<RectTransform>("ScoreGlow1").localScale.x > 30);
		Frames(4, 0.1f);
		Assert.True(Get<Image>("feather3").enabled);
		Assert.Null(Get<Image>("feather2").sprite);
		Assert.Null(GameObject.Find("ScoreGlow1"));
		Assert.NotNull(GameObject.Find("ScoreGlow2"));
	}

	[Fact]
	public void AWinKeepsTheBestScoreAndABonusLevelScoresApart()
	{
		PlayLevel(1);
		// The current score of 5 beats the stored 3, so the best score becomes 5 and the win
		// screen prints x5.
		PlayerData.reference.Scores[0] = 3;
		gameManager.reference.GetComponent<LevelScore>().score = 5;
		Level.Hold(KeyCode.UpArrow, 1);
		Level.Touch("nest");
		Engine.Frame();
		Assert.Equal(5, PlayerData.reference.Scores[0]);
		Assert.Equal("x5", Get<Text>("ScoreNumberWin").text);

		PlayLevel(4);
		// As a bonus level, the win goes to bonusScores[3] for level 4 and leaves Scores[3] at 0.
		// It also leaves unlockedLevels at 2.
		gameManager.reference.regularLevel = false;
		Level.Hold(KeyCode.UpArrow, 1);
		Level.Touch("star");
		Level.Touch("nest");
		Assert.Equal(1, PlayerData.reference.bonusScores[3]);
		Assert.Equal(0, PlayerData.reference.Scores[3]);
		Assert.Equal(2, PlayerData.reference.unlockedLevels);
	}

	[Fact]
	public void OnlyTheRolledEggCollectsStars()
	{
		PlayLevel(1);
		// An idle egg passes the star without scoring, and the star object stays in the scene.
		Level.Touch("star");
		Assert.Equal(0, gameManager.reference.GetComponent<LevelScore>().getScore());
		Assert.NotNull(GameObject.Find("Star"));

		Level.Hold(KeyCode.UpArrow, 1);
		Level.Touch("star");
		Assert.Equal(1, gameManager.reference.GetComponent<LevelScore>().getScore());
		Assert.True(Get<Image>("Score1").enabled);
		Assert.True(Played("GameMusic", "star"));
		Assert.Null(GameObject.Find("Star"));
	}

	[Fact]
	public void FromFourStarsTheScoreShowsAsACount()
	{
		PlayLevel(1);
		LevelScore score = gameManager.reference.GetComponent<LevelScore>();
		// Starting from 3, the fourth star switches the display from star icons to the x4 count
		// text.
		score.setScore(3);
		Level.Hold(KeyCode.UpArrow, 1);
		Level.Touch("star");
		Assert.Equal("x4", Get<Text>("ScoreNumber").text);
		Assert.True(Get<Text>("ScoreNumber").enabled);
		Assert.False(Get<Image>("Score2").enabled);
		Assert.False(Get<Image>("Score3").enabled);
	}
}
