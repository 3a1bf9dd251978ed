/*
 * Makes a sprite pulse by bouncing its alpha between minimum and maximum. Alpha begins at start
 * and fades down first.
 */
using UnityEngine;

public class Transperancy : MonoBehaviour
{
    public float minimum;
    private bool increaseTrans = false;
    public float maximum = 1f;
    public float start = 1f;

    public float transRate = 0.005f;

    // Use this for initialization
    void Start()
    {
        // The colour is forced to white; only alpha comes from the fields.
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, start);
    }

    // Update is called once per frame
    void Update()
    {
        if (increaseTrans)
        {
            Color currentTrans = GetComponent<SpriteRenderer>().color;
            if (currentTrans.a >= maximum)
            {
                increaseTrans = false;
            }
            else
            {
                // Each frame changes alpha by transRate*deltaTime*200, so the default 0.005 moves
                // one full unit per second. Alpha can pass a bound by one step before the
                // direction flips.
                GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, GetComponent<SpriteRenderer>().color.a + transRate*Time.deltaTime*200);
            }
        }
        else {
            Color currentTrans = GetComponent<SpriteRenderer>().color;
            if (currentTrans.a <= minimum)
            {
                increaseTrans = true;
            }
            else
            {
                GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, GetComponent<SpriteRenderer>().color.a - transRate * Time.deltaTime * 200);
            }
        }
    }

}
