/*
 * Sets the level label on start. It is blank on the MainMenu scene and shows "Lv. " plus the
 * gameManager level for regular levels. Otherwise the authored text is left in place.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelNumber : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            GetComponent<Text>().text = string.Empty;
        }
        else if (GameObject.Find("GameManager").GetComponent<gameManager>().regularLevel)
        {
            GetComponent<Text>().text = "Lv. " + GameObject.Find("GameManager").GetComponent<gameManager>().level;
        }
    }

    // Update is called once per frame
    void Update () {

    }
}
