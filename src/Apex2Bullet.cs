using UnityEngine;

/// <summary>
/// Travels along its right axis while weaving along its up axis with a sine wave of amplitude 1.
/// The left bullet is mirrored.
/// </summary>
public class Apex2Bullet : Projectile
{
    public bool left;
    public float period;

    float timeCount;
    Vector3 initialPos;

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
    void Update()
    {
        if (Time.deltaTime > 0)
        {
            timeCount += Time.deltaTime * period;
            // The straight path is tracked separately from the weave, so the sine offset never
            // builds up. speed is its step in one frame at 60 fps, scaled by deltaTime like the
            // phase so the weave keeps its shape at any frame rate.
            initialPos += transform.right *  speed * Time.deltaTime * 60;
            if (!left)
            {
                transform.position = initialPos + transform.up * Mathf.Sin(timeCount);
            }
            else
            {
                transform.position = initialPos + transform.up * Mathf.Sin(timeCount) * -1;
            }
        }
    }
}
