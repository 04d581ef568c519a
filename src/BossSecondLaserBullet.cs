/*
 * Moves the bullet along its local right axis by speed on each unpaused frame.
 */
using UnityEngine;

public class BossSecondLaserBullet : Projectile
{
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            transform.position += transform.right * speed;
        }
    }
}
