using UnityEngine;

public enum EggState
{
	Idle, Rolled, Splat,
	Nested
}

/// <summary>
/// Drives one egg per scene. Update acts on the current EggState, and every state change goes
/// through setState so that each transition can set up renderers and physics.
/// </summary>
public class eggMovement : MonoBehaviour
{
	private EggState state;
	public static eggMovement reference;
	public float rollForce = 1000;
	public float turnSpeed = 50.0f;
	public uint maxHealth = 5;
	public uint health { get; private set; }

	private AudioClip deathSound;
	private bool isFirstFrameOfSplat;

	private Vector3 startPos;
	private Quaternion startRot;

	private float eggFadeTimer;

	private GameObject eggMesh; // 3D object representing the egg when it's rolling
	private MeshRenderer meshRenderer;

	private SpriteRenderer sprRenderer; // 2D sprite for egg while it's idle
	private Animator anim;
	private Rigidbody2D rBody;

	void Start()
	{
		// Static handle for other scripts. Only the most recently started egg is kept.
		reference = this;

		// GameObject.Find searches the whole scene, so only one object may be named "eggMesh". A
		// second one could be picked up instead of this egg's mesh.
		eggMesh = GameObject.Find("eggMesh");
		if (!eggMesh)
		{
			Debug.LogError("No 3D mesh attached to the egg");
		}
		// The error above does not stop execution. If eggMesh is missing, this line throws.
		meshRenderer = eggMesh.GetComponent<MeshRenderer>();
		if (!meshRenderer)
		{
			Debug.LogError("No Mesh Renderer attached to the egg mesh");
		}
		sprRenderer = GetComponent<SpriteRenderer>();
		if (!sprRenderer)
		{
			Debug.LogError("No Sprite Renderer attached to the egg");
		}
		anim = GetComponent<Animator>();
		if (!anim)
		{
			Debug.LogError("No Animator attached to the egg");
		}
		rBody = GetComponent<Rigidbody2D>();
		if (!rBody)
		{
			Debug.LogError("No RigidBody2D attached to the egg");
		}
		deathSound = Resources.Load("Music/SFX/Dead", typeof(AudioClip)) as AudioClip;

		health = maxHealth;

		// Start position and rotation are captured once, so reset() always returns to where the
		// egg was at scene load.
		startPos = GetComponent<RectTransform>().position;
		startRot = GetComponent<RectTransform>().rotation;

		sprRenderer.enabled = false;
		// This reads gameManager.reference.lives, so gameManager must have run Awake before this
		// Start.
		updateTexture(); 
	}


	/**
	 * Returns what the egg's current state
	 */
	public EggState getState()
	{
		return state;
	}

	/**
	 * Sets egg's state to given newState brand new state, if such a transition is valid.
	 * Note that not all state changes are valid, and there are some safety precautions that
	 * that must be taken before allowing a state change.
	 * @param EggState newState: State to transition to
	 */
	public void setState(EggState newState)
	{
		// The dispatch goes on the current state, not the requested one. Each transitionFrom
		// method decides which targets are allowed and logs any other request.
		switch (state)
		{
		case EggState.Idle: transitionFromIdle(newState); break;
		case EggState.Rolled: transitionFromRolled(newState); break;
		case EggState.Splat: transitionFromSplat(newState); break;
		case EggState.Nested: transitionFromNested(newState); break;
		default:
			Debug.LogError("Egg has managed to get into some freaky new state somehow...");
			break;
		}
	}

	private void transitionFromIdle(EggState newState)
	{
		switch (newState)
		{
		case EggState.Rolled:
			// Once the egg rolls, the camera follows it.
			Camera.main.GetComponent<CameraScaling>().cameraTarget = gameObject;

			sprRenderer.enabled = false;
			meshRenderer.enabled = true;
			rBody.isKinematic = false;
			state = EggState.Rolled;
			break;
		default:
			Debug.LogError("Attempting to move egg from 'Idle' to a state other than 'Rolled'. " +
						   "Requested state was " + newState);
			break;
		}
	}

