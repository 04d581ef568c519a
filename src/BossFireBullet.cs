/*
 * Moves the bullet along its negative local up axis by speed on each unpaused frame.
 */
using UnityEngine;

public class BossFireBullet : Projectile
{

    void Update()
    {
        if (Time.deltaTime > 0)
        {
            transform.position += transform.up * speed * (-1);
        }
    }
}
