/*
 * Plays the impact clip on this object's required AudioSource when a Player-tagged object collides
 * with it, enabling the source first and setting spatialBlend to 0 so it plays as plain 2D sound.
 */
using UnityEngine;

//Plays sound when player gets feather
[RequireComponent(typeof(AudioSource))]
public class FeatherCollect : MonoBehaviour
{
    public AudioClip impact;

    AudioSource source;

    // Use this for initialization
    void Start ()
    {
        source = gameObject.GetComponent<AudioSource>();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            source.enabled = true;
            source.spatialBlend = 0;
            source.clip = impact;
            source.Play();
            print(impact.name);
        }
    }
}
