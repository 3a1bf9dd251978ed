/*
 * Loops a sprite along a diagonal path, hiding it for 0.2 seconds at the end before jumping back
 * to the start.
 */
using UnityEngine;

public class MoveHand : MonoBehaviour {
    public float speed = 60;
    public float startX;
    public float startY;
    public float finishX;
    public float finishY;
    private float waitTime = 0.2f;
    private float currentWait;
    private bool waiting;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update()
    {
        if (!waiting)
        {
            Vector3 pos = GetComponent<RectTransform>().localPosition;
            // The end is tested on local y against finishY, while movement and reset use world
            // position.
            if (pos.y > finishY)
            {
                GetComponent<SpriteRenderer>().enabled = false;
                waiting = true;
            }
            else
            {
                // Moves up speed units per second and right 0.9 of that. At speed 60 and 60 frames
                // a second, that is 1 up and 0.9 right per frame.
                gameObject.transform.position = new Vector3(gameObject.transform.position.x + (speed * Time.deltaTime * 0.9f), gameObject.transform.position.y + (speed * Time.deltaTime), gameObject.transform.position.z);
            }
        }
        else {
            currentWait += Time.deltaTime;
            if (currentWait > waitTime) {
                GetComponent<SpriteRenderer>().enabled = true;
                gameObject.transform.position = new Vector3(startX, startY,gameObject.transform.position.z);
                waiting = false;
                currentWait = 0f;
            }

        }
    }
}
