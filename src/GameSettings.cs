/*
 * Keeps the global audio volume in step with a saved PlayerPrefs value, and draws an
 * immediate-mode settings panel while show is true. Volume is loaded in Start and applied to
 * AudioListener live, from either the panel slider or a uGUI slider named VolumeSlider. It is
 * written back to PlayerPrefs only when closeSettings runs. The panel also offers a full game
 * reset through the PlayerData on the UnlockManager object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettings : MonoBehaviour
{
    public float hSliderValue;
    public bool show;
    /// <summary>
    /// Computed once in Start, so a later window resize does not move the settings box.
    /// </summary>
    int leftAlign;

    // Use this for initialization
    void Start()
    {
        // Centres the 180-wide box: on a 1920 screen leftAlign is 890, so the box spans 870 to
        // 1050 around 960.
        leftAlign = Screen.width/2 - 70;
        hSliderValue = PlayerPrefs.GetFloat("volume", 0.3f);
        if (GameObject.Find("VolumeSlider") != null) {
            GameObject.Find("VolumeSlider").GetComponent<Slider>().value = hSliderValue;
        }
        AudioListener.volume = hSliderValue;
    }
    
    void OnGUI()
    {
        if (show)
        {
            GUI.Box(new Rect(leftAlign - 20, Screen.height / 2 - 100, 180, 200), string.Empty);

            GUI.Label(new Rect(leftAlign, Screen.height / 2 - 90, 180, 30), "Settings");
            
            GUI.Label(new Rect(leftAlign, Screen.height / 2 - 50, 180, 30), "Volume:");
            hSliderValue = GUI.HorizontalSlider(new Rect(leftAlign, Screen.height / 2 - 10, 100, 30), hSliderValue, 0.0F, 1.0F);
            // Applied every frame the panel is drawn, but not saved until Close.
            AudioListener.volume = hSliderValue;
            
            if (GUI.Button(new Rect(leftAlign, Screen.height / 2 + 30, 100, 30), "Reset Game"))
            {
                PlayerData p = GameObject.Find("UnlockManager").GetComponent<PlayerData>();
                p.Reset();
            }

            if (GUI.Button(new Rect(leftAlign, Screen.height / 2 + 70, 100, 30), "Close"))
            {
                closeSettings();
            }

        }
    }

    public void displaySettings()
    {
        GameObject.Find("VolumeSlider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("volume", 0.5f);
    }

    public void closeSettings()
    {
        PlayerPrefs.SetFloat("volume", hSliderValue);
        PlayerPrefs.Save();
        show = false;
    }

    public void updateVolume()
    {
        AudioListener.volume = GameObject.Find("VolumeSlider").GetComponent<Slider>().value;
        hSliderValue = GameObject.Find("VolumeSlider").GetComponent<Slider>().value;
    }

}
