using UnityEngine;

/// <summary>
/// Moves along its own up axis by speed each unpaused frame.
/// </summary>
public class Occam1Bullet : Projectile
{
    // Update is called once per frame
    private void Update()
    {
        if (Time.deltaTime > 0)
            transform.position += transform.up * speed;
    }
}
