/*
 * Spawns copies of the eyes prefab at random intervals of 1 to 2.5 seconds, each in a band along
 * one edge of the gameAreaCanvas rectangle, which is taken as centred on the origin. timer counts
 * up each frame and resets after every spawn, when a new interval is drawn.
 */
using UnityEngine;

public class EyeManager : MonoBehaviour {

    public RectTransform eyes;
    float timer = 0;
    float createTime;
    int x;
    int y;
    // Use this for initialization
    void Start ()
    {
        createTime = Random.Range(1, 2.5f);
	}
	
	// Update is called once per frame
	void Update ()
    {
        timer += Time.deltaTime;
        if (timer > createTime)
        {
            // The int overload excludes its maximum, so this yields 0 to 3, one value per region
            // case.
            int randomRegion = Random.Range(0, 4);
            int width;
            int height;
            width = (int)GameObject.Find("gameAreaCanvas").GetComponent<RectTransform>().rect.width;
            height = (int)GameObject.Find("gameAreaCanvas").GetComponent<RectTransform>().rect.height;
            switch (randomRegion)
            {
                //Top region
                case 0:
                    // For a 2000 by 1200 canvas the top band spans x from -950 to 949 and y from
                    // 430 to 589; the side bands are 145 units wide.
                    x = Random.Range(-width / 2 + 50, width / 2 - 50);
                    y = Random.Range(height / 2 - 170, height / 2 - 10);
                    break;
                //Bottom region
                case 1:
                    x = Random.Range(-width / 2 + 50, width / 2 - 50);
                    y = Random.Range(-height / 2 + 10, -height / 2 + 170);
                    break;
                //Left region
                case 2:
                    x = Random.Range(-width / 2 + 50, -width / 2 + 195);
                    y = Random.Range(-height / 2 + 10, height / 2 - 10);
                    break;
                //Right region
                case 3:
                    x = Random.Range(width / 2 - 195, width / 2 - 50);
                    y = Random.Range(-height / 2 + 10, height / 2 - 10);
                    break;

            }
            Instantiate(eyes, new Vector3(x, y, 1), Quaternion.identity);
            timer = 0;
            createTime = Random.Range(1, 2.5f);
        }

        
	}
}
