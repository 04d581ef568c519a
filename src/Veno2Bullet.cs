using UnityEngine;


public class Veno2Bullet : Projectile {

    void Update()
    {
        // No movement while paused; the step is per frame, not scaled by deltaTime.
        if (Time.deltaTime > 0)
            transform.position += transform.up * speed ;
    }
}
