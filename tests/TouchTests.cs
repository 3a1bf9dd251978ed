/*
 * Simulates touches and scrolls on the egg's touch responder and the background pan-and-zoom
 * handler, then checks the throw, the splat, the camera's size and position, and the touch circle.
 * Flick and Pointer build pointer events at screen positions. Fingers are told apart by pointerId,
 * so the down, drag and up calls for one finger must share an id. One test widens the screen to
 * 2560 after Restart.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class TouchTests : EngineTest
{
	static eggMovement Egg { get { return eggMovement.reference; } }
	static eggTouchResponder Responder { get { return Get<eggTouchResponder>("touch"); } }
	static panZoomHandler Background { get { return Get<panZoomHandler>("background"); } }
	static Camera Cam { get { return Camera.main; } }

	static PointerEventData Pointer(float x, float y, int id = 0) { return new PointerEventData { pointerId = id, position = new Vector2(x, y) }; }

	/// <summary>A finger on the egg, held for the given frames, then lifted at the end point.</summary>
	static void Flick(float dx, float dy, int frames)
	{
		Responder.OnBeginDrag(Pointer(100, 100));
		Frames(frames);
		Responder.OnEndDrag(Pointer(100 + dx, 100 + dy));
	}

	[Fact]
	public void AFlickThrowsTheIdleEgg()
	{
		PlayLevel(1);
		// A 100-pixel drag over 30 frames throws the idle egg at (500, 0), five times the drag.
		Flick(100, 0, 30);
		Assert.Equal(EggState.Rolled, Egg.getState());
		Assert.Equal(new Vector2(500, 0), Egg.GetComponent<Rigidbody2D>().velocity);
	}

	[Fact]
	public void AFlickIsCappedAndTooLongTooShortOrStillDragsThrowNothing()
	{
		PlayLevel(1);
		// Holding for 200 frames, lifting after 2, or not moving at all each leave the egg idle.
		Flick(100, 0, 200);
		Flick(100, 0, 2);
		Flick(0, 0, 30);
		Assert.Equal(EggState.Idle, Egg.getState());
		// A 1000-pixel drag at five times would give 5000, but the throw is capped at 800.
		Flick(0, 1000, 30);
		Assert.Equal(new Vector2(0, 800), Egg.GetComponent<Rigidbody2D>().velocity);
	}

	[Fact]
	public void ASecondFingerMakesAPanAndTheResponderIsReadyOnceAllAreUp()
	{
		PlayLevel(1);
		Background.OnPointerDown(Pointer(100, 100, 1));
		Background.OnPointerDown(Pointer(300, 100, 2));
		Background.OnPointerUp(Pointer(100, 100, 1));
		// A two-finger pan on the background does not throw the egg, and once both fingers are up
		// the next flick still works.
		Background.OnPointerUp(Pointer(500, 100, 2));
		Assert.Equal(EggState.Idle, Egg.getState());

		Flick(100, 0, 30);
		Assert.Equal(EggState.Rolled, Egg.getState());
	}

	[Fact]
	public void TappingTheRollingEggSplatsItAndItsTouchCircleFollowsIt()
	{
		PlayLevel(1);
		// The touch circle has radius 2 while the egg is idle.
		Assert.Equal(2, Get<CircleCollider2D>("touch").radius);
		Level.Hold(KeyCode.UpArrow, 1);
		Egg.transform.position = new Vector3(40, 50, 0);
		Engine.Frame();
		// Rolling scales the radius to 5 × 1300 / 1080 ≈ 6.019, and the circle follows the egg to
		// (40, 50).
		Assert.Equal(5 * 1300f / 1080, Get<CircleCollider2D>("touch").radius, 3);
		Assert.Equal(new Vector3(40, 50, 0), Responder.transform.position);

		Responder.OnPointerClick(Pointer(100, 100));
		Assert.Equal(EggState.Splat, Egg.getState());
	}

	[Fact]
	public void TheViewStartsAt1300HighAndStaysInsideTheCanvas()
	{
		PlayLevel(1);
		Assert.Equal(650, Cam.orthographicSize);
		Cam.transform.position = new Vector3(5000, -5000, -10);
		Engine.Frame();
		// The camera is pulled back inside the canvas. The right edge x 2000 minus the half-width
		// 650 × 1920 / 1080 ≈ 1155.6 gives x ≈ 844.4, and the bottom edge y −1000 plus the
		// half-height 650 gives −350.
		Assert.Equal(new Vector3(2000 - 650 * 1920f / 1080, -1000 + 650, -10), Cam.transform.position);

		// Twenty notches in stop at size 540, and twenty out stop at 1000.
		for (int i = 0; i < 20; i++) Background.OnScroll(new PointerEventData { scrollDelta = new Vector2(0, 1) });
		Assert.Equal(540, Cam.orthographicSize);
		for (int i = 0; i < 20; i++) Background.OnScroll(new PointerEventData { scrollDelta = new Vector2(0, -1) });
		Assert.Equal(1000, Cam.orthographicSize);

		Restart();
		Screen.width = 2560;
		PlayLevel(1);
		for (int i = 0; i < 20; i++) Background.OnScroll(new PointerEventData { scrollDelta = new Vector2(0, -1) });
		// On a 2560-wide screen the largest size drops to 1000 × 4000 / (2000 × 2560 / 1080) =
		// 843.75, where the view is 4000 units wide.
		Assert.Equal(1000 * 4000f / (2000 * 2560f / 1080), Cam.orthographicSize, 2);
	}

	[Fact]
	public void TwoFingersPanAndZoomAndAScrollNotchZoomsByATenth()
	{
		PlayLevel(1);
		Background.OnScroll(new PointerEventData { scrollDelta = new Vector2(0, -1) });
		// One notch out multiplies the size by 1.1, from 650 to 715.
		Assert.Equal(650 * 1.1f, Cam.orthographicSize, 2);
		Background.OnScroll(new PointerEventData { scrollDelta = new Vector2(0, -2) });
		float size = Cam.orthographicSize;
		Vector3 start = Cam.transform.position;

		// Two fingers 200 pixels apart move to 250 apart, so the size shrinks by 200 / 250 = 0.8.
		// The camera x is expected 25 lower as the fingers' midpoint moves from 1000 to 1025.
		Background.OnPointerDown(Pointer(900, 500, 1));
		Background.OnPointerDown(Pointer(1100, 500, 2));
		Background.OnDrag(Pointer(1150, 500, 2));
		Assert.Equal(size * 0.8f, Cam.orthographicSize, 2);
		Assert.Equal(start.x - 25, Cam.transform.position.x, 2);

		Background.OnPointerUp(Pointer(900, 500, 1));
		Background.OnPointerUp(Pointer(1150, 500, 2));
		// Fingers only 2 to 3 pixels apart are expected to leave the zoom unchanged.
		Background.OnPointerDown(Pointer(1000, 500, 3));
		Background.OnPointerDown(Pointer(1002, 500, 4));
		Background.OnDrag(Pointer(1003, 500, 4));
		Assert.Equal(size * 0.8f, Cam.orthographicSize, 2);
	}

	[Fact]
	public void APointerUpNeverSeenIsLoggedAndIgnored()
	{
		PlayLevel(1);
		var log = new StringWriter();
		// Standard error is captured for this one call and then restored.
		System.Console.SetError(log);
		Background.OnPointerUp(Pointer(0, 0, 7));
		System.Console.SetError(new StreamWriter(System.Console.OpenStandardError()) { AutoFlush = true });
		Assert.Contains("previously unseen touch in CameraScaling: 7", log.ToString());
	}

	[Fact]
	public void TheCameraFollowsTheRollingEggOnly()
	{
		PlayLevel(1);
		CameraScaling scaler = Cam.GetComponent<CameraScaling>();
		Assert.Null(scaler.cameraTarget);
		Level.Hold(KeyCode.UpArrow, 1);
		Egg.transform.position = new Vector3(200, 100, 0);
		Engine.Frame();
		// The rolling egg pulls the camera to its x and y at z −10. After the splat the camera has
		// no target.
		Assert.Equal(new Vector3(200, 100, -10), Cam.transform.position);

		Level.Hold(KeyCode.Space, 1);
		Engine.Frame();
		Assert.Null(scaler.cameraTarget);
	}
}
