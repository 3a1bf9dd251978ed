/*
 * Moves a Rigidbody2D back and forth along x between leftX and rightX at speed × 3 units per
 * second, keeping whatever y velocity it has. FixedUpdate reverses direction once local x passes a
 * bound. setMoving can halt or resume the motion, and FixedUpdate then keeps enforcing that
 * choice.
 */
using UnityEngine;

public class MoveBlockHorizontal : MonoBehaviour
{
    //true if moving left first, false if moving right first
    public bool left;
    public float leftX, rightX;
    public int speed;
    private bool moving = true;

    public void setMoving(bool move)
    {
        if (move == false)
        {
            // Only x is zeroed; vertical velocity from other forces is preserved.
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
        }
        else //move currently
        {
            if (left)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-speed * 3, GetComponent<Rigidbody2D>().velocity.y);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(speed * 3, GetComponent<Rigidbody2D>().velocity.y);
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
        if (left)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(-speed * 3, GetComponent<Rigidbody2D>().velocity.y);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(speed * 3, GetComponent<Rigidbody2D>().velocity.y);
        }
    }

    void FixedUpdate()
    {
        if (!moving)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
            return;
        }
        if (left)
        {
            // The check runs after the bound is crossed, so the block can overshoot leftX by up to
            // one step's travel before turning.
            if (GetComponent<RectTransform>().localPosition.x < leftX)
            {
                left = false;
                GetComponent<Rigidbody2D>().velocity = new Vector2(speed * 3, GetComponent<Rigidbody2D>().velocity.y);
            }
        }
        else
        {
            if (GetComponent<RectTransform>().localPosition.x > rightX)
            {
                left = true;
                GetComponent<Rigidbody2D>().velocity = new Vector2(-speed * 3, GetComponent<Rigidbody2D>().velocity.y);
            }
        }
    }

    /// <summary>
    /// For leftX -100 and rightX 200 this gives 50, and getDistance gives 300.
    /// </summary>
    public float getMidpoint()
    {
        return (leftX + rightX) / 2;
    }

    public float getDistance()
    {
        return rightX - leftX;
    }
}
