/*
 * swapSprite switches the alpha of the Image on "ButtonCanvas" between 1 and 0, and enables the
 * TransperancyIMAGE component there only while the alpha is 0. loadBeginnerLevel loads "level_1"
 * only while exactly one level is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SwitchBackground : MonoBehaviour, IPointerClickHandler {
    Image buttonHighlight;
    TransperancyIMAGE fader;

    bool isPressed;

    // Use this for initialization
    void Start () {
        buttonHighlight = GameObject.Find("ButtonCanvas").GetComponent<Image>();
        fader = GameObject.Find("ButtonCanvas").GetComponent<TransperancyIMAGE>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void swapSprite()
    {
        Color colour = buttonHighlight.color;
        // The first call, with isPressed false, sets alpha 1 and disables the fader; the next sets
        // alpha 0 and enables it again.
        if (isPressed)
        {
            colour.a = 0;
            fader.enabled = true;
        }
        else
        {
            colour.a = 1;
            fader.enabled = false;
        }
        buttonHighlight.color = colour;
        isPressed = !isPressed;
    }

    public void loadBeginnerLevel()
    {
        if (PlayerData.reference.unlockedLevels == 1)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("level_1");
        }
    }
}
