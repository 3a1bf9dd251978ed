using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// This also runs in the editor, so the fog can be seen while editing the scene.
/// </summary>
[ExecuteInEditMode]
public class DarkFogManager : MonoBehaviour
{
    /// <summary>
    /// This cap sets how many light sources can be registered. Update sends one _Targets entry to
    /// the shader for each source.
    /// </summary>
    private const int maxLightSources = 32;
    private Material darkMat;
    private Vector3 gameArea;
    private Dictionary<GameObject, float> lightSources = new Dictionary<GameObject, float>();
    private readonly UnityEngine.Object _lock = new UnityEngine.Object();

    // Use this for initialization
    void Start()
    {
        gameArea = GameObject.Find("gameAreaCanvas").GetComponent<RectTransform>().rect.size;
        Vector3 screenSize = GetComponent<SpriteRenderer>().sprite.bounds.size;
        // Scaling factors
        Vector3 ssfactor = new Vector3(1.0f / screenSize.x, 1.0f / screenSize.y, 1.0f / screenSize.z);
        
        // Scale sprite while preserving aspect ratio
        ssfactor.Scale(gameArea);
        transform.localScale = new Vector3(ssfactor.x, ssfactor.y, ssfactor.z);

        // This is the shared material, so these values reach every renderer that uses it,
        // including in the editor.
        darkMat = GetComponent<SpriteRenderer>().sharedMaterial;
        darkMat.SetInt("_ScreenSizeX", (int)gameArea.x);
        darkMat.SetInt("_ScreenSizeY", (int)gameArea.y);

        //Initialize array
        addLightSource(GameObject.FindGameObjectWithTag("Player"), 5500);
    }

    // Update is called once per frame
    void Update()
    {
        int i = 0;
        //update shader by reading light source positions and luminance
        lock(_lock)
        {
            foreach(GameObject target in lightSources.Keys)
            {
                //translate the position box origin from centre to bottom left, which is what shader expects
                Vector3 targetPos = target.transform.position + gameArea / 2;
                // The z component carries the luminance instead of depth.
                targetPos.z = lightSources[target];
                darkMat.SetVector("_Targets" + i, targetPos);
                i++;
            }
        }
        // This tells the shader how many _Targets entries hold data this frame.
        darkMat.SetInt("_NumTargets", i);
    }

    /// <summary>
    /// Adds a light source to the fog manager
    /// </summary>
    /// <param name="source">GameObject which will act as a light source</param>
    /// <param name="luminance">How bright the source is</param>
    public void addLightSource(GameObject source, float luminance)
    {
        if (source == null)
        {
            Debug.LogError("Can't add null as a light source!");
            return;
        }
        lock(_lock)
        {
            if (lightSources.Count < maxLightSources)
            {
                lightSources.Add(source, luminance);
            }
            else
            {
                Debug.LogError("Attempting to add light source after maximum amount has been reached (" + maxLightSources + ")");
            }
        }
    }

    /// <summary>
    /// Changes the current luminance of the specified light source
    /// </summary>
    /// <param name="source">GameObject which is attached to the light source (must be added beforehand)</param>
    /// <param name="luminance">Desired luminance</param>
    public void setSourceLuminance(GameObject source, float luminance)
    {
        if (source == null)
        {
            Debug.LogError("Can't set luminance of null as it can't be a light source!");
            return;
        }
        lock(_lock)
        {
            // Setting a value through the indexer also adds the source if it was not there before.
            lightSources[source] = luminance;
        }
    }

    /// <summary>
    /// Removed a light source from the fog manager
    /// </summary>
    /// <param name="source">GameObject which is attached to the light source</param>
    public void removeLightSource(GameObject source)
    {
        if (source == null)
        {
            Debug.LogError("Can't remove null as it can't be a light source!");
            return;
        }
        lock(_lock)
        {
            // Removing a source that was never added does nothing.
            lightSources.Remove(source);
        }
    }
}
