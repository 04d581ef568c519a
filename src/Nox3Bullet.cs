/*
 * Flies straight along its right axis and, once separationTime seconds have passed, splits into
 * two subProjectile copies turned 45 degrees to either side of its current heading, then destroys
 * itself.
 */
using UnityEngine;

public class Nox3Bullet : Projectile
{
    public float separationTime;
    public Projectile subProjectile;
    float separationTimer;
    bool separation;

    // Start is called before the first frame update
    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        player = FindObjectOfType<PlayerController>();
        used = false;
        separationTimer = 0;
        separation = false;
    }

    // Update is called once per frame
    private void Update()
    {
        separationTimer += Time.deltaTime;

        if (Time.deltaTime > 0)
            transform.position += transform.right * speed;

        // The separation flag makes the split run once, since Destroy only takes effect at the end
        // of the frame.
        if (separationTimer >= separationTime && !separation)
        {
            separation = true;
            var clockwiseShot = Instantiate(subProjectile, transform.position, Quaternion.Euler(0f, 0f, 90f));
            // The Euler 90 rotation given at spawn is overwritten with this bullet's rotation, so
            // the 45 degree turns are relative to its heading at the moment of the split.
            clockwiseShot.transform.SetPositionAndRotation(clockwiseShot.transform.position, transform.rotation);
            clockwiseShot.transform.Rotate(0f, 0f, -45f);

            var counterclockwiseShot = Instantiate(subProjectile, transform.position, Quaternion.Euler(0f, 0f, 90f));
            counterclockwiseShot.transform.SetPositionAndRotation(counterclockwiseShot.transform.position, transform.rotation);
            counterclockwiseShot.transform.Rotate(0f, 0f, 45f);

            Destroy(gameObject);
        }
    }
}
