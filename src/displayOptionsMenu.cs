using UnityEngine;

/// <summary>
/// Flips the given menu on and off, starting hidden.
/// </summary>
public class displayOptionsMenu : MonoBehaviour {
    bool optionMenu;
    public GameObject menu;
	// Use this for initialization
	void Start () {
        // optionMenu starts false, so the menu begins inactive.
        menu.SetActive(optionMenu);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void showMenu()
    {
        optionMenu = !menu.activeSelf;
        menu.SetActive(optionMenu);
    }
}
