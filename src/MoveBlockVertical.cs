/*
 * Moves a Rigidbody2D up and down between bottomY and topY at speed × 3 units per second, keeping
 * its x velocity. FixedUpdate reverses direction once local y passes a bound. setMoving can halt
 * or resume the motion, and FixedUpdate then keeps enforcing that choice.
 */
using UnityEngine;

public class MoveBlockVertical : MonoBehaviour
{
    //true if moving up first, false if moving down first
    public bool up;
    public float bottomY, topY;
    public int speed;
    private bool moving = true;

    public void setMoving(bool move)
    {
        if (move == false)
        {
            // Only y is zeroed, leaving horizontal velocity untouched.
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0);
        }
        else
        {
            if (up)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, speed * 3);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -speed * 3);
            }
        }
        moving = move;
    }

    public bool getMoving()
    {
        return moving;
    }

    void Start()
    {
        if (up)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, speed * 3);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -speed * 3);
        }
    }

    void FixedUpdate()
    {
        if (!moving)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0);
            return;
        }
        if (up)
        {
            // Checked after the bound is crossed, so the block can overshoot topY by up to one
            // step's travel before reversing.
            if (GetComponent<RectTransform>().localPosition.y > topY)
            {
                up = false;
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -speed * 3);
            }
        }
        else
        {
            if (GetComponent<RectTransform>().localPosition.y < bottomY)
            {
                up = true;
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, speed * 3);
            }
        }
    }

    /// <summary>
    /// For bottomY 0 and topY 300 this gives 150, and getDistance gives 300.
    /// </summary>
    public float getMidpoint()
    {
        return (bottomY + topY) / 2;
    }

    public float getDistance()
    {
        return topY - bottomY;
    }
}
