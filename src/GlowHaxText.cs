/*
 * Shows a white status message that fades out and then hides itself. setText or toggleText make
 * the text fully opaque and visible. Update then lowers alpha by deltaTime/maxTime each frame, so
 * a message vanishes after about 5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlowHaxText : MonoBehaviour
{
    private float maxTime = 5; //default
    private string modifier = "Glow HAX";

    void Start()
    {
        GetComponent<Text>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        //fade the text out and hide it once it is fully transparent
        if (GetComponent<Text>().enabled == true) {
            Color currentTrans = GetComponent<Text>().color;
            // The text is hidden as soon as the next step would drop alpha below zero, so a
            // negative alpha is never written.
            if (currentTrans.a - (Time.deltaTime / maxTime) < 0)
            {
                GetComponent<Text>().enabled = false;
            }
            else
            {
                GetComponent<Text>().color = new Color(1f, 1f, 1f, GetComponent<Text>().color.a - Time.deltaTime / maxTime);
            }
        }
    }

    public void setText(string newMessage)
    {
        GetComponent<Text>().enabled = true;
        GetComponent<Text>().text = newMessage;
        GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
    }

    public void toggleText()
    {
        GetComponent<Text>().enabled = true;
        GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
        // Only a stored value of 1 reports enabled; any other value reports disabled.
        if (PlayerPrefs.GetInt("glowHax") == 1)
        {
            GetComponent<Text>().text = modifier+" enabled.";
        }
        else
        {
            GetComponent<Text>().text = modifier+" disabled.";
        }
    }

}
