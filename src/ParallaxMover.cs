using UnityEngine;

public class ParallaxMover : MonoBehaviour
{
    public float speed;

    private void Start()
    {
    }

    private void Update()
    {
        // Skipped while paused (deltaTime 0). The step is per second: 0.01 a frame at 60 fps.
        if (Time.deltaTime > 0f)
            transform.position += Vector3.down * speed * 0.6f * Time.deltaTime;
    }
}
