/*
 * Applies the same alpha pulse to a UI Image: alpha starts at start, fades toward minimum, then
 * rises toward maximum and repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransperancyIMAGE : MonoBehaviour
{
    public float minimum;
    private bool increaseTrans = false;
    public float maximum = 1f;
    public float start = 1f;

    public float transRate = 0.005f;

    // Use this for initialization
    void Start()
    {
        // RGB is fixed to white on every write.
        GetComponent<Image>().color = new Color(1f, 1f, 1f, start);
    }

    // Update is called once per frame
    void Update()
    {
        if (increaseTrans)
        {
            Color currentTrans = GetComponent<Image>().color;
            if (currentTrans.a >= maximum)
            {
                increaseTrans = false;
            }
            else
            {
                // Rate example: transRate 0.01 gives 2 alpha units per second, so a swing from 0.2
                // to 1 takes 0.4 seconds.
                GetComponent<Image>().color = new Color(1f, 1f, 1f, GetComponent<Image>().color.a + transRate * Time.deltaTime * 200);
            }
        }
        else {
            Color currentTrans = GetComponent<Image>().color;
            if (currentTrans.a <= minimum)
            {
                increaseTrans = true;
            }
            else
            {
                GetComponent<Image>().color = new Color(1f, 1f, 1f, GetComponent<Image>().color.a - transRate * Time.deltaTime * 200);
            }
        }
    }
}
