/*
 * Sets draw order once at start for UI objects: this bramble gets sibling index 10, objects tagged
 * Scenery 20, BehindBramble 9 and ExteriorWall 8. Among children of one parent a higher index
 * draws later, on top. Each call shifts the other siblings, so the final order depends on this
 * sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class Brambles : MonoBehaviour {

    GameObject[] scenery;
    GameObject[] behind;
    GameObject[] walls;
    GameObject[] brambles;
	// Use this for initialization
	void Start ()
    {
       GetComponent<RectTransform>().SetSiblingIndex(10);
       scenery = GameObject.FindGameObjectsWithTag("Scenery");
        foreach (GameObject scene in scenery)
        {
            scene.GetComponent<RectTransform>().SetSiblingIndex(20);
        }
        behind = GameObject.FindGameObjectsWithTag("BehindBramble");
        foreach (GameObject wall in behind)
        {
            wall.GetComponent<RectTransform>().SetSiblingIndex(9);
        }
        walls = GameObject.FindGameObjectsWithTag("ExteriorWall");
        foreach (GameObject wall in walls)
        {
            wall.GetComponent<RectTransform>().SetSiblingIndex(8);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {

    }

}
