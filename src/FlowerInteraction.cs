/*
 * Tracks a fixed ten-step input sequence, fed in as single-letter strings through Clicked. When
 * the sequence completes, it stores the graffiti flag in PlayerPrefs and shows three named Text
 * objects. Start reads the same flag, so the unlocked state carries over between sessions.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlowerInteraction : MonoBehaviour
{
    /// <summary>
    /// Number of sequence steps matched so far, from 0 to 9; the expected order is u u d d l r l r
    /// b a.
    /// </summary>
    private int timesClicked = 0;

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so the label stays hidden until the sequence has
        // been entered once.
        if (PlayerPrefs.GetInt("graffiti") == 1)
        {
            GameObject.Find("GraffitiEnabled").GetComponent<Text>().enabled = true;
        }
        else {
            GameObject.Find("GraffitiEnabled").GetComponent<Text>().enabled = false;
        }
    }

    public void Clicked(string str)
    {
        // A wrong input usually drops the count back to 0, but from step 3 on a "u" restarts it at
        // 1 because that "u" can begin a new attempt.
        switch (timesClicked)
        {
            case 0: //up
                if (str.Equals("u")) { timesClicked++; }
                break;
            case 1: //up
                if (str.Equals("u")) { timesClicked++; }
                else { timesClicked = 0; }
                break;
            case 2: //down
                if (str.Equals("d")) { timesClicked++; }
                else if (!str.Equals("u")) { timesClicked = 0; }
                break;
            case 3: //down
                if (str.Equals("d")) { timesClicked++; }
                else if (str.Equals("u")) { timesClicked = 1; }
                else { timesClicked = 0; }
                break;
            case 4: //left
                if (str.Equals("l")) { timesClicked++; }
                else if (str.Equals("u")) { timesClicked = 1; }
                else { timesClicked = 0; }
                break;
            case 5: //right
                if (str.Equals("r")) { timesClicked++; }
                else if (str.Equals("u")) { timesClicked = 1; }
                else { timesClicked = 0; }
                break;
            case 6: //left
                if (str.Equals("l")) { timesClicked++; }
                else if (str.Equals("u")) { timesClicked = 1; }
                else { timesClicked = 0; }
                break;
            case 7: //right
                if (str.Equals("r")) { timesClicked++; }
                else if (str.Equals("u")) { timesClicked = 1; }
                else { timesClicked = 0; }
                break;
            case 8: //b
                if (str.Equals("b")) { timesClicked++; }
                else if (str.Equals("u")) { timesClicked = 1; }
                else { timesClicked = 0; }
                break;
            case 9: //a
                // On success timesClicked stays at 9, so each further "a" sets the flag and shows
                // the texts again.
                if (str.Equals("a"))
                {
                    PlayerPrefs.SetInt("graffiti", 1);
                    print("graf enab");
                    GameObject.Find("GraffitiEnabled").GetComponent<Text>().enabled = true;
                    GameObject.Find("Graffiti").GetComponent<Text>().enabled = true;
                    GameObject.Find("Graffiti (1)").GetComponent<Text>().enabled = true;
                }
                else if (str.Equals("u")) { timesClicked = 1; }
                else { timesClicked = 0; }
                break;

        }
    }



    // Update is called once per frame
    void Update()
    {

    }
}
