/*
 * Steps the bullet against its right axis by speed times 0.1 each unpaused frame.
 */
using UnityEngine;

public class LateralBullets : Projectile
{
    private void Update()
    {
        if (Time.deltaTime > 0)
            transform.position += transform.right * -speed * 0.1f;
    }
}
