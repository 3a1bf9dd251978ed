/*
 * Checks the moving blocks, the spinner, the switches and the Synchronizer by building them on
 * level 1, stepping frames or pressing switches, and reading back velocities, positions, sprites
 * and played clips. The helpers give every mover a speed of 10 and every switch fixed pressed and
 * unpressed sprites and named sounds. That lets a test confirm that a press swapped the sprite and
 * played the right clip.
 */
using UnityEngine;
using Xunit;

public class BlockTests : EngineTest
{
	/// <summary>
	/// These are compared by reference with Assert.Same, so two distinct empty sprites are enough.
	/// </summary>
	static Sprite pressed = new Sprite(), unpressed = new Sprite();

	static GameObject Block(string name, float x = 0, float y = 0)
	{
		GameObject block = Make(name, null, x, y);
		block.AddComponent<Rigidbody2D>();
		return block;
	}

	/// <summary>
	/// With speed 10 the tests expect a horizontal velocity of ±30; left = true makes the first
	/// heading negative.
	/// </summary>
	static MoveBlockHorizontal Horizontal(GameObject block, float leftX, float rightX, bool left = true)
	{
		MoveBlockHorizontal mover = block.AddComponent<MoveBlockHorizontal>();
		mover.leftX = leftX;
		mover.rightX = rightX;
		mover.left = left;
		mover.speed = 10;
		return mover;
	}

	static MoveBlockVertical Vertical(GameObject block, float bottomY, float topY, bool up = true)
	{
		MoveBlockVertical mover = block.AddComponent<MoveBlockVertical>();
		mover.bottomY = bottomY;
		mover.topY = topY;
		mover.up = up;
		mover.speed = 10;
		return mover;
	}

	static Switches Switch(GameObject linked, Switches.behaviour behaviour)
	{
		GameObject button = Make("Switch");
		button.AddComponent<SpriteRenderer>().sprite = unpressed;
		Switches s = button.AddComponent<Switches>();
		s.linkedObject = linked;
		s.onSwitch = behaviour;
		s.pressed = pressed;
		s.pressedSound = new AudioClip { name = "press" };
		s.releasedSound = new AudioClip { name = "release" };
		return s;
	}

	/// <summary>
	/// Delivers the egg's collider as a trigger entry on the switch.
	/// </summary>
	static void Press(Switches s) { s.gameObject.SendMessage("OnTriggerEnter2D", Get<Collider2D>("Egg")); }

	static Vector2 Velocity(GameObject block) { return block.GetComponent<Rigidbody2D>().velocity; }

	[Fact]
	public void MovingBlocksTurnPastTheirEndsAndPauseKeepingTheirHeading()
	{
		GameObject across = null, upDown = null;
		Load("level_1", () =>
		{
			across = Block("across");
			Horizontal(across, -100, 100);
			upDown = Block("upDown");
			Vertical(upDown, -50, 50);
		});
		// Speed 10 yields 30 units per second: −30 across for the block heading left, +30 up for
		// the block heading up.
		Engine.Frame();
		Assert.Equal(new Vector2(-30, 0), Velocity(across));
		Assert.Equal(new Vector2(0, 30), Velocity(upDown));

		// Placing each block one unit past an end (−101 below −100, 51 above 50) must flip its
		// heading on the next frame.
		across.transform.localPosition = new Vector3(-101, 0, 0);
		upDown.transform.localPosition = new Vector3(0, 51, 0);
		Engine.Frame();
		Assert.Equal(new Vector2(30, 0), Velocity(across));
		Assert.Equal(new Vector2(0, -30), Velocity(upDown));

		// Stopping zeroes only the x part and keeps the injected y of 7. Restarting restores x
		// from the kept heading at once, without waiting for a frame.
		across.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 7);
		across.GetComponent<MoveBlockHorizontal>().setMoving(false);
		Engine.Frame();
		Assert.Equal(new Vector2(0, 7), Velocity(across));
		across.GetComponent<MoveBlockHorizontal>().setMoving(true);
		Assert.Equal(new Vector2(30, 7), Velocity(across));

