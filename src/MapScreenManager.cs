using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds a button sprite for the map screen; all its event methods are empty.
/// </summary>
public class MapScreenManager : MonoBehaviour
{
    public Sprite buttonImage;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {

    }

}
