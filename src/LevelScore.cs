/*
 * Tracks a level score and mirrors it onto score images and a counter text, all found by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScore : MonoBehaviour {
    public int score = 0;
    public RectTransform eggScore;

    // Use this for initialization
    void Start () {
	    GameObject.Find("ScoreNumber").GetComponent<Text>().enabled = false;

    }
	
	// Update is called once per frame
	void Update () {

	}

	public int getScore() {
		return score;
	}

    public void setScore(int newScore) {
        // Values 0 to 3 hide the counter. Values 1 to 3 each enable only their own image and leave
        // the others as they are.
        if (newScore >= 0 && newScore <= 3) {
            GameObject.Find("ScoreNumber").GetComponent<Text>().enabled = false;
        }

        switch (newScore) {
			case 0:
			break;
			case 1:
                GameObject.Find("Score1").GetComponent<Image>().enabled = true;
				
                break;
			case 2:
                GameObject.Find("Score2").GetComponent<Image>().enabled = true;
				
                break;
			case 3:
                GameObject.Find("Score3").GetComponent<Image>().enabled = true;
				
                break;
            default:
                // Above 3, the counter replaces Score2 and Score3; for example, 5 shows "x5".
                // Score1 stays as it was. Negative values change no UI but are still stored.
                if (newScore > 3) {
                    GameObject.Find("Score2").GetComponent<Image>().enabled = false;
				    GameObject.Find("Score3").GetComponent<Image>().enabled = false;
                    GameObject.Find("ScoreNumber").GetComponent<Text>().enabled = true;
                    GameObject.Find("ScoreNumber").GetComponent<Text>().text = "x" + newScore;
                }
                break;
			}

        score = newScore;
    }
}
