/*
 * Checks the hazards that act on the egg: breakable walls, lightning, streams, paired holes, noisy
 * walls, the snake and the feather. Each test builds its pieces on level 1, then sends collision
 * or trigger messages carrying the egg's collider. It then reads the egg's state, position or
 * velocity, the renderer's alpha and the clips recorded on AudioSource objects.
 */
using UnityEngine;
using Xunit;

public class HazardTests : EngineTest
{
	/// <summary>
	/// The egg is reached through eggMovement.reference, while its collider is looked up by the
	/// "Egg" object name on every use.
	/// </summary>
	static eggMovement Egg { get { return eggMovement.reference; } }
	static Collider2D EggCollider { get { return Get<Collider2D>("Egg"); } }

	static void Hit(GameObject piece) { piece.SendMessage("OnCollisionEnter2D", new Collision2D(EggCollider)); }

	/// <summary>
	/// Holds the up arrow, then zeroes the egg's velocity, so later position and velocity checks
	/// start from rest.
	/// </summary>
	static void Roll()
	{
		Level.Hold(KeyCode.UpArrow, 1);
		Egg.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	}

	[Fact]
	public void ABreakableWallSplatsTheEggAndFadesAway()
	{
		Sprite brittle = new Sprite();
		GameObject breakable = null, solid = null;
		PlayLevel(1, () =>
		{
			breakable = Make("breakable");
			breakable.AddComponent<SpriteRenderer>();
			breakable.AddComponent<Destructable>().brittleSprite = brittle;
			solid = Make("solid");
			solid.AddComponent<SpriteRenderer>();
			Destructable d = solid.AddComponent<Destructable>();
			d.brittleSprite = brittle;
			d.shouldBreak = false;
		});
		// Only the wall that breaks shows the brittle sprite from the start.
		Assert.Same(brittle, breakable.GetComponent<SpriteRenderer>().sprite);
		Assert.Null(solid.GetComponent<SpriteRenderer>().sprite);

		// A hit while the egg is idle leaves it idle; after Roll, the breakable wall splats it.
		Hit(breakable);
		Assert.Equal(EggState.Idle, Egg.getState());
		Roll();
		Hit(breakable);
		Hit(solid);
		Assert.Equal(EggState.Splat, Egg.getState());
		// One 0.1 s frame brings its alpha to 0.2. By 0.4 s the breakable wall is destroyed, while
		// the solid one remains.
		Engine.Frame(0.1f);
		Assert.Equal(0.2f, breakable.GetComponent<SpriteRenderer>().color.a, 3);
		Frames(3, 0.1f);
		Assert.False(breakable);
		Assert.True(solid);
	}

	[Fact]
	public void LightningWaitsFadesInStrikesAndRests()
	{
		Lightning bolt = null;
		PlayLevel(1, () =>
		{
			GameObject g = Make("Lightning");
			g.AddComponent<SpriteRenderer>();
			g.AddComponent<BoxCollider2D>();
			bolt = g.AddComponent<Lightning>();
			bolt.startDelay = 0.5f;
		});
		SpriteRenderer sprite = bolt.GetComponent<SpriteRenderer>();
		BoxCollider2D collider = bolt.GetComponent<BoxCollider2D>();
		// With a 0.5 s delay the bolt is hidden at 0.45 s and visible at 0.51 s, fading in at
		// alpha 0.6 with its collider still off. At 0.61 s it is fully opaque and its collider is
		// on.
		Engine.Frame(0.45f);
		Assert.False(sprite.enabled);

		Engine.Frame(0.06f);
		Assert.True(sprite.enabled);
		Assert.Equal(0.6f, sprite.color.a, 3);
		Assert.False(collider.enabled);
		Engine.Frame(0.1f);
		Assert.Equal(1, sprite.color.a);
		Assert.True(collider.enabled);
		Roll();
		bolt.gameObject.SendMessage("OnTriggerEnter2D", EggCollider);
		Assert.Equal(EggState.Splat, Egg.getState());

		// After the strike it rests: it is off at 1.51 s and again at 3.41 s, visible at 3.61 s,
		// and its collider is back on by 3.81 s.
		Engine.Frame(0.9f);
		Assert.False(sprite.enabled);
		Assert.False(collider.enabled);
		Engine.Frame(1.9f);
		Assert.False(sprite.enabled);
		Engine.Frame(0.2f);
		Assert.True(sprite.enabled);
		Frames(2, 0.1f);
		Assert.True(collider.enabled);
	}

