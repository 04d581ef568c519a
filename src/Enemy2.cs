/*
 * An enemy that homes on the player. Every frame it turns to face the player and moves one speed
 * step toward the player's current position.
 */
using UnityEngine;

public class Enemy2 : Enemy {

    public SpriteRenderer sr;

    protected override void Move()
    {
        if (Time.deltaTime > 0)
        {
            transform.position += trajectory * speed * 0.01f;
        }
    }
    void Update()
    {
        // With no live player, it keeps its last heading and trajectory.
        if (PlayerController.player != null)
        {
            transform.LookAt(PlayerController.player.transform);
            transform.Rotate(0, -90, 90);
            trajectory = Vector3.Normalize(PlayerController.player.transform.position - transform.position);
        }

        Move();
    }
}
