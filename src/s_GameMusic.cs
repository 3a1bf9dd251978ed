using UnityEngine;

public class s_GameMusic : MonoBehaviour
{
	private static s_GameMusic instance;

	public static s_GameMusic Instance
	{
		get
		{
			return instance;
		}
	}

	private void Awake()
	{
		// Only the first instance survives scene loads. Later copies destroy themselves.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;                                  //stop music already playing
            // Menu music is destroyed so both tracks never play together.
            GameObject previousMusic = GameObject.Find("MenuMusic");
            if (previousMusic) {
                Destroy(previousMusic);
            }
			
			
            DontDestroyOnLoad (this.gameObject); //keep playing when going to new scene

        }

	}

	// Use this for initialization
	void Start()
	{
		GetComponent<AudioSource>().loop = true; //keep looping if reached end
	}

	// Update is called once per frame
	void Update()
	{
	}
}