	[Fact]
	public void AStreamPushesHardOnEntryThenEverLessWhileTheEggStays()
	{
		GameObject stream = null;
		PlayLevel(1, () => stream = Make("Stream"));
		stream.AddComponent<Stream>();
		Rigidbody2D body = Egg.GetComponent<Rigidbody2D>();

		// Entry sets the upward speed to 100, and the first stay adds 50. The thirteenth stay adds
		// only 5000/12 × 0.02, about 8.33.
		stream.SendMessage("OnTriggerEnter2D", EggCollider);
		Assert.Equal(100, body.velocity.y, 3);
		stream.SendMessage("OnTriggerStay2D", EggCollider);
		Assert.Equal(150, body.velocity.y, 3);
		for (int i = 0; i < 11; i++) stream.SendMessage("OnTriggerStay2D", EggCollider);
		float before = body.velocity.y;
		stream.SendMessage("OnTriggerStay2D", EggCollider);
		Assert.Equal(5000f / 12 * 0.02f, body.velocity.y - before, 3);

		// Exiting resets the count, so the next stay adds 50 again.
		stream.SendMessage("OnTriggerExit2D", EggCollider);
		before = body.velocity.y;
		stream.SendMessage("OnTriggerStay2D", EggCollider);
		Assert.Equal(50, body.velocity.y - before, 3);
	}

	[Fact]
	public void AHoleSendsTheEggToItsPairWhichKeepsItUntilItLeaves()
	{
		HoleTravel a = null, b = null;
		PlayLevel(1, () =>
		{
			a = Make("holeA", null, 100, 0).AddComponent<HoleTravel>();
			b = Make("holeB", null, 900, 400).AddComponent<HoleTravel>();
			a.other = b.gameObject;
			b.other = a.gameObject;
		});
		// Entering holeA moves the egg to holeB's (900, 400, 0). Entering holeB then keeps it
		// there until the egg exits.
		a.gameObject.SendMessage("OnTriggerEnter2D", EggCollider);
		Assert.Equal(new Vector3(900, 400, 0), Egg.transform.position);
		b.gameObject.SendMessage("OnTriggerEnter2D", EggCollider);
		Assert.Equal(new Vector3(900, 400, 0), Egg.transform.position);

		b.gameObject.SendMessage("OnTriggerExit2D", EggCollider);
		b.gameObject.SendMessage("OnTriggerEnter2D", EggCollider);
		Assert.Equal(new Vector3(100, 0, 0), Egg.transform.position);
	}

	[Fact]
	public void AWallSoundsOnceAHitUntilTheCooldownPassesAndNeverForADeadEgg()
	{
		GameObject wall = null;
		PlayLevel(1, () =>
		{
			wall = Make("noisyWall");
			wall.AddComponent<HitWallSound>().impact = new AudioClip { name = "thud" };
			wall.AddComponent<CheckRecentlyHit>();
		});
		System.Func<int> thuds = () => Get<AudioSource>("GameMusic").played.FindAll(c => c.name == "thud").Count;
		// One thud per hit: hits 0.15 s and 0.3 s later stay silent, and a hit at 0.7 s sounds
		// again.
		Hit(wall);
		Assert.Equal(1, thuds());
		Engine.Frame(0.15f);
		Hit(wall);
		Engine.Frame(0.15f);
		Hit(wall);
		Assert.Equal(1, thuds());
		Frames(4, 0.1f);
		Hit(wall);
		Assert.Equal(2, thuds());

		// After Roll, a frame with space held and half a second of frames, later hits no longer
		// sound.
		Roll();
		Level.Hold(KeyCode.Space, 1);
		Frames(5, 0.1f);
		Hit(wall);
		Assert.Equal(2, thuds());
	}

	[Fact]
	public void TheSnakeHissesAndTheFeatherRingsWhenThePlayerTouchesThem()
	{
		GameObject snake = null, feather = null;
		PlayLevel(1, () =>
		{
			snake = Make("Snake");
			snake.AddComponent<SnakeHiss>().hiss = new AudioClip { name = "hiss" };
			feather = Make("Feather");
			feather.AddComponent<FeatherCollect>().impact = new AudioClip { name = "ring" };
		});
		// The hiss plays through GameMusic, but the feather plays its ring on its own AudioSource,
		// which is still playing when checked.
		snake.SendMessage("OnTriggerEnter2D", EggCollider);
		Hit(feather);
		Assert.True(Played("GameMusic", "hiss"));
		Assert.True(Played("Feather", "ring"));
		Assert.True(feather.GetComponent<AudioSource>().isPlaying);
	}
}
