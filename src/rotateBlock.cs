/*
 * Spins a Rigidbody2D at twice speed, clockwise for positive speed, and lets switches stop or
 * restart it.
 */
using UnityEngine;

public class rotateBlock : MonoBehaviour {
    private bool rotating = true;
    public float speed;
    
	// Use this for initialization
	void Start () {
        // This is skipped if a switch has already called setRotate(false) before this Start ran.
        if (rotating) {
            GetComponent<Rigidbody2D>().angularVelocity = -speed * 2;
        }
    }
	
	// Update is called once per frame
	void Update () {

    }

    public void setRotate(bool rot) {
        if (rot) {
            GetComponent<Rigidbody2D>().angularVelocity = -speed * 2;
        } else {
            GetComponent<Rigidbody2D>().angularVelocity = 0;
        }
        rotating = rot;
    }

    public bool getRotate() {
        return rotating;
    }
}
