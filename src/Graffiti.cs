using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows this text only when the graffiti unlock has been saved in PlayerPrefs.
/// </summary>
public class Graffiti : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("graffiti") == 1)
        {
            GetComponent<Text>().enabled = true;
        }
        else {
            GetComponent<Text>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
