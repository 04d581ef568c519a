/*
 * Sets the Rigidbody velocity straight up at speed every frame.
 */
using UnityEngine;

public class Proj1Move : Projectile
{
    protected override void Move() {
        rb.velocity = Vector3.up * speed;
    }
}
