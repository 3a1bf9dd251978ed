/*
 * Plays the impact clip through the GameMusic object's SoundEffects when the Player collides. This
 * only happens while the egg's health is above zero and this object's CheckRecentlyHit.checkHit
 * returns true.
 */
using UnityEngine;

public class HitWallSound : MonoBehaviour
{
    public AudioClip impact;
    private eggMovement em;

    void Start()
    {
        em = GameObject.Find("Egg").GetComponent<eggMovement>();
    }

	void Update ()
    {

    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player" && em.health > 0 && GetComponent<CheckRecentlyHit>().checkHit())
        {
            SoundEffects SE = GameObject.Find("GameMusic").GetComponent<SoundEffects>();
            SE.playSound(impact);
        }
    }
}
