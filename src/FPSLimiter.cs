using UnityEngine;

public class FPSLimiter : MonoBehaviour {

    public int fpsLimit = 60;

    // Use this for initialization
    void Start () {
        // Applied once at start. PerformanceMonitor reads this value.
        Application.targetFrameRate = fpsLimit;
    }
}
