using UnityEngine;

public class Apex1Bullet : Projectile
{
    // Update is called once per frame
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            // Moves by speed every frame, not per second; frames with deltaTime 0 (pause) are
            // skipped.
            transform.position = transform.position + transform.right * speed;
        }
    }
}
