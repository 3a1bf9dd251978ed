/*
 * Menu buttons call these methods to change scenes: most of them load one scene by name, and close
 * quits the application. Start calls Load on the shared PlayerData when one exists. nextLevel
 * steps PlayerData.reference.currentLevel, while chooseLevel checks unlock progress on the
 * PlayerData attached to the object named UnlockManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadLevel : MonoBehaviour
{
    private const int maxLevel = 90;


    void Start()
    {
        if (PlayerData.reference != null)
        {
            PlayerData.reference.Load();
        }
    }

    public void restartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void startGame()
    {
    }


    public void mainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void mapSelect()
    {
        SceneManager.LoadScene("MapSelection");
    }

    public void close()
    {
        Application.Quit();
    }

    public void credits()
    {
        SceneManager.LoadScene("Credits");
    }

    public void levelOne()
    {
        SceneManager.LoadScene("level_1");
    }

    // Proceed to the level after the current one
    public void nextLevel()
    {
        // Past maxLevel no scene is loaded and currentLevel stays.
        if (PlayerData.reference.currentLevel < maxLevel)
        {
            // With currentLevel 4 this loads "level_5", and currentLevel then becomes 5.
            int nextLevel = PlayerData.reference.currentLevel + 1;
            SceneManager.LoadScene("level_" + nextLevel);
            PlayerData.reference.currentLevel++;
        } 
        
    }

    public void chooseLevel(string levelName)
    {
        PlayerData p = GameObject.Find("UnlockManager").GetComponent<PlayerData>();
        // A name with no digits keeps value at int.MaxValue, so the regular-level check below
        // fails unless unlockedLevels equals int.MaxValue.
        int value = int.MaxValue;
        string digits = string.Empty;
        string prefix = string.Empty;
        // The name is split into digits and the other characters. "boss_3" gives digits "3" and
        // prefix "boss_".
        for (int i = 0; i < levelName.Length; i++)
        {
            if (char.IsDigit(levelName[i]))
            {
                digits += levelName[i];
            }
            else
            {
                prefix += levelName[i];
            }
        }
        if (digits.Length > 0)
        {
            value = int.Parse(digits);
        }

        // Load if unlocked: regular levels
        if (p.unlockedLevels >= value &&
            prefix == "level_" ||                 
            p.unlockedLevels >= value * 10 &&     // OR Boss Levels
            prefix == "boss_")            
        {                                   
            // Boss levels need ten times their number unlocked. For example, boss_3 loads only
            // when unlockedLevels is at least 30, while level_3 needs only 3. Any other prefix
            // loads nothing.
            SceneManager.LoadScene(levelName);
        }
    }

    public void loadMapSelection(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

}
