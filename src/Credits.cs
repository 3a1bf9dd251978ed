/*
 * Scrolls a block of credit text up the screen with immediate-mode GUI and loads the MainMenu
 * scene after displayCreditsLength seconds, or at once through backToMainMenu. Update advances the
 * elapsed time and moves the text offset, and OnGUI draws the label at that offset inside
 * viewArea.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour {

    public float speed = 29.0f;
    public float displayCreditsLength = 15.0f;
    private float offset;
    private float currentTime;


    public GUIStyle style;
    public Rect viewArea;
    public Font customFont;

    // Use this for initialization
    void Start ()
    {
        // A zero-width viewArea falls back to the full screen.
        if ( viewArea.width == 0 )  {
            viewArea = new Rect ( 0 , 0 , Screen.width , Screen.height );
        }
        // The text starts one view height down and scrolls up from the bottom.
        offset = viewArea.height;
 
        // Font size follows screen width: 1920 pixels give 48.
        style.fontSize = Screen.width / 40;
    }
	
	// Update is called once per frame
	void Update ()
    {
        currentTime += Time.deltaTime;
        // The text rises by a tenth of the screen height per second; on a 1080-pixel screen that
        // is 108 pixels per second, about 1620 over the default 15 seconds.
        offset -= Time.deltaTime * Screen.height / 10.0f;
        if ( currentTime >= displayCreditsLength ) {
            SceneManager.LoadScene("MainMenu");
        }
	}


    /// <summary>
    /// Return to the main menu
    /// </summary>
    public void backToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

 
    void OnGUI ()
    {
        GUI.contentColor = Color.white;

        GUI.BeginGroup ( viewArea );
        // The label rect is indented by a twentieth of the screen width and is three view heights
        // tall, so the long text is not cut off by the rect; the group still clips it to viewArea.
        Rect groupDetails = new Rect(Screen.width / 20, offset, viewArea.width, viewArea.height* 3);
        string creditText = "\r\n\r\n" +
"\r\n\r\nDEVELOPED BY TORSATO GAMES.\r\n" +
"\r\n                    \r\nTHANK YOU FOR PLAYING. \r\n\r\n" +
"Best Gamer:    You\r\n\r\n" +
"\r\nProgrammers:   Alex Doe" +
"\r\n               Morgan Roe" +
"\r\n               Riley Poe" +
"\r\n\r\nArtist:         Casey Doe" +
"\r\n\r\n3D Modeller:   Jamie Loe" +
"\r\n                    " +
"\r\nMusic:          Space Chatter -" +
"\r\n               Doug Maxwell/Media Right Productions" +
"\r\n               Licensed under Creative Commons: " +
"\r\n               By Attribution 2.0" +
"\r\n               http://creativecommons.org/licenses/by/2.0/" +
"\r\n\r\n               Enigmatic - Bensound.com" +
"\r\n\r\n" +
"\r\n" +
"\r\n     //END. See you on the other side.\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"..there is no cow level...\r\n" +
"                    ";

        style.normal.textColor = Color.white;
        GUI.Label(groupDetails, creditText, style);
        GUI.EndGroup ();
    }

}
