/*
 * The scene-wide receiver of background pointer events, which it forwards to listeners registered
 * through the IBack interfaces, and the handler of the Escape key. The first instance publishes
 * itself in reference during Awake, and other scripts register with the add methods. Pointer down
 * and up are relayed to the begin-drag and end-drag listeners while registeredTouches counts held
 * touches; Unity's own begin and end drag events do nothing. Escape closes the first open menu it
 * finds, otherwise quits from "MainMenu" or returns other scenes to the main menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class panZoomHandler : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Set by the first instance's Awake and cleared in OnDestroy.
    /// </summary>
    public static panZoomHandler reference { get; private set; }

    /// <summary>
    /// Rises on each pointer down and falls on each pointer up; numCurrentTouches returns it.
    /// </summary>
    int registeredTouches;

    /// <summary>
    /// The lists are created in Awake, so adding a listener before Awake has run throws.
    /// </summary>
    List<IBackClickHandler> pointerClickListeners;
    List<IBackBeginDragHandler> beginDragListeners;
    List<IBackDragHandler> dragListeners;
    List<IBackEndDragHandler> endDragListeners;
    List<IBackScrollHandler> scrollListeners;

    /// <summary>
    /// Duplicates are not checked; a listener added twice receives each event twice.
    /// </summary>
    public void addClickListener(IBackClickHandler listener)
    {
        pointerClickListeners.Add(listener);
    }

    public void addBeginDragListener(IBackBeginDragHandler listener)
    {
        beginDragListeners.Add(listener);
    }

    public void addDragListener(IBackDragHandler listener)
    {
        dragListeners.Add(listener);
    }

    public void addEndDragListener(IBackEndDragHandler listener)
    {
        endDragListeners.Add(listener);
    }

    public void addBackScrollListener(IBackScrollHandler listener)
    {
        scrollListeners.Add(listener);
    }

    /// <summary>
    /// List.Remove drops only the first occurrence of the listener.
    /// </summary>
    public void removeClickListener(IBackClickHandler listener)
    {
        pointerClickListeners.Remove(listener);
    }

    public void removeBeginDragListener(IBackBeginDragHandler listener)
    {
        beginDragListeners.Remove(listener);
    }

    public void removeDragListener(IBackDragHandler listener)
    {
        dragListeners.Remove(listener);
    }

    public void removeEndDragListener(IBackEndDragHandler listener)
    {
        endDragListeners.Remove(listener);
    }

    public void removeScrollListener(IBackScrollHandler listener)
    {
        scrollListeners.Remove(listener);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Listeners must not add or remove click listeners inside OnBackClick, since changing a
        // List during foreach throws InvalidOperationException.
        foreach(IBackClickHandler listener in pointerClickListeners)
        {
            listener.OnBackClick(eventData);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Begin-drag listeners hear every press here, including taps that never become drags.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        registeredTouches++;
        foreach (IBackBeginDragHandler listener in beginDragListeners)
        {
            listener.OnBackBeginDrag(eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        foreach (IBackDragHandler listener in dragListeners)
        {
            listener.OnBackDrag(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    /// <summary>
    /// End-drag listeners are told on every release, matching the press notification above.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        registeredTouches--;
        foreach (IBackEndDragHandler listener in endDragListeners)
        {
            listener.OnBackEndDrag(eventData);
        }
    }

    public void OnScroll(PointerEventData eventData)
    {
        foreach (IBackScrollHandler listener in scrollListeners)
        {
            listener.OnBackScroll(eventData);
        }
    }

    public int numCurrentTouches()
    {
        return registeredTouches;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// A second instance logs an error but still builds its own lists; reference keeps pointing at
    /// the first.
    /// </summary>
    public void Awake()
    {
        if (reference == null)
        {
            reference = this;
        }
        else
        {
            Debug.LogError("An instance of panZoomHandler already exists");
        }

        registeredTouches = 0;

        pointerClickListeners = new List<IBackClickHandler>();
        beginDragListeners = new List<IBackBeginDragHandler>();
        dragListeners = new List<IBackDragHandler>();
        endDragListeners = new List<IBackEndDragHandler>();
        scrollListeners = new List<IBackScrollHandler>();
    }

    // Update is called once per frame
    public void Update()
    {
        // GameObject.Find returns only active objects, so each lookup below finds an open menu,
        // and the first one found is closed before returning. With settings and level select both
        // open, one press closes settings and the next closes level select.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            bool isMainMenu = false;
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu")
            {
                isMainMenu = true;
            }

            GameObject settings = GameObject.Find("optionMenu");
            if (settings != null)
            {
                settings.SetActive(false);
                return;
            }

            GameObject volumeMenu = GameObject.Find("SettingsCanvas");
            if (volumeMenu != null)
            {
                volumeMenu.SetActive(false);
                return;
            }

            GameObject levelMenu = GameObject.Find("LevelSelectCanvas");
            if (levelMenu != null)
            {
                levelMenu.SetActive(false);
                return;
            }

            // Reached only when none of the three menus is open.
            if (isMainMenu)
            {
                Application.Quit();
            }
            else
            {
                GameObject gm = GameObject.Find("GameManager");
                if (gm != null)
                {
                    // The GameManager object must carry a loadLevel component.
                    gm.GetComponent<loadLevel>().mainMenu();
                }
            }
        }
    }

    /// <summary>
    /// Clears reference whichever instance is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        reference = null;
    }
}
