/*
 * Pushes the Player along this object's up direction: a full push on entry, then weakening pushes
 * while it stays.
 */
using UnityEngine;

public class Stream : MonoBehaviour
{
    public int streamSpeed = 5000;
    private float timer = 0;
    void Start ()
    {

    }

	void Update ()
    {
	
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        
        if (collision.gameObject.tag == "Player")
        {
            collision.GetComponent<Rigidbody2D>().AddForce(transform.up * streamSpeed);
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Divides by 2 plus the stay count capped at 10; with 5000 the pushes go 2500, about
            // 1667, 1250, then settle near 417, until exit resets the count.
            collision.GetComponent<Rigidbody2D>().AddForce(transform.up * streamSpeed / (2 + Mathf.Min(timer, 10)));
            timer++;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            timer = 0;
        }
    }
}