	/**
	 * Special handling for transition from rolled to a new state. Generally, goes to one of the two:
	 *  Nested:  Egg reaches the nest
	 *  Splat: Egg splatters (ouch)
	 * @param EggState newState: State to transition to
	 */
	private void transitionFromRolled(EggState newState)
	{
		switch (newState)
		{
		// Velocity and spin are zeroed so the egg comes to rest. Update then pins it above the
		// nest every frame.
		case EggState.Nested:
			// Turn off rotation when egg has won.
			rBody.velocity = Vector2.zero;
			eggMesh.transform.rotation = Quaternion.identity;
			rBody.angularVelocity = 0.0f;
			rBody.isKinematic = false;
			state = EggState.Nested;
			break;
		case EggState.Splat:
			SoundEffects audio = GameObject.Find("GameMusic").GetComponent<SoundEffects>();
			audio.playSound(deathSound);
			sprRenderer.enabled = true;
			meshRenderer.enabled = false;
			anim.speed = 1.0f;
			anim.Play("BigSplat", anim.GetLayerIndex("Base Layer"), 0f);
			rBody.velocity = Vector2.zero;
			rBody.angularVelocity = 0.0f;
			// Kinematic keeps physics from moving the splat sprite while the animation plays.
			rBody.isKinematic = true;
			transform.rotation = Quaternion.identity;

			// This is done so that the egg is not too opaque at the first
			// splat frame
			sprRenderer.color = Color.white;
			isFirstFrameOfSplat = true;
			state = EggState.Splat;
			break;
		default:
			Debug.LogError("Attempting to move egg from 'Rolled' to a state other than 'Nested' or 'Splat'");
			break;
		}
	}

	/**
	 * Resets egg to default idle starting position and state.
	 * @param EggState newState: State to transition to. Must be Idle, otherwise error is raised.
	 */
	private void transitionFromSplat(EggState newState)
	{
		switch (newState)
		{
		case EggState.Idle:
			reset();
			state = EggState.Idle;
			break;
		default:
			Debug.LogError("Attempting to move egg from 'Splat' to a state other than 'Idle'");
			break;
		}
	}

	/// <summary>
	/// Nested is terminal. Every request logs an error and leaves the state unchanged.
	/// </summary>
	private void transitionFromNested(EggState newState)
	{
		Debug.LogError("Attempting to move egg from 'Nested' to any other state; " +
					   "'Nested' is final. Requested state: " + newState);
	}

