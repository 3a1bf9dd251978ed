/*
 * A menu panel that opens and closes itself, closes when panZoomHandler reports a background
 * click, and can pause the game while open. The static pausingObjects counter is shared by all
 * instances, so Time.timeScale returns to 1 only when the last open pausing menu closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleMenu : MonoBehaviour, IBackClickHandler
{
    public bool pauseWhileActive = false;
    public bool canLoseFocus = true;
    static int pausingObjects = 0;

    // Use this for initialization
    void Start()
    {
        // panZoomHandler sets reference in Awake, which runs before Start for objects loaded with
        // the scene.
        if (panZoomHandler.reference != null)
        {
            panZoomHandler.reference.addClickListener(this);
        }
        else
        {
            Debug.LogError(this.name + " could not find panZoomHandler; unable to listen for background touches");
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void closeIfOpen()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }
    }
    public void toggle()
    {
        gameObject.SetActive(!gameObject.activeSelf);

        // The LevelLoader is reinitialised and refreshed on every toggle, closing included.
        LevelLoader l = gameObject.GetComponent<LevelLoader>();
        if (l != null)
        {
            l.initialisePage();
            l.refreshLevelSelect();
        }

    }

    /// <summary>
    /// With canLoseFocus false, background clicks leave the menu open.
    /// </summary>
    public void OnBackClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (canLoseFocus && gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }


    void OnEnable()
    {
        if (pauseWhileActive)
        {
            // With two pausing menus open, the first sets timeScale to 0 and the count reaches 2;
            // closing one leaves 1 and the game paused.
            if (pausingObjects == 0)
            {
                Time.timeScale = 0;
            }
            ++pausingObjects;
        }
    }

    void OnDisable()
    {
        if (pauseWhileActive)
        {
            --pausingObjects;
            // More disables than enables are logged and clamped back to 0.
            if (pausingObjects < 0)
            {
                Debug.LogError("Pausing menu objects dropped below 0...");
                pausingObjects = 0;
            }
            if (pausingObjects == 0)
            {
                Time.timeScale = 1;
            }
        }
    }
}
