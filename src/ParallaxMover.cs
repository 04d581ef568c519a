using UnityEngine;

public class ParallaxMover : MonoBehaviour
{
    public float speed;

    private void Start()
    {
    }

    private void Update()
    {
        // Skipped while paused (deltaTime 0). The step is per frame, not per second, so scroll
        // speed depends on frame rate.
        if (Time.deltaTime > 0f)
            transform.position += Vector3.down * speed * 0.01f;
    }
}
