/*
 * Gives one shot of a spread its velocity: side shots lean out by angle plus offset while climbing
 * at 3.5, and the mid shot goes straight up at twice the speed.
 */
using UnityEngine;

public class MultiShotMover : Projectile
{
    public bool greaterAngle;
    public bool left;
    public bool mid;
    public float offset;

    float angle;


    protected override void Move()
    {
        if(!greaterAngle)
        {
            angle = 1;
        }
        else
        {
            angle = 1.5f;
        }

        if (left)
        {
            // Example: angle 1, offset 0.5 and speed 2 give (-3, 7, 0).
            rb.velocity = new Vector3(-angle - offset, 3.5f, 0) * speed;
        }
        else if(!mid)
        {
            rb.velocity = new Vector3(angle + offset, 3.5f, 0) * speed;
        }
        else
        {
            rb.velocity = Vector3.up * speed * 2;
        }
    }
}
