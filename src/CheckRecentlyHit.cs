using UnityEngine;

public class CheckRecentlyHit : MonoBehaviour {
    float timer = 0;
    float maxWait = 0.2f;
    bool canHit = true;

	// Use this for initialization
	void Start () {
		
	}
    /// <summary>
    /// Reports whether a hit is allowed now, and blocks the hits that follow. While hits are
    /// blocked, this restarts the cooldown.
    /// </summary>
    public bool checkHit()
    {
        
        bool result = canHit;
        if (!canHit)
            timer = 0;
        canHit = false;
        
        return result;

    }
	// Update is called once per frame
	void Update () {
        // Hits are allowed again once the cooldown has stayed blocked for longer than 0.2 seconds.
        if (!canHit)
        {
            if (timer > maxWait)
            {
                
                print("got here");
                canHit = true;
                timer = 0;
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
	}
}
