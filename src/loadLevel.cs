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
            int nextLevel = PlayerData.reference.currentLevel + 1;
            SceneManager.LoadScene("level_" + nextLevel);
            PlayerData.reference.currentLevel++;
        } 
        
    }

    public void chooseLevel(string levelName)
    {
        PlayerData p = GameObject.Find("UnlockManager").GetComponent<PlayerData>();
        int value = int.MaxValue;
        string num = string.Empty;
        string str = string.Empty;
        // The name is split into digits and the other characters. "boss_3" gives num "3" and str
        // "boss_".
        for (int i = 0; i < levelName.Length; i++)
        {
            if (char.IsDigit(levelName[i]))
            {
                num += levelName[i];
            }
            else
            {
                str += levelName[i];
            }
        }
        if (num.Length > 0)
        {
            value = int.Parse(num);
        }

        // Load if unlocked: regular levels
        if (p.unlockedLevels >= value &&
            str == "level_" ||                 
            p.unlockedLevels >= value * 10 &&     // OR Boss Levels
            str == "boss_")            
        {                                   
            SceneManager.LoadScene(levelName);
        }
    }

    public void loadMapSelection(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

}
