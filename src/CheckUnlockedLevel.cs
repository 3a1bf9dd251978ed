using UnityEngine;
using UnityEngine.UI;
public class CheckUnlockedLevel : MonoBehaviour {
    public int level;
    PlayerData gs;

    float xPos;
    float yPos;
    // Use this for initialization
    void Awake () {


    }
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    void OnGUI()
    {
        // GUI calls here draw screen labels over the level button.
        gs = GameObject.Find("UnlockManager").GetComponent<PlayerData>();
        Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
        //This is a magic number that seems to work
        xPos = pos.x - 40;
        // GUI coordinates run top-down, so the screen y value is flipped. The 40-pixel shift moves
        // the label up and to the left.
        yPos = Screen.height - pos.y - 40;

        // Levels past the unlocked count are greyed out and get no score label.
        if (level > gs.unlockedLevels)
        {
            GetComponent<Image>().color = Color.gray;
        }
        else
        {
            if (tag != "NextBtn")
            {
                // Levels are numbered from 1, while Scores is indexed from 0.
                GUI.Label(new Rect(xPos, yPos, 150, 30), "High Score: " + PlayerData.reference.Scores[level - 1].ToString());
            }
        }
    }
}
