/*
 * Stores game modifier flags in PlayerPrefs. Start resets graffiti to 0; glowHax is set directly
 * or toggled, and any non-zero value toggles to 0.
 */
using UnityEngine;

public class GameModifiers : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("graffiti",0);
    }

    public void setGlowHax(int setting)
    {
        PlayerPrefs.SetInt("glowHax", setting);
    }

    public void toggleGlowHax()
    {
        if (PlayerPrefs.GetInt("glowHax") == 0) {
			PlayerPrefs.SetInt("glowHax",1);
		}
        else {
			PlayerPrefs.SetInt("glowHax",0);
		}
    }

}
