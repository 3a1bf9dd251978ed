/*
 * Spawns glowCount glow prefabs at random positions inside the gameAreaCanvas rectangle. They are
 * kept 200 units from the left and right edges and 100 from the top and bottom, all at z = -80.
 */
using UnityEngine;

public class GlowManager : MonoBehaviour
{
    public RectTransform glow;
    public int glowCount = 3;
    // Use this for initialization
    void Start()
    {
        int rectWidth, rectHeight;
        Rect size = GameObject.Find("gameAreaCanvas").GetComponent<RectTransform>().rect;
        rectWidth = (int)size.width;
        rectHeight = (int)GameObject.Find("gameAreaCanvas").GetComponent<RectTransform>().rect.height;
        // When glowHax is set, the count becomes 50 up to level 40 and 100 above it, but 31
        // whenever a DarkFog object exists.
        if (PlayerPrefs.GetInt("glowHax") == 1)
        {
            if (GameObject.Find("GameManager").GetComponent<gameManager>().level <= 40)
            {
                glowCount = 50;
            }
            else
            {
                glowCount = 100;
            }
            if (GameObject.Find("DarkFog") != null)
            {
                glowCount = 31;
            }
        }
        for (int i = 0; i < glowCount; i++)
        {
            // Integer Random.Range excludes the upper bound; for a 1920-wide canvas, x falls in
            // -760 to 759.
            Instantiate(glow, new Vector3(Random.Range(-rectWidth / 2 + 200, rectWidth / 2 - 200), Random.Range(-rectHeight / 2 + 100, rectHeight / 2 - 100), -80), Quaternion.identity);
        }
    }


    // Update is called once per frame
    void Update()
    {

	}
}
