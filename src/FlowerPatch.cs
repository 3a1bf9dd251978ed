/*
 * Acts as a one-time spawner: it hides its own sprite, picks a flower prefab by type, and places
 * copies of it around its own position in one of four random hand-placed layouts. It then
 * deactivates itself. The copies are created without a parent, so they stay in the scene after the
 * patch is turned off.
 */
using UnityEngine;

public class FlowerPatch : MonoBehaviour
{
    /// <summary>
    /// Selects which prefab Start uses; "either" leaves flower as it was assigned.
    /// </summary>
    public enum flowerType { either, cool, warm };
    /// <summary>
    /// flower is the prefab actually spawned; for the warm and cool types Start overwrites it with
    /// flowerWarm or flowerCool, so the flower field's own assignment only matters for "either".
    /// </summary>
    public RectTransform flower, flowerCool, flowerWarm;
    /// <summary>
    /// Defaults to either, so a patch left unchanged in the inspector uses whatever prefab is in
    /// flower.
    /// </summary>
    public flowerType typeOfFlower = flowerType.either;

    void Awake()
    {
        // Hides the patch's own sprite before any frame is drawn, so only the spawned copies are
        // visible.
        GetComponent<SpriteRenderer>().enabled = false;
    }

    // Use this for initialization
    void Start()
    {
        // The type has to be resolved before the switch, because every Instantiate below reads
        // flower.
        if (typeOfFlower == flowerType.warm)
        {
            flower = flowerWarm;
        }
        else if (typeOfFlower == flowerType.cool)
        {
            flower = flowerCool;
        }
        // The int overload of Random.Range excludes the upper bound, so layout is 0 to 3 and picks
        // one of four layouts.
        int layout = Random.Range(0, 4);
        // Offsets are added to the patch's RectTransform world position, and every copy is placed
        // at z = 1 with no rotation.
        switch (layout)
        {
            // Six flowers: a centre one plus five around it, spread over -20 to +30 on x and -15
            // to +25 on y.
            case 0:
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 30, gameObject.GetComponent<RectTransform>().position.y + 15, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 10, gameObject.GetComponent<RectTransform>().position.y - 10, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x - 20, gameObject.GetComponent<RectTransform>().position.y + 15, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x - 10, gameObject.GetComponent<RectTransform>().position.y - 15, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x, gameObject.GetComponent<RectTransform>().position.y + 25, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x, gameObject.GetComponent<RectTransform>().position.y, 1), Quaternion.identity);
                break;
            // The densest layout, with 17 flowers spread from -35 to +50 on x and -50 to +45 on y,
            // reaching furthest from the centre.
            case 1:
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 50, gameObject.GetComponent<RectTransform>().position.y + 15, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 20, gameObject.GetComponent<RectTransform>().position.y + 25, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 10, gameObject.GetComponent<RectTransform>().position.y + 45, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 50, gameObject.GetComponent<RectTransform>().position.y - 50, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 25, gameObject.GetComponent<RectTransform>().position.y - 05, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x, gameObject.GetComponent<RectTransform>().position.y + 20, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x - 30, gameObject.GetComponent<RectTransform>().position.y - 30, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x - 05, gameObject.GetComponent<RectTransform>().position.y + 15, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x - 20, gameObject.GetComponent<RectTransform>().position.y + 30, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x - 35, gameObject.GetComponent<RectTransform>().position.y + 30, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x - 20, gameObject.GetComponent<RectTransform>().position.y - 05, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x - 20, gameObject.GetComponent<RectTransform>().position.y, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 20, gameObject.GetComponent<RectTransform>().position.y - 35, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 30, gameObject.GetComponent<RectTransform>().position.y - 20, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x - 05, gameObject.GetComponent<RectTransform>().position.y - 20, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 40, gameObject.GetComponent<RectTransform>().position.y - 05, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x, gameObject.GetComponent<RectTransform>().position.y, 1), Quaternion.identity);
                break;
            // A single flower exactly at the patch position.
            case 2:
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x, gameObject.GetComponent<RectTransform>().position.y, 1), Quaternion.identity);
                break;
            // Three flowers in a small triangle; for a patch at (100, 50) they land at (90, 35),
            // (110, 35) and (100, 50).
            case 3:


                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x - 10, gameObject.GetComponent<RectTransform>().position.y - 15, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x + 10, gameObject.GetComponent<RectTransform>().position.y - 15, 1), Quaternion.identity);
                Instantiate(flower, new Vector3(gameObject.GetComponent<RectTransform>().position.x, gameObject.GetComponent<RectTransform>().position.y, 1), Quaternion.identity);
                break;


        }
        // Deactivates the patch once its layout is placed; the unparented copies are unaffected
        // and remain active.
        gameObject.SetActive(false);
    }
}
