using UnityEngine;

public class Boss3ElectricSubBullet : Projectile
{

    // Update is called once per frame
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            // Moves along its negative up axis at speed per frame.
            transform.position = transform.position + transform.up * -speed;
        }
    }
}
