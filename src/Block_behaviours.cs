/*
 * Lets a player-triggered switch drive another block, and keeps one moving block's position tied
 * to another's. Switches holds a linked object and a chosen behaviour. Its Start first puts moving
 * or rotating targets at rest. After that, each qualifying trigger entry flips the switch's look,
 * plays a sound, and then toggles motion, rotation or activity on the target, or destroys it.
 * Synchronizer runs every frame: it reads the reference block's displacement from its midpoint on
 * one axis, scales it by the ratio of the two blocks' travel distances, and writes the result onto
 * its own block's axis. Switch behaviours that stop or toggle a target also turn off that target's
 * Synchronizer.
 */
using UnityEngine;

public class Switches : MonoBehaviour {
	public GameObject linkedObject;
	/// <summary>
	/// The chosen behaviour is read twice: in Start to set the target's initial state, and again on
	/// every qualifying press.
	/// </summary>
	public behaviour onSwitch;
	public Sprite pressed;
	public AudioClip pressedSound;
	public AudioClip releasedSound;
    
	public enum behaviour
    {
		rotate,
		moveX,
		moveY,
        stopX,
        stopY,
		toggle,
		destroy,
        toggleON
	}

	private Sprite unpressed;
    /// <summary>
    /// Flips on every qualifying trigger entry; true means the pressed sprite is showing.
    /// </summary>
    private bool switchTriggered = false;
    SoundEffects se;

    void Start() {
		// The sprite present at start is kept as the unpressed look and is restored on every
		// second press.
		unpressed = GetComponent<SpriteRenderer>().sprite;
		se = GameObject.Find("GameMusic").GetComponent<SoundEffects> ();
		if (se == null) {
			Debug.LogError("Couldn't find sound effects component for use by switch");
		}
		// moveX, moveY and rotate targets begin at rest, so the first press starts them. The
		// body's velocity on the matching axis, or its spin, is zeroed as well, and the other axis
		// is left untouched.
		switch (onSwitch) {
		case behaviour.moveX:
            linkedObject.GetComponent<MoveBlockHorizontal>().setMoving(false);
            linkedObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, linkedObject.GetComponent<Rigidbody2D>().velocity.y);
            break;
		case behaviour.moveY:
			linkedObject.GetComponent<MoveBlockVertical>().setMoving(false);
            linkedObject.GetComponent<Rigidbody2D>().velocity = new Vector2(linkedObject.GetComponent<Rigidbody2D>().velocity.x, 0);
            break;
        // stopX and stopY leave the target as it was authored, so their first press toggles it
        // from its starting motion.
        case behaviour.stopX:
            break;
        case behaviour.stopY:
            break;
		case behaviour.rotate:
			linkedObject.GetComponent<rotateBlock>().setRotate(false);
            linkedObject.GetComponent<Rigidbody2D>().angularVelocity = 0;
            break;
		case behaviour.destroy:
			break;
		case behaviour.toggle:
			break;
		default:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Only a collider tagged Player counts, and only while the Egg object's eggMovement
        // reports Rolled. Any other entry leaves both the switch and the target unchanged.
        if (collision.gameObject.tag == "Player" && GameObject.Find("Egg").GetComponent<eggMovement>().getState() == EggState.Rolled)
        {
            //change appearance of switch
            switchTriggered = !switchTriggered;
            if (switchTriggered) {
                GetComponent<SpriteRenderer>().sprite = pressed;
                // Alpha 0.95 marks pressed and 0.6 marks unpressed. Start sets no colour, so the
                // 0.6 alpha first appears on the first release.
                GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.95f);
				se.playSound(pressedSound);
            } else {
                GetComponent<SpriteRenderer>().sprite = unpressed;
                GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.6f);
				se.playSound(releasedSound);
            }

