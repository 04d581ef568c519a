/*
 * Moves a shot along its up axis until immobilizationTime runs out, then stops it and spins it 1
 * degree per unpaused frame, one way when left is set and the other way otherwise.
 */
using UnityEngine;

public class Boss3SpinningBullet : Projectile
{
    public float immobilizationTime;
    public bool left;

    // Update is called once per frame
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            transform.position = transform.position + transform.up * speed;
        }

        if (immobilizationTime <= 0 && Time.deltaTime > 0)
        {
            speed = 0;
            if (left)
            {
                transform.Rotate(0, 0, 1);
            }
            else
            {
                transform.Rotate(0, 0, -1);
            }
        }
        else
        {
            immobilizationTime -= Time.deltaTime;
        }
    }
}
