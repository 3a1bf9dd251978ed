using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScreenTransition : MonoBehaviour
{
    public float waitTime;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The countdown is held while the splash screen shows, so waitTime counts from when the
        // game is visible.
        if (Application.isShowingSplashScreen)
        {
            return;
        }
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
        }
        else
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
}