	void Update()
	{
		switch (getState())
		{
		case EggState.Idle:
			restartFade();

			// Instantly zero-out velocity in case of any invalid transaction.
			rBody.velocity = Vector2.zero;
			if (Input.GetKey(KeyCode.LeftArrow))
			{
				transform.Rotate(Vector3.back, -turnSpeed * Time.deltaTime);
			}
			if (Input.GetKey(KeyCode.RightArrow))
			{
				transform.Rotate(Vector3.back, +turnSpeed * Time.deltaTime);
			}

			// For desktop: press up arrow. For mobile: no direct analog.
			// Only roll if we hit Up (top), not Down, Left, or Right
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				// The state change comes first: it makes the body non-kinematic, and a kinematic
				// body (as after a splat) takes no force.
				setState(EggState.Rolled);
				rBody.AddForce(transform.up * rollForce);
			}
			break;
		case EggState.Rolled:
			if (!sprRenderer.enabled)
			{
				// Turn mesh in the direction of velocity 
				Vector2 v = rBody.velocity;
				// Atan2 measures the angle from +x. Subtracting 90 degrees lines the sprite's up
				// axis with the velocity, so moving along +y gives an angle of 0.
				float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg - 90f;
				transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

				// Rotate the mesh according to its speed for a perfectly real roll.
				float circumference = 2 * transform.localScale.x * Mathf.PI;
				// The 1.5 factor widens the nominal circumference. With localScale.x = 1 it comes
				// to about 9.42, so a speed of 9.42 turns the mesh one full turn per second.
				circumference *= 1.5f;
				float rotationsPerSecond = v.magnitude / circumference;
				eggMesh.transform.Rotate(rotationsPerSecond * 360 * Time.deltaTime, 0, 0);

				updateTexture();
			}

			if (Input.GetKey(KeyCode.Space))
			{
				// Space deals damage equal to the current health, which forces a splat at once.
				crack(this.health);
			}
			break;

		case EggState.Splat:
			AnimatorStateInfo animStateInfo = anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Base Layer"));
			// On the first frame of a splat animation, the death crack would show and be displayed
			// We want to display this instead on frame 2, on a blank sprite 
			if (animStateInfo.IsName("BigSplat"))
			{
				// While on the splat, don't fade.
				isFirstFrameOfSplat = false;
			}
			else if (isFirstFrameOfSplat)
			{
				// skip the first frame so that the death crack texture displays properly during the second frame
				isFirstFrameOfSplat = false;
			}
			else
			{
				// This is called every frame once the splat is over, until gameManager moves the
				// egg back to Idle through reset.
				gameManager.reference.notifyOfEggDeath();
			}
			break;
		case EggState.Nested:
			Vector3 p = GameObject.Find("Nest").GetComponent<RectTransform>().position;
			// Offset 12 units above the nest.
			gameObject.GetComponent<RectTransform>().position = new Vector3(p.x, p.y + 12f, p.z);
			break;
		default:
			Debug.LogError("Egg has managed to get into some freaky new state somehow...");
			break;
		}
	}

	/**
	 * Puts the egg back at its initial position _without_ changing
	 * its state.
	 */
	public void reset()
	{
		health = maxHealth;
		eggMesh.transform.rotation = Quaternion.identity;
		transform.position = startPos;
		gameObject.transform.rotation = startRot;
		rBody.velocity = Vector2.zero;
		rBody.angularVelocity = 0f;
		sprRenderer.enabled = false;
		meshRenderer.enabled = true;
		updateTexture();
	}

	/**
	 * Takes a crack out of this egg with given damage.
	 * @param uint damage: amount by which to deal damage to egg. If this
	 *        is greater than the egg's current health, it is instead
	 *        treated as equal to it.
	 */
	public void crack(uint damage)
	{
		if (getState() != EggState.Rolled)
		{
			return;
		}

		// What below is designed to do: If there's no health left
		// (or less than damage), base health to zero. If there
		// is health left and we're superceeding it, subtract
		//  the damage.
		if (damage >= health)
		{
			health = 0;
		}
		else
		{
			health -= damage;
		}
		// In either previous case, if there's no health left,
		// 'splat' the egg. uint can't go negative.
		if (health == 0)
		{
			setState(EggState.Splat);
		}
	}

	/**
	 * Receives the size of the egg from gameManager and gets the current health of
	 * the egg. Does a level of interpolation to get the correct egg, fitting with 8-bit art style.
	 */
	private void updateTexture()
	{
		string sizeString;
		string fileString;

		// lives picks the egg size folder. Only the values 1 to 3 have textures; any other value
		// logs an error and keeps the old texture.
		switch (gameManager.reference.lives)
		{
		case 3: // medium
			sizeString = "Med";
			fileString = "med";
			break;
		case 2: // small
			sizeString = "Small";
			fileString = "small";
			break;
		case 1: // big
			sizeString = "Big";
			fileString = "big";
			break;
		default:
			Debug.LogError("Attempting to retrieve texture while lives value is invalid");
			return;
		}

		// The division is integer division. With maxHealth 5: health 5 gives 0, 4
		// gives 1, 3 and 2 give 2, 1 gives 3, and 0 gives 3. Lower health means a bigger crack
		// texture index.
		uint crackNumber = 3 - health * 3 / maxHealth;
		string resPath = "Textures/" + sizeString + "/crack_" + crackNumber + "_egg_" + fileString + "_1024";
		Texture resource = Resources.Load(resPath, typeof(Texture)) as Texture;
		meshRenderer.material.mainTexture = resource;
	}

	/**
	 * Fades in the egg using time
	 */
	private void restartFade()
	{
		// Need in seconds.
		float fadeTime = 1f;
		// The sprite alpha goes from 0 to 1 over fadeTime seconds while Idle. eggFadeTimer is
		// never reset here, so the fade happens only once.
		if (eggFadeTimer > fadeTime)
		{
			sprRenderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			eggFadeTimer += Time.deltaTime;
			sprRenderer.color = new Color(1.0f, 1.0f, 1.0f, eggFadeTimer / fadeTime);
		}
	}

	/**
	 * Egg takes one crack when colliding with a wall.
	 * @param Collision2D coll: Whatever it collides with.
	 */
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.transform.tag == "InteriorWall" || coll.transform.tag == "ExteriorWall")
		{
			crack(1);
			return;
		}
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (getState() != EggState.Rolled)
		{
			return;
		}

		// Reaching the nest is final: the egg becomes Nested and the level ends as a win.
		if (collision.gameObject.tag == "Finish")
		{
			setState(EggState.Nested);
			gameManager.reference.endLevel(true);
		}
	}
}
