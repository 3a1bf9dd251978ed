/*
 * Makes a sprite pulse by adding fadeChangeSpeed to its alpha every frame, then reversing
 * direction when alpha reaches minAlpha or maxAlpha.
 */
using UnityEngine;

public class starGlow : MonoBehaviour
{
    SpriteRenderer sprRenderer;
    private float fadeChangeSpeed = .01f;
    public float minAlpha;
    public float rate = 0.005f;
    public float maxAlpha = 1;

	// Use this for initialization
	void Start ()
    {
        sprRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Color a = sprRenderer.color;
        a.a = a.a + fadeChangeSpeed;
        sprRenderer.color = a;

        // The step scales with frame time: rate 0.005 at deltaTime 0.01 gives 0.01 per frame.
        if (a.a <= minAlpha)
            fadeChangeSpeed = rate * Time.deltaTime * 200;

        if (a.a >= maxAlpha)
            fadeChangeSpeed = -rate * Time.deltaTime * 200;
    }
}
