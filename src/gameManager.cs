using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gameManager : MonoBehaviour
{
	private bool showWinScreen;

	private GUIStyle fonts;
	private GameObject winScreen;
	private GameObject lossScreen;

	public int menuWidth;
	public int menuHeight;
	public string winScreenMessage;
	public string lossScreenMessage;

	public static gameManager reference;

	/// <summary>
	/// The block flag is only ever set to false.
	/// </summary>
	private bool block = false;

	public AudioClip winSound;

	public int level;

	public bool regularLevel = true;
	public int lives = 5;
	public eggMovement egg;
	private CameraScaling cameraScaler;

	public string mapScreen = "MapSelection";
    

	private void Awake()
	{
		reference = this;
	}

	void Start()
	{
        reference = this;
        // Records which level is being played, for loadLevel.nextLevel.
        PlayerData.reference.currentLevel = level;

		//if current level is higher than any unlocked so far, save the current level
		//so we know it's been unlocked
		if (PlayerData.reference.unlockedLevels < level)
		{
			PlayerData.reference.unlockedLevels = level;
		}

		GameObject uiObject = GameObject.Find("UI");
		if (!uiObject)
		{
			Debug.LogError("No object 'UI' was found in scene");
		}
		winScreen = uiObject.transform.FindChild("winScreen").gameObject;
		if (!winScreen)
		{
			Debug.LogError("no winscreen child detected in UI object");
		}
        lossScreen = uiObject.transform.FindChild("lossScreen").gameObject;
        if (!lossScreen)
        {
            Debug.LogError("no lossscreen child detected in UI object");
        }
        GameObject eggObject = GameObject.FindGameObjectWithTag("Player");
		if (!eggObject)
		{
			Debug.LogError("No object tagged with 'Player' is in the scene");
		}
		egg = eggObject.GetComponent<eggMovement>();
		if (!egg)
		{
			Debug.LogError("No eggMovement attached to the egg");
		}
		cameraScaler = Camera.main.GetComponent<CameraScaling>();
		if (!cameraScaler)
		{
			Debug.LogError("Couldn't find Camera Scaler attached to the main camera");
		}

		fonts = new GUIStyle();
        fonts.fontSize = 32;
		fonts.alignment = TextAnchor.MiddleCenter;
        // Show egg on startup, reset camera to level start position
        cameraScaler.cameraTarget = eggObject;
		cameraScaler.repositionCamera();
		cameraScaler.cameraTarget = null;
	}

	public void notifyOfEggDeath()
	{
		// Once the last life is lost the egg stays in Splat and calls this every frame.
		if (lives > 0) endLevel(false);
	}

	/**
	* updates lives sprites
	*/
	private void lostLife()
	{
		// This runs after lives is decremented. Each value hides one icon: 2 hides Lives3, 0 hides
		// Lives1.
		if (lives == 2) {
			GameObject.Find("Lives3").GetComponent<Image>().enabled = false;
		} else if (lives == 1) {
			GameObject.Find("Lives2").GetComponent<Image>().enabled = false;
		} else if (lives == 0) {
			GameObject.Find("Lives1").GetComponent<Image>().enabled = false;
		}         
	}

	private void Update()
	{
		targetCamera();
	}

	private void targetCamera()
	{
		switch (egg.getState())
		{
		case EggState.Idle:
		case EggState.Splat:
			// Only clear the target if it is set.
			if (cameraScaler.cameraTarget != null)
			{
				cameraScaler.cameraTarget = null;
			}
			break;
		default: // if egg not idle, i.e. if it's rolled, camera pretty obviously needs to target egg
			if (cameraScaler.cameraTarget == null)
			{
				cameraScaler.cameraTarget = egg.gameObject;
			}
			break;
		}
	}

	/**
	 * Puts the egg back at its initial position and puts its state
	 * back in 'Idle'. Will (attempt) to change the egg's state in
	 * the process.
	 */
	private void reset()
	{
		egg.setState(EggState.Idle);
		// Modify camera for calculating scale
		cameraScaler.cameraTarget = egg.gameObject;
		cameraScaler.repositionCamera();
		cameraScaler.cameraTarget = null;
	}

	/* Ends the current attempt: shows the win screen on a win,
	 * otherwise takes a life and either shows the loss screen or resets the egg.
	 */
	public void endLevel(bool hasWon)
	{
		if (hasWon)
		{
			showWinScreen = true;
			GameObject.Find("GameMusic").GetComponent<SoundEffects>().playSound(winSound);
		}
		else
		{
			// Called every frame by the egg while the splat is finished, until reset returns the
			// egg to Idle. A life is lost once per death.
			lives = lives - 1;
			lostLife();

			if (lives <= 0)
			{
                lossScreen.SetActive(true);
                GameObject.Find("OptionsButton").GetComponent<Button>().enabled = false;
			}
			else
			{
				// The egg is reset only while lives remain. At 0 the egg stays in Splat.
				reset();
			}
		}
		block = false;
	}

    /// <summary>
    /// OnGUI can run several times per frame. The unlock and score saves below run on every call
    /// while showWinScreen is true.
    /// </summary>
    private void OnGUI()
    {
        if (showWinScreen)
        {

            //Keeping track of the number of stars collected on this level
            if (PlayerData.reference.unlockedLevels <= level && regularLevel)
            {
                print("unlocked new level");
                PlayerData.reference.unlockedLevels = PlayerData.reference.unlockedLevels + 1;
                PlayerData.reference.Save();
            }

            LevelScore levelScore = GameObject.Find("GameManager").GetComponent<LevelScore>();

            if (regularLevel) {
                // Scores is indexed from 0, so level 1 uses index 0.
                int score = PlayerData.reference.Scores[level - 1];

                //If the player managed to collect more stars on this level
                //store the new number of stars and update the stars displayed on
                //the level selection screen
                if (levelScore.getScore() > score)
                {
                    PlayerData.reference.Scores[level - 1] = levelScore.getScore();
                    PlayerData.reference.Save();
                }
            } else
            {
                print(PlayerData.reference.bonusScores.Count);
                int score = PlayerData.reference.bonusScores[level - 1];

                if (levelScore.getScore() > score)
                {
                    PlayerData.reference.bonusScores[level - 1] = levelScore.getScore();
                    PlayerData.reference.Save();
                }
            }

            winScreen.SetActive(true);
            GameObject.Find("OptionsButton").GetComponent<Button>().enabled = false;
        }
    }
}
