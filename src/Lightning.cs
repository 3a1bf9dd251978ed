/*
 * Runs a repeating strike cycle on a sprite and trigger collider. After startDelay it fades in
 * over 0.1 seconds, arms the collider and stays lit until lightTime, then hides for safeTime
 * before starting again. Any Player contact while armed cracks the egg by its full current health.
 */
using UnityEngine;

//attached to lightning prefab
public class Lightning : MonoBehaviour
{
    public float safeTime = 2f, lightTime = 1f, startDelay;
    private float timer = 0f, fadeTime = .1f, currFadeTime = 0f;
    /// <summary>
    /// delayed gates the first start; fading begins true, so the first lit phase also fades in.
    /// </summary>
    private bool delayed = true, fading = true;
    public AudioClip strike;

    private bool safe = false;
    // Use this for initialization
    void Start()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false; 
    }

   private void OnGUI()
    {

    }

	// Update is called once per frame
	void Update ()
    {
        if (delayed)
        {
            timer += Time.deltaTime;
            // A startDelay of 0 starts on the first frame, and the same frame then falls through
            // into the lit branch because safe starts false.
            if (timer > startDelay || startDelay == 0) //time to start
            {
                delayed = false;
                timer = 0f;
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                GetComponent<SpriteRenderer>().enabled = true;
            }
            else //delayed
            {
                return; //do nothing
            }
        }

        if (safe) //not lit
        {
            timer += Time.deltaTime;
            if (timer > safeTime)
            {
                safe = false;
                timer = 0;
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                GetComponent<SpriteRenderer>().enabled = true;
                fading = true;
            }
        }
        else
        {
            if (fading)
            {
                // Alpha ramps linearly with elapsed fade time; halfway through the 0.1-second fade
                // it is 0.5.
                currFadeTime += Time.deltaTime;
                if (currFadeTime > fadeTime)
                {
                    fading = false;
                    currFadeTime = 0;
                    GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
                }
                else
                {
                    GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, currFadeTime / fadeTime);
                }
            }
            timer += Time.deltaTime;
            // The collider is only enabled once the fade window has passed, so contact during the
            // fade-in does nothing.
            if (timer > fadeTime)
            {
                GetComponent<BoxCollider2D>().enabled = true;
            }
            if (timer > lightTime)
            {
                safe = true;
                timer = 0;
                GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Cracks the egg by its full health; the Stay handler below repeats this every physics
            // step while the Player remains inside.
            gameManager.reference.egg.crack(gameManager.reference.egg.health);
        }

    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            gameManager.reference.egg.crack(gameManager.reference.egg.health);
        }

    }
}