			// The motion cases read the target's current moving or rotating flag and invert it, so
			// they do not depend on switchTriggered.
			switch (onSwitch) {
			case behaviour.moveX:
				linkedObject.GetComponent<MoveBlockHorizontal>().setMoving(!linkedObject.GetComponent<MoveBlockHorizontal>().getMoving());
				break;
			case behaviour.moveY:
				linkedObject.GetComponent<MoveBlockVertical>().setMoving(!linkedObject.GetComponent<MoveBlockVertical>().getMoving());
				break;
			case behaviour.rotate:
				linkedObject.GetComponent<rotateBlock>().setRotate(!linkedObject.GetComponent<rotateBlock>().getRotate());
				break;
			case behaviour.destroy:
				// Unity's overloaded null test is true for a destroyed object, so a later press
				// skips Destroy here.
				if (linkedObject != null) {
					Destroy(linkedObject);
				}
				break;
                case behaviour.stopX:
                    // Same toggle as moveX, but the target's Synchronizer is also switched off so
                    // it stops following its reference.
                    linkedObject.GetComponent<MoveBlockHorizontal>().setMoving(!linkedObject.GetComponent<MoveBlockHorizontal>().getMoving());
                    if (linkedObject.GetComponent<Synchronizer>() != null) {
                        linkedObject.GetComponent<Synchronizer>().enabled = false;
                    }
                    break;
                case behaviour.stopY:
                    linkedObject.GetComponent<MoveBlockVertical>().setMoving(!linkedObject.GetComponent<MoveBlockVertical>().getMoving());
                    if (linkedObject.GetComponent<Synchronizer>() != null) {
                        linkedObject.GetComponent<Synchronizer>().enabled = false;
                    }
                    break;
                case behaviour.toggle:
                    linkedObject.SetActive(!linkedObject.activeSelf);
                    //turn off block synchronizers otherwise linked objects will continue to follow the now unlinked object
                    if (linkedObject.GetComponent<Synchronizer>() != null) {
                        linkedObject.GetComponent<Synchronizer>().enabled = false;
                    }

                    // Motion and rotation are restarted only when the toggle has just made the
                    // target active. On deactivation these components are left as they were.
                    if(linkedObject.GetComponent<MoveBlockHorizontal>() != null && linkedObject.activeSelf) {
                        linkedObject.GetComponent<MoveBlockHorizontal>().setMoving(true);
                    }
                    if (linkedObject.GetComponent<MoveBlockVertical>() != null && linkedObject.activeSelf) {
                        linkedObject.GetComponent<MoveBlockVertical>().setMoving(true);
                    }
                    if (linkedObject.GetComponent<rotateBlock>() != null && linkedObject.activeSelf) {
                        linkedObject.GetComponent<rotateBlock>().setRotate(true);
                    }
                    break;
                case behaviour.toggleON:
                    // This case only ever activates the target. Later presses still flip the
                    // switch's sprite and sound but leave the target active.
                    linkedObject.SetActive(true);
                    break;
                default:
				break;
			}
        }
    }
}


public class Synchronizer : MonoBehaviour {
	public GameObject referenceObject;
	private MoveBlockHorizontal mbh;
	private MoveBlockVertical mbv;
	private MoveBlockHorizontal refmbh;
	private MoveBlockVertical refmbv;
	/// <summary>
	/// When set, the reference's displacement from its midpoint is negated before scaling, which
	/// mirrors its motion.
	/// </summary>
	public bool flipMotionAroundMidpoint;
	/// <summary>
	/// Added along the driven axis with a sign that follows the reference's direction: positive
	/// while the reference moves left or up, negative otherwise.
	/// </summary>
	public int positionOffset;
	/// <summary>
	/// Picks this block's driven axis, horizontal when true and vertical otherwise. Start caches
	/// mbh or mbv to match.
	/// </summary>
	public bool affectHorizontal;
	/// <summary>
	/// Picks which axis of the reference is read, caching refmbh or refmbv.
	/// </summary>
	public bool basedOnHorizontal;
	/// <summary>
	/// Inverts the direction test in Update, so positions are written while the two blocks move
	/// opposite ways instead of the same way.
	/// </summary>
	public bool flipDirection;

