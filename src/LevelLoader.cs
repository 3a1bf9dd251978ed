/*
 * Drives page navigation for a level-select screen with ten levels per page across nine pages.
 * Start derives the page from PlayerData's current level and then sets the arrow buttons. NextPage
 * and PreviousPage keep the page within 1 to 9, re-initialise every LevelThumbInitialise in the
 * scene, and update the arrows again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    const int actCount = 9;
	const int maxPage = 9;
    const string directory = "Images/LevelThumbs/";

	public Sprite feather;
    public int page;
    public GameObject leftButton;
    public GameObject rightButton;

    // Use this for initialization
    void Start()
    {
        initialisePage();
        checkNavigation();
    }

    public void initialisePage()
    {
		int curLevel = PlayerData.reference.currentLevel;
        // Integer division groups levels by ten: level 10 gives page 1, level 11 gives page 2, and
        // level 23 gives page 3.
        page = (((curLevel-1)/10)+1);
    }

    void checkNavigation()
    {
        // The right arrow is disabled once this page reaches the unlocked count. Page 2 with 20
        // unlocked is disabled; with 21 unlocked it is enabled.
        if (page*10 >= PlayerData.reference.unlockedLevels)
        {
            rightButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            rightButton.GetComponent<Button>().interactable = true;
        }
        if (page == maxPage)
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }
        if (page == 1)
        {
            leftButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }
    }

    public Sprite findThumb(int act, int level) {
        string actNum = "act_" + act.ToString();
        // Resources.Load returns null when no sprite exists at that path.
        Sprite newSprite = Resources.Load(directory + actNum, typeof(Sprite)) as Sprite;
        return newSprite;
    }

    public void restartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void NextPage()
    {

        if (page < maxPage)
        {
            page = page + 1;
            refreshLevelSelect();
        }
    }

    public void PreviousPage()
    {
        if (page > 1)
        {
            page = page - 1;
            refreshLevelSelect();
        }
    }

    public void refreshLevelSelect()
    {
        LevelThumbInitialise[] levelThumbInits = FindObjectsOfType<LevelThumbInitialise>();
        foreach (LevelThumbInitialise item in levelThumbInits)
        {
            item.InitialiseThumb();
        }
        checkNavigation();
    }

    // Update is called once per frame
    void Update()
    {

    }

}
