/*
 * An enemy that moves in a straight line along its trajectory.
 */
using UnityEngine;

public class Enemy1 : Enemy {

	protected override void Move()
    {
        if (Time.deltaTime > 0)
        {
            transform.position += trajectory * speed * 0.01f;
        }
    }
}
