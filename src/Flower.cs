/*
 * Shows a random sprite from flowerType and, once a Player-tagged object enters its trigger,
 * darkens it over totalTime seconds. Red, green and blue fall at different rates, ending near
 * 0.17, 0.23 and 0; after that the tint is left as it is.
 */
using UnityEngine;

public class Flower : MonoBehaviour {

    bool flowerDied = false;
    float currTime = 0.0f;
    float totalTime = 3.0f;
    public Sprite [] flowerType;

	// Use this for initialization
	void Start ()
    {
        int randomNumber = Random.Range(0, flowerType.Length);
        GetComponent<SpriteRenderer>().sprite = flowerType[randomNumber];
    }
	
	// Update is called once per frame
	void Update ()
    {
		if ( flowerDied )
        {
            if ( currTime <= totalTime )
            {
                GetComponent<SpriteRenderer>().color = new Color ( 
                    Mathf.Min ( 1, 1  - (( currTime / totalTime ) / 1.2f ) ),
                    Mathf.Min ( 1, 1 - (( currTime / totalTime ) / 1.3f ) ),
                    Mathf.Min ( 1, 1 - ( currTime / totalTime ) ),
                    1 );
                currTime += Time.deltaTime;
            }
        }
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if ( collision.gameObject.tag == "Player" )
        {
            flowerDied = true;
        }
    }
}
