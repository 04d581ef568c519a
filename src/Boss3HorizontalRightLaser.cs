using UnityEngine;

public class Boss3HorizontalRightLaser : Projectile
{

    // Update is called once per frame
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            // Moves the opposite way, along its negative right axis.
            transform.position = transform.position + transform.right * -speed;
        }
    }
}
