/*
 * Drives a single drifting glow. It picks a random sprite and registers itself with every
 * DarkFogManager in the scene. It then wanders with a random velocity that is re-chosen every one
 * to two seconds and turned back inward near the edges. Meanwhile its alpha pulses between about
 * 0.5 and 1.
 */
using UnityEngine;

public class Glow : MonoBehaviour
{
    public Sprite[] sprites;

    public float speed = 10f;
    private float changeDirectionTimer;
    private float glowRate = 0.005f;
    private bool increaseGlow;

    // Use this for initialization
    void Start()
    {
        changeDir();
        int randomNumber = Random.Range(0, sprites.Length);
        GetComponent<SpriteRenderer>().sprite = sprites[randomNumber];
        // Scales the pulse speed by 1 to 1.1, so separate glows pulse at slightly different
        // speeds; with the base 0.005 and the factor 200 in Update, alpha changes by roughly 1 to
        // 1.1 per second.
        glowRate *= Random.Range(1F, 1.1F);


        DarkFogManager[] fogManagers = FindObjectsOfType<DarkFogManager>();
        foreach (DarkFogManager fog in fogManagers)
        {
            fog.addLightSource(gameObject, 100);
        }
    }


    // Update is called once per frame
    void Update()
    {
        changeDirectionTimer -= Time.deltaTime;
        if (changeDirectionTimer <= 0)
        {
            changeDir();
        }

        if (increaseGlow)
        {
            Color col = GetComponent<SpriteRenderer>().color;
            if (col.a >= 1)
            {
                increaseGlow = false;
            }
            else
            {
                // Alpha keeps rising until it reaches 1, and the next frame flips direction; the
                // color is rebuilt as white, so any tint on the renderer is replaced.
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, GetComponent<SpriteRenderer>().color.a + glowRate * Time.deltaTime * 200);
            }
        }
        else
        {
            Color col = GetComponent<SpriteRenderer>().color;
            if (col.a <= .5f)
            {
                increaseGlow = true;
            }
            else
            {
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, GetComponent<SpriteRenderer>().color.a - glowRate * Time.deltaTime * 200);
            }
        }
    }

    //randomly change directions and put them back into the game
    void changeDir()
    {
        float locX = GetComponent<RectTransform>().position.x, locY = GetComponent<RectTransform>().position.y;

        // Rotating Vector3.up by this angle about z gives the heading: 0 is up, 90 is left, 180 is
        // down and 270 is right. Near an edge the range is narrowed to the half facing inward.
        Quaternion rot = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.forward);
        // Thresholds are world positions: beyond x = ±1000 or y = ±540 the glow is sent back
        // inward. Corners restrict it to a quarter turn, such as 90–180 (left through down) at the
        // top right.
        if (locX > 1000) //if too right
        {
            if (locY > 540) //up right
            {
                rot = Quaternion.AngleAxis(Random.Range(90f, 180f), Vector3.forward);
            }
            else if (locY < -540) //down right
            {
                rot = Quaternion.AngleAxis(Random.Range(0f, 90f), Vector3.forward);
            }
            else
            {
                rot = Quaternion.AngleAxis(Random.Range(0f, 180f), Vector3.forward);
            }
        }
        else if (locX < -1000) //if too left
        {
            if (locY > 540) //up
            {
                rot = Quaternion.AngleAxis(Random.Range(180f, 270f), Vector3.forward);
            }
            else if (locY < -540) //down
            {
                rot = Quaternion.AngleAxis(Random.Range(270f, 360f), Vector3.forward);
            }
            else
            {
                rot = Quaternion.AngleAxis(Random.Range(180f, 360f), Vector3.forward);
            }
        }
        else if (locY > 540) //top
        {
            rot = Quaternion.AngleAxis(Random.Range(90f, 270f), Vector3.forward);
        }
        else if (locY < -540) //down
        {
            rot = Quaternion.AngleAxis(Random.Range(-90f, 90f), Vector3.forward);
        }


        Vector3 direction = rot * Vector3.up;
        direction.z = 0;
        direction.Normalize();
        GetComponent<Rigidbody2D>().velocity = direction * speed;

        changeDirectionTimer = Random.Range(1f, 2f);
    }

    
}
