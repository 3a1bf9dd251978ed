using UnityEngine;

public class Eyes : MonoBehaviour {

    float DestroyTime;
    float timer;
    public Sprite[] sprites;

    // Use this for initialization
    void Start ()
    {
        // Each pair of eyes lasts between 1 and 5 seconds before being destroyed.
        DestroyTime = Random.Range(1f, 5f);
        // The int overload leaves out the upper bound, so this is always a valid index.
        int randomNumber = Random.Range(0, sprites.Length);
        GetComponent<SpriteRenderer>().sprite = sprites[randomNumber];
    }
	
	// Update is called once per frame
	void Update ()
    {
        timer += Time.deltaTime;
        if (timer > DestroyTime)
        {
            Destroy(gameObject);
        }
	}
}