	// Use this for initialization
	void Start () {
		// Missing components are only logged and Start carries on. Update reads whichever cached
		// component the same flags select.
		if (referenceObject == null) {
			Debug.LogError("no reference object was provided to synchroniser");
		}
		if (affectHorizontal) {
			mbh = GetComponent<MoveBlockHorizontal>();
			if (mbh == null) {
				Debug.LogError("synchronizer attempting to synchronize horizontal movement when block cant move horizontally");
			}
		} else {
			mbv = GetComponent<MoveBlockVertical>();
			if (mbv == null) {
				Debug.LogError("synchronizer attempting to synchronize vertical movement when block cant move vertically");
			}
		}
		if (basedOnHorizontal) {
			refmbh = referenceObject.GetComponent<MoveBlockHorizontal>();
			if (refmbh == null) {
				Debug.LogError("synchronizer attempting to reference horizontal movement when reference block cant move horizontally");
			}
		} else {
			refmbv = referenceObject.GetComponent<MoveBlockVertical>();
			if (refmbv == null) {
				Debug.LogError("synchronizer attempting to reference vertical movement when reference block cant move vertically");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		float refPos;
		float calculatedPos;
		int offset;
		float newPos;
		float refPosVertical;
		float calculatedPosVertical;
		float newPosVertical;
		if (basedOnHorizontal) {
			// Displacement of the reference from its own midpoint; this is the value scaled onto
			// this block.
			refPos = refmbh.transform.position.x - refmbh.getMidpoint();
            if (flipMotionAroundMidpoint) {
                refPos = refPos * -1;
            }

            if (refmbh.left) {
                offset = positionOffset;
            }
            else {
                offset = -positionOffset;
            }

            if (affectHorizontal) {
				// Example: the reference at x 7 with midpoint 5 gives refPos 2. With own distance
				// 4 and reference distance 2 this scales to 4, and with own midpoint 10 and offset
				// 1 the block is placed at x 15.
				calculatedPos = refPos * mbh.getDistance() / refmbh.getDistance();

				// C# binds == before ^, so this reads (directions match) XOR flipDirection. When
				// the result is false, the position is not written this frame.
				if (mbh.left == refmbh.left ^ flipDirection) {
					transform.position = new Vector2(mbh.getMidpoint() + calculatedPos + offset, transform.position.y);
				}
			} else {
				calculatedPosVertical = refPos * mbv.getDistance() / refmbh.getDistance();


                // Cross-axis case: this block's upward flag is compared with the reference's
                // leftward flag.
                if (mbv.up == refmbh.left ^ flipDirection) {
                    transform.position = new Vector2(transform.position.x, mbv.getMidpoint() + calculatedPosVertical + offset);
                }
			}
		} else {
			// Vertical reference: the same steps as above on y, with up taking the place of left
			// in the offset and direction tests.
			refPosVertical = refmbv.transform.position.y - refmbv.getMidpoint();

            if (flipMotionAroundMidpoint) {
                refPosVertical = refPosVertical * -1;
            }

            if (refmbv.up) {
                offset = positionOffset;
            } else {
                offset = -positionOffset;
            }

            if (affectHorizontal) {
				newPos = refPosVertical * mbh.getDistance() / refmbv.getDistance();

				if (mbh.left == refmbv.up ^ flipDirection) {
                    transform.position = new Vector2(mbh.getMidpoint() + newPos + offset, transform.position.y);
				}
			} else {
				newPosVertical = refPosVertical * mbv.getDistance() / refmbv.getDistance();

				if (mbv.up == refmbv.up ^ flipDirection) {
                    transform.position = new Vector2(transform.position.x, mbv.getMidpoint() + newPosVertical + offset);
				}
			}
		}
	}
}
