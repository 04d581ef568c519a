/*
 * Aims a bullet once at the player's position at spawn time, then moves it that way by speed on
 * each unpaused frame.
 */
using UnityEngine;

public class BossLaserBullet : Projectile
{
    private Vector3 playerDirection;
    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        // Fixed at spawn, so the bullet does not home in on the player.
        playerDirection = Vector3.Normalize(player.transform.position - transform.position);
        rb = GetComponent<Rigidbody>();
        used = false;
        transform.LookAt(player.transform.position);
        transform.Rotate(0f, 90f, 0f);
    }

    void Update()
    {
        if (Time.deltaTime > 0)
        {
            transform.position += playerDirection * speed;
        }
    }
}
