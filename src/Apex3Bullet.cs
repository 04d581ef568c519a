using UnityEngine;

/// <summary>
/// Same weave as Apex2Bullet but smaller: the sine is divided by 1.5, giving an amplitude of about
/// 0.67.
/// </summary>
public class Apex3Bullet : Projectile
{
    public bool left;
    public float period;
    float timeCount;
    Vector3 initialPos;

    private void Start()
    {
        timeCount = 0.0f;
        initialPos = transform.position;
        rb = GetComponent<Rigidbody>();
        player = FindObjectOfType<PlayerController>();
        used = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            timeCount += Time.deltaTime * period;
            // speed is the step of one frame at 60 fps; scaled by deltaTime like the phase, the
            // weave keeps its shape at any frame rate.
            initialPos += transform.right * speed * Time.deltaTime * 60;
            if (!left)
            {
                transform.position = initialPos + transform.up * Mathf.Sin(timeCount) /1.5f;
            }
            else
            {
                transform.position = initialPos + transform.up * Mathf.Sin(timeCount) / 1.5f * -1;
            }
        }
    }
}
