/*
 * Links two holes. When the Player enters one, it is moved to the other's position, and the other
 * is flagged as teleported so arriving there does not send it straight back; leaving a hole clears
 * its flag.
 */
using UnityEngine;

public class HoleTravel : MonoBehaviour
{
    [HideInInspector]
    public bool teleported = false;
    public GameObject other;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && !teleported)
        {
            other.GetComponent<HoleTravel>().teleported = true;
            collision.GetComponent<RectTransform>().position = other.GetComponent<Transform>().position;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            teleported = false;
        }
    }
}
