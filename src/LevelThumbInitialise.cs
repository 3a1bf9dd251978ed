/*
 * Sets up one level-select thumbnail button from its slot position and the page held by the
 * LevelLoader on "LevelSelectCanvas". InitialiseThumb is the entry point: it reads the page,
 * derives the level number, shows it as text, takes the thumbnail sprite from
 * LevelLoader.findThumb, then draws the feather row and locks or unlocks the button against
 * PlayerData.reference.unlockedLevels. getPage must run before setLevel, because the level is
 * computed from the page. LoadLevel records the level in PlayerData and loads the scene named
 * after it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelThumbInitialise : MonoBehaviour {

    /// <summary>
    /// Slot index of this thumb on its page; setLevel clamps values below 1 to 0.
    /// </summary>
    public int position;
    /// <summary>
    /// Overwritten by setLevel every time InitialiseThumb runs, so an inspector value does not
    /// survive.
    /// </summary>
    public int level;
    public int page;
    /// <summary>
    /// Sprite put in every feather slot of an unlocked level before earned feathers replace it.
    /// </summary>
    public Sprite defaultSprite;
    private Text levelNum;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitialiseThumb()
    {
        getPage();
        setLevel();
        // GetComponentInChildren also searches this object itself, so the first Text found in
        // hierarchy order receives the number.
        levelNum = GetComponentInChildren<Text>();
        levelNum.text = level.ToString();
        Sprite thumb = GameObject.Find("LevelSelectCanvas").GetComponent<LevelLoader>().findThumb(page, position);
        // A missing thumb is only logged; the null sprite is still assigned below.
        if(!thumb)
        {
            Debug.Log("level " + level + " thumb is empty" );
        }
        // The first Image found in hierarchy order gets the thumb, so the thumbnail Image must
        // come before the lock and feather images.
        GetComponentInChildren<Image>().sprite = thumb;

        displayFeather(level);

        // With unlockedLevels at 5, level 5 stays playable and level 6 is locked.
        if(PlayerData.reference.unlockedLevels < level)
        {
            disableLevel(true);
        }
        else
        {
            disableLevel(false);
        }
    }

    /// <summary>
    /// Shows the child "lock" image and disables the Button when disable is true, and does the
    /// reverse otherwise. A missing child named "lock" makes GetComponent run on null and throw.
    /// </summary>
    void disableLevel(bool disable)
    {
        if (disable)
        {
            Image img = transform.FindChild("lock").GetComponent<Image>();
            img.enabled = true;
            Button btn = GetComponent<Button>();
            btn.enabled = false;
        }
        else
        {
            Image img = transform.FindChild("lock").GetComponent<Image>();
            img.enabled = false;
            Button btn = GetComponent<Button>();
            btn.enabled = true;
        }
    }

    /// <summary>
    /// Unlocked levels get all three feather slots shown with defaultSprite, then the first
    /// highScore slots get the feather sprite loaded from Resources; locked levels hide all three.
    /// Slots are matched by child name.
    /// </summary>
    public void displayFeather(int level)
    {
        Sprite feather = Resources.Load("Images/feather", typeof(Sprite)) as Sprite;
        if(!feather)
        {
            Debug.LogError("feather is null");
        }
        int highScore = 0;
        // Scores is zero-based while levels start at 1, so level 1 reads Scores[0].
        highScore = PlayerData.reference.Scores[level - 1];
        // Includes the thumbnail and lock images as well; only children named feather1 to feather3
        // are changed.
        Image[] scores = GetComponentsInChildren<Image>();
        if (level <= PlayerData.reference.unlockedLevels)
        {
            for (int i = 0; i < scores.Length; i++)
            {
                if (scores[i].name == "feather1")
                {
                    scores[i].enabled = true;
                    scores[i].sprite = defaultSprite;
                }
                if (scores[i].name == "feather2")
                {
                    scores[i].enabled = true;
                    scores[i].sprite = defaultSprite;
                }
                if (scores[i].name == "feather3")
                {
                    scores[i].enabled = true;
                    scores[i].sprite = defaultSprite;
                }
            }
            // A high score of 2 gives feather1 and feather2 the feather sprite while feather3
            // keeps defaultSprite; 0 leaves all three on defaultSprite.
            switch (highScore)
            {
                case 0:
                    break;

                case 1:
                    for (int i = 0; i < scores.Length; i++)
                    {
                        if (scores[i].name == "feather1")
                        {
                            scores[i].sprite = feather;
                        }
                    }
                    break;
                case 2:
                    for (int i = 0; i < scores.Length; i++)
                    {
                        if (scores[i].name == "feather1")
                        {
                            scores[i].sprite = feather;
                        }
                        if (scores[i].name == "feather2")
                        {
                            scores[i].sprite = feather;
                        }
                    }
                    break;
                case 3:
                    for (int i = 0; i < scores.Length; i++)
                    {
                        if (scores[i].name == "feather1")
                        {
                            scores[i].sprite = feather;
                        }
                        if (scores[i].name == "feather2")
                        {
                            scores[i].sprite = feather;

                        }
                        if (scores[i].name == "feather3")
                        {
                            scores[i].sprite = feather;
                        }
                    }
                    break;
                // Any other value, such as 4 or -1, is only logged, and all slots keep
                // defaultSprite.
                default:
                    Debug.LogError("high score was not 1, 2 or 3 in LevelLoader");
                    break;
            }
        }
        else
        {
            for (int i = 0; i < scores.Length; i++)
            {
                if (scores[i].name == "feather1")
                {
                    scores[i].enabled = false;
                }
                if (scores[i].name == "feather2")
                {
                    scores[i].enabled = false;
                }
                if (scores[i].name == "feather3")
                {
                    scores[i].enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// The level is stored before the scene change so the next scene can read it; level 12 loads
    /// the scene "level_12".
    /// </summary>
    public void LoadLevel()
    {
        PlayerData.reference.currentLevel = level;
        UnityEngine.SceneManagement.SceneManager.LoadScene("level_" + level);
    }

    /// <summary>
    /// Maps GameManager's level to a block of ten by integer division: level 15 gives (15 - 1) / 10
    /// + 1 = 2, and levels 1 to 10 give 1. It returns 1 when no GameManager exists.
    /// </summary>
    int getCurrentAct()
    {
        GameObject manager = GameObject.Find("GameManager");
        if (manager != null)
        {
            int currentLevel = manager.GetComponent<gameManager>().level;
            return (currentLevel - 1) / 10 + 1;
        }
        else
        {
            return 1;
        }
    }

    void getPage()
    {
        // GetComponentInParent also checks LevelSelectCanvas itself before its parents.
        page = GameObject.Find("LevelSelectCanvas").GetComponentInParent<LevelLoader>().page;
    }

    void setLevel()
    {
        if(position < 1)
        {
            position = 0;
        }
        // Position 3 on page 2 gives 3 + 10 * 1 = 13; on page 1 the level equals the position.
        level = position + (10 * (page-1));
    }
}
