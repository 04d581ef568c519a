using UnityEngine;

/// <summary>
/// Same motion as Level2Apex2Bullet but with amplitude 2.5/1.5, about 1.67 units.
/// </summary>
public class Level2Apex3Bullet : Projectile
{
    public bool left;
    public float period;
    private Vector3 initialPos;
    private float timeCount;

    private void Start()
    {
        timeCount = 0.0f;
        initialPos = transform.position;
        rb = GetComponent<Rigidbody>();
        player = FindObjectOfType<PlayerController>();
        used = false;
    }

    // Update is called once per frame
    private void Update()
    {
        if (Time.deltaTime > 0)
        {
            // The phase advances with time multiplied by period. The base point advances by speed
            // per 1/60 s, so the wave keeps its shape at any frame rate.
            timeCount = timeCount + Time.deltaTime * period;
            initialPos += transform.right * speed * Time.deltaTime * 60;
            if (!left)
                transform.position = initialPos + transform.up * (Mathf.Sin(timeCount) / (1.5f))  * 2.5f;
            else
                transform.position = initialPos + transform.up * (Mathf.Sin(timeCount) / (1.5f))  * -2.5f;
        }
    }
}
