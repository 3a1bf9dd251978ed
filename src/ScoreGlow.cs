/*
 * Once another script sets BOOM, grows the glow's scale for timeAlive seconds and then destroys
 * its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreGlow : MonoBehaviour {
    float timeAlive;
    float expansion;
    float timer;
    [HideInInspector]
    public bool BOOM;

	// Use this for initialization
	void Start () {
        timeAlive = 0.5f;
        expansion = 3.5f;
    }
	
	// Update is called once per frame
	void Update () {
        if (BOOM)
        {
            timer += Time.deltaTime;
            if (timer > timeAlive)
            {
                Destroy(gameObject);
            }
            else
            {
                // Scale rises linearly from 30 at timer 0 to 30 + 3.5 * 45 = 187.5 at timer 0.5.
                gameObject.GetComponent<RectTransform>().localScale = new Vector3(30 + (timer / timeAlive * expansion) * 45, 30 + (timer / timeAlive * expansion) * 45, 1);

            }
        }
	}
}
