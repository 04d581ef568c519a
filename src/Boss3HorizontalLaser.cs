using UnityEngine;

public class Boss3HorizontalLaser : Projectile
{
    // Update is called once per frame
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            // Moves along its positive right axis at speed per frame.
            transform.position = transform.position + transform.right * speed;
        }
    }
}
