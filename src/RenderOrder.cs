/*
 * Once at start, reorders tagged UI objects among their siblings: "Background" objects go to index
 * 100, "Button" objects to index 2 and "Menu" objects to index 1.
 */
using UnityEngine;

public class RenderOrder : MonoBehaviour
{
    GameObject[] background;
    GameObject[] button;
    GameObject[] menu;
    // Use this for initialization
    void Start()
    {
        background = GameObject.FindGameObjectsWithTag("Background");
        foreach (GameObject b in background)
        {
            b.GetComponent<RectTransform>().SetSiblingIndex(100);
        }

        button = GameObject.FindGameObjectsWithTag("Button");
        foreach (GameObject b in button)
        {
            b.GetComponent<RectTransform>().SetSiblingIndex(2);
        }

        // This pass runs after the button pass, so where a button and a menu share a parent,
        // moving the menu to index 1 can push the button off index 2.
        menu = GameObject.FindGameObjectsWithTag("Menu");
        foreach (GameObject b in menu)
        {
            b.GetComponent<RectTransform>().SetSiblingIndex(1);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
