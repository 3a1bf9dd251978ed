using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode] // show the version in the editor too
public class VersionText : MonoBehaviour
{
	void Start()
	{
		Text t = this.GetComponent <Text>();
		// Application.version comes from the player settings.
		t.text = "Version: " + Application.version;
	}
}
