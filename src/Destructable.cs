/*
 * Makes an object break on contact with the rolled egg: Start shows brittleSprite when shouldBreak
 * is set, and a Player collision while the egg is Rolled cracks the egg by its current health. A
 * breaking object then fades over maxTimer seconds in Update and destroys itself. An Image is used
 * when present, otherwise the SpriteRenderer.
 */
using UnityEngine;
using UnityEngine.UI;
public class Destructable : MonoBehaviour {
    // Use this for initialization
    bool destroyed = false;
    float destroyedTimer = 0;
    float maxTimer = 0.3f;
    public Sprite brittleSprite;
    public bool shouldBreak = true;
    void Start () {
        if (shouldBreak)
        {
            if (GetComponent<Image>() != null)
            {
                GetComponent<Image>().sprite = brittleSprite;
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = brittleSprite;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (destroyed)
        {
            destroyedTimer += Time.deltaTime;
            if (destroyedTimer > maxTimer)
            {
                Destroy(gameObject);
            }
            else
            {
                if (GetComponent<Image>() != null)
                {
                    // Alpha is maxTimer minus elapsed time, so it starts at 0.3 rather than 1;
                    // after 0.1 seconds it is 0.2.
                    GetComponent<Image>().color = new Color(1f, 1f, 1f, maxTimer - destroyedTimer);
                }
                else
                {
                    GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, maxTimer - destroyedTimer);
                }
            }
        }
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.tag == "Player" && gameManager.reference.egg.getState() == EggState.Rolled)
        {
            gameManager.reference.egg.crack(gameManager.reference.egg.health);
            if (shouldBreak)
            {
                this.destroyed = true;
            }
        }
    }
}
