using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Handles drags both on the egg collider and those forwarded from the background by panZoomHandler
/// (the IBack* interfaces). That way a flick can start off the egg.
/// </summary>
public class eggTouchResponder : MonoBehaviour,
	IBackBeginDragHandler, IBackDragHandler, IBackEndDragHandler,
	IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {

	eggMovement egg;
	private CircleCollider2D cc2d;

	private enum FlickState
	{
		Idle,       // No current touches detected.
		Flicking,   // Registered finger down on egg, may be flicking
		Panning,    // Registered multiple fingers, panning and zooming
	};
	private FlickState flickState;

	// variables used to time how long a flick takes, and
	// what force should be applied
	private Vector2 maxDragForce;
	private float lastDragTime;
	private Vector2 flickStartPos;
	private float flickStartTime;

	/* -------- IBeginDragHandler methods -------------- */
	public void OnBeginDrag(PointerEventData eventData)
	{
		switch (flickState)
		{
		case FlickState.Idle:
			// The first finger is tentatively a flick. A second BeginDrag before EndDrag turns it
			// into a pan.
			flickState = FlickState.Flicking; // wait to confirm what kind of touch this is
			break;

		case FlickState.Flicking:
			flickState = FlickState.Panning; // two fingers detected
			return;

		case FlickState.Panning: // this should never happen, but whatever
			return;

		default:
			Debug.LogError("Unknown flick state: " + flickState.ToString());
			break;
		}

		switch (egg.getState())
		{
		case EggState.Idle:
			// reset all the flick timers
			lastDragTime = Time.time;
			maxDragForce = new Vector2(0, 0);
			flickStartPos = eventData.position;
			flickStartTime = Time.time;
			break;
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		// The body after the check is empty, so this method has no effect.
		if (flickState != FlickState.Flicking)
		{
			return;
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		switch (flickState)
		{
		case FlickState.Idle:
			Debug.LogError("Unexpectedly received EndDrag event when no touches should be registered");
			return;

		case FlickState.Flicking:
			// rest of the function will handle this case
			break;

		case FlickState.Panning:
			// two finger drag doesn't push egg
			if (panZoomHandler.reference.numCurrentTouches() == 0)
			{
				flickState = FlickState.Idle;
			}
			return;

		default:
			Debug.LogError("Unknown flick state: " + flickState.ToString());
			return;
		}

		switch (egg.getState())
		{
		case EggState.Idle:
			// Check to see how long the duration of the drag has
			// been, and see if it's a flick
			float dragTime = Time.time - flickStartTime;

			// A drag that takes too long is not a flick, and one
			// that is too short is not counted either.
			if (dragTime <= 3.0f && dragTime >= 0.05f)
			{
				// Velocity of the flick in screen pixels per second.
				Vector2 v = (eventData.position - flickStartPos) / dragTime;
				// The flick speed is capped at 800 px/s.
				v = Vector2.ClampMagnitude(v, 800);
				float magnitude = v.magnitude;
				if (magnitude == 0)
				{
					break;
				}
				if (magnitude < 300)
				{ // boost weak flicks
					// Speeds below 300 are scaled up to magnitude 500. For example, 100 becomes
					// 100*(500/100) = 500. A flick can therefore end between 300 and 800, or
					// exactly 500.
					float magicalFudgeFactor = 500.0f / magnitude;
					v *= magicalFudgeFactor;
				}
				// go flick the egg
				egg.GetComponent<Rigidbody2D>().velocity = v;

				egg.setState(EggState.Rolled);
			}
			break;
		}
		flickState = FlickState.Idle;
	}

	/* -------- IPointerClickHandler methods -------------- */
	public void OnPointerClick(PointerEventData eventData)
	{
		switch (egg.getState())
		{
		// rolling egg: tapping it cracks it at once
		case EggState.Rolled:
			// Damage equal to health always splats a rolling egg.
			egg.crack(egg.health);
			break;
		}
	}

	/* -------- radius setting methods -------------- */

	private void setIdleTouchRadius()
	{
		cc2d.radius = 2.0f;
	}

	private void setRolledTouchRadius()
	{
		// This is world units per screen pixel, at least 1, so the touch target grows when zoomed
		// out.
		float screen2World = Mathf.Max(Camera.main.orthographicSize * 2.0f / Screen.height, 1.0f);
		cc2d.radius = screen2World * 5.0f;
	}

	/* -------- start and update methods -------------- */

	void Start()
	{
		flickState = FlickState.Idle;

		egg = transform.parent.gameObject.GetComponent<eggMovement>();
		if (egg == null)
		{
			Debug.LogError("Unable to find eggMovement component in parent object");
		}
		cc2d = GetComponent<CircleCollider2D>();
		if (!cc2d)
		{
			Debug.LogError("No CircleCollider2D attached to the eggTouchResponder");
		}

		if (panZoomHandler.reference != null)
		{
			// listen for drag events forwarded from the background
			panZoomHandler.reference.addBeginDragListener(this);
			panZoomHandler.reference.addDragListener(this);
			panZoomHandler.reference.addEndDragListener(this);
		}
		else
		{
			Debug.LogError("No panZoomHandler found, please attach one to the background image");
		}
	}

	void Update()
	{
		// The touch collider is copied onto the parent egg's body each frame so it follows the
		// egg.
		GetComponent<Rigidbody2D>().position = transform.parent.GetComponent<Rigidbody2D>().position;

		// Change the touch radius of the egg
		switch (egg.getState())
		{
		case EggState.Idle: setIdleTouchRadius(); break;
		default: setRolledTouchRadius(); break;
		}
	}

	/**
	 * Stops listening to the pan/zoom handler when this object is destroyed.
	 */
	void OnDestroy()
	{
		if (panZoomHandler.reference != null)
		{
			panZoomHandler.reference.removeBeginDragListener(this);
			panZoomHandler.reference.removeDragListener(this);
			panZoomHandler.reference.removeEndDragListener(this);
		}
	}


	/* ------- handle events from behind this gameObject -------- */

	public void OnBackBeginDrag(PointerEventData eventData)
	{
		OnBeginDrag(eventData);
	}

	public void OnBackDrag(PointerEventData eventData)
	{
		OnDrag(eventData);
	}

	public void OnBackEndDrag(PointerEventData eventData)
	{
		OnEndDrag(eventData);
	}
}
