/*
 * Each unpaused frame, moves the bullet along its own up axis by a fixed speed.
 */
using UnityEngine;


public class Veno1Bullet : Projectile
{ 
    void Update()
    {
        // The step is not scaled by deltaTime. Frames with deltaTime 0 leave the bullet in place.
        if (Time.deltaTime > 0)
            transform.position += transform.up * speed;
    }
}