		// The vertical mover zeroes its whole velocity when stopped and, on restarting, restores
		// the downward 30 it last had.
		upDown.GetComponent<MoveBlockVertical>().setMoving(false);
		Assert.Equal(Vector2.zero, Velocity(upDown));
		upDown.GetComponent<MoveBlockVertical>().setMoving(true);
		Assert.Equal(new Vector2(0, -30), Velocity(upDown));
	}

	[Fact]
	public void ARotatingBlockSpinsUntilStopped()
	{
		rotateBlock spinner = null;
		Load("level_1", () => spinner = Block("spinner").AddComponent<rotateBlock>());
		spinner.speed = 10;
		Engine.Frame();
		// Speed 10 gives an angular velocity of −20, and setRotate applies its change without
		// waiting for a frame.
		Assert.Equal(-20, spinner.GetComponent<Rigidbody2D>().angularVelocity);
		spinner.setRotate(false);
		Assert.Equal(0, spinner.GetComponent<Rigidbody2D>().angularVelocity);
		spinner.setRotate(true);
		Assert.Equal(-20, spinner.GetComponent<Rigidbody2D>().angularVelocity);
	}

	[Fact]
	public void TheRolledEggPressesAndReleasesASwitchThatDrivesItsBlock()
	{
		GameObject block = null;
		Switches button = null;
		PlayLevel(1, () =>
		{
			block = Block("block");
			Horizontal(block, -100, 100);
			button = Switch(block, Switches.behaviour.moveX);
		});
		// The block stays still until the switch is pressed.
		Assert.False(block.GetComponent<MoveBlockHorizontal>().getMoving());
		Assert.Equal(Vector2.zero, Velocity(block));
		// Pressed while the egg is idle, the switch keeps its unpressed sprite.
		Press(button);
		Assert.Same(unpressed, button.GetComponent<SpriteRenderer>().sprite);

		// After Level.Hold on the up arrow, the next press swaps to the pressed sprite at alpha
		// 0.95, plays "press" through GameMusic and sends the block left at 30.
		Level.Hold(KeyCode.UpArrow, 1);
		Press(button);
		Assert.Same(pressed, button.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(0.95f, button.GetComponent<SpriteRenderer>().color.a);
		Assert.True(Played("GameMusic", "press"));
		Assert.Equal(new Vector2(-30, 0), Velocity(block));

		// A second press releases the switch: unpressed sprite, alpha 0.6, the "release" clip, and
		// the block stops.
		Press(button);
		Assert.Same(unpressed, button.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(0.6f, button.GetComponent<SpriteRenderer>().color.a);
		Assert.True(Played("GameMusic", "release"));
		Assert.False(block.GetComponent<MoveBlockHorizontal>().getMoving());
	}

	[Fact]
	public void EachSwitchBehaviourActsOnItsBlock()
	{
		GameObject lift = null, spinner = null, doomed = null, toggled = null, shown = null, stopped = null;
		Switches moveY = null, rotate = null, destroy = null, toggle = null, toggleOn = null, stopX = null;
		PlayLevel(1, () =>
		{
			lift = Block("lift");
			Vertical(lift, -50, 50);
			moveY = Switch(lift, Switches.behaviour.moveY);
			spinner = Block("spinner");
			spinner.AddComponent<rotateBlock>().speed = 5;
			rotate = Switch(spinner, Switches.behaviour.rotate);
			doomed = Block("doomed");
			destroy = Switch(doomed, Switches.behaviour.destroy);
			toggled = Block("toggled");
			Horizontal(toggled, -100, 100);
			toggled.AddComponent<Synchronizer>().referenceObject = lift;
			toggle = Switch(toggled, Switches.behaviour.toggle);
			shown = Block("shown");
			toggleOn = Switch(shown, Switches.behaviour.toggleON);
			stopped = Block("stopped");
			Horizontal(stopped, -100, 100);
			stopped.AddComponent<Synchronizer>().referenceObject = lift;
			stopX = Switch(stopped, Switches.behaviour.stopX);
		});
		// shown is deactivated after the level's first frame, so toggleON has something to switch
		// on.
		shown.SetActive(false);
		Assert.Equal(0, spinner.GetComponent<Rigidbody2D>().angularVelocity);
		Level.Hold(KeyCode.UpArrow, 1);

		// One press each: moveY lifts at +30, and rotate spins the speed-5 block at −10. destroy
		// removes doomed, and toggle hides toggled and disables its Synchronizer. toggleON shows
		// shown, and stopX stops its block and disables that Synchronizer.
		foreach (Switches s in new[] { moveY, rotate, destroy, toggle, toggleOn, stopX }) Press(s);
		Assert.Equal(new Vector2(0, 30), Velocity(lift));
		Assert.Equal(-10, spinner.GetComponent<Rigidbody2D>().angularVelocity);
		Assert.False(doomed);
		Assert.False(toggled.activeSelf);
		Assert.False(toggled.GetComponent<Synchronizer>().enabled);
		Assert.True(shown.activeSelf);
		Assert.False(stopped.GetComponent<MoveBlockHorizontal>().getMoving());
		Assert.False(stopped.GetComponent<Synchronizer>().enabled);

		// toggled is stopped first, so getMoving being true afterwards proves that the second
		// toggle press restarted it on reactivating. The second stopX press restarts its block but
		// leaves the Synchronizer off.
		toggled.GetComponent<MoveBlockHorizontal>().setMoving(false);
		foreach (Switches s in new[] { toggle, toggleOn, stopX }) Press(s);
		Assert.True(toggled.activeSelf);
		Assert.True(toggled.GetComponent<MoveBlockHorizontal>().getMoving());
		Assert.True(shown.activeSelf);
		Assert.True(stopped.GetComponent<MoveBlockHorizontal>().getMoving());
		Assert.False(stopped.GetComponent<Synchronizer>().enabled);
	}

	[Fact]
	public void ASynchronizerScalesTheReferenceOffsetFromItsMidpoint()
	{
		GameObject reference = null, follower = null, riser = null;
		Load("level_1", () =>
		{
			// reference sits at x 4, the top of its 0 to 4 range. follower's range of 10 to 18 has
			// midpoint 14 and half-width 4, and riser's range of 0 to 8 has midpoint 4.
			reference = Block("reference", 4);
			Horizontal(reference, 0, 4);
			follower = Block("follower", 14);
			Horizontal(follower, 10, 18);
			Synchronizer same = follower.AddComponent<Synchronizer>();
			same.referenceObject = reference;
			same.affectHorizontal = same.basedOnHorizontal = true;
			same.positionOffset = 1;
			riser = Block("riser", 0, 4);
			Vertical(riser, 0, 8);
			Synchronizer across = riser.AddComponent<Synchronizer>();
			across.referenceObject = reference;
			across.basedOnHorizontal = true;
		});
		// At the reference's full offset, riser moves to 4 + 4 = 8. follower moves to 14 + 4 = 18,
		// and positionOffset 1 makes it 19.
		Engine.Frame();
		Assert.Equal(19, follower.transform.position.x);
		Assert.Equal(8, riser.transform.position.y);
	}
}
