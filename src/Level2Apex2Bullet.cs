using UnityEngine;

/// <summary>
/// Travels along right while swinging sideways on a sine wave of amplitude 2.5. left mirrors the
/// phase.
/// </summary>
public class Level2Apex2Bullet : Projectile
{
    public bool left;
    public float period;
    private Vector3 initialPos;
    private float timeCount;

    // Start is called before the first frame update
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
            // period scales how fast the phase advances. For example, a period of π gives one full
            // swing every 2 s.
            timeCount = timeCount + Time.deltaTime * period;
            // The wave is centred on a base point that advances by speed per 1/60 s, so the offset
            // never accumulates and the wave keeps its shape at any frame rate.
            initialPos += transform.right * speed * Time.deltaTime * 60;
            if (!left)
                transform.position = initialPos + transform.up * (Mathf.Sin(timeCount) * 2.5f);
            else
                transform.position = initialPos + transform.up * (Mathf.Sin(timeCount) * -2.5f);
        }
    }
}
