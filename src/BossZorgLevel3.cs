/*
 * Runs the same timed bursts and self-destruction as BossZorgLevel1, but each burst step spawns a
 * pair of shots from the first two prefabs in shot. The two shots point in opposite directions:
 * the first is turned 180° from this object's rotation, and the second keeps that rotation
 * unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossZorgLevel3 : Projectile
{
    public float timeBeforeDespawn;
    /// <summary>
    /// Needs at least two entries; only indexes 0 and 1 are used, and a shorter array throws when
    /// the first step runs.
    /// </summary>
    public Projectile[] shot;
    public float preparingTime;
    public int shotsByBurst;
    public float timeBetweenShots;
    public float cooldown;

    private bool canShoot;


    void Start()
    {
        StartCoroutine(Despawn());
        rb = GetComponent<Rigidbody>();
        player = FindObjectOfType<PlayerController>();
        used = false;
        canShoot = true;

    }

    void Update()
    {
        if (canShoot)
        {
            StartCoroutine(Fire());
        }
    }

    public IEnumerator Despawn()
    {
        yield return new WaitForSeconds(timeBeforeDespawn);
        // Destroying the object also stops the Fire coroutine, so no shot spawns after the despawn
        // time.
        Destroy(gameObject);
    }

    public IEnumerator Fire()
    {
        canShoot = false;
        yield return new WaitForSeconds(preparingTime);
        int i = 0;
        while (i < shotsByBurst)
        {
            Projectile p1 = Instantiate(shot[0], transform.position, Quaternion.Euler(0, 0, 90));
            p1.transform.SetPositionAndRotation(p1.transform.position, transform.rotation);
            p1.transform.Rotate(0, 0, 180);
            Projectile p2 = Instantiate(shot[1], transform.position, Quaternion.Euler(0, 0, 90));
            p2.transform.SetPositionAndRotation(p2.transform.position, transform.rotation);
            p2.transform.Rotate(0, 0, 0);
            i++;
            yield return new WaitForSeconds(timeBetweenShots);
        }
        yield return new WaitForSeconds(cooldown);
        canShoot = true;
    }
}
