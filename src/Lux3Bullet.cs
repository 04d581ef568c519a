using UnityEngine;

/// <summary>
/// Moves straight along its right axis by speed each unpaused frame.
/// </summary>
public class Lux3Bullet : Projectile
{
    // Update is called once per frame
    private void Update()
    {
        if (Time.deltaTime > 0)
            transform.position += transform.right * speed;
    }
}
