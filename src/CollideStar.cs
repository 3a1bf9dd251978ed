using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// Adds one to the score and removes itself, but only when the rolled egg touches it.
/// </summary>
public class CollideStar : MonoBehaviour
{
    //Allows sound to be placed on build
    public AudioClip impact;
    eggMovement em;

	// Use this for initialization
	void Start ()
    {
        em = GameObject.Find("Egg").GetComponent<eggMovement>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Trigger event, once the player has hit the star increment the score stored in the LevelScore gameobject by one then post distroy itself
    /// check if egg has touched anything else if the egg is still rolled
    /// </summary>
    /// <param name="collision"></param>
    void OnTriggerEnter2D(Collider2D collision)
    {
        // The tag and the egg's state must both match, so an egg that is not rolled passes through
        // without scoring.
        if (collision.gameObject.tag == "Player" && em.getState() == EggState.Rolled)
        {
            LevelScore score = GameObject.Find("GameManager").GetComponent<LevelScore>();
            score.setScore(score.getScore() + 1);

            SoundEffects source = GameObject.Find("GameMusic").GetComponent<SoundEffects>();
            source.playSound(impact);

            // Destroying the star here makes it count only once.
            Destroy(gameObject);
        }
    }
}
