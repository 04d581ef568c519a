/*
 * Flies straight along its right axis and, once separationTime seconds have passed, spawns two
 * subProjectile copies turned 45 degrees either way from its heading while it keeps flying.
 */
using UnityEngine;

public class Nox4Bullet : Projectile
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

        // The bullet is not destroyed here, so without the separation flag a new pair would spawn
        // on every frame after the timer passes.
        if (separationTimer >= separationTime && !separation)
        {
            separation = true;
            var clockwiseShot = Instantiate(subProjectile, transform.position, Quaternion.Euler(0f, 0f, 90f));
            // Copies take this bullet's rotation before the 45 degree turn, so the pair fans out
            // evenly around its current heading.
            clockwiseShot.transform.SetPositionAndRotation(clockwiseShot.transform.position, transform.rotation);
            clockwiseShot.transform.Rotate(0f, 0f, -45f);

            var counterclockwiseShot = Instantiate(subProjectile, transform.position, Quaternion.Euler(0f, 0f, 90f));
            counterclockwiseShot.transform.SetPositionAndRotation(counterclockwiseShot.transform.position, transform.rotation);
            counterclockwiseShot.transform.Rotate(0f, 0f, 45f);
        }
    }


}
