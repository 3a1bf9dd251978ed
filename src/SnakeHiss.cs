/*
 * Plays the hiss clip through the GameMusic object's SoundEffects each time a Player-tagged
 * collider enters this trigger.
 */
using UnityEngine;

public class SnakeHiss : MonoBehaviour
{
    public AudioClip hiss;

	void Start ()
    {
		//empty
	}

	void Update ()
    {
        //empty
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            SoundEffects SE = GameObject.Find("GameMusic").GetComponent<SoundEffects>();
            SE.playSound(hiss);
        }
    }
}
