using UnityEngine;

public class s_MenuMusic : MonoBehaviour
{
	private static s_MenuMusic instance;

	public static s_MenuMusic Instance
	{
		get
		{
			return instance;
		}
	}

	// Use this for initialization
	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;                                   //stop music already playing
			// This mirrors s_GameMusic: any game music is stopped when the menu music takes over.
			GameObject previousMusic = GameObject.Find("GameMusic");
			if (previousMusic) {
				Destroy(previousMusic);

			}
			// The object survives scene loads, so the music is not restarted.
			DontDestroyOnLoad (this.gameObject); //keep playing when going to new scene
		}

	}
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}
