using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the saved volume into the slider and the listener, and saves the slider on disable.
/// </summary>
public class VolumeHandler : MonoBehaviour {
    public float hSliderValue;

	// Use this for initialization
	void Start () {
        // The default of 0.3 applies until a volume has been saved.
        hSliderValue = PlayerPrefs.GetFloat("volume", 0.3f);
        gameObject.GetComponent<Slider>().value = hSliderValue;
        AudioListener.volume = hSliderValue;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDisable()
    {
        PlayerPrefs.SetFloat("volume", gameObject.GetComponent<Slider>().value);
        // Written straight away so the value survives if the app is killed.
        PlayerPrefs.Save();
    }
}
