/*
 * Plays random tracks from myMusic without stopping across scene loads, and keeps a single
 * instance: a later copy destroys its own GameObject in Awake. Looping is off, so Update sees each
 * clip end and picks another at random, possibly the same one.
 */
using UnityEngine;

public class Jukebox : MonoBehaviour
{
    public AudioClip[] myMusic;
    private AudioSource player;
    private static Jukebox instance;
    public static Jukebox Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(this.gameObject);

        player = this.gameObject.GetComponent<AudioSource>();
        player.clip = myMusic[Random.Range(0, myMusic.Length)];
        player.loop = false;
    }

    // Use this for initialization
    void Start()
    {
        player.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (!player.isPlaying) {
            player.clip = myMusic[Random.Range(0, myMusic.Length)];
            player.Play();
        }
    }

}
