/*
 * Moves along the bullet's up axis while the game is not paused, at speed or, when slow is set, at
 * speed divided by slowFactor.
 */
using UnityEngine;


public class Veno3Bullet : Projectile
{
    public bool slow;
    public float slowFactor;

    void Update()
    {
        if (Time.deltaTime > 0)
        {
            // For example, speed 0.4 with slowFactor 2 gives 0.2 units per frame.
            if (slow)
                transform.position += transform.up * (speed / slowFactor);
            else
                transform.position += transform.up * speed;
        }
    }
}
