/*
 * Shared one-shot player: playSound layers clips on this object's AudioSource at full volume,
 * using the source fetched in Start.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundEffects : MonoBehaviour
{
    private AudioSource source;

    void Start ()
    {
        source = gameObject.GetComponent<AudioSource>();
    }

	void Update ()
    {

	}

    public void playSound(AudioClip clip)
    {
        source.PlayOneShot(clip, 1F);
    }
}
