/*
 * When enabled, reads the score from LevelScore on "GameManager", hides the three feather images,
 * and has Update reveal them at 0, 0.3 and 0.5 seconds. Each slot the score reaches gets the
 * feather sprite, a sound played through SoundEffects on "GameMusic", and its ScoreGlow burst.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinScreenScore : MonoBehaviour {

    public Sprite feather;
    public AudioClip featherSound;
    float timer;
    float prevTime;
    bool timingNow;
    int score;
    SoundEffects se;
	// Use this for initialization
	void Start () {
        se = GameObject.Find("GameMusic").GetComponent<SoundEffects>();
    }
	
	// Update is called once per frame
	void Update () {
	    if(timingNow)
        {
            prevTime = timer;
            timer += Time.deltaTime;
            // This fires on the first timed frame, while prevTime is still 0 from showScore.
            if(timer >= 0f && prevTime == 0f)
            {
                if(score >= 1)
                {
                    GameObject.Find("feather1").GetComponent<Image>().sprite = feather;
                    se.playSound(featherSound);
                    GameObject.Find("ScoreGlow1").GetComponent<Image>().enabled = true;
                    GameObject.Find("ScoreGlow1").GetComponent<ScoreGlow>().BOOM = true;
                    
                }
                GameObject.Find("feather1").GetComponent<Image>().enabled = true;
            }
            // Comparing prevTime with timer fires each step once: frames at 0.28 then 0.31 trigger
            // the step at 0.31.
            if(timer >= 0.3f && prevTime < 0.3f)
            {
                if (score >= 2)
                {
                    GameObject.Find("feather2").GetComponent<Image>().sprite = feather;
                    se.playSound(featherSound);
                    GameObject.Find("ScoreGlow2").GetComponent<Image>().enabled = true;
                    GameObject.Find("ScoreGlow2").GetComponent<ScoreGlow>().BOOM = true;
                }
                GameObject.Find("feather2").GetComponent<Image>().enabled = true;
            }
            if(timer >= 0.5f && prevTime < 0.5f)
            {
                if (score >= 3)
                {
                    GameObject.Find("feather3").GetComponent<Image>().sprite = feather;
                    se.playSound(featherSound);
                    GameObject.Find("ScoreGlow3").GetComponent<Image>().enabled = true;
                    GameObject.Find("ScoreGlow3").GetComponent<ScoreGlow>().BOOM = true;
                }
                GameObject.Find("feather3").GetComponent<Image>().enabled = true;
                // The last step stops the timer and resets it, so the next OnEnable starts the
                // sequence afresh.
                timingNow = false;
                timer = 0f;
                prevTime = 0f;
            }
        }
	}

    void OnEnable()
    {
        showScore();
    }

    void showScore()
    {
        // A "GameManager" object with a LevelScore must exist when this object is enabled.
        score = GameObject.Find("GameManager").GetComponent<LevelScore>().score;
        GameObject.Find("feather1").GetComponent<Image>().enabled = false;
        GameObject.Find("feather2").GetComponent<Image>().enabled = false;
        GameObject.Find("feather3").GetComponent<Image>().enabled = false;
        // For a score of 5, "ScoreNumberWin" shows "x5"; the timed sequence still enables all
        // three slots and, as 5 is at least 3, gives each the feather.
        if(score> 3)
        {
            GameObject.Find("feather2").GetComponent<Image>().sprite = feather;
            GameObject.Find("feather1").GetComponent<Image>().enabled = false;
            GameObject.Find("feather3").GetComponent<Image>().enabled = false;
            GameObject.Find("ScoreNumberWin").GetComponent<Text>().enabled = true;
            GameObject.Find("ScoreNumberWin").GetComponent<Text>().text = "x" + score;
        }
        else if(score < 0)
        {
            // A negative score is only logged; the sequence still reveals all three slots without
            // changing their sprites.
            Debug.LogError("high score was negative");
        }
        timer = 0f;
        prevTime = 0f;
        timingNow = true;
    }
}
